/*
 * A WinForms dialog for editing the payment settings held in one ZahlParameter object. The
 * constructor that takes a user fills both choice combos and the currency list, fetches the
 * parameter object, puts it into edit mode and copies its values into the controls through
 * MaskenLaden. Closing with OK runs Speichern, which validates, copies the control values back,
 * checks the AWV report numbers and saves; if it returns false the close is cancelled. Closing
 * with any other result calls LeaveEditmode without saving. The isLoading flag keeps the template
 * checkbox handler from overwriting the per-item checks while values are loaded.
 */
using WindowsControlLibrary.SpecialControls;
namespace Zahlungsverkehr
{
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WährungsModul;
	using WindowsControlLibrary;

	public class ZahlVerkehrEinrichtung : ZephirBaseDialog
	{
		#region Fields (19) 

		/// <summary>
		/// These texts are added in this order, so index 0 and index 1 of each combo carry the
		/// meaning that MaskenLaden and Speichern map to and from ZahlParameter.
		/// </summary>
		private const string ZVorschlag1 = "Zum Fälligkeitstermin";
		private const string ZVorschlag2 = "Innerhalb der Skontofrist";
		private const string SKAbzug1 = "Immer mit Skontoabzug";
		private const string SKAbzug2 = "Innerhalb der Skontofrist";
		private System.ComponentModel.IContainer components = null;
		private ZahlParameter aktZahlParameter;
		private ZephirLabel label8;
		private ZephirCheckBox cbZusammenOP;
		private IntegerTextBox tbVorlauf;
		private ZephirLabel label6;
		private ZephirLabel label5;
		private IntegerTextBox tbZahlRhythmus;
		private ZephirComboBox cobSkontoabzug;
		private ZephirLabel label2;
		private ZephirLabel label1;
		private ZephirComboBox cobZahlVorschlag;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.Button buOK;
		private ZephirLabel label4;
		private ZephirCheckBox cbVZweckAutomatisch;
		private System.Windows.Forms.GroupBox gbAllgemein;
		private System.Windows.Forms.GroupBox gbAusland;
		private ZephirLabel label3;
		private ZephirCheckBox cbAWVMeldung;
		private ZephirLabel label7;
		private DecimalTextBox tbAWV;
		private EditableComboBox cobWährung;
		private ZephirLabel label10;
		private ZephirLabel label11;
		private IntegerTextBox tbFirmennummer;
		private IntegerTextBox tbBundeslandnummer;
		private ZephirLabel laWährung;
		private DecimalTextBox tbKurs;
		private ZephirLabel label9;
		private ZephirCheckedListBox clbVZweck;
		/// <summary>
		/// True while MaskenLaden fills the controls, so setting cbVZweckAutomatisch there does not
		/// trigger the handler that checks or unchecks all template items.
		/// </summary>
		private bool isLoading;
		#endregion Fields 

		#region Properties (1) 

		public ZahlParameter ZahlParameter
		{
			get
			{
				return aktZahlParameter;
			}
		}

		#endregion Properties 

		#region Constructors (2) 

		/// <summary>
		/// Builds the controls only: aktZahlParameter stays null and nothing is loaded, so the
		/// checkbox handler returns early.
		/// </summary>
		public ZahlVerkehrEinrichtung()
		{
			InitializeComponent();
		}
		// end of ZahlVerkehrEinrichtung()

		public ZahlVerkehrEinrichtung(User user)
		{
			InitializeComponent();
			cobSkontoabzug.Items.Add(SKAbzug1);
			cobSkontoabzug.Items.Add(SKAbzug2);
			cobZahlVorschlag.Items.Add(ZVorschlag1);
			cobZahlVorschlag.Items.Add(ZVorschlag2);
			// The currency list must be filled before MaskenLaden runs, because loading selects
			// the saved currency by key in this list.
			cobWährung.SetContent("Währung", user.Datenbankverbindung, "waehrung", "waehrungID", "aKuerzel");
			cobWährung.AllowEmpty = false;
			// Order matters: the object is fetched, then put into edit mode, then shown; OnClosing
			// ends edit mode either through Speichern or through LeaveEditmode.
			aktZahlParameter = ZahlParameter.GetZahlungsParameter(user);
			aktZahlParameter.QueryEditmode();
			this.MaskenLaden();
		}
		// end of ZahlVerkehrEinrichtung(User user)

