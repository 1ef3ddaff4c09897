/*
 * Shows a dialog that gathers the session, document date, document number, posting text and
 * clearing account needed to post a collective payment. The caller reads the results through the
 * read-only properties after the dialog closes. The constructor loads the financial parameters and
 * then fills the fields through MaskenLaden, which presets the clearing account from those
 * parameters. The picker selection events keep aktSitzung and sammelKonto in step with the
 * controls, and validating the session checks the state of its period. Closing with OK runs
 * Speichern, and the dialog stays open until its checks pass or the user confirms its prompts.
 */
using System;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using OleDb = System.Data.OleDb; // syntaktischer Zucker 
using BuchungModul;
using DatabaseLibrary;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using FiBuModul;
using FiBuModul.Buchungsperiode;
using Sitzung = ReWeModul.Sitzung.Sitzung;
namespace Zahlungsverkehr {
	public class ZahlungVerbuchenVerwaltung : WindowsControlLibrary.Base.ZephirBaseDialog {
		/// <summary>
		/// Holds the initial date passed by the caller; the Belegdatum property reads the date
		/// control instead, so the user's edits are what the caller gets.
		/// </summary>
		private DateTime belegdatum;
		/// <summary>
		/// Set only by SitzungAusgewählt from the session picker; Speichern refuses to confirm
		/// while it is null.
		/// </summary>
		private Sitzung aktSitzung;
		/// <summary>
		/// Set only by SammelkontoAusgewählt from the account picker; null blocks Speichern.
		/// </summary>
		private FiBuModul.Base.IKontoInterface sammelKonto;
		private string belegNr;
		private FiBuParameter fibuParameter;
		
		private DB_Connection dbConn;
		private User user;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private System.ComponentModel.IContainer components;
	
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.GroupBox gbSitzung1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiter;
		private WindowsControlLibrary.BaseControls.ZephirLabel label51;
		private ReWeModul.Sitzung.SitzungPicker ucSitzung1;
		private System.Windows.Forms.GroupBox gbBuchung;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker tbBelegdatum;
		
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSammelkontoBez;
		private FiBuModul.Sachkonto.SachKontoPicker ucSammelkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private FiBuModul.BetragAnzeigePicker ucSaldoSammelkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuchText;				

		/// <summary>
		/// The picker handlers are attached before MaskenLaden runs, and the financial parameters
		/// are loaded before it, because MaskenLaden reads fibuParameter to preset the clearing
		/// account.
		/// </summary>
		public ZahlungVerbuchenVerwaltung(User user,DateTime belegdatum,string belegNr)        {
			
			InitializeComponent();
			this.user=user;
			dbConn=user.Datenbankverbindung;
			this.ucSitzung1.User=user;
			this.ucSammelkonto.User=user;									
			// Fills the posting-text list from the Buchungstext table, using textID as key and
			// aText as display text, sorted by aText.
			cobBuchText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText", "order by aText");
			cobBuchText.FragenObHinzufügen = false;
			this.belegdatum=belegdatum;
			this.belegNr = belegNr;
			
			ucSammelkonto.AuswahlGeändert += new EventHandler(SammelkontoAusgewählt);					
			ucSitzung1. AuswahlGeändert += new EventHandler(SitzungAusgewählt);					

			try {
				fibuParameter = FiBuParameter.GetFibuParameter(user);
			}
			catch (ApplicationException ex) {
				MessageBox.Show(ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				// If the parameters cannot be loaded, the OK button is disabled, so the dialog can
				// then only be left through Abbrechen.
				buOK.Enabled = false;
			}																																
						
			// Runs after fibuParameter is loaded; if loading failed, fibuParameter is null and
			// MaskenLaden leaves the clearing account empty.
			MaskenLaden();			
		}
		
		/// <summary>
		/// Sets the display fields and the clearing-account picker to protected, so the account can
		/// only come from the parameters. It then fills the user name, date, number and the
		/// translated default text, and moves focus to the session picker.
		/// </summary>
		public void MaskenLaden(){
			// Protect Felder setzen;
			this.tbSammelkontoBez.Protected=true;
			this.tbBearbeiter.Protected = true;	
			this.ucSammelkonto.Protected = true;
			
			try {
				this.tbBearbeiter.Text=user.VollName; 
				this.tbBelegdatum.Value=belegdatum;
				this.tbBelegNr.Text = belegNr;		
				this.cobBuchText.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Sammelzahlung");				
				if (fibuParameter != null)
					this.ucSammelkonto.Konto = fibuParameter.Postenkonto;				
				ucSitzung1.Focus();								
			}
			catch(ApplicationException ex){
				ZephirEvents.Notification(ex);
			}
		}
		
		/// <summary>
		/// Returns true only if both group boxes validate, a session and an account are chosen, the
		/// period is not in the prior year, and every prompt shown is answered Yes. Example: a
		/// document date of 15 March in a February period of the same year triggers the period
		/// prompt; answering No returns false.
		/// </summary>
		public bool Speichern(){			
			DialogResult result = DialogResult.Yes;
			
			// ValidateControls
			if (!ZephirDialogHelper.ValidateAllControls(this.gbBuchung)|| !ZephirDialogHelper.ValidateAllControls(this.gbSitzung1) ){				
				return false;
			}
			
			if ((aktSitzung == null) || (sammelKonto == null) ) {
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
				return false;
			}
			
			// Rejects periods marked as the last month of the prior year and periods whose
			// year-end closing is only provisional.
			if (aktSitzung.AktPeriode.PeriodeStatus == BPStatus.LtzMonVorjahr || aktSitzung.AktPeriode.Jahresabschluss == Jahresabschluss.Vorläufig) {				
				ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind keine Buchungen im Vorjahr mehr möglich\nbitte wählen Sie eine andere Sitzung aus!"));
				return false;			
			}
			
			// Wir fragen nach, wenn Belegdatum > Buchungsdatum
			// Wir fragen nach, wenn Belegdatum außerhalb der aktuellen Periode liegt.
			if (tbBelegdatum.Value > dbConn.GetDateTime()){
				result = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum ist größer als das Buchungsdatum!\n Möchten Sie trotzdem buchen?"),
				                         WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);	
			}						
			// The period prompt is only shown if the future-date prompt was not declined, so a No
			// on either prompt blocks.
			if (result == DialogResult.Yes && (tbBelegdatum.Value.Month != aktSitzung.AktPeriode.Monat || tbBelegdatum.Value.Year != aktSitzung.AktPeriode.Jahr))
			{
				// Rueckfrage ob sie gebucht werden moechten
				result = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Belegdatum liegt außerhalb der ausgewählten Buchungsperiode!\n Möchten Sie trotzdem buchen?"),
					                     WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			}
			
			return (result == DialogResult.Yes);
		}
		
