/*
 * Checks the SQL text the framework's query builders and LWUtility.ToSQLString produce, with no
 * database involved. Each test picks a dialect by setting the static LWUtility.IsHana flag through
 * reflection, builds the query, and compares its whitespace-flattened text with the expected
 * string. The flag is shared by the whole process, so test parallelization is switched off for the
 * assembly. Otherwise one test could change the dialect while another is still building text.
 */
using System;
using System.Collections.Generic;
using FennoVia;
using FennoVia.Parsers;
using FennoVia.DataObjects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The SQL text the framework builds, in both dialects (no database needed).</summary>
    public class SqlTextTests
    {
        internal static void Dialect(bool hana)
        {
            // IsHana is static, so it is set with a null target. It stays at the new value until
            // the next call.
            typeof(LWUtility).GetProperty("IsHana").SetValue(null, hana);
        }

        /// <summary>
        /// Collapses every run of spaces, tabs and line breaks into one space. The assertions then
        /// do not depend on the layout the builders emit.
        /// </summary>
        private static string Flat(string sql) { return string.Join(" ", sql.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)); }

        [Fact]
        public void SimpleQueryQuotesPerDialectAndChainsWithOperators()
        {
            var parser = new ParserQuery();
            // Makes a fresh builder for each dialect, so quoting and N-prefixes come from the
            // current IsHana value.
            Func<bool, string> build = hana =>
            {
                Dialect(hana);
                var q = parser.GetNewSimpleQuery(new[] { parser.ColumnInternalKey, parser.ColumnQueryDescription }, top: 1);
                // Each operator joins its clause to the one before it. openBrackets: 1 opens a
                // bracket before the IN clause, and String(")") closes it below. The single quote
                // in it's is doubled in both dialects.
                q.Where.Equal(parser.ColumnQueryDescription, "it's").GreaterEqual(parser.ColumnQueryCategory, 2, LWLogicalOperator.And)
                    .In(parser.ColumnInternalKey, new[] { 1, 2 }, LWLogicalOperator.Or, openBrackets: 1).IsNull(parser.ColumnQuery, LWLogicalOperator.And);
                q.Where.String(")");
                q.OrderBy.Add(parser.ColumnQueryDescription, LWOrderingType.Descending);
                return Flat(q.Text);
            };
            Assert.Equal("SELECT TOP 1 \"IntrnalKey\", \"QName\" FROM \"OUQR\" WHERE \"QName\" = 'it''s' AND \"QCategory\" >= 2 OR (\"IntrnalKey\" IN (1, 2) AND \"QString\" IS NULL) ORDER BY \"QName\" DESC", build(true));
            Assert.Equal("SELECT TOP 1 [IntrnalKey], [QName] FROM [OUQR] WHERE [QName] = N'it''s' AND [QCategory] >= 2 OR ([IntrnalKey] IN (1, 2) AND [QString] IS NULL) ORDER BY [QName] DESC", build(false));
        }

        [Fact]
        public void ClausesWithoutAnOperatorAreJoinedWithAnd()
        {
            var parser = new ParserQuery();
            Dialect(true);
            // A clause with no operator, such as IsNotNull here, is joined with AND. The same
            // happens after the And property.
            var where = parser.NewWhereBuilder().Equal(parser.ColumnQueryCategory, 1).And.NotEqual(parser.ColumnInternalKey, 2).IsNotNull(parser.ColumnQuery);
            Assert.Equal("\"QCategory\" = 1 AND \"IntrnalKey\" <> 2 AND \"QString\" IS NOT NULL", where.Text);
        }

        [Fact]
        public void PagingIsWrittenOnSqlServerOnly()
        {
            var parser = new ParserQueryCategory();
            // The builder is made before the dialect is chosen. The assertions show that Text
            // reflects the dialect at the time it is read.
            var q = new LWSimpleQueryBuilder<DTOQueryCategory>(parser, new[] { parser.ColumnCategoryName }, offset: 20, limit: 10);
            Dialect(false);
            Assert.Equal("SELECT [CatName] FROM [OQCN] ORDER BY 1 OFFSET 20 ROWS FETCH NEXT 10 ROWS ONLY", Flat(q.Text));
            // An offset of 0 is still written as OFFSET 0 ROWS, with ORDER BY 1 added so that
            // paging is valid.
            Assert.Equal("SELECT [CatName] FROM [OQCN] ORDER BY 1 OFFSET 0 ROWS FETCH NEXT 10 ROWS ONLY",
                Flat(new LWSimpleQueryBuilder<DTOQueryCategory>(parser, new[] { parser.ColumnCategoryName }, offset: 0, limit: 10).Text));
            Assert.Equal("SELECT T0.[CatName] FROM [OQCN] AS T0 ORDER BY 1 OFFSET 0 ROWS FETCH NEXT 10 ROWS ONLY",
                Flat(new LWComplexQueryBuilder<DTOQueryCategory>(parser, new[] { parser.ColumnCategoryName }, offset: 0, limit: 10).Text));
            Dialect(true);
            // Under HANA the same builder omits offset and limit entirely.
            Assert.Equal("SELECT \"CatName\" FROM \"OQCN\"", Flat(q.Text));
        }

        [Fact]
        public void ComplexQueryJoinsTablesAndAggregates()
        {
            var query = new ParserQuery();
            var category = new ParserQueryCategory();
            Dialect(true);
            var q = new LWComplexQueryBuilder<DTOQuery>(query, new[] { query.ColumnQueryDescription });
            // The main table gets alias T0 and the joined table T1. The joined table's columns
            // follow the main ones in the SELECT list.
            q.AddTable(category, LWParserJoinType.LeftOuter, new[] { category.ColumnCategoryName }, null, new LWJoinExpression(query.ColumnQueryCategory, category.ColumnCategoryID, "T0", "T1"));
            q.AddComplexColumn(query.ColumnInternalKey, LWComplexColumnType.Max, "MaxKey");
            q.Where.NotEqual(category.ColumnCategoryName, "x");
            Assert.Equal("SELECT T0.\"QName\", T1.\"CatName\", MAX(T0.\"IntrnalKey\") AS MaxKey FROM \"OUQR\" AS T0 LEFT OUTER JOIN \"OQCN\" AS T1 ON T0.\"QCategory\" = T1.\"CategoryId\" WHERE T1.\"CatName\" <> 'x'", Flat(q.Text));
        }

        [Fact]
        public void ToSQLStringFormatsEachValueKind()
        {
            Dialect(true);
            Assert.Equal("NULL", LWUtility.ToSQLString(null));
            Assert.Equal("NULL", LWUtility.ToSQLString(DBNull.Value));
            // Under HANA a DateTime becomes a quoted yyyyMMdd literal, and its time of day is
            // dropped.
            Assert.Equal("'20261214'", LWUtility.ToSQLString(new DateTime(2026, 12, 14, 13, 5, 0)));
            Assert.Equal("'Y'", LWUtility.ToSQLString(true));
            // A TimeSpan is written as hours and minutes with no separator, so 13h 5m gives 1305.
            Assert.Equal("1305", LWUtility.ToSQLString(new TimeSpan(13, 5, 0)));
            Assert.Equal("1.5", LWUtility.ToSQLString(1.5m));
            // List items are formatted one by one and joined with a comma and a space.
            Assert.Equal("'a', 7", LWUtility.ToSQLString(new List<object> { "a", 7 }));
            Dialect(false);
            // SQL Server wraps the same yyyyMMdd literal in CONVERT with style 112.
            Assert.Equal("CONVERT(DATETIME,'20261214', 112)", LWUtility.ToSQLString(new DateTime(2026, 12, 14)));
            Assert.Equal("N'N'", LWUtility.ToSQLString(false));
        }
    }
}
