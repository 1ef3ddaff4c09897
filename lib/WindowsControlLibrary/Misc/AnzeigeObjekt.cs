using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Eine Zeile einer Liste, die zu einem beliebigen Objekt (RealObjekt) den Artikel anzeigt:
	/// Artikelnummer und Bezeichnung.
	/// </summary>
	public class AnzeigeObjekt
	{
		public string ArtikelNr { get; set; }

		public string ArtikelBez { get; set; }

		/// <summary>
		/// Das Objekt, für das die Zeile steht.
		/// </summary>
		public object RealObjekt { get; set; }

		public AnzeigeObjekt()
		{
			ArtikelNr = "";
			ArtikelBez = "";
		}

		/// <summary>
		/// Liest Artikelnummer und Bezeichnung der Artikelvariante "artikelID".
		/// </summary>
		public void GetArtikelData(int artikelID)
		{
			IList row = User.Current.Datenbankverbindung.getSingleRow("SELECT aArtikelNummer, aBez FROM varianten WHERE VariantenID=?", new Parameter("VariantenID", artikelID));
			if (row == null || row.Count < 2)
			{
				ArtikelNr = "";
				ArtikelBez = "";
				return;
			}
			ArtikelNr = row[0] == null || row[0] is DBNull ? "" : Convert.ToString(row[0]);
			ArtikelBez = row[1] == null || row[1] is DBNull ? "" : Convert.ToString(row[1]);
		}

		public override string ToString()
		{
			return ArtikelNr + " " + ArtikelBez;
		}
	}
}
