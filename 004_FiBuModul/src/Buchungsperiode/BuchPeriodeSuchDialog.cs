/*
 * Lets the user pick a booking period from an embedded search panel and hands the choice to the
 * caller through AusgewähltePeriode. The constructor starts the search and subscribes to the
 * panel's list view. Each selection change rebuilds the selected period from the clicked item's
 * Tag and enables OK only while a period is held. Activating an item, or pressing OK, ends the
 * dialog with OK; the configured Escape key cancels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace FiBuModul.Buchungsperiode
{
	/// <summary>
	/// Dialog zur Auswahl einer Buchungsperiode.
	/// </summary>
	public class BuchPeriodeSuchDialog : ZephirBaseDialog
	{
		DB_Connection dbConn;
		User user;
		private Button buOK;
		private Button buAbbrechen;

		private BuchungPeriode ausgewähltePeriode = null;
		BuchPeriodeSuchPanel ucSuchPanel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Default-Konstruktor
		/// </summary>
		public BuchPeriodeSuchDialog()
		{
			InitializeComponent();
			buOK.Enabled = false;
			// Without a current user the search is not started and no list handlers are attached,
			// so OK stays disabled.
			if (User.Current == null) return;
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Buchhaltung;
			ucSuchPanel.User = user;
			ucSuchPanel.SucheBeginnen();
            ucSuchPanel.PeriodeListView.SelectedIndexChanged += new EventHandler(PeriodeListView_SelectedIndexChanged);
            ucSuchPanel.PeriodeListView.ItemActivate += new System.EventHandler(this.PeriodeListView_ItemActivated);
            buOK.Enabled = false;
        }
		private void UpdateButtons()
		{
			// OK is enabled exactly while a period object is held.
			buOK.Enabled = ausgewähltePeriode != null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.ucSuchPanel = new FiBuModul.Buchungsperiode.BuchPeriodeSuchPanel();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.buOK.Location = new System.Drawing.Point(296, 472);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.buAbbrechen.Location = new System.Drawing.Point(400, 472);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 0);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(496, 464);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// BuchPeriodeSuchDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(498, 503);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "BuchPeriodeSuchDialog";
			this.Text = "Buchungsperioden";
			this.ResumeLayout(false);

		}
		#endregion
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// ausgewähltePeriode
		/// </summary>
		public BuchungPeriode AusgewähltePeriode
		{
			get{return ausgewähltePeriode;}
		}
		private void PeriodeListView_ItemActivated(object sender, System.EventArgs e)
		{
			// On a modal dialog, setting DialogResult closes it; the caller then reads
			// AusgewähltePeriode.
			this.DialogResult = DialogResult.OK;
		}
		private void PeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ucSuchPanel.PeriodeListView.SelectedItems.Count == 0)
			{
				ausgewähltePeriode = null;
			} 
			else 
			{
				// Each item's Tag must hold the period ID as a boxed int, or the cast throws. With
				// several selected items, only the first selected index counts.
				int PeriodeID = (int)ucSuchPanel.PeriodeListView.Items[ucSuchPanel.PeriodeListView.SelectedIndices[0]].Tag;
				// A fresh BuchungPeriode is built on every selection change rather than reused.
				ausgewähltePeriode = new BuchungPeriode(user, PeriodeID);
            }
            UpdateButtons();
        }
	
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			// Keys come from the configurable key mapping rather than fixed values. Returning true
			// marks the key as handled so it is not processed further.
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Escape)) 
			{
                this.DialogResult = DialogResult.Cancel;
                Close();
				return true;
			} 
			if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Refresh))
			{
				ucSuchPanel.Listenwechsel();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
