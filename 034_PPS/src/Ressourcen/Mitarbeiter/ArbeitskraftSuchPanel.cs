/*
 * Searches Arbeitskraft records and lists each match with its number, name, short code, subtype
 * and Werkbereich. Changes to the search kind, the subtype picker and the former-staff box start a
 * search through SucheBeginnen and AbfrageBeginnnen, while text box edits go to OnBenutzereingabe
 * instead. AbfrageBeginnnen resets the shared query field and fills it with text conditions, then
 * ErweiterungAbfragen appends subtype and number limits. The result is wrapped in a date filter,
 * and the rows are loaded into lvArbeitskraft with each ArbeitskraftID kept in the item's Tag.
 * Within this class, dbConn is assigned only by the User setter.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PPS.Ressourcen.Mitarbeiter
{
	/// <summary>
	/// Beschreibung für ArbeitskraftSuchPanel.
	/// </summary>
	public class ArbeitskraftSuchPanel : WindowsControlLibrary.SuchPanel
	{
		/// <summary>
		/// When true, the next query adds TeamID IS NULL; set by the hidden checkbox handler and by
		/// NichtzugeordneteAnzeigen.
		/// </summary>
		bool nichtzugeordnete;
		/// <summary>
		/// Holds the condition part of the current search; AbfrageBeginnnen empties it first and
		/// ErweiterungAbfragen appends to it.
		/// </summary>
		public string query;
		#region designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private System.Windows.Forms.GroupBox groupBox1;
		private ImageList imageList1;
		private WindowsControlLibrary.BaseControls.ZephirLabel labelTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerBis;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbNummerVon;
		private WindowsControlLibrary.Strukturen.StrukturenPicker ucTypVon;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbNichtzugeordnete;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArbeitskraft;
		private ColumnHeader chNummer;
		private ColumnHeader chName;
		private ColumnHeader chMatchcode;
		private ColumnHeader chUnterTyp;
		private ZephirCheckBox cbAusgeschieden;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbDatensätze;
		private ColumnHeader chWerkbereich;
		
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ArbeitskraftSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			isLoading=true;
			// isLoading stays true until the end of the constructor, so the picker and
			// former-staff handlers, which check it, skip searching while the controls are set up.
			InitializeComponent();
			cobSuchArt.Items.Add(PPS.Konstanten.Konstanten.ALLEFELDER);
			cobSuchArt.Items.Add(PPS.Konstanten.Konstanten.BEZ_PROPNAME);
			cobSuchArt.Items.Add(PPS.Konstanten.Konstanten.KÜRZEL);
			cobSuchArt.Items.Add(PPS.Konstanten.Konstanten.NUMMER_PROPNAME);
			cobSuchArt.Items.Add(PPS.Konstanten.Konstanten.WERCKBEREICH);
			cobSuchArt.SelectedIndex=0;
			// One STRING type for each of the five list columns added in InitializeComponent.
			lvArbeitskraft.SetColumnTypes(ZephirColumnTypes.STRING,ZephirColumnTypes.STRING,ZephirColumnTypes.STRING,ZephirColumnTypes.STRING,ZephirColumnTypes.STRING);
			ucTypVon.StrukturTyp=StrukturTyp.Arbeitskraft;
			ucTypVon.User=WindowsControlLibrary.Benutzerverwaltung.User.Current;
			tbNummerBis.Text="";
			tbNummerVon.Text="";
			user=WindowsControlLibrary.Benutzerverwaltung.User.Current;
			isLoading=false;
		}


		/// <summary>
		/// Übergabeparameter zur VorAuswahl
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			// Null becomes an empty string; the change reaches tbSuche_TextChanged and does not
			// start a search directly.
			tbSuche.Text = nummer==null?"":nummer;
		}

		/// <summary>
		/// Übetragen des Benutzers
		/// </summary>
		public override WindowsControlLibrary.Benutzerverwaltung.User User
		{
			set	
			{
				// The assigned value is not read: both user and dbConn come from User.Current.
				user=WindowsControlLibrary.Benutzerverwaltung.User.Current;
				dbConn=user.Datenbankverbindung;
			}
		}
		#endregion
		
		#region Ereignissbehandlung

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{          				
			OnBenutzereingabe(sender,e);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}	
		#endregion

		#region Funktionen
		/// <summary>
		/// Suche beginnt
		/// </summary>
		public override void  SucheBeginnen()
		{
			// The constructor's SelectedIndex=0 already raises this path through
			// cobSuchArt_SelectedIndexChanged, before the constructor assigns user; this check
			// decides whether that call queries.
			if (user!=null)
			{
				AbfrageBeginnnen(tbSuche.Text,cobSuchArt.Text);
			}
		}

		/// <summary>
		/// Suchfeld fokussieren
		/// </summary>
		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
			tbSuche.Select();
		}

		/// <summary>
		/// Listenwechsel
		/// </summary>
		public override void Listenwechsel()
		{
			// Does nothing on an empty list; otherwise focuses it and selects the first row.
			if (ActiveListView.Items.Count>0)
			{
				ActiveListView.Focus();
				ActiveListView.Items[0].Selected=true;
			}
		}
		
		/// <summary>
		/// Gibt die aktive Listview zurück
		/// </summary>
		public override ZephirListView ActiveListView
		{
			get
			{
				return lvArbeitskraft;
			}
		}

		/// <summary>
		/// Abfrage machen
		/// </summary>
		/// <param name="search"></param>
		/// <param name="Art"></param>
		private void AbfrageBeginnnen(string search, string Art)
		{
			query="";
			string sel="";
		    if(nichtzugeordnete==false)
			{
				// Start and leave dates come from Leiharbeiter when PersID is null and from
				// Personal otherwise. The active-only test is part of the Personal join condition
				// rather than WHERE, so an inactive Personal row leaves null p columns instead of
				// removing the Arbeitskraft row; its null dateEintritt then fails the outer
				// dateEintritt < NOW() test.
				sel="SELECT l.Nummer as LNummer,l.aVname as LVName,l.aname as lname,p.bMitarbeiternochaktiv, k.aFirm1,k.Nummer as KundenNummer, "+
					"a.TeamID,a.leiharbeiterID,a.LieferantID,a.ArbeitskraftID,a.PersID,a.UnterTypID, " +
					"h.aMatchCode,p.aVname as PVName,p.aName as PName,ts.lft,ts.rgt,ts.root,h.anummer,ts.StrukturTypID,ts.aBezeichnung as UnterTypBezeichnung," +
					"IF(a.persid IS NULL, l.dateEintritt, p.dateEintritt) AS dateEintritt, IF(a.persid IS NULL, l.dateAustritt, p.dateAustritt) AS dateAustritt, " +
					"b.aBez AS Werkbereich " +
					"FROM Arbeitskraft a  " +
					"LEFT JOIN StrukturTyp ts ON a.UnterTypID = ts.StrukturTypID " +
					"LEFT JOIN Personal p ON a.PersID = p.PersID " +(!cbAusgeschieden.Checked?"AND p.bMitarbeiternochaktiv=1 ":"")+ 
					" LEFT JOIN Kunden k ON a.LieferantID = k.KundenID " +
					"LEFT JOIN Leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID " +
					"LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID  " +
					"LEFT JOIN werkbereich wb ON h.WerkbereichID = wb.WerkbereichID  " +
					"LEFT JOIN bereiche b ON b.WerkbereichID = wb.WERKBEREICHID  " +
					"WHERE h.TypID="+((int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft).ToString()+" AND ";
			}
			else
			{
				// Same query with TeamID IS NULL added; both variants end in AND, which the
				// conditions placed in query complete.
				sel="SELECT l.Nummer as LNummer,l.aVname as LVName,l.aname as lname,p.bMitarbeiternochaktiv, k.aFirm1,k.Nummer as KundenNummer,a.ArbeitskraftID, "+
					"a.TeamID,a.leiharbeiterID,a.LieferantID,a.PersID,a.UnterTypID, " +
					"h.aMatchCode,p.aVname as PVNAme,p.aName as PNAme,ts.lft,ts.rgt,ts.root,h.anummer,ts.StrukturTypID,ts.aBezeichnung as UnterTypBezeichnung," +
					"IF(a.persid IS NULL, l.dateEintritt, p.dateEintritt) AS dateEintritt, IF(a.persid IS NULL, l.dateAustritt, p.dateAustritt) AS dateAustritt, " +
					"b.aBez AS Werkbereich " +
					"FROM Arbeitskraft a  " +
					"LEFT JOIN StrukturTyp ts ON a.UnterTypID = ts.StrukturTypID " +
					"LEFT JOIN Personal p ON a.PersID = p.PersID " +(!cbAusgeschieden.Checked?"AND p.bMitarbeiternochaktiv=1 ":"")+ 
					" LEFT JOIN Kunden k ON a.LieferantID = k.KundenID " +
					"LEFT JOIN Leiharbeiter l ON a.LeiharbeiterID = l.LeiharbID " +
					"LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = a.RessourcenHeaderID  " +
					"LEFT JOIN werkbereich wb ON h.WerkbereichID = wb.WerkbereichID  " +
					"LEFT JOIN bereiche b ON b.WerkbereichID = wb.WERKBEREICHID  " +
					"WHERE TeamID IS NULL AND h.TypID="+((int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft).ToString()+" AND ";
			}
			// Art is the combo box text, compared against the constants the constructor added;
			// each kind chooses the columns GetSuchString matches the search text against.
			if(Art==PPS.Konstanten.Konstanten.ALLEFELDER)
			{
				query+=SucheToolkit.GetSuchString(new string[] { "h.aMatchCode", "h.aNummer","p.aName", "p.aVName", 
															   "l.Nummer", "l.aVname", "l.aname","b.aBez"},search);
			}
			else if(Art==PPS.Konstanten.Konstanten.BEZ_PROPNAME)
			{
				query+=SucheToolkit.GetSuchString(new string[] { "p.aName", "p.aVName","l.aVname","l.aname"},search);   
			}
			else if(Art==PPS.Konstanten.Konstanten.KÜRZEL)
			{
				query+=SucheToolkit.GetSuchString(new string[] { "h.aMatchCode"},search);   
			}
			else if(Art==PPS.Konstanten.Konstanten.NUMMER_PROPNAME)
			{
				query+=SucheToolkit.GetSuchString(new string[] {"h.aNummer"},search);   
			}
			else if(Art==PPS.Konstanten.Konstanten.WERCKBEREICH)
			{
				query+=SucheToolkit.GetSuchString(new string[] {"b.aBez"},search);   
			}
			// Must come after the text conditions and before the wrapping below, because it
			// appends to query.
			ErweiterungAbfragen();
			lvArbeitskraft.Items.Clear();
			string where="";
			// The derived table t lets the outer WHERE use the dateEintritt and dateAustritt
			// aliases. Former staff either left before now or have not started yet; current staff
			// have no leave date or a future one and started before now. For example, a start a
			// year ago with no leave date appears only with the box unchecked.
			if(cbAusgeschieden.Checked)
			{
				where="SELECT * FROM ("+sel+query+") AS t "+
					"WHERE (t.dateAustritt IS NOT NULL AND t.dateAustritt < NOW()) "+
					"OR t.dateEintritt > NOW()";
			}
			else
			{
				where="SELECT * FROM ("+sel+query+") AS t "+
					"WHERE (t.dateAustritt IS NULL OR t.dateAustritt > NOW()) "+
					"AND t.dateEintritt < NOW()";
			}


			using (IDataReaderEx reader = dbConn.getResultReaderEx(where))
			{
				ISOcode hs=User.Current.ISO639_2B;
				while(reader.Read())
				{
					// With the box checked every row is kept; otherwise a row is dropped only when
					// bMitarbeiterNochAktiv is present and false.
					if(cbAusgeschieden.Checked||reader.IsDBNull("bMitarbeiterNochAktiv")||reader.GetBoolean("bMitarbeiterNochAktiv"))
					{
					    // Presizing with one empty string per column lets subitems be set by
					    // column Index; Index stays the position in Columns even when users drag
					    // columns, since AllowColumnReorder changes only DisplayIndex.
					    ListViewItem liste=new ListViewItem(new string[lvArbeitskraft.Columns.Count]);
						liste.SubItems[chNummer.Index].Text=reader.GetString("aNummer");
						liste.SubItems[chMatchcode.Index].Text=reader.GetString("aMatchCode");
						liste.SubItems[chUnterTyp.Index].Text=(new DatabaseLibrary.JSON.ZJson(hs,reader.GetString("UntertypBezeichnung"))).GetString();
						// Staff show as "Name, Vorname", hired workers as "Vorname Name", and rows
						// with neither ID show the supplier company aFirm1.
						if (reader.GetNullsafeInt("PersID")!=0)
						{
							liste.SubItems[chName.Index].Text=string.Format("{0}, {1}",reader.GetString("PName"),reader.GetString("PVName"));
						}
						else if (reader.GetNullsafeInt("LeiharbeiterID")!=0)
						{
							liste.SubItems[chName.Index].Text=string.Format("{0} {1}",reader.GetString("LVName"),reader.GetString("LName"));
						}
						else
						{
							liste.SubItems[chName.Index].Text=reader.GetString("aFirm1");
						}
						liste.SubItems[chWerkbereich.Index].Text = (new DatabaseLibrary.JSON.ZJson(hs, reader.GetString("Werkbereich"))).ToString();
						// GewählteArbeitskräfte hands these Tag values back to callers.
						liste.Tag=reader.GetInt32("ArbeitskraftID");
						lvArbeitskraft.Items.AddOptimiert(liste);
					}
				}
				lvArbeitskraft.Items.ShowAddedListViewItems();
				lvArbeitskraft.SortBy();
				// The count reflects only rows that passed the active check above.
				lbDatensätze.Text = lvArbeitskraft.Items.Count.ToString();
			}

		}

		/// <summary>
		/// Erweiterung
		/// </summary>
		public void ErweiterungAbfragen()
		{
			// Nothing is appended unless the panel is extended; calling this outside
			// AbfrageBeginnnen adds to whatever query currently holds.
			if (Extended==true)
			{
				if (ucTypVon.StrukturIstAusgewählt)
				{				
					// Nested-set range: picking a type with Left 4 and Right 9 in root 1 matches
					// subtypes such as lft 5, rgt 6 in root 1, which covers the type itself and
					// everything beneath it.
					query+=" AND ts.lft>="+ucTypVon.Struktur.Left.ToString()+" AND ts.rgt<="+ucTypVon.Struktur.Right.ToString()+" AND ts.root="+ucTypVon.Struktur.Root.ToString();
				}

				// Both bounds compare h.aNummer, the number shown in the list. An empty box adds no
				// bound, so either end of the range may be left open.
				if (tbNummerVon.Text!="")
				{
					query+=" AND h.aNummer>="+DbTools.ValueToDBValue(tbNummerVon.Text);					
				}
				if (tbNummerBis.Text!="")
				{
					query+=" AND h.aNummer<="+DbTools.ValueToDBValue(tbNummerBis.Text);
					
				}
			}
		}


		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Eingabefelder einblenden
		/// </summary>
		public override void  Erweitern()
		{
		}

		private void cbNichtzugeordnete_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only records the flag and colour; the TeamID filter takes effect at the next
			// AbfrageBeginnnen.
			if (cbNichtzugeordnete.Checked==true)
			{
				nichtzugeordnete=true;
				cbNichtzugeordnete.ForeColor = Color.Blue;
			}
			else 
			{
				nichtzugeordnete=false;
				cbNichtzugeordnete.ForeColor=Color.Black;
			}
		}

		/// <summary>
		/// NichtzugeordneteAnzeigen
		/// </summary>
		public bool NichtzugeordneteAnzeigen
		{
			get
			{
				return nichtzugeordnete;
			}
			set
			{
				nichtzugeordnete=value;
				if (nichtzugeordnete==true)
				{
					// Setting Checked raises cbNichtzugeordnete_CheckedChanged, which stores the
					// same flag. The search runs with * on all fields before tbSuche changes, and
					// that text change goes to OnBenutzereingabe rather than searching again.
					// MultiSelect lets GewählteArbeitskräfte return several IDs.
					cbNichtzugeordnete.Checked=true;
					cbNichtzugeordnete.Enabled=true;
					AbfrageBeginnnen("*",PPS.Konstanten.Konstanten.ALLEFELDER);
					tbSuche.Text = "*".Translate();
					lvArbeitskraft.MultiSelect=true;
				}
				else
				{
					cbNichtzugeordnete.Enabled=false;
					lvArbeitskraft.MultiSelect=false;
				}
			}
		}

		/// <summary>
		/// Gewählte Arbeitskraft
		/// </summary>
		/// <returns></returns>
		public ArrayList GewählteArbeitskräfte()
		{
			// Collects the Tag values, the ArbeitskraftIDs, in SelectedItems order; the list is
			// empty when nothing is selected.
			ArrayList tempar=new ArrayList();
			if (lvArbeitskraft.SelectedItems.Count > 0)
			{
				for (int i = 0;i<lvArbeitskraft.SelectedItems.Count;i++)
				{
					tempar.Add(lvArbeitskraft.SelectedItems[i].Tag);
				}
			}
			return tempar;
		}

		#endregion

		#region Zusatz

		private void ucTypVon_AuswahlGeändert(object sender, System.EventArgs e)
		{
			// Skipped during construction, when setting up the picker might raise this event.
			if (isLoading==false)
			{
				SucheBeginnen();
			}
		}
		#endregion

		private void tbNummerVon_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender,e);
		}

		private void tbNummerBis_TextChanged(object sender, EventArgs e)
		{
			OnBenutzereingabe(sender,e);
		}

		private void cbAusgeschieden_CheckedChanged(object sender, EventArgs e)
		{
			if (isLoading==false)
			{
				SucheBeginnen();
			}
		}

		internal bool CbAusgeschiedenChecked
		{
			get
			{
				return cbAusgeschieden.Checked;
			}
			set
			{
				// Raises cbAusgeschieden_CheckedChanged, so a change made after construction
				// starts a new search.
				cbAusgeschieden.Checked = value;
			}
		}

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


		#region ZephirSearchPanel generierter Code
		/// <summary>
		/// Lays out the search group docked at the top and the list filling the rest, with columns
		/// in the order number, name, short code, subtype, Werkbereich; cbNichtzugeordnete starts
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitskraftSuchPanel));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvArbeitskraft = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNummer = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chMatchcode = new System.Windows.Forms.ColumnHeader();
			this.chUnterTyp = new System.Windows.Forms.ColumnHeader();
			this.chWerkbereich = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAusgeschieden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbNichtzugeordnete = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.ucTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lvArbeitskraft);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 104);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(800, 512);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Arbeitskräfte";
			// 
			// lvArbeitskraft
			// 
			this.lvArbeitskraft.AllowColumnReorder = true;
			this.lvArbeitskraft.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitskraft.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chName,
            this.chMatchcode,
            this.chUnterTyp,
            this.chWerkbereich});
			this.lvArbeitskraft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitskraft.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitskraft.FullRowSelect = true;
			this.lvArbeitskraft.GridLines = true;
			this.lvArbeitskraft.HideSelection = false;
			this.lvArbeitskraft.Location = new System.Drawing.Point(3, 17);
			this.lvArbeitskraft.Name = "lvArbeitskraft";
			this.lvArbeitskraft.Protected = false;
			this.lvArbeitskraft.RecoverBackgroundColor = System.Drawing.Color.Empty;
			this.lvArbeitskraft.RecoverConditions = new bool[5];
			this.lvArbeitskraft.RecoverIndexes = new int[2] {
        -1,
        -1};
			this.lvArbeitskraft.RecoverText = "";
			this.lvArbeitskraft.Size = new System.Drawing.Size(794, 492);
			this.lvArbeitskraft.SpalteAnpassen = true;
			this.lvArbeitskraft.SpaltenGeschützt = new int[5];
			this.lvArbeitskraft.TabIndex = 1;
			this.lvArbeitskraft.UseCompatibleStateImageBehavior = false;
			this.lvArbeitskraft.View = System.Windows.Forms.View.Details;
			// 
			// chNummer
			// 
			this.chNummer.Text = "Nr.";
			// 
			// chName
			// 
			this.chName.Text = "Bezeichnung";
			this.chName.Width = 150;
			// 
			// chMatchcode
			// 
			this.chMatchcode.Text = "Kürzel";
			this.chMatchcode.Width = 50;
			// 
			// chUnterTyp
			// 
			this.chUnterTyp.Text = "Typ";
			// 
			// chWerkbereich
			// 
			this.chWerkbereich.Text = "Werkbereich";
			this.chWerkbereich.Width = 98;
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.lbDatensätze);
			this.gbSuche.Controls.Add(this.zephirLabel1);
			this.gbSuche.Controls.Add(this.cbAusgeschieden);
			this.gbSuche.Controls.Add(this.cbNichtzugeordnete);
			this.gbSuche.Controls.Add(this.ucTypVon);
			this.gbSuche.Controls.Add(this.tbNummerBis);
			this.gbSuche.Controls.Add(this.tbNummerVon);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.labelTyp);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(800, 104);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// lbDatensätze
			// 
			this.lbDatensätze.AutoSize = true;
			this.lbDatensätze.Location = new System.Drawing.Point(148, 80);
			this.lbDatensätze.Name = "lbDatensätze";
			this.lbDatensätze.Size = new System.Drawing.Size(14, 15);
			this.lbDatensätze.TabIndex = 14;
			this.lbDatensätze.Text = "0";
			this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(8, 80);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(136, 15);
			this.zephirLabel1.TabIndex = 13;
			this.zephirLabel1.Text = "Gefundene Datensätze:";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAusgeschieden
			// 
			this.cbAusgeschieden.AutoSize = true;
			this.cbAusgeschieden.Location = new System.Drawing.Point(88, 56);
			this.cbAusgeschieden.Name = "cbAusgeschieden";
			this.cbAusgeschieden.Size = new System.Drawing.Size(176, 19);
			this.cbAusgeschieden.TabIndex = 11;
			this.cbAusgeschieden.Text = "nur ehemalige Arbeitskräfte";
			this.cbAusgeschieden.CheckedChanged += new System.EventHandler(this.cbAusgeschieden_CheckedChanged);
			// 
			// cbNichtzugeordnete
			// 
			this.cbNichtzugeordnete.AutoSize = true;
			this.cbNichtzugeordnete.Location = new System.Drawing.Point(456, 80);
			this.cbNichtzugeordnete.Name = "cbNichtzugeordnete";
			this.cbNichtzugeordnete.Size = new System.Drawing.Size(272, 19);
			this.cbNichtzugeordnete.TabIndex = 12;
			this.cbNichtzugeordnete.Text = "(Nur nicht zugeordnete Datensätze anzeigen)";
			this.cbNichtzugeordnete.Visible = false;
			this.cbNichtzugeordnete.CheckedChanged += new System.EventHandler(this.cbNichtzugeordnete_CheckedChanged);
			// 
			// ucTypVon
			// 
			this.ucTypVon.Location = new System.Drawing.Point(456, 24);
			this.ucTypVon.Name = "ucTypVon";
			this.ucTypVon.Protected = false;
			this.ucTypVon.Size = new System.Drawing.Size(290, 21);
			this.ucTypVon.TabIndex = 10;
			this.ucTypVon.AuswahlGeändert += new System.EventHandler(this.ucTypVon_AuswahlGeändert);
			// 
			// tbNummerBis
			// 
			this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerBis.Location = new System.Drawing.Point(632, 52);
			this.tbNummerBis.MaxLength = 32767;
			this.tbNummerBis.Name = "tbNummerBis";
			this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
			this.tbNummerBis.TabIndex = 8;
			this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
			// 
			// tbNummerVon
			// 
			this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummerVon.Location = new System.Drawing.Point(456, 52);
			this.tbNummerVon.MaxLength = 32767;
			this.tbNummerVon.Name = "tbNummerVon";
			this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
			this.tbNummerVon.TabIndex = 7;
			this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(572, 52);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 21);
			this.label2.TabIndex = 6;
			this.label2.Text = "Nr. bis:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(381, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 21);
			this.label1.TabIndex = 5;
			this.label1.Text = "Nr. von:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelTyp
			// 
			this.labelTyp.Location = new System.Drawing.Point(379, 24);
			this.labelTyp.Name = "labelTyp";
			this.labelTyp.Size = new System.Drawing.Size(73, 23);
			this.labelTyp.TabIndex = 4;
			this.labelTyp.Text = "Typ";
			this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.SelectedID = 0;
			this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.MaxLength = 32767;
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(184, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.AutoSize = true;
			this.laSuche.Location = new System.Drawing.Point(8, 28);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(76, 15);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ArbeitskraftSuchPanel
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbSuche);
			this.Name = "ArbeitskraftSuchPanel";
			this.Size = new System.Drawing.Size(800, 616);
			this.groupBox1.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
