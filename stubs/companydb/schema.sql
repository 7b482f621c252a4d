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

CREATE TABLE "OHEM" ("empID" INT PRIMARY KEY, "lastName" VARCHAR(50), "firstName" VARCHAR(50), "middleName" VARCHAR(50), "sex" VARCHAR(1),
    "jobTitle" VARCHAR(20), "dept" SMALLINT, "ExtEmpNo" VARCHAR(20), "userId" INT);
CREATE TABLE "OCRD" ("CardCode" VARCHAR(15) PRIMARY KEY, "CardName" VARCHAR(100), "CardType" VARCHAR(1), "Address" VARCHAR(100),
    "ZipCode" VARCHAR(20), "MailAddres" VARCHAR(100), "MailZipCod" VARCHAR(20), "Phone1" VARCHAR(20));
CREATE TABLE "OWHS" ("WhsCode" VARCHAR(8) PRIMARY KEY, "WhsName" VARCHAR(100), "Inactive" VARCHAR(1));
CREATE TABLE "OITM" ("ItemCode" VARCHAR(20) PRIMARY KEY, "ItemName" VARCHAR(100), "ManSerNum" VARCHAR(1), "ManBtchNum" VARCHAR(1),
    "ItmsGrpCod" SMALLINT, "InvntryUom" VARCHAR(100), "InvntItem" VARCHAR(1), "DfltWH" VARCHAR(8));
CREATE TABLE "OITW" ("ItemCode" VARCHAR(20), "WhsCode" VARCHAR(8), "OnHand" DECIMAL(19,6), "IsCommited" DECIMAL(19,6), "OnOrder" DECIMAL(19,6),
    PRIMARY KEY ("ItemCode", "WhsCode"));
CREATE TABLE "OBCD" ("BcdEntry" INT PRIMARY KEY, "BcdCode" VARCHAR(254), "BcdName" VARCHAR(100), "ItemCode" VARCHAR(50), "UomEntry" INT,
    "UpdateDate" DATETIME, "CreateDate" DATETIME);
CREATE TABLE "OSRI" ("ItemCode" VARCHAR(20), "SysSerial" INT, "SuppSerial" VARCHAR(36), "IntrSerial" VARCHAR(36), "ExpDate" DATETIME,
    "PrdDate" DATETIME, "InDate" DATETIME, "WhsCode" VARCHAR(8), "Located" VARCHAR(100), "Quantity" DECIMAL(19,6), "Status" VARCHAR(1),
    PRIMARY KEY ("ItemCode", "SysSerial"));
CREATE TABLE "OIBT" ("ItemCode" VARCHAR(20), "BatchNum" VARCHAR(36), "WhsCode" VARCHAR(8), "ItemName" VARCHAR(100), "IntrSerial" VARCHAR(36),
    "Located" VARCHAR(100), "SuppSerial" VARCHAR(36), "ExpDate" DATETIME, "InDate" DATETIME, "PrdDate" DATETIME, "IsCommited" DECIMAL(19,6),
    "OnOrder" DECIMAL(19,6), "Quantity" DECIMAL(19,6), "SysNumber" INT, "Status" VARCHAR(1), PRIMARY KEY ("ItemCode", "BatchNum", "WhsCode"));
CREATE TABLE "ORSC" ("ResCode" VARCHAR(20) PRIMARY KEY, "VisResCode" VARCHAR(20), "ResName" VARCHAR(100), "ResType" VARCHAR(1),
    "ResGrpCod" SMALLINT, "UnitOfMsr" VARCHAR(100), "IssueMthd" VARCHAR(1), "DfltWH" VARCHAR(8), "NumResUnit" INT, "TimeResUn" INT,
    "ResAlloc" VARCHAR(1));
CREATE TABLE "RSC3" ("ResCode" VARCHAR(20), "ItemCode" VARCHAR(20), PRIMARY KEY ("ResCode", "ItemCode"));
CREATE TABLE "RSC4" ("ResCode" VARCHAR(20), "EmpID" VARCHAR(11), PRIMARY KEY ("ResCode", "EmpID"));
CREATE TABLE "OWOR" ("DocEntry" INT PRIMARY KEY, "DocNum" INT, "ItemCode" VARCHAR(50), "Status" VARCHAR(1), "PlannedQty" DECIMAL(19,6),
    "CmpltQty" DECIMAL(19,6), "RjctQty" DECIMAL(19,6), "DueDate" DATETIME, "Warehouse" VARCHAR(8), "Series" INT);
