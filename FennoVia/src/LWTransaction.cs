/*
 * Opens a connection when constructed (ODBC if the connection parameters say HANA, otherwise SQL
 * Server) and starts a transaction on it. Commit or Rollback ends that transaction and clears
 * IsInTransaction, so a second call throws. Dispose rolls back a transaction still open, disposes
 * the transaction and connection, then throws to report that it was left open.
 */
namespace FennoVia
{
	using System;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Data;
	using System.Data.Common;

	/// <summary>
	/// Standard database transaction
	/// </summary>
	public class LWTransaction : IDisposable, ILWTransaction
	{
		private LWConnectionParams ConnectionParams { get; set; }
		private DbConnection Connection { get; set; }

		/// <summary>
		/// Returns current IDbTransaction to be used in IDbCommand.Transaction
		/// </summary>
		public IDbTransaction Transaction { get; set; }

		/// <summary>
		/// Logger for this transaction. Shortcut for LWSettings.Logger
		/// </summary>
		public LWLogger Logger { get; private set; }

		internal LWTransaction(LWLogger logger, LWConnectionParams connectionParams)
		{
			Logger = logger;
			ConnectionParams = connectionParams;

			if (ConnectionParams.IsHana)
				Connection = new OdbcConnection(connectionParams.ConnectionString);
			else
				Connection = new SqlConnection(connectionParams.ConnectionString);

			Connection.Open();
			Transaction = Connection.BeginTransaction();
			// Set only after BeginTransaction succeeds, so Commit and Rollback both depend on this
			// flag.
			IsInTransaction = true;
		}

		/// <summary>
		/// Rollbacks the transaction
		/// </summary>
		public void Rollback()
		{
			if (!IsInTransaction)
				throw new Exception("Not in transaction");

			Transaction.Rollback();
            IsInTransaction = false;
		}

		/// <summary>
		/// Commits the transaction
		/// </summary>
		public void Commit()
		{
			if (!IsInTransaction)
				throw new Exception("Not in transaction");

            Transaction.Commit();
            IsInTransaction = false;
		}

		public bool IsInTransaction { get; private set; }

		public void Dispose()
		{
			Exception ex = null;
			if (Transaction != null)
			{
				if (IsInTransaction)
				{
					try
					{
						this.Rollback();
						ex = new Exception("Connection is not closed");
					}
					catch (Exception rollbackEx)
					{
						// A failed rollback becomes the inner exception of the same error.
						ex = new Exception("Connection is not closed", rollbackEx);
					}
				}

				Transaction.Dispose();
			}

			if (Connection != null)
			{
				if (Connection.State == ConnectionState.Open)
					Connection.Close();

				Connection.Dispose();
			}

			// Thrown only after the transaction and connection are disposed, so cleanup runs even
			// when reporting an open transaction.
			if (ex != null)
				throw ex;
		}

		public LWCommand CreateCommand()
		{
            return new LWCommand(this, this.Transaction.Connection.CreateCommand());
		}
	}
}
