/*
 * Checks stock consistency in two ways. It compares the per-variant totals stored in varianten
 * with the sums over lagervariante. It also fills MyISAM work tables (tmp_bestellt,
 * tmp_reserviert, tmp_inproduktion, tmp_retoure) with target quantities taken from order,
 * production and purchase documents. Each work-table row is then looked up in lagerplanung, and a
 * match gets CheckTag, a RefLagerplanungID link and, where relevant, CheckTag2. Every builder
 * shares dbConn, creates its table through Make_TmpTable and advances LagerKonsistenzForm.
 * Make_TmpReserviert reads tmp_verfuegt, which Make_TmpBestellt's first run creates. DropTmpTables
 * removes the tables and clears the tmp* flags.
 */
using WaWi.Artikel;
using PersonalModul;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using Microsoft.SqlServer.Server;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// Returns one entry per variant whose stored fpBestand, fpBestellt or fpVerfuegt differs
		/// from the sum over its storage-location rows. fpProduziert is read on both sides but is
		/// not part of the mismatch test. Returns null if the progress dialog was aborted before
		/// reading, and a partial array if it is aborted while rows are read.
		/// </summary>
		public ArtikelLagerwerteAbweichnung[] GetArtikelLagerwerteAbweichnungen()
		{
			var res = new List<ArtikelLagerwerteAbweichnung>();
			// An empty result means no storage-area types are excluded, so the lagerbereich join
			// is only added when there is a filter to apply.
			string sqlIgnoreLagerTypes = Format_ZuIgnorierendeLager(" AND lb.eTyp NOT IN{0}");

			if (sqlIgnoreLagerTypes != "")
			{
				// The filter text begins with AND, so it becomes part of this inner join's ON
				// condition. Stock rows in excluded areas therefore drop out of the sums.
				sqlIgnoreLagerTypes = " JOIN lagerbereich lb ON lb.LagerbereichID=lp.LagerbereichID" + sqlIgnoreLagerTypes;

			}

			// Sums only cover variants with ID above 1 whose base article has bBestandfuehrung=1.
			// A variant with no lagervariante rows forms no group and is never reported. Example:
			// stored fpBestand 10 against location rows 8 and 3 gives a sum of 11, so that variant
			// is returned.
			string strSQL = @"SELECT aArtikelnummer,abez,v.fpbestand,v.fpbestellt,v.fpverfuegt,v.fpProduziert,x.*
 FROM varianten v,
 (SELECT SUM(lv.fpBestand) AS fpBestand2,SUM(lv.fpBestellt) AS fpBestellt2,SUM(lv.fpVerfuegt) AS fpVerfuegt2,SUM(lv.fpInProduktion) AS fpProduziert2,v.VariantenID AS varid
 FROM lagervariante lv
 JOIN lagerplatz lp ON lp.LagerplatzID=lv.LagerplatzID
" + sqlIgnoreLagerTypes + @" JOIN varianten v ON lv.VariantenID=v.VariantenID AND v.VariantenID > 1
 JOIN basisartikel b ON v.BasisartikelID=b.BasisartikelID AND b.bBestandfuehrung=1
 GROUP BY v.VariantenID) x
 WHERE x.varid=v.variantenid AND
 (x.fpBestand2<>v.fpBestand OR x.fpBestellt2<>v.fpBestellt OR x.fpVerfuegt2<>v.fpVerfuegt)";

			using (DatabaseLibrary.DataReaderEx rdr = this.dbConn.getResultReaderEx(strSQL))
			{

				if (rdr != null)
				{
					// With its own dialog thread, the single-step bar is scaled to the reader's
					// row count. An already aborted dialog ends the method with null before any
					// row is read.
					if (this.PROGRESS_DLG_HAS_OWN_THREAD == true)
					{
						if (this.ipd.Aborted == false)
						{
							this.ipd.SetEinzelMinimum(0);
							this.ipd.SetEinzelMaximum(rdr.Rows);
							this.ipd.ResetEinzelProgress();
							this.ipd.SetEinzelCaption(WindowsControlLibrary.Globalization.Sprachtools.Translate("Analysiere Lagerwerte für Artikel"));
							System.Windows.Forms.Application.DoEvents();
						}
						else
						{
							return null;
						}
					}
					else
					{
						// Without a separate dialog thread, DoEvents lets the window process
						// pending messages before the read loop starts.
						System.Windows.Forms.Application.DoEvents();
					}
				}


				int cnt = 0;
				// A null reader skips the loop, so a failed query yields an empty array.
				while (rdr != null && rdr.Read())
				{
					ArtikelLagerwerteAbweichnung alwa = new ArtikelLagerwerteAbweichnung();

					alwa.Artikelnummer = rdr.GetString("aArtikelnummer");
					alwa.ArtikelBezeichnung = rdr.GetString("aBez");
					alwa.Bestand = rdr.GetDecimal("fpBestand");
					alwa.Verfügt = rdr.GetDecimal("fpVerfuegt");
					alwa.Bestellt = rdr.GetDecimal("fpBestellt");
					alwa.Produziert = rdr.GetDecimal("fpProduziert");
					alwa.Bestand2 = rdr.GetDecimal("fpBestand2");
					alwa.Verfügt2 = rdr.GetDecimal("fpVerfuegt2");
					alwa.Bestellt2 = rdr.GetDecimal("fpBestellt2");
					alwa.Produziert2 = rdr.GetDecimal("fpProduziert2");
					res.Add(alwa);

					if (this.PROGRESS_DLG_HAS_OWN_THREAD == true)
					{
						if (this.ipd.Aborted == false)
						{
							// nur alle 10 Datensätze Progressbar aktuallisieren
							if (++cnt % 10 == 0)
							{
								// Advances by 10 on every tenth row, so up to nine trailing rows
								// are never shown. For example, 25 rows move the bar by 20.
								this.ipd.IncrementEinzel(10);
							}
						}
						else
						{
							// On abort, the rows collected so far are returned, including the
							// current one.
							return res.ToArray();
						}
					}
					System.Windows.Forms.Application.DoEvents();
				}

				return res.ToArray();
			}
		}

		/// <summary>
		/// Entfernen aller angelegten temporären Tabellen
		/// </summary>
		internal void DropTmpTables()
		{
			// Each drop has its own try block, so one failing table does not stop the others. The
			// static tmpTable text sits between DROP and TABLE, just as it sits between CREATE and
			// TABLE in Make_TmpTable.
			try
			{
				// Die TMP-Tabellen löschen
				foreach (string tbl in tmpTables)
				{
					try
					{
						this.dbConn.nonquery("DROP " + Lagerkonsistenz.tmpTable + "TABLE IF EXISTS " + tbl);
					}
					catch
					{
					}
				}

				// tmp-TABLE tmp_einkauffaktor{1} löschen
				for (int i = 1; i <= 1; i++)
				{
					string idxPostfix = (i == 1 ? "" : i.ToString());
					try
					{
						this.dbConn.nonquery(String.Format("DROP {0}TABLE IF EXISTS tmp_einkauffaktor{1}", Lagerkonsistenz.tmpTable, idxPostfix));
					}
					catch
					{
					}
				}
				// The flags are cleared even when single drops failed, because those failures are
				// swallowed above.
				this.tmpVerfügt = false;
				this.tmpBestellt = false;
				this.tmpBVwoBeleg = false;
				this.tmpReserviert = false;
				this.tmpInProduktion = false;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message, "Lagerkonsistenz::DropTmpTables");
			}
		}

		/// <summary>
		/// Erzeugt eine temporäre Tabelle mit dem angegebenen Namen, falls sie noch nicht existiert, und leert sie
		/// </summary>
		/// <param name="TableName">der Name der zu erstellenden temporären Tablle</param>
		private void Make_TmpTable(string TableName)
		{
			// All work tables share this schema. PIdx gives each row a key for the later
			// RefLagerplanungID updates. Bestellt, Verfügt and Leih targets are DECIMAL(14,4),
			// matching the ROUND(...,4) in the inserts.
			this.dbConn.nonquery(
				"CREATE " + Lagerkonsistenz.tmpTable + @"TABLE IF NOT EXISTS " + TableName + @"(
PIdx INT NOT NULL AUTO_INCREMENT,
BestellungID INT NOT NULL,
BestellungArtikelPositionenID INT NOT NULL,
VariantenID INT,
bBestandfuehrung TINYINT NOT NULL DEFAULT 0,
fpBestellt_Soll DECIMAL(14,4) NOT NULL,
fpVerfuegt_Soll DECIMAL(14,4) NOT NULL,
fpLeih_Soll DECIMAL(14,4) NOT NULL,
StklstPosID INT,
StklstPosID2 INT,
LagerplatzID INT,
RefLagerplanungID INT NOT NULL,
ePlanungTyp TINYINT NOT NULL DEFAULT 0,
eTag TINYINT NOT NULL DEFAULT 0,
FertigungsAuftragID INT,
PRIMARY KEY (PIdx),
KEY I_VariantenID (VariantenID),
KEY I_bBestandfuehrung (bBestandfuehrung),
KEY I_RefLagerplanungID (RefLagerplanungID)) ENGINE=MYISAM"
			);

			// IF NOT EXISTS keeps a table left from an earlier run together with its rows, so the
			// table is emptied here.
			this.dbConn.nonquery("TRUNCATE " + TableName);
		}

		/// <summary>
		/// Erzeugt den Bestand aus der Bestellverwaltung - § 1 ff
		/// </summary>
		/// <param name="FirstRun">True = Bestand wird aus den Belegen ermittelt, False = Planungstabellen anhand des Bestands werden nachbearbeitet</param>
		private void Make_TmpBestellt(bool FirstRun)
		{

			// The first run fills tmp_bestellt from documents. Any later run only matches the
			// existing rows against lagerplanung and tags the matches.
			if (FirstRun)
			{

				// 1. Tmp-Table(bestellt) erzeugen

				Make_TmpTable("tmp_bestellt");

				// Ab hier die linearen Bestellungen abarbeiten

				string noWaWiBelegPosID = string.Format("{0},{1}", (-(int)DatabaseLibrary.BasisKonstanten.ePositionTypEinkauf.BestArtikelMKARel).ToString(), (-(int)DatabaseLibrary.BasisKonstanten.ePositionTypEinkauf.BestArtikelKanbanMKARel).ToString());

				this.Make_TmpBestellt_HELPER(bestelltPosTypen, noWaWiBelegPosID);

				// 1.x §2.3: Mak* aber BelegPosID negativ

				noWaWiBelegPosID = string.Format(
					"{0},{1}",
					(-(int)DatabaseLibrary.BasisKonstanten.eArtikelplanungMaterial.MAKAbruf).ToString(),
					(-(int)DatabaseLibrary.BasisKonstanten.eArtikelplanungMaterial.MAKKanbanAbruf).ToString()
				);

				string bsPosTypen = ((int)DatabaseLibrary.BasisKonstanten.eBestellPositionenBestellScheinTyp.MAK).ToString();

				this.Make_TmpBestellt_HELPER_BS(bsPosTypen, noWaWiBelegPosID);

				// 2. tmp_verfuegt

				Make_TmpTable("tmp_verfuegt");

				// 3. Abgleichen
				this._Bestellt_Verfügt_abgleichen();

				// 4. fpBestellt_Soll
				this._update_TmpBestellt("fpObjBestellt_Soll", "fpBestellt_Soll");
			}
			else
			{

				// Suche vorhandener Tupel für richtige Zuordnung

				this.dbConn.nonquery("UPDATE tmp_bestellt SET LagerplatzID=NULL WHERE bBestandfuehrung=0");

				// lagerplanung BESTELLT

				object refID;
				DatabaseLibrary.ZephirDataTable zdt = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT * FROM tmp_bestellt");

				while (!zdt.EOF)
				{
					if (!zdt.IsDBNull("VariantenID"))
					{
						// refID is used as the LagerplanungID, the first selected column. A type 1
						// entry must match variant, exact amount, location, document and position.
						refID = this.dbConn.getScalar("SELECT LagerplanungID,ePlanungsTyp FROM lagerplanung WHERE ePlanungsTyp=1 AND VariantenID=" +
							zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpBestellt_Soll")) +
							Format_LagerplatzID(zdt.GetValue("LagerplatzID")) + " AND WaWiBelegID=" + zdt.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" + zdt.GetInt32("BestellungArtikelPositionenID").ToString());

						if (refID != null)
						{
							this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=1 WHERE LagerplanungID=" + refID.ToString());
							this.dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=" + refID.ToString() + " WHERE PIdx=" + zdt.GetInt32("PIdx").ToString());
						}

						// lagerplanung Typ 8 (Leih)

						refID = this.dbConn.getScalar("SELECT LagerplanungID,ePlanungsTyp FROM lagerplanung WHERE ePlanungsTyp=8 AND VariantenID=" +
							zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpLeih_Soll")) +
							Format_LagerplatzID(zdt.GetValue("LagerplatzID")) + " AND WaWiBelegID=" + zdt.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" + zdt.GetInt32("BestellungArtikelPositionenID").ToString());

						if (refID != null)
						{
							this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=8 WHERE LagerplanungID=" + refID.ToString());
							this.dbConn.nonquery("UPDATE tmp_bestellt SET RefLagerplanungID=" + refID.ToString() + " WHERE PIdx=" + zdt.GetInt32("PIdx").ToString());
						}

					}

					zdt.Next();
				}

				// lagerplanung als BESTELLT markieren

				this.dbConn.nonquery(
@"UPDATE lagerplanung lp,tmp_bestellt tb
SET lp.CheckTag2=1
WHERE lp.LagerplanungID=tb.RefLagerplanungID AND tb.fpBestellt_Soll<>0 AND tb.bBestandfuehrung=1");

				// MAKMR - Verfügt

				this.dbConn.nonquery(
	@"UPDATE lagerplanung lp,tmp_bestellt tb
SET lp.CheckTag2=8
WHERE lp.LagerplanungID=tb.RefLagerplanungID AND tb.fpLeih_Soll<>0 AND tb.bBestandfuehrung=1");

			}

			// The flag is set after either branch.
			this.tmpBestellt = true;

			LagerKonsistenzForm.PerformStep();
		}

		/// <summary>
		/// Erzeugt den Bestand an reservierten Artikeln - § 3
		/// </summary>
		private void Make_TmpReserviert()
		{
			// Rows tagged eTag=1 are copied from tmp_verfuegt with fpBestellt_Soll forced to 0.
			// They are then deleted there, so each is held only in tmp_reserviert.
			this.Make_TmpTable("tmp_reserviert");

			// Matstk aus NEU-Temp-Tabelle kopieren
			// eTag=1: Resultat stammt vom 'Matstk+'
			this.dbConn.nonquery(@"INSERT INTO tmp_reserviert (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID)
SELECT BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
0 AS fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID
FROM tmp_verfuegt
WHERE eTag=1");

			// Einmal Matstk rauslöschen
			this.dbConn.nonquery("DELETE FROM tmp_verfuegt WHERE eTag=1");


			// Aus Entnahmevorschlägen Verfügt zu reserviert mit positiven Vorzeichen konvertieren

			string strSQL =
@"INSERT INTO tmp_reserviert (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp,FertigungsAuftragID)
SELECT ev.MatPosID AS BestellungID,0 AS BestellungArtikelPositionenID,
lp.VariantenID,ba.bBestandfuehrung,0 AS fpBestellt_Soll,
ROUND(IF(e.fpMenge IS NULL,
((fap.fpSollmenge*e5.fpFaktor-fap.fpEntnahme*e4.fpFaktor)/(IF(ba.fpFaktorVKzuPPS=0,1,ba.fpFaktorVKzuPPS)*e3.fpFaktor)),
((ev.fpMenge*e1.fpFaktor-e.fpMenge)/(IF(ba.fpFaktorVKzuPPS=0,1,ba.fpFaktorVKzuPPS)*e3.fpFaktor))
),4) AS fpVerfuegt_Soll,0 AS fpLeih_Soll,0,0,lp.LagerplatzID,'3',fap.AuftragID
FROM entnahmevorschlag ev
JOIN fertigungsauftragsposition fap ON ev.FAPID=fap.PositionID
JOIN fertigungsauftrag fa ON fap.AuftragID=fa.AuftragID AND fa.eStatus IN (2,3)
JOIN lagerplanung lp ON ev.ReservID=lp.LagerplanungID
JOIN varianten v ON ev.VarID=v.VariantenID
JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
JOIN ppseinheit e1 ON ev.fpMengeWE=e1.EinheitID
JOIN ppseinheit e3 ON ba.PPSEinheitID=e3.EinheitID
JOIN ppseinheit e4 ON fap.fpEntnahmeWE=e4.EinheitID
JOIN ppseinheit e5 ON fap.fpSollmengeWE=e5.EinheitID
JOIN techposmatzuordnung tpmz ON ev.MatPosID=tpmz.TechposmatzuordnungID AND tpmz.bDirektArtikel=0
LEFT JOIN (SELECT zuo.PositionID,zuo.LagerplatzID,SUM(zuo.fpMenge*e2.fpFaktor) AS fpMenge
FROM entnahmeeinlagerungzuo zuo
JOIN ppseinheit e2 ON e2.EinheitID=zuo.fpMengeWE
JOIN entnahmevorschlag ev ON zuo.EntnahmeVorschlagID=ev.EntnahmeVorschlagID
WHERE zuo.bDurchgefuehrt IN (1,3) AND zuo.bEntnahme=1
GROUP BY zuo.PositionID,zuo.LagerplatzID
HAVING ABS(fpMenge)>1E-4) e ON e.PositionID=ev.FAPID AND ev.LagerplatzID=e.LagerplatzID";

			this.dbConn.nonquery(strSQL);


			// Bei nicht bestandsgeführten Artikeln keinen Lagerplatz zuordnen
			this.dbConn.nonquery("UPDATE tmp_reserviert SET LagerplatzID=NULL WHERE bBestandfuehrung=0");

			// lagerplanung RESERVIERT (ePlanungsTyp=3)

			object refID;
			DatabaseLibrary.ZephirDataTable zdt = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT * FROM tmp_reserviert");

			while (!zdt.EOF)
			{
				if (!zdt.IsDBNull("VariantenID"))
				{
					// Rows copied from tmp_verfuegt have no order ID and are matched by document
					// and position. Proposal rows hold MatPosID in BestellungID and are matched by
					// it together with the order ID.
					if (zdt.IsDBNull("FertigungsAuftragID"))
					{
						refID = this.dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=3 AND VariantenID=" +
							zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpVerfuegt_Soll")) +
							Format_LagerplatzID(zdt.GetValue("LagerplatzID")) + " AND WaWiBelegID=" + zdt.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" + zdt.GetInt32("BestellungArtikelPositionenID").ToString());
					}
					else
					{
						refID = this.dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=3 AND VariantenID=" +
							zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpVerfuegt_Soll")) +
							Format_LagerplatzID(zdt.GetValue("LagerplatzID")) + " AND MatPosID=" + zdt.GetInt32("BestellungID").ToString() + " AND FertigungsAuftragID=" + zdt.GetInt32("FertigungsAuftragID").ToString());
					}


					if (refID != null)
					{
						this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=3 WHERE LagerplanungID=" + refID.ToString());
						this.dbConn.nonquery("UPDATE tmp_reserviert SET RefLagerplanungID=" + refID.ToString() + " WHERE PIdx=" + zdt.GetInt32("PIdx").ToString());
					}
				}

				zdt.Next();
			}

			// Only referenced entries with a non-zero target and a stock-managed article get
			// CheckTag2=3.
			this.dbConn.nonquery(
@"UPDATE lagerplanung lp,tmp_reserviert tr
SET lp.CheckTag2=3
WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpVerfuegt_Soll<>0 AND tr.bBestandfuehrung=1");

			this.tmpReserviert = true;

			LagerKonsistenzForm.PerformStep();
		}

		/// <summary>
		/// Erzeugt den Bestand aus der FA-Verwaltung (Aufträge in Arbeit) - § 4
		/// </summary>
		private void Make_TmpInProduktion()
		{

			// Only the work table is created and filled here; tmp_verfuegt is not touched.
			this.Make_TmpTable("tmp_inproduktion");

			// Einfügen der tmp-Tabelle Status in_arbeit

			this.dbConn.nonquery(@"INSERT INTO tmp_inproduktion (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp,FertigungsAuftragID)
SELECT 0,0,v.VariantenID,b.bBestandfuehrung,0,ROUND((fa.fpSollmenge*IF(e1.fpFaktor=0,1,e1.fpFaktor)+
fa.fpZusatzmenge*IF(e2.fpFaktor=0,1,e2.fpFaktor)-fap.fpEingelagert*IF(e3.fpFaktor=0,1,e3.fpFaktor))
/(IF(b.fpFaktorVKzuPPS=0,1,b.fpFaktorVKzuPPS)*IF(e4.fpFaktor=0,1,e4.fpFaktor)),4) AS fpVerfuegt_Soll,
0,0,0,fap.LagerplatzID,4,fap.AuftragID
 FROM fertigungsauftrag fa
 JOIN fertigungsauftragsposition fap ON fa.AuftragID=fap.AuftragID AND fap.eTyp=2 AND fap.OberPositionID IS NULL
 JOIN technologie t ON fa.OriginalTechnologieID=t.TECHNOLOGIEID
 JOIN varianten v ON t.aTechnologieNummer=v.aArtikelNummer
 JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID
 JOIN ppseinheit e1 ON fa.fpSollmengeWE=e1.EinheitID
 JOIN ppseinheit e2 ON fa.fpZusatzmengeWE=e2.EinheitID
 JOIN ppseinheit e3 ON fap.fpEingelagertWE=e3.EinheitID
 JOIN ppseinheit e4 ON b.PPSEinheitID=e4.EinheitID
 WHERE fa.eStatus=3
 HAVING fpVerfuegt_Soll>=1E-4");

			// Bei nicht bestandsgeführten Artikeln keinen Lagerplatz zuordnen
			this.dbConn.nonquery("UPDATE tmp_inproduktion SET LagerplatzID=NULL WHERE bBestandfuehrung=0");

			// lagerplanung IN_PRODUKTION

			object refID;
			DatabaseLibrary.ZephirDataTable zdt = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT * FROM tmp_inproduktion");

			while (!zdt.EOF)
			{
				// Both IDs are required because the type 4 lookup filters on the production order.
				if (!zdt.IsDBNull("VariantenID") && !zdt.IsDBNull("FertigungsAuftragID"))
				{
					refID = this.dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=4 AND VariantenID=" +
						zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpVerfuegt_Soll")) +
						Format_LagerplatzID(zdt.GetValue("LagerplatzID")) +
						" AND FertigungsAuftragID=" + zdt.GetInt32("FertigungsAuftragID").ToString());

					if (refID != null)
					{
						this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=4 WHERE LagerplanungID=" + refID.ToString());
						this.dbConn.nonquery("UPDATE tmp_inproduktion SET RefLagerplanungID=" + refID.ToString() + " WHERE PIdx=" + zdt.GetInt32("PIdx").ToString());
					}
				}

				zdt.Next();
			}

			// Only referenced entries with a non-zero target and a stock-managed article get
			// CheckTag2=4.
			this.dbConn.nonquery(
@"UPDATE lagerplanung lp,tmp_inproduktion tr
SET lp.CheckTag2=4
WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpVerfuegt_Soll<>0 AND tr.bBestandfuehrung=1");

			this.tmpInProduktion = true;

			LagerKonsistenzForm.PerformStep();
		}

		/// <summary>
		/// Erzeugt den Bestand an Retouren - § 5
		/// </summary>
		private void Make_TmpRetoure()
		{
			// EK runs first with false, so tmp_retoure is created and emptied before VK is called
			// with true.
			this.Make_TmpRetoureEK(false);
			this.Make_TmpRetoureVK(true);
		}

		/// <summary>
		/// NurInserts=true skips creating and emptying the table, so rows are added to the existing
		/// tmp_retoure contents.
		/// </summary>
		private void Make_TmpRetoureEK(bool NurInserts)
		{
			if (!NurInserts)
			{

				this.Make_TmpTable("tmp_retoure");
			}

			// Bestellte Menge minus abgerufene Menge

			string typRetoure1 = bestelltPosTypen + "," + ((int)DatabaseLibrary.BasisKonstanten.ePositionTypEinkauf.Artikel).ToString();

			// The open amount is ordered minus called-off, times both parts-list quantities (1
			// when a level is missing). Example: (10−4)×2 with no second level gives 12. Type 50
			// positions take their variant from the supplier article. The last condition drops the
			// first-level item's row when that item is itself broken down into a second level.
			string strSQL =
@"INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)
SELECT eb.BelegID,bap.BestellungArtikelPositionenID,
IF(bap.ePositionsTyp=50,lk.VariantenID,v.VariantenID) AS VariantenID,ba.bBestandfuehrung,
((bap.fpMenge - bap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpBestellt_Soll,0,0,
sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),7
 FROM bestellungartikelpositionen bap
 JOIN einkaufbeleg eb ON bap.BestellungID=eb.BelegID
 LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=" + ((int)DatabaseLibrary.BasisKonstanten.eSpeziellesArtikelNummern.Stuecklistenartikel).ToString() + @"
 LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=" + ((int)DatabaseLibrary.BasisKonstanten.ePositionTypesStueckliste.Stueckliste).ToString() + @"
 LEFT JOIN lieferantenartikelstamm lk ON bap.LieferantenArtikelstammID=lk.LieferantenArtikelstammID
 JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID
 JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN(" + typRetoure1 + @") AND bap.fpMenge>0 AND
 eb.BelegTyp IN(" + ((int)DatabaseLibrary.BasisKonstanten.eEinkaufBelegTyp.Bestellung).ToString() + "," + ((int)DatabaseLibrary.BasisKonstanten.eEinkaufBelegTyp.Kanban).ToString() + ")" + sqlNurAbgeschlosseneBelege + @" AND
 (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)
 HAVING ABS(fpBestellt_Soll)>=1E-4";

			this.dbConn.nonquery(strSQL);

			// Positionen aus Einkaufbelegen mit ePlanungTyp -7

			strSQL =
@"INSERT INTO tmp_retoure (BestellungID,BestellungArtikelPositionenID,VariantenID,bBestandfuehrung,
fpBestellt_Soll,fpVerfuegt_Soll,fpLeih_Soll,StklstPosID,StklstPosID2,LagerplatzID,ePlanungTyp)
SELECT eb.BelegID,bap.BestellungArtikelPositionenID,v.VariantenID,ba.bBestandfuehrung,
((eap.fpMenge-eap.fpAbgerufeneMenge)*IFNULL(sp1.fpMenge,1)*IFNULL(sp2.fpMenge,1)) AS fpBestellt_Soll,0,0,
sp1.Stklst_PosID,sp2.Stklst_PosID,COALESCE(sp2.LagerplatzID,sp1.LagerplatzID,bap.LagerplatzID),-7
 FROM bestellungartikelpositionen bap
 JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID
 JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID
 LEFT JOIN stklst_positionen sp1 ON sp1.StuecklistenID=bap.StuecklisteID AND sp1.StuecklistenID=" + ((int)DatabaseLibrary.BasisKonstanten.eSpeziellesArtikelNummern.Stuecklistenartikel).ToString() + @"
 LEFT JOIN stklst_positionen sp2 ON sp2.StuecklistenID=sp1.ArtikelID AND sp1.Art=" + ((int)DatabaseLibrary.BasisKonstanten.ePositionTypesStueckliste.Stueckliste).ToString() + @"
 JOIN varianten v ON v.VariantenID=bap.ArtikelID OR v.VariantenID=sp1.ArtikelID OR v.VariantenID=sp2.ArtikelID
 JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID
 WHERE bap.ePositionsTyp IN(" + typRetoure1 + @") AND bap.fpMenge>0 AND
 eb.BelegTyp IN(" + ((int)DatabaseLibrary.BasisKonstanten.eEinkaufBelegTyp.Bestellung).ToString() + "," + ((int)DatabaseLibrary.BasisKonstanten.eEinkaufBelegTyp.Kanban).ToString() + ")" + sqlNurAbgeschlosseneBelege + @" AND
 (v.VariantenID<>sp1.ArtikelID OR sp2.ArtikelID IS NULL)
 HAVING ABS(fpBestellt_Soll)>=1E-4";

			this.dbConn.nonquery(strSQL);

			// 4. fpBestellt_Soll

			this._update_TmpRetoure("fpObjBestellt_Soll", "fpBestellt_Soll");

			// Bei nicht bestandsgeführten Artikeln keinen Lagerplatz zuordnen
			this.dbConn.nonquery("UPDATE tmp_retoure SET LagerplatzID=NULL WHERE bBestandfuehrung=0");

			// lagerplanung RETOURE Type 7

			object refID;
			// Work-table rows are read back here to look each one up in lagerplanung.
			DatabaseLibrary.ZephirDataTable zdt = new DatabaseLibrary.ZephirDataTable(this.dbConn, "SELECT * FROM tmp_retoure");

			while (!zdt.EOF)
			{
				if (!zdt.IsDBNull("VariantenID"))
				{
					// Every row is looked up as type 7, including rows inserted with ePlanungTyp
					// −7, matching on fpBestellt_Soll, location, document and position.
					refID = this.dbConn.getScalar("SELECT LagerplanungID FROM lagerplanung WHERE ePlanungsTyp=7 AND VariantenID=" +
						zdt.GetInt32("VariantenID").ToString() + " AND fpMenge=" + DatabaseLibrary.DbTools.ValueToDBValue(zdt.GetDecimal("fpBestellt_Soll")) +
						Format_LagerplatzID(zdt.GetValue("LagerplatzID")) + " AND WaWiBelegID=" + zdt.GetInt32("BestellungID").ToString() + " AND WaWiBelegPosID=" + zdt.GetInt32("BestellungArtikelPositionenID").ToString());

					if (refID != null)
					{
						this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=7 WHERE LagerplanungID=" + refID.ToString());
						this.dbConn.nonquery("UPDATE tmp_retoure SET RefLagerplanungID=" + refID.ToString() + " WHERE PIdx=" + zdt.GetInt32("PIdx").ToString());
					}
				}

				zdt.Next();
			}

			// Only referenced entries with a non-zero target and a stock-managed article get
			// CheckTag2=7.
			this.dbConn.nonquery(
@"UPDATE lagerplanung lp,tmp_retoure tr
SET lp.CheckTag2=7
WHERE lp.LagerplanungID=tr.RefLagerplanungID AND tr.fpBestellt_Soll<>0 AND tr.bBestandfuehrung=1");

			// The form's progress advances once per call of this method.
			LagerKonsistenzForm.PerformStep();
		}
	}
}
