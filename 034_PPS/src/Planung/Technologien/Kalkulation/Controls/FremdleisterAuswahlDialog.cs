/*
 * A Windows Forms dialog for choosing an external supplier for an outsourced service, either by
 * supplier or by individual price tier. The constructor restores per-user settings, sets column
 * types and calls InitLieferantenListBox. That method turns the passed rebates into two lists: one
 * row per supplier in rlvLieferanten, and in rlvRabatte one automatic-tier row per supplier plus
 * one row per rebate. The cbPreiseEinzeln checkbox decides which list is visible and which list
 * the LieferantenZuordnung property reads from. Both checkbox states are written back to the
 * current user's settings whenever they change.
 */
using WindowsControlLibrary;
using System;
using System.Windows.Forms;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Globalization;
using WaWi.Geschäftspartner;
using WaWi.Artikel.Rabatte;
using ArtikelModul.Rabatte;

namespace PPS.Planung.Technologien.Kalkulation.Controls
{
    /// <summary>
    /// Zusammenfassende Beschreibung für FremdeleisterAuswahlDialog.
    /// </summary>
    public class FremdleisterAuswahlDialog : ZephirDialog
    {
        /// <summary>
        /// Supplier ID whose rows get the radio mark (ImageIndex 1) first; compared against each
        /// rebate's supplier ID while the lists are filled.
        /// </summary>
        private int defaultLieferant;
        /// <summary>
        /// Standard numeric format for prices, "n" followed by the configured number of price
        /// decimals, e.g. "n2" for 2.
        /// </summary>
        private string curnks;
        /// <summary>
        /// Numeric format for quantities and delivery times, built the same way from the
        /// quantity-decimals setting.
        /// </summary>
        private string nks;
        /// <summary>
        /// Required quantity in PPS units; each rebate's threshold, converted to PPS units, is
        /// compared with it to colour tier rows.
        /// </summary>
        private decimal ppsMenge;
        private System.ComponentModel.IContainer components;
        private ZephirLabel zephirLabel1;
        private ZephirRadioListView rlvLieferanten;
        private ZephirLabel lFremdleistung;
        private ZephirCheckBox cbPreiseEinzeln;
        private ZephirCheckBox cbFesterLieferant;
        private ZephirRadioListView rlvRabatte;
        /// <summary>
        /// Only column of rlvLieferanten.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chLieferant;
        /// <summary>
        /// The chr* headers are the columns of rlvRabatte; their Index values address the SubItems
        /// of every row added there.
        /// </summary>
        private System.Windows.Forms.ColumnHeader chrLieferant;
        private System.Windows.Forms.ColumnHeader chrBezeichnung;
        private System.Windows.Forms.ColumnHeader chrMenge;
        private System.Windows.Forms.ColumnHeader chrMengePPSE;
        private System.Windows.Forms.ColumnHeader chrLieferzeit;
        private System.Windows.Forms.ColumnHeader chrBemerkung;
        private System.Windows.Forms.ColumnHeader chrVon;
        private System.Windows.Forms.ColumnHeader chrBis;
        private System.Windows.Forms.ColumnHeader chrPreisPro;
        private System.Windows.Forms.ColumnHeader chrPreis;
        private System.Windows.Forms.ColumnHeader chrPreisProPPSE;

