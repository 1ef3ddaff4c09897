using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using static Fenvito.Dal.Schema.Tables;

namespace EDIFACT.Controls
{
	/// <summary>
	/// Suchpanel der EDIFACT-Transaktionen (Exportdialog): Nummer, Bezeichnung, Status, Profil, Empfänger
	/// und Exportdatum; merkt sich ID, Profil und Kunde der gewählten Zeile.
	/// </summary>
	public class TransaktionenSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox grpSearch;
		private WindowsControlLibrary.BaseControls.ZephirLabel lblInfo;
		private System.Windows.Forms.TextBox tbSearch;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.GroupBox grpTransaktion;
		private ZephirListView lvTransaktion;
		private System.Windows.Forms.ColumnHeader colNummer;
		private System.Windows.Forms.ColumnHeader colBezeichnung;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.ColumnHeader colProfil;
		private System.Windows.Forms.ColumnHeader colKunde;
		private System.Windows.Forms.ColumnHeader colExportDatum;
		private System.Windows.Forms.ColumnHeader colProfilID;
		private System.Windows.Forms.ColumnHeader colKundeName;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.grpSearch = new System.Windows.Forms.GroupBox();
			this.lblInfo = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSearch = new System.Windows.Forms.TextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.grpTransaktion = new System.Windows.Forms.GroupBox();
			this.lvTransaktion = new ZephirListView();
			this.colNummer = new System.Windows.Forms.ColumnHeader();
			this.colBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.colProfil = new System.Windows.Forms.ColumnHeader();
			this.colKunde = new System.Windows.Forms.ColumnHeader();
			this.colExportDatum = new System.Windows.Forms.ColumnHeader();
			this.colProfilID = new System.Windows.Forms.ColumnHeader();
			this.colKundeName = new System.Windows.Forms.ColumnHeader();
			this.grpSearch.SuspendLayout();
			this.grpTransaktion.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpSearch
			// 
			this.grpSearch.Controls.Add(this.lblInfo);
			this.grpSearch.Controls.Add(this.tbSearch);
			this.grpSearch.Controls.Add(this.label1);
			this.grpSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpSearch.Location = new System.Drawing.Point(0, 0);
			this.grpSearch.Name = "grpSearch";
			this.grpSearch.Size = new System.Drawing.Size(360, 72);
			this.grpSearch.TabStop = false;
			this.grpSearch.Text = "Suche";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.Text = "Bezeichnung";
			// 
			// tbSearch
			// 
			this.tbSearch.Location = new System.Drawing.Point(96, 18);
			this.tbSearch.Name = "tbSearch";
			this.tbSearch.Size = new System.Drawing.Size(250, 20);
			this.tbSearch.TextChanged += new System.EventHandler(this.OnBenutzereingabe);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(8, 46);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(338, 18);
			// 
			// grpTransaktion
			// 
			this.grpTransaktion.Controls.Add(this.lvTransaktion);
			this.grpTransaktion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpTransaktion.Name = "grpTransaktion";
			this.grpTransaktion.TabStop = false;
			this.grpTransaktion.Text = "Transaktionen";
			// 
			// lvTransaktion
			// 
			this.lvTransaktion.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colNummer,
			this.colBezeichnung,
			this.colStatus,
			this.colProfil,
			this.colKunde,
			this.colExportDatum,
			this.colProfilID,
			this.colKundeName});
			this.lvTransaktion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTransaktion.FullRowSelect = true;
			this.lvTransaktion.GridLines = true;
			this.lvTransaktion.HideSelection = false;
			this.lvTransaktion.MultiSelect = false;
			this.lvTransaktion.Name = "lvTransaktion";
			this.lvTransaktion.Protected = false;
			this.lvTransaktion.UseCompatibleStateImageBehavior = false;
			this.lvTransaktion.View = System.Windows.Forms.View.Details;
			this.lvTransaktion.SelectedIndexChanged += new System.EventHandler(this.lvTransaktion_SelectedIndexChanged);
			this.colNummer.Text = "Nr.";
			this.colNummer.Width = 50;
			this.colBezeichnung.Text = "Bezeichnung";
			this.colBezeichnung.Width = 110;
			this.colStatus.Text = "Status";
			this.colStatus.Width = 70;
			this.colProfil.Text = "Profil";
			this.colProfil.Width = 80;
			this.colKunde.Text = "Empfänger";
			this.colKunde.Width = 70;
			this.colExportDatum.Text = "Export";
			this.colExportDatum.Width = 70;
			this.colProfilID.Text = "";
			this.colProfilID.Width = 0;
			this.colKundeName.Text = "Name";
			this.colKundeName.Width = 100;
			// 
			// TransaktionenSuchPanel
			// 
			this.Controls.Add(this.grpTransaktion);
			this.Controls.Add(this.grpSearch);
			this.Name = "TransaktionenSuchPanel";
			this.Size = new System.Drawing.Size(360, 576);
			this.grpSearch.ResumeLayout(false);
			this.grpSearch.PerformLayout();
			this.grpTransaktion.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		public TransaktionenSuchPanel()
		{
			InitializeComponent();
		}

		#region Eigenschaften

		public ZephirListView LvTransaktion
		{
			get { return this.lvTransaktion; }
		}

		public override ZephirListView ActiveListView
		{
			get { return this.lvTransaktion; }
		}

		/// <summary>
		/// ID der gewählten Transaktion ("" ohne Auswahl).
		/// </summary>
		public string TAID
		{
			get { return Zelle(-1); }
		}

		public string ProfilID
		{
			get { return Zelle(colProfilID.Index); }
		}

		public string ProfilName
		{
			get { return Zelle(colProfil.Index); }
		}

		public string KundenNummer
		{
			get { return Zelle(colKunde.Index); }
		}

		public string KundenName
		{
			get { return Zelle(colKundeName.Index); }
		}

		#endregion

		#region Methoden

		public override void SuchfeldFokussieren()
		{
			ActiveControl = tbSearch;
		}

		public override void SucheBeginnen()
		{
			this.dbConn = User.Datenbankverbindung;
			string t = Edifacttransaktionen.TableName;
			string p = Edifactprofil.TableName;
			string sql =
				"SELECT " + t + "." + Edifacttransaktionen.EdifacttransaktionenID.ColumnName + ", " +
				t + "." + Edifacttransaktionen.aNummer.ColumnName + ", " +
				t + "." + Edifacttransaktionen.aBezeichnung.ColumnName + ", " +
				t + "." + Edifacttransaktionen.aStatus.ColumnName + ", " +
				p + "." + Edifactprofil.aName.ColumnName + ", " +
				"kunden.Nummer, " +
				t + "." + Edifacttransaktionen.dateExportdatum.ColumnName + ", " +
				t + "." + Edifacttransaktionen.Profil.ColumnName + ", " +
				"kunden.aFirm1" +
				" FROM " + t +
				" LEFT JOIN " + p + " ON " + p + "." + Edifactprofil.EdifactprofilID.ColumnName + " = " + t + "." + Edifacttransaktionen.Profil.ColumnName +
				" LEFT JOIN kunden ON kunden.KundenID = " + t + "." + Edifacttransaktionen.Kunde.ColumnName;
			if (tbSearch.Text.Length > 0)
				sql += " WHERE " + t + "." + Edifacttransaktionen.aBezeichnung.ColumnName + " LIKE @such";
			sql += " ORDER BY " + t + "." + Edifacttransaktionen.EdifacttransaktionenID.ColumnName;

			lvTransaktion.BeginUpdate();
			lvTransaktion.Items.Clear();
			using (DataReaderEx rd = dbConn.getResultReaderEx(sql, tbSearch.Text.Length > 0 ? new[] { new Parameter("@such", tbSearch.Text + "%") } : new Parameter[0]))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[lvTransaktion.Columns.Count]);
					item.Tag = rd.GetInt32(0);
					for (int i = 1; i < rd.FieldCount && i <= lvTransaktion.Columns.Count; i++)
						item.SubItems[i - 1].Text = rd.IsDBNull(i) ? "" : Convert.ToString(rd.GetValue(i));
					StatusText(item);
					lvTransaktion.Items.Add(item);
				}
			}
			lvTransaktion.EndUpdate();

			lblInfo.Text = Sprachtools.Translate("{0} Transaktionen gefunden.", this.lvTransaktion.Items.Count);
		}

		/// <summary>
		/// Schreibt die Werte der Transaktion in ihre Zeile.
		/// </summary>
		public void UpdateListViewItem(ListViewItem item, Transaktion ta)
		{
			item.SubItems[colNummer.Index].Text = ta.Nummer;
			item.SubItems[colBezeichnung.Index].Text = ta.Bezeichnung;
			item.SubItems[colStatus.Index].Text = Enum.GetName(typeof(EdifactEnums.TransaktionsStatus), (int)ta.Status);
			item.SubItems[colExportDatum.Index].Text = ta.ExportDatum != null ? ta.ExportDatum.ToString() : "";
		}

		private void StatusText(ListViewItem item)
		{
			string status = item.SubItems[colStatus.Index].Text;
			if (status.Length == 1)
				item.SubItems[colStatus.Index].Text = Enum.GetName(typeof(EdifactEnums.TransaktionsStatus), (int)status[0]) ?? status;
		}

		private string Zelle(int spalte)
		{
			ListViewItem item = lvTransaktion.SelectedItems.Count > 0 ? lvTransaktion.SelectedItems[0] : lvTransaktion.FocusedItem;
			if (item == null)
				return "";
			if (spalte < 0)
				return Convert.ToString(item.Tag);
			return item.SubItems.Count > spalte ? item.SubItems[spalte].Text : "";
		}

		private void lvTransaktion_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvTransaktion.FocusedItem != null)
				lblInfo.Text = Sprachtools.Translate("Transaktion {0} gewählt.", lvTransaktion.FocusedItem.SubItems[colNummer.Index].Text);
		}

		#endregion
	}
}
