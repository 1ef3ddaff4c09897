/*
 * A dialog that shows a payment run's type, number of open items and amount as read-only, and lets
 * the user pick the client's bank connection and an execution date. The constructor stores its
 * arguments and calls MaskenLaden to fill the controls. Closing with OK runs Speichern, and if
 * validation fails the close is cancelled. The caller sets SEPA before showing the dialog, which
 * switches the account check between IBAN and account number with bank code. Afterwards it reads
 * DatumFällig and Bankverbindung.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using BankenModul;
using WindowsControlLibrary.BankenControls;
using WindowsControlLibrary.BankenControls.KontenControls;
using FiBuModul;
using System.Linq;
using WindowsControlLibrary.Globalization;
using FormularModul;

namespace Zahlungsverkehr
{
	public class ZahlungVerwaltung : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.Button buAbbrechen;
		protected System.Windows.Forms.Button buOK;
		private System.Windows.Forms.GroupBox gbZahlungsart;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
		private WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1 ucBankverbindung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbMandant;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFällig;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private System.Windows.Forms.GroupBox gbBank;
        private BetragAnzeigePicker ucBetrag;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbAnzahl;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobWährung;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private FiBuModul.Base.ZahlungsArt zahlungsArt;

		/// <summary>
		/// The user passed to the constructor. MaskenLaden and the selection handler read the
		/// client from it, while Speichern compares dates against User.Current's database
		/// connection.
		/// </summary>
		private User user;
        private WährungsModul.Währung währung;

		/// <summary> 
		/// Die benutzten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
				if(components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.buOK = new System.Windows.Forms.Button();
            this.gbZahlungsart = new System.Windows.Forms.GroupBox();
            this.ucBetrag = new FiBuModul.BetragAnzeigePicker();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAnzahl = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.gbBank = new System.Windows.Forms.GroupBox();
            this.cobWährung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.ucBankverbindung = new WindowsControlLibrary.BankenControls.KontenControls.BankverbindungPicker1();
            this.tbMandant = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.gbZahlungsart.SuspendLayout();
            this.gbBank.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(360, 254);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(106, 26);
            this.buAbbrechen.TabIndex = 3;
            this.buAbbrechen.Text = "Abbrechen";
            // 
            // buOK
            // 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(243, 254);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(106, 26);
            this.buOK.TabIndex = 2;
            this.buOK.Text = "OK";
            // 
            // gbZahlungsart
            // 
            this.gbZahlungsart.Controls.Add(this.ucBetrag);
            this.gbZahlungsart.Controls.Add(this.label7);
            this.gbZahlungsart.Controls.Add(this.label6);
            this.gbZahlungsart.Controls.Add(this.tbAnzahl);
            this.gbZahlungsart.Controls.Add(this.label19);
            this.gbZahlungsart.Controls.Add(this.cobZahlungsart);
            this.gbZahlungsart.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbZahlungsart.Location = new System.Drawing.Point(0, 0);
            this.gbZahlungsart.Name = "gbZahlungsart";
            this.gbZahlungsart.Size = new System.Drawing.Size(541, 96);
            this.gbZahlungsart.TabIndex = 0;
            this.gbZahlungsart.TabStop = false;
            this.gbZahlungsart.Text = "Zahlung";
            // 
            // ucBetrag
            // 
            this.ucBetrag.Betrag = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ucBetrag.Location = new System.Drawing.Point(360, 64);
            this.ucBetrag.Name = "ucBetrag";
            this.ucBetrag.Protected = false;
            this.ucBetrag.Size = new System.Drawing.Size(164, 21);
            this.ucBetrag.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(302, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(50, 21);
            this.label7.TabIndex = 47;
            this.label7.Text = "Betrag";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 64);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 21);
            this.label6.TabIndex = 46;
            this.label6.Text = "Anzahl OPs";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAnzahl
            // 
            this.tbAnzahl.BackColor = System.Drawing.SystemColors.Window;
            this.tbAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAnzahl.Location = new System.Drawing.Point(128, 64);
            this.tbAnzahl.MaxLength = 100;
            this.tbAnzahl.Name = "tbAnzahl";
            this.tbAnzahl.Size = new System.Drawing.Size(113, 21);
            this.tbAnzahl.TabIndex = 1;
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label19.Location = new System.Drawing.Point(8, 32);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(100, 21);
            this.label19.TabIndex = 40;
            this.label19.Text = "Zahlungsart";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobZahlungsart
            // 
            this.cobZahlungsart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cobZahlungsart.ItemHeight = 15;
            this.cobZahlungsart.Location = new System.Drawing.Point(128, 32);
            this.cobZahlungsart.Name = "cobZahlungsart";
            this.cobZahlungsart.Size = new System.Drawing.Size(233, 23);
            this.cobZahlungsart.TabIndex = 0;
            // 
            // gbBank
            // 
            this.gbBank.BackColor = System.Drawing.SystemColors.Control;
            this.gbBank.Controls.Add(this.cobWährung);
            this.gbBank.Controls.Add(this.label2);
            this.gbBank.Controls.Add(this.label4);
            this.gbBank.Controls.Add(this.dateFällig);
            this.gbBank.Controls.Add(this.ucBankverbindung);
            this.gbBank.Controls.Add(this.tbMandant);
            this.gbBank.Controls.Add(this.label5);
            this.gbBank.Controls.Add(this.label3);
            this.gbBank.Controls.Add(this.label1);
            this.gbBank.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbBank.Location = new System.Drawing.Point(0, 96);
            this.gbBank.Name = "gbBank";
            this.gbBank.Size = new System.Drawing.Size(541, 152);
            this.gbBank.TabIndex = 1;
            this.gbBank.TabStop = false;
            this.gbBank.Text = "Bank";
            // 
            // cobWährung
            // 
            this.cobWährung.BackColor = System.Drawing.Color.AliceBlue;
            this.cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cobWährung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cobWährung.ForeColor = System.Drawing.Color.AliceBlue;
            this.cobWährung.IsReadOnly = false;
            this.cobWährung.ItemHeight = 15;
            this.cobWährung.Location = new System.Drawing.Point(360, 120);
            this.cobWährung.Name = "cobWährung";
            this.cobWährung.Protected = true;
            this.cobWährung.Size = new System.Drawing.Size(164, 23);
            this.cobWährung.Sorted = true;
            this.cobWährung.TabIndex = 52;
            this.cobWährung.TabStop = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(240, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 23);
            this.label2.TabIndex = 53;
            this.label2.Text = "Auftragswährung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 21);
            this.label4.TabIndex = 29;
            this.label4.Text = "Ausführungstermin";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateFällig
            // 
            this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateFällig.Location = new System.Drawing.Point(128, 120);
            this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateFällig.Name = "dateFällig";
            this.dateFällig.Size = new System.Drawing.Size(87, 21);
            this.dateFällig.TabIndex = 2;
            // 
            // ucBankverbindung
            // 
            this.ucBankverbindung.Bankverbindung = null;
            this.ucBankverbindung.BankverbindungID = -1;
            this.ucBankverbindung.BezeichnungVisible = false;
            this.ucBankverbindung.CausesValidation = false;
            this.ucBankverbindung.Location = new System.Drawing.Point(128, 56);
            this.ucBankverbindung.Name = "ucBankverbindung";
            this.ucBankverbindung.Size = new System.Drawing.Size(400, 53);
            this.ucBankverbindung.TabIndex = 1;
            this.ucBankverbindung.AuswahlGeändert += new System.EventHandler(this.ucBankverbindung_AuswahlGeändert);
            // 
            // tbMandant
            // 
            this.tbMandant.BackColor = System.Drawing.SystemColors.Window;
            this.tbMandant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMandant.Location = new System.Drawing.Point(128, 24);
            this.tbMandant.MaxLength = 100;
            this.tbMandant.Name = "tbMandant";
            this.tbMandant.Size = new System.Drawing.Size(396, 21);
            this.tbMandant.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 8;
            this.label5.Text = "Mandant";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "Kreditinstitut";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 56);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "Bankverbindung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ZahlungVerwaltung
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.buAbbrechen;
            this.ClientSize = new System.Drawing.Size(541, 287);
            this.Controls.Add(this.gbBank);
            this.Controls.Add(this.gbZahlungsart);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Name = "ZahlungVerwaltung";
            this.Text = "Verwaltung";
            this.gbZahlungsart.ResumeLayout(false);
            this.gbZahlungsart.PerformLayout();
            this.gbBank.ResumeLayout(false);
            this.gbBank.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		public ZahlungVerwaltung()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

        /// <summary>
        /// Assigns user, then returns early when no user is logged in. In that case the controls
        /// stay empty and MaskenLaden is not called.
        /// </summary>
        public ZahlungVerwaltung(User user, FiBuModul.Base.ZahlungsArt zahlungsArt, int anzahl, decimal betrag, WährungsModul.Währung währung)            
            :this()
        {
            this.user = user;
            if (User.Current == null)
                return;
            ucBankverbindung.BezeichnungVisible = false;
            this.währung = währung;
            this.zahlungsArt = zahlungsArt;
            // The currency list is loaded with a filter on this currency's ID, so it holds only
            // that entry. Here währung.ID is read directly.
            cobWährung.SetContent("Währung", User.Current.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel", "where WaehrungID = " +this.währung.ID);
            cobWährung.AllowEmpty = false;
            cobWährung.Protected = true;

            tbAnzahl.Text = anzahl.ToString();
            ucBetrag.Betrag = betrag;
            this.MaskenLaden();
        }

		/// <summary>
		/// Locks the payment group for editing and fills the bank group from the client. Only
		/// ApplicationException is caught and shown; any other exception reaches the caller.
		/// </summary>
		public virtual void MaskenLaden()
		{
            WindowsControlLibrary.Misc.ZephirDialogHelper.SetEditable(gbZahlungsart, false);
            tbMandant.Protected = true;
            try
            {
                cobZahlungsart.Text = zahlungsArt.Bezeichnung;
                // The default date comes from the database, not the local clock, the same source
                // that Speichern checks against.
                dateFällig.Value = user.Datenbankverbindung.GetDate();
                cobWährung.SetSelectedValueDBKey(währung == null ? -1 : währung.ID);

                tbMandant.Text = Sprachtools.Translate("{0} {1}", user.Mandant.Firma1, user.Mandant.Firma2);
                ucBankverbindung.Bankverbindungen = user.Mandant.Bankverbindungen;

                // Preselects the client's default account, so the user only has to change it when
                // another account is wanted.
                ucBankverbindung.Bankverbindung = user.Mandant.Bankverbindungen.DefaultKonto;
            }
            catch (System.ApplicationException Ex)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Ex);
            }
        }

		/// <summary>
		/// Returns true only if every check passes. Any exception, for example decimal.Parse on a
		/// non-numeric account number, is shown to the user and counts as failure.
		/// </summary>
		/// <summary>The run is written as SEPA XML (set before ShowDialog).</summary>
		public bool SEPA;

		/// <summary>
		/// Runs the checks in order. The first one that fails shows its message, focuses the
		/// offending control and returns false.
		/// </summary>
		public bool Speichern()
		{
            try
            {

                if (!WindowsControlLibrary.Misc.ZephirDialogHelper.ValidateAllControls(gbBank) || !WindowsControlLibrary.Misc.ZephirDialogHelper.ValidateAllControls(gbZahlungsart))
                    return false;

                if (ucBankverbindung.Bankverbindung == null)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Mandantenbankverbindung ist erforderlich!"));
                    ucBankverbindung.Focus();
                    return false;
                }

                // The lower bound uses the database date. A null value is rejected before .Date is
                // read.
                if ((dateFällig.ZephirValue == null) || (dateFällig.ZephirValue.Date < User.Current.Datenbankverbindung.GetDate()))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Der Ausführungstermin darf nicht vor dem Erstellungsdatum liegen"));
                    dateFällig.Focus();
                    return false;
                }

                // The upper bound uses the current date and time plus 15 days. At 10:00 on day D
                // the limit is D+15 10:00, so D+15 (midnight) still passes and D+16 fails.
                if (dateFällig.ZephirValue.Date > User.Current.Datenbankverbindung.GetDateTime().AddDays(15))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Der Ausführungstermin darf maximal 15 Tage in der Zukunft liegen"));
                    dateFällig.Focus();
                    return false;
                }

                // A SEPA run needs the account's IBAN, not the account number and bank code of DTAUS.
                if (SEPA)
                {
                    // The SEPA branch returns here either way, so account number and bank code are
                    // never parsed for a SEPA run.
                    if (!string.IsNullOrEmpty(ucBankverbindung.Bankverbindung.IBAN) && tbMandant.Text != "")
                        return true;
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Mandantenbankverbindung hat keine IBAN!"));
                    ucBankverbindung.Focus();
                    return false;
                }

                // decimal.Parse throws on empty or non-numeric text, and the catch below turns
                // that into false. All-zero text such as "0000" parses to 0 and is rejected.
                if ((decimal.Parse(ucBankverbindung.Bankverbindung.Kontonummer) == 0)
                    || (decimal.Parse(ucBankverbindung.Bankverbindung.Bank.BLZ) == 0)
                    || (tbMandant.Text == ""))
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Die Mandantendaten sind nicht exakt"));
                    ucBankverbindung.Focus();
                    return false;
                }

                return true;
            }
            catch (System.Exception Ex) { WindowsControlLibrary.Misc.ZephirEvents.Notification(Ex); return false; } ;
		}

		/// <summary>
		/// Only OK with failed validation cancels the close, and then base.OnClosing is skipped.
		/// Cancel closes without any checks.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if(DialogResult == DialogResult.OK && Speichern() == false)
			{
				e.Cancel = true;
			}
			else 
				base.OnClosing (e);
		}

		/// <summary>
		/// Saves the client on every selection change, before the dialog is confirmed.
		/// </summary>
		private void ucBankverbindung_AuswahlGeändert(object sender, EventArgs e)
		{
			user.Mandant.Save();

			// When the client has a default account, the handler stops here. Otherwise focus is
			// moved back to the picker.
			if(ucBankverbindung.Bankverbindungen != null && ucBankverbindung.Bankverbindungen.DefaultKonto != null)
				return;
			ucBankverbindung.Focus();
			ucBankverbindung.Select();
		}

        public DateTime DatumFällig
        {
            // Returns the picker's value as is, including any time part. Speichern only ever
            // compares its .Date.
            get { return dateFällig.Value; }
        }

        public WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung Bankverbindung
        {
            get { return ucBankverbindung.Bankverbindung; }
        }
	}
}
