using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Datev;

using DatabaseLibrary;
using CallaTia;
using LicenseException = CallaTia.LicenseException;
using LizenzTyp_2 = CallaTia.LizenzTyp;
using LizenzTyp_3 = CallaTia.LizenzTyp;
using LizenzTyp_4 = CallaTia.LizenzTyp;

using WindowsControlLibrary;
using WaWi.Belege;
using ArtikelModul;
using DatevModul;
using InventurModul;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary.Berichtsgenerator;
using WaWi.Berichtsgenerator;
using WindowsControlLibrary.Globalization;
using WaWi;

using PPS.Fertigungsaufträge;

using Stammdaten;


using FiBuModul;

using QMModul;

namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter   // ----mdi----
    {
        /// <summary>
        /// Allowed only for the exact, case-sensitive usernames "boss" and "admin".
        /// </summary>
        private void miPPSKorrektur_Click(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current.Username != "boss" && Benutzerverwaltung.User.Current.Username != "admin")
            {
                System.Windows.Forms.MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); return;
            }
            // The wait cursor covers only the construction of the correction form. It is reset
            // before the modal dialog blocks.
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
            PPS.Korrektur.PPSKorrektur k = new PPS.Korrektur.PPSKorrektur();
            Cursor = System.Windows.Forms.Cursors.Default;
            k.ShowDialog();

        }
        private void miMehrfachkalk_Click(object sender, System.EventArgs e)
        {
            try
            {
                // When BeginAddChild returns false, no form is created. Every MDI entry in this
                // class follows the same Begin/End pattern.
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.Mehrfachkalk))) return;
                Fenvito.Mehrfachkalk Articles = new Fenvito.Mehrfachkalk();
                MdiHelper.EndAddChild(Articles);
            }
            catch (System.Exception ex)
            {
                // EndAddChild(null) ends the addition begun above when the constructor fails. Only
                // a LicenseException is swallowed, and every other exception is rethrown.
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miKalkulationsumstellung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Fenvito.Stamm2Katalog))) return;
                Fenvito.Stamm2Katalog Articles = new Fenvito.Stamm2Katalog();
                MdiHelper.EndAddChild(Articles);

            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miRegExport_Click(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current.Username != "boss" && Benutzerverwaltung.User.Current.Username != "admin")
            {
                System.Windows.Forms.MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand); return;
            }
            try
            {
                Fenvito.RegistryHelper.RegistryHelper regHlp = new Fenvito.RegistryHelper.RegistryHelper();

                regHlp.Regkopieren();
            }
            catch (System.Exception ex)
            {
                // No MDI child is involved here, so only the LicenseException filter is needed.
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miMaterialKorrektur_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm))) return;
                PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm frm =
                    new PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm();
                MdiHelper.EndAddChild(frm);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miLogistikEinrichtung_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(Logistik.LogistikEinrichtungFormular))) return;
                Logistik.LogistikEinrichtungFormular logEinr = new Logistik.LogistikEinrichtungFormular();
                MdiHelper.EndAddChild(logEinr);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

#if false // MainWindow_MdiChildActivate: the fuller copy stands in the other half of MainWindow
        private void MainWindow_MdiChildActivate(object sender, System.EventArgs e)
        {


            // ActiveMdiChild is null when no child is active, and the window list is only told
            // about a real child.
            if (ActiveMdiChild != null)
                fensterliste.MdiChildActivate(ActiveMdiChild, e);
        }
#endif

        /// <summary>
        /// RolePermissionEx reports a missing read right on role "30" by throwing a
        /// SecurityException. This turns it into a message box and a false result.
        /// </summary>
        private bool CheckRolePersonal()
        {
            try
            {
                Benutzerverwaltung.User.Current.RolePermissionEx("30", RoleAccess.Read);
            }
            catch(System.Security.SecurityException ex)
            {
                Rechte.SecurityMsgBox(ex.Message);
                return false;
            }
            return true;
        }


        
        #region ISerienSuche Members

