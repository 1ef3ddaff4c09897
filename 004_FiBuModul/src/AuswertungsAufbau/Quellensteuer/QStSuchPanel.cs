/*
 * Lists the Quellensteuer positions of one year and of the SKR from the FiBu parameters as a
 * two-level list: a bold header row per main position, followed by its detail rows. The
 * constructor fills the year combo box from the database. SucheBeginnen_QSt runs one grouped query
 * for the header rows and then one query per header for its details, filtered by the search text.
 * Typing starts the search through a timer, clearing the text runs it at once, and so does a tab
 * change. The search runs only after dbConn has been set through the User or DataBase setter.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.AuswertungsAufbau.Quellensteuer
{
	public class QStSuchPanel : SuchPanel
	{
		/// <summary>
		/// Only stored here; setting it also resets the tab caption, whatever the value.
		/// </summary>
		private Abrechnungsintervall typ;

		private FiBuParameter fibuparameter;

		/// <summary>
		/// Inserted as the LIMIT of the header query, so with the default 0 no position is listed;
		/// it counts header rows only, never detail rows.
		/// </summary>
		private int displayMax;

		/// <summary>
		/// Shared by all instances and never disposed; marks the header rows.
		/// </summary>
		private static readonly Font boldFont = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Pixel, 0);

		private IContainer components;

		private Panel panel1;

		/// <summary>
		/// Delays the search while the user types; see tbSuchText_TextChanged.
		/// </summary>
		private Timer suchVerzögerungsTimer;

		public ZephirTabControl tabControl1;

		public GroupBox gbSuche;

		public ZephirTextBox tbSuchText;

		private ZephirLabel label1;

		public ZephirComboBox cobSuchFelder;

		public TabPage tabQSt;

		private GroupBox gbPositionen;

		public ZephirListView lvQSTListView;

		private ColumnHeader chQSTID;

		public ColumnHeader chBereich;

		private ColumnHeader chQSTZeile;

		private ColumnHeader chQSTSpalte;

		private Button buErweitern;

		private SuchergebnisLabel tbSearchResult;

		public QStSuchPanel()
		{
			InitializeComponent();

			// Without a current user (designer), fibuparameter stays null and no year is listed.
			if (User.Current == null)
			{
				return;
			}
			fibuparameter = FiBuParameter.GetFibuParameter();

			// The years of the layout, the latest selected; without any, the current business year.
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Jahr FROM ustpositionen WHERE eTyp=@eTyp AND Jahr>0 AND eSKR=@eSKR ORDER BY Jahr",
				new Parameter("eTyp", (int)PositionsTyp.Quellensteuer), new Parameter("eSKR", fibuparameter.SKR.ID)))
			{
				while (reader.Read())
				{
					cobSuchFelder.Items.Add(reader.GetInt32(0));
				}
			}
			if (cobSuchFelder.Items.Count == 0)
			{
				cobSuchFelder.Items.Add(fibuparameter.DateBeginnJahr.Year);
			}
			cobSuchFelder.SelectedIndex = cobSuchFelder.Items.Count - 1;
		}

		/// <summary>
		/// Null whenever a tab other than tabQSt is selected.
		/// </summary>
		public override ZephirListView ActiveListView => tabControl1.SelectedTab == tabQSt ? lvQSTListView : null;

		public DB_Connection DataBase
		{
			set
			{
				dbConn = value;
			}
		}

		public PositionsTyp PositionsTyp => PositionsTyp.Quellensteuer;

		public Abrechnungsintervall Typ
		{
			get
			{
				return typ;
			}
			set
			{
				typ = value;
				tabQSt.Text = Sprachtools.Translate("Quellensteuer");
			}
		}

		/// <summary>
		/// A null user leaves the current dbConn unchanged.
		/// </summary>
		public override User User
		{
			set
			{
				user = value;
				if (value != null)
				{
					dbConn = user.Datenbankverbindung;
				}
			}
		}

		public int DisplayMax
		{
			get
			{
				return displayMax;
			}
			set
			{
				displayMax = value;
			}
		}

		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Moves the focus into the list and selects its first row, if any.
		/// </summary>
		public override void Listenwechsel()
		{
			lvQSTListView.Focus();
			lvQSTListView.Select();
			if (lvQSTListView.Items.Count > 0)
			{
				lvQSTListView.Items[0].Selected = true;
			}
		}

		public override void SucheBeginnen()
		{
			SucheBeginnen_QSt();
		}

		public void SucheBeginnen_QSt()
		{
			if (dbConn == null)
			{
				return;
			}
			lvQSTListView.Items.Clear();
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(" FROM UStPositionen u");
			// The year is taken from the combo box, which the constructor fills with at least one
			// entry whenever a user is logged in.
			stringBuilder.Append(" WHERE eTyp = " + 4).Append(" AND u.OPTIONS BETWEEN -1 AND 0").Append(" AND jahr = " + ((ComboBox)cobSuchFelder).SelectedItem.ToString())
				.Append(" AND eSKR =" + fibuparameter.SKR.ID);
			// GROUP BY yields one header row per UstPosition, carrying that group's aBezeichnung
			// and jahr.
			IList more = dbConn.getmore(string.Format(" SELECT u.UstPosition, u.aBezeichnung, u.jahr {0} GROUP BY u.UstPosition LIMIT {1}", stringBuilder.ToString(), DisplayMax));
			Font font = boldFont;
			List<ListViewItem> list = new List<ListViewItem>();
			foreach (IList item in more)
			{
				ListViewItem listViewItem = new ListViewItem(item[0]?.ToString() ?? "");
				listViewItem.SubItems.Add(item[1].ToString());
				listViewItem.SubItems.Add("");
				listViewItem.SubItems.Add("");
				listViewItem.SubItems.Add("");
				listViewItem.Font = font;
				// The UStHauptPosition tag marks a header row, while detail rows carry their int
				// USTID, so handlers can tell the two kinds apart by Tag.
				UStHauptPosition uStHauptPosition = new UStHauptPosition(PositionsTyp.Quellensteuer, Convert.ToInt32(item[2]), Convert.ToInt32(item[0]), item[1].ToString(), fibuparameter.SKR);
				listViewItem.Tag = uStHauptPosition;
				list.Add(listViewItem);
				StringBuilder stringBuilder2 = new StringBuilder();
				stringBuilder2.Append(" FROM UStPositionen u");
				stringBuilder2.Append(" WHERE eTyp = " + 4);
				stringBuilder2.Append(" AND u.UstPosition= " + item[0].ToString()).Append(" AND jahr =" + ((ComboBox)cobSuchFelder).SelectedItem)
					.Append(" AND eSKR =" + fibuparameter.SKR.ID);
				// The search text filters only the detail rows; every header row is listed even
				// when none of its details match.
				if (tbSuchText.Text != "")
				{
					// Doubles backslashes and single quotes so the text stays inside the quoted
					// LIKE literals.
					string suchText = tbSuchText.Text.Replace("\\", "\\\\").Replace("'", "''");
					stringBuilder2.Append(" AND (aBezeichnung LIKE '%").Append(suchText + "%'").Append(" OR UStZeile LIKE '%").Append(suchText + "%'")
						.Append(" OR UStspalte LIKE '%")
						.Append(suchText + "%'")
						.Append(" OR Kennzahl LIKE '%")
						.Append(suchText + "%'")
						.Append(" OR adetailliert LIKE '%")
						.Append(suchText + "%')");
				}
				using IDataReaderEx dataReaderEx = dbConn.getResultReaderEx(string.Format(" SELECT u.aDetailliert, UStZeile, UStSpalte, Kennzahl, u.USTID {0} ORDER BY u.UStZeile,u.UStSpalte", stringBuilder2.ToString()));
				while (dataReaderEx.Read())
				{
					// Starts with one empty cell per column so each cell can be set through its
					// header's Index, which stays fixed when the user reorders columns.
					ListViewItem listViewItem2 = new ListViewItem(new string[lvQSTListView.Columns.Count]);
					listViewItem2.SubItems[chQSTID.Index].Text = dataReaderEx.GetString("Kennzahl");
					listViewItem2.SubItems[chQSTZeile.Index].Text = dataReaderEx.GetString("UStZeile");
					listViewItem2.SubItems[chQSTSpalte.Index].Text = dataReaderEx.GetString("UStSpalte");
					// aDetailliert is read as ZJson text in the current user's language code.
					listViewItem2.SubItems[chBereich.Index].Text = new ZJson(User.Current.ISO639_2B, dataReaderEx.GetString("aDetailliert")).GetString();
					listViewItem2.Tag = dataReaderEx.GetInt32("USTID");
					list.Add(listViewItem2);
				}
			}
			// Adds all rows in one call after the loops, instead of one row at a time.
			lvQSTListView.Items.AddRange(list.ToArray());
			// The reported count includes header and detail rows alike.
			DisplayResultStatus(tbSearchResult, lvQSTListView.Items.Count);
		}

		public override void SuchfeldFokussieren()
		{
		}

		private void buErweitern_Click(object sender, EventArgs e)
		{
			Erweitern();
		}

		private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
		{
			// Stopping first makes each timer start trigger exactly one search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Searches whichever tab is selected; only the focus depends on tabQSt.
			SucheBeginnen_QSt();
			if (tabControl1.SelectedTab == tabQSt)
			{
				lvQSTListView.Focus();
			}
		}

		private void tbSuchText_TextChanged(object sender, EventArgs e)
		{
			// Clearing the text starts the search at once, so the list shows all positions again.
			if (tbSuchText.Text.Length != 0)
			{
				tbSearchResult.Text = "";
				// A running timer is not restarted, so the search runs 500 ms after the first
				// keystroke of a burst, not after the last one.
				if (!suchVerzögerungsTimer.Enabled)
				{
					suchVerzögerungsTimer.Interval = 500;
					suchVerzögerungsTimer.Start();
				}
			}
			else
			{
				SucheBeginnen();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: search box on top, tab strip below it, and the list filling the rest.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.lvQSTListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chQSTID = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.chQSTZeile = new System.Windows.Forms.ColumnHeader();
            this.chQSTSpalte = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabQSt = new System.Windows.Forms.TabPage();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbPositionen);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(456, 504);
            this.panel1.TabIndex = 18;
            // 
            // gbPositionen
            // 
            this.gbPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPositionen.Controls.Add(this.lvQSTListView);
            this.gbPositionen.Location = new System.Drawing.Point(0, 112);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(456, 392);
            this.gbPositionen.TabIndex = 24;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Positionen";
            // 
            // lvQSTListView
            // 
            this.lvQSTListView.AllowColumnReorder = true;
            this.lvQSTListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvQSTListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chQSTID,
            this.chBereich,
            this.chQSTZeile,
            this.chQSTSpalte});
            this.lvQSTListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQSTListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQSTListView.FullRowSelect = true;
            this.lvQSTListView.GridLines = true;
            this.lvQSTListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvQSTListView.HideSelection = false;
            this.lvQSTListView.Location = new System.Drawing.Point(3, 17);
            this.lvQSTListView.Name = "lvQSTListView";
            this.lvQSTListView.Protected = false;
            this.lvQSTListView.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvQSTListView.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvQSTListView.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvQSTListView.RecoverText = "";
            this.lvQSTListView.Size = new System.Drawing.Size(450, 372);
            this.lvQSTListView.SpalteAnpassen = true;
            this.lvQSTListView.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvQSTListView.TabIndex = 2;
            this.lvQSTListView.UseCompatibleStateImageBehavior = false;
            this.lvQSTListView.View = System.Windows.Forms.View.Details;
            // 
            // chQSTID
            // 
            this.chQSTID.Text = "Pos./ KZ";
            this.chQSTID.Width = 65;
            // 
            // chBereich
            // 
            this.chBereich.Text = "Bezeichnung";
            this.chBereich.Width = 255;
            // 
            // chQSTZeile
            // 
            this.chQSTZeile.Text = "Zeile";
            this.chQSTZeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chQSTSpalte
            // 
            this.chQSTSpalte.Text = "Spalte";
            this.chQSTSpalte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(456, 88);
            this.gbSuche.TabIndex = 23;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(304, 23);
            this.tbSearchResult.TabIndex = 19;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(335, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(98, 23);
            this.buErweitern.TabIndex = 18;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(232, 21);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(336, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("770e9e8f-c57a-4b01-99fa-e0563f426e7c");
            this.tabControl1.Controls.Add(this.tabQSt);
            this.tabControl1.ItemSize = new System.Drawing.Size(141, 20);
            this.tabControl1.Location = new System.Drawing.Point(0, 88);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(456, 32);
            this.tabControl1.TabIndex = 22;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabQSt
            // 
            this.tabQSt.Location = new System.Drawing.Point(4, 24);
            this.tabQSt.Name = "tabQSt";
            this.tabQSt.Size = new System.Drawing.Size(448, 4);
            this.tabQSt.TabIndex = 0;
            this.tabQSt.Text = "Quellensteuer";
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // QStSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "QStSuchPanel";
            this.Size = new System.Drawing.Size(456, 504);
            this.panel1.ResumeLayout(false);
            this.gbPositionen.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
