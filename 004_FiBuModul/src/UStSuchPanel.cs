/*
 * A search panel that lists VAT positions from the UStPositionen table in one list view, grouped
 * under one bold header row per position. The selected tab and the Typ property together decide
 * which eTyp value is queried. Tab changes, field changes and typing do not search at once; each
 * starts a 500 ms timer, and its tick runs SucheBeginnen. No search runs until a connection has
 * come in through DataBase or User.
 */
using System;
using FiBuModul.AuswertungsAufbau.Umsatzsteuer;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using System.Runtime.InteropServices;

namespace FiBuModul
{
	/// <summary>
	/// Suchpanel für Umsatzsteuerpositionen.
	/// Wird keine Datenbankverbindung gesetzt, so wird der Suchvorgang nicht durchgeführt.
	/// </summary>
	public class UStSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private System.Windows.Forms.TabPage tabUR;
		private System.Windows.Forms.TabPage tabUN;
		public System.Windows.Forms.GroupBox gbSuche;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		private System.Windows.Forms.TabPage tabUSt;
		private System.Windows.Forms.GroupBox gbPositionen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvUSTListView;
		private System.Windows.Forms.ColumnHeader chUSTID;
		private System.Windows.Forms.ColumnHeader chBereich;
		private System.Windows.Forms.ColumnHeader chUSTZeile;
		private System.Windows.Forms.ColumnHeader chUSTSpalte;
		private System.Windows.Forms.Button buErweitern;
		private SuchergebnisLabel tbSearchResult;

		/// <summary>
		/// Appended as the LIMIT of the grouped position query, so it caps the number of header
		/// rows, not detail rows; the default 5000 yields " limit 5000".
		/// </summary>
		private int displayMax = 5000;
		/// <summary>
		/// One static bold 12-pixel font, shared by the header rows of every panel instance.
		/// </summary>
		private static readonly System.Drawing.Font fHeaderFont = new Font("Arial", 12.0F,System.Drawing.FontStyle.Bold, GraphicsUnit.Pixel, 0);
		/// <summary>
		/// Declaration kind: Jährliche keeps the annex tabs and maps the main tab to Erklärung,
		/// while any other value maps it to Voranmeldung.
		/// </summary>
		private FiBuModul.Base.UStVoranmeldungArt typ ;


