using System.Text;
using Zahlungsverkehr.Bearbeiten;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Header record of a foreign payment file (DTAZV): record length, record type, the ordering party's bank code,
	/// account and name/address, creation date, running number, execution date, the reporting flag, federal state and
	/// company number, then blanks, 256 characters in all. Built like <see cref="DatensatzZ"/>; read through Satz.
	/// </summary>
	public class DatensatzQ
	{
		private const string SATZ_ART = "Q";
		private StringBuilder Q_Datensatz;

		public DatensatzQ(ReWeModul.Buchung.Data.Zahlung aktZahlung, ZahlParameter aktZahlParameter)
		{
			Q_Datensatz = new StringBuilder();
			// Feld 1 Satzlänge, Feld 2 Satzart
			Q_Datensatz.Append("0256");
			Q_Datensatz.Append(SATZ_ART);
			// Feld 3 BLZ, Feld 4 Kontonummer des Auftraggebers
			DatensatzHelper.NummernFormatieren(Q_Datensatz, aktZahlung.BLZ.ToString(), 8, false);
			DatensatzHelper.NummernFormatieren(Q_Datensatz, aktZahlung.KontoNr.ToString(), 10, false);
			// Feld 5 Name und Anschrift des Auftraggebers: 4 x 35 Stellen
			DatensatzHelper.StringFormatieren(Q_Datensatz, aktZahlung.Firmenname, 35);
			DatensatzHelper.StringFormatieren(Q_Datensatz, aktZahlung.Firmenname2, 35);
			DatensatzHelper.StringFormatieren(Q_Datensatz, aktZahlung.Strasse, 35);
			DatensatzHelper.StringFormatieren(Q_Datensatz, aktZahlung.Ort, 35);
			// Feld 6 Erstellungsdatum JJMMTT, Feld 7 laufende Nummer (2 Stellen)
			Q_Datensatz.Append(aktZahlung.DatumErstellt.Date.ToString("yyMMdd"));
			DatensatzHelper.NummernFormatieren(Q_Datensatz, "1", 2, false);
			// Feld 8 Ausführungstermin JJMMTT
			Q_Datensatz.Append(aktZahlung.DatumFällig.Date.ToString("yyMMdd"));
			// Feld 9 Weiterleitung der Meldedaten an die Meldebehörde (J/N)
			Q_Datensatz.Append(aktZahlung.AWVMeldung ? "J" : "N");
			// Feld 10 Bundeslandnummer, Feld 11 Firmennummer des Meldepflichtigen
			DatensatzHelper.NummernFormatieren(Q_Datensatz, aktZahlParameter.Bundeslandnummer.ToString(), 2, false);
			DatensatzHelper.NummernFormatieren(Q_Datensatz, aktZahlParameter.Firmennummer.ToString(), 8, false);
			// Filler; 68 Stellen => 256 Stellen
			DatensatzHelper.LeerString(Q_Datensatz, 68);
		}

		public StringBuilder Satz
		{
			get { return Q_Datensatz; }
		}
	}
}
