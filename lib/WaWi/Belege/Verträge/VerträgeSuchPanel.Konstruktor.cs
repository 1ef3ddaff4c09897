using WindowsControlLibrary;

namespace WaWi.Belege.Verträge
{
	/// <summary>
	/// Der Konstruktor des Suchpanels der Verträge (im WaWi-Stand fehlt er; die ältere Kopie
	/// 037_WaWi/src/BelegeModul/Verträge/VerträgeSuchPanel.cs zeigt, was er tut): Spaltentypen, Suchorte, Symbole.
	/// </summary>
	public partial class VerträgeSuchPanel
	{
		public VerträgeSuchPanel()
		{
			InitializeComponent();
			lvVerträge.SetColumnTypes(new ZephirColumnTypes[] { default(ZephirColumnTypes), ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.Datum });
			noSuche = true;
			cobSuchort.Items.AddRange(new string[] { AlleFelder, Nummer, Bezeichnung, Geschäftspartner });
			cobSuchort.Text = AlleFelder;
			noSuche = false;

			lvVerträge.SmallImageList = imageList1;
		}
	}
}
