/*
 * Shows one parts-list object (SingleObject) in a fixed-size modal WinForms dialog for editing.
 * The constructor copies the object's texts, dates, purchase price, supplier, manufacturer and
 * storage place into the controls. It then uses the article's base settings (BasisArtikel) to
 * choose between a quantity field and a serial number field, and to protect fields. The search
 * button opens a serial search form and copies the chosen stock object's values into the fields.
 * Nothing here writes control values back to the object; the controls are declared internal, so
 * code in the same assembly can read them after OK or Cancel.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fenvito;
using ArtikelModul.Dialoge;
using LagerModul;
using LieferantenModul;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using WindowsControlLibrary;
using FiBuModul.Base;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace StücklistenModul
{
	/// <summary>
	/// Dialog zur Bearbeitung (Eingabe) von einzelnen Artikelobjekten
	/// </summary>
	public class EinzelObjektDialog : ZephirBaseDialog
	{
		#region Konstruktion
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buSuchen;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbSeriennummer;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSeriennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox tbVK;
		internal LieferantenModul.LieferantenPicker ucLieferant;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		internal WindowsControlLibrary.SpecialControls.DecimalTextBox tbEK;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateHerstellung;
		internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateVerfall;
		internal WindowsControlLibrary.BaseControls.ZephirDatePicker dateEinkauf;
		internal LieferantenModul.LieferantenPicker ucHersteller;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel laChargennummer;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbChargennummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laMenge;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		internal LagerModul.LagerPicker ucLagerpicker;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbZeichnungsnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel laZeichnungsnr;
		internal WindowsControlLibrary.BaseControls.ZephirTextBox tbVersion;
		private WindowsControlLibrary.BaseControls.ZephirLabel laVersion;

		/// <summary>
		/// Bereinigung der verwendeten Ressourcen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is never assigned in InitializeComponent, so the null check
			// keeps disposal from throwing.
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EinzelObjektDialog));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buSuchen = new System.Windows.Forms.Button();
			this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laVersion = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZeichnungsnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laZeichnungsnr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucLagerpicker = new LagerModul.LagerPicker();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSeriennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.laSeriennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbVK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.ucLieferant = new LieferantenModul.LieferantenPicker();
			this.tbBemerkungen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEK = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateHerstellung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateVerfall = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateEinkauf = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.ucHersteller = new LieferantenModul.LieferantenPicker();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laChargennummer = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbChargennummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laMenge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buSuchen);
			this.groupBox1.Controls.Add(this.tbVersion);
			this.groupBox1.Controls.Add(this.laVersion);
			this.groupBox1.Controls.Add(this.tbZeichnungsnummer);
			this.groupBox1.Controls.Add(this.laZeichnungsnr);
			this.groupBox1.Controls.Add(this.ucLagerpicker);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.tbSeriennummer);
			this.groupBox1.Controls.Add(this.dtbMenge);
			this.groupBox1.Controls.Add(this.laSeriennummer);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.tbVK);
			this.groupBox1.Controls.Add(this.ucLieferant);
			this.groupBox1.Controls.Add(this.tbBemerkungen);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.tbEK);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dateHerstellung);
			this.groupBox1.Controls.Add(this.dateVerfall);
			this.groupBox1.Controls.Add(this.dateEinkauf);
			this.groupBox1.Controls.Add(this.ucHersteller);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.laChargennummer);
			this.groupBox1.Controls.Add(this.tbChargennummer);
			this.groupBox1.Controls.Add(this.laMenge);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 416);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// buSuchen
			// 
			this.buSuchen.Image = ((System.Drawing.Image)(resources.GetObject("buSuchen.Image")));
			this.buSuchen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buSuchen.Location = new System.Drawing.Point(470, 52);
			this.buSuchen.Name = "buSuchen";
			this.buSuchen.Size = new System.Drawing.Size(19, 21);
			this.buSuchen.TabIndex = 2;
			this.buSuchen.Click += new System.EventHandler(this.buSuchen_Click);
			// 
			// tbVersion
			// 
			this.tbVersion.BackColor = System.Drawing.SystemColors.Window;
			this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVersion.Location = new System.Drawing.Point(111, 108);
			this.tbVersion.Name = "tbVersion";
			this.tbVersion.Size = new System.Drawing.Size(376, 21);
			this.tbVersion.TabIndex = 4;
			// 
			// laVersion
			// 
			this.laVersion.Location = new System.Drawing.Point(16, 108);
			this.laVersion.Name = "laVersion";
			this.laVersion.Size = new System.Drawing.Size(93, 21);
			this.laVersion.TabIndex = 192;
			this.laVersion.Text = "Version";
			this.laVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZeichnungsnummer
			// 
			this.tbZeichnungsnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbZeichnungsnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZeichnungsnummer.Location = new System.Drawing.Point(111, 80);
			this.tbZeichnungsnummer.Name = "tbZeichnungsnummer";
			this.tbZeichnungsnummer.Size = new System.Drawing.Size(376, 21);
			this.tbZeichnungsnummer.TabIndex = 3;
			// 
			// laZeichnungsnr
			// 
			this.laZeichnungsnr.Location = new System.Drawing.Point(16, 80);
			this.laZeichnungsnr.Name = "laZeichnungsnr";
			this.laZeichnungsnr.Size = new System.Drawing.Size(93, 21);
			this.laZeichnungsnr.TabIndex = 190;
			this.laZeichnungsnr.Text = "Zeichnungsnr.";
			this.laZeichnungsnr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucLagerpicker
			// 
			this.ucLagerpicker.LagerAuswahlAusInventur = false;
			this.ucLagerpicker.Location = new System.Drawing.Point(111, 136);
			this.ucLagerpicker.Name = "ucLagerpicker";
			this.ucLagerpicker.Size = new System.Drawing.Size(376, 21);
			this.ucLagerpicker.TabIndex = 5;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 135);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(45, 21);
			this.label12.TabIndex = 189;
			this.label12.Text = "Lager";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSeriennummer
			// 
			this.tbSeriennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSeriennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSeriennummer.Location = new System.Drawing.Point(111, 24);
			this.tbSeriennummer.Name = "tbSeriennummer";
			this.tbSeriennummer.Size = new System.Drawing.Size(376, 21);
			this.tbSeriennummer.TabIndex = 0;
			// 
			// dtbMenge
			// 
			this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMenge.Location = new System.Drawing.Point(112, 24);
			this.dtbMenge.MaxValue = new System.Decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.dtbMenge.MinValue = new System.Decimal(new int[] {
            0,
            0,
            0,
            0});
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(144, 21);
			this.dtbMenge.TabIndex = 22;
			this.dtbMenge.Value = new System.Decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// laSeriennummer
			// 
			this.laSeriennummer.Location = new System.Drawing.Point(16, 24);
			this.laSeriennummer.Name = "laSeriennummer";
			this.laSeriennummer.Size = new System.Drawing.Size(93, 21);
			this.laSeriennummer.TabIndex = 0;
			this.laSeriennummer.Text = "Seriennummer";
			this.laSeriennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(15, 248);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(56, 21);
			this.label8.TabIndex = 15;
			this.label8.Text = "Lieferant";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbVK
			// 
			this.tbVK.BackColor = System.Drawing.Color.Beige;
			this.tbVK.Enabled = false;
			this.tbVK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVK.Location = new System.Drawing.Point(279, 220);
			this.tbVK.MaxValue = new System.Decimal(new int[] {
            -727379969,
            232,
            0,
            0});
			this.tbVK.MinValue = new System.Decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
			this.tbVK.Name = "tbVK";
			this.tbVK.Protected = true;
			this.tbVK.ReadOnly = true;
			this.tbVK.Size = new System.Drawing.Size(82, 21);
			this.tbVK.TabIndex = 11;
			this.tbVK.TabStop = false;
			this.tbVK.Value = new System.Decimal(new int[] {
            0,
            0,
            0,
            131072});
			this.tbVK.Visible = false;
			// 
			// ucLieferant
			// 
			this.ucLieferant.InStaffelpreiseRabatte = false;
			this.ucLieferant.Location = new System.Drawing.Point(111, 248);
			this.ucLieferant.Name = "ucLieferant";
			this.ucLieferant.Size = new System.Drawing.Size(376, 21);
			this.ucLieferant.TabIndex = 12;
			// 
			// tbBemerkungen
			// 
			this.tbBemerkungen.AcceptsReturn = true;
			this.tbBemerkungen.AcceptsTab = true;
			this.tbBemerkungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.tbBemerkungen.BackColor = System.Drawing.Color.Beige;
			this.tbBemerkungen.Enabled = false;
			this.tbBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBemerkungen.Location = new System.Drawing.Point(111, 304);
			this.tbBemerkungen.MaxLength = 255;
			this.tbBemerkungen.Multiline = true;
			this.tbBemerkungen.Name = "tbBemerkungen";
			this.tbBemerkungen.Protected = true;
			this.tbBemerkungen.ReadOnly = true;
			this.tbBemerkungen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbBemerkungen.Size = new System.Drawing.Size(376, 106);
			this.tbBemerkungen.TabForwardHandling = false;
			this.tbBemerkungen.TabIndex = 14;
			this.tbBemerkungen.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 192);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 8;
			this.label7.Text = "Bezeichnung";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEK
			// 
			this.tbEK.BackColor = System.Drawing.SystemColors.Window;
			this.tbEK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEK.Location = new System.Drawing.Point(111, 220);
			this.tbEK.MaxValue = new System.Decimal(new int[] {
            -727379969,
            232,
            0,
            0});
			this.tbEK.MinValue = new System.Decimal(new int[] {
            -727379969,
            232,
            0,
            -2147483648});
			this.tbEK.Name = "tbEK";
			this.tbEK.Size = new System.Drawing.Size(86, 21);
			this.tbEK.TabIndex = 10;
			this.tbEK.Value = new System.Decimal(new int[] {
            0,
            0,
            0,
            131072});
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(111, 192);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(376, 21);
			this.tbBezeichnung.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.Enabled = false;
			this.label6.Location = new System.Drawing.Point(211, 220);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 21);
			this.label6.TabIndex = 4;
			this.label6.Text = "VK-Preis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label6.Visible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(15, 220);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(72, 21);
			this.label5.TabIndex = 10;
			this.label5.Text = "EK-Preis";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 304);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 21);
			this.label4.TabIndex = 19;
			this.label4.Text = "Bemerkungen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 164);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(74, 20);
			this.label3.TabIndex = 4;
			this.label3.Text = "Herstellung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(209, 164);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 20);
			this.label2.TabIndex = 6;
			this.label2.Text = "Verfall";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(346, 164);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 20);
			this.label1.TabIndex = 13;
			this.label1.Text = "Einkauf";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dateHerstellung
			// 
			this.dateHerstellung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateHerstellung.Location = new System.Drawing.Point(111, 164);
			this.dateHerstellung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateHerstellung.Name = "dateHerstellung";
			this.dateHerstellung.Size = new System.Drawing.Size(87, 21);
			this.dateHerstellung.TabIndex = 6;
			// 
			// dateVerfall
			// 
			this.dateVerfall.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVerfall.Location = new System.Drawing.Point(256, 164);
			this.dateVerfall.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVerfall.Name = "dateVerfall";
			this.dateVerfall.Size = new System.Drawing.Size(87, 21);
			this.dateVerfall.TabIndex = 7;
			// 
			// dateEinkauf
			// 
			this.dateEinkauf.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateEinkauf.Location = new System.Drawing.Point(400, 164);
			this.dateEinkauf.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateEinkauf.Name = "dateEinkauf";
			this.dateEinkauf.Size = new System.Drawing.Size(88, 21);
			this.dateEinkauf.TabIndex = 8;
			// 
			// ucHersteller
			// 
			this.ucHersteller.InStaffelpreiseRabatte = false;
			this.ucHersteller.Location = new System.Drawing.Point(111, 276);
			this.ucHersteller.Name = "ucHersteller";
			this.ucHersteller.Size = new System.Drawing.Size(376, 21);
			this.ucHersteller.TabIndex = 13;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(15, 276);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(64, 21);
			this.label11.TabIndex = 17;
			this.label11.Text = "Hersteller";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laChargennummer
			// 
			this.laChargennummer.Location = new System.Drawing.Point(16, 52);
			this.laChargennummer.Name = "laChargennummer";
			this.laChargennummer.Size = new System.Drawing.Size(54, 21);
			this.laChargennummer.TabIndex = 2;
			this.laChargennummer.Text = "Charge";
			this.laChargennummer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbChargennummer
			// 
			this.tbChargennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbChargennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbChargennummer.Location = new System.Drawing.Point(111, 52);
			this.tbChargennummer.Name = "tbChargennummer";
			this.tbChargennummer.Size = new System.Drawing.Size(359, 21);
			this.tbChargennummer.TabIndex = 1;
			// 
			// laMenge
			// 
			this.laMenge.Location = new System.Drawing.Point(16, 24);
			this.laMenge.Name = "laMenge";
			this.laMenge.Size = new System.Drawing.Size(72, 20);
			this.laMenge.TabIndex = 4;
			this.laMenge.Text = "Menge";
			this.laMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(174, 424);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(80, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buAbbrechen.CausesValidation = false;
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(262, 424);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(80, 24);
			this.buAbbrechen.TabIndex = 0;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// EinzelObjektDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(504, 454);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "EinzelObjektDialog";
			this.Text = "Objekt";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		/// <summary>
		/// Zugehöriges EinzelObjekt (von SObject abgeleitet)
		/// </summary>
		private SingleObject sobj;
		/// <summary>
		/// Zugehöriger Artikel
		/// </summary>
		private Artikel artikel;
		/// <summary>
		/// Menge (des Einzelobjekts)
		/// </summary>
		private decimal menge;

		/// <summary>
		/// Konstrukte für Designer
		/// </summary>
		public EinzelObjektDialog()
		{
			// Leaves sobj and artikel null and menge at 0, so a search from this instance opens
			// without preset criteria.
			InitializeComponent();
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="SObject">Anzuzeigendes (einzubearbeitendes) EinzelObjekt</param>
		/// <param name="EO_Menge">Zugehörige Menge (muss mit der Menge des EO übereinstimmen, evtl überflüssig)</param>
		public EinzelObjektDialog( SingleObject SObject, decimal EO_Menge )
		{
			InitializeComponent();

			// Without a current user the dialog keeps the designer defaults and sobj stays null,
			// so nothing is loaded.
			if( User.Current == null ) //Initialisierung steht noch aus (durch StueckListe.NeueStueckliste)
				return;

            // Person, EO und Menge laden (Person -> Hersteller und Lieferant)
            sobj = SObject;
            artikel = sobj.artikel;
            // The sign of menge decides the quantity bounds below. For example, menge = -3 allows
            // -3 to 0, and menge = 5 allows 0 to 5.
            menge = EO_Menge;

            // artB stays null when there is no article, but the artikel == null branch returns
            // before artB is read.
            BasisArtikel artB = null;
            if (artikel != null)
                artB = artikel.BasisArtikel;

            // Texte laden
            tbSeriennummer.Text = sobj.Serial;
            tbChargennummer.Text = sobj.Charge;
            tbZeichnungsnummer.Text = sobj.Zeichnungsnummer;
            tbVersion.Text = sobj.Version;
            tbBezeichnung.Text = sobj.Bezeichnung;
            tbEK.Value = sobj.EKP;
            dateEinkauf.ZephirValue = sobj.EinkaufsDatum;
            dateVerfall.ZephirValue = sobj.VerfallsDatum;
            dateHerstellung.ZephirValue = sobj.HerstellungsDatum;

            // Lieferanten einstellen
            ucLieferant.Typ = LieferantenTyp.Lieferant;
            ucLieferant.Lieferant = sobj.Lieferant;
            ucHersteller.Typ = LieferantenTyp.Hersteller;
            ucHersteller.Lieferant = sobj.Hersteller;

            // Lagerplatz laden
            ucLagerpicker.Lagerplatz = sobj.Lagerplatz;

            // Mengenformat entsprechend den Comp-Einstellungen laden
            dtbMenge.Format = "n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS;

            // Setup,und Mengen je nach Artikel
            if (artikel == null)
            {
                buSuchen.Visible = false;
                // The range runs from zero to menge whatever its sign, so Max and Min are each
                // chosen with Math.Max and Math.Min against 0.
                dtbMenge.MaxValue = Math.Max(0, menge);
                dtbMenge.MinValue = Math.Min(0, menge);
                dtbMenge.Value = (decimal) sobj.Menge;
                // Passing false shows the quantity field and leaves the value just set in place.
                ShowSerials(false);
                return;
            }

            // Articles without serial management may hold several pieces in one object, so the
            // quantity is freely editable within the range.
            if (artB.SerienNrVerw == SerienNrVerw.Keine) // Ohne Serial -> Mehrere Objekte je Einzelobjekt
            {
                dtbMenge.MaxValue = Math.Max(0, menge);
                dtbMenge.MinValue = Math.Min(0, menge);
                dtbMenge.Value = sobj.Menge;
            }
            else
            {
                // Mit Serial -> 1 Stk je Einzelobjekt
                int vorzm = Math.Sign(menge);
                // Math.Sign yields -1, 0 or 1, which pins min, max and value to one piece with the
                // sign of menge. For example, menge = 4 gives 1 and menge = -4 gives -1.
                dtbMenge.MinValue = vorzm;
                dtbMenge.MaxValue = vorzm;
                dtbMenge.Value = vorzm;
            }

            // Serial vorhanden?
            ShowSerials(artB.SerienNrVerw != SerienNrVerw.Keine);

            // Protected?
            if (artB.ChargenNrVerw == ChargenNrVerw.Keine)
            {
                // Protection is only ever switched on here. Articles with charge management keep
                // the designer setting for this box.
                tbChargennummer.Protected = true;
            }
            // Protected?
            if (artB.ZeichnungsNrVerw == ZeichnungsNrVerw.Keine)
            {
                // Version and drawing number are protected together, because both depend on the
                // same drawing-number setting.
                tbVersion.Protected = (true);
                tbZeichnungsnummer.Protected = (true);
            }

            // Ggf. Freiraum für Suche-Button erzeugen
            if (artB.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
            {
                // Charge editiebar -> 20px rechts frei lassen
                tbChargennummer.Size = new Size(360, 21);
            }
            else if (artB.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
            {
                // Serial editierbar -> 20px rechts frei lassen
                buSuchen.Location = new Point(buSuchen.Location.X,
                    tbSeriennummer.Location.Y);
                // Charge is tested first, so when both charge and serial use LagerPlusVerkauf the
                // button stays on the charge row at y 52. In the serial case the button moves to
                // the serial row at y 24, and the box narrows from 376 to 360 pixels so it ends
                // beside the button at x 470.
                tbSeriennummer.Size = new Size(360, 21);
            }
            else
                buSuchen.Visible = false;
        }

        /// <summary>
        /// Labels / Felder für Seriennummer anzeigen etc
        /// </summary>
        /// <param name="show">true: Serialfelder anzeigen, false: Serialfelder ausblenden</param>
        private void ShowSerials(bool show)
        {
            if (show)
            {
                // In serial mode the quantity is hidden but still set to the sign of menge, which
                // equals the fixed bounds the constructor assigned just before this call.
                laMenge.Visible = false;
                dtbMenge.Visible = false;
                dtbMenge.Value = Math.Sign(menge);
                laSeriennummer.Visible = true;
                tbSeriennummer.Visible = true;
            }
            else
            {
                // Hiding the serial fields does not clear tbSeriennummer.Text, so a loaded serial
                // stays in the control.
                laMenge.Visible = true;
                dtbMenge.Visible = true;
                laSeriennummer.Visible = false;
                tbSeriennummer.Visible = false;
            }

        }

        /// <summary>
        /// Lets the user pick a stock object and overwrites serial, charge, drawing number,
        /// version, storage place and possibly the purchase price with its values. The description,
        /// dates, supplier and manufacturer are left as they are.
        /// </summary>
        private void buSuchen_Click(object sender, EventArgs e)
        {
            LagerModul.SerialSuchFormular ssf = new LagerModul.SerialSuchFormular(User.Current, true);
            // Falls möglich, Suchanweisung mit einzelnen Parametern übergeben
            if (artikel != null)
                ssf.LagerSuche(artikel, tbSeriennummer.Text, tbChargennummer.Text);

            // Cancelling, or confirming without a result, returns before any field is touched.
            if (ssf.ShowDialog() != DialogResult.OK)
                return;

            if (ssf.SuchergebnisObjekt == null)
            {
                return;
            }

            // The next step sets the quantity to the bound on menge's side. For example, menge =
            // -3 with bounds -3..0 gives -3, and menge = 5 gives 5; with serial bounds this is ±1.
            LagerModul.SuchergebnisObjekt so = ssf.SuchergebnisObjekt;

            // Wenn nur ein Objekt gewählt werden darf, neuen Einzubauende Menge auf vorhandene Gesamtmenge setzen
            dtbMenge.Value = menge < 0 ? dtbMenge.MinValue : dtbMenge.MaxValue;
            tbSeriennummer.Text = so.Serial;
            tbChargennummer.Text = so.Charge;
            tbZeichnungsnummer.Text = so.Zeichnungsnummer;
            tbVersion.Text = so.Version;
            ucLagerpicker.Lagerplatz = so.LagerPlatz;
            // Only LagerObjekt results supply a purchase price. Other result types leave tbEK
            // unchanged.
            if (so is LagerModul.LagerObjekt)
            {
                LagerModul.LagerObjekt lo = so as LagerModul.LagerObjekt;
                tbEK.Value = lo.EKP;
            }
        }
    }
}
