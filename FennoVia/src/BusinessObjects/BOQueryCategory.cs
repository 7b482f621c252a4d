/*
 * Reads SAP query categories from the database through its parser and creates missing ones through
 * a DI QueryCategories object. CreateOrGetCategory is the get-or-create entry point. GetByKey and
 * Update address a category by its numeric CategoryID.
 */
using System;
using System.Collections.Generic;

namespace FennoVia.BusinessObjects
{
    using SAPbobsCOM;
    using TYPE = FennoVia.Parsers.ParserQueryCategory;
    using DTO = FennoVia.DataObjects.DTOQueryCategory;
    using PARSER = FennoVia.Parsers.ParserQueryCategory;

    /// <summary>
    /// BOQueryCategory is BusinessObject class for Query Categories. It reads categories from the data base
    /// and creates missing ones through SAP Data objects.
    /// </summary>
    public class BOQueryCategory
    {
        private void OnCreated()
        {
        }

        /// <summary>
        /// Matches the category name exactly. BOQuery.CreateOrUpgrageQuery relies on this lookup to
        /// find the category for a query, and null comes back when none matches.
        /// </summary>
        public DTO GetByName(ILWTransaction tr, String categoryName)
        {
            LWCommand cmd = tr.CreateCommand();
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnCategoryName, categoryName);
            return cmd.ExecuteGet(qb);

        }

        /// <summary>
        /// The DI object is disposed before the category is read back by name, so the returned DTO
        /// carries the CategoryID the database assigned. If that reread still finds no row, null is
        /// returned. Calling it again with an existing name adds nothing.
        /// </summary>
        public DTO CreateOrGetCategory(ILWTransaction tr, String categoryName)
        {
            DTO dto = GetByName(tr, categoryName);
            if (dto == null)
            {
                using (LWDIObject<QueryCategories> diO = GetDIObject())
                {
                    diO.Object.Name = categoryName;
                    diO.Object.Add();
                }
                dto = GetByName(tr, categoryName);
            }
            return dto;
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public LWDIObject<QueryCategories> GetDIObject()
        {
            return new LWDIObject<QueryCategories>(BL.SBOCompany, BoObjectTypes.oQueryCategory);
        }
        public BOQueryCategory(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        public DTO GetByKey(ILWTransaction tr, int categoryID)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnCategoryID, categoryID);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public System.Collections.Generic.List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate<DTO>(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCategoryID, dto.CategoryID));
        }
    }
}
