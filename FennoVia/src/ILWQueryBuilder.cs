namespace FennoVia
{
	/// <summary>
	/// Non-generic base, so code can ask for a column's table alias without knowing the DTO type.
	/// </summary>
	public interface ILWQueryBuilder
	{
		string GetTableAliasForColumn(LWColumn column);
	}

	/// <summary>
	/// T is limited to LWDataTransferObject so the parser can fill that DTO type.
	/// </summary>
	public interface ILWQueryBuilder<T> : ILWQueryBuilder where T: LWDataTransferObject
	{
		#region Properties

		/// <summary>
		/// Referenca ka odgovarajucem parseru koji sluzi za popunjavanje DataTransferObject, koi se prosledjuje kao generic tip
		/// </summary>
		LWParser<T> Parser { get; }

		/// <summary>
		/// Postavlja ili dohvata prosledjeni tekst SQL upita.
		/// </summary>
		string Text { get; }

		#endregion
	}
}
