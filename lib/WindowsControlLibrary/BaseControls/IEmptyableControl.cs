namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// A control that can be cleared to its empty state (used when a mask is reset for a new record).
	/// </summary>
	public interface IEmptyableControl
	{
		void Empty();
	}
}
