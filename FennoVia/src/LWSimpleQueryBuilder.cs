namespace FennoVia
{
	using System;
	using System.Collections.Generic;

    /// <summary>
    /// Class for  building simple queries like SELECT from 1 master table without alias etc.
    /// </summary>
    /// <typeparam name="T">Type of Data Transfer Object enclosed with the parser. Should be specified automatically when LWParser.GetNewSimpleQuery() is called.</typeparam>
	public class LWSimpleQueryBuilder<T> : ILWQueryBuilder<T>, ILWQueryBuilder where T : LWDataTransferObject
    {
		public LWWhereBuilder Where { get; private set; }
		public LWOrderByBuilder OrderBy { get; private set; }
		public LWParser<T> Parser { get; set; }

		public string TableAlias { get; set; }

		private List<LWColumn> Columns { get; set; }
		private int Top { get; set; }
		private int Limit { get; set; }
		private int Offset { get; set; }
        private bool Distinct { get; set; }

		/// <summary>
		/// When columns is null, every parser column is selected. The list is a copy, so later
		/// changes to the caller's array do not reach the query. A value of -1 for top, offset or
		/// limit means unused.
		/// </summary>
		public LWSimpleQueryBuilder(LWParser<T> parser, LWColumn[] columns = null, string tableAlias = null, bool distinct = false, int top = -1, int offset = -1, int limit = -1)
		{
			this.Where = new LWWhereBuilder(this);
			this.OrderBy = new LWOrderByBuilder(this);
			this.Parser = parser;
			this.TableAlias = tableAlias;
			this.Columns = new List<LWColumn>();
			if (columns == null)
				this.Columns.AddRange(parser.Columns);
			else
				this.Columns.AddRange(columns);
            this.Distinct = distinct;
			this.Top = top;
			this.Offset = offset;
			this.Limit = limit;
		}

		/// <summary>
		/// The text is rebuilt on every read, so later Where and OrderBy calls still show up.
		/// </summary>
		public string Text
		{
			get
			{
				string text = "SELECT ";
                // Putting " DISTINCT" after "SELECT " leaves a double space, which SQL ignores.
                if (Distinct)
                    text += " DISTINCT";
				if (Top > 0) 
                    text += " TOP " + Top.ToString();
				string selectPart = "";
				foreach (LWColumn column in this.Columns)
					selectPart += (String.IsNullOrEmpty(selectPart) ? "" : ", ") + LWUtility.DBColumnName(column, this.TableAlias);

				text += Environment.NewLine + "\t" + selectPart;

				text += Environment.NewLine + "FROM" + Environment.NewLine + "\t" + LWUtility.DBTableName(Parser.Table, this.TableAlias);

				string wherePart = Where.Text;
				if (!String.IsNullOrEmpty(wherePart))
					text += Environment.NewLine + "WHERE" + Environment.NewLine + "\t" + wherePart;

				// OFFSET/FETCH on SQL Server requires an ORDER BY. Without one, the query sorts by
				// the first selected column through "ORDER BY 1".
				string orderByPart = OrderBy.Text;
				if (!String.IsNullOrEmpty(orderByPart))
					text += Environment.NewLine + "ORDER BY" + Environment.NewLine + "\t" + orderByPart;
				else if (!LWUtility.IsHana && (Offset > 0 || (Offset == 0 && Limit > 0)))
					text += Environment.NewLine + "ORDER BY 1";

				// HANA ignores Offset and Limit, and Limit with an unused Offset adds nothing
				// on either dialect. Offset 20 with Limit 10 gives "OFFSET 20 ROWS" followed by
				// "FETCH NEXT 10 ROWS ONLY".
				if (!LWUtility.IsHana && (Offset > 0 || (Offset == 0 && Limit > 0)))
				{
					text += Environment.NewLine + "\tOFFSET " + Offset.ToString() + " ROWS";
					if (Limit > 0)
						text += Environment.NewLine + "\tFETCH NEXT " + Limit.ToString() + " ROWS ONLY";
				}

				return text;
			}
		}
        /// <summary>
        /// Every column gets the same alias, so Where and OrderBy qualify all columns with
        /// TableAlias, or leave them bare when it is null.
        /// </summary>
        public string GetTableAliasForColumn(LWColumn column) { return this.TableAlias; }
	}
}
