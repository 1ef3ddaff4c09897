/*
 * Provides the dialog for editing one price-tier or discount record (Rabatt) of an article from a
 * supplier. The constructor keeps the record, locks the article choice, puts focus on the supplier
 * or the quantity, works out a unit-to-PPS factor and wires the change handlers, in that order.
 * When the article or the quantity changes, the factor is worked out again and the bottom label
 * shows the quantity converted to PPS units. Closing with OK copies the minimum order value back
 * and refuses to close without a supplier. Choosing another supplier clears the offer number and
 * the minimum order value.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.FenvitoEinrichtung;

namespace WaWi.Artikel.Rabatte.Ansichten
{
	public class FremdleistungsArtikelStaffelpreiseDialog : RabattDialog
	{
		private WaWi.Artikel.Artikelstamm.Artikel flArtikel;

		private Rabatt _rabattIntern;

		/// <summary>
		/// A factor of exactly 1 means no conversion, and tbMenge_ContentChanged then blanks the
		/// bottom label.
		/// </summary>
		private decimal faktorEinheitZuPPS = 1m;
		/// <summary>
		/// Format for the bottom label, where {0} is the entered quantity and {1} the same quantity
		/// in PPS units.
		/// </summary>
		private string faktorEinheitZuPPSstring = "{0}{1}";

		private User user;

		private IContainer components;
		private Label lbBottom;
		private FenvitoCheckBox cbDirektartikel;
		private WindowsControlLibrary.FenvitoLabel laMindestBestellwert;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMindestBestellwert;
		private WindowsControlLibrary.FenvitoLabel laEuroOderProzent2;

		public FremdleistungsArtikelStaffelpreiseDialog(Rabatt R, AnzeigeFilter AnzeigeFilter, WaWi.Artikel.Artikelstamm.Artikel FLArtikel) : base(R, AnzeigeFilter)
		{
			InitializeComponent();
			// With no current user the dialog stops here, so no handlers are wired and no factor
			// is computed.
			if (User.Current == null)
				return;
			user = User.Current;
			// Shows the client's currency code, or its short name when the code is empty; a
			// currency chosen in cobWährung overrides this further down.
			laEuroOderProzent2.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;
			this.flArtikel = FLArtikel;
			this.ucArtikel.Protected = true;
			this.ucArtikelKat.Protected = true;
			this.cobArtikelOderArtikelgruppe.Protected = true;
			this.Erweitert = false;
			this.SetHauptControl(this.ucLieferant);
			if (R.Lieferant == null)
				this.ActiveControl = this.ucLieferant;
			else
				this.ActiveControl = this.tbMenge;
			// This must be set before FaktorZuPPSberechnen, which reads the record from this
			// field.
			_rabattIntern = R;
			FaktorZuPPSberechnen();
			this.tbMenge.ContentChanged += new EventHandler(this.tbMenge_ContentChanged);
			this.ucArtikel.AuswahlGeändert += new EventHandler(this.ucArtikel_AuswahlGeändert);
			// Direct article is ticked when no article is selected. If there is also no flArtikel
			// to switch back to, the box is locked; otherwise its handler is wired.
			cbDirektartikel.Checked = this.ucArtikel.Artikel == null;
			if (cbDirektartikel.Checked && this.flArtikel == null)
				cbDirektartikel.Protected = true;
			else
				cbDirektartikel.CheckedChanged += new EventHandler(this.cbDirektartikel_CheckedChanged);
			FenvitoEinrichtung fenvitoEinrichtung = FenvitoEinrichtung.GetEinrichtung();
			// Decimal places for the minimum order value come from the setup, with a separate
			// setting for the sales area.
			if (R.WaWiBereich == WaWiBereich.Verkauf)
			{
				tbMindestBestellwert.Format = "n" + fenvitoEinrichtung.EinzelpreiseNKS_VK.ToString();
			}
			else
			{
				tbMindestBestellwert.Format = "n" + fenvitoEinrichtung.EinzelpreiseNKS.ToString();
			}
			tbMindestBestellwert.Value = this.MindestBestellwert;
			if (this.cobWährung.SelectedID > 0)
			{
				laEuroOderProzent2.Text = Währung.GetByID(this.cobWährung.SelectedID).WKZ;
			}
		}

		/// <summary>
		/// Picks the conversion factor by case. With no catalogue article, a real article (ID above
		/// 1) uses its master data; in purchasing this is the purchase-to-stock factor times the
		/// stock-to-PPS factor. For example, 10 × 2 = 20, so a quantity of 3 shows as 60 PPS. A
		/// catalogue article with a real article multiplies the current factor by the catalogue
		/// factors. Every other case gives 1.
		/// </summary>
		private void FaktorZuPPSberechnen()
		{
			Rabatt _rabattIntern = this._rabattIntern;
			if (_rabattIntern.Katalogartikel == null)
			{
				if (this.ucArtikel.Artikel == null || this.ucArtikel.Artikel.ID <= 1)
				{
					this.faktorEinheitZuPPS = 1m;
				}
				else if (_rabattIntern.WaWiBereich == WaWiBereich.Einkauf)
				{
					this.faktorEinheitZuPPS = this.ucArtikel.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * this.ucArtikel.Artikel.BasisArtikel.FaktorLagerZuPPS;
					this.faktorEinheitZuPPSstring = "{0} " + this.ucArtikel.Artikel.BasisArtikel.EKEinheit + " (" + Sprachtools.Translate("EK") + ") = {1} " + this.ucArtikel.Artikel.BasisArtikel.PPSEinheit.Einheitenzeichen + " (" + Sprachtools.Translate("PPS") + ")";
				}
				else
				{
					this.faktorEinheitZuPPS = this.ucArtikel.Artikel.BasisArtikel.FaktorLagerZuPPS;
					this.faktorEinheitZuPPSstring = "{0} " + this.ucArtikel.Artikel.BasisArtikel.VKEinheit + " (" + Sprachtools.Translate("VK") + ") = {1} " + this.ucArtikel.Artikel.BasisArtikel.PPSEinheit.Einheitenzeichen + " (" + Sprachtools.Translate("PPS") + ")";
				}
			}
			else if (_rabattIntern.Katalogartikel.Artikel != null && _rabattIntern.Katalogartikel.Artikel.ID > 1)
			{
				// Records tied to a catalogue article also lock the customer, customer category,
				// direct article and currency fields.
				this.faktorEinheitZuPPS = this.faktorEinheitZuPPS * _rabattIntern.Katalogartikel.Artikel.BasisArtikel.FaktorLagerZuPPS * _rabattIntern.Katalogartikel.FaktorEkZuLagerZurBerechnung;
				this.faktorEinheitZuPPSstring = "{0} " + _rabattIntern.Katalogartikel.WaWiEinheit.Bezeichnung + " (" + Sprachtools.Translate("Kat.-Einheit") + ") = {1} " + _rabattIntern.Katalogartikel.Artikel.BasisArtikel.PPSEinheit.Einheitenzeichen + " (" + Sprachtools.Translate("PPS") + ")";
				this.ucKunde.Protected = true;
				this.ucKundenKat.Protected = true;
				this.cbDirektartikel.Protected = true;
				this.cobWährung.Protected = true;
			}
			else
			{
				this.faktorEinheitZuPPS = 1m;
			}
			// Refreshes the bottom label straight away for the new factor.
			this.tbMenge_ContentChanged(null, null);
		}

		/// <summary>
		/// Ticking the box clears the selected article. Unticking it puts flArtikel back.
		/// </summary>
		private void cbDirektartikel_CheckedChanged(object sender, EventArgs e)
		{
			if (cbDirektartikel.Checked)
				this.ucArtikel.Artikel = null;
			if (cbDirektartikel.Checked && this.flArtikel == null)
				cbDirektartikel.Protected = true;
			if (!cbDirektartikel.Checked)
				this.ucArtikel.Artikel = this.flArtikel;
		}

		private void cobWährung_ContentChanged(object sender, EventArgs e)
		{
			// An ID of 0 means no currency is selected, so the label keeps its text.
			if (this.cobWährung.SelectedID == 0)
				return;
			laEuroOderProzent2.Text = Währung.GetByID(this.cobWährung.SelectedID).WKZ;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			if (base.DialogResult == DialogResult.OK)
			{
				// The value is copied before the supplier check, so it is already stored when the
				// close is then cancelled.
				this.MindestBestellwert = tbMindestBestellwert.Value;
				if (this.ucLieferant.Lieferant == null)
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing(e);
		}

		private void tbMenge_ContentChanged(object sender, EventArgs e)
		{
			if (this.faktorEinheitZuPPS == 1m)
			{
				this.lbBottom.Text = "";
				return;
			}
			// Both numbers are shown with four decimal places.
			this.lbBottom.Text = string.Format(this.faktorEinheitZuPPSstring, this.tbMenge.Value.ToString("n4"), (this.tbMenge.Value * this.faktorEinheitZuPPS).ToString("n4"));
		}

		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
		{
			this.FaktorZuPPSberechnen();
		}

		private void ucLieferant_AuswahlGeändert(object sender, EventArgs e)
		{
			// Offer number and minimum order value are reset only when the supplier really differs
			// from the one stored in the record.
			if (_rabattIntern != null && _rabattIntern.LieferantID != ucLieferant.LieferantID)
			{
				_rabattIntern.AngebotNr = "";
				_rabattIntern.MindestBestellwert = 0.0M;
				tbAngebotNr.Text = "";
				tbMindestBestellwert.Value = 0.0M;
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.lbBottom = new System.Windows.Forms.Label();
			this.cbDirektartikel = new WindowsControlLibrary.FenvitoCheckBox();
			this.tbMindestBestellwert = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laEuroOderProzent2 = new WindowsControlLibrary.FenvitoLabel();
			this.laMindestBestellwert = new WindowsControlLibrary.FenvitoLabel();
			this.gbDaten.SuspendLayout();
			this.gbArtikel.SuspendLayout();
			this.gbKunden.SuspendLayout();
			this.gbLieferant.SuspendLayout();
			this.gbRabatt.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbDaten
			// 
			this.gbDaten.Controls.Add(this.lbBottom);
			this.gbDaten.Size = new System.Drawing.Size(486, 286);
			this.gbDaten.Controls.SetChildIndex(this.label1, 0);
			this.gbDaten.Controls.SetChildIndex(this.label17, 0);
			this.gbDaten.Controls.SetChildIndex(this.dateBis, 0);
			this.gbDaten.Controls.SetChildIndex(this.dateVon, 0);
			this.gbDaten.Controls.SetChildIndex(this.label16, 0);
			this.gbDaten.Controls.SetChildIndex(this.ucProjekt, 0);
			this.gbDaten.Controls.SetChildIndex(this.label8, 0);
			this.gbDaten.Controls.SetChildIndex(this.ucHersteller, 0);
			this.gbDaten.Controls.SetChildIndex(this.label15, 0);
			this.gbDaten.Controls.SetChildIndex(this.gbKunden, 0);
			this.gbDaten.Controls.SetChildIndex(this.label34, 0);
			this.gbDaten.Controls.SetChildIndex(this.cobBezeichnung, 0);
			this.gbDaten.Controls.SetChildIndex(this.gbArtikel, 0);
			this.gbDaten.Controls.SetChildIndex(this.ucLieferzeit, 0);
			this.gbDaten.Controls.SetChildIndex(this.laKundenArtikelnummer, 0);
			this.gbDaten.Controls.SetChildIndex(this.tbKundenArtikelnummer, 0);
			this.gbDaten.Controls.SetChildIndex(this.cobWährung, 0);
			this.gbDaten.Controls.SetChildIndex(this.zlbWährung, 0);
			this.gbDaten.Controls.SetChildIndex(this.tbAngebotNr, 0);
			this.gbDaten.Controls.SetChildIndex(this.lbBottom, 0);
			this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
			this.ucLieferant.AuswahlGeändert += new System.EventHandler(this.ucLieferant_AuswahlGeändert);
			// 
			// buErweitert
			// 
			this.buErweitert.Location = new System.Drawing.Point(15, 9);
			this.buErweitert.Size = new System.Drawing.Size(129, 23);
			this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
			// 
			// cobRabattTyp
			// 
			this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
			// 
			// cobArtikelOderArtikelgruppe
			// 
			this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
			this.cobArtikelOderArtikelgruppe.Visible = false;
			// 
			// cobKundeOderKundegruppe
			// 
			this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
			// 
			// gbArtikel
			// 
			this.gbArtikel.Controls.Add(this.cbDirektartikel);
			this.gbArtikel.Controls.SetChildIndex(this.ucArtikelKat, 0);
			this.gbArtikel.Controls.SetChildIndex(this.ucArtikel, 0);
			this.gbArtikel.Controls.SetChildIndex(this.cobArtikelOderArtikelgruppe, 0);
			this.gbArtikel.Controls.SetChildIndex(this.cbDirektartikel, 0);
			// 
			// tbKundenArtikelnummer
			// 
			this.tbKundenArtikelnummer.Visible = false;
			// 
			// laKundenArtikelnummer
			// 
			this.laKundenArtikelnummer.Visible = false;
			// 
			// cobWährung
			// 
			this.cobWährung.Size = new System.Drawing.Size(72, 23);
			this.cobWährung.ContentChanged += new System.EventHandler(this.cobWährung_ContentChanged);
			// 
			// gbRabatt
			// 
			this.gbRabatt.Controls.Add(this.laMindestBestellwert);
			this.gbRabatt.Controls.Add(this.tbMindestBestellwert);
			this.gbRabatt.Controls.Add(this.laEuroOderProzent2);
			this.gbRabatt.Controls.SetChildIndex(this.laEuroOderProzent2, 0);
			this.gbRabatt.Controls.SetChildIndex(this.tbMindestBestellwert, 0);
			this.gbRabatt.Controls.SetChildIndex(this.laMindestBestellwert, 0);
			this.gbRabatt.Controls.SetChildIndex(this.laMenge, 0);
			this.gbRabatt.Controls.SetChildIndex(this.tbRabatt, 0);
			this.gbRabatt.Controls.SetChildIndex(this.cobRabattTyp, 0);
			this.gbRabatt.Controls.SetChildIndex(this.laEuroOderProzent, 0);
			this.gbRabatt.Controls.SetChildIndex(this.laEinheit, 0);
			this.gbRabatt.Controls.SetChildIndex(this.tbMenge, 0);
			this.gbRabatt.Controls.SetChildIndex(this.gbLieferant, 0);
			// 
			// buAbbrechen
			// 
			this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
			// 
			// buOK
			// 
			this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(0, 419);
			// 
			// lbBottom
			// 
			this.lbBottom.Location = new System.Drawing.Point(10, 262);
			this.lbBottom.Name = "lbBottom";
			this.lbBottom.Size = new System.Drawing.Size(464, 21);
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
			this.tbMindestBestellwert.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbMindestBestellwert.Location = new System.Drawing.Point(348, 85);
			this.tbMindestBestellwert.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.tbMindestBestellwert.MinValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            -2147483648});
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
			this.laEuroOderProzent2.Location = new System.Drawing.Point(454, 85);
			this.laEuroOderProzent2.Name = "laEuroOderProzent2";
			this.laEuroOderProzent2.Size = new System.Drawing.Size(16, 21);
			this.laEuroOderProzent2.TabIndex = 19;
			this.laEuroOderProzent2.Text = "?";
			this.laEuroOderProzent2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMindestBestellwert
			// 
			this.laMindestBestellwert.Location = new System.Drawing.Point(233, 85);
			this.laMindestBestellwert.Name = "laMindestBestellwert";
			this.laMindestBestellwert.Size = new System.Drawing.Size(111, 21);
			this.laMindestBestellwert.TabIndex = 20;
			this.laMindestBestellwert.Text = "Mindestbestellwert";
			this.laMindestBestellwert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FremdleistungsArtikelStaffelpreiseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(486, 459);
			this.MinimumSize = new System.Drawing.Size(472, 200);
			this.Name = "FremdleistungsArtikelStaffelpreiseDialog";
			this.Text = "Staffelpreise und Rabatte";
			this.gbDaten.ResumeLayout(false);
			this.gbDaten.PerformLayout();
			this.gbArtikel.ResumeLayout(false);
			this.gbArtikel.PerformLayout();
			this.gbKunden.ResumeLayout(false);
			this.gbLieferant.ResumeLayout(false);
			this.gbRabatt.ResumeLayout(false);
			this.gbRabatt.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
