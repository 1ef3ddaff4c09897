namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Record mask with tool strip, third generation: the same cycle as ZephirBaseForm2; the newer masks derive
	/// from it.
	/// </summary>
	public class ZephirBaseForm3 : ZephirBaseForm2
	{
		public ZephirBaseForm3()
		{
		}
	}
}
