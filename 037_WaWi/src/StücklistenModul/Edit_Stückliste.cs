/*
 * A dialog for one StücklistenPosition: the constructor copies the position's values into the
 * fields, the Validating handlers keep quantity, unit price, discount and total price consistent
 * with each other, and buOK_Click writes the changed values back into the same object. buEditieren
 * opens the underlying Stückliste in an Edit_Form, then reloads its prices from the database and
 * recomputes the total. The discount field's Tag is a dirty flag: dtbRabatt_TextChanged sets it,
 * and every recalculation clears it.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;


namespace StücklistenModul
{
	/// <summary>
	/// Zusammenfassung für Edit_Stückliste.
	/// </summary>
	public class Edit_Stückliste : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel Rabatt;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobEinheit;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buEditieren;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.ErrorProvider errorProvider1;
	
		public WindowsControlLibrary.BaseControls.ZephirTextBox ztbStücklnummer;
		public WindowsControlLibrary.BaseControls.ZephirTextBox ztbBezeichnung;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEinkaufspreis;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbMenge;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbRabatt;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbGesamtpreis;
		public WindowsControlLibrary.SpecialControls.DecimalTextBox dtbEinzelpreis;

		/// <summary>
		/// The position passed in by the caller; OK writes into this object directly, so the caller
		/// sees the edits through its own reference.
		/// </summary>
		StücklistenPosition stklstpos;
		User user;
		DB_Connection dbConn;
		/// <summary>
		/// Becomes true once the nested Edit_Form returns OK; the caller can read it after the
		/// dialog closes.
		/// </summary>
		public bool bEditiert = false;

		#region Vom Windows Form-Designer generierter Code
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Stückliste));
			this.ztbStücklnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ztbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dtbEinkaufspreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dtbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbRabatt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbGesamtpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dtbEinzelpreis = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.Rabatt = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobEinheit = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buEditieren = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// ztbStücklnummer
			// 
			this.ztbStücklnummer.BackColor = System.Drawing.Color.Beige;
			this.ztbStücklnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbStücklnummer.Location = new System.Drawing.Point(72, 8);
			this.ztbStücklnummer.Name = "ztbStücklnummer";
			this.ztbStücklnummer.Protected = true;
			this.ztbStücklnummer.ReadOnly = true;
			this.ztbStücklnummer.Size = new System.Drawing.Size(104, 21);
			this.ztbStücklnummer.TabIndex = 69;
			this.ztbStücklnummer.TabStop = false;
			// 
			// ztbBezeichnung
			// 
			this.ztbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.ztbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ztbBezeichnung.Location = new System.Drawing.Point(272, 8);
			this.ztbBezeichnung.Name = "ztbBezeichnung";
			this.ztbBezeichnung.Size = new System.Drawing.Size(320, 21);
			this.ztbBezeichnung.TabIndex = 8;
			// 
			// dtbEinkaufspreis
			// 
			this.dtbEinkaufspreis.BackColor = System.Drawing.Color.Beige;
			this.dtbEinkaufspreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEinkaufspreis.Format = "F2";
			this.dtbEinkaufspreis.Location = new System.Drawing.Point(272, 80);
			this.dtbEinkaufspreis.MaxValue = new Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   0});
			this.dtbEinkaufspreis.MinValue = new Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   -2147483648});
			this.dtbEinkaufspreis.Name = "dtbEinkaufspreis";
			this.dtbEinkaufspreis.Protected = true;
			this.dtbEinkaufspreis.ReadOnly = true;
			this.dtbEinkaufspreis.Size = new System.Drawing.Size(104, 21);
			this.dtbEinkaufspreis.TabIndex = 82;
			this.dtbEinkaufspreis.TabStop = false;
			this.dtbEinkaufspreis.Value = new Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label25
			// 
			this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label25.Location = new System.Drawing.Point(376, 80);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(32, 19);
			this.label25.TabIndex = 124;
			this.label25.Text = "€";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label23.Location = new System.Drawing.Point(376, 56);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(36, 19);
			this.label23.TabIndex = 122;
			this.label23.Text = "€";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(592, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(16, 20);
			this.label22.TabIndex = 121;
			this.label22.Text = "%";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dtbMenge
			// 
			this.dtbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.dtbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbMenge.Format = "N0";
			this.dtbMenge.Location = new System.Drawing.Point(72, 56);
			this.dtbMenge.MaxValue = new Decimal(new int[] {
															   999999999,
															   0,
															   0,
															   0});
			this.dtbMenge.MinValue = new Decimal(new int[] {
															   999999999,
															   0,
															   0,
															   -2147483648});
			this.dtbMenge.Name = "dtbMenge";
			this.dtbMenge.Size = new System.Drawing.Size(104, 21);
			this.dtbMenge.TabIndex = 0;
			this.dtbMenge.Value = new Decimal(new int[] {
															0,
															0,
															0,
															0});
			this.dtbMenge.Validating += new System.ComponentModel.CancelEventHandler(this.tbMenge_Validating);
			// 
			// dtbRabatt
			// 
			this.dtbRabatt.BackColor = System.Drawing.SystemColors.Window;
			this.dtbRabatt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbRabatt.Format = "F3";
			this.dtbRabatt.Location = new System.Drawing.Point(488, 56);
			this.dtbRabatt.MaxValue = new Decimal(new int[] {
																100,
																0,
																0,
																0});
			this.dtbRabatt.MinValue = new Decimal(new int[] {
																1000,
																0,
																0,
																-2147483648});
			this.dtbRabatt.Name = "dtbRabatt";
			this.dtbRabatt.Size = new System.Drawing.Size(104, 21);
			this.dtbRabatt.TabIndex = 2;
			this.dtbRabatt.Value = new Decimal(new int[] {
															 0,
															 0,
															 0,
															 196608});
			this.dtbRabatt.TextChanged += new System.EventHandler(this.dtbRabatt_TextChanged);
			this.dtbRabatt.Validating += new System.ComponentModel.CancelEventHandler(this.dtbRabatt_Validating);
			// 
			// dtbGesamtpreis
			// 
			this.dtbGesamtpreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbGesamtpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbGesamtpreis.Format = "F2";
			this.dtbGesamtpreis.Location = new System.Drawing.Point(488, 80);
			this.dtbGesamtpreis.MaxValue = new Decimal(new int[] {
																	 999999999,
																	 0,
																	 0,
																	 0});
			this.dtbGesamtpreis.MinValue = new Decimal(new int[] {
																	 999999999,
																	 0,
																	 0,
																	 -2147483648});
			this.dtbGesamtpreis.Name = "dtbGesamtpreis";
			this.dtbGesamtpreis.Size = new System.Drawing.Size(104, 21);
			this.dtbGesamtpreis.TabIndex = 3;
			this.dtbGesamtpreis.Value = new Decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			this.dtbGesamtpreis.Validating += new System.ComponentModel.CancelEventHandler(this.dtbGesamtpreis_Validating);
			// 
			// dtbEinzelpreis
			// 
			this.dtbEinzelpreis.BackColor = System.Drawing.SystemColors.Window;
			this.dtbEinzelpreis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dtbEinzelpreis.Format = "F2";
			this.dtbEinzelpreis.Location = new System.Drawing.Point(272, 56);
			this.dtbEinzelpreis.MaxValue = new Decimal(new int[] {
																	 999999999,
																	 0,
																	 0,
																	 0});
			this.dtbEinzelpreis.MinValue = new Decimal(new int[] {
																	 999999999,
																	 0,
																	 0,
																	 -2147483648});
			this.dtbEinzelpreis.Name = "dtbEinzelpreis";
			this.dtbEinzelpreis.Size = new System.Drawing.Size(104, 21);
			this.dtbEinzelpreis.TabIndex = 1;
			this.dtbEinzelpreis.Value = new Decimal(new int[] {
																  0,
																  0,
																  0,
																  131072});
			this.dtbEinzelpreis.Validating += new System.ComponentModel.CancelEventHandler(this.tbEinzelpreis_Validating);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(183, 80);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(85, 21);
			this.label8.TabIndex = 106;
			this.label8.Text = "Einkaufspreis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(402, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(82, 20);
			this.label7.TabIndex = 101;
			this.label7.Text = "Gesamtpreis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Rabatt
			// 
			this.Rabatt.Location = new System.Drawing.Point(436, 56);
			this.Rabatt.Name = "Rabatt";
			this.Rabatt.Size = new System.Drawing.Size(47, 20);
			this.Rabatt.TabIndex = 98;
			this.Rabatt.Text = "Rabatt";
			this.Rabatt.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(196, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 20);
			this.label6.TabIndex = 95;
			this.label6.Text = "Einzelpreis";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 20);
			this.label4.TabIndex = 90;
			this.label4.Text = "Menge";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(183, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 20);
			this.label3.TabIndex = 75;
			this.label3.Text = "Bezeichnung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(2, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 20);
			this.label2.TabIndex = 72;
			this.label2.Text = "Stückl-Nr.";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label9.Location = new System.Drawing.Point(592, 80);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 19);
			this.label9.TabIndex = 128;
			this.label9.Text = "€";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobEinheit
			// 
			this.cobEinheit.BackColor = System.Drawing.Color.Beige;
			this.cobEinheit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobEinheit.IsReadOnly = false;
			this.cobEinheit.Location = new System.Drawing.Point(72, 80);
			this.cobEinheit.Name = "cobEinheit";
			this.cobEinheit.Protected = true;
			this.cobEinheit.Size = new System.Drawing.Size(104, 23);
			this.cobEinheit.Sorted = true;
			this.cobEinheit.TabIndex = 7;
			this.cobEinheit.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 20);
			this.label1.TabIndex = 130;
			this.label1.Text = "Einheit";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(432, 120);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(75, 24);
			this.buOK.TabIndex = 4;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buEditieren
			// 
			this.buEditieren.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buEditieren.Location = new System.Drawing.Point(272, 120);
			this.buEditieren.Name = "buEditieren";
			this.buEditieren.Size = new System.Drawing.Size(128, 24);
			this.buEditieren.TabIndex = 6;
			this.buEditieren.Text = "Stückliste Editieren";
			this.buEditieren.Click += new System.EventHandler(this.buEditieren_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(517, 120);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(75, 24);
			this.buAbbrechen.TabIndex = 5;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// Edit_Stückliste
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(626, 159);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buEditieren);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cobEinheit);
			this.Controls.Add(this.ztbStücklnummer);
			this.Controls.Add(this.ztbBezeichnung);
			this.Controls.Add(this.dtbEinkaufspreis);
			this.Controls.Add(this.dtbMenge);
			this.Controls.Add(this.dtbRabatt);
			this.Controls.Add(this.dtbGesamtpreis);
			this.Controls.Add(this.dtbEinzelpreis);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label25);
			this.Controls.Add(this.label23);
			this.Controls.Add(this.label22);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.Rabatt);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Edit_Stückliste";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Stückliste: Stückliste";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public Edit_Stückliste(User user, StücklistenPosition stklstpos)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			this.user = user;
			this.stklstpos = stklstpos;

			dbConn = user.Datenbankverbindung;

			cobEinheit.SetContent("Einheit", dbConn, "Einheit", "EinheitID", "aBez");

			// Designer formats are replaced by the configured decimal places, e.g. a setting of 2
			// gives "N2".
			ZephirEinrichtung z = ZephirEinrichtung.GetEinrichtung();
			string wfrm = "N" + z.WährungsangabenNKS;
			dtbMenge.Format = "N" + z.MengenangabenNKS;
			dtbEinkaufspreis.Format = wfrm;
			dtbEinzelpreis.Format = wfrm;
			dtbGesamtpreis.Format = wfrm;

			ztbStücklnummer.Text = stklstpos.Artikelnummer;
			ztbBezeichnung.Text = stklstpos.Bezeichnung;
			dtbEinzelpreis.Value = stklstpos.Einzelpreis;
			dtbGesamtpreis.Value = stklstpos.Gesamtpreis;
			dtbEinkaufspreis.Value = stklstpos.EkPreis;
			dtbMenge.Value = stklstpos.Menge;
			dtbRabatt.Value = stklstpos.Rabatt;
			// Cleared after Value is set, so a TextChanged raised while loading does not count as
			// a user edit, and the bool cast in dtbRabatt_Validating gets a value.
			dtbRabatt.Tag = false;
			cobEinheit.Text = stklstpos.Einheit;
			cobEinheit.SelectionLength = 0;
		}

		private void buEditieren_Click(object sender, System.EventArgs e)
		{
			Stückliste stkl = Stückliste.Find_Org_Stüli(user, stklstpos.ArtikelID, stklstpos.Artikelnummer);

			try
			{
				// If another user holds edit mode, EditmodeFailedException is caught below and the
				// editor is not opened; if QueryEditmode returns false, Load is skipped but the
				// editor still opens.
				if (stkl.QueryEditmode())
				{
					stkl.Load();
				}
			}
			catch (EditmodeFailedException eme)
			{
				MessageBox.Show(Sprachtools.Translate("Die Stückliste '{0}' wird bereits vom Benutzer '{1}' bearbeitet.", stkl.SL_Nummer, eme.User.Username), Sprachtools.Translate(" Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			using (Edit_Form edit_stkl = new Edit_Form(user, stkl, false))
			{
				if (edit_stkl.ShowDialog() == DialogResult.OK)
				{
					bEditiert = true;
					// Once the nested edit is confirmed, Cancel is disabled.
					buAbbrechen.Enabled = false;
					// Reads the stored prices of the edited list; the description is taken only if
					// the field is empty, so a user-entered one is kept.
					DataReaderEx reader = dbConn.getResultReaderEx("SELECT fpEKpreis,fpNetto,aBezeichnung FROM stuecklisten WHERE StuecklistenID=" + stkl.SL_ID);
					while (reader.Read())
					{
						stklstpos.Einzelpreis = reader.GetDecimal("fpNetto");
						stklstpos.EkPreis = reader.GetDecimal("fpEKpreis");
						if (ztbBezeichnung.Text == "")
						{
							ztbBezeichnung.Text = reader.GetString("aBezeichnung");
						}
					}
					reader.Close();
					dtbEinzelpreis.Value = stklstpos.Einzelpreis;
					dtbEinkaufspreis.Value = stklstpos.EkPreis;
					// Example: unit price 12.50 and quantity 4 give 50; a 10 percent discount
					// gives 50 - 5 = 45.00, rounded to 2 places.
					decimal gs = stklstpos.Einzelpreis*dtbMenge.Value;
					if (dtbRabatt.Value == 0)
					{
						dtbGesamtpreis.Value = gs;
					}
					else
					{
						dtbGesamtpreis.Value = FMath.Round(gs - (gs / 100 * dtbRabatt.Value), 2);
					}
				}
			}
		}

		private void tbMenge_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			gPreisBerechnung(true);
		}

		/// <summary>
		/// A zero unit price is derived backwards from total, discount and quantity; a quantity of
		/// 0 or a discount of 100 leaves it 0. Any other unit price recomputes the total instead.
		/// </summary>
		private void tbEinzelpreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (dtbEinzelpreis.Value == 0)
			{
				decimal ep = 0;
				if (dtbMenge.Value != 0)
				{
					if (dtbRabatt.Value == 0)
					{
						ep = dtbGesamtpreis.Value / dtbMenge.Value;
					}
					else
					{
						// Example: total 45.00, discount 10, quantity 5 gives 45 / 0.9 / 5 = 10.00
						// before rounding.
						if (dtbRabatt.Value != 100)
							ep = (dtbGesamtpreis.Value / (1 - dtbRabatt.Value / 100)) / dtbMenge.Value;
					}
				}
				dtbEinzelpreis.Value = FMath.Round_1c(ep);
			}
			else
			{
				dtbGesamtpreis.Value = Stückliste.sCalcGsPreis(dtbEinzelpreis.Value, 1, dtbMenge.Value, dtbRabatt.Value);
			}
			ValidateEzPreis_Rabatt();
		}

		private void dtbGesamtpreis_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			ValidateEzPreis_Rabatt();
		}

		/// <summary>
		/// With bFull false, ValidateEzPreis_Rabatt is skipped. That step would overwrite the
		/// discount that dtbRabatt_Validating is applying.
		/// </summary>
		void gPreisBerechnung(bool bFull)
		{
			dtbGesamtpreis.Value = Stückliste.sCalcGsPreis(dtbEinzelpreis.Value, 1, dtbMenge.Value, dtbRabatt.Value);
			if (bFull)
			{
				ValidateEzPreis_Rabatt();
			}
		}

		/// <summary>
		/// With quantity 0, the total is forced to 0 and the discount to 0, because rab stays at
		/// its initial value. Otherwise sRecalcEzPr_Rabatt returns the unit price and writes the
		/// discount through the ref argument.
		/// </summary>
		void ValidateEzPreis_Rabatt()
		{
			decimal rab = 0;
			if (dtbMenge.Value == 0)
			{
				dtbGesamtpreis.Value = 0;
			}
			else
			{
				dtbEinzelpreis.Value = Stückliste.sRecalcEzPr_Rabatt(dtbEinzelpreis.Value, 1, dtbGesamtpreis.Value, dtbMenge.Value, ref rab);
			}
			dtbRabatt.Value = rab;
			// Cleared because the assignment above can raise TextChanged, which would mark the
			// discount as edited by the user.
			dtbRabatt.Tag = false;
		}

		/// <summary>
		/// buOK has DialogResult OK, so the form closes after this handler; only fields that differ
		/// from the position are written back.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (dtbMenge.Value != stklstpos.Menge)
			{
				stklstpos.Menge = dtbMenge.Value;
			}
			if (dtbEinzelpreis.Value != stklstpos.Einzelpreis)
			{
				stklstpos.Einzelpreis = dtbEinzelpreis.Value;
			}
			if (dtbGesamtpreis.Value != stklstpos.Gesamtpreis)
			{
				stklstpos.Gesamtpreis = dtbGesamtpreis.Value;
			}
			if (dtbRabatt.Value != stklstpos.Rabatt)
			{
				stklstpos.Rabatt = dtbRabatt.Value;
			}
			if (ztbBezeichnung.Text != stklstpos.Bezeichnung)
			{
				stklstpos.Bezeichnung = ztbBezeichnung.Text;
			}
			if (cobEinheit.Text != stklstpos.Einheit)
			{
				stklstpos.Einheit = cobEinheit.Text;
			}
		}

		/// <summary>
		/// Any text change sets the flag, including programmatic ones; callers that set Value clear
		/// it again afterwards.
		/// </summary>
		private void dtbRabatt_TextChanged(object sender, System.EventArgs e)
		{
			dtbRabatt.Tag = true;
		}

		/// <summary>
		/// Runs only if the discount text changed. It recomputes the total with the new discount,
		/// then replaces the discount with one derived from unit price, total and quantity. Any
		/// exception cancels validation, so focus stays in the field.
		/// </summary>
		private void dtbRabatt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ((bool)dtbRabatt.Tag)
			{
				try
				{
					gPreisBerechnung(false);
					dtbRabatt.Value = Stückliste.sCalcRabatt(dtbEinzelpreis.Value, 1, dtbGesamtpreis.Value, dtbMenge.Value);
					dtbRabatt.Tag = false;
				}
				catch (Exception)
				{
					e.Cancel = true;
				}
			}
		}
	}
}
