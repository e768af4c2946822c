namespace Minenor.LibModbus.Utility
{
	/// <summary>
	/// Classification of options in discriminated union.
	/// </summary>
	public enum DiscriminatedUnionOption
	{
		/// <summary>
		/// A is 0, so a default-valued option field reads as A.
		/// </summary>
		A,
		B
	}
}
