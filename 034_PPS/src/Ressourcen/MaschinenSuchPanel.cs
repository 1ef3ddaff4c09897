/*
 * A Windows Forms panel that searches machines and lists the matches. A change to the search text,
 * search kind, structure picker, number range or archive checkbox runs the search again.
 * AbfrageBeginnnen joins a fixed SELECT with a WHERE tail it builds in the shared field query, and
 * ErweiterungAbfragen adds the extended filters to that tail. It then fills lvMaschinen with one
 * row per record, with the machine id in the row's Tag. Searches run only while user is non-null,
 * and user and dbConn are both set through the User property; UpdateListView refreshes one
 * existing row from a Maschine object.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Data;

using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary;
using CrystalDecisions.Shared;
using System.Data.SqlClient;
using System.Drawing;
using WindowsControlLibrary.SpecialControls;
using global::PPS.Maschinenstillstandprotokoll;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;

namespace PPS.Ressourcen
{
	/// <summary>
	/// Suchpanel für Maschinen.
	/// </summary>
	public class MaschinenSuchPanel : SuchPanel
	{
        // Ids zur Identifizierung der Suchart
        private const string AlleFelder = "Alle Felder";
        /// <summary>
        /// These values are both the combo box entries and the case labels in AbfrageBeginnnen,
        /// which switches on the combo text, so changing a value changes which search kind it
        /// selects.
        /// </summary>
        private const string Bezeichnung = "Bezeichnung";
        private const string MatchCode = "MatchCode";
        private const string Nummer = "Nummer";
        private const string Typ = "Typ";

        /// <summary>
        /// Holds only the WHERE tail that follows the fixed SELECT; AbfrageBeginnnen empties it and
        /// ErweiterungAbfragen appends to it, so ErweiterungAbfragen must run after that reset and
        /// before the reader is opened.
        /// </summary>
        public  string query;
		private System.ComponentModel.IContainer components;
        private GroupBox gbSuche;
        private ZephirComboBox cobSuchArt;
        private ZephirTextBox tbSuche;
        private ZephirLabel laSuche;
        private GroupBox groupBox1;
        private Button buErweitern;
        private ImageList imageList1;
        private ZephirLabel labelTyp;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirTextBox tbNummerBis;
        private ZephirTextBox tbNummerVon;
        private ZephirListView lvMaschinen;
        private ColumnHeader chNummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chMatchcode;
        private ColumnHeader chUnterTyp;
        private ColumnHeader chKapMax;
        private ColumnHeader chKapFrei;
        private ColumnHeader chSeriennummer;
        private StrukturenPicker ucTypVon;
        private ZephirCheckBox cbStillgelegteAnzeigen;
        private ZephirLabel lbDatensätze;
        private ZephirLabel zephirLabel1;
			

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MaschinenSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbStillgelegteAnzeigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.ucTypVon = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.tbNummerBis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummerVon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelTyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvMaschinen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMatchcode = new System.Windows.Forms.ColumnHeader();
            this.chUnterTyp = new System.Windows.Forms.ColumnHeader();
            this.chKapMax = new System.Windows.Forms.ColumnHeader();
            this.chKapFrei = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.lbDatensätze);
            this.gbSuche.Controls.Add(this.zephirLabel1);
            this.gbSuche.Controls.Add(this.cbStillgelegteAnzeigen);
            this.gbSuche.Controls.Add(this.ucTypVon);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(768, 120);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // lbDatensätze
            // 
            this.lbDatensätze.AutoSize = true;
            this.lbDatensätze.Location = new System.Drawing.Point(160, 92);
            this.lbDatensätze.Name = "lbDatensätze";
            this.lbDatensätze.Size = new System.Drawing.Size(14, 15);
            this.lbDatensätze.TabIndex = 14;
            this.lbDatensätze.Text = "0";
            this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.AutoSize = true;
            this.zephirLabel1.Location = new System.Drawing.Point(8, 92);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(136, 15);
            this.zephirLabel1.TabIndex = 12;
            this.zephirLabel1.Text = "Gefundene Datensätze:";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbStillgelegteAnzeigen
            // 
            this.cbStillgelegteAnzeigen.AutoSize = true;
            this.cbStillgelegteAnzeigen.Location = new System.Drawing.Point(88, 60);
            this.cbStillgelegteAnzeigen.Name = "cbStillgelegteAnzeigen";
            this.cbStillgelegteAnzeigen.Size = new System.Drawing.Size(170, 19);
            this.cbStillgelegteAnzeigen.TabIndex = 11;
            this.cbStillgelegteAnzeigen.Text = "nur stillgelegte Maschinen";
            this.cbStillgelegteAnzeigen.UseVisualStyleBackColor = true;
            this.cbStillgelegteAnzeigen.CheckedChanged += new System.EventHandler(this.cbStillgelegteAnzeigen_CheckedChanged);
            // 
            // ucTypVon
            // 
            this.ucTypVon.Location = new System.Drawing.Point(472, 24);
            this.ucTypVon.Name = "ucTypVon";
            this.ucTypVon.Protected = false;
            this.ucTypVon.Size = new System.Drawing.Size(290, 20);
            this.ucTypVon.TabIndex = 10;
            this.ucTypVon.AuswahlGeändert += new System.EventHandler(this.ucTypVon_AuswahlGeändert);
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(648, 56);
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            this.tbNummerBis.TextChanged += new System.EventHandler(this.tbNummerBis_TextChanged);
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(472, 56);
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.tbNummerVon.TextChanged += new System.EventHandler(this.tbNummerVon_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(600, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 15);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(408, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTyp
            // 
            this.labelTyp.AutoSize = true;
            this.labelTyp.Location = new System.Drawing.Point(408, 28);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(52, 15);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Untertyp";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 24);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvMaschinen);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 496);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Maschinen";
            // 
            // lvMaschinen
            // 
            this.lvMaschinen.AllowColumnReorder = true;
            this.lvMaschinen.BackColor = System.Drawing.SystemColors.Window;
            this.lvMaschinen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chMatchcode,
            this.chUnterTyp,
            this.chKapMax,
            this.chKapFrei,
            this.chSeriennummer});
            this.lvMaschinen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvMaschinen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvMaschinen.FullRowSelect = true;
            this.lvMaschinen.GridLines = true;
            this.lvMaschinen.HideSelection = false;
            this.lvMaschinen.Location = new System.Drawing.Point(3, 17);
            this.lvMaschinen.MultiSelect = true;
            this.lvMaschinen.Name = "lvMaschinen";
            this.lvMaschinen.Protected = false;
            this.lvMaschinen.Size = new System.Drawing.Size(762, 476);
            this.lvMaschinen.TabIndex = 1;
            this.lvMaschinen.UseCompatibleStateImageBehavior = false;
            this.lvMaschinen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 35;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 180;
            // 
            // chMatchcode
            // 
            this.chMatchcode.Text = "Matchcode";
            this.chMatchcode.Width = 75;
            // 
            // chUnterTyp
            // 
            this.chUnterTyp.Text = "Typ";
            this.chUnterTyp.Width = 140;
            // 
            // chKapMax
            // 
            this.chKapMax.Text = "Kapazität max.";
            this.chKapMax.Width = 96;
            // 
            // chKapFrei
            // 
            this.chKapFrei.Text = "Kap. frei";
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 100;
            // 
            // MaschinenSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "MaschinenSuchPanel";
            this.Size = new System.Drawing.Size(768, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		public MaschinenSuchPanel()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The entries are added in this order so that index 0 is "Alle Felder"; setting
            // SelectedIndex fires cobSuchArt_SelectedIndexChanged, which searches only when user
            // is non-null.
            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(MatchCode);
            cobSuchArt.Items.Add(Nummer);
            cobSuchArt.Items.Add(Typ);
            cobSuchArt.SelectedIndex = 0;

            // Info: Spaltentypen für das Sortieren setzen
            ZephirColumnTypes[] columnTypes = new ZephirColumnTypes[lvMaschinen.Columns.Count];
            // Each entry is stored at its column's Index, so the types stay matched to their
            // columns whatever order the array is filled in.
            columnTypes[chNummer.Index] = ZephirColumnTypes.Integer;
            columnTypes[chBezeichnung.Index] = ZephirColumnTypes.String;
            columnTypes[chMatchcode.Index] = ZephirColumnTypes.String;
            columnTypes[chUnterTyp.Index] = ZephirColumnTypes.String;
            columnTypes[chKapMax.Index] = ZephirColumnTypes.Double;
            columnTypes[chKapFrei.Index] = ZephirColumnTypes.Double;
            columnTypes[chSeriennummer.Index] = ZephirColumnTypes.String;
            lvMaschinen.SetColumnTypes(columnTypes);

            // The picker is limited to resource types and gets the current user before it is used
            // as a filter.
            this.ucTypVon.StrukturTyp = StrukturTyp.RessourcenTyp;
            this.ucTypVon.User = User.Current;


            // Setting these can raise the TextChanged handlers, which call SucheBeginnen and do
            // nothing while user is null.
            this.tbNummerBis.Text = "";
            this.tbNummerVon.Text = "";

        }

        /// <summary>
        /// Setting tbSuche.Text can raise tbSuche_TextChanged and so start a search; a null number
        /// becomes an empty text, which AbfrageBeginnnen turns into "*".
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null)
            {
                this.tbSuche.Text = nummer;
            }
            else
            {
                this.tbSuche.Text = "";
            }
        }

        /// <summary>
        /// Both accessors ignore any assigned value and use User.Current; each read also refreshes
        /// user and dbConn, while the setter takes the connection only when User.Current is
        /// non-null.
        /// </summary>
        public override User User
        {
            get
            {
                user = User.Current;
                dbConn = User.Current.Datenbankverbindung;
                return User.Current;
            }

            set
            {
                base.User = User.Current;
                user = User.Current;
                if (User.Current != null)
                {
                    dbConn = User.Current.Datenbankverbindung;
                }
            }
        }

        /// <summary>
        /// Runs a new query on every text change, so each keystroke replaces the list.
        /// </summary>
        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            if (user != null)
            {
                AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);                                
            }
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (user != null)
            {
                AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);
            }
        }
        
        public override void SuchfeldFokussieren()
        { 
            tbSuche.Focus();
            tbSuche.Select();
        }

        /// <summary>
        /// Moves focus to the list and selects its first row, and only when the list has at least
        /// one row.
        /// </summary>
        public override void Listenwechsel()
        {
            if (ActiveListView.Items.Count > 0)
            {
                this.ActiveListView.Focus();
                this.ActiveListView.Items[0].Selected = true; 
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return lvMaschinen;
            }
        }

        private void AbfrageBeginnnen(string search, string Art)
        {

            query = ""; 

            // The fixed part keeps only headers with TypID 3 and ends in "AND ", so the archive
            // condition appended below must always follow it.
            string selectstring = "SELECT mn.MaschinenID," 
            + "h.aNummer," 
            + "h.aBezeichnung as MaschinenBezeichnung," 
            + "h.aMatchCode," 
            + "mn.UnterTypID,"
            + "h.eStatus,"
            + "mn.aSeriennummer,"
            + "rt.StrukturTypID,"
            + "rt2.aBezeichnung as UnterTypBezeichnung," 
            + "rs.RessourcenDetailID," 
            + "h.eStatus as MaschinenStatus," 
            + "rt.lft as lft," 
            + "rt.rgt as rgt," 
            + "rt.root as root"

            + " FROM Maschine mn" 
            + " LEFT JOIN RessourcenDetailDatensatz rs ON mn.DetailID = rs.RessourcenDetailID" 
            + " LEFT JOIN RessourcenHeader h ON h.RessourcenHeaderID = mn.RessourcenHeaderID" 
            + " LEFT JOIN StrukturTyp rt ON h.TypID = rt.StrukturTypID" 
            + " LEFT JOIN StrukturTyp rt2 ON mn.UnterTypID = rt2.StrukturTypID WHERE 1=1"
            + " and h.TypID = " + 3 + " AND ";

            // An empty search is replaced by "*" before it is passed to
            // SucheToolkit.GetSuchString.
            if (search == "")
            {
                search = "*";
            }

            // Checked shows only rows with bArchiv = 1, unchecked only rows with bArchiv = 0; both
            // end in "AND " so the search condition from the switch completes the clause.
            if (cbStillgelegteAnzeigen.Checked)
            {
                query += "bArchiv = 1 AND ";
            }
            else
            {
                query += "bArchiv = 0 AND ";
            }


            // Art is the combo text; each case passes its column names to GetSuchString. "Alle
            // Felder" searches four columns, and "Typ" searches rt.aBezeichnung, the header's
            // type, while the list's Typ column shows rt2's name.
            switch (Art)
            {
                case AlleFelder:
                    query += SucheToolkit.GetSuchString(new String[] { "h.aMatchCode", "h.aBezeichnung", "h.aNummer", "rt.aBezeichnung" }, search);
                    break;
                case Bezeichnung:
                    query += SucheToolkit.GetSuchString(new string[] { "h.aBezeichnung" }, search);
                    break;
                case MatchCode:
                    query += SucheToolkit.GetSuchString(new string[] { "h.aMatchCode" }, search);
                    break;
                case Nummer:
                    query += SucheToolkit.GetSuchString(new string[] { "h.aNummer" }, search);
                    break;
                case Typ:
                    query += SucheToolkit.GetSuchString(new string[] { "rt.aBezeichnung" }, search);
                    break;
                default:
                    break;
            }             

            // The extended conditions each begin with " and ", so they are appended after the
            // search condition.
            ErweiterungAbfragen();

            // Cleared before reading so the new results replace the old ones instead of adding to
            // them.
            lvMaschinen.Items.Clear();
            
            using (IDataReaderEx rs = dbConn.getResultReaderEx(selectstring + query))
            {
                while (rs.Read())
                {
                    // Starts with one empty string per column, so every SubItems index used below
                    // exists; the two capacity columns stay empty here.
                    ListViewItem lvi = new ListViewItem(new String[lvMaschinen.Columns.Count]);

                    lvi.SubItems[chNummer.Index].Text = rs.GetString("aNummer");
                    lvi.SubItems[chMatchcode.Index].Text = rs.GetString("aMatchCode");
                    lvi.SubItems[chUnterTyp.Index].Text = rs.GetString("UntertypBezeichnung");
                    lvi.SubItems[chBezeichnung.Index].Text = rs.GetString("MaschinenBezeichnung"); 
                    lvi.SubItems[chSeriennummer.Index].Text = rs.GetString("aSeriennummer");
                    // The Tag holds MaschinenID as an int, which is how a caller identifies the
                    // selected machine.
                    lvi.Tag = rs.GetInt32("MaschinenID");
                    // Rows are added with AddOptimiert inside the loop and shown together by
                    // ShowAddedListViewItems after it.
                    lvMaschinen.Items.AddOptimiert(lvi);
                }
                lvMaschinen.Items.ShowAddedListViewItems();
                this.lbDatensätze.Text = lvMaschinen.Items.Count.ToString();
            }
            // After every fill the list is sorted by the number column, whose sort type was set to
            // Integer in the constructor.
            lvMaschinen.SortBy(this.chNummer.Index, true);
        }

        /// <summary>
        /// Adds filters only when Extended is set. A chosen structure uses nested-set bounds: with
        /// Left 4, Right 11 and Root 1, a subtype with lft 5, rgt 6 and root 1 passes, and one with
        /// lft 12 does not. The number bounds are inclusive, and an empty field leaves that side
        /// open.
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (this.Extended)
            {
                if (ucTypVon.StrukturIstAusgewählt)
                {
                    query += " and rt2.lft >= '" + this.ucTypVon.Struktur.Left + 
                            "' and rt2.rgt <= '" + this.ucTypVon.Struktur.Right + 
                            "' and rt2.root ='" + ucTypVon.Struktur.Root + "'";
                }


                

                if (this.tbNummerVon.Text != "")
                {
                    // Single quotes are doubled so the entered text stays one SQL string literal.
                    query += " and h.aNummer >= '" + this.tbNummerVon.Text.Replace("'", "''") + "'";
                }

                if (this.tbNummerBis.Text != "")
                {
                    query += " and h.aNummer <= '" + this.tbNummerBis.Text.Replace("'", "''") + "'";
                }
            }
        }

        /// <summary>
        /// Pads the row with empty subitems up to the column count, so the index writes below also
        /// work on rows built with fewer subitems; the subtype cell is cleared when the machine has
        /// no UnterTyp.
        /// </summary>
        public void UpdateListView(ListViewItem lvi, Maschine aktMaschine)
        {
            if (lvi != null)
            {
                while (lvi.SubItems.Count < this.ActiveListView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }

                lvi.SubItems[chNummer.Index].Text = aktMaschine.Nummer;
                lvi.SubItems[chMatchcode.Index].Text = aktMaschine.MatchCode;

                if (aktMaschine != null && aktMaschine.UnterTyp != null)
                {
                    lvi.SubItems[chUnterTyp.Index].Text = aktMaschine.UnterTyp.Bezeichnung;
                }
                else
                {
                    lvi.SubItems[chUnterTyp.Index].Text = "";
                }
                lvi.SubItems[chBezeichnung.Index].Text = aktMaschine.Bezeichnung;                    
                lvi.SubItems[chSeriennummer.Index].Text = aktMaschine.SerienNummer;

                // Sorts on index 0, which is chNummer in the order InitializeComponent adds the
                // columns; column reordering by the user does not change Index.
                this.lvMaschinen.SortBy(0, true);                    
            }
        }        

		#region Eventhandler

        private void buErweitern_Click(object sender, EventArgs e)
        {
            this.Erweitern();
        }

        /// <summary>
        /// Passes the button to the base panel's OnErweitern, so the extended search is reached the
        /// same way by a click and by a direct call.
        /// </summary>
        public override void Erweitern()
        {
            OnErweitern(buErweitern);
        }

        /// <summary>
        /// The common entry for the filter handlers; it searches with the current text and search
        /// kind, and only when user is non-null.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (user != null)
            {
                AbfrageBeginnnen(tbSuche.Text, cobSuchArt.Text);
            }
        }

        public ZephirListView LvMaschine_Such
        {
            get { return lvMaschinen; }
        }

        /// <summary>
        /// The number range and structure picker handlers search again, but these fields only
        /// change the result when Extended is set.
        /// </summary>
        private void tbNummerVon_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void tbNummerBis_TextChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        private void ucTypVon_AuswahlGeändert(object sender, EventArgs e)
        {
            SucheBeginnen();
        }

        /// <summary>
        /// Changing the checkbox searches again, because the archive condition is rebuilt on every
        /// query.
        /// </summary>
        private void cbStillgelegteAnzeigen_CheckedChanged(object sender, EventArgs e)
        {
            SucheBeginnen();
        }
		#endregion
        

	}
}
