using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using CallaTia;

namespace Fenvito
{
#pragma warning disable CA1510


    public partial class MainWindow : Form, WindowsControlLibrary.Interfaces.ISerienSuche, WindowsControlLibrary.Interfaces.IDetailLagerkonsistenz, WindowsControlLibrary.Interfaces.IInventurStarter, WindowsControlLibrary.Mandanten.IMandantenwechsel, WindowsControlLibrary.Interfaces.IMainWindow
    {
#if false // user, miKundenABCAnalyse: declared in MainWindow.cs
        public User user = null;

        MenuItem miKundenABCAnalyse;
#endif

        /// <summary>
        /// Each child-window handler here follows the same pattern: BeginAddChild returns false
        /// when no new window should be opened, and EndAddChild closes the pairing with the created
        /// form.
        /// </summary>
        private void miKonsignationsauskunft_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Konsignation.Konsignationsauskunft)))
                    return;

                var form = new global::WaWi.Belege.Konsignation.Konsignationsauskunft(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                // Passing null still closes the Begin/End pairing when the form constructor
                // throws. A LicenseException is swallowed, and any other exception is rethrown to
                // the caller.
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKonsignationsmeldung_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Belege.Konsignation.KonsignationsFormular)))
                    return;

                // The license type and the code "01" are passed to the form, which makes its own
                // license check; a LicenseException from it is swallowed below.
                var form = new global::WaWi.Belege.Konsignation.KonsignationsFormular(CallaTia.LizenzTyp.Advanced, "01");
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKontakte_Click(object sender, EventArgs e)
        {
            try
            {               
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Geschäftspartner.MarketingModul.KontaktForm)))
                    return;

                var form = new global::WaWi.Geschäftspartner.MarketingModul.KontaktForm(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKontaktPers_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Geschäftspartner.MarketingModul.PersonalKontaktForm)))
                    return;

                var form = new global::WaWi.Geschäftspartner.MarketingModul.PersonalKontaktForm(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKontenblätter_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::AuswertungModul.KontenblätterFormular)))
                    return;

                var form = new global::AuswertungModul.KontenblätterFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKontenkategorien_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.KategorienFormular)))
                    return;

                var form = new global::FiBuModul.KategorienFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKorrDokumentenpfade_Click(object sender, EventArgs e)
        {
            // only boss
            if (User.Current.Username != "boss")
            {
                // The check compares Username exactly, as the stock reset below does.
                MessageBox.Show(this, Sprachtools.Translate("Nur der Benutzer boss kann diesen Dienst ausführen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);              
                return;
            }

            if (MessageBox.Show(this, Sprachtools.Translate("Dokumentenpfade werden korrigiert, indem neue Ordner für Technologie-Dokumente angelegt werden.\n\rMöchten Sie fortfahren."), Sprachtools.Translate("Korrektur Dokumentenpfade"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            /*
             * 1) Load all files and determine if old folder structure (no _T) has been already negated, i.e. folder without _T exists, which is already the new structure, hence no DB correction needed
             * 2) check if _T folder already exists, if not create
             * 3) move files to _T folder if they ran not exist there yet
             * 4) after correction, update every entry (old and new structure, as DB was not updated yet)
             */

            bool _bNewFoldersExist = false;
            // Any path already containing "_T" means the rename below has run before; the flag
            // then blocks a second UPDATE, which would append another "_T" to every path.
            if (User.Current.Datenbankverbindung.getmore("SELECT * FROM technologiedokumente WHERE INSTR(aZielVerzeichnis,'_T') > 0").Count != 0)
                _bNewFoldersExist = true;

            // Set only after every row has been read without an exception, so the UPDATE in the
            // finally block runs only when the whole pass over the files completed.
            bool bTransactionFinished = false;

            // unterordner is the part of aZielVerzeichnis after the first '/', or "" when there is
            // none. For example "123/Zeichnung" gives "Zeichnung".
            string sQuery = "SELECT *, IF(INSTR(aZielVerzeichnis,'/') <> 0, SUBSTRING(aZielVerzeichnis, INSTR(aZielVerzeichnis,'/') + 1), '') AS unterordner FROM technologiedokumente";

            var oDocPfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(User.Current);

            try
            {
                using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(sQuery))
                {
                    while (reader.Read())
                    {
                        // The folder on disk is the article document root plus the document id, so
                        // rows whose folder does not exist are skipped without any change on disk.
                        string _sDatenbasispfad = oDocPfad.Artikel + reader.GetInt32("Dokumentenid").ToString();
                        if (System.IO.Directory.Exists(_sDatenbasispfad))
                        {
                            // Source and target differ only by the "_T" suffix on the id folder.
                            // For id 123 and unterordner "Zeichnung" the source is
                            // <Artikel>123\Zeichnung and the target is <Artikel>123_T\Zeichnung.
                            string _sSource = _sDatenbasispfad + (reader.GetString("unterordner") != "" ? "\\" + reader.GetString("unterordner") : "");
                            string _sTarget = _sDatenbasispfad + "_T" + (reader.GetString("unterordner") != "" ? "\\" + reader.GetString("unterordner") : "");

                            // A new target folder has just been created, so it cannot hold the
                            // file yet and only the source is checked before the move.
                            if (!System.IO.Directory.Exists(_sTarget))
                            {
                                System.IO.Directory.CreateDirectory(_sTarget);

                                string _sFilename = reader.GetString("adateiname");
                                if ((System.IO.File.Exists(_sSource + "\\" + _sFilename)) == true)
                                {
                                    System.IO.File.Move(_sSource + "\\" + reader.GetString("adateiname"), _sTarget + "\\" + reader.GetString("adateiname"));
                                }
                            }
                            else
                            {
                                string _sFilename = reader.GetString("adateiname");
                                // The target folder already exists, so a file of the same name may
                                // already be there. Moving onto it would throw, which would abort
                                // the loop and skip the path update.
                                if (System.IO.File.Exists(_sSource + "\\" + _sFilename) == true && System.IO.File.Exists(_sTarget + "\\" + _sFilename) == false)
                                {
                                    System.IO.File.Move(_sSource + "\\" + reader.GetString("adateiname"), _sTarget + "\\" + reader.GetString("adateiname"));
                                }
                            }
                        }
                    }

                    // do not reset, must be OK
                    bTransactionFinished = true;
                }
            }
            catch (Exception ex)
            {
                // An exception leaves bTransactionFinished false, so any files already moved stay
                // in their _T folders while the database keeps the old paths.
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // The paths are rewritten only after a complete pass over the files and only when
                // no path carried "_T" before this run.
                if (bTransactionFinished && _bNewFoldersExist == false)
                {
                    // "_T" is inserted before the first '/' or appended when there is no '/'. For
                    // example "123/Zeichnung" becomes "123_T/Zeichnung" and "123" becomes "123_T".
                    // Every row is updated, including those whose folder was missing on disk.
                    User.Current.Datenbankverbindung.nonquery("UPDATE technologiedokumente SET aZielVerzeichnis = IF( INSTR(aZielVerzeichnis,'/') <> 0, CONCAT(CONCAT(SUBSTRING_INDEX(aZielVerzeichnis, '/', 1), '_T'), SUBSTRING(aZielVerzeichnis, INSTR(aZielVerzeichnis,'/'))), CONCAT(aZielVerzeichnis, '_T'))");
                    MessageBox.Show(this, Sprachtools.Translate("Dokumentenpfade wurden erfolgreich korrigiert."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void miKostenbereiche_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichFormular)))
                    return;

                var form = new global::FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKostenstellen_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing read right throws SecurityException. It is caught before BeginAddChild
                // runs, so EndAddChild(null) is not needed in that path.
                User.Current.RolePermissionEx("29", RoleAccess.Read);

                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.KostenstelleForm)))
                    return;

                // The main window is maximised only after BeginAddChild has approved opening a new
                // child.
                this.WindowState = FormWindowState.Maximized;

                var form = new global::FiBuModul.KostenstelleForm();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (System.Security.SecurityException fex)
            {
                Rechte.SecurityMsgBox(fex.Message);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKostenstellenträger_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::AuswertungModul.KstKontenblätterFormular)))
                    return;

                var form = new global::AuswertungModul.KstKontenblätterFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKostenträger_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::FiBuModul.KostenträgerForm)))
                    return;

                // The main window is maximised before the child form is added, as for cost
                // centres.
                this.WindowState = FormWindowState.Maximized;

                var form = new global::FiBuModul.KostenträgerForm();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

