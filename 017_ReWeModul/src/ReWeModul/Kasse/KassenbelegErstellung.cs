/*
 * Creates receipts for one cash sheet and opens each in a KassenBelegEditFormular as an MDI child.
 * A receipt is built from the cash book's template document; for an incoming invoice, an existing
 * invoice is looked up by number instead. When the form closes, an unfinished document is deleted.
 * The form then either asks for the next receipt, which restarts the cycle with the type it names,
 * or ends the session by leaving edit mode and closing the shared kdf form. Start begins the
 * cycle, and each later step is driven by the Closed event.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using System;
using System.Windows.Forms;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace ReWeModul.Kasse
{
    public class KassenbelegErstellung
    {
        private ReWeModul.Kassenbuch.Kassenblatt aktKassenblatt;
        private BelegController belegController;
        /// <summary>
        /// Type of the next document. NeuenBelegBearbeiten resets it to Kassenbeleg when no
        /// incoming invoice is chosen, and f_Closed sets it from the closed form's NextBelegTyp, so
        /// it carries over between receipts.
        /// </summary>
        private BelegTyp neuerBelegTyp = BelegTyp.Kassenbeleg;

        public KassenbelegErstellung(ReWeModul.Kassenbuch.Kassenblatt Sitzung)
        {
            this.aktKassenblatt = Sitzung;
            // NeuenBelegBearbeiten replaces this controller with the controller of each opened
            // form's document, so later documents are created and loaded through the previous
            // form's controller.
            this.belegController = BelegController.CreateBelegControllerStrong(true);
        }

        /// <summary>
        /// Builds a fresh document of the current type and fills it from the cash book's template,
        /// which is read anew on every call.
        /// </summary>
        private BelegBase BelegErzeugen()
        {
            Belegüberführung belegüberführung = new Belegüberführung();
            BelegBase beleg = WaWi.Belege.Base.Belege.BelegErzeugen(this.neuerBelegTyp, this.belegController);
            // The carry-over below is passed this token, so the template copy runs under the new
            // document's lock.
            beleg.SetRowLockerToken(new Token());
            BelegBase vorlageBeleg = this.aktKassenblatt.Kassenbuch.VorlageBeleg;
            // A sales invoice, and any receipt of a template without a customer (which cannot be
            // carried over), takes only the business partner from the template; every other type
            // is carried over from the template with its own weak controller and this document's
            // row lock token.
            if (this.neuerBelegTyp == BelegTyp.Rechnung || vorlageBeleg.Geschäftspartner == null)
            {
                beleg.Geschäftspartner = vorlageBeleg.Geschäftspartner;
            }
            else
            {
                belegüberführung.ÜberführungStarten(null, vorlageBeleg, ÜberführungsTyp.Komplettüberführung, beleg, false, true, BelegControllerWeak.CreateBelegController(false, "BC4Kassenbeleg"), beleg.RowLockerToken);
            }
            // Every receipt built here is a cash payment, and the template's print views and print
            // settings are copied in both branches.
            beleg.Barzahlung = true;
            beleg.DefaultArtikelDruckAnsicht = vorlageBeleg.DefaultArtikelDruckAnsicht;
            beleg.DefaultArtikelDruckAnsichtVorbeleg = vorlageBeleg.DefaultArtikelDruckAnsichtVorbeleg;
            beleg.BelegDruckeinstellungen = vorlageBeleg.BelegDruckeinstellungen;
            return beleg;
        }

        /// <summary>
        /// For an incoming invoice the user picks an existing invoice by number. Any other type, or
        /// a lookup that ends without an invoice, falls through to a new document from
        /// BelegErzeugen.
        /// </summary>
        public void NeuenBelegBearbeiten()
        {
            BelegBase beleg = null;
            if (this.neuerBelegTyp == BelegTyp.Eingangsrechnung)
            {
                // Opens a fresh number dialog again only after a failed edit mode request;
                // otherwise it runs once.
                while (true)
                {
                    bool erneutFragen = false;
                    using (RechnungsNummerDlg dlg = new RechnungsNummerDlg())
                    {
                        // Shows the dialog again after an unknown number or a paid invoice; both
                        // paths clear the invoice first, so Cancel always leaves with none.
                        while (dlg.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
                        {
                            beleg = this.belegController.Lade_Beleg(dlg.ucBelegPicker.Beleg.ID);
                            if (beleg == null)
                            {
                                MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Diese Rechnungsnummer konnte nicht gefunden werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                continue;
                            }
                            else
                            {
                                try
                                {
                                    // Entering and leaving edit mode at once tests that the
                                    // invoice can be edited now without keeping it locked.
                                    beleg.QueryEditmode();
                                    beleg.LeaveEditmode();
                                }
                                catch (ApplicationException exception)
                                {
                                    // The invoice is dropped after any failed edit check; only a
                                    // failed edit mode request asks for another number.
                                    EditmodeFailedException innerException = exception.InnerException as EditmodeFailedException;
                                    ZephirEvents.Notification(exception);
                                    beleg = null;
                                    if (innerException != null)
                                    {
                                        erneutFragen = true;
                                    }
                                    break;
                                }
                                if (beleg.Bezahlt)
                                {
                                    MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Diese Rechnung wurde bereits bezahlt und verbucht."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    beleg = null;
                                    continue;
                                }
                            }
                            break;
                        }
                    }
                    // With no invoice and no retry, the type falls back to Kassenbeleg, and that
                    // also holds for later receipts of this session.
                    if (beleg == null)
                    {
                        if (!erneutFragen)
                        {
                            this.neuerBelegTyp = BelegTyp.Kassenbeleg;
                            break;
                        }
                        continue;
                    }
                    break;
                }
            }
            if (beleg == null)
            {
                beleg = this.BelegErzeugen();
            }
            KassenBelegEditFormular formular = new KassenBelegEditFormular(beleg, this.aktKassenblatt);
            // Keeps the form's document controller for later documents and hands it back to the
            // form.
            this.belegController = formular.Beleg.Belegcontroller;
            formular.belegController2 = this.belegController;
            MdiHelper.AddChild(formular);
            // The handler opens the next receipt, so the session lasts until a form closes without
            // asking for a new one.
            formular.Closed += new EventHandler(this.f_Closed);
        }

        public void Start()
        {
            this.NeuenBelegBearbeiten();
        }

        private void f_Closed(object sender, EventArgs e)
        {
            BelegBase geladenerBeleg;
            KassenBelegEditFormular formular = sender as KassenBelegEditFormular;
            if (formular != null)
            {
                // Reloads the document by ID so the checks below see its stored state. A document
                // the form already deleted is skipped.
                geladenerBeleg = formular.Beleg.IsDeleted ? null : BelegController.BelegLaden(formular.Beleg.ID);
                // A document that is neither completed nor marked invoice received is deleted.
                // Edit mode is requested first when the reloaded copy is not in it.
                if (((geladenerBeleg != null) && !geladenerBeleg.IsDeleted) && (!geladenerBeleg.Abgeschlossen && !geladenerBeleg.RechnungErhalten))
                {
                    if (!geladenerBeleg.Editiermodus)
                    {
                        geladenerBeleg.QueryEditmode(true);
                    }
                    geladenerBeleg.Delete();
                }
                // The deletion above has already run in both branches before the next receipt
                // opens or the session ends.
                if (formular.NeuenBonErstellen)
                {
                    this.neuerBelegTyp = formular.NextBelegTyp;
                    this.NeuenBelegBearbeiten();
                }
                else
                {
                    formular.LeaveEditmode();
                    BelegBase vorlageBeleg = this.aktKassenblatt.Kassenbuch.VorlageBeleg;
                    if (vorlageBeleg.Editiermodus)
                    {
                        vorlageBeleg.LeaveEditmode();
                    }
                    // Errors while closing the shared kdf form are ignored so the session end
                    // completes. The field is cleared only if Close succeeded.
                    try
                    {
                        if (KassenBelegEditFormular.kdf != null)
                        {
                            KassenBelegEditFormular.kdf.Close();
                            KassenBelegEditFormular.kdf = null;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
