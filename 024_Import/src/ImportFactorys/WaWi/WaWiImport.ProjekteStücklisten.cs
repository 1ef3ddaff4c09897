/*
 * Imports three tables of a WaWi import dataset into the database: projects, parts lists
 * (Stücklisten) and parts-list positions, each one row per transaction. Each import method follows
 * the same pattern: open a `Fehlerdatei` log, cache `ZephirEvents`, show a `ProgressDialog3`,
 * process each row between `BeginTransaction` and `Commit` or `Rollback`, then end event caching,
 * close the dialog and return the log file name. A failing row is logged and rolled back, and the
 * loop carries on with the next row. Private helpers resolve numbers to IDs by SQL lookups and
 * throw `ApplicationException` when nothing is found. Other helpers parse loosely formatted
 * numeric text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Stammdaten;
using WaWi;
using WaWi.Stückliste;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Änderungsverfolgung;
using PPS;
using PersonalModul;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.JSON;

namespace Import.ImportFactorys.WaWi
{
	using StatusTyp = global::ProjektModul.StatusTyp;
	using Personal = global::PersonalModul.Personal;
    /// <summary>
    /// Vorgegener Importassistent für die WaWi. Dieser Importierer ist Kompatibel zu Zephir 3.
    /// </summary>
    public partial class WaWiImport
    {
        /// <summary>
        /// <para>Spalten: "Projektnummer", "Bezeichnung", "Ende_des_Projektes", 
        /// "Start_des_Projektes", "_Bearbeiter_(Personalnummer)", "Beschreibung", 
        /// "Sollstunden", "Status", "Text"</para>
        /// Das Projekt ist im "Editmode"
        /// </summary>
        /// <param name="WawiDS"></param>
        public static string ImportProjekte(Import.DataSetKlassen.WaWi.WaWiDataSet WawiDS)
        {
            // The row count is captured before the loop because rows are removed as they are
            // processed, so `Rows.Count` shrinks while the loop runs.
            int MaxValue = WawiDS.Projekte.Rows.Count;
            int Value = 0;
            // Per-row failures are appended to this log, which is finalised at the end; its name
            // is returned so the caller can find it.
            Fehlerdatei objFehlerdatei = new Fehlerdatei("Projekte.log");
            // Events raised while saving are cached from here until `EndCacheEvents` after the
            // loop.
            ZephirEvents.BeginCacheEvents();
            ProgressDialog3 Statusdialog = new ProgressDialog3();
            Statusdialog.SetMaximum(MaxValue); //Für Speedup wird der endlos-Status nicht genutzt
            Statusdialog.Show();
            // Because `finally` removes each processed row and decrements `i`, the loop in effect
            // reads index 0 again and again until the table is empty.
            for (int i = 0; i < WawiDS.Projekte.Rows.Count; i++)
            {
                Import.DataSetKlassen.WaWi.WaWiDataSet.ProjekteRow row = (Import.DataSetKlassen.WaWi.WaWiDataSet.ProjekteRow) WawiDS.Projekte.Rows[i];
                // `Value` is incremented only after the text is set, so the first row shows "0 von
                // N" and the last row shows "N-1 von N".
                Statusdialog.Text = Sprachtools.Translate("Projekte erstellen: {0} von {1}", Value, MaxValue);
                Statusdialog.Increment(1); //Als Oldschool-Umsetzung genommen um Update akuraten zu halten
                Statusdialog.Select();
                Statusdialog.Refresh();
                Value += 1;
                global::ProjektModul.Projekt objProjekt = null;
                try
                {
                    // Each project gets its own transaction, so one bad row rolls back only its
                    // own changes.
                    User.Current.Datenbankverbindung.BeginTransaction();
                    objProjekt = new global::ProjektModul.Projekt();
                    // Edit mode is entered before the required-field check, so `finally` must
                    // leave it even when the row is rejected.
                    objProjekt.QueryEditmode();
                    // The number and the name are required. Throwing here routes the row to the
                    // catch block, which logs it and rolls back.
                    if (row.IsProjektnummerNull() || row.IsBezeichnungNull())
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Projektnummer und eine Projektbezeichnung angeben"));
                    objProjekt.Nummer = row.Projektnummer;
                    objProjekt.Bezeichnung = row.Bezeichnung;
                    if (!row.IsEnde_des_ProjektesNull())
                        objProjekt.Abschluss = row.Ende_des_Projektes;
                    if (!row.IsStart_des_ProjektesNull())
                        objProjekt.Start = row.Start_des_Projektes;
                    // `PersonalIDFinden` throws when the personnel number is unknown, so the whole
                    // project row fails rather than being saved without an editor.
                    if (!row.Is_Bearbeiter__Personalnummer_Null())
                        objProjekt.Bearbeiter = new Personal(PersonalIDFinden(row._Bearbeiter__Personalnummer_));
                    if (!row.IsBeschreibungNull())
                        objProjekt.Beschreibung = row.Beschreibung;
                    if (!row.IsSollstundenNull())
                        objProjekt.Sollstunden = row.Sollstunden;
                    // Status text is compared case-insensitively; a null status leaves the
                    // project's default status untouched.
                    if (!row.IsStatusNull())
                    {
                        if (row.Status.ToUpper() == StatusTyp.offen.Bezeichnung.ToUpper())
                            objProjekt.Status = StatusTyp.offen;
                        else if (row.Status.ToUpper() == StatusTyp.aktiv.ToString().ToUpper())
                            objProjekt.Status = StatusTyp.aktiv;
                        else
                            objProjekt.Status = StatusTyp.abgeschlossen; //Nur wenn entwerder explizit drinnen steht oder gar nichts geht startert das Projekt als abgeschlossen
                    }
                    if (!row.IsTextNull())
                        objProjekt.Text = row.Text;
                    objProjekt.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The typed row accessor throws `StrongTypingException` when `Projektnummer`
                    // is DBNull. In that case the inner catch writes a log line without the
                    // number.
                    try
                    {
                        objFehlerdatei.Hinzufügen(Sprachtools.Translate("Projektnummer: ") + row.Projektnummer + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        objFehlerdatei.Hinzufügen(Sprachtools.Translate("Projektnummer nicht bekannt") + "|" + ex.Message);
                    }
                    // The rollback runs after logging, so the log entry survives even when nothing
                    // from the row is stored.
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // `objProjekt` is null only if the constructor itself failed. Otherwise edit
                    // mode is left whether the save succeeded or not.
                    if (objProjekt != null)
                        objProjekt.LeaveEditmode();
                    // Failed rows are removed as well, so afterwards the `Projekte` table is empty
                    // and holds neither imported nor rejected rows.
                    WawiDS.Projekte.Rows.RemoveAt(i);
                    i--;
                }
            }
            // Event caching ends only after every row has been handled. An exception thrown
            // outside the per-row try would skip this call.
            ZephirEvents.EndCacheEvents(null);
            if (Statusdialog != null)
                Statusdialog.CloseDialog(false);
            objFehlerdatei.DateiAbschließen();
            return "Projekte.log";
        }
        /// <summary>
        /// <para>
        /// Ermöglicht den Import von Stücklisten.<br/>
        /// Interne Fehler und nicht übergebene Spalten oder ggf. Überschreibung anderer Bereiche der Stückliste möglich.<br/>
        /// <br/>
        /// Gleiche Stücklisten werden importiert, wenn die Tabelle WaWi-interne IDs hat.<br/>
        /// Welche Spalten zugeordnet werden können:<br/>
        /// "Nummer", "Bezeichnung", "Bemerkung", "Angelegt_am", "Steuerschlüssel_Verkauf", "Kostenstellennummer", "Kostenträgernummer", "Einkaufspreis", "Netto".
        /// </para>
        /// Fehler in Importdatei: "Stücklisten.log".
        /// </summary>
        /// <param name="WawiDS"></param>
        public static string ImportStücklisten(Import.DataSetKlassen.WaWi.WaWiDataSet WawiDS)
        {
            // Creates one new parts list per row with the same per-row transaction, logging and
            // row-removal pattern as `ImportProjekte`. Rows are not matched against existing
            // lists.
            Fehlerdatei objFehlerdatei = new Fehlerdatei("Stücklisten.log");
            int MaxValue = WawiDS.Stücklisten.Rows.Count;
            int Value = 0;
            ZephirEvents.BeginCacheEvents();
            ProgressDialog3 Statusdialog = new ProgressDialog3();
            Statusdialog.SetMaximum(MaxValue); //Für Speedup wird der endlos-Status nicht genutzt
            Statusdialog.Show();
            // As in the project import, processed rows are removed and `i` is decremented, so the
            // table is consumed from the front.
            for (int i = 0; i < WawiDS.Stücklisten.Rows.Count; i++)
            {
                Import.DataSetKlassen.WaWi.WaWiDataSet.StücklistenRow row = (Import.DataSetKlassen.WaWi.WaWiDataSet.StücklistenRow) WawiDS.Stücklisten.Rows[i];
                Statusdialog.Text = Sprachtools.Translate("Stücklisten erstellen: {0} von {1}", Value, MaxValue);
                Statusdialog.Increment(1); //Als Oldschool-Umsetzung genommen um Update akuraten zu halten
                Statusdialog.Select();
                Statusdialog.Refresh();
                Value += 1;
                global::WaWi.Stückliste.Stückliste objStückliste = null;
                try
                {
                    User.Current.Datenbankverbindung.BeginTransaction();
                    objStückliste = new global::WaWi.Stückliste.Stückliste(User.Current.Datenbankverbindung);
                    // `Nummer` is the only required column. Every other column is applied only
                    // when it is not DBNull, so the object's defaults stay in place otherwise.
                    if (row.IsNummerNull())
                        throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Stücklistennummer angeben"));
                    objStückliste.SL_Nummer = row.Nummer;
                    if (!row.IsBezeichnungNull())
                        objStückliste.SL_Bezeichnung = row.Bezeichnung;
                    if (!row.IsBemerkungNull())
                        objStückliste.SL_Bemerkung = row.Bemerkung;
                    // The row's creation date is applied only when the new list's `SL_Datum` is
                    // already something other than `DateTime.MinValue`.
                    if (!row.IsAngelegt_amNull())
                        if (objStückliste.SL_Datum != DateTime.MinValue)
                            objStückliste.SL_Datum = row.Angelegt_am;
                    if (!row.IsSteuerschlüssel_VerkaufNull())
                        objStückliste.SL_StSchl_VK = row.Steuerschlüssel_Verkauf;
                    // `KostenstelleIDFinden` throws when the number is missing from
                    // `kostenstelle`, which fails the whole row. This differs from the positions
                    // import, where such lookups are swallowed.
                    if (!row.IsKostenstellennummerNull())
                        objStückliste.SL_KostenstelleID = KostenstelleIDFinden(row.Kostenstellennummer);
                    if (!row.IsKostenträgernummerNull())
                        objStückliste.SL_KostenträgerID = KostenstelleIDFinden(row.Kostenträgernummer);
                    if (!row.IsEinkaufspreisNull())
                        objStückliste.SL_EkPreis = row.Einkaufspreis;
                    if (!row.IsNettoNull())
                        objStückliste.SL_Netto = row.Netto;
                    // The long-text reference is set to 0 before the first save.
                    objStückliste.SL_LangtextID = 0;
                    objStückliste.Save();
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The fallback message covers the case where reading `row.Nummer` throws
                    // because the column is DBNull.
                    try
                    {
                        objFehlerdatei.Hinzufügen(Sprachtools.Translate("Stücklistennummer: ") + row.Nummer + "|" + ex.Message);
                    }
                    catch (Exception)
                    {
                        objFehlerdatei.Hinzufügen(Sprachtools.Translate("Stücklistennummer nicht bekannt") + "|" + ex.Message);
                    }
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // `LeaveEditmode` is called on the list whenever it was constructed, after the
                    // commit or the rollback.
                    if (objStückliste != null)
                        objStückliste.LeaveEditmode();
                    // The row is dropped from the dataset whether or not it was imported.
                    WawiDS.Stücklisten.Rows.RemoveAt(i);
                    i--;
                }
            }
            ZephirEvents.EndCacheEvents(null);
            if (Statusdialog != null)
                Statusdialog.CloseDialog(false);
            objFehlerdatei.DateiAbschließen();
            return "Stücklisten.log";
        }
        /// <summary>
        /// <para>
        /// Ermöglicht den Import von Stücklistenpositionen.<br/>
        /// Interne Fehler und nicht übergebene Spalten oder ggf. Überschreibung anderer Bereiche der Stückliste möglich.<br/>
        /// <br/>
        /// Sollen ganze Stücklisten auf einmal exportiert werder, muss in der Importtabelle ein Spalte "Stücklistennummer" vorhanden sein, und 
        /// die übergebene Stückliste muss null sein.<br/>
        /// Welche Spalten zugeordnet werden können:<br/>
        /// "Positionsnummer", "Bezeichnung", "Beschreibung", "Beschreibung_2", "Menge", "Einheit", "Einzelpreis", "Einkaufspreis", "Rabatt",
        /// "Gesamtpreis", "Kostenstellennummer", "Kostenträgernummer", "Steuerschlüssel_Verkauf", "Artikelnummer", "Positionsart", "Stücklistennummer"
        /// <br/>
        /// "Artikelnummer" gehört zur WaWi-Artikelnummer.<br/>
        /// <br/>
        /// </para>
        /// Importierte Stücklistenpositionen hängen immer an ihrer in der Datei angegebenen Stückliste (wenn übergeben, muss die gleich wie übergebene Datei sein), bzw. an der Stückliste wenn keine Stücklistennummer angegeben wurde.<br/>
        /// Wenn keine Artikelnummer in der Tabelle oder eine Artikelnummer sein, die im WaWi nicht vorkommt, wird ein Freier Text eingefügt.<br/>
        /// </summary>
        /// <param name="WawiDS"></param>
        /// <param name="Stüli">Die Stückliste, an die die Positionen gehängt werden; null, um die Stücklistennummer aus der Importtabelle zu verwenden.</param>
        public static string ImportStücklistenPositionen(Import.DataSetKlassen.WaWi.WaWiDataSet WawiDS, global::WaWi.Stückliste.Stückliste Stüli)
        {
            // Unlike the other two imports, this method does not remove processed rows. It can
            // stop early when the user aborts, or declines to continue after a parts-list-number
            // mismatch.
            Fehlerdatei objFehlerdatei = new Fehlerdatei("StücklistenPos.log");
            int MaxValue = WawiDS.StücklistenPositionen.Rows.Count;
            int Value = 0;
            ZephirEvents.BeginCacheEvents();
            ProgressDialog3 Statusdialog = new ProgressDialog3();
            Statusdialog.SetMaximum(MaxValue); //Für Speedup wird der endlos-Status nicht genutzt
            Statusdialog.Show();
            // This is the list the current row attaches to. It is kept across iterations so that
            // consecutive rows for the same list reuse one loaded object.
            global::WaWi.Stückliste.Stückliste StücklistestToWork = null;
            // Holds the foreign parts-list numbers the user has already been asked about, so each
            // distinct number triggers at most one confirmation dialog.
            List<string> ListeAlleStriNr = new List<string>();
            // The user's language code is read once and used to pick the translation out of the
            // JSON-encoded unit text.
            ISOcode MYISO = User.Current.ISO639_2B;
            for (int i = 0; i < WawiDS.StücklistenPositionen.Rows.Count; i++)
            {
                Import.DataSetKlassen.WaWi.WaWiDataSet.StücklistenPositionenRow row = (Import.DataSetKlassen.WaWi.WaWiDataSet.StücklistenPositionenRow) WawiDS.StücklistenPositionen.Rows[i];
                Statusdialog.Text = Sprachtools.Translate("Stücklistenpositionen erstellen: {0} von {1}", Value, MaxValue);
                Statusdialog.Increment(1);
                Statusdialog.Select();
                Statusdialog.Refresh();
                Value++;
                global::WaWi.Stückliste.StücklistenPosition objStücklistenPosition = null;
                // The transaction starts before the try, so it is open when the catch calls
                // `Rollback` or the try reaches `Commit`.
                User.Current.Datenbankverbindung.BeginTransaction();
                try
                {
                    // When no list is passed in, each row must name its list by
                    // `Stücklistennummer`, and it must also carry a position number.
                    if (Stüli == null)
                    {
                        if (row.IsStücklistennummerNull())
                            throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Stücklistennummer angeben"));
                        if (row.IsPositionsnummerNull())
                            throw new ApplicationException(Sprachtools.Translate("Sie müssen eine Positionsnummer angeben"));
                        // Looks the list up by its number in `aNummer`. The input is escaped with
                        // `DbTools.Escape` before it is concatenated into the SQL.
                        using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT StuecklistenID " +
                                                                                                          "FROM stuecklisten " +
                                                                                                          "WHERE aNummer=" +
                                                                                                          "'" + DbTools.Escape(row.Stücklistennummer) + "'"))
                        {
                            if (Reader.Read())
                            {
                                // The list is reloaded only when the found ID differs from the
                                // cached one. For example, rows for list A, A, B load A once and
                                // then B once.
                                if (StücklistestToWork == null || StücklistestToWork.ID != Reader.GetInt32("StuecklistenID"))
                                    StücklistestToWork = new global::WaWi.Stückliste.Stückliste(User.Current.Datenbankverbindung, Reader.GetInt32("StuecklistenID"));
                            }
                            else
                            {
                                // An unknown list number creates and saves a new, empty list
                                // inside the row's transaction, so a later failure in the same row
                                // rolls that creation back too.
                                StücklistestToWork = new global::WaWi.Stückliste.Stückliste(User.Current.Datenbankverbindung);
                                StücklistestToWork.SL_LangtextID = 0;
                                StücklistestToWork.SL_Nummer = row.Stücklistennummer;
                                StücklistestToWork.Save();
                            }
                        }
                    }
                    else
                    {
                        // With an explicit list, every row attaches to it, and a row needs at
                        // least a non-empty article number or a non-empty description.
                        StücklistestToWork = Stüli;
                        // Both checks treat null and the empty string alike. The exception is
                        // thrown only when both fields are missing.
                        if (row.IsArtikelnummerNull() || row.Artikelnummer == "")
                            if (row.IsBezeichnungNull() || row.Bezeichnung == "")
                                throw new ApplicationException(Sprachtools.Translate("Weder Artikelnummer noch Bezeichnung wurden angegeben"));
                        // A non-empty list number in the row that differs from the passed list's
                        // `SL_Nummer` triggers a one-time confirmation. If the user continues, the
                        // row still attaches to the passed list.
                        if (!row.IsStücklistennummerNull())
                            if (row.Stücklistennummer != "" && Stüli.SL_Nummer != row.Stücklistennummer)
                                if (!ListeAlleStriNr.Contains(row.Stücklistennummer)) //Abfrage übernommen aus denen der anderen Importfaktorys
                                {
                                    // The progress dialog is closed before the message box is
                                    // shown. Answering Yes recreates it and moves it forward to
                                    // roughly the current position. Answering No sets it to null,
                                    // which skips this row's position and ends the loop at the
                                    // abort check.
                                    Statusdialog.Close();
                                    if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Importdatei entält Stücklistenpositionen mit der Stücklistennummer {0}.\r\nMöchten Sie fortfahren?\r\nWählen Sie Nein, um den Import an dieser Stelle abzubrechen", row.Stücklistennummer), Sprachtools.Translate("Stücklistenimport"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        Statusdialog = new ProgressDialog3();
                                        Statusdialog.SetMaximum(MaxValue);
                                        Statusdialog.Show();
                                        Statusdialog.Text = Sprachtools.Translate("Stücklistenpositionen erstellen: {0} von {1}", Value - 1, MaxValue);
                                        Statusdialog.Increment(Value + 1);
                                        Statusdialog.Select();
                                        Statusdialog.Refresh();
                                    }
                                    else
                                        Statusdialog = null;
                                    // The number is recorded whatever the answer, so the same
                                    // number is not asked about again.
                                    ListeAlleStriNr.Add(row.Stücklistennummer);
                                }
                    }
                    // A null dialog means the user declined. In that case no position is built,
                    // and the empty transaction is committed before the loop breaks.
                    if (Statusdialog != null)
                    {
                        // Values from the list are copied in first, such as the sale tax key, so
                        // that later row columns can override them.
                        objStücklistenPosition = new StücklistenPosition(StücklistestToWork);
                        objStücklistenPosition.SetInitValues(false);
                        objStücklistenPosition.StSchl_VK = StücklistestToWork.SL_StSchl_VK;
                        // Position numbering: the requested number is used unless another position
                        // in the list already has it, and then max+1 is used. For example, with
                        // existing 1, 2 and 5, a request for 2 yields 6 and a request for 3 yields
                        // 3. A missing number defaults to 1.
                        int TmpPositionNumberNeu = row.IsPositionsnummerNull() ? 1 : row.Positionsnummer;
                        int TmpPositionNumberExistend = 0;
                        bool PosNrfVergabe = true;
                        // The new position itself is excluded from the clash check, so it cannot
                        // block its own number.
                        foreach (StücklistenPosition pos in StücklistestToWork)
                        {
                            if (pos.Position == TmpPositionNumberNeu)
                                if (pos != objStücklistenPosition)
                                    PosNrfVergabe = false;
                            if (pos.Position > TmpPositionNumberExistend)
                                TmpPositionNumberExistend = pos.Position;
                        }
                        objStücklistenPosition.Position = PosNrfVergabe ? TmpPositionNumberNeu : TmpPositionNumberExistend + 1;
                        // `Positionsart` is matched case-insensitively against three
                        // `PositionsTyp` names. Any other text, or none, gives `default_Position`.
                        if (!row.IsPositionsartNull())
                            if (row.Positionsart.ToUpper() == PositionsTyp.default_Position.ToString().ToUpper())
                                objStücklistenPosition.Art = PositionsTyp.default_Position;
                            else if (row.Positionsart.ToUpper() == PositionsTyp.Rabatt_Position.ToString().ToUpper())
                                objStücklistenPosition.Art = PositionsTyp.Rabatt_Position;
                            else if (row.Positionsart.ToUpper() == PositionsTyp.ZweigHauptsumme_Position.ToString().ToUpper())
                                objStücklistenPosition.Art = PositionsTyp.ZweigHauptsumme_Position;
                            else
                                objStücklistenPosition.Art = PositionsTyp.default_Position;
                        else
                            objStücklistenPosition.Art = PositionsTyp.default_Position;
                        // The article number is cleared first, so it stays empty unless an article
                        // is actually found.
                        objStücklistenPosition.Artikelnummer = "";
                        string remark = "";
                        // The query fetches the variant's ID, name and description plus its
                        // purchase unit. MySQL `ELT` picks the unit sign, name or plural name by
                        // `eEinheitModus` 1, 2 or 3, and `IFNULL` falls back to the unit sign for
                        // other modes.
                        if (!row.IsArtikelnummerNull())
                            using (
                            IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT v.VariantenID,v.aBez,v.aBeschr,IFNULL(ELT(b.eEinheitModus,eh.aEinheitenzeichen," +
                                                                                                       "eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit " +
                                                                                                       "FROM varianten v " +
                                                                                                       "JOIN basisartikel b ON b.BasisartikelID=v.BasisartikelID " +
                                                                                                       "JOIN einkauffaktor ekf ON ekf.EKFaktorID=b.EKFaktorID " +
                                                                                                       "JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID" +
                                                                                                       " WHERE aartikelnummer='" + DbTools.Escape(row.Artikelnummer) + "'"))
                            {
                                if (Reader.Read())
                                {
                                    objStücklistenPosition.ArtikelID = Reader.GetInt32("VariantenID");
                                    objStücklistenPosition.Bezeichnung = Reader.GetString("aBez");
                                    objStücklistenPosition.Beschreibung = Reader.GetString("aBeschr");
                                    objStücklistenPosition.Artikelnummer = row.Artikelnummer;
                                    // The purchase unit text is stored as JSON. `ZJson` extracts
                                    // the entry for the user's language, and the result is kept to
                                    // compare against the row's unit later.
                                    remark = new ZJson(MYISO, Reader.GetString("aEkEinheit")).GetString();
                                }
                                else
                                {
                                    // An unknown article number turns the row into a free-text
                                    // position: `ArtikelID` -1, with the number itself as the
                                    // description.
                                    objStücklistenPosition.ArtikelID = -1;
                                    objStücklistenPosition.Bezeichnung = row.Artikelnummer;
                                }
                            }
                        // A non-null `Bezeichnung` from the row overrides the article's name from
                        // the database.
                        if (!row.IsBezeichnungNull())
                            objStücklistenPosition.Bezeichnung = row.Bezeichnung;
                        // `Beschreibung` is rebuilt from the row alone and discards the article
                        // description loaded above. `Bezeichnung_2` comes first and `Beschreibung`
                        // is appended, so "A" and "B" become "AB".
                        objStücklistenPosition.Beschreibung = "";
                        if (!row.IsBezeichnung_2Null())
                            objStücklistenPosition.Beschreibung = row.Bezeichnung_2;
                        if (!row.IsBeschreibungNull())
                            objStücklistenPosition.Beschreibung = (objStücklistenPosition.Beschreibung == "") ? row.Beschreibung : objStücklistenPosition.Beschreibung + row.Beschreibung; //Beschreibung 1 reicht als String nicht
                        if (!row.IsBeschreibung_2Null())
                            objStücklistenPosition.Beschreibung2 = row.Beschreibung_2;
                        // A missing quantity defaults to 1, which also feeds the computed total
                        // below.
                        if (!row.IsMengeNull())
                            objStücklistenPosition.Menge = row.Menge;
                        else
                            objStücklistenPosition.Menge = 1;
                        // The unit text "m" (exact and case-sensitive) is mapped to "Meter" in
                        // `Momentaneinheit` mode. Any other text is passed to `WaWiEinheit`
                        // unchanged.
                        if (!row.IsEinheitNull())
                            if (row.Einheit != "m")
                                objStücklistenPosition.WaWiEinheit = new WaWiEinheit(row.Einheit);
                            else
                                objStücklistenPosition.WaWiEinheit = new WaWiEinheit("Meter", WaWiEinheitModus.Momentaneinheit);
                        // When the article has a purchase unit, it replaces the row's unit only if
                        // both resolve to known units whose categories differ. Matching categories
                        // keep the row's unit.
                        if (remark != "")
                        {
                            Einheit besser = EinheitenTabelle.GetEinheitByMatchCode(remark);
                            Einheit istGleich = EinheitenTabelle.GetEinheitByMatchCode(objStücklistenPosition.Einheit);
                            if (besser != null && istGleich != null && besser.Kategorie != null && istGleich.Kategorie != null)
                                if (besser.Kategorie.ID != istGleich.Kategorie.ID) //Dimensionsvergleich
                                    objStücklistenPosition.WaWiEinheit = new WaWiEinheit(besser, WaWiEinheitModus.Momentaneinheit);
                        }
                        if (!row.IsEinzelpreisNull())
                            objStücklistenPosition.Einzelpreis = row.Einzelpreis;
                        if (!row.IsEinkaufspreisNull())
                            objStücklistenPosition.EkPreis = row.Einkaufspreis;
                        // The discount is clamped to the range 0 to 100: 120 becomes 100, and -5
                        // becomes 0. A missing discount is 0.
                        if (!row.IsRabattNull())
                            objStücklistenPosition.Rabatt = Math.Min(100, Math.Max(0, row.Rabatt));
                        else
                            objStücklistenPosition.Rabatt = 0;
                        // A given non-zero total is taken as is. Otherwise the total is computed
                        // as Einzelpreis × Menge × (1 − Rabatt/100); for example, 10 × 3 × (1 − 20
                        // × 0.01) = 24.
                        if (!row.IsGesamtpreisNull())
                            if (row.Gesamtpreis != 0)
                                objStücklistenPosition.Gesamtpreis = row.Gesamtpreis;
                            else //Selbst rausrechnen bei 0-Feldern
                                objStücklistenPosition.Gesamtpreis = objStücklistenPosition.Einzelpreis * objStücklistenPosition.Menge * (1M - objStücklistenPosition.Rabatt * .01M);
                        else
                            objStücklistenPosition.Gesamtpreis = objStücklistenPosition.Einzelpreis * objStücklistenPosition.Menge * (1M - objStücklistenPosition.Rabatt * .01M);
                        // Unknown cost-centre numbers are ignored here, and the position keeps its
                        // previous value instead of failing the row.
                        try
                        {
                            if (!row.IsKostenstellennummerNull())
                                objStücklistenPosition.KostenstelleID = KostenstelleIDFinden(row.Kostenstellennummer);
                        }
                        catch (Exception){}
                        try
                        {
                            if (!row.IsKostenträgernummerNull())
                                objStücklistenPosition.KostentraegerID = KostenstelleIDFinden(row.Kostenträgernummer);
                        }
                        catch (Exception){}
                        if (!row.IsSteuerschlüssel_VerkaufNull())
                            objStücklistenPosition.StSchl_VK = row.Steuerschlüssel_Verkauf;
                        // The position's list is put into edit mode, updated through
                        // `Update_Stückliste` and saved once per imported row.
                        StücklistestToWork.QueryEditmode();
                        Update_Stückliste(StücklistestToWork);
                        StücklistestToWork.Save(); //Langösung, da Stückliste im Stülimanager geöffnet werden könnte und er immer etnen neuen Editmode zieht.....
                    }
                    // Only rows that got through every step reach `Commit`. Any exception above
                    // jumps to the catch block and its rollback.
                    User.Current.Datenbankverbindung.Commit();
                }
                catch (Exception ex)
                {
                    // The log line is built only from the numbers that are present, in the form
                    // "Stücklistennummer: X Positionsnummer: Y |message".
                    try
                    {
                        string tmp = "";
                        if (!row.IsStücklistennummerNull())
                            tmp = tmp + Sprachtools.Translate("Stücklistennummer: ") + row.Stücklistennummer + " ";
                        if (!row.IsPositionsnummerNull())
                            tmp = tmp + Sprachtools.Translate("Positionsnummer: ") + row.Positionsnummer + " ";
                        tmp = tmp + "|" + ex.Message;
                        objFehlerdatei.Hinzufügen(tmp);
                    }
                    catch (Exception)
                    {
                        objFehlerdatei.Hinzufügen(Sprachtools.Translate("Stücklistennummer und Positionsnummer nicht bekannt|") + ex.Message);
                    }
                    // A rollback here also undoes a parts list that was auto-created for this row.
                    User.Current.Datenbankverbindung.Rollback();
                }
                finally
                {
                    // Edit mode is left on the working list after every row. This includes the
                    // caller's `Stüli`, because `StücklistestToWork` refers to it in that mode.
                    if (StücklistestToWork != null)
                        StücklistestToWork.LeaveEditmode();
                }
                // The loop stops when the user aborts the dialog or has declined at the
                // confirmation prompt (null dialog). The abort is logged, and the remaining rows
                // stay unprocessed in the table.
                if (Statusdialog!=null?Statusdialog.Aborted:true)
                {
                    if(Statusdialog != null)
                        Statusdialog.Close();
                    objFehlerdatei.Hinzufügen(Sprachtools.Translate("Import durch Nutzer abgebrochen"));
                    break;
                }
            }
            // Cleanup runs after a break as well as after a full pass. The null check covers the
            // declined case, where the dialog was already closed.
            ZephirEvents.EndCacheEvents(null);
            if (Statusdialog != null)
                Statusdialog.CloseDialog(false);
            objFehlerdatei.DateiAbschließen();
            return "StücklistenPos.log";
        }
        /// <summary>
        /// Durchsucht die Tabelle nach einer gegebenen Nummer
        /// </summary>
        /// <param name="KostenstellenNummer">Kostenstellennummer</param>
        /// <returns>Die ID des gefundenen Eintrages</returns>
        private static int KostenstelleIDFinden(string KostenstellenNummer)
        {
            // Returns the `KostenstelleID` for a number by parsing the first value of the result
            // column. If several rows match, only the first is used, and an empty result throws.
            IList Catch = null;
            Catch = User.Current.Datenbankverbindung.getSingleColumn_Raw("Select KostenstelleID from kostenstelle where Nummer='" + DbTools.Escape(KostenstellenNummer) + "'");
            if (Catch.Count > 0)
                return int.Parse(Catch[0].ToString());
            throw new ApplicationException(Sprachtools.Translate("Die angegebene Kostenstellennummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Durchsucht die Tabelle nach einer gegebenen Nummer
        /// </summary>
        /// <param name="Kundennummer">Kundennummer</param>
        /// <returns>Die ID des gefundenen Eintrages</returns>
        public static int KundenIDFinden(string Kundennummer)
        {
            // Uses the same lookup pattern against `kunden`. The first matching ID is returned,
            // and a missing number throws `ApplicationException` for the caller's row handler to
            // log.
            IList Catch = null;
            Catch = User.Current.Datenbankverbindung.getSingleColumn_Raw("Select KundenID from kunden where Nummer='" + DbTools.Escape(Kundennummer) + "'");
            if (Catch.Count > 0)
                return int.Parse(Catch[0].ToString());
            throw new ApplicationException(Sprachtools.Translate("Die angegebene Kundennummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Prüft das vorhadensein von Kategorien mit einem bestimmten Namen und legt diese an falls diese nciht existieren
        /// </summary>
        /// <param name="Bezeichner"></param>
        /// <param name="Typ"></param>
        /// <returns></returns>
        private static int LadeOderErstelleKategorie(IList KatList, string Bezeichner, KategorienTyp Typ)
        {
            // Runs up to two passes. The first pass searches the given list (or loads it when
            // null). If the name is missing, a child with that name is added under a level-1
            // category, and the second pass reloads from the database to find its ID.
            bool cacheOkay = true;
            for (int c = 0; c < 2; c++)
            {
                // `cacheOkay` is false from the second pass onward, which forces
                // `Kategorie.GetListe` to reload so that the newly added child is visible.
                if (KatList == null || !cacheOkay)
                    KatList = Kategorie.GetListe(User.Current, Typ, -1);
                Kategorie ebene1 = null;
                // Level-1 entries are never matched by name. They only update `ebene1`, so the
                // last level-1 entry in list order becomes the parent for a new child.
                for (int i = 0; i < KatList.Count; i++)
                {
                    Kategorie kat = (Kategorie) KatList[i];
                    if (kat.Level == 1)
                        ebene1 = kat;
                    else if (kat.Bezeichnung == Bezeichner)
                        return kat.ID;
                }
                // If the list contains no level-1 category, `ebene1` is null and nothing is
                // created. The second pass can then only find a category that already exists.
                cacheOkay = false;
                ebene1?.AddChild(Bezeichner, -1);
            }
            // 0 is returned when the name is still not found after the reload.
            return 0;
        }
        /// <summary>
        /// Durchsucht die Tabelle nach einer gegebenen Nummer
        /// </summary>
        /// <param name="Lieferantennummer">Lieferantennnummer</param>
        /// <returns>Die ID des gefundenen Eintrages</returns>
        private static int LieferantenIDFinden(string Lieferantennummer)
        {
            // Same lookup pattern as the other ID finders: the first matching ID is parsed, and an
            // empty result throws `ApplicationException` with the supplier message.
            IList Catch = null;
            Catch = User.Current.Datenbankverbindung.getSingleColumn_Raw("Select KundenID from kunden where Nummer='" + DbTools.Escape(Lieferantennummer) + "'");
            if (Catch.Count > 0)
                return int.Parse(Catch[0].ToString());
            throw new ApplicationException(Sprachtools.Translate("Die angegebene Lieferantennummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Stellt den NIT aus einer Nummer zusammen
        /// </summary>
        /// <param name="NummerOhneLeerzeichen">Die zu verarbeitende Nummer</param>
        /// <returns>Formatierte Nummer</returns>
        private static string NitZusammenstellen(string NummerOhneLeerzeichen)
        {
            // Formats a 10-character input into groups of digits. For example, "1234567890"
            // becomes "123.456.789-0".
            string outp = string.Empty;
            // Any length other than 10 returns the empty string at once.
            if (NummerOhneLeerzeichen.Length != 10)
                return outp;
            // Non-digits are skipped without shifting the separators' rules. Separators are
            // inserted based on the output length, so dots follow the 3rd and 6th digits and the
            // dash follows the 9th.
            for (int i = 0; i < NummerOhneLeerzeichen.Length; i++)
            {
                string s = NummerOhneLeerzeichen.Substring(i, 1);
                if (Char.IsDigit(s[0]))
                {
                    outp += s;
                    if (outp.Length == 3 || outp.Length == 7)
                        outp += ".";
                    else if (outp.Length == 11)
                        outp += "-";
                }
            }
            return outp;
        }
        /// <summary>
        /// Zerles den TeString in Teile und gibt diese als Liste zurück
        /// </summary>
        /// <param name="STR">Der zu zerlegende String</param>
        /// <param name="Separator">Der Trennschlüssel</param>
        /// <param name="Trim">Leerzeichen aus Strings entfernen?</param>
        /// <returns></returns>
        private static string[] stringTokenizer(string STR, char Separator, bool Trim)
        {
            // Splits on a single separator character and drops empty tokens. With `Trim` set,
            // whitespace-only tokens are dropped too: "a; ;b" split on ';' gives ["a","b"] with
            // `Trim` and ["a"," ","b"] without.
            List<string> outp = new List<string>();
            string tmp = "";
            for (int i = 0; i < STR.Length; i++)
            {
                if (STR[i] != Separator)
                    tmp += STR[i];
                else
                {
                    // Trimming happens before the empty check, which is why whitespace-only tokens
                    // vanish only when `Trim` is true.
                    if (Trim)
                        tmp = tmp.Trim();
                    if (tmp != "")
                        outp.Add(tmp);
                    tmp = "";
                }
            }
            // The text after the last separator is flushed here under the same trim and empty
            // rules, so "a;b" still yields "b".
            if (Trim)
                tmp = tmp.Trim();
            if (tmp != "")
                outp.Add(tmp);
            // The list is copied into an array of exactly the token count.
            string[] returnValue = new string[outp.Count];
            for (int i = 0; i < outp.Count; i++)
                returnValue[i] = outp[i];
            return returnValue;
        }
        /// <summary>
        /// Kovertiert einen string in einen Dezimalzahle
        /// </summary>
        /// <param name="STR">Eingabe</param>
        /// <returns>Dezimalzahl</returns>
        private static decimal Parse(string STR)
        {
            // Parses numbers written with either dot or comma as separators. Characters other than
            // digits, '.' and ',' are discarded, and the result falls back to 0 when parsing
            // fails.
            string tmp = STR.Trim();
            string Result = "";
            bool negative = false;
            int Punkte = 0;
            int Kommas = 0;
            if (tmp.Length == 0)
                return 0M;
            // Only a minus at the very start, after trimming, makes the value negative. A minus
            // anywhere else is discarded with the other non-numeric characters.
            if (tmp[0] == '-')
            {
                negative = true;
                tmp = tmp.Substring(1);
            }
            // Digits and both separator kinds are kept and counted, so the separators' roles can
            // be decided afterwards.
            for (int i = 0; i < tmp.Length; i++)
                if (tmp[i] >= '0' && tmp[i] <= '9')
                    Result += tmp[i];
                else if (tmp[i] == '.')
                {
                    Punkte++;
                    Result += tmp[i];
                }
                else if (tmp[i] == ',')
                {
                    Kommas++;
                    Result += tmp[i];
                }
            // More than one dot together with more than one comma is rejected as ambiguous and
            // yields 0.
            if (Punkte > 1 && Kommas > 1)
                return 0M;
            // Repeated dots are read as thousands separators and removed: "1.234.567" becomes
            // 1234567. Repeated commas are handled the same way just below.
            if (Punkte > 1)
            {
                Result = Result.Replace(".", "");
                Punkte = 0;
            }
            if (Kommas > 1)
            {
                Result = Result.Replace(",", "");
                Kommas = 0;
            }
            // A single comma is the decimal mark, so any dots are dropped and the comma becomes a
            // dot. "1.234,56" becomes 1234.56, and "1.234.567,89" becomes 1234567.89. A single dot
            // with no comma stays a decimal point, so "1.5" gives 1.5.
            if (Kommas == 1)
            {
                Result = Result.Replace(".", "");
                Result = Result.Replace(',', '.');
            }
            decimal Returnvalue;
            // Invariant culture is used so that '.' is the decimal point whatever the user's
            // locale.
            if (decimal.TryParse(Result, System.Globalization.NumberStyles.Number,
                System.Globalization.CultureInfo.InvariantCulture, out Returnvalue))
                return (!negative) ? Returnvalue : -Returnvalue;
            return 0M;
        }
        /// <summary>
        /// Wandelt einen String in eine gültige Dezimalzahl um
        /// </summary>
        /// <param name="STR">Eingang</param>
        /// <returns>Dezimalzahl</returns>
        private static decimal ParseAusText(string STR)
        {
            // Builds a numeric string from the input's characters and returns 0 when it cannot be
            // parsed, for example for empty, letters-only or lone "-" input.
            string tmp = STR.Trim();
            string outp = "";
            bool komma = false;
            decimal returnValue = new decimal
                ();
            // Only digits are appended to the output. A minus is taken only before the first
            // digit, so "-42 Stk" gives -42, and a comma only sets the `komma` flag.
            for (int i = 0; i < tmp.Length; i++)
                if (tmp[i] >= '0' && tmp[i] <= '9')
                    outp += tmp[i];
                else if (tmp[i] == ',' && !komma)
                    komma = true;
                else if (tmp[i] == '-' && outp.Length == 0)
                    outp = "-";
            // Parsing uses the invariant culture and falls back to 0M when `TryParse` fails.
            if (decimal.TryParse(outp, System.Globalization.NumberStyles.Number,
                System.Globalization.CultureInfo.InvariantCulture, out returnValue))
                return returnValue;
            return 0M;
        }
        /// <summary>
        /// Durchsucht die Tabelle nach einer gegebenen Nummer
        /// </summary>
        /// <param name="Personalnummer">Personalnummer</param>
        /// <returns>Die ID des gefundenen Eintrages</returns>
        private static int PersonalIDFinden(string Personalnummer)
        {
            // Resolves a personnel number to `PersID` with the same pattern as the other finders.
            // `ImportProjekte` relies on the exception to reject a row with an unknown editor.
            IList Catch = null;
            Catch = User.Current.Datenbankverbindung.getSingleColumn_Raw("Select PersID from personal where Nummer='" + DbTools.Escape(Personalnummer) + "'");
            if (Catch.Count > 0)
                return int.Parse(Catch[0].ToString());
            throw new ApplicationException(Sprachtools.Translate("Die angegebene Personalnummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Konvertiert einen String in eine Ganzzahl
        /// </summary>
        /// <param name="STR">Eingang</param>
        /// <returns>(Ganzzahl)</returns>
        private static int ParseInt(string STR)
        {
            // Starting with "0" makes an input without digits parse as 0. Every non-digit is
            // dropped, including a minus sign, so "Nr. 12a" gives 12 and "-5" gives 5.
            string Result = "0";
            foreach (char value in STR)
                if (value >= '0' && value <= '9')
                    Result += value;
            // `int.Parse` throws `OverflowException` when the collected digits exceed the range of
            // int.
            return int.Parse(Result);
        }
        /// <summary>
        /// Lädt die Positionen der übergebenen Stückliste, zugeordnet nach Lieferantenartikelstamm-ID bzw. Artikel-ID.
        /// </summary>
        /// <param name="Stückliste"></param>
        /// <returns></returns>
        private static Dictionary<int, StücklistenPosition> PositionenLaden(global::WaWi.Stückliste.Stückliste Stückliste)
        {
            // Keys differ by position type: standard positions are keyed by their supplier-article
            // ID, and free-text positions by their own `ArtikelID`. Other position types are not
            // included.
            Dictionary<int, StücklistenPosition> Result = new Dictionary<int, StücklistenPosition>();
            foreach (StücklistenPosition obj in Stückliste)
            {
                // Each standard position costs one query. If a variant has several
                // supplier-article rows, only the first one read is used, and a position without
                // any is omitted.
                if (obj.Art == PositionsTyp.default_Position)
                {
                    using (IDataReaderEx Reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT LieferantenArtikelstammID " +
                                                                                                     "FROM lieferantenartikelstamm " +
                                                                                                     "WHERE VariantenID = " + obj.ArtikelID))
                        if (Reader.Read())
                        {
                            int ID = Reader.GetInt32("LieferantenArtikelstammID");
                            // When two positions map to the same key, the first in list order is
                            // kept and later ones are skipped.
                            if (!Result.ContainsKey(ID))
                                Result.Add(ID, obj);
                        }
                }
                else if (obj.Art == PositionsTyp.Freitext)
                {
                    // Free-text positions created by the import carry `ArtikelID` -1, so several
                    // of them share one key and only the first survives.
                    if (!Result.ContainsKey(obj.ArtikelID))
                        Result.Add(obj.ArtikelID, obj);
                }
            }
            return Result;
        }
    }
}