		/// <summary>
		/// Mirrors the picker into sammelKonto; when no account is chosen, the description is
		/// cleared and the balance is shown as 0.
		/// </summary>
		void SammelkontoAusgewählt(object sender, EventArgs e) {
			this.sammelKonto = ucSammelkonto.Konto;
			if (ucSammelkonto.Konto != null){
				tbSammelkontoBez.Text = sammelKonto.Bezeichnung;
				this.ucSaldoSammelkonto.Betrag = sammelKonto.SaldoAktuell;
			}else{
				tbSammelkontoBez.Text= "";
				this.ucSaldoSammelkonto.Betrag = 0;
			}
		}

		/// <summary>
		/// The picker's session is copied to aktSitzung first. An inactive session is then cleared
		/// from the picker, and focus returns to the picker; an active one moves focus on to the
		/// document date.
		/// </summary>
		void SitzungAusgewählt(object sender, EventArgs e) {			
			this.aktSitzung =ucSitzung1.Sitzung;
			if( aktSitzung != null ){
				if (!aktSitzung.Aktiv) {
					ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Sitzung ist abgeschlossen bitte wählen Sie eine andere Sitzung!"));
					ucSitzung1.Sitzung=null;
					ucSitzung1.Focus();
				}else{
		   			this.tbBelegdatum.Focus();
				}			
			}else{
				ucSitzung1.setFocus();
			}												
		}			
				
