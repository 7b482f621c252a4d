/*
 * Adapts a DI API Recordset to IDbCommand so that LWCommand can run SQL through the company
 * object. Setting Transaction obtains the Recordset from the transaction's company, and every
 * Execute call runs DoQuery on that one Recordset. Readers returned by ExecuteReader read the same
 * Recordset, so running another query or calling Release invalidates them.
 */
using System;
using SAPbobsCOM;
using System.Data;
using BLServicesBaseInterfaces;

namespace FennoVia
{
    public class LWDICommand : IDbCommand
    {
        internal Recordset Recordset { get; set; }

        public string CommandText { get; set; }
        public int CommandTimeout { get; set; }
        public CommandType CommandType { get; set; }
        public IDbConnection Connection { get; set; }
        public IDataParameterCollection Parameters { get; private set; }
        public UpdateRowSource UpdatedRowSource { get; set; }

        public LWDICommand()
        {
        }
        LWSBOTransaction myTransaction;

        public void Cancel()
        {
        }

        public IDbDataParameter CreateParameter()
        {
            return null;
        }

        public int ExecuteNonQuery()
        {
            // The count returned is the Recordset's RecordCount after the query.
            Recordset.DoQuery(CommandText);
            return Recordset.RecordCount;
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }

        public IDataReader ExecuteReader()
        {
            Recordset.DoQuery(CommandText);
            return new LWDIDataReader(this);
        }

        public object ExecuteScalar()
        {
            Recordset.DoQuery(CommandText);
            // No row and a null first field both give null, which LWCommand.ExecuteScalar turns
            // into default(T).
            if (!Recordset.EoF)
            {
                object value = Recordset.Fields.Item(0).Value;
                if (value == DBNull.Value)
                    return null;
                else
                    return value;
            }
            else
                return null;
        }

        public void Prepare()
        {
        }

        public IDbTransaction Transaction
        {
            get
            {
                return myTransaction;
            }
            set
            {
                // Transaction must be set before any Execute call, because the Recordset is
                // created here; any other transaction type makes the as cast yield null, and the
                // next line then throws NullReferenceException.
                myTransaction = value as LWSBOTransaction;
                Recordset = myTransaction.SBOCompany.GetBusinessObject(BoObjectTypes.BoRecordset) as SAPbobsCOM.Recordset;
            }
        }
        /// <summary>
        /// Release the memory of the recordset.
        /// Danger: Any reader used before this operation will be broken
        /// </summary>
        internal void Release()
        {
            // ReleaseComObject drops the COM reference; with Recordset set to null, every later
            // Execute fails until Transaction is set again.
            if (Recordset != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(Recordset))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(Recordset);
                Recordset = null;
            }
            this.myTransaction = null;
        }

        public void Dispose()
        {
            this.Release();
        }
    }
}
