/*
 * Presents the owning command's Recordset as an IDataReader without a cursor of its own: Read
 * moves that Recordset forward and the getters read Fields.Item(i).Value directly. Close and
 * Dispose release the command's Recordset, so the reader and the command cannot be used for
 * further reads afterwards. GetOrdinal builds and keeps a cache that maps field names to indexes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FennoVia
{
    public class LWDIDataReader : IDataReader
    {
        private LWDICommand Command { get; set; }

        /// <summary>
        /// The first Read does not move the Recordset and only checks EoF; every later Read calls
        /// MoveNext first. With two rows, Read returns true, true, then false.
        /// </summary>
        private bool FirstRead { get; set; }

        private Dictionary<String, int> Ordinals { get; set; }

        public LWDIDataReader(LWDICommand command)
        {
            Command = command;
            IsClosed = false;
            FirstRead = true;
        }

        public void Close()
        {
            // Releasing twice does nothing, since Release checks for a null Recordset, so
            // LWCommand can call Close inside a using block that also disposes the reader.
            Command.Release();
            IsClosed = true;
        }

        public int Depth { get { return 1; } }

        public DataTable GetSchemaTable()
        {
            return null;
        }

        public bool IsClosed
        {
            get;
            private set;
        }

        /// <summary>
        /// Advances to the next row of the same Recordset; there is never a second result set.
        /// </summary>
        public bool NextResult()
        {
            return Read();
        }

        public bool Read()
        {
            if (FirstRead)
            {
                FirstRead = false;
                return !Command.Recordset.EoF;
            }
            else
            {
                Command.Recordset.MoveNext();
                return !Command.Recordset.EoF;
            }
        }

        public int RecordsAffected
        {
            // This gives the Recordset's row count.
            get { return Command.Recordset.RecordCount; }
        }

        public void Dispose()
        {
            if (Command != null)
            {
                Command.Release();
                Command = null;
            }
        }

        public int FieldCount
        {
            get { return Command.Recordset.Fields.Count; }
        }

        public bool GetBoolean(int i)
        {
            // Direct casts like this one unbox Value, so they throw InvalidCastException unless
            // Value holds exactly that type; the getters that use Convert accept any convertible
            // value.
            return (bool)this.Command.Recordset.Fields.Item(i).Value;
        }

        public byte GetByte(int i)
        {
            return Convert.ToByte(this.Command.Recordset.Fields.Item(i).Value);
        }

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return 0;
        }

        public char GetChar(int i)
        {
            return (char)this.Command.Recordset.Fields.Item(i).Value;
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return 0;
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public string GetDataTypeName(int i)
        {
            return Command.Recordset.Fields.Item(i).Type.ToString();
        }

        public DateTime GetDateTime(int i)
        {
            return (DateTime)this.Command.Recordset.Fields.Item(i).Value;
        }

        public decimal GetDecimal(int i)
        {
            return Convert.ToDecimal(this.Command.Recordset.Fields.Item(i).Value);
        }

        public double GetDouble(int i)
        {
            return Convert.ToDouble(this.Command.Recordset.Fields.Item(i).Value);
        }

        public Type GetFieldType(int i)
        {
            // Time fields, a date type with subtype st_Time, are reported as short; any type not
            // listed is reported as string.
            switch (Command.Recordset.Fields.Item(i).Type)
            {
                case SAPbobsCOM.BoFieldTypes.db_Float:
                    return typeof(double);
                case SAPbobsCOM.BoFieldTypes.db_Alpha:
                case SAPbobsCOM.BoFieldTypes.db_Memo:
                    return typeof(string);
                case SAPbobsCOM.BoFieldTypes.db_Numeric:
                    return typeof(int);
                case SAPbobsCOM.BoFieldTypes.db_Date:
                    if (Command.Recordset.Fields.Item(i).SubType == SAPbobsCOM.BoFldSubTypes.st_Time)
                        return typeof(short);
                    else
                        return typeof(DateTime);
            }
            return typeof(string);
        }

        public float GetFloat(int i)
        {
            return (float)this.Command.Recordset.Fields.Item(i).Value;
        }

        public Guid GetGuid(int i)
        {
            throw new NotSupportedException();
        }

        public Int16 GetInt16(int i)
        {
            return Convert.ToInt16(this.Command.Recordset.Fields.Item(i).Value);
        }

        public Int32 GetInt32(int i)
        {
            return Convert.ToInt32(this.Command.Recordset.Fields.Item(i).Value);
        }

        public Int64 GetInt64(int i)
        {
            return Convert.ToInt64(this.Command.Recordset.Fields.Item(i).Value);
        }

        public string GetName(int i)
        {
            return Command.Recordset.Fields.Item(i).Name;
        }

        public int GetOrdinal(string name)
        {
            // Built on the first call from every field name and kept for the life of the reader; a
            // duplicate field name makes Add throw, and an unknown name throws
            // KeyNotFoundException.
            if (this.Ordinals == null)
            {
                Ordinals = new Dictionary<string, int>();
                for (int i = 0; i < Command.Recordset.Fields.Count; i++)
                {
                    Ordinals.Add(Command.Recordset.Fields.Item(i).Name, i);
                }
            }
            return Ordinals[name];
        }

        public string GetString(int i)
        {
            return (string)this.Command.Recordset.Fields.Item(i).Value;
        }

        public object GetValue(int i)
        {
            // A null field gives null here rather than DBNull.Value.
            if (IsDBNull(i))
                return null;
            else
                return this.Command.Recordset.Fields.Item(i).Value;
        }

        public int GetValues(object[] values)
        {
            // The array must hold at least FieldCount slots or the loop throws.
            for (int i = 0; i < this.FieldCount; i++)
                values[i] = GetValue(i);
            return FieldCount;
        }

        public bool IsDBNull(int i)
        {
            return this.Command.Recordset.Fields.Item(i).IsNull() == SAPbobsCOM.BoYesNoEnum.tYES;
        }

        public object this[string name]
        {
            get
            {
                // Unlike GetValue, the indexers return Value with no null check.
                return this.Command.Recordset.Fields.Item(name).Value;
            }
        }

        public object this[int i]
        {
            get
            {
                return this.Command.Recordset.Fields.Item(i).Value;
            }
        }
    }
}