CREATE TABLE "WOR1" ("DocEntry" INT, "LineNum" INT, "ItemCode" VARCHAR(50), "BaseQty" DECIMAL(19,6), "PlannedQty" DECIMAL(19,6),
    "IssuedQty" DECIMAL(19,6), "IssueType" VARCHAR(1), "wareHouse" VARCHAR(8), "VisOrder" INT, "ItemType" INT, "AdditQty" DECIMAL(19,6),
    "ResAlloc" VARCHAR(1), PRIMARY KEY ("DocEntry", "LineNum"));
CREATE TABLE "OCLA" ("statusID" INT PRIMARY KEY, "name" VARCHAR(30), "descriptn" VARCHAR(100), "Locked" VARCHAR(1));
CREATE TABLE "OCLS" ("Code" SMALLINT PRIMARY KEY, "Name" VARCHAR(20), "Type" SMALLINT, "DataSource" VARCHAR(1), "UserSign" SMALLINT);
CREATE TABLE "OCLT" ("Code" SMALLINT PRIMARY KEY, "Name" VARCHAR(30), "DataSource" VARCHAR(1), "UserSign" SMALLINT);
CREATE TABLE "OCLG" ("ClgCode" INT PRIMARY KEY, "Action" VARCHAR(1), "AssignedBy" SMALLINT, "AttendEmpl" INT, "AttendUser" INT,
    "CntctDate" DATETIME, "CntctTime" INT, "Recontact" DATETIME, "BeginTime" INT, "endDate" DATETIME, "ENDTime" INT, "CardCode" VARCHAR(15),
    "Closed" VARCHAR(1) DEFAULT 'N', "Details" VARCHAR(100), "Notes" LONGTEXT, "DocEntry" VARCHAR(20), "DocNum" VARCHAR(20), "DocType" VARCHAR(20),
    "Duration" DECIMAL(19,6), "DurType" VARCHAR(1), "inactive" VARCHAR(1) DEFAULT 'N', "personal" VARCHAR(1), "Priority" VARCHAR(1), "Reminder" VARCHAR(1),
    "SeriesNum" INT, "CntctSbjct" SMALLINT, "CntctType" SMALLINT, "status" INT, "prevActvty" INT);
CREATE TABLE "OIGE" ("DocEntry" INT PRIMARY KEY, "DocNum" INT, "DocType" VARCHAR(1), "CANCELED" VARCHAR(1), "Printed" VARCHAR(1),
    "DocStatus" VARCHAR(1), "ObjType" VARCHAR(20), "DocDate" DATETIME, "DocDueDate" DATETIME, "Comments" VARCHAR(254));
CREATE TABLE "IGE1" ("DocEntry" INT, "LineNum" INT, "BaseType" INT, "BaseEntry" INT, "BaseLine" INT, "Quantity" DECIMAL(19,6),
    "WhsCode" VARCHAR(8), PRIMARY KEY ("DocEntry", "LineNum"));
CREATE TABLE "IGE22" ("DocEntry" INT, "LineNum" INT, "StdCostNum" INT);
CREATE TABLE "OIGN" ("DocEntry" INT PRIMARY KEY, "DocNum" INT, "DocType" VARCHAR(1), "CANCELED" VARCHAR(1), "Printed" VARCHAR(1),
    "DocStatus" VARCHAR(1), "ObjType" VARCHAR(20), "DocDate" DATETIME, "DocDueDate" DATETIME, "Comments" VARCHAR(254));
CREATE TABLE "IGN1" ("DocEntry" INT, "LineNum" INT, "BaseType" INT, "BaseEntry" INT, "BaseLine" INT, "Quantity" DECIMAL(19,6),
    "WhsCode" VARCHAR(8), PRIMARY KEY ("DocEntry", "LineNum"));
CREATE TABLE "SRI1" ("BaseType" INT, "BaseEntry" INT, "BaseLinNum" INT, "SysSerial" INT, "IntrSerial" VARCHAR(36), "MnfDate" DATETIME);
CREATE TABLE "IBT1" ("BaseType" INT, "BaseEntry" INT, "BaseLinNum" INT, "BatchNum" VARCHAR(36), "Quantity" DECIMAL(19,6), "MnfDate" DATETIME);
