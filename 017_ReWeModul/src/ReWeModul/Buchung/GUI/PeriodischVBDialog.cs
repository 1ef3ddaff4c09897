/*
 * Collects the settings for a periodic booking: number of instalments, end date, payment
 * condition, payment kind and an open-ended repeat flag. The caller reads them through the
 * read-only properties after the dialog closes with OK. The constructor clears the mask first and
 * then seeds the end date from the booking's document date. It also preselects the payment
 * condition from the debit account, or else from the credit account. The two event handlers keep
 * the instalment count and the repeat flag mutually exclusive, and the OK handler requires one of
 * them.
 */
#region using
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Zahlungsbedingungen;
using ReWeModul.Buchung.Data;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
#endregion

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Winkommando für periodische VBs.
	/// </summary>
	public class PeriodischVBDialog : ZephirBaseDialog
	{
		#region Datenelemente
		private ZephirLabel label1;
		Zahlungsbedingung aktZahlungsbedingung = null;
		private DB_Connection dbConn;
		private User user;
		private ReWeModul.Buchung.Data.Standardbuchung aktBuchung;
		/// <summary>
		/// Benötigt zur Gestaltung
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWiederholung;
		private System.Windows.Forms.Button buAbbrechen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private Button buOK;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private ZephirComboBox cobZahlungsArt;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzRaten;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatumEnde;
		private FiBuModul.Zahlungsbedingungen.ZahlungsbedingungenPicker ucZahlBed;
		#endregion

		#region Konstruktor
		public PeriodischVBDialog(User user, ReWeModul.Buchung.Data.Standardbuchung aktBuchung)
		{
			// Erforderlich für die Windows Form-Designerunterstützung.
			InitializeComponent();

			this.user = user;
			dbConn = user.Datenbankverbindung;

			this.aktBuchung = aktBuchung;

			// Clearing runs before any value is set, so the end date and the picker values
			// assigned below are not wiped.
			LeereMaskenLaden(groupBox1);

			// Set after the clearing, so the booking's document date is what the user first sees
			// as the date of the last instalment.
			ucDatumEnde.ZephirValue = aktBuchung.Belegdatum;

			ucZahlBed.User = user;
			cobZahlungsArt.Items.AddRange(ZahlungsArt.GetValues());

			ucZahlBed.AuswahlGeändert += new EventHandler(ucZahlBed_AuswahlGeändert);
			// The debit account's condition wins; if neither account has one, the picker is given
			// null.
			if (aktBuchung.KontoSoll.Zahlungsbedingung != null)
			{
				aktZahlungsbedingung = aktBuchung.KontoSoll.Zahlungsbedingung;
			}
			else if (aktBuchung.KontoHaben.Zahlungsbedingung != null)
			{
				aktZahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
			}
			this.ucZahlBed.Zahlungsbedingung = aktZahlungsbedingung;
		}
		#endregion

		#region Eigenschaften
		public int AnzRaten
		{
			get { return tbAnzRaten.Value; }
		}

		public ZephirDate DatumEnde
		{
			get { return ucDatumEnde.ZephirValue; }
		}

		public Zahlungsbedingung Zahlungsbedingung
		{
			get { return ucZahlBed.Zahlungsbedingung; }
		}

		public bool Wiederholung
		{
			get { return cbWiederholung.Checked; }
		}

		public ZahlungsArt Zahlungsart
		{
			// Nothing is selected by the constructor, so this reflects only what the user picked
			// in the list.
			get { return (ZahlungsArt)cobZahlungsArt.SelectedItem; }
		}
		#endregion

		#region Methoden

		/// <summary>
		/// löscht die Felder, Textboxen etc. eines übergebenen Containers
		/// rekursiver Aufruf, wenn Control-Collections geladen werden
		/// wird zum "leeren" Laden der Felder benutzt
		/// </summary>
		/// <param name="container">Die zu leerende Gruppe (z.B. groupBox)</param>
		private void LeereMaskenLaden(Control container)
		{
			// Walks the control tree depth-first, so controls nested in group boxes or user
			// controls are cleared too.
			foreach (Control ctrl in container.Controls)
			{
				if (ctrl is ComboBox || ctrl is TextBox)
				{
					ctrl.Text = "";
				}
				if (ctrl is CheckBox)
				{
					((CheckBox)ctrl).Checked = false;
				}
				// Any control with children is searched as well, including combo and text boxes
				// that were just cleared.
				if (ctrl.Controls.Count > 0)
				{
					LeereMaskenLaden(ctrl);
				}
			}
		}
		#endregion

		#region Ereignissmethoden
		/// <summary>
		/// Whatever date is shown, the end date is reset to the database's current date plus the
		/// instalment count in months. For example, a database date of 15 January and 3 instalments
		/// give 15 April.
		/// </summary>
		private void tbAnzRaten_TextChanged(object sender, System.EventArgs e)
		{
			if (ucDatumEnde.ZephirValue != null)
			{
				ucDatumEnde.ZephirValue = user.Datenbankverbindung.GetDate();
				this.ucDatumEnde.ZephirValue = ucDatumEnde.ZephirValue.Date.AddMonths(tbAnzRaten.Value);
			}
			else
			{
				ucDatumEnde.ZephirValue = user.Datenbankverbindung.GetDate();
				this.ucDatumEnde.ZephirValue = ucDatumEnde.ZephirValue.Date.AddMonths(tbAnzRaten.Value);
			}
			// Typing a count turns off open-ended repetition; emptying the box leaves the checkbox
			// as it is.
			if (tbAnzRaten.Text != "")
			{
				cbWiederholung.Checked = false;
			}
		}

		private void cbWiederholung_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbWiederholung.Checked)
			{
				// Clear runs before the date is nulled. Clearing the box raises TextChanged, which
				// writes a new date, and the next line then removes it.
				tbAnzRaten.Clear();
				ucDatumEnde.ZephirValue = null;
			}
			else
			{
				// Unchecking restores a date, but it is today's database date rather than one
				// derived from the instalment count.
				ucDatumEnde.ZephirValue = new ZephirDate(user.Datenbankverbindung.GetDate());
			}
		}

		/// <summary>
		/// Tracks the picker's choice in the field; the public property reads the picker directly
		/// instead.
		/// </summary>
		private void ucZahlBed_AuswahlGeändert(object sender, EventArgs e)
		{
			this.aktZahlungsbedingung = ucZahlBed.Zahlungsbedingung;
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			if ((tbAnzRaten.Text == "") && (cbWiederholung.Checked == false))
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Anzahl der Raten aus\noder wählen Sie das Kontrollkästchen für Wiederholen ohne festgelegtes Ende!"));
				tbAnzRaten.Focus();
				// The OK button is designed with DialogResult.OK, so resetting it to None keeps
				// the form open after the message.
				this.DialogResult = DialogResult.None;
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		///  Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode mit dem Code-Editor nicht ändern.
		/// </summary>
		private void InitializeComponent()
		{
			groupBox1 = new System.Windows.Forms.GroupBox();
			ucZahlBed = new ZahlungsbedingungenPicker();
			label5 = new ZephirLabel();
			cobZahlungsArt = new ZephirComboBox();
			tbAnzRaten = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			label1 = new ZephirLabel();
			cbWiederholung = new ZephirCheckBox();
			buAbbrechen = new System.Windows.Forms.Button();
			label4 = new ZephirLabel();
			label3 = new ZephirLabel();
			label2 = new ZephirLabel();
			buOK = new Button();
			ucDatumEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			groupBox1.SuspendLayout();
			SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(ucZahlBed);
			groupBox1.Controls.Add(cobZahlungsArt);
			groupBox1.Controls.Add(label1);
			groupBox1.Controls.Add(cbWiederholung);
			groupBox1.Controls.Add(buAbbrechen);
			groupBox1.Controls.Add(label4);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(buOK);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(tbAnzRaten);
			groupBox1.Controls.Add(ucDatumEnde);
			groupBox1.Location = new System.Drawing.Point(0, 0);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(538, 190);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			// 
			// ucZahlBed
			// 
			ucZahlBed.Location = new System.Drawing.Point(160, 24);
			ucZahlBed.Name = "ucZahlBed";
			ucZahlBed.Size = new System.Drawing.Size(352, 21);
			ucZahlBed.TabIndex = 0;
			// 
			// cobZahlungsArt
			// 
			cobZahlungsArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobZahlungsArt.Location = new System.Drawing.Point(160, 56);
			cobZahlungsArt.Name = "cobZahlungsArt";
			cobZahlungsArt.Size = new System.Drawing.Size(355, 23);
			cobZahlungsArt.TabIndex = 1;
			// 
			// tbAnzRaten
			// 
			tbAnzRaten.BackColor = System.Drawing.SystemColors.Window;
			tbAnzRaten.ForeColor = System.Drawing.SystemColors.ControlText;
			tbAnzRaten.Location = new System.Drawing.Point(160, 88);
			tbAnzRaten.MaxLength = 11;
			tbAnzRaten.Name = "tbAnzRaten";
			tbAnzRaten.Size = new System.Drawing.Size(77, 21);
			tbAnzRaten.TabIndex = 2;
			tbAnzRaten.TextChanged += new System.EventHandler(this.tbAnzRaten_TextChanged);
			// 
			// label1
			// 
			label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label1.Location = new System.Drawing.Point(10, 56);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(134, 24);
			label1.TabIndex = 21;
			label1.Text = "Zahlungsart";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbWiederholung
			// 
			cbWiederholung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			cbWiederholung.Location = new System.Drawing.Point(160, 120);
			cbWiederholung.Name = "cbWiederholung";
			cbWiederholung.Size = new System.Drawing.Size(345, 17);
			cbWiederholung.TabIndex = 4;
			cbWiederholung.Text = "Buchung jede Periode wiederholen (kein Ende)";
			cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
			// 
			// buAbbrechen
			// 
			buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buAbbrechen.Location = new System.Drawing.Point(432, 155);
			buAbbrechen.Name = "buAbbrechen";
			buAbbrechen.Size = new System.Drawing.Size(96, 25);
			buAbbrechen.TabIndex = 6;
			buAbbrechen.Text = "Abbrechen";
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(10, 155);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(201, 25);
			label4.TabIndex = 17;
			label4.Text = "Zur Taskliste hinzufügen";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label3.Location = new System.Drawing.Point(272, 88);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(125, 25);
			label3.TabIndex = 16;
			label3.Text = "Datum letzte Rate";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label2.Location = new System.Drawing.Point(10, 88);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(134, 25);
			label2.TabIndex = 15;
			label2.Text = "Anzahl der Raten";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buOK.Location = new System.Drawing.Point(307, 155);
			buOK.Name = "buOK";
			buOK.Size = new System.Drawing.Size(96, 25);
			buOK.TabIndex = 5;
			buOK.Text = "OK";
			buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// label5
			// 
			label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			label5.Location = new System.Drawing.Point(10, 17);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(142, 25);
			label5.TabIndex = 13;
			label5.Text = "Zahlungsbedingung";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucDatumEnde
			// 
			ucDatumEnde.Location = new System.Drawing.Point(408, 88);
			ucDatumEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			ucDatumEnde.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			ucDatumEnde.Name = "ucDatumEnde";
			ucDatumEnde.Size = new System.Drawing.Size(88, 21);
			ucDatumEnde.TabIndex = 3;
			// 
			// PeriodischVBDialog
			// 
			AcceptButton = buOK;
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			CancelButton = buAbbrechen;
			ClientSize = new System.Drawing.Size(537, 194);
			Controls.Add(groupBox1);
			Name = "PeriodischVBDialog";
			Text = "Periodisch buchen";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			ResumeLayout(false);

		}
		#endregion
	}
}
