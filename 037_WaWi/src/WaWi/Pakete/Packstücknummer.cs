/*
 * Assigns and checks package numbers for shipments, all through static methods on the current
 * user's database connection. The next free number is one past the highest range end among a
 * shipment's positions. Numbers that have been used are stored per position, and the set of stored
 * numbers can be read back for a whole loading. A separate check lists the other packaging
 * positions of the same shipment whose number range overlaps a proposed range.
 */
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	public class Packstücknummer
	{
		/// <summary>
		/// Returns MAX(psnBis)+1 over the shipment's positions, or 1 when there are no rows or the
		/// maximum is NULL; for example, a highest psnBis of 7 yields 8.
		/// </summary>
		public static int GetNächsteFreieNummer(Sendung3 sendung)
		{
			const string statementNächsteNummer = "SELECT MAX(sp.psnBis) AS nummer FROM sendung3position sp"
				+ " JOIN sendung3 s ON sp.sendung3id=s.sendung3id"
				+ " JOIN verladung v ON s.verladungid=v.verladungid AND s.sendung3id=";
			string stmtNummerLetzteVerpackung = statementNächsteNummer +sendung.ID;
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(stmtNummerLetzteVerpackung)) {
				if (reader.Read()) {
					if (reader.IsDBNull("nummer")) {
						return 1;
					}

					return reader.GetInt32("nummer")+1;
				}
			}

			return 1;
		}

		/// <summary>
		/// The insert runs only when no row with this position id and number exists, so repeated
		/// calls leave a single row per pair.
		/// </summary>
		public static void Save(int id, int nummer)
		{
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT nummer FROM packstuecknummer"
					+ " WHERE sendung3positionid="+id+" AND nummer="+nummer)) {
				if (!reader.Read()) {
					User.Current.Datenbankverbindung.nonquery("INSERT INTO packstuecknummer (sendung3positionid,nummer) VALUES ("
						+id +","+nummer+")");
				}
			}
		}

		/// <summary>
		/// Returns an empty string for a reversed range or a position without a positive ID. Two
		/// ranges overlap when psnBis &gt;= von and psnVon &lt;= bis; a proposed range of 5–8 hits
		/// an existing 3–5 but not 9–12. The position itself is excluded, and each conflicting row
		/// adds one line naming the loading and the position.
		/// </summary>
		public static string Kollidiert(Sendung3Position pos, int von, int bis)
		{
			if (von > bis || pos.ID <= 0) {
				return "";
			}

			string stmt = "SELECT sp.avolleposition,sp.aartikelnummer,v.nummer FROM sendung3position sp"
				+" JOIN sendung3 s ON sp.sendung3id=s.sendung3id"
				+" AND sp.psnBis>="+von+" AND sp.psnVon<="+bis+" AND NOT sp.sendung3positionid="+pos.ID
				+" JOIN verladung v ON s.verladungid=v.verladungid AND s.sendung3id="+pos.Sendung.ID
				+" WHERE sp.etyp ="+(int)Sendung3PositionTyp.Verpackung;

			string meldung = "";
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(stmt)) {
				while(reader.Read()) {
					meldung += Sprachtools.Translate("Verladung")+" "+ reader.GetInt64("nummer")+", "+Sprachtools.Translate("Position")+" "+
						reader.GetNullsafeString("avolleposition")+" "+reader.GetNullsafeString("aartikelnummer")+"\r\n";
				}
			}

			return meldung;
		}

		public static SortedList<int, int> LadeGedruckteNummern(int verladungID)
		{
			string stmt = "SELECT DISTINCT p.nummer FROM sendung3 s"
				+ " JOIN sendung3position sp ON s.verladungid="+verladungID+" AND sp.sendung3id=s.sendung3id"
				+" JOIN packstuecknummer p ON p.sendung3positionid=sp.sendung3positionid"
				+" ORDER BY p.nummer";

			SortedList<int, int> gedruckteNummern = new();
			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(stmt)) {
				while (reader.Read()) {
					// DISTINCT in the query keeps Add from receiving a duplicate key, which
					// SortedList would reject.
					gedruckteNummern.Add(reader.GetInt32("nummer"), reader.GetInt32("nummer"));
				}
			}

			return gedruckteNummern;
		}

		public Packstücknummer()
		{}
	}
}
