using WindowsControlLibrary.Base;
using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

using CallaTia;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using PIMModul;
using PPS;
using CustomizingModul;
using WindowsControlLibrary.Änderungsverfolgung;
using Fenvito.Berichtsgenerator;
using WindowsControlLibrary.Berichtsgenerator;
using WaWi.Berichtsgenerator;

namespace Fenvito
{
    public partial class MainWindow : System.Windows.Forms.Form, WindowsControlLibrary.Interfaces.ISerienSuche, WindowsControlLibrary.Interfaces.IDetailLagerkonsistenz,
        WindowsControlLibrary.Interfaces.IInventurStarter
    {
        private void miSystemzeit_Click(object sender, System.EventArgs e)
        {
            // The menu text always names the mode the next click switches to. Only leaving server
            // time asks for confirmation, and switching back happens without a prompt.
            if (User.Current.Datenbankverbindung.ServerZeitVerwenden)
            {
                User.Current.RolePermissionEx("F1", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Enabled);

                // Button2 (No) is the default button, so pressing Enter or answering No keeps
                // server time and leaves the menu text unchanged.
                if (MessageBox.Show(this, "Möchten sie wirklich die lokale Zeit anstatt der Server-Zeit verwenden?\rDiese Funktion sollte nur auf Test-Systemen verwendet werden, da durch Zeitdifferenzen\rzwischen Server und Arbeitsstation unvorhersehbare Probleme auftreten können!", "Zeitfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;

                User.Current.Datenbankverbindung.ServerZeitVerwenden = false;
                miSystemzeit.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Serverzeit verwenden");
            }
            else
            {
                User.Current.Datenbankverbindung.ServerZeitVerwenden = true;
                miSystemzeit.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("lokale Systemzeit verwenden");
            }
        }

        private void miServerzeit_Click(object sender, System.EventArgs e)
        {
            // Unlike the toggle, this entry always ends in server-time mode and fetches the server
            // time again, even if server time was already in use. The toggle's text is updated to
            // match, so both entries stay consistent.
            User.Current.Datenbankverbindung.ServerZeitVerwenden = true;
            miSystemzeit.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("lokale Systemzeit verwenden");
            User.Current.Datenbankverbindung.ServerZeitAbrufen();
        }

        private void miEdifact_Click(object sender, System.EventArgs e)
        {
            // The password check runs before BeginAddChild, so cancelling the prompt never touches
            // the form count.
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(EDIFACT.EdifactExportDialog)) == false)
                {
                    return;
                }

                // With no active child, or with any other form in front, the export opens without
                // a preselected document.
                if (this.ActiveMdiChild != null)
                {
                    // The type comparison is exact, so only these two edit forms hand their
                    // document to the export, and a subclass of either gets the plain dialog. The
                    // next line casts both to BelegEditFormularBase, so both must keep deriving
                    // from it.
                    if ((this.ActiveMdiChild.GetType() == typeof(WaWi.Belege.Einkauf.EinkaufsBelegEditFormular)) ||
                        (this.ActiveMdiChild.GetType() == typeof(WaWi.Belege.Verkauf.VerkaufsBelegEditFormular)))
                    {
                        EDIFACT.EdifactExportDialog edif = new EDIFACT.EdifactExportDialog(user, ((WaWi.Belege.BaseGUI.BelegEditFormularBase)this.ActiveMdiChild).Beleg);
                        MdiHelper.EndAddChild(edif);
                    }
                    else
                    {
                        EDIFACT.EdifactExportDialog edif = new EDIFACT.EdifactExportDialog(user);
                        MdiHelper.EndAddChild(edif);
                    }
                }
                else
                {
                    EDIFACT.EdifactExportDialog edif = new EDIFACT.EdifactExportDialog(user);
                    MdiHelper.EndAddChild(edif);
                }

            }
            catch (Exception ex)
            {
                // BeginAddChild has already counted the form, so the count is released on every
                // failure, including a throwing constructor. Licence exceptions then end the click
                // without a message, and every other exception propagates.
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miFuhrpark_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Logistik.Fuhrpark.FuhrparkFormular)) == false)
                {
                    return;
                }

                Logistik.Fuhrpark.FuhrparkFormular fuhr = new Logistik.Fuhrpark.FuhrparkFormular();
                MdiHelper.EndAddChild(fuhr);

            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miFahrtenbuch_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Logistik.Fahrtenbücher.FahrtenbuchFormular)) == false)
                {
                    return;
                }

                Logistik.Fahrtenbücher.FahrtenbuchFormular fuhr = new Logistik.Fahrtenbücher.FahrtenbuchFormular();
                MdiHelper.EndAddChild(fuhr);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miReisen_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Logistik.Reisen.ReiseFormular)) == false)
                {
                    return;
                }

                Logistik.Reisen.ReiseFormular fuhr = new Logistik.Reisen.ReiseFormular();
                MdiHelper.EndAddChild(fuhr);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private bool PasswortabfrageIntern()
        {
            // Once the password has been entered correctly, the field keeps that result for the
            // lifetime of this window, and later protected entries open without asking. A
            // cancelled or failed prompt leaves the field false, so the next protected entry asks
            // again.
            if (passwortEingegeben == false)
            {
                PasswortDialog abfrage = new PasswortDialog("<INTERNES_PASSWORT>");
                passwortEingegeben = abfrage.ShowDialog() == DialogResult.OK;
            }
            return passwortEingegeben;
        }

        private void miXMLImport_Click(object sender, System.EventArgs e)
        {
            // The import dialog is guarded by the same one-time password as the other internal
            // entries.
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(XMLExport.Dialoge.XMLImportDialog)) == false)
                {
                    return;
                }

                XMLExport.Dialoge.XMLImportDialog dialog = new XMLExport.Dialoge.XMLImportDialog(user);

                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miVerkauf_Popup: the fuller copy stands in the other half of MainWindow
        private void miVerkauf_Popup(object sender, System.EventArgs e)
        {
        }