#if false // SerialSuche: the copy in 030 MainWindow.Programmablauf.cs stands (the WaWi LagerEinzelobjekt its callers pass)
        public void SerialSuche(object leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler)
        {
            // Throws InvalidCastException if leo is not a LagerModul.LagerEinzelobjekt.
            SerialSuche((LagerModul.LagerEinzelobjekt)leo, CloseNotificationID, CloseNotificationHandler);
        }
#endif
#if false // LagerDetails: the fuller copy stands in the other half of MainWindow
        public void LagerDetails(List<object> al)
        {
            DetailLagerkonsistenz(al);
        }
#endif
        #endregion

        #region IInventurStarter Members

#if false // InventurFormularStarten: the fuller copy stands in the other half of MainWindow
        public void InventurFormularStarten()
        {
            InventurStarter();
        }
#endif

        #endregion

        private void miBaugruppenreferenzkorrektur_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Technologien.BaugruppenreferenzkorrekturDialog))) return;
                PPS.Planung.Technologien.BaugruppenreferenzkorrekturDialog TPD = 
                    new PPS.Planung.Technologien.BaugruppenreferenzkorrekturDialog();
                MdiHelper.EndAddChild(TPD);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miFLKorrektur_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(PPS.Planung.Technologien.FremdleistungenkorrekturDialog))) return;
                PPS.Planung.Technologien.FremdleistungenkorrekturDialog TPD =
                    new PPS.Planung.Technologien.FremdleistungenkorrekturDialog();
                MdiHelper.EndAddChild(TPD);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miVerschrottungsliste_Click(object sender, System.EventArgs e)
        {

            AnlagenBuchhaltung.Berichte.VerschrottungslisteDruckDialog viewer = new AnlagenBuchhaltung.Berichte.VerschrottungslisteDruckDialog();
            viewer.Show();
        }

        private void miVerschrottungsprotokoll_Click(object sender, System.EventArgs e)
        {

            AnlagenBuchhaltung.Berichte.VerschrottungsprotokollDruckDialog viewer = new AnlagenBuchhaltung.Berichte.VerschrottungsprotokollDruckDialog();
            viewer.Show();
        }

        private void miAlteFAlöschen_Click(object sender, System.EventArgs e)
        {
            // This check compares Username exactly, like the other admin entries.
            if (Benutzerverwaltung.User.Current.Username == "boss")
            {

                PPS.Fertigungsaufträge.FertigungsaufträgeLöschenDlg viewer = new PPS.Fertigungsaufträge.FertigungsaufträgeLöschenDlg();
                viewer.ShowDialog();
            }
            else
                MessageBox.Show(Sprachtools.Translate("Nur der Benutzer \"boss\" darf diese Funktion ausführen!"),
                     Sprachtools.Translate("Fehlendes Benutzerecht"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

#if false // miLager_LieferantenkatalogBerichte_Click: the fuller copy stands in the other half of MainWindow
        private void miLager_LieferantenkatalogBerichte_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm))) return;
                BerichtsgeneratorForm wz = new BerichtsgeneratorForm(
                    Modul.Lieferantenkatalog, LizenzTyp.Standard, "2F");
                MdiHelper.EndAddChild(wz);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }
#endif

        private void miBuchhaltungBerichte_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm))) return;
                BerichtsgeneratorForm wz = new BerichtsgeneratorForm(
                    Modul.Buchungen, LizenzTyp_2.FiBu, "2C");
                MdiHelper.EndAddChild(wz);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miKategorien_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(KategorienEditDialog))) return;
                KategorienEditDialog form = new KategorienEditDialog(user);
                MdiHelper.AddChild(form);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miPrüfmittel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(QMModul.OBRAVO.PrüfmittelFormular))) return;
                QMModul.OBRAVO.PrüfmittelFormular frm = new QMModul.OBRAVO.PrüfmittelFormular(false);
                MdiHelper.EndAddChild(frm);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Stock is reset only for "boss" or "admin", and only when the confirmation dialog returns
        /// DialogResult.Yes. Any other result does nothing.
        /// </summary>
