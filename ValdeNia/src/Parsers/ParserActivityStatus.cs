/*
 * Reads and writes rows of the OCLA table as DTOActivityStatus objects on top of the LWParser
 * base. InitializeTable and InitializeColumns define the table and its four columns.
 * GetColumnOrdinals looks each column up in a result set once, and GetDTO then uses those
 * positions for every row, copying any other column into UserFields. GetParametersForInsert turns
 * a DTO back into one parameter per column, in the same column order.
 */
using System.Collections.Generic;
using System.Data;
using FennoVia;
using SAPbobsCOM;
using ValdeNia.DataObjects;

namespace ValdeNia.Parsers
{
    /// <summary>
    /// Maps rows of OCLA (activity statuses) to DTOActivityStatus.
    /// </summary>
    public class ParserActivityStatus : LWParser<DTOActivityStatus>
    {
        private void OnCreated() { }

        public ParserActivityStatus()
            : base()
        {
            this.OnCreated();
        }

        public LWColumn ColumnStatusID { get; private set; }
        public LWColumn ColumnStatusName { get; private set; }
        public LWColumn ColumnStatusDescription { get; private set; }
        public LWColumn ColumnLocked { get; private set; }

        protected override void InitializeTable()
        {
            base.Table = new LWTable("OCLA", DB.ActivityStatus, LWTableAttribute.None, "");
        }

        protected override void InitializeColumns()
        {
            this.ColumnStatusID = new LWColumn("statusID", DB.ActivityStatus__StatusID, LWColumnAttribute.None, 11, BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, false, true, null, null, null, null);
            this.ColumnStatusName = new LWColumn("name", DB.ActivityStatus__StatusName, LWColumnAttribute.None, 30, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            this.ColumnStatusDescription = new LWColumn("descriptn", DB.ActivityStatus__StatusDescription, LWColumnAttribute.None, 100, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, null, null, null);
            // Locked lists N and Y as its valid values, each paired with a caption. GetDTO reads
            // it through GetBoolNull, so a DTO can hold null for it.
            this.ColumnLocked = new LWColumn("Locked", DB.ActivityStatus__Locked, LWColumnAttribute.None, 1, BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, true, false, null, new List<LWValidValue> { new LWValidValue("N", DB._No), new LWValidValue("Y", DB._Yes) }, null, null);
            // This array is what the base class receives as Columns. The four properties keep
            // their own references, so GetColumnOrdinals and the parameter methods do not depend
            // on the array's order.
            base.Columns = new LWColumn[] { this.ColumnStatusID, this.ColumnStatusName, this.ColumnStatusDescription, this.ColumnLocked };
        }

        /// <summary>
        /// Holds one reader position per column. Through the base it also holds the DTOFields
        /// marks, sized by the reader's field count, that GetDTO reads to tell mapped columns from
        /// extra ones.
        /// </summary>
        public class ColumnOrdinals : LWColumnOrdinals
        {
            public int StatusID { get; set; }
            public int StatusName { get; set; }
            public int StatusDescription { get; set; }
            public int Locked { get; set; }

            public ColumnOrdinals(int columnCount)
                : base(columnCount) { }
        }

        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            var ordinals = new ColumnOrdinals(reader.FieldCount);

            // GetOrdinal looks the column up by its Name. On an IDataReader a name absent from the
            // result set makes it throw, so a query must select all four columns.
            ordinals.StatusID = reader.GetOrdinal(this.ColumnStatusID.Name);
            // Marking this position keeps GetDTO from copying the status ID a second time into
            // UserFields.
            ordinals.SetDTOField(ordinals.StatusID);

            ordinals.StatusName = reader.GetOrdinal(this.ColumnStatusName.Name);
            ordinals.SetDTOField(ordinals.StatusName);

            ordinals.StatusDescription = reader.GetOrdinal(this.ColumnStatusDescription.Name);
            ordinals.SetDTOField(ordinals.StatusDescription);

            ordinals.Locked = reader.GetOrdinal(this.ColumnLocked.Name);
            ordinals.SetDTOField(ordinals.Locked);

            return ordinals;
        }

        public override DTOActivityStatus GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
        {
            var dto = new DTOActivityStatus();
            // The as cast yields null for ordinals not built by this parser's GetColumnOrdinals,
            // and the first check below would then throw.
            var columnOrdinals = ordinals as ColumnOrdinals;

            if (columnOrdinals.StatusID >= 0) dto.StatusID = this.GetInt(reader, columnOrdinals.StatusID);
            if (columnOrdinals.StatusName >= 0) dto.StatusName = this.GetStringNull(reader, columnOrdinals.StatusName);
            if (columnOrdinals.StatusDescription >= 0) dto.StatusDescription = this.GetStringNull(reader, columnOrdinals.StatusDescription);
            if (columnOrdinals.Locked >= 0) dto.Locked = this.GetBoolNull(reader, columnOrdinals.Locked);

            // Every column that GetColumnOrdinals did not mark is stored in UserFields under its
            // reader name. For example, if a row has statusID, name, descriptn, Locked and one
            // more column U_Extra, only U_Extra is added.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!columnOrdinals.DTOFields[i])
                    dto.UserFields.Add(reader.GetName(i), this.GetValueNull(reader, i));
            }
            dto.IsNew = false;
            // This call comes after all the assignments, so any dirty marks their setters record
            // are cleared. If it ran first, a freshly read DTO would report its loaded values as
            // changes.
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOActivityStatus dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            ret.Add(new LWParameter(ColumnStatusID, dto.StatusID));
            ret.Add(new LWParameter(ColumnStatusName, dto.StatusName));
            ret.Add(new LWParameter(ColumnStatusDescription, dto.StatusDescription));
            ret.Add(new LWParameter(ColumnLocked, dto.Locked));
            return ret;
        }

        public override LWParameterCollection GetParametersForUpdate(DTOActivityStatus dto)
        {
            LWParameterCollection ret = new LWParameterCollection();
            return ret;
        }
    }
}
