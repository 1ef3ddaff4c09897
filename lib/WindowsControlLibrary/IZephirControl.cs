namespace WindowsControlLibrary
{
	/// <summary>
	/// Marks a control as one of the program's own input controls (the mask logic treats such controls alike).
	/// </summary>
	public interface IZephirControl
	{
	}
}
