namespace FennoVia
{
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Class for building ORDER BY part of the query
	/// </summary>
	public class LWOrderByBuilder
	{
		private StringBuilder Expression { get; set; }

		/// <summary>
		/// set if original query (like SimpleQueryBuilder) can provide table alias for any column
		/// </summary>
		private ILWQueryBuilder QueryBuilder { get; set; }

		/// <summary>
		/// Gets final built ORDER BY expression
		/// </summary>
		public string Text { get { return Expression.ToString(); } }

		/// <summary>
		/// Private so every builder goes through the public constructor, though the query builder
		/// passed there may still be null.
		/// </summary>
		private LWOrderByBuilder()
		{
			Expression = new StringBuilder();
		}

		/// <summary>
		/// With a null query builder the columns stay unqualified unless Add is given an alias.
		/// </summary>
		public LWOrderByBuilder(ILWQueryBuilder queryBuilder)
			: this()
		{
			QueryBuilder = queryBuilder;
		}

		/// <summary>
		/// Adding column and ordering
		/// </summary>
		/// <param name="column">column</param>
		/// <param name="orderingType">Type of ordering (Ascending, Descending)</param>
		/// <param name="tableAlias">Table alias, change only if original query have table alias and it's different from MASTER_TABLE_ALIAS</param>
		/// <returns>reference to itself, it is able to make fluent code</returns>
		public LWOrderByBuilder Add(LWColumn column, LWOrderingType orderingType = LWOrderingType.Ascending, string tableAlias = null)
		{
			// The ", " separator goes only between items, so the first Add has no leading comma.
			if (Expression.Length != 0) Expression.Append(", ");

			// An explicit alias wins over the query builder. An empty string also wins, and then
			// the column is written unqualified.
			if (tableAlias == null && QueryBuilder != null)
				tableAlias = QueryBuilder.GetTableAliasForColumn(column);

			// Any ordering value other than Ascending adds DESC. With alias T0 on SQL Server,
			// Add(A).Add(B, Descending) gives "T0.[A], T0.[B] DESC".
			Expression.AppendFormat("{0}{1}", LWUtility.DBColumnName(column, tableAlias), orderingType == LWOrderingType.Ascending ? "" : " DESC");

			return this;
		}
	}

    /// <summary>
    /// SQL query parameter
    /// </summary>
    public class LWParameter
    {
        /// <summary>
        /// Value column descriptor
        /// </summary>
        public LWColumn Column { get; private set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// Basic constructor
        /// </summary>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public LWParameter(LWColumn column, object value)
        {
            Column = column;
            Value = value;
        }
    }

    /// <summary>
    /// Collection of SQL query parameters
    /// </summary>
    public class LWParameterCollection : List<LWParameter>
    {
	    public LWParameterCollection()
	    {
	    }
    }
}
