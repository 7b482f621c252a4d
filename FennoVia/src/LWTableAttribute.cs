namespace FennoVia
{
	/// <summary>
	/// Marks where a table comes from, with the same three values as the column attribute.
	/// </summary>
	public enum LWTableAttribute
	{
		System,

		User,

		Transient,

		/// <summary>
		/// Names used by module parsers: None = the database's own table (System); MasterData = a
		/// table the setup creates (User).
		/// </summary>
		None = System,
		MasterData = User
	}
}
