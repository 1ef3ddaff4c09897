namespace WindowsControlLibrary
{
	/// <summary>
	/// Marks a control of the older (Fenvito) masks as one of the program's own input controls: the same
	/// marker as IZephirControl.
	/// </summary>
	public interface IFenvitoControl : IZephirControl
	{
	}
}