#endif

        private void miKassensitzungen_Click(object sender, System.EventArgs e)
        {
        }

        private void miKasse_Click(object sender, System.EventArgs e)
        {
            // Cancelling the session dialog ends the click here. Receipt creation only starts for
            // a session confirmed with OK.
            BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ReWeModul.Kasse.KassenbelegErstellung abschluss = new ReWeModul.Kasse.KassenbelegErstellung(dlg.Kassensitzung);
                abschluss.Start();
            }
        }

        private void miClipBoard_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(JallaNix.Clipboard.ClipboardFormular)) == false)
                {
                    return;
                }

                // Held as FenvitoBaseForm, which is all EndAddChild needs from it.
                FenvitoBaseForm brf = new JallaNix.Clipboard.ClipboardFormular();
                MdiHelper.EndAddChild(brf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miSynapsenVerwalten_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Fenvito.Customizing.SynapseForm)) == false)
                {
                    return;
                }

                Fenvito.Customizing.SynapseForm dialog = new Fenvito.Customizing.SynapseForm(user);

                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miDynSynapsenVerwalten_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Fenvito.Customizing.DynSynapseForm)) == false)
                {
                    return;
                }

                Fenvito.Customizing.DynSynapseForm dialog = new Fenvito.Customizing.DynSynapseForm(user);

                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miLizenzManagement_Click(object sender, EventArgs e)
        {
            try
            {
                // The condition is reversed compared with the other entries: the form is built
                // only when BeginAddChild returns true. This entry asks for no internal password.
                if (MdiHelper.BeginAddChild(typeof(LizenzManagement), true))
                {
                    LizenzManagement llum = new LizenzManagement(main_liz);

                    MdiHelper.EndAddChild(llum);
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;

            }
        }

        private void miDuplikatsprüfung_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(DublettenModul.DublettenFormular)) == false)
                {
                    return;
                }

                DublettenModul.DublettenFormular dublette = new DublettenModul.DublettenFormular();
                MdiHelper.EndAddChild(dublette);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        /// <summary>
        /// Runs each time the message loop goes idle and shows at most one dongle warning per pass,
        /// however many failures were counted. Example: three failed checks before the loop goes
        /// idle give a single box and the trace line "==&gt; MsgBox NetDongle 3".
        /// </summary>
#if false // Application_Idle: the fuller copy stands in the other half of MainWindow
        private void Application_Idle(object sender, System.EventArgs e)
        {
            int i = 0;
            // Reads the count of unreachable-dongle reports and sets it to zero in one atomic
            // step. An increment made at the same moment by another thread is therefore either
            // included in this check or left for the next one, never lost in between.
            i = Interlocked.Exchange(ref ilockCounter, i);
            if (i > 0)
            {
                Trace.WriteLine("==> MsgBox NetDongle " + i);
                MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Netzwerk-Dongle ist zur Zeit nicht erreichbar.\n\nFalls dieses Problem vermehrt auftritt\nwenden Sie sich bitte an Ihren Administrator."), WindowsControlLibrary.Globalization.Sprachtools.Translate("Lizenzfehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                i = 0;
                // Reset again only after the modal box has closed. Reports counted while the box
                // was open are dropped here, so one box answers every failure up to its closing
                // instead of a second box following straight after.
                Interlocked.Exchange(ref ilockCounter, i);
            }// if
        }// end Application_Idle()
