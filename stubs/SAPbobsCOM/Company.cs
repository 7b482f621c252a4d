// Stand-in for the SAP Business One DI API (SAPbobsCOM), a host program that cannot be had here.
// Only the members the project calls, doing the data work on the company database over one ODBC
// connection (driver HDBODBC, see stubs/hdbodbc); none of SAP's own business rules.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace SAPbobsCOM
{
    /// <summary>
    /// Imitates the DI API company. Connect opens one ODBC connection to CompanyDB on Server with
    /// DbUserName and DbPassword. Every business object and recordset then runs its SQL on that
    /// connection, inside the transaction if one is running.
    /// </summary>
    public enum BoDataServerTypes { dst_MSSQL2005 = 4, dst_MSSQL2008 = 6, dst_MSSQL2012 = 7 }

    /// <summary>Values are the language codes stored in CINF.Language.</summary>
    public enum BoSuppLangs
    {
        ln_English = 3, ln_Polish = 5, ln_German = 9, ln_Italian = 13, ln_Hungarian = 14, ln_Dutch = 16,
        ln_Portuguese = 19, ln_French = 22, ln_Russian = 24, ln_Spanish_La = 25, ln_Czech_Cz = 26,
        ln_Portuguese_Br = 29, ln_Japanese_Jp = 30, ln_TrdtnlChinese_Hk = 35
    }

    public enum BoObjectTypes
    {
        oUserTables = 153, oUserFields = 152, oUserQueries = 110, oQueryCategory = 134,
        oFormattedSearches = 115, BoRecordset = 300, oInventoryGenEntry = 59, oInventoryGenExit = 60,
        oProductionOrders = 202, oContacts = 33, oItems = 4, oWarehouses = 64, oBusinessPartners = 2,
        oEmployeesInfo = 171, oActivityTypes = 218, oActivityStatus = 217
    }

    public enum BoWfTransOpt { wf_RollBack = 0, wf_Commit = 1 }

    public enum BoYesNoEnum { tNO = 0, tYES = 1 }

    public interface Company
    {
        string AddonIdentifier { get; set; }
        string Server { get; set; }
        string CompanyDB { get; set; }
        string UserName { get; set; }
        string Password { get; set; }
        string DbUserName { get; set; }
        string DbPassword { get; set; }
        BoSuppLangs language { get; set; }
        BoDataServerTypes DbServerType { get; set; }
        bool UseTrusted { get; set; }
        bool InTransaction { get; }
        int Connect();
        void Disconnect();
        int GetLastErrorCode();
        string GetLastErrorDescription();
        void StartTransaction();
        void EndTransaction(BoWfTransOpt endType);
        object GetBusinessObject(BoObjectTypes objectType);
        CompanyService GetCompanyService();
        string GetNewObjectKey();
    }

    public class CompanyClass : Company
    {
        private OdbcConnection connection;
        private OdbcTransaction transaction;
        private int lastErrorCode;
        private string lastErrorDescription = "";

        public string AddonIdentifier { get; set; }
        public string Server { get; set; }
        public string CompanyDB { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DbUserName { get; set; }
        public string DbPassword { get; set; }
        public BoSuppLangs language { get; set; }
        public BoDataServerTypes DbServerType { get; set; }
        public bool UseTrusted { get; set; }
        public bool InTransaction { get { return transaction != null; } }

        public int Connect()
        {
            try
            {
                // UserName, Password and UseTrusted play no part in connecting here, whereas the
                // DI API logs on as the SAP user given by UserName and Password.
                connection = new OdbcConnection("Driver={HDBODBC};ServerNode=" + Server + ";UID=" + DbUserName + ";PWD=" + DbPassword + ";CS=" + CompanyDB + ";");
                connection.Open();
                return 0;
            }
            catch (Exception e)
            {
                connection = null;
                return Fail(e);
            }
        }

        public void Disconnect()
        {
            if (transaction != null) EndTransaction(BoWfTransOpt.wf_RollBack);
            if (connection != null) connection.Dispose();
            connection = null;
        }

        public int GetLastErrorCode() { return lastErrorCode; }

        public string GetLastErrorDescription() { return lastErrorDescription; }

        public void StartTransaction()
        {
            if (transaction != null) throw new InvalidOperationException("A transaction is already running");
            transaction = connection.BeginTransaction();
        }

        public void EndTransaction(BoWfTransOpt endType)
        {
            if (transaction == null) throw new InvalidOperationException("No transaction is running");
            OdbcTransaction ending = transaction;
            transaction = null;
            if (endType == BoWfTransOpt.wf_Commit) ending.Commit(); else ending.Rollback();
            ending.Dispose();
        }

        public object GetBusinessObject(BoObjectTypes objectType)
        {
            switch (objectType)
            {
                case BoObjectTypes.BoRecordset: return new Recordset(this);
                case BoObjectTypes.oUserTables: return new UserTablesMD(this);
                case BoObjectTypes.oUserFields: return new UserFieldsMD(this);
                case BoObjectTypes.oUserQueries: return new UserQueries(this);
                case BoObjectTypes.oQueryCategory: return new QueryCategories(this);
                case BoObjectTypes.oFormattedSearches: return new FormattedSearches(this);
                case BoObjectTypes.oInventoryGenExit: return new Documents(this, 60, "OIGE", "IGE1");
                case BoObjectTypes.oInventoryGenEntry: return new Documents(this, 59, "OIGN", "IGN1");
                case BoObjectTypes.oProductionOrders: return new ProductionOrders(this);
                case BoObjectTypes.oActivityTypes: return new ActivityTypes(this);
                case BoObjectTypes.oActivityStatus: return new ActivityStatus(this);
            }
            // Any type not listed above, such as oItems or oBusinessPartners, throws
            // NotSupportedException here, where the DI API returns the business object.
            throw new NotSupportedException("Business object " + objectType);
        }

        public CompanyService GetCompanyService() { return new CompanyService(this); }

        /// <summary>The key of the object last added on this connection.</summary>
        public string GetNewObjectKey() { return NewObjectKey; }

        /// <summary>
        /// Only the Add methods of ActivityTypes and ActivityStatus in this stub set this key.
        /// After any other Add, GetNewObjectKey still returns the previous key, or "0", whereas the
        /// DI API returns the key of whatever object was added last.
        /// </summary>
        internal string NewObjectKey { get; set; } = "0";

        /// <summary>Records the error for GetLastError* and returns its non-zero code.</summary>
        internal int Fail(Exception e)
        {
            // Every failure gets code -1 and the exception's message, whereas the DI API reports a
            // distinct code for each kind of error.
            lastErrorCode = -1;
            lastErrorDescription = e.Message;
            return lastErrorCode;
        }

        /// <summary>A command on the company connection, inside the running transaction; values go
        /// in as ODBC parameters (?) in the given order.</summary>
        internal OdbcCommand Command(string sql, params object[] values)
        {
            OdbcCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            foreach (object value in values)
                command.Parameters.AddWithValue("p" + command.Parameters.Count, value ?? DBNull.Value);
            return command;
        }

        internal int Execute(string sql, params object[] values)
        {
            using (OdbcCommand command = Command(sql, values)) return command.ExecuteNonQuery();
        }

        internal object Scalar(string sql, params object[] values)
        {
            using (OdbcCommand command = Command(sql, values))
            {
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>The next number after the largest in a numeric key column.</summary>
        internal int NextKey(string table, string column)
        {
            return Convert.ToInt32(Scalar("SELECT COALESCE(MAX(\"" + column + "\"), 0) + 1 FROM \"" + table + "\""));
        }
    }

    /// <summary>Base of the DI objects that report errors through the company.</summary>
    public abstract class DIObject
    {
        internal CompanyClass Company { get; private set; }

        internal DIObject(CompanyClass company) { Company = company; }

        /// <summary>Runs a write; 0 on success, else the error code that GetLastError* reports.</summary>
        internal int Try(Action action)
        {
            try { action(); return 0; }
            catch (Exception e) { return Company.Fail(e); }
        }
    }

    public class Recordset : DIObject
    {
        private List<object[]> rows = new List<object[]>();
        private int position;

        internal Recordset(CompanyClass company) : base(company) { Fields = new Fields(this); }

        public Fields Fields { get; private set; }
        public int RecordCount { get { return rows.Count; } }
        public bool EoF { get { return position >= rows.Count; } }

        internal string[] Names { get; private set; } = new string[0];
        internal Type[] Types { get; private set; } = new Type[0];
        internal object[] Current { get { return rows[position]; } }

        /// <summary>Runs the statement; a result set is read whole, the cursor on its first row.</summary>
        public void DoQuery(string queryStr)
        {
            rows = new List<object[]>();
            position = 0;
            using (OdbcCommand command = Company.Command(queryStr))
            using (OdbcDataReader reader = command.ExecuteReader())
            {
                Names = new string[reader.FieldCount];
                Types = new Type[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    Names[i] = reader.GetName(i);
                    Types[i] = reader.GetFieldType(i);
                }
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
        }

        public void MoveNext()
        {
            if (position < rows.Count) position++;
        }
    }

    public class Fields
    {
        private readonly Recordset recordset;

        internal Fields(Recordset recordset) { this.recordset = recordset; }

        public int Count { get { return recordset.Names.Length; } }

        /// <summary>A field by position (int) or by column name (string).</summary>
        public Field Item(object index)
        {
            int i = index is string ? Array.IndexOf(recordset.Names, (string)index) : Convert.ToInt32(index);
            if (i < 0 || i >= Count) throw new IndexOutOfRangeException("No field " + index);
            return new Field(recordset, i);
        }
    }

    public class Field
    {
        private readonly Recordset recordset;
        private readonly int index;

        internal Field(Recordset recordset, int index)
        {
            this.recordset = recordset;
            this.index = index;
        }

        public string Name { get { return recordset.Names[index]; } }

        public object Value { get { return recordset.Current[index]; } }

        public BoFieldTypes Type
        {
            get
            {
                TypeCode code = System.Type.GetTypeCode(recordset.Types[index]);
                if (code == TypeCode.DateTime) return BoFieldTypes.db_Date;
                if (code == TypeCode.Decimal || code == TypeCode.Double || code == TypeCode.Single) return BoFieldTypes.db_Float;
                if (code >= TypeCode.SByte && code <= TypeCode.UInt64) return BoFieldTypes.db_Numeric;
                return BoFieldTypes.db_Alpha;
            }
        }

        /// <summary>
        /// This stub always gives st_None, whatever the column, while the DI API reports the
        /// field's actual subtype.
        /// </summary>
        public BoFldSubTypes SubType { get { return BoFldSubTypes.st_None; } }

        public BoYesNoEnum IsNull() { return Value == DBNull.Value ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; }
    }
}