        /// <summary>
        /// Erstellt den Dialog
        /// </summary>
        public FremdleisterAuswahlDialog(System.Collections.ArrayList rabatte, string text, int defaultLieferantID, decimal ppsMenge)
        {
            //
            // Erforderlich für die Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
            // Without a current user the dialog keeps only its designer state, because every
            // setting below is read from that user.
            if (User.Current == null)
            {
                return;
            }

            // Yields a standard "n<digits>" format string, so 3 configured decimals make 1234.5
            // appear as 1,234.500 in an en-US culture.
            this.curnks = "n" + ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS_PPS.ToString();
            this.nks = "n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();

            this.ppsMenge = ppsMenge;

            // The array is sized to the column count and filled by column Index, so it stays
            // correct if the designer reorders columns.
            ZephirColumnTypes[] zct = new ZephirColumnTypes[this.rlvRabatte.Columns.Count];
            zct[chrLieferant.Index] = ZephirColumnTypes.Text;
            zct[chrBezeichnung.Index] = ZephirColumnTypes.Text;
            zct[chrMenge.Index] = ZephirColumnTypes.Num;
            zct[chrMengePPSE.Index] = ZephirColumnTypes.Num;
            zct[chrPreisPro.Index] = ZephirColumnTypes.Num;
            zct[chrPreis.Index] = ZephirColumnTypes.Num;
            zct[chrPreisProPPSE.Index] = ZephirColumnTypes.Num;
            zct[chrLieferzeit.Index] = ZephirColumnTypes.Int;
            zct[chrBis.Index] = ZephirColumnTypes.Date;
            zct[chrVon.Index] = ZephirColumnTypes.Date;
            zct[chrBemerkung.Index] = ZephirColumnTypes.Text;

            rlvRabatte.SetColumnTypes(zct);

            // The handler is attached before the stored value is assigned, so a change away from
            // the designer's unchecked state runs it and updates the label text and list
            // visibility.
            this.cbPreiseEinzeln.CheckedChanged += new EventHandler(cbPreiseEinzeln_CheckedChanged);
            this.cbPreiseEinzeln.Checked = PreiseEinzelnChecked;

            // Overrides the button positions set in InitializeComponent.
            this.buOK.Location = new System.Drawing.Point(349, 5);
            this.buAbbrechen.Location = new System.Drawing.Point(430, 5);

            // Only one of the two lists is shown at a time; the handler keeps this in step later.
            if (this.cbPreiseEinzeln.Checked)
            {
                this.rlvLieferanten.Visible = false;
            }
            else
            {
                this.rlvRabatte.Visible = false;
            }

            // Restored before its handler is attached, so loading the stored value does not write
            // it back; it defaults to true.
            this.cbFesterLieferant.Checked = User.Current.GetBoolValue(GetType(), "FesterLieferant", true);
            this.cbFesterLieferant.CheckedChanged += new EventHandler(cbFesterLieferant_CheckedChanged);
            this.rlvRabatte.SelectedIndexChanged += new EventHandler(rlvRabatte_SelectedIndexChanged);

            this.defaultLieferant = defaultLieferantID;
            this.InitLieferantenListBox(rabatte);

            // For example text "Drehen " and ppsMenge 2.5 with nks "n2" give "Drehen Menge: 2.50
            // ST" (untranslated, en-US).
            this.Fremdleistung = text + Sprachtools.Translate("Menge") + ": " + (ppsMenge.ToString(this.nks)) + " ST";
        }

        /// <summary>
        /// Informiert darüber ob die Lieferantenauswahl temporär gilt, oder der Fremdleister (vorerst) fix zugewiesen werden soll.
        /// TRUE muss beim Kartenstart an WZ-Kontrolle weitergegeben werden, damit dort im Inventurbuch als Lieferant der Fremdleister eingetragen wird.
        /// </summary>
        public bool FixerLieferant
        {
            // Reads the checkbox directly, so the value reflects the state when the dialog was
            // closed.
            get { return this.cbFesterLieferant.Checked; }
        }

        /// <summary>
        /// Informiert die aufrufende Methode über die Wahl der "PreiseEinzeln"-Checkbox
        /// </summary>
        public bool PreiseEinzeln
        {
            get { return this.cbPreiseEinzeln.Checked; }
        }

