/*
 * Shows one cash sheet's figures and lets the user pick a session and a cash account for posting
 * it, then checks that choice when the dialog closes with OK. The constructor wires the account
 * and session pickers to handlers that keep aktSitzung and konto in step with the pickers, then
 * MaskenLaden fills the fields from the sheet. The session handlers turn away inactive sessions,
 * sessions in another booking period and periods whose booking type bars posting. On closing with
 * OK, Speichern validates the session group, needs both a session and an account, and applies
 * SitzungPrüfen; if any of these fails, closing is cancelled.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using WaWi;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Globalization;
using Kd = ReWeModul.Kassenbuch;
using ReWeModul.Sitzung;
using FiBuModul.Sachkonto;
using FiBuModul.Buchungsperiode;
using WindowsControlLibrary.SpecialControls;

namespace BuchungModul
{
	/// <summary>
	/// Zusammenfassung für KassenblattVerbuchenVerwaltung.
	/// </summary>
	public class KassenblattVerbuchenVerwaltung : ZephirBaseDialog
	{
		#region Attributes
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.GroupBox gbSitzung1;
		private SitzungPicker ucSitzung1;
		protected System.Windows.Forms.ErrorProvider error;
		private ZephirTextBox tbkontoBez;
		private ZephirLabel label1;
		private ZephirLabel label2;
		private BetragAnzeigePicker ucSaldokonto;
		private ZephirLabel label3;
		private ZephirLabel label7;
		private ZephirTextBox tbKommentar;
		private ZephirLabel label10;
		private DecimalTextBox tbAusgaben;
		private ZephirLabel label12;
		private DecimalTextBox tbEndbestand;
		private ZephirLabel label5;
		private DecimalTextBox tbEinnahmen;
		private ZephirLabel label9;
		private DecimalTextBox tbAnfangsbestand;
		private IntegerTextBox tbKassenblatt;
		private ZephirLabel label30;
		private ZephirTextBox tbKassenblattBez;
		private ZephirLabel label8;

		Sitzung aktSitzung;
		/// <summary>
		/// Set only by kontoAusgewählt, so it stays null until the account picker raises its change
		/// event.
		/// </summary>
		IKontoInterface konto;
		Kd.Kassenblatt aktKassenblatt;
		private System.Windows.Forms.GroupBox gbKassenblatt;
		DB_Connection dbConn;
		private SachKontoPicker ucKonto;
		Benutzerverwaltung.User user;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucBuchPeriode;
		ZephirLabel label13;
		#endregion

		#region Constructors
		public KassenblattVerbuchenVerwaltung(Benutzerverwaltung.User user, Sitzung sitzung, Kd.Kassenblatt Kassenblatt)
		{
			// Required designer variable.
			InitializeComponent();
			this.user = user;
			dbConn=user.Datenbankverbindung;
			ucSitzung1.User=user;
			ucKonto.User=user;
			ucKonto.Funktion = KontoFunktion.Geldkonto;
			aktSitzung = sitzung;
			aktKassenblatt = Kassenblatt;
			// The handlers are attached before MaskenLaden, so any change events raised while it
			// fills the pickers already update konto and aktSitzung.
			ucKonto.AuswahlGeändert +=new EventHandler(kontoAusgewählt);
			ucSitzung1.AuswahlGeändert +=new EventHandler(SitzungAusgewählt);

			this.MaskenLaden();
		
		}
		#endregion

		#region eigene Methoden
		public void MaskenLaden()
		{
			// Fields are set up as read-only, while the session picker stays editable so a session
			// can still be chosen.
			this.Editiermodus(false);
			ucSitzung1.Protected = false;
			try
			{
				ucSitzung1.Sitzung = aktSitzung;
				ucBuchPeriode.BuchPeriode=aktKassenblatt.BuchPeriode;
				tbKassenblatt.Value = aktKassenblatt.Nummer;
				tbKassenblattBez.Text = aktKassenblatt.Bezeichnung;

				ucKonto.Konto = aktKassenblatt.Sachkonto;
				this.ucBuchPeriode.PeriodeID=aktKassenblatt.PeriodeID;
				this.tbAnfangsbestand.Value = aktKassenblatt.Anfangsbestand;
				this.tbEinnahmen.Value = aktKassenblatt.EinnahmenBetrag;
				this.tbAusgaben.Value = aktKassenblatt.AusgabenBetrag;
				this.tbEndbestand.Value = aktKassenblatt.Endbestand;
				// ucSaldokonto.Betrag starts at 0 from the designer and is written only by
				// kontoAusgewählt, so this check compares against the balance that handler last
				// put there.
				if (this.tbAnfangsbestand.Value != this.ucSaldokonto.Betrag)
					error.SetError(this.tbAnfangsbestand,Sprachtools.Translate("Der Saldo und der Anfangsbestand stimmen nicht überein!"));
				else
					error.SetError(this.tbAnfangsbestand,"");
					

				ucSitzung1.Focus();
			}
			catch (ApplicationException ae)
			{
				ZephirEvents.Notification(ae);
			}
		}
		public bool Speichern()
		{
			// If any control in the session group fails validation, the method returns false and
			// OnClosing keeps the dialog open.
			if((ZephirDialogHelper.ValidateAllControls(gbSitzung1)==false))
				return false;
			#region Prüfung

			if(aktSitzung ==null || konto ==null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			// SitzungPrüfen shows no message of its own, so a false result here cancels closing
			// without telling the user why.
			if(!this.SitzungPrüfen())
				return false;

			#endregion           


			return true;
		
		}
		private void kontoAusgewählt(object sender, EventArgs e)
		{
			konto=this.ucKonto.Konto;
			if(ucKonto.Konto!=null)
			{
				this.tbkontoBez.Text=konto.Bezeichnung;
				// This balance fills the Saldo display that MaskenLaden compares with the opening
				// balance.
				this.ucSaldokonto.Betrag=konto.SaldoAktuell;
			}
			else
			{
				this.tbkontoBez.Text="";
				this.ucSaldokonto.Betrag=0;
			}
		}

		private void SitzungAusgewählt(object sender, EventArgs e)
		{
			this.aktSitzung = this.ucSitzung1.Sitzung;
			if(aktSitzung!=null)
			{
				if (aktSitzung.Aktiv==false)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung"));
					ucSitzung1.Sitzung = null;
					ucSitzung1.Focus();
					return;
				}
				// The session's current period must be the sheet's period; if not, the month and
				// year of the sheet's period are shown and the choice is cleared.
				if(aktSitzung.AktPeriode.ID != aktKassenblatt.PeriodeID)
				{
					MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie eine Sitzung in der Buchungsperiode {0}/{1}",
						aktKassenblatt.BuchPeriode.Monat,
						aktKassenblatt.BuchPeriode.Jahr));

					ucSitzung1.Sitzung = null;
					ucSitzung1.Focus();
					return;

 
				}
				
			}
			else
			{
				this.ucSitzung1.setFocus();
			}
		}

		private void ucSitzung1_Validated(object sender, System.EventArgs e)
		{
			if (ucSitzung1.Sitzung != null && ucSitzung1.Sitzung.Aktiv == true)
			{

				try
				{
					// BilanzBuchhalterisch clears the choice, VorläufigerJahreswechsel only warns
					// and keeps it, and Umsatzsteuer either offers to unlock a locked period or
					// warns about a corrected return; other booking types pass without action.
					switch (ucSitzung1.Sitzung.AktPeriode.BuchungsArt)
					{
						case BuchungsArt.BilanzBuchhalterisch:
							ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie eine andere Sitzung!"));
							ucSitzung1.Sitzung = null;
							ucSitzung1.setFocus();
							break;
						case BuchungsArt.VorläufigerJahreswechsel:
							ZephirEvents.Notification(Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));
							// The session stays selected here, but SitzungPrüfen still rejects
							// this booking type when the dialog is confirmed.
							break;
						case BuchungsArt.Umsatzsteuer:
							if (ucSitzung1.Sitzung.AktPeriode.Gesperrt)
							{
								if (MessageBox.Show(Sprachtools.Translate("In einer abgeschlossenen Buchungsperiode kann nicht mehr gebucht werden.\nAusnahme sind Kostenrechnungsbuchungen.\nMöchten Sie die Periode entsperren?"),
									Sprachtools.Translate("Achtung"),
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
								{
									ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();
									ucSitzung1.Sitzung.AktPeriode = ucSitzung1.Sitzung.AktPeriode;
								}
							}
							else
							{
								ZephirEvents.Notification(Sprachtools.Translate("Wenn Sie bereits eine UStVA abgegeben haben müssen Sie eine 'Berichtigte Anmeldung' nachreichen!"));
								
							}
							break;
					}
				}
				catch (Exception ee)
				{
					ZephirEvents.Notification(ee);
					ucSitzung1.setFocus();
				}
			}
		}

		private bool SitzungPrüfen()
		{
			if (this.aktSitzung==null)
				return false;
			if (this.aktSitzung.Aktiv==false)
				return false;
			// These are the two booking types that ucSitzung1_Validated also warns about;
			// Umsatzsteuer periods pass.
			if (this.aktSitzung.AktPeriode.BuchungsArt==BuchungsArt.BilanzBuchhalterisch ||
				this.aktSitzung.AktPeriode.BuchungsArt==BuchungsArt.VorläufigerJahreswechsel)
				return false;
			return true;
		} 
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Only closing with OK is checked; Cancel or any other result closes without
			// validation.
			if(this.DialogResult == DialogResult.OK)
			{
				if(!Speichern())
				{
					// Returning before base.OnClosing keeps the form open and also keeps the
					// Closing event from being raised.
					e.Cancel = true;
					return;
				}
			}
			base.OnClosing(e);
		}
		#endregion

		#region Properties
		public Sitzung Sitzung
		{
			// Gives the caller the session held when the dialog closed, either the one passed in
			// or one picked in the dialog.
			get { return aktSitzung; }
		}
		#endregion

		#region Disposing
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds the ErrorProvider, so disposing it also releases the error
				// markers.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.gbKassenblatt = new System.Windows.Forms.GroupBox();
			this.tbKassenblatt = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKassenblattBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKommentar = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAusgaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEndbestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEinnahmen = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAnfangsbestand = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbkontoBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSaldokonto = new FiBuModul.BetragAnzeigePicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSitzung1 = new System.Windows.Forms.GroupBox();
			this.ucBuchPeriode = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSitzung1 = new ReWeModul.Sitzung.SitzungPicker();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbKassenblatt.SuspendLayout();
			this.gbSitzung1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(488, 288);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 26);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(376, 288);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 26);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			// 
			// gbKassenblatt
			// 
			this.gbKassenblatt.BackColor = System.Drawing.SystemColors.Control;
			this.gbKassenblatt.Controls.Add(this.tbKassenblatt);
			this.gbKassenblatt.Controls.Add(this.label30);
			this.gbKassenblatt.Controls.Add(this.tbKassenblattBez);
			this.gbKassenblatt.Controls.Add(this.label8);
			this.gbKassenblatt.Controls.Add(this.label7);
			this.gbKassenblatt.Controls.Add(this.tbKommentar);
			this.gbKassenblatt.Controls.Add(this.label10);
			this.gbKassenblatt.Controls.Add(this.tbAusgaben);
			this.gbKassenblatt.Controls.Add(this.label12);
			this.gbKassenblatt.Controls.Add(this.tbEndbestand);
			this.gbKassenblatt.Controls.Add(this.label5);
			this.gbKassenblatt.Controls.Add(this.tbEinnahmen);
			this.gbKassenblatt.Controls.Add(this.tbAnfangsbestand);
			this.gbKassenblatt.Controls.Add(this.tbkontoBez);
			this.gbKassenblatt.Controls.Add(this.ucKonto);
			this.gbKassenblatt.Controls.Add(this.label1);
			this.gbKassenblatt.Controls.Add(this.label2);
			this.gbKassenblatt.Controls.Add(this.ucSaldokonto);
			this.gbKassenblatt.Controls.Add(this.label9);
			this.gbKassenblatt.Location = new System.Drawing.Point(0, 80);
			this.gbKassenblatt.Name = "gbKassenblatt";
			this.gbKassenblatt.Size = new System.Drawing.Size(594, 200);
			this.gbKassenblatt.TabIndex = 1;
			this.gbKassenblatt.TabStop = false;
			this.gbKassenblatt.Text = "Kassenblatt";
			// 
			// tbKassenblatt
			// 
			this.tbKassenblatt.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenblatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenblatt.Location = new System.Drawing.Point(104, 24);
			this.tbKassenblatt.MaxLength = 11;
			this.tbKassenblatt.Name = "tbKassenblatt";
			this.tbKassenblatt.Size = new System.Drawing.Size(120, 21);
			this.tbKassenblatt.TabIndex = 0;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(248, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(80, 21);
			this.label30.TabIndex = 50;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKassenblattBez
			// 
			this.tbKassenblattBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbKassenblattBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKassenblattBez.Location = new System.Drawing.Point(336, 24);
			this.tbKassenblattBez.Name = "tbKassenblattBez";
			this.tbKassenblattBez.Size = new System.Drawing.Size(232, 21);
			this.tbKassenblattBez.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 47;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(248, 120);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 21);
			this.label7.TabIndex = 46;
			this.label7.Text = "Kommentar";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKommentar
			// 
			this.tbKommentar.BackColor = System.Drawing.SystemColors.Window;
			this.tbKommentar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKommentar.Location = new System.Drawing.Point(344, 120);
			this.tbKommentar.Name = "tbKommentar";
			this.tbKommentar.Size = new System.Drawing.Size(216, 21);
			this.tbKommentar.TabIndex = 6;
			// 
			// label10
			// 
			this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label10.Location = new System.Drawing.Point(248, 144);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(72, 21);
			this.label10.TabIndex = 45;
			this.label10.Text = "Ausgaben";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAusgaben
			// 
			this.tbAusgaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgaben.Location = new System.Drawing.Point(344, 144);
			this.tbAusgaben.MaxValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 65536});
			this.tbAusgaben.MinValue = new decimal(new int[] {
																 1316134902,
																 2328,
																 0,
																 -2147418112});
			this.tbAusgaben.Name = "tbAusgaben";
			this.tbAusgaben.Size = new System.Drawing.Size(120, 21);
			this.tbAusgaben.TabIndex = 8;
			this.tbAusgaben.Value = new decimal(new int[] {
															  0,
															  0,
															  0,
															  131072});
			// 
			// label12
			// 
			this.label12.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label12.Location = new System.Drawing.Point(8, 168);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(76, 21);
			this.label12.TabIndex = 43;
			this.label12.Text = "Endbestand";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEndbestand
			// 
			this.tbEndbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEndbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEndbestand.Location = new System.Drawing.Point(104, 168);
			this.tbEndbestand.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbEndbestand.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbEndbestand.Name = "tbEndbestand";
			this.tbEndbestand.Size = new System.Drawing.Size(120, 21);
			this.tbEndbestand.TabIndex = 9;
			this.tbEndbestand.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 21);
			this.label5.TabIndex = 44;
			this.label5.Text = "Einnahmen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEinnahmen
			// 
			this.tbEinnahmen.BackColor = System.Drawing.SystemColors.Window;
			this.tbEinnahmen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEinnahmen.Location = new System.Drawing.Point(104, 144);
			this.tbEinnahmen.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbEinnahmen.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbEinnahmen.Name = "tbEinnahmen";
			this.tbEinnahmen.Size = new System.Drawing.Size(120, 21);
			this.tbEinnahmen.TabIndex = 7;
			this.tbEinnahmen.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// tbAnfangsbestand
			// 
			this.tbAnfangsbestand.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnfangsbestand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnfangsbestand.Location = new System.Drawing.Point(104, 120);
			this.tbAnfangsbestand.MaxValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   65536});
			this.tbAnfangsbestand.MinValue = new decimal(new int[] {
																	   1316134902,
																	   2328,
																	   0,
																	   -2147418112});
			this.tbAnfangsbestand.Name = "tbAnfangsbestand";
			this.tbAnfangsbestand.Size = new System.Drawing.Size(120, 21);
			this.tbAnfangsbestand.TabIndex = 5;
			this.tbAnfangsbestand.Value = new decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// tbkontoBez
			// 
			this.tbkontoBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbkontoBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkontoBez.Location = new System.Drawing.Point(192, 56);
			this.tbkontoBez.Name = "tbkontoBez";
			this.tbkontoBez.Size = new System.Drawing.Size(375, 21);
			this.tbkontoBez.TabIndex = 3;
			this.tbkontoBez.TabStop = false;
			// 
			// ucKonto
			// 
			this.ucKonto.Location = new System.Drawing.Point(104, 56);
			this.ucKonto.Name = "ucKonto";
			this.ucKonto.Size = new System.Drawing.Size(87, 21);
			this.ucKonto.TabIndex = 2;
			this.ucKonto.TabStop = false;
			this.ucKonto.TextBoxVisible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 21);
			this.label1.TabIndex = 34;
			this.label1.Text = "Sachkonto";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 21);
			this.label2.TabIndex = 32;
			this.label2.Text = "Saldo";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSaldokonto
			// 
			this.ucSaldokonto.Betrag = new decimal(new int[] {
																 0,
																 0,
																 0,
																 0});
			this.ucSaldokonto.Location = new System.Drawing.Point(104, 88);
			this.ucSaldokonto.Name = "ucSaldokonto";
			this.ucSaldokonto.Protected = false;
			this.ucSaldokonto.Size = new System.Drawing.Size(137, 20);
			this.ucSaldokonto.TabIndex = 4;
			this.ucSaldokonto.TabStop = false;
			// 
			// label9
			// 
			this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label9.Location = new System.Drawing.Point(8, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(98, 21);
			this.label9.TabIndex = 41;
			this.label9.Text = "Anfangsbestand";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSitzung1
			// 
			this.gbSitzung1.Controls.Add(this.ucBuchPeriode);
			this.gbSitzung1.Controls.Add(this.label13);
			this.gbSitzung1.Controls.Add(this.label3);
			this.gbSitzung1.Controls.Add(this.ucSitzung1);
			this.gbSitzung1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung1.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung1.Name = "gbSitzung1";
			this.gbSitzung1.Size = new System.Drawing.Size(594, 80);
			this.gbSitzung1.TabIndex = 0;
			this.gbSitzung1.TabStop = false;
			// 
			// ucBuchPeriode
			// 
			this.ucBuchPeriode.BuchPeriode = null;
			this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucBuchPeriode.Location = new System.Drawing.Point(112, 48);
			this.ucBuchPeriode.Name = "ucBuchPeriode";
			this.ucBuchPeriode.PeriodeID = 0;
			this.ucBuchPeriode.Protected = false;
			this.ucBuchPeriode.Size = new System.Drawing.Size(456, 21);
			this.ucBuchPeriode.TabIndex = 1;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(84, 21);
			this.label13.TabIndex = 39;
			this.label13.Text = "Periode";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 21);
			this.label3.TabIndex = 37;
			this.label3.Text = "Sitzung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSitzung1
			// 
			this.ucSitzung1.Location = new System.Drawing.Point(112, 16);
			this.ucSitzung1.Name = "ucSitzung1";
			this.ucSitzung1.Sitzung = null;
			this.ucSitzung1.SitzungID = -1;
			this.ucSitzung1.Size = new System.Drawing.Size(456, 21);
			this.ucSitzung1.TabIndex = 0;
			this.ucSitzung1.Validated += new System.EventHandler(this.ucSitzung1_Validated);
			// 
			// error
			// 
			this.error.ContainerControl = this;
			// 
			// KassenblattVerbuchenVerwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(594, 319);
			this.Controls.Add(this.gbSitzung1);
			this.Controls.Add(this.gbKassenblatt);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "KassenblattVerbuchenVerwaltung";
			this.Text = "Kassenblatt buchen";
			this.gbKassenblatt.ResumeLayout(false);
			this.gbKassenblatt.PerformLayout();
			this.gbSitzung1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