#if false // miLagerReset_Click: the fuller copy stands in the other half of MainWindow
        private void miLagerReset_Click(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current.Username == "boss" 
                || Benutzerverwaltung.User.Current.Username == "admin")
            {
                LagerResetDialog dlg = new LagerResetDialog();
                if (dlg.ShowDialog() == DialogResult.Yes)
                {
                    bool success = FIXIt.ResetLagerbestände(Benutzerverwaltung.User.Current.Datenbankverbindung);
                    if (success)
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
#endif

        private void miWaWiBelegeReset_Click(object sender, System.EventArgs e)
        {
            if (Benutzerverwaltung.User.Current.Username == "boss" || Benutzerverwaltung.User.Current.Username == "admin")
            {
                LagerResetDialog dlg = new LagerResetDialog();
                // The reset dialog is reused with different warning text. The label must be set
                // before ShowDialog so the user confirms the right action.
                dlg.label2.Text = "Dieser Dienst löscht alle Ein-/Verkaufsbelege\r\nund bereinigt die gesammelten Lagerbewegungen!";
                if (dlg.ShowDialog() == DialogResult.Yes)
                {
                    // The returned flag only chooses between the success and error messages, and
                    // nothing is retried.
                    bool success = FIXIt.ResetWaWiBelege(Benutzerverwaltung.User.Current.Datenbankverbindung);
                    if (success)
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #region Funktionen rund um das "Auslagern" (SQL) verschiedener Datensätze
        /// <summary>
        /// Writes every row of the bank table as INSERT statements to z:\bank.sql, overwriting the
        /// file. Each statement holds at most 100 rows, and each line holds 10 rows. Any exception
        /// is only traced under "AUSLAGERUNG" and the method returns normally. An empty table
        /// leaves an empty file.
        /// </summary>
        internal void DatensätzeAuslagern()
        {
            try
            {
                // Encoding.Default is the system's ANSI code page, so the file's bytes depend on
                // the machine that runs the export.
                using (StreamWriter SW = new StreamWriter(@"z:\bank.sql", false, System.Text.Encoding.Default))
                {
                StringBuilder sb = new StringBuilder();

                ZephirDataTable zdt = new ZephirDataTable(Benutzerverwaltung.User.Current.Datenbankverbindung,
                    "SELECT BankID,aSwift,aBankname,aBLZ,aWeb FROM bank ORDER BY BankID");


                // Counts the rows in the current INSERT statement. It goes back to 0 only after
                // 100 rows, so it also tells where a 10-row line ends.
                int i = 0; // Rechenvariable
                zdt.First(); // Versetze den ZephirDataTable an den Anfang

                while (!zdt.EOF)
                {
                    // The header is added only when the buffer is truly empty, at the very start
                    // or after a statement was closed. Continuation lines start with a single
                    // space instead, so they get no header.
                    if (sb.Length == 0)
                        sb.Append("INSERT INTO bank (BankID,aSwift,aBankname,aBLZ,aWeb) VALUES ");
                    // BankID is written unquoted as a numeric literal. The four text columns go
                    // through DbTools.Escape and are wrapped in single quotes.
                    sb.AppendFormat("({0},", zdt.GetString(0));
                    sb.AppendFormat("'{0}',", DatabaseLibrary.DbTools.Escape(zdt.GetString(1)));
                    sb.AppendFormat("'{0}',", DatabaseLibrary.DbTools.Escape(zdt.GetString(2)));
                    sb.AppendFormat("'{0}',", DatabaseLibrary.DbTools.Escape(zdt.GetString(3)));
                    // Every row ends with a comma. The branches below overwrite that last comma
                    // with ';' when the statement closes.
                    sb.AppendFormat("'{0}'),", DatabaseLibrary.DbTools.Escape(zdt.GetString(4)));
                    i++;

                    // The cursor moves before the checks below, so zdt.EOF there means the row
                    // just added was the last one.
                    zdt.Next();

                    if (sb.Length > 0)
                    {
                        // After 100 rows the statement is closed with ';' and the buffer is
                        // cleared. The next row then starts a new INSERT.
                        if (i == 100)
                        {
                            sb[sb.Length - 1] = ';';
                            SW.WriteLine(sb.ToString());
                            sb.Length = 0;
                            i = 0;
                        }
                        else
                            if (i % 10 == 0 && !zdt.EOF)
                        {
                            SW.WriteLine(sb.ToString());
                            sb.Length = 0;
                            sb.Append(' ');
                        }
                        else if (zdt.EOF)
                        {
                            sb[sb.Length - 1] = ';';
                            SW.WriteLine(sb.ToString());
                            break;
                        }
                    }
                }
                SW.Flush();
                SW.Close();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "AUSLAGERUNG");
            }
        }
        #endregion

        /// <summary>
        /// Runs a database correction only once. The dbwartung row with aVersion '2.2.12' and etyp
        /// 2 marks it as done, so later calls find the row and do nothing.
        /// </summary>
        public static void KorrigiereDB()
        {
            using (IDataReaderEx dtrwart = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT wartungid, aBemerkung FROM dbwartung WHERE aVersion ='2.2.12' AND etyp = 2"))
            {
                if (!dtrwart.Read())
                {
                    Parameter[] p = new Parameter[]
                    {
                        new Parameter("eTyp", 2),
                        new Parameter("Zeitpunkt", Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime()),
                        new Parameter("aVersion", "2.2.12"),
                        new Parameter("aBemerkung", "Korrektur Belegtypen-Bezeichner")
                    };
                    // The marker row is inserted before the updates. A run that stops partway will
                    // therefore not repeat the statements on later calls.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("dbwartung", p);
                    // The UPDATEs rename counters that already exist. The INSERT IGNOREs below add
                    // them with start value '1' only when no row collides on a unique key, so
                    // existing counter values are kept.
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aBez='RüstscheinLBS',aBeschreibung='Rüstschein LBS' WHERE eKategorie=0 AND Nummernindex=14");
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("UPDATE laufendenummern SET aBez='EinlagerungKBS',aBeschreibung='Einlagerung KBS' WHERE eKategorie=6 AND Nummernindex=14");
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='RüstscheinLBS',aBeschreibung='Rüstschein LBS',aWert='1',eKategorie=0,Nummernindex=14");
                    Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='EinlagerungKBS',aBeschreibung='Einlagerung KBS',aWert='1',eKategorie=6,Nummernindex=14");
                }
            }
        }

        private void miCAD_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("Sie haben keine Lizenz für das Modul STEP-Import erworben.\r\n\r\nBitte wenden Sie sich an ihren Fachhändler.", @"Lizenzfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void miPDFExport_StüLi_Click(object sender, System.EventArgs e)
        {
            var frmSpezialDruck = new WaWi.Belege.BaseGUI.SpezialDruckForm(LizenzTyp.Standard, "18");
            frmSpezialDruck.ShowDialog(this);
        }

        private void miStammartikelImportXML_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The permission check comes before the licence check, so users without insert
                // rights on role "65" get the security message even when no licence exists.
                Benutzerverwaltung.User.Current.RolePermissionEx("65", RoleAccess.Insert);

                // The import needs at least one Ultimate licence of any of the four licence types
                // combined here.
                if (Lizenzen.GetLicenseCount(LizenzTyp.Ultimate | LizenzTyp_2.Ultimate
                    | LizenzTyp_3.Ultimate | LizenzTyp_4.Ultimate) == 0)
                {
                    MessageBox.Show("Sie haben keine Lizenz für das Modul Managemengent/Intercompany erworben.\r\n\r\nBitte wenden Sie sich an ihren Fachhändler.", @"Lizenzfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                WaWi.Artikel.Artikelstamm.ArtikelFormular.StammartikelImportXML(this, string.Empty);
            }
            catch (System.Security.SecurityException ex)
            {
                Rechte.SecurityMsgBox(ex.Message);
            }
        }

        private void miExportFIBUBuchungen_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ReWeModul.Buchung.Export.BuchungenExportFormular))) return;
                ReWeModul.Buchung.Export.BuchungenExportFormular fnr = new ReWeModul.Buchung.Export.BuchungenExportFormular(LizenzTyp_2.FiBu, "28");
                MdiHelper.EndAddChild(fnr);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miExportFiBuDaten_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!MdiHelper.BeginAddChild(typeof(ReWeModul.Buchung.Export.FibuExportFormular))) return;
                ReWeModul.Buchung.Export.FibuExportFormular frmFibu = new ReWeModul.Buchung.Export.FibuExportFormular(LizenzTyp_2.FiBu, "28");
                MdiHelper.EndAddChild(frmFibu);
            }
            catch (System.Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is LicenseException))
                    throw;
            }
        }

        private void miStammdaten_Click(object sender, System.EventArgs e)
        {
            // Resetting DATEV export data needs full access on role "40". The confirmation
            // defaults to No (Button2), so pressing Enter does not delete anything.
            if (user.IsInRole_FullAccess("40"))
            {
                if (MessageBox.Show(Sprachtools.Translate("Damit werden die gesamten Stammdaten Debitoren/Kreditoren in der DATEV-Auslagerung gelöscht und die Datensätze als 'nicht ausgelagert' gekennzeichnet! \nSind Sie sicher dass Sie fortfahren möchten?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Each reset creates a new Datev instance for the chosen schema and keeps it
                    // in the datev field.
                    datev = new Datev.Datev(DatevSchema.StammDebKred);
                    datev.Reset(DatevSchema.StammDebKred);
                }
            }
            else
                MessageBox.Show(Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Stammdaten Debitoren/Kreditoren vorhanden!"), Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Stammdaten Debitoren/Kreditoren vorhanden!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void miSachkontenbeschriftungen_Click(object sender, System.EventArgs e)
        {
            if (user.IsInRole_FullAccess("40"))
            {
                if (MessageBox.Show(Sprachtools.Translate("Damit werden die gesamten Sachkontenbeschriftungen in der DATEV-Auslagerung gelöscht und die Datensätze als 'nicht ausgelagert' gekennzeichnet! \nSind Sie sicher dass Sie fortfahren möchten?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    datev = new Datev.Datev(DatevSchema.StammKonten);
                    datev.Reset(DatevSchema.StammKonten);
                }
            }
            else
                MessageBox.Show(Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Sachkontenbeschriftungen vorhanden!"), Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Sachkontenbeschriftungen vorhanden!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void miBewegungsdaten_Click(object sender, System.EventArgs e)
        {
            if (user.IsInRole_FullAccess("40"))
            {
                if (MessageBox.Show(Sprachtools.Translate("Damit werden die gesamten Bewegungsdaten in der DATEV-Auslagerung gelöscht und die Datensätze als 'nicht ausgelagert' gekennzeichnet! \nSind Sie sicher dass Sie fortfahren möchten?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    datev = new Datev.Datev(DatevSchema.Bewegungsdaten);
                    datev.Reset(DatevSchema.Bewegungsdaten);
                }
            }
            else
                MessageBox.Show(Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Bewegungsdaten vorhanden!"), Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Bewegungsdaten vorhanden!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void miRechnungsnummernAktualisieren_Click(object sender, System.EventArgs e)
        {
            // Uses the same role "40" full-access rule as the DATEV resets and shows the same
            // refusal text.
            if (user.IsInRole_FullAccess("40"))
            {
                RechnungsnummerAktualisierungDlg rnadlg = new RechnungsnummerAktualisierungDlg();
                rnadlg.ShowDialog();
            }
            else
                MessageBox.Show(Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Stammdaten Debitoren/Kreditoren vorhanden!"), Sprachtools.Translate("Keine Rolle Admin für das Zurücksetzen der DATEV-Stammdaten Debitoren/Kreditoren vorhanden!"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #region Programm-Eigenschaften
        // ProductInfo aus der Registry
        static string zp_regkey = @"Software\Valnefen\ZEPHIR";
        #endregion
        
        #region Timer für PingPing
        public static int ClientVersion = 0;
        public static string ClientVersionString = "";
        /// <summary>
        /// Static timers are shared by all MainWindow instances.
        /// </summary>
        static System.Windows.Forms.Timer alive = new System.Windows.Forms.Timer();
        static System.Windows.Forms.Timer termine = new System.Windows.Forms.Timer();
        #endregion
    }
}
