/*
 * Implements a Windows Forms search panel that lists workplaces from the database and filters them
 * by search text, search field, status and an optional from/to date range. Each filter control's
 * event handler calls SucheBeginnen once user is set. SucheBeginnen resets the having clause and
 * passes the current control values to AbfrageBeginnen. AbfrageBeginnen builds SQL from three
 * strings (base select with WHERE fragments, search clause plus group by, and having), reads the
 * rows into ListViewItems and replaces the list contents in one batch. Further public methods
 * expose the list view and hide or show columns, partly by role permission.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace Unternehmensstruktur
{
	public class ArbeitsplatzSuchPanel : SuchPanel
	{
		private System.Windows.Forms.GroupBox gbSuche;
		public ZephirComboBox cobSuchArt;
		public ZephirTextBox tbSuche;
		private ZephirLabel laSuche;
		private System.Windows.Forms.ImageList imageList1;
		private FocusableGroupBox gbArbeitsplatz;
		private ZephirListView lvArbeitsplatz;
		private System.Windows.Forms.ColumnHeader chNr;
		private System.Windows.Forms.ColumnHeader chMatch;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private ZephirLabel lbSearchresult;
		private System.Windows.Forms.ColumnHeader chStatus;
		private System.Windows.Forms.ColumnHeader chMehrfach;
		private ZephirComboBox cobStatus;
		private ZephirLabel label5;
		private ZephirLabel label1;
		private ZephirLabel label2;
		public ZephirButton buErweitern;
		private System.ComponentModel.IContainer components;
		private ZephirDateTimePicker dateBis;
		private ZephirDateTimePicker dateVon;
		private System.Windows.Forms.ColumnHeader chBereich;
        /// <summary>
        /// Holds the search clause and the trailing group by; AbfrageBeginnen rebuilds it on every
        /// call.
        /// </summary>
        private string query;
	    /// <summary>
	    /// SucheBeginnen sets this to " having 1=1 " before each query so AbfrageBeginnen can
	    /// append " AND ..." conditions on the belegt alias.
	    /// </summary>
	    private string having = "";

	    /// <summary>
	    /// These texts fill cobSuchArt and are matched against its Text in the switch of
	    /// AbfrageBeginnen, so the two must stay identical.
	    /// </summary>
	    private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string MatchCode = "Matchcode";
		private const string Nummer = "Nummer";

		public ArbeitsplatzSuchPanel() : base()
		{
			InitializeComponent();
            cobSuchArt.Items.Clear();
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);
            cobSuchArt.SelectedIndex = 0;
            // The empty first entry means "no status filter": SucheBeginnen passes null when
            // cobStatus.Text is empty.
            cobStatus.Items.Add("");
    		cobStatus.Items.AddRange(ArbeitsplatzStatus.GetValues());
            
            // hier werden die Spaltentypen festgelegt
			this.lvArbeitsplatz.SetColumnTypes(new ZephirColumnTypes[]{ 
				ZephirColumnTypes.Number,
				ZephirColumnTypes.Text, 
				ZephirColumnTypes.Text, 
				ZephirColumnTypes.Text, 
				ZephirColumnTypes.Text, 
				ZephirColumnTypes.Text});
            
			// Assigned after the combo boxes are filled; the event handlers only start a search
			// while user is non-null.
			this.User = User.Current;
		}//Konstruktor ArbeitsplatzSuchPanel

		
		/// <summary>
		/// Writing tbSuche.Text raises TextChanged, which runs a search if user is set; null or
		/// empty input becomes the translated "*".
		/// </summary>
		public void VorauswahlSetzen(string nummer)
		{
			if (nummer != null && nummer != "")
			{
				tbSuche.Text = nummer;
			}
			else
			{
				tbSuche.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("*");
			}
		}


		public ZephirListView ArbeitsplatzListView
		{
			get { return lvArbeitsplatz; }
		}

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			if (user != null)
			{
				SucheBeginnen();
			}
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (user != null)
			{
				SucheBeginnen();
			}
		}

		public override void SuchfeldFokussieren()
		{
			tbSuche.Focus();
		}

		public override ZephirListView ActiveListView
		{
			get { return lvArbeitsplatz; }
		}

		/// <summary>
		/// The WHERE part is built as a chain of fragments, each ending in " AND ", so the search
		/// string from SucheToolkit.GetSuchString closes the chain. The correlated subquery counts
		/// history rows active today (entry date passed, exit date today or later, or no exit
		/// date), giving belegt.
		/// </summary>
		private void AbfrageBeginnen(string search, string Art, ZephirDate von, ZephirDate bis, ArbeitsplatzStatus status)
		{
			string _query = "SELECT a.ArbeitsplatzID,a.Nummer,a.aBezeichnung,a.aMatchCode, b.aBez, a.eStatus, a.bMehrfachbelegbar, s.SchichtModellSetID, s.Eintrittsdatum, s.Austrittsdatum, " +
				" (select count(*) from schichtmodellhistoryset s " +
				" where ( s.Eintrittsdatum <= CURDATE() and s.Austrittsdatum >= CURDATE() " +
				" or s.Eintrittsdatum <= CURDATE() and s.Austrittsdatum is null) "+
                " and s.ArbeitsplatzID = a.ArbeitsplatzID) as belegt " + 
				" FROM Arbeitsplaetze a " + 
				" left join Bereiche b on a.BereicheID = b.BereicheID " +
				" left join Schichtmodellhistoryset s ON (a.ArbeitsplatzID = s.ArbeitsplatzID) " + 
				" WHERE 1=1 " +
				" AND ";

			query = "";
			// An empty search text is replaced by "*" before it reaches GetSuchString.
			if (search == "") search="*";

			// Frei and Belegt without any date use today's occupancy via the belegt count in
			// having; with a date they fall through here and are handled by the date subqueries
			// below.
			if (status != null)
			{
				// Example: status Frei, no dates: the eStatus conditions exclude Gesperrt and
				// teilweise, and having becomes " having 1=1  AND belegt = false ", keeping rows
				// whose count is 0.
				if (status == ArbeitsplatzStatus.Frei && von == null && bis == null)	
				{
					_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
					_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
					having += " AND belegt = false ";
				}
				else if (status == ArbeitsplatzStatus.Belegt && von == null && bis == null)
				{
					_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
					_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
					having += " AND belegt > 0 ";
				}
				else if(status == ArbeitsplatzStatus.Gesperrt)
				{
					_query =_query+ " a.eStatus = " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
				}
				else if(status == ArbeitsplatzStatus.teilweise)
				{
					_query =_query+ " a.eStatus = " + ArbeitsplatzStatus.teilweise.ID + " AND ";
				}
				else
				{
					_query =_query+ "";
				}
			}
			// For any chosen status other than Gesperrt, locked workplaces are excluded; the next
			// check does the same for teilweise. With Frei or Belegt these conditions already
			// appear above and are repeated.
			if (status != ArbeitsplatzStatus.Gesperrt && status != null)
			{
				_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.Gesperrt.ID + " AND ";
			}
			if (status != ArbeitsplatzStatus.teilweise && status != null)
			{
				_query =_query+ " a.eStatus != " + ArbeitsplatzStatus.teilweise.ID + " AND ";
			}



			// Frei with both dates: excludes workplaces having a history row inside von..bis,
			// overlapping it, or open-ended and starting by bis. The dates go into quoted literals
			// through their string form.
			if (von != null && bis != null && status == ArbeitsplatzStatus.Frei)
			{
				_query = _query + " a.ArbeitsplatzID not in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Eintrittsdatum >= '" + von + "' and s.Austrittsdatum <= '" + bis + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum >= '" + von + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}
			// Frei with only a start date: excludes workplaces with history rows starting or
			// ending on or after von, or open-ended and started by von.
			if (von != null && bis == null && status == ArbeitsplatzStatus.Frei)
			{
				_query = _query + " a.ArbeitsplatzID not in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Eintrittsdatum >= '" + von + "' or s.Austrittsdatum >= '" + von + "' " +
					"or s.Eintrittsdatum <= '" + von + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}
			// Frei with only an end date: excludes workplaces with history rows starting or ending
			// on or before bis.
			if (von == null && bis != null && status == ArbeitsplatzStatus.Frei)
			{
				_query = _query + " a.ArbeitsplatzID not in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Austrittsdatum <= '" + bis + "' or s.Eintrittsdatum <= '" + bis + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}
			// The three Belegt blocks use the same date conditions as the Frei blocks, but with IN
			// instead of NOT IN.
			if (von != null && bis != null && status == ArbeitsplatzStatus.Belegt)
			{
				_query = _query + " a.ArbeitsplatzID in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Eintrittsdatum >= '" + von + "' and s.Austrittsdatum <= '" + bis + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum >= '" + von + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}
			if (von != null && bis == null && status == ArbeitsplatzStatus.Belegt)
			{
				_query = _query + " a.ArbeitsplatzID in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Eintrittsdatum >= '" + von + "' or s.Austrittsdatum >= '" + von + "' " +
					"or s.Eintrittsdatum <= '" + von + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}
			if (von == null && bis != null && status == ArbeitsplatzStatus.Belegt)
			{
				_query = _query + " a.ArbeitsplatzID in " +
					"(select s.ArbeitsplatzID from schichtmodellhistoryset s " +
					"join arbeitsplaetze a ON(s.ArbeitsplatzID = a.ArbeitsplatzID) " +
					"where ( s.Austrittsdatum <= '" + bis + "' or s.Eintrittsdatum <= '" + bis + "' " +
					"or s.Eintrittsdatum <= '" + bis + "' and s.Austrittsdatum is null )) " +
					"AND ";
			}

			// The search field chooses which columns the search string covers and which column the
			// list is sorted by.
			switch (Art)
			{
				case AlleFelder:
					query += SucheToolkit.GetSuchString(new string[]{"a.Nummer", "a.aBezeichnung", "a.aMatchCode"}, search);
					lvArbeitsplatz.SortBy(chNr.Index, true);
					break;
				case Bezeichnung:
					query += SucheToolkit.GetSuchString(new string[]{"a.aBezeichnung"}, search);
					lvArbeitsplatz.SortBy(chBezeichnung.Index, true);
					break;
				case MatchCode:
					query += SucheToolkit.GetSuchString(new string[]{"a.aMatchCode"}, search);
					lvArbeitsplatz.SortBy(chMatch.Index, true);
					break;
				case Nummer:
					query += SucheToolkit.GetSuchString(new string[]{"a.Nummer"}, search);
					lvArbeitsplatz.SortBy(chNr.Index, true);
					break;
			}
            // Grouping collapses the rows multiplied by the left join with the history table, one
            // row per workplace.
            query += " group by a.ArbeitsplatzID ";
            // Rows are collected first so the list is only cleared and refilled after the reader
            // has been closed.
            ArrayList items = new ArrayList(1000);
            using (IDataReaderEx reader = dbConn.getResultReaderEx(_query + query + having))
            {
                while (reader.Read())
                {
                    ListViewItem lvi = new ListViewItem(new string[this.lvArbeitsplatz.Columns.Count]);
                    // The constant Nummer is used here as the column name "Nummer".
                    lvi.SubItems[chNr.Index].Text = reader.GetString(Nummer);
                    lvi.SubItems[chMatch.Index].Text = reader.GetString("aMatchCode");
                    lvi.SubItems[chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    lvi.SubItems[chBereich.Index].Text = reader.GetString("aBez");
                    // A nonzero belegt count shows the Belegt label; otherwise the stored eStatus
                    // is looked up by ID.
                    if (reader.GetBoolean("belegt"))
                    {
                        lvi.SubItems[chStatus.Index].Text = ArbeitsplatzStatus.Belegt.Bezeichnung;
                    }
                    else
                    {
                        lvi.SubItems[chStatus.Index].Text = ArbeitsplatzStatus.GetByID(reader.GetInt32("eStatus")).Bezeichnung;
                    }
                    lvi.SubItems[chMehrfach.Index].Text = reader.GetBoolean("bMehrfachbelegbar") ? "ja" : "nein";
                    // The workplace ID in Tag is what callers read from selected items.
                    lvi.Tag = reader.GetInt32("ArbeitsplatzID");
                    items.Add(lvi);
                }
            }
		    lvArbeitsplatz.Items.Clear();
            lvArbeitsplatz.BeginUpdate();
            foreach (ListViewItem lvi in items)
            {
                lvArbeitsplatz.Items.Add(lvi);
            }
            lvArbeitsplatz.EndUpdate();

			DisplayResultStatus(lbSearchresult, lvArbeitsplatz.Items.Count);
		}//Methode

		/// <summary>
		/// The having reset must come before AbfrageBeginnen, which appends to it.
		/// </summary>
		public override void SucheBeginnen()
		{
		    having = " having 1=1 ";
			if (user != null)
			{
				if (cobStatus.Text == "")
				{
					AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, dateVon.ZephirValue, dateBis.ZephirValue, null);
				}
				else
				{
					// A non-empty status text means a selected ArbeitsplatzStatus item, so the
					// cast matches the items added in the constructor.
					AbfrageBeginnen(tbSuche.Text, cobSuchArt.Text, dateVon.ZephirValue, dateBis.ZephirValue, (ArbeitsplatzStatus)cobStatus.SelectedItem);
				}
			}
		}

		/// <summary>
		/// Returns the same list view as ArbeitsplatzListView and ActiveListView.
		/// </summary>
		public ZephirListView LVArbeitsplatz
		{
			get { return lvArbeitsplatz; }
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}
		
		/// <summary>
		/// Passes the button to the base class's OnErweitern.
		/// </summary>
		public override void Erweitern()
		{
			OnErweitern(buErweitern);
		}

		/// <summary>
		/// Wired to both Load and ContentChanged of dateVon, so changing the start date starts a
		/// new search.
		/// </summary>
		private void dateVon_Load(object sender, System.EventArgs e)
		{
			if (user != null)
			{
				SucheBeginnen();
			}

		}

		/// <summary>
		/// Wired to both Load and ContentChanged of dateBis.
		/// </summary>
		private void dateBis_Load(object sender, System.EventArgs e)
		{
			if (user != null)
			{
				SucheBeginnen();
			}

		}

		private void cobStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (user != null)
			{
				SucheBeginnen();
			}
		}

		/// <summary>
		/// Leaves only number, matchcode and description visible; SpaltenEinblenden reverses this.
		/// </summary>
		public void SpaltenAusblenden()
		{
			lvArbeitsplatz.HideColumn(chBereich);
			lvArbeitsplatz.HideColumn(chStatus);
			lvArbeitsplatz.HideColumn(chMehrfach);
		}

		public void SpaltenEinblenden()
		{
			lvArbeitsplatz.ShowColumn(chBereich);
			lvArbeitsplatz.ShowColumn(chStatus);
			lvArbeitsplatz.ShowColumn(chMehrfach);
		}

		/// <summary>
		/// The two checks run in sequence. Example: a user in role B0 with write and read
		/// permission first has all columns hidden, then shown again by the second check. A user
		/// not in B0 keeps them hidden.
		/// </summary>
		public void SpaltenOhneRechtAusblenden()
		{
			if (User.Current.RolePermission("B0", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Write) || !User.Current.IsInRole("B0"))
			{
				lvArbeitsplatz.HideColumn(chBereich);
				lvArbeitsplatz.HideColumn(chBezeichnung);
				lvArbeitsplatz.HideColumn(chMatch);
				lvArbeitsplatz.HideColumn(chMehrfach);
				lvArbeitsplatz.HideColumn(chNr);
				lvArbeitsplatz.HideColumn(chStatus);
			}
			if (User.Current.RolePermission("B0", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Read) && User.Current.IsInRole("B0"))
			{
				lvArbeitsplatz.ShowColumn(chBereich);
				lvArbeitsplatz.ShowColumn(chBezeichnung);
				lvArbeitsplatz.ShowColumn(chMatch);
				lvArbeitsplatz.ShowColumn(chMehrfach);
				lvArbeitsplatz.ShowColumn(chNr);
				lvArbeitsplatz.ShowColumn(chStatus);
			}
		}

		/// <summary>
		/// Disposes the designer container (which owns imageList1) before the base cleanup.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Creates the controls and hooks the filter events; the order of Columns.AddRange sets the
		/// Index values used when filling rows.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitsplatzSuchPanel));
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbSearchresult = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbArbeitsplatz = new WindowsControlLibrary.FocusableGroupBox();
			this.lvArbeitsplatz = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chNr = new System.Windows.Forms.ColumnHeader();
			this.chMatch = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chBereich = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chMehrfach = new System.Windows.Forms.ColumnHeader();
			this.gbSuche.SuspendLayout();
			this.gbArbeitsplatz.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.dateBis);
			this.gbSuche.Controls.Add(this.dateVon);
			this.gbSuche.Controls.Add(this.cobStatus);
			this.gbSuche.Controls.Add(this.label5);
			this.gbSuche.Controls.Add(this.lbSearchresult);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(992, 96);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(312, 56);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(96, 23);
			this.buErweitern.TabIndex = 29;
			this.buErweitern.Text = "Erweitern";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(744, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(24, 16);
			this.label2.TabIndex = 16;
			this.label2.Text = "Bis";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(464, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(32, 16);
			this.label1.TabIndex = 15;
			this.label1.Text = "Von";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBis
			// 
			this.dateBis.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBis.LeftAllign = false;
			this.dateBis.Location = new System.Drawing.Point(808, 24);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Protected = false;
			this.dateBis.Size = new System.Drawing.Size(136, 20);
			this.dateBis.TabIndex = 14;
			this.dateBis.TopAllign = false;
			this.dateBis.ContentChanged += new System.EventHandler(this.dateBis_Load);
			this.dateBis.Load += new System.EventHandler(this.dateBis_Load);
			// 
			// dateVon
			// 
			this.dateVon.Algorithmus = WindowsControlLibrary.BaseControls.ZephirDateTimePicker.NORMAL;
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateVon.LeftAllign = false;
			this.dateVon.Location = new System.Drawing.Point(552, 24);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Protected = false;
			this.dateVon.Size = new System.Drawing.Size(136, 20);
			this.dateVon.TabIndex = 13;
			this.dateVon.TopAllign = false;
			this.dateVon.ContentChanged += new System.EventHandler(this.dateVon_Load);
			this.dateVon.Load += new System.EventHandler(this.dateVon_Load);
			// 
			// cobStatus
			// 
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobStatus.Location = new System.Drawing.Point(552, 56);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.Size = new System.Drawing.Size(136, 23);
			this.cobStatus.TabIndex = 9;
			this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(464, 56);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 23);
			this.label5.TabIndex = 10;
			this.label5.Text = "Status";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbSearchresult
			// 
			this.lbSearchresult.Location = new System.Drawing.Point(8, 56);
			this.lbSearchresult.Name = "lbSearchresult";
			this.lbSearchresult.Size = new System.Drawing.Size(280, 23);
			this.lbSearchresult.TabIndex = 2;
			this.lbSearchresult.Text = "label1";
			this.lbSearchresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(304, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(120, 23);
			this.cobSuchArt.TabIndex = 1;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(200, 21);
			this.tbSuche.TabIndex = 0;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			// 
			// laSuche
			// 
			this.laSuche.Location = new System.Drawing.Point(8, 24);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(80, 24);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			// 
			// gbArbeitsplatz
			// 
			this.gbArbeitsplatz.Controls.Add(this.lvArbeitsplatz);
			this.gbArbeitsplatz.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbArbeitsplatz.ForeColor = System.Drawing.Color.Black;
			this.gbArbeitsplatz.Location = new System.Drawing.Point(0, 96);
			this.gbArbeitsplatz.Name = "gbArbeitsplatz";
			this.gbArbeitsplatz.Size = new System.Drawing.Size(992, 520);
			this.gbArbeitsplatz.TabIndex = 6;
			this.gbArbeitsplatz.TabStop = false;
			this.gbArbeitsplatz.Text = "Arbeitsplatz";
			// 
			// lvArbeitsplatz
			// 
			this.lvArbeitsplatz.AllowColumnReorder = true;
			this.lvArbeitsplatz.BackColor = System.Drawing.SystemColors.Window;
			this.lvArbeitsplatz.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.chNr,
																							 this.chMatch,
																							 this.chBezeichnung,
																							 this.chBereich,
																							 this.chStatus,
																							 this.chMehrfach});
			this.lvArbeitsplatz.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArbeitsplatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArbeitsplatz.FullRowSelect = true;
			this.lvArbeitsplatz.GridLines = true;
			this.lvArbeitsplatz.HideSelection = false;
			this.lvArbeitsplatz.Location = new System.Drawing.Point(3, 17);
			this.lvArbeitsplatz.Name = "lvArbeitsplatz";
			this.lvArbeitsplatz.Protected = false;
			this.lvArbeitsplatz.Size = new System.Drawing.Size(986, 500);
			this.lvArbeitsplatz.TabIndex = 1;
			this.lvArbeitsplatz.UseCompatibleStateImageBehavior = false;
			this.lvArbeitsplatz.View = System.Windows.Forms.View.Details;
			// 
			// chNr
			// 
			this.chNr.Text = "Nr.";
			this.chNr.Width = 40;
			// 
			// chMatch
			// 
			this.chMatch.Text = "Matchcode";
			this.chMatch.Width = 74;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 179;
			// 
			// chBereich
			// 
			this.chBereich.Text = "Bereich";
			this.chBereich.Width = 369;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			// 
			// chMehrfach
			// 
			this.chMehrfach.Text = "Mehrfach belegbar";
			// 
			// ArbeitsplatzSuchPanel
			// 
			this.Controls.Add(this.gbArbeitsplatz);
			this.Controls.Add(this.gbSuche);
			this.Name = "ArbeitsplatzSuchPanel";
			this.Size = new System.Drawing.Size(992, 616);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbArbeitsplatz.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}//Klasse
}//Namespace