#if false // miKreditlimit_Click: the fuller copy stands in the other half of MainWindow
        private void miKreditlimit_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog is modal and is disposed when it closes. Errors are reported instead
                // of being rethrown, unlike the child-window handlers.
                using (var dlg = new global::WaWi.Geschäftspartner.KreditlimitAnpassen.KreditlimitDlg())
                    dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }
#endif
       

#if false // miKundenABCAnalyse_Click: the fuller copy stands in the other half of MainWindow
        private void miKundenABCAnalyse_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Geschäftspartner.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
                    return;

                var form = new global::WaWi.Geschäftspartner.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(FiBuModul.Base.GeschäftspartnerTyp.Kunde);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
#endif

        private void miKundenABCAnalyse2_Click(object sender, EventArgs e)
        {
            // Reuses the handler of the other menu item, so both entries open the same customer
            // ABC analysis.
            miKundenABCAnalyse.PerformClick();
        }

        private void miKundenkatalog_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Kundenkatalog.KundenkatalogFormular)))
                    return;

                // Opened with no preselection: false, an empty string and two nulls are passed to
                // the constructor.
                var frm = new global::WaWi.Artikel.Kundenkatalog.KundenkatalogFormular(false, "", null, null);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(frm);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miKundenstamm_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Geschäftspartner.KundenFormular)))
                    return;

                var form = new global::WaWi.Geschäftspartner.KundenFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

