namespace WindowsControlLibrary.BaseControls
{
	/// <summary>
	/// The radio list of the older (Fenvito) masks: the same as ZephirRadioListView, with the column types
	/// under their older names.
	/// </summary>
	public class FenvitoRadioListView : ZephirRadioListView
	{
		public FenvitoRadioListView()
		{
		}

		public void SetColumnTypes(params FenvitoColumnTypes[] Types)
		{
			base.SetColumnTypes(FenvitoListView.Spaltentypen(Types));
		}
	}
}
