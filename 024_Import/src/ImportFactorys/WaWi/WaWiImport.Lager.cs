/*
 * Imports stock levels from the Lager table of a WaWiDataSet row by row and writes problems to a
 * log file whose name is returned. For each row the article is looked up by its article number. On
 * the article's first appearance, all its existing stock is booked down to zero in its own
 * transaction, so the import sets absolute stock rather than adding to it. The storage place comes
 * from the row's warehouse and area names, which are created when missing, or else from the
 * configured standard warehouse. The stock record at that place is then created or updated, and
 * the quantity is booked in a second per-row transaction, either as plain stock or as a serial,
 * batch or drawing-number object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Import.DataSetKlassen.WaWi;
using System.Data;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Belege;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WaWi.Artikel.Serials;

using Lagerhistory = WaWi.Artikel.Lagerverwaltung.Lagerhistory;
namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport
    {
        /// <summary>
        /// Works on the current user's database connection and shows a progress dialog while it
        /// runs. It returns the log file name rather than an outcome, so callers learn of failed
        /// rows only from the log. Most per-row failures are logged and the loop carries on with
        /// the next row.
        /// </summary>
        public static String ImportLager(WaWiDataSet WawiDS)
        {
            // Counts rows that reached the booking commit. Its value is shown in the progress
            // text.
            int ctr = 0;
            Fehlerdatei errorLog = new Fehlerdatei("Lager.log");
            // Events are cached for the whole import. EndCacheEvents after the loop releases them,
            // and it also runs when the loop ends by cancellation.
            ZephirEvents.BeginCacheEvents();
            DB_Connection connection = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
            TimeProgress prog = new TimeProgress(true, true, false);
            prog.SetDescription(Sprachtools.Translate("Bitte warten..."));
            prog.SetDetailDescription("");
            // The range covers all rows, but only rows that have a storage place advance the bar,
            // so it can stop short of full.
            prog.SetRange(0, WawiDS.Lager.Rows.Count);
            prog.TopMost = true;
            prog.Text = Sprachtools.Translate("Import");
            prog.Show();
            Lager l;
            LagerBereich lb;
            int lagerplatz;
            int total = WawiDS.Lager.Rows.Count;
            // Article IDs whose stock has already been reset. The reset runs once per article, so
            // several rows for the same article, for example on different storage places, add up
            // instead of each one wiping the previous. An article whose reset failed is not added
            // here and is retried on its next row.
            List<int> clearedArtikel = new List<int>();

            for (int i = 0; i < WawiDS.Lager.Rows.Count; i++)
            {
                // Cancellation checked at the start of a row. The loop stops, and the cleanup
                // after the loop still runs.
                if (prog.IsAborting)
                {
                    prog.Close();
                    errorLog.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
                WaWiDataSet.LagerRow current = (WaWiDataSet.LagerRow)WawiDS.Lager.Rows[i];
                Artikel art = null;
                // Rows with an empty article number are skipped without a log entry.
                if (current.Artikelnummer_1 != "")
                {
                    int artikelID = 0;
                    // The article number is escaped and put into the SQL text. When no variant
                    // matches, artikelID stays 0 and the Load below decides what happens.
                    using (IDataReaderEx dr = connection.getResultReaderEx("SELECT variantenid FROM varianten WHERE aartikelnummer='" + DbTools.Escape(current.Artikelnummer_1) + "'"))
                        if (dr.Read())
                            artikelID = dr.GetInt32("variantenid");
                    try
                    {
                        // A failing load is logged, and the row is skipped before any stock is
                        // changed.
                        art = Artikel.Load(artikelID);
                    }
                    catch
                    {
                        errorLog.Hinzufügen(Sprachtools.Translate("Artikel nicht gefunden: Artikel {0}", current.Artikelnummer_1)+ @"
");
                        continue;
                    }

                    //Zu Beginn den bestand auf Null setzen um Import von unvollständigen Daten und doppelten Buchungen zu verhindern
                    if (!clearedArtikel.Contains(art.ID))
                    {
                        // The reset runs in its own transaction and is committed before the row's
                        // booking starts, so a later booking failure does not undo the reset.
                        IDbTransaction nulltrans = null;
                        try
                        {
                            nulltrans = connection.BeginTransaction();
                            // The cached stock figures on the variant and on its storage records
                            // are zeroed first.
                            connection.nonquery("UPDATE varianten SET fpBestand=0 WHERE variantenid=" + art.ID.ToString());
                            connection.nonquery("UPDATE lagervariante SET fpBestand=0 WHERE variantenid=" + art.ID.ToString());

                            // The temporary table is dropped first because the same name is reused
                            // for each article. The SELECT nets the article's movements per
                            // storage place, counting type 0 as outgoing and type 1 as incoming,
                            // and yields a counter-movement in the opposite direction. Example: on
                            // one place, 10 in and 3 out give fpMenge 7 with type 0, an outgoing
                            // booking of 7 that leaves the place at zero. 2 in and 5 out give an
                            // incoming booking of 3. Places whose net is within 1E-20 of zero are
                            // left out.
                            connection.nonquery("DROP TEMPORARY TABLE IF EXISTS tempLagerimport");
                            //Ausbuchen, auch wenn ein Überbestand ist
                            connection.nonquery("CREATE TEMPORARY TABLE tempLagerimport SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,ROUND(ABS(fpMengeAUS-fpMengeEIN),4) AS fpMenge,IF(fpMengeAUS>fpMengeEIN,1,0) AS bBewegungtyp FROM ( " +
                                                                                                                 "SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,SUM(fpMenge*IF(bBewegungtyp=0,1,0)) AS fpMengeAUS,SUM(fpMenge*bBewegungtyp) AS fpMengeEIN FROM lagerbewegung WHERE variantenid=" + art.ID.ToString() + " GROUP BY LagerplatzID HAVING ABS(fpMengeAUS-fpMengeEIN)>1E-20) a");
                            // The counter-movements are recorded under the document type
                            // 'Lagerbestand-Import' with the current user's escaped name and the
                            // current time. fpMengeBefore is set to the same quantity as fpMenge.
                            connection.nonquery("INSERT INTO lagerbewegung (VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMengeBefore,bBewegungTyp,aBelegTyp,aUserName,eBewegungsBereich,dateBewegDatum) SELECT VariantenID,aArtikelNummer,aLagerBez,LagerplatzID,fpMenge,fpMenge,bBewegungtyp,'Lagerbestand-Import','" + DbTools.Escape(WindowsControlLibrary.Benutzerverwaltung.User.Current.Username) + @"',1,NOW() FROM tempLagerimport");

                            // The article's single stock objects are first zeroed and flagged, and
                            // then the flagged zero rows are deleted. With DELETE IGNORE, rows the
                            // database refuses to delete stay behind as flagged zero-quantity
                            // entries instead of failing the reset.
                            connection.nonquery("UPDATE lagereinzelobjekte SET fpMenge=0,xNullMengeFlag=1 WHERE variantenid=" + art.ID.ToString());
                            connection.nonquery("DELETE IGNORE FROM lagereinzelobjekte WHERE fpMenge=0 AND xNullMengeFlag=1 AND variantenid=" + art.ID.ToString());
                            nulltrans.Commit();
                        }
                        catch (Exception)
                        {
                            // nulltrans is null here only when BeginTransaction itself threw.
                            if (nulltrans != null)
                                nulltrans.Rollback();
                            errorLog.Hinzufügen(Sprachtools.Translate("Artikel {0}: Beim Bestand zurücksetzten ist ein Fehler aufgetreten.", current.Artikelnummer_1)+ @"
");
                            continue;
                        }
                        clearedArtikel.Add(art.ID);
                    }

                    if (!current.IsLagernameNull())
                    {
                        // The warehouse name 'Pal.' is mapped to 'Hauptlager' before the lookup,
                        // and the change is written into the row itself.
                        if (current.Lagername == "Pal.")
                            current.Lagername = "Hauptlager";
                        // Looks up the warehouse by its exact, escaped name.
                        using (IDataReaderEx dr = connection.getResultReaderEx("SELECT SQL_CACHE lagerortid FROM lagerort where abez='" + DbTools.Escape(current.Lagername) + "'"))
                        {
                            if (dr.Read())
                                l = new Lager(dr.GetInt32("lagerortid"));
                            else
                            {
                                // A missing warehouse is created and saved. It is marked as
                                // blocked when its trimmed name equals the translated word
                                // 'Sperrlager', ignoring case.
                                l = new Lager();
                                l.Bezeichnung = current.Lagername;
                                l.QueryEditmode();
                                l.Lagersperre = (current.Lagername.Trim().ToLower() == Sprachtools.Translate("Sperrlager").ToLower());
                                l.Save();
                            }
                            // A null or empty area name falls back to the warehouse's first area,
                            // so the warehouse needs at least one area at this point.
                            if (!current.IsLagerbereichNull() && current.Lagerbereich != "")
                                lb = LagerBereich.LadeOderErstelleLagerbereich(WindowsControlLibrary.Benutzerverwaltung.User.Current, l, current.Lagerbereich);
                            else
                                lb = l.LagerBereiche[0];
                            // The booking targets the default place of the chosen area.
                            lagerplatz = lb.DefaultLagerPlatz.ID;
                        }
                    }
                    else
                        lagerplatz = (LagerEinrichtung.GetEinrichtung().Standardlager != null ? LagerEinrichtung.GetEinrichtung().Standardlager.ID : 0);

                    // Without a warehouse name, the standard warehouse's ID is used, or 0 when
                    // none is configured. A value of 0 skips all booking for the row, after the
                    // stock reset has already been committed.
                    if (lagerplatz != 0)
                    {
                        // altFlag keeps the previous warning setting so that finally can restore
                        // it.
                        bool altFlag = false;
                        try
                        {
                            // Both global settings are changed only for this row and are reset in
                            // finally, whether the row commits, fails or leaves through continue.
                            altFlag = Lagerverwaltung.LagerbestandsWarnungIgnorieren;
                            Lagerverwaltung.LagerbestandsWarnungIgnorieren = true;
                            // The row's transaction is held by the connection itself, and the
                            // Commit and Rollback calls below refer to it.
                            connection.BeginTransaction();
                            Lagerverwaltung.LagersperreAktiv = false;
                            bool updateArtikel = false;

                            // The LEFT JOIN returns the variant with a null lagervarianteid when
                            // it has no storage record at this place yet. No row at all means the
                            // variant was not found.
                            using (IDataReaderEx dr = connection.getResultReaderEx("SELECT v.variantenid, l.lagervarianteid FROM varianten v LEFT JOIN lagervariante l ON l.variantenid=v.variantenid AND lagerplatzid=" + lagerplatz + " WHERE v.variantenid=" + artikelID.ToString()))
                            {
                                if (dr.Read())
                                {
                                    {
                                        if (dr.IsDBNull("lagervarianteid"))
                                        {
                                            // Creating a new storage record also switches on stock
                                            // keeping for the base article. It switches on
                                            // multi-storage handling when the article already has
                                            // storage variants. These changes are saved at the end
                                            // of the row.
                                            if (!art.BasisArtikel.Bestandführung)
                                            {
                                                art.BasisArtikel.Bestandführung = true;
                                                updateArtikel = true;
                                            }
                                            if (art.LagerVarianten.Count > 0 && !art.BasisArtikel.MLFührung)
                                            {
                                                art.BasisArtikel.MLFührung = true;
                                                updateArtikel = true;
                                            }
                                            // Missing min, norm and max values default to 0. The
                                            // record's stock starts at 0 because the booking below
                                            // adds the quantity.
                                            decimal min = current.IsMinimumNull() ? 0 : current.Minimum;
                                            decimal norm = current.IsNormNull() ? 0 : current.Norm;
                                            decimal max = current.IsMaximumNull() ? 0 : current.Maximum;
                                            decimal bestand = current.Bestand;
                                            Parameter[] par = { new Parameter("fpMaxbestand", max), new Parameter("fpMinbestand", min), new Parameter("fpNormbestand", norm), new Parameter("fpBestand", 0), new Parameter("aBemerkung", ""), new Parameter("LagerplatzID", lagerplatz), new Parameter("VariantenID", artikelID), new Parameter("bGesperrt", 0) };
                                            connection.InsertValues_ID("lagervariante", par);
                                            // The place becomes the variant's default when the
                                            // Standardlager column is '*', '1', 'y' or 'j', in any
                                            // letter case.
                                            string tmp_Standardlager = current.IsStandardlagerNull() ? "" : current.Standardlager.ToLower();
                                            if (!current.IsStandardlagerNull() && (tmp_Standardlager == "*" || tmp_Standardlager == "1" || tmp_Standardlager == "y" || tmp_Standardlager == "j"))
                                                connection.nonquery("UPDATE varianten SET DefaultLagerplatzID=" + lagerplatz + " WHERE variantenid=" + artikelID);
                                        }
                                        else
                                        {

                                            // For an existing record, only the limits present in
                                            // the row are overwritten. When none are present,
                                            // nothing is updated.
                                            List<Parameter> pars = new List<Parameter>();
                                            if (!current.IsMinimumNull())
                                                pars.Add(new Parameter("fpMinbestand", current.Minimum));
                                            if (!current.IsNormNull())
                                                pars.Add(new Parameter("fpNormbestand", current.Norm));
                                            if (!current.IsMaximumNull())
                                                pars.Add(new Parameter("fpMaxbestand", current.Maximum));
                                            int lagervarianteid = dr.GetInt32("lagervarianteid");
                                            if (pars.Count > 0)
                                                connection.UpdateValues("lagervariante", "lagervarianteid=" + dr.GetInt32("lagervarianteid"), pars.ToArray());
                                        }

                                        // The imported quantity is booked onto the zeroed stock,
                                        // so it becomes the new stock level.
                                        decimal buchung = current.Bestand;

                                        Lagerhistory.Bewegungsobjekt bew = new Lagerhistory.Bewegungsobjekt(Sprachtools.Translate("Import"), "", 0, 0, Lagerhistory.Bewegungsbereich.Import);
                                        LagerPlatz lp = LagerManager.GetLagerPlatz(lagerplatz);
                                        // A missing purchase price is booked as 0.
                                        decimal epr = current.IsEKPNull() ? 0 : current.EKP;

                                        string serial = current.IsSeriennummerNull() ? "" : current.Seriennummer;
                                        string charge = current.IsChargennummerNull() ? "" : current.Chargennummer;
                                        string zNr = current.IsZeichnungsnummerNull() ? "" : current.Zeichnungsnummer;
                                        // Without a serial, batch or drawing number, the quantity
                                        // is booked as an inventory movement. A quantity of 0 or
                                        // more goes in, and a negative one goes out with its sign
                                        // flipped, so -4 takes out 4.
                                        if (serial == "" && charge == "" && zNr == "")
                                        {
                                            if (buchung >= 0)
                                                Lagerverwaltung.Ein_lagern(art, lp, null, PositionsTyp.Inventur, new EinkaufDaten(epr, art.BasisArtikel.EKFaktorID), bew, buchung, null, 0, 0);
                                            else
                                            {
                                                Lagerverwaltung.Aus_Um_lagern(art, lp, null, null, new EinkaufDaten(epr, art.BasisArtikel.EKFaktorID), PositionsTyp.Inventur, bew, -buchung, null, 0, out _, 0, true, false, false);
                                            }

                                        }
                                        else
                                        {
                                            // Each identifier that is given switches the matching
                                            // tracking mode on for the base article when it was
                                            // off. Modes that are already set are kept.
                                            if (serial != "")
                                                if (art.BasisArtikel.SerienNrVerw == SerienNrVerw.Keine)
                                                {
                                                    art.BasisArtikel.SerienNrVerw = SerienNrVerw.LagerPlusVerkauf;
                                                    updateArtikel = true;
                                                }
                                            if (charge != "")
                                                if (art.BasisArtikel.ChargenNrVerw == ChargenNrVerw.Keine)
                                                {
                                                    art.BasisArtikel.ChargenNrVerw = ChargenNrVerw.LagerPlusVerkauf;
                                                    updateArtikel = true;
                                                }
                                            if (zNr != "")
                                                if (art.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.Keine)
                                                {
                                                    art.BasisArtikel.ZeichnungsNrVerw = ZeichnungsNrVerw.LagerPlusVerkauf;
                                                    updateArtikel = true;
                                                }
                                            // The duplicate-serial check and the reduction to one
                                            // unit happen only for quantities above 1.
                                            if (buchung > 1)
                                                if (serial != "")
                                                {
                                                    if (connection.getSingleRow("SELECT LagerObjektID FROM lagereinzelobjekte WHERE aSeriennummer='" + DbTools.Escape(serial) + "' AND VariantenID=" + artikelID)?.Count > 0)
                                                    {
                                                        errorLog.Hinzufügen(Sprachtools.Translate("Die Serienummer {0} zum Artikel {1} ist schon vergeben.", serial, current.Artikelnummer_1) + "\r\n");
                                                        connection.Rollback();
                                                        // The row is rolled back before this continue. The
                                                        // finally block still restores both
                                                        // flags. The progress counter is not advanced for
                                                        // this row.
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // Serial-number articles are booked one unit per
                                                        // serial. The log message shows the imported
                                                        // quantity.
                                                        buchung = 1;
                                                        errorLog.Hinzufügen(Sprachtools.Translate("Artikel {0} ist seriennummerpflichtig. Die Menge {1} wurde auf eins gesetzt.", current.Artikelnummer_1, current.Bestand.ToString("n2")) + "\r\n");
                                                    }
                                                }

                                            // The stock object carries the identifiers, the
                                            // article's version, name and description, the
                                            // purchase price and a sales price of 0.
                                            ImportLagerobjekt LO = new ImportLagerobjekt();
                                            LO.Serial = serial;
                                            LO.Charge = charge;
                                            LO.Zeichnungsnummer = zNr;
                                            LO.Version = art.BasisArtikel.Version;
                                            LO.Bezeichnung = art.Bezeichnung;
                                            LO.Bemerkungen = art.Beschreibung;
                                            LO.EKP = epr;
                                            LO.VKP = 0;
                                            LO.Menge = buchung;

                                            Lagerverwaltung.Ein_lagern_AO(
                                                new ArtikelObjekt() { Artikel = art, LagerPlatz = lp, LagerObjekt = LO, EKFaktorID = art.BasisArtikel.EKFaktorID, Menge = buchung },
                                                null, bew, null, 0, false);
                                        }
                                        // Changes made above to the base article are saved once,
                                        // inside the row's transaction.
                                        if (updateArtikel)
                                        {
                                            art.BasisArtikel.QueryEditmode();
                                            art.BasisArtikel.Save();
                                            art.BasisArtikel.LeaveEditmode();
                                        }
                                    }
                                }
                                else
                                {
                                    errorLog.Hinzufügen(Sprachtools.Translate("Artikel nicht gefunden: Artikel {0}", current.Artikelnummer_1) + @"
");
                                    connection.Rollback();
                                    // The row is rolled back; the progress bar
                                    // is not advanced.
                                    continue;
                                }

                            }
                            // ctr is read before it is incremented, so the text shows how many
                            // rows finished before this one.
                            prog.SetDetailDescription(Sprachtools.Translate("Lagerbestand erstellen: {0} von {1}", ctr, total));

                            try
                            {
                                // Exceptions from the progress dialog are swallowed so they cannot
                                // roll back the row.
                                prog.Increment(1);
                            }
                            catch
                            {
                            }

                            ctr++;
                            connection.Commit();
                        }
                        catch (Exception ex)
                        {
                            // Any other failure logs the message on a single line and rolls back
                            // the row's booking. The article's reset stays committed.
                            errorLog.Hinzufügen(Sprachtools.Translate("Artikel {0}: ", current.Artikelnummer_1) + ex.Message.Replace("\r", "").Replace("\n", " "));
                            connection.Rollback();
                        }
                        finally
                        {
                            // LagersperreAktiv is set to true, not to the value it had before the
                            // row.
                            Lagerverwaltung.LagersperreAktiv = true;
                            Lagerverwaltung.LagerbestandsWarnungIgnorieren = altFlag;
                        }

                        // Cancellation is checked after a row that has a storage place, and at the
                        // start of the next row for rows that are skipped earlier.
                        if (prog.IsAborting)
                        {
                            prog.Close();
                            errorLog.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                            break;
                        }
                    }
                }
            }

            // Ending the event cache here covers the normal end of the loop and both cancellation
            // points.
            ZephirEvents.EndCacheEvents();
            prog?.Close();
            // The log is finished, and its name is returned to the caller.
            errorLog.DateiAbschließen();
            return "Lager.log";
        }
    }
}