#endif

        private void miFakturaTransfer_Click(object sender, EventArgs e)
        {
            try
            {
                // Same reversed condition as the licence management entry. The form receives
                // User.Current rather than the user field.
                if (MdiHelper.BeginAddChild(typeof(WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular), true))
                {
                    WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular llum = new WaWi.MehrwertsteuerUmstellung.FakturaTransferFormular(User.Current);

                    MdiHelper.EndAddChild(llum);
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miDynamischesMenüVerwalten_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Fenvito.Customizing.DynMenuForm)) == false)
                {
                    return;
                }

                Fenvito.Customizing.DynMenuForm dialog = new Fenvito.Customizing.DynMenuForm(user);

                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miZMeldung_Click(object sender, EventArgs e)
        {
            try
            {
                if (MdiHelper.BeginAddChild(typeof(PeriodenAbschluss.ZMeldungFormular), true))
                {
                    PeriodenAbschluss.ZMeldungFormular llum = new PeriodenAbschluss.ZMeldungFormular(user);

                    MdiHelper.EndAddChild(llum);
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miAufgaben_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(ProjektModul.Aufgaben.AufgabenFormular)) == false)
                {
                    return;
                }

                ProjektModul.Aufgaben.AufgabenFormular dlg = new ProjektModul.Aufgaben.AufgabenFormular();
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miMyAdress_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Stammdaten.Kontaktadressen.KontaktadressenFormular)) == false)
                {
                    return;
                }

                Stammdaten.Kontaktadressen.KontaktadressenFormular kontadr = new Stammdaten.Kontaktadressen.KontaktadressenFormular();
                MdiHelper.EndAddChild(kontadr);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miTechnologieimport_Click(object sender, EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                if (MdiHelper.BeginAddChild(typeof(Import.FenvitoProjektTechnologieImport.TechnologieImportFormular)) == false)
                {
                    return;
                }
                // Techimport Formular
                Import.FenvitoProjektTechnologieImport.TechnologieImportFormular techImp = new Import.FenvitoProjektTechnologieImport.TechnologieImportFormular();

                MdiHelper.EndAddChild(techImp);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miEdifactTA_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // This entry shares its form type with the EDIFACT export entry, so only one of
                // the two can be open at a time. It never passes the active document.
                if (MdiHelper.BeginAddChild(typeof(EDIFACT.EdifactExportDialog)) == false)
                {
                    return;
                }

                EDIFACT.EdifactExportDialog edifactTA = new EDIFACT.EdifactExportDialog(user);
                MdiHelper.EndAddChild(edifactTA);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miEdifactVerzeichnis_Click(object sender, EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Shown modally and not registered with MdiHelper, so it is not limited to a
                // single open instance.
                EDIFACT.Tools.VerzeichnisseEintragenDialog edifactVerzeichnis = new EDIFACT.Tools.VerzeichnisseEintragenDialog(user);
                edifactVerzeichnis.ShowDialog();
            }
            catch (Exception ex)
            {
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miEdifactSchnittstelle_Click(object sender, System.EventArgs e)
        {
            if (PasswortabfrageIntern() == false) return;

            try
            {
                // Cancel, including closing the box with its close button, opens the general
                // interface editor rather than the EDIFACT one.
                if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Edifactschnittelle (OK)\nAllgemeine Schnittstelle (Abbrechen)"), 
                    WindowsControlLibrary.Globalization.Sprachtools.Translate(""), MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    EDIFACT.EdifactSchnittstellenDialog edifactSchnittstelle = new EDIFACT.EdifactSchnittstellenDialog();
                    // Shown modally, so the menu stays blocked until the dialog is closed.
                    edifactSchnittstelle.ShowDialog();
                }
                else
                {
                    EDIFACT.SchnittstellenEditor schnittstelle = new EDIFACT.SchnittstellenEditor(user);
                    schnittstelle.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miSprachen_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(Mehrsprachigkeit.SprachModul)) == false)
                {
                    return;
                }

                Mehrsprachigkeit.SprachModul brf = new Mehrsprachigkeit.SprachModul();
                MdiHelper.EndAddChild(brf);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miÄnderungsübersicht_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(ÄnderungsübersichtFormular)) == false)
                {
                    return;
                }

                // The cast selects the HistoryModul constructor for the null argument. Without it,
                // a second one-argument constructor taking a reference type would make the call
                // ambiguous.
                ÄnderungsübersichtFormular dialog = new ÄnderungsübersichtFormular(null);
                MdiHelper.EndAddChild(dialog);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miBerichtsgeneratorKunden_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Kunden, LizenzTyp.KundenRelation, "2E");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        // Berichtsgenerator für Einkaufsbelege
        private void miEinkauf_Berichtsgenerator_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Einkaufsbelege, LizenzTyp.KundenRelation, "2D");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }


        private void miMarketing_Berichtsgenerator_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                // The arguments are the same as for the customer report generator entry, so both
                // entries open the same view.
                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Kunden, LizenzTyp.KundenRelation, "2E");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

