/*
 * Edits a supplier-specific discount or tiered price in a dialog built on RabattDialog, adding a
 * minimum order value, a direct-article checkbox and a line that converts the entered quantity
 * into PPS units. The constructor locks the article and customer-group selectors and, when a user
 * is logged in, wires the quantity and article events. FaktorZuPPSberechnen takes a conversion
 * factor and format string from either the selected article or the discount's catalogue article,
 * then refreshes the bottom label through tbMenge_ContentChanged. On closing with OK, the minimum
 * order value is written back and a missing supplier blocks the close.
 */
#region using
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using WindowsControlLibrary;
using FiBuModul.Base;
using WährungsModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
#endregion
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul.Rabatte
{
    public class FremdleistungsArtikelStaffelpreiseDialog : RabattDialog
    {
        #region members
        /// <summary>
        /// Article put back into the article selector when the direct-article box is unchecked; it
        /// may be null.
        /// </summary>
        private Artikel flArtikel;

        private Rabatt _rabattIntern;

        /// <summary>
        /// Quantity-to-PPS multiplier shared by FaktorZuPPSberechnen and tbMenge_ContentChanged; a
        /// value of 1 hides the conversion line.
        /// </summary>
        decimal faktorEinheitZuPPS = 1;
        /// <summary>
        /// Composite format for the conversion line: {0} receives the entered quantity and {1} the
        /// converted PPS quantity.
        /// </summary>
        string faktorEinheitZuPPSstring = "{0}{1}";
        #endregion



        #region ctor

        public FremdleistungsArtikelStaffelpreiseDialog(Rabatt r, AnzeigeFilter anzeigeFilter, Artikel flArtikel)
            : base(r, anzeigeFilter)
        {
            InitializeComponent();
            this.cobArtikelOderArtikelgruppe.Protected = true;
            this.cobKundeOderKundegruppe.Protected = true;
            this.flArtikel = flArtikel;
            this.ucArtikel.Protected = true;
            this.ucArtikelKat.Protected = true;
            cobBezeichnung.FragenObHinzufügen = false;
            cobBezeichnung.HinzufügenOhneFrage = false;
            
            // Without a current user the dialog keeps only the settings above, so no handlers are
            // attached and the factor stays 1.
            if (User.Current == null)
                return;
            Erweitert = false;
            SetHauptControl(ucLieferant);
            // Focus goes to the quantity when a supplier is already set, otherwise to the supplier
            // field.
            if (r.Lieferant != null)
                ActiveControl = tbMenge;
            else
                ActiveControl = ucLieferant;
            // The discount must be stored before FaktorZuPPSberechnen runs, because that method
            // reads it.
            this._rabattIntern = r;
            FaktorZuPPSberechnen();
            tbMenge.ContentChanged += new EventHandler(tbMenge_ContentChanged);
            ucArtikel.AuswahlGeändert += new EventHandler(ucArtikel_AuswahlGeändert);

            // The box starts checked when no article is preselected; with no fallback article,
            // unchecking could restore nothing, so the box is locked instead of getting a handler.
            this.cbDirektartikel.Checked = this.ucArtikel.Artikel == null;
            if (this.cbDirektartikel.Checked && flArtikel == null)
                this.cbDirektartikel.Protected = true;
            else
                this.cbDirektartikel.CheckedChanged += new EventHandler(cbDirektartikel_CheckedChanged);

            // Sales discounts format the minimum order value with the sales unit-price decimals,
            // all other areas with the general unit-price decimals.
            ZephirEinrichtung ez = ZephirEinrichtung.GetEinrichtung();
            if (r.WaWiBereich == WaWiBereich.Verkauf)
                tbMindestBestellwert.Format = "n" + ez.EinzelpreiseNKS_VK.ToString();
            else
                tbMindestBestellwert.Format = "n" + ez.EinzelpreiseNKS.ToString();
            tbMindestBestellwert.Value = MindestBestellwert;

            if (cobWährung.SelectedItem != null)
            {
                laEuroOderProzent2.Text = Währung.GetByTag((string)cobWährung.SelectedItem).WKZ;
            }
        }

        /// <summary>
        /// Checking clears the article selection, and unchecking restores flArtikel, so the
        /// selector always mirrors the box.
        /// </summary>
        void cbDirektartikel_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbDirektartikel.Checked)
                this.ucArtikel.Artikel = null;

            if (this.cbDirektartikel.Checked && flArtikel == null)
                this.cbDirektartikel.Protected = true;

            if (!this.cbDirektartikel.Checked)
                this.ucArtikel.Artikel = flArtikel;
        }

        private void FaktorZuPPSberechnen()
        {
            Rabatt r = this._rabattIntern;

            // Without a catalogue article, the factor comes from the selected article's base
            // article; in purchasing, a purchase-to-sales factor of 10 and a sales-to-PPS factor
            // of 6 give 60 PPS units per purchase unit.
            if (r.Katalogartikel == null)
            {
                // Articles with an ID of 1 or lower are handled like no article and reset the
                // factor to 1.
                if (ucArtikel.Artikel != null && ucArtikel.Artikel.ID > 1)
                {
                    if (r.WaWiBereich == WaWiBereich.Einkauf)
                    {
                        this.faktorEinheitZuPPS = ucArtikel.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung * ucArtikel.Artikel.BasisArtikel.FaktorVkZuPPS;
                        this.faktorEinheitZuPPSstring = "{0} " + ucArtikel.Artikel.BasisArtikel.EKEinheit + " ("+Sprachtools.Translate("EK")+") = {1} " + ucArtikel.Artikel.BasisArtikel.PPSEinheit.MatchCode + " ("+Sprachtools.Translate("PPS")+")";
                    }
                    else
                    {
                        this.faktorEinheitZuPPS = ucArtikel.Artikel.BasisArtikel.FaktorVkZuPPS;
                        this.faktorEinheitZuPPSstring = "{0} " + ucArtikel.Artikel.BasisArtikel.VKEinheit + " ("+Sprachtools.Translate("VK")+") = {1} " + ucArtikel.Artikel.BasisArtikel.PPSEinheit.MatchCode + " ("+Sprachtools.Translate("PPS")+")";
                    }
                }
                else
                {
                    this.faktorEinheitZuPPS = 1;
                }
            }
            else 
            {
                // A catalogue article also locks the customer, customer category, direct-article
                // box and currency.
                if (r.Katalogartikel.Artikel != null && r.Katalogartikel.Artikel.ID > 1)
                {
                    this.faktorEinheitZuPPS *= r.Katalogartikel.Artikel.BasisArtikel.FaktorVkZuPPS * r.Katalogartikel.FaktorEkZuVKZurBerechnung;
                    this.faktorEinheitZuPPSstring = "{0} " + this._rabattIntern.Katalogartikel.Einheit + " ("+Sprachtools.Translate("Kat.-Einheit")+") = {1} " + r.Katalogartikel.Artikel.BasisArtikel.PPSEinheit.MatchCode + " ("+Sprachtools.Translate("PPS")+")";
                    this.ucKunde.Protected = true;
                    this.ucKundenKat.Protected = true;
                    this.cbDirektartikel.Protected = true;
                    this.cobWährung.Protected = true;
                }
                else
                {
                    this.faktorEinheitZuPPS = 1;
                }
            }

            // Refreshes the conversion label so it matches the new factor without waiting for a
            // quantity edit.
            tbMenge_ContentChanged(null, null);
        }

        private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
        {
            FaktorZuPPSberechnen();
        }

        void tbMenge_ContentChanged(object sender, EventArgs e)
        {
            // A factor of 1 means no conversion is shown, so the label is emptied.
            if (this.faktorEinheitZuPPS == 1)
            {
                lbBottom.Text = "";
                return;
            }

            // With a quantity of 5 and a factor of 12, the label shows 5 and 60, each formatted
            // with four decimals, in the units named by the format string.
            lbBottom.Text = string.Format(faktorEinheitZuPPSstring, this.tbMenge.Value.ToString("n4"), (this.tbMenge.Value * this.faktorEinheitZuPPS).ToString("n4"));
        }
        #endregion

        #region Methods

        #region OnClosing
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The minimum order value is copied back on OK before the supplier check, so it is
            // written even when that check then cancels the close.
            if (DialogResult == DialogResult.OK)
            {
                this.MindestBestellwert = this.tbMindestBestellwert.Value;
            }

            if (DialogResult == DialogResult.OK && ucLieferant.Lieferant == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
        }
        #endregion
        #endregion

        /// <summary>
        /// Shows the currency code of the selected currency next to the minimum order value.
        /// </summary>
        private void cobWährung_ContentChanged(object sender, EventArgs e)
        {
            if (cobWährung.SelectedItem != null)
            {
                Währung w = Währung.GetByTag((string)cobWährung.SelectedItem);
                laEuroOderProzent2.Text = w.WKZ;
            }
        }

        #region Vom Windows Form Designer generierter Code

        private System.Windows.Forms.Label lbBottom;
        private ZephirCheckBox cbDirektartikel;
        private ZephirLabel laMindestBestellwert;
        private DecimalTextBox tbMindestBestellwert;
        private ZephirLabel laEuroOderProzent2;
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbBottom = new System.Windows.Forms.Label();
            this.cbDirektartikel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tbMindestBestellwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laEuroOderProzent2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMindestBestellwert = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbRabatt.SuspendLayout();
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.gbLieferant.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRabatt
            // 
            this.gbRabatt.Controls.Add(this.laMindestBestellwert);
            this.gbRabatt.Controls.Add(this.tbMindestBestellwert);
            this.gbRabatt.Controls.Add(this.laEuroOderProzent2);
            this.gbRabatt.Size = new System.Drawing.Size(466, 130);
            this.gbRabatt.Controls.SetChildIndex(this.laEuroOderProzent2, 0);
            this.gbRabatt.Controls.SetChildIndex(this.tbMindestBestellwert, 0);
            this.gbRabatt.Controls.SetChildIndex(this.laMindestBestellwert, 0);
            this.gbRabatt.Controls.SetChildIndex(this.laMenge, 0);
            this.gbRabatt.Controls.SetChildIndex(this.tbRabatt, 0);
            this.gbRabatt.Controls.SetChildIndex(this.cobRabattTyp, 0);
            this.gbRabatt.Controls.SetChildIndex(this.laEuroOderProzent, 0);
            this.gbRabatt.Controls.SetChildIndex(this.buErweitert, 0);
            this.gbRabatt.Controls.SetChildIndex(this.laEinheit, 0);
            this.gbRabatt.Controls.SetChildIndex(this.tbMenge, 0);
            this.gbRabatt.Controls.SetChildIndex(this.gbLieferant, 0);
            // 
            // gbDaten
            // 
            this.gbDaten.Size = new System.Drawing.Size(466, 243);
            this.cobBezeichnung.Size = new System.Drawing.Size(320, 23);
            this.buErweitert.Location = new System.Drawing.Point(360, 103);
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            this.cobArtikelOderArtikelgruppe.Visible = false;
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
            this.gbArtikel.Controls.Add(this.cbDirektartikel);
            this.gbArtikel.Controls.SetChildIndex(this.ucArtikelKat, 0);
            this.gbArtikel.Controls.SetChildIndex(this.ucArtikel, 0);
            this.gbArtikel.Controls.SetChildIndex(this.cobArtikelOderArtikelgruppe, 0);
            this.gbArtikel.Controls.SetChildIndex(this.cbDirektartikel, 0);
            this.tbKundenArtikelnummer.Visible = false;
            this.laKundenArtikelnummer.Visible = false;
            this.cobWährung.Size = new System.Drawing.Size(72, 23);
            this.cobWährung.ContentChanged += new System.EventHandler(this.cobWährung_ContentChanged);
            // 
            // lbBottom
            // 
            this.lbBottom.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lbBottom.Location = new System.Drawing.Point(8, 376);
            this.lbBottom.Name = "lbBottom";
            this.lbBottom.Size = new System.Drawing.Size(284, 36);
            this.lbBottom.TabIndex = 1002;
            this.lbBottom.Text = "label2";
            this.lbBottom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDirektartikel
            // 
            this.cbDirektartikel.AutoSize = true;
            this.cbDirektartikel.Location = new System.Drawing.Point(0, 10);
            this.cbDirektartikel.Name = "cbDirektartikel";
            this.cbDirektartikel.Size = new System.Drawing.Size(91, 19);
            this.cbDirektartikel.TabIndex = 18;
            this.cbDirektartikel.Text = "Direktartikel";
            this.cbDirektartikel.UseVisualStyleBackColor = true;
            // 
            // tbMindestBestellwert
            // 
            this.tbMindestBestellwert.Location = new System.Drawing.Point(318, 80);
            this.tbMindestBestellwert.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMindestBestellwert.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMindestBestellwert.Name = "tbMindestBestellwert";
            this.tbMindestBestellwert.Size = new System.Drawing.Size(100, 21);
            this.tbMindestBestellwert.TabIndex = 18;
            this.tbMindestBestellwert.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laEuroOderProzent2
            // 
            this.laEuroOderProzent2.Location = new System.Drawing.Point(424, 80);
            this.laEuroOderProzent2.Name = "laEuroOderProzent2";
            this.laEuroOderProzent2.Size = new System.Drawing.Size(16, 21);
            this.laEuroOderProzent2.TabIndex = 19;
            this.laEuroOderProzent2.Text = "€";
            this.laEuroOderProzent2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMindestBestellwert
            // 
            this.laMindestBestellwert.Location = new System.Drawing.Point(203, 80);
            this.laMindestBestellwert.Name = "laMindestBestellwert";
            this.laMindestBestellwert.Size = new System.Drawing.Size(111, 21);
            this.laMindestBestellwert.TabIndex = 20;
            this.laMindestBestellwert.Text = "Mindestbestellwert";
            this.laMindestBestellwert.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FremdleistungsArtikelStaffelpreiseDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(466, 413);
            this.Controls.Add(this.lbBottom);
            this.MinimumSize = new System.Drawing.Size(472, 200);
            this.Name = "FremdleistungsArtikelStaffelpreiseDialog";
            this.Text = "Staffelpreise und Rabatte";
            this.Controls.SetChildIndex(this.gbRabatt, 0);
            this.Controls.SetChildIndex(this.gbDaten, 0);
            this.Controls.SetChildIndex(this.lbBottom, 0);
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.gbDaten.ResumeLayout(false);
            this.gbDaten.PerformLayout();
            this.gbArtikel.ResumeLayout(false);
            this.gbArtikel.PerformLayout();
            this.gbKunden.ResumeLayout(false);
            this.gbLieferant.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
