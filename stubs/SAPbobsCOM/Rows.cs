// Stand-in for the SAP Business One DI API (SAPbobsCOM): activities (OCLG), goods issues and
// receipts (OIGE/IGE1, OIGN/IGN1 with serial rows in SRI1 and batch rows in IBT1) and production
// order lines (WOR1), stored as plain rows with their user fields; no SAP stock or posting logic
// beyond refusing a document whose base production order is not released or lacks the base line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAPbobsCOM
{
    /// <summary>Values are the characters stored in OCLG.Action.</summary>
    public enum BoActivities { cn_Task = 'T', cn_Note = 'E' }

    /// <summary>Values are the characters stored in OCLG.DurType.</summary>
    public enum BoDurations { du_Seconds = 'S' }

    /// <summary>Values are those stored in OCLG.Priority.</summary>
    public enum BoMsgPriorities { pr_Normal = 1 }

    /// <summary>Values are the characters stored in WOR1.IssueType.</summary>
    public enum BoIssueMethod { im_Manual = 'M' }

    public enum ActivitiesServiceDataInterfaces { asdiActivity, asdiActivityParams }

    /// <summary>One row's column values; the changed ones are written by Insert or Update.</summary>
    public class TableRow : DIObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly HashSet<string> changed = new HashSet<string>();

        internal TableRow(CompanyClass company, string table) : base(company)
        {
            Table = table;
            UserFields = new UserFields(this);
        }

        internal string Table { get; private set; }
        public UserFields UserFields { get; private set; }
        internal bool IsChanged { get { return changed.Count > 0; } }

        internal object this[string column]
        {
            get { object value; return values.TryGetValue(column, out value) && value != DBNull.Value ? value : null; }
            set { values[column] = value; changed.Add(column); }
        }

        internal T Get<T>(string column) { object value = this[column]; return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T)); }

        /// <summary>A time column holds hours and minutes as HHMM.</summary>
        internal DateTime GetTime(string column) { return ToTime(this[column]); }

        internal void SetTime(string column, DateTime value) { this[column] = value.Hour * 100 + value.Minute; }

        internal static DateTime ToTime(object hhmm)
        {
            int value = hhmm == null || hhmm == DBNull.Value ? 0 : Convert.ToInt32(hhmm);
            return new DateTime(1899, 12, 30, value / 100, value % 100, 0);
        }

        internal void Load(string keyColumn, object key)
        {
            using (var command = Company.Command("SELECT * FROM \"" + Table + "\" WHERE \"" + keyColumn + "\" = ?", key))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read()) throw new InvalidOperationException("No row in " + Table + " for " + keyColumn + " " + key);
                for (int i = 0; i < reader.FieldCount; i++) values[reader.GetName(i)] = reader.GetValue(i);
            }
            changed.Clear();
        }

        internal void Insert()
        {
            var columns = changed.ToList();
            Company.Execute("INSERT INTO \"" + Table + "\" (" + string.Join(", ", columns.Select(c => "\"" + c + "\"")) + ") VALUES (" +
                string.Join(", ", columns.Select(c => "?")) + ")", columns.Select(c => values[c]).ToArray());
            changed.Clear();
        }

        internal void Update(string keyColumn)
        {
            var columns = changed.ToList();
            if (columns.Count == 0) return;
            Company.Execute("UPDATE \"" + Table + "\" SET " + string.Join(", ", columns.Select(c => "\"" + c + "\" = ?")) + " WHERE \"" + keyColumn + "\" = ?",
                columns.Select(c => values[c]).Concat(new[] { values[keyColumn] }).ToArray());
            changed.Clear();
        }
    }

    /// <summary>The user fields (U_ columns) of a row, typed as CUFD describes them.</summary>
    public class UserFields
    {
        private readonly TableRow row;
        private Dictionary<string, string> types;

        internal UserFields(TableRow row) { this.row = row; }

        public UserFields Fields { get { return this; } }

        public UserField Item(object index)
        {
            // Only a field name works here, as the index is cast to string; the DI API's
            // Fields.Item also takes an integer position, which in this stub fails the cast.
            string name = (string)index;
            if (types == null)
            {
                types = new Dictionary<string, string>();
                using (var command = row.Company.Command("SELECT \"AliasID\", \"TypeID\", \"EditType\" FROM \"CUFD\" WHERE \"TableID\" = ?", row.Table))
                using (var reader = command.ExecuteReader())
                    while (reader.Read()) types["U_" + reader.GetString(0)] = reader.GetString(1) + (reader.IsDBNull(2) ? "" : reader.GetString(2));
            }
            if (!types.ContainsKey(name)) throw new ArgumentException("No user field " + name + " in " + row.Table);
            return new UserField(row, name, types[name]);
        }
    }

    public class UserField
    {
        private readonly TableRow row;
        private readonly string name, type;

        internal UserField(TableRow row, string name, string type)
        {
            this.row = row;
            this.name = name;
            this.type = type;
        }

        /// <summary>Reads give the field type's value (its empty value for NULL): double, int,
        /// string or DateTime; a time field takes and gives a DateTime.</summary>
        public object Value
        {
            get
            {
                object value = row[name];
                if (type == "DT") return TableRow.ToTime(value);
                switch (type[0])
                {
                    case 'B': return Convert.ToDouble(value ?? 0);
                    case 'N': return Convert.ToInt32(value ?? 0);
                    case 'D': return value ?? new DateTime(1899, 12, 30);
                }
                return Convert.ToString(value);
            }
            set
            {
                if (type == "DT" && value is DateTime) row.SetTime(name, (DateTime)value);
                else row[name] = value;
            }
        }
    }

    public class ActivitiesService : DIObject
    {
        internal ActivitiesService(CompanyClass company) : base(company) { }

        public object GetDataInterface(ActivitiesServiceDataInterfaces id)
        {
            if (id == ActivitiesServiceDataInterfaces.asdiActivityParams) return new ActivityParams();
            return new ActivityRow(Company);
        }

        public ActivityParams AddActivity(Activity activity)
        {
            var row = (ActivityRow)activity;
            row.ActivityCode = Company.NextKey("OCLG", "ClgCode");
            row.Insert();
            Company.NewObjectKey = row.ActivityCode.ToString();
            return new ActivityParams { ActivityCode = row.ActivityCode };
        }

        public Activity GetActivity(ActivityParams activityParams)
        {
            var activity = new ActivityRow(Company);
            activity.Load("ClgCode", activityParams.ActivityCode);
            return activity;
        }

        public void UpdateActivity(Activity activity) { ((ActivityRow)activity).Update("ClgCode"); }
    }

    public class ActivityParams
    {
        public int ActivityCode { get; set; }
    }

    /// <summary>An activity: a row of OCLG (an interface, as it has a member of its own name).</summary>
    public interface Activity
    {
        UserFields UserFields { get; }
        BoActivities Activity { get; set; }
        DateTime ActivityDate { get; set; }
        DateTime ActivityTime { get; set; }
        string DocEntry { get; set; }
        string DocTypeEx { get; set; }
        BoDurations DurationType { get; set; }
        int HandledBy { get; set; }
        int HandledByEmployee { get; set; }
        BoYesNoEnum Personalflag { get; set; }
        BoMsgPriorities Priority { get; set; }
        BoYesNoEnum Reminder { get; set; }
        int PreviousActivity { get; set; }
        string Notes { get; set; }
        string Details { get; set; }
        int Status { get; set; }
        int Subject { get; set; }
        DateTime StartDate { get; set; }
        DateTime StartTime { get; set; }
        DateTime EndDuedate { get; set; }
        DateTime EndTime { get; set; }
    }

    internal class ActivityRow : TableRow, Activity
    {
        internal ActivityRow(CompanyClass company) : base(company, "OCLG") { }

        internal int ActivityCode { get { return Get<int>("ClgCode"); } set { this["ClgCode"] = value; } }
        public BoActivities Activity { get { return (BoActivities)Get<string>("Action")[0]; } set { this["Action"] = ((char)value).ToString(); } }
        public DateTime ActivityDate { get { return Get<DateTime>("CntctDate"); } set { this["CntctDate"] = value.Date; } }
        public DateTime ActivityTime { get { return GetTime("CntctTime"); } set { SetTime("CntctTime", value); } }
        public string DocEntry { get { return Get<string>("DocEntry"); } set { this["DocEntry"] = value; } }
        public string DocTypeEx { get { return Get<string>("DocType"); } set { this["DocType"] = value; } }
        public BoDurations DurationType { get { return (BoDurations)Get<string>("DurType")[0]; } set { this["DurType"] = ((char)value).ToString(); } }
        public int HandledBy { get { return Get<int>("AttendUser"); } set { this["AttendUser"] = value; } }
        public int HandledByEmployee { get { return Get<int>("AttendEmpl"); } set { this["AttendEmpl"] = value; } }
        public BoYesNoEnum Personalflag { get { return Get<string>("personal") == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; } set { this["personal"] = value == BoYesNoEnum.tYES ? "Y" : "N"; } }
        public BoMsgPriorities Priority { get { return (BoMsgPriorities)Get<int>("Priority"); } set { this["Priority"] = ((int)value).ToString(); } }
        public BoYesNoEnum Reminder { get { return Get<string>("Reminder") == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO; } set { this["Reminder"] = value == BoYesNoEnum.tYES ? "Y" : "N"; } }
        public int PreviousActivity { get { return Get<int>("prevActvty"); } set { this["prevActvty"] = value; } }
        public string Notes { get { return Get<string>("Notes"); } set { this["Notes"] = value; } }
        public string Details { get { return Get<string>("Details"); } set { this["Details"] = value; } }
        public int Status { get { return Get<int>("status"); } set { this["status"] = value; } }
        public int Subject { get { return Get<int>("CntctSbjct"); } set { this["CntctSbjct"] = value; } }
        public DateTime StartDate { get { return Get<DateTime>("Recontact"); } set { this["Recontact"] = value.Date; } }
        public DateTime StartTime { get { return GetTime("BeginTime"); } set { SetTime("BeginTime", value); } }
        public DateTime EndDuedate { get { return Get<DateTime>("endDate"); } set { this["endDate"] = value.Date; } }
        public DateTime EndTime { get { return GetTime("ENDTime"); } set { SetTime("ENDTime", value); } }
    }

    /// <summary>A list of rows with a current one, as the DI lines are: the first row is there from
    /// the start, Add appends one and makes it current; rows nothing was set on are not stored.</summary>
    public abstract class RowList<T> where T : TableRow
    {
        internal readonly List<T> Rows = new List<T>();
        private readonly Func<T> NewRow;

        internal RowList(Func<T> newRow, bool firstRow = true)
        {
            NewRow = newRow;
            if (firstRow) Rows.Add(NewRow());
        }

        internal T Current { get { return Rows[Rows.Count - 1]; } }

        public virtual void Add() { Rows.Add(NewRow()); }

        internal IEnumerable<T> Written { get { return Rows.Where(r => r.IsChanged); } }
    }

    public class SerialNumbers : RowList<TableRow>
    {
        internal SerialNumbers(CompanyClass company) : base(() => new TableRow(company, "SRI1")) { }

        public int SystemSerialNumber { get { return Current.Get<int>("SysSerial"); } set { Current["SysSerial"] = value; } }
        public string InternalSerialNumber { get { return Current.Get<string>("IntrSerial"); } set { Current["IntrSerial"] = value; } }
        public DateTime ManufactureDate { get { return Current.Get<DateTime>("MnfDate"); } set { Current["MnfDate"] = value; } }
    }

    public class BatchNumbers : RowList<TableRow>
    {
        internal BatchNumbers(CompanyClass company) : base(() => new TableRow(company, "IBT1")) { }

        public string BatchNumber { get { return Current.Get<string>("BatchNum"); } set { Current["BatchNum"] = value; } }
        public double Quantity { get { return Current.Get<double>("Quantity"); } set { Current["Quantity"] = value; } }
        public DateTime ManufacturingDate { get { return Current.Get<DateTime>("MnfDate"); } set { Current["MnfDate"] = value; } }
    }

    public class Document_Lines : RowList<Document_Lines.Row>
    {
        internal Document_Lines(CompanyClass company, string table) : base(() => new Row(company, table)) { }

        public int BaseType { get { return Current.Get<int>("BaseType"); } set { Current["BaseType"] = value; } }
        public int BaseEntry { get { return Current.Get<int>("BaseEntry"); } set { Current["BaseEntry"] = value; } }
        public int BaseLine { get { return Current.Get<int>("BaseLine"); } set { Current["BaseLine"] = value; } }
        public double Quantity { get { return Current.Get<double>("Quantity"); } set { Current["Quantity"] = value; } }
        public string WarehouseCode { get { return Current.Get<string>("WhsCode"); } set { Current["WhsCode"] = value; } }
        public SerialNumbers SerialNumbers { get { return Current.SerialNumbers; } }
        public BatchNumbers BatchNumbers { get { return Current.BatchNumbers; } }

        public class Row : TableRow
        {
            internal Row(CompanyClass company, string table) : base(company, table)
            {
                SerialNumbers = new SerialNumbers(company);
                BatchNumbers = new BatchNumbers(company);
            }

            internal SerialNumbers SerialNumbers { get; private set; }
            internal BatchNumbers BatchNumbers { get; private set; }
        }
    }

    /// <summary>A goods issue (object type 60: OIGE/IGE1) or goods receipt (59: OIGN/IGN1).</summary>
    public class Documents : TableRow
    {
        private readonly int objectType;

        internal Documents(CompanyClass company, int objectType, string table, string linesTable) : base(company, table)
        {
            this.objectType = objectType;
            Lines = new Document_Lines(company, linesTable);
        }

        public Document_Lines Lines { get; private set; }
        public string Comments { get { return Get<string>("Comments"); } set { this["Comments"] = value; } }
        public DateTime DocDate { get { return Get<DateTime>("DocDate"); } set { this["DocDate"] = value.Date; } }

        /// <summary>Writes the header, its lines and their serial and batch rows. A line opened by
        /// Lines.Add must have values, and a line based on a production order (202) needs the order
        /// released and its base line there.</summary>
        public int Add()
        {
            return Try(() =>
            {
                if (Lines.Rows.Skip(1).Any(l => !l.IsChanged))
                    throw new InvalidOperationException("A document line has no values");
                foreach (var line in Lines.Written.Where(l => l.Get<int>("BaseType") == 202))
                {
                    object baseEntry = line["BaseEntry"], baseLine = line["BaseLine"];
                    if (Convert.ToString(Company.Scalar("SELECT \"Status\" FROM \"OWOR\" WHERE \"DocEntry\" = ?", baseEntry)) != "R")
                        throw new InvalidOperationException("Production order " + baseEntry + " is not released");
                    if (baseLine != null && Convert.ToInt32(Company.Scalar("SELECT COUNT(*) FROM \"WOR1\" WHERE \"DocEntry\" = ? AND \"LineNum\" = ?", baseEntry, baseLine)) == 0)
                        throw new InvalidOperationException("Production order " + baseEntry + " has no line " + baseLine);
                }
                int docEntry = Company.NextKey(Table, "DocEntry");
                this["DocEntry"] = docEntry;
                // DocNum is always set equal to DocEntry in this stub, whereas SAP Business One
                // takes DocNum from the document's numbering series, so the two can differ.
                this["DocNum"] = docEntry;
                Insert();
                int lineNum = 0;
                foreach (var line in Lines.Written.ToList())
                {
                    line["DocEntry"] = docEntry;
                    line["LineNum"] = lineNum;
                    line.Insert();
                    foreach (TableRow sub in line.SerialNumbers.Written.Concat(line.BatchNumbers.Written))
                    {
                        sub["BaseType"] = objectType;
                        sub["BaseEntry"] = docEntry;
                        sub["BaseLinNum"] = lineNum;
                        sub.Insert();
                    }
                    lineNum++;
                }
                Company.NewObjectKey = docEntry.ToString();
            });
        }
    }

    /// <summary>The lines added to a loaded order: Add appends one, numbered after the order's last line.</summary>
    public class ProductionOrders_Lines : RowList<TableRow>
    {
        internal ProductionOrders_Lines(CompanyClass company)
            : base(() => new TableRow(company, "WOR1"), false)
        {
        }

        internal int NextLineNum { get; set; }

        public override void Add()
        {
            base.Add();
            Current["LineNum"] = NextLineNum++;
        }

        public string ItemNo { get { return Current.Get<string>("ItemCode"); } set { Current["ItemCode"] = value; } }
        public double PlannedQuantity { get { return Current.Get<double>("PlannedQty"); } set { Current["PlannedQty"] = value; } }
        public double AdditionalQuantity { get { return Current.Get<double>("AdditQty"); } set { Current["AdditQty"] = value; } }
        public BoIssueMethod ProductionOrderIssueType { get { return (BoIssueMethod)Current.Get<string>("IssueType")[0]; } set { Current["IssueType"] = ((char)value).ToString(); } }
        public int LineNumber { get { return Current.Get<int>("LineNum"); } }
        public string Warehouse { get { return Current.Get<string>("wareHouse"); } set { Current["wareHouse"] = value; } }
    }

    /// <summary>A production order (object type 202); Update stores the lines added to it.</summary>
    public class ProductionOrders : DIObject
    {
        private int docEntry;

        internal ProductionOrders(CompanyClass company) : base(company) { Lines = new ProductionOrders_Lines(company); }

        public ProductionOrders_Lines Lines { get; private set; }

        public bool GetByKey(int DocEntry)
        {
            docEntry = DocEntry;
            Lines.NextLineNum = Convert.ToInt32(Company.Scalar("SELECT COALESCE(MAX(\"LineNum\"), -1) + 1 FROM \"WOR1\" WHERE \"DocEntry\" = ?", DocEntry));
            return Convert.ToInt32(Company.Scalar("SELECT COUNT(*) FROM \"OWOR\" WHERE \"DocEntry\" = ?", DocEntry)) > 0;
        }

        /// <summary>New lines are item lines, placed after the order's last line.</summary>
        public int Update()
        {
            return Try(() =>
            {
                foreach (var line in Lines.Rows)
                {
                    line["DocEntry"] = docEntry;
                    line["ItemType"] = 4;
                    line["VisOrder"] = Convert.ToInt32(Company.Scalar("SELECT COALESCE(MAX(\"VisOrder\"), -1) + 1 FROM \"WOR1\" WHERE \"DocEntry\" = ?", docEntry));
                    line.Insert();
                }
                Lines.Rows.Clear();
            });
        }
    }
}
