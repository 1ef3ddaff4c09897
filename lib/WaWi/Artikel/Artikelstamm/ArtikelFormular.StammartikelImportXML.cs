using System;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm.ImportExportXML;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Artikelstamm
{
	public partial class ArtikelFormular
	{
		/// <summary>
		/// Datei > Import > XML > Stammartikel-Import: liest eine mit ArtikelExport geschriebene XML-Datei und
		/// legt ihre Artikel an oder aktualisiert sie (alle Felder und Preise); das Ergebnis (Anzahl erfolgreich /
		/// fehlgeschlagen, Hinweise) wird gemeldet. Ohne Dateinamen wird die Datei erst ausgewählt.
		/// </summary>
		public static void StammartikelImportXML(IWin32Window owner, string Dateiname)
		{
			if (string.IsNullOrEmpty(Dateiname))
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Filter = "XML Dateien (*.xml)|*.xml";
					if (dlg.ShowDialog(owner) != DialogResult.OK)
						return;
					Dateiname = dlg.FileName;
				}
			}
			string ergebnis;
			try
			{
				ergebnis = StammartikelImportieren(Dateiname, true);
			}
			catch (Exception ex)
			{
				ergebnis = Sprachtools.Translate("Die Datei kann nicht gelesen werden.") + "\r\n" + ex.Message;
			}
			MessageBox.Show(owner, ergebnis, Sprachtools.Translate("Stammartikelimport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Importiert die Artikel der Datei (ohne Rückfrage) und gibt den Bericht von ArtikelImport.Importieren zurück.
		/// </summary>
		public static string StammartikelImportieren(string Dateiname, bool Fortschrittsbalken)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(Dateiname, XmlReadMode.ReadSchema);
			ArtikelImport import = new ArtikelImport(ds);
			if (!import.LadeXML())
				return Sprachtools.Translate("Die Datei enthält keine Artikel.");
			int optionen = 0;
			foreach (int option in Enum.GetValues(typeof(ArtikelImportOptionen)))
				optionen |= option;
			int preisOptionen = 0;
			foreach (int option in Enum.GetValues(typeof(ArtikelPreiseImportOptionen)))
				preisOptionen |= option;
			return import.Importieren(optionen, preisOptionen, Fortschrittsbalken);
		}
	}
}
