/*
 * Lets the user edit one discount, surcharge or fixed-price record, a Rabatt, and save it. The
 * constructor fills the type list according to the display filter and configures the pickers.
 * Maskenladen then copies the record into the controls while the loading flag is set, and the
 * event handlers keep labels, picker visibility and supplier-dependent fields in sync. When the
 * dialog closes with OK, OnClosing validates the controls and copies every control back into the
 * shared _rabatt. It then calls Save and keeps the dialog open if saving throws an
 * ApplicationException. Several branches change behaviour depending on which dialog subclass the
 * instance is, tested with the is operator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Rabatte.Ansichten;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Format = WindowsControlLibrary.Misc.Format;

namespace WaWi.Artikel.Rabatte
{
	/// <summary>
	/// Base dialog for all price and discount entry variants; subclasses such as
	/// PositionsStaffelpreiseDialog or FremdleistungsArtikelStaffelpreiseDialog are detected at run
	/// time to switch date, offer and catalog handling.
	/// </summary>
	public class RabattDialog : RabattDialogBase
	{
		#region Designer

		protected internal ZephirLabel laMenge;
		protected internal DecimalTextBox tbMenge;
		protected GroupBox gbDaten;
		protected internal EditableComboBox cobBezeichnung;
		protected internal ZephirLabel label34;
		protected internal KundenPicker ucKunde;
		protected internal KategorienPicker ucKundenKat;
		protected internal ZephirLabel label14;
		protected internal LieferantenPicker ucLieferant;
		protected internal ZephirLabel label16;
		protected internal ZephirDatePicker dateVon;
		protected internal ZephirLabel label15;
		protected internal LieferantenPicker ucHersteller;
		protected internal ZephirDatePicker dateBis;
		protected internal ZephirLabel label8;
		protected internal ProjektModul.ProjektePicker ucProjekt;
		protected internal ZephirLabel label17;
		protected internal ArtikelPicker ucArtikel;
		protected internal KategorienPicker ucArtikelKat;
		protected internal Button buErweitert;
		protected internal ZephirComboBox cobRabattTyp;
		protected internal DecimalTextBox tbRabatt;
		protected ZephirComboBox cobArtikelOderArtikelgruppe;
		protected ZephirComboBox cobKundeOderKundegruppe;
		protected internal ZephirLabel laEuroOderProzent;
		private ZephirLabel laPlusOderMinus;
		protected internal ZephirLabel laEinheit;
        protected internal Panel gbArtikel;
        protected internal Panel gbKunden;
        protected internal Panel gbLieferant;
		private ZephirLabel laPreisePro;
		protected EinheitenControl ucLieferzeit;
		protected ZephirLabel label1;
		protected ZephirTextBox tbKundenArtikelnummer;
		protected ZephirLabel laKundenArtikelnummer;
		protected ZephirComboBox cobWährung;
		protected ZephirLabel zlbWährung;
		private ZephirLabel laLieferantenart;
		protected System.Windows.Forms.GroupBox gbRabatt;
		/// <summary>
		/// Container for designer components; released in Dispose.
		/// </summary>
		private IContainer components = null;
        protected ZephirTextBox tbAngebotNr;
        private ZephirLabel laAngebotNr;
        private ZephirCheckBox cbKalkulationSperre;

		/// <summary>
		/// Disposes the components container only when called from Dispose(true), then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: gbRabatt is docked at the top with type, quantity and value, gbDaten
		/// fills the rest and buttonPanel holds OK, Cancel and the expand button; the article and
		/// category pickers share one location, as do the customer pickers, so only the combo
		/// handlers decide which one is visible.
		/// </summary>
		private void InitializeComponent()
        {
            this.gbRabatt = new System.Windows.Forms.GroupBox();
            this.laLieferantenart = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laPreisePro = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbLieferant = new System.Windows.Forms.Panel();
            this.ucLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laPlusOderMinus = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laEuroOderProzent = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobRabattTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitert = new System.Windows.Forms.Button();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbDaten = new System.Windows.Forms.GroupBox();
            this.tbAngebotNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laAngebotNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbKalkulationSperre = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zlbWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobWährung = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbKundenArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laKundenArtikelnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucLieferzeit = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl();
            this.gbArtikel = new System.Windows.Forms.Panel();
            this.cobArtikelOderArtikelgruppe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.ucArtikelKat = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.cobBezeichnung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbKunden = new System.Windows.Forms.Panel();
            this.ucKunde = new WaWi.Geschäftspartner.KundenPicker();
            this.ucKundenKat = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.cobKundeOderKundegruppe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucHersteller = new WaWi.Geschäftspartner.LieferantenPicker();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buttonPanel.SuspendLayout();
            this.gbRabatt.SuspendLayout();
            this.gbLieferant.SuspendLayout();
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(400, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(312, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.buErweitert);
            this.buttonPanel.Location = new System.Drawing.Point(0, 438);
            this.buttonPanel.Size = new System.Drawing.Size(486, 40);
            this.buttonPanel.Controls.SetChildIndex(this.buErweitert, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
            // 
            // gbRabatt
            // 
            this.gbRabatt.Controls.Add(this.laLieferantenart);
            this.gbRabatt.Controls.Add(this.laPreisePro);
            this.gbRabatt.Controls.Add(this.gbLieferant);
            this.gbRabatt.Controls.Add(this.tbMenge);
            this.gbRabatt.Controls.Add(this.laPlusOderMinus);
            this.gbRabatt.Controls.Add(this.laEinheit);
            this.gbRabatt.Controls.Add(this.laEuroOderProzent);
            this.gbRabatt.Controls.Add(this.cobRabattTyp);
            this.gbRabatt.Controls.Add(this.tbRabatt);
            this.gbRabatt.Controls.Add(this.laMenge);
            this.gbRabatt.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbRabatt.Location = new System.Drawing.Point(0, 0);
            this.gbRabatt.Name = "gbRabatt";
            this.gbRabatt.Size = new System.Drawing.Size(486, 133);
            this.gbRabatt.TabIndex = 0;
            this.gbRabatt.TabStop = false;
            // 
            // laLieferantenart
            // 
            this.laLieferantenart.Location = new System.Drawing.Point(8, 110);
            this.laLieferantenart.Name = "laLieferantenart";
            this.laLieferantenart.Size = new System.Drawing.Size(317, 15);
            this.laLieferantenart.TabIndex = 17;
            this.laLieferantenart.Text = "<Lieferantenartikel>";
            this.laLieferantenart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laPreisePro
            // 
            this.laPreisePro.Location = new System.Drawing.Point(8, 88);
            this.laPreisePro.Name = "laPreisePro";
            this.laPreisePro.Size = new System.Drawing.Size(317, 15);
            this.laPreisePro.TabIndex = 14;
            this.laPreisePro.Text = "<PreisePro>";
            this.laPreisePro.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbLieferant
            // 
            this.gbLieferant.Controls.Add(this.ucLieferant);
            this.gbLieferant.Controls.Add(this.label14);
            this.gbLieferant.Location = new System.Drawing.Point(8, 16);
            this.gbLieferant.Name = "gbLieferant";
            this.gbLieferant.Size = new System.Drawing.Size(468, 40);
            this.gbLieferant.TabIndex = 0;
            // 
            // ucLieferant
            // 
            this.ucLieferant.InStaffelpreiseRabatte = false;
            this.ucLieferant.Location = new System.Drawing.Point(120, 8);
            this.ucLieferant.Name = "ucLieferant";
            this.ucLieferant.Size = new System.Drawing.Size(346, 21);
            this.ucLieferant.TabIndex = 1;
            this.ucLieferant.AuswahlGeändert += new System.EventHandler(this.ucLieferant_AuswahlGeändert);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(4, 8);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(112, 21);
            this.label14.TabIndex = 0;
            this.label14.Text = "Lieferant";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMenge
            // 
            this.tbMenge.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbMenge.Location = new System.Drawing.Point(128, 56);
            this.tbMenge.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbMenge.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbMenge.Name = "tbMenge";
            this.tbMenge.Size = new System.Drawing.Size(93, 21);
            this.tbMenge.TabIndex = 15;
            this.tbMenge.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // laPlusOderMinus
            // 
            this.laPlusOderMinus.Location = new System.Drawing.Point(307, 56);
            this.laPlusOderMinus.Name = "laPlusOderMinus";
            this.laPlusOderMinus.Size = new System.Drawing.Size(35, 21);
            this.laPlusOderMinus.TabIndex = 6;
            this.laPlusOderMinus.Text = "+";
            this.laPlusOderMinus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEinheit
            // 
            this.laEinheit.Location = new System.Drawing.Point(224, 56);
            this.laEinheit.Name = "laEinheit";
            this.laEinheit.Size = new System.Drawing.Size(77, 21);
            this.laEinheit.TabIndex = 5;
            this.laEinheit.Text = "Stück";
            this.laEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laEuroOderProzent
            // 
            this.laEuroOderProzent.Location = new System.Drawing.Point(454, 56);
            this.laEuroOderProzent.Name = "laEuroOderProzent";
            this.laEuroOderProzent.Size = new System.Drawing.Size(24, 21);
            this.laEuroOderProzent.TabIndex = 8;
            this.laEuroOderProzent.Text = "?";
            this.laEuroOderProzent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobRabattTyp
            // 
            this.cobRabattTyp.BackColor = System.Drawing.SystemColors.Control;
            this.cobRabattTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobRabattTyp.Location = new System.Drawing.Point(8, 56);
            this.cobRabattTyp.Name = "cobRabattTyp";
            this.cobRabattTyp.SelectedID = 0;
            this.cobRabattTyp.Size = new System.Drawing.Size(116, 23);
            this.cobRabattTyp.TabIndex = 2;
            this.cobRabattTyp.TabStop = false;
            this.cobRabattTyp.SelectedIndexChanged += new System.EventHandler(this.cobRabattTyp_SelectedIndexChanged);
            // 
            // tbRabatt
            // 
            this.tbRabatt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tbRabatt.Location = new System.Drawing.Point(348, 56);
            this.tbRabatt.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbRabatt.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbRabatt.Name = "tbRabatt";
            this.tbRabatt.Size = new System.Drawing.Size(100, 21);
            this.tbRabatt.TabIndex = 16;
            this.tbRabatt.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.tbRabatt.TextChanged += new System.EventHandler(this.tbRabatt_TextChanged);
            this.tbRabatt.Validating += new System.ComponentModel.CancelEventHandler(this.tbRabatt_Validating);
            // 
            // laMenge
            // 
            this.laMenge.Location = new System.Drawing.Point(144, 56);
            this.laMenge.Name = "laMenge";
            this.laMenge.Size = new System.Drawing.Size(58, 21);
            this.laMenge.TabIndex = 3;
            this.laMenge.Text = "<Menge>";
            this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.laMenge.Visible = false;
            // 
            // buErweitert
            // 
            this.buErweitert.Location = new System.Drawing.Point(15, 8);
            this.buErweitert.Name = "buErweitert";
            this.buErweitert.Size = new System.Drawing.Size(117, 23);
            this.buErweitert.TabIndex = 13;
            this.buErweitert.TabStop = false;
            this.buErweitert.Text = "Erweitert..";
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 16);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(116, 21);
            this.label16.TabIndex = 0;
            this.label16.Text = "Gilt ab";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(128, 16);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 1;
            this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVon.Uhrzeitmöglich = false;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(310, 16);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 21);
            this.dateBis.TabIndex = 3;
            this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBis.Uhrzeitmöglich = false;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(239, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(65, 21);
            this.label17.TabIndex = 2;
            this.label17.Text = "bis";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbDaten
            // 
            this.gbDaten.Controls.Add(this.tbAngebotNr);
            this.gbDaten.Controls.Add(this.laAngebotNr);
            this.gbDaten.Controls.Add(this.cbKalkulationSperre);
            this.gbDaten.Controls.Add(this.zlbWährung);
            this.gbDaten.Controls.Add(this.cobWährung);
            this.gbDaten.Controls.Add(this.tbKundenArtikelnummer);
            this.gbDaten.Controls.Add(this.laKundenArtikelnummer);
            this.gbDaten.Controls.Add(this.ucLieferzeit);
            this.gbDaten.Controls.Add(this.gbArtikel);
            this.gbDaten.Controls.Add(this.cobBezeichnung);
            this.gbDaten.Controls.Add(this.label34);
            this.gbDaten.Controls.Add(this.gbKunden);
            this.gbDaten.Controls.Add(this.label15);
            this.gbDaten.Controls.Add(this.ucHersteller);
            this.gbDaten.Controls.Add(this.label8);
            this.gbDaten.Controls.Add(this.ucProjekt);
            this.gbDaten.Controls.Add(this.label16);
            this.gbDaten.Controls.Add(this.dateVon);
            this.gbDaten.Controls.Add(this.dateBis);
            this.gbDaten.Controls.Add(this.label17);
            this.gbDaten.Controls.Add(this.label1);
            this.gbDaten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDaten.Location = new System.Drawing.Point(0, 133);
            this.gbDaten.Name = "gbDaten";
            this.gbDaten.Size = new System.Drawing.Size(486, 305);
            this.gbDaten.TabIndex = 1;
            this.gbDaten.TabStop = false;
            // 
            // tbAngebotNr
            // 
            this.tbAngebotNr.Location = new System.Drawing.Point(128, 44);
            this.tbAngebotNr.MaxLength = 32767;
            this.tbAngebotNr.Name = "tbAngebotNr";
            this.tbAngebotNr.Size = new System.Drawing.Size(121, 21);
            this.tbAngebotNr.TabIndex = 20;
            // 
            // laAngebotNr
            // 
            this.laAngebotNr.Location = new System.Drawing.Point(8, 45);
            this.laAngebotNr.Name = "laAngebotNr";
            this.laAngebotNr.Size = new System.Drawing.Size(116, 19);
            this.laAngebotNr.TabIndex = 19;
            this.laAngebotNr.Text = "Angebot";
            this.laAngebotNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbKalkulationSperre
            // 
            this.cbKalkulationSperre.Location = new System.Drawing.Point(310, 45);
            this.cbKalkulationSperre.Name = "cbKalkulationSperre";
            this.cbKalkulationSperre.Size = new System.Drawing.Size(164, 19);
            this.cbKalkulationSperre.TabIndex = 18;
            this.cbKalkulationSperre.Text = "Kalkulationssperre";
            this.cbKalkulationSperre.UseVisualStyleBackColor = true;
            // 
            // zlbWährung
            // 
            this.zlbWährung.Location = new System.Drawing.Point(298, 235);
            this.zlbWährung.Name = "zlbWährung";
            this.zlbWährung.Size = new System.Drawing.Size(100, 23);
            this.zlbWährung.TabIndex = 17;
            this.zlbWährung.Text = "Währung";
            this.zlbWährung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobWährung
            // 
            this.cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobWährung.FormattingEnabled = true;
            this.cobWährung.Location = new System.Drawing.Point(404, 235);
            this.cobWährung.Name = "cobWährung";
            this.cobWährung.SelectedID = 0;
            this.cobWährung.Size = new System.Drawing.Size(72, 23);
            this.cobWährung.Sorted = true;
            this.cobWährung.TabIndex = 16;
            this.cobWährung.ContentChanged += new System.EventHandler(this.cobWährung_ContentChanged);
            // 
            // tbKundenArtikelnummer
            // 
            this.tbKundenArtikelnummer.Location = new System.Drawing.Point(128, 269);
            this.tbKundenArtikelnummer.MaxLength = 32767;
            this.tbKundenArtikelnummer.Name = "tbKundenArtikelnummer";
            this.tbKundenArtikelnummer.Size = new System.Drawing.Size(348, 21);
            this.tbKundenArtikelnummer.TabIndex = 15;
            this.tbKundenArtikelnummer.Validated += new System.EventHandler(this.tbKundenArtikelnummer_Validating);
            // 
            // laKundenArtikelnummer
            // 
            this.laKundenArtikelnummer.Location = new System.Drawing.Point(8, 269);
            this.laKundenArtikelnummer.Name = "laKundenArtikelnummer";
            this.laKundenArtikelnummer.Size = new System.Drawing.Size(114, 21);
            this.laKundenArtikelnummer.TabIndex = 14;
            this.laKundenArtikelnummer.Text = "Artikelnr. Kunde";
            this.laKundenArtikelnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLieferzeit
            // 
            this.ucLieferzeit.ComboboxProtected = false;
            this.ucLieferzeit.EinheitenListe = null;
            this.ucLieferzeit.Location = new System.Drawing.Point(128, 234);
            this.ucLieferzeit.Name = "ucLieferzeit";
            this.ucLieferzeit.Protected = false;
            this.ucLieferzeit.Size = new System.Drawing.Size(136, 24);
            this.ucLieferzeit.TabIndex = 12;
            this.ucLieferzeit.TbWertForeColor = System.Drawing.SystemColors.ControlText;
            this.ucLieferzeit.TextboxProtected = false;
            this.ucLieferzeit.TextboxProtectedSperre = false;
            // 
            // gbArtikel
            // 
            this.gbArtikel.Controls.Add(this.cobArtikelOderArtikelgruppe);
            this.gbArtikel.Controls.Add(this.ucArtikel);
            this.gbArtikel.Controls.Add(this.ucArtikelKat);
            this.gbArtikel.Location = new System.Drawing.Point(8, 195);
            this.gbArtikel.Name = "gbArtikel";
            this.gbArtikel.Size = new System.Drawing.Size(468, 32);
            this.gbArtikel.TabIndex = 11;
            this.gbArtikel.TabStop = true;
            // 
            // cobArtikelOderArtikelgruppe
            // 
            this.cobArtikelOderArtikelgruppe.BackColor = System.Drawing.SystemColors.Control;
            this.cobArtikelOderArtikelgruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobArtikelOderArtikelgruppe.ItemHeight = 15;
            this.cobArtikelOderArtikelgruppe.Location = new System.Drawing.Point(0, 8);
            this.cobArtikelOderArtikelgruppe.Name = "cobArtikelOderArtikelgruppe";
            this.cobArtikelOderArtikelgruppe.SelectedID = 0;
            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            this.cobArtikelOderArtikelgruppe.TabIndex = 0;
            this.cobArtikelOderArtikelgruppe.TabStop = false;
            this.cobArtikelOderArtikelgruppe.SelectedIndexChanged += new System.EventHandler(this.cobArtikelOderArtikelgruppe_SelectedIndexChanged);
            // 
            // ucArtikel
            // 
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(120, 8);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(348, 21);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 1;
            this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
            // 
            // ucArtikelKat
            // 
            this.ucArtikelKat.Location = new System.Drawing.Point(120, 8);
            this.ucArtikelKat.Name = "ucArtikelKat";
            this.ucArtikelKat.Size = new System.Drawing.Size(320, 24);
            this.ucArtikelKat.TabIndex = 6;
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBezeichnung.HinzufügenOhneFrage = true;
            this.cobBezeichnung.Location = new System.Drawing.Point(128, 75);
            this.cobBezeichnung.Name = "cobBezeichnung";
            this.cobBezeichnung.SelectedID = 0;
            this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
            this.cobBezeichnung.Sorted = true;
            this.cobBezeichnung.TabIndex = 5;
            this.cobBezeichnung.ZJsonSupport = true;
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(8, 75);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(116, 23);
            this.label34.TabIndex = 4;
            this.label34.Text = "Bemerkungen";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbKunden
            // 
            this.gbKunden.Controls.Add(this.ucKunde);
            this.gbKunden.Controls.Add(this.ucKundenKat);
            this.gbKunden.Controls.Add(this.cobKundeOderKundegruppe);
            this.gbKunden.Location = new System.Drawing.Point(8, 163);
            this.gbKunden.Name = "gbKunden";
            this.gbKunden.Size = new System.Drawing.Size(466, 32);
            this.gbKunden.TabIndex = 10;
            this.gbKunden.TabStop = true;
            // 
            // ucKunde
            // 
            this.ucKunde.AnsprechpartnerPflicht = false;
            this.ucKunde.KundenNummer = "";
            this.ucKunde.KundeValidieren = true;
            this.ucKunde.Location = new System.Drawing.Point(120, 8);
            this.ucKunde.Name = "ucKunde";
            this.ucKunde.Size = new System.Drawing.Size(346, 21);
            this.ucKunde.TabIndex = 1;
            this.ucKunde.AuswahlGeändert += new System.EventHandler(this.ucKunde_AuswahlGeändert);
            // 
            // ucKundenKat
            // 
            this.ucKundenKat.Location = new System.Drawing.Point(120, 8);
            this.ucKundenKat.Name = "ucKundenKat";
            this.ucKundenKat.Size = new System.Drawing.Size(320, 24);
            this.ucKundenKat.TabIndex = 11;
            // 
            // cobKundeOderKundegruppe
            // 
            this.cobKundeOderKundegruppe.BackColor = System.Drawing.SystemColors.Control;
            this.cobKundeOderKundegruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKundeOderKundegruppe.ItemHeight = 15;
            this.cobKundeOderKundegruppe.Location = new System.Drawing.Point(0, 8);
            this.cobKundeOderKundegruppe.Name = "cobKundeOderKundegruppe";
            this.cobKundeOderKundegruppe.SelectedID = 0;
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
            this.cobKundeOderKundegruppe.TabIndex = 0;
            this.cobKundeOderKundegruppe.TabStop = false;
            this.cobKundeOderKundegruppe.SelectedIndexChanged += new System.EventHandler(this.cobKundeOderKundegruppe_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 107);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(112, 21);
            this.label15.TabIndex = 6;
            this.label15.Text = "Hersteller";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucHersteller
            // 
            this.ucHersteller.InStaffelpreiseRabatte = false;
            this.ucHersteller.Location = new System.Drawing.Point(128, 107);
            this.ucHersteller.Name = "ucHersteller";
            this.ucHersteller.Size = new System.Drawing.Size(346, 21);
            this.ucHersteller.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 139);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 21);
            this.label8.TabIndex = 8;
            this.label8.Text = "Projekt";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(128, 139);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(346, 21);
            this.ucProjekt.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 235);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 23);
            this.label1.TabIndex = 6;
            this.label1.Text = "Lieferzeit";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RabattDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(486, 478);
            this.Controls.Add(this.gbDaten);
            this.Controls.Add(this.gbRabatt);
            this.Name = "RabattDialog";
            this.Text = "Rabatt";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbRabatt, 0);
            this.Controls.SetChildIndex(this.gbDaten, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.gbLieferant.ResumeLayout(false);
            this.gbDaten.ResumeLayout(false);
            this.gbDaten.PerformLayout();
            this.gbArtikel.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		#region Attribute

		/// <summary>
		/// The record being edited; read by Maskenladen and the event handlers, overwritten from
		/// the controls in OnClosing.
		/// </summary>
		protected Rabatt _rabatt;

		/// <summary>
		/// Starts true because gbDaten is visible after InitializeComponent; Erweitert compares
		/// against it before resizing.
		/// </summary>
		protected bool aufgeklappt = true;

		private User user;

		/// <summary>
		/// Switched off while OnClosing runs ValidateAllControls and switched back on afterwards,
		/// whatever the outcome.
		/// </summary>
		private bool validierung = true;

		protected DB_Connection dbconn;

		private bool lieferantenArtikelAnzeigen = false;

		/// <summary>
		/// Copied from the record in Maskenladen and written back unchanged in OnClosing unless set
		/// through MindestBestellwert in between.
		/// </summary>
		private decimal mMindestBestellwert;

		/// <summary>
		/// Zero until the first Erweitert assignment, which captures gbDaten's height as the amount
		/// to add or remove.
		/// </summary>
		private int extHeight;

		/// <summary>
		/// Record value at construction; tbRabatt_TextChanged compares the current input against it
		/// to derive PreisWurdeGeändert.
		/// </summary>
		private decimal tmpPreis;

		private bool isNeu;

		private bool wasGeändert;

		/// <summary>
		/// Together with tempKundennr, remembered when the customer article number field is
		/// validated and restored in ucKunde_AuswahlGeändert when the same customer is picked again
		/// and the field is empty.
		/// </summary>
		private string tempKundenArtikelnr = "";

		private string tempKundennr = "";

		/// <summary>
		/// legt fest, ob beim laden die Meldung nochmals angezeigt werden soll.
		/// </summary>
		private bool meldungAnzeige = true;

		/// <summary>
		/// True only while Maskenladen runs, so the RabattAbMenge hint and the offer/date reset in
		/// tbRabatt_TextChanged do not fire for loaded values.
		/// </summary>
		private bool loading = false;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Builds the controls only; no user, connection or record is assigned.
		/// </summary>
		public RabattDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns right after building the controls when there is no current user, leaving the
		/// dialog without a record or loaded values.
		/// </summary>
		public RabattDialog(Rabatt R, AnzeigeFilter AnzeigeFilter)
		{
			InitializeComponent();
			user = User.Current;
			if (user == null)
				return;
			dbconn = user.Datenbankverbindung;

			// Index 0 means article and index 1 means category; the SelectedIndexChanged handler,
			// Maskenladen and OnClosing all rely on this order.
			cobArtikelOderArtikelgruppe.Items.AddRange(new[] { Sprachtools.Translate("Artikel"),
															   Sprachtools.Translate("Artikelkategorie") });

			// The customer combo is protected, so the customer/category choice comes only from the
			// record in Maskenladen.
			cobKundeOderKundegruppe.Protected = true;
			cobKundeOderKundegruppe.Items.AddRange(new[] { Sprachtools.Translate("Kunde"),
														   Sprachtools.Translate("Kundenkategorie") });

			// Uses the client currency code WKZ and falls back to the short name when the code is
			// empty.
			laEuroOderProzent.Text = user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez;

			ucKunde.TextBoxWidth = 69;
			ucArtikel.TextBoxWidth = 69;
            ucProjekt.TextBoxWidth = 69;
			ucLieferant.TextBoxWidth = 69;
			ucHersteller.TextBoxWidth = 69;

			laLieferantenart.Text = "";

			// True only for the FremdleistungsArtikelStaffelpreiseDialog subclass;
			// EinheitenAnzeigen uses it to show the supplier article line.
			LieferantenArtikelAnzeigen = this is FremdleistungsArtikelStaffelpreiseDialog;
			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung e = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung();
			// Builds a numeric format string, for example "n3" when the setting holds 3 decimal
			// places.
			tbMenge.Format = "n" + e.MengenangabenNKS;
			// Value decimals follow the record's area: the sales setting for Verkauf, the purchase
			// setting otherwise.
			tbRabatt.Format = "n" + (R.WaWiBereich == WaWiBereich.Verkauf ? R.NKSVerkauf : R.NKSEinkauf);
			ucKunde.User = User.Current;
			ucKundenKat.User = User.Current;
			ucLieferant.User = User.Current;
			ucHersteller.User = User.Current;
			ucProjekt.User = User.Current;
			ucHersteller.Typ = LieferantenTyp.Hersteller;
			ucLieferant.Typ = LieferantenTyp.Lieferant;

			_rabatt = R;
			// Captured before Maskenladen writes the value into tbRabatt, so the loading
			// TextChanged compares equal.
			tmpPreis = _rabatt.Wert;
			// The filter decides which discount types can be chosen; a filter value with no case
			// here leaves the type list empty.
			switch (AnzeigeFilter)
			{
				case AnzeigeFilter.Alle:
					cobRabattTyp.Items.AddRange(RabattTyp.GetValues());
					break;
				case AnzeigeFilter.Festpreise:
					cobRabattTyp.Items.Add(RabattTyp.FestpreisAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.FestpreisBisMenge);
					break;
				case AnzeigeFilter.Aufschläge:
					cobRabattTyp.Items.Add(RabattTyp.NachlassFestAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagFestBisMenge);
					break;
				case AnzeigeFilter.Rabatte:
					cobRabattTyp.Items.Add(RabattTyp.RabattAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagProzentBisMenge);
					break;
				case AnzeigeFilter.RabatteUndAufschläge:
					cobRabattTyp.Items.Add(RabattTyp.NachlassFestAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagFestBisMenge);
					cobRabattTyp.Items.Add(RabattTyp.RabattAbMenge);
					cobRabattTyp.Items.Add(RabattTyp.AufschlagProzentBisMenge);
					break;
			}
			cobBezeichnung.SetContent("Preis/Rabatt Bezeichnung", WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, "rabatttexte", "RabattTextID", "aRabattText");
			ucArtikelKat.KategorienTyp = KategorienTyp.ArtikelKategorien;
			ucKundenKat.KategorienTyp = KategorienTyp.KundenKategorien;
			// Fills the currency list from the currency table, leaving out the row with ID 0.
			cobWährung.Laden("aKuerzel", "WaehrungID", "Waehrung", "WaehrungID<>0", false);

            // Source document type and number of the price; OnClosing writes them back to the
            // record only for the positions dialog or a new record whose price was changed.
            BelegTyp = R.QuellBelegTyp;
            BelegNummer = R.PreisQuelle;

			// Runs before InStaffelpreiseRabatte is set to true, so the supplier assigned during
			// loading is set while that flag is still false; RabattDialog_FormClosing sets it back
			// to false.
			Maskenladen();
            ucLieferant.InStaffelpreiseRabatte = true;
            this.FormClosing += RabattDialog_FormClosing;
			// Called after Maskenladen so the combo is switched to free text before the remark is
			// applied again.
			cobBezeichnungVorbereitet(R);
		}

		/// <summary>
		/// The chained constructor has already run Maskenladen once; these properties are stored
		/// and Maskenladen runs again so the dates and offer reach the controls, which happens for
		/// existing records and for the positions dialog.
		/// </summary>
		public RabattDialog(Rabatt R, AnzeigeFilter AnzeigeFilter, DateTime gültigBis, DateTime gültigAb, BelegTyp belegTyp, string angebot)
			: this(R, AnzeigeFilter)
		{
			GültigBis = gültigBis;
			GültigAb = gültigAb;
			BelegTyp = belegTyp;
            Angebot = angebot;
            
			Maskenladen();
		}

		#endregion

		/// <summary>
		/// Schützt die Steuerelemente der Gruppe (rekursiv) oder gibt sie frei; nur die, die IProtectableControl tragen.
		/// </summary>
		protected void SetEditable(Control c, bool editable)
		{
			// Walks the control tree depth first and sets Protected to the opposite of editable on
			// every IProtectableControl; it also descends into controls that do not implement the
			// interface.
			foreach (Control control in c.Controls)
			{
				if (control is WindowsControlLibrary.IProtectableControl)
					((WindowsControlLibrary.IProtectableControl)control).Protected = !editable;
				SetEditable(control, editable);
			}
		}

		#region Eigenschaften

        public bool PreisWurdeGeändert { get; set; }

		/// <summary>
		/// Expands or collapses by resizing the form by gbDaten's height; with the designer height
		/// of 305, collapsing subtracts 305 and hides gbDaten, and expanding adds it back;
		/// assigning the current state changes nothing.
		/// </summary>
		public override bool Erweitert
		{
			get
			{
				return aufgeklappt;
			}
			set
			{
				if (extHeight == 0)
					extHeight = gbDaten.Height;
				if (value != aufgeklappt)
				{
					if (value)
					{
						Height += extHeight;
						buErweitert.Text = Sprachtools.Translate("Verkleinert...");
					}
					else
					{
						Height -= extHeight;
						buErweitert.Text = Sprachtools.Translate("Erweitert...");
					}
					aufgeklappt = value;
					gbDaten.Visible = value;
				}
			}
		}

		protected internal decimal MindestBestellwert
        {
            get
            {
                return mMindestBestellwert;
            }
            set
            {
                mMindestBestellwert = value;
            }
        }

		public bool LieferantenArtikelAnzeigen
        {
            get
            {
                return lieferantenArtikelAnzeigen;
            }
            set
            {
                lieferantenArtikelAnzeigen = value;
            }
        }

		public Rabatt Rabatt
        {
            get { return _rabatt; }
            set { _rabatt = value; }
        }

		/// <summary>
		/// Validierung entkoppelt
		/// </summary>
		public bool Validierung
		{
			get { return validierung; }
			set { validierung = value; }
		}

		public bool IsNeu
		{
			get { return isNeu; }
			set { isNeu = value; }
		}

		public bool WasGeändert
		{
			get { return wasGeändert; }
			set { wasGeändert = value; }
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Writes straight into the date control; a later Maskenladen call overwrites it.
		/// </summary>
		public void SetGültigBis(ZephirDate datum)
		{
			dateBis.ZephirValue = datum;
		}

		public void SetGültigVon(ZephirDate datum)
		{
			dateVon.ZephirValue = datum;
		}

        public void SetAngebotNummer(string AngebotNr)
        {
            tbAngebotNr.Text = AngebotNr;
        }

		/// <summary>
		/// Bezeichnung in die cobBezeichnung Combobox einfügen falls diese noch nicht exestiert
		/// </summary>
		protected void AddNewBezeichnungIfNecessaryToCobBezeichnung()
		{
			// Compares the typed text case-sensitively with each item's ToString and adds it only
			// when no item matches; an empty text is added as well if no item is empty.
			bool checkFlag = true;
			string tempvalue = cobBezeichnung.Text;

			foreach (var item in cobBezeichnung.Items)
			{
				if (tempvalue == item.ToString())
				{
					checkFlag = false;
				}
			}

            if (checkFlag == true)
            {
                cobBezeichnung.Items.Add(tempvalue);
            }
        }

		/// <summary>
		/// Switches the remark combo to free text without any add prompts; an empty remark keeps
		/// whatever text the combo already has.
		/// </summary>
		protected void cobBezeichnungVorbereitet(Rabatt R)
		{
			cobBezeichnung.FragenObHinzufügen = false;
			cobBezeichnung.HinzufügenOhneFrage = false;
			cobBezeichnung.DropDownStyle = ComboBoxStyle.DropDown;
			if (R.Bemerkung != "")
				cobBezeichnung.Text = R.Bemerkung;
		}

		/// <summary>
		/// Builds the "prices apply per" line and the quantity unit label; in Einkauf the catalog
		/// article's quantity and unit take priority, then the article's purchase quantity, then "1
		/// Stück"; in Verkauf, without an article, the line ends after "pro ".
		/// </summary>
		protected void EinheitenAnzeigen()
		{
			laPreisePro.Text = Sprachtools.Translate("Preise gelten pro") + " ";
			if (_rabatt.WaWiBereich == WaWiBereich.Einkauf)
			{
				if (_rabatt.Katalogartikel != null)
				{
					laPreisePro.Text += Sprachtools.Translate("{0} {1}", _rabatt.Katalogartikel.MengeProPreis, _rabatt.Katalogartikel.WaWiEinheit.Bezeichnung);
				    if (LieferantenArtikelAnzeigen)
				    {
				        // The price line moves up to y 86 when the supplier article line is filled
				        // and down to y 92 when it is cleared.
				        laPreisePro.Location = new System.Drawing.Point(8, 86);
                        laLieferantenart.Text = Sprachtools.Translate("Lieferantenartikel") + ": " + _rabatt.Katalogartikel.Bestellnummer + " " + _rabatt.Katalogartikel.Bezeichnung1;
				    }
				    else
				    {
				        laPreisePro.Location = new System.Drawing.Point(8, 92);
                        laLieferantenart.Text = "";
                    }
				}
				else if (ucArtikel.Artikel == null)
					laPreisePro.Text += "1 " + Sprachtools.Translate("Stück");
				else
					laPreisePro.Text += Format.NKSMinAnzeige(ucArtikel.Artikel.BasisArtikel.EKMenge) + " " + ucArtikel.Artikel.BasisArtikel.EKEinheit;
			}
			else
			{
				if (ucArtikel.Artikel != null)
					laPreisePro.Text += Format.NKSMinAnzeige(ucArtikel.Artikel.BasisArtikel.VKMenge) + " " + ucArtikel.Artikel.BasisArtikel.VKEinheit;
			}
			// Without an article the quantity unit is always "Stück"; otherwise it comes from the
			// catalog article in Einkauf when one is loaded, else from the article's purchase or
			// sales unit.
			if (ucArtikel.Artikel == null)
			{
				laEinheit.Text = Sprachtools.Translate("Stück");
				return;
			}
			if (_rabatt.WaWiBereich == WaWiBereich.Einkauf)
				laEinheit.Text = (_rabatt.Katalogartikel == null ? ucArtikel.Artikel.BasisArtikel.EkEinheit : _rabatt.Katalogartikel.WaWiEinheit).Bezeichnung;
			else
				laEinheit.Text = ucArtikel.Artikel.BasisArtikel.VkEinheit.Bezeichnung;
		}

		/// <summary>
		/// Reads the first customer article number stored in rabatte for the chosen customer and
		/// the article's variant; without an article it returns an empty string and skips the
		/// database.
		/// </summary>
		private string KundenArtikelnummerLaden()
		{
			if (ucArtikel.Artikel != null)
				return User.Current.Datenbankverbindung.gettext(
					"SELECT aKundenArtikelnummer " +
					"FROM rabatte WHERE KundenID=" + ucKunde.KundenID + " AND VariantenID=" + ucArtikel.Artikel.VariantenID + " LIMIT 1");
			return "";
		}

		/// <summary>
		/// Copies the record into the controls in a fixed order; setting the combo indexes fires
		/// the visibility handlers, and setting the discount type fires
		/// cobRabattTyp_SelectedIndexChanged while loading is still true.
		/// </summary>
		private void Maskenladen()
		{
			Währung w = null;
			loading = true;
			if (this is FremdleistungsArtikelStaffelpreiseDialog == false)
				if (_rabatt.WaWiBereich == WaWiBereich.Einkauf && _rabatt.Katalogartikel == null && _rabatt.Artikel != null)
				{
					// For purchase records without a catalog article, the first catalog entry of
					// the record's supplier for that article is attached; this is skipped for the
					// external service dialog.
					var kat = WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog.KatalogartikelLaden(_rabatt.Lieferant, _rabatt.Artikel);
					if (kat.Length > 0)
						_rabatt.Katalogartikel = kat[0];
				}

			if (_rabatt.Artikelgruppe != null)
			{
				ucArtikelKat.KategorienID = _rabatt.Artikelgruppe.KategorienID;
				cobArtikelOderArtikelgruppe.SelectedIndex = 1;
			}
			else
			{
				if (_rabatt.Artikel != null)
					ucArtikel.Artikel = _rabatt.Artikel;
				else if (_rabatt.KatalogartikelID > 0 && _rabatt.Katalogartikel.Artikel != null)
					ucArtikel.Artikel = _rabatt.Katalogartikel.Artikel;
				cobArtikelOderArtikelgruppe.SelectedIndex = 0;
			}
			if (_rabatt.Kundengruppe != null)
			{
				ucKundenKat.KategorienID = _rabatt.Kundengruppe.KategorienID;
				cobKundeOderKundegruppe.SelectedIndex = 1;
			}
			else
			{
				ucKunde.Kunde = _rabatt.Kunde;
				cobKundeOderKundegruppe.SelectedIndex = 0;
			}
			tbMenge.Value = _rabatt.Menge;
			ucProjekt.Projekt = _rabatt.Projekt;
			ucLieferant.Lieferant = _rabatt.Lieferant;
			ucHersteller.Lieferant = _rabatt.Hersteller;
			// Existing records and the positions dialog take offer and dates from the dialog
			// properties, and new records take them from the record; for example, a new Einkauf
			// record in the positions dialog starts today, while Verkauf uses GültigAb as it is.
			if (_rabatt.isNew == false || this is PositionsStaffelpreiseDialog)
			{
				tbAngebotNr.Text = Angebot;
				dateVon.ZephirValue = (GültigAb == null || _rabatt.isNew) && _rabatt.WaWiBereich != WaWiBereich.Verkauf ? DateTime.Today : GültigAb;
				dateBis.ZephirValue = GültigBis;
			}
			else
			{
				tbAngebotNr.Text = _rabatt.AngebotNr;
				dateVon.ZephirValue = _rabatt.DateVon;
				dateBis.ZephirValue = _rabatt.DateBis;
			}
			cobBezeichnung.Text = _rabatt.Bemerkung;
			if (_rabatt.Katalogartikel != null)
				w = _rabatt.Katalogartikel.Währung;
			// Currency priority: the record's own currency, then the catalog article's currency,
			// then the client currency.
			if (_rabatt.WährungID == 0)
				cobWährung.SelectedID = w == null ? User.Current.Mandant.WährungID : w.ID;
			else
				cobWährung.SelectedID = _rabatt.WährungID;
			cobRabattTyp.SelectedItem = _rabatt.RabattTyp;
			tbRabatt.Value = _rabatt.Wert;
			ucLieferzeit.WertEinheit = _rabatt.Lieferzeit;
			// Null means not loaded yet, so the number is fetched from the database; an empty
			// string is kept as it is.
			if (_rabatt.KundenArtikelnummer == null)
				_rabatt.KundenArtikelnummer = KundenArtikelnummerLaden();
			tbKundenArtikelnummer.Text = _rabatt.KundenArtikelnummer;
			mMindestBestellwert = _rabatt.MindestBestellwert;
            cbKalkulationSperre.Checked = _rabatt.KalkulationSperre;
			EinheitenAnzeigen();
			loading = false;
		}

		/// <summary>
		/// Swaps the panel holding Ctrl with gbLieferant, exchanging their parents, locations and
		/// tab indexes; for example, passing ucArtikel moves gbArtikel to gbRabatt at (8,16) with
		/// tab index 0, and moves gbLieferant to gbDaten at (8,195) with tab index 11; passing
		/// ucLieferant does nothing.
		/// </summary>
		protected void SetHauptControl(Control Ctrl)
		{
			if (Ctrl != ucLieferant)
			{
				Control gbParent = Ctrl.Parent.Parent;
				Point p = Ctrl.Parent.Location;
				int ti = Ctrl.Parent.TabIndex;
                gbLieferant.Parent.Controls.Add(Ctrl.Parent);
				Ctrl.Parent.Location = gbLieferant.Location;
				Ctrl.Parent.TabIndex = gbLieferant.TabIndex;
				gbParent.Controls.Add(gbLieferant);
				gbLieferant.Location = p;
				gbLieferant.TabIndex = ti;
			}
		}

		#endregion

		#region Ereignisse

		/// <summary>
		/// F6 and the second special key reach this handler through ProcessCmdKey.
		/// </summary>
		private void buErweitert_Click(object sender, EventArgs e)
		{
			Erweitert = !Erweitert;
		}

		/// <summary>
		/// Both pickers sit at the same spot, so exactly one is shown; OnClosing reads from the one
		/// matching the index.
		/// </summary>
		private void cobArtikelOderArtikelgruppe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobArtikelOderArtikelgruppe.SelectedIndex == 0)
			{
				ucArtikel.Visible = true;
				ucArtikelKat.Visible = false;
			}
			else
			{
				ucArtikel.Visible = false;
				ucArtikelKat.Visible = true;
			}
		}

		private void cobKundeOderKundegruppe_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (cobKundeOderKundegruppe.SelectedIndex == 0)
			{
				ucKunde.Visible = true;
				ucKundenKat.Visible = false;
			}
			else
			{
				ucKunde.Visible = false;
				ucKundenKat.Visible = true;
			}
		}

		/// <summary>
		/// Unlocks the quantity field and sets the quantity wording, sign and unit label for the
		/// chosen type: the fixed-amount types show the currency code of the selected or client
		/// currency, and the two percentage types show "%"; a type not listed leaves the labels
		/// unchanged.
		/// </summary>
		private void cobRabattTyp_SelectedIndexChanged(object sender, EventArgs e)
		{
			tbMenge.Protected = false;
			Währung w;
			if (cobWährung.SelectedID > 0)
				w = Währung.GetByID(cobWährung.SelectedID);
			else
				w = User.Current.Mandant.Währung;
			if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.NachlassFestAbMenge)
			{
				laMenge.Text = Sprachtools.Translate("ab Menge");
				laPlusOderMinus.Text = "-";
				laEuroOderProzent.Text = w.WKZ;
			}
			else if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.AufschlagFestBisMenge)
			{
				laMenge.Text = Sprachtools.Translate("bis Menge");
				laPlusOderMinus.Text = "";
				laEuroOderProzent.Text = w.WKZ;
			}
			else if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.FestpreisAbMenge)
			{
				laMenge.Text = Sprachtools.Translate("ab Menge");
				laPlusOderMinus.Text = "";
				laEuroOderProzent.Text = w.WKZ;
			}
			else if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.FestpreisBisMenge)
			{
				laMenge.Text = Sprachtools.Translate("bis Menge");
				laPlusOderMinus.Text = "";
				laEuroOderProzent.Text = w.WKZ;
			}
			else if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.AufschlagProzentBisMenge)
			{
				laMenge.Text = Sprachtools.Translate("bis Menge");
				laPlusOderMinus.Text = "";
				laEuroOderProzent.Text = "%";
			}
			else if (cobRabattTyp.SelectedItem as RabattTyp == RabattTyp.RabattAbMenge)
			{
				laMenge.Text = Sprachtools.Translate("ab Menge");
				laPlusOderMinus.Text = "-";
				laEuroOderProzent.Text = "%";
				// The hint about disallowed position discounts appears at most once per dialog,
				// and never while loading.
				if (ucArtikel.Artikel != null && !ucArtikel.Artikel.BasisArtikel.PositionsRabatt && !loading && meldungAnzeige)
				{
					MessageBox.Show(this, Sprachtools.Translate("Der Stammartikel lässt keine Positionsrabatte zu."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
					meldungAnzeige = false;
				}
			}
		}

		/// <summary>
		/// Shows the code of any selected currency other than ID 0, without looking at the discount
		/// type.
		/// </summary>
		private void cobWährung_ContentChanged(object sender, EventArgs e)
		{
			if (cobWährung.SelectedID != 0)
				laEuroOderProzent.Text = Währung.GetByID(cobWährung.SelectedID).WKZ;
		}

        /// <summary>
        /// Only an OK close validates, copies the controls into the record and saves; each failed
        /// check sets Cancel and returns before base.OnClosing runs, while a Cancel close just
        /// resets PreisWurdeGeändert.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                Validierung = false;
                if (!ZephirDialogHelper.ValidateAllControls(this))
                {
					Validierung = true;
                    e.Cancel = true;
                    return;
                }
                Validierung = true;
				// The order check runs only when both dates are set, so an open end date always
				// passes.
				if (dateVon.ZephirValue != null && dateBis.ZephirValue != null &&  dateBis.ZephirValue < dateVon.ZephirValue)
				{
					MessageBox.Show(this, Sprachtools.Translate("Ende-Datum liegt vor Start-Datum."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
					return;
				}

				AddNewBezeichnungIfNecessaryToCobBezeichnung();

				// Becomes true once the article, customer or supplier, quantity or value differs
				// from what the record held.
				bool NewSetzen = false;
                #region KatArtNr

                // The article and the article category exclude each other: whichever is chosen is
                // stored and the other is set to null.
                if (cobArtikelOderArtikelgruppe.SelectedIndex == 0)     // cobArtikelOderArtikelgruppe ist Artikel / Katalogartikel
				{
					if (_rabatt.Artikel != null && ucArtikel.Artikel != null)
						NewSetzen =  !(_rabatt.Artikel.ID == ucArtikel.Artikel.ID);
                    _rabatt.Artikel = ucArtikel.Artikel;
					_rabatt.Artikelgruppe = null;

				}
				else
				{
					_rabatt.Artikelgruppe = ucArtikelKat.Kategorie;
					_rabatt.Artikel = null;
				}
                #endregion
                #region KundeLiefKatArtNr

                // In customer mode the customer and supplier are copied and the customer category
                // is cleared; in category mode only the customer is cleared.
                if (cobKundeOderKundegruppe.SelectedIndex == 0)
				{
					if (NewSetzen == false)
					{
						if (_rabatt.Kunde != null)
							NewSetzen =  ucKunde.Kunde == null || !(_rabatt.Kunde.ID == ucKunde.Kunde.ID);
						else if (_rabatt.Lieferant != null)
							NewSetzen =  ucLieferant.Lieferant == null || !(_rabatt.Lieferant.ID == ucLieferant.Lieferant.ID);
					}
					_rabatt.Kunde = ucKunde.Kunde;
					_rabatt.Lieferant = ucLieferant.Lieferant;
					_rabatt.Kundengruppe = null;
				}
				else
				{
					_rabatt.Kundengruppe = ucKundenKat.Kategorie;
					_rabatt.Kunde = null;
				}
                #endregion

                // When the stored customer article number was loaded and then edited, every
                // rabatte row for this customer and variant gets the new number, not just this
                // record.
                if (_rabatt != null && _rabatt.KundenArtikelnummer != null && _rabatt.KundenArtikelnummer != tbKundenArtikelnummer.Text && ucArtikel.Artikel != null)
					User.Current.Datenbankverbindung.nonquery(
						"UPDATE rabatte SET aKundenartikelnummer=" + DbTools.ValueToDBValue(tbKundenArtikelnummer.Text) +
						" WHERE KundenID=" + ucKunde.KundenID + " AND VariantenID=" + ucArtikel.Artikel.VariantenID);

				// einige Felder übernehmen
				if (!NewSetzen)
					NewSetzen = _rabatt.Menge != tbMenge.Value;
				_rabatt.Menge = tbMenge.Value;


				_rabatt.KundenArtikelnummer = tbKundenArtikelnummer.Text;
				_rabatt.Projekt = ucProjekt.Projekt;
				_rabatt.Lieferant = ucLieferant.Lieferant;
				_rabatt.Hersteller = ucHersteller.Lieferant;


                // After a price change, the listed article and supplier price dialogs clear the
                // price source (default type, source -1); the positions dialog, and new records in
                // other dialogs, take the source from BelegTyp and BelegNummer.
                if (PreisWurdeGeändert)
                {
                    if (!(this is PositionsStaffelpreiseDialog)
                        && ((this is EinkaufLieferantenArtikelpreiseDialog) || (this is EinkaufKatalogartikelStaffelpreiseDialog) || (this is EinkaufArtikelStaffelpreiseDialog) || (this is VerkaufKundenArtikelpreiseDialog)
                            || (this is VerkaufArtikelKundenpreiseDialog) || (this is MaterialStaffelpreiseDialog) || (this is FremdleistungsArtikelStaffelpreiseDialog)))
                    {
                        _rabatt.QuellBelegTyp = default(BelegTyp);
                        _rabatt.PreisQuelle = -1;
                    }
                    else if (this is PositionsStaffelpreiseDialog || _rabatt.isNew)
                    {
                        _rabatt.QuellBelegTyp = BelegTyp;
                        _rabatt.PreisQuelle = BelegNummer;
                    }
                }
				// An empty start date is saved as today; an empty end date stays empty.
				_rabatt.DateVon = dateVon.ZephirValue ?? DateTime.Today;
				_rabatt.DateBis = dateBis.ZephirValue;
                _rabatt.AngebotNr = tbAngebotNr.Text;
				// The cast requires a selected type; an empty type list would leave SelectedItem
				// null.
				_rabatt.RabattTyp = (RabattTyp)cobRabattTyp.SelectedItem;
				if (!NewSetzen)
					NewSetzen = _rabatt.Wert != tbRabatt.Value;
				_rabatt.Wert = tbRabatt.Value;
				_rabatt.Lieferzeit = ucLieferzeit.WertEinheit;
				_rabatt.Bemerkung = cobBezeichnung.Text;
				_rabatt.WährungID = cobWährung.SelectedID;
				_rabatt.MindestBestellwert = mMindestBestellwert;
                _rabatt.KalkulationSperre = cbKalkulationSperre.Checked;

                // Only ApplicationException, for example from overlapping date ranges, is handled:
                // the record is reloaded from storage, the close is cancelled and a notification
                // is shown; other exceptions propagate.
                try
                {
                    _rabatt.Save();
                }
                catch (ApplicationException ex) // zbs. Datum überlappend use besonders beachten
                {
		            _rabatt.RabbatNeuLaden();
	                e.Cancel = true;
                    ZephirEvents.Notification(ex);
                }
            }
			else if (DialogResult == DialogResult.Cancel)
				PreisWurdeGeändert = false;
           // Reached after a successful save, after a handled save failure with Cancel set, and on
           // non-OK closes.
           base.OnClosing(e);
        }

        #region Tastenfunktionen

        /// <summary>
        /// Both special-function keys toggle the extended area by clicking the button, and the key
        /// press is marked handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Sonderfunktion3) || keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Sonderfunktion2))
			{
				buErweitert.PerformClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

        #endregion

		/// <summary>
		/// Undoes the InStaffelpreiseRabatte flag set at the end of the constructor.
		/// </summary>
		private void RabattDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			ucLieferant.InStaffelpreiseRabatte = false;
		}

		/// <summary>
		/// Wired to the Validated event; stores the current text and customer number for
		/// ucKunde_AuswahlGeändert.
		/// </summary>
		private void tbKundenArtikelnummer_Validating(object sender, EventArgs e)
		{
			tempKundenArtikelnr = tbKundenArtikelnummer.Text;
			tempKundennr = ucKunde.KundenNummer;
		}

		private void tbRabatt_Validating(object sender, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Refreshes the unit labels and reloads the customer article number when both an article
		/// and a customer are chosen; unlike the customer handler, this does not copy the number
		/// into the record.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e)
		{
			EinheitenAnzeigen();
			if (ucArtikel.Artikel != null && ucKunde.Kunde != null)
				tbKundenArtikelnummer.Text = KundenArtikelnummerLaden();
		}

		/// <summary>
		/// When the lookup returns empty and the customer number equals the one remembered at
		/// validation, the previously typed article number is restored.
		/// </summary>
		private void ucKunde_AuswahlGeändert(object sender, EventArgs e)
		{
			if (ucArtikel.Artikel != null && ucKunde.Kunde != null)
			{
				tbKundenArtikelnummer.Text = KundenArtikelnummerLaden();
				_rabatt.KundenArtikelnummer = tbKundenArtikelnummer.Text;
			}
			if (tbKundenArtikelnummer.Text == "" && ucKunde.KundenNummer == tempKundennr)
				tbKundenArtikelnummer.Text = tempKundenArtikelnr;
		}

		/// <summary>
		/// Only a purchase record whose supplier ID actually changes is affected: the offer,
		/// minimum order value and remark are cleared, and the delivery time becomes the supplier's
		/// LieferfristTage in unit 14, or 0 without a supplier.
		/// </summary>
		private void ucLieferant_AuswahlGeändert(object sender, EventArgs e)
		{
			if (_rabatt != null && _rabatt.WaWiBereich == WaWiBereich.Einkauf && _rabatt.LieferantID != ucLieferant.LieferantID)
			{
				_rabatt.AngebotNr = "";
				_rabatt.MindestBestellwert = 0.0M;
				cobBezeichnung.SelectedIndex = -1;
				_rabatt.Bemerkung = "";
				tbAngebotNr.Text = "";
				cobBezeichnung.Text = "";
				if (ucLieferant.Lieferant != null)
				{
					WertEinheit we = new WertEinheit(ucLieferant.Lieferant.LieferfristTage, EinheitenTabelle.GetEinheitByID(14));
					ucLieferzeit.WertEinheit = _rabatt.Lieferzeit = we;
					// The catalog lookup uses the newly chosen supplier and runs only when no
					// catalog article is attached yet.
					if (this is FremdleistungsArtikelStaffelpreiseDialog == false)
						if (_rabatt.WaWiBereich == WaWiBereich.Einkauf && _rabatt.Katalogartikel == null && _rabatt.Artikel != null)
						{
							var kat = WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog.KatalogartikelLaden(ucLieferant.Lieferant, _rabatt.Artikel);
							if (kat.Length > 0)
								_rabatt.Katalogartikel = kat[0];
						}
				}
				else
					ucLieferzeit.WertEinheit = _rabatt.Lieferzeit = new WertEinheit(0, EinheitenTabelle.GetEinheitByID(14));
			}
		}

		/// <summary>
		/// PreisWurdeGeändert compares the input with the value at construction; for example, with
		/// 12.50 loaded, typing 13 sets it to true and typing 12.50 again sets it back to false.
		/// </summary>
		private void tbRabatt_TextChanged(object sender, EventArgs e)
		{
		    if (_rabatt != null)
		        PreisWurdeGeändert = (tmpPreis != tbRabatt.Value);
		    // For an existing record that is not technology-specific, editing the value outside
		    // loading clears the offer and end date and restarts validity today; a null record
		    // never meets this condition.
		    if ((this is PositionsStaffelpreiseDialog == false || this is FremdleistungsArtikelStaffelpreiseDialog)
		        && !loading && _rabatt?.Technologiespezifisch != true && _rabatt?.isNew == false)
		    {
		        tbAngebotNr.Text = String.Empty;
		        dateBis.ZephirValue = null;
		        dateVon.ZephirValue = DateTime.Today;
		    }

		    var positionsStaffelpreiseDialog = this as PositionsStaffelpreiseDialog;
		    if (positionsStaffelpreiseDialog != null && PreisWurdeGeändert)
		    {
		        tbAngebotNr.Text = Angebot;
		        // The end date comes from GültigBis unless StaffelnOhneAblaufdatum is true for a
		        // Verkauf record, in which case it is cleared.
		        dateBis.ZephirValue = StaffelnOhneAblaufdatum == false || _rabatt.WaWiBereich == WaWiBereich.Einkauf
		            ? GültigBis
		            : null;
		        dateVon.ZephirValue = _rabatt.WaWiBereich == WaWiBereich.Verkauf && GültigAb != null
		            ? GültigAb
		            : DateTime.Today;

		        // An empty remark receives the supplier- or customer-specific default text, and
		        // focus goes back to the value field.
		        if (string.IsNullOrWhiteSpace(cobBezeichnung.Text))
		        {
		            if(positionsStaffelpreiseDialog.IsLieferant)
		                cobBezeichnung.Text = Sprachtools.Translate("Lieferantenspezifischer Staffelpreis");
		            else
		                cobBezeichnung.Text = Sprachtools.Translate("Kundenspezifischer Staffelpreis");

		            tbRabatt.Select();
		        }
		    }
		}

		/// <summary>
		/// Marks the dialog as changed only while a record is present.
		/// </summary>
		private void EtwasGeändert(object sender, EventArgs e)
		{
			if (_rabatt != null)
				wasGeändert = true;
		}

		#endregion
	}
}
