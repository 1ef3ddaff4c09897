/*
 * Lets the user configure and start a balance sheet (Bilanz) or profit-and-loss (GuV) evaluation,
 * then opens the result as report previews. The constructor fills the combo boxes and loads the
 * current booking period, and MaskenLaden seeds the controls from the stored
 * AuswertungEinrichtung. The radio-button handlers show the matching period pickers and reset
 * their values. Drucken validates the input and builds the period text (zeitraum, zeitraumV), the
 * date (datum) and the business years (jahr, jahrV), then calls one or two of the four print
 * methods. Those methods depend on that shared state, so they only work after Drucken has filled
 * it; each loads data through Bilanzposition or GuVRechnung and hands a PreviewForm to MdiHelper.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using System.Collections;

using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using CallaTia;
using FormularModul;
using Fenvito.Mailing;
using WindowsControlLibrary.Globalization;
using FiBuModul.Buchungsperiode;
using FiBuModul.AuswertungsAufbau.Bilanz;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;

namespace AuswertungModul {
	/// <summary>
	/// A form with no record of its own to edit. The base class gets the user, the FiBu Bilanz
	/// licence type and a form code, and the editing toolbar buttons are removed in the
	/// constructor.
	/// </summary>
	public class BilanzStartFormular : ZephirBaseForm {
		#region  Member

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabAllgemein;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAuswertungsbereich;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobAuswertungsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.GroupBox gbAuswertungparameter;
		private System.Windows.Forms.GroupBox gbBilanz;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKontennachweis;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPersonenkonten;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbSchluss;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDeckblatt;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKumuliert;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbBilanz;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGuV;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKST;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNullKonten;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox gbZeitraum;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFortlaufend;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNullwerte;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDruckzeit;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDruckdatum;
		private System.Windows.Forms.GroupBox gbVergleich;
		private WindowsControlLibrary.BaseControls.ZephirLabel laBis;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonat;
		private ZephirRadioButton raMonat;
		private ZephirRadioButton raZeitraum;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonatVon;
		private ZephirRadioButton raJahr;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucMonatBis;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobJahr;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobVJahr;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVBis;
		private BuchPeriodePicker ucVMonatBis;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raVJahr;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raVZeitraum;
		private BuchPeriodePicker ucVMonatVon;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton raVMonat;
		private BuchPeriodePicker ucVMonat;
		private ZephirLabel laVon;
		private ZephirLabel laVVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAnteil;
		private FiBuModul.BilanzPicker ucAnteilBilanz;
		private FiBuModul.GuVPicker ucAnteilGuV;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSeite;
		private System.Windows.Forms.TabPage tabPageDruck;
		/// <summary>
		/// Stored evaluation defaults, loaded in MaskenLaden. They provide the initial checkbox and
		/// combo values and are also what Datensatz returns.
		/// </summary>
		private AuswertungEinrichtung einrichtung;
		/// <summary>
		/// The current booking period. Every period picker is preset to it when its radio button
		/// becomes checked. It stays null if loading it in the constructor throws an
		/// ApplicationException.
		/// </summary>
		private FiBuModul.Buchungsperiode.BuchungPeriode aktPeriode;
		/// <summary>
		/// The business year for the main period. Drucken sets it on the year branch, and the print
		/// methods read it for its first and last period IDs.
		/// </summary>
		private FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahr;
		/// <summary>
		/// The comparison business year. It is set only in Drucken's Periodenvergleich branch when
		/// neither raVMonat nor raVZeitraum is checked, and is read by the two comparison print
		/// methods.
		/// </summary>
		private FiBuModul.FiBuEinrichtung.GeschaeftsJahr jahrV;
		/// <summary>
		/// Display text of the main period, such as "3 / " plus the year, or the business year
		/// range. It is passed as Zeitraum and Spalte1 and used in the preview caption.
		/// </summary>
		private string zeitraum = "";
		/// <summary>
		/// Display text of the comparison period, passed as Spalte2 by the comparison print
		/// methods.
		/// </summary>
		private string zeitraumV = "";
		/// <summary>
		/// Set from the constructor argument. It only decides whether cbBilanz or cbGuV is
		/// pre-checked in MaskenLaden.
		/// </summary>
		private bool isBilanz;
		/// <summary>
		/// One mail message reused by the previews. Each print method overwrites Betreff and Anhang
		/// before building its preview.
		/// </summary>
		private Fenvito.Mailing.MailMessage emh;
		/// <summary>
		/// The last day of the main period, or the database date for a business year. It is passed
		/// as Datum to every preview.
		/// </summary>
		private DateTime datum;
		#endregion

		/// <summary>
		/// Disposes the designer component container together with the form.
		/// </summary>
		protected override void Dispose(bool disposing ) {
			if( disposing ) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Vom Designer erzeugt

		/// <summary>
		/// Designer layout. Top to bottom, the general tab holds the evaluation parameters, the
		/// main period group and the comparison group. It wires the radio and combo event handlers
		/// used below. Several print-option checkboxes start hidden but still get their values in
		/// MaskenLaden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BilanzStartFormular));
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.gbVergleich = new System.Windows.Forms.GroupBox();
			this.laVVon = new ZephirLabel();
			this.cobVJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.laVBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucVMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.raVJahr = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raVZeitraum = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.ucVMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.raVMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.ucVMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.gbZeitraum = new System.Windows.Forms.GroupBox();
			this.laVon = new ZephirLabel();
			this.cobJahr = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.laBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucMonatBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.raJahr = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.raZeitraum = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.ucMonatVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.raMonat = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.ucMonat = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.gbAuswertungparameter = new System.Windows.Forms.GroupBox();
			this.cobSeite = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucAnteilGuV = new FiBuModul.GuVPicker();
			this.ucAnteilBilanz = new FiBuModul.BilanzPicker();
			this.laAnteil = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobAuswertungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobAuswertungsbereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tabPageDruck = new System.Windows.Forms.TabPage();
			this.gbBilanz = new System.Windows.Forms.GroupBox();
			this.cbFortlaufend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbNullwerte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbDruckzeit = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbDruckdatum = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbNullKonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKST = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbGuV = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbBilanz = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKumuliert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbKontennachweis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbPersonenkonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbSchluss = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbDeckblatt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tcFormular.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.gbVergleich.SuspendLayout();
			this.gbZeitraum.SuspendLayout();
			this.gbAuswertungparameter.SuspendLayout();
			this.tabPageDruck.SuspendLayout();
			this.gbBilanz.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			//
			// imageList
			//
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			this.imageList.Images.SetKeyName(5, "");
			this.imageList.Images.SetKeyName(6, "");
			this.imageList.Images.SetKeyName(7, "");
			this.imageList.Images.SetKeyName(8, "");
			this.imageList.Images.SetKeyName(9, "");
			this.imageList.Images.SetKeyName(10, "");
			this.imageList.Images.SetKeyName(11, "");
			this.imageList.Images.SetKeyName(12, "");
			this.imageList.Images.SetKeyName(13, "");
			this.imageList.Images.SetKeyName(14, "");
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			//
			// toolBar
			//
			this.toolBar.Size = new System.Drawing.Size(658, 50);
			//
			// buDrucken
			//
			this.buDrucken.Visible = true;
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			this.buOK.TabIndex = 1;
			//
			// tcFormular
			//
			this.tcFormular.ControlGuid = new System.Guid("7fbab4ee-3d50-4722-b82a-ed82c0667220");
			this.tcFormular.Controls.Add(this.tabAllgemein);
			this.tcFormular.Controls.Add(this.tabPageDruck);
			this.tcFormular.Location = new System.Drawing.Point(2, 56);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(655, 416);
			this.tcFormular.TabIndex = 0;
			//
			// tabAllgemein
			//
			this.tabAllgemein.Controls.Add(this.gbVergleich);
			this.tabAllgemein.Controls.Add(this.gbZeitraum);
			this.tabAllgemein.Controls.Add(this.gbAuswertungparameter);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(647, 388);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Allgemein";
			//
			// gbVergleich
			//
			this.gbVergleich.Controls.Add(this.laVVon);
			this.gbVergleich.Controls.Add(this.cobVJahr);
			this.gbVergleich.Controls.Add(this.laVBis);
			this.gbVergleich.Controls.Add(this.ucVMonatBis);
			this.gbVergleich.Controls.Add(this.raVJahr);
			this.gbVergleich.Controls.Add(this.raVZeitraum);
			this.gbVergleich.Controls.Add(this.ucVMonatVon);
			this.gbVergleich.Controls.Add(this.raVMonat);
			this.gbVergleich.Controls.Add(this.ucVMonat);
			this.gbVergleich.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbVergleich.ForeColor = System.Drawing.Color.Black;
			this.gbVergleich.Location = new System.Drawing.Point(0, 264);
			this.gbVergleich.Name = "gbVergleich";
			this.gbVergleich.Size = new System.Drawing.Size(647, 124);
			this.gbVergleich.TabIndex = 0;
			this.gbVergleich.TabStop = false;
			this.gbVergleich.Text = "Vergleich mit";
			//
			// laVVon
			//
			this.laVVon.Location = new System.Drawing.Point(128, 56);
			this.laVVon.Name = "laVVon";
			this.laVVon.Size = new System.Drawing.Size(48, 21);
			this.laVVon.TabIndex = 17;
			this.laVVon.Text = "von";
			this.laVVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobVJahr
			//
			this.cobVJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVJahr.IsReadOnly = false;
			this.cobVJahr.Location = new System.Drawing.Point(184, 88);
			this.cobVJahr.Name = "cobVJahr";
			this.cobVJahr.Size = new System.Drawing.Size(176, 23);
			this.cobVJahr.Sorted = true;
			this.cobVJahr.TabIndex = 6;
			//
			// laVBis
			//
			this.laVBis.Location = new System.Drawing.Point(256, 56);
			this.laVBis.Name = "laVBis";
			this.laVBis.Size = new System.Drawing.Size(32, 21);
			this.laVBis.TabIndex = 15;
			this.laVBis.Text = "bis";
			this.laVBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucVMonatBis
			//
			this.ucVMonatBis.BuchPeriode = null;
			this.ucVMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucVMonatBis.Location = new System.Drawing.Point(296, 56);
			this.ucVMonatBis.Name = "ucVMonatBis";
			this.ucVMonatBis.PeriodeID = 0;
			this.ucVMonatBis.Protected = false;
			this.ucVMonatBis.Size = new System.Drawing.Size(64, 21);
			this.ucVMonatBis.TabIndex = 4;
			//
			// raVJahr
			//
			this.raVJahr.Location = new System.Drawing.Point(16, 88);
			this.raVJahr.Name = "raVJahr";
			this.raVJahr.Size = new System.Drawing.Size(104, 24);
			this.raVJahr.TabIndex = 5;
			this.raVJahr.Text = "Jahr";
			this.raVJahr.CheckedChanged += new System.EventHandler(this.raVJahr_CheckedChanged);
			//
			// raVZeitraum
			//
			this.raVZeitraum.Location = new System.Drawing.Point(16, 56);
			this.raVZeitraum.Name = "raVZeitraum";
			this.raVZeitraum.Size = new System.Drawing.Size(104, 24);
			this.raVZeitraum.TabIndex = 2;
			this.raVZeitraum.Text = "Zeitraum";
			this.raVZeitraum.CheckedChanged += new System.EventHandler(this.raVZeitraum_CheckedChanged);
			//
			// ucVMonatVon
			//
			this.ucVMonatVon.BuchPeriode = null;
			this.ucVMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucVMonatVon.Location = new System.Drawing.Point(184, 56);
			this.ucVMonatVon.Name = "ucVMonatVon";
			this.ucVMonatVon.PeriodeID = 0;
			this.ucVMonatVon.Protected = false;
			this.ucVMonatVon.Size = new System.Drawing.Size(64, 21);
			this.ucVMonatVon.TabIndex = 3;
			//
			// raVMonat
			//
			this.raVMonat.Location = new System.Drawing.Point(16, 24);
			this.raVMonat.Name = "raVMonat";
			this.raVMonat.Size = new System.Drawing.Size(104, 24);
			this.raVMonat.TabIndex = 0;
			this.raVMonat.Text = "Monat";
			this.raVMonat.CheckedChanged += new System.EventHandler(this.raVMonat_CheckedChanged);
			//
			// ucVMonat
			//
			this.ucVMonat.BuchPeriode = null;
			this.ucVMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucVMonat.Location = new System.Drawing.Point(184, 24);
			this.ucVMonat.Name = "ucVMonat";
			this.ucVMonat.PeriodeID = 0;
			this.ucVMonat.Protected = false;
			this.ucVMonat.Size = new System.Drawing.Size(272, 21);
			this.ucVMonat.TabIndex = 1;
			//
			// gbZeitraum
			//
			this.gbZeitraum.Controls.Add(this.laVon);
			this.gbZeitraum.Controls.Add(this.cobJahr);
			this.gbZeitraum.Controls.Add(this.laBis);
			this.gbZeitraum.Controls.Add(this.ucMonatBis);
			this.gbZeitraum.Controls.Add(this.raJahr);
			this.gbZeitraum.Controls.Add(this.raZeitraum);
			this.gbZeitraum.Controls.Add(this.ucMonatVon);
			this.gbZeitraum.Controls.Add(this.raMonat);
			this.gbZeitraum.Controls.Add(this.ucMonat);
			this.gbZeitraum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbZeitraum.ForeColor = System.Drawing.Color.Black;
			this.gbZeitraum.Location = new System.Drawing.Point(0, 152);
			this.gbZeitraum.Name = "gbZeitraum";
			this.gbZeitraum.Size = new System.Drawing.Size(647, 112);
			this.gbZeitraum.TabIndex = 3;
			this.gbZeitraum.TabStop = false;
			this.gbZeitraum.Text = "Zeitraum";
			//
			// laVon
			//
			this.laVon.Location = new System.Drawing.Point(128, 48);
			this.laVon.Name = "laVon";
			this.laVon.Size = new System.Drawing.Size(48, 21);
			this.laVon.TabIndex = 9;
			this.laVon.Text = "von";
			this.laVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobJahr
			//
			this.cobJahr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobJahr.IsReadOnly = false;
			this.cobJahr.Location = new System.Drawing.Point(184, 80);
			this.cobJahr.Name = "cobJahr";
			this.cobJahr.Size = new System.Drawing.Size(176, 23);
			this.cobJahr.Sorted = true;
			this.cobJahr.TabIndex = 6;
			//
			// laBis
			//
			this.laBis.Location = new System.Drawing.Point(256, 48);
			this.laBis.Name = "laBis";
			this.laBis.Size = new System.Drawing.Size(40, 21);
			this.laBis.TabIndex = 7;
			this.laBis.Text = "bis";
			this.laBis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// ucMonatBis
			//
			this.ucMonatBis.BuchPeriode = null;
			this.ucMonatBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucMonatBis.Location = new System.Drawing.Point(296, 48);
			this.ucMonatBis.Name = "ucMonatBis";
			this.ucMonatBis.PeriodeID = 0;
			this.ucMonatBis.Protected = false;
			this.ucMonatBis.Size = new System.Drawing.Size(64, 21);
			this.ucMonatBis.TabIndex = 4;
			//
			// raJahr
			//
			this.raJahr.Location = new System.Drawing.Point(16, 80);
			this.raJahr.Name = "raJahr";
			this.raJahr.Size = new System.Drawing.Size(96, 24);
			this.raJahr.TabIndex = 5;
			this.raJahr.Text = "Jahr";
			this.raJahr.CheckedChanged += new System.EventHandler(this.raJahr_CheckedChanged);
			//
			// raZeitraum
			//
			this.raZeitraum.Location = new System.Drawing.Point(16, 48);
			this.raZeitraum.Name = "raZeitraum";
			this.raZeitraum.Size = new System.Drawing.Size(104, 24);
			this.raZeitraum.TabIndex = 2;
			this.raZeitraum.Text = "Zeitraum";
			this.raZeitraum.CheckedChanged += new System.EventHandler(this.raZeitraum_CheckedChanged);
			//
			// ucMonatVon
			//
			this.ucMonatVon.BuchPeriode = null;
			this.ucMonatVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucMonatVon.Location = new System.Drawing.Point(184, 48);
			this.ucMonatVon.Name = "ucMonatVon";
			this.ucMonatVon.PeriodeID = 0;
			this.ucMonatVon.Protected = false;
			this.ucMonatVon.Size = new System.Drawing.Size(64, 21);
			this.ucMonatVon.TabIndex = 3;
			//
			// raMonat
			//
			this.raMonat.Location = new System.Drawing.Point(16, 16);
			this.raMonat.Name = "raMonat";
			this.raMonat.Size = new System.Drawing.Size(104, 24);
			this.raMonat.TabIndex = 0;
			this.raMonat.Text = "Monat";
			this.raMonat.CheckedChanged += new System.EventHandler(this.raMonat_CheckedChanged);
			//
			// ucMonat
			//
			this.ucMonat.BuchPeriode = null;
			this.ucMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucMonat.Location = new System.Drawing.Point(184, 16);
			this.ucMonat.Name = "ucMonat";
			this.ucMonat.PeriodeID = 0;
			this.ucMonat.Protected = false;
			this.ucMonat.Size = new System.Drawing.Size(272, 21);
			this.ucMonat.TabIndex = 1;
			//
			// gbAuswertungparameter
			//
			this.gbAuswertungparameter.Controls.Add(this.cobSeite);
			this.gbAuswertungparameter.Controls.Add(this.ucAnteilGuV);
			this.gbAuswertungparameter.Controls.Add(this.ucAnteilBilanz);
			this.gbAuswertungparameter.Controls.Add(this.laAnteil);
			this.gbAuswertungparameter.Controls.Add(this.label2);
			this.gbAuswertungparameter.Controls.Add(this.label1);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsart);
			this.gbAuswertungparameter.Controls.Add(this.cobAuswertungsbereich);
			this.gbAuswertungparameter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.gbAuswertungparameter.ForeColor = System.Drawing.Color.Black;
			this.gbAuswertungparameter.Location = new System.Drawing.Point(0, 0);
			this.gbAuswertungparameter.Name = "gbAuswertungparameter";
			this.gbAuswertungparameter.Size = new System.Drawing.Size(647, 152);
			this.gbAuswertungparameter.TabIndex = 0;
			this.gbAuswertungparameter.TabStop = false;
			this.gbAuswertungparameter.Text = "Auswertung";
			//
			// cobSeite
			//
			this.cobSeite.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSeite.Location = new System.Drawing.Point(56, 120);
			this.cobSeite.Name = "cobSeite";
			this.cobSeite.Size = new System.Drawing.Size(120, 23);
			this.cobSeite.TabIndex = 10;
			this.cobSeite.SelectedIndexChanged += new System.EventHandler(this.cobSeite_SelectedIndexChanged);
			//
			// ucAnteilGuV
			//
			this.ucAnteilGuV.Location = new System.Drawing.Point(184, 88);
			this.ucAnteilGuV.Name = "ucAnteilGuV";
			this.ucAnteilGuV.Size = new System.Drawing.Size(272, 21);
			this.ucAnteilGuV.TabIndex = 9;
			//
			// ucAnteilBilanz
			//
			this.ucAnteilBilanz.BezeichnungVisible = false;
			this.ucAnteilBilanz.Location = new System.Drawing.Point(184, 120);
			this.ucAnteilBilanz.Name = "ucAnteilBilanz";
			this.ucAnteilBilanz.Seite = FiBuModul.Base.BilanzSeite.Aktiva;
			this.ucAnteilBilanz.Size = new System.Drawing.Size(449, 21);
			this.ucAnteilBilanz.TabIndex = 8;
			//
			// laAnteil
			//
			this.laAnteil.Location = new System.Drawing.Point(16, 88);
			this.laAnteil.Name = "laAnteil";
			this.laAnteil.Size = new System.Drawing.Size(160, 21);
			this.laAnteil.TabIndex = 7;
			this.laAnteil.Text = "Anteil in % von";
			this.laAnteil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(16, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Auswertungsart";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Auswertungsbereich";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobAuswertungsart
			//
			this.cobAuswertungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsart.Location = new System.Drawing.Point(184, 56);
			this.cobAuswertungsart.Name = "cobAuswertungsart";
			this.cobAuswertungsart.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsart.TabIndex = 1;
			this.cobAuswertungsart.SelectedIndexChanged += new System.EventHandler(this.cobAuswertungsart_SelectedIndexChanged);
			//
			// cobAuswertungsbereich
			//
			this.cobAuswertungsbereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswertungsbereich.Location = new System.Drawing.Point(184, 24);
			this.cobAuswertungsbereich.Name = "cobAuswertungsbereich";
			this.cobAuswertungsbereich.Size = new System.Drawing.Size(176, 23);
			this.cobAuswertungsbereich.TabIndex = 0;
			//
			// tabPageDruck
			//
			this.tabPageDruck.Controls.Add(this.gbBilanz);
			this.tabPageDruck.Location = new System.Drawing.Point(4, 24);
			this.tabPageDruck.Name = "tabPageDruck";
			this.tabPageDruck.Size = new System.Drawing.Size(647, 388);
			this.tabPageDruck.TabIndex = 1;
			this.tabPageDruck.Text = "Druckparameter";
			//
			// gbBilanz
			//
			this.gbBilanz.Controls.Add(this.cbFortlaufend);
			this.gbBilanz.Controls.Add(this.cbNullwerte);
			this.gbBilanz.Controls.Add(this.cbDruckzeit);
			this.gbBilanz.Controls.Add(this.cbDruckdatum);
			this.gbBilanz.Controls.Add(this.groupBox1);
			this.gbBilanz.Controls.Add(this.cbNullKonten);
			this.gbBilanz.Controls.Add(this.cbKST);
			this.gbBilanz.Controls.Add(this.cbGuV);
			this.gbBilanz.Controls.Add(this.cbBilanz);
			this.gbBilanz.Controls.Add(this.cbKumuliert);
			this.gbBilanz.Controls.Add(this.cbKontennachweis);
			this.gbBilanz.Controls.Add(this.cbPersonenkonten);
			this.gbBilanz.Controls.Add(this.cbSchluss);
			this.gbBilanz.Controls.Add(this.cbDeckblatt);
			this.gbBilanz.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbBilanz.ForeColor = System.Drawing.Color.Black;
			this.gbBilanz.Location = new System.Drawing.Point(0, 0);
			this.gbBilanz.Name = "gbBilanz";
			this.gbBilanz.Size = new System.Drawing.Size(647, 388);
			this.gbBilanz.TabIndex = 0;
			this.gbBilanz.TabStop = false;
			this.gbBilanz.Text = "Bilanz";
			//
			// cbFortlaufend
			//
			this.cbFortlaufend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbFortlaufend.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbFortlaufend.Location = new System.Drawing.Point(16, 256);
			this.cbFortlaufend.Name = "cbFortlaufend";
			this.cbFortlaufend.Size = new System.Drawing.Size(304, 24);
			this.cbFortlaufend.TabIndex = 12;
			this.cbFortlaufend.Text = "Fortlaufende Nummern für Auswertungspunkte";
			this.cbFortlaufend.Visible = false;
			//
			// cbNullwerte
			//
			this.cbNullwerte.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbNullwerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbNullwerte.Location = new System.Drawing.Point(16, 224);
			this.cbNullwerte.Name = "cbNullwerte";
			this.cbNullwerte.Size = new System.Drawing.Size(304, 24);
			this.cbNullwerte.TabIndex = 9;
			this.cbNullwerte.Text = "Auswertungspunkte mit 0 -Werten unterdrücken";
			//
			// cbDruckzeit
			//
			this.cbDruckzeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbDruckzeit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDruckzeit.Location = new System.Drawing.Point(16, 192);
			this.cbDruckzeit.Name = "cbDruckzeit";
			this.cbDruckzeit.Size = new System.Drawing.Size(304, 24);
			this.cbDruckzeit.TabIndex = 8;
			this.cbDruckzeit.Text = "Druckzeit";
			//
			// cbDruckdatum
			//
			this.cbDruckdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbDruckdatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDruckdatum.Location = new System.Drawing.Point(16, 160);
			this.cbDruckdatum.Name = "cbDruckdatum";
			this.cbDruckdatum.Size = new System.Drawing.Size(304, 24);
			this.cbDruckdatum.TabIndex = 7;
			this.cbDruckdatum.Text = "Druckdatum";
			//
			// groupBox1
			//
			this.groupBox1.Location = new System.Drawing.Point(16, 142);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(618, 8);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			//
			// cbNullKonten
			//
			this.cbNullKonten.Location = new System.Drawing.Point(16, 288);
			this.cbNullKonten.Name = "cbNullKonten";
			this.cbNullKonten.Size = new System.Drawing.Size(256, 24);
			this.cbNullKonten.TabIndex = 10;
			this.cbNullKonten.Text = "Konten mit 0 - Salden unterdrücken";
			this.cbNullKonten.Visible = false;
			//
			// cbKST
			//
			this.cbKST.Location = new System.Drawing.Point(272, 88);
			this.cbKST.Name = "cbKST";
			this.cbKST.Size = new System.Drawing.Size(256, 24);
			this.cbKST.TabIndex = 6;
			this.cbKST.Text = "Kostenstellen / Kostenträger";
			this.cbKST.Visible = false;
			//
			// cbGuV
			//
			this.cbGuV.Location = new System.Drawing.Point(272, 56);
			this.cbGuV.Name = "cbGuV";
			this.cbGuV.Size = new System.Drawing.Size(256, 24);
			this.cbGuV.TabIndex = 5;
			this.cbGuV.Text = "Gewinn- und Verlustrechnung";
			//
			// cbBilanz
			//
			this.cbBilanz.Location = new System.Drawing.Point(272, 24);
			this.cbBilanz.Name = "cbBilanz";
			this.cbBilanz.Size = new System.Drawing.Size(256, 24);
			this.cbBilanz.TabIndex = 4;
			this.cbBilanz.Text = "Bilanz";
			//
			// cbKumuliert
			//
			this.cbKumuliert.Location = new System.Drawing.Point(16, 318);
			this.cbKumuliert.Name = "cbKumuliert";
			this.cbKumuliert.Size = new System.Drawing.Size(216, 24);
			this.cbKumuliert.TabIndex = 11;
			this.cbKumuliert.Text = "Kumulierte Werte";
			this.cbKumuliert.Visible = false;
			//
			// cbKontennachweis
			//
			this.cbKontennachweis.Location = new System.Drawing.Point(16, 88);
			this.cbKontennachweis.Name = "cbKontennachweis";
			this.cbKontennachweis.Size = new System.Drawing.Size(248, 24);
			this.cbKontennachweis.TabIndex = 2;
			this.cbKontennachweis.Text = "Kontennachweis";
			//
			// cbPersonenkonten
			//
			this.cbPersonenkonten.Location = new System.Drawing.Point(16, 120);
			this.cbPersonenkonten.Name = "cbPersonenkonten";
			this.cbPersonenkonten.Size = new System.Drawing.Size(304, 24);
			this.cbPersonenkonten.TabIndex = 3;
			this.cbPersonenkonten.Text = "Personenkontenaufstellung";
			this.cbPersonenkonten.Visible = false;
			//
			// cbSchluss
			//
			this.cbSchluss.Location = new System.Drawing.Point(16, 56);
			this.cbSchluss.Name = "cbSchluss";
			this.cbSchluss.Size = new System.Drawing.Size(304, 24);
			this.cbSchluss.TabIndex = 1;
			this.cbSchluss.Text = "Schlussbemerkung";
			//
			// cbDeckblatt
			//
			this.cbDeckblatt.Location = new System.Drawing.Point(16, 24);
			this.cbDeckblatt.Name = "cbDeckblatt";
			this.cbDeckblatt.Size = new System.Drawing.Size(304, 24);
			this.cbDeckblatt.TabIndex = 0;
			this.cbDeckblatt.Text = "Deckblatt";
			//
			// BilanzStartFormular
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(658, 473);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BilanzStartFormular";
			this.Text = "Bilanz / GuV";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.gbVergleich.ResumeLayout(false);
			this.gbZeitraum.ResumeLayout(false);
			this.gbAuswertungparameter.ResumeLayout(false);
			this.tabPageDruck.ResumeLayout(false);
			this.gbBilanz.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public BilanzStartFormular(User user, bool isBilanz)
			: base(user, LizenzTyp.ModulFiBuBilanz, "26") {
			// The controls must exist before the base class is initialised with the tab control.
			InitializeComponent();
			InitZephirBaseClass(null, tcFormular, false);
			// Must be set before MaskenLaden at the end of the constructor reads it.
			this.isBilanz = isBilanz;
			// um zu sagen, dass es sich um eine Bilanz handelt, bzw. um eine GuV
			toolBar.Buttons.Remove(buNeu);
			toolBar.Buttons.Remove(buLöschen);
			toolBar.Buttons.Remove(buKopieren);
			toolBar.Buttons.Remove(buBearbeiten);
			toolBar.Buttons.Remove(buSpeichern);
			toolBar.Buttons.Remove(buVerwerfen);
			// Fills the combos before MaskenLaden selects items in them; a SelectedItem that is
			// not in the list is not selected.
			cobAuswertungsart.Items.AddRange(AuswertungsArt.GetValues());
			cobSeite.Items.Add(BilanzSeite.Aktiva);
			cobSeite.Items.Add(BilanzSeite.Passiva);
			cobAuswertungsbereich.Items.AddRange(AuswertungsBereich.GetValues());
			// Both year combos list the Geschaeftsjahr rows, keyed by JahrID and shown as begin
			// date " - " end date.
			cobJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
			cobVJahr.SetContent("Jahr", dbConn, "Geschaeftsjahr", "JahrID", "ConCat(dateBeginn,' - ',dateEnde)");
			emh = new MailMessage();
			// On failure the message is shown and aktPeriode stays null, so the pickers start
			// empty instead of at the current period.
			try {
				aktPeriode = new BuchungPeriode(user, BPStatus.Aktuell);
			} catch (ApplicationException aex) {
				MessageBox.Show(aex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// Runs last because it needs the filled combos, isBilanz and aktPeriode.
			MaskenLaden();
		}

		#region ZephirBaseForm - Überschriebene Methoden
		/// <summary>
		/// Gives the base form the loaded settings as its record. It is null until MaskenLaden has
		/// run.
		/// </summary>
		protected override IDatensatz Datensatz {
			get {
				return einrichtung;
			}
		}

		/// <summary>
		/// Copies the stored settings into the controls while isLoading is true. Selecting the
		/// evaluation kind fires cobAuswertungsart_SelectedIndexChanged, which sets up the
		/// comparison group. Checking raMonat fires its handler, which presets ucMonat.
		/// </summary>
		protected override void MaskenLaden() {
			einrichtung = AuswertungEinrichtung.GetEinrichtung(user);
			Editiermodus(true);
			isLoading = true;
			cobSeite.SelectedItem = BilanzSeite.Aktiva;
			cobAuswertungsart.SelectedItem = einrichtung.AuswertungsArt;
			cobAuswertungsbereich.SelectedItem = einrichtung.AuswertungsBereich;
			cbDruckdatum.Checked = einrichtung.Druckdatum;
			cbDruckzeit.Checked = einrichtung.Druckzeit;
			cbFortlaufend.Checked = einrichtung.FortlaufendeNummern;
			cbNullwerte.Checked = einrichtung.NullUnterdrücken;
			cbDeckblatt.Checked = einrichtung.Deckblatt;
			cbSchluss.Checked = einrichtung.Schlussbemerkung;
			cbPersonenkonten.Checked = einrichtung.Personenkonten;
			cbKontennachweis.Checked = einrichtung.Kontennachweis;
			cbBilanz.Checked = isBilanz;
			cbGuV.Checked = !isBilanz;
			cbKST.Checked = einrichtung.KstKtr;
			cbKumuliert.Checked = einrichtung.Kumuliert;
			cbNullKonten.Checked = einrichtung.NullKonten;
			raMonat.Checked = true;
			// These radios are unchecked and their Checked value did not change, so no event
			// fires. Calling the handlers directly runs their else branches, which hide and clear
			// the range and year controls. raVMonat is left to the evaluation-kind handler.
			raZeitraum_CheckedChanged(null, null);
			raJahr_CheckedChanged(null, null);
			raVZeitraum_CheckedChanged(null, null);
			raVJahr_CheckedChanged(null, null);
			// aber ein Eingabefehler der zu Fehlern führen kann
			string aes = SachKonto.AuswertungKonsistenzprüfung();
			if (aes != "") {
				MessageBox.Show(aes, Sprachtools.Translate("Achtung"));
			}
			cobAuswertungsbereich.Focus();
			isLoading = false;
		}

		/// <summary>
		/// Only returns whether all controls validate; nothing is written.
		/// </summary>
		protected override bool Speichern() {
			// nichts zu speichern, außer ValidateAllControls um Beep loszuwerden
			return ValidateAllControls(tcFormular);
		}

		protected override void Bearbeiten() {
			// nothing to do
		}

		protected override void Löschen() {
			// nothing to do
		}

		protected override void Neu() {
			// nothing to do
		}

		protected override void Kopieren() {
			// nothing to do
		}

		protected override void Verwerfen() {
			// nothing to do
		}

		/// <summary>
		/// Checks the input, fills zeitraum, datum and jahr, and then picks the print methods from
		/// the evaluation kind. Any exception raised inside the try block, including the
		/// ApplicationException at 831, ends up in one Notification.
		/// </summary>
		protected override void Drucken() {
			// Ist alles richtig?
			if (!ValidateAllControls(tcFormular)) {
				return;
			}
			try {
				// Passes as soon as any main picker has a period or a year is selected. It does
				// not check that the value belongs to the checked radio button.
				if (ucMonat.BuchPeriode == null && ucMonatVon.BuchPeriode == null && ucMonatBis.BuchPeriode == null && cobJahr.SelectedIndex == -1) {
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum aus!"));
					return;
				}
				// Laden des Zeitraumes und erstellen des Zeitstrings
				if (raMonat.Checked) {
					zeitraum = ucMonat.BuchPeriode.Monat + " / " + ucMonat.BuchPeriode.Jahr;
					// The first day of the month plus one month minus one day gives the month's
					// last day. Monat 4 gives day 30, and Monat 2 gives day 28 or 29 depending on
					// the year.
					datum = new DateTime(ucMonat.BuchPeriode.Jahr, ucMonat.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
				} else if (raZeitraum.Checked) {
					zeitraum = ucMonatVon.BuchPeriode.Monat + " / " + ucMonatVon.BuchPeriode.Jahr + " - " + ucMonatBis.BuchPeriode.Monat + " / " + ucMonatBis.BuchPeriode.Jahr;
					// For a range, the date is the last day of the Bis month.
					datum = new DateTime(ucMonatBis.BuchPeriode.Jahr, ucMonatBis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
				} else {
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = "Geschäftsjahr: " + jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString();
					// For a business year, the date is taken from the database connection's
					// GetDate, not from the year's end date.
					datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
				}
				// Soll eine Auswertung mit Vergleich gedruckt werden?
				if (cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich) {
					if (ucVMonat.BuchPeriode == null && ucVMonatVon.BuchPeriode == null && ucVMonatBis.BuchPeriode == null && cobVJahr.SelectedIndex == -1) {
						// Unlike the check at 812, which returns quietly, this throws an
						// exception, and the catch at 872 reports it.
						throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen Zeitraum zum Vergleich aus!"));
					}
					// Zeitraum Vergleich
					if (raVMonat.Checked) {
						zeitraumV = ucVMonat.BuchPeriode.Monat + " / " + ucVMonat.BuchPeriode.Jahr;
					} else if (raVZeitraum.Checked) {
						zeitraumV = ucVMonatVon.BuchPeriode.Monat + " / " + ucVMonatVon.BuchPeriode.Jahr + " - " + ucVMonatBis.BuchPeriode.Monat + " / " + ucVMonatBis.BuchPeriode.Jahr;
					} else {
						// jahrV is only filled here, and only for a comparison by year.
						jahrV = new GeschaeftsJahr(user, cobVJahr.GetSelectedValueDBKey());
						zeitraumV = "Geschäftsjahr: " + jahrV.DateBeginn.ToShortDateString() + " - " + jahrV.DateEnde.ToShortDateString();
					}
					// Both checkboxes can be set, and then two previews open one after the other.
					if (cbBilanz.Checked) {
						DruckenPeriodenvergleich();
					}
					if (cbGuV.Checked) {
						DruckenGuVVergleich();
					}
				} else if (cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach) {
					if (cbBilanz.Checked) {
						DruckenEinfach();
					}
					if (cbGuV.Checked) {
						DruckenGuVEinfach();
					}
				} else {
					if (cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent && cbGuV.Checked && ucAnteilGuV.GuVPosition == null) {
						ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine GuV - Position aus!"));
						ucAnteilGuV.Focus();
						return;
					} else if (cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent && cbBilanz.Checked && ucAnteilBilanz.BilanzPosition == null) {
						ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Bilanzposition aus!"));
						ucAnteilBilanz.Focus();
						return;
					}
					if (cbBilanz.Checked) {
						DruckenEinfach();
					}
					if (cbGuV.Checked) {
						DruckenGuVEinfach();
					}
				}
			} catch (Exception aex) {
				ZephirEvents.Notification(aex);
			}
		}
		#endregion

		/// <summary>
		/// Loads the balance data for the main period into Bilanzposition and opens a preview. For
		/// Einfach, form 38 gets an empty second column. For any other kind, form 39 gets an
		/// "Anteil in %" column and the chosen position's value as AnteilVon.
		/// </summary>
		private void DruckenEinfach() {
			try {
				if (raMonat.Checked) {
					// A single month passes the same period ID as both start and end.
					Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				} else if (raZeitraum.Checked) {
					Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				} else {
					// Relies on jahr having been set by Drucken on its year branch.
					Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				}
				ArrayList arl = new ArrayList();
				// The balance total is passed as an absolute value; the annual result keeps its
				// sign.
				arl.Add(new FormParam("Bilanzsumme", Math.Abs(Bilanzposition.Bilanzsumme)));
				arl.Add(new FormParam("Jahresergebnis", Bilanzposition.Jahresergebnis));
				arl.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arl.Add(new FormParam("Zeitraum", zeitraum));
				arl.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
				arl.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
				arl.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
				arl.Add(new FormParam("Schluss", cbSchluss.Checked));
				arl.Add(new FormParam("Währung", "EURO"));
				arl.Add(new FormParam("MandantID", user.Mandant.ID));
				arl.Add(new FormParam("Datum", datum.Date));
				arl.Add(new FormParam("Spalte1", zeitraum));
				arl.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
				arl.Add(new FormParam("Konten", cbKontennachweis.Checked));
				emh.Betreff = "Bilanz";
				emh.Anhang = "Bilanz";
				PreviewForm report;
				if (cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach) {
					arl.Add(new FormParam("Vergleich", false));
					arl.Add(new FormParam("Spalte2", ""));
					report = new PreviewForm(user,
						10,
						1,
						38,
						0, arl, null, emh);
				} else {
					arl.Add(new FormParam("Vergleich", true));
					arl.Add(new FormParam("Spalte2", "Anteil in %"));
					// Drucken has already made sure that ucAnteilBilanz holds a position for
					// Prozent.
					arl.Add(new FormParam("AnteilVon", ucAnteilBilanz.BilanzPosition.WertErmitteln()));
					report = new PreviewForm(user,
						10,
						1,
						39,
						0, arl, null, emh);
				}
				report.Caption = "Bilanz: " + zeitraum;
				MdiHelper.AddChild(report, this);
			} catch (ApplicationException aex) {
				// Hands ApplicationExceptions back to Drucken, which shows them through
				// ZephirEvents.Notification. Other exceptions are not caught here and reach that
				// same catch.
				throw aex;
			}
		}

		/// <summary>
		/// The GuV counterpart of DruckenEinfach, using forms 35 and 34. It loads jahr again itself
		/// and sends no balance total or annual result. It also catches every exception and shows
		/// it in a MessageBox, so a failure here does not stop or reach Drucken.
		/// </summary>
		private void DruckenGuVEinfach() {
			try {
				// Berechnen der Rechnung
				if (raMonat.Checked) {
					GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				} else if (raZeitraum.Checked) {
					GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				} else {
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
				}
				// Und für die Formulare vorbereitende Arbeiten
				ArrayList arl = new ArrayList();
				arl.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arl.Add(new FormParam("Zeitraum", zeitraum));
				arl.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
				arl.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
				arl.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
				arl.Add(new FormParam("Schluss", cbSchluss.Checked));
				arl.Add(new FormParam("Währung", "EURO"));
				arl.Add(new FormParam("MandantID", user.Mandant.ID));
				arl.Add(new FormParam("Datum", datum.Date));
				arl.Add(new FormParam("Spalte1", zeitraum));
				arl.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
				arl.Add(new FormParam("Konten", cbKontennachweis.Checked));
				emh.Betreff = "Gewinn-und Verlustrechnung";
				emh.Anhang = "Gewinn-und Verlustrechnung";
				PreviewForm report;
				if (cobAuswertungsart.SelectedItem == AuswertungsArt.Einfach) {
					arl.Add(new FormParam("Vergleich", false));
					arl.Add(new FormParam("Spalte2", ""));
					report = new PreviewForm(user,
						10,
						1,
						35,
						0, arl, null, emh);
				} else {
					arl.Add(new FormParam("Vergleich", true));
					arl.Add(new FormParam("Spalte2", "Anteil in %"));
					arl.Add(new FormParam("AnteilVon", ucAnteilGuV.GuVPosition.WertErmitteln()));
					report = new PreviewForm(user,
						10,
						1,
						34,
						0, arl, null, emh);
				}
				report.Caption = "Gewinn -und Verlustrechnung: " + zeitraum;
				MdiHelper.AddChild(report, this);
			} catch (Exception aex) {
				MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", aex.Message));
			}
		}

		/// <summary>
		/// Runs the balance calculation for every combination of main period (month, range, year)
		/// and comparison period (month, range, year), nine in all, using the five-argument
		/// BilanzLaden. It then opens form 38 with Vergleich set to true and zeitraumV as the
		/// second column.
		/// </summary>
		private void DruckenPeriodenvergleich() {
			// hier ist alles vergleichend! Einfacher Ausdruck wird überschrieben!
			try {
				// Berechnung des Zeitraumes und erstellen des Zeitraumstrings
				if (raMonat.Checked) {
					zeitraum = ucMonat.BuchPeriode.Monat + " / " + ucMonat.BuchPeriode.Jahr;
					datum = new DateTime(ucMonat.BuchPeriode.Jahr, ucMonat.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
					// Laden der Daten auf Monatsbasis
					if (raVMonat.Checked) {
						Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) {
						Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else {
						// The comparison-year branches need jahrV from Drucken.
						Bilanzposition.BilanzLaden(ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				} else if (raZeitraum.Checked) {
					zeitraum = ucMonatVon.BuchPeriode.Monat + " / " + ucMonatVon.BuchPeriode.Jahr + " - " + ucMonatBis.BuchPeriode.Monat + " / " + ucMonatBis.BuchPeriode.Jahr;
					datum = new DateTime(ucMonatBis.BuchPeriode.Jahr, ucMonatBis.BuchPeriode.Monat, 1).AddMonths(1).AddDays(-1);
					if (raVMonat.Checked) {
						Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) {
						Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else {
						Bilanzposition.BilanzLaden(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				} else {
					jahr = jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = "Geschäftsjahr: " + jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString();
					datum = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
					if (raVMonat.Checked) {
						Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) {
						Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else {
						Bilanzposition.BilanzLaden(jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				}
				ArrayList arl = new ArrayList();
				arl.Add(new FormParam("Bilanzsumme", Math.Abs(Bilanzposition.Bilanzsumme)));
				arl.Add(new FormParam("Jahresergebnis", Bilanzposition.Jahresergebnis));
				arl.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arl.Add(new FormParam("Zeitraum", zeitraum));
				arl.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
				arl.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
				arl.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
				arl.Add(new FormParam("Schluss", cbSchluss.Checked));
				arl.Add(new FormParam("Währung", "EURO"));
				arl.Add(new FormParam("MandantID", user.Mandant.ID));
				arl.Add(new FormParam("Datum", datum.Date));
				arl.Add(new FormParam("Spalte1", zeitraum));
				arl.Add(new FormParam("Spalte2", zeitraumV));
				arl.Add(new FormParam("Vergleich", true));
				arl.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
				arl.Add(new FormParam("Konten", cbKontennachweis.Checked));
				emh.Betreff = "Bilanz";
				emh.Anhang = "Bilanz";
				PreviewForm report = new PreviewForm(user,
					10,
					1,
					38,
					0, arl, null, emh);
				// The caption shows only the main period; the comparison period appears as
				// Spalte2.
				report.Caption = "Bilanz: " + zeitraum;
				MdiHelper.AddChild(report, this);
			} catch (ApplicationException aex) {
				throw aex;
			}
		}

		/// <summary>
		/// The GuV comparison over the same nine combinations. It does not set datum and uses the
		/// one Drucken computed. The preview is built without the mail message, and errors are
		/// shown in a MessageBox instead of being passed to Drucken.
		/// </summary>
		private void DruckenGuVVergleich() {
			try {
				// Berechnungen durchführen und Zeitraumstring erstellen
				if (raMonat.Checked) {
					zeitraum = ucMonat.BuchPeriode.Monat + " / " + ucMonat.BuchPeriode.Jahr;
					if (raVMonat.Checked) {
						GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) { // Monat contra Zeitraum
						GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else { // Monat contra Jahr
						GuVRechnung.GuV_Rechnung(ucMonat.PeriodeID, ucMonat.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				} else if (raZeitraum.Checked) {
					zeitraum = ucMonatVon.BuchPeriode.Monat + " / " + ucMonatVon.BuchPeriode.Jahr + " - " + ucMonatBis.BuchPeriode.Monat + " / " + ucMonatBis.BuchPeriode.Jahr;
					if (raVMonat.Checked) {
						GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) {
						GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else {
						GuVRechnung.GuV_Rechnung(ucMonatVon.PeriodeID, ucMonatBis.PeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				} else {
					jahr = new GeschaeftsJahr(user, cobJahr.GetSelectedValueDBKey());
					zeitraum = "Geschäftsjahr: " + jahr.DateBeginn.ToShortDateString() + " - " + jahr.DateEnde.ToShortDateString();
					if (raVMonat.Checked) {
						GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonat.PeriodeID, ucVMonat.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else if (raVZeitraum.Checked) {
						GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, ucVMonatVon.PeriodeID, ucVMonatBis.PeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					} else {
						GuVRechnung.GuV_Rechnung(jahr.ErstePeriodeID, jahr.LetztePeriodeID, jahrV.ErstePeriodeID, jahrV.LetztePeriodeID, (AuswertungsBereich)cobAuswertungsbereich.SelectedItem);
					}
				}
				// Formular laden
				ArrayList arl = new ArrayList();
				arl.Add(new FormParam("Mandant", user.Mandant.Firma1 + " " + user.Mandant.Firma2));
				arl.Add(new FormParam("Zeitraum", zeitraum));
				arl.Add(new FormParam("Druckdatum", cbDruckdatum.Checked));
				arl.Add(new FormParam("Druckzeit", cbDruckzeit.Checked));
				arl.Add(new FormParam("Deckblatt", cbDeckblatt.Checked));
				arl.Add(new FormParam("Schluss", cbSchluss.Checked));
				arl.Add(new FormParam("Währung", "EURO"));
				arl.Add(new FormParam("MandantID", user.Mandant.ID));
				arl.Add(new FormParam("Datum", datum.Date));
				arl.Add(new FormParam("Spalte1", zeitraum));
				arl.Add(new FormParam("Spalte2", zeitraumV));
				arl.Add(new FormParam("Vergleich", true));
				arl.Add(new FormParam("NullUnterdrücken", cbNullwerte.Checked));
				arl.Add(new FormParam("Konten", cbKontennachweis.Checked));
				PreviewForm report = new PreviewForm(user,
					10,
					1,
					35,
					0, arl);
				report.Caption = "Gewinn -und Verlustrechnung: " + zeitraum;
				MdiHelper.AddChild(report, this);
			} catch (Exception aex) {
				MessageBox.Show(Sprachtools.Translate("Das Formular konnte nicht erstellt werden.\n{0}", aex.Message));
			}
		}

		protected override void UpdateButtons() {
			// Print is enabled only while every control on the tabs validates.
			buDrucken.Enabled = ValidateAllControls(tcFormular);
		}

		protected override void Schnelldrucken() {
			// nothing to do, because this is no list you can ask toe print from
		}

		#region EreignisMethoden
		/// <summary>
		/// Shows the comparison group only for Periodenvergleich, and the percentage controls only
		/// for Prozent.
		/// </summary>
		private void cobAuswertungsart_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (cobAuswertungsart.SelectedItem == AuswertungsArt.Periodenvergleich) {
				gbVergleich.Visible = true;
				// Checking raVMonat fires its handler, which shows ucVMonat preset to the current
				// period.
				raVMonat.Checked = true;
				cbKumuliert.Protected = false;
			} else {
				gbVergleich.Visible = false;
				cbKumuliert.Protected = false;
				// Unchecking fires raVMonat_CheckedChanged, which hides ucVMonat and clears its
				// period, so no comparison month is left behind from an earlier selection.
				raVMonat.Checked = false; // WICHTIG!
			}
			if (cobAuswertungsart.SelectedItem == AuswertungsArt.Prozent) {
				ucAnteilBilanz.Visible = true;
				ucAnteilGuV.Visible = true;
				laAnteil.Visible = true;
				cobSeite.Visible = true;
			} else {
				ucAnteilBilanz.Visible = false;
				ucAnteilGuV.Visible = false;
				laAnteil.Visible = false;
				cobSeite.Visible = false;
			}
		}

		/// <summary>
		/// Shows the month picker preset to the current period. When unchecked it hides the picker
		/// and sets its period to null, so the check in Drucken does not count a stale value.
		/// </summary>
		private void raMonat_CheckedChanged(object sender, System.EventArgs e) {
			if (raMonat.Checked) {
				ucMonat.Visible = true;
				ucMonat.BuchPeriode = aktPeriode;
				ucMonat.Focus();
			} else {
				ucMonat.Visible = false;
				ucMonat.BuchPeriode = null;
			}
		}

		/// <summary>
		/// Both ends of the range start at the current period, so the range is one month until the
		/// user changes it. Unchecking clears both ends.
		/// </summary>
		private void raZeitraum_CheckedChanged(object sender, System.EventArgs e) {
			if (raZeitraum.Checked) {
				ucMonatVon.Visible = true;
				ucMonatVon.BuchPeriode = aktPeriode;
				ucMonatBis.Visible = true;
				ucMonatBis.BuchPeriode = aktPeriode;
				laVon.Visible = true;
				laBis.Visible = true;
				ucMonatVon.Focus();
			} else {
				ucMonatVon.Visible = false;
				ucMonatVon.BuchPeriode = null;
				ucMonatBis.Visible = false;
				ucMonatBis.BuchPeriode = null;
				laVon.Visible = false;
				laBis.Visible = false;
			}
		}

		/// <summary>
		/// The selection is reset to -1 in both states, so a year must be picked again each time.
		/// -1 is what Drucken treats as no year chosen.
		/// </summary>
		private void raJahr_CheckedChanged(object sender, System.EventArgs e) {
			if (raJahr.Checked) {
				cobJahr.Visible = true;
				cobJahr.SelectedIndex = -1;
				cobJahr.Focus();
			} else {
				cobJahr.Visible = false;
				cobJahr.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// The comparison counterpart of raMonat_CheckedChanged, working on ucVMonat.
		/// </summary>
		private void raVMonat_CheckedChanged(object sender, System.EventArgs e) {
			if (raVMonat.Checked) {
				ucVMonat.Visible = true;
				ucVMonat.BuchPeriode = aktPeriode;
				ucVMonat.Focus();
			} else {
				ucVMonat.Visible = false;
				ucVMonat.BuchPeriode = null;
			}
		}

		/// <summary>
		/// The comparison counterpart of raZeitraum_CheckedChanged; both comparison ends start at
		/// the current period.
		/// </summary>
		private void raVZeitraum_CheckedChanged(object sender, System.EventArgs e) {
			if (raVZeitraum.Checked) {
				ucVMonatVon.Visible = true;
				ucVMonatVon.BuchPeriode = aktPeriode;
				ucVMonatBis.Visible = true;
				ucVMonatBis.BuchPeriode = aktPeriode;
				laVVon.Visible = true;
				laVBis.Visible = true;
				ucVMonatVon.Focus();
			} else {
				ucVMonatVon.Visible = false;
				ucVMonatVon.BuchPeriode = null;
				ucVMonatBis.Visible = false;
				ucVMonatBis.BuchPeriode = null;
				laVVon.Visible = false;
				laVBis.Visible = false;
			}
		}

		/// <summary>
		/// Resets the comparison year to -1, which Drucken's comparison check treats as no year
		/// chosen.
		/// </summary>
		private void raVJahr_CheckedChanged(object sender, System.EventArgs e) {
			if (raVJahr.Checked) {
				cobVJahr.Visible = true;
				cobVJahr.SelectedIndex = -1;
				cobVJahr.Focus();
			} else {
				cobVJahr.Visible = false;
				cobVJahr.SelectedIndex = -1;
			}
		}

		private void cobSeite_SelectedIndexChanged(object sender, EventArgs e) {
			// Applies the chosen side (Aktiva or Passiva, the only items added) to the Bilanz
			// reference picker.
			ucAnteilBilanz.Seite = (BilanzSeite)cobSeite.SelectedItem;
		}
		#endregion

	}
}
