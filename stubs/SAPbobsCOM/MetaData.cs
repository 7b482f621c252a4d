// Stand-in for the SAP Business One DI API (SAPbobsCOM): user tables, user fields, user queries,
// query categories and formatted searches, kept as tables, columns and rows of OUTB, CUFD, UFD1,
// OUQR, OQCN and CSHS in the company database.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SAPbobsCOM
{
    /// <summary>
    /// Imitates the DI API metadata objects with direct SQL. Each Add writes the catalog rows
    /// itself, and for tables and fields also runs the CREATE or ALTER statement. Each Add returns
    /// 0 on success or -1 through Try on any failure.
    /// </summary>
    public enum BoFieldTypes { db_Alpha = 0, db_Memo = 1, db_Numeric = 2, db_Date = 3, db_Float = 4 }

    /// <summary>Values are the characters stored in CUFD.EditType.</summary>
    public enum BoFldSubTypes { st_None = 0, st_Percentage = '%', st_Quantity = 'Q', st_Time = 'T' }

    public enum BoUTBTableType { bott_NoObject = 0 }

    /// <summary>Values are those stored in CSHS.ActionT.</summary>
    public enum BoFormattedSearchActionEnum { bofsaQuery = 2 }

    public class UserTablesMD : DIObject
    {
        internal UserTablesMD(CompanyClass company) : base(company) { }

        public string TableName { get; set; }
        public string TableDescription { get; set; }
        public BoUTBTableType TableType { get; set; }

        /// <summary>Creates table "@TableName" with its Code and Name columns and its OUTB row.</summary>
        public int Add()
        {
            return Try(() =>
            {
                Company.Execute("INSERT INTO \"OUTB\" (\"TableName\", \"Descr\", \"TblNum\", \"ObjectType\") VALUES (?, ?, ?, ?)",
                    TableName, TableDescription, Company.NextKey("OUTB", "TblNum"), ((int)TableType).ToString());
                Company.Execute("CREATE TABLE \"@" + TableName + "\" (\"Code\" VARCHAR(50) NOT NULL PRIMARY KEY, \"Name\" VARCHAR(100))");
            });
        }
    }

    public class ValidValuesMD
    {
        internal List<KeyValuePair<string, string>> Lines = new List<KeyValuePair<string, string>>();

        public string Value { get; set; }
        public string Description { get; set; }

        /// <summary>Keeps the current value and description as one more valid value.</summary>
        public void Add()
        {
            Lines.Add(new KeyValuePair<string, string>(Value, Description));
        }
    }

    public class UserFieldsMD : DIObject
    {
        internal UserFieldsMD(CompanyClass company) : base(company) { ValidValues = new ValidValuesMD(); }

        public string TableName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public string LinkedTable { get; set; }
        public int EditSize { get; set; }
        public int Size { get; set; }
        public BoYesNoEnum Mandatory { get; set; }
        public BoFieldTypes Type { get; set; }
        public BoFldSubTypes SubType { get; set; }
        public ValidValuesMD ValidValues { get; private set; }

        /// <summary>Adds column U_Name to the table (a user table when OUTB knows TableName) and its
        /// CUFD row, with one UFD1 row per valid value.</summary>
        public int Add()
        {
            return Try(() =>
            {
                bool userTable = Convert.ToInt32(Company.Scalar("SELECT COUNT(*) FROM \"OUTB\" WHERE \"TableName\" = ?", TableName)) > 0;
                string table = userTable ? "@" + TableName : TableName;
                int fieldID = Convert.ToInt32(Company.Scalar("SELECT COUNT(*) FROM \"CUFD\" WHERE \"TableID\" = ?", table));
                Company.Execute("INSERT INTO \"CUFD\" (\"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditType\", \"SizeID\", \"EditSize\", \"Dflt\", \"NotNull\", \"RTable\") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                    table, fieldID, Name, Description, "AMNDB".Substring((int)Type, 1), SubType == BoFldSubTypes.st_None ? "" : ((char)SubType).ToString(),
                    Size, EditSize, DefaultValue, Mandatory == BoYesNoEnum.tYES ? "Y" : "N", LinkedTable);
                for (int i = 0; i < ValidValues.Lines.Count; i++)
                    Company.Execute("INSERT INTO \"UFD1\" (\"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\") VALUES (?, ?, ?, ?, ?)",
                        table, fieldID, i, ValidValues.Lines[i].Key, ValidValues.Lines[i].Value);
                string sqlDefault = string.IsNullOrEmpty(DefaultValue) ? "" : " DEFAULT '" + DefaultValue.Replace("'", "''") + "'";
                Company.Execute("ALTER TABLE \"" + table + "\" ADD \"U_" + Name + "\" " + SqlType() + sqlDefault);
            });
        }

        private string SqlType()
        {
            switch (Type)
            {
                case BoFieldTypes.db_Memo: return "LONGTEXT";
                case BoFieldTypes.db_Numeric: return "INT";
                case BoFieldTypes.db_Float: return "DECIMAL(19,6)";
                case BoFieldTypes.db_Date: return SubType == BoFldSubTypes.st_Time ? "SMALLINT" : "DATETIME";
            }
            return "VARCHAR(" + Math.Max(EditSize, 1).ToString(CultureInfo.InvariantCulture) + ")";
        }
    }

    public class UserQueries : DIObject
    {
        private int internalKey, loadedCategory;

        internal UserQueries(CompanyClass company) : base(company) { }

        public int QueryCategory { get; set; }
        public string QueryDescription { get; set; }
        public string Query { get; set; }

        public int Add()
        {
            return Try(() => Company.Execute("INSERT INTO \"OUQR\" (\"IntrnalKey\", \"QCategory\", \"QName\", \"QString\") VALUES (?, ?, ?, ?)",
                Company.NextKey("OUQR", "IntrnalKey"), QueryCategory, QueryDescription, Query));
        }

        public bool GetByKey(int InternalKey, int QueryCategory)
        {
            using (var command = Company.Command("SELECT \"QName\", \"QString\" FROM \"OUQR\" WHERE \"IntrnalKey\" = ? AND \"QCategory\" = ?", InternalKey, QueryCategory))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read()) return false;
                internalKey = InternalKey;
                loadedCategory = this.QueryCategory = QueryCategory;
                QueryDescription = Convert.ToString(reader.GetValue(0));
                Query = Convert.ToString(reader.GetValue(1));
                return true;
            }
        }

        public int Update()
        {
            return Try(() =>
            {
                if (Company.Execute("UPDATE \"OUQR\" SET \"QCategory\" = ?, \"QName\" = ?, \"QString\" = ? WHERE \"IntrnalKey\" = ? AND \"QCategory\" = ?",
                    QueryCategory, QueryDescription, Query, internalKey, loadedCategory) == 0)
                    throw new InvalidOperationException("No user query was loaded by GetByKey");
            });
        }
    }

    public class QueryCategories : DIObject
    {
        internal QueryCategories(CompanyClass company) : base(company) { }

        public string Name { get; set; }

        public int Add()
        {
            return Try(() => Company.Execute("INSERT INTO \"OQCN\" (\"CategoryId\", \"CatName\") VALUES (?, ?)", Company.NextKey("OQCN", "CategoryId"), Name));
        }
    }

    public class FormattedSearches : DIObject
    {
        internal FormattedSearches(CompanyClass company) : base(company) { }

        public string FormID { get; set; }
        public string ItemID { get; set; }
        public string ColumnID { get; set; }
        public string FieldID { get; set; }
        public int QueryID { get; set; }
        public BoFormattedSearchActionEnum Action { get; set; }
        public BoYesNoEnum ByField { get; set; }
        public BoYesNoEnum ForceRefresh { get; set; }
        public BoYesNoEnum Refresh { get; set; }

        public int Add()
        {
            return Try(() => Company.Execute("INSERT INTO \"CSHS\" (\"IndexID\", \"FormID\", \"ItemID\", \"ColID\", \"ActionT\", \"QueryId\", \"Refresh\", \"FieldID\", \"FrceRfrsh\", \"ByField\") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                Company.NextKey("CSHS", "IndexID"), FormID, ItemID, ColumnID, (int)Action, QueryID, YN(Refresh), FieldID, YN(ForceRefresh), YN(ByField)));
        }

        private static string YN(BoYesNoEnum value) { return value == BoYesNoEnum.tYES ? "Y" : "N"; }
    }
}

namespace SAPbobsCOM
{
    /// <summary>Activity types, rows of OCLT.</summary>
    public class ActivityTypes : DIObject
    {
        internal ActivityTypes(CompanyClass company) : base(company) { }

        public string Name { get; set; }

        public int Add()
        {
            return Try(() =>
            {
                int code = Company.NextKey("OCLT", "Code");
                Company.Execute("INSERT INTO \"OCLT\" (\"Code\", \"Name\") VALUES (?, ?)", code, Name);
                Company.NewObjectKey = code.ToString();
            });
        }
    }

    /// <summary>Activity statuses, rows of OCLA.</summary>
    public class ActivityStatus : DIObject
    {
        internal ActivityStatus(CompanyClass company) : base(company) { }

        public string StatusName { get; set; }
        public string StatusDescription { get; set; }

        public int Add()
        {
            return Try(() =>
            {
                int code = Company.NextKey("OCLA", "statusID");
                Company.Execute("INSERT INTO \"OCLA\" (\"statusID\", \"name\", \"descriptn\") VALUES (?, ?, ?)", code, StatusName, StatusDescription);
                Company.NewObjectKey = code.ToString();
            });
        }
    }

    // Business objects the code only names (their GetDIObject methods are never called).
    public class Contacts { }
    public class Items { }
    public class Warehouses { }
    public class BusinessPartners { }
    public class EmployeesInfo { }
}
