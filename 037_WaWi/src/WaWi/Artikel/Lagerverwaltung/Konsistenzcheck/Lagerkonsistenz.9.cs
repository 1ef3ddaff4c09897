using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using DatabaseLibrary;
using Label = System.Windows.Forms.Label;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	/// <summary>
	/// Functions class "Lagerkonsistenz"
	/// </summary>
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// Korrigiert Bestellt/Verfügt bei ungestempelten BV
		/// </summary>
		/// <returns>Fehlermeldung, falls nicht erfolgreich, sonst null</returns>
		private string Korrektur_BestelltVerfügtAbweichungen()
		{
			// The temporary tables are built only if this session has not already built them. The
			// bestellt and verfügt builds are called with true.
			if(!tmpBestellt)
				Make_TmpBestellt(true);
			if(!tmpVerfügt)
				Make_TmpVerfügt(true);
			if(!tmpReserviert)
				Make_TmpReserviert();
			if(!tmpInProduktion)
				Make_TmpInProduktion();
			if(!tmpBVwoBeleg)
				Make_Tmp_BV_ohne_offene_Belege();

			IDbTransaction tr = dbConn.BeginTransaction();
			try
			{
				// Rows with VariantenID 0 are removed before the totals are written, so they can
				// never count toward a variant.
				dbConn.nonquery("DELETE FROM tmp_retoure WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_bestellt WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_reserviert WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_inproduktion WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_lagerplanung WHERE VariantenID=0");
				dbConn.nonquery("DELETE FROM tmp_lagervariante WHERE VariantenID=0");

				// Failures here are traced and passed on, so the whole transaction is rolled back.
				try { korrektur_FirstMatch(); } catch(Exception e) { System.Diagnostics.Trace.WriteLine(e.Message); throw; }

				// IFNULL writes 0 for variants with no rows in tmp_bestellt, so every variant is
				// overwritten.
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpBestellt=IFNULL(
 (SELECT SUM(fpBestellt_Soll)
 FROM tmp_bestellt tb
 WHERE v.VariantenID=tb.VariantenID
 GROUP BY v.VariantenID),0)
");
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpVerfuegt=IFNULL(
 (SELECT SUM(fpVerfuegt_Soll)
 FROM tmp_verfuegt tv
 WHERE v.VariantenID=tv.VariantenID
 GROUP BY v.VariantenID),0)
");
				// Unlike fpBestellt and fpVerfuegt, this has no IFNULL: a variant with no rows, or
				// a sum below 0.0001 in absolute value, gets NULL rather than 0. The same holds
				// for fpProduziert, fpRetoureEK and fpRetoureVK below.
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpReserviert=
 (SELECT SUM(fpVerfuegt_Soll) AS Summe
 FROM tmp_reserviert tr
 WHERE v.VariantenID=tr.VariantenID
 GROUP BY v.VariantenID
 HAVING ABS(Summe)>=0.0001)
");
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpProduziert=
 (SELECT SUM(fpVerfuegt_Soll) AS Summe
 FROM tmp_inproduktion tp
 WHERE v.VariantenID=tp.VariantenID
 GROUP BY v.VariantenID
 HAVING ABS(Summe)>=0.0001)
");
				// Both return columns come from tmp_retoure: the purchase side from
				// fpBestellt_Soll, the sales side from fpVerfuegt_Soll.
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpRetoureEK=
 (SELECT SUM(fpBestellt_Soll) AS Summe
 FROM tmp_retoure tr
 WHERE v.VariantenID=tr.VariantenID
 GROUP BY v.VariantenID
 HAVING ABS(Summe)>=0.0001)
");
				dbConn.nonquery(@"UPDATE varianten v
 SET v.fpRetoureVK=
 (SELECT SUM(fpVerfuegt_Soll) AS Summe
 FROM tmp_retoure tr
 WHERE v.VariantenID=tr.VariantenID
 GROUP BY v.VariantenID
 HAVING ABS(Summe)>=0.0001)
");
				// The log entry is written inside the transaction, so it exists only if all
				// updates commit.
				dbConn.InsertValues("dbwartung", new DatabaseLibrary.Parameter[]{
					new DatabaseLibrary.Parameter("Zeitpunkt", dbConn.GetDateTime()),
					new DatabaseLibrary.Parameter("eTyp", 4),
					new DatabaseLibrary.Parameter("aVersion", user.Mandant.ZephirVersion),
					new DatabaseLibrary.Parameter("aBemerkung", "Korrektur der Bestellt-Verfügt-Abweichungen / Benutzer: " + Environment.UserName + " / User: " + user.Username + " / Station: " + Environment.MachineName + " / VerbID: " + user.VerbindungsID)});
				tr.Commit();
				return null;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message, "Lagerkonsistenz::Korrektur_BestelltVerfügtAbweichungen");
				// tr is never null here, because BeginTransaction ran before the try block.
				if(tr!=null)
					tr.Rollback();
				return e.Message;
			}
		}

		/// <summary>
		/// Sucht nach Lagerinkonsistenzen, Lagerplätze
		/// </summary>
		/// <param name="variantenID"></param>
		/// <returns>Ein Objekt mit allen relevanten Lagereinträgen.</returns>
		private List<LagerVariantenAnzeigeObjekt> GetLagerVarianten(int variantenID)
		{
			// Returns one entry per storage location: first the stock items, then locations found
			// only in single objects.
			List<LagerVariantenAnzeigeObjekt> retListe = new List<LagerVariantenAnzeigeObjekt>();

			DataReaderEx dataReader = dbConn.getResultReaderEx(@"SELECT v.*,o.aBez AS LOBez,b.aBez AS LBBez,b.bDefault AS DefaultLB,IF(p.aBez='',p.Nummer,p.aBez) AS LPBez,p.bDefault AS DefaultLP
 FROM lagervariante v
 JOIN lagerplatz p ON p.LagerplatzID=v.LagerplatzID
 JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND b.eTyp NOT IN{0}") +
 @" JOIN lagerort o ON o.LagerortID=b.LagerortID
 WHERE v.VariantenID=" + variantenID);
			string orterString;
			using(dataReader)
			while(dataReader.Read())
			{
                LagerVariantenAnzeigeObjekt LV3 = new LagerVariantenAnzeigeObjekt();
				LV3.ID = dataReader.GetNullsafeInt("LagerVarianteID");
				LV3.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(variantenID);
                orterString = dataReader.GetString("LOBez");
                
				LV3.LagerplatzID = dataReader.GetInt32("LagerplatzID");
				// The area and place names are appended only when they are not the defaults, and
				// the place only when the area is not the default too.
				if(!dataReader.GetBoolean("DefaultLB"))
				{
					orterString += Lager.Separator + dataReader.GetString("LBBez");
					if(!dataReader.GetBoolean("DefaultLP"))
						orterString += Lager.Separator + dataReader.GetString("LPBez");
				}
				LV3.Lagerplatzbez = orterString;
				LV3.Menge = dataReader.GetDecimal("fpBestand");
				retListe.Add(LV3);
			}

			// Maximaler Bestand der AList
			using(dataReader = dbConn.getResultReaderEx(@"SELECT NULL AS LagerVarianteID,SUM(fpMenge) AS fpBestand,leo.VariantenID,leo.LagerplatzID,o.aBez AS LOBez,b.aBez AS LBBez,b.bDefault AS DefaultLB,IF(p.aBez='',p.Nummer,p.aBez) AS LPBez,p.bDefault AS DefaultLP
 FROM lagereinzelobjekte leo
 JOIN lagerplatz p ON p.LagerplatzID=leo.LagerplatzID
 JOIN lagerbereich b ON b.LagerbereichID=p.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND b.eTyp NOT IN{0}") +
 @" JOIN lagerort o ON o.LagerortID=b.LagerortID
 WHERE leo.VariantenID=" + variantenID + @"
 GROUP BY leo.LagerplatzID
"))
			while(dataReader.Read())
			{
				LagerVariantenAnzeigeObjekt LV_id = null;
				int lagerplatzid = dataReader.GetInt32("LagerplatzID");
				foreach(LagerVariantenAnzeigeObjekt LV_id2 in retListe)
					if(lagerplatzid == LV_id2.LagerplatzID)
					{
						LV_id = LV_id2;
						decimal d = dataReader.GetDecimal("fpBestand");
						if(LV_id.Menge < d)
							LV_id.Menge = d;
						break;
					}
				if(LV_id == null)
				{
					// This is a location that has single objects but no stock item.
					// LagerVarianteID is selected as NULL, so the ID comes from GetNullsafeInt.
					LV_id = new LagerVariantenAnzeigeObjekt();
					LV_id.ID = dataReader.GetNullsafeInt("LagerVarianteID");
					LV_id.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(variantenID);
					LV_id.LagerplatzID = lagerplatzid;
					orterString = dataReader.GetString("LOBez");
					if(!dataReader.GetBoolean("DefaultLB"))
					{
						orterString += Lager.Separator + dataReader.GetString("LBBez");
						if(!dataReader.GetBoolean("DefaultLP"))
							orterString += Lager.Separator + dataReader.GetString("LPBez");
					}
					LV_id.Lagerplatzbez = orterString;
					LV_id.Menge = dataReader.GetDecimal("fpBestand");
					retListe.Add(LV_id);
				}
			}
			return retListe;
		}

		/// <summary>
		/// Merker für das Navigieren im SelectedIndex
		/// </summary>
		public enum ArraySuche { Leo = 1, Lv, Lbw, };

		/// <summary>
		/// Enumeration für das Suchen in der ZephirListe
		/// </summary>
		public enum ArtikelSuche { Variante = 0, Artikel }

		/// <summary>
		/// Enumeration für die Status der Ausgabe
		/// </summary>
		public enum StringCaption { Artikelnummer = 1, ArtikelBezeichnung }

		/// <summary>
		/// Enumeration für Lagerbewegungen
		/// </summary>
		public enum Lagerbewegungen { A, E };

		/// <summary>
		/// Setzt den Bestand der Variante auf die übergebene Menge.
		/// </summary>
		/// <param name="ID">Enthält die zu korrigierende ID</param>
		/// <param name="menge">Enthält den zu korrigierenden Bestand</param>
		private void KorrigiereBasisartikel(int ID, Decimal menge)
		{
			// This overwrites the variant stock with the given amount directly, without booking a
			// movement.
			dbConn.nonquery("UPDATE varianten SET fpBestand=" + DatabaseLibrary.DbTools.ValueToDBValue(menge, System.Data.Odbc.OdbcType.Decimal) + " WHERE variantenid=" + ID);
		}

		/// <summary>
		/// Objekt für den Inkosistenzcheck
		/// </summary>
		public class ArtikelImLager
		{
			private int übergebeneVariantenID;
			private int basisArtikelID;
			private ArrayList varianten = new ArrayList();
			private bool negativbestandZulassen = true;
			private string artikelnummer = "";

			/// <summary>
			/// Erstellt ein ArtikelImLager-Object, für den Inkonsistenzcheckneu
			/// </summary>
			public ArtikelImLager()
			{
			}

			/// <summary>
			/// Geht die in der DB enthaltenen Artikel durch
			/// </summary>
			/// <param name="variantenID">Enthält die zu überprüfende VarianteID</param>
			public void GetArtikel(int variantenID)
			{
			    string abfragestring = "SELECT b.BasisartikelID,b.bNegativbestandZulassen,v.aArtikelnummer "
				  + "FROM basisartikel b " 
				  + "JOIN varianten v ON v.BasisartikelID=b.BasisartikelID WHERE v.VariantenID=" + variantenID;
				using(DatabaseLibrary.IDataReaderEx r = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(abfragestring))
				{
					// When the variant does not exist, no row is read, so negativbestandZulassen
					// stays true and the IDs stay 0. A variant is added once per row read.
					while(r.Read())
					{
					    varianten.Add(variantenID);
						basisArtikelID = r.GetNullsafeInt("BasisartikelID");
					    übergebeneVariantenID = variantenID;
						negativbestandZulassen = (r.GetByte("bNegativbestandZulassen")==1);
						artikelnummer = r.GetNullsafeString("aArtikelnummer");
					}
				}
			}

			/// <summary>
			/// Getter funktion: gibt die Variantenids der Tabelle "varianten" der als array list zurück.
			/// </summary>
			public ArrayList VariantenIDs
			{ get { return varianten; } }

			/// <summary>
			/// Getter für die übergebene VID
			/// </summary>
			public int VariantenID
			{ get { return übergebeneVariantenID; } }

			/// <summary>
			/// Getter für die Artikelnummer
			/// </summary>
			public string Artikelnummer
			{ get { return artikelnummer; } }

			/// <summary>
			/// Getter für negativbestandZulassen.
			/// </summary>
			public bool NegativbestandZulassen 
			{ get { return negativbestandZulassen; }}

			/// <summary>
			/// Getter für basisArtikelID.
			/// </summary>
			public int BasisArtikelID
			{ get { return basisArtikelID; } }
		}

		
		/// <summary>
		/// Enum für den Typ an der Inkonsistenz
		/// </summary>
		public enum SuchOrtImLager { Lagervariante = 0, Lagereinzelobjekt, Lagerbewegungen }

		/// <summary>
		/// Klasse zum Korrigieren gefundener Inkonsistenzen im Lager
		/// </summary>
		public class LagerRepairOptions
		{									
			public LagerInkonsistenzAnzeigeObjekt liao = new LagerInkonsistenzAnzeigeObjekt();
			public List<Lagerreparaturart> lr = new List<Lagerreparaturart>();
		}

		/// <summary>
		/// Typen an Lagerinkonsistenzen
		/// </summary>
		public enum Lagerreparaturart { LeoAnpassen = 0, LvAnpassen, Lbwkorrigieren, BasisartikelAnpassen }

		/// <summary>
		/// Korrektur der Lagerbewegungen (Zahlenbasis)
		/// </summary>
		/// <param name="LRO">Die benötigten Daten.</param>
		/// <returns>True, wenn die Aktion erfolgreich war.</returns>
		private bool KorrigiereLagerbewegung(LagerRepairOptions LRO)
		{
			LagerInkonsistenzAnzeigeObjekt b = LRO.liao;
            // Expected inflow is outflow plus current stock. Example: 20 in, 12 out, stock 5 gives
            // menge 17 and einausLag 3 surplus inflow.
            decimal menge = (b.Auslagerungen+LRO.liao.MengeArtikel);
			decimal einausLag = (b.Einlagerungen-menge);
			// Correcting movements is only allowed when variant stock, single-object total and
			// stock-item total already agree; otherwise the three sources disagree and movements
			// alone cannot be booked against them.
			if(b.MengeArtikel != b.MengeLEO || b.MengeArtikel != b.MengeLV)
			{
			    System.Diagnostics.Trace.WriteLine("BA=" + b.MengeArtikel + " / LEO=" + b.MengeLEO + " / LV=" + b.MengeLV);
				return false;
			}
			decimal restmenge = einausLag;
			bool minus = einausLag < 0;
			// Muss das Minus weg?
			if(minus)
				einausLag = -einausLag;
			ZephirDataTable tempZDT = AbweichendeLagerbewegungen(dbConn, b.VariantenID);
			if(tempZDT.RowCount==0)
				return false;
			tempZDT.First();
			while(!tempZDT.EOF)
			{
				// The per-location deviations must add up to the overall difference, within
				// 0.0001; otherwise nothing is booked. Example: einausLag 3 with rows +2 and +1
				// leaves 0.
				restmenge -= tempZDT.GetDecimal("fpSumMenge");
				tempZDT.Next();
			}
			if(Math.Abs(restmenge)>=0.0001m)
			{
			    System.Diagnostics.Trace.WriteLine("Restmenge=" + restmenge);
				return false;
			}
			try
			{
				// All correcting bookings share one transaction, so a failure at any location
				// rolls back every booking already made in this run.
				dbConn.BeginTransaction();
				tempZDT.First();
				string lagerplatz;
				int lpbid;
				ArtikelImLager AIL = GetArtikelZuVariante(b.VariantenID);
				while(!tempZDT.EOF)
				{
					// Each location is booked with its own deviation. The sign is passed
					// separately as minus and the amount as positive.
					einausLag = tempZDT.GetDecimal("fpSumMenge");
					minus = einausLag < 0;
					if(minus)
						einausLag = -einausLag;
					lpbid = tempZDT.GetNullsafeInt("LagerPlatzID");
					lagerplatz = LagerManager.GetLagerPlatz(lpbid).FullName;
					Lagerbewegung.LagerBewegungBuchen(dbConn, einausLag, 0, lagerplatz, lpbid,
						new Bewegungsobjekt("Lagerkorrektur", "", 0, 0, Bewegungsbereich.Lagerkorrektur), AIL.Artikelnummer, AIL.VariantenID, "", "", "", "", "", minus);
					tempZDT.Next();
				}
				dbConn.Commit();
				return true;
			}
			catch(Exception ee)
			{
				System.Diagnostics.Trace.WriteLine(ee.Message, "Lagerkonsistenz::KorrigiereLagerbewegung");
				dbConn.Rollback();
				return false;
			}
		}

		/// <summary>
		/// Erstellt ein ZephirDataTable mit allen abweichenden Lagerbewegungen.
		/// </summary>
		/// <param name="VariantenID">Die VID.</param>
		/// <returns>Ein ZephirDataTable mit allene abweichenden Lagerbewegungen.</returns>
		public static ZephirDataTable AbweichendeLagerbewegungen(DatabaseLibrary.DB_Connection dbConn, int VariantenID)
		{
			if(dbConn==null)
				return null;
			// Each movement counts signed: bBewegungTyp 1 gives +fpMenge, 0 gives -fpMenge. Single
			// objects without fapid are subtracted, so a row per location is left only where
			// movements and stored objects differ by at least 0.0001. Example: movements +10 and
			// -3 with 5 objects stored leave 2.
			return new ZephirDataTable(dbConn, @"SELECT LagerPlatzID,SUM(fpMenge) AS fpSumMenge FROM
 (SELECT b.LagerplatzID,(b.fpMenge * (b.bBewegungTyp * 2 - 1)) AS fpMenge FROM lagerbewegung b
 JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID
 JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}") + @"
 WHERE b.VariantenID=" + VariantenID + @"
 UNION ALL
 SELECT leo.LagerplatzID, -leo.fpMenge FROM lagereinzelobjekte leo
 JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID
 JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}") + @"
 WHERE leo.fapid IS NULL AND leo.VariantenID=" + VariantenID + ") a" + @"
 GROUP BY LagerPlatzID HAVING ABS(fpSumMenge) >= 0.0001");
		}
		
		/// <summary>
		/// Erstellt ein ZephirDataTable mit allen abweichenden Lagerbewegungen.
		/// </summary>
		/// <param name="dictVID">Eine Dictionary mit allen VariantenIDs mit ArtikelIDs als Key und VariantenID als Value.</param>
		/// <returns>Ein ZephirDataTable mit allen abweichenden Lagerbewegungen.</returns>
		[Obsolete("Prüfen, ob noch irgendwo gebraucht")]
		public static ZephirDataTable AbweichendeLagerbewegungen(DatabaseLibrary.DB_Connection dbConn, Dictionary<int, int> dictVID)
		{
			if(dbConn==null)
				return null;
			// The WHERE FALSE query only supplies an empty table with the two result columns.
			ZephirDataTable retTable = new ZephirDataTable(dbConn, "SELECT LagerplatzID,fpBestand AS fpSumMenge FROM lagervariante WHERE FALSE");
			int counter=0;
			int maxcount = dictVID.Count;
			StringBuilder sB = new StringBuilder();
			foreach(int i in dictVID.Keys)
			{
				sB.Append(i);
				sB.Append(',');
				counter++;
				// The IDs are queried in batches of 10, plus a last partial batch. The trailing
				// comma is overwritten with the closing parenthesis.
				if(counter%10==0 || counter==maxcount)
				{
					if(sB.Length>0)
					{
						sB[sB.Length - 1] = ')';
						using(DataReaderEx dataReader = dbConn.getResultReaderEx(@"SELECT LagerplatzID,SUM(fpMenge) AS fpSumMenge FROM
 (SELECT b.LagerplatzID,(b.fpMenge * (b.bBewegungTyp * 2 - 1)) AS fpMenge FROM lagerbewegung b JOIN lagerplatz lp ON lp.LagerplatzID=b.LagerplatzID
 JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}") + @"
 WHERE b.VariantenID IN (" + sB + @"
 UNION ALL
 SELECT leo.LagerplatzID,-leo.fpMenge FROM lagereinzelobjekte leo
 JOIN lagerplatz lp ON lp.LagerplatzID=leo.LagerplatzID
 JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" +
Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}") + @"
 WHERE leo.fapid IS NULL AND leo.VariantenID IN (" + sB + @") a
 GROUP BY LagerPlatzID HAVING ABS(fpSumMenge) >= 0.0001"))
						{
							while(dataReader.Read())
							{
								retTable.AddRow();
								retTable[0] = dataReader.GetInt32(0);
								retTable[1] = dataReader.GetDecimal(1);
							}
						}
						// The builder is cleared so that the next batch starts empty.
						sB.Length = 0;
					}
				}
			}
			return retTable;
		}

		/// <summary>
		/// Objekt für Bestellt,Verfügt
		/// </summary>
		public class BestelltVerfügtAbweichnung
		{
			public int ArtikelID;
			public int LagerplatzID;
			public string Bezeichnung;
			public string Artikelnummer;
			public decimal VerfügtIst;
			public decimal VerfügtSoll;
			public decimal BestelltIst;
			public decimal BestelltSoll;
			public decimal LeihSoll1;
			public decimal LeihSoll2;
			public decimal ReserviertIst;
			public decimal ReserviertSoll;
			public decimal RetoureEKIst;
			public decimal RetoureEKSoll;
			public decimal RetoureVKIst;
			public decimal RetoureVKSoll;
			public decimal InProduktionIst;
			public decimal InProduktionSoll;
			public string Key;
		}

		/// <summary>
		/// Objekt für Lager()wertdifferenzen Check
		/// </summary>
		public class ArtikelLagerwerteAbweichnung
		{
			/// <summary>
			/// Referenzfeld der Artikelnummer(alt und korrigiert).
			/// </summary>
			public string Artikelnummer;
			/// <summary>
			/// Referenzfeld der Artikelbezeichnung(alt und korrigiert).
			/// </summary>
			public string ArtikelBezeichnung;
			public decimal Bestand;
			public decimal Bestellt;
			public decimal Verfügt;
			public decimal Produziert;
			public decimal Bestand2;
			public decimal Bestellt2;
			public decimal Verfügt2;
			public decimal Produziert2;
		}
	}

	/// <summary>
	/// Objekt für den Lagerdifferenzen Check
	/// </summary>
	public class LagerInkonsistenzAnzeigeObjekt : BezeichnungObjekt
	{
		/// <summary>
		/// Summe der eingelagerten Gegenstände.
		/// </summary>
		public decimal Einlagerungen = 0;
		/// <summary>
		/// Summe der ausgelagerten Gegenstände.
		/// </summary>
		public decimal Auslagerungen = 0;
		/// <summary>
		/// Referenzmenge aus der dazugehörigen Variante
		/// </summary>
		public decimal MengeArtikel = 0;
		/// <summary>
		/// Anzeige der Lagerbewegungen.
		/// </summary>
		public decimal MengeLBW=0;
	}

	/// <summary>
	/// u.a. Objekt für BestelltVerfügt Inkonsistenzen.
	/// </summary>
	public class BezeichnungObjekt
	{
		public string ArtikelNummer;
		public string ArtikelBezeichnung;
		/// <summary>
		/// Summe der Lagereinzelobjekte.
		/// </summary>
		public decimal MengeLEO=0;
		/// <summary>
		/// Summe des GesamtBestandes in der Tabelle Lagerbestand.
		/// </summary>
		public decimal MengeLV = 0;
		/// <summary>
		/// Referenz auf die Variante.
		/// </summary>
		public int VariantenID=0;
		/// <summary>
		/// Referenz auf den Lagerplatz.
		/// </summary>
		public int LagerplatzID=0;
	}
}
