/*
 * Manages named SQL queries stored as SAP user queries. Reads go through the parser against the
 * query table, while creating and updating go through a DI UserQueries object from GetDIObject. A
 * query is found by its description text, which CreateOrUpgrageQuery sets to the query name. The
 * execute methods load a stored script by name, fill in $[name] placeholders from a dictionary and
 * run the result, returning null when no query has that name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SAPbobsCOM;

namespace FennoVia.BusinessObjects
{
    using TYPE = FennoVia.Parsers.ParserQuery;
    using DTO = FennoVia.DataObjects.DTOQuery;
    using PARSER = FennoVia.Parsers.ParserQuery;

    /// <summary>
    /// BOQuery handles the stored SAP queries
    /// </summary>
    public class BOQuery
    {
        private void OnCreated()
        {
        }
        /// <summary>
        /// The category is resolved by name first and must already exist, since its CategoryID is
        /// read directly. A new query is added with the name as its description. An existing one is
        /// loaded by InternalKey and category, and only its Query text is replaced, so it keeps its
        /// old category. In both cases the stored text is the description as comment lines,
        /// followed by the script.
        /// </summary>
        public void CreateOrUpgrageQuery(ILWTransaction tr, String categoryName, string queryName, string queryScript, string queryDescription)
        {
            DataObjects.DTOQueryCategory queryCategory = BL.QueryCategory.GetByName(tr, categoryName);
            DTO query = BL.Query.GetByName(tr, queryName);
            if (query == null)
            {
                using (LWDIObject<UserQueries> diO = GetDIObject())
                {
                    diO.Object.QueryCategory = queryCategory.CategoryID;
                    diO.Object.QueryDescription = queryName;
                    diO.Object.Query = GetQueryDescription(queryDescription) + queryScript;
                    diO.Object.Add();
                }
            }
            else
            {
                using (LWDIObject<UserQueries> diO = GetDIObject())
                {
                    diO.Object.GetByKey(query.InternalKey, query.QueryCategory);
                    diO.Object.Query = GetQueryDescription(queryDescription) + queryScript;
                    diO.Object.Update();
                }
            }
        }
        public DTO GetByName(ILWTransaction tr, String queryName)
        {
            LWCommand cmd = tr.CreateCommand();
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnQueryDescription, queryName);
            return cmd.ExecuteGet<DTO>(qb);

        }
        /// <summary>
        /// Returns null both when no query has this name and when the found row's Query is null.
        /// </summary>
        public String GetScriptByName(ILWTransaction tr, String queryName)
        {
            DTO dto = GetByName(tr, queryName);
            return dto == null ? null : dto.Query;
        }
        /// <summary>
        /// Splits on '.', drops empty pieces and writes each piece as its own "--" line ending in
        /// '.'. Example: "Lists items. Used by X." gives "--Lists items.\n-- Used by X.\n", keeping
        /// the leading space of the second piece. A null description throws on Split.
        /// </summary>
        private String GetQueryDescription(String description)
        {
            String desc = "";
            foreach (String desTxt in description.Split('.'))
            {
                if (!String.IsNullOrEmpty(desTxt))
                {
                    desc += "--" + desTxt + ".\n";
                }
            }
            return desc;

        }
        /// <summary>
        /// Returns the DataTable from the plain query runner; the generic overload below maps rows
        /// through the given parser instead.
        /// </summary>
        public System.Data.DataTable ExecuteQueryWithNamedParameters(ILWTransaction tr, String name, Dictionary<String, object> parameters)
        {
            // Find named query
            DTO qdto = GetByName(tr, name);

            // Query found
            if (qdto != null)
            {
                String query = ReplaceParameters(qdto.Query, parameters);

                LWCommand cmd = tr.CreateCommand();
                return cmd.ExecutePlainQuery(query);
            }
            // Query not found
            return null;
        }

        public List<T> ExecuteQueryWithNamedParameters<T>(ILWTransaction tr, LWParser<T> parser, String name, Dictionary<String, object> parameters) where T : LWDataTransferObject
        {
            // Find named query
            DTO qdto = GetByName(tr, name);

            // Query found
            if (qdto != null)
            {
                // Replace parameters in query
                String query = ReplaceParameters(qdto.Query, parameters);

                LWCommand cmd = tr.CreateCommand();
                return cmd.ExecuteQuery(parser, query);
            }
            // Query not found
            return null;
        }

        // Replaces all parameters, that have the syntax $[parameterName] with 
        // The parameter with the key 'parametereName'.
        // Nested parameters are not supported by this naive implementation.
        private String ReplaceParameters(String query, Dictionary<String, object> parameters)
        {
            String retVal = query;
            int startPos = 0;

            while (true)
            {
                int kwStartPos = retVal.IndexOf("$[", startPos);
                if (kwStartPos < 0)
                {
                    // No '$[' found
                    break;
                }
                // Next time search from the position after '$'
                startPos = kwStartPos + 1;
                // The closing bracket is searched from just after "$[", so "$[]" yields an empty
                // key. When no ']' follows, the text is left as it is, and the loop still ends
                // because the next search starts one character further on.
                int kwEndPos = retVal.IndexOf("]", kwStartPos + 2);
                if (kwEndPos >= 0)
                {
                    // Key of the parameter is between the '$[' and the ']'
                    String key = retVal.Substring(kwStartPos + 2, kwEndPos - kwStartPos - 2);
                    // Keys missing from the dictionary stay in the text unchanged, and lookup
                    // follows the dictionary's own comparer. Example: "A = $[code] AND B = $[x]"
                    // with only "code" given replaces the first placeholder with ToSQLString's
                    // result and leaves "$[x]" as written.
                    if (parameters.ContainsKey(key))
                    {
                        // Found parameter for name, convert it to an SQL literal
                        String str = LWUtility.ToSQLString( parameters[key]);

                        // Replace part from $[ until ] with str
                        retVal = retVal.Substring(0, kwStartPos) + str + retVal.Substring(kwEndPos + 1);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Filters with LIKE on the description plus a trailing '%', so prefix "FV" matches every
        /// query name starting with FV; any '%' or '_' inside the prefix also acts as a wildcard.
        /// </summary>
        public List<string> QueryNamesWithPrefix(LWTransaction tr, string modulePrefix)
        {
            List<string> result = new List<string>();
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Like(Parser.ColumnQueryDescription, modulePrefix + "%");
            List<DTO> dtos = tr.CreateCommand().ExecuteQuery<DTO>(qb);
            foreach (DTO d in dtos)
            {
                result.Add(d.QueryDescription);
            }
            return result;
        }
        public LWBusinessLogic BL { get; set; }
        public PARSER Parser { get; set; }
        public LWDIObject<UserQueries> GetDIObject()
        {
            return new LWDIObject<UserQueries>(BL.SBOCompany, BoObjectTypes.oUserQueries);
        }
        public BOQuery(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new TYPE();
            BL.RegisterParser(Parser);
            OnCreated();
        }
        /// <summary>
        /// A query is keyed by InternalKey together with QueryCategory, the same pair used to load
        /// the DI object in CreateOrUpgrageQuery and to target the row in Update.
        /// </summary>
        public DTO GetByKey(ILWTransaction tr, int internalKey, int queryCategory)
        {
            LWSimpleQueryBuilder<DTO> qb = Parser.GetNewSimpleQuery();
            qb.Where.Equal(Parser.ColumnInternalKey, internalKey)
                .Equal(Parser.ColumnQueryCategory, queryCategory, LWLogicalOperator.And);
            return tr.CreateCommand().ExecuteGet<DTO>(qb);
        }
        public List<DTO> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery<DTO>(Parser.GetNewSimpleQuery());
        }
        public int Update(ILWTransaction tr, DTO dto)
        {
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnInternalKey, dto.InternalKey)
                .Equal(Parser.ColumnQueryCategory, dto.QueryCategory, LWLogicalOperator.And));
        }
    }
}
