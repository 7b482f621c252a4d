/*
 * Maps rows of the RSC3 table, with its two columns ResCode and ItemCode, onto
 * DTOResourcesFixedAsset objects. GetColumnOrdinals finds both columns by name and marks their
 * positions. GetDTO reads them into the DTO, copies any other reader column into UserFields, and
 * then marks the DTO as not new with its dirty fields reset. Both columns are read with GetString
 * rather than a Null variant.
 */
using ValdeNia.DataObjects;
using FennoVia;
using BXMWData;

using System;
using System.Data;

namespace ValdeNia.Parsers
{
    public class ParserResourcesFixedAsset : LWParser<DTOResourcesFixedAsset>
    {
        private void OnCreated()
        {
        }

        public ParserResourcesFixedAsset()
        {
            this.OnCreated();
        }

        public LWColumn ColumnInternalResourceID { get; private set; }

        public LWColumn ColumnItemCode { get; private set; }

        protected override void InitializeTable()
        {
            this.Table = new LWTable("RSC3", DB.ResourcesFixedAsset);
        }

        protected override void InitializeColumns()
        {
            // Both columns are built with the same trailing false, true arguments that DocEntry
            // and LineNum get in ParserProductionOrderLine.
            this.ColumnInternalResourceID = new LWColumn("ResCode", DB.ResourcesFixedAsset__InternalResourceID, default(LWColumnAttribute), 20, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true);

            this.ColumnItemCode = new LWColumn("ItemCode", DB.ResourcesFixedAsset__ItemCode, default(LWColumnAttribute), 20, SAPbobsCOM.BoFieldTypes.db_Alpha, SAPbobsCOM.BoFldSubTypes.st_None, false, true);

            this.Columns = new LWColumn[] { this.ColumnInternalResourceID, this.ColumnItemCode };
        }

        /// <summary>
        /// Both name lookups throw if the reader lacks ResCode or ItemCode. Marking the two
        /// positions is what keeps these columns out of UserFields in GetDTO.
        /// </summary>
        public override LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
        {
            ColumnOrdinals ordinals = new ColumnOrdinals(reader.FieldCount);
            ordinals.InternalResourceID = reader.GetOrdinal(this.ColumnInternalResourceID.Name);
            ordinals.SetDTOField(ordinals.InternalResourceID);
            ordinals.ItemCode = reader.GetOrdinal(this.ColumnItemCode.Name);
            ordinals.SetDTOField(ordinals.ItemCode);

            return ordinals;
        }

        /// <summary>
        /// The ordinals must come from this class's GetColumnOrdinals, because the as cast gives
        /// null for any other type. Unlike ParserProductionOrderLine's ItemCode, both values here
        /// use GetString, not GetStringNull.
        /// </summary>
        public override DTOResourcesFixedAsset GetDTO(IDataReader reader, FennoVia.LWColumnOrdinals ordinals)
        {
            DTOResourcesFixedAsset dto = new DTOResourcesFixedAsset();
            ColumnOrdinals myOrdinals = ordinals as ColumnOrdinals;
            if (myOrdinals.InternalResourceID >= 0) { dto.InternalResourceID = base.GetString(reader, myOrdinals.InternalResourceID); }
            if (myOrdinals.ItemCode >= 0) { dto.ItemCode = base.GetString(reader, myOrdinals.ItemCode); }

            // Copies every reader column not flagged in DTOFields, such as a third column selected
            // with ResCode and ItemCode, into UserFields under its reader name.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (!myOrdinals.DTOFields[i])
                {
                    dto.UserFields.Add(reader.GetName(i), base.GetValueNull(reader, i));
                }
            }
            // These two steps come after both property assignments, so the DTO returns as an
            // existing row with any dirty state from those assignments cleared.
            dto.IsNew = false;
            dto.ResetDirtyFields();
            return dto;
        }

        public override LWParameterCollection GetParametersForInsert(DTOResourcesFixedAsset dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            return parameters;
        }
        public override LWParameterCollection GetParametersForUpdate(DTOResourcesFixedAsset dto)
        {
            LWParameterCollection parameters = new LWParameterCollection();
            return parameters;
        }

        public new class ColumnOrdinals : LWColumnOrdinals
        {
            public int InternalResourceID { get; set; }

            public int ItemCode { get; set; }

            public ColumnOrdinals(Int32 columnCount) : base(columnCount) { }
        }
    }
}