        /// <summary>
        /// Liefert die Zuordnung mit dem gewählten Lieferanten und Rabatt.
        /// </summary>
        public LieferantenZuordnung LieferantenZuordnung
        {
            get
            {
                LieferantenZuordnung lz = new LieferantenZuordnung();
                if (this.cbPreiseEinzeln.Checked)
                {
                    // In tier mode the marked row's tag is returned as is: an automatic row
                    // carries RabattID 0, a tier row carries the rebate ID and price.
                    if (this.rlvRabatte.GetMarkedItem().Tag == null)
                    {
                        return lz;
                    }

                    return (LieferantenZuordnung)this.rlvRabatte.GetMarkedItem().Tag;
                }

                // In supplier mode only the supplier ID is filled in; the other fields keep the
                // defaults of the parameterless constructor.
                lz.LieferantID = ((Lieferant)this.rlvLieferanten.GetMarkedItem().Tag).ID;

                return lz;
            }
        }
        /// <summary>
        /// Persisted per user under the dialog type; the constructor reads it to set the initial
        /// checkbox state.
        /// </summary>
        public static bool PreiseEinzelnChecked
        {
            get
            {
                return User.Current.GetBoolValue(typeof(FremdleisterAuswahlDialog), "PreiseEinzeln", false);
            }
            set
            {
                User.Current.SetBoolValue(typeof(FremdleisterAuswahlDialog), "PreiseEinzeln", value);
            }

        }

