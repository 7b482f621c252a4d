namespace FennoVia
{
	using System;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Class used to convert database data to LWDataTransferObject
	/// </summary>
	/// <typeparam name="T">Specific type of DTO</typeparam>
	public class LWParser<T> : ILWParser where T : LWDataTransferObject
    {
		/// <summary>
		/// Database table descriptor
		/// </summary>
		public LWTable Table { get; protected set; }

		/// <summary>
		/// Both initializers run from the base constructor, before any subclass constructor body
		/// has run, so overrides can only rely on field initializers. Table is set before Columns,
		/// so InitializeColumns may read Table.
		/// </summary>
		public LWParser()
		{
			this.InitializeTable();
			this.InitializeColumns();
		}

		/// <summary>
		/// Every concrete parser must override this and InitializeColumns. The base versions throw,
		/// so a parser without both overrides cannot be constructed.
		/// </summary>
		protected virtual void InitializeTable()
		{
			throw new NotImplementedException();
		}

		protected virtual void InitializeColumns()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Converts next table row to DTO
		/// </summary>
		/// <param name="reader">Database reader</param>
		/// <param name="ordinals">Datebase column ordinals</param>
		/// <returns>Data Transfer Object</returns>
		public virtual T GetDTO(IDataReader reader, LWColumnOrdinals ordinals)
		{
			// T is constrained to a class, so the base version returns null until a subclass
			// overrides it.
			return default(T);
		}

		/// <summary>
		/// Get the database column ordinals from current the IDataReader
		/// </summary>
		/// <param name="reader">Database reader</param>
		/// <returns>Object containing database column ordinals</returns>
		public virtual LWColumnOrdinals GetColumnOrdinals(IDataReader reader)
		{
			// Returns null unless overridden.
			return null;
		}

		/// <summary>
		/// Database table columns to be used in SQL queries
		/// </summary>
		public LWColumn[] Columns { get; protected set; }

		/// <summary>
		/// Not bound to a query builder, so conditions are written unqualified unless an alias is
		/// passed per call.
		/// </summary>
		public LWWhereBuilder NewWhereBuilder()
		{
			return new LWWhereBuilder(null);
		}

		/// <summary>
		/// Not bound to a query builder either, so ORDER BY columns are unqualified unless Add gets
		/// an alias.
		/// </summary>
		public LWOrderByBuilder NewOrderByBuilder()
		{
			return new LWOrderByBuilder(null);
		}

		/// <summary>
		/// Converts DTO to SQL query insert statement parameters ( can be used by LWCommand.AddParameters(LWParameterCollection) )
		/// </summary>
		/// <param name="dto">Data Transfer Object</param>
		/// <returns>SQL query insert statement parameters</returns>
		public virtual LWParameterCollection GetParametersForInsert(T dto)
		{
			// Returns null unless overridden; GetParametersForUpdate behaves the same way.
			return null;
		}

		/// <summary>
		/// Converts DTO to SQL query update statement parameters ( can be used by LWCommand.AddParameters(LWParameterCollection) )
		/// </summary>
		/// <param name="dto">Data Transfer Object</param>
		/// <returns>SQL query update statement parameters</returns>
		public virtual LWParameterCollection GetParametersForUpdate(T dto)
		{
			return null;
		}

		/// <summary>
		/// Converts all the column names to a comma separated column name list to be used in the SELECT statement
		/// </summary>
		public string ColumnList
		{
			// No alias is used, so on SQL Server two columns A and B give "[A], [B]". This throws
			// NullReferenceException if InitializeColumns never set Columns.
			get
			{
				string columns = "";
				foreach (LWColumn column in Columns)
					columns += (String.IsNullOrEmpty(columns) ? "" : ", ") + LWUtility.DBColumnName(column);
				return columns;
			}
		}

		/// <summary>
		/// Gets an LWSimpleQueryBuilder to help build a simple query with no alias, join, etc.
		/// </summary>
		/// <param name="columns">Database columns to select, leave it to null to select all this parser's columns</param>
		/// <param name="tableAlias">SQL Table Alias, leave it to null to leave blank</param>
		/// <param name="distinct">Select only distinct rows (SELECT DISTINCT), leave it to false to specify SELECT ALL (default)</param>
		/// <param name="top">Only select the top X rows (SELECT TOP X), leave it to -1 to specify SELECT ALL (default)</param>
		/// <returns></returns>
		public LWSimpleQueryBuilder<T> GetNewSimpleQuery(LWColumn[] columns = null, string tableAlias = null, bool distinct = false, int top = -1)
		{
			// Offset and limit are not passed on, so queries started here never page. A top of -1
			// or 0 leaves TOP out.
			return new LWSimpleQueryBuilder<T>(this, columns, tableAlias, distinct, top);
		}

		#region Utility Methods

		/// <summary>
		/// Get the column boolean value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>bool value for LW</returns>
		protected bool? GetBoolNull(IDataReader rdr, int index)
		{
			// DBNull is checked first because GetBool has no way to return null.
			if (rdr.IsDBNull(index))
				return null;
			return this.GetBool(rdr, index);
		}

		/// <summary>
		/// Get the column boolean value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>bool value for LW</returns>
		protected bool GetBool(IDataReader rdr, int index)
		{
			// Only the exact string "Y" is true; "N", "y" and an empty string all give false.
			return rdr.GetString(index) == "Y";
		}

		/// <summary>
		/// Get the column TimeSpan value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>TimeSpan for LW</returns>
		protected TimeSpan? GetTimeSpanNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetTimeSpan(rdr, index);
		}

		/// <summary>
		/// Get the column TimeSpan for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>TimeSpan value for LW</returns>
		protected TimeSpan GetTimeSpan(IDataReader rdr, int index)
		{
			// The column holds a 16-bit integer that LWFromInt16 converts. ToSQLString writes
			// TimeSpan values with LWToInt16.
			return new TimeSpan().LWFromInt16(rdr.GetInt16(index));
		}

		/// <summary>
		/// Get the column integer value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>integer value for LW</returns>
		protected int? GetIntNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetInt(rdr, index);
		}

		/// <summary>
		/// Get the column integer value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>integer value for LW</returns>
		protected int GetInt(IDataReader rdr, int index)
		{
			return rdr.GetInt32(index);
		}

		/// <summary>
		/// Get the column 16 bit integer value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>integer 16 value for LW</returns>
		protected Int16? GetInt16Null(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetInt16(rdr, index);
		}

		/// <summary>
		/// Get the column 16 bit integer value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>integer 16 value for LW</returns>
		protected Int16 GetInt16(IDataReader rdr, int index)
		{
			return rdr.GetInt16(index);
		}

		/// <summary>
		/// Get the column DateTime value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>DateTime value for LW</returns>
		protected DateTime? GetDateTimeNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetDateTime(rdr, index);
		}

		/// <summary>
		/// Get the column DateTime value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>DateTime value for LW</returns>
		protected DateTime GetDateTime(IDataReader rdr, int index)
		{
			return rdr.GetDateTime(index);
		}

		/// <summary>
		/// Get the column string value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>string value for LW</returns>
		protected string GetStringNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetString(rdr, index);
		}

		/// <summary>
		/// Get the column string value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>string value for LW</returns>
		protected string GetString(IDataReader rdr, int index)
		{
			object valueFromDB = rdr.GetValue(index);
			return Convert.ToString(valueFromDB); // Converting from database value because for Null/DBNull will return empty string instead of exception
		}

		/// <summary>
		/// Get the column decimal value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>decimal value for LW</returns>
		protected decimal? GetDecimalNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			return this.GetDecimal(rdr, index);
		}

		/// <summary>
		/// Get the column decimal value for LW
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>decimal value for LW</returns>
		protected decimal GetDecimal(IDataReader rdr, int index)
		{
			object valueFromDB = rdr.GetValue(index);
			return Convert.ToDecimal(valueFromDB); // Converting from database value because for Null/DBNull will return 0 instead of exception
		}

		/// <summary>
		/// Get the column object value for LW, returns null if database value is DBNull (NULL)
		/// </summary>
		/// <param name="rdr">Database reader</param>
		/// <param name="index">Database column index</param>
		/// <returns>object value for LW</returns>
		protected object GetValueNull(IDataReader rdr, int index)
		{
			if (rdr.IsDBNull(index))
				return null;
			
			// The value comes back in the provider's own boxed type; only DBNull is mapped to
			// null.
			return rdr.GetValue(index);
		}

		#endregion
	}
}