#if false // miLager_Berichtsgenerator_Click: the fuller copy stands in the other half of MainWindow
        private void miLager_Berichtsgenerator_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Artikel, LizenzTyp.KundenRelation, "2F");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }
#endif

        private void miBestellobligoliste_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(WaWi.Bestellobligoliste.BestellobligoForm)) == false)
                {
                    return;
                }

                WaWi.Bestellobligoliste.BestellobligoForm form = new WaWi.Bestellobligoliste.BestellobligoForm();
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miKreditlimit_Click(object sender, EventArgs e)
        {
            try
            {
                WaWi.KreditlimitDlg dlg = new WaWi.KreditlimitDlg();
                dlg.ShowDialog();
            }
            catch (Exception ex)
            {
                // Unlike the MDI entries, this dialog is modal and not counted by MdiHelper. Every
                // exception, whether licence-related or not, is reported through Notification and
                // not rethrown.
                WindowsControlLibrary.FenvitoEvents.Notification(ex);
            }
        }

        // Berichte Lieferanten
        private void miEinkauf_BerichteLieferanten_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Lieferanten, LizenzTyp.KundenRelation, "2D");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        // Berichte Vertrieb Verkaufsbelege
        private void miVerkauf_BerichteVerkaufsbelege_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                {
                    return;
                }

                BerichtsgeneratorForm dlg = new BerichtsgeneratorForm(Modul.Verkaufsbelege, LizenzTyp.KundenRelation, "2E");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        #region Menüpunkt Produktion

        // Produktion / Spezialberichte
        private void miProduktion_Spezialberichte_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteFormular)) == false)
                {
                    return;
                }

                // This entry passes LizenzTyp.FeaturePlus instead of the KundenRelation used by
                // the report generator entries.
                var dlg = new WaWi.Berichtsgenerator.SpezialBerichte.SpezialBerichteFormular(LizenzTyp.FeaturePlus, "55");
                MdiHelper.EndAddChild(dlg);

                // This only runs when the form came up maximized. Layout is suspended so the brief
                // switch to Normal is not laid out, and re-entering Maximized makes the MDI child
                // size itself again.
                if(dlg.WindowState == FormWindowState.Maximized)
                {
                    // Workaround um einen Fehler beim Maximieren des Formulars zu beseitigen
                    // nach dem Merge in PPS wird das Formular nurnoch maximiert angezeigt
                    dlg.SuspendLayout();
                    dlg.WindowState = FormWindowState.Normal;
                    dlg.WindowState = FormWindowState.Maximized;
                    dlg.ResumeLayout();
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        // Produktion / Berichtemodul
        private void miProduktion_Berichtemodul_Click(object sender, EventArgs e)
        {
            try
            {
                if (MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)) == false)
                    return;

                // The same form type as the other report entries, so it is subject to the same
                // single-instance check.
                var dlg = new BerichtsgeneratorForm(Modul.Produktion, LizenzTyp.KundenRelation, "55");
                MdiHelper.EndAddChild(dlg);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null);
                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        #endregion

        private void miPakete_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(WaWi.Pakete.PaketeFormular)) == false)
                {
                    return;
                }
                WaWi.Pakete.PaketeFormular form = new WaWi.Pakete.PaketeFormular();
                // Only a form that is still open after construction is registered as an MDI child.
                if (!form.isClosed)
                {
                    MdiHelper.EndAddChild(form);
                }
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miVerladung_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(WaWi.Pakete.VerladungFormular)) == false)
                {
                    return;
                }

                WaWi.Pakete.VerladungFormular form = new WaWi.Pakete.VerladungFormular("", false);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miPackpläne_Click(object sender, EventArgs e)
        {
            try
            {
                // Test ob Dialog (auch in einem anderen Windows) bereits offen ist.
                if (MdiHelper.BeginAddChild(typeof(WaWi.Pakete.PackplanFormular)) == false)
                {
                    return;
                }

                WaWi.Pakete.PackplanFormular form = new WaWi.Pakete.PackplanFormular("", false);
                MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                MdiHelper.EndAddChild(null); // FormCounter herunterzählen

                if (!(ex is CallaTia.LicenseException))
                    throw;
            }
        }

        private void miPPS_Migration_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive, so a user named "Admin" is refused. The
            // migration form is never created for anyone else.
            if (User.Current.Username != "boss" && User.Current.Username != "admin")
            {
                MessageBox.Show(this, "Nur der Benutzer 'boss' bzw. 'admin' darf diesen Dienst aufrufen.", "Zugriff verweigert"
                    , MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            PPS_MigrationForm dlg = new PPS_MigrationForm();
            dlg.ShowDialog();
        }
    }
}
