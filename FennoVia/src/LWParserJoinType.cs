namespace FennoVia
{
	/// <summary>
	/// Predstavlja join operator koji se koristi za spajanje tabela.
	/// </summary>
	public enum LWParserJoinType
	{
		/// <summary>
		/// Koristi se u slucaju konstruisanja upita koji ne koristi join izmedju tabela.
		/// </summary>
		None,

		/// <summary>
		/// Unutrasnje spajanje tabela nad vrednostima kolone na osnovu koje razmatramo da li zadovoljavaju uslov i da se mogu uzeti u obzir u daljim filterima nad skupom tabela koji se pojavljuju u upitu.
		/// </summary>
		Inner,

		/// <summary>
		/// Spoljasnje spajanje tabele na osnovu vrednosti kolone za koju razmatramo uslove. U dosta slucajeva se koristi da bismo dohvatili null vrednosti, odnosno:
		/// U slucaju da nemamo odgovarajucu vrednost u desnoj tabeli koja zadovoljava join condition sa leve.
		/// </summary>
		LeftOuter,

		/// <summary>
		/// Names used by module code for the same joins: Left = LeftOuter, InnerJoin = Inner.
		/// </summary>
		Left = LeftOuter,
		InnerJoin = Inner
	}
}
