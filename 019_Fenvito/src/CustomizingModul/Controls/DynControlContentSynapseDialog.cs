/*
 * Edits the DLL path, class name and enabled flag of one DynSynapse row in a modal dialog. The
 * dialog is built around the DynControlTag passed in. The constructor fills the fields from the
 * tag. If both tag strings are empty, it treats the row as new and hides Delete. OK validates the
 * input, writes the row with a hand-built UPDATE and copies the values back into the same tag, so
 * the caller reads the outcome from the tag after the dialog closes. Delete blanks both the row
 * and the tag. The two small buttons fill the text boxes from a file dialog and a SynapsePicker.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;

namespace CustomizingModul.Controls {
	/// <summary>
	/// Summary description for DynControlContentSynapseDialog.
	/// </summary>
	public class DynControlContentSynapseDialog : ZephirBaseDialog {
		/// <summary>
		/// Shared with the caller: OK and Delete write the saved values into this same object, not
		/// into a dialog result.
		/// </summary>
		private DynControlTag controlTag;
		private System.ComponentModel.Container components = null;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbPath;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbClass;
		private WindowsControlLibrary.BaseControls.ZephirButton bOK;
		private WindowsControlLibrary.BaseControls.ZephirButton bCancel;
		private WindowsControlLibrary.BaseControls.ZephirLabel lPath;
		private WindowsControlLibrary.BaseControls.ZephirLabel lClass;
		private WindowsControlLibrary.BaseControls.ZephirButton bOpenDll;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbEnabled;
		private WindowsControlLibrary.BaseControls.ZephirLabel lEnabled;
		private WindowsControlLibrary.BaseControls.ZephirButton bDelete;
		private WindowsControlLibrary.BaseControls.ZephirButton bClass;
		
		public DynControlContentSynapseDialog(DynControlTag controlTag) {
			InitializeComponent();
			
			this.controlTag = controlTag;
			this.Text += Sprachtools.Translate(" (Control-ID: {0})", Sprachtools.TranslateVar(this.controlTag.DynSynapseID.ToString()));

			// Only both strings empty counts as new; a tag with just one of them set still shows
			// Delete.
			if (this.controlTag.DynContentSource == "" && this.controlTag.DynContentDestination == "") {
				// Neuer Datensatz!
				this.bDelete.Visible = false;

				// Moves OK and Cancel right so Cancel ends where the hidden Delete ended: 368 -
				// 264 - 75 + 80 = 109, so Cancel goes from 264 to 373 and its right edge 373 + 75
				// = 448 matches Delete's 368 + 80.
				int diff = this.bDelete.Left - this.bCancel.Left - this.bCancel.Width + this.bDelete.Width;
				this.bOK.Left += diff;
				this.bCancel.Left += diff;
			}
			else {
				this.tbPath.Text = this.controlTag.DynContentSource;
				this.tbClass.Text = this.controlTag.DynContentDestination;
				// Comes after the text assignments because setting either box's text fires
				// _TextChanged, which ticks Enabled; this line puts the stored flag back.
				this.cbEnabled.Checked = this.controlTag.SynapseEnabled;
			}
		}

		private void bOK_Click(object sender, System.EventArgs e) {
			// Needs at least one character before a trailing ".dll", and the match is
			// case-sensitive, so "x.DLL" and ".dll" are both rejected.
			if (!Regex.IsMatch(this.tbPath.Text, @".+\.dll$")) {
				MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie eine DLL aus."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.tbPath.Focus();
				return;
			}
			if (this.tbClass.Text.Length == 0) {
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen Namespace mit Klassennamen an."), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.tbClass.Focus();
				return;
			}

			try {
				// Doubles backslashes and single quotes before the text goes into the SQL literal,
				// e.g. C:\P\a'b.dll becomes C:\\P\\a''b.dll.
				string path = this.tbPath.Text.Replace(@"\", @"\\").Replace("'", "''");
				string className = this.tbClass.Text.Replace(@"\", @"\\").Replace("'", "''");

				// Any exception from the statement lands in the catch below, which leaves the
				// dialog open and the tag unchanged.
				User.Current.Datenbankverbindung.EnableExceptions();
				User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='" + path + "', aKlasse='" + className + "', bSynapseEnabled=" + (this.cbEnabled.Checked ? "1" : "0") + " WHERE DynSynapseID=" + this.controlTag.DynSynapseID.ToString());
				// The tag gets the unescaped text, and only after the UPDATE has returned.
				controlTag.DynContentSource = this.tbPath.Text;
				controlTag.DynContentDestination = this.tbClass.Text;
				controlTag.SynapseEnabled = this.cbEnabled.Checked;
				this.Close();
			}
			catch (Exception ex) {
				MessageBox.Show(this, Sprachtools.Translate("Aktualisierung fehlgeschlagen.\r\n\r\n{0}", ex.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void bCancel_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		private void bOpenDll_Click(object sender, System.EventArgs e) {
			using(OpenFileDialog dialog = new OpenFileDialog()) {
				dialog.Filter = "Klassenbibliothek (*.dll)|*.dll";
				dialog.AddExtension = true;
				dialog.CheckFileExists = true;
				dialog.CheckPathExists = true;
				dialog.DefaultExt = ".dll";
				// Starts browsing in Plugins\Synapses under the application's folder.
				dialog.InitialDirectory = Application.StartupPath + @"\Plugins\Synapses\";
				dialog.Multiselect = false;
				dialog.Title = Sprachtools.Translate("Auswahl der Klassenbibliothek");

				if (dialog.ShowDialog(this) == DialogResult.OK) {
					this.tbPath.Text = dialog.FileName;
				}
			}
		}

		private void DynControlContentSynapseDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Character 27 is Escape; KeyPreview is set so the form sees it before the focused
			// control does.
			if (e.KeyChar == (char)27) {
				this.bCancel.PerformClick();
			}
		}

		private void bDelete_Click(object sender, EventArgs e) {
			if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diese Synapsenkonfiguration wirklich löschen?"), Sprachtools.Translate("Synapsenkonfiguration zurücksetzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
				try {
					User.Current.Datenbankverbindung.EnableExceptions();
					// Blanking path and class makes the constructor treat this row as new the next
					// time it opens.
					User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='', aKlasse='', bSynapseEnabled=0 WHERE DynSynapseID=" + this.controlTag.DynSynapseID.ToString());
					controlTag.DynContentSource = "";
					controlTag.DynContentDestination = "";
					controlTag.SynapseEnabled = false;
					this.Close();
				}
				catch (Exception ex) {
					MessageBox.Show(this, Sprachtools.Translate("Aktualisierung fehlgeschlagen.\r\n\r\n{0}", ex.Message), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void _TextChanged(object sender, EventArgs e) {
			// Any edit to either box ticks Enabled again; the user can untick it afterwards until
			// the next edit.
			if (!this.cbEnabled.Checked) {
				this.cbEnabled.Checked = true;
			}
		}

		private void bClass_Click(object sender, EventArgs e)
		{
			// Checks in order for an empty path, then for a missing file, and only then opens the
			// picker for DynSynapseButton classes.
			if (this.tbPath.Text.Length == 0) {
				MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen Pfad zur DLL an."), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (! File.Exists(this.tbPath.Text)) {
				MessageBox.Show(this,  Sprachtools.Translate("Die Datei \"{0}\" konnte nicht gefunden werden.", this.tbPath.Text),  Sprachtools.Translate("Datei nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else {
				using(SynapsePicker picker = new SynapsePicker(this.tbPath.Text, SynapseTypes.DynSynapseButton)) {
					picker.ShowDialog(this);
					// A null result means nothing was picked, and the class box keeps its text.
					if (picker.String != null) {
						this.tbClass.Text = picker.String;
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlContentSynapseDialog));
			this.tbPath = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbClass = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.bOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.bCancel = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.lPath = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lClass = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.bOpenDll = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cbEnabled = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lEnabled = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.bDelete = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.bClass = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.SuspendLayout();
			// 
			// tbPath
			// 
			this.tbPath.Location = new System.Drawing.Point(72, 56);
			this.tbPath.MaxLength = 255;
			this.tbPath.Name = "tbPath";
			this.tbPath.Size = new System.Drawing.Size(352, 21);
			this.tbPath.TabIndex = 1;
			this.tbPath.TextChanged += new EventHandler(this._TextChanged);
			// 
			// tbClass
			// 
			this.tbClass.Location = new System.Drawing.Point(72, 96);
			this.tbClass.MaxLength = 255;
			this.tbClass.Name = "tbClass";
			this.tbClass.Size = new System.Drawing.Size(352, 21);
			this.tbClass.TabIndex = 3;
			this.tbClass.TextChanged += new EventHandler(this._TextChanged);
			// 
			// bOK
			// 
			this.bOK.Image = ((System.Drawing.Image)(resources.GetObject("bOK.Image")));
			this.bOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bOK.Location = new System.Drawing.Point(144, 136);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(104, 23);
			this.bOK.TabIndex = 5;
			this.bOK.Text = "Übernehmen";
			this.bOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bCancel
			// 
			this.bCancel.Location = new System.Drawing.Point(264, 136);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 6;
			this.bCancel.Text = "Abbrechen";
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// lPath
			// 
			this.lPath.Location = new System.Drawing.Point(16, 56);
			this.lPath.Name = "lPath";
			this.lPath.Size = new System.Drawing.Size(48, 23);
			this.lPath.TabIndex = 4;
			this.lPath.Text = "Pfad";
			this.lPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lClass
			// 
			this.lClass.Location = new System.Drawing.Point(16, 96);
			this.lClass.Name = "lClass";
			this.lClass.Size = new System.Drawing.Size(48, 23);
			this.lClass.TabIndex = 5;
			this.lClass.Text = "Klasse";
			this.lClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bOpenDll
			// 
			this.bOpenDll.Image = ((System.Drawing.Image)(resources.GetObject("bOpenDll.Image")));
			this.bOpenDll.Location = new System.Drawing.Point(424, 56);
			this.bOpenDll.Name = "bOpenDll";
			this.bOpenDll.Size = new System.Drawing.Size(24, 21);
			this.bOpenDll.TabIndex = 2;
			this.bOpenDll.Click += new EventHandler(this.bOpenDll_Click);
			// 
			// cbEnabled
			// 
			this.cbEnabled.Location = new System.Drawing.Point(80, 16);
			this.cbEnabled.Name = "cbEnabled";
			this.cbEnabled.Size = new System.Drawing.Size(80, 24);
			this.cbEnabled.TabIndex = 0;
			this.cbEnabled.Text = "Aktiviert";
			// 
			// lEnabled
			// 
			this.lEnabled.Location = new System.Drawing.Point(16, 16);
			this.lEnabled.Name = "lEnabled";
			this.lEnabled.Size = new System.Drawing.Size(48, 23);
			this.lEnabled.TabIndex = 8;
			this.lEnabled.Text = "Status";
			this.lEnabled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// bDelete
			// 
			this.bDelete.Image = ((System.Drawing.Image)(resources.GetObject("bDelete.Image")));
			this.bDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.bDelete.Location = new System.Drawing.Point(368, 136);
			this.bDelete.Name = "bDelete";
			this.bDelete.Size = new System.Drawing.Size(80, 23);
			this.bDelete.TabIndex = 7;
			this.bDelete.Text = "Löschen";
			this.bDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bDelete.Click += new EventHandler(this.bDelete_Click);
			// 
			// bClass
			// 
			this.bClass.Image = ((System.Drawing.Image)(resources.GetObject("bClass.Image")));
			this.bClass.Location = new System.Drawing.Point(424, 96);
			this.bClass.Name = "bClass";
			this.bClass.Size = new System.Drawing.Size(24, 21);
			this.bClass.TabIndex = 4;
			this.bClass.Click += new EventHandler(this.bClass_Click);
			// 
			// DynControlContentSynapseDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(466, 167);
			this.Controls.Add(this.bClass);
			this.Controls.Add(this.bDelete);
			this.Controls.Add(this.lEnabled);
			this.Controls.Add(this.cbEnabled);
			this.Controls.Add(this.bOpenDll);
			this.Controls.Add(this.lClass);
			this.Controls.Add(this.lPath);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.bOK);
			this.Controls.Add(this.tbClass);
			this.Controls.Add(this.tbPath);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "DynControlContentSynapseDialog";
			this.Text = "Synapse konfigurieren";
			this.KeyPress += new KeyPressEventHandler(this.DynControlContentSynapseDialog_KeyPress);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