        /// <summary>
        /// Befüllt die "rlvLieferanten"-Listbox mit den übergebenen Rabatten.
        /// Als Nebenwirkung wird auch die "rlvRabatte"-ListBox befüllt.
        /// Wird der standard-Lieferant nicht gefunden (weil der Rabatt gesperrt ist), so wird der Folgeeintrag verwendet.
        /// </summary>
        /// <param name="rabatte"></param>
        private void InitLieferantenListBox(System.Collections.ArrayList rabatte)
        {
            // gefunden is reset per rebate and tells whether its supplier already has rows;
            // defaultGefunden stays set once the default supplier is marked, so only its first row
            // is marked.
            bool gefunden = false;
            bool defaultGefunden = false;
            ListViewItem li = null;
            // Currency code of the current client; the per-PPS-unit price is shown in it, while
            // the list price keeps the catalogue currency.
            String kk = User.Current.Mandant.Währung.WKZ;
            foreach (Rabatt rb in rabatte)
            {
                gefunden = false;
                // Rebates without a supplier or whose supplier has Auftragssperre set are skipped
                // completely and appear in neither list.
                if (rb.Lieferant != null && !rb.Lieferant.Auftragssperre)
                {                       
                    // Linear search by supplier ID, so each supplier gets exactly one supplier row
                    // and one automatic row, however many rebates it has.
                    foreach (ListViewItem lvi in this.rlvLieferanten.Items)
                    {
                        if (((Lieferant)lvi.Tag).ID == rb.Lieferant.ID)
                        { gefunden = true; break; }
                    } //foreach
                    if (!gefunden)
                    {
                        // The string array creates one SubItem per rlvRabatte column, so every
                        // Index used below exists.
                        li = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                        li.SubItems[chrLieferant.Index].Text = rb.Lieferant.FirmBez1;
                        li.SubItems[chrBemerkung.Index].Text = Sprachtools.Translate("Staffel automatisch wählen");
                        li.SubItems[chrMenge.Index].Text = Sprachtools.Translate("automatisch");
                        // RabattID 0 marks this as the automatic-tier row; the label handlers and
                        // LieferantenZuordnung distinguish it by that value.
                        li.Tag = new LieferantenZuordnung(rb.Lieferant.ID, 0, 0, 0);
                        li.ImageIndex = 0;
                        li.BackColor = ZephirColors.ProtectedBackColor;
                        rlvRabatte.Items.Add(li);
                    }

                    ArtikelfaktorenInfo AI = rb.ArtikelfaktorenInfo(false);
                    // With KatalogartikelID 0 the price basis and factor come from the master
                    // article, otherwise from the catalogue article.
                    decimal preisProEkEinheit = (AI.KatalogartikelID == 0) ? AI.PreisProEkStamm : AI.PreisProKat;
                    decimal ekEinheitZuPPSEineinheit = (AI.KatalogartikelID == 0) ? 
                        AI.FaktorEkZuLagerStammZurBerechnung * AI.FaktorLagerZuPPS : 
                        AI.FaktorEkZuLagerKatZurBerechnung * AI.FaktorLagerZuPPS;
                    decimal wechselkurs = AI.WährungKat.FremdwährungsKurs;
                    String wz = AI.WährungKat.WKZ;

                    // individuelle Preislistenanzeige
                    ListViewItem lvi_preisliste = new ListViewItem(new string[this.rlvRabatte.Columns.Count]);
                    lvi_preisliste.SubItems[chrLieferant.Index].Text = rb.Lieferant.FirmBez1;
                    lvi_preisliste.SubItems[chrBezeichnung.Index].Text = AI.NummerUndBezeichnung;
                    lvi_preisliste.SubItems[chrPreis.Index].Text = rb.Preisliste[0].ToString(curnks) + " " + wz;
                    // Price per PPS unit = list price × exchange rate ÷ (price basis × EK-to-PPS
                    // factor); e.g. 12 × 1 ÷ (1 × 4) = 3.
                    lvi_preisliste.SubItems[chrPreisProPPSE.Index].Text = (rb.Preisliste[0] * wechselkurs / ( preisProEkEinheit * ekEinheitZuPPSEineinheit)).ToString(curnks) + " " + kk;
                    lvi_preisliste.SubItems[chrPreisPro.Index].Text = rb.MengeProPreis.ToString(nks);
                    lvi_preisliste.SubItems[chrMenge.Index].Text = Rabatt.MengeFormat(rb.Menge, rb.RabattTyp) + " " + rb.Einheit.Einheitenzeichen;                       
                    // The tier threshold is shown a second time in PPS units by the same factor,
                    // e.g. 10 EK units × 4 = 40.
                    lvi_preisliste.SubItems[chrMengePPSE.Index].Text = Rabatt.MengeFormat(rb.Menge * ekEinheitZuPPSEineinheit, rb.RabattTyp) + " " + AI.EinheitPPS.Einheitenzeichen;
                    lvi_preisliste.SubItems[chrBemerkung.Index].Text = rb.Bemerkung;
                    lvi_preisliste.SubItems[chrLieferzeit.Index].Text = rb.Lieferzeit.ToString(nks);
                    lvi_preisliste.ImageIndex = 0;

                    // Yellow marks a tier that does not fit the required quantity: with threshold
                    // 10 × 4 = 40, a "from" tier is yellow for ppsMenge 30, and any other tier
                    // type is yellow for ppsMenge 50.
                    if ((rb.RabattTypMengeAb && ppsMenge < rb.Menge * ekEinheitZuPPSEineinheit)
                        || (!rb.RabattTypMengeAb && ppsMenge > rb.Menge * ekEinheitZuPPSEineinheit))
                    {
                        lvi_preisliste.BackColor = System.Drawing.Color.Yellow;
                        // Non-fitting rows get a tag without the tier type and threshold; fitting
                        // rows below also pass RabattTypMengeAb and Menge.
                        lvi_preisliste.Tag = new LieferantenZuordnung(rb.Lieferant.ID, 0, rb.ID, rb.Preisliste[0] * wechselkurs / (preisProEkEinheit * ekEinheitZuPPSEineinheit));
                    }
                    else
                    {
                        lvi_preisliste.Tag = new LieferantenZuordnung(rb.Lieferant.ID, 
                                                                      0, 
                                                                      rb.ID, 
                                                                      rb.Preisliste[0] * wechselkurs / (preisProEkEinheit * ekEinheitZuPPSEineinheit), 
                                                                      rb.RabattTypMengeAb, 
                                                                      rb.Menge);
                    }

                    // Year 1 is treated as no date, so the column stays empty; a start date still
                    // in the future turns the row red.
                    if (rb.DateVon != null && rb.DateVon.Date.Year > 1)
                    {
                        lvi_preisliste.SubItems[this.chrVon.Index].Text = rb.DateVon.Date.ToShortDateString();
                        if (rb.DateVon.Date > DateTime.Now.Date)
                        {
                            // Red is set after the yellow check, so a date problem overrides the
                            // quantity colouring.
                            lvi_preisliste.BackColor = System.Drawing.Color.Red;
                        }
                    }
                    if (rb.DateBis != null && rb.DateBis.Date.Year > 1)
                    {
                        lvi_preisliste.SubItems[this.chrBis.Index].Text = rb.DateBis.Date.ToShortDateString();
                        if (rb.DateBis.Date < DateTime.Now.Date)
                        {
                            lvi_preisliste.BackColor = System.Drawing.Color.Red;
                        }
                    }

                    this.rlvRabatte.Items.Add(lvi_preisliste);

                    // The supplier row is added after its automatic row and first tier row, and
                    // only for the first rebate of each supplier.
                    if (!gefunden)
                    {
                        ListViewItem lieferant = new ListViewItem(new string[this.rlvLieferanten.Columns.Count]);
                        lieferant.SubItems[chLieferant.Index].Text = rb.Lieferantenbezeichnung;
                        lieferant.Tag = rb.Lieferant;
                        // Only the first row of the default supplier is marked; li here is the
                        // automatic row created for this same rebate.
                        if (rb.Lieferant.ID == defaultLieferant)
                        {
                            if (!defaultGefunden)
                            {
                                lieferant.ImageIndex = 1;
                                li.ImageIndex = 1;
                                defaultGefunden = true;
                            }
                            else
                            {
                                lieferant.ImageIndex = 0;
                                li.ImageIndex = 0;
                            }
                        }
                        else
                        {
                            lieferant.ImageIndex = 0;
                            li.ImageIndex = 0;
                        }
                        rlvLieferanten.Items.Add(lieferant);
                    }
                } //if
            } //foreach
            // With no default supplier among the rows, the first row of each list is marked
            // instead.
            if (rlvLieferanten.Items.Count > 0)
            {
                if (!defaultGefunden)
                {
                    rlvLieferanten.Items[0].ImageIndex = 1;
                }
            }
            if (rlvRabatte.Items.Count > 0)
            {
                if (!defaultGefunden)
                {
                    rlvRabatte.Items[0].ImageIndex = 1;
                }
            }
            // Moves the selection forward once, then once more for each leading row with
            // ImageIndex 0, stopping at the first marked row; marks [0,0,1] give three calls in
            // total.
            this.rlvLieferanten.SelectNextItem();
            foreach (ListViewItem lvi in this.rlvLieferanten.Items)
            {
                if (lvi.ImageIndex != 0)
                {
                    break;
                }
                this.rlvLieferanten.SelectNextItem();
            }

            this.rlvRabatte.SelectNextItem();
            foreach (ListViewItem lvi in this.rlvRabatte.Items)
            {
                if (lvi.ImageIndex != 0)
                {
                    break;
                }
                this.rlvRabatte.SelectNextItem();
            }

            // Sorting runs after the selection is placed.
            this.rlvLieferanten.SortBy();
            this.rlvRabatte.SortBy();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The configured OK key focuses and clicks the OK button and is consumed here.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.OK))
            {
                this.OkButton.Focus();
                this.OkButton.PerformClick();
                return true;
            }
            if (keyData == Keys.Space || keyData == Keys.Down)
            {
                // Space and Down step through supplier rows only while that list has focus; other
                // controls get the default handling.
                if (this.rlvLieferanten.Focused)
                {
                    // If stepping forward fails, SelectPrevItem is called once per row to move
                    // back towards the first row.
                    if (!this.rlvLieferanten.SelectNextItem())
                    {
                        for (int i = 0; i <= this.rlvLieferanten.Items.Count - 1; i++)
                            this.rlvLieferanten.SelectPrevItem();
                    }
                    // All radio marks are cleared and then only the selected row is marked, so the
                    // mark follows the keyboard selection.
                    foreach (ListViewItem item in this.rlvLieferanten.Items)
                        item.ImageIndex = 0;
                    if (this.rlvLieferanten.SelectedItems.Count > 0)
                        this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
                    return true;
                }
            }
            // Up moves back one row and moves the radio mark the same way as Down.
            if (keyData == Keys.Up)
            {
                if (this.rlvLieferanten.Focused)
                {
                    this.rlvLieferanten.SelectPrevItem();
                    foreach (ListViewItem item in this.rlvLieferanten.Items)
                        item.ImageIndex = 0;
                    if (this.rlvLieferanten.SelectedItems.Count > 0)
                        this.rlvLieferanten.SelectedItems[0].ImageIndex = 1;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private void cbPreiseEinzeln_CheckedChanged(object sender, EventArgs e)
        {
            // The wording speaks of a price only when a tier row (RabattID not 0) is marked in
            // tier mode; otherwise it speaks of a supplier.
            this.cbFesterLieferant.Text = (this.cbPreiseEinzeln.Checked
                                         && rlvRabatte.GetMarkedItem() != null
                                         && rlvRabatte.GetMarkedItem().Tag != null
                                         && ((LieferantenZuordnung)rlvRabatte.GetMarkedItem().Tag).RabattID != 0)
                                           ? Sprachtools.Translate("Diesen Preis für denselben FL-Artikel in allen Staffeln verwenden")
                                           : Sprachtools.Translate("Diesen Lieferanten für denselben FL-Artikel in allen Staffeln verwenden");
            // Same key that PreiseEinzelnChecked reads, so the next dialog opens in the same mode.
            User.Current.SetBoolValue(GetType(), "PreiseEinzeln", this.cbPreiseEinzeln.Checked);
            this.rlvLieferanten.Visible = !this.cbPreiseEinzeln.Checked;
            this.rlvRabatte.Visible = this.cbPreiseEinzeln.Checked;
        }

        private void cbFesterLieferant_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the choice immediately; the constructor reads it back with default true.
            User.Current.SetBoolValue(GetType(), "FesterLieferant", this.cbFesterLieferant.Checked);
        }

        private void rlvRabatte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection leaves the label text as it is.
            if (this.rlvRabatte.SelectedItems.Count > 0)
            {
                ListViewItem item = this.rlvRabatte.SelectedItems[0];
                // Same decision as in cbPreiseEinzeln_CheckedChanged, but based on the selected
                // row rather than the marked one.
                this.cbFesterLieferant.Text = (((LieferantenZuordnung)item.Tag).RabattID != 0)
                                            ? Sprachtools.Translate("Diesen Preis für den selben FL-Artikel in allen Staffeln verwenden")
                                            : Sprachtools.Translate("Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden");
            }
        }

