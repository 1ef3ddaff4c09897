using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Pakete
{
	/// <summary>
	/// Die Verladung (Tabelle verladung) mit ihren Sendungen (sendung3), deren Lieferscheinen (sendung3ls) und
	/// Positionen (sendung3position); hier, was der Belegdruck vom VDA-Lieferschein wissen will.
	/// </summary>
	public partial class Verladung
	{
		/// <summary>
		/// Die VDA-Daten des Lieferscheins Lieferscheinnummer: Tabelle "Kopf" (Verladung, Sendung und Lieferschein)
		/// und Tabelle "Positionen" (die Positionen der Sendung zu diesem Lieferschein). Ohne Verladung sind beide
		/// leer: der Lieferschein wird dann nicht als VDA-Lieferschein gedruckt.
		/// </summary>
		public static DataSet Get_VDA_DataSet_für_LS(string Lieferscheinnummer)
		{
			DataSet ds = new DataSet();
			DB_Connection db = User.Current.Datenbankverbindung;
			DataTable kopf;
			using (DataReaderEx reader = db.getResultReaderEx(
				"SELECT v.verladungid, v.nummer, v.jahr, v.aempfnr, v.asendnr, v.sendungsnummer, v.afrachtfnr, v.dtuebertragung, " +
				"s.sendung3id, s.dtuebergabe, s.atransportmittel, ls.sendung3lsid, ls.alsnummer, ls.avdacode, ls.alagerkunde, " +
				"ls.azeichenkunde, ls.aStrasse, ls.aPostfach, ls.aPLZ, ls.aOrt, ls.aLandname " +
				"FROM sendung3ls ls JOIN sendung3 s ON s.sendung3id=ls.sendung3id JOIN verladung v ON v.verladungid=s.verladungid " +
				"WHERE ls.alsnummer=?", new Parameter("alsnummer", Lieferscheinnummer)))
			{
				kopf = reader.ToDataTable();
			}
			kopf.TableName = "Kopf";
			DataTable positionen;
			using (DataReaderEx reader = db.getResultReaderEx(
				"SELECT sp.sendung3positionid, sp.sendung3lsid, sp.position, sp.aartikelnummer, sp.abez1, sp.abez2, sp.aBestellnummer, " +
				"sp.fpmenge, sp.vdaschl, sp.psnVon, sp.psnBis FROM sendung3position sp JOIN sendung3ls ls ON ls.sendung3lsid=sp.sendung3lsid " +
				"JOIN sendung3 s ON s.sendung3id=ls.sendung3id JOIN verladung v ON v.verladungid=s.verladungid " +
				"WHERE ls.alsnummer=? ORDER BY sp.position", new Parameter("alsnummer", Lieferscheinnummer)))
			{
				positionen = reader.ToDataTable();
			}
			positionen.TableName = "Positionen";
			ds.Tables.Add(kopf);
			ds.Tables.Add(positionen);
			return ds;
		}
	}
}
