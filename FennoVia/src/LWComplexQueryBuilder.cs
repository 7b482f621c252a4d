/*
 * Assembles a SELECT from a head table given to the constructor, further tables added with
 * AddTable under aliases, and extra plain or aggregate columns added with AddComplexColumn. Text
 * is rebuilt from the current state on every read: each table's columns in the order the tables
 * were added, then the extra columns, then FROM with cross-joined tables followed by the JOIN
 * clauses, then the text of the Where and OrderBy builders, which receive this builder, and
 * finally SQL Server paging. Join pairs and complex columns without an alias look up the table
 * that owns the column, so a table must be added before any of its columns is referenced.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoVia
{
    /// <summary>
    /// Builds a SELECT over a head table plus joined or cross-joined tables, with optional
    /// aggregate columns, DISTINCT, TOP and SQL Server paging.
    /// </summary>
    public class LWComplexQueryBuilder<T> : ILWQueryBuilder<T> where T: LWDataTransferObject
    {
        public LWWhereBuilder Where { get; private set; }
        public LWOrderByBuilder OrderBy { get; private set; }
        public String MainTableAlias { get; private set; }
        
        private Dictionary<String, List<LWColumn>> ColumnsByTable { get; set; }
        /// <summary>
        /// Top, Limit and Offset use -1 to mean unset; Text writes TOP only for a positive Top and
        /// writes paging only under the conditions checked there.
        /// </summary>
        private int Top { get; set; }
        private int Limit { get; set; }
        private int Offset { get; set; }
        private bool Distinct { get; set; }
        /// <summary>
        /// Fully formed "expression AS alias" strings, appended after all table columns.
        /// </summary>
        private List<String> ComplexColumns { get; set; }
        /// <summary>
        /// One registered table: its parser, the columns it selects, its alias, how it joins and
        /// the join condition when there is one.
        /// </summary>
        private class LWParserExtension
        {
            public ILWParser Parser { get; private set; }
            public LWParserJoinTypeExtended JoinType { get; private set; }
            public String TableAlias { get; private set; }
            public LWJoinExpression JoinExpression { get; private set; }
            public LWColumn[] Columns { get; private set; }
            public LWParserExtension(ILWParser parser, LWColumn[] columns, String tableAlias, LWParserJoinTypeExtended joinType, LWJoinExpression joinExpression)
            {
                this.Parser = parser;
                this.Columns = columns;
                this.TableAlias = tableAlias;
                this.JoinType = joinType;
                this.JoinExpression = joinExpression;
            }
        }
        /// <summary>
        /// Keyed by alias; the SQL lists the tables and columns in the order they were added, kept
        /// in ParserOrder, not in alias sort order. "T10" sorts before "T2".
        /// </summary>
        SortedList<String, LWParserExtension> Parsers { get; set; }
        /// <summary>
        /// Insertion order of aliases, used by Text so the SQL follows the order in which tables
        /// were added.
        /// </summary>
        private List<String> ParserOrder = new List<String>();
        public LWComplexQueryBuilder(LWParser<T> parser, LWColumn[] columns = null, String tableAlias = null, bool distinct = false, int top = -1, int offset = -1, int limit = -1)
        {
            this.Where = new LWWhereBuilder(this);
            this.OrderBy = new LWOrderByBuilder(this);
            this.Parsers = new SortedList<string,LWParserExtension>();
            // With no alias given, Parsers is still empty here, so this yields "T0"; AddParser
            // below receives the original null alias and, with Parsers still empty, also generates
            // "T0", so MainTableAlias matches the head table's key.
            this.MainTableAlias = (String.IsNullOrEmpty(tableAlias)) ? GetNewTableAlias() : tableAlias;
            this.Distinct = distinct;
            this.Top = top;
            this.Offset = offset;
            this.Limit = limit;
            this.AddParser(parser, columns, tableAlias, LWParserJoinTypeExtended.Head, null);
            this.ComplexColumns = new List<string>();
            this.Parser = parser;
        }

        private void AddParser(ILWParser parser, LWColumn[] columns, String tableAlias, LWParserJoinTypeExtended joinType, LWJoinExpression joinExpression)
        {
            if (String.IsNullOrEmpty(tableAlias))
                tableAlias = GetNewTableAlias();
            if (columns == null)
                columns = parser.Columns;
            // SortedList.Add throws ArgumentException when the alias is already in use, before
            // ParserOrder is touched.
            Parsers.Add(tableAlias,
                new LWParserExtension(parser, columns, tableAlias, joinType, joinExpression));
            ParserOrder.Add(tableAlias);
            // Inner and left outer joins need a non-empty join expression. A pair with no alias
            // gets the first table, in alias sort order, whose parser declares that column; the
            // table just added is already registered, so its own columns resolve too.
            if ((joinType == LWParserJoinTypeExtended.Inner) || (joinType == LWParserJoinTypeExtended.LeftOuter))
            {
                if ((joinExpression == null) || (joinExpression.Count==0))
                    throw new Exception("Invalid join");
                foreach (LWJoinExpression.LWJoinPair joinPair in joinExpression)
                {
                    if (String.IsNullOrEmpty(joinPair.TableAlias1))
                        joinPair.TableAlias1 = GetTableAliasForColumn(joinPair.Column1);
                    if (String.IsNullOrEmpty(joinPair.TableAlias2))
                        joinPair.TableAlias2 = GetTableAliasForColumn(joinPair.Column2);
                }
            }
        }

        /// <summary>
        /// AddTable casts the public join type to this enum by number, so None, Inner and LeftOuter
        /// must keep the same numeric values there; Head is assigned only to the constructor's
        /// table.
        /// </summary>
        private enum LWParserJoinTypeExtended
        {
            Head = 255,
            None = 0,
            Inner = 1,
            LeftOuter = 2
        }

        public LWParser<T> Parser { get; private set; }
        /// <summary>
        /// Columns are compared by reference, against every column the parser declares rather than
        /// only the selected ones. Tables are searched in alias sort order, so in a self-join where
        /// T0 and T1 share a column object, T0 wins. An unknown column throws.
        /// </summary>
        public String GetTableAliasForColumn(LWColumn column)
        {
            foreach (LWParserExtension parser in this.Parsers.Values)
            {
                foreach (LWColumn existsColumn in parser.Parser.Columns)
                    if (column == existsColumn)
                        return parser.TableAlias;
            }
            throw new Exception("Column not found in query");
        }

        public string Text
        {
            get
            {
                String result = "SELECT ";
                if (this.Distinct)
                    result += " DISTINCT";
                if (this.Top > 0)
                    result += " TOP " + this.Top.ToString();
                String columnList = "";
                String tableList = "";
                String innerJoin = "";
                // A table added with join type None is cross joined in FROM even if it was added
                // after a joined table.
                foreach (LWParserExtension parser in ParserOrder.Select(a => Parsers[a]))
                {
                    foreach (LWColumn column in parser.Columns)
                    {
                        columnList += ((String.IsNullOrEmpty(columnList)) ? "" : ", ") + LWUtility.DBColumnName(column, parser.TableAlias);
                    }
                    // Head and None tables are cross joined in FROM, and all JOIN clauses
                    // follow them, regardless of the order in which tables were added.
                    if ((parser.JoinType == LWParserJoinTypeExtended.Head) || (parser.JoinType == LWParserJoinTypeExtended.None))
                    {
                        tableList += ((String.IsNullOrEmpty(tableList)) ? "" : Environment.NewLine + "CROSS JOIN ") + LWUtility.DBTableName(parser.Parser.Table, parser.TableAlias);
                    }
                    else if (parser.JoinType == LWParserJoinTypeExtended.Inner)
                    {
                        innerJoin += Environment.NewLine + "INNER JOIN " + LWUtility.DBTableName(parser.Parser.Table, parser.TableAlias) + " ON " + parser.JoinExpression.Text;
                    }
                    else if (parser.JoinType == LWParserJoinTypeExtended.LeftOuter)
                    {
                        innerJoin += Environment.NewLine + "LEFT OUTER JOIN " + LWUtility.DBTableName(parser.Parser.Table, parser.TableAlias) + " ON " + parser.JoinExpression.Text;
                    }
                }
                // Extra columns always come after every table's own columns, whatever order the
                // calls were made in.
                foreach (String complexColumn in this.ComplexColumns)
                {
                    columnList += ((String.IsNullOrEmpty(columnList)) ? "" : ", ") + complexColumn;
                }
                result += Environment.NewLine + "\t" + columnList;
                result += Environment.NewLine + "FROM" + Environment.NewLine + "\t" + tableList + innerJoin;
                String where = Where.Text;
                if (!String.IsNullOrEmpty(where))
                    result += Environment.NewLine + "WHERE" + Environment.NewLine + "\t" + where;
                String orderBy = this.OrderBy.Text;
                // On SQL Server, OFFSET requires an ORDER BY clause, so "ORDER BY 1", ordering by
                // the first selected column, is added when paging is written without an explicit
                // order.
                if (!String.IsNullOrEmpty(orderBy))
                    result += Environment.NewLine + "ORDER BY" + Environment.NewLine + "\t" + orderBy;
                else
                    if (!LWUtility.IsHana)
                        if (this.Offset > 0 || (this.Offset == 0 && this.Limit > 0))
                            result += Environment.NewLine + "ORDER BY 1";
                // On HANA, Offset and Limit produce no SQL at all. On SQL Server, paging is written
                // for a positive Offset, or for Offset 0 with a positive Limit.
                if (!LWUtility.IsHana)
                    if (this.Offset > 0 || (this.Offset == 0 && this.Limit > 0))
                    {
                        result += Environment.NewLine + "\tOFFSET " + Offset.ToString() + " ROWS";
                        if (this.Limit > 0)
                            result += Environment.NewLine + "\tFETCH NEXT " + Limit.ToString() + " ROWS ONLY";
                    }
                return result;
            }
        }

        /// <summary>
        /// Starts from the number of registered tables and counts up past any alias already taken:
        /// with T0 and T2 registered, it tries T2, finds it taken and returns T3.
        /// </summary>
        private String GetNewTableAlias()
        {
            int i = Parsers.Count;
            String result = "T" + i.ToString();
            while (this.Parsers.ContainsKey(result))
            {
                i++;
                result = "T" + i.ToString();
            }
            return result;
        }

        /// <summary>
        /// Passing null columns selects every column the parser declares; passing an empty array
        /// adds the table to FROM or JOIN without selecting from it.
        /// </summary>
        public void AddTable(ILWParser parser, LWParserJoinType joinType, LWColumn[] columns = null, string tableAlias = null, LWJoinExpression joinExpression = null)
        {
            AddParser(parser, columns, tableAlias, (LWParserJoinTypeExtended)joinType, joinExpression);
        }

        /// <summary>
        /// Wraps the column in the chosen aggregate and appends "AS alias" with the alias text as
        /// given, e.g. Sum with alias Total gives "SUM(&lt;column in its table&gt;) AS Total".
        /// Without a table alias, the column's owning table is looked up and the call throws if no
        /// table declares it; an unknown column type also throws.
        /// </summary>
        public void AddComplexColumn(LWColumn column, LWComplexColumnType columnType, String alias, String tableAlias = null)
        {
            if (String.IsNullOrEmpty(tableAlias))
                tableAlias = GetTableAliasForColumn(column);
            String complexColumn = null;
            switch (columnType)
            {
                case LWComplexColumnType.None: complexColumn = LWUtility.DBColumnName(column, tableAlias); break;
                case LWComplexColumnType.Max: complexColumn = "MAX(" + LWUtility.DBColumnName(column, tableAlias) + ")"; break;
                case LWComplexColumnType.Min: complexColumn = "MIN(" + LWUtility.DBColumnName(column, tableAlias) + ")"; break;
                case LWComplexColumnType.Average: complexColumn = "AVG(" + LWUtility.DBColumnName(column, tableAlias) + ")"; break;
                case LWComplexColumnType.Sum: complexColumn = "SUM(" + LWUtility.DBColumnName(column, tableAlias) + ")"; break;
                default: throw new Exception("Invalid column type: " + columnType.ToString());
            }
            string completeComplexColumn= string.Format("{0} AS {1}", complexColumn, alias);
            ComplexColumns.Add(completeComplexColumn);
        }
    }
}
