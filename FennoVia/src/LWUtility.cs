namespace FennoVia
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Globalization;
	using System.Security.Cryptography;

	/// <summary>
	/// Miscellaneous methods
	/// </summary>
	public class LWUtility
	{
		public const string YES = "Y";
		public const string NO = "N";
		public const string MASTER_TABLE_ALIAS = "T0";

		/// <summary>
		/// Every formatter reads this at call time, so text built before and after a change uses
		/// different quoting.
		/// </summary>
		public static bool IsHana { get; internal set; }

		/// <summary>
		/// With name Items and alias T0 this gives [Items] AS T0 on SQL Server and "Items" AS T0 on
		/// HANA. The alias itself is never quoted.
		/// </summary>
		public static string DBTableName(LWTable table, string tableAlias = null)
		{
			if (IsHana)
			{
				if (String.IsNullOrEmpty(tableAlias))
					return String.Format("\"{0}\"", table.Name);
				return String.Format("\"{1}\" AS {0}", tableAlias, table.Name);
			}
			else
			{
				if (String.IsNullOrEmpty(tableAlias))
					return String.Format("[{0}]", table.Name);
				return String.Format("[{1}] AS {0}", tableAlias, table.Name);
			}
		}

		public static string DBColumnName(LWColumn column, string tableAlias = null)
		{
			if (IsHana)
			{
				if (String.IsNullOrEmpty(tableAlias))
					return String.Format("\"{0}\"", column.Name);
				return String.Format("{0}.\"{1}\"", tableAlias, column.Name);
			}
			else
			{
				if (String.IsNullOrEmpty(tableAlias))
					return String.Format("[{0}]", column.Name);
				return String.Format("{0}.[{1}]", tableAlias, column.Name);

			}
		}

		/// <summary>
		/// Formats a value to be used as and SQL parameter
		/// </summary>
		public static string ToSQLString(object val)
		{

			if (val == null) return "NULL";
			if (val is DBNull) return "NULL";
			if (val is string) return StringToSQLString((string)val);
			if (val is Int32) return ((int)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (val is Int64) return ((long)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (val is DateTime) return DateToSQLString((DateTime)val);
			if (val is bool) return ((bool)val) ? StringToSQLString(YES) : StringToSQLString(NO);
			// TimeSpan is written as the 16-bit integer from LWToInt16, the same type LWParser
			// reads through LWFromInt16.
			if (val is TimeSpan) return ((TimeSpan)val).LWToInt16().ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (val is Int16) return ((Int16)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (val is Double) return ((Double)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
			if (val is decimal) return ((decimal)val).ToString(System.Globalization.CultureInfo.InvariantCulture);
			// This test must stay after the string test. A string is IEnumerable and would
			// otherwise become a list of its characters.
			if (val is System.Collections.IEnumerable) return EnumerableToSQLString(val as System.Collections.IEnumerable);

			// Any other type, such as float, byte or an enum, falls back to ToString(): unquoted
			// and formatted in the current culture.
			return val.ToString();
		}

		/// <summary>
		/// Items are joined with ", " and no brackets. On SQL Server { 1, "a" } gives "1, N'a'",
		/// and an empty sequence gives "".
		/// </summary>
		private static string EnumerableToSQLString(System.Collections.IEnumerable val)
		{
			string commaConstant = "";
			string returnVal = "";

			foreach (object item in val)
			{
				returnVal += commaConstant + LWUtility.ToSQLString(item);
				commaConstant = ", ";
			}

			return returnVal;
		}

		/// <summary>
		/// Single quotes are doubled, so it's becomes 'it''s' on HANA and N'it''s' on SQL Server,
		/// where the N marks a Unicode literal. ToSQLString handles null before calling this.
		/// </summary>
		private static string StringToSQLString(string val)
		{
			if (IsHana)
				return "'" + val.Replace("'", "''") + "'";
			return "N'" + val.Replace("'", "''") + "'";
		}

        /// <summary>
        /// Formats a DateTime value to be used as an SQL parameter
        /// </summary>
        /// <returns>Date as 'yyyyMMdd' literal on HANA, otherwise wrapped by CONVERT() in ISO 112 standard</returns>
        private static string DateToSQLString(DateTime val)
        {
            // The time part is dropped and only yyyyMMdd is kept. On SQL Server, style 112 parses
            // exactly that layout, giving midnight of that day.
            if (IsHana)
                return "'" + val.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
            return "CONVERT(DATETIME,'" + val.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "', 112)";
        }

		/// <summary>
		/// Returns an MD5 hash of an input
		/// </summary>
		public static string GetMD5Hash(string text)
		{
			// The text is hashed as UTF-16LE bytes (Encoding.Unicode), so the result differs from
			// an MD5 of the UTF-8 bytes. The output is 32 uppercase hex characters.
			using (MD5 md5Hash = MD5.Create())
			{
				byte[] data = Encoding.Unicode.GetBytes(text);
				byte[] hash = md5Hash.ComputeHash(data);

				StringBuilder sb = new StringBuilder();

				for (int i = 0; i < hash.Length; i++)
				{
					sb.Append(hash[i].ToString("X2"));
				}

				return sb.ToString();
			}
		}

        /// <summary>
        /// Gets current date/time
        /// </summary>
        /// <returns>Actual date/time</returns>
		public static DateTime Now { get { return DateTime.Now; } }
        /// <summary>
        /// Gets current date, time is set to zero
        /// </summary>
        /// <returns>Actual date</returns>
        public static DateTime Today { get { return DateTime.Today; } }
        /// <summary>
        /// Gets current time
        /// </summary>
        /// <returns>Actual time</returns>
        public static TimeSpan Time { get { return DateTime.Now - DateTime.Today; } }

		/// <summary>
		/// Joins DateTime with TimeSpan
		/// </summary>
		/// <returns>Joined date/time</returns>
		public static DateTime JoinDateTime(DateTime date, TimeSpan time)
		{
			return date + time;
		}

		/// <summary>
		/// Converts a tag to a dictionary of its parts
		/// </summary>
		/// <returns>Dictionary with parts</returns>
		public static Dictionary<string, string> ExtractTag(string tag)
		{
			// "TAG|A=1|b = 2" gives TAG="", A="1", B="2". Keys are upper-cased, so "a" and "A"
			// collide, and any duplicate key makes Add throw ArgumentException. Text after a
			// second '=' in a part is dropped.
			Dictionary<string, string> d = new Dictionary<string, string>();
			if (String.IsNullOrEmpty(tag))
				return d;

			string[] parts = tag.Split('|');
			foreach (string part in parts)
			{
				string[] keyValue = part.Split('=');
				string key = keyValue[0].Trim().ToUpper();
				string value = keyValue.Length > 1 ? keyValue[1].Trim() : "";
				d.Add(key, value);
			}
			return d;
		}
    }

	/// <summary>
	/// LWUtility.ToSQLString as an extension, e.g. 5.ToSQLString().
	/// </summary>
	public static class LWUtilityExtensions
	{
		public static string ToSQLString(this object val)
		{
			return LWUtility.ToSQLString(val);
		}
	}
}