		#endregion Constructors 

		#region Methods (8) 

		// Protected Methods (3) 

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		// end of Dispose(bool disposing)

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// After a failed save, e.Cancel keeps the dialog open and DialogResult is reset to
			// Cancel, so a later close that does not go through the OK button takes the
			// LeaveEditmode branch.
			if(this.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				System.Windows.Forms.Cursor oldCursor = this.Cursor;
				this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				if(!this.Speichern())
				{
					e.Cancel = true;
					this.Cursor = oldCursor;
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					return;
				}
				this.Cursor = oldCursor;
			}
			else
			{
				aktZahlParameter.LeaveEditmode();
			}
			base.OnClosing (e);
		}
		// end of OnClosing(System.ComponentModel.CancelEventArgs e)

		// Private Methods (5) 

		private void cbVZweckAutomatisch_CheckedChanged(object sender, System.EventArgs e)
		{
			// Outside loading, one toggle sets all five template items, indices 0 to 4 in the
			// order KundenNr, BelegNr, Belegdatum, Betrag, Skontobetrag, to the checkbox state.
			if(this.isLoading == true) return;
			if(aktZahlParameter == null) return;
			clbVZweck.SetItemChecked(0, cbVZweckAutomatisch.Checked);
			clbVZweck.SetItemChecked(1, cbVZweckAutomatisch.Checked);
			clbVZweck.SetItemChecked(2, cbVZweckAutomatisch.Checked);
			clbVZweck.SetItemChecked(3, cbVZweckAutomatisch.Checked);
			clbVZweck.SetItemChecked(4, cbVZweckAutomatisch.Checked);
		}// end of cbVZweckAutomatisch_CheckedChanged(object sender, System.EventArgs e)

