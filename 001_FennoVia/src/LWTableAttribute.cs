namespace FennoVia
{
	/// <summary>
	/// Marks where a table comes from, with the same three values as the column attribute.
	/// </summary>
	public enum LWTableAttribute
	{
		System,

		User,

		Transient
	}
}