#if false // miLänder_Click: the fuller copy stands in the other half of MainWindow
        private void miLänder_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Stammdaten.Länder.LänderFormular)))
                    return;

                var form = new global::Stammdaten.Länder.LänderFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
#endif

        private void miLager_Berichtsgenerator_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Berichtsgenerator.BerichtsgeneratorForm)))
                    return;

                // The same BerichtsgeneratorForm type serves several modules. The module enum and
                // the title string select the article reports here.
                var form = new global::WaWi.Berichtsgenerator.BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul.Artikel, LizenzTyp.Advanced, "2F", "Artikel");
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLager_LieferantenkatalogBerichte_Click(object sender, EventArgs e)
        {
            try
            {
                // The type check is shared with the article report generator, because both use the
                // same form class.
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Berichtsgenerator.BerichtsgeneratorForm)))
                    return;

                var form = new global::WaWi.Berichtsgenerator.BerichtsgeneratorForm(WindowsControlLibrary.Berichtsgenerator.Modul.Lieferantenkatalog, LizenzTyp.Advanced, "2F", "Lieferantenkatalog");
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLagerbewegung_Click(object sender, EventArgs e)
        {
            try
            {
                // The return value of BeginAddChild is ignored here, so the form is always
                // constructed and passed to EndAddChild.
                WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::LagerModul.LagerBewegungForm), true);

                var form = new global::LagerModul.LagerBewegungForm(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLagerdaten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Lagerverwaltung.LagerFormular)))
                    return;

                var form = new global::WaWi.Artikel.Lagerverwaltung.LagerFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