		private void cobWährung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Shows the rate of the currency chosen by database key; if the lookup throws
				// ApplicationException, a notification appears and tbKurs keeps its old value.
				WährungsModul.Währung w = WährungsModul.Währung.GetByID(cobWährung.GetSelectedValueDBKey());
				tbKurs.Value = w.Kurs;
			}
			catch(System.ApplicationException eR)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(eR);
			}
		}
		// end of cobWährung_SelectedIndexChanged(object sender, System.EventArgs e)

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZahlVerkehrEinrichtung));
			this.gbAllgemein = new System.Windows.Forms.GroupBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobWährung = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.clbVZweck = new WindowsControlLibrary.ZephirCheckedListBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbVZweckAutomatisch = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbZusammenOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbVorlauf = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZahlRhythmus = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.cobSkontoabzug = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobZahlVorschlag = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.gbAusland = new System.Windows.Forms.GroupBox();
			this.tbFirmennummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBundeslandnummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbAWV = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAWVMeldung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.gbAllgemein.SuspendLayout();
			this.gbAusland.SuspendLayout();
			this.SuspendLayout();
			//
			// gbAllgemein
			//
			this.gbAllgemein.Controls.Add(this.label9);
			this.gbAllgemein.Controls.Add(this.tbKurs);
			this.gbAllgemein.Controls.Add(this.cobWährung);
			this.gbAllgemein.Controls.Add(this.laWährung);
			this.gbAllgemein.Controls.Add(this.clbVZweck);
			this.gbAllgemein.Controls.Add(this.label4);
			this.gbAllgemein.Controls.Add(this.cbVZweckAutomatisch);
			this.gbAllgemein.Controls.Add(this.label8);
			this.gbAllgemein.Controls.Add(this.cbZusammenOP);
			this.gbAllgemein.Controls.Add(this.tbVorlauf);
			this.gbAllgemein.Controls.Add(this.label6);
			this.gbAllgemein.Controls.Add(this.label5);
			this.gbAllgemein.Controls.Add(this.tbZahlRhythmus);
			this.gbAllgemein.Controls.Add(this.cobSkontoabzug);
			this.gbAllgemein.Controls.Add(this.label2);
			this.gbAllgemein.Controls.Add(this.label1);
			this.gbAllgemein.Controls.Add(this.cobZahlVorschlag);
			this.gbAllgemein.Location = new System.Drawing.Point(8, 0);
			this.gbAllgemein.Name = "gbAllgemein";
			this.gbAllgemein.Size = new System.Drawing.Size(472, 240);
			this.gbAllgemein.TabIndex = 2;
			this.gbAllgemein.TabStop = false;
			this.gbAllgemein.Text = "Allgemein";
			//
			// label9
			//
			this.label9.Location = new System.Drawing.Point(256, 152);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(48, 21);
			this.label9.TabIndex = 35;
			this.label9.Text = "Kurs";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbKurs
			//
			this.tbKurs.Format = "n8";
			this.tbKurs.Location = new System.Drawing.Point(320, 152);
			this.tbKurs.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbKurs.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Size = new System.Drawing.Size(128, 21);
			this.tbKurs.TabIndex = 34;
			this.tbKurs.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			//
			// cobWährung
			//
			this.cobWährung.IsReadOnly = false;
			this.cobWährung.Location = new System.Drawing.Point(368, 120);
			this.cobWährung.Name = "cobWährung";
			this.cobWährung.Size = new System.Drawing.Size(88, 23);
			this.cobWährung.Sorted = true;
			this.cobWährung.TabIndex = 5;
			this.cobWährung.SelectedIndexChanged += new System.EventHandler(this.cobWährung_SelectedIndexChanged);
			//
			// laWährung
			//
			this.laWährung.Location = new System.Drawing.Point(256, 120);
			this.laWährung.Name = "laWährung";
			this.laWährung.Size = new System.Drawing.Size(104, 23);
			this.laWährung.TabIndex = 33;
			this.laWährung.Text = "OPs in Währung";
			this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// clbVZweck
			//
			this.clbVZweck.BackColor = System.Drawing.SystemColors.Window;
			this.clbVZweck.CheckOnClick = true;
			this.clbVZweck.ColumnWidth = 95;
			this.clbVZweck.Items.AddRange(new object[] {
			"KundenNr.",
			"BelegNr.",
			"Belegdatum",
			"Betrag",
			"Skontobetrag"});
			this.clbVZweck.Location = new System.Drawing.Point(192, 184);
			this.clbVZweck.MultiColumn = true;
			this.clbVZweck.Name = "clbVZweck";
			this.clbVZweck.Protected = false;
			this.clbVZweck.Size = new System.Drawing.Size(264, 52);
			this.clbVZweck.TabIndex = 7;
			//
			// label4
			//
			this.label4.Location = new System.Drawing.Point(8, 152);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(170, 32);
			this.label4.TabIndex = 32;
			this.label4.Text = "Verwendungszweckvorlage verwenden";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbVZweckAutomatisch
			//
			this.cbVZweckAutomatisch.Location = new System.Drawing.Point(192, 152);
			this.cbVZweckAutomatisch.Name = "cbVZweckAutomatisch";
			this.cbVZweckAutomatisch.Size = new System.Drawing.Size(13, 17);
			this.cbVZweckAutomatisch.TabIndex = 6;
			this.cbVZweckAutomatisch.CheckedChanged += new System.EventHandler(this.cbVZweckAutomatisch_CheckedChanged);
			//
			// label8
			//
			this.label8.Location = new System.Drawing.Point(10, 120);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(170, 21);
			this.label8.TabIndex = 30;
			this.label8.Text = "OPs zusammenfassen";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbZusammenOP
			//
			this.cbZusammenOP.Location = new System.Drawing.Point(192, 120);
			this.cbZusammenOP.Name = "cbZusammenOP";
			this.cbZusammenOP.Size = new System.Drawing.Size(13, 17);
			this.cbZusammenOP.TabIndex = 4;
			//
			// tbVorlauf
			//
			this.tbVorlauf.BackColor = System.Drawing.SystemColors.Window;
			this.tbVorlauf.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVorlauf.Location = new System.Drawing.Point(368, 88);
			this.tbVorlauf.MaxLength = 11;
			this.tbVorlauf.Name = "tbVorlauf";
			this.tbVorlauf.Size = new System.Drawing.Size(88, 21);
			this.tbVorlauf.TabIndex = 3;
			//
			// label6
			//
			this.label6.Location = new System.Drawing.Point(288, 88);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 21);
			this.label6.TabIndex = 24;
			this.label6.Text = "Vorlauftage";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label5
			//
			this.label5.Location = new System.Drawing.Point(10, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(170, 21);
			this.label5.TabIndex = 23;
			this.label5.Text = "Zahlungsrhythmus in Tagen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbZahlRhythmus
			//
			this.tbZahlRhythmus.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlRhythmus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlRhythmus.Location = new System.Drawing.Point(192, 88);
			this.tbZahlRhythmus.MaxLength = 11;
			this.tbZahlRhythmus.Name = "tbZahlRhythmus";
			this.tbZahlRhythmus.Size = new System.Drawing.Size(72, 21);
			this.tbZahlRhythmus.TabIndex = 2;
			//
			// cobSkontoabzug
			//
			this.cobSkontoabzug.Location = new System.Drawing.Point(192, 56);
			this.cobSkontoabzug.Name = "cobSkontoabzug";
			this.cobSkontoabzug.Size = new System.Drawing.Size(264, 23);
			this.cobSkontoabzug.TabIndex = 1;
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(10, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(170, 21);
			this.label2.TabIndex = 16;
			this.label2.Text = "Skontoabzug";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(10, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(170, 21);
			this.label1.TabIndex = 15;
			this.label1.Text = "Zahlungsvorschlag";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cobZahlVorschlag
			//
			this.cobZahlVorschlag.Location = new System.Drawing.Point(192, 24);
			this.cobZahlVorschlag.Name = "cobZahlVorschlag";
			this.cobZahlVorschlag.Size = new System.Drawing.Size(264, 23);
			this.cobZahlVorschlag.TabIndex = 0;
			//
			// buAbbrechen
			//
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(352, 368);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 26);
			this.buAbbrechen.TabIndex = 1;
			this.buAbbrechen.Text = "Abbrechen";
			//
			// buOK
			//
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(248, 368);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 26);
			this.buOK.TabIndex = 0;
			this.buOK.Text = "Weiter";
			//
			// gbAusland
			//
			this.gbAusland.Controls.Add(this.tbFirmennummer);
			this.gbAusland.Controls.Add(this.label10);
			this.gbAusland.Controls.Add(this.label11);
			this.gbAusland.Controls.Add(this.tbBundeslandnummer);
			this.gbAusland.Controls.Add(this.tbAWV);
			this.gbAusland.Controls.Add(this.label7);
			this.gbAusland.Controls.Add(this.label3);
			this.gbAusland.Controls.Add(this.cbAWVMeldung);
			this.gbAusland.Location = new System.Drawing.Point(8, 248);
			this.gbAusland.Name = "gbAusland";
			this.gbAusland.Size = new System.Drawing.Size(472, 112);
			this.gbAusland.TabIndex = 3;
			this.gbAusland.TabStop = false;
			this.gbAusland.Text = "Auslandszahlungsverkehr";
			//
			// tbFirmennummer
			//
			this.tbFirmennummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbFirmennummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFirmennummer.Location = new System.Drawing.Point(368, 16);
			this.tbFirmennummer.MaxLength = 8;
			this.tbFirmennummer.MaxValue = 99999999;
			this.tbFirmennummer.MinValue = 0;
			this.tbFirmennummer.Name = "tbFirmennummer";
			this.tbFirmennummer.Size = new System.Drawing.Size(88, 21);
			this.tbFirmennummer.TabIndex = 1;
			//
			// label10
			//
			this.label10.Location = new System.Drawing.Point(272, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(96, 21);
			this.label10.TabIndex = 37;
			this.label10.Text = "Firmennummer";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label11
			//
			this.label11.Location = new System.Drawing.Point(8, 16);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(170, 21);
			this.label11.TabIndex = 36;
			this.label11.Text = "Bundeslandnummer";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// tbBundeslandnummer
			//
			this.tbBundeslandnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbBundeslandnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBundeslandnummer.Location = new System.Drawing.Point(192, 16);
			this.tbBundeslandnummer.MaxLength = 2;
			this.tbBundeslandnummer.MaxValue = 99;
			this.tbBundeslandnummer.MinValue = 0;
			this.tbBundeslandnummer.Name = "tbBundeslandnummer";
			this.tbBundeslandnummer.Size = new System.Drawing.Size(72, 21);
			this.tbBundeslandnummer.TabIndex = 0;
			//
			// tbAWV
			//
			this.tbAWV.BackColor = System.Drawing.SystemColors.Window;
			this.tbAWV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAWV.Location = new System.Drawing.Point(192, 80);
			this.tbAWV.MaxValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			65536});
			this.tbAWV.MinValue = new decimal(new int[] {
			1316134902,
			2328,
			0,
			-2147418112});
			this.tbAWV.Name = "tbAWV";
			this.tbAWV.Size = new System.Drawing.Size(128, 21);
			this.tbAWV.TabIndex = 3;
			this.tbAWV.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			//
			// label7
			//
			this.label7.Location = new System.Drawing.Point(8, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(170, 21);
			this.label7.TabIndex = 33;
			this.label7.Text = "AWV -  Meldegrenze";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(8, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(170, 21);
			this.label3.TabIndex = 32;
			this.label3.Text = "AWV -  Meldung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cbAWVMeldung
			//
			this.cbAWVMeldung.Location = new System.Drawing.Point(192, 48);
			this.cbAWVMeldung.Name = "cbAWVMeldung";
			this.cbAWVMeldung.Size = new System.Drawing.Size(13, 17);
			this.cbAWVMeldung.TabIndex = 2;
			//
			// ZahlVerkehrEinrichtung
			//
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(490, 400);
			this.Controls.Add(this.gbAusland);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.gbAllgemein);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ZahlVerkehrEinrichtung";
			this.Text = "Zahlungsverkehr-Einrichtung";
			this.gbAllgemein.ResumeLayout(false);
			this.gbAllgemein.PerformLayout();
			this.gbAusland.ResumeLayout(false);
			this.gbAusland.PerformLayout();
			this.ResumeLayout(false);
		}
		// end of InitializeComponent()

		public void MaskenLaden()
		{
			try
			{
				// Set before cbVZweckAutomatisch is assigned below, so the individual checks
				// loaded afterwards are the saved ones.
				isLoading = true;
				tbVorlauf.Value = aktZahlParameter.VorlaufTage;
				tbZahlRhythmus.Value = aktZahlParameter.Zahlrhythmus;
				cbVZweckAutomatisch.Checked = aktZahlParameter.VZweckAutomatisch;
				clbVZweck.SetItemChecked(0, aktZahlParameter.VZwKundenNr);
				clbVZweck.SetItemChecked(1, aktZahlParameter.VZwBelegNr);
				clbVZweck.SetItemChecked(2, aktZahlParameter.VZwBelegdatum);
				clbVZweck.SetItemChecked(3, aktZahlParameter.VZwBetrag);
				clbVZweck.SetItemChecked(4, aktZahlParameter.VZwSkonto);
				// Any Zahlvorschlag other than Faellig selects index 1.
				if(aktZahlParameter.Zahlvorschlag == Zahlvorschlag.Faellig)
				{
					this.cobZahlVorschlag.SelectedIndex = 0;
				}
				else
				{
					this.cobZahlVorschlag.SelectedIndex = 1;
				}
				if(aktZahlParameter.ImmerSkontoAbzug)
				{
					this.cobSkontoabzug.SelectedIndex = 0;
				}
				else
				{
					this.cobSkontoabzug.SelectedIndex = 1;
				}
				cbZusammenOP.Checked = aktZahlParameter.OPzusammenfassen;
				// Selects the saved currency by its key in the list the constructor filled.
				cobWährung.SetSelectedValueDBKey(DatabaseLibrary.Base.DatensatzToolkit.GetNullSafeID(aktZahlParameter.Währung));
				cbAWVMeldung.Checked = aktZahlParameter.AWVMeldung;
				tbAWV.Value = aktZahlParameter.AWVMeldegrenze;
				tbBundeslandnummer.Value = aktZahlParameter.Bundeslandnummer;
				tbFirmennummer.Value = aktZahlParameter.Firmennummer;
				isLoading = false;
			}
			catch(System.ApplicationException eR)
			{
				// Reset here too so the checkbox handler works after a failed load; controls
				// filled before the failure keep their new values.
				isLoading = false;
				WindowsControlLibrary.Misc.ZephirEvents.Notification(eR);
			}
		}
		// end of MaskenLaden()

		public bool Speichern()
		{
			// Returns false before any value is copied if a control fails validation, so
			// aktZahlParameter is unchanged.
			if(!WindowsControlLibrary.Misc.ZephirDialogHelper.ValidateAllControls(this)) return false;
			ZahlParameter.Kurs = this.tbKurs.Value;
			aktZahlParameter.OPzusammenfassen = cbZusammenOP.Checked;
			aktZahlParameter.VorlaufTage = tbVorlauf.Value;
			aktZahlParameter.Zahlrhythmus = tbZahlRhythmus.Value;
			aktZahlParameter.VZweckAutomatisch = cbVZweckAutomatisch.Checked;
			aktZahlParameter.VZwKundenNr = clbVZweck.GetItemChecked(0);
			aktZahlParameter.VZwBelegNr = clbVZweck.GetItemChecked(1);
			aktZahlParameter.VZwBelegdatum = clbVZweck.GetItemChecked(2);
			aktZahlParameter.VZwBetrag = clbVZweck.GetItemChecked(3);
			aktZahlParameter.VZwSkonto = clbVZweck.GetItemChecked(4);
			// Index 0 means always deduct; any other index, including -1 for no selection, stores
			// false.
			if(this.cobSkontoabzug.SelectedIndex == 0)
			{
				aktZahlParameter.ImmerSkontoAbzug = true;
			}
			else
			{
				aktZahlParameter.ImmerSkontoAbzug = false;
			}
			// Likewise index 0 stores Faellig and every other index stores Skonto.
			if(this.cobZahlVorschlag.SelectedIndex == 0)
			{
				aktZahlParameter.Zahlvorschlag = Zahlvorschlag.Faellig;
			}
			else
			{
				aktZahlParameter.Zahlvorschlag = Zahlvorschlag.Skonto;
			}
			aktZahlParameter.Währung = WährungsModul.Währung.GetByID(this.cobWährung.GetSelectedValueDBKey());
			aktZahlParameter.AWVMeldegrenze = this.tbAWV.Value;
			aktZahlParameter.AWVMeldung = this.cbAWVMeldung.Checked;
			aktZahlParameter.Bundeslandnummer = this.tbBundeslandnummer.Value;
			aktZahlParameter.Firmennummer = this.tbFirmennummer.Value;
			// Runs after all values are copied, so on failure aktZahlParameter already holds the
			// new values but Save is skipped. Example: AWV report checked, Bundeslandnummer 5,
			// Firmennummer 0 gives the notice, focus on Bundeslandnummer and false, which keeps
			// the dialog open.
			if(aktZahlParameter.AWVMeldung == true)
			{
				if(aktZahlParameter.Bundeslandnummer == 0 || aktZahlParameter.Firmennummer == 0)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Falls Meldedaten zu den Zahlungen an die Bundesbank weitergeleitet werden sollen\n" +
						"sind die Bundesland- und Firmennummer erforderlich."), Sprachtools.Translate("Achtung"));
					this.tbBundeslandnummer.Focus();
					return false;
				}
			}
			// Reached only after control validation and, when AWV reporting is on, both numbers
			// being non-zero.
			aktZahlParameter.Save();
			return true;
		}
		// end of Speichern()

		#endregion Methods 
	}
	// end of ZahlVerkehrEinrichtung
}
