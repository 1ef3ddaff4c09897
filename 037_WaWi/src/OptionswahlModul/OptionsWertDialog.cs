/*
 * Edits one GlobalerWert in a dialog. The constructor copies its fields into the controls, and
 * OnLoad hands the same object to the surcharge control. Closing with OK validates the inputs,
 * writes them back into the shared object, which the caller also sees, and saves it.
 */
namespace OptionswahlModul
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary.Globalization;
	using ArtikelModul;

	using DatabaseLibrary.Base;
	using StammdatenModul;

	public class OptionsWertDialog : WindowsControlLibrary.Base.ZephirDialog
	{
		private GlobalerWert globalerWert;
		private System.ComponentModel.IContainer components = null; // Benötigt für den Windows Form-Designer
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummer;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKürzel;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.SpecialControls.PictureHolder ucPictureHolder;
		private OWZuschlägeControl ucZuschläge;
		private System.Windows.Forms.GroupBox groupBox1;

		public OptionsWertDialog()
		{
			this.InitializeComponent();

			// Creating the dialog through this constructor is refused unless DesignMode reports
			// true.
			if (!DesignMode)
			{
				throw new System.InvalidOperationException(Sprachtools.Translate("DesignMode only."));
			}
		}

		public OptionsWertDialog(GlobalerWert gw)
		{ 
			if (gw == null)
			{
                throw new System.ArgumentNullException(Sprachtools.Translate("go"), Sprachtools.Translate("Es sollte ein \"globaler Wert\" übergeben werden."));
			}

			// The object is stored before InitializeComponent, but its values are copied only
			// afterwards, because the text boxes and picture holder exist only once
			// InitializeComponent has created them.
			globalerWert = gw;

			this.InitializeComponent();

			tbBezeichung.Text = globalerWert.Bezeichnung;
			tbNummer.Text = globalerWert.Nummer.Nummer;
			tbKürzel.Text = globalerWert.AddOn;
			tbBeschreibung.Text = globalerWert.Beschreibung;
			ucPictureHolder.ImageData = globalerWert.ImageData;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// The surcharge control is filled when the form loads, from the same GlobalerWert the
			// constructor received.
			ucZuschläge.Init(globalerWert);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Checks run only when closing with OK; the first failing check informs the user, sets
			// Cancel to keep the dialog open and returns, so later checks and the save are
			// skipped.
			if (this.DialogResult == DialogResult.OK)
			{
				if ((tbBezeichung.Text == String.Empty) || (tbBezeichung.Text == null))
				{
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung für den Optionswert an."));
					e.Cancel = true;
					return;
				}

				if ((tbKürzel.Text == String.Empty) || (tbKürzel.Text == null))
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Optionskürzel für den Optionswert an."));
					e.Cancel = true;
					return;
				}

				if ((tbNummer.Text == String.Empty) || (tbNummer.Text == null))
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie eine Nummer für den Optionswert an."));
					e.Cancel = true;
					return;
				}

				int stellen = globalerWert.Option.Stellen;

				// The short code must have exactly Stellen characters: with Stellen 3, "AB" and
				// "ABCD" are refused and "ABC" passes.
				if (tbKürzel.Text.Length != stellen)
				{
					MessageBox.Show(Sprachtools.Translate("Bitte geben Sie ein Optionskürzel mit {0} Stellen für den Optionswert an.", new object[] { stellen }));
					e.Cancel = true;
					return;
				}

				// Values are written back only after every check has passed, so a refused close
				// leaves the object unchanged.
				globalerWert.Nummer.Nummer = tbNummer.Text;
				globalerWert.Bezeichnung = tbBezeichung.Text;
				globalerWert.AddOn = tbKürzel.Text;
				globalerWert.Beschreibung = tbBeschreibung.Text;
				globalerWert.ImageData = ucPictureHolder.ImageData;
				
				{
					// Each price-list slot takes the control's value at the same index; the loop
					// runs to Preisliste.Length, so the control must answer every index below it.
					for (int zNr = 0; zNr < globalerWert.Preisliste.Length; zNr++)
					{
						globalerWert.Preisliste[zNr] = ucZuschläge[zNr];
					}
				}
				
				globalerWert.IsProzent = ucZuschläge.IsProzent;

				try
				{
					globalerWert.Save();
				}
				catch(ZephirDuplicateEntryException ex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
			}

			base.OnClosing (e);
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKürzel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucPictureHolder = new WindowsControlLibrary.SpecialControls.PictureHolder();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZuschläge = new OptionswahlModul.OWZuschlägeControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Bezeichnung";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Nummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Kürzel";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 23);
			this.label4.TabIndex = 5;
			this.label4.Text = "Beschreibung";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichung
			// 
			this.tbBezeichung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichung.Location = new System.Drawing.Point(104, 24);
			this.tbBezeichung.Name = "tbBezeichung";
			this.tbBezeichung.Size = new System.Drawing.Size(392, 21);
			this.tbBezeichung.TabIndex = 6;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(104, 56);
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(136, 21);
			this.tbNummer.TabIndex = 7;
			// 
			// tbKürzel
			// 
			this.tbKürzel.BackColor = System.Drawing.SystemColors.Window;
			this.tbKürzel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKürzel.Location = new System.Drawing.Point(104, 88);
			this.tbKürzel.Name = "tbKürzel";
			this.tbKürzel.Size = new System.Drawing.Size(136, 21);
			this.tbKürzel.TabIndex = 8;
			// 
			// tbBeschreibung
			// 
			this.tbBeschreibung.AcceptsReturn = true;
			this.tbBeschreibung.AcceptsTab = true;
			this.tbBeschreibung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeschreibung.Location = new System.Drawing.Point(104, 128);
			this.tbBeschreibung.MaxLength = 65000;
			this.tbBeschreibung.Multiline = true;
			this.tbBeschreibung.Name = "tbBeschreibung";
			this.tbBeschreibung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbBeschreibung.Size = new System.Drawing.Size(392, 128);
			this.tbBeschreibung.TabIndex = 9;
			// 
			// ucPictureHolder
			// 
			this.ucPictureHolder.BackColor = System.Drawing.SystemColors.Window;
			this.ucPictureHolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ucPictureHolder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ucPictureHolder.ImageData = null;
			this.ucPictureHolder.Location = new System.Drawing.Point(288, 56);
			this.ucPictureHolder.Name = "ucPictureHolder";
			this.ucPictureHolder.Protected = false;
			this.ucPictureHolder.Size = new System.Drawing.Size(56, 56);
			this.ucPictureHolder.TabIndex = 10;
			this.ucPictureHolder.Title = "Bild";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(248, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(32, 23);
			this.label5.TabIndex = 11;
			this.label5.Text = "Bild";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 264);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 23);
			this.label6.TabIndex = 12;
			this.label6.Text = "Zuschläge";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucZuschläge
			// 
			this.ucZuschläge.Location = new System.Drawing.Point(104, 264);
			this.ucZuschläge.Name = "ucZuschläge";
			this.ucZuschläge.Size = new System.Drawing.Size(208, 160);
			this.ucZuschläge.TabIndex = 13;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ucPictureHolder);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.tbKürzel);
			this.groupBox1.Controls.Add(this.ucZuschläge);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.tbNummer);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.tbBezeichung);
			this.groupBox1.Controls.Add(this.tbBeschreibung);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(504, 432);
			this.groupBox1.TabIndex = 14;
			this.groupBox1.TabStop = false;
			// 
			// OptionsWertDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(522, 479);
			this.Controls.Add(this.groupBox1);
			this.Name = "OptionsWertDialog";
			this.Text = "Optionswert";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
