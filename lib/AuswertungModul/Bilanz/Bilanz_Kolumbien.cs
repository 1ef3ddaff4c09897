using System.Data;

namespace AuswertungModul.Bilanz
{
	/// <summary>
	/// Bilanz bzw. Finanzlage im kolumbianischen Kontenrahmen (BilanzStartFormular, Maske Bilanz_Kolumbien): je Konto der
	/// Klassen 1 (Aktiva), 2 (Passiva) und 3 (Eigenkapital) sein Saldo im Zeitraum und im Vergleichszeitraum, dazu in Klasse 3
	/// das Ergebnis des Zeitraums (Klassen 4 bis 7, Haben minus Soll), so dass Aktiva gleich Passiva plus Eigenkapital ist.
	/// Die Bilanz zeigt außerdem die Ordnungskonten (Klassen 8 und 9), die Finanzlage nicht.
	/// </summary>
	public class Bilanz_Kolumbien
	{
		/// <summary>Die Tabelle "Bilanz" (Klasse, Nummer, aBezeichnung, Wert1, Wert2) für den Bericht.</summary>
		public DataSet DS = new DataSet("Bilanz_Kolumbien");

		/// <summary>
		/// Einfach: ohne Vergleichszeitraum (die Maske gibt dann -1 für VvonID/VbisID).
		/// </summary>
		public Bilanz_Kolumbien(bool Einfach, int VonID, int BisID, int VvonID, int VbisID, AuswertungsBereich Bereich,
			bool NurFinanzlage, bool NullUnterdrücken, bool SKR98)
		{
			if (Einfach)
				VvonID = VbisID = -1;
			DataTable dt = KolumbienSalden.Laden(NurFinanzlage ? "123" : "12389", false, VonID, BisID, VvonID, VbisID, Bereich, SKR98);
			dt.TableName = "Bilanz";
			KolumbienSalden.SeitenSaldo(dt);

			decimal ergebnis1 = 0, ergebnis2 = 0;
			foreach (DataRow r in KolumbienSalden.Laden("4567", false, VonID, BisID, VvonID, VbisID, Bereich, SKR98).Rows)
			{
				ergebnis1 += (decimal)r["Wert1"];
				ergebnis2 += (decimal)r["Wert2"];
			}
			dt.Rows.Add(3, 0L, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ergebnis des Zeitraums"), ergebnis1, ergebnis2);

			if (NullUnterdrücken)
				KolumbienSalden.NullUnterdrücken(dt);
			DS.Tables.Add(dt);
		}
	}
}
