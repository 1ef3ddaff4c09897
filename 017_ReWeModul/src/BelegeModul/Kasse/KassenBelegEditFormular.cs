/*
 * Lets a cashier edit a till receipt that belongs to an open Kassenblatt session, on top of the
 * general sales-receipt edit form. The constructor puts the session into edit mode, hides the
 * admin buttons, relabels the print button as "close receipt" and adds a button that closes the
 * session. Drucken books and prints the receipt after a payment dialog and flags it as done.
 * Sitzungsabschluss instead closes the whole session, but only when the current receipt is worth
 * zero. OnClosing ends the session's edit mode, but only when the close is not cancelled.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;

using DatabaseLibrary;
using ReWeModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using BuchungModul;
using WindowsControlLibrary.Benutzerverwaltung;



namespace BelegeModul.Kasse 
{
    public class KassenBelegEditFormular : VerkaufsModul.VerkaufsBelegEditFormular
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Kassenblatt sitzung;
        /// <summary>
        /// Set only by Drucken after a receipt was booked and printed. It lets OnClosing skip the
        /// cancel prompt.
        /// </summary>
        private bool neuenBonErstellen;
        private System.Windows.Forms.ToolBarButton buSitzungAbschließen;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            // 
            // KassenBelegEditFormular
            // 
        }

        /// <summary>
        /// True only when the form closed because a receipt was booked and printed. It stays false
        /// after a session close or a plain cancel.
        /// </summary>
        public bool NeuenBonErstellen
        {
            get { return neuenBonErstellen; }
        }

        public KassenBelegEditFormular(IBeleg beleg, Kassenblatt sitzung)
            : base(beleg)
        {
            InitializeComponent();

            // The null check comes before QueryEditmode, so edit mode is only entered on a real
            // session. The matching LeaveEditmode call is in OnClosing.
            if (sitzung == null)
                throw new ArgumentNullException(Sprachtools.Translate("sitzung"));
            this.sitzung = sitzung;
            sitzung.QueryEditmode();
            buAbschließen.Visible = false; //Admin-Knöpfe deaktivieren
            buÜberführen.Visible = false;
            buÜbernehmen.Visible = false;
            buDrucken.Text = Sprachtools.Translate("Bon abschl.");
            buDrucken.ToolTipText = Sprachtools.Translate("Schließt den Kassenbon ab");
            buSitzungAbschließen = new System.Windows.Forms.ToolBarButton("Sitzung abschl.");
            buSitzungAbschließen.ToolTipText = Sprachtools.Translate("Schließt die Kassensitzung ab");
            // Reuses the image of the hidden buAbschließen button, which is still set up by the
            // base form.
            buSitzungAbschließen.ImageIndex = buAbschließen.ImageIndex;
            // Inserting at the help button's index places the new button directly in front of it.
            toolBar.Buttons.Insert(toolBar.Buttons.IndexOf(buHilfe), buSitzungAbschließen);

        }

        protected override string MakeWindowTitle(IBeleg beleg)
        {
            return "Kasse - " + base.MakeWindowTitle(beleg);
        }

        /// <summary>
        /// Refuses a zero-value receipt before any dialog opens. The payment dialog gets the gross
        /// total, and only OK books anything.
        /// </summary>
        protected override void Drucken()
        {
            if (beleg.Gesamtwert == 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Beleg mit 0 Euro kann nicht abgeschlossen werden"));
                return;
            }
                
            using (BonAbschließenDialog dlg = new BonAbschließenDialog(sitzung, beleg.BruttoGesamtWert))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The booked receipt returned by the session is the one that gets printed, not
                    // this.Beleg itself.
                    IBeleg kassenbon = sitzung.BelegInKasseBuchen(this.Beleg);
                    Belegdruck beldruck = new Belegdruck();
                    beldruck.Drucken(this, kassenbon, true, "Kassenbon");
                    // Set before Close so that OnClosing neither asks about cancelling nor blocks
                    // the close.
                    neuenBonErstellen = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Handles only the session-close button here and passes every other toolbar button to the
        /// base form.
        /// </summary>
        protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button == buSitzungAbschließen)
            {
                this.Sitzungsabschluss();
                return;
            }
            base.OnToolbarButtonClick(e);
        }
        private void Sitzungsabschluss()
        {
            // A receipt with a nonzero value has to be closed through Drucken first, so the
            // session cannot be closed while it is open.
            if (beleg.Gesamtwert != 0)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Aktueller Beleg muss zuerst abgeschlossen werden."));
                return;
            }

            using (KassensitzungAbschlußDlg dlg = new KassensitzungAbschlußDlg(sitzung))
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The empty current receipt is deleted before the form closes with the session.
                beleg.Delete();
                this.Close();
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Asks only when positions exist and no receipt was booked. The default button is No,
            // so pressing Enter keeps the form open.
            if (beleg.ArtikelPositionen.Count > 0 && !this.neuenBonErstellen)
            {
                if (MessageBox.Show(Sprachtools.Translate("Wollen Sie den aktuellen Beleg wirklich stornieren?"),
                    Sprachtools.Translate("Belegerstellung beenden"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    e.Cancel = true;
                }
            }
            
            // base.OnClosing raises the Closing event, whose handlers can still set Cancel. Edit
            // mode is therefore left only once the final decision is to close.
            base.OnClosing(e);
            if (!e.Cancel)
                sitzung.LeaveEditmode();
        }

    

        #endregion
   }
}
