/*
 * Searches cost centres of one KstKtrTyp and shows them in the upper list, with each item's
 * KostenstelleID stored in its Tag. The SQL condition comes from three inputs: the search text,
 * the field combo box and the status combo box. Typing or changing a combo box starts a 500 ms
 * timer, and its tick runs the search, so a burst of input leads to one query. The lower list
 * shows the accounts of the current SKR, either all of them or those booked against one ID; the
 * check box switches between the two for the first selected cost centre. Both Typ and DataBase
 * must be set, or a search returns without touching the list.
 */
using System;
using FiBuModul.Kostenstelle;
using System.Data;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;


using FiBuModul;

namespace FiBuModul.Kostenstelle
{
	public class KostenstellenSuchPanel : WindowsControlLibrary.SuchPanel
	{
        #region Fields
        /// <summary>
        /// These six constants are the combo box entries and also the case labels in SucheBeginnen,
        /// so renaming one changes both the display and which branch matches; Nummer is also used
        /// as a SQL column and a reader field name.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Nummer = "Nummer";
        private const string Bezeichnung = "Bezeichnung";
        private const string AlleKst = "Alle";
        private const string AktKst = "Aktive";
        private const string PasKst = "Passive";
        /// <summary>
        /// Stays null until Typ is set, and a search does nothing while it is null; its int
        /// conversion becomes the eTyp filter.
        /// </summary>
        private FiBuModul.Kostenstelle.KstKtrTyp typ;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageKST;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchStatus;
        #endregion
        #region Controls
        public WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.GroupBox gbSuche;
        public WindowsControlLibrary.FocusableGroupBox KostenstelleGroupBox;
        private ZephirListView lviKostenstelle;
        private System.Windows.Forms.ColumnHeader chKostenstelleNr;
        private System.Windows.Forms.ColumnHeader chKostenstelleBez;
        private System.Windows.Forms.ColumnHeader chKostebstelleBeschr;
        public WindowsControlLibrary.FocusableGroupBox KontoGroupBox;
        private ZephirListView lviKonten;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlleKonten;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
        /// <summary>
        /// Delays the search after input; it runs only while a search is pending.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        /// <summary>
        /// Compared with the result count in DisplayResultStatus; the default is 1000.
        /// </summary>
        private int displayMax = 1000;
        #endregion

        #region Construction
        public KostenstellenSuchPanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The change handlers are attached in InitializeComponent, so selecting the default
            // entries here goes through cobSuch_SelectedIndexChanged and can already start the
            // delay timer.
            cobSuchFelder.Items.Add(AlleFelder);
            cobSuchFelder.Items.Add(Nummer);
            cobSuchFelder.Items.Add(Bezeichnung);
            cobSuchFelder.Text = AlleFelder;

            cobSuchStatus.Items.Add(AlleKst);
            cobSuchStatus.Items.Add(AktKst);
            cobSuchStatus.Items.Add(PasKst);
            cobSuchStatus.Text = AktKst;

