/*
 * A handheld stock screen: scanning a batch code or picking an article selects a variant, and the
 * screen shows its texts, its stock quantity and how many open goods-receipt positions it has.
 * Action buttons then open put-away, relocation or withdrawal dialogs. Scans and picker changes
 * set variantenID and chargen, then call UpdateData or UpdateArtikeldata, which reloads the
 * display, rebuilds zdtBelege through Finde_WE_Belege and decides which buttons are enabled. Each
 * action button opens a Handheld licence and swaps dsPermSet for the time of its dialog, then
 * restores both in a finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using CallaTia;
using WaWi.Belege.WaWiEinrichtung;
using System.Collections;
using LicenseException = CallaTia.LicenseException;
using FenvitoTastenBelegung = WindowsControlLibrary.Misc.ZephirTastenBelegung;
using FenvitoKeyActions = WindowsControlLibrary.Misc.ZephirKeyActions;

namespace Terminal
{
    public class InventurScannerForm : Form
    {
        #region "Felder"

        /// <summary>
        /// True when opened from the main menu. In that case closing asks no confirmation and does
        /// not end the application.
        /// </summary>
        private bool hauptmenüaufruf;
        private DB_Connection dbConn;
        /// <summary>
        /// Licence handle set by each action button and closed again in that button's finally
        /// block. FormClosed also closes it if it is still set.
        /// </summary>
        private Lizenz l;
        /// <summary>
        /// Becomes true once the user has confirmed closing, so that later FormClosing calls do not
        /// ask again.
        /// </summary>
        private bool closingOK;
        /// <summary>
        /// True when the variant's base article has ChargenNrVerw.LagerPlusVerkauf. It is passed to
        /// the dialogs, and ucArtikelPicker_Validated uses it to decide whether the scanned text is
        /// kept.
        /// </summary>
        private bool chargen;
        int screenWidth;
        /// <summary>
        /// Currently selected variant. A value of 0 means none; the display is then cleared and the
        /// put-away and relocation buttons are disabled.
        /// </summary>
        int variantenID;
        float fontSize = 12f;
        Font fettFont = new System.Drawing.Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// Permission set of the form. The action buttons replace it while their dialog is open and
        /// restore it afterwards.
        /// </summary>
        DatensatzPermSet dsPermSet;

        #endregion
        #region "Dataset"

        /// <summary>
        /// Open goods-receipt positions of the current variant. Finde_WE_Belege rebuilds it on
        /// every refresh, and the put-away dialog receives it.
        /// </summary>
        internal FenvitoDataTable zdtBelege;

        #endregion "Dataset"

        #region "Konstruktor"

        /// <summary>
        /// Delegates with "not from main menu" and a width of 1024.
        /// </summary>
        public InventurScannerForm()
            : this(false, 1024)
        {
        }

        public InventurScannerForm(bool Aufruf_aus_Hauptmenü, int ScreenWidth)
        {
            InitializeComponent();
            // Without a logged-in user, only the controls are built, and dbConn, hauptmenüaufruf
            // and dsPermSet stay at their defaults.
            if(User.Current == null) return;
            screenWidth = ScreenWidth;
            screenWidth = 480;
            // Widths from 460 to 500 switch to a 24-pixel font. The three read-only text boxes
            // then take the barcode box's size, which is read after its font has changed.
            if (screenWidth <= 500 && screenWidth >= 460)
            {
                fontSize = 24f;
                Font = new Font("Arial", fontSize, GraphicsUnit.Pixel);
                fettFont = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
                scannertbBarcode.Font = Font;
                ucArtikelPicker.Font = Font;
                lbGesamtMenge.Font = fettFont;
                lbWEPosMenge.Font = fettFont;
                Size sz = scannertbBarcode.Size;
                ztbArtNr2.Size = sz;
                ztbBez1.Size = sz;
                ztbBez2.Size = sz;
            }

            Sprachtools.ControlÜbersetzen(this);
            dbConn = User.Current.Datenbankverbindung;
            hauptmenüaufruf = Aufruf_aus_Hauptmenü;

            dsPermSet = new DatensatzPermSet("82", LizenzTyp.Terminal, false, this);

            User.Current.RolePermissionEx("82", RoleAccess.Browse);
        }

        /// <summary>
        /// Calls both Select and Focus, so the control becomes the active control and also receives
        /// keyboard input.
        /// </summary>
        private void Set_SelectFocus(Control c)
        {
            c.Select();
            c.Focus();
        }

        /// <summary>
        /// Refreshes the display from variantenID. With 0 it clears all texts, shows 0 twice and
        /// disables put-away and relocation. Otherwise it loads the article and chooses how to sum
        /// the stock. If a scan text is present, it sums fpMenge of the storage objects of this
        /// variant that carry that batch number, skipping rows with xNullMengeFlag set or with a
        /// FapID. Without a scan text, it sums fpBestand of the whole variant.
        /// </summary>
        void UpdateArtikeldata()
        {
            if (variantenID == 0)
            {
                ztbBez1.Text = "";
                ztbBez2.Text = "";
                ztbArtNr2.Text = "";
                lbWEPosMenge.Text = "0";
                lbGesamtMenge.Text = "0";
                buEinlagern.Enabled = false;
                buUmlagern.Enabled = false;
            }
            else
            {
                Artikel a = Artikel.Load(variantenID);
                ztbArtNr2.Text = a.Artikelnummer2;
                ztbBez1.Text = a.Bezeichnung;
                ztbBez2.Text = a.Beschreibung;
                decimal d = 0;
                if (scannertbBarcode.Scantext != "")
                {
                    string s = scannertbBarcode.Scantext;
                    // The "R" is stripped only from codes of exactly 7 or 13 characters. For
                    // example, "R123456" is looked up as "123456", while a 12-character code keeps
                    // its R. This must match the stripping in scannertbBarcode_ScanComplete.
                    if (s.Length == 7 || s.Length == 13)
                    {
                        if (s.StartsWith("R"))
                        {
                            // Dann ist es ein Baumarkt-Retouretiket mit EAN-128 Barcode:
                            s = s.Substring(1);
                        }
                    }
                    d = Convert.ToDecimal(dbConn.getScalar("SELECT SUM(fpMenge) FROM lagereinzelobjekte WHERE variantenid=" + variantenID.ToString() + " AND achargennummer=" + DbTools.ValueToDBValue(s) + " AND  xNullMengeFlag=0 AND FapID IS NULL"));
                }
                else
                {
                    d = Convert.ToDecimal(dbConn.getScalar("SELECT SUM(fpBestand) FROM lagervariante WHERE VariantenID=" + variantenID.ToString()));
                }
                lbGesamtMenge.Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(d);
                Finde_WE_Belege();
                zdtBelege.First();
                // Shows the number of open receipt positions, not a quantity.
                lbWEPosMenge.Text = zdtBelege.RowCount.ToString();
                // Put-away needs at least one open position. Relocation needs any non-zero stock,
                // which includes a negative sum.
                buEinlagern.Enabled = zdtBelege.RowCount > 0;
                buUmlagern.Enabled = d != 0;
            }
        }

        /// <summary>
        /// Fetches the receipt positions of the given document type for the current variant, joined
        /// to their order positions with eChargenNrVerw=2. Each row also carries the variant's
        /// default storage place as LpID. Only positions whose called-off quantity is still below
        /// their quantity are returned, so fully received positions drop out.
        /// </summary>
        private void Finde_WE_Belege()
        {
            //WAWI-679 - "Artikel-Einbuchung" nur für offene Positionen möglich
            zdtBelege = new FenvitoDataTable(dbConn,
                "SELECT eap.*,eb.*,v.DefaultLagerplatzID as LpID "
                + "FROM einkaufartikelpositionen eap "
                + "JOIN bestellungartikelpositionen bap "
                + "ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID AND bap.eChargenNrVerw=2 "
                + "JOIN einkaufbeleg eb ON eap.BelegID=eb.BelegID "
                + "LEFT JOIN varianten v ON bap.ArtikelID=v.VariantenID "
                + "WHERE eb.BelegTyp=1073741827 AND bap.ArtikelID=" + variantenID.ToString()
                + " AND eap.fpAbgerufeneMenge<eap.fpMenge");
        }

        /// <summary>
        /// Highlights the barcode label in bold blue while the scan box has focus. Leave restores
        /// the label.
        /// </summary>
        private void scannertbBarcode_Enter(object sender, EventArgs e)
        {
            lbBarcode.ForeColor = Color.Blue;
            lbBarcode.Font = fettFont;
        }

        private void scannertbBarcode_Leave(object sender, EventArgs e)
        {
            lbBarcode.ForeColor = Color.Black;
            lbBarcode.Font = Font;
        }

        /// <summary>
        /// Resolves a finished scan to a variant through the storage objects that carry the scanned
        /// code as batch number. After stripping the optional "R" prefix, it searches in up to two
        /// passes. Whether or not a match is found, it ends by calling UpdateData.
        /// </summary>
        private void scannertbBarcode_ScanComplete(object sender, EventArgs e)
        {
            string s = scannertbBarcode.Scantext;
            if (s.Length == 7 || s.Length == 13)
            {
                if (s.StartsWith("R"))
                {
                    // Dann ist es ein Baumarkt-Retouretiket mit EAN-128 Barcode:
                    s = s.Substring(1);
                }
            }
            // Bevorzugt einen Artikel suchen, der im Artikel-Picker angewählt ist

            String Q = "SELECT v.VariantenID,b.eChargenNrVerw FROM varianten v "
                    + "JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID "
                    + "JOIN lagereinzelobjekte leo ON leo.VariantenID=v.VariantenID "
                    + "WHERE leo.aChargenNummer=" + DbTools.ValueToDBValue(s);
            string suff;
            IList lrow = null;
            bool bPickerHatVorrang = false;
            // Pass 0 is restricted to the picker's variant, if one is picked. The loop stops after
            // the first pass when no article is picked, or when the restricted search found a row.
            // Otherwise pass 1 searches without the restriction. Example: the picker shows variant
            // 5 and the code exists only on variant 9; pass 0 returns nothing, pass 1 returns 9,
            // and the picker is switched to 9.
            for (int vorrang=0; vorrang<2; vorrang++)
            {
                if (vorrang == 0 
                    && ucArtikelPicker.Artikel!=null)
                {
                    bPickerHatVorrang = true;
                    suff = " AND v.VariantenID=" + ucArtikelPicker.Artikel.ID.ToString();
                }
                else 
                {
                    suff = "";  
                    // Wird im nächsten Durchgang ohne Einschränkung gesucht, wenn nichts am Picker gefunden wird
                }
                // LIMIT 1 keeps only the first matching row when several variants carry the same
                // code.
                lrow = dbConn.getSingleRow_Raw(Q + suff + " LIMIT 1");
                if (!bPickerHatVorrang  || (lrow != null && lrow.Count > 0))
                    break;
            }

			// When nothing matches, the selection is reset to none and the batch flag is cleared.
			// The picker keeps whatever it showed before.
			if (lrow==null || lrow.Count == 0) 
			{
				variantenID = 0;
				chargen = false;
            }
            else
            {
                variantenID = Convert.ToInt32(lrow[0]);

                chargen = Convert.ToInt32(lrow[1]) == (int)ChargenNrVerw.LagerPlusVerkauf; // Variante mit exakt diesem Barcode existiert, weil er sampt ID im LEO stehen!
                ucArtikelPicker.Artikel = Artikel.Load(variantenID);
            }

            UpdateData();
        }

        /// <summary>
        /// A cleared picker sets the selection to 0, which empties the display and returns focus to
        /// the scan box.
        /// </summary>
        private void ucArtikelPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            variantenID = ucArtikelPicker.Artikel == null ? 0 : ucArtikelPicker.Artikel.ID;
            UpdateData();
        }

        /// <summary>
        /// After refreshing, focus goes to the first useful step: the scan box if there is no
        /// variant, otherwise put-away, then relocation, then withdrawal.
        /// </summary>
        private void UpdateData()
        {
            UpdateArtikeldata();

            if (variantenID == 0)
            {
                Set_SelectFocus(scannertbBarcode);
            }
            else if (buEinlagern.Enabled)
            {
                Set_SelectFocus(buEinlagern);
            }
            else if (buUmlagern.Enabled)
            {
                Set_SelectFocus(buUmlagern);
            }
            else
            {
                Set_SelectFocus(buEntnahme);
            }
        }

        /// <summary>
        /// Only runs its checks when the form was not opened from the main menu and closing has not
        /// been confirmed yet.
        /// </summary>
        private void InventurScannerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!hauptmenüaufruf && !closingOK)
            {
                // A user close while the focused, unprotected scan box holds text is cancelled
                // without asking.
                if (e.CloseReason == CloseReason.UserClosing && this.ActiveControl == scannertbBarcode && !scannertbBarcode.Protected
                    && scannertbBarcode.Scantext != "")
                {
                    Trace.WriteLine("#> " + e.CloseReason);
                    e.Cancel = true;
                    return;
                }
                else
                {

                    // Asks Yes/No with No as the default. Answering No cancels the close;
                    // answering Yes marks closing as confirmed.
                    e.Cancel = MessageBox.Show(this, Sprachtools.Translate("Schließen?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No;
                    closingOK = !e.Cancel;
                }
            }
        }

        /// <summary>
        /// Closes a licence that is still open and ignores any error from that. It ends the
        /// application when the form was not opened from the main menu.
        /// </summary>
        private void InventurScannerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (l != null)
            {
                try
                {
                    Lizenzen.CloseLicense(l);
                }
                catch
                {
                }
            }
            if (!hauptmenüaufruf)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Also wired to the scan box's Load event in InitializeComponent. Both paths focus the
        /// scan box.
        /// </summary>
        private void InventurScannerForm_Load(object sender, EventArgs e)
        {
            Set_SelectFocus(scannertbBarcode);
        }

        /// <summary>
        /// Runs before the controls because KeyPreview is set. Esc in the picker clears the picked
        /// article and swallows the key; it does nothing when no article is picked.
        /// </summary>
        private void InventurScannerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape && ActiveControl == ucArtikelPicker && ucArtikelPicker.Artikel != null)
            {
                ucArtikelPicker.Artikel = null;
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }

        #endregion //"Konstruktor"
        #region "Events"
        private void buClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stops with a warning if the setup option for creating put-aways is off. Otherwise it
        /// opens the Handheld licence, and a missing licence throws LicenseException after the
        /// finally block has run. It then grants the role permissions and passes the connection,
        /// the batch flag, the open positions and the scan text to the dialog. Afterwards it
        /// refreshes the counts and refocuses the scan box.
        /// </summary>
        private void buEinlagern_Click(object sender, EventArgs e)
        {
            if (!WaWiEinrichtung.GetEinrichtung().EinlagerungErzeugen)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Einrichtung 'Einlagerung Erzeugen' ist ausgeschaltet. Die Einlagerung ist daher nicht möglich."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DatensatzPermSet dsPermSetSaved = dsPermSet;
            try
            {
                // 'Handheld
                l = Lizenzen.OpenLicense(LizenzTyp.Handheld);
                if (l == null)
                {
                    throw new LicenseException(LizenzTyp.Handheld);
                }
                dsPermSet = new DatensatzPermSet("0B", LizenzTyp.Handheld, false, this);
                //Für HH Rechte setzen, so dass es sich überhaupt starten lässt!
                User.Current.RolePermissionEx("01", RoleAccess.List);
                User.Current.RolePermissionEx("CB", RoleAccess.List);
                User.Current.RolePermissionEx("0B", RoleAccess.Browse);
                User.Current.RolePermissionEx("16", RoleAccess.Changes);
                User.Current.RolePermissionEx("15", RoleAccess.List);
                User.Current.RolePermissionEx("0A", RoleAccess.List);

                // Aufrufen:
                using (WaWi2.EinlagernDialog dlg = new WaWi2.EinlagernDialog(screenWidth))
                {
                    dlg.dbConn = dbConn;
                    dlg.chargen = chargen;
                    // The dialog's batch field is locked when chargen is true. The scanned text
                    // reaches the dialog through LoadItems.
                    dlg.scannertbCN.Protected = chargen;
                    dlg.zdtBelege = zdtBelege;
                    dlg.LoadItems(scannertbBarcode.Scantext);
                    dlg.ShowDialog(this);
                }
                UpdateArtikeldata();
                Set_SelectFocus(scannertbBarcode);
            }
            finally
            {
                // Runs even when the licence check throws, so the form's own permission set is
                // always back in place afterwards.
                dsPermSet = dsPermSetSaved;
                if (l != null)
                {
                    Lizenzen.CloseLicense(l);
                }
            }
        }

        /// <summary>
        /// The withdrawal dialog receives only the connection, and the form does not refresh after
        /// it closes.
        /// </summary>
        private void buEntnahme_Click(object sender, EventArgs e)
        {
            DatensatzPermSet dsPermSetSaved = dsPermSet;
            try
            {
                // 'Handheld
                l = Lizenzen.OpenLicense(LizenzTyp.Handheld);

                if (l == null)
                {
                    throw new LicenseException(LizenzTyp.Handheld);
                }
                dsPermSet = new DatensatzPermSet("50", LizenzTyp.Handheld, false, this);
                //Für HH Rechte setzen, so dass es sich überhaupt starten lässt!
                User.Current.RolePermissionEx("50", RoleAccess.Browse);
                User.Current.RolePermissionEx("16", RoleAccess.Changes);
                User.Current.RolePermissionEx("15", RoleAccess.List);

                // Aufrufen:
                using (WaWi2.EntnahmeDialog dlg = new WaWi2.EntnahmeDialog(screenWidth))
                {
                    dlg.dbConn = dbConn;
                    dlg.ShowDialog(this);
                }
            }
            finally
            {
                dsPermSet = dsPermSetSaved;
                if (l != null)
                {
                    Lizenzen.CloseLicense(l);
                }
            }
        }

        /// <summary>
        /// The relocation dialog receives the variant and the batch flag. For batch-managed
        /// variants, the scanned code is pre-filled and marked as scan-complete before LoadItems
        /// runs. For other variants, the batch field stays locked.
        /// </summary>
        private void buUmlagern_Click(object sender, EventArgs e)
        {
            DatensatzPermSet dsPermSetSaved = dsPermSet;
            try
            {
                l = Lizenzen.OpenLicense(LizenzTyp.Handheld);

                if (l == null)
                {
                    throw new LicenseException(LizenzTyp.Handheld);
                }
                dsPermSet = new DatensatzPermSet("17", LizenzTyp.Handheld, false, this);
                User.Current.RolePermissionEx("01", RoleAccess.List);
                User.Current.RolePermissionEx("17", RoleAccess.Browse);
                User.Current.RolePermissionEx("16", RoleAccess.Changes);
                User.Current.RolePermissionEx("15", RoleAccess.List);

                // Aufrufen:
                using (WaWi2.UmlagernDialog dlg = new WaWi2.UmlagernDialog(screenWidth))
                {
                    dlg.dbConn = dbConn;
                    dlg.chargen = chargen;
                    dlg.ArtikelID = variantenID;


                    dlg.scannertbCN.Protected = !chargen;
                    if (chargen)        
                    {
                        dlg.scannertbCN.Scantext = scannertbBarcode.Scantext;
                        dlg.scannertbCN.SetScanComplete(true);
                    }
                    dlg.LoadItems();
                    dlg.ShowDialog(this);
                }
                UpdateArtikeldata();
                Set_SelectFocus(scannertbBarcode);
            }
            finally
            {
                dsPermSet = dsPermSetSaved;
                if (l != null)
                {
                    Lizenzen.CloseLicense(l);
                }
            }
        }

        /// <summary>
        /// Reloads the batch flag from the base article. For articles that are not batch-managed it
        /// empties the scan text, so UpdateArtikeldata sums the whole variant stock instead of one
        /// batch. Unlike UpdateData, it never focuses the scan box: with no article both buttons
        /// are disabled, so focus falls to withdrawal.
        /// </summary>
        private void ucArtikelPicker_Validated(object sender, EventArgs e)
        {
            Artikel a = ucArtikelPicker.Artikel;
            variantenID = a == null ? 0 : a.ID;
            object o = null;
            if (variantenID != 0)
            {
                o = dbConn.getScalar("SELECT b.eChargenNrVerw FROM varianten v JOIN basisartikel b ON v.BasisArtikelID=b.BasisArtikelID WHERE v.VariantenID=" + variantenID.ToString());
            }
            chargen = o != null && Convert.ToInt32(o) == (int)ChargenNrVerw.LagerPlusVerkauf;
            if (!chargen)
            {
                scannertbBarcode.Scantext = "";
            }
            UpdateArtikeldata();
            if (buEinlagern.Enabled)
            {
                Set_SelectFocus(buEinlagern);
            }
            else if (buUmlagern.Enabled)
            {
                Set_SelectFocus(buUmlagern);
            }
            else
            {
                Set_SelectFocus(buEntnahme);
            }
        }


        /// <summary>
        /// Tab from the picker jumps straight to the scan box instead of the next tab stop. Ctrl+Q
        /// runs the handbook jump-mark test, and the configured help key opens the help form. These
        /// keys are consumed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Tab)
            {
                if(ActiveControl == ucArtikelPicker)
                {   
                    Set_SelectFocus(scannertbBarcode);
                    return true;
                }

            }
            else if (keyData == (Keys.Control | Keys.Q) )
            {
                // Fakeaufruf für's Handbuch:
                HilfeToolkit.SprungMarkenTest(WindowsControlLibrary.Base.Helper.HandBuchTyp.WaWi, "InventurScanner", "InventurScannerForm");
                return true;
            }
            else if (keyData == FenvitoTastenBelegung.GetKey(FenvitoKeyActions.Help))
            {
                HilfeToolkit.HilfeForm(this, WindowsControlLibrary.Base.Helper.HandBuchTyp.WaWi, "InventurScannerForm");
                return true;
            }
            return false;
        }




        /// <summary>
        /// Clearing the scan box refreshes the display, so the stock total switches back to the
        /// whole variant.
        /// </summary>
        private void scannertbBarcode_OnClear(object sender, EventArgs e)
        {
			UpdateArtikeldata();
        }
        #endregion "Events"

        #region "Designer"

        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ScannerTextbox scannertbBarcode;
        private System.Windows.Forms.Button buClose;
        private System.Windows.Forms.Button buEinlagern;
        private System.Windows.Forms.Button buUmlagern;
        private System.Windows.Forms.ToolTip toolTip1;
        private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikelPicker;
        private System.Windows.Forms.Button buEntnahme;
        private System.Windows.Forms.Label lbBarcode;
        private WindowsControlLibrary.FenvitoTextBox ztbArtNr2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private WindowsControlLibrary.FenvitoTextBox ztbBez2;
        private System.Windows.Forms.Label label3;
        private WindowsControlLibrary.FenvitoTextBox ztbBez1;
        private System.Windows.Forms.Label lbWEPosMenge;
        private System.Windows.Forms.Label lbGesamtMenge;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        /// <summary>
        /// Disposes the designer container, which holds the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Put-away and relocation start disabled until a variant makes them valid. button1 and
        /// button2 are disabled and have no click handlers. KeyPreview is what lets
        /// InventurScannerForm_KeyDown see keys before the controls do.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventurScannerForm));
            this.buClose = new System.Windows.Forms.Button();
            this.buEntnahme = new System.Windows.Forms.Button();
            this.buUmlagern = new System.Windows.Forms.Button();
            this.buEinlagern = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lbBarcode = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbWEPosMenge = new System.Windows.Forms.Label();
            this.lbGesamtMenge = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ucArtikelPicker = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.scannertbBarcode = new WindowsControlLibrary.BaseControls.ScannerTextbox();
            this.ztbBez1 = new WindowsControlLibrary.FenvitoTextBox();
            this.ztbBez2 = new WindowsControlLibrary.FenvitoTextBox();
            this.ztbArtNr2 = new WindowsControlLibrary.FenvitoTextBox();
            this.SuspendLayout();
            // 
            // buClose
            // 
            this.buClose.Location = new System.Drawing.Point(4, 245);
            this.buClose.Name = "buClose";
            this.buClose.Size = new System.Drawing.Size(75, 23);
            this.buClose.TabIndex = 5;
            this.buClose.Text = "Beenden";
            this.toolTip1.SetToolTip(this.buClose, "Esc - Beenden");
            this.buClose.Click += new System.EventHandler(this.buClose_Click);
            // 
            // buEntnahme
            // 
            this.buEntnahme.Location = new System.Drawing.Point(4, 205);
            this.buEntnahme.Name = "buEntnahme";
            this.buEntnahme.Size = new System.Drawing.Size(113, 30);
            this.buEntnahme.TabIndex = 4;
            this.buEntnahme.Text = "PPS Entnahme";
            this.buEntnahme.Click += new System.EventHandler(this.buEntnahme_Click);
            // 
            // buUmlagern
            // 
            this.buUmlagern.Enabled = false;
            this.buUmlagern.Location = new System.Drawing.Point(120, 205);
            this.buUmlagern.Name = "buUmlagern";
            this.buUmlagern.Size = new System.Drawing.Size(113, 30);
            this.buUmlagern.TabIndex = 3;
            this.buUmlagern.Text = "Umlagern";
            this.buUmlagern.Click += new System.EventHandler(this.buUmlagern_Click);
            // 
            // buEinlagern
            // 
            this.buEinlagern.Enabled = false;
            this.buEinlagern.Location = new System.Drawing.Point(4, 172);
            this.buEinlagern.Name = "buEinlagern";
            this.buEinlagern.Size = new System.Drawing.Size(113, 30);
            this.buEinlagern.TabIndex = 2;
            this.buEinlagern.Text = "WE einlagern";
            this.buEinlagern.Click += new System.EventHandler(this.buEinlagern_Click);
            // 
            // lbBarcode
            // 
            this.lbBarcode.AutoSize = true;
            this.lbBarcode.Location = new System.Drawing.Point(1, 101);
            this.lbBarcode.Name = "lbBarcode";
            this.lbBarcode.Size = new System.Drawing.Size(28, 15);
            this.lbBarcode.TabIndex = 8;
            this.lbBarcode.Text = "C/N";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(1, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 15);
            this.label6.TabIndex = 24;
            this.label6.Text = "Art.2";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(1, 78);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 15);
            this.label7.TabIndex = 26;
            this.label7.Text = "Bez.2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 15);
            this.label3.TabIndex = 28;
            this.label3.Text = "Bez.1";
            // 
            // lbWEPosMenge
            // 
            this.lbWEPosMenge.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbWEPosMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbWEPosMenge.Location = new System.Drawing.Point(96, 122);
            this.lbWEPosMenge.Name = "lbWEPosMenge";
            this.lbWEPosMenge.Size = new System.Drawing.Size(137, 21);
            this.lbWEPosMenge.TabIndex = 29;
            this.lbWEPosMenge.Tag = "QWERTZ";
            this.lbWEPosMenge.Text = "0";
            this.lbWEPosMenge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbGesamtMenge
            // 
            this.lbGesamtMenge.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbGesamtMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbGesamtMenge.Location = new System.Drawing.Point(96, 147);
            this.lbGesamtMenge.Name = "lbGesamtMenge";
            this.lbGesamtMenge.Size = new System.Drawing.Size(137, 21);
            this.lbGesamtMenge.TabIndex = 30;
            this.lbGesamtMenge.Tag = "QWERTZ";
            this.lbGesamtMenge.Text = "0";
            this.lbGesamtMenge.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 15);
            this.label2.TabIndex = 31;
            this.label2.Text = "WE-Positionen";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(1, 150);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 15);
            this.label5.TabIndex = 32;
            this.label5.Text = "Lagermenge";
            // 
            // ucArtikelPicker
            // 
            this.ucArtikelPicker.Artikel = null;
            this.ucArtikelPicker.ArtikelNummer = "";
            this.ucArtikelPicker.ArtikelValidieren = true;
            this.ucArtikelPicker.Location = new System.Drawing.Point(4, 3);
            this.ucArtikelPicker.Name = "ucArtikelPicker";
            this.ucArtikelPicker.Size = new System.Drawing.Size(229, 21);
            this.ucArtikelPicker.Suchmodus = false;
            this.ucArtikelPicker.TabIndex = 0;
            this.ucArtikelPicker.AuswahlGeändert += new System.EventHandler(this.ucArtikelPicker_AuswahlGeändert);
            this.ucArtikelPicker.Validated += new System.EventHandler(this.ucArtikelPicker_Validated);
            // 
            // button1
            // 
            this.button1.Enabled = false;
            this.button1.Location = new System.Drawing.Point(120, 238);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(113, 30);
            this.button1.TabIndex = 33;
            this.button1.Text = "Auslagern";
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.Location = new System.Drawing.Point(120, 172);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(113, 30);
            this.button2.TabIndex = 34;
            this.button2.Text = "Einlagern";
            // 
            // scannertbBarcode
            // 
            this.scannertbBarcode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.scannertbBarcode.Location = new System.Drawing.Point(38, 98);
            this.scannertbBarcode.Name = "scannertbBarcode";
            this.scannertbBarcode.Size = new System.Drawing.Size(195, 21);
            this.scannertbBarcode.TabIndex = 1;
            this.scannertbBarcode.ScanComplete += new System.EventHandler(this.scannertbBarcode_ScanComplete);
            this.scannertbBarcode.Clear += new System.EventHandler(this.scannertbBarcode_OnClear);
            this.scannertbBarcode.Load += new System.EventHandler(this.InventurScannerForm_Load);
            this.scannertbBarcode.Enter += new System.EventHandler(this.scannertbBarcode_Enter);
            this.scannertbBarcode.Leave += new System.EventHandler(this.scannertbBarcode_Leave);
            // 
            // ztbBez1
            // 
            this.ztbBez1.BackColor = System.Drawing.Color.Beige;
            this.ztbBez1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbBez1.Location = new System.Drawing.Point(38, 51);
            this.ztbBez1.Name = "ztbBez1";
            this.ztbBez1.Protected = true;
            this.ztbBez1.ProtectedSperre = true;
            this.ztbBez1.ReadOnly = true;
            this.ztbBez1.Size = new System.Drawing.Size(195, 21);
            this.ztbBez1.TabIndex = 27;
            this.ztbBez1.TabStop = false;
            // 
            // ztbBez2
            // 
            this.ztbBez2.BackColor = System.Drawing.Color.Beige;
            this.ztbBez2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbBez2.Location = new System.Drawing.Point(38, 75);
            this.ztbBez2.Name = "ztbBez2";
            this.ztbBez2.Protected = true;
            this.ztbBez2.ProtectedSperre = true;
            this.ztbBez2.ReadOnly = true;
            this.ztbBez2.Size = new System.Drawing.Size(195, 21);
            this.ztbBez2.TabIndex = 25;
            this.ztbBez2.TabStop = false;
            // 
            // ztbArtNr2
            // 
            this.ztbArtNr2.BackColor = System.Drawing.Color.Beige;
            this.ztbArtNr2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbArtNr2.Location = new System.Drawing.Point(38, 27);
            this.ztbArtNr2.Name = "ztbArtNr2";
            this.ztbArtNr2.Protected = true;
            this.ztbArtNr2.ProtectedSperre = true;
            this.ztbArtNr2.ReadOnly = true;
            this.ztbArtNr2.Size = new System.Drawing.Size(195, 21);
            this.ztbArtNr2.TabIndex = 23;
            this.ztbArtNr2.TabStop = false;
            // 
            // InventurScannerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(237, 272);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.scannertbBarcode);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbGesamtMenge);
            this.Controls.Add(this.lbWEPosMenge);
            this.Controls.Add(this.buEntnahme);
            this.Controls.Add(this.buUmlagern);
            this.Controls.Add(this.ztbBez1);
            this.Controls.Add(this.buEinlagern);
            this.Controls.Add(this.ztbBez2);
            this.Controls.Add(this.ztbArtNr2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lbBarcode);
            this.Controls.Add(this.ucArtikelPicker);
            this.Controls.Add(this.buClose);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(253, 310);
            this.Name = "InventurScannerForm";
            this.Text = "Handheld";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InventurScannerForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InventurScannerForm_FormClosed);
            this.Load += new System.EventHandler(this.InventurScannerForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InventurScannerForm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion "Designer"
    }
}
