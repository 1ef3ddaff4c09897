/*
 * Shows the rows of the Edifactprofil table (ID, name and type) in a virtual list view and keeps
 * the ID, name and type of the focused row in three fields, which the public properties expose.
 * SucheBeginnen builds the query, loads the list, focuses the first row and reports the hit count.
 * After that, each selection change refreshes the three fields. A non-null profilTyp limits the
 * query to that type. Because a search or a selection overwrites profilTyp with the row's type, a
 * later SucheBeginnen filters by that type.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using static Fenvito.Dal.Schema.Tables;
using WindowsControlLibrary;
using System;
using WindowsControlLibrary.Globalization;

namespace EDIFACT 
{
	public class EdifactProfilSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox grpSearch;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblInfo;
		private System.Windows.Forms.ComboBox cobFilter;
		private System.Windows.Forms.TextBox tbSearch;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.ColumnHeader lviNummer;
		private System.Windows.Forms.ColumnHeader lviName;
		private System.Windows.Forms.ColumnHeader lviNachrichtenTyp;
		private System.Windows.Forms.GroupBox grpProfil;
		private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvProfil;
		private string profilTyp = null;
		private string profilName;
		private int profilID;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdifactProfilSuchPanel));
            this.grpSearch = new System.Windows.Forms.GroupBox();
            this.lblInfo = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFilter = new System.Windows.Forms.ComboBox();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.grpProfil = new System.Windows.Forms.GroupBox();
            this.lvProfil = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.lviNummer = new System.Windows.Forms.ColumnHeader();
            this.lviName = new System.Windows.Forms.ColumnHeader();
            this.lviNachrichtenTyp = new System.Windows.Forms.ColumnHeader();
            this.grpSearch.SuspendLayout();
            this.grpProfil.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSearch
            // 
            this.grpSearch.Controls.Add(this.lblInfo);
            this.grpSearch.Controls.Add(this.cobFilter);
            this.grpSearch.Controls.Add(this.tbSearch);
            this.grpSearch.Controls.Add(this.label1);
            resources.ApplyResources(this.grpSearch, "grpSearch");
            this.grpSearch.Name = "grpSearch";
            this.grpSearch.TabStop = false;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.Name = "lblInfo";
            // 
            // cobFilter
            // 
            resources.ApplyResources(this.cobFilter, "cobFilter");
            this.cobFilter.Items.AddRange(new object[] {
            resources.GetString("cobFilter.Items"),
            resources.GetString("cobFilter.Items1"),
            resources.GetString("cobFilter.Items2"),
            resources.GetString("cobFilter.Items3")});
            this.cobFilter.Name = "cobFilter";
            this.cobFilter.SelectedIndexChanged += new System.EventHandler(this.cobFilter_SelectedIndexChanged);
            // 
            // tbSearch
            // 
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // grpProfil
            // 
            this.grpProfil.Controls.Add(this.lvProfil);
            resources.ApplyResources(this.grpProfil, "grpProfil");
            this.grpProfil.Name = "grpProfil";
            this.grpProfil.TabStop = false;
            // 
            // lvProfil
            // 
            this.lvProfil.AllowColumnReorder = true;
            this.lvProfil.BackColor = System.Drawing.SystemColors.Window;
            this.lvProfil.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lviNummer,
            this.lviName,
            this.lviNachrichtenTyp});
            resources.ApplyResources(this.lvProfil, "lvProfil");
            this.lvProfil.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvProfil.FullRowSelect = true;
            this.lvProfil.GridLines = true;
            this.lvProfil.HideSelection = false;
            this.lvProfil.Name = "lvProfil";
            this.lvProfil.Protected = false;
            this.lvProfil.SekundärSortierung = null;
            this.lvProfil.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvProfil.UseCompatibleStateImageBehavior = false;
            this.lvProfil.View = System.Windows.Forms.View.Details;
            this.lvProfil.SelectedIndexChanged += new System.EventHandler(this.lvProfil_SelectedIndexChanged);
            // 
            // lviNummer
            // 
            resources.ApplyResources(this.lviNummer, "lviNummer");
            // 
            // lviName
            // 
            resources.ApplyResources(this.lviName, "lviName");
            // 
            // lviNachrichtenTyp
            // 
            resources.ApplyResources(this.lviNachrichtenTyp, "lviNachrichtenTyp");
            // 
            // EdifactProfilSuchPanel
            // 
            this.Controls.Add(this.grpProfil);
            this.Controls.Add(this.grpSearch);
            this.Name = "EdifactProfilSuchPanel";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.EdifactProfilSuchPanel_Load);
            this.grpSearch.ResumeLayout(false);
            this.grpSearch.PerformLayout();
            this.grpProfil.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		public EdifactProfilSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The type is stored before InitializeComponent. A null type means SucheBeginnen adds no
		/// WHERE clause.
		/// </summary>
		public EdifactProfilSuchPanel(string profilTyp)
		{
			this.profilTyp = profilTyp;
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public string ProfilName
		{
			get
			{
				return this.profilName;
			}
			set
			{
				this.profilName = value;
			}
		}

		public string ProfilTyp
		{
			get
			{
				return this.profilTyp;
			}
			set
			{
				this.profilTyp = value;
			}

		}

		public int ProfilID
		{
			get
			{
				return this.profilID;
			}
			set
			{
				this.profilID = value;
			}
		}


		public override void SuchfeldFokussieren()
		{
			ActiveControl = tbSearch;
		}


		public override ZephirListView ActiveListView
		{
			get
			{
				return this.lvProfil;
			}
		}


		public override void SucheBeginnen()
		{
			// The connection is read again from User on every search, so each reload uses the
			// current connection.
			this.dbConn = User.Datenbankverbindung;
			string strSQLExec;
			
			// reguläres Statement 
			strSQLExec = 
				"SELECT " + Edifactprofil.EdifactprofilID.ColumnName + ", " +
				Edifactprofil.aName.ColumnName + ", " + Edifactprofil.aTyp.ColumnName +
				" FROM " + Edifactprofil.TableName;
			
			// Wenn nur bestimmte Nachrichtentypen angezeigt werden sollen - zum Ändern
			if (profilTyp != null)
			{
				// Single quotes are doubled so the value stays one SQL string literal, e.g. a'b
				// becomes 'a''b'.
				strSQLExec = strSQLExec + " WHERE " + Edifactprofil.aTyp + " = '" + profilTyp.Replace("'", "''") + "'";
			}

			// The ID column serves as the key, the same column that feeds ProfilID.
			string strKeyExec = Edifactprofil.EdifactprofilID.ColumnName;

			this.lvProfil.Init(dbConn, strSQLExec, strKeyExec, 100);


			// die erste Zeile wird ausgewählt
			if(lvProfil.SelectNextItem())
			{
                // Columns are located by ColumnHeader.Index, which is the position in Columns and
                // not the display order, so a user reordering the columns does not move these
                // lookups. Int32.Parse throws if the ID text is not an integer.
                this.profilID = Int32.Parse(this.lvProfil.FocusedItem.SubItems[this.lviNummer.Index].Text);
				this.profilName = this.lvProfil.FocusedItem.SubItems[this.lviName.Index].Text;
                this.profilTyp = this.lvProfil.FocusedItem.SubItems[this.lviNachrichtenTyp.Index].Text;
			}

			// The count covers the items held by the list after Init, which are the rows the query
			// returned.
			lblInfo.Text = Sprachtools.Translate("{0} Profile gefunden.", this.lvProfil.Items.Count);
				
		}

		private void tbSearch_TextChanged(object sender, System.EventArgs e)
		{
			// The label changes only while a row is selected. It shows that row's second column,
			// the name, by fixed position.
			if (this.lvProfil.SelectedItems.Count > 0)
				this.lblInfo.Text = Sprachtools.Translate("Profil {0} gewählt.", this.lvProfil.SelectedItems[0].SubItems[1].Text );
		}

		private void cobFilter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void lvProfil_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// FocusedItem is null when no row has focus, for example when the list is empty or
			// being reloaded. Returning early keeps the last ID, name and type.
			if (this.lvProfil.FocusedItem == null)
				return;
            this.profilID = Int32.Parse(this.lvProfil.FocusedItem.SubItems[this.lviNummer.Index].Text);
            this.profilName = this.lvProfil.FocusedItem.SubItems[this.lviName.Index].Text;
            this.profilTyp = this.lvProfil.FocusedItem.SubItems[this.lviNachrichtenTyp.Index].Text;
		}

		private void EdifactProfilSuchPanel_Load(object sender, System.EventArgs e)
		{
		
		}


	}
}
