/*
 * Edits one single object (serial, batch or drawing-number lot) of an article position in a
 * dialog. The constructor copies the object's values into the controls, then sets quantity limits
 * and enables, protects, hides or focuses controls according to the position's serial, batch and
 * drawing-number handling, the purchase and provision flags and the article's storage-place
 * setting. Changing the store picker refills the storage-place list for the current article, and
 * the search button can fill most fields from an existing stock object. Only a close with OK
 * checks the entries, writes them back to the object and validates the position's object
 * collection; a failed check or an ApplicationException keeps the dialog open.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using FiBuModul.Base;
using ArtikelModul;
using LagerModul;
using WaWi.Belege.Serials;
using LieferantenModul;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace BelegeModul {
	public class EinkaufObjektDialog : ZephirDialog {
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblPreis;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbEK;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateEinkauf;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerfall;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateHerstellung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private LieferantenModul.LieferantenPicker ucLieferant;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private LieferantenModul.LieferantenPicker ucHersteller;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbVersion;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVersion;
		private System.Windows.Forms.Panel nummernsuchpanel;
		private WindowsControlLibrary.SpecialControls.ZephirSuchButton buSuchen;
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobLagerplatz;
		protected LagerModul.LagerPicker ucLagerPicker;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLager;
		private WindowsControlLibrary.BaseControls.ZephirLabel laLagerPlatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelEinheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;

		/// <summary>
		/// The object being edited; its properties are written only in OnClosing after the checks
		/// pass.
		/// </summary>
		IPositionsEinzelObjekt obj;
		IArtikelPosition pos;
		/// <summary>
		/// Article whose storage places fill the location list; stays null when the position has no
		/// usable article.
		/// </summary>
		Artikel artikel = null;
		/// <summary>
		/// When false, InitLagerplätze leaves the location list empty and the combo stays
		/// protected.
		/// </summary>
		bool lagerPlatzFührung = false;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lblPreis = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.nummernsuchpanel = new System.Windows.Forms.Panel();
			this.buSuchen = new WindowsControlLibrary.SpecialControls.ZephirSuchButton();
			this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.labelEinheit = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLieferant = new LieferantenModul.LieferantenPicker();
			this.ucHersteller = new LieferantenModul.LieferantenPicker();
			this.ucLagerPicker = new LagerModul.LagerPicker();
			this.cobLagerplatz = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.laLagerPlatz = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laLager = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.nummernsuchpanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbEK
			// 
			this.tbEK.BackColor = System.Drawing.SystemColors.Window;
			this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEK.Location = new System.Drawing.Point(128, 248);
			this.tbEK.MaxValue = new decimal(new int[] {
														   -727379969,
														   232,
														   0,
														   0});
			this.tbEK.MinValue = new decimal(new int[] {
														   -727379969,
														   232,
														   0,
														   -2147483648});
			this.tbEK.Name = "tbEK";
			this.tbEK.Size = new System.Drawing.Size(86, 21);
			this.tbEK.TabIndex = 7;
			this.tbEK.Value = new decimal(new int[] {
														0,
														0,
														0,
														131072});
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBemerkungen.BackColor = System.Drawing.SystemColors.Window;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(128, 346);
			this.tbBemerkungen.MaxLength = 255;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(400, 126);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 17;
			// 
			// dateEinkauf
			// 
			this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateEinkauf.Location = new System.Drawing.Point(442, 184);
			this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.Name = "dateEinkauf";
			this.dateEinkauf.Size = new System.Drawing.Size(87, 21);
			this.dateEinkauf.TabIndex = 11;
			// 
			// dateVerfall
			// 
			this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVerfall.Location = new System.Drawing.Point(285, 184);
			this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.Name = "dateVerfall";
			this.dateVerfall.Size = new System.Drawing.Size(87, 21);
			this.dateVerfall.TabIndex = 3;
			// 
			// dateHerstellung
			// 
			this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateHerstellung.Location = new System.Drawing.Point(128, 184);
			this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.Name = "dateHerstellung";
			this.dateHerstellung.Size = new System.Drawing.Size(87, 21);
			this.dateHerstellung.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(388, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 21);
			this.label1.TabIndex = 10;
			this.label1.Text = "Einkauf";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(238, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(43, 21);
			this.label2.TabIndex = 2;
			this.label2.Text = "Verfall";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 184);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(81, 21);
			this.label3.TabIndex = 0;
			this.label3.Text = "Herstellung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 346);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 21);
			this.label4.TabIndex = 16;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPreis
			// 
			this.lblPreis.Location = new System.Drawing.Point(8, 248);
			this.lblPreis.Name = "lblPreis";
			this.lblPreis.Size = new System.Drawing.Size(120, 21);
			this.lblPreis.TabIndex = 6;
			this.lblPreis.Text = "Selbstkostenpreis";
			this.lblPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(128, 218);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(400, 21);
			this.tbBezeichnung.TabIndex = 5;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 218);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 21);
			this.label7.TabIndex = 4;
			this.label7.Text = "Bezeichnung";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 282);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 21);
			this.label8.TabIndex = 12;
			this.label8.Text = "Lieferant";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laSeriennummer
			// 
			this.laSeriennummer.Location = new System.Drawing.Point(0, 0);
			this.laSeriennummer.Name = "laSeriennummer";
			this.laSeriennummer.Size = new System.Drawing.Size(120, 21);
			this.laSeriennummer.TabIndex = 6;
			this.laSeriennummer.Text = "Seriennummer";
			this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSeriennummer
			// 
			this.tbSeriennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSeriennummer.Location = new System.Drawing.Point(120, 0);
			this.tbSeriennummer.MaxLength = 40;
			this.tbSeriennummer.Name = "tbSeriennummer";
			this.tbSeriennummer.Size = new System.Drawing.Size(380, 21);
			this.tbSeriennummer.TabIndex = 7;
			// 
			// tbChargennummer
			// 
			this.tbChargennummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChargennummer.Location = new System.Drawing.Point(120, 32);
			this.tbChargennummer.MaxLength = 40;
			this.tbChargennummer.Name = "tbChargennummer";
			this.tbChargennummer.Size = new System.Drawing.Size(380, 21);
			this.tbChargennummer.TabIndex = 10;
			// 
			// laChargennummer
			// 
			this.laChargennummer.Location = new System.Drawing.Point(0, 32);
			this.laChargennummer.Name = "laChargennummer";
			this.laChargennummer.Size = new System.Drawing.Size(120, 21);
			this.laChargennummer.TabIndex = 10;
			this.laChargennummer.Text = "Chargennummer";
			this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 312);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(120, 21);
			this.label11.TabIndex = 14;
			this.label11.Text = "Hersteller";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.nummernsuchpanel);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.ucLieferant);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.tbEK);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.lblPreis);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateHerstellung);
			this.groupBox1.Controls.Add(this.dateVerfall);
			this.groupBox1.Controls.Add(this.dateEinkauf);
			this.groupBox1.Controls.Add(this.ucHersteller);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.ucLagerPicker);
			this.groupBox1.Controls.Add(this.cobLagerplatz);
			this.groupBox1.Controls.Add(this.laLagerPlatz);
			this.groupBox1.Controls.Add(this.laLager);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(543, 487);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// nummernsuchpanel
			// 
			this.nummernsuchpanel.Controls.Add(this.buSuchen);
			this.nummernsuchpanel.Controls.Add(this.laSeriennummer);
			this.nummernsuchpanel.Controls.Add(this.tbSeriennummer);
			this.nummernsuchpanel.Controls.Add(this.laMenge);
			this.nummernsuchpanel.Controls.Add(this.laVersion);
			this.nummernsuchpanel.Controls.Add(this.tbMenge);
			this.nummernsuchpanel.Controls.Add(this.tbZeichnungsnummer);
			this.nummernsuchpanel.Controls.Add(this.tbChargennummer);
			this.nummernsuchpanel.Controls.Add(this.laZeichnungsnummer);
			this.nummernsuchpanel.Controls.Add(this.tbVersion);
			this.nummernsuchpanel.Controls.Add(this.laChargennummer);
			this.nummernsuchpanel.Controls.Add(this.labelEinheit);
			this.nummernsuchpanel.Location = new System.Drawing.Point(8, 24);
			this.nummernsuchpanel.Name = "nummernsuchpanel";
			this.nummernsuchpanel.Size = new System.Drawing.Size(520, 88);
			this.nummernsuchpanel.TabIndex = 24;
			// 
			// buSuchen
			// 
			this.buSuchen.Location = new System.Drawing.Point(500, 0);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.buSuchen.TabIndex = 9;
			this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
			// 
			// laMenge
			// 
			this.laMenge.Location = new System.Drawing.Point(0, 0);
			this.laMenge.Name = "laMenge";
			this.laMenge.Size = new System.Drawing.Size(120, 24);
			this.laMenge.TabIndex = 4;
			this.laMenge.Text = "Menge";
			this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laVersion
			// 
			this.laVersion.Location = new System.Drawing.Point(322, 64);
			this.laVersion.Name = "laVersion";
			this.laVersion.Size = new System.Drawing.Size(52, 21);
			this.laVersion.TabIndex = 3;
			this.laVersion.Text = "Version";
			this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMenge
			// 
			this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMenge.Location = new System.Drawing.Point(120, 0);
			this.tbMenge.MaxValue = new decimal(new int[] {
															  2147483647,
															  0,
															  0,
															  0});
			this.tbMenge.MinValue = new decimal(new int[] {
															  2147483647,
															  0,
															  0,
															  -2147483648});
			this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size(96, 21);
			this.tbMenge.TabIndex = 8;
			this.tbMenge.Value = new decimal(new int[] {
														   0,
														   0,
														   0,
														   131072});
			// 
			// tbZeichnungsnummer
			// 
			this.tbZeichnungsnummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbZeichnungsnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZeichnungsnummer.Location = new System.Drawing.Point(120, 64);
			this.tbZeichnungsnummer.MaxLength = 40;
			this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
			this.tbZeichnungsnummer.Size = new System.Drawing.Size(192, 21);
			this.tbZeichnungsnummer.TabIndex = 11;
			// 
			// laZeichnungsnummer
			// 
			this.laZeichnungsnummer.Location = new System.Drawing.Point(0, 64);
			this.laZeichnungsnummer.Name = "laZeichnungsnummer";
			this.laZeichnungsnummer.Size = new System.Drawing.Size(120, 21);
			this.laZeichnungsnummer.TabIndex = 1;
			this.laZeichnungsnummer.Text = "Zeichnungsnummer";
			this.laZeichnungsnummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVersion
			// 
			this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
			this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersion.Location = new System.Drawing.Point(376, 64);
			this.tbVersion.MaxLength = 40;
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(144, 21);
			this.tbVersion.TabIndex = 12;
			// 
			// labelEinheit
			// 
			this.labelEinheit.Location = new System.Drawing.Point(220, 0);
			this.labelEinheit.Name = "labelEinheit";
			this.labelEinheit.Size = new System.Drawing.Size(276, 21);
			this.labelEinheit.TabIndex = 13;
			this.labelEinheit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLieferant
			// 
			this.ucLieferant.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new System.Drawing.Point(128, 282);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(400, 21);
			this.ucLieferant.TabIndex = 13;
			// 
			// ucHersteller
			// 
			this.ucHersteller.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(128, 314);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Size = new System.Drawing.Size(400, 21);
			this.ucHersteller.TabIndex = 15;
			// 
			// ucLagerPicker
			// 
			this.ucLagerPicker.AllowEmpty = false;
			this.ucLagerPicker.LagerAuswahlAusInventur = false;
			this.ucLagerPicker.Location = new System.Drawing.Point(128, 120);
			this.ucLagerPicker.Name = "ucLagerPicker";
			this.ucLagerPicker.Size = new System.Drawing.Size(400, 21);
			this.ucLagerPicker.TabIndex = 1002;
			this.ucLagerPicker.ContentChanged += new System.EventHandler(this.ucLagerPicker_ContentChanged);
			// 
			// cobLagerplatz
			// 
			this.cobLagerplatz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobLagerplatz.Location = new System.Drawing.Point(128, 152);
			this.cobLagerplatz.Name = "cobLagerplatz";
			this.cobLagerplatz.Size = new System.Drawing.Size(400, 23);
			this.cobLagerplatz.TabIndex = 1004;
			// 
			// laLagerPlatz
			// 
			this.laLagerPlatz.Location = new System.Drawing.Point(8, 152);
			this.laLagerPlatz.Name = "laLagerPlatz";
			this.laLagerPlatz.Size = new System.Drawing.Size(67, 21);
			this.laLagerPlatz.TabIndex = 1003;
			this.laLagerPlatz.Text = "Lagerplatz";
			this.laLagerPlatz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laLager
			// 
			this.laLager.Location = new System.Drawing.Point(8, 120);
			this.laLager.Name = "laLager";
			this.laLager.Size = new System.Drawing.Size(42, 21);
			this.laLager.TabIndex = 1001;
			this.laLager.Text = "Lager";
			this.laLager.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// EinkaufObjektDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(546, 527);
			this.Controls.Add(this.groupBox1);
			this.Name = "EinkaufObjektDialog";
			this.Text = "Serien/Chargen-Objekt";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.nummernsuchpanel.ResumeLayout(false);
			this.nummernsuchpanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public EinkaufObjektDialog(IArtikelPosition pos, IPositionsEinzelObjekt obj, bool istEinkauf, bool istBeistellung) {
			InitializeComponent();

			this.pos = pos;				
			this.obj = obj;
			tbSeriennummer.Text = this.obj.Serial;
			tbChargennummer.Text = this.obj.Charge;
			this.tbZeichnungsnummer.Text = this.obj.Zeichnungsnummer;
			this.tbVersion.Text = this.obj.Version;						
			tbBemerkungen.Text = this.obj.Bemerkungen;
			tbBezeichnung.Text = this.obj.Bezeichnung;
			// For purchases this value is replaced below by the position's unit price.
			tbEK.Value = this.obj.EKP;
			this.dateEinkauf.ZephirValue = this.obj.EinkaufsDatum;
			this.dateHerstellung.ZephirValue = this.obj.HerstellungsDatum;
			this.dateVerfall.ZephirValue = this.obj.VerfallsDatum;
			ucLieferant.Typ = LieferantenTyp.Lieferant;
			ucLieferant.Lieferant = this.obj.Lieferant;
			ucHersteller.Typ = LieferantenTyp.Hersteller;
			ucHersteller.Lieferant = this.obj.Hersteller;
			// Format string built from the configured decimal places, e.g. 3 gives "n3".
			tbMenge.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;

			if(istEinkauf) {
				tbEK.Protected = true;
				tbEK.Value = pos.EinzelPreisInEinkaufsEinheit;
				lblPreis.Text = "Einkaufspreis";
			}
			if(istBeistellung) {
				tbEK.Visible = false;
				label1.Visible = false;
				lblPreis.Visible = false;
				dateEinkauf.Visible = false;
			}

			bool fokusGesetzt = false;

			// Begin Menge ===============================================
			if(pos.SerialBehandlung == Serienummernbehandlung.Keine) {
				// Allowed quantity is the position maximum minus what all objects already hold;
				// e.g. max 10 and total 7 give 3.
				decimal max = pos.GetMaximaleObjektMengeUmrechnung();
				decimal minmax = max - pos.EinzelObjekte.GesamtMenge;
				if(pos is BasisArtikelPosition || obj is FolgePositionsObjekt) {
					// For base article positions and follow objects the object's own quantity is
					// added back, so with obj.Menge 3 the example above allows 6.
					minmax += obj.Menge;
					//Wir müssen das hier machen, wegen der fiktiven Lagerzugänge etc
				}						

				// Range runs from the limit to zero either way, so a limit of -4 allows -4..0 and
				// a limit of 6 allows 0..6.
				tbMenge.MinValue = Math.Min(0, minmax);
				tbMenge.MaxValue = Math.Max(0, minmax);
				tbMenge.Value = obj.Menge;
				laSeriennummer.Enabled = false;
				tbSeriennummer.Protected = true;
				// Serial entry is locked here, so the search button moves down to the batch row.
				buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbChargennummer.Location.Y);

				if(pos is BasisArtikelPosition) {
					artikel = ((BasisArtikelPosition)pos).Artikel;
					lagerPlatzFührung = artikel.BasisArtikel.LagerplatzFührung;
					cobLagerplatz.Protected = !lagerPlatzFührung;
				}
				else {
					cobLagerplatz.Protected = true;
				}
			}
			else {
				// With serial handling each object is one unit: quantity is fixed to the sign of
				// the position quantity, e.g. -5 gives -1 and 0 gives 0.
				tbMenge.MinValue = tbMenge.MaxValue = tbMenge.Value = Math.Sign(pos.Menge);
				// The supplier article's master article wins over the position's own article.
				if(pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null) {
					artikel = pos.Lieferantenartikel.Artikel;
				}				
				else if(pos.Artikel != null) {
					artikel = pos.Artikel;
				}
				if(artikel != null && artikel.BasisArtikel != null) {
					BasisArtikel bArtikel = artikel.BasisArtikel;

					labelEinheit.Text = bArtikel.VKEinheit;
					if(pos.LieferantenartikelID > 0 && pos.Lieferantenartikel.Artikel != null) {
						// The unit label names the master article number when it came from a
						// supplier article.
						labelEinheit.Text += " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("Stammartikel") + " " + artikel.Artikelnummer + ")";
					}
					else if(bArtikel.VKEinheit == bArtikel.EKEinheit && bArtikel.FaktorEkZuVK != 1) {
						labelEinheit.Text += " (" + WindowsControlLibrary.Globalization.Sprachtools.Translate("VK") + ")";
					}

					lagerPlatzFührung = bArtikel.LagerplatzFührung;
					cobLagerplatz.Protected = !lagerPlatzFührung;
				}
				else {
					cobLagerplatz.Protected = true;
				}
				// Serial field takes focus first; the quantity branch below may still override it.
				ActiveControl = tbSeriennummer;
				fokusGesetzt = true;
			}					

			if(!PositionsToolkit.ObjektMengeAnzeigen(pos)) {				
				// With the quantity hidden it is forced to the sign of the position quantity, as
				// in the serial case.
				tbMenge.Value = Math.Sign(pos.Menge);
				laMenge.Enabled = false;
				tbMenge.Protected = true;
				labelEinheit.Visible = false;				
				if(!fokusGesetzt) {
					buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbChargennummer.Location.Y);
				}
			}
			else {
				// Visible quantity always gets focus, even over the serial field set earlier.
				fokusGesetzt = true;
				ActiveControl = tbMenge;
			}
			// End Menge ======================================================


			// Begin Charge und Serial============================
			if(pos.ChargenBehandlung == Serienummernbehandlung.Keine) {
				laChargennummer.Enabled = false;
				tbChargennummer.Protected = true;
				if(!fokusGesetzt) {
					// With neither serial nor batch entry available, the search button moves to
					// the drawing-number row.
					buSuchen.Location = new System.Drawing.Point(buSuchen.Location.X, tbZeichnungsnummer.Location.Y);
				}
			}
			else if(!fokusGesetzt) {
				fokusGesetzt = true;
				ActiveControl = tbChargennummer; 				
			}
					

			if(pos.ZeichnungsnummerBehandlung == Serienummernbehandlung.Keine) {				
				laZeichnungsnummer.Enabled = false;
				tbZeichnungsnummer.Protected = true;
				laVersion.Enabled = false;
				tbVersion.Protected = true;
			}
			else if(!fokusGesetzt) {
				// Drawing number gets focus only when no earlier field took it.
				ActiveControl = tbZeichnungsnummer;
			}
			// End Charge Und Serial============================

			if(pos is FolgeArtikelPosition || obj.RechnungsrestMenge != obj.Menge || obj.RestMenge != obj.Menge) {
				SetEditable(this, false);
			}

			buSuchen.SetCompanion(nummernsuchpanel);


			// For provisions only one store type stays allowed: the supplier provision store on
			// purchase, the customer provision store otherwise.
			if(istBeistellung) {
				ucLagerPicker.ZulässigeLagerTypen.Clear();
				if(istEinkauf) {
					ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Lieferantenbeistelllager);
				}
				else {
					ucLagerPicker.ZulässigeLagerTypen.Add(LagerTyp.Kundenbeistelllager);
				}
			}
			if(obj.Lagerplatz == null) {				
				ucLagerPicker.LagerBereich = null;
			}
			else {
				LagerBereich bereich = obj.Lagerplatz.LagerBereich;
				// The area must be set before InitLagerplätze, which reads it from the picker.
				ucLagerPicker.LagerBereich = bereich;
				InitLagerplätze();
			
				// A default place is shown as no selection; a place missing from the article's
				// list is added so it can still be shown selected.
				if(obj.Lagerplatz.IsDefault) {
					cobLagerplatz.SelectedIndex = -1;
				}
				else if(cobLagerplatz.Items.Contains(obj.Lagerplatz)) {
					cobLagerplatz.SelectedItem = obj.Lagerplatz;
				}
				else {
					cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Add(obj.Lagerplatz);
				}
			}
		}

		// Begin Initialisierung =============================================================
		private void InitLagerplätze() {
			// Remembers the selection so it can be restored if the same item is in the new list.
			object selItem = cobLagerplatz.SelectedItem; 	
			cobLagerplatz.Items.Clear();
			// Places come only from the picker's current area and are filtered for the current
			// article.
			if(lagerPlatzFührung && ucLagerPicker.LagerBereich != null) {			
				cobLagerplatz.Items.AddRange(ucLagerPicker.LagerBereich.LagerplätzeFürArtikel(artikel).ToArray());
			}
			cobLagerplatz.SelectedItem = selItem;
		}								
		// End Initialisierung ===============================================================		


		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {

			if(DialogResult == DialogResult.OK) {
				try {
					string message;
					SCNFehlercode fehler;
					// No area gives no place; otherwise the combo choice, or the picker's own
					// place when nothing is chosen.
					LagerPlatz lp = (ucLagerPicker.LagerBereich != null) ? 
						((cobLagerplatz.SelectedItem != null) ? (LagerPlatz)cobLagerplatz.SelectedItem : ucLagerPicker.Lagerplatz) :
						null;
					// CheckOK works on the entered texts, so the object is still unchanged when
					// this check fails; focus then jumps to the field named by the error code.
					if((fehler = PositionsObjekteControl.CheckOK(pos, obj, lp, tbSeriennummer.Text, tbChargennummer.Text, tbZeichnungsnummer.Text, out message)) != SCNFehlercode.OK) {
						ZephirEvents.Notification(message);
						if(fehler == SCNFehlercode.SN)
							tbSeriennummer.Focus();
						else if(fehler == SCNFehlercode.CN)
							tbChargennummer.Focus();
						else if(fehler == SCNFehlercode.ZN)
							tbZeichnungsnummer.Focus();

						e.Cancel = true;
						return;
					}

					// By the time the collection is validated below, the object already holds all
					// new values.
					obj.Lagerplatz = lp;					
					obj.Menge = tbMenge.Value;
					obj.Bemerkungen = tbBemerkungen.Text;
					obj.Bezeichnung = tbBezeichnung.Text;
					obj.EKP = tbEK.Value;
					obj.EinkaufsDatum = dateEinkauf.ZephirValue;
					obj.HerstellungsDatum = dateHerstellung.ZephirValue;
					obj.VerfallsDatum = dateVerfall.ZephirValue;
					obj.Lieferant = ucLieferant.Lieferant;
					obj.Hersteller = ucHersteller.Lieferant;
					obj.Zeichnungsnummer = tbZeichnungsnummer.Text;
					obj.Version = tbVersion.Text;															
					obj.Serial = tbSeriennummer.Text;
					obj.Charge = tbChargennummer.Text;					
									

					// An ApplicationException here is reported and keeps the dialog open.
					pos.EinzelObjekte.Validate();
				}
				catch(ApplicationException ex) {
					ZephirEvents.Notification(ex);
					e.Cancel = true;
				}							
			}

			// Base handling runs in every case and receives any cancel flag set above.
			base.OnClosing(e);
		}           
		
		
		
		
		private void buSuchen_Click(object sender, System.EventArgs e) {												
			SerialSuchFormular dlg = new SerialSuchFormular(Benutzerverwaltung.User.Current, true);
			// With a known article the search starts on stock using the serial and batch typed so
			// far.
			if(obj.Position.ArtikelID != 0) {
				Artikel a = Artikel.Load(obj.Position.ArtikelID);
				dlg.LagerSuche(a, tbSeriennummer.Text, tbChargennummer.Text);
			}
			if(dlg.ShowDialog() == DialogResult.OK && dlg.SuchergebnisObjekt != null) {
				tbSeriennummer.Text = dlg.SuchergebnisObjekt.Serial;
				tbChargennummer.Text = dlg.SuchergebnisObjekt.Charge;
				tbZeichnungsnummer.Text = dlg.SuchergebnisObjekt.Zeichnungsnummer;
				tbVersion.Text = dlg.SuchergebnisObjekt.Version;				
				// A found object takes the largest quantity the limits allow.
				tbMenge.Value = tbMenge.MaxValue;

				// Only stock objects supply the remaining data, loaded again by their ID.
				if(dlg.SuchergebnisObjekt is LagerModul.LagerObjekt) {
					LagerEinzelobjekt leobj = new LagerEinzelobjekt(((LagerModul.LagerObjekt)dlg.SuchergebnisObjekt).LagerObjektID);
					tbBemerkungen.Text = leobj.Bemerkungen;
					tbBezeichnung.Text = leobj.Bezeichnung;
					tbEK.Value = leobj.EKP;
					dateEinkauf.ZephirValue = leobj.EinkaufsDatum;
					dateHerstellung.ZephirValue = leobj.HerstellungsDatum;
					dateVerfall.ZephirValue = leobj.VerfallsDatum;
					this.ucLieferant.Lieferant = leobj.Lieferant;
					this.ucHersteller.Lieferant = leobj.Hersteller;

					// The found object's place becomes the picker's area and is put into the combo
					// if it is not there yet.
					LagerPlatz lp = LagerManager.GetLagerPlatz(leobj.LagerplatzID);
					ucLagerPicker.LagerBereich = lp.LagerBereich;
					if(!cobLagerplatz.Items.Contains(lp)) cobLagerplatz.Items.Add(lp);
					// As in the constructor, a default place is shown as no selection.
					if(lp.IsDefault) {
						cobLagerplatz.SelectedIndex = -1;
					}
					else if(cobLagerplatz.Items.Contains(lp)) {
						cobLagerplatz.SelectedItem = lp;
					}
					else {
						cobLagerplatz.SelectedIndex = cobLagerplatz.Items.Add(lp);
					}
				}
			}
			// The search dialog is disposed after use whatever its result.
			dlg.Dispose();
		}

		private void ucLagerPicker_ContentChanged(object sender, System.EventArgs e) {
			// Each store change rebuilds the place list for the new area.
			InitLagerplätze();
		}
	}
}
