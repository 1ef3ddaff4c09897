namespace DatabaseLibrary.Misc
{
	/// <summary>
	/// Yes/no/undecided, stored like TriState.Convert reads it: 1, 0 and a negative number.
	/// </summary>
	public enum eTriState : sbyte
	{
		Indeterminate = -1,
		False = 0,
		True = 1,
	}
}
