/*
 * A Windows Forms dialog for picking a proforma invoice that belongs to one given personal
 * account, and for showing that invoice's partner, document and amount data. The constructor
 * stores the user and the account, then sets the picker's document type from the account kind.
 * Choosing a document fires ProformaAusgewählt, which compares the document's partner with the
 * account and then refills the fields through MaskenLaden. OK and Cancel close the dialog with the
 * matching result, and the caller reads the chosen document through the Beleg property.
 */
using System;
using FiBuModul.Sachkonto;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using Stammdaten;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege;
using WaWi.Belege.BaseGUI;


namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Dialog für Anzahlung von Proformarechnung
	/// </summary>
	public class ProformaAnzahlungDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		#region Designer Code
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buBuchen;
        private System.Windows.Forms.Button buAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label58;
        private WaWi.Belege.BaseGUI.BelegPicker ucProforma;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label43;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBelegdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeleg1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNameKunde;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKundenNr;
		private FiBuModul.Steuerschlüssel.SteuerschlüsselPicker ucStSchl;
		private SachKontoPicker ucAnzahlungskonto;
		private SachKontoPicker ucVerrechnungskonto;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAnzahlungsbetrag;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBrutto;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNetto;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ucVerrechnungskonto = new SachKontoPicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAnzahlungskonto = new SachKontoPicker();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucStSchl = new FiBuModul.Steuerschlüssel.SteuerschlüsselPicker();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label58 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProforma = new WaWi.Belege.BaseGUI.BelegPicker();
			this.buBuchen = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tbNameKunde = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKundenNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnzahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBelegdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbBeleg1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucVerrechnungskonto);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ucAnzahlungskonto);
			this.groupBox1.Controls.Add(this.label43);
			this.groupBox1.Controls.Add(this.ucStSchl);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label58);
			this.groupBox1.Controls.Add(this.ucProforma);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// ucVerrechnungskonto
			// 
			this.ucVerrechnungskonto.Funktion = null;
			this.ucVerrechnungskonto.Konto = null;
			this.ucVerrechnungskonto.KontoID = -1;
			this.ucVerrechnungskonto.Location = new System.Drawing.Point(432, 48);
			this.ucVerrechnungskonto.Name = "ucVerrechnungskonto";
			this.ucVerrechnungskonto.Size = new System.Drawing.Size(88, 21);
			this.ucVerrechnungskonto.TabIndex = 122;
			this.ucVerrechnungskonto.TextBoxVisible = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(304, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 21);
			this.label3.TabIndex = 123;
			this.label3.Text = "Verrechnungskonto";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucAnzahlungskonto
			// 
			this.ucAnzahlungskonto.Funktion = null;
			this.ucAnzahlungskonto.Konto = null;
			this.ucAnzahlungskonto.KontoID = -1;
			this.ucAnzahlungskonto.Location = new System.Drawing.Point(120, 48);
			this.ucAnzahlungskonto.Name = "ucAnzahlungskonto";
			this.ucAnzahlungskonto.Size = new System.Drawing.Size(88, 21);
			this.ucAnzahlungskonto.TabIndex = 120;
			this.ucAnzahlungskonto.TextBoxVisible = false;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(8, 48);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(104, 21);
			this.label43.TabIndex = 121;
			this.label43.Text = "Anzahlungskonto";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucStSchl
			// 
			this.ucStSchl.Location = new System.Drawing.Point(432, 16);
			this.ucStSchl.Name = "ucStSchl";
			this.ucStSchl.NullZulässig = false;
			this.ucStSchl.Size = new System.Drawing.Size(88, 24);
			this.ucStSchl.TabIndex = 118;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(304, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(86, 22);
			this.label4.TabIndex = 119;
			this.label4.Text = "St.Schlüssel";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(8, 16);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(112, 21);
			this.label58.TabIndex = 117;
			this.label58.Text = "Proformarechnung";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProforma
			// 
			this.ucProforma.Beleg = null;
			this.ucProforma.BelegTyp = WindowsControlLibrary.Belege.BelegTyp.NichtDefiniert;
			this.ucProforma.BezeichnungVisible = false;
			this.ucProforma.Location = new System.Drawing.Point(120, 16);
			this.ucProforma.Name = "ucProforma";
			this.ucProforma.Size = new System.Drawing.Size(88, 21);
			this.ucProforma.TabIndex = 116;
			this.ucProforma.AuswahlGeändert += new System.EventHandler(this.ProformaAusgewählt);
			// 
			// buBuchen
			// 
			this.buBuchen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buBuchen.Location = new System.Drawing.Point(384, 264);
			this.buBuchen.Name = "buBuchen";
			this.buBuchen.Size = new System.Drawing.Size(77, 24);
			this.buBuchen.TabIndex = 1;
			this.buBuchen.Text = "OK";
			this.buBuchen.Click += new System.EventHandler(this.buBuchen_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(480, 264);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tbNameKunde);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.tbKundenNr);
			this.groupBox2.Controls.Add(this.tbAnzahlungsbetrag);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label15);
			this.groupBox2.Controls.Add(this.dateFällig);
			this.groupBox2.Controls.Add(this.tbBrutto);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.label23);
			this.groupBox2.Controls.Add(this.dateBelegdatum);
			this.groupBox2.Controls.Add(this.tbSteuer);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.label13);
			this.groupBox2.Controls.Add(this.tbNetto);
			this.groupBox2.Controls.Add(this.tbBeleg1);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Location = new System.Drawing.Point(0, 80);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(576, 176);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Beleg Info";
			// 
			// tbNameKunde
			// 
			this.tbNameKunde.BackColor = System.Drawing.SystemColors.Window;
			this.tbNameKunde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbNameKunde.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNameKunde.Location = new System.Drawing.Point(200, 16);
			this.tbNameKunde.Name = "tbNameKunde";
			this.tbNameKunde.Size = new System.Drawing.Size(352, 21);
			this.tbNameKunde.TabIndex = 146;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 21);
			this.label8.TabIndex = 147;
			this.label8.Text = "Geschäftspartner";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKundenNr
			// 
			this.tbKundenNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKundenNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKundenNr.Location = new System.Drawing.Point(120, 16);
			this.tbKundenNr.Name = "tbKundenNr";
			this.tbKundenNr.Size = new System.Drawing.Size(80, 21);
			this.tbKundenNr.TabIndex = 145;
			// 
			// tbAnzahlungsbetrag
			// 
			this.tbAnzahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahlungsbetrag.Location = new System.Drawing.Point(120, 48);
			this.tbAnzahlungsbetrag.MaxValue = new decimal(new int[] {
																		 1316134902,
																		 2328,
																		 0,
																		 65536});
			this.tbAnzahlungsbetrag.MinValue = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.tbAnzahlungsbetrag.Name = "tbAnzahlungsbetrag";
			this.tbAnzahlungsbetrag.Size = new System.Drawing.Size(120, 21);
			this.tbAnzahlungsbetrag.TabIndex = 143;
			this.tbAnzahlungsbetrag.Value = new decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 21);
			this.label2.TabIndex = 144;
			this.label2.Text = "Anzahlungsbetrag";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(304, 48);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(112, 21);
			this.label15.TabIndex = 142;
			this.label15.Text = "Fällig";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(432, 48);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(88, 24);
			this.dateFällig.TabIndex = 141;
			// 
			// tbBrutto
			// 
			this.tbBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBrutto.Location = new System.Drawing.Point(120, 144);
			this.tbBrutto.MaxValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   65536});
			this.tbBrutto.MinValue = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.tbBrutto.Name = "tbBrutto";
			this.tbBrutto.Size = new System.Drawing.Size(120, 21);
			this.tbBrutto.TabIndex = 139;
			this.tbBrutto.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 144);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 21);
			this.label1.TabIndex = 140;
			this.label1.Text = "Betrag Brutto";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(304, 80);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(112, 21);
			this.label23.TabIndex = 138;
			this.label23.Text = "Belegdatum";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBelegdatum
			// 
			this.dateBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBelegdatum.Location = new System.Drawing.Point(432, 80);
			this.dateBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBelegdatum.Name = "dateBelegdatum";
			this.dateBelegdatum.Size = new System.Drawing.Size(88, 24);
			this.dateBelegdatum.TabIndex = 131;
			// 
			// tbSteuer
			// 
			this.tbSteuer.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuer.Location = new System.Drawing.Point(432, 112);
			this.tbSteuer.MaxValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   65536});
			this.tbSteuer.MinValue = new decimal(new int[] {
															   0,
															   0,
															   0,
															   0});
			this.tbSteuer.Name = "tbSteuer";
			this.tbSteuer.Size = new System.Drawing.Size(120, 21);
			this.tbSteuer.TabIndex = 133;
			this.tbSteuer.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(304, 112);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(112, 21);
			this.label14.TabIndex = 136;
			this.label14.Text = "Steuer";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 112);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(112, 21);
			this.label13.TabIndex = 135;
			this.label13.Text = "Betrag Netto";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNetto
			// 
			this.tbNetto.BackColor = System.Drawing.SystemColors.Window;
			this.tbNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNetto.Location = new System.Drawing.Point(120, 112);
			this.tbNetto.MaxValue = new decimal(new int[] {
															  1316134902,
															  2328,
															  0,
															  65536});
			this.tbNetto.MinValue = new decimal(new int[] {
															  0,
															  0,
															  0,
															  0});
			this.tbNetto.Name = "tbNetto";
			this.tbNetto.Size = new System.Drawing.Size(120, 21);
			this.tbNetto.TabIndex = 132;
			this.tbNetto.Value = new decimal(new int[] {
														   0,
														   0,
														   0,
														   0});
			// 
			// tbBeleg1
			// 
			this.tbBeleg1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeleg1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeleg1.Location = new System.Drawing.Point(120, 80);
			this.tbBeleg1.Name = "tbBeleg1";
			this.tbBeleg1.Size = new System.Drawing.Size(120, 21);
			this.tbBeleg1.TabIndex = 130;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 80);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(112, 21);
			this.label16.TabIndex = 134;
			this.label16.Text = "Belegnr.";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ProformaAnzahlungDialog
			// 
			this.AcceptButton = this.buBuchen;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(576, 295);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buBuchen);
			this.Controls.Add(this.groupBox1);
			this.Name = "ProformaAnzahlungDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Verteuerte Anzahlung";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion



		/// <summary>
		/// Account the dialog was opened for; it decides the proforma document type, and every
		/// selected document's partner account is compared against it.
		/// </summary>
		private FiBuModul.Base.IKontoInterface persKonto;
		/// <summary>
		/// Document last taken from the picker; MaskenLaden fills the fields from it and the Beleg
		/// property hands it to the caller.
		/// </summary>
		private WaWi.Belege.Interfaces.IBeleg aktBeleg = null;
		/// <summary>
		/// Passed on to both pickers and used to read the accounting parameters each time the
		/// fields are filled.
		/// </summary>
		private User user = null;

		/// <summary>
		/// Konstruktor mit Benutzer und Personenkonto
		/// </summary>
		public ProformaAnzahlungDialog(WindowsControlLibrary.Benutzerverwaltung.User user, IKontoInterface konto)
		{
			InitializeComponent();

			this.user = user;

			persKonto = konto;

			ucProforma.User = user;
			ucStSchl.User = user;
			ucStSchl.BezeichnungVisible = false;
			ucStSchl.NullZulässig = true;
			
			// Edit mode is switched on for the dialog, then turned off for the info group box,
			// whose fields only display what MaskenLaden writes.
			Editiermodus(true);
			SetEditable(this.groupBox2, false);

			// Supplier accounts get incoming proforma invoices, and every other account kind gets
			// outgoing ones.
			ucProforma.BelegTyp = (persKonto.KontoArt == KontoArt.Lieferant ? BelegTyp.ProformaEingangsrechnung : BelegTyp.ProformaAusgangsrechnung);
			ucProforma.Focus();
		}

		#region Maskenfüllung

		/// <summary>
		/// Maskenbefüllung
		/// </summary>
		private void MaskenLaden()
		{
			// Without a document, every field is reset, so clearing the picker also clears the
			// display.
			if(aktBeleg != null)
			{
				// Partnerdaten
				tbKundenNr.Text = aktBeleg.Geschäftspartner.Nummer.ToString();
				tbNameKunde.Text = aktBeleg.Geschäftspartner.Firmenname.ToString();

				// Belegdaten
				tbBeleg1.Text = aktBeleg.BelegNummer.ToString();
				dateBelegdatum.ZephirValue = aktBeleg.BelegDatum;
				dateFällig.Value = aktBeleg.FälligkeitsDatum.Date;

				// Finanzdaten
				tbAnzahlungsbetrag.Value = aktBeleg.ProformarechnungBetrag;
				tbNetto.Value =	aktBeleg.Gesamtwert;
				// Gross is derived as tax plus net: net 100.00 and tax 19.00 give 119.00.
				tbBrutto.Value = aktBeleg.SteuerBetrag + aktBeleg.Gesamtwert;
				tbSteuer.Value = aktBeleg.SteuerBetrag;

				// When the SollBesteuerung parameter is set, the document's first tax key is shown
				// and left editable; otherwise the null key with ID 0 is forced and locked.
				if(FiBuEinrichtung.FiBuParameter.GetFibuParameter(user).SollBesteuerung)
				{
					// StSchlüssel
					ucStSchl.Schlüsselart = aktBeleg.Steuerschlüssel[0].Schlüsselart;
					ucStSchl.Steuerschlüssel = aktBeleg.Steuerschlüssel[0];
					ucStSchl.Protected = false;
				}
				else
				{
					ucStSchl.Schlüsselart = SchlüsselArt.NullSchlüssel;
					ucStSchl.StSchlID = 0;
					ucStSchl.Protected = true;
				}
				
			}
			else
			{
				// Partnerdaten
				tbKundenNr.Text = "";
				tbNameKunde.Text = "";
				

				// Belegdaten
				tbBeleg1.Text = "";
				dateBelegdatum.ZephirValue = null;
				dateFällig.ZephirValue = null;

				// Finanzdaten
				tbAnzahlungsbetrag.Value = 0;
				tbNetto.Value =	0;
				tbBrutto.Value = 0;
				tbSteuer.Value = 0;
							
				// StSchlüssel
				ucStSchl.Schlüsselart = SchlüsselArt.NullSchlüssel;
				ucStSchl.StSchlID = 0;
				// The tax key is locked exactly when SollBesteuerung is off, matching the branch
				// for a loaded document.
				ucStSchl.Protected = (FiBuEinrichtung.FiBuParameter.GetFibuParameter(user).SollBesteuerung == false);
							
			}
			
		}

		#endregion

		#region Datensätze schliessen / speichern

		private void Speichern()
		{
			try
			{
				
				// Closing with OK returns control to the caller, which can then read Beleg; the
				// catch only shows ApplicationException messages in a message box.
				this.DialogResult = DialogResult.OK;
				this.Close();
				
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		#endregion 

		#region Events

		#region Buttons

		/// <summary>
		/// Buchenbutton
		/// </summary>
		private void buBuchen_Click(object sender, System.EventArgs e)
		{
			Speichern();
		}

		/// <summary>
		/// Schliessen
		/// </summary>
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion

		private void ProformaAusgewählt(object sender, EventArgs e)
		{
			// The picker's document is taken first and then checked with
			// DatensatzToolkit.Vergleich against persKonto. A document from another partner
			// produces a message naming the expected account, and the picker is cleared.
			aktBeleg = ucProforma.Beleg;
			if(ucProforma.Beleg != null)
			{
				if(!DatensatzToolkit.Vergleich(ucProforma.Beleg.Geschäftspartner.PersonKonto, persKonto))
				{
					MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie einen Beleg vom Geschäftspartner : '{0}' aus!", persKonto.Bezeichnung));
					ucProforma.Beleg = null;
				}
			}
			// The fields are refilled in every case, including when the picker holds no document.
			MaskenLaden();
		}

		#endregion

		#region Propertys

		/// <summary>
		/// Der gewählte Beleg
		/// </summary>
		public WaWi.Belege.Interfaces.IBeleg Beleg
		{
			get
			{
				// Null until a document has been picked.
				return aktBeleg;
			}
		}

		#endregion

		
	}
}
