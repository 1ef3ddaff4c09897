/*
 * A WinForms search panel that queries the DynSynapse table and lists the matching rows in a
 * fifteen-column list view. The user types search text and picks a field in the combo box. A text
 * change arms a 500 ms timer and a field change searches at once; both paths end in
 * SucheBeginnen(string, string). That method builds one WHERE clause from the chosen field. It
 * runs the clause first as a count for the result label, then as a select ordered by dynSynapseID,
 * and replaces the list contents with the rows it read. Searches return at once while dbConn is
 * null; the DataBase setter supplies it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using System.Windows.Forms;

using DatabaseLibrary;


using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls;

namespace Fenvito.Customizing
{
    public class DynSynapseSuchPanel
        : SuchPanel
    {        
        #region Strings
        /// <summary>
        /// The combo box items are these strings, and SucheBeginnen switches on the same constants,
        /// so changing a text keeps item and case in step. TabIndex is also used as the SQL column
        /// name in the query and in the reader, so changing its text changes the query.
        /// </summary>
        private const string AlleFelder                 = "Alle Felder";
        private const string ID                         = "ID";
        private const string Modul                      = "Modul";
        private const string Formular                   = "Formular";
        private const string Kartei                     = "Kartei";
        private const string Typ                        = "Typ";
        private const string DynControlDestination      = "Datenziel";
        private const string DynControlSource           = "Datenquelle";
        private const string DynControlOption1          = "Option1";
        private const string DynControlOption2          = "Option2";
        private const string DynControlTabIndex         = "TabIndex";
        private const string Beschriftung               = "Beschriftung";
        private const string Status                     = "Status";
        private const string Pfad                       = "Pfad";
        private const string Klasse                     = "Klasse";
        private const string Beschreibung               = "Beschreibung";
        #endregion
       
        private IContainer components;

        /// <summary>
        /// Receives the count message written by DisplayResultStatus.
        /// </summary>
        private SuchergebnisLabel tbSearchResult;

        private ColumnHeader chID;

        private ColumnHeader chModul;
        private ColumnHeader chFormular;
        private ColumnHeader chKartei;
        private ColumnHeader chTyp;
        private ColumnHeader chDynControlDestination;
        private ColumnHeader chDynControlSource;
        /// <summary>
        /// Headed "Option1" and filled from aDynControlConfig.
        /// </summary>
        private ColumnHeader chDynControlConfig;
        /// <summary>
        /// Headed "Option2"; no reader column is written into it.
        /// </summary>
        private ColumnHeader chDynControlOption2;
        private ColumnHeader chTabIndex;
        private ColumnHeader chBeschriftung;

        private ColumnHeader chStatus;
        private ColumnHeader chPfad;
        private ColumnHeader chKlasse;

        private ColumnHeader chBeschreibung;

        public FenvitoListView DynSynapseListView;

        public GroupBox SynapseGroupBox;

        private Panel panel1;

        public GroupBox groupBox1;

        public FenvitoTextBox tbSuchText;

        private FenvitoLabel label1;

        private FenvitoComboBox cobSuchFelder;
        private Button buErweitern;
        /// <summary>
        /// Delays a search triggered by typing. It is created inside the components container, so
        /// Dispose releases it along with that container.
        /// </summary>
        private System.Windows.Forms.Timer suchVerzögerungsTimer;

        public DynSynapseSuchPanel()
        {
            this.InitializeComponent();

            // Replaces the designer's single empty item with the field list; the order of the Adds
            // is the dropdown order.
            this.cobSuchFelder.Items.Clear();
            this.cobSuchFelder.Items.Add(AlleFelder);
                
            this.cobSuchFelder.Items.Add(Modul);
            this.cobSuchFelder.Items.Add(Formular);
            this.cobSuchFelder.Items.Add(Kartei);
            this.cobSuchFelder.Items.Add(Typ);
            this.cobSuchFelder.Items.Add(DynControlDestination);
            this.cobSuchFelder.Items.Add(DynControlSource);
            this.cobSuchFelder.Items.Add(DynControlOption1);
            this.cobSuchFelder.Items.Add(DynControlOption2);
            this.cobSuchFelder.Items.Add(DynControlTabIndex);
            this.cobSuchFelder.Items.Add(Beschriftung);
            this.cobSuchFelder.Items.Add(Status);
            this.cobSuchFelder.Items.Add(Pfad);
            this.cobSuchFelder.Items.Add(Klasse);
            this.cobSuchFelder.Items.Add(Beschreibung);

            // Selecting AlleFelder raises SelectedIndexChanged and so starts a search, which
            // returns at once while dbConn is null.
            this.cobSuchFelder.Text = AlleFelder;

            // One type per column, placed by each header's Index. Index follows the designer's
            // AddRange order and is not changed when the user drags columns into a new display
            // order.
            FenvitoColumnTypes[] columnType = new FenvitoColumnTypes[this.DynSynapseListView.Columns.Count];
            columnType[this.chID.Index] = FenvitoColumnTypes.String;

            columnType[this.chModul.Index] = FenvitoColumnTypes.String;
            columnType[this.chFormular.Index] = FenvitoColumnTypes.String;
            columnType[this.chKartei.Index] = FenvitoColumnTypes.String;
            columnType[this.chTyp.Index] = FenvitoColumnTypes.String;
            columnType[this.chDynControlDestination.Index] = FenvitoColumnTypes.String;
            columnType[this.chDynControlSource.Index] = FenvitoColumnTypes.String;
            columnType[this.chDynControlConfig.Index] = FenvitoColumnTypes.String;
            columnType[this.chDynControlOption2.Index] = FenvitoColumnTypes.String;
            columnType[this.chTabIndex.Index] = FenvitoColumnTypes.String;
            columnType[this.chBeschriftung.Index] = FenvitoColumnTypes.String;
            columnType[this.chStatus.Index] = FenvitoColumnTypes.String;
            columnType[this.chPfad.Index] = FenvitoColumnTypes.String;
            columnType[this.chKlasse.Index] = FenvitoColumnTypes.String;
            columnType[this.chBeschreibung.Index] = FenvitoColumnTypes.String;
            this.PersonalListView.SetColumnTypes(columnType);
        }

        /// <summary>
        /// Compared with the record count only in DisplayResultStatus.
        /// </summary>
        private int displayMax = 5000;

        #region Properties

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        /// <summary>
        /// Write-only; until it is set, SucheBeginnen returns without querying.
        /// </summary>
        public DB_Connection DataBase
        {
            set { this.dbConn = value; }
        }

        /// <summary>
        /// Returns the same list view as ActiveListView, so the base class and callers work on one
        /// control.
        /// </summary>
        public FenvitoListView PersonalListView
        {
            get { return this.DynSynapseListView; }
        }

        public override global::WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get { return this.DynSynapseListView; }
        }

        #endregion

        /// <summary>
        /// With DisplayMax 5000, a count of 6000 shows the "too many" text with 6000 and 5000, a
        /// count of exactly 5000 shows "Datensätze: 5000", and 0 shows the "none found" text.
        /// </summary>
        private void DisplayResultStatus(int count)
        {
            if (count > this.DisplayMax)
            {
                this.tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zu viele Datensätze gefunden({0}). Es werden nur die ersten {1} angezeigt.", count, this.DisplayMax);
            }
            else if (count == 0)
            {
                this.tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze gefunden.");
            }
            else
            {
                this.tbSearchResult.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Datensätze: {0}", count);
            }
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// Reads the current search text and field at call time, so timer ticks and field changes
        /// always search with the latest input.
        /// </summary>
        public override void SucheBeginnen()
        {
            this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
        }

        private void SucheBeginnen(string search, string searchLocation)
        {
            if (this.dbConn == null) return;

            // aDynControlConfig is read for the Option1 column; there is no separate Option2
            // column in this select.
            string select = " select dynSynapseID, aModul, aFormular, aKartei, aTyp," +
                " aDynControlDestination, aDynControlSource, aDynControlConfig, TabIndex, aPfad, aKlasse, aBeschreibung, aBeschriftung, " +
                " bSynapseEnabled ";
            // The count and the row query share this FROM/WHERE text, so both apply the same
            // filter.
            string sql = " from DynSynapse where ";

            switch (searchLocation)
            {
                case AlleFelder:
                    // Searches every listed column, including the raw bSynapseEnabled flag and
                    // TabIndex.
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(
                            new string[] { "aModul", "aFormular", "aKartei", "aTyp","aDynControlDestination","aDynControlSource","aDynControlConfig",
                                DynControlTabIndex, "bSynapseEnabled", "aPfad", "aKlasse", "aBeschreibung", "aBeschriftung"}, search);
                    break;
                case Modul:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aModul" }, search);
                    break;
                case Formular:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aFormular" }, search);
                    break;
                case Kartei:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aKartei" }, search);
                    break;
                case Typ:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aTyp" }, search);
                    break;
                case DynControlDestination:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlDestination" }, search);
                    break;
                case DynControlSource:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlSource" }, search);
                    break;
                case DynControlOption1:
                    // The Option1 field maps to aDynControlConfig.
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aDynControlConfig" }, search);
                    break;
                case DynControlOption2:
                    // Option2 is not read into the list, so it is empty in every row: an empty search
                    // finds all rows, as for the other fields, and any other text finds none.
                    sql += ( search.Trim().Length == 0 || search.Trim() == "*" ) ? " 1 = 1 " : " 1 = 0 ";
                    break;
                case DynControlTabIndex:
                    // The TabIndex constant is used directly as the column name here.
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { DynControlTabIndex }, search);
                    break;
                case Status:
                    // Searches the stored flag, not the Aktiviert/DEAKTIVIERT text shown in the
                    // list, which is derived per row further down.
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "bSynapseEnabled" }, search);
                    break;
                case Pfad:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aPfad" }, search);
                    break;
                case Klasse:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aKlasse" }, search);
                    break;
                case Beschreibung:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aBeschreibung" }, search);
                    break;
                case Beschriftung:
                    sql += WindowsControlLibrary.SucheToolkit.GetSuchString(new string[] { "aBeschriftung" }, search);
                    break;
            }

            // Counts distinct IDs under the same filter. The text returned by gettext goes through
            // int.Parse, which throws if it is not a number.
            int iRecordCount = int.Parse(this.dbConn.gettext("select count(distinct dynSynapseID) " + sql));
            this.DisplayResultStatus(iRecordCount);

            // Rows are collected here first; the list view is only touched after the reader is
            // closed.
            ArrayList subItems = new ArrayList(100);

            using (IDataReaderEx rd = this.dbConn.getResultReaderEx(select + sql + " order by dynSynapseID"))
            {
                while (rd.Read())
                {
                    // The item starts with one subitem per column, so the assignments by header
                    // Index land in the right place. The Option2 subitem keeps its initial value.
                    ListViewItem lvi = new ListViewItem(new string[this.DynSynapseListView.Columns.Count]);
                    lvi.SubItems[chID.Index].Text = rd.GetString("dynSynapseID");
                    lvi.SubItems[chModul.Index].Text = rd.GetString("aModul");
                    lvi.SubItems[chFormular.Index].Text = rd.GetString("aFormular");
                    lvi.SubItems[chKartei.Index].Text = rd.GetString("aKartei");
                    lvi.SubItems[chTyp.Index].Text = rd.GetString("aTyp");
                    lvi.SubItems[chDynControlDestination.Index].Text = rd.GetString("aDynControlDestination");
                    lvi.SubItems[chDynControlSource.Index].Text = rd.GetString("aDynControlSource");
                    lvi.SubItems[chDynControlConfig.Index].Text = rd.GetString("aDynControlConfig");
                    lvi.SubItems[chTabIndex.Index].Text = rd.GetString(DynControlTabIndex);
                    lvi.SubItems[chBeschriftung.Index].Text = rd.GetString("aBeschriftung");

                    //Status anhand der Aktivierung, dem Pfad und der Klasse bestimmen
                    if (rd.GetString("aTyp") != "Button")
                    {
                        lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("");
                    }
                    else
                    {
                        // A Button row counts as active only when the flag is true and both Pfad
                        // and Klasse are non-empty. For example, an enabled button with an empty
                        // Klasse shows DEAKTIVIERT.
                        if (rd.GetBoolean("bSynapseEnabled") && rd.GetString("aPfad") != "" && rd.GetString("aKlasse") != "")
                            lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Aktiviert");
                        else
                            lvi.SubItems[chStatus.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("DEAKTIVIERT");
                    }
                    lvi.SubItems[chPfad.Index].Text = rd.GetString("aPfad");
                    lvi.SubItems[chKlasse.Index].Text = rd.GetString("aKlasse");
                    lvi.SubItems[chBeschreibung.Index].Text = rd.GetString("aBeschreibung");

                    // The Tag holds the ID as an int, while the ID column shows it as a string.
                    lvi.Tag = rd.GetInt32("dynSynapseID");
                    subItems.Add(lvi);
                }
            }
            // The old rows are cleared, then the new ones are added between BeginUpdate and
            // EndUpdate, so the list redraws once.
            this.DynSynapseListView.Items.Clear();
            this.DynSynapseListView.BeginUpdate();
            this.DynSynapseListView.Items.AddRange((ListViewItem[])subItems.ToArray(typeof(ListViewItem)));
            this.DynSynapseListView.EndUpdate();
        }

        private void cobSuchFelder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cancels a pending typing search, so typing followed by a field change searches once,
            // not twice.
            if (this.suchVerzögerungsTimer.Enabled)
                this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }

        private void tbSuchText_TextChanged(object sender, EventArgs e)
        {
            // The timer is not restarted while it is running, so the search runs 500 ms after the
            // first change. Keys at 0, 200 and 400 ms give one search at 500 ms; a key at 600 ms
            // arms a new one for 1100 ms.
            if (!this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Interval = 500;
                this.suchVerzögerungsTimer.Start();
            }
        }

        private void suchVerzögerungsTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each armed timer produce exactly one search.
            this.suchVerzögerungsTimer.Stop();
            this.SucheBeginnen();
        }

        private void buErweitern_Click(object sender, EventArgs e)
        {
            this.Erweitern();
        }

        public override void Erweitern()
        {
            // The button click and external callers both reach the base handler with the button as
            // argument.
            base.OnErweitern(this.buErweitern);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the delay timer, so disposing it releases the timer too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SynapseGroupBox = new System.Windows.Forms.GroupBox();
            this.DynSynapseListView = new WindowsControlLibrary.FenvitoListView();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chModul = new System.Windows.Forms.ColumnHeader();
            this.chFormular = new System.Windows.Forms.ColumnHeader();
            this.chKartei = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chDynControlDestination = new System.Windows.Forms.ColumnHeader();
            this.chDynControlSource = new System.Windows.Forms.ColumnHeader();
            this.chDynControlConfig = new System.Windows.Forms.ColumnHeader();
            this.chDynControlOption2 = new System.Windows.Forms.ColumnHeader();
            this.chTabIndex = new System.Windows.Forms.ColumnHeader();
            this.chBeschriftung = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chPfad = new System.Windows.Forms.ColumnHeader();
            this.chKlasse = new System.Windows.Forms.ColumnHeader();
            this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.tbSuchText = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cobSuchFelder = new WindowsControlLibrary.FenvitoComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.SynapseGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.SynapseGroupBox);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(392, 504);
            this.panel1.TabIndex = 18;
            // 
            // SynapseGroupBox
            // 
            this.SynapseGroupBox.Controls.Add(this.DynSynapseListView);
            this.SynapseGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SynapseGroupBox.ForeColor = System.Drawing.Color.Black;
            this.SynapseGroupBox.Location = new System.Drawing.Point(0, 88);
            this.SynapseGroupBox.Name = "SynapseGroupBox";
            this.SynapseGroupBox.Size = new System.Drawing.Size(392, 416);
            this.SynapseGroupBox.TabIndex = 1;
            this.SynapseGroupBox.TabStop = false;
            this.SynapseGroupBox.Text = "DynSynapse";
            // 
            // DynSynapseListView
            // 
            this.DynSynapseListView.AllowColumnReorder = true;
            this.DynSynapseListView.BackColor = System.Drawing.SystemColors.Window;
            this.DynSynapseListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chID,
            this.chModul,
            this.chFormular,
            this.chKartei,
            this.chTyp,
            this.chDynControlDestination,
            this.chDynControlSource,
            this.chDynControlConfig,
            this.chDynControlOption2,
            this.chTabIndex,
            this.chBeschriftung,
            this.chStatus,
            this.chPfad,
            this.chKlasse,
            this.chBeschreibung});
            this.DynSynapseListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DynSynapseListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DynSynapseListView.FullRowSelect = true;
            this.DynSynapseListView.GridLines = true;
            this.DynSynapseListView.HideSelection = false;
            this.DynSynapseListView.Location = new System.Drawing.Point(3, 17);
            this.DynSynapseListView.Name = "DynSynapseListView";
            this.DynSynapseListView.Protected = false;
            this.DynSynapseListView.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DynSynapseListView.Size = new System.Drawing.Size(386, 396);
            this.DynSynapseListView.TabIndex = 0;
            this.DynSynapseListView.UseCompatibleStateImageBehavior = false;
            this.DynSynapseListView.View = System.Windows.Forms.View.Details;
            // 
            // chID
            // 
            this.chID.Text = "ID";
            this.chID.Width = 35;
            // 
            // chModul
            // 
            this.chModul.Text = "Modul";
            this.chModul.Width = 80;
            // 
            // chFormular
            // 
            this.chFormular.Text = "Formular";
            this.chFormular.Width = 80;
            // 
            // chKartei
            // 
            this.chKartei.Text = "Kartei";
            this.chKartei.Width = 80;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 80;
            // 
            // chDynControlDestination
            // 
            this.chDynControlDestination.Text = "Datenziel";
            this.chDynControlDestination.Width = 80;
            // 
            // chDynControlSource
            // 
            this.chDynControlSource.Text = "Datenquelle";
            this.chDynControlSource.Width = 80;
            // 
            // chDynControlConfig
            // 
            this.chDynControlConfig.Text = "Option1";
            this.chDynControlConfig.Width = 80;
            // 
            // chDynControlOption2
            // 
            this.chDynControlOption2.Text = "Option2";
            this.chDynControlOption2.Width = 80;
            // 
            // chTabIndex
            // 
            this.chTabIndex.Text = "TabIndex";
            this.chTabIndex.Width = 80;
            // 
            // chBeschriftung
            // 
            this.chBeschriftung.Text = "Beschriftung";
            this.chBeschriftung.Width = 40;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 100;
            //
            // chPfad
            //
            this.chPfad.Text = "Pfad";
            this.chPfad.Width = 100;
            //
            // chKlasse
            //
            this.chKlasse.Text = "Namespace.Klasse";
            this.chKlasse.Width = 80;
            //
            // chBeschreibung
            //
            this.chBeschreibung.Text = "Beschreibung";
            this.chBeschreibung.Width = 100;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buErweitern);
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(104, 24);
            this.buErweitern.TabIndex = 20;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(248, 16);
            this.tbSearchResult.TabIndex = 19;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(176, 21);
            this.tbSuchText.TabIndex = 0;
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
            this.cobSuchFelder.Items.AddRange(new object[] {
            ""});
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // DynSynapseSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "DynSynapseSuchPanel";
            this.Size = new System.Drawing.Size(392, 504);
            this.panel1.ResumeLayout(false);
            this.SynapseGroupBox.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
