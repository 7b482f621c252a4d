namespace FennoVia
{
	using System;

	using System.Data;
    using System.Threading;
    using SAPbobsCOM;

	/// <summary>
	/// An SAP Business One database transaction
	/// </summary>
	public class LWSBOTransaction : IDbTransaction, ILWTransaction
	{
		public Company SBOCompany { get; private set; }

		/// <summary>
		/// Returns current IDbTransaction to be used in IDbCommand.Transaction
		/// </summary>
		public IDbTransaction Transaction { get { return this; } }

		/// <summary>
		/// Logger for this transaction. Shortcut for LWSettings.Logger
		/// </summary>
		public LWLogger Logger { get; private set; }

        public Semaphore SBOTransactionSemaphore { get; set; }

		/// <summary>
		/// The semaphore is taken before StartTransaction, so a second transaction sharing it
		/// blocks here until the first is disposed. Each instance holds one slot until its Dispose.
		/// </summary>
		internal LWSBOTransaction(LWLogger logger, Company sboCompany, Semaphore sboTransactionSemaphore)
		{
			Logger = logger;
		    SBOCompany = sboCompany;
            SBOTransactionSemaphore = sboTransactionSemaphore;
            SBOTransactionSemaphore.WaitOne();
			try
			{
				SBOCompany.StartTransaction();
			}
			catch
			{
				SBOTransactionSemaphore.Release();
				throw;
			}
		}

		public void Rollback()
		{
			// Unlike Commit, calling this outside a transaction only logs an error.
			if (!IsInTransaction)
				Logger.Error("Not in transaction");
			else
                SBOCompany.EndTransaction(BoWfTransOpt.wf_RollBack);
		}

		public void Commit()
		{
			if (!IsInTransaction)
				throw new Exception("Not in transaction");

			SBOCompany.EndTransaction(BoWfTransOpt.wf_Commit);
		}

		/// <summary>
		/// This reads the company's own state, so it is true for any open DI API transaction on
		/// that company.
		/// </summary>
		public bool IsInTransaction { get { return SBOCompany.InTransaction; } }

		public void Dispose()
		{
            try
            {
                if (IsInTransaction)
                {
                    this.Rollback();
                    SBOCompany = null;
                    throw new Exception("Connection is not closed");
                }
            }
            finally //Should always release Semaphore even if exception occurs
            {
                // The slot taken in the constructor is released even when Dispose throws after
                // rolling back.
                SBOTransactionSemaphore.Release();
            }

		}

		public IDbConnection Connection { get { return null; } }
		public IsolationLevel IsolationLevel { get { return IsolationLevel.Chaos; } } //ignored

		/// <summary>
		/// Creates new command bound to this transaction
		/// </summary>
		/// <returns>New command</returns>
		public LWCommand CreateCommand()
		{
            return new LWCommand(this, new LWDICommand());
		}
	}
}
