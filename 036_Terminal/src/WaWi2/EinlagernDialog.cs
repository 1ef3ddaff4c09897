/*
 * Runs a handheld put-away dialog: the user picks a receipt line from a list, scans or confirms a
 * batch number, scans a storage place and a quantity, and the chosen amount is moved from the
 * source receipt into a new or reused target document. LoadItems fills the list from zdtBelege and
 * restores the last batch number, so zdtBelege and dbConn must be set before the dialog is used.
 * Selecting a row stores its document and position IDs in quellBelegID and quellPosID and sets the
 * quantity limits. buEinlagern_Click then locks the source with the shared controller and token,
 * books the quantity onto matching batch objects, runs the transfer and reloads the list. The
 * put-away button is enabled by one rule, repeated in several handlers: a non-zero quantity and a
 * place that is not a helper location, unless its area is a supplier consignment store.
 */
using WindowsControlLibrary;
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Terminal.WaWi2
{
    public class EinlagernDialog : Form
    {
        #region public fields
        /// <summary>
        /// Rows of the offered receipt positions; LoadItems reads the columns Belegnummer, BelegID,
        /// EinkaufartikelpositionenID, fpMenge, fpAbgerufeneMenge and LpID from it.
        /// </summary>
        public ZephirDataTable zdtBelege;
        /// <summary>
        /// Connection for every query in this dialog; it is read directly, so it must be assigned
        /// before LoadItems or a selection runs.
        /// </summary>
        public DB_Connection dbConn;
        public bool chargen;
        #endregion
        #region private field
        /// <summary>
        /// Normalized batch number shared by the scan handler, the selection handler and the
        /// put-away; LoadItems writes it back into the batch scanner, so it survives the list
        /// reload after a put-away.
        /// </summary>
        private string chargennummer = "";
        // vom Eingangsscreen
        private int quellBelegID;
        private int quellPosID;
        /// <summary>
        /// Created on the first put-away and reused afterwards; it is cleared in the finally block
        /// of every put-away.
        /// </summary>
        private WaWi.Belege.Base.BelegController bc;
        /// <summary>
        /// Lock token shared by the source lock, the edit modes of both documents and the transfer,
        /// so they all belong to the same owner.
        /// </summary>
        private Token token;
        private float fontSize = 12F;
        private Font fettFont = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
        /// <summary>
        /// Width handed to the constructor; only the range 460 to 500 changes the layout.
        /// </summary>
        private int screenWidth;
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components;
        public DecimalTextBox dtbMenge;
        public ZephirComboBox cbxLagerplatz;
        public WaWi.Artikel.Lagerverwaltung.LagerPicker ucLagerPicker;
        private Button buClose;
        public ZephirListView listView1;
        private ColumnHeader chBelegNr;
        private ColumnHeader chMenge;
        private ColumnHeader chRestmenge;
        private Label label1;
        private Button buEinlagern;
        public ScannerTextbox scannertbCN;
        private Label lbCN;
        private Label lbLager;
        private ToolTip toolTip1;
        public ScannerTextbox scannertbLager;
        #endregion
        #region Konstruktor 
        /// <summary>
        /// Without a width, 1024 is used, which keeps the default 12 px layout.
        /// </summary>
        public EinlagernDialog()
            : this(1024)
        {
        }

        public EinlagernDialog(int ScreenWidth)
        {
            this.InitializeComponent();
            // nur für den VS-Designer beschützen gegen "Object reference not set ..."
            if (User.Current != null)
            {
                this.screenWidth = ScreenWidth;
                // Only widths from 460 to 500 switch to a 24 px font; the labels move up by 2 or 4
                // px and the quantity box and place combo move down by 2 px to fit the larger
                // text.
                if (this.screenWidth <= 500 && this.screenWidth >= 460)
                {
                    this.fontSize = 24.0F;
                    this.Font = new Font("Arial", fontSize, GraphicsUnit.Pixel);
                    fettFont = new Font("Arial", fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
                    this.scannertbLager.Font = this.Font;
                    this.ucLagerPicker.Font = this.Font;
                    this.scannertbCN.Font = this.Font;
                    //neue Größen
                    lbCN.Location = new System.Drawing.Point(lbCN.Left, lbCN.Top - 4);
                    label1.Location = new System.Drawing.Point(label1.Left, label1.Top - 2);
                    this.lbLager.Location = new System.Drawing.Point(this.lbLager.Left, this.lbLager.Top - 4);
                    this.dtbMenge.Location = new System.Drawing.Point(this.dtbMenge.Left, this.dtbMenge.Top + 2);
                    this.cbxLagerplatz.Location = new System.Drawing.Point(this.cbxLagerplatz.Left, this.cbxLagerplatz.Top + 2);
                }
                // Translation runs after the font change and before the place label gets its own
                // text from the handheld domain, so that text is the one that stays.
                Sprachtools.ControlÜbersetzen(this);
                this.lbLager.Text = Sprachtools.TranslateDom(Domain.handheld, "Lager");
                // The place picker fills and drives the place combo, which the designer sets as
                // protected and without a tab stop.
                this.ucLagerPicker.LagerplatzCombo = this.cbxLagerplatz;
                // The three columns hold the document number, the quantity and the remaining
                // quantity; the last two are typed as numbers.
                this.listView1.SetColumnTypes(ZephirColumnTypes.Text, ZephirColumnTypes.FloatValue, ZephirColumnTypes.FloatValue);
            }
        }
        #endregion

        #region Control Events

        private void EinlagernDialog_Load(object sender, EventArgs e)
        {
            // Focus starts on the place scanner, so a place can be scanned before a line is
            // chosen.
            Set_SelectFocus(scannertbLager);
        }

        private void EinlagernDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sets KeyPreview, so these keys reach this handler before the focused
            // control.
            switch (e.KeyData)
            {
                // Escape first empties the focused input; the dialog closes only when that input
                // is protected or already empty.
                case Keys.Escape:
                    {
                        if (this.ActiveControl is ScannerTextbox)
                        {
                            // A writable scanner box with text returns without handling the key,
                            // which leaves the key to the scanner box and keeps the dialog open.
                            if (!((ScannerTextbox)this.ActiveControl).Protected && ((ScannerTextbox)this.ActiveControl).Scantext != "")
                                return;
                            // sonst Close
                        }
                        else if (this.ActiveControl is DecimalTextBox)
                        {
                            // For the quantity box, both Value and Text are reset and the key is
                            // consumed so the control gets no further Escape.
                            if (!((DecimalTextBox)this.ActiveControl).Protected && this.dtbMenge.Text != "")
                            {
                                this.dtbMenge.Value = decimal.Zero;
                                this.dtbMenge.Text = "";
                                e.SuppressKeyPress = e.Handled = true;
                                return;
                            }
                            // sonst Close
                        }
                        else if (this.ActiveControl is WaWi.Artikel.Lagerverwaltung.LagerPicker)
                        {
                            // A chosen place is cleared first; a second Escape then closes the
                            // dialog.
                            if (((WaWi.Artikel.Lagerverwaltung.LagerPicker)this.ActiveControl).Lagerplatz != null)
                            {
                                ((WaWi.Artikel.Lagerverwaltung.LagerPicker)this.ActiveControl).Lagerplatz = null;
                                e.SuppressKeyPress = e.Handled = true;
                                return;
                            }
                            // sonst Close
                        }
                        this.Close();
                        return;
                    }
                case Keys.Return:
                    {
                        // Return on a selected list row behaves like activating it, which loads
                        // batch and place data and may jump to the place scanner.
                        if (this.ActiveControl == this.listView1 && this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0)
                        { // Simulate ItemActivate
                            this.listView1_ItemActivate(this.listView1, null);
                            e.SuppressKeyPress = e.Handled = true;
                            return;
                        }
                        if (this.ActiveControl is ScannerTextbox)
                        {
                            // An empty writable scanner box moves on to the next control instead
                            // of completing a scan.
                            if (!((ScannerTextbox)this.ActiveControl).Protected && ((ScannerTextbox)this.ActiveControl).Scantext == "")
                            {
                                // weiter zum nächsten
                                Toolkit.Next(this.ActiveControl);
                                return;
                            }
                        }
                        break;
                    }
                case Keys.F4:
                    {
                        // PerformClick does nothing while the button is disabled, so F4 obeys the
                        // same enable rule as the button.
                        buEinlagern.PerformClick();
                        break;
                    }
            }
        }

        private void buClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Books the entered quantity of the selected position onto the scanned place; it leaves at
        /// once unless the quantity is non-zero and the place passes the enable rule.
        /// </summary>
        private void buEinlagern_Click(object sender, EventArgs e)
        {
            WaWi.Artikel.Lagerverwaltung.LagerPlatz einlagerPlatz = this.ucLagerPicker.Lagerplatz;
            if ((this.dtbMenge.Value == decimal.Zero) ||
                (einlagerPlatz == null) ||
                ((einlagerPlatz.Lager.IstHilfslagerOrt) && (einlagerPlatz.LagerBereich.LagerTyp != WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager)))
                return;

            // The requested amount is kept here because dtbMenge.Value is overwritten with the
            // remainder after a successful transfer, and the final message compares against it.
            decimal zumÜberführenDeklariert = this.dtbMenge.Value;
            WarteWin warteWin = null;
            if (bc == null)
                bc = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong();
            if (token == null)
                token = new Token();
            try
            {
                warteWin = new WarteWin(Sprachtools.Translate("Einlagerung..."), true);
                warteWin.Show();
                // Lets the wait window paint before the blocking load and transfer start.
                Application.DoEvents();
                WaWi.Belege.Base.BelegBase quellbeleg = this.bc.Lade_Beleg(this.quellBelegID);
                // The source row lock is bound to the token before edit mode is requested with
                // that token.
                this.bc.SetRowLockerToken(this.quellBelegID, this.token);
                try
                {
                    quellbeleg.QueryEditmode(true, this.token);
                    // When the setup only allows closed documents to be transferred, the source is
                    // marked closed so the transfer accepts it.
                    if (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().NurAbgeschlosseneBelegeÜberführbar)
                        quellbeleg.Abgeschlossen = true;
                }
                catch (ApplicationException)
                {
                    // An ApplicationException from QueryEditmode means the receipt or a follow-up
                    // document is locked elsewhere; edit mode is left and the controller cleared
                    // before returning, and the finally block then does both again and reloads the
                    // list.
                    warteWin.Hide();
                    MessageBox.Show(this, Sprachtools.Translate("Der Wareneingang oder ein Folgebeleg wird schon bearbeitet." +
                                                                "Abbruch!"),
                                    Sprachtools.S_Achtung, MessageBoxButtons.OK,
                                    User.Screen_PrimaryScreen_Bounds.Width <= 240 ? MessageBoxIcon.None : MessageBoxIcon.Exclamation);
                    this.bc.LeaveEditmode(this.token);
                    this.bc.Clear();
                    return;
                }
                // Stays true unless the batch loop runs and takes nothing; the check after the
                // loop shows the no-items message when it is false.
                bool keineÜberführung = true;
                decimal rest = this.dtbMenge.Value;
                decimal überführungsMenge = 0;
                decimal kannÜberführtWerden = 0;
                {
                    // Only the position whose ID equals quellPosID is handled; the loop stops
                    // after it.
                    foreach (WaWi.Belege.Interfaces.IArtikelPosition ap in quellbeleg.ArtikelPositionen)
                    {
                        if (ap.ID != this.quellPosID)
                            continue;
                        // Positions whose batch mode is LagerPlusVerkauf need a batch number
                        // before anything is moved.
                        if ((ap.Artikel.BasisArtikel.ChargenNrVerw == WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf) && (scannertbCN.Scantext == ""))
                        {
                            warteWin.Hide();
                            ZephirEvents.Notification(Sprachtools.Translate("Bitte die Chargennr. noch eintragen."));
                            return;
                        }
                        else
                        {
                            // Open quantity of the position, used afterwards to show the new
                            // remainder; for example Menge 20 and AbgerufeneMenge 5 give 15.
                            kannÜberführtWerden = ap.Menge - ap.AbgerufeneMenge;
                            // Without single objects the whole entered quantity goes onto the
                            // position itself.
                            if ((ap.EinzelObjekte == null) || (ap.EinzelObjekte.Count == 0))
                            {
                                ap.TempÜberführungsMenge = rest;
                                überführungsMenge = rest;
                            }
                            else
                            {
                                string scanText = scannertbCN.Scantext;
                                // A 7- or 13-character scan starting with R loses its first
                                // character before matching, so R plus six digits is matched as
                                // the six digits.
                                chargennummer = (scanText.Length == 7 || scanText.Length == 13) && scanText.StartsWith("R")
                                    ? scanText.Substring(1)
                                    : scanText;
                                // The entered quantity is spread over the objects with this batch
                                // and remaining stock; the limit call bounds each share to between
                                // zero and the object's remaining quantity. For example, rest 10
                                // with objects holding 6 and 8 takes 6 and then 4; a third match
                                // would take 0 and end the loop.
                                foreach (WaWi.Belege.Serials.FolgePositionsObjekt fpo in ap.EinzelObjekte)
                                    if (fpo.Charge == this.chargennummer && fpo.RestMenge > 0.0m)
                                    {
                                        decimal übernahmeMenge = FMath.Clamp(rest, 0.0m, fpo.RestMenge);
                                        fpo.ÜberführungsMenge = übernahmeMenge;
                                        überführungsMenge += übernahmeMenge;
                                        rest -= übernahmeMenge;
                                        if (übernahmeMenge == 0.0m)
                                            break;
                                    }
                                ap.TempÜberführungsMenge = überführungsMenge;
                                // True when at least part of the quantity was placed on objects;
                                // when nothing matched, rest still equals the entered quantity and
                                // the put-away stops below.
                                keineÜberführung = rest != this.dtbMenge.Value;
                            }
                            // The target place is stored on the order position so the transfer
                            // puts the stock there.
                            ap.BestellungsPosition.ZielLager = this.ucLagerPicker.Lagerplatz;
                        }
                        break;
                    }
                }
                // quellbeleg: der angebotene Beleg
                // Zielbeleg: der Beleg, der angelgt wird bzw. aufgerufen wird
                if (!keineÜberführung)
                {
                    // kein Beleg wird angelegt bzw. aufgerufen
                    warteWin.Hide();
                    ZephirEvents.Notification(Sprachtools.Translate("Es wurden\nKEINE Artikel eingelagert."));
                    return;
                }
                WaWi.Belege.Base.BelegBase zielbeleg = null;
                // Looks for a target document of the same type, created today, for the same
                // business partner and not archived, protected or booked, so repeated put-aways on
                // one day can reuse it.
                DataReaderEx dreBelegZiele = this.dbConn.getResultReaderEx(
                    "SELECT BelegID FROM einkaufbeleg eb WHERE eb.BelegTyp=" + (int)BelegTyp.zEinBelegneu + " AND eb.dateErstellung=" + dbConn.Functions.Date.ExpressionString + " AND eb.GeschaeftspartnerID=" + quellbeleg.GeschäftspartnerID + " AND eb.bArchiv=0 AND eb.bGeschuetzt=0 AND eb.bGebucht=0 AND eb.bVerbucht=0");
                try
                {
                    // The first candidate not already in edit mode is claimed with the token;
                    // candidates that are busy or fail to load are skipped.
                    while (dreBelegZiele.Read())
                    {
                        try
                        {
                            zielbeleg = this.bc.Lade_Beleg(dreBelegZiele.GetInt32(0));
                            if (!zielbeleg.Editiermodus)
                            {
                                zielbeleg.QueryEditmode(true, this.token);
                                break;
                            }
                            zielbeleg = null;
                        }
                        catch { zielbeleg = null; }
                    }
                }
                finally
                {
                    if (dreBelegZiele != null)
                        dreBelegZiele.Dispose();
                }
                // Remembered before a new document is created, because only a newly created target
                // is deleted unconditionally when nothing was moved.
                bool zielbelegNeu = zielbeleg == null;
                if (zielbeleg == null)
                    zielbeleg = this.bc.Erzeuge_Beleg(BelegTyp.zEinBelegneu, this.token);
                // Performs the item and place put-away transfer from source to target with the
                // shared controller and token; its result decides whether the list row is updated.
                bool blgÜberführungOk = new WaWi.Belege.Base.Belegüberführung().ÜberführungStarten(null, quellbeleg, WaWi.Belege.Base.ÜberführungsTyp.Standardüberführung_ArtikelItemeinlegern__Artikelplatzeinlegern, zielbeleg, false, false, this.bc, this.token);

                if (blgÜberführungOk)
                {
                    // The row selected when the put-away started is updated in place, although the
                    // finally block reloads the whole list afterwards.
                    ListViewItem lvi = this.listView1.SelectedItems[0];
                    // New remainder of the position: with 15 open and 10 moved, 5 is shown in the
                    // remaining column and put back into the quantity box.
                    rest = kannÜberführtWerden - überführungsMenge;
                    lvi.SubItems[2].Text = Format.NKSMinAnzeige(rest);
                    einlagerPlatz = this.ucLagerPicker.Lagerplatz;
                    // Same enable rule as the guard at the top, using the new remainder as the
                    // quantity.
                    this.buEinlagern.Enabled = rest != decimal.Zero && einlagerPlatz != null && (!einlagerPlatz.Lager.IstHilfslagerOrt || einlagerPlatz.LagerBereich.LagerTyp == WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager);
                    this.dtbMenge.Value = rest;
                }
                warteWin.Hide();
                // A newly created target document is deleted when the transfer failed or nothing
                // was moved; a reused one only when it ends up empty. Errors from the delete are
                // swallowed so the finally block still runs.
                if ((!blgÜberführungOk) || (zielbeleg.ArtikelPositionen.Count == 0) || überführungsMenge == decimal.Zero)
                {
                    //leere Belege müssen weg 
                    try { if (zielbelegNeu || zielbeleg.ArtikelPositionen.Count == 0) zielbeleg.Delete(); ZephirEvents.Notification(Sprachtools.Translate("Es wurden KEINE Artikel eingelagert.")); }
                    catch { }
                }
                else
                {
                    // A filled target is released from edit mode here; the source and any lock are
                    // released by the controller in the finally block.
                    zielbeleg.LeaveEditmode();
                    // A full booking reports one number; a partial one reports the moved and the
                    // requested quantity, for example 6 of 10.
                    if (zumÜberführenDeklariert == überführungsMenge)
                        ZephirEvents.Notification(Sprachtools.Translate("Es wurden {0} Artikel eingelagert.", Format.NKSMinAnzeige(überführungsMenge)));
                    else
                        ZephirEvents.Notification(Sprachtools.Translate("Es wurden {0} von {1} Artikel(n) eingelagert.", Format.NKSMinAnzeige(überführungsMenge), Format.NKSMinAnzeige(zumÜberführenDeklariert)));
                }
            }
            catch(Exception exc)
            {
                if (warteWin != null)
                    warteWin.Hide();
                // Hides the wait window before the exception leaves the dialog; the finally block
                // still releases the locks.
                throw exc;
            }
            finally
            {
                if (warteWin != null)
                    warteWin.Hide();
                // Runs on every exit path after the lock, including the early returns, so edit
                // mode is always left and the controller emptied before the list is rebuilt from
                // scratch.
                this.bc.LeaveEditmode(this.token);
                this.bc.Clear();
                LoadItems("");
                // After a reload with rows, focus goes to the batch scanner for the next scan.
                if (this.listView1.Items.Count > 0)
                    Set_SelectFocus(scannertbCN);
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the list from zdtBelege, preselects the position last used with the current
        /// batch number and sets focus by how many rows there are and whether one is selected.
        /// </summary>
        public void LoadItems(string scanText)
        {
            if (scanText.Length == 7 || scanText.Length == 13)
                if (scanText.StartsWith("R"))
                    scanText.Substring(1);
            this.listView1.Items.Clear();
            // Puts the last normalized batch number back into the batch scanner after the list is
            // cleared.
            this.scannertbCN.Scantext = chargennummer;

            //die zuletzt bearbeitete Artikelposition.
            int letzteEinkaufArtikelPositionenID = Convert.ToInt32(dbConn.getScalar("SELECT eap.EinkaufArtikelPositionenID FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID AND bap.eChargenNrVerw=" + (int)(WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf) + " LEFT JOIN einkaufartikelobjekt eao ON eap.EinkaufArtikelPositionenID=eao.EinkaufArtikelPositionenID LEFT JOIN bestellungartikelobjekt bao ON eao.BestellungArtikelObjektID=bao.BestellungArtikelObjektID WHERE bao.aCharge=" + DbTools.ValueToDBValue(chargennummer)));
            // The table is refreshed from the database so remainders reflect a put-away just made.
            this.zdtBelege.Resync();
            this.zdtBelege.First();
            while (!this.zdtBelege.EOF)
            {
                int einkaufArtikelPositionenID = this.zdtBelege.GetInt32("EinkaufartikelpositionenID");
                ListViewItem lvi = new ListViewItem(new string[3]);
                lvi.Text = this.zdtBelege.GetString("Belegnummer");
                // The Tag holds the document ID at index 0 and the position ID at index 1, the
                // order listView1_SelectedIndexChanged reads them in.
                lvi.Tag = new List<int>() { this.zdtBelege.GetInt32("BelegID"), einkaufArtikelPositionenID };
                decimal d = this.zdtBelege.GetDecimal("fpMenge");
                lvi.SubItems[1].Text = Format.NKSMinAnzeige(d);
                // Remaining column equals quantity minus already called-off quantity, for example
                // 12 minus 4 gives 8.
                d -= this.zdtBelege.GetDecimal("fpAbgerufeneMenge");
                lvi.SubItems[2].Text = Format.NKSMinAnzeige(d);
                lvi.Selected = letzteEinkaufArtikelPositionenID == einkaufArtikelPositionenID;
                this.listView1.Items.Add(lvi);
                // A row without a place, read as 0, falls back to a completed numeric place scan;
                // the picker is set on every row, so after the loop it holds the place of the last
                // row.
                int lpID = this.zdtBelege.GetNullsafeInt("LpID");
                if (lpID == 0 && this.scannertbLager.IsScanComplete)
                    int.TryParse(this.scannertbLager.Scantext, out lpID);
                this.ucLagerPicker.Lagerplatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpID);
                this.zdtBelege.Next();
            }
            // With rows and no preselected position the first row is selected and the list
            // focused; with a preselected one the batch scanner gets focus; with no rows only the
            // close button is left.
            if (this.zdtBelege.RowCount > 0)
                if (this.listView1.SelectedItems == null || this.listView1.SelectedItems.Count == 0)
                { //einzige Position sofort selektieren
                    this.listView1.Items[0].Selected = true;
                    Set_SelectFocus(listView1);
                }
                else
                    Set_SelectFocus(scannertbCN);
            else
            {
                Set_SelectFocus(this.buClose);
            }
        }

        /// <summary>
        /// Calls Select and then Focus, so the control is both active on the form and holding
        /// keyboard focus.
        /// </summary>
        private void Set_SelectFocus(Control c)
        {
            c.Select();
            c.Focus();
        }

        /// <summary>
        /// Reads the selected row's remainder, sets the quantity limits and, for a non-zero
        /// remainder, loads batch and place data of the position and then applies the enable rule.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The remainder is parsed back from the displayed text of the third column; without a
            // selection it is zero.
            decimal selektierteMenge = this.listView1.SelectedItems != null && this.listView1.SelectedItems.Count > 0 ? Convert.ToDecimal(this.listView1.SelectedItems[0].SubItems[2].Text) : decimal.Zero;
            bool res = selektierteMenge != decimal.Zero; 
            // A zero remainder protects the quantity box, so nothing can be entered for a fully
            // stored line.
            this.dtbMenge.Protected = !res;
            if (res)
            {
                // The limits run from zero to the remainder in either sign: 15 gives 0 to 15, and
                // -3 gives -3 to 0.
                this.dtbMenge.MaxValue = Math.Max(decimal.Zero, selektierteMenge);
                this.dtbMenge.MinValue = Math.Min(decimal.Zero, selektierteMenge);
            }
            this.dtbMenge.Value = selektierteMenge;
            if (selektierteMenge != decimal.Zero)
            {
                List<int> lii = (List<int>)this.listView1.SelectedItems[0].Tag;
                this.quellBelegID = lii[0];
                this.quellPosID = lii[1];
                // One row per ordered object of the position with its batch, the order position's
                // place and batch mode, and the object quantity minus all successor object
                // quantities; rows whose remainder is zero are dropped.
                ZephirDataTable zdt = new ZephirDataTable(this.dbConn,
                                                    "SELECT bao.aCharge,bap.LagerplatzID,bap.eChargenNrVerw,bao.fpMenge-SUM(IFNULL(eao2.fpMenge,0)) AS Restmenge\n" +
                                                    " FROM einkaufartikelpositionen eap\n" +
                                                    " JOIN bestellungartikelpositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID AND bap.eChargenNrVerw=" + (int)(WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf) + "\n" +
                                                    " LEFT JOIN einkaufartikelobjekt eao ON eap.EinkaufArtikelPositionenID=eao.EinkaufArtikelPositionenID\n" +
                                                    " LEFT JOIN bestellungartikelobjekt bao ON eao.BestellungArtikelObjektID=bao.BestellungArtikelObjektID\n" +
                                                    " LEFT JOIN einkaufartikelobjekt eao2 ON eao.EinkaufArtikelObjektID=eao2.VorgaengerArtikelObjektID\n" +
                                                    " WHERE eap.EinkaufArtikelPositionenID=" + this.quellPosID + " GROUP BY bao.BestellungArtikelObjektID\n" +
                                                    " HAVING Restmenge<>0");
                zdt.First();
                if (zdt.RowCount > 0) //Chaotischer Beleg könnte leer sein.
                {
                    /////////// wird auch bei unbekannte Artikel gebraucht wo dann keine Chargennr. gesetzt wird ////////
                    string scanText = scannertbCN.Scantext;
                    // Same normalization as in the put-away, so a 7- or 13-character scan starting
                    // with R is compared without the R.
                    chargennummer = (scanText.Length == 7 || scanText.Length == 13) && scanText.StartsWith("R")
                        ? scanText.Substring(1)
                        : scanText;
                    // True when a row with this batch number is found; the Restmenge and aCharge
                    // reads below take the table's current row.
                    bool istgesetzt = zdt.Locate("aCharge", this.chargennummer);

                    #region "LagerplatzIn" setzen
                    if (!zdt.IsDBNull("LagerplatzID"))
                    {
                        int lpID = zdt.GetInt32("LagerplatzID");
                        WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerPlatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpID);
                        // für Postenartikel und chaotischer Beleg immer vorgabelagerplatz sonst wird scannertbLager.Scantext wird evtl.zu lagerplatz in zdt ersetzt
                        if (lagerPlatz == WaWi.Artikel.Lagerverwaltung.LagerManager.GetChaotischesLagerDefaultPlatz())
                        {
                            int lpScanID;
                            if (int.TryParse(this.scannertbLager.Scantext, out lpScanID))
                                this.ucLagerPicker.Lagerplatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lpScanID);
                        }
                        else
                        {
                            // Any other stored place is forced into the picker, and a scanned
                            // number that differs from it is cleared so the scanner does not show
                            // a conflicting place.
                            this.ucLagerPicker.Lagerplatz = lagerPlatz;
                            // nötig z,z die scanText ausgelesenen Lagernr überschrieben zu werden
                            int lpScanID;
                            if (int.TryParse(this.scannertbLager.Scantext, out lpScanID) && lpScanID != lpID)
                                this.scannertbLager.Scantext = "";
                        }
                    }
                    #endregion

                    #region Chargen-Handling
                    // Objects without a batch number leave the batch scanner writable only for
                    // batch mode LagerPlusVerkauf.
                    if (zdt.IsDBNull("aCharge"))
                        this.scannertbCN.Protected = zdt.GetInt32("eChargenNrVerw") != (int)(WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf);
                    else
                    {
                        // A matching batch fills in its remainder; an empty scanner takes the
                        // row's batch and marks the scan complete; a different scanned batch is
                        // rejected by zeroing the quantity, emptying the scanner, focusing it and
                        // keeping the button disabled.
                        if (istgesetzt)
                            this.dtbMenge.Value = zdt.GetDecimal("Restmenge");
                        else if (scannertbCN.Scantext == "")
                        {
                            scannertbCN.Scantext = zdt.GetString("aCharge");
                            scannertbCN.SetScanComplete(true);
                            this.dtbMenge.Value = zdt.GetDecimal("Restmenge");
                        }
                        else
                        {
                            this.dtbMenge.Value = decimal.Zero;
                            this.buEinlagern.Enabled = false;
                            scannertbCN.Scantext = "";
                            Set_SelectFocus(scannertbCN);
                            res = false;
                        }
                        this.scannertbCN.Protected = false;
                    }
                    #endregion
                }
            }

            WaWi.Artikel.Lagerverwaltung.LagerPlatz einlagerPlatz = this.ucLagerPicker.Lagerplatz;
            // The final enable rule for the put-away button; the same check is used in
            // buEinlagern_Click and ucLagerPicker_Validated.
            this.buEinlagern.Enabled = res && (einlagerPlatz != null) && (!einlagerPlatz.Lager.IstHilfslagerOrt || (einlagerPlatz.LagerBereich.LagerTyp == WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager));
        }

        /// <summary>
        /// Activation reruns the selection logic and moves on to the place scanner when the batch
        /// needs no further input.
        /// </summary>
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            this.listView1_SelectedIndexChanged(sender, e);
            // A protected batch scanner or one with a completed scan means the batch step is done.
            if (this.scannertbCN.Protected || this.scannertbCN.IsScanComplete)
                Set_SelectFocus(((ScannerTextbox)this.scannertbLager));
        }

        /// <summary>
        /// A finished batch scan is normalized and re-checked against the selected position; focus
        /// then goes to the quantity when the scan stayed complete, or back to the batch scanner
        /// when it was rejected.
        /// </summary>
        private void scannertbCN_ScanComplete(object sender, EventArgs e)
        {
            string scanText = scannertbCN.Scantext;
            // Here only a 13-character scan starting with R loses its first character; a
            // 7-character one is kept whole.
            chargennummer = scanText.Length == 13 && scanText.StartsWith("R")
                ? scanText.Substring(1)
                : scanText;
            this.listView1_SelectedIndexChanged(sender, e);
            if (this.scannertbCN.IsScanComplete)
                Set_SelectFocus(this.dtbMenge);
            else
                Set_SelectFocus(((ScannerTextbox)this.scannertbCN));

        }

        /// <summary>
        /// A place scan is trimmed of a leading "99:" or "R", parsed as a place number, shown in
        /// the picker and checked with the enable rule; a non-numeric scan or a failing lookup
        /// sends focus back to the place scanner.
        /// </summary>
        private void scannertbLager_ScanComplete(object sender, EventArgs e)
        {
            int lagerNr;
            string txt=this.scannertbLager.Scantext;
            if (txt.StartsWith("99:"))
                txt= txt.Substring(3);
            else if(txt.StartsWith("R"))
                txt= txt.Substring(1); 
            if (int.TryParse(txt, out lagerNr))
                try
                {
                    this.ucLagerPicker.Lagerplatz = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(lagerNr);
                    // Called directly because setting the place in code does not run the picker's
                    // Validated event.
                    this.ucLagerPicker_Validated(sender, e);
                    Set_SelectFocus(this.dtbMenge);
                }
                catch
                {
                    Set_SelectFocus(this.scannertbLager);
                }
            else
                Set_SelectFocus(this.scannertbLager);
        }

        /// <summary>
        /// Disables put-away when no place is chosen; otherwise applies the enable rule with the
        /// current quantity.
        /// </summary>
        private void ucLagerPicker_Validated(object sender, EventArgs e)
        {
            if (this.ucLagerPicker.Lagerplatz == null)
            {
                this.buEinlagern.Enabled = false;
                return;
            }
            WaWi.Artikel.Lagerverwaltung.LagerPlatz lp = this.ucLagerPicker.Lagerplatz;
            this.buEinlagern.Enabled = (this.dtbMenge.Value != decimal.Zero) && (lp != null) && (!lp.Lager.IstHilfslagerOrt || (lp.LagerBereich.LagerTyp == WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager));
        }

        #region Helppages

        /// <summary>
        /// Ctrl+Q and the configured help key open help pages for this dialog and are reported as
        /// handled; other keys return false and go through normal processing and the form's KeyDown
        /// handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Q | Keys.Control))
            {
                HilfeToolkit.SprungMarkenTest(HandBuchTyp.Haupthilfe,
                                              "ScannerEinlagernDialog", "ScannerEinlagernDialogForm");
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Hilfe))
            {
                HilfeToolkit.HilfeForm(this, HandBuchTyp.Haupthilfe,
                                       "ScannerEinlagernDialogForm");
                return true;
            }
            return false;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Frees the designer components, including the tooltip, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 234 by 296 layout; the put-away button starts disabled and the form sets
        /// KeyPreview so EinlagernDialog_KeyDown sees keys first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinlagernDialog));
            this.buClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buEinlagern = new System.Windows.Forms.Button();
            this.scannertbCN = new WindowsControlLibrary.BaseControls.ScannerTextbox();
            this.lbCN = new System.Windows.Forms.Label();
            this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.listView1 = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chRestmenge = new System.Windows.Forms.ColumnHeader();
            this.cbxLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lbLager = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ucLagerPicker = new WaWi.Artikel.Lagerverwaltung.LagerPicker();
            this.scannertbLager = new WindowsControlLibrary.BaseControls.ScannerTextbox();
            this.SuspendLayout();
            // 
            // buClose
            // 
            this.buClose.Location = new System.Drawing.Point(1, 272);
            this.buClose.Name = "buClose";
            this.buClose.Size = new System.Drawing.Size(75, 23);
            this.buClose.TabIndex = 7;
            this.buClose.Text = "Beenden";
            this.toolTip1.SetToolTip(this.buClose, "Esc - Beenden");
            this.buClose.Click += new System.EventHandler(this.buClose_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 251);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Menge";
            // 
            // buEinlagern
            // 
            this.buEinlagern.Enabled = false;
            this.buEinlagern.Location = new System.Drawing.Point(159, 247);
            this.buEinlagern.Name = "buEinlagern";
            this.buEinlagern.Size = new System.Drawing.Size(74, 23);
            this.buEinlagern.TabIndex = 6;
            this.buEinlagern.Text = "Einlagern";
            this.toolTip1.SetToolTip(this.buEinlagern, "F4 - Einlagerung starten");
            this.buEinlagern.Click += new System.EventHandler(this.buEinlagern_Click);
            // 
            // scannertbCN
            // 
            this.scannertbCN.DescriptionLabel = this.lbCN;
            this.scannertbCN.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.scannertbCN.Location = new System.Drawing.Point(30, 224);
            this.scannertbCN.Name = "scannertbCN";
            this.scannertbCN.Size = new System.Drawing.Size(202, 21);
            this.scannertbCN.TabIndex = 4;
            this.scannertbCN.ScanComplete += new System.EventHandler(this.scannertbCN_ScanComplete);
            // 
            // lbCN
            // 
            this.lbCN.AutoSize = true;
            this.lbCN.Location = new System.Drawing.Point(0, 227);
            this.lbCN.Name = "lbCN";
            this.lbCN.Size = new System.Drawing.Size(28, 15);
            this.lbCN.TabIndex = 7;
            this.lbCN.Text = "C/N";
            // 
            // dtbMenge
            // 
            this.dtbMenge.Location = new System.Drawing.Point(58, 248);
            this.dtbMenge.MaxValue = new decimal(new int[] { 1316134902, 2328, 0, 65536 });
            this.dtbMenge.MinValue = new decimal(new int[] { 1316134902, 2328, 0, -2147418112 });
            this.dtbMenge.Name = "dtbMenge";
            this.dtbMenge.Size = new System.Drawing.Size(101, 21);
            this.dtbMenge.TabIndex = 5;
            this.dtbMenge.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // listView1
            // 
            this.listView1.AllowColumnReorder = true;
            this.listView1.BackColor = System.Drawing.SystemColors.Window;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBelegNr,
            this.chMenge,
            this.chRestmenge});
            this.listView1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(1, 1);
            this.listView1.MultiSelect = true;
            this.listView1.Name = "listView1";
            this.listView1.Protected = false;
            this.listView1.Size = new System.Drawing.Size(232, 169);
            this.listView1.SpalteAnpassen = true;
            this.listView1.SpaltenGeschützt = new int[] { 0, 0, 0 };
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Blg.Nr.";
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chRestmenge
            // 
            this.chRestmenge.Text = "Restmg.";
            // 
            // cbxLagerplatz
            // 
            this.cbxLagerplatz.BackColor = System.Drawing.Color.Beige;
            this.cbxLagerplatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbxLagerplatz.FormattingEnabled = true;
            this.cbxLagerplatz.Location = new System.Drawing.Point(40, 198);
            this.cbxLagerplatz.Name = "cbxLagerplatz";
            this.cbxLagerplatz.Protected = true;
            this.cbxLagerplatz.SelectedID = 0;
            this.cbxLagerplatz.Size = new System.Drawing.Size(117, 23);
            this.cbxLagerplatz.TabIndex = 2;
            this.cbxLagerplatz.TabStop = false;
            // 
            // lbLager
            // 
            this.lbLager.AutoSize = true;
            this.lbLager.Location = new System.Drawing.Point(1, 202);
            this.lbLager.Name = "lbLager";
            this.lbLager.Size = new System.Drawing.Size(53, 15);
            this.lbLager.TabIndex = 9;
            this.lbLager.Text = "<Lager>";
            // 
            // ucLagerPicker
            // 
            this.ucLagerPicker.LagerAuswahlAusInventur = false;
            this.ucLagerPicker.Location = new System.Drawing.Point(1, 174);
            this.ucLagerPicker.Name = "ucLagerPicker";
            this.ucLagerPicker.Size = new System.Drawing.Size(232, 21);
            this.ucLagerPicker.TabIndex = 1;
            this.ucLagerPicker.Validated += new System.EventHandler(this.ucLagerPicker_Validated);
            // 
            // scannertbLager
            // 
            this.scannertbLager.DescriptionLabel = this.lbLager;
            this.scannertbLager.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.scannertbLager.Location = new System.Drawing.Point(158, 199);
            this.scannertbLager.Name = "scannertbLager";
            this.scannertbLager.Size = new System.Drawing.Size(74, 21);
            this.scannertbLager.TabIndex = 3;
            this.scannertbLager.ScanComplete += new System.EventHandler(this.scannertbLager_ScanComplete);
            // 
            // EinlagernDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 296);
            this.Controls.Add(this.dtbMenge);
            this.Controls.Add(this.scannertbLager);
            this.Controls.Add(this.lbLager);
            this.Controls.Add(this.lbCN);
            this.Controls.Add(this.scannertbCN);
            this.Controls.Add(this.buEinlagern);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.buClose);
            this.Controls.Add(this.cbxLagerplatz);
            this.Controls.Add(this.ucLagerPicker);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "EinlagernDialog";
            this.Text = "Einlagern";
            this.Load += new System.EventHandler(this.EinlagernDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EinlagernDialog_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