            //Konteneigenschaften festlegen
            lviKostenstelle.SetColumnTypes(
                ZephirColumnTypes.Number, ZephirColumnTypes.Text, ZephirColumnTypes.Text);
            // The column types follow the column order set in InitializeComponent: number first,
            // then text.
            lviKonten.SetColumnTypes(
                ZephirColumnTypes.Number, ZephirColumnTypes.Text);
        }
        #endregion
        #region Properties
        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }
        public DB_Connection DataBase
        {
            // The property is write-only, and the connection must be set before any search or
            // account load.
            set { dbConn = value; }
        }
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView KostenstelleListView
        {
            get { return lviKostenstelle; }
        }
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView KontenListView
        {
            get { return lviKonten; }
        }
        public System.Windows.Forms.CheckBox AlleKonten
        {
            get { return cbAlleKonten; }
        }
        public System.Windows.Forms.ComboBox SuchStatus
        {
            get { return cobSuchStatus; }
        }
        public System.Windows.Forms.ComboBox SuchFelder
        {
            get { return cobSuchFelder; }
        }
        public System.Windows.Forms.TextBox SuchText
        {
            get { return tbSuchText; }
        }
        public KstKtrTyp Typ
        {
            get { return typ; }
            // A null value is stored, but the tab and group box captions keep their previous text.
            set
            {
                typ = value;
                if (typ != null)
                {
                    tabPageKST.Text = typ.ToString();
                    KostenstelleGroupBox.Text = typ.ToString();
                }
            }
        }
        /// <summary>
        /// A non-empty number searches the Nummer field for that text; null or empty instead puts
        /// the translated "*" into the text box and searches all fields. Either way the text change
        /// goes through tbSuchText_TextChanged and starts the delayed search.
        /// </summary>
        public void VorauswahlSetzen(string nummer)
        {
            if (nummer != null && nummer != "")
            {
                tbSuchText.Text = nummer;
                cobSuchFelder.Text = Nummer;
            }
            else
            {

                tbSuchText.Text = "*".Translate();
                cobSuchFelder.Text = AlleFelder;
            }
        }
        public override void SuchfeldFokussieren()
        {
            SuchText.Focus();
            SuchText.Select();
        }
        /// <summary>
        /// The account list counts as active only while it has focus; in every other case,
        /// including when neither list has focus, the cost centre list is returned.
        /// </summary>
        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                if (lviKonten.Focused)
                { return lviKonten; }
                else
                { return lviKostenstelle; }
            }
        }
        #endregion
        #region SearchMethods
        /// <summary>
        /// Runs only while the cost centre tab is selected, reading the current values of all three
        /// inputs.
        /// </summary>
        public override void SucheBeginnen()
        {
            if (tabControl1.SelectedTab == tabPageKST)
                SucheBeginnen(tbSuchText.Text, cobSuchFelder.Text, cobSuchStatus.Text);
        }
        /// <summary>
        /// Example: if typ converts to 1, the status is Aktive and the field is Nummer, the clause
        /// becomes " from Kostenstelle kst where eTyp = 1 and kst.bAktiv=1  and " followed by the
        /// condition from SucheToolkit.GetSuchString for the Nummer column.
        /// </summary>
        private void SucheBeginnen(string search, string searchLocation, string searchStatus)
        {
            if (typ == null || dbConn == null)
                return;

            string select = " from Kostenstelle kst where eTyp = " + (int)typ;

            // A status text that matches no case adds no filter, which is the same result as Alle.
            switch (searchStatus)
            {
                case AlleKst:
                    break;
                case AktKst:
                    select += " and kst.bAktiv=1 ";
                    break;
                case PasKst:
                    select += " and kst.bAktiv=0 ";
                    break;
            }

            select += " and ";

            switch (searchLocation)
            {
                case AlleFelder:
                    // Both column names go to GetSuchString together with the raw search text.
                    select += SucheToolkit.GetSuchString(new string[] { Nummer, "aName" }, search);
                    break;
                case Nummer:
                    select += SucheToolkit.GetSuchString(new string[] { Nummer }, search);
                    break;
                case Bezeichnung:
                    select += SucheToolkit.GetSuchString(new string[] { "aName" }, search);
                    break;
            }

            // The list is cleared before reading, so each search replaces the earlier results.
            lviKostenstelle.Items.Clear();
            using (IDataReaderEx r = dbConn.getResultReaderEx(
                " select kst.Nummer, kst.aName, kst.aBeschreibung, " +
                " kst.KostenstelleID" +
                select))
            {
                while (r.Read())
                {
                    // The item starts with one empty string per column, so its SubItems can be
                    // indexed by each header's Index; that index is the header's position in
                    // Columns, not the display order that AllowColumnReorder lets the user change.
                    ListViewItem item = new ListViewItem(new string[lviKostenstelle.Columns.Count]);
                    item.SubItems[chKostenstelleNr.Index].Text = r.GetString(Nummer);
                    item.SubItems[chKostenstelleBez.Index].Text = r.GetString("aName");
                    item.SubItems[chKostebstelleBeschr.Index].Text = r.GetString("aBeschreibung");
                    // cbAlleKonten_CheckedChanged casts this Tag back to int to load the accounts
                    // of the selected cost centre.
                    item.Tag = r.GetInt32("KostenstelleID");
                    lviKostenstelle.Items.Add(item);
                }
            }
            DisplayResultStatus(lviKostenstelle.Items.Count);
            // Brings the first tab to the front after every search.
            tabControl1.SelectedIndex = 0;
        }
        /// <summary>
        /// Lists each account of the current SKR once (distinct) if it has a booking whose cost
        /// centre or cost carrier ID equals kstID, skipping account number 0 and ordering by
        /// number. Result columns are 0 id, 1 name and 2 number.
        /// </summary>
        public void KontenListeLaden(int kstID)
        {
            IList result = null;

            string query = "select distinct sk.sachkontoid, sk.abezeichnung, sk.Nummer " +
                " from sachkonto sk, " +
                " buchungsvorgang bv " +
                " where sk.SKRNummer = "+FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID+" and sk.Nummer = bv.konto and sk.Nummer  <> 0 and " +
                " (bv.kostenstelleID="+kstID+"  or bv.kostentraegerID="+kstID+" ) " +
                " order by sk.Nummer";

              
            result = dbConn.getmore(query);
            lviKonten.Items.Clear();
            foreach (IList dr in result)
            {
                ListViewItem item = new ListViewItem(dr[2].ToString());
                // Concatenating with "" turns a null name into an empty string.
                item.SubItems.Add(dr[1] + "");
                // int.Parse throws if the id column does not read back as an integer string.
                item.Tag = int.Parse(dr[0].ToString());
                lviKonten.Items.Add(item);
            }
        }
        /// <summary>
        /// Loads every account of the current SKR except number 0, without checking for bookings,
        /// then sorts the list on its first column.
        /// </summary>
        public void KontenListeLaden()
        {
            IList result = null;

            string query = "select k.sachkontoid, k.abezeichnung , k.Nummer " +
                " from sachkonto k where k.SKRNummer = " + FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID +
                " and k.nummer  <> 0 order by k.nummer";

            result = dbConn.getmore(query);
            lviKonten.Items.Clear();
            foreach (IList dr in result)
            {
                ListViewItem item = new ListViewItem(dr[2].ToString());
                item.SubItems.Add(dr[1] + "");
                item.Tag = int.Parse(dr[0].ToString());
                lviKonten.Items.Add(item);
            }
            lviKonten.SortBy(0, true);
        }
        /// <summary>
        /// Example: with DisplayMax 1000, a count of 1200 gives the "too many" text filled with
        /// 1200 and 1000, while a count of exactly 1000 gives "Datensätze: 1000".
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > DisplayMax)
            {
                tbSearchResult.Text = "Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.".Translate(count, DisplayMax);
            }
            else
            {
                tbSearchResult.Text = "Datensätze: {0}".Translate(count);
            }
        }
        /// <summary>
        /// Both combo boxes share this handler. Because it starts the timer only when it is
        /// stopped, later changes do not restart it, and the search runs 500 ms after the first
        /// change.
        /// </summary>
        private void cobSuch_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            // The old result count is cleared at once, so it never stands beside text it does not
            // describe.
            tbSearchResult.Text = "";

            if (!suchVerzögerungsTimer.Enabled)
            {
                suchVerzögerungsTimer.Interval = 500;
                suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped first so each started delay ends in exactly one search.
            suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        /// <summary>
        /// Does nothing when no cost centre is selected. When unchecked, it loads the accounts for
        /// the Tag ID of the first selected cost centre.
        /// </summary>
        private void cbAlleKonten_CheckedChanged(object sender, System.EventArgs e)
        {
            if (KostenstelleListView.SelectedIndices.Count > 0)
            {
                if (cbAlleKonten.Checked)
                {
                    KontenListeLaden();
                }
                else
                {
                    KontenListeLaden((int)KostenstelleListView.SelectedItems[0].Tag);
                }
            }
        }
        #endregion

        #region Im SuchModul
        /// <summary>
        /// The components container holds the timer and the image list, so disposing it releases
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageKST = new System.Windows.Forms.TabPage();
			this.KontoGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lviKonten = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.KostenstelleGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.lviKostenstelle = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chKostenstelleNr = new System.Windows.Forms.ColumnHeader();
			this.chKostenstelleBez = new System.Windows.Forms.ColumnHeader();
			this.chKostebstelleBeschr = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.cobSuchStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cbAlleKonten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.panel1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageKST.SuspendLayout();
			this.KontoGroupBox.SuspendLayout();
			this.KostenstelleGroupBox.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(376, 600);
			this.panel1.TabIndex = 18;
			this.groupBox3.Controls.Add(this.tabControl1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 80);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(376, 520);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.tabControl1.ControlGuid = new System.Guid("3a04906f-99b1-4a3a-b146-5c276ce4cfc4");
			this.tabControl1.Controls.Add(this.tabPageKST);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(3, 17);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(370, 500);
			this.tabControl1.TabIndex = 15;
			this.tabPageKST.Controls.Add(this.KontoGroupBox);
			this.tabPageKST.Controls.Add(this.KostenstelleGroupBox);
			this.tabPageKST.Location = new System.Drawing.Point(4, 24);
			this.tabPageKST.Name = "tabPageKST";
			this.tabPageKST.Size = new System.Drawing.Size(362, 472);
			this.tabPageKST.TabIndex = 0;
			this.tabPageKST.Text = "Kostenstelle";
			this.KontoGroupBox.Controls.Add(this.lviKonten);
			this.KontoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.KontoGroupBox.ForeColor = System.Drawing.Color.Black;
			this.KontoGroupBox.Location = new System.Drawing.Point(0, 176);
			this.KontoGroupBox.Name = "KontoGroupBox";
			this.KontoGroupBox.Size = new System.Drawing.Size(362, 296);
			this.KontoGroupBox.TabIndex = 18;
			this.KontoGroupBox.TabStop = false;
			this.KontoGroupBox.Text = "Konten";
			this.lviKonten.AllowColumnReorder = true;
			this.lviKonten.BackColor = System.Drawing.SystemColors.Window;
			this.lviKonten.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2});
			this.lviKonten.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lviKonten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lviKonten.FullRowSelect = true;
			this.lviKonten.GridLines = true;
			this.lviKonten.HideSelection = false;
			this.lviKonten.Location = new System.Drawing.Point(3, 17);
			this.lviKonten.Name = "lviKonten";
			this.lviKonten.Protected = false;
			this.lviKonten.Size = new System.Drawing.Size(356, 276);
			this.lviKonten.TabIndex = 20;
			this.lviKonten.UseCompatibleStateImageBehavior = false;
			this.lviKonten.View = System.Windows.Forms.View.Details;
			this.columnHeader1.Text = "Nr.";
			this.columnHeader1.Width = 80;
			this.columnHeader2.Text = "Bezeichnung";
			this.columnHeader2.Width = 294;
			this.KostenstelleGroupBox.Controls.Add(this.lviKostenstelle);
			this.KostenstelleGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.KostenstelleGroupBox.ForeColor = System.Drawing.Color.Black;
			this.KostenstelleGroupBox.Location = new System.Drawing.Point(0, 0);
			this.KostenstelleGroupBox.Name = "KostenstelleGroupBox";
			this.KostenstelleGroupBox.Size = new System.Drawing.Size(362, 176);
			this.KostenstelleGroupBox.TabIndex = 17;
			this.KostenstelleGroupBox.TabStop = false;
			this.KostenstelleGroupBox.Text = "Kostenstelle";
			this.lviKostenstelle.AllowColumnReorder = true;
			this.lviKostenstelle.BackColor = System.Drawing.SystemColors.Window;
			this.lviKostenstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.chKostenstelleNr,
																							  this.chKostenstelleBez,
																							  this.chKostebstelleBeschr});
			this.lviKostenstelle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lviKostenstelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lviKostenstelle.FullRowSelect = true;
			this.lviKostenstelle.GridLines = true;
			this.lviKostenstelle.HideSelection = false;
			this.lviKostenstelle.Location = new System.Drawing.Point(3, 17);
			this.lviKostenstelle.Name = "lviKostenstelle";
			this.lviKostenstelle.Protected = false;
			this.lviKostenstelle.Size = new System.Drawing.Size(356, 156);
			this.lviKostenstelle.TabIndex = 15;
			this.lviKostenstelle.UseCompatibleStateImageBehavior = false;
			this.lviKostenstelle.View = System.Windows.Forms.View.Details;
			this.chKostenstelleNr.Text = "Nr.";
			this.chKostenstelleNr.Width = 80;
			this.chKostenstelleBez.Text = "Bezeichnung";
			this.chKostenstelleBez.Width = 150;
			this.chKostebstelleBeschr.Text = "Beschreibung";
			this.chKostebstelleBeschr.Width = 300;
			this.gbSuche.Controls.Add(this.cobSuchStatus);
			this.gbSuche.Controls.Add(this.cbAlleKonten);
			this.gbSuche.Controls.Add(this.tbSearchResult);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cobSuchFelder);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(376, 80);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			this.cobSuchStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchStatus.Location = new System.Drawing.Point(272, 48);
			this.cobSuchStatus.Name = "cobSuchStatus";
			this.cobSuchStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobSuchStatus.Size = new System.Drawing.Size(96, 23);
			this.cobSuchStatus.TabIndex = 3;
			this.cobSuchStatus.SelectedIndexChanged += new System.EventHandler(this.cobSuch_SelectedIndexChanged);
			this.cbAlleKonten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.cbAlleKonten.Location = new System.Drawing.Point(184, 56);
			this.cbAlleKonten.Name = "cbAlleKonten";
			this.cbAlleKonten.Size = new System.Drawing.Size(88, 16);
			this.cbAlleKonten.TabIndex = 16;
			this.cbAlleKonten.Text = "&Alle Konten";
			this.cbAlleKonten.CheckedChanged += new System.EventHandler(this.cbAlleKonten_CheckedChanged);
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(168, 16);
			this.tbSearchResult.TabIndex = 12;
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(88, 24);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 24);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.Location = new System.Drawing.Point(272, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
			this.cobSuchFelder.TabIndex = 1;
			this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuch_SelectedIndexChanged);
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Name = "KostenstellenSuchPanel";
			this.Size = new System.Drawing.Size(376, 600);
			this.panel1.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPageKST.ResumeLayout(false);
			this.KontoGroupBox.ResumeLayout(false);
			this.KostenstelleGroupBox.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion
    }
}
