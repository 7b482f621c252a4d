/*
 * Hands out sequential keys stored as 16-digit hexadecimal strings in a database table, one row
 * per key code. GetNextKey locks the rows, reads or creates the named row, advances it by the
 * requested count and writes it back, all inside the caller's transaction. The constructor sets
 * the business logic and creates and registers the parser that every query and write uses for
 * table and column names.
 */
namespace FennoVia.BusinessObjects
{
    public class BOKeySequence
    {
        private void OnCreated()
        {
        }

        public string GetNextKey(ILWTransaction tr, string keyName = "DEFAULT", ulong blocks = 1)
        {
            // The sequence rows are write-locked before the read, so a concurrent caller waits
            // here until this transaction ends and then reads the advanced value, not the same one.
            tr.CreateCommand().ExecuteNonQuery("UPDATE " + LWUtility.DBTableName(Parser.Table) + " SET " + LWUtility.DBColumnName(Parser.ColumnValue) + " = " + LWUtility.DBColumnName(Parser.ColumnValue));
            var data = GetByKey(tr, keyName);
            // A code with no row yet gets one starting at zero, so its first call returns that
            // starting value.
            if (data == null)
            {
                data = new FennoVia.DataObjects.DTOKeySequence
                {
                    Code = keyName,
                    Name = keyName,
                    Value = "0000000000000000"
                };
                Insert(tr, data);
            }
            var nextKey = data.Value;
            // The value is read as hex, advanced by blocks and written back as 16 uppercase hex
            // digits, e.g. "00000000000000FF" plus 1 gives "0000000000000100"; the caller receives
            // the value from before the advance.
            data.Value = (ulong.Parse(data.Value, System.Globalization.NumberStyles.HexNumber) + blocks).ToString("X16");
            Update(tr, data);

            return nextKey;
        }

        #region Members

        public LWBusinessLogic BL { get; set; }
        public FennoVia.Parsers.ParserKeySequence Parser { get; set; }

        #endregion

        #region Constructor

        public BOKeySequence(LWBusinessLogic bl)
        {
            BL = bl;
            Parser = new FennoVia.Parsers.ParserKeySequence();
            BL.RegisterParser(Parser);

            OnCreated();
        }

        #endregion

        #region Data Functions

        /// <summary>
        /// Uses this parser's table name as the key code.
        /// </summary>
        public string GetNextKey(ILWTransaction tr, ulong blocks = 1)
        {
            return BL.KeySequence.GetNextKey(tr, Parser.Table.Name, blocks);
        }

        public FennoVia.DataObjects.DTOKeySequence GetByKey(ILWTransaction tr, string code)
        {
            var sq = Parser.GetNewSimpleQuery();
            sq.Where.Equal(Parser.ColumnCode, code);
            return tr.CreateCommand().ExecuteGet(sq);
        }

        public System.Collections.Generic.List<FennoVia.DataObjects.DTOKeySequence> QueryAll(ILWTransaction tr)
        {
            return tr.CreateCommand().ExecuteQuery(Parser.GetNewSimpleQuery());
        }

        public int Update(ILWTransaction tr, FennoVia.DataObjects.DTOKeySequence dto)
        {
            // Rows are matched on Code alone, so Code identifies one sequence row.
            return tr.CreateCommand().ExecuteUpdate(Parser, dto, new LWWhereBuilder().Equal(Parser.ColumnCode, dto.Code));
        }

        public int Insert(ILWTransaction tr, FennoVia.DataObjects.DTOKeySequence dto)
        {
            return tr.CreateCommand().ExecuteInsert(Parser, dto);
        }
        #endregion
    }
}
