/*
 * Runs SQL text through a wrapped IDbCommand that is bound to a transaction, logging each
 * statement through the transaction's logger just before it executes. Reads come back as a scalar
 * converted to the requested type, as a DataTable, or as DTOs that a parser builds row by row.
 * Updates and inserts build their SQL by concatenating table and column names with literal values
 * produced by LWUtility.ToSQLString, then clear the DTO's dirty tracking. Dispose disposes the
 * wrapped command.
 */
using System;
using System.Data;
using System.Collections.Generic;


namespace FennoVia
{
    public class LWCommand : IDisposable
    {
        private IDbCommand Command { get; set; }
        private LWLogger Logger { get; set; }
        /// <summary>
        /// The transaction is attached before anything runs; for an LWDICommand, setting
        /// Transaction is also what creates the Recordset that every later Execute call uses.
        /// </summary>
        internal LWCommand(ILWTransaction transaction, IDbCommand command)
        {
            Command = command;
            Command.Transaction = transaction.Transaction;
            Logger = transaction.Logger;
        }
        public int ExecuteNonQuery(string query)
        {
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            return Command.ExecuteNonQuery();
        }
        public T ExecuteScalar<T>(string query)
        {
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            Object o = Command.ExecuteScalar();
            // A missing row or a database null gives default(T), so 0 for int or decimal and null
            // for string.
            if ((o == null) || (o == DBNull.Value))
                return default(T);
            else
            {
                // Values are converted first because (T)o unboxes and needs the exact boxed type:
                // a boxed long with T = int would fail the cast without Convert.ToInt32. A T not
                // listed here is cast unchanged, so the value must already be of that type.
                if (typeof(T) == typeof(string))
                    o = Convert.ToString(o);
                else if (typeof(T) == typeof(int))
                    o = Convert.ToInt32(o);
                else if (typeof(T) == typeof(short))
                    o = Convert.ToInt16(o);
                else if (typeof(T) == typeof(decimal))
                    o = Convert.ToDecimal(o);
                else if (typeof(T) == typeof(double))
                    o = Convert.ToDouble(o);

                return (T)o;
            }
        }
        public System.Data.DataTable ExecutePlainQuery(string query)
        {
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            DataTable result = new DataTable();
            using (IDataReader reader = Command.ExecuteReader())
            {
                result.Load(reader);
                reader.Close();
            };
            return result;
        }
        public List<T> ExecuteQuery<T>(LWParser<T> parser, string query) where T : LWDataTransferObject
        {
            List<T> result = new List<T>();
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            using (IDataReader reader = Command.ExecuteReader())
            {
                // Ordinals are resolved once, from the first row, and reused for every later row;
                // an empty result never calls the parser and returns an empty list.
                LWColumnOrdinals columnOrdinals = null;

                while (reader.Read())
                {
                    if (columnOrdinals == null)
                        columnOrdinals = parser.GetColumnOrdinals(reader);
                    result.Add(parser.GetDTO(reader, columnOrdinals));
                }
                reader.Close();
            }
            return result;
        }
        public T ExecuteGet<T>(LWParser<T> parser, string query) where T : LWDataTransferObject
        {
            T result = default(T);
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            using (IDataReader reader = Command.ExecuteReader())
            {
                // Only the first row is parsed and any further rows are ignored; with no rows the
                // result stays default(T), which is null for a DTO class.
                if (reader.Read())
                {
                    LWColumnOrdinals columnOrdinals = parser.GetColumnOrdinals(reader);
                    result = parser.GetDTO(reader, columnOrdinals);
                    reader.Close();
                }
            }
            return result;
        }
        public List<T> ExecuteQuery<T>(ILWQueryBuilder<T> query) where T : LWDataTransferObject
        {
            return ExecuteQuery<T>(query.Parser, query.Text);
        }
        public T ExecuteGet<T>(ILWQueryBuilder<T> query) where T : LWDataTransferObject
        {
            return ExecuteGet<T>(query.Parser, query.Text);
        }
        public int ExecuteUpdate<T>(LWParser<T> parser, T dto, LWWhereBuilder whereBuilder) where T : LWDataTransferObject
        {
            LWParameterCollection parameters = parser.GetParametersForUpdate(dto);
            // When the parser reports no columns to update, no SQL is sent and 0 is returned.
            if (parameters.Count == 0)
                return 0;
            String query = "UPDATE " + LWUtility.DBTableName(parser.Table) + " ";
            bool first = true;
            foreach (LWParameter parameter in parameters)
            {
                // The first parameter opens the list with SET and each later one adds a comma, so
                // columns A and B give "SET A = <value>, B = <value>"; values are written into the
                // text as SQL literals, not as command parameters.
                query += ((first) ? " SET " : ", ") + LWUtility.DBColumnName(parameter.Column) + " = " + LWUtility.ToSQLString(parameter.Value);
                first = false;
            }
            query += " WHERE " + whereBuilder.Text;
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            int result = Command.ExecuteNonQuery();
            // Dirty fields are cleared only after the statement succeeds; if ExecuteNonQuery
            // throws, the DTO keeps its changes.
            dto.ResetDirtyFields();
            return result;
        }
        public int ExecuteInsert<T>(LWParser<T> parser, T dto, LWParameterCollection parameters = null) where T : LWDataTransferObject
        {
            // Values are matched to parser.ColumnList by position only, so parameters passed in
            // must have the same count and order as that list.
            if (parameters == null)
                parameters = parser.GetParametersForInsert(dto);
            String query = "INSERT INTO " + LWUtility.DBTableName(parser.Table) + " (" + parser.ColumnList + ") VALUES (";
            bool first = true;
            foreach (LWParameter parameter in parameters)
            {
                query += ((first) ? "" : ", ") + LWUtility.ToSQLString(parameter.Value);
                first = false;
            }
            query += ")";
            Command.CommandText = query;
            Logger.DebugQuery(Command);
            int result = Command.ExecuteNonQuery();
            dto.ResetDirtyFields();
            return result;
        }
        public int ExecuteInsert<T>(LWParser<T> parser, List<T> dtoTable) where T : LWDataTransferObject
        {
            int result = 0;
            foreach (T dto in dtoTable)
            {
                // Each DTO is inserted with its own statement and the affected counts are summed;
                // if one insert throws, the earlier ones have already run within the transaction.
                result += ExecuteInsert(parser, dto);
            }
            return result;
        }
        public void Dispose()
        {
            Command.Dispose();
        }
    }
}
