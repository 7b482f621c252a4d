namespace FennoVia
{
	/// <summary>
	/// Marks where a column comes from; Transient is listed apart from System and User columns.
	/// </summary>
	public enum LWColumnAttribute
	{
		System,

		User,

		Transient
	}
}
