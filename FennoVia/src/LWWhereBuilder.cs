namespace FennoVia
{
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The class to build WHERE clause as part of a query (mostly LWSimpleQueryBuilder)
	/// </summary>
	public class LWWhereBuilder
	{
		/// <summary>
		/// Every method appends to this text and nothing removes from it, so a condition can only
		/// be extended, never edited.
		/// </summary>
		private StringBuilder Expression { get; set; }

		/// <summary>
		/// set if original query (like SimpleQueryBuilder) can provide table alias for any column
		/// </summary>
		private ILWQueryBuilder QueryBuilder { get; set; }

		/// <summary>
		/// Gets final built SQL query
		/// </summary>
		public string Text { get { return Expression.ToString(); } }

		/// <summary>
		/// Reads as the AND before the next clause, e.g. Equal(A, 1).And.Equal(B, 2).
		/// </summary>
		public LWWhereBuilder And { get { return this; } }

		/// <summary>
		/// Without a query builder no alias is looked up, so columns are unqualified unless the
		/// caller passes an alias.
		/// </summary>
		public LWWhereBuilder()
		{
			Expression = new StringBuilder();
		}

		/// <summary>
		/// When a query builder is given, each clause with a null alias asks it for one.
		/// LWSimpleQueryBuilder returns its single TableAlias for every column.
		/// </summary>
		public LWWhereBuilder(ILWQueryBuilder queryBuilder)
			: this()
		{
			QueryBuilder = queryBuilder;
		}

		/// <summary>
		/// Appends a raw string (advanced users only), use with cautious as no syntax check is done
		/// </summary>
		/// <param name="text">Raw string</param>
		/// <returns>reference to itself, it is able to make fluent code</returns>
		public LWWhereBuilder String(string text)
		{
			// The text is appended as is, with no separator and no escaping, so the caller
			// supplies any leading " AND " or " OR " and all spacing.
			Expression.Append(text);
			return this;
		}

		/// <summary>
		/// This is shared by all column-to-value comparisons. A clause after the first without
		/// And or Or is joined with AND. On SQL Server, Equal(A, 5) then Equal(B, "x") gives
		/// "[A] = 5 AND [B] = N'x'".
		/// </summary>
		private LWWhereBuilder Clause(LWColumn column, object value, string oper, string tableAlias, LWLogicalOperator logicalOperator = LWLogicalOperator.None, int openBrackets = 0, int closingBrackets = 0)
		{
			// An explicit alias wins over the query builder. An empty string also wins, and then
			// DBColumnName writes the column unqualified.
			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			// Only the column, operator and value are format arguments. The prefix and brackets
			// are concatenated into the format string and never contain braces, so braces in a
			// name or value come out literally. With Or and openBrackets 1 this gives " OR ([A] =
			// 5", and bracket balance is left to the caller.
			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} {1} {2}" + new string(')', closingBrackets), LWUtility.DBColumnName(column, tableAlias), oper, LWUtility.ToSQLString(value));
			return this;
		}

		/// <summary>
		/// The And and Or texts carry their own surrounding spaces. None gives an empty prefix
		/// for the first clause and AND after it.
		/// </summary>
		private string OperatorToString(LWLogicalOperator logicalOperator)
		{
			switch (logicalOperator)
			{
				case LWLogicalOperator.None: return Expression.Length > 0 ? " AND " : "";
				case LWLogicalOperator.And: return " AND ";
				case LWLogicalOperator.Or: return " OR ";
			}
			// Any other enum value throws here, before anything is appended.
			throw new Exception("Unhandled logical operator type");
		}

        /// <summary>
        /// In this column-to-column form both sides are quoted identifiers, and nothing is
        /// formatted as a literal. Each side resolves its alias separately, so a join condition
        /// needs both aliases passed.
        /// </summary>
        private LWWhereBuilder Clause(LWColumn column1, LWColumn column2, string oper, string tableAlias1 = null, string tableAlias2 = null, LWLogicalOperator logicalOperator = LWLogicalOperator.None, int openBrackets = 0, int closingBrackets = 0)
		{
			if (tableAlias1 == null && QueryBuilder != null)
				tableAlias1 = QueryBuilder.GetTableAliasForColumn(column1);
			if (tableAlias2 == null && QueryBuilder != null)
				tableAlias2 = QueryBuilder.GetTableAliasForColumn(column2);

			// With LWSimpleQueryBuilder both columns get its one alias, so comparing two of its
			// columns yields "T0.[A] = T0.[B]".
			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} {1} {2}" + new string(')', closingBrackets), LWUtility.DBColumnName(column1, tableAlias1), oper, LWUtility.DBColumnName(column2, tableAlias2));
			return this;
		}

		/// <summary>
		/// Appends "column = value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column = value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of this column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name (usually used to build "column = value OR (column = value AND column = value)")</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name (usually used to build "column = value OR (column = value AND column = value)")</param>
		/// <returns></returns>
		public LWWhereBuilder Equal(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// A null or DBNull value is written as the NULL literal, giving "[A] = NULL". IsNull
			// builds the "IS NULL" form instead.
			return Clause(column, value, "=", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 = column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 = column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of this column 1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of this column 2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column 1 name (usually used to build "column = value OR (column = value AND column = value)")</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column 2 name (usually used to build "column = value OR (column = value AND column = value)")</param>
        /// <returns></returns>
        public LWWhereBuilder Equal(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// On SQL Server, Equal(A, B, And, "T0", "T1") gives " AND T0.[A] = T1.[B]".
			return Clause(column1, column2, "=", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column <> value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column <> value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of this column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name (usually used to build "column = value OR (column = value AND column = value)")</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name (usually used to build "column  <> value OR (column <> value AND column <> value)")</param>
		/// <returns></returns>
		public LWWhereBuilder NotEqual(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// A null value renders the same way as in Equal, giving "[A] <> NULL".
			return Clause(column, value, "<>", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 <> column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 <> column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of column 1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of column 2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column 1 name</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column 2 name</param>
        /// <returns></returns>
        public LWWhereBuilder NotEqual(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			return Clause(column1, column2, "<>", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column > value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column > value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of this column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name (usually used to build "column = value OR (column = value AND column = value)")</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name (usually used to build "column > value OR (column > value AND column > value)")</param>
		/// <returns></returns>
		public LWWhereBuilder Greater(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// A DateTime value loses its time part, so on SQL Server the column is compared with
			// midnight of that day.
			return Clause(column, value, ">", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 > column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 > column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of column 1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of column 2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column1 name (usually used to build "column = value OR (column = value AND column = value)")</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column2 name (usually used to build "column > value OR (column > value AND column > value)")</param>
        /// <returns></returns>
        public LWWhereBuilder Greater(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			return Clause(column1, column2, ">", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column >= value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column >= value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder GreaterEqual(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// A bool value becomes the 'Y' or 'N' literal (N'Y' on SQL Server), which is the text
			// GetBool reads back as true or false.
			return Clause(column, value, ">=", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 >= column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 >= column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of column 1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of column 2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column 1 name</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column 2 name</param>
        /// <returns></returns>
        public LWWhereBuilder GreaterEqual(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			return Clause(column1, column2, ">=", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column < value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column < value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name (usually used to build "column = value OR (column = value AND column = value)")</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name (usually used to build "column < value OR (column < value AND column < value)")</param>
		/// <returns></returns>
		public LWWhereBuilder Less(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// Because the time is dropped, Less with a DateTime excludes every row stored on that
			// day.
			return Clause(column, value, "<", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 < column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 < column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of column1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of column2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column1 name (usually used to build "column = value OR (column = value AND column = value)")</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column2 name (usually used to build "column < value OR (column < value AND column < value)")</param>
        /// <returns></returns>
        public LWWhereBuilder Less(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			return Clause(column1, column2, "<", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column <= value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column <= value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder LessEqual(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// Because the time is dropped, LessEqual with a DateTime only includes rows at
			// midnight of that day, not later times on it.
			return Clause(column, value, "<=", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

        /// <summary>
        /// Appends "column1 <= column2" to (if it is the first) or existing query like "AND"/"OR"/"" + "column1 <= column2". 
        /// </summary>
        /// <param name="column1">Column 1</param>
        /// <param name="column2">Column 2</param>
        /// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
        /// <param name="tableAlias1">Table alias of column 1, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="tableAlias2">Table alias of column 2, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
        /// <param name="openBrackets">Number of open brackets to put before the column 1 name</param>
        /// <param name="closingBrackets">Number of closing brackets to put after the column 2 name</param>
        /// <returns></returns>
        public LWWhereBuilder LessEqual(LWColumn column1, LWColumn column2, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias1 = null, string tableAlias2 = null, int openBrackets = 0, int closingBrackets = 0)
		{
			return Clause(column1, column2, "<=", tableAlias1, tableAlias2, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column LIKE value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column LIKE value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder Like(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// The pattern is formatted like any value, so wildcards must already be in it: Like(A,
			// "ab%") gives "[A] LIKE N'ab%'" on SQL Server. Quotes are doubled, but % and _ are
			// not escaped.
			return Clause(column, value, "LIKE", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column NOT LIKE value" to (if it is the first) or existing query like "AND"/"OR"/"" + "column NOT LIKE value". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="value">Value to compare, will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder NotLike(LWColumn column, object value, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// The pattern is handled as in Like; a null value gives "NOT LIKE NULL".
			return Clause(column, value, "NOT LIKE", tableAlias, logicalOperator, openBrackets, closingBrackets);
		}

		/// <summary>
		/// Appends "column IS NULL" to (if it is the first) or existing query like "AND"/"OR"/"" + "column IS NULL". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder IsNull(LWColumn column, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// The alias rule is the same as for the comparisons. No value is formatted here.
			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			// With alias T0 and And on SQL Server this gives " AND T0.[A] IS NULL".
			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} IS NULL" + new string(')', closingBrackets), LWUtility.DBColumnName(column, tableAlias));
			return this;
		}

		/// <summary>
		/// Appends "column IS NOT NULL" to (if it is the first) or existing query like "AND"/"OR"/"" + "column IS NOT NULL". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder IsNotNull(LWColumn column, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} IS NOT NULL" + new string(')', closingBrackets), LWUtility.DBColumnName(column, tableAlias));
			return this;
		}

		/// <summary>
		/// Appends "column IN (value, value ...)" to (if it is the first) or existing query like "AND"/"OR"/"" + "column IN (...)". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="list">IEnumerable list to be checked against, each item will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder In(LWColumn column, System.Collections.IEnumerable list, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// Each item is formatted on its own. A string item stays one literal because
			// ToSQLString tests for string before IEnumerable, while a nested sequence is
			// flattened into the same list.
			List<string> listStr = new List<string>();
			// A null list throws here, before anything is appended.
			foreach (object item in list)
				listStr.Add(LWUtility.ToSQLString(item));

			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			// On SQL Server, { 1, 2, 3 } gives "[A] IN (1, 2, 3)". An empty list gives "[A] IN
			// ()", and a null item appears as NULL.
			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} IN ({1})" + new string(')', closingBrackets), LWUtility.DBColumnName(column, tableAlias), string.Join(", ", listStr.ToArray()));
			return this;
		}

		/// <summary>
		/// Appends "column NOT IN (value, value ...)" to (if it is the first) or existing query like "AND"/"OR"/"" + "column NOT IN (...)". 
		/// </summary>
		/// <param name="column">Column</param>
		/// <param name="list">IEnumerable list to be checked against, each item will be formatted as a parameter using ToSQLString()</param>
		/// <param name="logicalOperator">Logical operator to be added at the beginning (it depends if this part of the query is first)</param>
		/// <param name="tableAlias">Table alias of column, leave it null if see no problems with this (it will be automatically set if it uses LWSimpleQueryBuilder)</param>
		/// <param name="openBrackets">Number of open brackets to put before the column name</param>
		/// <param name="closingBrackets">Number of closing brackets to put after the column name</param>
		/// <returns></returns>
		public LWWhereBuilder NotIn(LWColumn column, System.Collections.IEnumerable list, LWLogicalOperator logicalOperator = LWLogicalOperator.None, string tableAlias = null, int openBrackets = 0, int closingBrackets = 0)
		{
			// Items are formatted the same way as in In.
			List<string> listStr = new List<string>();
			foreach (object item in list)
				listStr.Add(LWUtility.ToSQLString(item));

			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			// On SQL Server, { "a", "b" } gives "[A] NOT IN (N'a', N'b')". An empty list gives
			// "NOT IN ()".
			Expression.AppendFormat(OperatorToString(logicalOperator) + new string('(', openBrackets) + "{0} NOT IN ({1})" + new string(')', closingBrackets), LWUtility.DBColumnName(column, tableAlias), string.Join(", ", listStr.ToArray()));
			return this;
		}
	}

}
