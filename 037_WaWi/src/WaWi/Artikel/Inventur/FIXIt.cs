/*
 * Repairs and resets warehouse stock data for stocktaking: it totals stock movements, lists
 * differences and negative-stock candidates, books correction movements and realigns stored stock
 * with the individual stock objects. Movement quantities are signed by bBewegungtyp*2-1, so type 1
 * adds and type 0 subtracts. LockRows(int) takes a named lock, opens a transaction and fills the
 * temporary table tmp_var. LB_Korr_Liste reads tmp_var, so it must run after LockRows and before
 * ReleaseLock, which frees the lock and drops tmp_var. LB_Diff_Liste's result feeds
 * LB_Negativ_Liste, and GetVariantenIDs' dictionary feeds UpdateBestand_LV_BA.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;

namespace WaWi.Artikel.Inventur
{
	public static class FIXIt
	{
		internal static decimal FindLEOinLagerbewegungen(DB_Connection DBConn, InventurVariante IV)
		{
			// Net movement of one variant since the stocktaking start, e.g. an inflow of 5 (type
			// 1) and an outflow of 3 (type 0) give 5*1 + 3*(-1) = 2.
			string tmp = "SELECT SUM(fpMenge*(bBewegungtyp*2-1)) AS Menge FROM lagerbewegung" +
				string.Format(" WHERE VariantenID={0}", IV.VariantenID) +
				" AND dateBewegdatum>=" + DbTools.ValueToDBValue(IV.aktInventur.start, OdbcType.DateTime);
			// Each enabled tracking flag narrows the sum to movements with the matching batch,
			// serial or drawing number.
			if (IV.ChargennrVerw)
			{
				tmp += " AND aChargenNummer=" + DbTools.ValueToDBValue(IV.Chargennummer);
			}
			if (IV.SeriennrVerw)
			{
				tmp += " AND aSerienNummer=" + DbTools.ValueToDBValue(IV.Seriennummer);
			}
			if (IV.ZeichnungsnrVerw)
			{
				tmp += " AND aZeichnungsNummer=" + DbTools.ValueToDBValue(IV.Zeichnungsnummer);
			}

			object L = DBConn.getScalar(tmp);
			// With no matching rows SUM yields no value, and a null result is reported as zero.
			if (L != null)
			{
				return DbTools.ToDecimal(L);
			}
			return decimal.Zero;
		}
		internal static Dictionary<int, int> GetVariantenIDs(DB_Connection DBConn, int InventurID)
		{
			Dictionary<int, int> DictVID = new Dictionary<int, int>();
			// DISTINCT keeps Dictionary.Add from throwing on a variant that appears several times
			// in the stocktaking.
			using (DataReaderEx DR = DBConn.getResultReaderEx("SELECT DISTINCT VariantenID FROM inventurvariante WHERE InventurID=" + InventurID.ToString() + " ORDER BY 1"))
			{
				while (DR.Read())
				{
					DictVID.Add(DR.GetInt32(0), InventurID);
				}
			}
			return DictVID;
		}
		/// <summary>
		/// Returns one row per variant moved since InventurStart whose net movement is non-zero,
		/// counting only places outside the goods-in and goods-out areas.
		/// </summary>
		internal static ZephirDataTable LB_Diff_Liste(DB_Connection DBConn, int InventurID, DateTime InventurStart)
		{
			//alle artikel die im Zeitraum der Inventur bewegt wurden gegen die Lagerbestände prüfen
			ZephirDataTable diffListe = new ZephirDataTable(DBConn, "SELECT b.VariantenID,b.aArtikelnummer,SUM(b.fpMenge*(b.bBewegungtyp*2-1)) AS Menge,b.LagerplatzID" +
				" FROM lagerbewegung b JOIN lagerplatz p ON p.LagerplatzID=b.LagerplatzID LEFT JOIN einkaufbeleg eb ON eb.BelegID = b.BelegID " +
				" WHERE b.dateBewegDatum >= " + DbTools.ValueToDBValue(InventurStart) + " AND p.LagerbereichID NOT IN (" + Lager.WareneingangsLagerBereichID + "," + Lager.WarenausgangsLagerBereichID + ")" +
				" AND b.VariantenID IN (SELECT DISTINCT VariantenID FROM inventurvariante WHERE InventurID=" + InventurID.ToString() + ") GROUP BY VariantenID HAVING Menge<>0 ORDER BY b.aArtikelnummer");
			return diffListe;
		}
		internal static void LB_Korr_Liste(DB_Connection DBConn, int InventurID, string InventurNr)
		{
			// tmp_var is copied because MySQL cannot open the same temporary table twice in one
			// query, and the UNION below needs the variant list in both branches.
			DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var2");
			DBConn.nonquery("CREATE TEMPORARY TABLE tmp_var2 SELECT VariantenID FROM tmp_var");
			// Per place and variant, the first branch gives the negated movement total and the
			// second the stored fpBestand, so the outer SUM is stored stock minus movement total:
			// stock 10 against movements of 7 gives 3.
			ZephirDataTable zd = new ZephirDataTable(DBConn, "SELECT a.LagerplatzID,SUM(a.Menge) AS Menge,v.VariantenID,v.aArtikelNummer FROM\r\n" +
			"(SELECT LagerplatzID,SUM(-fpMenge*(bBewegungtyp*2-1)) AS Menge,l.VariantenID FROM lagerbewegung l JOIN tmp_var t ON t.VariantenID=l.VariantenID WHERE fpMenge<>0 GROUP BY LagerplatzID,VariantenID HAVING Menge<>0\r\n" +
			" UNION ALL\r\n" +
			" SELECT LagerplatzID,fpBestand AS Menge,v.VariantenID FROM lagervariante v JOIN tmp_var2 t2 ON t2.VariantenID=v.VariantenID WHERE fpBestand<>0) a\r\n" +
			" JOIN varianten v ON v.VariantenID=a.VariantenID GROUP BY LagerplatzID,VariantenID HAVING Menge<>0 ORDER BY LagerplatzID,VariantenID");
			if (zd.RowCount > 0)
			{
				zd.First();
				while (!zd.EOF)
				{
					decimal Menge = zd.GetDecimal(1);
					// b records the direction: true when the stored stock exceeds the movement
					// total.
					bool b = Menge > decimal.Zero;
					Menge = Math.Abs(Menge);
					// The decimal is 1 scaled by 10^-4, i.e. 0.0001, so differences smaller than
					// that are not booked.
					if (Menge >= new decimal(1, 0, 0, false, 4))
					{
						int LP = zd.GetInt32(0);
						// The correction is booked under the stocktaking number, using the place's
						// full name, the article number from column 3 and the variant from column
						// 2.
						Lagerbewegung.LagerBewegungBuchen(DBConn, Menge, decimal.Zero, LagerManager.GetLagerPlatz(LP).FullName,
						LP, new Bewegungsobjekt("Lagerkorrektur", InventurNr, 0, 0, Bewegungsbereich.Lagerkorrektur), zd.GetString(3), zd.GetInt32(2),
						"", "", "", "", "", b);
					}
					zd.Next();
				}
			}
			DBConn.nonquery("DROP TEMPORARY TABLE tmp_var2");
		}
		internal static ZephirDataTable LB_Negativ_Liste(DB_Connection DBConn, int InventurID, ZephirDataTable ZDTdiffListe)
		{
			// Null or empty input yields null rather than an empty table, so callers must check
			// for null.
			if ((ZDTdiffListe == null) || (ZDTdiffListe.RowCount == 0))
			{
				return null;
			}
			StringBuilder sb = new StringBuilder();
			ZDTdiffListe.First();
			while (!ZDTdiffListe.EOF)
			{
				// Collects the differing variant IDs into a comma list for the IN clause below.
				sb.Append(ZDTdiffListe.GetString("VariantenID")).Append(',');
				ZDTdiffListe.Next();
			}
			if (sb.Length > 0)
			{
				--sb.Length;//letztes , Zeichen entfernen
			}
			// Selects counted quantities per variant and place, for variants whose base article
			// does not allow negative stock, outside the goods-in and goods-out areas.
			ZephirDataTable ZDTnegativOhneRechtListe = new ZephirDataTable(DBConn, "SELECT iv.VariantenID,iv.LagerplatzID,SUM(iv.fpIstMenge) AS IstMenge" +
				" FROM inventurvariante iv JOIN lagerplatz p ON p.LagerplatzID=iv.LagerplatzID" +
				" JOIN varianten v ON iv.VariantenID=v.VariantenID JOIN basisartikel b USING (BasisArtikelID)" +
				" WHERE iv.InventurID=" + InventurID.ToString() + " AND b.bNegativbestandZulassen=0 AND p.LagerbereichID NOT IN (" + Lager.WareneingangsLagerBereichID.ToString() + "," + Lager.WarenausgangsLagerBereichID.ToString() + ")" +
				" AND iv.VariantenID IN (" + sb.ToString() + ") GROUP BY iv.VariantenID,iv.LagerPlatzID");
			return ZDTnegativOhneRechtListe;
		}
		internal static bool LockRows(DB_Connection DBConn, int InventurID)
		{
			// GET_LOCK waits up to 3 seconds for a lock named per client database and returns "1"
			// only when it is obtained; otherwise nothing is locked and no transaction is started.
			if (DBConn.gettext("SELECT GET_LOCK('Inventur_" + User.Current.Mandant.Datenbank + "',3)") != "1")
			{
				return false;
			}
			// The transaction stays open after return, so the FOR UPDATE row locks below hold
			// until the caller commits or rolls back.
			DBConn.BeginTransaction();
			DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var");
			// tmp_var pairs each base article with its variants for this stocktaking and lives on
			// this connection until ReleaseLock drops it.
			DBConn.nonquery("CREATE TEMPORARY TABLE tmp_var\r\n SELECT DISTINCT b.BasisartikelID,v.VariantenID" +
				" FROM inventurvariante i JOIN varianten v ON v.VariantenID=i.VariantenID" +
				" JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID WHERE InventurID=" + InventurID.ToString());
			// The selected values are discarded; these queries only place row locks on every table
			// the stock and price updates touch.
			DBConn.getSingleColumn_Raw("SELECT DISTINCT b.BasisartikelID FROM basisartikel b JOIN tmp_var t ON t.BasisartikelID=b.BasisartikelID FOR UPDATE");//wg Preisberechnung
			DBConn.getSingleColumn_Raw("SELECT DISTINCT v.VariantenID FROM varianten v JOIN tmp_var t ON t.VariantenID=v.VariantenID FOR UPDATE");//wg fpBestand
			DBConn.getSingleColumn_Raw("SELECT DISTINCT o.VariantenID FROM lagereinzelobjekte o JOIN tmp_var t ON t.VariantenID=o.VariantenID FOR UPDATE");//Summieren
			DBConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagervariante l JOIN tmp_var t ON t.VariantenID=l.VariantenID FOR UPDATE");//fpBestand
			DBConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagerbewegung l JOIN tmp_var t ON t.VariantenID=l.VariantenID FOR UPDATE");//Summieren
			return true;
		}
		/// <summary>
		/// The string is placed directly after IN and compared with VariantenID, so it must carry
		/// its own parentheses, e.g. "(4,7,9)". No named lock or transaction is taken, so the locks
		/// last only as long as a transaction the caller already holds.
		/// </summary>
		internal static void LockRows(DB_Connection DBConn, string InventurIDList)
		{
			DBConn.getSingleColumn_Raw("SELECT DISTINCT v.VariantenID FROM varianten v WHERE v.VariantenID IN " + InventurIDList + " FOR UPDATE");//wg fpBestand
			DBConn.getSingleColumn_Raw("SELECT DISTINCT o.VariantenID FROM lagereinzelobjekte o WHERE o.VariantenID IN " + InventurIDList + " FOR UPDATE");//Summieren
			DBConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagervariante l WHERE l.VariantenID IN " + InventurIDList + " FOR UPDATE");//fpBestand
			DBConn.getSingleColumn_Raw("SELECT DISTINCT l.VariantenID FROM lagerbewegung l WHERE l.VariantenID IN " + InventurIDList + " FOR UPDATE");//Summieren
		}
		/// <summary>
		/// Writes a maintenance entry of type 3 combining the remark, the OS user, the application
		/// user, the machine and the connection ID.
		/// </summary>
		private static void LogUser(DB_Connection DBConn, string Bemerkung)
		{
			User usr = User.Current;
			string username = "";
			string stationname = "";
			// If reading the environment throws, the values not yet read stay empty and the log
			// entry is still written.
			try
			{
				username = Environment.UserName;
				stationname = Environment.MachineName;
			}
			catch
			{
			}
			DBConn.InsertValues("dbwartung",
			new Parameter("Zeitpunkt", DBConn.GetDateTime()),
			new Parameter("eTyp", 3),
			new Parameter("aVersion", usr.Mandant.ZephirVersion),
			new Parameter("aBemerkung", (Bemerkung + " / Benutzer: " + username + " / User: " + usr.Username + " / Station: " + stationname + " / VerbID: " + usr.VerbindungsID.ToString())));
		}
		internal static void ReleaseLock(DB_Connection DBConn)
		{
			DBConn.nonquery("DO RELEASE_LOCK('Inventur_" + User.Current.Mandant.Datenbank + "')");
			DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_var");
		}
		/// <summary>
		/// Zeroes all stored stock and books one counter-movement per variant and place so every
		/// movement total nets to zero; returns false for users other than "boss" or "admin" and on
		/// any error, after rolling back.
		/// </summary>
		public static bool ResetLagerbestände(DB_Connection DBConn)
		{
			//darf nur derjenige benutzen der sich auskennt
			if (User.Current.Username != "boss" && User.Current.Username != "admin")
			{
				return false;
			}
			IDbTransaction transaction = null;
			try
			{
				transaction = DBConn.BeginTransaction();
				//Bestände zurück setzten
				DBConn.nonquery("UPDATE varianten SET fpBestand=0");
				DBConn.nonquery("UPDATE lagervariante SET fpBestand=0");
				//Lager Buchungen (so ausgelegt das Ohne buchung genullt wird, welche buchungen ein Minus oder Plus verursachen
				DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS lb");
				// For in 10 and out 4 the row gets quantity 6 and type 0, an outflow that cancels
				// the remaining +6; the 1E-20 filter drops pairs that already balance.
				DBConn.nonquery("CREATE TEMPORARY TABLE lb " +
				//Artikel, Lager, mengenunterschied, Lagerbewegung Type(IN oder OUT
				"SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,ROUND(ABS(fpMengeAUS-fpMengeEIN),4) AS fpMenge,IF(fpMengeAUS>fpMengeEIN,1,0) AS bBewegungtyp " +
				"FROM ( " +
				"SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,SUM(fpMenge*IF(bBewegungtyp=0,1,0)) AS fpMengeAUS,SUM(fpMenge*bBewegungtyp) AS fpMengeEIN " +
				"FROM lagerbewegung " +
				"GROUP BY VariantenID,LagerplatzID " +
				"HAVING ABS(fpMengeAUS-fpMengeEIN)>1E-20) a");

				// fpMengeBefore is set to the booked quantity, and each row is dated with the
				// current server time.
				DBConn.nonquery("INSERT INTO lagerbewegung (VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMengeBefore,bBewegungTyp,aBelegTyp,aUserName,eBewegungsBereich,dateBewegDatum)" +
				" SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMenge,bBewegungtyp,'Lager-Reset','Boss',1,NOW() FROM lb");
				// All individual objects are zeroed and flagged first; DELETE IGNORE then removes
				// those it can and skips rows whose deletion raises an error, leaving them at
				// quantity zero.
				DBConn.nonquery("UPDATE lagereinzelobjekte SET fpMenge=0,xNullMengeFlag=1");
				DBConn.nonquery("DELETE IGNORE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1");
				LogUser(DBConn, "Lager-Reset");

				transaction.Commit();
				return true;
			}
			catch (Exception ex)
			{
				if (transaction != null)
				{
					transaction.Rollback();
				}
				Trace.WriteLine(ex, "ResetLagerbestände");
				return false;

			}
		}

		/// <summary>
		/// Deletes all purchase orders, goods receipts and their delivery addresses and collapses
		/// the stock movements into one balance movement per variant and place; returns false after
		/// a rollback on any error.
		/// </summary>
		public static bool ResetWaWiBelege(DB_Connection DBConn)
		{
			IDbTransaction transaction = null;
			try
			{
				transaction = DBConn.BeginTransaction();
				if (DBConn.getDB_Type == DB_TYPE.MySQL)
				{
					// Foreign key checks are disabled for this session so the tables can be
					// emptied in any order; the finally block turns them back on.
					DBConn.nonquery("SET FOREIGN_KEY_CHECKS=0");
				}
				//IDN löschen
				DBConn.nonquery("DELETE a FROM anschrift AS a, bestellunglieferanschriften AS b WHERE b.AnschriftID=a.AnschriftID AND a.AnschriftID<>" + User.Current.Mandant.AnschriftID.ToString());
				DBConn.nonquery("DELETE FROM bestellunglieferanschriften");
				//Bestellung
				DBConn.nonquery("DELETE FROM bestellungartikelobjekt");
				DBConn.nonquery("DELETE FROM bestellungartikelpositionen");
				DBConn.nonquery("DELETE FROM bestellungtextpositionen");
				DBConn.nonquery("DELETE FROM einkaufbeleg");
				//Wareneingang
				DBConn.nonquery("DELETE FROM einkaufartikelpositionen");
				DBConn.nonquery("DELETE FROM einkaufartikelobjekt");
				DBConn.nonquery("DELETE FROM einkauftextpositionen");
				//Lagerplanung (nur manuell angelegte Anfragen löschen. Planungen in Aufträgen behalten)
				DBConn.nonquery("DELETE FROM lagerplanung WHERE (FertigungsAuftragID IS NULL) AND (MatPosID IS NULL)");
				DBConn.nonquery("UPDATE varianten SET fpBestellt=0,fpVerfuegt=0");
				DBConn.nonquery("UPDATE lagervariante SET fpBestellt=0,fpVerfuegt=0");

				DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_lb");
				// Unlike the stock reset, the type keeps the balance's direction: in 10 and out 4
				// give quantity 6 with type 1, so the stock level is preserved.
				DBConn.nonquery("CREATE TEMPORARY TABLE tmp_lb " +//
				"SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,ROUND(ABS(fpMengeAUS-fpMengeEIN),4) AS fpMenge,IF(fpMengeAUS>fpMengeEIN,0,1) AS bBewegungtyp " +//
				"FROM ( " +//
				"SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,SUM(fpMenge*IF(bBewegungtyp=0,1,0)) AS fpMengeAUS,SUM(fpMenge*bBewegungtyp) AS fpMengeEIN " +//
				"FROM lagerbewegung " +//
				"GROUP BY VariantenID,LagerplatzID " +//
				"HAVING ABS(fpMengeAUS-fpMengeEIN) > 1E-20) a");
				DBConn.nonquery("DELETE FROM lagerbewegung");
				// SELECT * relies on tmp_lb's column order matching the insert list, followed by 0
				// for fpMengeBefore, the document type and the date.
				DBConn.nonquery("INSERT INTO lagerbewegung (VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,bBewegungtyp,fpMengeBefore,aBelegTyp,dateBewegDatum)\r\n" +
				"SELECT *,0,'Beleg-Reset',NOW() FROM tmp_lb");
				DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_lb");
				LogUser(DBConn, "Beleg-Reset");
				transaction.Commit();
				return true;
			}
			catch (Exception ex)
			{
				if (transaction != null)
				{
					transaction.Rollback();
				}
				Trace.WriteLine(ex, "ResetWaWiBelege");
				return false;
			}
			finally
			{
				// Runs after the commit or rollback, so foreign key checks are restored on success
				// and on failure.
				if (DBConn.getDB_Type == DB_TYPE.MySQL)
				{
					DBConn.nonquery("SET FOREIGN_KEY_CHECKS=1");
				}
			}
		}
		/// <summary>
		/// Processes the dictionary's variant IDs in batches of 10 plus a final shorter batch; with
		/// 12 IDs the batches run at i=10 and i=12, and an empty dictionary does nothing.
		/// </summary>
		internal static void UpdateBestand_LV_BA(DB_Connection DBConn, Dictionary<int, int> DictVID)
		{
			int i = 0;
			int max = DictVID.Count;
			StringBuilder IN = new StringBuilder();
			foreach (int VarID in DictVID.Keys)
			{
				IN.Append(VarID.ToString());
				IN.Append(',');
				++i;
				if (((i % 10) == 0) || (i == max))
				{
					//Artikel abarbeiten
					if (IN.Length > 0)
					{
						// Replacing the trailing comma with ')' turns "4,7," into "4,7)", which
						// closes each "IN (" the queries below open.
						IN[IN.Length - 1] = ')';
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS leo_lv");
						// Per variant and place, compares the summed individual objects that have
						// no fapid with lagervariante's fpBestand and keeps only pairs that
						// differ; a place with stock 5 but no objects gets Menge 0.
						DBConn.nonquery("CREATE TEMPORARY TABLE leo_lv\r\n" +
							" SELECT SUM(Menge) AS Menge,SUM(fpBestand) AS Bestand,VariantenID,LagerplatzID FROM (\r\n" +
							" SELECT SUM(fpMenge) AS Menge,0 as fpBestand,VariantenID,LagerplatzID FROM lagereinzelobjekte WHERE fapid IS NULL AND VariantenID IN (" + IN.ToString() +
							" GROUP BY VariantenID,LagerplatzID\r\n" +
							" UNION ALL\r\n" +
							" SELECT 0 AS Menge,fpBestand,VariantenID,LagerplatzID FROM lagervariante WHERE VariantenID IN (" + IN.ToString() + ") a\r\n" +
							" GROUP BY VariantenID,LagerplatzID HAVING Menge<>Bestand");
						DBConn.nonquery("UPDATE lagervariante v,leo_lv o SET v.fpBestand=o.Menge" +
							" WHERE v.VariantenID=o.VariantenID AND v.LagerplatzID=o.LagerplatzID");
						// Removes the pairs just updated, so only pairs with no lagervariante row
						// remain in leo_lv.
						DBConn.nonquery("DELETE FROM leo_lv USING lagervariante,leo_lv WHERE lagervariante.VariantenID=leo_lv.VariantenID AND lagervariante.LagerplatzID=leo_lv.LagerplatzID");
						//fehlende Datensätze in lagervariante einfügen
						ZephirDataTable leo_lvZDT = new ZephirDataTable(DBConn, "SELECT VariantenID,LagerplatzID,Menge FROM leo_lv");
						leo_lvZDT.First();
						while (!leo_lvZDT.EOF)
						{
							DBConn.InsertValues_ID("lagervariante", new Parameter("VariantenID", leo_lvZDT.GetInt32(0)), new Parameter("LagerplatzID", leo_lvZDT.GetInt32(1)), new Parameter("fpBestand", leo_lvZDT.GetDecimal(2)));
							leo_lvZDT.Next();
						}
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS leo_lv");
						DBConn.nonquery("DROP TEMPORARY TABLE IF EXISTS lv");
						// Afterwards each variant's total fpBestand is set to the sum over its
						// places wherever the two differ.
						DBConn.nonquery("CREATE TEMPORARY TABLE lv SELECT SUM(l.fpBestand) AS Menge,v.VariantenID,v.fpBestand FROM" +
							" lagervariante l JOIN varianten v ON v.VariantenID=l.VariantenID WHERE l.VariantenID IN (" + IN.ToString() +
							" GROUP BY v.VariantenID HAVING Menge<>fpBestand");
						DBConn.nonquery("UPDATE varianten v,lv SET v.fpBestand=lv.Menge WHERE v.VariantenID=lv.VariantenID");
						DBConn.nonquery("DROP TEMPORARY TABLE lv");
					}
					// Clears the buffer so the next batch starts a fresh ID list.
					IN.Length = 0;
				}
			}
		}
	}
}
