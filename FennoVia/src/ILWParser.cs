namespace FennoVia
{
	public interface ILWParser
	{
		/// <summary>
		/// Definicija tabele.
		/// </summary>
		LWTable Table { get; }

		/// <summary>
		/// Definicija kolona.
		/// </summary>
		LWColumn[] Columns { get; }
	}
}