		/// <summary>
		/// Checks only active sessions, by the booking state of their current period. A fixed
		/// period clears the picker, and a year-change period only gives a notice. A posted period
		/// that is locked offers to unlock it, and a posted period that is unlocked gives a notice.
		/// Exceptions are reported and focus returns to the picker.
		/// </summary>
		void ucSitzung1_Validated(object sender, EventArgs e)
		{			
			if (	ucSitzung1.Sitzung != null &&
			     	ucSitzung1.Sitzung.Aktiv	){				
			  	try {	
			  		if (ucSitzung1.Sitzung.AktPeriode.BuchungsArt == BuchungsArt.Festgeschrieben) {
						ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie eine andere Sitzung!"));						
						ucSitzung1.Sitzung=null;
						ucSitzung1.setFocus();			
					}else if (ucSitzung1.Sitzung.AktPeriode.BuchungsArt == BuchungsArt.Jahreswechsel){
						ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Buchungsperiode darf nicht bebucht werden bitte führen Sie einen vorläufigen Jahreswechsel durch!"));						
					}else if (ucSitzung1.Sitzung.AktPeriode.BuchungsArt == BuchungsArt.Gebucht)	{					
						//Wenn die Periode gesperrt ist p Nachfrage					
						if(ucSitzung1.Sitzung.AktPeriode.Gesperrt){							
							if (MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("In einer abgeschlossenen Buchungsperiode kann nicht mehr gebucht werden.\n" +
							                    "Ausnahme sind Kostenrechnungsbuchungen.\n" +
							                    "Möchten Sie die Periode entsperren?"),WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question)== DialogResult.Yes) {								
								//Periode ändern		
								ucSitzung1.Sitzung.AktPeriode.PeriodeEntsperren();	
								ucSitzung1.Sitzung.AktPeriode=ucSitzung1.Sitzung.AktPeriode;	
							}
						}
						else{
							ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind keine Zahlungsbuchungen im Vorjahr mehr möglich\n" +
							                                                                   	"bitte wählen Sie eine andere Sitzung aus!"));
							
						}
					}
			  		this.tbBelegdatum.Focus();
				}catch(Exception ex){					
					ZephirEvents.Notification(ex);
					ucSitzung1.setFocus();
				}
			}
		}

		/// <summary>
		/// Only an OK close runs the checks; Cancel closes without them. Setting e.Cancel when
		/// Speichern fails keeps the dialog open with its entries intact.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK) {
				if (!Speichern()) {
					e.Cancel = true;
					return;
				}					
			}
			
			base.OnClosing (e);
		}
		
		public Sitzung Sitzung{
			get{ return this.aktSitzung; }
		}

		public FiBuModul.Base.IKontoInterface SammelKonto
		{
			get {return this.sammelKonto;}
		}

		/// <summary>
		/// Reads the live control values, so the properties reflect what the user last entered, not
		/// the values passed to the constructor.
		/// </summary>
		public DateTime Belegdatum {
			get {return this.tbBelegdatum.Value;}
		}		
		
		public string BelegNr {
			get {return this.tbBelegNr.Text;}
		}
		public string BuchText {
			get {return this.cobBuchText.Text;}
		}
		private void tbBelegdatum_Validated(object sender, EventArgs e)
		{
			
		}

		#region Fenster generated by C# Win Form Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Designer components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.gbBuchung = new System.Windows.Forms.GroupBox();
			this.cobBuchText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSammelkontoBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucSammelkonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSaldoSammelkonto = new FiBuModul.BetragAnzeigePicker();
			this.tbBelegdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSitzung1 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSitzung1 = new ReWeModul.Sitzung.SitzungPicker();
			this.gbBuchung.SuspendLayout();
			this.gbSitzung1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(488, 232);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 26);
			this.buAbbrechen.TabIndex = 3;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(376, 232);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 26);
			this.buOK.TabIndex = 2;
			this.buOK.Text = "OK";
			// 
			// gbBuchung
			// 
			this.gbBuchung.BackColor = System.Drawing.SystemColors.Control;
			this.gbBuchung.Controls.Add(this.cobBuchText);
			this.gbBuchung.Controls.Add(this.label6);
			this.gbBuchung.Controls.Add(this.tbBelegNr);
			this.gbBuchung.Controls.Add(this.label5);
			this.gbBuchung.Controls.Add(this.tbSammelkontoBez);
			this.gbBuchung.Controls.Add(this.ucSammelkonto);
			this.gbBuchung.Controls.Add(this.label1);
			this.gbBuchung.Controls.Add(this.label2);
			this.gbBuchung.Controls.Add(this.ucSaldoSammelkonto);
			this.gbBuchung.Controls.Add(this.tbBelegdatum);
			this.gbBuchung.Controls.Add(this.label4);
			this.gbBuchung.Location = new System.Drawing.Point(0, 80);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(594, 144);
			this.gbBuchung.TabIndex = 1;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchung";
			// 
			// cobBuchText
			// 
			this.cobBuchText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuchText.IsReadOnly = false;
			this.cobBuchText.Location = new System.Drawing.Point(112, 48);
			this.cobBuchText.MaxLength = 40;
			this.cobBuchText.Name = "cobBuchText";
			this.cobBuchText.Size = new System.Drawing.Size(216, 23);
			this.cobBuchText.Sorted = true;
			this.cobBuchText.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 21);
			this.label6.TabIndex = 40;
			this.label6.Text = "Buchungstext";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr
			// 
			this.tbBelegNr.BackColor = System.Drawing.Color.AliceBlue;
			this.tbBelegNr.ForeColor = System.Drawing.Color.AliceBlue;
			this.tbBelegNr.Location = new System.Drawing.Point(400, 16);
			this.tbBelegNr.Name = "tbBelegNr";
			this.tbBelegNr.Size = new System.Drawing.Size(176, 21);
			this.tbBelegNr.TabIndex = 1;
			this.tbBelegNr.Text = "1234567890123567890";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(304, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 21);
			this.label5.TabIndex = 38;
			this.label5.Text = "Belegnummer";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSammelkontoBez
			// 
			this.tbSammelkontoBez.BackColor = System.Drawing.Color.AliceBlue;
			this.tbSammelkontoBez.ForeColor = System.Drawing.Color.AliceBlue;
			this.tbSammelkontoBez.Location = new System.Drawing.Point(200, 80);
			this.tbSammelkontoBez.Name = "tbSammelkontoBez";
			this.tbSammelkontoBez.Size = new System.Drawing.Size(376, 21);
			this.tbSammelkontoBez.TabIndex = 4;
			this.tbSammelkontoBez.TabStop = false;
			// 
			// ucSammelkonto
			// 
			this.ucSammelkonto.Location = new System.Drawing.Point(112, 80);
			this.ucSammelkonto.Name = "ucSammelkonto";
			this.ucSammelkonto.Size = new System.Drawing.Size(88, 24);
			this.ucSammelkonto.TabIndex = 3;
			this.ucSammelkonto.TabStop = false;
			this.ucSammelkonto.TextBoxVisible = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 32);
			this.label1.TabIndex = 34;
			this.label1.Text = "Sachkonto für durchlfd. Posten";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 21);
			this.label2.TabIndex = 32;
			this.label2.Text = "Saldo";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSaldoSammelkonto
			// 
			this.ucSaldoSammelkonto.Betrag = 0;
			this.ucSaldoSammelkonto.Location = new System.Drawing.Point(112, 112);
			this.ucSaldoSammelkonto.Name = "ucSaldoSammelkonto";
			this.ucSaldoSammelkonto.Protected = false;
			this.ucSaldoSammelkonto.Size = new System.Drawing.Size(176, 24);
			this.ucSaldoSammelkonto.TabIndex = 5;
			this.ucSaldoSammelkonto.TabStop = false;
			// 
			// tbBelegdatum
			// 
			this.tbBelegdatum.BackColor = System.Drawing.SystemColors.Control;
			this.tbBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.tbBelegdatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegdatum.Location = new System.Drawing.Point(112, 16);
			this.tbBelegdatum.MaxDate = new DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.MinDate = new DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.Name = "tbBelegdatum";
			this.tbBelegdatum.Size = new System.Drawing.Size(88, 22);
			this.tbBelegdatum.TabIndex = 0;
			this.tbBelegdatum.Validated += new System.EventHandler(this.tbBelegdatum_Validated);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 21);
			this.label4.TabIndex = 29;
			this.label4.Text = "Belegdatum";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSitzung1
			// 
			this.gbSitzung1.Controls.Add(this.label3);
			this.gbSitzung1.Controls.Add(this.tbBearbeiter);
			this.gbSitzung1.Controls.Add(this.label51);
			this.gbSitzung1.Controls.Add(this.ucSitzung1);
			this.gbSitzung1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung1.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung1.Name = "gbSitzung1";
			this.gbSitzung1.Size = new System.Drawing.Size(594, 80);
			this.gbSitzung1.TabIndex = 0;
			this.gbSitzung1.TabStop = false;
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
			// tbBearbeiter
			// 
			this.tbBearbeiter.BackColor = System.Drawing.Color.AliceBlue;
			this.tbBearbeiter.ForeColor = System.Drawing.Color.AliceBlue;
			this.tbBearbeiter.Location = new System.Drawing.Point(112, 48);
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiter.TabIndex = 1;
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(8, 48);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(72, 21);
			this.label51.TabIndex = 36;
			this.label51.Text = "Bearbeiter";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSitzung1
			// 
			this.ucSitzung1.Location = new System.Drawing.Point(112, 16);
			this.ucSitzung1.Name = "ucSitzung1";
			this.ucSitzung1.Sitzung = null;
			this.ucSitzung1.SitzungID = -1;
			this.ucSitzung1.Size = new System.Drawing.Size(466, 24);
			this.ucSitzung1.TabIndex = 0;
			this.ucSitzung1.Validated += new System.EventHandler(this.ucSitzung1_Validated);
			// 
			// ZahlungVerbuchenVerwaltung
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(594, 263);
			this.Controls.Add(this.gbSitzung1);
			this.Controls.Add(this.gbBuchung);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "ZahlungVerbuchenVerwaltung";
			this.Text = "Zahlungen buchen";
			this.gbBuchung.ResumeLayout(false);
			this.gbBuchung.PerformLayout();
			this.gbSitzung1.ResumeLayout(false);
			this.gbSitzung1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
