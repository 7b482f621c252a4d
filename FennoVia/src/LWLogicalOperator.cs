namespace FennoVia
{
	/// <summary>
	/// Predstavlja logicki operator koji spaja dva or vise expressiona.
	/// </summary>
	public enum LWLogicalOperator
	{
		/// <summary>
		/// None means no operator joins the expression, as for the first or only condition.
		/// </summary>
		None,

		/// <summary>
		/// Predstavlja and operator, poredi dva expressiona.
		/// </summary>
		And,

		/// <summary>
		/// Predstavlja or operator, poredi dva expressiona.
		/// </summary>
		Or,

		/// <summary>
		/// Same as And.
		/// </summary>
		AND = And
	}
}
