/*
 * Edits a raw-material surcharge object, a RohstoffZuschlag, in a panel. The panel has a combo of
 * all raw material prices and three decimal boxes for base share, raw material number and weight
 * factor. Laden casts the object, selects its raw material by ID and fills the boxes. Save copies
 * the inputs back and refuses to run without a selection. UpdateUI rebuilds the price and unit
 * labels whenever the selection or the weight factor changes. It shows the client's currency code
 * WKZ, falling back to Kurzbez when WKZ is empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Artikelstamm.Folgeverarbeitung
{
    public class RohstoffAufpreisControl : FolgeverarbeitungsControl
    {
        /// <summary>
        /// Supplies the decimal places UpdateUI uses for prices and quantities.
        /// </summary>
        private ZephirEinrichtung einrichtung;
        private RohstoffZuschlag rohstoff;
        private User user;
        private System.ComponentModel.IContainer components;
        private ZephirLabel lbEinzelpreis;
        private ZephirLabel label3;
        private ZephirLabel label1;
        private DecimalTextBox tbAnteilBasis;
        private DecimalTextBox tbGewichtsanteil;
        private ZephirComboBox cobRohstoff;
        private ZephirLabel laAktuellerPreis;
        private ZephirLabel label6;
        private ZephirLabel laEuroJeKg;
        private ZephirLabel laKgJeEinheit;
        private DecimalTextBox tbGewichtsmerker;
        private ZephirLabel laEinheit;
        private ZephirLabel label4;
        public RohstoffAufpreisControl()
        {
            this.InitializeComponent();
            this.user = User.Current;
            // With no current user, the constructor stops after building the controls, so the
            // combo stays empty and the labels keep their designer texts.
            if (this.user == null)
                return;
            this.laEuroJeKg.Text = (this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez) + Sprachtools.Translate(" / <x kg>");
            this.laAktuellerPreis.Text = "<0 " + (this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez) + Sprachtools.Translate(" je 100 kg>");
            // The list is filled once, so Laden has to match by ID rather than by object
            // reference.
            this.cobRohstoff.Items.AddRange(Stammdaten.Rohstoffpreise.Rohstoffpreis.GetAll());
            this.einrichtung = ZephirEinrichtung.GetEinrichtung();
            // Nothing is selected yet, so this runs the placeholder branch, which needs neither
            // rohstoff nor the parent article.
            this.UpdateUI();
        }

        public override void Laden(FolgeverarbeitungsObjekt FVobj)
        {
            int num = 0;
            // Assigned before selecting an item because the selection fires SelectedIndexChanged.
            // UpdateUI then reads rohstoff.ParentArtikel. Any other object type fails this cast.
            this.rohstoff = (RohstoffZuschlag)FVobj;
            foreach (Stammdaten.Rohstoffpreise.Rohstoffpreis rohstoffpreis in this.cobRohstoff.Items)
            {
                // If the object has no raw material, the loop selects nothing and the previous
                // selection stays.
                if (this.rohstoff.Rohstoffpreis != null)
                {
                    if (rohstoffpreis.ID == this.rohstoff.Rohstoffpreis.ID)
                    {
                        // num counts every item visited before the match, so Items[num] is the
                        // matching entry.
                        this.cobRohstoff.SelectedItem = this.cobRohstoff.Items[num];
                        break;
                    }
                    ++num;
                }
            }
            this.tbAnteilBasis.Value = this.rohstoff.AnteilBasis;
            this.tbGewichtsanteil.Value = this.rohstoff.Gewichtsanteil;
            this.tbGewichtsmerker.Value = this.rohstoff.Gewichtsmerker;
        }

        public override void Save()
        {
            // The exception is thrown before any field is assigned, so the object stays unchanged.
            if (this.cobRohstoff.SelectedItem == null)
                throw new ApplicationException(Sprachtools.Translate("Sie müssen einen Rohstoff auswählen."));
            this.rohstoff.Rohstoffpreis = (Stammdaten.Rohstoffpreise.Rohstoffpreis)this.cobRohstoff.SelectedItem;
            this.rohstoff.AnteilBasis = this.tbAnteilBasis.Value;
            this.rohstoff.Gewichtsanteil = this.tbGewichtsanteil.Value;
            this.rohstoff.Gewichtsmerker = this.tbGewichtsmerker.Value;
        }

        /// <summary>
        /// Rebuilds the price and unit labels from the selected raw material, the weight factor
        /// text and the parent item's sales unit. The current price uses EinzelpreiseNKS decimals,
        /// the per-kg quantity MengenangabenNKS, and laEuroJeKg uses EinzelpreiseNKS.
        /// </summary>
        private void UpdateUI()
        {
            Stammdaten.Rohstoffpreise.Rohstoffpreis selectedItem = (Stammdaten.Rohstoffpreise.Rohstoffpreis)this.cobRohstoff.SelectedItem;
            if (selectedItem != null)
            {
                // Placeholders are {0} value, {1} per-kg quantity and {2} currency. For example,
                // Wert 350, ProKilogramm 100, two price decimals, zero quantity decimals and EUR
                // give "350.00 EUR/100kg", with separators following the current culture.
                string str = "{0} {2}/{1}kg";
                decimal num = selectedItem.Wert;
                string wert = num.ToString("n" + this.einrichtung.EinzelpreiseNKS.ToString());
                num = selectedItem.ProKilogramm;
                string proKilogramm = num.ToString("n" + this.einrichtung.MengenangabenNKS.ToString());
                string waehrung = this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez;
                string text = string.Format(str, wert, proKilogramm, waehrung);
                // The surcharge always uses two decimals. For example, 5 appends " (+ Bezugskosten
                // 5.00%)", with the word translated.
                if (selectedItem.Aufschlag != Decimal.Zero)
                    text += string.Format(" (+ {0} {1:N2}%)", Sprachtools.Translate("Bezugskosten"), selectedItem.Aufschlag);
                this.laAktuellerPreis.Text = text;
                // Uses the box's raw text, so for example "2" and a sales unit "Stk" show
                // "kg/2Stk".
                this.laKgJeEinheit.Text = string.Format("kg/{0}{1}", (object)this.tbGewichtsmerker.Text, (object)this.rohstoff.ParentArtikel.BasisArtikel.VKEinheit);
                ZephirLabel zephirLabel = this.laEuroJeKg;
                // Here the currency comes first and then the per-kg quantity, for example
                // "EUR/100.00kg".
                string format = "{1}/{0}kg";
                num = selectedItem.ProKilogramm;
                string einzelpreis = num.ToString("n" + this.einrichtung.EinzelpreiseNKS.ToString());
                string wkz = this.user.Mandant.Währung.WKZ;
                zephirLabel.Text = string.Format(format, einzelpreis, wkz != "" ? wkz : this.user.Mandant.Währung.Kurzbez);
                this.laEinheit.Text = this.rohstoff.ParentArtikel.BasisArtikel.VKEinheit;
            }
            else
            {
                // This branch sets fixed placeholders without touching rohstoff or einrichtung.
                this.laAktuellerPreis.Text = string.Format("0 {0}/1kg", this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
                this.laKgJeEinheit.Text = "kg/" + Sprachtools.Translate("Stück");
                this.laEuroJeKg.Text = string.Format("{0}/1kg", this.user.Mandant.Währung.WKZ != "" ? this.user.Mandant.Währung.WKZ : this.user.Mandant.Währung.Kurzbez);
                this.laEinheit.Text = Sprachtools.Translate("Stück");
            }
        }

        private void cobRohstoff_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateUI();
        }

        /// <summary>
        /// Keeps laKgJeEinheit showing the weight factor as it is typed.
        /// </summary>
        private void tbGewichtsmerker_ContentChanged(object sender, EventArgs e)
        {
            this.UpdateUI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the two change handlers that drive UpdateUI.
        /// The Gewichtsanteil and Gewichtsmerker boxes reject empty and zero input, while the
        /// AnteilBasis box leaves those settings at their defaults.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbAnteilBasis = new DecimalTextBox();
            this.lbEinzelpreis = new ZephirLabel();
            this.label3 = new ZephirLabel();
            this.tbGewichtsanteil = new DecimalTextBox();
            this.cobRohstoff = new ZephirComboBox();
            this.label1 = new ZephirLabel();
            this.laKgJeEinheit = new ZephirLabel();
            this.laEuroJeKg = new ZephirLabel();
            this.laAktuellerPreis = new ZephirLabel();
            this.label6 = new ZephirLabel();
            this.laEinheit = new ZephirLabel();
            this.tbGewichtsmerker = new DecimalTextBox();
            this.label4 = new ZephirLabel();
            this.SuspendLayout();
            this.tbAnteilBasis.BackColor = SystemColors.Window;
            this.tbAnteilBasis.ForeColor = SystemColors.ControlText;
            this.tbAnteilBasis.Location = new Point(138, 136);
            this.tbAnteilBasis.MaxValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        65536
            });
            this.tbAnteilBasis.MinValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        -2147418112
            });
            this.tbAnteilBasis.Name = "tbAnteilBasis";
            this.tbAnteilBasis.Size = new Size(88, 21);
            this.tbAnteilBasis.TabIndex = 11;
            this.tbAnteilBasis.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        131072
            });
            this.lbEinzelpreis.Location = new Point(0, 136);
            this.lbEinzelpreis.Name = "lbEinzelpreis";
            this.lbEinzelpreis.Size = new Size(107, 23);
            this.lbEinzelpreis.TabIndex = 10;
            this.lbEinzelpreis.Text = "Rohstoffbasis";
            this.lbEinzelpreis.TextAlign = ContentAlignment.MiddleLeft;
            this.label3.Location = new Point(0, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(107, 23);
            this.label3.TabIndex = 7;
            this.label3.Text = "Rohstoffzahl";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip((Control)this.label3, "früher: Gewichtsanteil");
            this.tbGewichtsanteil.AllowEmpty = false;
            this.tbGewichtsanteil.AllowZero = false;
            this.tbGewichtsanteil.BackColor = SystemColors.Window;
            this.tbGewichtsanteil.ForeColor = SystemColors.ControlText;
            this.tbGewichtsanteil.Location = new Point(138, 104);
            this.tbGewichtsanteil.MaxValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        65536
            });
            this.tbGewichtsanteil.MinValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        -2147418112
            });
            this.tbGewichtsanteil.Name = "tbGewichtsanteil";
            this.tbGewichtsanteil.Size = new Size(88, 21);
            this.tbGewichtsanteil.TabIndex = 8;
            this.tbGewichtsanteil.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        131072
            });
            this.cobRohstoff.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.cobRohstoff.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobRohstoff.Location = new Point(138, 8);
            this.cobRohstoff.Name = "cobRohstoff";
            this.cobRohstoff.SelectedID = 0;
            this.cobRohstoff.Size = new Size(309, 23);
            this.cobRohstoff.TabIndex = 1;
            this.cobRohstoff.SelectedIndexChanged += new EventHandler(this.cobRohstoff_SelectedIndexChanged);
            this.label1.Location = new Point(0, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(107, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Rohstoff";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.laKgJeEinheit.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.laKgJeEinheit.Location = new Point(234, 104);
            this.laKgJeEinheit.Name = "laKgJeEinheit";
            this.laKgJeEinheit.Size = new Size(213, 23);
            this.laKgJeEinheit.TabIndex = 9;
            this.laKgJeEinheit.Text = "kg / <einheit>";
            this.laKgJeEinheit.TextAlign = ContentAlignment.MiddleLeft;
            this.laEuroJeKg.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.laEuroJeKg.Location = new Point(234, 136);
            this.laEuroJeKg.Name = "laEuroJeKg";
            this.laEuroJeKg.Size = new Size(201, 23);
            this.laEuroJeKg.TabIndex = 12;
            this.laEuroJeKg.Text = "? / <x kg>";
            this.laEuroJeKg.TextAlign = ContentAlignment.MiddleLeft;
            this.laAktuellerPreis.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.laAktuellerPreis.Location = new Point(138, 40);
            this.laAktuellerPreis.Name = "laAktuellerPreis";
            this.laAktuellerPreis.Size = new Size(309, 23);
            this.laAktuellerPreis.TabIndex = 3;
            this.laAktuellerPreis.Text = "<0 ? je 100 kg>";
            this.laAktuellerPreis.TextAlign = ContentAlignment.MiddleLeft;
            this.label6.Location = new Point(0, 40);
            this.label6.Name = "label6";
            this.label6.Size = new Size(107, 23);
            this.label6.TabIndex = 2;
            this.label6.Text = "Akt. Preis";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            this.laEinheit.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.laEinheit.Location = new Point(234, 72);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new Size(213, 23);
            this.laEinheit.TabIndex = 6;
            this.laEinheit.Text = "<einheit>";
            this.laEinheit.TextAlign = ContentAlignment.MiddleLeft;
            this.tbGewichtsmerker.AllowEmpty = false;
            this.tbGewichtsmerker.AllowZero = false;
            this.tbGewichtsmerker.BackColor = SystemColors.Window;
            this.tbGewichtsmerker.ForeColor = SystemColors.ControlText;
            this.tbGewichtsmerker.Location = new Point(138, 72);
            this.tbGewichtsmerker.MaxValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        65536
            });
            this.tbGewichtsmerker.MinValue = new Decimal(new int[4]
            {
        1316134902,
        2328,
        0,
        -2147418112
            });
            this.tbGewichtsmerker.Name = "tbGewichtsmerker";
            this.tbGewichtsmerker.Size = new Size(88, 21);
            this.tbGewichtsmerker.TabIndex = 5;
            this.tbGewichtsmerker.Value = new Decimal(new int[4]
            {
        0,
        0,
        0,
        131072
            });
            this.tbGewichtsmerker.ContentChanged += new EventHandler(this.tbGewichtsmerker_ContentChanged);
            this.label4.Location = new Point(0, 72);
            this.label4.Name = "label4";
            this.label4.Size = new Size(107, 23);
            this.label4.TabIndex = 4;
            this.label4.Text = "Gewichtsfaktor";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip((Control)this.label4, "früher: Gewichtsmerker");
            this.Controls.Add((Control)this.label6);
            this.Controls.Add((Control)this.laAktuellerPreis);
            this.Controls.Add((Control)this.laEuroJeKg);
            this.Controls.Add((Control)this.laKgJeEinheit);
            this.Controls.Add((Control)this.label1);
            this.Controls.Add((Control)this.cobRohstoff);
            this.Controls.Add((Control)this.tbAnteilBasis);
            this.Controls.Add((Control)this.lbEinzelpreis);
            this.Controls.Add((Control)this.label3);
            this.Controls.Add((Control)this.tbGewichtsanteil);
            this.Controls.Add((Control)this.laEinheit);
            this.Controls.Add((Control)this.tbGewichtsmerker);
            this.Controls.Add((Control)this.label4);
            this.Name = nameof(RohstoffAufpreisControl);
            this.Controls.SetChildIndex((Control)this.label4, 0);
            this.Controls.SetChildIndex((Control)this.tbGewichtsmerker, 0);
            this.Controls.SetChildIndex((Control)this.laEinheit, 0);
            this.Controls.SetChildIndex((Control)this.tbGewichtsanteil, 0);
            this.Controls.SetChildIndex((Control)this.label3, 0);
            this.Controls.SetChildIndex((Control)this.lbEinzelpreis, 0);
            this.Controls.SetChildIndex((Control)this.tbAnteilBasis, 0);
            this.Controls.SetChildIndex((Control)this.cobRohstoff, 0);
            this.Controls.SetChildIndex((Control)this.label1, 0);
            this.Controls.SetChildIndex((Control)this.laKgJeEinheit, 0);
            this.Controls.SetChildIndex((Control)this.laEuroJeKg, 0);
            this.Controls.SetChildIndex((Control)this.laAktuellerPreis, 0);
            this.Controls.SetChildIndex((Control)this.label6, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