#if false // miLagerkonsistenzprüf_Click: the fuller copy stands in the other half of MainWindow
        private void miLagerkonsistenzprüf_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.LagerKonsistenzForm)))
                    return;

                var form = new global::WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.LagerKonsistenzForm(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
#endif

        private void miLagermonitor_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::LagerModul.LagerMonitorFormular)))
                    return;

                var form = new global::LagerModul.LagerMonitorFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLagerReset_Click(object sender, EventArgs e)
        {
            // allow only for boss and admin
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
            {
                // Username is compared exactly and with case, as in the check for the document
                // path correction.
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            using (var frm = new InventurModul.LagerResetDialog())
            {
                // Only DialogResult.Yes starts the reset. Closing the dialog or any other result
                // leaves stock unchanged.
                if (frm.ShowDialog(this) == DialogResult.Yes)
                {
                    // The result shown depends only on the boolean returned, so a false return is
                    // reported as a failure, not thrown.
                    if (global::InventurModul.FIXIt.ResetLagerbestände(User.Current.Datenbankverbindung))
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void miLagerstammdaten_Click(object sender, EventArgs e)
        {

            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular)))
                    return;

                var form = new global::WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLagerumbuchung_Click(object sender, EventArgs e)
        {

            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Inventur.LagerumbuchungFormular)))
                    return;

                var form = new global::WaWi.Artikel.Inventur.LagerumbuchungFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLEF_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular)))
                    return;

                var form = new global::PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LeitstandEinzelfertigungFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLeiharbeiter_Click(object sender, EventArgs e)
        {
            // The personnel role check runs before the try block; if it fails, nothing is started.
            if (!CheckRolePersonal())
                return;

            try
            {
                // Read right "32" is required. A SecurityException from it is shown by the message
                // box catch below.
                User.Current.RolePermissionEx("32", RoleAccess.Read);

                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PersonalModul.Leiharbeiter.LeiharbeiterFormular)))
                    return;

                var form = new global::PersonalModul.Leiharbeiter.LeiharbeiterFormular();
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (System.Security.SecurityException fex)
            {
                Rechte.SecurityMsgBox(fex.Message);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLeitfadenInstallation_Click(object sender, EventArgs e)
        {
            try
            {
                // ISO 639-2/B code of the user's language. Only eng, fre and spa have their own
                // guide, and every other language falls back to the German PDF.
                var sLang = User.Current.Sprache.ISO639_2B;
                switch (sLang)
                {
                    case "eng":
                        sLang = "_ENG";
                        break;
                    case "fre":
                        sLang = "_FRE";
                        break;
                    case "spa":
                        sLang = "_SPA";
                        break;
                    default:
                        sLang = "_GER";
                        break;
                }

                // The file name is built next to the executable, for example
                // Zephir_Install_ENG.pdf for English. A missing file or missing viewer raises an
                // exception, which is reported by the notification below.
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\Zephir_Install" + sLang + ".pdf");
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void miLeitstände_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.FLSFein)))
                    return;

                // The user's AutomatischeSuche setting is read when the form is created and passed
                // to its constructor.
                var form = new global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.FLSFein(global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.LeitstandNutzereinstellungen.GetNutzereinstellungen(User.Current.ID).AutomatischeSuche);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLeitstand_Click(object sender, EventArgs e)
        {
            try
            {
                // Same form type as miLeitstände. If BeginAddChild returns false, neither menu
                // item opens a second board.
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.FLSFein)))
                    return;

                var form = new global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.FLSFein(global::PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.LeitstandNutzereinstellungen.GetNutzereinstellungen(User.Current.ID).AutomatischeSuche);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLicenseLock_Click(object sender, EventArgs e)
        {
            using (var frm = new LicenseLocker())
            {
                // Init is called before ShowDialog.
                frm.Init();
                frm.ShowDialog(this);
            }
        }

        private void miLieferanten_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Geschäftspartner.LieferantenFormular)))
                    return;

                // The second argument is passed to the constructor as a string key. Changing its
                // text changes which stored setting is used.
                var form = new global::WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant, "Lieferanten.AnprechpartnerListView");

                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLieferantenABCAnalyse_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm)))
                    return;

                // Same form type as the customer analysis, so BeginAddChild also checks the
                // customer analysis when deciding whether to open a new window. Only the partner
                // type differs.
                var form = new global::GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerAbcAnalyseForm(global::FiBuModul.Base.GeschäftspartnerTyp.Lieferant);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        private void miLieferantenkatalog_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular)))
                    return;

                var form = new global::WaWi.Artikel.Lieferantenkatalog.LieferantenkatalogFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
    }
#pragma warning restore
}
