/*
 * Edits the synapse settings held by one DynControlTag: a DLL path, a namespace-qualified class
 * name and an enabled flag. The constructor fills the fields from the tag. Accept checks the
 * input, writes it to the DynSynapse row whose ID the tag carries, copies it back into the tag and
 * closes. Delete clears that row and the tag the same way. The file button and the class button
 * help fill the two text fields, and any edit to either field ticks the enabled box.
 */
namespace Fenvito.Customizing.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using WindowsControlLibrary.Benutzerverwaltung;
	using DatabaseLibrary;
	using WindowsControlLibrary.Globalization;

	public class DynControlContentSynapseDialog : WindowsControlLibrary.FenvitoBaseDialog
	{
		private WindowsControlLibrary.FenvitoTextBox tbPath;
		private WindowsControlLibrary.FenvitoTextBox tbClass;
		private WindowsControlLibrary.FenvitoButton bOK;
		private WindowsControlLibrary.FenvitoButton bCancel;
		private WindowsControlLibrary.FenvitoLabel lPath;
		private WindowsControlLibrary.FenvitoLabel lClass;
		private WindowsControlLibrary.FenvitoButton bOpenDll;
		private WindowsControlLibrary.FenvitoCheckBox cbEnabled;
		private WindowsControlLibrary.FenvitoLabel lEnabled;
		private WindowsControlLibrary.FenvitoButton bDelete;
		private WindowsControlLibrary.FenvitoButton bClass;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Shared with the caller; it is only changed after a database update has succeeded, so the
		/// caller can read the result from it once the dialog closes.
		/// </summary>
		private DynControlTag controlTag;

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlContentSynapseDialog));
            this.tbPath = new WindowsControlLibrary.FenvitoTextBox();
            this.tbClass = new WindowsControlLibrary.FenvitoTextBox();
            this.bOK = new WindowsControlLibrary.FenvitoButton();
            this.bCancel = new WindowsControlLibrary.FenvitoButton();
            this.lPath = new WindowsControlLibrary.FenvitoLabel();
            this.lClass = new WindowsControlLibrary.FenvitoLabel();
            this.bOpenDll = new WindowsControlLibrary.FenvitoButton();
            this.cbEnabled = new WindowsControlLibrary.FenvitoCheckBox();
            this.lEnabled = new WindowsControlLibrary.FenvitoLabel();
            this.bDelete = new WindowsControlLibrary.FenvitoButton();
            this.bClass = new WindowsControlLibrary.FenvitoButton();
            this.SuspendLayout();
            // 
            // tbPath
            // 
            this.tbPath.Location = new System.Drawing.Point(72, 56);
            this.tbPath.MaxLength = 255;
            this.tbPath.Name = "tbPath";
            this.tbPath.Size = new System.Drawing.Size(352, 21);
            this.tbPath.TabIndex = 1;
            this.tbPath.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // tbClass
            // 
            this.tbClass.Location = new System.Drawing.Point(72, 96);
            this.tbClass.MaxLength = 255;
            this.tbClass.Name = "tbClass";
            this.tbClass.Size = new System.Drawing.Size(352, 21);
            this.tbClass.TabIndex = 3;
            this.tbClass.TextChanged += new System.EventHandler(this._TextChanged);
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
            this.bOpenDll.Click += new System.EventHandler(this.bOpenDll_Click);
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
            this.bDelete.Click += new System.EventHandler(this.bDelete_Click);
            // 
            // bClass
            // 
            this.bClass.Image = ((System.Drawing.Image)(resources.GetObject("bClass.Image")));
            this.bClass.Location = new System.Drawing.Point(424, 96);
            this.bClass.Name = "bClass";
            this.bClass.Size = new System.Drawing.Size(24, 21);
            this.bClass.TabIndex = 4;
            this.bClass.Click += new System.EventHandler(this.bClass_Click);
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
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DynControlContentSynapseDialog_KeyPress);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public DynControlContentSynapseDialog(DynControlTag controlTag)
		{
			InitializeComponent();

			this.controlTag=controlTag;
			this.Text+=Sprachtools.Translate(" (Control-ID: "+this.controlTag.DynSynapseID.ToString()+")");

			// A tag with no source and no destination has nothing to delete, so the delete button
			// is hidden and its space is given to OK and Cancel.
			if(this.controlTag.DynContentSource=="" && this.controlTag.DynContentDestination=="")
			{
				this.bDelete.Visible=false;
				// With the designer values the shift is 368 - 264 - 75 + 80 = 109, so OK moves
				// from 144 to 253 and Cancel from 264 to 373; Cancel's right edge, 448, then
				// matches where Delete's right edge was.
				this.bOK.Left+=this.bDelete.Left-this.bCancel.Left-this.bCancel.Width+this.bDelete.Width;
				this.bCancel.Left+=this.bDelete.Left-this.bCancel.Left-this.bCancel.Width+this.bDelete.Width;
				return;
			}

			this.tbPath.Text=this.controlTag.DynContentSource;
			this.tbClass.Text=this.controlTag.DynContentDestination;
			this.cbEnabled.Checked=this.controlTag.SynapseEnabled;
		}

		private void bOK_Click(object sender, System.EventArgs e)
		{
			// Needs at least one character before a trailing ".dll" and is case-sensitive, so
			// "x.dll" passes but "x.DLL" or ".dll" alone is rejected.
			if(!System.Text.RegularExpressions.Regex.IsMatch(tbPath.Text, ".+\\.dll$"))
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Bitte wählen Sie eine DLL aus."), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbPath.Focus();
				return;
			}

			if(tbClass.Text.Length==0)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen Namespace mit Klassennamen an."), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbClass.Focus();
				return;
			}
			
			// On failure the message is shown and the dialog stays open with the tag unchanged.
			try
			{
				// Backslashes are doubled and single quotes doubled before the path and the class
				// name go into the SQL text.
				string Pfad=tbPath.Text.Replace("\\", "\\\\").Replace("'", "''");
				User.Current.Datenbankverbindung.EnableExceptions();
				User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='" + Pfad + "', aKlasse='" + tbClass.Text.Replace("\\", "\\\\").Replace("'", "''") + "', bSynapseEnabled=" + (cbEnabled.Checked ? "1" : "0") + " WHERE DynSynapseID=" + this.controlTag.DynSynapseID);

				// The tag gets the unescaped text, not the escaped form that was sent to the
				// database.
				this.controlTag.DynContentSource=this.tbPath.Text;
				this.controlTag.DynContentDestination=this.tbClass.Text;
				this.controlTag.SynapseEnabled=this.cbEnabled.Checked;

				this.Close();
			}
			catch(Exception Ex)
			{
				MessageBox.Show(Sprachtools.Translate("Aktualisierung fehlgeschlagen.\r\n\r\n{0}", Ex.Message), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void bCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void bOpenDll_Click(object sender, System.EventArgs e)
		{
            using (OpenFileDialog _OpenDialog = new OpenFileDialog())
            {
                _OpenDialog.Filter = "Klassenbibliothek (*.dll)|*.dll";
                _OpenDialog.AddExtension = true;
                _OpenDialog.CheckFileExists = true;
                _OpenDialog.CheckPathExists = true;
                _OpenDialog.DefaultExt = ".dll";
                // Browsing starts in the Plugins\Synapses folder below the application's start
                // directory.
                _OpenDialog.InitialDirectory = Application.StartupPath + "\\Plugins\\Synapses\\";
                _OpenDialog.Multiselect = false;
                _OpenDialog.Title = "Auswahl der Klassenbibliothek";

                if (_OpenDialog.ShowDialog() == DialogResult.OK)
                {
                    this.tbPath.Text = _OpenDialog.FileName;
                }
            }
		}

		private void DynControlContentSynapseDialog_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 27 is Escape; KeyPreview lets the form see it before the focused control
			// does, and it then behaves like Cancel.
			if(e.KeyChar==27)
			{
				this.bCancel.PerformClick();
			}
		}

		private void bDelete_Click(object sender, System.EventArgs e)
		{
			if(System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Möchten Sie diese Synapsenkonfiguration wirklich löschen?"), Sprachtools.Translate("Synapsenkonfiguration zurücksetzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning)==DialogResult.Yes)
			{
				try
				{
				User.Current.Datenbankverbindung.EnableExceptions();
				User.Current.Datenbankverbindung.nonquery("UPDATE DynSynapse SET aPfad='', aKlasse='', bSynapseEnabled=0 WHERE DynSynapseID=" + this.controlTag.DynSynapseID);

				this.controlTag.DynContentSource="";
				this.controlTag.DynContentDestination="";
				this.controlTag.SynapseEnabled=false;

				this.Close();
				}
				catch(Exception Ex)
				{
					MessageBox.Show(Sprachtools.Translate("Aktualisierung fehlgeschlagen.\r\n\r\n{0}", Ex.Message), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Handles both text boxes, so editing either one re-enables the synapse. Unticking is left
		/// to the user.
		/// </summary>
		private void _TextChanged(object sender, System.EventArgs e)
		{
			if(!this.cbEnabled.Checked)
			{
				this.cbEnabled.Checked=true;
			}
		}

		private void bClass_Click(object sender, System.EventArgs e)
		{
			if(this.tbPath.Text.Length==0)
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen Pfad zur DLL an."), Sprachtools.Translate(""), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// The class picker needs an existing file, so an empty or missing path is reported
			// before it opens.
			if(!System.IO.File.Exists(this.tbPath.Text))
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Die Datei \"{0}\" konnte nicht gefunden werden.", this.tbPath.Text), Sprachtools.Translate("Datei nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			using(SynapsePicker picker=new SynapsePicker(this.tbPath.Text, SynapseTypes.DynSynapseButton))
			{
				picker.ShowDialog();

				// A null result leaves the current class name in place, for example when the
				// picker is closed without a choice.
				if(picker.String!=null)
				{
					this.tbClass.Text=picker.String;
				}
			}
		}
	}
}
