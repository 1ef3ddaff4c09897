using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.ProjektPlan
{
	/// <summary>
	/// Baut die Abfrage der Schritte eines Projektplans (Tabelle projektplan) für das
	/// ProjektplanSuchpanel; der Aufrufer führt sie ohne Parameter aus, daher stehen alle Werte
	/// (nur Zahlen und Datumswerte, der Suchtext über SucheToolkit) im Text.
	/// </summary>
	public static class SchrittSuche
	{
		/// <param name="Felder">Der angezeigte Text der Feldauswahl ("Alle Felder", "Nummer", "Bezeichnung", "Bemerkung").</param>
		/// <param name="ArtTyp">1 = Leiharbeiter, 0 = Mitarbeiter (bBearbeiterTyp/bZuarbeiterTyp).</param>
		/// <param name="PersonalID">Bearbeiter oder Zuarbeiter des Schritts; 0 = alle.</param>
		public static string Suchen(string Suche, string Felder, ZephirDate Von, ZephirDate Bis, int ArtTyp, int PersonalID, int ProjektplanID)
		{
			string[] felder;
			if (Felder == Sprachtools.Translate("Nummer"))
				felder = new string[] { "Schrittnummer" };
			else if (Felder == Sprachtools.Translate("Bezeichnung"))
				felder = new string[] { "aBezeichnung" };
			else if (Felder == Sprachtools.Translate("Bemerkung"))
				felder = new string[] { "aBemerkung" };
			else
				felder = new string[] { "Schrittnummer", "aBezeichnung", "aBemerkung" };

			string sql = "SELECT * FROM projektplan WHERE ProjektplanID=" + ProjektplanID.ToString();
			if (!string.IsNullOrEmpty(Suche))
				sql += " AND " + SucheToolkit.GetSuchString(felder, Suche);
			if (Von != null && !Von.IsNull)
				sql += " AND Ende>='" + Von.ToDBString() + "'";
			if (Bis != null && !Bis.IsNull)
				sql += " AND Start<'" + Bis.AddDays(1).ToDBString() + "'";
			if (PersonalID != 0)
				sql += " AND ((bBearbeiterTyp=" + ArtTyp.ToString() + " AND BearbeiterID=" + PersonalID.ToString()
					+ ") OR (bZuarbeiterTyp=" + ArtTyp.ToString() + " AND ZuarbeiterID=" + PersonalID.ToString() + "))";
			return sql + " ORDER BY Schrittnummer";
		}
	}
}
