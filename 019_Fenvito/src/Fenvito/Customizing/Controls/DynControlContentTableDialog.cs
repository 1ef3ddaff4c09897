/*
 * Lists the tables of the current user's database connection in a one-column list and lets the
 * user pick one. The constructor fills the list from a SHOW TABLES query. The selection handler
 * clears the OK button's Protected flag only while a row is selected. OK copies the selected name
 * into Table and closes; Cancel closes without touching Table.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace Fenvito.Customizing.Controls
{
	/// <summary>
	/// Zusammenfassung für DynControlContentTableDialog.
	/// </summary>
	public class DynControlContentTableDialog : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader columnHeaderTable;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView zephirListView;
		private WindowsControlLibrary.BaseControls.ZephirButton zephirButtonOK;
		private WindowsControlLibrary.BaseControls.ZephirButton zephirButtonCancel;

		/// <summary>
		/// Holds the chosen table name once OK has been clicked with a row selected; callers read
		/// it after the dialog closes.
		/// </summary>
		public string Table;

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

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynControlContentTableDialog));
			this.columnHeaderTable = new System.Windows.Forms.ColumnHeader();
			this.zephirListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.zephirButtonOK = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.zephirButtonCancel = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.SuspendLayout();
			// 
			// columnHeaderTable
			// 
			this.columnHeaderTable.Text = "Tabelle";
			this.columnHeaderTable.Width = 340;
			// 
			// zephirListView
			// 
			this.zephirListView.AllowColumnReorder = true;
			this.zephirListView.BackColor = System.Drawing.SystemColors.Window;
			this.zephirListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnHeaderTable});
			this.zephirListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.zephirListView.FullRowSelect = true;
			this.zephirListView.GridLines = true;
			this.zephirListView.HideSelection = false;
			this.zephirListView.Location = new System.Drawing.Point(8, 8);
			this.zephirListView.Name = "zephirListView";
			this.zephirListView.Protected = false;
			this.zephirListView.Size = new System.Drawing.Size(344, 184);
			this.zephirListView.TabIndex = 0;
			this.zephirListView.UseCompatibleStateImageBehavior = false;
			this.zephirListView.View = System.Windows.Forms.View.Details;
			this.zephirListView.SelectedIndexChanged += new System.EventHandler(this.zephirListView_SelectedIndexChanged);
			// 
			// zephirButtonOK
			// 
			this.zephirButtonOK.Image = ((System.Drawing.Image)(resources.GetObject("zephirButtonOK.Image")));
			this.zephirButtonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.zephirButtonOK.Location = new System.Drawing.Point(80, 200);
			this.zephirButtonOK.Name = "zephirButtonOK";
			this.zephirButtonOK.Size = new System.Drawing.Size(72, 23);
			this.zephirButtonOK.TabIndex = 1;
			this.zephirButtonOK.Text = "Weiter";
			this.zephirButtonOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.zephirButtonOK.Click += new System.EventHandler(this.zephirButtonOK_Click);
			// 
			// zephirButtonCancel
			// 
			this.zephirButtonCancel.Location = new System.Drawing.Point(208, 200);
			this.zephirButtonCancel.Name = "zephirButtonCancel";
			this.zephirButtonCancel.Size = new System.Drawing.Size(76, 23);
			this.zephirButtonCancel.TabIndex = 2;
			this.zephirButtonCancel.Text = "Abbrechen";
			this.zephirButtonCancel.Click += new System.EventHandler(this.zephirButtonCancel_Click);
			// 
			// DynControlContentTableDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(362, 231);
			this.Controls.Add(this.zephirButtonCancel);
			this.Controls.Add(this.zephirButtonOK);
			this.Controls.Add(this.zephirListView);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DynControlContentTableDialog";
			this.Text = "Tabelle wählen";
			this.ResumeLayout(false);

		}
		#endregion

		public DynControlContentTableDialog()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			InitializeComponent();

			// The reader is disposed by the using block even if reading a row throws.
			using (DatabaseLibrary.DataReaderEx tlist = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SHOW TABLES"))
			{
				while (tlist.Read())
				{
					// SHOW TABLES names its single column after the database, e.g. database "shop"
					// gives column "Tables_in_shop", so the name is built from the connection's
					// Database.
					ListViewItem i = new ListViewItem(tlist.GetString("Tables_in_" + Benutzerverwaltung.User.Current.Datenbankverbindung.Database));
					zephirListView.Items.Add(i);
				}
			}
		}
		private void zephirListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(zephirListView.SelectedItems.Count>0)zephirButtonOK.Protected=false;
			else zephirButtonOK.Protected=true;
		}
		private void zephirButtonOK_Click(object sender, System.EventArgs e)
		{
			// With no selection OK does nothing and the dialog stays open.
			if(zephirListView.SelectedItems.Count==0)return;
			Table=zephirListView.SelectedItems[0].Text;
			Close();
		}
		private void zephirButtonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
