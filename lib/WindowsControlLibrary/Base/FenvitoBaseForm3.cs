namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm3.
	/// </summary>
	public class FenvitoBaseForm3 : ZephirBaseForm3
	{
	}
}
