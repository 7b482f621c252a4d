using System.Data;

namespace FennoVia
{
	public interface ILWTransaction
	{
		#region Methods

		/// <summary>
		/// Commands are created from the transaction so they run inside it.
		/// </summary>
		LWCommand CreateCommand();

		void Rollback();

		void Commit();

		#endregion

		#region Properties

		/// <summary>
		/// Dohvat podatka o tome da li je transakcija okinuta.
		/// </summary>
		bool IsInTransaction { get; }

		/// <summary>
		/// Dohvat Transaction objekta koji se koristi.
		/// </summary>
		IDbTransaction Transaction { get; }

		/// <summary>
		/// Logger shared by work done through this transaction.
		/// </summary>
		LWLogger Logger { get; }

		#endregion
	}
}
