using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// Suchpanel der gespeicherten XML-Strukturen (Tabelle xmlschema): die des Exports oder, mit
	/// IsExport false, die des Imports. Jeder Eintrag trägt die XMLSchemaID im Tag.
	/// </summary>
	public class XMLSchemaSuchPanel : SuchPanel
	{
		private bool isExport;

		private GroupBox gbSuche;
		private ZephirLabel laSuche;
		private ZephirTextBox tbSuche;
		private ZephirLabel lblDatensätze;
		private GroupBox gbListe;
		private ZephirListView lvMuster;

		public XMLSchemaSuchPanel()
		{
			InitializeComponent();
			tbSuche.TextChanged += new EventHandler(OnBenutzereingabe);
		}

		/// <summary>
		/// Ob die Strukturen des Exports (sonst die des Imports) gezeigt werden.
		/// </summary>
		public bool IsExport
		{
			get { return isExport; }
			set { isExport = value; }
		}

		public ZephirListView MusterListView
		{
			get { return lvMuster; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvMuster; }
		}

		public override void SucheBeginnen()
		{
			lvMuster.Items.Clear();
			DB_Connection db = User == null ? null : User.Datenbankverbindung;
			if (db == null)
				return;
			using (DataReaderEx rd = db.getResultReaderEx("SELECT XMLSchemaID, aSchemaName, aModul, aArt, dateSchemaDatum FROM xmlschema " +
				"WHERE bIsExport = @export AND aSchemaName LIKE @suche ORDER BY aSchemaName",
				new Parameter("export", isExport ? 1 : 0), new Parameter("suche", "%" + tbSuche.Text.Trim() + "%")))
			{
				while (rd.Read())
				{
					ListViewItem item = new ListViewItem(new string[] {
						rd.GetNullsafeString("aSchemaName"), rd.GetNullsafeString("aModul"), rd.GetNullsafeString("aArt"),
						rd.GetNullsafeDateTime("dateSchemaDatum").ToShortDateString() });
					item.Tag = rd.GetInt32("XMLSchemaID");
					lvMuster.Items.Add(item);
				}
			}
			DisplayResultStatus(lblDatensätze, lvMuster.Items.Count);
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		private void InitializeComponent()
		{
			gbSuche = new GroupBox();
			laSuche = new ZephirLabel();
			tbSuche = new ZephirTextBox();
			lblDatensätze = new ZephirLabel();
			gbListe = new GroupBox();
			lvMuster = new ZephirListView();
			gbSuche.SuspendLayout();
			gbListe.SuspendLayout();
			SuspendLayout();
			gbSuche.Controls.Add(laSuche);
			gbSuche.Controls.Add(tbSuche);
			gbSuche.Controls.Add(lblDatensätze);
			gbSuche.Dock = DockStyle.Top;
			gbSuche.Size = new System.Drawing.Size(394, 76);
			gbSuche.TabStop = false;
			gbSuche.Text = Sprachtools.Translate("Suche");
			laSuche.Location = new System.Drawing.Point(8, 20);
			laSuche.Size = new System.Drawing.Size(80, 21);
			laSuche.Text = Sprachtools.Translate("Name");
			tbSuche.Location = new System.Drawing.Point(88, 20);
			tbSuche.Size = new System.Drawing.Size(200, 21);
			tbSuche.TabIndex = 0;
			lblDatensätze.Location = new System.Drawing.Point(8, 48);
			lblDatensätze.Size = new System.Drawing.Size(200, 21);
			gbListe.Controls.Add(lvMuster);
			gbListe.Dock = DockStyle.Fill;
			gbListe.TabStop = false;
			gbListe.Text = Sprachtools.Translate("XML-Strukturen");
			lvMuster.Columns.Add(Sprachtools.Translate("Name"), 140);
			lvMuster.Columns.Add(Sprachtools.Translate("Bereich"), 80);
			lvMuster.Columns.Add(Sprachtools.Translate("Art"), 90);
			lvMuster.Columns.Add(Sprachtools.Translate("Datum"), 80);
			lvMuster.Dock = DockStyle.Fill;
			lvMuster.FullRowSelect = true;
			lvMuster.GridLines = true;
			lvMuster.HideSelection = false;
			lvMuster.MultiSelect = false;
			lvMuster.TabIndex = 1;
			lvMuster.View = View.Details;
			Controls.Add(gbListe);
			Controls.Add(gbSuche);
			Size = new System.Drawing.Size(394, 544);
			gbSuche.ResumeLayout(false);
			gbListe.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
