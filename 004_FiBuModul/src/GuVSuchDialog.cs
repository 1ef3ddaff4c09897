/*
 * Modal dialog that lists profit-and-loss positions in a search panel and returns the one the user
 * picks. Selecting a list item loads the position and enables OK; clearing the selection drops it
 * and disables OK again. Activating an item closes with OK only when a position is loaded.
 * AusgewähltePosition gives the result afterwards.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace FiBuModul
{
	/// <summary>
	/// Zusammenfassung für GuVSuchDialog.
	/// </summary>
	public class GuVSuchDialog : ZephirBaseDialog
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private FiBuModul.GuVSuchPanel ucguvSuchPanel;
		private DB_Connection dbConn;
		private Benutzerverwaltung.User user;
		private GuVPosition guvPosition;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuVSuchDialog));
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucguvSuchPanel = new FiBuModul.GuVSuchPanel();
			this.SuspendLayout();
			// 
			// buOK
			//   
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(509, 465);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(105, 26);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			//   
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(634, 465);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(105, 26);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new EventHandler(this.buAbbrechen_Click);
			// 
			// ucguvSuchPanel
			//
			this.ucguvSuchPanel.AutomatischeSuche = true;
			this.ucguvSuchPanel.DisplayMax = 5000;
			this.ucguvSuchPanel.Location = new System.Drawing.Point(0, 0);
			this.ucguvSuchPanel.Name = "ucguvSuchPanel";
			this.ucguvSuchPanel.ProtectedSperre = true;
			this.ucguvSuchPanel.Size = new System.Drawing.Size(832, 456);
			this.ucguvSuchPanel.SucheBeimStart = true;
			this.ucguvSuchPanel.TabIndex = 3;
			// 
			// GuVSuchDialog
			//
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(835, 505);
			this.Controls.Add(this.ucguvSuchPanel);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "GuVSuchDialog";
			this.Text = "GuV - Positionen";
			this.ResumeLayout(false);

		}
		#endregion

		public GuVSuchDialog(Benutzerverwaltung.User user) 
		{
			this.user = user;
			// user must not be null, because its connection feeds the search panel.
			this.dbConn = user.Datenbankverbindung;
			InitializeComponent();
			// OK stays disabled until a list item with a tag is selected.
			buOK.Enabled = false;
            this.HandBuchTyp = HandBuchTyp.GuVSuchDialog;
			// The panel needs its database before the search starts.
			ucguvSuchPanel.DataBase = this.dbConn;
			ucguvSuchPanel.GuVListView.SelectedIndexChanged += new System.EventHandler(this.GuVListView_SelectedIndexChanged);
			ucguvSuchPanel.GuVListView.ItemActivate += new System.EventHandler(this.GuVListView_ItemActivate);
			ucguvSuchPanel.SucheBeginnen();
		}

		private void GuVListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ucguvSuchPanel.GuVListView.SelectedItems.Count > 0 && 
				ucguvSuchPanel.GuVListView.SelectedItems[0].Tag != null)
			{
				// The tag holds the position key; its text form is parsed to an int and the
				// position is loaded.
				int pk = int.Parse(ucguvSuchPanel.GuVListView.SelectedItems[0].Tag.ToString());
				buOK.Enabled = true;
				guvPosition = new FiBuModul.GuVPosition(user, pk);
			}
			else
			{
				guvPosition = null;
				buOK.Enabled = false;
			}
		}


		private void GuVListView_ItemActivate(object sender, System.EventArgs e)
		{
			// Activation confirms only when a position is loaded, the same rule as the OK button.
			if (buOK.Enabled)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie eine Position aus"));
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public void Springen()
		{
			
		}

		/// <summary>
		/// Diese Prozedur wird aufgerufen, wenn der BaseDialog ein
		/// KeyDown-Ereignis empfängt.
		/// </summary>
		/// <param name="keyData">Die gedrückte Taste</param>
		/// <returns>Existenzflag</returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The key mapped to creating a position is consumed here and does nothing in this
			// dialog.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DraufPositionAnlegen)) return true;
			return base.ProcessCmdKey (ref msg, keyData);
		}

		public GuVPosition AusgewähltePosition
		{
			get
			{
				// Null until a position is selected, and again after the selection is cleared.
				return guvPosition;
			}
		}
	}
}
