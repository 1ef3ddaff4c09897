namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm4.
	/// </summary>
	public class FenvitoBaseForm4 : ZephirBaseForm4
	{
	}
}
