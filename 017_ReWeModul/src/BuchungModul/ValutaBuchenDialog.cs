/*
 * Shows a modal dialog in which the payment terms and payment method of an existing booking are
 * chosen, and writes the choice back to the booking. The constructor prefills the picker and
 * payment method from whichever booking account is a customer or supplier account, otherwise from
 * the standard terms. Each picker change refreshes the current terms and recomputes the shown
 * rates, due dates and discounted amounts. On OK, Speichern stores the terms and payment method on
 * the booking and may first open the cost-centre booking dialog, whose result decides this
 * dialog's result.
 */
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul;
using WindowsControlLibrary.Globalization;

namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für ValutaBuchenDialog.
	/// </summary>
	public class ValutaBuchenDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		#region private Controls!

		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetrag;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private FiBuModul.ZahlungsbedingungenPicker ucZahlungsbedingung;
		private System.Windows.Forms.Button buBuchen;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker tbfälligmit2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto2;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbbetragmSk2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker tbfälligMit;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbbetragmSkonto;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker tbFälligohne;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Entwicklermember!
		private Standardbuchung	aktBuchung = null;
		/// <summary>
		/// Current payment terms; set in the constructor, replaced on every picker change, and
		/// copied onto the booking in Speichern.
		/// </summary>
		private Zahlungsbedingung aktZahlungsbedingung = null;
		/// <summary>
		/// When true, Speichern skips the cost-centre dialog even if the parameters and accounts
		/// call for it.
		/// </summary>
		bool bereitsKSTverbucht;		//Flag für bereits vorhandene KST-Verbuchung
		private User			user;
		#endregion


		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValutaBuchenDialog));
			this.tbBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbFälligohne = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbfälligmit2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbSkonto2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbbetragmSk2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbfälligMit = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbbetragmSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.ucZahlungsbedingung = new FiBuModul.ZahlungsbedingungenPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buBuchen = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbBetrag
			// 
			this.tbBetrag.BackColor = System.Drawing.Color.Beige;
			this.tbBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetrag.Location = new System.Drawing.Point(144, 184);
			this.tbBetrag.MaxValue = new decimal(new int[] {
															   -727379969,
															   232,
															   0,
															   0});
			this.tbBetrag.MinValue = new decimal(new int[] {
															   -727379969,
															   232,
															   0,
															   -2147483648});
			this.tbBetrag.Name = "tbBetrag";
			this.tbBetrag.Protected = true;
			this.tbBetrag.ReadOnly = true;
			this.tbBetrag.Size = new System.Drawing.Size(134, 21);
			this.tbBetrag.TabIndex = 5;
			this.tbBetrag.TabStop = false;
			this.tbBetrag.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label9,
																					this.cobZahlungsart,
																					this.tbFälligohne,
																					this.label6,
																					this.label11,
																					this.label10,
																					this.tbfälligmit2,
																					this.tbSkonto2,
																					this.tbbetragmSk2,
																					this.label12,
																					this.label4,
																					this.tbfälligMit,
																					this.label3,
																					this.label2,
																					this.label7,
																					this.tbbetragmSkonto,
																					this.tbSkonto,
																					this.ucZahlungsbedingung,
																					this.label8,
																					this.label5,
																					this.label1,
																					this.tbBetrag});
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(576, 248);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label9.Location = new System.Drawing.Point(8, 216);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(76, 21);
			this.label9.TabIndex = 54;
			this.label9.Text = "Zahlungsart";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobZahlungsart
			// 
			this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZahlungsart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cobZahlungsart.ItemHeight = 15;
			this.cobZahlungsart.Location = new System.Drawing.Point(144, 216);
			this.cobZahlungsart.Name = "cobZahlungsart";
			this.cobZahlungsart.Size = new System.Drawing.Size(152, 23);
			this.cobZahlungsart.TabIndex = 53;
			// 
			// tbFälligohne
			// 
			this.tbFälligohne.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbFälligohne.Location = new System.Drawing.Point(480, 184);
			this.tbFälligohne.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbFälligohne.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbFälligohne.Name = "tbFälligohne";
			this.tbFälligohne.Size = new System.Drawing.Size(88, 24);
			this.tbFälligohne.TabIndex = 52;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(192, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(19, 22);
			this.label6.TabIndex = 51;
			this.label6.Text = "%";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(10, 152);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(132, 21);
			this.label11.TabIndex = 50;
			this.label11.Text = "Betrag mit Skonto 2";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(336, 120);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(132, 22);
			this.label10.TabIndex = 47;
			this.label10.Text = "Fällig mit Skonto 2";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbfälligmit2
			// 
			this.tbfälligmit2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbfälligmit2.Location = new System.Drawing.Point(480, 120);
			this.tbfälligmit2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbfälligmit2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbfälligmit2.Name = "tbfälligmit2";
			this.tbfälligmit2.Size = new System.Drawing.Size(88, 24);
			this.tbfälligmit2.TabIndex = 48;
			// 
			// tbSkonto2
			// 
			this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto2.Location = new System.Drawing.Point(144, 120);
			this.tbSkonto2.MaxValue = new decimal(new int[] {
																999999999,
																0,
																0,
																0});
			this.tbSkonto2.MinValue = new decimal(new int[] {
																999999999,
																0,
																0,
																-2147483648});
			this.tbSkonto2.Name = "tbSkonto2";
			this.tbSkonto2.Size = new System.Drawing.Size(38, 21);
			this.tbSkonto2.TabIndex = 45;
			this.tbSkonto2.Value = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			// 
			// tbbetragmSk2
			// 
			this.tbbetragmSk2.BackColor = System.Drawing.Color.Beige;
			this.tbbetragmSk2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbbetragmSk2.Location = new System.Drawing.Point(144, 152);
			this.tbbetragmSk2.MaxValue = new decimal(new int[] {
																   -727379969,
																   232,
																   0,
																   0});
			this.tbbetragmSk2.MinValue = new decimal(new int[] {
																   -727379969,
																   232,
																   0,
																   -2147483648});
			this.tbbetragmSk2.Name = "tbbetragmSk2";
			this.tbbetragmSk2.Protected = true;
			this.tbbetragmSk2.ReadOnly = true;
			this.tbbetragmSk2.Size = new System.Drawing.Size(134, 21);
			this.tbbetragmSk2.TabIndex = 49;
			this.tbbetragmSk2.TabStop = false;
			this.tbbetragmSk2.Value = new decimal(new int[] {
																0,
																0,
																0,
																0});
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(10, 120);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(132, 22);
			this.label12.TabIndex = 46;
			this.label12.Text = "Skonto 2";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(336, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(132, 22);
			this.label4.TabIndex = 43;
			this.label4.Text = "Fällig mit Skonto 1";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbfälligMit
			// 
			this.tbfälligMit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbfälligMit.Location = new System.Drawing.Point(480, 48);
			this.tbfälligMit.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbfälligMit.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbfälligMit.Name = "tbfälligMit";
			this.tbfälligMit.Size = new System.Drawing.Size(88, 26);
			this.tbfälligMit.TabIndex = 39;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(192, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(19, 22);
			this.label3.TabIndex = 41;
			this.label3.Text = "%";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(132, 22);
			this.label2.TabIndex = 40;
			this.label2.Text = "Skonto 1";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(10, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(132, 22);
			this.label7.TabIndex = 44;
			this.label7.Text = "Betrag mit Skonto 1";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbbetragmSkonto
			// 
			this.tbbetragmSkonto.BackColor = System.Drawing.Color.Beige;
			this.tbbetragmSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbbetragmSkonto.Location = new System.Drawing.Point(144, 88);
			this.tbbetragmSkonto.MaxValue = new decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  0});
			this.tbbetragmSkonto.MinValue = new decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  -2147483648});
			this.tbbetragmSkonto.Name = "tbbetragmSkonto";
			this.tbbetragmSkonto.Protected = true;
			this.tbbetragmSkonto.ReadOnly = true;
			this.tbbetragmSkonto.Size = new System.Drawing.Size(134, 21);
			this.tbbetragmSkonto.TabIndex = 42;
			this.tbbetragmSkonto.TabStop = false;
			this.tbbetragmSkonto.Value = new decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// tbSkonto
			// 
			this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto.Location = new System.Drawing.Point(144, 48);
			this.tbSkonto.MaxValue = new decimal(new int[] {
															   999999999,
															   0,
															   0,
															   0});
			this.tbSkonto.MinValue = new decimal(new int[] {
															   999999999,
															   0,
															   0,
															   -2147483648});
			this.tbSkonto.Name = "tbSkonto";
			this.tbSkonto.Size = new System.Drawing.Size(38, 21);
			this.tbSkonto.TabIndex = 38;
			this.tbSkonto.Value = new decimal(new int[] {
															0,
															0,
															0,
															0});
			// 
			// ucZahlungsbedingung
			// 
			this.ucZahlungsbedingung.Location = new System.Drawing.Point(144, 17);
			this.ucZahlungsbedingung.Name = "ucZahlungsbedingung";
			this.ucZahlungsbedingung.Size = new System.Drawing.Size(422, 23);
			this.ucZahlungsbedingung.TabIndex = 23;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 17);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(132, 22);
			this.label8.TabIndex = 12;
			this.label8.Text = "Zahl.-bed.";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(336, 184);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(132, 21);
			this.label5.TabIndex = 8;
			this.label5.Text = "Fällig ohne Skonto";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 184);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(132, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "Betrag";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buBuchen
			// 
			this.buBuchen.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buBuchen.Location = new System.Drawing.Point(376, 256);
			this.buBuchen.Name = "buBuchen";
			this.buBuchen.Size = new System.Drawing.Size(77, 24);
			this.buBuchen.TabIndex = 5;
			this.buBuchen.Text = "OK";
			this.buBuchen.Click += new System.EventHandler(this.buBuchen_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(470, 256);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 24);
			this.buAbbrechen.TabIndex = 19;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// ValutaBuchenDialog
			// 
			this.AcceptButton = this.buBuchen;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(576, 287);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buAbbrechen,
																		  this.buBuchen,
																		  this.groupBox1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ValutaBuchenDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Valuta buchen";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Konstruktion!
		public ValutaBuchenDialog(User user, Standardbuchung aktBuchung, bool BereitsKSTverbucht)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			Editiermodus(false);
			this.user = user;
			ucZahlungsbedingung.User = user;
			this.aktBuchung = aktBuchung;
			this.bereitsKSTverbucht = BereitsKSTverbucht;
			
			Editiermodus(true);
			tbBetrag.Protected = true;
			tbbetragmSk2.Protected = true;
			tbbetragmSkonto.Protected = true;
			tbfälligMit.Protected = true;
			tbFälligohne.Protected = true;
			tbfälligmit2.Protected = true;
			tbSkonto.Protected = true;
			tbSkonto2.Protected = true;
			cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());

			// The credit account is checked after the debit account, so when both are customer or
			// supplier accounts, the credit account's terms and payment method win.
			if (aktBuchung.KontoSoll.KontoArt == KontoArt.Kunde || aktBuchung.KontoSoll.KontoArt == KontoArt.Lieferant)
			{
				aktZahlungsbedingung = aktBuchung.KontoSoll.Zahlungsbedingung;
				cobZahlungsart.SelectedItem = ((PersonKonto)aktBuchung.KontoSoll).ZahlungsArt;
			}
			if (aktBuchung.KontoHaben.KontoArt == KontoArt.Kunde || aktBuchung.KontoHaben.KontoArt == KontoArt.Lieferant)
			{
				aktZahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
				cobZahlungsart.SelectedItem = ((PersonKonto)aktBuchung.KontoHaben).ZahlungsArt;
			}

			// Falls back to the standard terms only when neither account supplied any.
			if (aktZahlungsbedingung == null)
				aktZahlungsbedingung = Zahlungsbedingung.GetStandardZBedingung(this.user);

			// The handler is attached before the picker's terms are set, so if that assignment
			// raises AuswahlGeändert, MaskenLaden fills the fields straight away; MaskenLaden is
			// reached only through this handler.
			ucZahlungsbedingung.AuswahlGeändert+=new EventHandler(ucZahlungsbedingung_AuswahlGeändert);
			ucZahlungsbedingung.Zahlungsbedingung = aktZahlungsbedingung;
		}
		#endregion
		
		#region Beliebige Methoden!
		/// <summary>
		/// Laden der Controls
		/// </summary>
		private void MaskenLaden()
		{
			// With no terms chosen, the fields keep their last values and the OK button is
			// disabled until the picker delivers terms.
			if (aktZahlungsbedingung != null)
			{
				tbSkonto.Value = aktZahlungsbedingung.SkontoSatz;
				tbSkonto2.Value = aktZahlungsbedingung.SkontoSatz2;
				tbFälligohne.Value = aktBuchung.Belegdatum.AddDays(aktZahlungsbedingung.NettoTage);
				// Each due date is the document date plus that term's days; with a rate of zero
				// the discount date falls back to the net date, e.g. 30 net days and a 0% first
				// rate give both dates as document date plus 30.
				tbfälligMit.Value    = aktZahlungsbedingung.SkontoSatz > 0 ? aktBuchung.Belegdatum.AddDays(aktZahlungsbedingung.SkontoTage):tbFälligohne.Value;
				tbfälligmit2.Value   = aktZahlungsbedingung.SkontoSatz2 > 0 ? aktBuchung.Belegdatum.AddDays(aktZahlungsbedingung.SkontoTage2):tbFälligohne.Value;
				// The discounted amounts are computed by FMath.ProzentAbschlagen from the booking
				// amount and each rate.
				tbbetragmSkonto.Value= FMath.ProzentAbschlagen(aktBuchung.Betrag, aktZahlungsbedingung.SkontoSatz);
				tbbetragmSk2.Value = FMath.ProzentAbschlagen(aktBuchung.Betrag, aktZahlungsbedingung.SkontoSatz2);
				tbBetrag.Value = aktBuchung.Betrag;
				buBuchen.Enabled = true;
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Keine Zahlungsbedingung gewählt!"));
				buBuchen.Enabled = false;
			}
		}
		/// <summary>
		/// Speichern der Buchung
		/// </summary>
		private void Speichern()
		{
			aktBuchung.Zahlungsbedingung = aktZahlungsbedingung;
			// The combo box's selected position is used as the ID for the payment-method lookup,
			// so the item order from ZahlungsArt.GetValues must match those IDs.
			aktBuchung.ZahlungsArt = ZahlungsArt.GetByID(cobZahlungsart.SelectedIndex);
			try
			{// Prüfen, ob Kostenstelle benötigt wird
				FiBuParameter param = FiBuParameter.GetFibuParameter(user);
				// The cost-centre dialog is needed only if cost-centre or cost-unit accounting is
				// enabled, either account requires cost-centre posting, and none has been posted
				// yet.
				if (param.KSTRechnung || param.KTRRechnung)
				{
					if (aktBuchung.KontoHaben.KSTRechnung || aktBuchung.KontoSoll.KSTRechnung)
					{
						if (!bereitsKSTverbucht)
						{
							KSTbuchen dialog = new KSTbuchen(user,param.KSTRechnung, param.KTRRechnung, aktBuchung);
							// damit der Modus nicht umgeschaltet werden kann
							dialog.buAufteilen.Enabled= false;
							dialog.buValuta.Enabled = false;
							dialog.ShowDialog();
							// The result of the cost-centre dialog becomes this dialog's result,
							// so cancelling there also cancels this booking dialog.
							if (dialog.DialogResult == DialogResult.OK)
							{
								dialog.Close();
								dialog.Dispose();
								this.DialogResult = DialogResult.OK;
								this.Close();
								return;
							}
							else
							{
								dialog.Close();
								dialog.Dispose();
								this.DialogResult = DialogResult.Cancel;
								return;
							}
						}
					}
				}
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (ApplicationException ex)
			{
				// The OK button sets DialogResult to OK before this handler runs, so resetting it
				// to None keeps the dialog open after the error message.
				this.DialogResult = DialogResult.None;
				MessageBox.Show(ex.Message,
					Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}
		
		#endregion
		#region Events!

		private void buBuchen_Click(object sender, System.EventArgs e)
		{
			Speichern();
		}

		
		#region ControllEvents
		/// <summary>
		/// Every change in the picker replaces the current terms and reloads the dependent fields.
		/// </summary>
		private void ucZahlungsbedingung_AuswahlGeändert(object sender, System.EventArgs e)
		{
			aktZahlungsbedingung = ucZahlungsbedingung.Zahlungsbedingung;
			MaskenLaden();
		}
		#endregion
		#endregion
	}
}
