/*
 * A search panel that lists rows of ArbeitskraftGruppe in lvTeam, filtered by a search text and
 * the field chosen in cobSuchArt. Typing in tbSuche or changing cobSuchArt calls AbfrageBeginnen
 * once user is set. AbfrageBeginnen builds the WHERE tail in query, lets ErweiterungAbfragen
 * append a number range, reads the rows and refills the list. The flags extended, click and
 * nichtzugeordnete are shared state, set by the expand button, the checkbox and
 * NichtzugeordneteAnzeigen. On Load the panel stores the full height of gbSuche and then collapses
 * it.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PPS.Ressourcen.Mitarbeiter
{
    public class TeamSuchPanel : SuchPanel
    {
        private string AlleFelder = Sprachtools.Translate("Alle Felder");

        private string Bezeichnung = Sprachtools.Translate("Bezeichnung");

        /// <summary>
        /// Set by every buErweitern_Click, so it is already true once Load has run; the range
        /// filter also needs extended.
        /// </summary>
        private bool click;

        private System.ComponentModel.IContainer components;

        public ZephirComboBox cobGruppeBis;

        public ZephirComboBox cobGruppeVon;

        public ZephirComboBox cobSuchArt;

        private ZephirCheckBox cbTeam;

        private ColumnHeader chBezeichnung;

        private ColumnHeader chMatch;

        private ColumnHeader chNr;

        private ColumnHeader chStatus;

        private ColumnHeader columnHeader1;

        private ColumnHeader columnHeader2;

        private ColumnHeader columnHeader3;

        private ColumnHeader columnHeader4;

        private ColumnHeader columnHeader5;

        private ColumnHeader columnHeader6;

        private Button buErweitern;

        private FocusableGroupBox gbTeam;

        private GroupBox gbSuche;

        private GroupBox groupBox1;

        private ImageList imageList1;

        /// <summary>
        /// Starts true so that the toggle called from Load leaves the panel collapsed.
        /// </summary>
        private bool extended = true;

        private ZephirLabel label1;

        private ZephirLabel label2;

        private ZephirLabel label3;

        private ZephirLabel laSuche;

        private ZephirLabel labelTyp;

        private ZephirListView lvTeam;

        private string MatchCode = Sprachtools.Translate("Matchcode");

        /// <summary>
        /// When true, AbfrageBeginnen adds "ArbeitskraftGruppenID IS NULL" to the base statement.
        /// </summary>
        private bool nichtzugeordnete;

        private int originalHeight;

        /// <summary>
        /// Conditions after the base SELECT; rebuilt from "" on each search, then extended by
        /// ErweiterungAbfragen.
        /// </summary>
        public string query;

        private string Nummer = Sprachtools.Translate("Nummer");

        private ZephirTextBox tbNummerBis;

        private ZephirTextBox tbNummerVon;

        public ZephirTextBox tbSuche;

        public TeamSuchPanel()
        {
            this.InitializeComponent();

            this.cobSuchArt.Items.Add(this.AlleFelder);
            this.cobSuchArt.Items.Add(this.MatchCode);
            this.cobSuchArt.Items.Add(this.Bezeichnung);
            this.cobSuchArt.Items.Add(this.Nummer);
            // Raises SelectedIndexChanged before User is assigned below; that handler only queries
            // while user is not null.
            this.cobSuchArt.SelectedIndex = 0;

            ZephirColumnTypes[] types = new ZephirColumnTypes[]
            {
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text,
                ZephirColumnTypes.Text
            };
            // One type for each of the four columns chNr, chMatch, chBezeichnung and chStatus.
            this.lvTeam.SetColumnTypes(types);

            this.User = User.Current;
        }

        private void tbSuche_TextChanged(object sender, EventArgs e)
        {
            if (this.user != null) {
                this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
                return;
            }
        }

        private void cobSuchArt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.user != null)
            {
                this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
                return;
            }
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
        }

        public override void Listenwechsel()
        {
            if (this.gbTeam.Activated)
            {
                this.lvTeam.Focus();
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                return this.lvTeam;
            }
        }

        /// <summary>
        /// Art is compared with the translated texts added to cobSuchArt, so those texts must match
        /// exactly. Any other value yields " 1=1 ", which lists all rows. The base SELECT ends in
        /// "AND ", so query must begin with a condition.
        /// </summary>
        public void AbfrageBeginnen(string search, string Art)
        {
            if (this.dbConn == null)
            {
                return;
            }
            string text;
            if (this.nichtzugeordnete)
            {
                text = "SELECT ArbeitskraftGruppenID,aGruppenNummer,aBezeichnung,aMatchCode,eStatus FROM ArbeitskraftGruppe WHERE 1=1 AND ArbeitskraftGruppenID IS NULL AND ";
            }
            else
            {
                text = "SELECT ArbeitskraftGruppenID,aGruppenNummer,aBezeichnung,aMatchCode,eStatus FROM ArbeitskraftGruppe WHERE 1=1 AND ";
            }
            this.query = "";
            if (Art == this.AlleFelder)
            {
                this.query += SucheToolkit.GetSuchString(new string[]
                {
                    "aGruppenNummer",
                    "aBezeichnung",
                    "aMatchCode"
                }, search);
            }
            else if (Art == this.Bezeichnung)
            {
                this.query += SucheToolkit.GetSuchString(new string[]
                {
                    "aBezeichnung"
                }, search);
            }
            else if (Art == this.MatchCode)
            {
                this.query += SucheToolkit.GetSuchString(new string[]
                {
                    "aMatchCode"
                }, search);
            }
            else if (Art == this.Nummer)
            {
                this.query += SucheToolkit.GetSuchString(new string[]
                {
                    "aGruppenNummer"
                }, search);
            }
            else
            {
                this.query += " 1=1 ";
            }

            // The Nr. von/bis range only applies while the panel is expanded after at least one
            // toggle.
            if (this.extended && this.click)
            {
                this.ErweiterungAbfragen();
            }

            // Rows are collected before the list is touched, so the old items stay visible until
            // the reader is done.
            ArrayList arrayList = new ArrayList(1000);
            using (IDataReaderEx reader = this.dbConn.getResultReaderEx(text + this.query,
                Array.Empty<Parameter>()))
            {
                while (reader.Read())
                {
                    // The array is sized to the column count and filled through each header's
                    // Index, so the cells follow the Columns collection and not the display order.
                    ListViewItem item = new ListViewItem(new string[this.lvTeam.Columns.Count]);
                    item.SubItems[this.chNr.Index].Text = reader.GetString("aGruppenNummer");
                    item.SubItems[this.chMatch.Index].Text = reader.GetString("aMatchCode");
                    item.SubItems[this.chBezeichnung.Index].Text = reader.GetString("aBezeichnung");
                    item.SubItems[this.chStatus.Index].Text = reader.GetString("eStatus");
                    item.Tag = reader.GetInt32("ArbeitskraftGruppenID");

                    // Items whose ID equals 1 are drawn in blue.
                    if ((int)item.Tag == 1)
                    {
                        item.ForeColor = Color.Blue;
                    }
                    arrayList.Add(item);
                }
            }
            // Clearing, then adding between BeginUpdate and EndUpdate, repaints the list once.
            this.lvTeam.Items.Clear();
            this.lvTeam.BeginUpdate();
            foreach (object obj in arrayList)
            {
                ListViewItem item = (ListViewItem)obj;
                this.lvTeam.Items.Add(item);
            }
            this.lvTeam.EndUpdate();
        }

        /// <summary>
        /// Appends text comparisons on aGruppenNummer and doubles single quotes. For example, von
        /// "10" and bis "20" adds " and aGruppenNummer &gt;= '10' and aGruppenNummer &lt;= '20'".
        /// An empty box adds nothing.
        /// </summary>
        public void ErweiterungAbfragen()
        {
            if (!this.extended)
            {
                return;
            }
            if (!string.IsNullOrEmpty(this.tbNummerVon.Text)) {
                this.query = this.query + " and aGruppenNummer >= '" + this.tbNummerVon.Text.Replace("'", "''") + "'";
            }
            if (!string.IsNullOrEmpty(this.tbNummerBis.Text)) {
                this.query = this.query + " and aGruppenNummer <= '" + this.tbNummerBis.Text.Replace("'", "''") + "'";
            }
        }

        public override void SucheBeginnen()
        {
        }

        /// <summary>
        /// The collapsed height is the Y position of cobGruppeVon inside gbSuche, so the box ends
        /// just above the Gruppe/Nr. rows. Expanding restores originalHeight, which Load must have
        /// stored first.
        /// </summary>
        private void buErweitern_Click(object sender, EventArgs e)
        {
            this.extended = !this.extended;
            this.click = true;
            if (this.extended) {
                this.gbSuche.Height = this.originalHeight;
                this.buErweitern.Text = Sprachtools.Translate("Verringern");
                this.buErweitern.ImageIndex = 1;
                return;
            }
            this.gbSuche.Height = this.gbSuche.PointToClient(this.cobGruppeVon.PointToScreen(new Point(0, 0))).Y;
            this.buErweitern.Text = Sprachtools.Translate("Erweitern");
            this.buErweitern.ImageIndex = 0;
        }

        /// <summary>
        /// Stores the height before the toggle; with extended true, the call collapses the panel
        /// and sets click.
        /// </summary>
        private void TeamGruppenSuchPanel_Load(object sender, EventArgs e)
        {
            this.originalHeight = this.gbSuche.Height;
            this.buErweitern_Click(null, null);
        }

        public bool NichtzugeordneteAnzeigen
        {
            get
            {
                return this.nichtzugeordnete;
            }
            // When true, this checks cbTeam, whose handler sets the flag again. It then queries
            // "*" over all fields and sets tbSuche, whose TextChanged handler queries again with
            // the current cobSuchArt text. When false, cbTeam is only disabled and its checked
            // state is kept.
            set
            {
                this.nichtzugeordnete = value;
                if (this.nichtzugeordnete) {
                    this.cbTeam.Checked = true;
                    this.cbTeam.Enabled = true;
                    this.AbfrageBeginnen("*", this.AlleFelder);
                    this.tbSuche.Text = Sprachtools.Translate("*");
                    return;
                }
                this.cbTeam.Enabled = false;
            }
        }

        /// <summary>
        /// Only syncs the flag and the color; the new filter takes effect at the next query.
        /// </summary>
        private void cbTeam_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbTeam.Checked) {
                this.nichtzugeordnete = true;
                this.cbTeam.ForeColor = Color.Blue;
                return;
            }
            this.nichtzugeordnete = false;
            this.cbTeam.ForeColor = Color.Black;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// gbSuche is added after groupBox1, so it docks to the top first and groupBox1 fills the
        /// remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeamSuchPanel));
            this.gbSuche = new GroupBox();
            this.cobGruppeBis = new ZephirComboBox();
            this.label3 = new ZephirLabel();
            this.tbNummerBis = new ZephirTextBox();
            this.tbNummerVon = new ZephirTextBox();
            this.label2 = new ZephirLabel();
            this.label1 = new ZephirLabel();
            this.labelTyp = new ZephirLabel();
            this.cobGruppeVon = new ZephirComboBox();
            this.buErweitern = new Button();
            this.imageList1 = new ImageList(this.components);
            this.cobSuchArt = new ZephirComboBox();
            this.tbSuche = new ZephirTextBox();
            this.laSuche = new ZephirLabel();
            this.cbTeam = new ZephirCheckBox();
            this.groupBox1 = new GroupBox();
            this.gbTeam = new FocusableGroupBox();
            this.lvTeam = new ZephirListView();
            this.chNr = new ColumnHeader();
            this.chMatch = new ColumnHeader();
            this.chBezeichnung = new ColumnHeader();
            this.chStatus = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.gbSuche.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gbTeam.SuspendLayout();
            this.SuspendLayout();
            this.gbSuche.Controls.Add(this.cobGruppeBis);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.tbNummerBis);
            this.gbSuche.Controls.Add(this.tbNummerVon);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.labelTyp);
            this.gbSuche.Controls.Add(this.cobGruppeVon);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.cbTeam);
            this.gbSuche.Dock = DockStyle.Top;
            this.gbSuche.Location = new Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new Size(416, 152);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            this.cobGruppeBis.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.cobGruppeBis.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobGruppeBis.Location = new Point(288, 100);
            this.cobGruppeBis.Name = "cobGruppeBis";
            this.cobGruppeBis.SelectedID = 0;
            this.cobGruppeBis.Size = new Size(112, 23);
            this.cobGruppeBis.TabIndex = 10;
            this.label3.Location = new Point(208, 104);
            this.label3.Name = "label3";
            this.label3.Size = new Size(56, 14);
            this.label3.TabIndex = 9;
            this.label3.Text = "bis";
            this.label3.TextAlign = ContentAlignment.MiddleLeft;
            this.tbNummerBis.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.tbNummerBis.BackColor = SystemColors.Window;
            this.tbNummerBis.ForeColor = SystemColors.ControlText;
            this.tbNummerBis.Location = new Point(288, 128);
            this.tbNummerBis.MaxLength = 32767;
            this.tbNummerBis.Name = "tbNummerBis";
            this.tbNummerBis.Size = new Size(112, 21);
            this.tbNummerBis.TabIndex = 8;
            this.tbNummerVon.BackColor = SystemColors.Window;
            this.tbNummerVon.ForeColor = SystemColors.ControlText;
            this.tbNummerVon.Location = new Point(80, 128);
            this.tbNummerVon.MaxLength = 32767;
            this.tbNummerVon.Name = "tbNummerVon";
            this.tbNummerVon.Size = new Size(112, 21);
            this.tbNummerVon.TabIndex = 7;
            this.label2.Location = new Point(208, 128);
            this.label2.Name = "label2";
            this.label2.Size = new Size(48, 21);
            this.label2.TabIndex = 6;
            this.label2.Text = "Nr. bis:";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            this.label1.Location = new Point(8, 128);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 14);
            this.label1.TabIndex = 5;
            this.label1.Text = "Nr. von:";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.labelTyp.Location = new Point(8, 104);
            this.labelTyp.Name = "labelTyp";
            this.labelTyp.Size = new Size(72, 14);
            this.labelTyp.TabIndex = 4;
            this.labelTyp.Text = "Gruppe von ";
            this.labelTyp.TextAlign = ContentAlignment.MiddleLeft;
            this.cobGruppeVon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobGruppeVon.Location = new Point(80, 96);
            this.cobGruppeVon.Name = "cobGruppeVon";
            this.cobGruppeVon.SelectedID = 0;
            this.cobGruppeVon.Size = new Size(112, 23);
            this.cobGruppeVon.TabIndex = 3;
            this.buErweitern.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.buErweitern.ImageAlign = ContentAlignment.MiddleRight;
            this.buErweitern.ImageIndex = 0;
            this.buErweitern.ImageList = this.imageList1;
            this.buErweitern.Location = new Point(304, 76);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new Size(96, 21);
            this.buErweitern.TabIndex = 2;
            this.buErweitern.Text = "Erweitert  ";
            this.buErweitern.TextAlign = ContentAlignment.MiddleLeft;
            this.buErweitern.Click += new EventHandler(this.buErweitern_Click);
            this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.cobSuchArt.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.cobSuchArt.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new Point(272, 46);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
            this.cobSuchArt.Size = new Size(128, 23);
            this.cobSuchArt.TabIndex = 1;
            this.cobSuchArt.SelectedIndexChanged += new EventHandler(this.cobSuchArt_SelectedIndexChanged);
            this.tbSuche.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.tbSuche.BackColor = SystemColors.Window;
            this.tbSuche.ForeColor = SystemColors.ControlText;
            this.tbSuche.Location = new Point(80, 46);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new Size(192, 21);
            this.tbSuche.TabIndex = 0;
            this.tbSuche.TextChanged += new EventHandler(this.tbSuche_TextChanged);
            this.laSuche.Location = new Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new Size(72, 14);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = ContentAlignment.MiddleLeft;
            this.cbTeam.Location = new Point(11, 68);
            this.cbTeam.Name = "cbTeam";
            this.cbTeam.Size = new Size(272, 22);
            this.cbTeam.TabIndex = 10;
            this.cbTeam.Text = "Nur NICHT zugeordnete Team";
            this.cbTeam.CheckedChanged += new EventHandler(this.cbTeam_CheckedChanged);
            this.groupBox1.Controls.Add(this.gbTeam);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(416, 464);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.gbTeam.Controls.Add(this.lvTeam);
            this.gbTeam.Dock = DockStyle.Fill;
            this.gbTeam.ForeColor = Color.Black;
            this.gbTeam.Location = new Point(3, 17);
            this.gbTeam.Name = "gbTeam";
            this.gbTeam.Size = new Size(410, 444);
            this.gbTeam.TabIndex = 5;
            this.gbTeam.TabStop = false;
            this.gbTeam.Text = "Team";
            this.lvTeam.AllowColumnReorder = true;
            this.lvTeam.BackColor = SystemColors.Window;
            this.lvTeam.Columns.AddRange(new ColumnHeader[]
            {
                this.chNr,
                this.chMatch,
                this.chBezeichnung,
                this.chStatus
            });
            this.lvTeam.Dock = DockStyle.Fill;
            this.lvTeam.ForeColor = SystemColors.ControlText;
            this.lvTeam.FullRowSelect = true;
            this.lvTeam.GridLines = true;
            this.lvTeam.HideSelection = false;
            this.lvTeam.Location = new Point(3, 17);
            this.lvTeam.Name = "lvTeam";
            this.lvTeam.Protected = false;
            this.lvTeam.RecoverBackgroundColor = Color.Empty;
            this.lvTeam.RecoverConditions = new bool[5];
            this.lvTeam.RecoverIndexes = new int[]
            {
                -1,
                -1
            };
            this.lvTeam.RecoverText = "";
            this.lvTeam.Size = new Size(404, 424);
            this.lvTeam.SpalteAnpassen = true;
            this.lvTeam.SpaltenGeschützt = new int[4];
            this.lvTeam.TabIndex = 1;
            this.lvTeam.UseCompatibleStateImageBehavior = false;
            this.lvTeam.View = View.Details;
            this.chNr.Text = "Nr.";
            this.chNr.Width = 40;
            this.chMatch.Text = "Matchcode";
            this.chMatch.Width = 80;
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 150;
            this.chStatus.Text = "Status";
            this.chStatus.Width = 108;            
            this.columnHeader1.Text = "Typ";
            this.columnHeader1.Width = 85;
            this.columnHeader2.Text = "Nummer";
            this.columnHeader3.Text = "Lief./Kunde";
            this.columnHeader3.Width = 70;
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            this.columnHeader5.Text = "Wert";
            this.columnHeader5.TextAlign = HorizontalAlignment.Right;
            this.columnHeader5.Width = 80;
            this.columnHeader6.Text = "Datum";
            this.columnHeader6.Width = 75;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "TeamSuchPanel";
            this.Size = new Size(416, 616);
            this.Load += new EventHandler(this.TeamGruppenSuchPanel_Load);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gbTeam.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
