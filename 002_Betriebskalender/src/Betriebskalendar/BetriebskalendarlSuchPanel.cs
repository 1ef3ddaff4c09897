/*
 * Runs the search for Betriebskalender records and shows the hits either as a list or as a
 * category tree. Typing in the search box, picking a search mode or pressing Erweitert leads to
 * SucheBeginnen or AbfrageBeginnnen, which builds one SQL statement, reads each row into a
 * ListViewItem and a matching TreeViewObject, and caches both. Only the control on the selected
 * tab is filled right away; switching tabs later rebuilds the other view from the same two cached
 * lists. DatensatzEntfernen trims both caches by record ID, so the list and the tree stay in step.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Globalization;
using CallaTia;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Strukturen;

namespace Betriebskalender.Betriebskalendar
{
    public class BetriebskalendarlSuchPanel : SuchPanel
    {
        /// <summary>
        /// These three texts are both the combo box entries and the case labels in
        /// AbfrageBeginnnen, so changing one changes which branch a selection reaches.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Bezeichnung = "Schicht";
        private const string Nummer = "Nummer";
        /// <summary>
        /// Tree nodes for the last search, one per result row, in the same order as searchResults.
        /// </summary>
        private ArrayList treeViewObjectList = new ArrayList();
        private TreeViewObject treeviewObject = null;

        /// <summary>
        /// The WHERE part of the last search; it is rebuilt from empty on every search and extended
        /// by ErweiterungAbfragen.
        /// </summary>
        public string query;
        /// <summary>
        /// Cached ListViewItems of the last search, kept so the list can be refilled on a tab
        /// switch without running the query again.
        /// </summary>
        private IList searchResults = new ArrayList(1000);

        #region Winform-Designer
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox gbSuche;
        public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        public WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buErweitern;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private ColumnHeader chNr;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chUntertyp;
        public TabPage tabPageAlle;
        private ZephirTextBox tbNummerBis;
        private ZephirTextBox tbNummerVon;
        public TabPage tabPageBetriebskalendar;
        private ZephirListView lvBetriebskalendar;
        private ZephirLabel label3;
        private StrukturenAnzeigeTreeView StrukturenTreeView;
        private StrukturenPicker ucTyp; 

        #endregion Winform-Designer
        #region Konstruktion / Destruktion

        public BetriebskalendarlSuchPanel()
        {
            InitializeComponent();

            cobSuchArt.Items.Add(AlleFelder);
            cobSuchArt.Items.Add(Bezeichnung);
            cobSuchArt.Items.Add(Nummer);

            // Setting the index raises SelectedIndexChanged, but that handler only queries once a
            // user has been assigned.
            cobSuchArt.SelectedIndex = 0;

            this.lvBetriebskalendar.SetColumnTypes(ZephirColumnTypes.Text, ZephirColumnTypes.Text, ZephirColumnTypes.Text);

            // The tree view gets User.Current while the picker gets the panel's own User, so the
            // two can differ if a different user is set later.
            this.StrukturenTreeView.User = User.Current;
            this.ucTyp.User = this.User;
            this.ucTyp.StrukturTyp = StrukturTyp.Betriebskalender;

            tbNummerBis.Text = Sprachtools.Translate("");  
            tbNummerVon.Text = Sprachtools.Translate("");  
         
        }


        /// 
        /// Gibt die Betriebskalender-ListView zurück
        /// 
        public ZephirListView BetriebskalendarListView
        {
            get
            {
                return this.lvBetriebskalendar;
            }
        }

        /// 
        /// Gibt die TreeView für das Suchpanel zurück.
        /// 
        public StrukturenAnzeigeTreeView StrukturenAnzeigeTreeView
        {
            get
            {
                return this.StrukturenTreeView;
            }
        }

        /// <summary>
        /// Setting a user also takes its database connection for later queries; a null value leaves
        /// the previous connection in place.
        /// </summary>
        public override User User
        {
            set
            {
                this.user = value;
                if (value != null)
                    this.dbConn = this.user.Datenbankverbindung;
            }
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
        }

        /// <summary>
        /// Toggles focus: if the filled list has focus it goes back to the search box, otherwise
        /// the list gets focus and its first row is selected. Nothing happens on an empty list.
        /// </summary>
        public override void Listenwechsel()
        {
            if (this.BetriebskalendarListView.Items.Count > 0)
            {
                if (this.BetriebskalendarListView.Focused)
                {
                    this.tbSuche.Focus();
                }
                else
                {
                    this.BetriebskalendarListView.Focus();
                    this.BetriebskalendarListView.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Returns null while the tree tab is shown, because only the list tab has a list view.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                if (this.tabControl1.SelectedTab == this.tabPageBetriebskalendar)
                {
                    return BetriebskalendarListView;
                }
                return null;
            }
        }

        /// <summary>
        /// Both caches and the query are cleared first, so an exception while reading leaves empty
        /// results rather than a mix of old and new rows.
        /// </summary>
        private void AbfrageBeginnnen(string search, string Art)
        {
            this.treeViewObjectList.Clear();
            this.searchResults.Clear();
            this.query = "";

            // The LEFT JOIN keeps calendars without a category; their lft, rgt and root come back
            // null and are read with GetNullsafeInt below. The statement ends in "AND ", so the
            // text appended by the switch must start with a condition.
            string abfrage =
                 @"SELECT bk.BetriebskalendarID, bk.aBezeichnung AS BetriebskalendarBezeichnung, bk.aBetriebskalendarNummer, 
                       bk.UnterTypID, rt.lft, rt.rgt, rt.root, rt.StrukturTypID,rt.aBezeichnung AS UnterTypBezeichnung
                 FROM Betriebskalender bk
                 LEFT JOIN StrukturTyp rt ON bk.UnterTypID = rt.strukturTypID
                 WHERE 1=1 AND ";
            
            
            // An empty search box is searched as "*", so clearing the box still lists records.
            if (search == "")
            {
                search = "*";
            }

            // Each mode searches its own columns and sets its own sort column. For example, Nummer
            // searches only bk.aBetriebskalendarNummer and sorts by the Nr. column.
            switch (Art)
            {
                case AlleFelder:
                    this.query = this.query + SucheToolkit.GetSuchString(new string[] { "bk.aBetriebskalendarNummer", "bk.aBezeichnung", "rt.aBezeichnung" }, search);
                    this.lvBetriebskalendar.SortBy(this.chNr.Index, true);
                    break;

                case Bezeichnung:
                    this.query = this.query + SucheToolkit.GetSuchString(new string[] { "bk.aBezeichnung" }, search);
                    this.lvBetriebskalendar.SortBy(this.chBezeichnung.Index, true);
                    break;

                case Nummer:
                    this.query = this.query + SucheToolkit.GetSuchString(new string[] { "bk.aBetriebskalendarNummer" }, search);
                    this.lvBetriebskalendar.SortBy(this.chNr.Index, true);
                    break;
            }

            
            // Called after the switch because its clauses start with " and" and must follow the
            // search condition.
            ErweiterungAbfragen();

            using (IDataReaderEx reader = dbConn.getResultReaderEx(abfrage + this.query))
            {
                while (reader.Read())
                {
                    // The item is created with one empty cell per column, so the cells can be
                    // filled by the column headers' Index values whatever the column order.
                    ListViewItem personItem = new ListViewItem(new string[this.lvBetriebskalendar.Columns.Count]);
                    personItem.SubItems[this.chNr.Index].Text = reader.GetString("aBetriebskalendarNummer");
                    personItem.SubItems[this.chBezeichnung.Index].Text = reader.GetString("BetriebskalendarBezeichnung");
                    personItem.SubItems[this.chUntertyp.Index].Text = reader.GetString("UntertypBezeichnung");
                    personItem.Tag = reader.GetInt32("BetriebskalendarID");

                    // The record with ID 1 is drawn in blue.
                    if ((int)personItem.Tag == 1)
                    {
                        personItem.ForeColor = Color.Blue;
                    }

                    this.treeviewObject = new TreeViewObject();
                    this.treeviewObject.DatensatzID = reader.GetInt32("BetriebskalendarID");
                    this.treeviewObject.Bezeichnung = reader.GetString("BetriebskalendarBezeichnung");
                    this.treeviewObject.LeftValue = reader.GetNullsafeInt("lft");
                    this.treeviewObject.RightValue = reader.GetNullsafeInt("rgt");
                    this.treeviewObject.RootValue = reader.GetNullsafeInt("root");
                    this.treeviewObject.UnterTypID = reader.GetNullsafeInt("UnterTypID");
                    this.treeviewObject.StrukturTyp = StrukturTyp.Betriebskalender;
                    this.treeViewObjectList.Add(this.treeviewObject);
                    this.searchResults.Add(personItem);
                }
            }

            // The list is cleared even when the tree tab is shown, so rows from an earlier search
            // do not remain in it.
            this.lvBetriebskalendar.Items.Clear();

            // Only the visible control is filled. The other one is filled from the caches in
            // tabControl1_SelectedIndexChanged.
            if (this.tabControl1.SelectedTab == this.tabPageBetriebskalendar)
            {
                this.lvBetriebskalendar.BeginUpdate();
                foreach (ListViewItem personItem in this.searchResults)
                {
                    this.lvBetriebskalendar.Items.Add(personItem);
                }
                this.lvBetriebskalendar.EndUpdate();
            }
            else
            {
                this.StrukturenAnzeigeTreeView.Nodes.Clear();
                this.StrukturenAnzeigeTreeView.Init(StrukturTyp.Betriebskalender, this.treeViewObjectList);
            }
        }

        /// <summary>
        /// Adds the extended filters only while the panel is expanded: the range of the category
        /// chosen in the picker (lft/rgt within the same root), and a lower and upper number bound.
        /// Empty fields add nothing. Single quotes in the number fields are doubled so they stay
        /// inside the SQL literal.
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (this.Extended)
            {
                if (this.ucTyp.Struktur != null && this.ucTyp.tbPath.Text != "")
                {
                    query = query + " and rt.lft >= '" + this.ucTyp.Struktur.Left + "' and rt.rgt <= '" + this.ucTyp.Struktur.Right + "' and rt.root ='" + this.ucTyp.Struktur.Root + "'";
                }

                if (tbNummerVon.Text != "")
                {
                    query = query + " and bk.aBetriebskalendarNummer >= '" + tbNummerVon.Text.Replace("'", "''") + "'";
                }
                if (tbNummerBis.Text != "")
                {
                    query = query + " and bk.aBetriebskalendarNummer <= '" + tbNummerBis.Text.Replace("'", "''") + "'";
                }
            }
        }

        /// <summary>
        /// Setting the text raises TextChanged, so this also starts a search; null or empty selects
        /// all records through "*".
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null && nummer != "")
            {
                this.tbSuche.Text = nummer;
            }
            else
            {
                this.tbSuche.Text = Sprachtools.Translate("*");
            }
        }
        
        #endregion Konstruktion / Destruktion

        /// <summary>
        /// The base class handles the expanding for this button.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(buErweitern);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            Erweitern();
        }

        public override void SucheBeginnen()
        {
            if (this.user != null)
            {
                AbfrageBeginnnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
        }

        /// <summary>
        /// Searches again on every change of the text, including changes made in code by
        /// VorauswahlSetzen.
        /// </summary>
        private void tbSuche_TextChanged_1(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

        private void cobSuchArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
        {
            if (this.user != null)
            {
                AbfrageBeginnnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
        }

        /// <summary>
        /// Rebuilds the newly shown view from the caches of the last search, without querying
        /// again. An empty tree cache leaves the tree as it is, while an empty result cache clears
        /// the list.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.tabControl1.SelectedTab == this.tabPageAlle)
            {
                if (this.treeViewObjectList.Count > 0)
                {
                    this.StrukturenAnzeigeTreeView.Nodes.Clear();
                    this.StrukturenAnzeigeTreeView.Init(StrukturTyp.Betriebskalender, this.treeViewObjectList);
                }
            }
            else
            {
                if (this.searchResults.Count > 0)
                {
                    this.lvBetriebskalendar.Items.Clear();
                    this.lvBetriebskalendar.BeginUpdate();
                    foreach (ListViewItem personItem in this.searchResults)
                    {
                        this.lvBetriebskalendar.Items.Add(personItem);
                    }
                    this.lvBetriebskalendar.EndUpdate();
                }
                else
                {
                    this.lvBetriebskalendar.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Removes every cached list item and tree node whose ID matches the record. The visible
        /// list and tree are not refilled here; the change shows on the next tab switch or search.
        /// A Tag that is not an int, or a cache entry of another type, ends in a notification
        /// instead of an exception.
        /// </summary>
        public void DatensatzEntfernen(IDatensatz ds)
        {
            if (ds != null)
            {
                try
                {
                    for (int i = 0; i < this.searchResults.Count; i++)
                    {
                        ListViewItem lvi = ((ListViewItem)this.searchResults[i]);
                        if ((int)lvi.Tag == ds.ID)
                        {
                            this.searchResults.Remove(lvi);
                        }
                    }

                    for (int i = 0; i < this.treeViewObjectList.Count; i++)
                    {
                        TreeViewObject _treeViewObject = (TreeViewObject)this.treeViewObjectList[i];

                        if (_treeViewObject.DatensatzID == ds.ID)
                        {
                            this.treeViewObjectList.Remove(_treeViewObject);
                        }
                    }
                }
                catch (InvalidCastException)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Datensatz kann nicht aus Liste gelöscht werden!"));
                }
            }
        }

        public void DatensatzAnfügen(IDatensatz ds)
        {
        }


        /// <summary>
        /// Hides all three columns if the user lacks read permission or the "BB" role, and shows
        /// them with write permission plus the role. A user with only read permission and the role
        /// matches neither branch, so the columns keep their current state.
        /// </summary>
        public void SpaltenOhneRechtAusblenden()
        {
            if (!User.Current.RolePermission("BB", RoleAccess.Read) || !User.Current.IsInRole("BB"))
            {
                this.lvBetriebskalendar.HideColumn(chBezeichnung);
                this.lvBetriebskalendar.HideColumn(chNr);
                this.lvBetriebskalendar.HideColumn(chUntertyp);
            }
            if (User.Current.RolePermission("BB", RoleAccess.Write) && User.Current.IsInRole("BB"))
            {
                this.lvBetriebskalendar.ShowColumn(chBezeichnung);
                this.lvBetriebskalendar.ShowColumn(chNr);
                this.lvBetriebskalendar.ShowColumn(chUntertyp);
            }
        }


        #region Winform Designer
        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// 
        /// Erforderliche Methode zur Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BetriebskalendarlSuchPanel));
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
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
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageBetriebskalendar = new System.Windows.Forms.TabPage();
            this.lvBetriebskalendar = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chUntertyp = new System.Windows.Forms.ColumnHeader();
            this.tabPageAlle = new System.Windows.Forms.TabPage();
            this.StrukturenTreeView = new WindowsControlLibrary.SpecialControls.StrukturenAnzeigeTreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageBetriebskalendar.SuspendLayout();
            this.tabPageAlle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.ucTyp);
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
            this.gbSuche.Size = new System.Drawing.Size(832, 96);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(408, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 18);
            this.label3.TabIndex = 10;
            this.label3.Text = "Nr. von";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucTyp
            // 
            this.ucTyp.Location = new System.Drawing.Point(480, 32);
            this.ucTyp.Name = "ucTyp";
            this.ucTyp.Protected = false;
            this.ucTyp.Size = new System.Drawing.Size(280, 23);
            this.ucTyp.TabIndex = 9;
            // 
            // tbNummerBis
            // 
            this.tbNummerBis.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerBis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerBis.Location = new System.Drawing.Point(688, 64);
            this.tbNummerBis.MaxLength = 100;
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new System.Drawing.Size(72, 21);
            this.tbNummerBis.TabIndex = 11;
            // 
            // tbNummerVon
            // 
            this.tbNummerVon.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummerVon.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummerVon.Location = new System.Drawing.Point(480, 64);
            this.tbNummerVon.MaxLength = 100;
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new System.Drawing.Size(72, 21);
            this.tbNummerVon.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(624, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 18);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label1.Location = new System.Drawing.Point(408, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 0);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTyp
            // 
            this.labelTyp.Location = new System.Drawing.Point(408, 34);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new System.Drawing.Size(72, 18);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Kategorie";
            this.labelTyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitern
            // 
            this.buErweitern.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new System.Drawing.Point(279, 64);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 20);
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
            this.cobSuchArt.Location = new System.Drawing.Point(264, 32);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(104, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged_1);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 32);
            this.tbSuche.MaxLength = 100;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(176, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged_1);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 34);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 18);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("5bc90f56-9e4a-4052-a0ea-34f82e7405bd");
            this.tabControl1.Controls.Add(this.tabPageBetriebskalendar);
            this.tabControl1.Controls.Add(this.tabPageAlle);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 17);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(826, 500);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageBetriebskalendar
            // 
            this.tabPageBetriebskalendar.Controls.Add(this.lvBetriebskalendar);
            this.tabPageBetriebskalendar.Location = new System.Drawing.Point(4, 24);
            this.tabPageBetriebskalendar.Name = "tabPageBetriebskalendar";
            this.tabPageBetriebskalendar.Size = new System.Drawing.Size(818, 472);
            this.tabPageBetriebskalendar.TabIndex = 4;
            this.tabPageBetriebskalendar.Text = "Betriebskalender";
            // 
            // lvBetriebskalendar
            // 
            this.lvBetriebskalendar.AllowColumnReorder = true;
            this.lvBetriebskalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBetriebskalendar.BackColor = System.Drawing.SystemColors.Window;
            this.lvBetriebskalendar.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBezeichnung,
            this.chUntertyp});
            this.lvBetriebskalendar.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBetriebskalendar.FullRowSelect = true;
            this.lvBetriebskalendar.GridLines = true;
            this.lvBetriebskalendar.HideSelection = false;
            this.lvBetriebskalendar.Location = new System.Drawing.Point(2, 8);
            this.lvBetriebskalendar.Name = "lvBetriebskalendar";
            this.lvBetriebskalendar.Protected = false;
            this.lvBetriebskalendar.Size = new System.Drawing.Size(812, 460);
            this.lvBetriebskalendar.TabIndex = 0;
            this.lvBetriebskalendar.UseCompatibleStateImageBehavior = false;
            this.lvBetriebskalendar.View = System.Windows.Forms.View.Details;
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 140;
            // 
            // chUntertyp
            // 
            this.chUntertyp.Text = "Kategorie";
            this.chUntertyp.Width = 95;
            // 
            // tabPageAlle
            // 
            this.tabPageAlle.Controls.Add(this.StrukturenTreeView);
            this.tabPageAlle.Location = new System.Drawing.Point(4, 24);
            this.tabPageAlle.Name = "tabPageAlle";
            this.tabPageAlle.Size = new System.Drawing.Size(818, 472);
            this.tabPageAlle.TabIndex = 7;
            this.tabPageAlle.Text = "Gesamt";
            // 
            // StrukturenTreeView
            // 
            this.StrukturenTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StrukturenTreeView.HideSelection = false;
            this.StrukturenTreeView.ImageIndex = 0;
            this.StrukturenTreeView.LabelEdit = true;
            this.StrukturenTreeView.Location = new System.Drawing.Point(2, 8);
            this.StrukturenTreeView.Name = "StrukturenTreeView";
            this.StrukturenTreeView.SelectedImageIndex = 0;
            this.StrukturenTreeView.Size = new System.Drawing.Size(812, 460);
            this.StrukturenTreeView.TabIndex = 0;
            this.StrukturenTreeView.User = null;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(832, 520);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // BetriebskalendarlSuchPanel
            // 
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "BetriebskalendarlSuchPanel";
            this.Size = new System.Drawing.Size(832, 616);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageBetriebskalendar.ResumeLayout(false);
            this.tabPageAlle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
