using System.Data;

namespace AuswertungModul.Bilanz
{
	/// <summary>
	/// Gewinn- und Verlustrechnung im kolumbianischen Kontenrahmen (BilanzStartFormular, Maske GuV_Auswertungspunkte_Kolumbien):
	/// je Konto der Klassen 4 (Erträge, Haben minus Soll), 5 (Aufwand), 6 und 7 (Kosten, Soll minus Haben) sein Saldo im
	/// Zeitraum und im Vergleichszeitraum.
	/// </summary>
	public class GuV_Kolumbien
	{
		/// <summary>Die Tabelle "GuV" (Klasse, Nummer, aBezeichnung, Wert1, Wert2) für den Bericht.</summary>
		public DataSet DS = new DataSet("GuV_Kolumbien");

		public GuV_Kolumbien(bool Einfach, int VonID, int BisID, int VvonID, int VbisID, AuswertungsBereich Bereich, bool NullUnterdrücken, bool SKR98)
		{
			if (Einfach)
				VvonID = VbisID = -1;
			DataTable dt = KolumbienSalden.Laden("4567", false, VonID, BisID, VvonID, VbisID, Bereich, SKR98);
			dt.TableName = "GuV";
			KolumbienSalden.SeitenSaldo(dt);
			if (NullUnterdrücken)
				KolumbienSalden.NullUnterdrücken(dt);
			DS.Tables.Add(dt);
		}
	}
}