		public UStSuchPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Types are given in the order of the four columns: Pos./KZ, Bezeichnung, Zeile,
			// Spalte.
			this.UStListView.SetColumnTypes(new WindowsControlLibrary.ZephirColumnTypes[]{WindowsControlLibrary.ZephirColumnTypes.Int,WindowsControlLibrary.ZephirColumnTypes.String,WindowsControlLibrary.ZephirColumnTypes.Int,WindowsControlLibrary.ZephirColumnTypes.Int});
			// Anlage UN is taken off at construction, so at first only the main tab and Anlage UR
			// can be selected.
			tabControl1.TabPages.Remove(this.tabUN);
			tabControl1.SelectedTab = this.tabUSt;
		}

	
		#region allg. Properties
		public int DisplayMax
		{
			get{return displayMax;}
			set {displayMax = value;}
		}
		/// <summary>
		/// Write-only, and the User setter can also replace this connection, so the last one set
		/// wins.
		/// </summary>
		public DatabaseLibrary.DB_Connection DataBase
		{
			set { dbConn = value;}
		}
		#endregion

		#region InitializeComponent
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

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.gbPositionen = new System.Windows.Forms.GroupBox();
			this.lvUSTListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chUSTID = new System.Windows.Forms.ColumnHeader();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
			this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.tbSearchResult = new SuchergebnisLabel();
			this.buErweitern = new System.Windows.Forms.Button();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabUSt = new System.Windows.Forms.TabPage();
			this.tabUR = new System.Windows.Forms.TabPage();
			this.tabUN = new System.Windows.Forms.TabPage();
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
			this.gbPositionen.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.lvUSTListView});
			this.gbPositionen.Location = new System.Drawing.Point(0, 112);
			this.gbPositionen.Name = "gbPositionen";
			this.gbPositionen.Size = new System.Drawing.Size(456, 392);
			this.gbPositionen.TabIndex = 24;
			this.gbPositionen.TabStop = false;
			this.gbPositionen.Text = "Positionen";
			// 
			// lvUSTListView
			// 
			this.lvUSTListView.AllowColumnReorder = true;
			this.lvUSTListView.BackColor = System.Drawing.SystemColors.Window;
			this.lvUSTListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.chUSTID,
																							this.chBereich,
																							this.chUSTZeile,
																							this.chUSTSpalte});
			this.lvUSTListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvUSTListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvUSTListView.FullRowSelect = true;
			this.lvUSTListView.GridLines = true;
			this.lvUSTListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvUSTListView.HideSelection = false;
			this.lvUSTListView.Location = new System.Drawing.Point(3, 17);
			this.lvUSTListView.Name = "lvUSTListView";
			this.lvUSTListView.Protected = false;
			this.lvUSTListView.Size = new System.Drawing.Size(450, 372);
			this.lvUSTListView.TabIndex = 2;
			this.lvUSTListView.UseCompatibleStateImageBehavior = false;
			this.lvUSTListView.View = System.Windows.Forms.View.Details;
			// 
			// chUSTID
			// 
			this.chUSTID.Text = "Pos./ KZ";
			this.chUSTID.Width = 65;
			// 
			// chBereich
			// 
			this.chBereich.Text = "Bezeichnung";
			this.chBereich.Width = 255;
			// 
			// chUSTZeile
			// 
			this.chUSTZeile.Text = "Zeile";
			this.chUSTZeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chUSTSpalte
			// 
			this.chUSTSpalte.Text = "Spalte";
			this.chUSTSpalte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.tbSearchResult,
																				  this.buErweitern,
																				  this.tbSuchText,
																				  this.label1,
																				  this.cobSuchFelder});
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
			this.buErweitern.Location = new System.Drawing.Point(336, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(88, 23);
			this.buErweitern.TabIndex = 18;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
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
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.TextChanged += new System.EventHandler(this.cobSuch_SelectedIndexChanged);
			//
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.ControlGuid = new System.Guid("770e9e8f-c57a-4b01-99fa-e0563f426e7c");
			this.tabControl1.Controls.Add(this.tabUSt);
			this.tabControl1.Controls.Add(this.tabUR);
			this.tabControl1.Controls.Add(this.tabUN);
			this.tabControl1.ItemSize = new System.Drawing.Size(141, 20);
			this.tabControl1.Location = new System.Drawing.Point(0, 88);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(456, 32);
			this.tabControl1.TabIndex = 22;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabUSt
			// 
			this.tabUSt.Location = new System.Drawing.Point(4, 24);
			this.tabUSt.Name = "tabUSt";
			this.tabUSt.Size = new System.Drawing.Size(448, 4);
			this.tabUSt.TabIndex = 0;
			this.tabUSt.Text = "Umsatzsteuererklärung";
			// 
			// tabUR
			// 
			this.tabUR.Location = new System.Drawing.Point(4, 24);
			this.tabUR.Name = "tabUR";
			this.tabUR.Size = new System.Drawing.Size(448, 4);
			this.tabUR.TabIndex = 1;
			this.tabUR.Text = "Anlage UR";
			this.tabUR.Visible = false;
			// 
			// tabUN
			// 
			this.tabUN.Location = new System.Drawing.Point(4, 24);
			this.tabUN.Name = "tabUN";
			this.tabUN.Size = new System.Drawing.Size(448, 4);
			this.tabUN.TabIndex = 2;
			this.tabUN.Text = "Anlage UN";
			this.tabUN.Visible = false;
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// UStSuchPanel
			// 
			this.Controls.Add(this.panel1);
			this.Name = "UStSuchPanel";
			this.Size = new System.Drawing.Size(456, 504);
			this.panel1.ResumeLayout(false);
			this.gbPositionen.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
		#region Spezifische Properties
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView UStListView
		{
			get { return lvUSTListView; }
		}

		public FiBuModul.Base.UStVoranmeldungArt Typ
		{
			get {return typ;}
			set 
			{
				typ = value; 
				// Any kind other than Jährliche removes both annex tabs, leaving only the main tab
				// with the advance-return caption.
				if(typ != null && typ != FiBuModul.Base.UStVoranmeldungArt.Jährliche)
				{
					tabControl1.TabPages.Remove(this.tabUN); 
					tabControl1.TabPages.Remove(this.tabUR); 
					this.tabUSt.Text = Sprachtools.Translate("Umsatzsteuer - Voranmeldung"); 
				}
				else
				{
					this.tabUSt.Text = Sprachtools.Translate("Umsatzsteuererklärung");
				}
			}
		}
		#endregion
		#region überschriebene Methoden
		#region mit Implementierung
		/// <summary>
		/// Uses the same tab-and-typ decision chain as SucheBeginnen_USt, so the two must be
		/// changed together or the reported type will not match the listed rows.
		/// </summary>
		public PositionsTyp PositionsTyp
		{
			get
			{
				if(tabControl1.SelectedTab == this.tabUN)
					return PositionsTyp.AnlageUN;
				else if (tabControl1.SelectedTab == this.tabUR)
					return PositionsTyp.AnlageUR;
				else if (tabControl1.SelectedTab == this.tabUSt && typ == FiBuModul.Base.UStVoranmeldungArt.Jährliche)
					return PositionsTyp.Erklärung;
				else
					return PositionsTyp.Voranmeldung;
			}
		}
		#endregion
		public override void SuchfeldFokussieren()
		{

		}
		public override void SucheBeginnen()
		{
			this.SucheBeginnen_USt();
		}
		public override void Listenwechsel()
		{
			// Moves keyboard focus into the list and, if it has rows, selects the first one (a
			// header row).
			lvUSTListView.Focus();
			lvUSTListView.Select();
			if(lvUSTListView.Items.Count>0)
				lvUSTListView.Items[0].Selected = true;
		}

		/// <summary>
		/// Every tab shows the one list view (filled for the tab's type by SucheBeginnen_USt).
		/// </summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				return lvUSTListView;
			}
		}
		public override Benutzerverwaltung.User User
		{
			set 
			{
				// A null user leaves the previous connection in place.
				user= value; 
				if(value != null)
					this.dbConn = user.Datenbankverbindung; 
			}
		}
		#endregion
	

		/// <summary>
		/// Runs in two stages: one grouped query gives the positions, then each position gets its
		/// own query for its detail rows. For example, position 5 gives a header row and then every
		/// row with the same eTyp and UstPosition = 5.
		/// </summary>
		private void SucheBeginnen_USt()
		{
			if(dbConn== null)
				return;

			//Liste leeren
			this.lvUSTListView.Items.Clear();
			IList liUsts=null;
			string ustEinschr = " from UStPositionen u";
			if(tabControl1.SelectedTab == this.tabUN)
				ustEinschr += " where eTyp = " + (int)PositionsTyp.AnlageUN;
			else if (tabControl1.SelectedTab == this.tabUR)
				ustEinschr += " where eTyp = " + (int)PositionsTyp.AnlageUR;
			else if (tabControl1.SelectedTab == this.tabUSt && typ == FiBuModul.Base.UStVoranmeldungArt.Jährliche)
				ustEinschr += " where eTyp = " + (int)PositionsTyp.Erklärung;
			else
				ustEinschr += " where eTyp = " + (int)PositionsTyp.Voranmeldung;
			// Grouping by UstPosition gives one row per position, whose number and aBezeichnung
			// fill the header row.
			liUsts = dbConn.getmore(" select u.UstPosition, u.aBezeichnung" + ustEinschr + " group by u.UstPosition "+
				" limit " + DisplayMax);
			System.Drawing.Font fHeader = fHeaderFont;

			foreach(IList l in liUsts)
			{	
				//Header
				ListViewItem item = new System.Windows.Forms.ListViewItem(l[0]+"");
				item.SubItems.Add(l[1].ToString());
				item.SubItems.Add("");item.SubItems.Add("");item.SubItems.Add("");
				item.Tag = 0;
				item.Font = fHeader;
				lvUSTListView.Items.Add(item);
				string ustEinsch2 = " from UStPositionen u";
				if(tabControl1.SelectedTab == this.tabUN)
					ustEinsch2 += " where eTyp = " + (int)PositionsTyp.AnlageUN;
				else if (tabControl1.SelectedTab == this.tabUR)
					ustEinsch2 += " where eTyp = " + (int)PositionsTyp.AnlageUR;
				else if (tabControl1.SelectedTab == this.tabUSt && typ == FiBuModul.Base.UStVoranmeldungArt.Jährliche)
					ustEinsch2 += " where eTyp = " + (int)PositionsTyp.Erklärung;
				else
					ustEinsch2 += " where eTyp = " + (int)PositionsTyp.Voranmeldung;
				

				// Limits the detail query to the position of the current header row.
				ustEinsch2 = ustEinsch2 + " and u.UstPosition= "+l[0].ToString();

				using(IDataReaderEx dr = 
						  dbConn.getResultReaderEx(" select u.aDetailliert, UStZeile, UStSpalte, Kennzahl, u.USTID "+ustEinsch2,
						  new Parameter[]{}))
				{
					while(dr.Read())
					{
						// Starts with one empty cell per column, so each cell below can be set by
						// its column's Index.
						ListViewItem item2 = new System.Windows.Forms.ListViewItem(new string[this.lvUSTListView.Columns.Count]);
						item2.SubItems[chUSTID.Index].Text = dr.GetString("Kennzahl");
						item2.SubItems[chUSTZeile.Index].Text = dr.GetString("UStZeile");
						item2.SubItems[chUSTSpalte.Index].Text = dr.GetString("UStSpalte");
						// aDetailliert holds JSON; the text comes out in the current user's ISO
						// 639-2/B language.
						item2.SubItems[chBereich.Index].Text   = new DatabaseLibrary.JSON.ZJson(User.Current.ISO639_2B, dr.GetString("aDetailliert")).GetString();
						item2.Tag = dr.GetInt32("USTID");
						lvUSTListView.Items.Add(item2);	
					}
				}
				
				// Runs after each position, so the label shows a running total that counts header
				// rows too.
				DisplayResultStatus(tbSearchResult,lvUSTListView.Items.Count);
			}
		}



		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each armed timer run exactly one search.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// While a search is pending, more events do not restart the timer, so a burst of
			// changes within 500 ms ends in one search.
			if(!suchVerzögerungsTimer.Enabled)		
			{
				suchVerzögerungsTimer.Interval=500; 
				suchVerzögerungsTimer.Start();
			}
		}

		private void cobSuch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A change of search field only triggers a search when search text has been entered.
			if(tbSuchText.Text.Length!=0)
				if(!suchVerzögerungsTimer.Enabled)		
				{
					suchVerzögerungsTimer.Interval=500; 
					suchVerzögerungsTimer.Start();
				}
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			if(tbSuchText.Text.Length != 0)
			{
				// The old result count is cleared as soon as the text changes, before the delayed
				// search refills it.
				tbSearchResult.Text ="";
				if(!suchVerzögerungsTimer.Enabled)		
				{
					suchVerzögerungsTimer.Interval=500; 
					suchVerzögerungsTimer.Start();
				}
			}
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		public override void Erweitern()
		{
			// Passes the button to the base class as the source of the expand request.
			base.OnErweitern(this.buErweitern);		
		}
	}
}
