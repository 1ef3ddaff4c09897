/*
 * Lets the user enter withholding or trade tax manually for a booking: location, tax account and
 * rate. The constructor fills the rate list from the database and pre-fills the fields. It uses
 * the booking's stored values when a location is set, and otherwise the passed account with rate
 * 0. On closing with OK, all controls and then Validierung must pass; only then are location,
 * account and rate written back into the booking. Cancelling leaves the booking untouched. The
 * category button offers rates for the chosen location and can fill in the location as well.
 */
#region using

using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using ReWeModul.Buchung.Data;
using Stammdaten.Orte;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

#endregion using

namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Dialog zum Erfassen der Quellensteuer bzw. Gewerbesteuer (manuelle Eingabe)
	/// </summary>
	public class QStGwStManuellDialog : ZephirBaseDialog
	{
		#region Datenelemente
		private DB_Connection dbConn;
		private User user;
		private Standardbuchung aktBuchung;
		private ZephirButton buQuellenkategorie;
		/// <summary>
		/// Benötigt zur Gestaltung
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Button buOK;
		private Button buAbbrechen;
		private GroupBox groupBox1;
		private EditableComboBox cobStSatz;
		private ZephirLabel label4;
		private OrtePicker ucOrt;
		private ZephirLabel lOrt;
		private SachKontoPicker ucQStKonto;
		private ZephirLabel label8;
		#endregion

		#region Konstruktor
		public QStGwStManuellDialog(User User, Standardbuchung AktBuchung, IKontoInterface QStKonto)
		{
			// Erforderlich für die Windows Form-Designerunterstützung.
			InitializeComponent();
			user = User;
			dbConn = user.Datenbankverbindung;
			aktBuchung = AktBuchung;

			// Tabelle mit dem Steuersatz laden

			this.cobStSatz.Sorted = false;
			// Sorting is switched off just before, overriding the designer's Sorted = true. This
			// keeps the list in ascending rate order as the query returns it.
			this.cobStSatz.SetContent("StSatz", dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");

			// The booking's location is used as the marker for whether manual values were already
			// stored.
			if (aktBuchung.Ort == null)
			{
				// Belegt die Textboxen mit den übergebenen Werten
				ucQStKonto.Konto = QStKonto;
				this.cobStSatz.Text = "0";
			}
			else
			{
				ucQStKonto.Konto = aktBuchung.QStGwStManuellKonto;
				this.cobStSatz.Text = aktBuchung.QStGwStSteuersatz.ToString();
				ucOrt.Ort = aktBuchung.Ort;
			}
		}
		#endregion

		#region Methoden

		/// <summary>
		/// Checks location, then account, then whether the rate parses as a decimal below 100. The first
		/// failure shows a message, focuses that field and returns false.
		/// </summary>
		private bool Validierung()
		{
			if (ucOrt.Ort == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Ort darf nicht leer sein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				ucOrt.Focus();
				return false;
			}
			else if (ucQStKonto.Konto == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Das Konto darf nicht leer sein."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				ucQStKonto.Focus();
				return false;
			}
			else
			{
				try
				{
					// Only the upper bound is checked, so negative rates are accepted. Parsing
					// uses the current culture's decimal separator.
					if (decimal.Parse(this.cobStSatz.Text) >= 100)
					{
						MessageBox.Show(this, Sprachtools.Translate("Ungültiger Steuersatz"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						cobStSatz.Focus();
						return false;
					}
				}
				catch (FormatException exc)
				{
					MessageBox.Show(this, exc.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					cobStSatz.Focus();
					return false;
				}
			}
			return true;
		}

		private void buQuellenkategorie_Click(object sender, EventArgs e)
		{
			// The category list depends on the location currently chosen, which may still be null.
			using (QuellenSteuerKategorienDialog kat = new QuellenSteuerKategorienDialog(ucOrt.Ort))
			{
				if (kat.ShowDialog(this) == DialogResult.OK)
				{
					if (kat.AktKategorie != null)
					{
						cobStSatz.Text = kat.AktKategorie.Steuersatz.ToString();
						if (ucOrt.Ort == null)
						{
							// A location the user already chose is never overwritten; the
							// category's location is used only when none is set.
							ucOrt.OrtID = kat.AktKategorie.OrtID;
						}
					}
				}
			}
		}

		#endregion Methoden

		#region Ereignissmethoden
		/// <summary>
		/// The rate must parse and be below 100; for example 99.5 passes and 100 is rejected. This
		/// handler only notifies and refocuses; Validierung repeats the check on closing.
		/// </summary>
		private void cobStSatz_Leave(object sender, EventArgs e)
		{
			try
			{
				decimal grenze = 100;
				cobStSatz.Invalid();
				// For example, 7.7 passes, while 100 or 120 triggers the notification and returns
				// focus.
				if (decimal.Parse(this.cobStSatz.Text.ToString()) >= grenze)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz"));
					cobStSatz.Focus();
				}
			}
			catch (FormatException)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz bzw. ungültiges Format!"));
				cobStSatz.Focus();
			}
		}
		protected override void OnClosing(CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				// ValidateAllControls runs first; Validierung is reached only if it succeeds, so
				// at most one set of messages appears.
				if (!ValidateAllControls(this) || !Validierung())
				{
					// Cancelling the close keeps the dialog open with the user's input, and the
					// booking is not modified.
					e.Cancel = true;
					return;
				}
			}
			if (DialogResult == DialogResult.OK)
			{
				aktBuchung.Ort = ucOrt.Ort;
				aktBuchung.QStGwStManuellKonto = ucQStKonto.Konto;
				// The same text was already parsed successfully in Validierung, so this parse sees
				// valid input.
				aktBuchung.QStGwStSteuersatz = decimal.Parse(this.cobStSatz.Text);
			}

			base.OnClosing(e);
		}
		#endregion Ereignissmethoden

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
		#endregion Dispose

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		///  Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode mit dem Code-Editor nicht ändern.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(QStGwStManuellDialog));
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buQuellenkategorie = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cobStSatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucOrt = new Stammdaten.Orte.OrtePicker();
			this.lOrt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucQStKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(76, 113);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(96, 25);
			this.buOK.TabIndex = 5;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(199, 113);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			this.buAbbrechen.TabIndex = 6;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.buQuellenkategorie);
			this.groupBox1.Controls.Add(this.cobStSatz);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.ucOrt);
			this.groupBox1.Controls.Add(this.lOrt);
			this.groupBox1.Controls.Add(this.ucQStKonto);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.buAbbrechen);
			this.groupBox1.Controls.Add(this.buOK);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(377, 150);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// buQuellenkategorie
			// 
			this.buQuellenkategorie.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.buQuellenkategorie.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.buQuellenkategorie.Image = ((System.Drawing.Image)(resources.GetObject("buQuellenkategorie.Image")));
			this.buQuellenkategorie.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buQuellenkategorie.Location = new System.Drawing.Point(300, 45);
			this.buQuellenkategorie.Name = "buQuellenkategorie";
			this.buQuellenkategorie.Size = new System.Drawing.Size(23, 21);
			this.buQuellenkategorie.TabIndex = 106;
			this.toolTip.SetToolTip(this.buQuellenkategorie, "Zeigt alle Quellenkategorien abhängig vom Ort.");
			this.buQuellenkategorie.Click += new System.EventHandler(this.buQuellenkategorie_Click);
			// 
			// cobStSatz
			// 
			this.cobStSatz.BackColor = System.Drawing.SystemColors.Window;
			this.cobStSatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStSatz.IsReadOnly = false;
			this.cobStSatz.Location = new System.Drawing.Point(128, 75);
			this.cobStSatz.MaxLength = 5;
			this.cobStSatz.Name = "cobStSatz";
			this.cobStSatz.SelectedID = 0;
			this.cobStSatz.Size = new System.Drawing.Size(96, 23);
			this.cobStSatz.Sorted = true;
			this.cobStSatz.TabIndex = 14;
			this.cobStSatz.Leave += new System.EventHandler(this.cobStSatz_Leave);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 75);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(102, 23);
			this.label4.TabIndex = 15;
			this.label4.Text = "Steuersatz";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucOrt
			// 
			this.ucOrt.Location = new System.Drawing.Point(128, 45);
			this.ucOrt.Name = "ucOrt";
			this.ucOrt.Ort = null;
			this.ucOrt.OrtID = 0;
			this.ucOrt.Size = new System.Drawing.Size(189, 21);
			this.ucOrt.TabIndex = 13;
			// 
			// lOrt
			// 
			this.lOrt.Location = new System.Drawing.Point(12, 45);
			this.lOrt.Name = "lOrt";
			this.lOrt.Size = new System.Drawing.Size(102, 21);
			this.lOrt.TabIndex = 12;
			this.lOrt.Text = "Ort";
			this.lOrt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucQStKonto
			// 
			this.ucQStKonto.BezeichnungVisible = false;
			this.ucQStKonto.Location = new System.Drawing.Point(128, 15);
			this.ucQStKonto.Name = "ucQStKonto";
			this.ucQStKonto.Size = new System.Drawing.Size(174, 21);
			this.ucQStKonto.TabIndex = 8;
			this.ucQStKonto.TextBoxVisible = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(12, 15);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(102, 21);
			this.label8.TabIndex = 11;
			this.label8.Text = "Konto";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// QStGwStManuellDialog
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(377, 150);
			this.Controls.Add(this.groupBox1);
			this.Name = "QStGwStManuellDialog";
			this.Text = "QSt GwSt Manuell";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Vom Windows Form-Designer generierter Code
	}
}
