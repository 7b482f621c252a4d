/*
 * Creates SAP formatted-search entries for form items through a DI FormattedSearches object. It
 * also reads the matching rows through its parser, to tell whether a given form and item already
 * have an entry. All reads run inside the caller's transaction.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
using SAPbobsCOM;
using TYPE = FennoVia.Parsers.ParserUserDefinedValue;
using DTO = FennoVia.DataObjects.DTOUserDefinedValue;
using PARSER = FennoVia.Parsers.ParserUserDefinedValue;

    public class BOUserDefinedValue
    {
        private void OnCreated()
        {
        }

        /// <summary>
        /// Matches on form and item only, so an existing entry for any column of that item makes
        /// this true.
        /// </summary>
        public bool IsExists(ILWTransaction tr, string formID, string itemID)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnFormID, formID).Equal(Parser.ColumnItemID, itemID, LWLogicalOperator.And);
            return tr.CreateCommand().ExecuteGet<DTO>(qb) != null;
        }

        /// <summary>
        /// Optional inputs are not written: an empty columnID or fieldID, and a queryID of -1. The
        /// three booleans map to tYES or tNO. The return code of Add goes to BL.HandleIfDIError,
        /// and the DI object is disposed when the using block ends.
        /// </summary>
        public void Add(LWSBOTransaction tr, string formID, string itemID, string columnID, BoFormattedSearchActionEnum actionType,
            int queryID, bool isRefresh, string fieldID, bool forceRefresh, bool byField)
        {
            using (LWDIObject<SAPbobsCOM.FormattedSearches> diO = GetDIObject())
            {
                diO.Object.Action = actionType;
                diO.Object.ByField = byField ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                if (!String.IsNullOrEmpty(columnID)) diO.Object.ColumnID = columnID;
                if (!String.IsNullOrEmpty(fieldID)) diO.Object.FieldID = fieldID;
                diO.Object.ForceRefresh = forceRefresh ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                diO.Object.FormID = formID;
                diO.Object.ItemID = itemID;
                if (queryID != -1) diO.Object.QueryID = queryID;
                diO.Object.Refresh = isRefresh ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                BL.HandleIfDIError(diO.Object.Add());
            }
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public LWDIObject<FormattedSearches> GetDIObject()
        {
            return new LWDIObject<FormattedSearches>(BL.SBOCompany, BoObjectTypes.oFormattedSearches);
        }
        public BOUserDefinedValue(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        public DTO GetByKey(ILWTransaction tr)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public System.Collections.Generic.List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder());
        }
    }
}
