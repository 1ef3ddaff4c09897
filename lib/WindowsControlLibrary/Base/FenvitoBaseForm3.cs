namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Tool strip record mask of the older (Fenvito) masks: the same as ZephirBaseForm3.
	/// </summary>
	public class FenvitoBaseForm3 : ZephirBaseForm3
	{
		protected void InitFenvitoBaseClass(System.Windows.Forms.Control SuchPanel, System.Windows.Forms.TabControl Formular, bool Suche)
		{
			this.InitZephirBaseClass(SuchPanel, Formular, Suche);
		}
	}
}
