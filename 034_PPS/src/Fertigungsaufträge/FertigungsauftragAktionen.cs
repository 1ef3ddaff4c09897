/*
 * Static workflow actions for production orders: release, withdrawal, interactive and automatic
 * completion, archiving, scheduling, disposition, pre-costing of an order and its sub-orders, and
 * a time overview. Each action takes the order, asks the user through message boxes and dialogs,
 * moves the status through FAStatiChanger and saves. Database work goes through the shared
 * connection User.Current.Datenbankverbindung with explicit BeginTransaction, Commit and Rollback.
 * Several actions temporarily switch global or per-order flags, Artikel.CacheDataFromDB and
 * Auftrag.CacheEigenleistungen, and reset them in finally blocks. Completion needs a pre-costing
 * and takes edit mode before the transaction, and release calls VorKalkulieren, Planen and
 * Disponieren in a fixed order.
 */
using System;
using WindowsControlLibrary.LaufendeNummern;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Artikel.Artikelstamm;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.PPSUtils;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.Kalkulation;


namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Has no fields and only static methods, so every call works solely on the order passed in and
    /// on the shared user connection and setup objects.
    /// </summary>
    public class FertigungsauftragAktionen
    {
        /// <summary>
        /// Completes a production order: it balances actual against target, copies the totals onto
        /// the main position, optionally stores the goods, sets the status to completed and
        /// optionally archives. It returns true only after a commit. Every other path rolls back.
        /// </summary>
        public static bool Abschliessen( Fertigungsauftrag Auftrag, Form Parent, bool Automatisch )
        {
            var conn = User.Current.Datenbankverbindung;

            try
            {
                // Completion needs a pre-costing. The user chooses between an automatic one for
                // the total quantity and a custom one picked in the form.
                if( Auftrag.Vorkalkulation == null )
                {
                    // The prompt is owned by the main window, not by Parent. It is shown only when
                    // no pre-costing exists yet, and its answer picks one of the two branches
                    // below.
                    if( MessageBox.Show( ZephirBaseForm4.MainWindow, 
                                         Sprachtools.Translate(
                                             "Es ist noch keine Vorkalkulation vorhanden." +
                                             "Soll automatisch eine Vorkalkulation der Staffelgröße {0} generiert" +
                                             " werden.\n" +
                                             "Klicken Sie 'Nein', falls Sie eine benutzerdefinierte Vorkalkulation " +
                                             "erstellen möchten.",
                                             Auftrag.MengeGesamt ),
                                         Sprachtools.S_Hinweis,
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Information ) == DialogResult.Yes )
                    {
                        // The StringBuilder passed here is a new one that is never read
                        // afterwards, so any warnings the creation collects are dropped on this
                        // path.
                        PPS.Planung.Technologien.Kalkulation.Kalkulation kalk = KalkulationForm.CreateKalkulation( Auftrag,
                                                                                                      Auftrag.MengeGesamt,
                                                                                                      Auftrag.Technologie,
                                                                                                      Auftrag.AusschussNachProduktionsmenge, new System.Text.StringBuilder() );


                        // Only a costing with a valid ID becomes current. Without one,
                        // Vorkalkulation stays null and the check after this block throws, which
                        // ends completion through the catch.
                        if( kalk != null && kalk.ID.IsValidID() )
                        {
                            Auftrag.Technologie.AktKalkulation = kalk;

                            Auftrag.VorkalkulationID = kalk.ID;
                            // Registers the new costing as the current one for the order's
                            // technology ID, in addition to the in-memory assignment above.
                            PPS.Planung.Technologien.Kalkulation.Kalkulation.SetAktuelleKalkulation( kalk.ID,
                                                                                                      Auftrag.Technologie.ID );
                            Auftrag.SetModified();
                            // This save runs before QueryEditmode and before BeginTransaction
                            // further below.
                            Auftrag.Save();
                        }
                    }
                    else
                    {
                        // Opened for the order's technology and total quantity with
                        // KalkulierenErlauben and KalkFormAutoNeu.Immer. The using block disposes
                        // the form after the user closes it.
                        using( var dialog = new KalkulationForm( Parent,
                                                                 Auftrag.Technologie,
                                                                 Auftrag.MengeGesamt,
                                                                 KalkFormModus.KalkulierenErlauben,
                                                                 KalkFormAutoNeu.Immer ) )
                        {
                            // The dialog result itself is not evaluated. Only GewählteKalkulation
                            // decides whether a costing was chosen.
                            dialog.ShowDialog( ZephirBaseForm4.MainWindow );
                            // The assignment happens even when nothing was chosen, so
                            // AktKalkulation can become null here. That is why the next step tests
                            // it before using its ID.
                            Auftrag.Technologie.AktKalkulation = dialog.GewählteKalkulation;

                            if( Auftrag.Technologie.AktKalkulation != null )
                            {
                                Auftrag.VorkalkulationID = Auftrag.Technologie.AktKalkulation.ID;
                                Auftrag.SetModified();
                                Auftrag.Save();
                            }
                        }
                    }
                }

                // This check runs again because both branches above may end without producing a
                // pre-costing. The user may have declined or cancelled.
                if( Auftrag.Vorkalkulation == null )
                {
                    throw new Exception( Sprachtools.Translate(
                                             "Für den Auftrag {0} wurde noch keine Vorkalkulation durchgeführt.\n" +
                                             "Bitte führen Sie zuerst eine Vorkalkulation aus.",
                                             Auftrag.AuftragNummer ) );
                }

                // Edit mode is taken before the transaction begins. The outer finally always
                // releases it.
                Auftrag.QueryEditmode();
                // From here on every exit must end the transaction. Commit happens only on the
                // success path, and Rollback happens on the message path, on dialog cancel and in
                // the catch.
                conn.BeginTransaction();

                // Both positions are read inside the transaction. Their totals feed the copy onto
                // the main position further down, so both must exist.
                FertigungsauftragPosition haupt = Auftrag.HauptPosition;
                FertigungsauftragPosition letzte = Auftrag.LetztePosition;

                if( ( haupt == null ) || ( letzte == null ) )
                    throw new Exception( Sprachtools.Translate(
                                             "Erste oder letzte Fertigungsauftragposition sind fehlerhaft." ) );

                // The dialog is created even in automatic mode, so its constructor defaults supply
                // UnteraufträgeAbschliessen, IstSoll, Überschreiben, Einlagern and Archivieren.
                using( var dlg = new FertigstellenDialog( Auftrag ) )
                {
                    // In automatic mode the dialog is never shown, but its default property values
                    // still steer the steps below.
                    if( Automatisch || ( dlg.ShowDialog( Parent ?? ZephirBaseForm4.MainWindow ) == DialogResult.OK ) )
                    {
                        // Collects the unmet-condition texts produced by the balancing. Each entry
                        // is later cast to string, so only strings may be added.
                        ArrayList MeldungCollection = new ArrayList();

                        // Sub-orders are completed automatically, without dialogs, and
                        // recursively. Only sub-orders in status Eingesteuert are completed.
                        if( dlg.UnteraufträgeAbschliessen )
                        {
                            // Each sub-order goes through this same method with Automatisch true.
                            // The returned bool is not inspected, so a sub-order that fails does
                            // not stop this order's completion.
                            foreach( Fertigungsauftrag unter in Auftrag.UnterAufträge )
                            {
                                if( unter.Status == FertigungsauftragStatus.Eingesteuert )
                                {
                                    Abschliessen( unter, Parent, true );
                                }
                            }
                        }

                        try
                        {
                            // The article cache is switched on only for the balancing. The finally
                            // block switches it off even when the balancing throws.
                            Artikel.CacheDataFromDB = true;

                            // When IstSoll is false, each direct operation position is balanced
                            // with the quantity the dialog holds for its ID in MengenFürFAPs, cast
                            // to WertEinheit. When it is true, the positions are balanced without
                            // an explicit quantity.
                            if( !dlg.IstSoll )
                            {
                                foreach( FertigungsauftragPosition pos in Auftrag.GetDirekteAGPositionen() )
                                {
                                    // The hashtable lookup uses pos.ID. A position without an
                                    // entry gives null, which is then passed to the balancing
                                    // call.
                                    pos.BDEIstSollAbgleich( dlg.Überschreiben, (WertEinheit)dlg.MengenFürFAPs[pos.ID] );
                                }
                            }
                            else
                            {
                                foreach( FertigungsauftragPosition pos in Auftrag.GetDirekteAGPositionen() )
                                {
                                    pos.BDEIstSollAbgleich( dlg.Überschreiben );
                                }
                            }

                            // Balances the sub-positions against the quantity to produce. Here the
                            // dialog's Überschreiben flag is passed negated, while the
                            // per-position calls above receive it unchanged. The last argument
                            // comes from the PPS setup flag for automatic removal on BDE.
                            Auftrag.IstSollAbgleichUnterpositionen( MeldungCollection, dlg.ZuProdMenge, dlg.IstSoll, !dlg.Überschreiben, true,
                                                                    PPSEinrichtung.GetEinrichtung()
                                                                                  .AutomatischAuslagernBeiBDE );
                        }
                        finally
                        {
                            Artikel.CacheDataFromDB = false;
                        }



                        // Any unmet condition from the balancing rolls back the whole transaction.
                        // Sub-orders completed before this point share the same connection.
                        if( MeldungCollection.Count != 0 )
                        {
                            // Notifications are buffered between BeginCacheEvents and
                            // EndCacheEvents and then shown together with Parent as owner. Each
                            // message is followed by a translated line break.
                            ZephirEvents.BeginCacheEvents();

                            ZephirEvents.Notification( Sprachtools.Translate(
                                                           "Es sind einige Bedingungen noch nicht erfüllt um alle " +
                                                           "Positionen abzugleichen:" ) );
                            ZephirEvents.Notification( Sprachtools.Translate( "\n" ) );

                            foreach( object o in MeldungCollection )
                            {
                                ZephirEvents.Notification( (string)o );
                                ZephirEvents.Notification( Sprachtools.Translate( "\n" ) );
                            }

                            ZephirEvents.EndCacheEvents( Parent );
                            // A balancing problem rolls back everything done in this transaction
                            // and returns false. Edit mode is still released by the outer finally.
                            conn.Rollback();
                            return false;
                        }

                        // The main position takes its totals from the last operation, converted
                        // into the main position's target unit. Each value is converted after it
                        // is assigned, so the assignment must come first.
                        haupt.IstMenge = letzte.IstMenge;
                        // ConvertTo is called on the value now held by haupt.IstMenge, so it must
                        // follow the assignment to act on the copied total.
                        haupt.IstMenge.ConvertTo( haupt.SollMenge.AktEinheit );
                        haupt.Mehrarbeit = letzte.Mehrarbeit;
                        haupt.Mehrarbeit.ConvertTo( haupt.SollMenge.AktEinheit );
                        haupt.Ausschuss = letzte.Ausschuss;
                        haupt.Ausschuss.ConvertTo( haupt.SollMenge.AktEinheit );
                        haupt.Nacharbeit = letzte.Nacharbeit;
                        haupt.Nacharbeit.ConvertTo( haupt.SollMenge.AktEinheit );

                        // This runs after all four values are copied, so it corrects the combined
                        // result.
                        haupt.KorrigiereIstUndMehrMenge();
                        // Marks the main position as changed so that the final Auftrag.Save
                        // persists the copied and corrected totals.
                        haupt.SetModified();


                        // The quantity to store is actual plus extra work minus what is already
                        // stored. Example: 100 + 5 - 40 = 65. Nothing is booked when the result is
                        // zero or negative.
                        var einzulagern = haupt.IstMenge + haupt.Mehrarbeit - haupt.Eingelagert;

                        // All three conditions must hold: the user chose storage in the dialog,
                        // the base article keeps stock, and a positive quantity remains. For
                        // example, with 100 actual, 0 extra and 100 already stored, nothing is
                        // booked.
                        if( dlg.Einlagern && 
                            Auftrag.Technologie.BasisArtikel.Bestandführung &&
                            ( einzulagern.Wert > 0 ) )
                        {
                            try
                            {
                                // The dialog path is taken as soon as any one of serial, batch or
                                // drawing number tracking is set to LagerPlusVerkauf. Otherwise
                                // the whole remainder is booked in one call.
                                if( ( Auftrag.Technologie.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf ) ||
                                    ( Auftrag.Technologie.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf ) ||
                                    ( Auftrag.Technologie.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf ) )
                                {
                                    // Serial, batch or drawing-number tracked articles need the
                                    // storage dialog. After each pass the remaining quantity is
                                    // recomputed from the main position. The loop ends once
                                    // everything is stored or the user declines another pass.
                                    do
                                    {
                                        // The dialog receives the current remainder and does the
                                        // booking itself. Afterwards the remainder is read back
                                        // from the main position's updated values.
                                        using( EinlagerungsDialog eD = new EinlagerungsDialog( Auftrag,einzulagern ) )
                                        {
                                            eD.ShowDialog( Parent ?? ZephirBaseForm4.MainWindow );

                                            einzulagern = haupt.IstMenge + haupt.Mehrarbeit - haupt.Eingelagert;
                                        }

                                        // Example: 65 remain and the dialog stores 65, which
                                        // leaves 0, so the loop ends without asking. If it stores
                                        // 40 instead, 25 remain and the user is asked whether to
                                        // open the dialog again.
                                        if( einzulagern.Wert <= 0 )
                                        {
                                            break;
                                        }
                                    } while( MessageBox.Show( Parent ?? ZephirBaseForm4.MainWindow, 
                                                              Sprachtools.Translate(
                                                                  "Es wurde noch nicht die gesamte Produktionsmenge" +
                                                                  " eingelagert.\r\nSoll der Einlagerungsdialog" +
                                                                  " erneut geöffnet " +
                                                                  "werden?" ),
                                                              Sprachtools.Translate(
                                                                  "{0} fertigstellen", Auftrag.VolleNummer ),
                                                              MessageBoxButtons.YesNo,
                                                              MessageBoxIcon.Question ) == DialogResult.Yes );
                                }
                                else
                                {
                                    // Books the full remainder at the main position's own storage
                                    // location in one step, with false as the last argument.
                                    haupt.Einlagern( einzulagern, haupt.Lagerplatz, false );
                                }
                            }
                            catch
                            {
                                throw;
                            }

                            // Set after either storage path, so the changed Eingelagert value is
                            // saved with the order.
                            haupt.SetModified();
                        }


                        // The completion date comes from the connection's GetDateTime rather than
                        // from the local clock.
                        Auftrag.FertiggestelltAm =
                            new ZephirDate( User.Current.Datenbankverbindung.GetDateTime() );

                        // The progress bar has no owner. It is disposed after the status change
                        // and again in the outer finally, which covers exits through exceptions.
                        ProgressDialogAsync.StartProgressbar( null, 
                                                              Sprachtools.Translate( "{0} wird abgeschlossen...",
                                                                                     Auftrag.VolleNummer ) );

                        // The status change runs inside the open transaction, so a later rollback
                        // also covers it.
                        FAStatiChanger.Eingesteuert2Abgeschlossen( Auftrag );

                        // The document assignment is reduced only when the actual quantity falls
                        // short of the target.
                        if( Auftrag.Sollmenge > haupt.IstMenge )
                        {
                            Auftrag.UpdateBelegZuordnung( haupt.IstMenge );
                        }

                        ProgressDialogAsync.DisposeProgressbar();

                        // Archiving runs after the status change above. Archivieren only acts on
                        // status Abgeschlossen and would otherwise just show its notice.
                        if( dlg.Archivieren )
                        {
                            Archivieren( Auftrag );
                        }

                        Auftrag.SetModified();
                        // Saves the order with its completion date, status and changed main
                        // position before the commit.
                        Auftrag.Save();

                        // The only commit in this method. True is returned only after it succeeds.
                        conn.Commit();

                        return true;
                    }
                }

                // Reached when the completion dialog is not confirmed with OK. The transaction
                // begun above is rolled back and false is returned.
                conn.Rollback();
                return false;
            }
            catch( Exception ex )
            {
                // Every exception in the try block ends here, including the missing pre-costing
                // check, faulty first or last positions and storage errors. The exception is shown
                // as a notification instead of being rethrown.
                conn.Rollback();
                ZephirEvents.Notification( ex );
                return false;
            }
            finally
            {
                // The progress bar is disposed here as well, so an exception during the status
                // change still closes it.
                ProgressDialogAsync.DisposeProgressbar();
                // Runs on every exit of the method, after the progress bar is disposed.
                Auftrag.LeaveEditmode();
            }
        }


        /// <summary>
        /// Only completed orders are archived. Any other status only shows a notice.
        /// </summary>
        public static void Archivieren( Fertigungsauftrag Auftrag )
        {
            // The parameter name in the exception is lower case, unlike the actual parameter name.
            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            if( Auftrag.Status != FertigungsauftragStatus.Abgeschlossen )
            {
                MessageBox.Show( ZephirBaseForm4.MainWindow, 
                                 Sprachtools.Translate( "Nur abgeschlossene Aufträge können archiviert werden." ),
                                 Sprachtools.S_Hinweis,
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Information );
                return;
            }

            // Reached only for completed orders. The actual archiving is done by the order object
            // itself.
            Auftrag.Archivieren();
        }


        /// <summary>
        /// Withdraws a released order: it asks about sub-orders, changes the status, asks for
        /// confirmation, then deletes scheduling and disposition and saves. It returns false only
        /// when the user declines the confirmation, and exceptions from any step propagate to the
        /// caller because there is no catch.
        /// </summary>
        public static bool Aussteuern( Fertigungsauftrag Auftrag, bool Automatisch )
        {
            try
            {
                // The flag stays set for the whole withdrawal and is reset in the finally block on
                // every exit.
                Auftrag.CacheEigenleistungen = true;

                // The order is checked for null only after CacheEigenleistungen has been set. A
                // null order therefore fails earlier, in the finally block, or on that first line.
                if( Auftrag == null )
                {
                    throw new ArgumentNullException( "auftrag" );
                }

                bool unterAufträgeAussteuern = false;

                // The question is asked only when sub-orders exist. Otherwise
                // unterAufträgeAussteuern stays false and only this order changes status.
                if( Auftrag.UnterAufträge.Count != 0 )
                {
                    unterAufträgeAussteuern =
                        MessageBox.Show( ZephirBaseForm4.MainWindow,
                                         Sprachtools.Translate( "Möchten Sie auch die Unteraufträge aussteuern?" ),
                                         Sprachtools.Translate( "Unteraufträge aussteuern" ),
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Question ) == DialogResult.Yes;
                }

                // The status changes before the confirmation. When the user declines, the change
                // is undone and false is returned.
                FAStatiChanger.Eingesteuert2Ausgesteuert( Auftrag, unterAufträgeAussteuern );

                if( Automatisch ||
                    MessageBox.Show( ZephirBaseForm4.MainWindow,
                                     Sprachtools.Translate(
                                         "Die Terminierung und Disponierung für diesen Auftrag werden gelöscht." +
                                         "\n\r" +
                                         "Soll trotzdem ausgesteuert werden?" ),
                                     Sprachtools.Translate( "Terminierung/Disponierung löschen" ),
                                     MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    // Terminierung löschen
                    if( Auftrag.Grobterminiert )
                    {
                        LöscheGrobterminierung( Auftrag );
                    }
                    else if( Auftrag.KwTerminiert )
                    {
                        LöscheKwterminierung( Auftrag );
                    }

                    // A simulated order is unplanned with false as the first argument, and its
                    // sub-orders are reset afterwards.
                    if( Auftrag.Simuliert )
                    {
                        Ausplaner.Ausplanen( false, Auftrag );
                        Auftrag.ResetUnteraufträge();
                    }

                    // Disposition löschen
                    if( Auftrag.Disponiert )
                    {
                        Auftrag.DispoLöschenMitAbfrage();
                    }
                }
                else
                {
                    FAStatiChanger.Ausgesteuert2Eingesteuert( Auftrag, unterAufträgeAussteuern );
                    return false;
                }

                // Saved only on the confirmed path. The declined path has already returned after
                // reverting the status.
                Auftrag.Save();
            }
            finally
            {
                Auftrag.CacheEigenleistungen = false;
            }

            return true;
        }


        /// <summary>
        /// Withdraws a sample order without questions. Sub-orders are always withdrawn too when any
        /// exist.
        /// </summary>
        public static bool AussteuernMusterFA( Fertigungsauftrag Auftrag )
        {
            // Unlike Aussteuern, this path deletes no rough or week scheduling, and any exception
            // is caught and shown in an error box, giving false.
            try
            {
                Auftrag.CacheEigenleistungen = true;

                if( Auftrag == null )
                {
                    // The argument passed here is a translated message, not a parameter name.
                    throw new ArgumentNullException( Sprachtools.Translate(
                                                         "Der Fertigungsauftrag darf nicht NULL sein." ) );
                }

                bool unteraufträgeAussteuern;

                unteraufträgeAussteuern = Auftrag.UnterAufträge.Count != 0;

                // Sub-orders are included whenever any exist, so no question is asked.
                FAStatiChanger.Eingesteuert2Ausgesteuert( Auftrag, unteraufträgeAussteuern );

                // Terminierung löschen
                if( Auftrag.Simuliert )
                {
                    Ausplaner.Ausplanen( false, Auftrag );
                    Auftrag.ResetUnteraufträge();
                }

                // Disposition löschen
                if( Auftrag.Disponiert )
                {
                    Auftrag.DispoLöschenMitAbfrage();
                }

                // Reached only if status change, unplanning and disposition deletion all succeed.
                // An exception in Save also leads to the error box and false.
                Auftrag.Save();
            }
            catch( Exception ex )
            {
                MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Es ist ein Fehler aufgetreten:\n" ) + ex.Message,
                                 Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error );

                return false;
            }
            finally
            {
                Auftrag.CacheEigenleistungen = false;
            }

            return true;
        }


        /// <summary>
        /// Completes an order without asking the user except for number assignment. The actual
        /// quantities are derived from the good quantity of the last operation. Sub-orders in
        /// status Eingesteuert are completed first, each in its own call.
        /// </summary>
        public static bool AutoAbschliessen( Fertigungsauftrag Auftrag, bool Archivieren, bool SelbstAbschließen, bool Terminal = false )
        {
            // The connection is read once. The catch rolls back on it, and the sub-order
            // completions above the transaction use the same shared connection.
            var conn = User.Current.Datenbankverbindung;

            try
            {
                // Both positions are checked before sub-orders are completed and before any
                // pre-costing is created, so a faulty order leaves its sub-orders untouched.
                FertigungsauftragPosition haupt = Auftrag.HauptPosition;
                FertigungsauftragPosition letzte = Auftrag.LetztePosition;

                if( ( haupt == null ) || ( letzte == null ) )
                    throw new Exception( Sprachtools.Translate(
                                             "Erste oder letzte Fertigungsauftragposition sind fehlerhaft." ) );

                if( Auftrag.UnterAufträge.Count != 0 )
                {
                    foreach( Fertigungsauftrag unter in Auftrag.UnterAufträge )
                    {
                        if( unter.Status == FertigungsauftragStatus.Eingesteuert )
                        {
                            // Sub-orders go through the interactive Abschliessen with Automatisch
                            // true and the main window as parent, so their dialog defaults decide
                            // the details. Their results are not checked.
                            Abschliessen( unter, ZephirBaseForm4.MainWindow, true );
                        }
                    }
                }


                // A missing pre-costing is created silently. If creation fails the order is still
                // completed.
                if( Auftrag.Vorkalkulation == null )
                {
                    PPS.Planung.Technologien.Kalkulation.Kalkulation kalk =
                        KalkulationForm.CreateKalkulation( Auftrag, Auftrag.MengeGesamt, Auftrag.Technologie,
                                                           Auftrag.AusschussNachProduktionsmenge, new System.Text.StringBuilder() );

                    // On failure the order keeps no pre-costing, and completion still continues.
                    // Nothing here saves the order yet, because the final Save does that.
                    if( kalk != null && kalk.ID.IsValidID() )
                    {
                        Auftrag.Technologie.AktKalkulation = kalk;
                        Auftrag.VorkalkulationID = kalk.ID;
                        PPS.Planung.Technologien.Kalkulation.Kalkulation.SetAktuelleKalkulation( kalk.ID,
                                                                                                  Auftrag.Technologie.ID );
                    }
                }

                // Edit mode is taken right before the transaction. Whether it is released at the
                // end depends on SelbstAbschließen.
                Auftrag.QueryEditmode();
                conn.BeginTransaction();

                ArrayList MeldungCollection = new ArrayList();

                try
                {
                    Artikel.CacheDataFromDB = true;

                    // The matrix is built from the order's current positions. Its result is used
                    // as a lookup of target quantities only, and the matrix itself stores nothing.
                    FertigungsauftragsMatrix mat = new FertigungsauftragsMatrix( Auftrag );
                    // The target quantities are computed backwards from the good quantity of the
                    // last operation without being saved. The hashtable is keyed by position ID,
                    // and every lookup below casts its entry to WertEinheit.
                    Hashtable soll = mat.BerechneSollMengenRückwärtsOhneSpeichern( Auftrag.LetztePosition.Gutmenge,
                                                                                   true,
                                                                                   Auftrag.AusschussNachProduktionsmenge );

                    // Example: target 100 and good quantity 92 book a difference of 8. A good
                    // quantity of 105 gives -5, which becomes 0 in the position's target unit.
                    foreach( FertigungsauftragPosition pos in Auftrag.GetDirekteAGPositionen() )
                    {
                        // Each operation is topped up by the difference between its target and its
                        // good quantity. A negative difference is clamped to zero, so no quantity
                        // is ever booked backwards.
                        pos.BDEIstSollAbgleich( false,
                                                ( (WertEinheit)soll[pos.ID] ).Wert - pos.Gutmenge.Wert < 0
                                                    ? new WertEinheit( 0, pos.SollMenge.AktEinheit )
                                                    : (WertEinheit)soll[pos.ID] - pos.Gutmenge );
                    }

                    //Restmenge besser verteilen in Matrix
                    for( int i = Auftrag.HauptPosition.UnterPositionen.Count - 1; i >= 0; i-- )
                    {
                        // The last sub-position is excluded. It already holds the good quantity
                        // from which all target quantities were computed backwards.
                        if( i != Auftrag.HauptPosition.UnterPositionen.Count - 1 ) //ganz letzte pos nicht abgleichen
                        {
                            FertigungsauftragPosition ag = (FertigungsauftragPosition)Auftrag.HauptPosition
                                                                                             .UnterPositionen[i];

                            // The operation is balanced with the same clamped difference between
                            // its computed target and its good quantity, and any unmet conditions
                            // are added to MeldungCollection.
                            ag.IstSollAbgleich( true, MeldungCollection,
                                                ( (WertEinheit)soll[ag.ID] ).Wert - ag.Gutmenge.Wert < 0
                                                    ? new WertEinheit( 0, ag.SollMenge.AktEinheit )
                                                    : (WertEinheit)soll[ag.ID] - ag.Gutmenge, false, false, true, true, false );

                            // Each child of the operation is visited, but only material and
                            // technology children are balanced.
                            foreach( FertigungsauftragPosition fap in ag.GetPositionen() )
                            {
                                // This check reads the operation's status, not the sub-position's.
                                // Material and technology sub-positions are balanced only while
                                // their operation is not finished.
                                if( ag.Status != (int)( ArbeitsgangStatus.Fertiggestellt ) )
                                {
                                    if( fap.Typ == FAPositionsTyp.Material ||
                                        fap.Typ == FAPositionsTyp.Technologie )
                                    {
                                        // The child receives its operation's difference,
                                        // soll[ag.ID] minus ag.Gutmenge, not a difference of its
                                        // own. The automatic removal setting of the PPS setup is
                                        // passed through.
                                        fap.IstSollAbgleich( false, MeldungCollection, ( (WertEinheit)soll[ag.ID] ).Wert - ag.Gutmenge.Wert < 0
                                                                  ? new WertEinheit( 0, ag.SollMenge.AktEinheit )
                                                                  : (WertEinheit)soll[ag.ID] - ag.Gutmenge,
                                                             PPSEinrichtung.GetEinrichtung().AutomatischAuslagernBeiBDE, true, false, true, false );
                                    }
                                }
                            }
                        }
                    }


                    // The loop stops before index 0, because the first operation has no
                    // predecessor to take scrap from. The inner loop still covers index 0 as a
                    // predecessor.
                    for( int i = Auftrag.HauptPosition.UnterPositionen.Count - 1; i > 0; i-- )
                    {
                        FertigungsauftragPosition ag = (FertigungsauftragPosition)Auftrag.HauptPosition
                                                                                         .UnterPositionen[i];

                        // Only operations that report positive scrap push quantities onto their
                        // predecessors.
                        if( ag.Ausschuss.Wert > 0 )
                        {
                            for( int j = i - 1; j >= 0; j-- )
                            {
                                FertigungsauftragPosition p = (FertigungsauftragPosition)Auftrag.HauptPosition
                                                   .UnterPositionen[j];

                                // Each earlier operation gets scrap from this later one scaled by
                                // their target ratio and rounded up. Example: p.SollMenge 120,
                                // ag.SollMenge 100, ag.Ausschuss 7 gives 120/100*7 = 8.4, which
                                // rounds up to 9.
                                WertEinheit neu = p.SollMenge.Wert / ag.SollMenge.Wert * ag.Ausschuss;
                                // Rounds up to whole units, so any fractional share of scrap adds
                                // a full unit to the predecessor.
                                neu.Wert = Math.Ceiling(neu.Wert);
                                // Adding (target + rounded scrap - current actual) to IstMenge
                                // makes the actual quantity exactly target plus scrap. The earlier
                                // actual value is replaced, not accumulated. An operation that
                                // precedes several scrap-reporting operations ends with the value
                                // from the nearest one, because the outer loop runs from the end
                                // towards the start.
                                p.IstMenge += new WertEinheit( ( (WertEinheit)soll[p.ID] ).Wert + neu.Wert - p.IstMenge.Wert,
                                                               p.IstMenge.AktEinheit );

                                // Marks each changed predecessor so the save at the end persists
                                // the recomputed actual quantity.
                                p.SetModified();
                            }
                        }
                    }
                }
                finally
                {
                    // Resets the article cache even when the matrix or balancing throws. The
                    // exception then goes on to the outer catch, which rolls back.
                    Artikel.CacheDataFromDB = false;
                }

                // The notice names the order number, so messages from several automatically
                // completed orders stay apart. Any message rolls back the whole completion.
                if( MeldungCollection.Count != 0 )
                {
                    ZephirEvents.BeginCacheEvents();

                    ZephirEvents.Notification( Sprachtools.Translate(
                                                   "{0}: Es sind einige Bedingungen noch nicht erfüllt um alle " +
                                                   "Positionen abzugleichen:", Auftrag.VolleNummer ) );
                    ZephirEvents.Notification( Sprachtools.Translate( "\n" ) );

                    foreach( object o in MeldungCollection )
                    {
                        ZephirEvents.Notification( (string)o );
                        ZephirEvents.Notification( Sprachtools.Translate( "\n" ) );
                    }

                    ZephirEvents.EndCacheEvents( ZephirBaseForm4.MainWindow );
                    // After the rollback, edit mode is released only when SelbstAbschließen is
                    // false.
                    conn.Rollback();
                    return false;
                }

                // Copies the last operation's totals onto the main position as in Abschliessen.
                // Each value is converted to the main target unit after its assignment, and the
                // combined result is then corrected.
                haupt.IstMenge = letzte.IstMenge;
                haupt.IstMenge.ConvertTo( haupt.SollMenge.AktEinheit );
                haupt.Mehrarbeit = letzte.Mehrarbeit;
                haupt.Mehrarbeit.ConvertTo( haupt.SollMenge.AktEinheit );
                haupt.Ausschuss = letzte.Ausschuss;
                haupt.Ausschuss.ConvertTo( haupt.SollMenge.AktEinheit );
                haupt.Nacharbeit = letzte.Nacharbeit;
                haupt.Nacharbeit.ConvertTo( haupt.SollMenge.AktEinheit );
                haupt.KorrigiereIstUndMehrMenge();
                haupt.SetModified();

                
                // The same remainder formula as in Abschliessen: actual plus extra minus already
                // stored. For example, 50 + 0 - 50 gives 0 and nothing is stored.
                var einzulagern = haupt.IstMenge + haupt.Mehrarbeit - haupt.Eingelagert;

                // Goods are stored only when one of the two automatic storage settings is on.
                if( PPSEinrichtung.GetEinrichtung().AutomatischEinlagernBDE || PPSEinrichtung.GetEinrichtung().AutomatischEinlagern )
                {
                    // Stock keeping and a positive remainder are both required. Either setup flag
                    // alone is enough to reach this check.
                    if( Auftrag.Technologie.BasisArtikel.Bestandführung && 
                        einzulagern.Wert > 0)
                    {
                        try
                        {
                            if( ( Auftrag.Technologie.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf ) ||
                                ( Auftrag.Technologie.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf ) ||
                                ( Auftrag.Technologie.BasisArtikel.ZeichnungsNrVerw ==
                                  ZeichnungsNrVerw.LagerPlusVerkauf ) )
                            {
                                // The proposal is set before the dialog opens, so the number
                                // assignment dialog can offer the remainder.
                                haupt.EinlagerVorschlag = einzulagern;

                                using( NummernvergabeDialog nd = new NummernvergabeDialog( haupt ) )
                                {
                                    // If the dialog is not confirmed, nothing is stored, but
                                    // completion still continues to the status change and commit.
                                    if( nd.ShowDialog( ZephirBaseForm4.MainWindow ) == DialogResult.OK )
                                    {
                                        // Only the first stored part may show messages, so several
                                        // number sets do not produce repeated notices.
                                        bool messages = true;
                                        foreach( NummernvergabeMenge gemacht in nd.Nummernliste )
                                        {
                                            // Each number set's quantity is taken in the main
                                            // position's target unit.
                                            WertEinheit einzulagernTeil = new WertEinheit( gemacht.Menge,
                                                                                           haupt.SollMenge.AktEinheit );

                                            // Stores one part with its serial, batch, drawing
                                            // number and version. The Terminal flag from the
                                            // caller is passed through.
                                            haupt.ProduktEinlagern( einzulagernTeil, gemacht.Serial, gemacht.Charge,
                                                                    gemacht.Zeichnungsnummer, gemacht.Version, messages, Terminal );

                                            messages = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without number tracking, the whole remainder is booked at the
                                // main position's storage location. Terminal is passed where
                                // Abschliessen passes false.
                                haupt.Einlagern( einzulagern, haupt.Lagerplatz, Terminal );
                            }
                        }
                        catch
                        {
                            throw;
                        }

                        haupt.SetModified();
                    }
                }


                // The progress bar starts before the completion date and status are set, and the
                // finally block disposes it.
                ProgressDialogAsync.StartProgressbar( null, 
                                                      Sprachtools.Translate( "{0} wird abgeschlossen...",
                                                                             Auftrag.VolleNummer ) );

                Auftrag.FertiggestelltAm =
                    new ZephirDate( User.Current.Datenbankverbindung.GetDateTime() );

                // The status change runs inside the transaction after storage, so a failure here
                // also rolls back the storage bookings.
                FAStatiChanger.Eingesteuert2Abgeschlossen( Auftrag );

                if( Archivieren )
                {
                    // The bool parameter Archivieren hides the static method of the same name, so
                    // the call must be qualified with the class name. The method only archives
                    // completed orders, which is why it follows the status change.
                    FertigungsauftragAktionen.Archivieren( Auftrag );
                }

                Auftrag.SetModified();
                Auftrag.Save();

                // The only commit. The order counts as completed only if the save and the commit
                // both succeed.
                conn.Commit();
                return true;
            }
            catch( Exception ex )
            {
                conn.Rollback();
                ZephirEvents.Notification( ex );
                return false;
            }
            finally
            {
                // Disposed on every exit, including exits before the progress bar was started.
                ProgressDialogAsync.DisposeProgressbar();
                // When the caller completes the order itself, edit mode stays held for that
                // caller.
                if( !SelbstAbschließen )
                {
                    Auftrag.LeaveEditmode();
                }
            }
        }

        #region Disposition

        /// <summary>
        /// Checks for null and then hands over to the order's own disposition. BAutoDispo is passed
        /// through, and the order's result is returned.
        /// </summary>
        public static bool Disponieren( Fertigungsauftrag Auftrag, bool BAutoDispo )
        {
            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            return Auftrag.Disponieren( BAutoDispo );
        }


        /// <summary>
        /// Checks for null and then lets the order delete its disposition through its own method.
        /// </summary>
        public static void DispositionLöschen( Fertigungsauftrag Auftrag )
        {
            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            Auftrag.DispoLöschenMitAbfrage();
        }

        #endregion

        /// <summary>
        /// Releases an order. After the prechecks it takes edit mode, shows the release dialog,
        /// checks resources and the pre-costing, schedules, disposes, checks printing, storage
        /// areas and serial quantities, changes the status and then stamps and saves. Every early
        /// return leaves the status unchanged, exceptions are rethrown, and the finally block
        /// resets the cache flag and leaves edit mode.
        /// </summary>
        public static void Einsteuern( Fertigungsauftrag Auftrag )
        {
            try
            {
                Auftrag.CacheEigenleistungen = true;

                if( Auftrag == null )
                {
                    throw new ArgumentNullException( "auftrag" );
                }

                // This runs before every prompt, so it is the first check on the order after the
                // null test.
                Auftrag.AbbruchBeiEinheitenkonflikt();

                // An order whose target plus additional quantity is zero continues only after
                // confirmation.
                if( ( Auftrag.Sollmenge.Wert + Auftrag.Zusatzmenge.Wert == 0 ) &&
                    ( MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Sollmenge ist 0.\nFortfahren?" ), 
                                       Sprachtools.S_Warnung,
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No ) )
                {
                    return;
                }

                // A non-empty precheck message ends release before edit mode is taken.
                string voraussetzungen = Auftrag.EinsteuernPreCheck();
                // Example: an empty string passes, and any text is shown as a notification and
                // ends release with no further dialogs.
                if( voraussetzungen.Length > 0 )
                {
                    ZephirEvents.Notification( voraussetzungen );
                    return;
                }

                // Taken only after the prechecks pass. From here on the finally block's
                // LeaveEditmode matches it.
                Auftrag.QueryEditmode();

                // A last operation done externally, combined with a non-zero completion strategy
                // setting, only produces this notice. Release continues afterwards.
                if( Auftrag.LetztePosition.IstFremdfertigung && PPSEinrichtung.GetEinrichtung().PPSEinrichtungFertigstellenStrategie != 0 )
                {
                    MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Der Fertigungsauftrag {0} hat den letzten Arbeitsgang als Fremdleistung, somit kann er nicht automatisch abgeschlossen werden."+
                                                                        "\nBitte schließen Sie ihn nach dem Wareneingang manuell ab.", Auftrag.VolleNummer), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // Cancel ends release. The dialog's Terminierung, Disposition and
                // UnterAuftägeEinsteurn values steer the steps below.
                using( EinsteuernDialog dlg = new EinsteuernDialog( Auftrag ) )
                {
                    if( dlg.ShowDialog( ZephirBaseForm4.MainWindow ) == DialogResult.Cancel )
                    {
                        return;
                    }

                    // A sample order that already has stored goods is treated as a normal order
                    // from now on.
                    if( Auftrag.IstMuster && Auftrag.HauptPosition.Eingelagert.Wert != 0 )
                    {
                        Auftrag.IstMuster = false; //nicht mehr als Muster behandeln, kann wie normaler FA eingesteuert und dann auch ausgesteuert werden
                    }

                    // A non-empty text from the resource check opens a warning window. Anything
                    // other than OK cancels release.
                    string meldung = Auftrag.RessourcenArchiviert( Fertigungsauftrag.EINSTEUERN );

                    if( meldung != "" )
                    {
                        using( TerminalEventLogWindow WarnungsDialog =
                            new TerminalEventLogWindow( meldung, Sprachtools.Translate( "Fertigungsauftrag einsteuern" ),
                                                        Sprachtools.Translate( "Einsteuern abbrechen" ) ) )
                        {
                            WarnungsDialog.Text = Sprachtools.Translate( "Ressourcen - Warnung" );
                            if( WarnungsDialog.ShowDialog( ZephirBaseForm4.MainWindow ) != DialogResult.OK )
                            {
                                return;
                            }
                        }
                    }

                    // Asked only when a pre-costing exists and the order is flagged as having a
                    // changed technology. The flag is cleared after VorKalkulieren even if that
                    // call returns false.
                    if( Auftrag.Vorkalkulation != null && Auftrag.TechnologieGeändertWarnung )
                    {
                        if( MessageBox.Show( ZephirBaseForm4.MainWindow,
                                             Sprachtools.Translate(
                                                 "Seit dem Erstellen der Vorkalkulation wurde die Technologie dieses Fertigungsauftrags geändert.\r\nVor- und Nachkalkulation beziehen sich jedoch noch auf die alten Angaben.\r\nSoll jetzt eine neue Vorkalkulation mit den aktuellen Werten erstellt werden?\r\n",
                                                 Auftrag.MengeGesamt.ToString( "n" +
                                                     ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString() ) ),
                                             Sprachtools.Translate( "Vorkalkulation nicht aktuell" ),
                                             MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Question ) == DialogResult.Yes )
                        {
                            VorKalkulieren( Auftrag, Auftrag.MengeGesamt );
                            Auftrag.TechnologieGeändertWarnung = false;
                        }
                    }

                    KalkMengenStaffel KalkStaffel = null;
                    // A valid pre-costing must contain a tier for exactly the total quantity.
                    // Otherwise a new automatic pre-costing is needed, or release is cancelled.
                    if( Auftrag.Vorkalkulation != null && Auftrag.Vorkalkulation.Status )
                    {
                        foreach( KalkMengenStaffel s in Auftrag.Vorkalkulation.KalkulationCollection )
                        {
                            // The tier must match the total quantity exactly. Example: tiers for
                            // 50 and 100 with an order of 120 find none. A pre-costing whose
                            // Status is false skips the search and leaves KalkStaffel null, which
                            // leads straight to a new automatic pre-costing.
                            if( s.MengeAb == Auftrag.MengeGesamt )
                            {
                                KalkStaffel = s;
                                break;
                            }
                        }

                        if( KalkStaffel == null )
                        {
                            if( MessageBox.Show( ZephirBaseForm4.MainWindow,
                                                 Sprachtools.Translate(
                                                     "Die manuelle Vorkalkulation enthält keine Staffel der Größe {0}.\r\nSoll stattdessen eine automatische Vorkalkulation angelegt werden?\r\n(Nein = Einsteuern abbrechen)",
                                                     Auftrag.MengeGesamt.ToString( "n" +
                                                         ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString() ) ),
                                                 Sprachtools.Translate( "Falsche Staffelgröße" ),
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Question ) == DialogResult.No )
                            {
                                return;
                            }
                        }
                    }

                    // A new automatic pre-costing is created when there is no matching tier. Its
                    // failure cancels release.
                    if( KalkStaffel == null && !VorKalkulieren( Auftrag, Auftrag.MengeGesamt ) )
                    {
                        return;
                    }

                    //terminieren
                    if( dlg.Terminierung == EinsteuernVoreinstellung.automatisch )
                    {
                        // The holiday cache is reset so that automatic forward scheduling uses the
                        // current calendar.
                        Betriebskalender.Betriebskalendar.Betriebskalendar.ResetFeiertagsCache();
                        // The order is passed by ref, so the planner may replace the instance that
                        // the rest of this method works on.
                        Einplaner einplaner = new Einplaner( ref Auftrag, Planungstyp.vorwärts, PPSEinrichtung.GetEinrichtung().Materialplanungstyp,
                                                             Auftrag.WunschStart.Date, false,
                                                             PPSEinrichtung.GetEinrichtung().UnteraufträgeTerminieren, false, true);
                        einplaner.EinplanungStarten();
                    }
                    else if( dlg.Terminierung == EinsteuernVoreinstellung.manuell )
                    {
                        Planen( Auftrag );
                    }

                    //disponieren
                    if( dlg.Disposition == EinsteuernVoreinstellung.automatisch ) //autodispo
                    {
                        // A false result ends release before any status change.
                        if( !Auftrag.Disponieren( true ) ) return;
                    }
                    else if( dlg.Disposition == EinsteuernVoreinstellung.manuell ) //dispoplantafel
                    {
                        //plantafel anzeigen
                        if( !Auftrag.Disponieren( true ) ) return;
                        // In manual mode the automatic disposition runs first and the call with
                        // false runs second. A false from either ends release.
                        if( !Auftrag.Disponieren( false ) ) return;
                    }

                    // Unprinted documents only need confirmation. No means release stops here.
                    if( !Auftrag.AllesGedruckt )
                    {
                        if( MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Es wurden noch nicht alle Auftragsdokumente gedruckt.\nFortfahren?" ),
                                             Sprachtools.S_Warnung,
                                             MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No )
                        {
                            return;
                        }
                    }


                    // Each of the two checks ends release with a notice if it fails. The order is
                    // not saved on these paths.
                    if( !Auftrag.LagerbereicheÜberprüfen() )
                    {
                        MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Bitte geben Sie für alle Baugruppen einen Lagerbereich an."),
                            Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if( !Auftrag.SeriennrMengenÜberprüfen() )
                    {
                        MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate(
                                                         "Bitte geben Sie für alle seriennummerpflichtigen Baugruppen eine Seriennummermenge ein\nund überprüfen Sie dass die Seriennummermenge ein Teiler der Eigenfertigungsmenge ist." ),
                                         Sprachtools.S_Hinweis,
                                         MessageBoxButtons.OK, MessageBoxIcon.Information );
                        return;
                    }

                    // Each status has its own transition to Eingesteuert. Orders in any other
                    // status keep their status but still receive the timestamp.
                    if( Auftrag.Status == FertigungsauftragStatus.Ausgesteuert ) //ausgesteuert
                    {
                        // Unlike the three branches below, the result of this transition is not
                        // tested.
                        FAStatiChanger.Ausgesteuert2Eingesteuert( Auftrag, dlg.UnterAuftägeEinsteurn ); //Eingesteuert   
                    }
                    else if( Auftrag.Status == FertigungsauftragStatus.Erstellt ) //erstellt
                    {
                        if( !FAStatiChanger.Erstellt2Eingesteuert( Auftrag, dlg.UnterAuftägeEinsteurn ) )
                            return; //eingesteuert
                    }
                    else if( Auftrag.Status == FertigungsauftragStatus.Terminiert ) //terminiert
                    {
                        if( !FAStatiChanger.Terminiert2Eingesteuert( Auftrag, dlg.UnterAuftägeEinsteurn ) )
                            return;
                    }
                    else if( Auftrag.Status == FertigungsauftragStatus.Disponiert ) //disponiert 
                    {
                        if( !FAStatiChanger.Disponiert2Eingesteuert( Auftrag, dlg.UnterAuftägeEinsteurn ) )
                            return;
                    }
                }

                //Zeitstempel setzen und in DB speichern
                Auftrag.EingesteuertAm =
                    new ZephirDate( User.Current.Datenbankverbindung.GetDateTime() );

                // Saves the timestamp and any state changed above, such as IstMuster. The
                // rethrowing catch below lets any exception reach the caller after the finally
                // block runs.
                Auftrag.Save();
            }
            catch( Exception )
            {
                throw;
            }
            finally
            {
                Auftrag.CacheEigenleistungen = false;
                Auftrag.LeaveEditmode();
            }
        }


        /// <summary>
        /// Deletes all rough scheduling rows of the order. A null order raises
        /// NullReferenceException with a translated text, not ArgumentNullException.
        /// </summary>
        public static void LöscheGrobterminierung( Fertigungsauftrag Fa )
        {
            if( Fa == null )
                throw new NullReferenceException( Sprachtools.Translate( "Der Fertigungsauftrag darf nicht NULL sein." ) );

            try
            {
                // The order ID is concatenated into the statement. The deletion runs in its own
                // transaction on the shared connection.
                string nonquery = "DELETE FROM grobterminierungposition WHERE auftragid=" + Fa.ID;
                User.Current.Datenbankverbindung.BeginTransaction();

                User.Current.Datenbankverbindung.nonquery( nonquery );

                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                // Any failure, including one in BeginTransaction, is rolled back and replaced by a
                // generic message. The original exception text is not kept.
                throw new Exception( Sprachtools.Translate( "Einträge konnten nicht gelöscht werden." ) );
            }
        }


        /// <summary>
        /// Same pattern as LöscheGrobterminierung, but for the week scheduling rows of the order.
        /// </summary>
        public static void LöscheKwterminierung( Fertigungsauftrag Fa )
        {
            if( Fa == null )
                throw new NullReferenceException( Sprachtools.Translate( "Der Fertigungsauftrag darf nicht NULL sein." ) );

            try
            {
                // The order ID is concatenated into the statement, and the delete runs in its own
                // transaction on the shared connection.
                string nonquery = "DELETE FROM kwTerminierungPosition WHERE auftragid=" + Fa.ID;
                User.Current.Datenbankverbindung.BeginTransaction();

                User.Current.Datenbankverbindung.nonquery( nonquery );

                User.Current.Datenbankverbindung.Commit();
            }
            catch
            {
                User.Current.Datenbankverbindung.Rollback();
                throw new Exception( Sprachtools.Translate( "Einträge konnten nicht gelöscht werden." ) );
            }
        }


        public static void NeuErstellen( Fertigungsauftrag Auftrag )
        {
        }


        /// <summary>
        /// Opens the planning dialog and board for created orders. Simulated orders in another
        /// status are left alone without a notice, and all other orders get a notice. Any exception
        /// is shown in a message box and not rethrown.
        /// </summary>
        public static void Planen( Fertigungsauftrag AktAuftrag )
        {
            try
            {
                // Example: target 0 plus additional 0 asks for confirmation. No ends the method
                // before any dialog opens.
                if( ( AktAuftrag.Sollmenge.Wert + AktAuftrag.Zusatzmenge.Wert == 0 ) &&
                    ( MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Sollmenge ist 0.\nFortfahren?" ),
                                       Sprachtools.S_Warnung,
                                       MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No ) )
                {
                    return;
                }

                EinplanungDialog Dialog = null;

                if( AktAuftrag.Status == FertigungsauftragStatus.Erstellt )
                {
                    bool unteraufträgeTerminieren, dispositionAktualisieren, alteRBZverwenden;
                    // The dialog starts from the scheduling settings stored in the database for
                    // this order.
                    Fertigungsauftrag.GetTerminierungsEinstellungenAusDB( AktAuftrag.ID, out unteraufträgeTerminieren,
                                                                          out dispositionAktualisieren, out alteRBZverwenden );
                    
                    using( Dialog = new EinplanungDialog( AktAuftrag.WunschStart, AktAuftrag.WunschFertig, unteraufträgeTerminieren,
                                                          dispositionAktualisieren, alteRBZverwenden ) )
                    {
                        if( Dialog.ShowDialog( ZephirBaseForm4.MainWindow ) != DialogResult.OK )
                        {
                            return;
                        }

                        // A missing date ends planning with a notice even after OK.
                        if( Dialog.Datum == null )
                        {
                            ZephirEvents.Notification( Sprachtools.Translate( "Bitte geben sie ein Datum für die Terminierung an!" ) );
                            return;
                        }

                        // The first argument is false here, while Terminierung passes true for
                        // created orders. The order is passed by ref.
                        using( Plantafel pt = new Plantafel( false, ref AktAuftrag, Dialog.Typ, Dialog.MatTyp,
                                                             Dialog.Datum, Dialog.UnteraufträgeTerminieren,
                                                             Dialog.DispositionAktualisieren, Dialog.AlteRBZverwenden ) )
                        {
                            if( pt.ShowDialog( ZephirBaseForm4.MainWindow ) != DialogResult.Retry )
                            {
                                // Unless the board returns Retry, the status is reloaded from the
                                // database, because the board may have changed it there.
                                AktAuftrag.Status = new Fertigungsauftrag( AktAuftrag.ID ).Status;
                            }
                        }
                    }
                }
                else if( !AktAuftrag.Simuliert )
                {
                    ZephirEvents.Notification( Sprachtools.Translate( "Der Auftrag wurde nicht terminiert!" ) );
                }
            }
            catch( Exception ex )
            {
                MessageBox.Show( ZephirBaseForm4.MainWindow,
                                 Sprachtools.Translate( "Es ist ein Fehler aufgetreten.\n{0}", ex.Message ) );
            }
        }


        /// <summary>
        /// Non-interactive scheduling through a planning board that is constructed but not shown.
        /// Created orders use a fixed first argument of true, while simulated orders use
        /// NeuTerminieren from the caller.
        /// </summary>
        public static void Terminierung( bool NeuTerminieren, Fertigungsauftrag Auftrag, Planungstyp Typ,
                                         Materialplanungstyp MTyp, ZephirDate Datum,
                                         bool UnteraufträgeTerminieren, bool DispositionAktualisieren, bool AlteRBZverwenden)
        {
            // The zero-quantity prompt runs before the null checks, so a null order fails on this
            // line rather than with ArgumentNullException.
            if( ( Auftrag.Sollmenge.Wert + Auftrag.Zusatzmenge.Wert == 0 ) &&
                ( MessageBox.Show( ZephirBaseForm4.MainWindow, Sprachtools.Translate( "Sollmenge ist 0.\nFortfahren?" ), Sprachtools.S_Warnung,
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No ) )
            {
                return;
            }

            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            // A missing date is rejected before any planning board is built.
            if( Datum == null )
            {
                throw new ArgumentNullException( "datum" );
            }

            Plantafel pt = null;

            try
            {
                if( Auftrag.Status == FertigungsauftragStatus.Erstellt )
                {
                    pt = new Plantafel( true, ref Auftrag, Typ, MTyp, Datum, UnteraufträgeTerminieren,
                                       DispositionAktualisieren, AlteRBZverwenden );
                    // The status is reloaded because the planning board writes it itself.
                    Auftrag.Status = new Fertigungsauftrag( Auftrag.ID ).Status;
                }
                else if( Auftrag.Simuliert )
                {
                    // For an already simulated order the caller decides with NeuTerminieren, and
                    // the status is reloaded afterwards as in the created case.
                    pt = new Plantafel( NeuTerminieren, ref Auftrag, Typ, MTyp, Datum, UnteraufträgeTerminieren,
                                       DispositionAktualisieren, AlteRBZverwenden );
                    Auftrag.Status = new Fertigungsauftrag( Auftrag.ID ).Status;
                }
                else
                {
                    if( pt != null )
                    {
                        pt.Dispose();
                    }

                    // Orders that are neither created nor simulated get this notice and the method
                    // returns. The finally block still runs.
                    ZephirEvents.Notification( Sprachtools.Translate( "Der Auftrag wurde nicht terminiert!" ) );
                    return;
                }


                // The control station is shown only after successful scheduling, depending on a
                // setup flag.
                if( PPSEinrichtung.GetEinrichtung().LeitstandAnzeigenNachTerminierung )
                {
                    // The control station dialog is shown without an owner and disposed when
                    // closed.
                    using( var fls = new FLSFein() )
                    {
                        fls.ShowDialog();
                    }
                }
            }
            finally
            {
                // The planning board is disposed on every exit, including exceptions from the
                // status reload or the control station.
                if( pt != null )
                {
                    pt.Dispose();
                }
            }
        }


        /// <summary>
        /// Unplans only orders in status Terminiert. Any other status produces a notice and no
        /// change.
        /// </summary>
        public static void TerminierungLöschen( Fertigungsauftrag Auftrag )
        {
            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            if( Auftrag.Status == FertigungsauftragStatus.Terminiert )
            {
                Ausplaner.Ausplanen( false, Auftrag );
            }
            else
            {
                ZephirEvents.Notification( Sprachtools.Translate(
                                               "Der Auftrag muss den Status 'terminiert' besitzen damit die Disposition" +
                                               " gelöscht werden kann!" ) );
            }
        }


        /// <summary>
        /// Pre-costs all sub-orders recursively and collects messages. A null builder is replaced
        /// locally, so its messages are lost to the caller.
        /// </summary>
        public static void UnteraufträgeKalkulieren( Fertigungsauftrag Auftrag, StringBuilder Meldungen )
        {
            // A null builder is replaced here, so the recursion below still has somewhere to
            // write.
            if( Meldungen == null )
            {
                Meldungen = new StringBuilder();
            }

            if( Auftrag != null )
            {
                foreach( Fertigungsauftrag unterAuftrag in Auftrag.UnterAufträge )
                {
                    // Each sub-order gets its own builder for CreateKalkulation's warnings. It is
                    // appended to Meldungen only when a costing object was returned.
                    StringBuilder meldung = new StringBuilder();
                    // Every sub-order adds at least this header, so Meldungen is never empty after
                    // a call for an order that has sub-orders.
                    Meldungen.Append( unterAuftrag.VolleNummer + ":\r\n" );

                    // The tier and technology checks read the sub-order itself.
                    if( unterAuftrag.Vorkalkulation != null && unterAuftrag.TechnologieGeändertWarnung )
                    {
                        // This note is appended before the new costing is created, so it appears
                        // even if creation then fails.
                        Meldungen.Append( Sprachtools.Translate(
                                              "Die Technologie dieses Fertigungsauftrages wurde geändert. Es wurde" +
                                              " eine neue Vorkalkulation angelegt.\r\n" ) );
                    }

                    //überprüfen, ob vorhandene Vorkalkulation gültig ist
                    KalkMengenStaffel staffel = null;
                    // A missing tier only adds a note here. A new pre-costing is always created
                    // below either way.
                    if( unterAuftrag.Vorkalkulation != null && unterAuftrag.Vorkalkulation.Status )
                    {
                        foreach( KalkMengenStaffel s in unterAuftrag.Vorkalkulation.KalkulationCollection )
                        {
                            // Exact match only. Example: a sub-order total of 30 with tiers of 10
                            // and 50 yields the missing-tier note.
                            if( s.MengeAb == unterAuftrag.MengeGesamt )
                            {
                                staffel = s;
                                break;
                            }
                        }

                        if( staffel == null )
                        {
                            Meldungen.Append( Sprachtools.Translate(
                                                  "Die Vorkalkulation enthält keine Staffel der Größe {0}." +
                                                  " Es wurde eine neue Vorkalkulation angelegt.\r\n",
                                                  ( unterAuftrag.MengeGesamt ).ToString() ) );
                        }
                    }

                    PPS.Planung.Technologien.Kalkulation.Kalkulation kalk = null;
                    // A new pre-costing is created for every sub-order, whether or not an existing
                    // one has a matching tier.
                    kalk = KalkulationForm.CreateKalkulation( unterAuftrag, unterAuftrag.MengeGesamt,
                                                              unterAuftrag.Technologie,
                                                              unterAuftrag.AusschussNachProduktionsmenge,
                                                              meldung );

                    // A null costing adds a failure line and skips both saving and the recursion
                    // into this sub-order's own sub-orders.
                    if( kalk == null )
                    {
                        Meldungen.Append( Sprachtools.Translate(
                            "Der Fertigungsauftrag konnte nicht vorkalkuliert." ) + "\r\n\r\n" );
                    }
                    else
                    {
                        Meldungen.Append( meldung );
                        try
                        {
                            // With an invalid ID, nothing is saved and no success line is added,
                            // but the recursion below still runs.
                            if( kalk != null && kalk.ID.IsValidID() )
                            {
                                // Each sub-order's save has its own transaction, so a failure
                                // rolls back only that sub-order and the loop continues.
                                User.Current.Datenbankverbindung.BeginTransaction();

                                kalk.CheckPositionZumKalkulieren();
                                // All other costings of the technology are marked not current
                                // before this one is set active.
                                PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalksNotActual( unterAuftrag.Technologie );

                                kalk.Status = true;
                                kalk.SaveDateLastKalk();
                                kalk.Save();
                                // Edit mode on the costing is left after its save, before the
                                // sub-order is updated.
                                kalk.LeaveEditmode();

                                //aktuelle Kalkulation im Auftrag setzen:
                                unterAuftrag.Technologie.AktKalkulation = kalk;
                                unterAuftrag.VorkalkulationID = kalk.ID;
                                // The current costing is registered against the sub-order's
                                // technology ID.
                                PPS.Planung.Technologien.Kalkulation.Kalkulation.SetAktuelleKalkulation( kalk.ID, unterAuftrag.Technologie.ID );
                                unterAuftrag.SetModified();
                                // Clearing the flag before Save persists it with the new
                                // pre-costing ID.
                                unterAuftrag.TechnologieGeändertWarnung = false;

                                unterAuftrag.Save();

                                User.Current.Datenbankverbindung.Commit();

                                Meldungen.Append( Sprachtools.Translate(
                                    "Der Fertigungsauftrag wurde vorkalkuliert." ) + "\r\n\r\n" );
                            }
                        }
                        catch( Exception ex )
                        {
                            // The error text is appended to the shared builder. Processing goes on
                            // with the recursion and the next sub-order.
                            User.Current.Datenbankverbindung.Rollback();

                            Meldungen.Append( Sprachtools.Translate(
                                "Beim Speichern der Vorkalkulation ist ein Fehler aufgetreten:" ) + "\r\n" + ex.Message );
                        }

                        if( unterAuftrag.UnterAufträge.Count != 0 )
                        {
                            // Recursion happens only when the pre-costing object was created. A
                            // failed one skips that branch.
                            UnteraufträgeKalkulieren( unterAuftrag, Meldungen );
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Creates, activates and stores a pre-costing for the given quantity. Warnings need user
        /// consent, and a missing costing shows its errors. True only after a commit.
        /// </summary>
        public static bool VorKalkulieren( Fertigungsauftrag Auftrag, WertEinheit MengeGesamt)
        {
            // Collects warnings from the costing's creation. Their presence decides whether the
            // user must confirm below.
            StringBuilder meldung = new StringBuilder();
            PPS.Planung.Technologien.Kalkulation.Kalkulation kalk = KalkulationForm.CreateKalkulation( Auftrag, MengeGesamt,
                                                                                          Auftrag.Technologie,
                                                                                          Auftrag.AusschussNachProduktionsmenge,
                                                                                          meldung );

            // Warnings with a costing allow the user to go on or cancel. Without a costing, false
            // is always returned.
            if( meldung.Length > 0 || kalk == null )
            {
                if( kalk != null )
                {
                    using( TerminalEventLogWindow dlg =
                        new TerminalEventLogWindow( meldung.ToString(),
                                                    Sprachtools.Translate( "Fertigungsauftrag kalkulieren" ),
                                                    Sprachtools.Translate( "Kalkulation abbrechen" ) ) )
                    {
                        dlg.Text = Sprachtools.Translate( "Kalkulation - Warnung" );
                        if( dlg.ShowDialog( ZephirBaseForm4.MainWindow ) != DialogResult.OK )
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // Without a costing, the collected messages are shown as an error and false is
                    // returned. The finally block still pre-costs the sub-orders.
                    using( TerminalEventLogWindow dlg = new TerminalEventLogWindow( meldung.ToString() ) )
                    {
                        dlg.Text = Sprachtools.Translate(
                            "Fehler beim Kalkulieren aufgetreten! Kalkulation abgebrochen." );
                        dlg.ShowDialog( ZephirBaseForm4.MainWindow );
                        return false;
                    }
                }
            }

            try
            {
                // A costing with an invalid ID returns false at the end without any message to the
                // user.
                if( kalk != null && kalk.ID.IsValidID() )
                {
                    // Marking, activating and saving the costing and saving the order happen in
                    // one transaction, so a failure in any step undoes all of them.
                    User.Current.Datenbankverbindung.BeginTransaction();

                    //Überprüfen ob für alle AGs Preise gesetzt sind
                    kalk.CheckPositionZumKalkulieren();
                    // All other costings of the technology are marked not current before this one
                    // becomes active.
                    PPS.Planung.Technologien.Kalkulation.Kalkulation.SetKalksNotActual( Auftrag.Technologie );

                    kalk.Status = true;
                    kalk.SaveDateLastKalk();
                    kalk.Save();
                    kalk.LeaveEditmode();

                    //aktuelle Kalkulation im Auftrag setzen:
                    Auftrag.Technologie.AktKalkulation = kalk;
                    Auftrag.VorkalkulationID = kalk.ID;
                    PPS.Planung.Technologien.Kalkulation.Kalkulation.SetAktuelleKalkulation( kalk.ID, Auftrag.Technologie.ID );
                    Auftrag.SetModified();
                    // Cleared before Auftrag.Save, so the order no longer carries the
                    // changed-technology flag once the commit succeeds.
                    Auftrag.TechnologieGeändertWarnung = false;

                    Auftrag.Save();

                    // The commit comes before the return of true. The finally block runs
                    // afterwards, so sub-order pre-costing happens outside this transaction.
                    User.Current.Datenbankverbindung.Commit();

                    return true;
                }
                return false;
            }
            catch( Exception ex )
            {
                User.Current.Datenbankverbindung.Rollback();

                // The error text depends on status, because release cancels only for orders not
                // yet withdrawn or completed.
                if( Auftrag.Status == FertigungsauftragStatus.Ausgesteuert )
                {
                    ZephirEvents.Notification( ex.Message,
                                               Sprachtools.Translate(
                                                   "Fehler beim Kalkulieren aufgetreten!\r\nVersuchen Sie eine manuelle Vorkalkulation." ) );
                }
                else if( Auftrag.Status == FertigungsauftragStatus.Abgeschlossen )
                {
                    ZephirEvents.Notification( ex.Message,
                                               Sprachtools.Translate( "Fehler beim Kalkulieren aufgetreten!" ) );
                }
                else
                {
                    ZephirEvents.Notification( ex.Message,
                                               Sprachtools.Translate(
                                                   "Fehler beim Kalkulieren aufgetreten! Einsteuern abgebrochen.\r\nVersuchen Sie eine manuelle Vorkalkulation." ) );
                }

                return false;
            }
            finally
            {
                // Sub-orders are pre-costed in the finally block, so they run after success,
                // failure and even early return of false.
                if( Auftrag.UnterAufträge.Count != 0 )
                {
                    StringBuilder meldungen = new StringBuilder();
                    // Because UnteraufträgeKalkulieren writes a header for each sub-order, the
                    // window below opens whenever the order has sub-orders.
                    UnteraufträgeKalkulieren( Auftrag, meldungen );

                    if( meldungen.Length != 0 )
                    {
                        using( TerminalEventLogWindow dlg = new TerminalEventLogWindow( meldungen.ToString() ) )
                        {
                            dlg.Text = Sprachtools.Translate( "Kalkulation von Unteraufträgen" );
                            dlg.ShowDialog( ZephirBaseForm4.MainWindow );
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Opens the time overview dialog for a scheduled order, with the main window as owner.
        /// </summary>
        public static void Zeitübersicht( Fertigungsauftrag Auftrag )
        {
            if( Auftrag == null )
            {
                throw new ArgumentNullException( "auftrag" );
            }

            // The time overview needs a scheduled order.
            if( !Auftrag.Simuliert ) //ausgeplant
            {
                ZephirEvents.Notification( Sprachtools.Translate(
                                               "Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden" +
                                               " keine Zeiten zugeordnet." ) );
                return;
            }

            using( ZeitübersichtDialog zd = new ZeitübersichtDialog( Auftrag ) )
            {
                zd.ShowDialog( ZephirBaseForm4.MainWindow );
            }
        }
    }
}
