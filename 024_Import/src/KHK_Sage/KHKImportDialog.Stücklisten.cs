/*
 * Imports bills of materials from the KHK database into the target system and holds the dialog's
 * button handlers for the login test, document cleanup, checks and reference processing. Both
 * Stückliste builders read the KHKArtikelStueckliste rows of Mandant 1, sorted by bill number and
 * position. They start a new Stückliste whenever the bill number changes and add one
 * StücklistenPosition per row. They store each new bill's ID in the shared dtArtikel table, and
 * the dataset is then written back to the file that Create_DS_Artikel returned. KHK data is read
 * through SqlDataReader on kHKVKBelegeTableAdapter.Connection, while target data goes through
 * dbConn with MySQL-style SQL.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.Contracts;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Stückliste;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace Import.KHK_Sage
{
    using static Sprachtools;

    public partial class KHKImportDialog : Form
    {
        /// <summary>
        /// Builds target bills from KHK bill rows and links them to dtArtikel. The ww field must
        /// hold an open wait window, because its progress bar is stepped for every row. An error on
        /// one row is reported and only that row is skipped. An error outside the row loop ends the
        /// import. The dataset file is written in either case.
        /// </summary>
        private void Create_ArtikelStücklisten(DB_Connection dbConn)
        {
            // Stays null until Create_DS_Artikel returns, so the finally block writes a file only
            // after a name was obtained.
            string filename = null;
            try
            {
                // dtArtikel is used right after this call, so the call must stay first.
                filename = Create_DS_Artikel();

                // prepare DataTable
                foreach (DataRow datrow in dtArtikel.Rows)
                {
                    datrow["ZpAvStkListID"] = DBNull.Value;
                    datrow["ZpAvTechID"] = DBNull.Value;
                }

                // The inner query finds, for each article with StuecklistenTyp<>0, its latest
                // Liefertermin. The outer query takes the highest Einzelpreis among that article's
                // positions on that date. For example, two positions on the latest date priced 10
                // and 12 give 12, and an older position priced 15 is ignored.
                string cmdStr = @"
SELECT p.Artikelnummer, MAX(p.Einzelpreis) AS Einzelpreis
 FROM KHKVKBelegePositionen p
 JOIN (SELECT Artikelnummer,MAX(Liefertermin) AS Liefertermin
  FROM KHKVKBelegePositionen
  WHERE StuecklistenTyp<>0
  GROUP BY Artikelnummer) a ON p.Artikelnummer=a.Artikelnummer AND p.Liefertermin=a.Liefertermin
 GROUP BY p.Artikelnummer
 ORDER BY 1";
                var pr = new Dictionary<string, decimal>();
                using (SqlDataReader rd = GetCommand(kHKVKBelegeTableAdapter.Connection, cmdStr).ExecuteReader())
                {
                    while (rd.Read())
                    {
                        var key = rd.GetString(0);
                        var value = rd.GetDecimal(1);
                        // Add throws on a duplicate key, but GROUP BY p.Artikelnummer yields each
                        // article at most once.
                        pr.Add(key, value);
                    }
                }

                // Uses the same join and Mandant filter as the main query below, so the progress
                // bar maximum matches the number of PerformStep calls.
                cmdStr = @"
SELECT COUNT(*)
 FROM KHKArtikelStueckliste s
 JOIN KHKArtikel a ON s.Element=a.Artikelnummer
 WHERE s.Mandant=1 AND a.Mandant=1";
                var cnt = GetCommand(kHKVKBelegeTableAdapter.Connection, cmdStr).ExecuteScalar();
                ww.progressBar1.Maximum = Convert.ToInt32(cnt);

                // ORDER BY 1 keeps all rows of one bill adjacent, which the change test below
                // relies on. If a bill's rows were not adjacent, that bill would be created twice.
                cmdStr = @"SELECT s.Stueckliste
,s.Element
,s.Menge
,s.Sortierung
,a.Artikelart
,a.Bezeichnung1
,a.Bezeichnung2
,a.Lagermengeneinheit
 FROM KHKArtikelStueckliste s
 JOIN KHKArtikel a ON s.Element=a.Artikelnummer
 WHERE s.Mandant=1 AND a.Mandant=1
 ORDER BY 1,Sortierung";

                // Loop state: stk is the number of the bill currently being filled, stk_v is the
                // current row's number, zstk is the open bill, and articleNumbers caches the unit
                // found per element article.
                var ArtId = 0;
                string stk_v = null, stk = null;
                StücklistenPosition stkp = null;
                Stückliste zstk = null;
                var articleNumbers = new Dictionary<string, WaWiEinheit>();

                var pr2 = new Dictionary<string, decimal>();
                var isoLng = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;

                using (SqlDataReader rd = GetCommand(kHKVKBelegeTableAdapter.Connection, cmdStr).ExecuteReader())
                {
                    while (rd.Read())
                    {
                        // Stepped before the row is processed, so rows that fail still advance the
                        // bar. DoEvents lets the wait window repaint during the long read.
                        ww.progressBar1.PerformStep();
                        Application.DoEvents();

                        // An exception here reports its message and the loop moves on to the next
                        // row, so one bad element does not stop the whole import.
                        try
                        {
                            stk_v = rd.GetString(rd.GetOrdinal("Stueckliste"));

                            // A changed number starts a new bill. For example, rows A, A, B close
                            // A when the first B row arrives, and B is opened in its place.
                            if (stk_v != stk)
                            {
                                // On the first row stk is still null, so nothing is saved. Later
                                // bills are saved and leave edit mode before zstk is replaced.
                                if (stk != null && zstk != null)
                                {
                                    zstk.Save();
                                    zstk.LeaveEditmode();
                                }

                                zstk = new Stückliste(dbConn);
                                zstk.SL_Nummer = stk_v;
                                // Uses the description of the target variant whose article number
                                // equals the bill number. If there is none, the bill number itself
                                // becomes the description.
                                var slBez = dbConn.getScalar($"SELECT v.aBez FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID WHERE v.aArtikelNummer={DbTools.ValueToDBValue(stk_v)}");
                                zstk.SL_Bezeichnung = slBez as string ?? stk_v;
                                // Comes from the first row of the bill, which is the Bezeichnung2
                                // of the element sorted first, not of the bill's own article.
                                zstk.SL_Bemerkung = (rd.GetValue(rd.GetOrdinal("Bezeichnung2")) as string) ?? "";
                                zstk.SL_LangtextID = 0;
                                // Saved at once so that zstk.ID holds the new bill's ID before it
                                // is written to dtArtikel.
                                zstk.Save();

                                ArtId = zstk.ID;
                                stk = stk_v;

                                DataRow row;
                                // Rows.Find searches by dtArtikel's primary key. A bill number
                                // with no article row gets a new row whose article and variant IDs
                                // are "0".
                                if ((row = dtArtikel.Rows.Find(stk_v)) != null)
                                {
                                    row["ZpAvStkListID"] = ArtId;
                                }
                                else
                                {
                                    row = dtArtikel.NewRow();
                                    row["KHKArtikelNummer"] = stk_v;
                                    row["ZpAvArtikelID"] = "0";
                                    row["ZpAvVariantenID"] = "0";
                                    row["ZpAvStkListID"] = ArtId;
                                    dtArtikel.Rows.Add(row);
                                }
                            }

                            // Always true when reached. If starting a bill throws, control goes to
                            // the catch before this point, and the bill's next row tries to create
                            // it again because stk was not updated.
                            if (stk_v == stk)
                            {
                                stkp = new StücklistenPosition(zstk);
                                stkp.SetInitValues(false);

                                stkp.Artikelnummer = rd.GetString(rd.GetOrdinal("Element"));

                                // This piece unit stays in place when the element article is not
                                // found in dtArtikel.
                                WaWiEinheit eh = WaWiEinheit.StückEinheit;

                                var rows = dtArtikel.Rows.Find(stkp.Artikelnummer);
                                if (rows != null)
                                {
                                    stkp.ArtikelID = (int)rows["ZpAvVariantenID"];
                                    // When a unit is cached, TryGetValue returns it and the lookup
                                    // below is skipped. Otherwise eh is overwritten and set again
                                    // below.
                                    if (!articleNumbers.TryGetValue(stkp.Artikelnummer, out eh))
                                    {
                                        // The KHK stock unit serves only as a fallback for when
                                        // the target system returns no sales unit. A NULL value
                                        // becomes the piece unit.
                                        object modEinheitVal = rd.GetValue(rd.GetOrdinal("LagermengenEinheit"));
                                        WaWiEinheit modEinheit;
                                        if (modEinheitVal == null || modEinheitVal is DBNull)
                                            modEinheit = WaWiEinheit.StückEinheit;
                                        else
                                            modEinheit = new WaWiEinheit(modEinheitVal.ToString());

                                        // ELT picks the unit sign, name or plural name by
                                        // b.eVkEinheitModus (1, 2 or 3). IFNULL falls back to the
                                        // sign when the mode is NULL or outside 1 to 3. For
                                        // example, mode 2 returns eh.aBez.
                                        var qstr = $"SELECT IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID WHERE v.aArtikelNummer={DbTools.ValueToDBValue(stkp.Artikelnummer)}";
                                        var z_modEin = dbConn.getScalar(qstr);

                                        // A fallback unit is not cached, so the target query runs
                                        // again the next time this element appears.
                                        if (z_modEin == null)
                                            eh = modEinheit;
                                        else
                                        {
                                            // The target value is read through ZJson with the
                                            // current user's ISO639_2B value. Only units taken
                                            // from the target system are cached.
                                            eh = new WaWiEinheit(new DatabaseLibrary.JSON.ZJson(isoLng, z_modEin.ToString()).GetString());
                                            var diff = eh != modEinheit;
                                            articleNumbers.Add(stkp.Artikelnummer, eh);
                                        }
                                    }
                                }

                                stkp.WaWiEinheit = eh;
                                stkp.Beschreibung = (rd.GetValue(rd.GetOrdinal("Bezeichnung1")) as string) ?? "";
                                stkp.Bezeichnung = (rd.GetValue(rd.GetOrdinal("Bezeichnung2")) as string) ?? "";
                                stkp.Position = rd.GetInt32(rd.GetOrdinal("Sortierung"));
                                stkp.Art = PositionsTyp.SeitenumbruchAbsatz;
                                stkp.Beschreibung2 = "";

                                var valMenge = rd.GetDecimal(rd.GetOrdinal("Menge"));

                                //Wenn die Menge nicht mit zwei Stellen darstellbar ist, dann nehme Gramm als Einheit
                                if (valMenge != FMath.Round(valMenge, 2) && stkp.WaWiEinheit.Einheitenzeichen == "kg")
                                {
                                    valMenge *= 1000M;
                                    // The gram unit is looked up by match code "g" and shown in
                                    // WaWiEinheitModus.Bezeichnung.
                                    stkp.WaWiEinheit = new WaWiEinheit(EinheitenTabelle.GetEinheitByMatchCode("g"), WaWiEinheitModus.Bezeichnung);
                                }

                                stkp.Menge = valMenge;

                                var testEin = stkp.Einheit;
                            }
                        }
                        catch (Exception e)
                        {
                            ZephirEvents.Notification(e.Message);
                        }
                    }

                    // The last bill is still open after the loop, so it is saved here. Its ID is
                    // written to the dtArtikel row of stk_v, which holds the last bill number
                    // read. With no rows at all, zstk is null and nothing happens.
                    if (zstk != null)
                    {
                        zstk.Save();
                        zstk.LeaveEditmode();
                        var artrow = dtArtikel.Rows.Find(stk_v);
                        if (artrow != null)
                            artrow["ZpAvStkListID"] = zstk.ID;
                    }
                }
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e.Message);
            }
            finally
            {
                // Runs after errors as well, so links set before a failure are still written,
                // together with the schema.
                if (filename != null && dtArtikel != null)
                    dsArtikel.WriteXml(filename, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Builds bills the same way as Create_ArtikelStücklisten, but without the price query and
        /// the progress bar, so no wait window is needed. A position gets a unit only when its
        /// element is found in dtArtikel, and there is no fallback to the KHK stock unit. The gram
        /// conversion here checks stkp.Einheit.
        /// </summary>
        private void Create_BelegeStücklisten(DB_Connection dbConn)
        {
            string filename = null;
            try
            {
                filename = Create_DS_Artikel();

                // prepare DataTable
                foreach (DataRow datrow in dtArtikel.Rows)
                {
                    // Clears old bill links so that only bills created in this run end up linked.
                    datrow["ZpAvStkListID"] = DBNull.Value;
                    datrow["ZpAvTechID"] = DBNull.Value;
                }

                // Sorted by bill number and Sortierung so that all rows of one bill come together,
                // which the change test below requires.
                string cmdStr =
@"SELECT s.Stueckliste
,s.Element
,s.Menge
,s.Sortierung
,a.Artikelart
,a.Bezeichnung1
,a.Bezeichnung2
,a.Lagermengeneinheit
FROM KHKArtikelStueckliste s
JOIN KHKArtikel a ON s.Element=a.Artikelnummer
WHERE s.Mandant=1 AND a.Mandant=1
ORDER BY 1,Sortierung";

                var ArtId = 0;
                string stk_v = null, stk = null;
                StücklistenPosition stkp = null;
                Stückliste zstk = null;
                // Caches per element article the unit read from the target system, so each unit is
                // queried only once.
                var articleNumbers = new Dictionary<string, WaWiEinheit>();

                var pr2 = new Dictionary<string, decimal>();
                var isoLng = WindowsControlLibrary.Benutzerverwaltung.User.Current.ISO639_2B;

                using (SqlDataReader rd = GetCommand(kHKVKBelegeTableAdapter.Connection, cmdStr).ExecuteReader())
                {
                    while (rd.Read())
                    {
                        // A failing row is reported and skipped, and the loop continues.
                        try
                        {
                            stk_v = rd.GetString(rd.GetOrdinal("Stueckliste"));
                            // A changed bill number saves the previous bill, if there is one, and
                            // opens a new one.
                            if (stk_v != stk)
                            {
                                if (stk != null && zstk != null)
                                {
                                    zstk.Save();
                                    zstk.LeaveEditmode();
                                }

                                zstk = new Stückliste(dbConn);
                                zstk.SL_Nummer = stk_v;
                                var slBez = dbConn.getScalar($"SELECT v.aBez FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID WHERE v.aArtikelNummer={DbTools.ValueToDBValue(stk_v)}");
                                zstk.SL_Bezeichnung = slBez as string ?? stk_v;
                                zstk.SL_Bemerkung = (rd.GetValue(rd.GetOrdinal("Bezeichnung2")) as string) ?? "";
                                zstk.SL_LangtextID = 0;
                                // Saved right away so that zstk.ID can be stored in dtArtikel
                                // below.
                                zstk.Save();

                                ArtId = zstk.ID;
                                stk = stk_v;
                                DataRow row;
                                // An unknown bill number gets a new dtArtikel row with article and
                                // variant IDs "0".
                                if ((row = dtArtikel.Rows.Find(stk_v)) != null)
                                {
                                    row["ZpAvStkListID"] = ArtId;
                                }
                                else
                                {
                                    row = dtArtikel.NewRow();
                                    row["KHKArtikelNummer"] = stk_v;
                                    row["ZpAvArtikelID"] = "0";
                                    row["ZpAvVariantenID"] = "0";
                                    row["ZpAvStkListID"] = ArtId;
                                    dtArtikel.Rows.Add(row);
                                }
                            }

                            // Always true when reached, because a failed bill start jumps to the
                            // catch first.
                            if (stk_v == stk)
                            {
                                stkp = new StücklistenPosition(zstk);
                                stkp.SetInitValues(false);
                                stkp.Artikelnummer = rd.GetString(rd.GetOrdinal("Element"));

                                WaWiEinheit wEinheit = WaWiEinheit.StückEinheit;

                                var rows = dtArtikel.Rows.Find(stkp.Artikelnummer);
                                if (rows != null)
                                {
                                    stkp.ArtikelID = (int)rows["ZpAvVariantenID"];
                                    // When the unit is not cached, TryGetValue overwrites
                                    // wEinheit, which is then set again in both branches below.
                                    if (!articleNumbers.TryGetValue(stkp.Artikelnummer, out wEinheit))
                                    {
                                        // Same ELT/IFNULL choice of unit sign, name or plural name
                                        // by eVkEinheitModus as in Create_ArtikelStücklisten.
                                        var qstr = $"SELECT IFNULL(ELT(b.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) FROM basisartikel b JOIN varianten v ON b.BasisArtikelID=v.BasisArtikelID JOIN ppseinheit eh ON eh.EinheitID=b.VkEinheitID WHERE v.aArtikelNummer={DbTools.ValueToDBValue(stkp.Artikelnummer)}";
                                        var z_modEin = dbConn.getScalar(qstr);

                                        // When the target system returns no unit, wEinheit is set
                                        // to the piece unit, and that value is
                                        // assigned below.
                                        if (z_modEin != null)
                                        {
                                            wEinheit = new WaWiEinheit(new DatabaseLibrary.JSON.ZJson(isoLng, z_modEin.ToString()).GetString());
                                            articleNumbers.Add(stkp.Artikelnummer, wEinheit);
                                        }
                                        else
                                            wEinheit = WaWiEinheit.StückEinheit;
                                    }

                                    // Elements missing from dtArtikel skip this line and keep
                                    // whatever unit SetInitValues gave them.
                                    stkp.WaWiEinheit = wEinheit;
                                }

                                stkp.Beschreibung = (rd.GetValue(rd.GetOrdinal("Bezeichnung1")) as string) ?? "";
                                stkp.Bezeichnung = (rd.GetValue(rd.GetOrdinal("Bezeichnung2")) as string) ?? "";
                                stkp.Position = rd.GetInt32(rd.GetOrdinal("Sortierung"));
                                stkp.Art = PositionsTyp.SeitenumbruchAbsatz;
                                stkp.Beschreibung2 = "";

                                var valMenge = rd.GetDecimal(rd.GetOrdinal("Menge"));
                                //Wenn die Menge nicht mit zwei Stellen darstellbar ist, dann nehme Gramm als Einheit
                                if (valMenge != FMath.Round(valMenge, 2) && stkp.Einheit == "kg")
                                {
                                    // For example, 0.125 kg becomes 125, and the unit is switched
                                    // to grams on the next line.
                                    valMenge *= 1000M;

                                    // Here the gram unit is built from the string "g", while
                                    // Create_ArtikelStücklisten looks it up in EinheitenTabelle.
                                    stkp.WaWiEinheit = new WaWiEinheit("g");
                                }

                                stkp.Menge = valMenge;
                            }
                        }
                        catch (Exception e)
                        {
                            ZephirEvents.Notification(e.Message);
                        }
                    }

                    // Saves the last open bill and links it to the dtArtikel row of the last bill
                    // number read.
                    if (zstk != null)
                    {
                        zstk.Save();
                        zstk.LeaveEditmode();
                        var artrow = dtArtikel.Rows.Find(stk_v);
                        if (artrow != null)
                            artrow["ZpAvStkListID"] = zstk.ID;
                    }
                }
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e.Message);
            }
            finally
            {
                // Writes the article dataset even after a failure, as long as Create_DS_Artikel
                // returned a file name.
                if (filename != null && dtArtikel != null)
                    dsArtikel.WriteXml(filename, XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Fills artikelGruppenKHK with a map from KHK article group numbers to target KategorienID
        /// values. It then creates those categories in the target's kategorien table, unless they
        /// already exist.
        /// </summary>
        private void Kategorien_anlegen()
        {
            // Cleared first so that repeated calls always rebuild the same map.
            artikelGruppenKHK.Clear();

            // The map is filled even when the categories already exist, because the early return
            // below comes after it. Each value is a KategorienID inserted below.
            artikelGruppenKHK.Add(1000, 2037); // Einkaufsartikel	
            artikelGruppenKHK.Add(1100, 2042); // Kunststoffe	
            artikelGruppenKHK.Add(1200, 2043); // Zukaufteile	
            artikelGruppenKHK.Add(1300, 2044); // Fremdleistung	
            artikelGruppenKHK.Add(1310, 2047); // Einkauf Druckguss	
            artikelGruppenKHK.Add(1400, 2046); // sonstiges	
            artikelGruppenKHK.Add(1500, 2040); // Verpackungsmaterial	
            artikelGruppenKHK.Add(1600, 2041); // Datumsuhren	
            artikelGruppenKHK.Add(1900, 2045); // Zuschlag	
            artikelGruppenKHK.Add(2000, 2038); // Verkaufsartikel	
            artikelGruppenKHK.Add(2100, 2049); // Spritzerei	
            artikelGruppenKHK.Add(2110, 2056); // Spritzguss	
            artikelGruppenKHK.Add(2120, 2052); // Druckguss	
            artikelGruppenKHK.Add(2200, 2050); // Werkzeugbau	
            artikelGruppenKHK.Add(2201, 2053); // Fremdleistungen	
            artikelGruppenKHK.Add(2202, 2054); // Spritzgusswerkzeuge	
            artikelGruppenKHK.Add(2203, 2055); // Druckgusswerzeuge	
            artikelGruppenKHK.Add(2300, 2048); // Dosimetrie	
            artikelGruppenKHK.Add(3000, 2039); // Produktion / Rohteile	


            // Wenn die Kategorien schon angelegt sind, dann nicht nochnal anlegen
            if (dbConn.getScalar("SELECT KategorienID FROM kategorien WHERE aBez='Datumsuhren'") != null)
            {
                // The 'Datumsuhren' row is taken as a sign that the whole set was created before.
                return;
            }

            try
            {
                // The lft/rgt ranges nest inside root 1, now widened to 114. For example, 2037
                // (74–91) encloses 75–90, where 2044 (83–86) in turn encloses 2047 (84–85). 2038
                // (92–111) encloses 93–110, and 2039 takes 112–113.
                dbConn.nonquery("UPDATE `kategorien` SET `rgt`=114 WHERE `KategorienID`=1");
                // The IDs are fixed to match the map above. No transaction is opened, so a failing
                // statement leaves the earlier inserts in place.
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2037','Einkaufsartikel','74','91','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2038','Verkaufsartikel','92','111','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2039','Produktion / Rohteile','112','113','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2040','Verpackungsmaterial','75','76','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2041','Datumsuhren','77','78','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2042','Kunststoffe','79','80','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2043','Zukaufteile','81','82','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2044','Fremdleistungen','83','86','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2045','Zuschläge','87','88','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2046','sonstiges','89','90','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2047','Einkauf Druckguss','84','85','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2048','Dosimetry','93','94','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2049','Spritzerei','95','100','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2050','Werkzeugbau','101','108','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2052','Druckguss','96','97','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2053','Fremdleistungen','102','103','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2054','Spritzgusswerkzeuge','104','105','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2055','Druckgusswerzeuge','106','107','1',NULL)");
                dbConn.nonquery("insert into `kategorien` (`KategorienID`, `aBez`, `lft`, `rgt`, `root`, `LieferantID`) values('2056','Spritzguss','98','99','1',NULL)");
            }
            catch (Exception e)
            {
                // The message is only kept in a local, so the caller continues without seeing the
                // exception.
                var tmp = e.Message;
            }
        }


        /// <summary>
        /// Tests the MS SQL connection string from tbAnmeldung. On success it unlocks the import
        /// buttons and runs button3_Click.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            try
            {
                var mssql_Conn = new SqlConnection(tbAnmeldung.Text);
                // The CURRENT_USER result is not used. The query only shows whether the login
                // works, and a failure arrives as a SqlException.
                var cnt = GetCommand(mssql_Conn, "SELECT CURRENT_USER").ExecuteScalar();
                mssql_Conn.Close();
                // These buttons are enabled only after a login test succeeds.
                button1.Enabled = true;
                button2.Enabled = true;
                button5.Enabled = true;
                button6.Enabled = true;
                button7.Enabled = true;
                button10.Enabled = true;
                button11.Enabled = true;
                button12.Enabled = true;
                button13.Enabled = true;
                buVK_Prep.Enabled = true;
                button15.Enabled = true;
                buGpImport.Enabled = true;
                buVkPreislisten.Enabled = true;
                // The login button is disabled after a successful test.
                button9.Enabled = false;
                buEK_Prep.Enabled = true;
                // Passes this dialog as sender and the original event arguments.
                button3_Click(this, e);
            }
            catch (SqlException ex)
            {
                // Login errors raise SqlException and get their own message. Every other exception
                // gets the message in the next handler.
                ZephirEvents.EndCacheEvents(null, false);
                ZephirEvents.Notification(Translate("Die Anmeldung an der MS-SQL-Datenbank ist fehlgeschlagen\n\n({0})", ex.Message),
                    Translate("Fehler"), MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Reached for failures other than SqlException, including any thrown by
                // button3_Click.
                ZephirEvents.EndCacheEvents(null, false);
                ZephirEvents.Notification(Translate("Das Laden der Transportdienste ist fehlgeschlagen\n\n({0})", ex.Message),
                    Translate("Fehler"), MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes purchase documents of the listed types that have no positions.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            // Only documents of these types are removed. Other empty documents are kept.
            var remove_types = new BelegTyp[]
            {
                BelegTyp.AnfrageKunde,
                BelegTyp.AngebotKunde,
                BelegTyp.Auftragsbestätigung,
                BelegTyp.BestellvorschlagEk,
                BelegTyp.EinkaufBestellung,
                BelegTyp.LieferscheinEingang,
                BelegTyp.Wareneingang,
                BelegTyp.Bedarfe,
                BelegTyp.Ausschuss
        };

            foreach (var remove_type in remove_types)
            {
                // Dropped first so that a table left over from an earlier pass or run cannot make
                // CREATE fail.
                dbConn.nonquery(@"DROP TEMPORARY TABLE IF EXISTS tmp_empty");
                // The LEFT JOINs with IS NULL keep only documents that have no row in either
                // position table. For example, a document with one einkaufartikelpositionen row
                // gets a non-null eap ID and is kept.
                dbConn.nonquery(@"CREATE TEMPORARY TABLE tmp_empty
SELECT eb.BelegID AS BelegID FROM einkaufbeleg eb
 LEFT JOIN bestellungartikelpositionen bap ON eb.BelegID=bap.BestellungID
 LEFT JOIN einkaufartikelpositionen eap ON eb.BelegID=eap.BelegID
 WHERE bap.BestellungArtikelPositionenID IS NULL AND eap.EinkaufArtikelPositionenID IS NULL AND eb.BelegTyp=" +
              ((int)remove_type).ToString());
                // Deletes through a join on the collected IDs, so the DELETE matches against the
                // temporary list instead of querying einkaufbeleg again.
                dbConn.nonquery(@"DELETE einkaufbeleg FROM einkaufbeleg,tmp_empty
WHERE einkaufbeleg.BelegID=tmp_empty.BelegID");
                // Dropped after each type, so the next pass starts with an empty table.
                dbConn.nonquery(@"DROP TEMPORARY TABLE IF EXISTS tmp_empty");
            }
        }


        /// <summary>
        /// Loads every purchase document and runs KomplettPrüfung on it. An exception from any
        /// document stops the loop and leaves the handler.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            var tkn = new Token();
            // One controller is created and reused for all documents.
            var belegController = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong("Beleg-Checker");
            // The ID list is read in full before the loop starts.
            foreach (var belegIdObj in dbConn.getSingleColumn_Raw("SELECT BelegID FROM einkaufbeleg"))
            {
                var belegId = Convert.ToInt32(belegIdObj);
                var belegObj = belegController.Lade_Beleg(belegId);
                belegObj.KomplettPrüfung();
            }
        }

        /// <summary>
        /// Runs Lonely_Lieferschein_2 in one transaction on dbConn, so its changes are either all
        /// committed or rolled back.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            var committed = false;
            try
            {
                dbConn.BeginTransaction();
                Lonely_Lieferschein_2();
                dbConn.Commit();
                // Set only after Commit succeeds. The finally block uses it to show the success
                // message.
                committed = true;


            }
            catch (Exception exception)
            {
                var tmp = exception.Message;
                // The error is shown here, and the rollback follows in finally.
                MessageBox.Show(this, exception.Message, Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Still true only when Commit was not reached, so changes are rolled back after an
                // exception.
                if (dbConn.InTransaction)
                    dbConn.Rollback();
                // Shown only after a successful commit.
                if (committed)
                    MessageBox.Show(this, "OK");
            }
        }

        /// <summary>
        /// Processes sales document references for a fixed chain of code pairs and writes the
        /// document datasets back to their files.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            // The file names returned here are used by the finally block to write the datasets.
            var cArt = Create_DS_Artikel();
            var cBel = Create_DS_Belege(false);
            var cPos = Create_DS_BelegPos(false);
            try
            {
                // Each code passed as the second argument is used as the first argument only in
                // later calls. For example, VVA is the target of the first call and the source of
                // the next two.
                VK_Referenz_Abarbeiter("VPA", "VVA");
                VK_Referenz_Abarbeiter("VVA", "VLL");
                VK_Referenz_Abarbeiter("VVA", "VFR");

                VK_Referenz_Abarbeiter("VLL", "VSR", true, true);
                VK_Referenz_Abarbeiter("VLL", "VFR", true, true);
                VK_Referenz_Abarbeiter("VLL", "VLR", true, true);

                VK_Referenz_Abarbeiter("VLR", "VFS", true, true);
                VK_Referenz_Abarbeiter("VFR", "VFS", true, true);
            }
            finally
            {
                // Runs after exceptions as well, so changes made before a failure are still
                // written. OK is shown before any exception leaves the handler.
                if (dsBelege != null && cBel != null)
                    dsBelege.WriteXml(cBel, XmlWriteMode.WriteSchema);

                if (dsBelegPos != null && cPos != null)
                    dsBelegPos.WriteXml(cPos, XmlWriteMode.WriteSchema);

                MessageBox.Show("OK");
            }
        }

        /// <summary>
        /// After the user confirms, runs the sales document header import behind a wait window with
        /// event caching.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Translate("Möchten sie den Belegkopf-Import starten"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Stored in the ww field, so import code that steps ww.progressBar1 can reach it.
                // One step adds 1 to the bar.
                ww = new WindowsControlLibrary.SpecialControls.WarteWin(Translate("Belegkopf-Import..."), false);
                ww.progressBar1.Step = 1;
                try
                {
                    ww.Show();
                    ZephirEvents.BeginCacheEvents();

                    // Clears the dataset fields before Do_Import_VKBelege runs.
                    dsBelege = null;
                    dtBelege = null;
                    ww.SetMessage(Translate("VK-Belegkopf-Import..."));
                    ww.progressBar1.Value = 0;
                    Application.DoEvents();
                    Do_Import_VKBelege();
                }
                finally
                {
                    // Closes the window and clears ww even if the import throws, then ends event
                    // caching for this dialog.
                    ww.Close();
                    ww = null;
                    ZephirEvents.EndCacheEvents(this);
                }
            }
        }

        /// <summary>
        /// Runs the sales position import after the user confirms.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, Translate("Möchten sie den Beleg-Import starten"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Ended in a finally block, so event caching stops even if Do_Import_VKBelegPos
                // throws.
                ZephirEvents.BeginCacheEvents();
                try
                {
                    Do_Import_VKBelegPos();
                }
                finally
                {
                    ZephirEvents.EndCacheEvents(this);
                }
            }

            // Shown also when the user answered No.
            MessageBox.Show(this, "OK");
        }
    }
}
