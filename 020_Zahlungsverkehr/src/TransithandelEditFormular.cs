/*
 * Dialog for editing one transit-trade Meldedatensatz, with purchase fields in the left group box
 * and sale fields in the right one. The constructor keeps the user and the record, fills both
 * country combo boxes from the Land table, then MaskenLaden copies the record into the controls.
 * Picking a country afterwards writes that country's KurzZeichen into the matching code box, and
 * the three radio buttons decide which sale fields can be edited. Closing with OK runs Speichern,
 * which validates the fields, writes them back and saves; if that fails, the dialog stays open.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using System.ComponentModel;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Stammdaten.Länder;
using BuchungModul;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Dialog zum Bearbeiten eines Meldedatensatzes für Transithandel.
	/// </summary>
	public class TransithandelEditFormular : ZephirBaseDialog
	{
		private System.ComponentModel.IContainer components;
		protected Button buAbbrechen;
		protected Button buOK;
		public ZephirLabel label19;
		private ZephirLabel label6;
		private ZephirTextBox tbWarenbezeichnung;
		private GroupBox gbEinkauf;
		private IntegerTextBox tbKapitelNrEinkauf;
		public EditableComboBox cobEinkaufsland;
		public ZephirLabel label1;
		private ZephirTextBox tbLändercodeE;
		public ZephirLabel label2;
		private DecimalTextBox tbEinkaufspreis;
		private RadioButton raAnGebietsansässige;
		private RadioButton raAnGebietsfremde;
		private RadioButton raLagerAusland;
		private GroupBox gbVerkauf;
		private DecimalTextBox tbVerkaufspreis;
		public ZephirLabel label4;
		private ZephirTextBox tbLändercodeV;
		public EditableComboBox cobKäuferland;
		public ZephirLabel label5;
		private IntegerTextBox tbKapitelNrVerkauf;
		private ZephirLabel label7;
		private ZephirTextBox tbWarenbezVerkauf;
		public ZephirLabel label8;
		private ZephirDatePicker dateFälligkeit;
		public ZephirLabel label9;
		public ZephirLabel label10;
		private ZephirTextBox tbErgänzung;
		/// <summary>
		/// Record being edited. It stays null with the parameterless constructor, and then the
		/// radio handler returns at once.
		/// </summary>
		private Meldedatensatz datensatz;
		/// <summary>
		/// True only while MaskenLaden runs. It keeps the combo box handlers from replacing the
		/// stored country codes in case setting a combo's text changes its selection.
		/// </summary>
		private bool isLoading;
		private User user;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.buAbbrechen = new System.Windows.Forms.Button();
      this.buOK = new System.Windows.Forms.Button();
      this.gbEinkauf = new System.Windows.Forms.GroupBox();
      this.raLagerAusland = new System.Windows.Forms.RadioButton();
      this.raAnGebietsfremde = new System.Windows.Forms.RadioButton();
      this.raAnGebietsansässige = new System.Windows.Forms.RadioButton();
      this.tbEinkaufspreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbLändercodeE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.cobEinkaufsland = new WindowsControlLibrary.SpecialControls.EditableComboBox();
      this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbKapitelNrEinkauf = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.tbWarenbezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.gbVerkauf = new System.Windows.Forms.GroupBox();
      this.tbErgänzung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.dateFälligkeit = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
      this.tbWarenbezVerkauf = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbVerkaufspreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
      this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbLändercodeV = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.cobKäuferland = new WindowsControlLibrary.SpecialControls.EditableComboBox();
      this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbKapitelNrVerkauf = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
      this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.gbEinkauf.SuspendLayout();
      this.gbVerkauf.SuspendLayout();
      this.SuspendLayout();
      // 
      // buAbbrechen
      // 
      this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buAbbrechen.Location = new System.Drawing.Point(360, 248);
      this.buAbbrechen.Name = "buAbbrechen";
      this.buAbbrechen.Size = new System.Drawing.Size(106, 26);
      this.buAbbrechen.TabIndex = 3;
      this.buAbbrechen.Text = "Abbrechen";
      // 
      // buOK
      // 
      this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buOK.Location = new System.Drawing.Point(240, 248);
      this.buOK.Name = "buOK";
      this.buOK.Size = new System.Drawing.Size(106, 26);
      this.buOK.TabIndex = 2;
      this.buOK.Text = "OK";
      // 
      // gbEinkauf
      // 
      this.gbEinkauf.Controls.Add(this.raLagerAusland);
      this.gbEinkauf.Controls.Add(this.raAnGebietsfremde);
      this.gbEinkauf.Controls.Add(this.raAnGebietsansässige);
      this.gbEinkauf.Controls.Add(this.tbEinkaufspreis);
      this.gbEinkauf.Controls.Add(this.label2);
      this.gbEinkauf.Controls.Add(this.tbLändercodeE);
      this.gbEinkauf.Controls.Add(this.cobEinkaufsland);
      this.gbEinkauf.Controls.Add(this.label1);
      this.gbEinkauf.Controls.Add(this.tbKapitelNrEinkauf);
      this.gbEinkauf.Controls.Add(this.tbWarenbezeichnung);
      this.gbEinkauf.Controls.Add(this.label6);
      this.gbEinkauf.Controls.Add(this.label19);
      this.gbEinkauf.Location = new System.Drawing.Point(0, 0);
      this.gbEinkauf.Name = "gbEinkauf";
      this.gbEinkauf.Size = new System.Drawing.Size(352, 240);
      this.gbEinkauf.TabIndex = 0;
      this.gbEinkauf.TabStop = false;
      this.gbEinkauf.Text = "Einkauf";
      // 
      // raLagerAusland
      // 
      this.raLagerAusland.Location = new System.Drawing.Point(8, 208);
      this.raLagerAusland.Name = "raLagerAusland";
      this.raLagerAusland.Size = new System.Drawing.Size(338, 24);
      this.raLagerAusland.TabIndex = 8;
      this.raLagerAusland.Text = "Unverkauft auf Lager im Ausland";
      this.raLagerAusland.CheckedChanged += new System.EventHandler(this.raAnGebietsfremde_CheckedChanged);
      // 
      // raAnGebietsfremde
      // 
      this.raAnGebietsfremde.Location = new System.Drawing.Point(8, 144);
      this.raAnGebietsfremde.Name = "raAnGebietsfremde";
      this.raAnGebietsfremde.Size = new System.Drawing.Size(338, 24);
      this.raAnGebietsfremde.TabIndex = 5;
      this.raAnGebietsfremde.Text = "Verkauf der Transithandelsware an Gebietsfremde";
      this.raAnGebietsfremde.CheckedChanged += new System.EventHandler(this.raAnGebietsfremde_CheckedChanged);
      // 
      // raAnGebietsansässige
      // 
      this.raAnGebietsansässige.Location = new System.Drawing.Point(8, 176);
      this.raAnGebietsansässige.Name = "raAnGebietsansässige";
      this.raAnGebietsansässige.Size = new System.Drawing.Size(336, 24);
      this.raAnGebietsansässige.TabIndex = 6;
      this.raAnGebietsansässige.Text = "Verkauf der Transithandelsware an Gebietsansässige ";
      this.raAnGebietsansässige.CheckedChanged += new System.EventHandler(this.raAnGebietsfremde_CheckedChanged);
      // 
      // tbEinkaufspreis
      // 
      this.tbEinkaufspreis.Location = new System.Drawing.Point(128, 112);
      this.tbEinkaufspreis.MaxValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              65536});
      this.tbEinkaufspreis.MinValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              -2147418112});
      this.tbEinkaufspreis.Name = "tbEinkaufspreis";
      this.tbEinkaufspreis.Size = new System.Drawing.Size(152, 21);
      this.tbEinkaufspreis.TabIndex = 4;
      this.tbEinkaufspreis.Value = new decimal(new int[] {
                                                           0,
                                                           0,
                                                           0,
                                                           0});
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(8, 112);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(112, 23);
      this.label2.TabIndex = 53;
      this.label2.Text = "Einkaufspreis";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbLändercodeE
      // 
      this.tbLändercodeE.Location = new System.Drawing.Point(296, 80);
      this.tbLändercodeE.Name = "tbLändercodeE";
      this.tbLändercodeE.Size = new System.Drawing.Size(32, 21);
      this.tbLändercodeE.TabIndex = 3;
      // 
      // cobEinkaufsland
      // 
      this.cobEinkaufsland.BackColor = System.Drawing.SystemColors.Window;
      this.cobEinkaufsland.ForeColor = System.Drawing.SystemColors.ControlText;
      this.cobEinkaufsland.FragenObHinzufügen = false;
      this.cobEinkaufsland.IsReadOnly = false;
      this.cobEinkaufsland.Location = new System.Drawing.Point(128, 80);
      this.cobEinkaufsland.MaxLength = 50;
      this.cobEinkaufsland.Name = "cobEinkaufsland";
      this.cobEinkaufsland.Size = new System.Drawing.Size(168, 23);
      this.cobEinkaufsland.Sorted = true;
      this.cobEinkaufsland.TabIndex = 2;
      this.cobEinkaufsland.Text = "Deutschland";
      this.cobEinkaufsland.SelectedIndexChanged += new System.EventHandler(this.cobEinkaufsland_SelectedIndexChanged);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(8, 80);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(112, 23);
      this.label1.TabIndex = 50;
      this.label1.Text = "Einkaufsland";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbKapitelNrEinkauf
      // 
      this.tbKapitelNrEinkauf.Location = new System.Drawing.Point(128, 48);
      this.tbKapitelNrEinkauf.MaxLength = 2;
      this.tbKapitelNrEinkauf.MaxValue = 99;
      this.tbKapitelNrEinkauf.MinValue = 0;
      this.tbKapitelNrEinkauf.Name = "tbKapitelNrEinkauf";
      this.tbKapitelNrEinkauf.Size = new System.Drawing.Size(48, 21);
      this.tbKapitelNrEinkauf.TabIndex = 1;
      // 
      // tbWarenbezeichnung
      // 
      this.tbWarenbezeichnung.BackColor = System.Drawing.SystemColors.Window;
      this.tbWarenbezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbWarenbezeichnung.Location = new System.Drawing.Point(128, 16);
      this.tbWarenbezeichnung.MaxLength = 27;
      this.tbWarenbezeichnung.Name = "tbWarenbezeichnung";
      this.tbWarenbezeichnung.Size = new System.Drawing.Size(200, 21);
      this.tbWarenbezeichnung.TabIndex = 0;
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(8, 48);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(120, 21);
      this.label6.TabIndex = 46;
      this.label6.Text = "Kapitel-Nr.";
      this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label19
      // 
      this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.label19.Location = new System.Drawing.Point(8, 16);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(112, 21);
      this.label19.TabIndex = 40;
      this.label19.Text = "Warenbezeichnung";
      this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gbVerkauf
      // 
      this.gbVerkauf.Controls.Add(this.tbErgänzung);
      this.gbVerkauf.Controls.Add(this.label10);
      this.gbVerkauf.Controls.Add(this.label9);
      this.gbVerkauf.Controls.Add(this.dateFälligkeit);
      this.gbVerkauf.Controls.Add(this.tbWarenbezVerkauf);
      this.gbVerkauf.Controls.Add(this.label8);
      this.gbVerkauf.Controls.Add(this.tbVerkaufspreis);
      this.gbVerkauf.Controls.Add(this.label4);
      this.gbVerkauf.Controls.Add(this.tbLändercodeV);
      this.gbVerkauf.Controls.Add(this.cobKäuferland);
      this.gbVerkauf.Controls.Add(this.label5);
      this.gbVerkauf.Controls.Add(this.tbKapitelNrVerkauf);
      this.gbVerkauf.Controls.Add(this.label7);
      this.gbVerkauf.Location = new System.Drawing.Point(352, 0);
      this.gbVerkauf.Name = "gbVerkauf";
      this.gbVerkauf.Size = new System.Drawing.Size(352, 240);
      this.gbVerkauf.TabIndex = 1;
      this.gbVerkauf.TabStop = false;
      this.gbVerkauf.Text = "Verkauf";
      // 
      // tbErgänzung
      // 
      this.tbErgänzung.BackColor = System.Drawing.SystemColors.Window;
      this.tbErgänzung.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbErgänzung.Location = new System.Drawing.Point(8, 208);
      this.tbErgänzung.MaxLength = 40;
      this.tbErgänzung.Name = "tbErgänzung";
      this.tbErgänzung.Size = new System.Drawing.Size(336, 21);
      this.tbErgänzung.TabIndex = 6;
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(8, 176);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(272, 24);
      this.label10.TabIndex = 81;
      this.label10.Text = "Name und Sitz des Nachkäufers";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(8, 144);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(136, 23);
      this.label9.TabIndex = 80;
      this.label9.Text = "Fälligkeit Verkaufserlös";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // dateFälligkeit
      // 
      this.dateFälligkeit.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
      this.dateFälligkeit.Location = new System.Drawing.Point(144, 144);
      this.dateFälligkeit.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
      this.dateFälligkeit.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
      this.dateFälligkeit.Name = "dateFälligkeit";
      this.dateFälligkeit.Size = new System.Drawing.Size(88, 24);
      this.dateFälligkeit.TabIndex = 5;
      // 
      // tbWarenbezVerkauf
      // 
      this.tbWarenbezVerkauf.BackColor = System.Drawing.SystemColors.Window;
      this.tbWarenbezVerkauf.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbWarenbezVerkauf.Location = new System.Drawing.Point(144, 16);
      this.tbWarenbezVerkauf.MaxLength = 27;
      this.tbWarenbezVerkauf.Name = "tbWarenbezVerkauf";
      this.tbWarenbezVerkauf.Size = new System.Drawing.Size(200, 21);
      this.tbWarenbezVerkauf.TabIndex = 0;
      // 
      // label8
      // 
      this.label8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
      this.label8.Location = new System.Drawing.Point(8, 16);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(112, 21);
      this.label8.TabIndex = 76;
      this.label8.Text = "Warenbezeichnung";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbVerkaufspreis
      // 
      this.tbVerkaufspreis.Location = new System.Drawing.Point(144, 112);
      this.tbVerkaufspreis.MaxValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              65536});
      this.tbVerkaufspreis.MinValue = new decimal(new int[] {
                                                              1316134902,
                                                              2328,
                                                              0,
                                                              -2147418112});
      this.tbVerkaufspreis.Name = "tbVerkaufspreis";
      this.tbVerkaufspreis.Size = new System.Drawing.Size(152, 21);
      this.tbVerkaufspreis.TabIndex = 4;
      this.tbVerkaufspreis.Value = new decimal(new int[] {
                                                           0,
                                                           0,
                                                           0,
                                                           0});
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(8, 112);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(112, 23);
      this.label4.TabIndex = 73;
      this.label4.Text = "Verkaufspreis";
      this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbLändercodeV
      // 
      this.tbLändercodeV.Location = new System.Drawing.Point(312, 80);
      this.tbLändercodeV.Name = "tbLändercodeV";
      this.tbLändercodeV.Size = new System.Drawing.Size(32, 21);
      this.tbLändercodeV.TabIndex = 3;
      // 
      // cobKäuferland
      // 
      this.cobKäuferland.BackColor = System.Drawing.SystemColors.Window;
      this.cobKäuferland.ForeColor = System.Drawing.SystemColors.ControlText;
      this.cobKäuferland.FragenObHinzufügen = false;
      this.cobKäuferland.IsReadOnly = false;
      this.cobKäuferland.Location = new System.Drawing.Point(144, 80);
      this.cobKäuferland.MaxLength = 50;
      this.cobKäuferland.Name = "cobKäuferland";
      this.cobKäuferland.Size = new System.Drawing.Size(168, 23);
      this.cobKäuferland.Sorted = true;
      this.cobKäuferland.TabIndex = 2;
      this.cobKäuferland.Text = "Deutschland";
      this.cobKäuferland.SelectedIndexChanged += new System.EventHandler(this.cobKäuferland_SelectedIndexChanged);
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(8, 80);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(112, 23);
      this.label5.TabIndex = 70;
      this.label5.Text = "Käuferland";
      this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbKapitelNrVerkauf
      // 
      this.tbKapitelNrVerkauf.Location = new System.Drawing.Point(144, 48);
      this.tbKapitelNrVerkauf.MaxLength = 2;
      this.tbKapitelNrVerkauf.MaxValue = 99;
      this.tbKapitelNrVerkauf.MinValue = 0;
      this.tbKapitelNrVerkauf.Name = "tbKapitelNrVerkauf";
      this.tbKapitelNrVerkauf.Size = new System.Drawing.Size(48, 21);
      this.tbKapitelNrVerkauf.TabIndex = 1;
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(8, 48);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(120, 21);
      this.label7.TabIndex = 68;
      this.label7.Text = "Kapitel-Nr.";
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // TransithandelEditFormular
      // 
      this.AcceptButton = this.buOK;
      this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      this.CancelButton = this.buAbbrechen;
      this.ClientSize = new System.Drawing.Size(706, 279);
      this.Controls.Add(this.gbVerkauf);
      this.Controls.Add(this.gbEinkauf);
      this.Controls.Add(this.buAbbrechen);
      this.Controls.Add(this.buOK);
      this.Name = "TransithandelEditFormular";
      this.Text = "Meldedatensatz für Transithandel";
      this.gbEinkauf.ResumeLayout(false);
      this.gbEinkauf.PerformLayout();
      this.gbVerkauf.ResumeLayout(false);
      this.gbVerkauf.PerformLayout();
      this.ResumeLayout(false);

    }
		#endregion


		/// <summary>
		/// Used by the designer. No record is set and MaskenLaden is not called, so the dialog
		/// shows only the designer defaults.
		/// </summary>
		public TransithandelEditFormular()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		
		public TransithandelEditFormular( User user, Meldedatensatz datensatz )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.user = user;
			this.datensatz = datensatz;
		
		
			// Both lists are filled before MaskenLaden, because loading assigns the stored country
			// names to these combo boxes' Text.
			cobEinkaufsland.SetContent("Land", user.Datenbankverbindung, "Land", "landID", "aLandname", "order by aLandname");
			cobKäuferland.SetContent("Land", user.Datenbankverbindung, "Land", "landID", "aLandname", "order by aLandname");
		
		
			MaskenLaden();
		}


		/// <summary>
		/// Füllt die Daten des Meldedatensatzes in die Ansicht
		/// </summary>
		public void MaskenLaden()
		{
			try
			{
				isLoading = true;

				cobEinkaufsland.Text = datensatz.Land1;
				tbLändercodeE.Text = datensatz.Länderschlüssel1;
				cobKäuferland.Text = datensatz.Land2;
				tbEinkaufspreis.Value = datensatz.Betrag;
				tbErgänzung.Text = datensatz.Angaben;
				tbKapitelNrEinkauf.Value = datensatz.KapitelNrE;
				tbKapitelNrVerkauf.Value = datensatz.KapitelNrV;
				tbVerkaufspreis.Value = datensatz.Verkaufspreis;
				tbWarenbezeichnung.Text = datensatz.BezeichnungE;
				tbWarenbezVerkauf.Text = datensatz.BezeichnungV;
				tbLändercodeV.Text = datensatz.Länderschlüssel2;
				dateFälligkeit.ZephirValue = datensatz.Fällig;

				// Checking a radio button fires raAnGebietsfremde_CheckedChanged, which isLoading
				// does not suppress. That handler reloads or clears the sale fields from the
				// record, so the sale fields end up following these three flags.
				raAnGebietsansässige.Checked = datensatz.VerkaufAnAnsaessige;
				raAnGebietsfremde.Checked = datensatz.VerkaufAnFremde;
				raLagerAusland.Checked = datensatz.LagerAusland;

				isLoading = false;
			}
			catch( ApplicationException exp )
			{
				ZephirEvents.Notification(exp);
				// The flag is reset here too, otherwise later country selections would no longer
				// update the code boxes. Fields set before the failing line stay loaded.
				isLoading = false;
			}
		}

	
		/// <summary>
		/// Speichert die Daten in den Datensatz
		/// </summary>
		public bool Speichern()
		{
			try
			{
				#region Prüfungen
				if( !ZephirDialogHelper.ValidateAllControls(gbEinkauf)
					|| !ZephirDialogHelper.ValidateAllControls(gbVerkauf) )
				{
					return false;
				}

				// The due date is required only for a sale to Gebietsfremde. In the other modes
				// the radio handler has already emptied and locked the date picker.
				if( dateFälligkeit.ZephirValue == null 
					&& raAnGebietsfremde.Checked )
				{
					ZephirEvents.Notification( Sprachtools.Translate("Bitte geben Sie das Fälligkeitsdatun ein!" ) );
					dateFälligkeit.Focus();
					return false;
				}
				#endregion

				// Every field is copied back before Save, including the sale fields the radio
				// handler emptied, so a record that is not a sale to Gebietsfremde is stored with
				// blank sale data.
				datensatz.VerkaufAnAnsaessige = raAnGebietsansässige.Checked;
				datensatz.VerkaufAnFremde = raAnGebietsfremde.Checked;
				datensatz.LagerAusland = raLagerAusland.Checked;

				datensatz.Land1 = cobEinkaufsland.Text;
				datensatz.Länderschlüssel1 = tbLändercodeE.Text;
				datensatz.Land2 = cobKäuferland.Text;
				datensatz.Betrag = tbEinkaufspreis.Value;
				datensatz.Angaben = tbErgänzung.Text;
				datensatz.KapitelNrE = tbKapitelNrEinkauf.Value;
				datensatz.KapitelNrV = tbKapitelNrVerkauf.Value;
				datensatz.Verkaufspreis = tbVerkaufspreis.Value;
				datensatz.BezeichnungE = tbWarenbezeichnung.Text;
				datensatz.BezeichnungV = tbWarenbezVerkauf.Text;
				datensatz.Länderschlüssel2 = tbLändercodeV.Text;
				datensatz.Fällig = FenvitoDate.From(dateFälligkeit.ZephirValue);

				// Any exception from validation, copying or Save is shown and returns false, which
				// makes OnClosing keep the dialog open.
				datensatz.Save();
				return true;
			}
			catch(Exception exp)
			{
				ZephirEvents.Notification(exp, Sprachtools.Translate("Achtung") );	
				return false;
			}
		}


		protected override void OnClosing( CancelEventArgs e )
		{
			// Only an OK close saves. Cancel closes without touching the record. A failed save
			// cancels the close so the user can correct the input.
			if( DialogResult == DialogResult.OK )
			{
				if( !Speichern() )
				{
					e.Cancel = true;
					return;
				}
			}

			base.OnClosing (e);
		}

    private void cobEinkaufsland_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( isLoading )
        return;

      // A valid key loads that Land and copies its KurzZeichen into the code box. An invalid key,
      // for example from text typed without a list match, leaves the code box unchanged.
      int id = cobEinkaufsland.GetSelectedValueDBKey();
      if( DatensatzToolkit.IsValidID( id ) )
      {
        Land land = new Land( id );
        tbLändercodeE.Text = land.KurzZeichen;
      }
    }

    private void cobKäuferland_SelectedIndexChanged( object sender, EventArgs e )
    {
      if( isLoading )
        return;

      // Same lookup as for the purchase country, but it fills the sale-side code box.
      int id = cobKäuferland.GetSelectedValueDBKey();
      if( DatensatzToolkit.IsValidID( id ) )
      {
        Land land = new Land( id );
        tbLändercodeV.Text = land.KurzZeichen;
      }
    }

    /// <summary>
    /// Shared by all three radio buttons. Switching the choice fires it once for the button being
    /// unchecked and once for the new one, and the last call sets the final state. Restored values
    /// come from the record, so unsaved edits to the sale fields are lost on each switch.
    /// </summary>
    private void raAnGebietsfremde_CheckedChanged( object sender, EventArgs e )
    {
      if( datensatz == null )
        return;

      #region Felder für Verkäuferangaben
      if( raAnGebietsfremde.Checked )
      {
        this.cobKäuferland.Text = datensatz.Land2;
        // Ergänzung is emptied and locked for a sale to Gebietsfremde. It is editable and
        // prefilled from Angaben only for a sale to Gebietsansässige.
        this.tbErgänzung.Text = "";
        this.tbKapitelNrVerkauf.Value = datensatz.KapitelNrV;
        this.tbVerkaufspreis.Value = datensatz.Verkaufspreis;
        this.tbWarenbezVerkauf.Text = datensatz.BezeichnungV;
        this.tbLändercodeV.Text = datensatz.Länderschlüssel2;
        this.dateFälligkeit.ZephirValue = datensatz.Fällig;

        this.cobKäuferland.Protected = false;
        this.tbErgänzung.Protected = true;
        this.tbKapitelNrVerkauf.Protected = false;
        this.tbVerkaufspreis.Protected = false;
        this.tbWarenbezVerkauf.Protected = false;
        this.tbLändercodeV.Protected = false;
        this.dateFälligkeit.Protected = false;
      }
      else
      {
        this.cobKäuferland.Text = "";
        // Example: choosing Gebietsansässige clears and locks all sale fields but unlocks
        // Ergänzung with the stored Angaben. Choosing Lager Ausland locks Ergänzung as well, with
        // empty text.
        this.tbErgänzung.Text = raAnGebietsansässige.Checked ? datensatz.Angaben : "";
        this.tbKapitelNrVerkauf.Text = "";
        this.tbVerkaufspreis.Value = 0;
        this.tbWarenbezVerkauf.Text = "";
        this.tbLändercodeV.Text = "";
        this.dateFälligkeit.ZephirValue = null;
        
        this.cobKäuferland.Protected = true;
        this.tbErgänzung.Protected = !raAnGebietsansässige.Checked;
        this.tbKapitelNrVerkauf.Protected = true;
        this.tbVerkaufspreis.Protected = true;
        this.tbWarenbezVerkauf.Protected = true;
        this.tbLändercodeV.Protected = true;
        this.dateFälligkeit.Protected = true;
      }
      #endregion
    }
  }
}
