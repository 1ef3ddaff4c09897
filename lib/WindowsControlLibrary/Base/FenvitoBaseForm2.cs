namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm2.
	/// </summary>
	public class FenvitoBaseForm2 : ZephirBaseForm2
	{
	}
}
