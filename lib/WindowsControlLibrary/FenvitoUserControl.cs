namespace WindowsControlLibrary
{
	/// <summary>
	/// Composite control base of the older (Fenvito) masks: the same as ZephirUserControl.
	/// </summary>
	public class FenvitoUserControl : Base.ZephirUserControl
	{
	}
}
