namespace FennoVia
{
	/// <summary>
	/// Predstavlja tipa sortiranja - rastuce ili opadajuce.
	/// </summary>
	public enum LWOrderingType
	{
		/// <summary>
		/// Rastuce sortiranje.
		/// </summary>
		Ascending,

		/// <summary>
		/// Opadajuce sortiranje.
		/// </summary>
		Descending
	}
}
