-- Company database stand-in: the SAP tables the code reads, with only the columns it names, and
-- the rows a new company has in CINF and OADM. The module's own tables and fields (@BXP*, U_*)
-- are not here: the framework's database setup creates them on first connect.
CREATE TABLE "CINF" ("Language" INT, "InstallNo" VARCHAR(30), "Version" INT);
INSERT INTO "CINF" VALUES (3, '0', 1000000);

CREATE TABLE "OADM" ("Code" INT PRIMARY KEY, "CompnyName" VARCHAR(100), "CurOnRight" VARCHAR(1), "DateFormat" VARCHAR(1),
    "DateSep" VARCHAR(1), "DecSep" VARCHAR(1), "DfltWhs" VARCHAR(8), "MainCurncy" VARCHAR(3), "MeasureDec" SMALLINT,
    "PercentDec" SMALLINT, "PriceDec" SMALLINT, "QtyDec" SMALLINT, "RateDec" SMALLINT, "SumDec" SMALLINT,
    "SysCurrncy" VARCHAR(3), "ThousSep" VARCHAR(1), "TimeFormat" VARCHAR(1));
INSERT INTO "OADM" VALUES (1, 'Demo company', 'N', '3', '.', '.', '01', 'EUR', 2, 2, 2, 2, 4, 2, 'EUR', ',', '0');

CREATE TABLE "OUTB" ("TableName" VARCHAR(19) PRIMARY KEY, "Descr" VARCHAR(30), "TblNum" INT, "ObjectType" VARCHAR(20));
CREATE TABLE "CUFD" ("TableID" VARCHAR(20), "FieldID" SMALLINT, "AliasID" VARCHAR(18), "Descr" VARCHAR(30), "TypeID" VARCHAR(1),
    "EditType" VARCHAR(1), "SizeID" INT, "EditSize" INT, "Dflt" VARCHAR(254), "NotNull" VARCHAR(1), "RTable" VARCHAR(20),
    PRIMARY KEY ("TableID", "FieldID"));
CREATE TABLE "UFD1" ("TableID" VARCHAR(20), "FieldID" SMALLINT, "IndexID" SMALLINT, "FldValue" VARCHAR(254), "Descr" VARCHAR(254),
    "FldDate" DATETIME, PRIMARY KEY ("TableID", "FieldID", "IndexID"));
CREATE TABLE "OUQR" ("IntrnalKey" INT PRIMARY KEY, "QCategory" INT, "QName" VARCHAR(100), "QString" LONGTEXT);
CREATE TABLE "OQCN" ("CategoryId" INT PRIMARY KEY, "CatName" VARCHAR(50));
CREATE TABLE "CSHS" ("IndexID" INT PRIMARY KEY, "FormID" VARCHAR(20), "ItemID" VARCHAR(20), "ColID" VARCHAR(20), "ActionT" SMALLINT,
    "QueryId" INT, "Refresh" VARCHAR(1), "FieldID" VARCHAR(20), "FrceRfrsh" VARCHAR(1), "ByField" VARCHAR(1));
CREATE TABLE "RDOC" ("DocCode" VARCHAR(8) PRIMARY KEY, "DocName" VARCHAR(120), "TypeCode" VARCHAR(20), "Author" VARCHAR(50), "Template" LONGBLOB);