        /// <summary>
        /// Holt oder setzt den Anzeigetext.
        /// </summary>
        public String Fremdleistung
        {
            get
            {
                 // Backed directly by the lFremdleistung label; the constructor sets it from the
                 // passed text and quantity.
                 return this.lFremdleistung.Text;
            }
            set
            {
                this.lFremdleistung.Text = value;
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose; the base class still
            // runs in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.components = new System.ComponentModel.Container();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.rlvLieferanten = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.lFremdleistung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbPreiseEinzeln = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbFesterLieferant = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.rlvRabatte = new WindowsControlLibrary.BaseControls.ZephirRadioListView();
            this.chrLieferant = new System.Windows.Forms.ColumnHeader();
            this.chrBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chrMenge = new System.Windows.Forms.ColumnHeader();
            this.chrMengePPSE = new System.Windows.Forms.ColumnHeader();
            this.chrPreis = new System.Windows.Forms.ColumnHeader();
            this.chrPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chrPreisProPPSE = new System.Windows.Forms.ColumnHeader();
            this.chrLieferzeit = new System.Windows.Forms.ColumnHeader();
            this.chrBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chrVon = new System.Windows.Forms.ColumnHeader();
            this.chrBis = new System.Windows.Forms.ColumnHeader();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(547, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(459, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 310);
            this.buttonPanel.Size = new System.Drawing.Size(633, 40);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.BackColor = System.Drawing.Color.White;
            this.zephirLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirLabel1.Location = new System.Drawing.Point(0, 0);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(633, 63);
            this.zephirLabel1.TabIndex = 1007;
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rlvLieferanten
            // 
            this.rlvLieferanten.AllowColumnReorder = true;
            this.rlvLieferanten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rlvLieferanten.BackColor = System.Drawing.SystemColors.Window;
            this.rlvLieferanten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLieferant});
            this.rlvLieferanten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvLieferanten.FullRowSelect = true;
            this.rlvLieferanten.GridLines = true;
            this.rlvLieferanten.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.rlvLieferanten.HideSelection = false;
            this.rlvLieferanten.Location = new System.Drawing.Point(0, 77);
            this.rlvLieferanten.MultiSelect = true;
            this.rlvLieferanten.Name = "rlvLieferanten";
            this.rlvLieferanten.Protected = false;
            this.rlvLieferanten.Size = new System.Drawing.Size(633, 188);
            this.rlvLieferanten.SpalteAnpassen = true;
            this.rlvLieferanten.SpaltenGeschützt = new int[1];
            this.rlvLieferanten.TabIndex = 5;
            this.rlvLieferanten.UseCompatibleStateImageBehavior = false;
            this.rlvLieferanten.View = System.Windows.Forms.View.Details;
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            this.chLieferant.Width = 406;
            // 
            // lFremdleistung
            // 
            this.lFremdleistung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lFremdleistung.BackColor = System.Drawing.Color.White;
            this.lFremdleistung.Location = new System.Drawing.Point(4, 6);
            this.lFremdleistung.Name = "lFremdleistung";
            this.lFremdleistung.Size = new System.Drawing.Size(623, 57);
            this.lFremdleistung.TabIndex = 1013;
            this.lFremdleistung.Text = "zephirLabel3";
            this.lFremdleistung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPreiseEinzeln
            // 
            this.cbPreiseEinzeln.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbPreiseEinzeln.Location = new System.Drawing.Point(4, 269);
            this.cbPreiseEinzeln.Name = "cbPreiseEinzeln";
            this.cbPreiseEinzeln.Size = new System.Drawing.Size(145, 19);
            this.cbPreiseEinzeln.TabIndex = 1017;
            this.cbPreiseEinzeln.Text = "Staffelpreise auflisten";
            this.cbPreiseEinzeln.UseVisualStyleBackColor = true;
            // 
            // cbFesterLieferant
            // 
            this.cbFesterLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbFesterLieferant.Checked = true;
            this.cbFesterLieferant.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbFesterLieferant.Location = new System.Drawing.Point(4, 289);
            this.cbFesterLieferant.Name = "cbFesterLieferant";
            this.cbFesterLieferant.Size = new System.Drawing.Size(412, 19);
            this.cbFesterLieferant.TabIndex = 1018;
            this.cbFesterLieferant.Text = "Diesen Lieferanten für den selben FL-Artikel in allen Staffeln verwenden";
            this.cbFesterLieferant.UseVisualStyleBackColor = true;
            // 
            // rlvRabatte
            // 
            this.rlvRabatte.AllowColumnReorder = true;
            this.rlvRabatte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rlvRabatte.BackColor = System.Drawing.SystemColors.Window;
            this.rlvRabatte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chrLieferant,
            this.chrBezeichnung,
            this.chrMenge,
            this.chrMengePPSE,
            this.chrPreis,
            this.chrPreisPro,
            this.chrPreisProPPSE,
            this.chrLieferzeit,
            this.chrBemerkung,
            this.chrVon,
            this.chrBis});
            this.rlvRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rlvRabatte.FullRowSelect = true;
            this.rlvRabatte.GridLines = true;
            this.rlvRabatte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.rlvRabatte.HideSelection = false;
            this.rlvRabatte.Location = new System.Drawing.Point(0, 66);
            this.rlvRabatte.MultiSelect = true;
            this.rlvRabatte.Name = "rlvRabatte";
            this.rlvRabatte.Protected = false;
            this.rlvRabatte.Size = new System.Drawing.Size(633, 199);
            this.rlvRabatte.SpalteAnpassen = true;
            this.rlvRabatte.SpaltenGeschützt = new int[11];
            this.rlvRabatte.TabIndex = 1016;
            this.rlvRabatte.UseCompatibleStateImageBehavior = false;
            this.rlvRabatte.View = System.Windows.Forms.View.Details;
            // 
            // chrLieferant
            // 
            this.chrLieferant.Text = "Lieferant";
            this.chrLieferant.Width = 120;
            // 
            // chrBezeichnung
            // 
            this.chrBezeichnung.Text = "Nr. und Bez.";
            this.chrBezeichnung.Width = 120;
            // 
            // chrMenge
            // 
            this.chrMenge.Text = "Menge in EK-Einh.";
            this.chrMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMenge.Width = 120;
            // 
            // chrMengePPSE
            // 
            this.chrMengePPSE.Text = "Menge in PPS-Einh.";
            this.chrMengePPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrMengePPSE.Width = 120;
            // 
            // chrPreis
            // 
            this.chrPreis.Text = "Preis EK";
            this.chrPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chrPreisPro
            // 
            this.chrPreisPro.Text = "Preis pro";
            this.chrPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreisPro.Width = 90;
            // 
            // chrPreisProPPSE
            // 
            this.chrPreisProPPSE.Text = "Preis pro PPS-Einh.";
            this.chrPreisProPPSE.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrPreisProPPSE.Width = 120;
            // 
            // chrLieferzeit
            // 
            this.chrLieferzeit.Text = "Lieferzeit";
            this.chrLieferzeit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrLieferzeit.Width = 80;
            // 
            // chrBemerkung
            // 
            this.chrBemerkung.Text = "Bemerkungen";
            this.chrBemerkung.Width = 150;
            // 
            // chrVon
            // 
            this.chrVon.Text = "gilt ab";
            this.chrVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrVon.Width = 90;
            // 
            // chrBis
            // 
            this.chrBis.Text = "gilt bis";
            this.chrBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chrBis.Width = 90;
            // 
            // FremdleisterAuswahlDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(633, 350);
            this.Controls.Add(this.rlvRabatte);
            this.Controls.Add(this.cbFesterLieferant);
            this.Controls.Add(this.cbPreiseEinzeln);
            this.Controls.Add(this.lFremdleistung);
            this.Controls.Add(this.rlvLieferanten);
            this.Controls.Add(this.zephirLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(630, 366);
            this.Name = "FremdleisterAuswahlDialog";
            this.Text = "Lieferantenauswahl für die Fremdleistung";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.zephirLabel1, 0);
            this.Controls.SetChildIndex(this.rlvLieferanten, 0);
            this.Controls.SetChildIndex(this.lFremdleistung, 0);
            this.Controls.SetChildIndex(this.cbPreiseEinzeln, 0);
            this.Controls.SetChildIndex(this.cbFesterLieferant, 0);
            this.Controls.SetChildIndex(this.rlvRabatte, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
