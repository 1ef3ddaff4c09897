using System.Windows.Forms;

namespace WaWi.Artikel.Artikelstamm
{
	public partial class ArtikelSuchPanel
	{
		private ListView customColumnsListe;

		/// <summary>
		/// Zusätzliche (angepasste) Spalten der Artikelabfrage, mit führendem Komma; die Einrichtung nennt keine,
		/// die Abfrage liest dann nur ihre eigenen Spalten.
		/// </summary>
		private string CustomColumns
		{
			get { return ""; }
		}

		/// <summary>Merkt die Liste, deren angepasste Spalten CustomColumns liefert.</summary>
		private void InitializeCustomColumns(ListView Liste)
		{
			customColumnsListe = Liste;
		}
	}
}
