namespace FennoVia
{
	/// <summary>
	/// Marks where a column comes from; Transient is listed apart from System and User columns.
	/// </summary>
	public enum LWColumnAttribute
	{
		System,

		User,

		Transient,

		/// <summary>
		/// Names used by module parsers: None, NotNull = the database's own column (System);
		/// UserField, Indexed = a column the setup creates (User).
		/// </summary>
		None = System,
		NotNull = System,
		UserField = User,
		Indexed = User
	}
}
