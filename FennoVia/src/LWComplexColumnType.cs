namespace FennoVia
{
	public enum LWComplexColumnType
	{
		/// <summary>
		/// Not a complex column.
		/// </summary>
		None,

		/// <summary>
		/// SELECT MAX 
		/// </summary>
		Max,

		/// <summary>
		/// SELECT MIN 
		/// </summary>
		Min,

		/// <summary>
		/// SELECT AVG 
		/// </summary>
		Average,

		/// <summary>
		/// SELECT SUM 
		/// </summary>
		Sum,

		/// <summary>
		/// Unlike the aggregates above, this value carries no summary; its use is defined where the
		/// column is built.
		/// </summary>
		Text,

		/// <summary>
		/// The value of the row itself, as for None: each joined row has a single value.
		/// </summary>
		First = None
	}
}
