/*
 * Modal dialog that edits an ITextPosition's RTF text, format type, designation and print flags.
 * The constructor copies the position's values into the controls while isLoading is set, so the
 * combo box handler does not overwrite the designation during setup. On closing, unsaved RTF
 * changes trigger a save prompt. Values are written back only for an OK result on an unprotected
 * dialog whose RTF is shorter than SIZELIMIT; a text that is too large produces an error message
 * and a Cancel result. Geschützt locks every input and disables both the prompt and the
 * write-back.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary;

using BelegeModul;

using Textmodul;

namespace BelegeModul
{
#pragma warning disable 618
	public class PositionsTextDialog : WindowsControlLibrary.FenvitoBaseDialog
#pragma warning restore 618
	{
		private ITextPosition pos;
		private bool isLoading;
		private bool geschützt;
		/// <summary>
		/// Upper bound for the RTF string length: the connection's MaxPacketSize minus 128, e.g.
		/// 4096 gives 3968.
		/// </summary>
		int SIZELIMIT;

		#region Designer
#pragma warning disable 649
		private System.ComponentModel.IContainer components;
#pragma warning restore 649
		private FenvitoButton buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.TabPage tabAllgemein;
		private System.Windows.Forms.TabPage tabDruckoptionen;
		protected System.Windows.Forms.GroupBox groupBox2;
		private BelegeModul.DruckParameterControl ucArtikelDruckParameter;
		protected System.Windows.Forms.GroupBox groupBox1;
		private FenvitoComboBox cobDrucksteuerung;
		private FenvitoLabel label1;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoLabel label2;
		private FenvitoTabControl tabControl;
		private RichTextControl ucRtf;
		#endregion

		public PositionsTextDialog(ITextPosition pos, bool formattabZeigen)
		{
			InitializeComponent();
			SIZELIMIT = Benutzerverwaltung.User.Current.Datenbankverbindung.MaxPacketSize - 128;

			this.pos = pos;
			this.isLoading = true;

			this.ucRtf.FontVorgabe(SchriftartVoreinstellungen.BelegTextzeilen);

			// Outside edit mode the editor is read-only and the print control group is hidden;
			// OnClosing then writes back only the print flags.
			if (!this.pos.Beleg.Editiermodus)
			{
				this.ucRtf.Protected = true;                                // rtf im readonly
				this.groupBox1.Visible = false;
			}


			try
			{
				// RTF the control rejects leaves the editor empty and locked, so the stored text is kept.
				this.ucRtf.Rtf = pos.Rtf;
			}
			catch (ArgumentException)
			{
				this.ucRtf.Protected = true;
			}


			cobDrucksteuerung.Items.AddRange(FormatPositionsTyp.GetValues());
			this.ucArtikelDruckParameter.FillTextDruckAnsicht();
			// Set after AddRange, so the position's current type can be selected from the filled
			// list.
			cobDrucksteuerung.SelectedItem = this.pos.FormatPositionsTyp;
			this.ucArtikelDruckParameter.Flags = (int)this.pos.ArtikelDruckAnsicht;
			this.tbBezeichnung.Text = this.pos.Bezeichnung;

			if (formattabZeigen)
				this.tabControl.SelectedTab = this.tabDruckoptionen;
			else
				this.tabControl.SelectedTab = this.tabAllgemein;

			this.ActiveControl = this.ucRtf;
			this.isLoading = false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			// The prompt appears only for a non-OK close of a modified, unprotected editor; Cancel
			// keeps the dialog open, and Yes turns the result into OK so the block below saves.
			if (DialogResult != DialogResult.OK && this.ucRtf.Modified && (!this.geschützt))
			{
				DialogResult r = MessageBox.Show(WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie die vorgenommenen Änderungen speichern?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Speichern"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (r == DialogResult.Cancel)
					e.Cancel = true;
				else if (r == DialogResult.Yes)
					this.DialogResult = DialogResult.OK;
				else
					this.DialogResult = DialogResult.Cancel;
			}

			if (DialogResult == DialogResult.OK && !this.geschützt && this.ucRtf.Rtf.Length < this.SIZELIMIT)
			{
				// Print flags are written even when the editor is protected; type, text and
				// designation only when it is editable.
				pos.ArtikelDruckAnsicht = (ArtikelDruckAnsicht)this.ucArtikelDruckParameter.Flags;
				if (!this.ucRtf.Protected)
				{
					pos.FormatPositionsTyp = (FormatPositionsTyp)this.cobDrucksteuerung.SelectedItem;
					pos.Rtf = this.ucRtf.Rtf;
					pos.Bezeichnung = this.tbBezeichnung.Text;
				}
			}
			else if (DialogResult == DialogResult.OK && !this.geschützt)
			{
				MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Die maximale zulässige Größe für Textbausteine beträgt {0} Byte.", SIZELIMIT), WindowsControlLibrary.Globalization.Sprachtools.Translate(" Textbaustein zu groß"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The dialog still closes, because e.Cancel is not set, but with Cancel and
				// without copying any values.
				this.DialogResult = DialogResult.Cancel;
			}
		}


		private void cobDrucksteuerung_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Once loading is done, choosing a type replaces the designation with the type's
			// displayed text.
			if (!isLoading)
				this.tbBezeichnung.Text = cobDrucksteuerung.Text;
		}

		public bool Geschützt
		{
			get
			{
				return this.geschützt;
			}
			set
			{
				// Setting true locks OK and all inputs, so OnClosing neither prompts nor writes
				// values back.
				this.geschützt = value;

				this.buOK.Protected = value;
				this.ucRtf.Protected = value;
				this.tbBezeichnung.Protected = value;
				this.cobDrucksteuerung.Protected = value;
				this.ucArtikelDruckParameter.Protected = value;
			}
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new WindowsControlLibrary.FenvitoButton();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.tabControl = new FenvitoTabControl();
			this.tabAllgemein = new System.Windows.Forms.TabPage();
			this.ucRtf = new RichTextControl();
			this.tabDruckoptionen = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.ucArtikelDruckParameter = new DruckParameterControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.cobDrucksteuerung = new WindowsControlLibrary.FenvitoComboBox();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.tabControl.SuspendLayout();
			this.tabAllgemein.SuspendLayout();
			this.tabDruckoptionen.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(344, 244);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(72, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(432, 244);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(72, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// tabControl
			// 
			this.tabControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tabControl.ControlGuid = System.Guid.Parse("67a75f80-b4b9-42c6-b724-4cc694b843e9");
			this.tabControl.Controls.Add(this.tabAllgemein);
			this.tabControl.Controls.Add(this.tabDruckoptionen);
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(508, 241);
			this.tabControl.TabIndex = 1;
			// 
			// tabAllgemein
			// 
			this.tabAllgemein.Controls.Add(this.ucRtf);
			this.tabAllgemein.Location = new System.Drawing.Point(4, 24);
			this.tabAllgemein.Name = "tabAllgemein";
			this.tabAllgemein.Size = new System.Drawing.Size(500, 213);
			this.tabAllgemein.TabIndex = 0;
			this.tabAllgemein.Text = "Text";
			// 
			// ucRtf
			// 
			this.ucRtf.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucRtf.Location = new System.Drawing.Point(0, 0);
			this.ucRtf.Name = "ucRtf";
			this.ucRtf.Protected = false;
			this.ucRtf.Size = new System.Drawing.Size(500, 213);
			this.ucRtf.TabIndex = 0;
			// 
			// tabDruckoptionen
			// 
			this.tabDruckoptionen.Controls.Add(this.groupBox2);
			this.tabDruckoptionen.Controls.Add(this.groupBox1);
			this.tabDruckoptionen.Location = new System.Drawing.Point(4, 24);
			this.tabDruckoptionen.Name = "tabDruckoptionen";
			this.tabDruckoptionen.Size = new System.Drawing.Size(500, 213);
			this.tabDruckoptionen.TabIndex = 1;
			this.tabDruckoptionen.Text = "Druck";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ucArtikelDruckParameter);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 112);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(500, 101);
			this.groupBox2.TabIndex = 12;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Druckanzeige";
			// 
			// ucArtikelDruckParameter
			// 
			this.ucArtikelDruckParameter.BackColor = System.Drawing.SystemColors.Control;
			this.ucArtikelDruckParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ucArtikelDruckParameter.CheckOnClick = true;
			this.ucArtikelDruckParameter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucArtikelDruckParameter.IntegralHeight = false;
			this.ucArtikelDruckParameter.Location = new System.Drawing.Point(3, 17);
			this.ucArtikelDruckParameter.MultiColumn = true;
			this.ucArtikelDruckParameter.Name = "ucArtikelDruckParameter";
			this.ucArtikelDruckParameter.Protected = false;
			this.ucArtikelDruckParameter.Size = new System.Drawing.Size(494, 81);
			this.ucArtikelDruckParameter.TabIndex = 6;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cobDrucksteuerung);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(500, 112);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Drucksteuerung";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 23);
			this.label1.TabIndex = 1;
			this.label1.Text = "Typ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobDrucksteuerung
			// 
			this.cobDrucksteuerung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobDrucksteuerung.Location = new System.Drawing.Point(96, 32);
			this.cobDrucksteuerung.Name = "cobDrucksteuerung";
			this.cobDrucksteuerung.Size = new System.Drawing.Size(256, 23);
			this.cobDrucksteuerung.TabIndex = 0;
			this.cobDrucksteuerung.SelectedIndexChanged += new System.EventHandler(this.cobDrucksteuerung_SelectedIndexChanged);
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(96, 64);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(256, 21);
			this.tbBezeichnung.TabIndex = 13;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 14;
			this.label2.Text = "Bezeichnung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PositionsTextDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(508, 273);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(516, 300);
			this.Name = "PositionsTextDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Text";
			this.tabControl.ResumeLayout(false);
			this.tabAllgemein.ResumeLayout(false);
			this.tabDruckoptionen.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
