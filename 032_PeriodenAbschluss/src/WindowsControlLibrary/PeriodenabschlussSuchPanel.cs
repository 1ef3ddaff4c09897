/*
 * Shows a search panel for booking periods, with a search text box, a field picker, two radio
 * buttons for open or all periods, and a result list. Changing the field, toggling a radio button
 * or a 500 ms timer started by typing all lead to the private SucheBeginnen. That method queries
 * BuchungsPeriode, joined to user, through the inherited dbConn. It fills the list with one row
 * per period and stores the PeriodeID in each item's Tag. Callers read the list through
 * PeriodeListView or ActiveListView.
 */
using FiBuModul.Base;
#region Using Directives

using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;


using System.Collections.Generic;
using System.Linq;
using System.Text;

#endregion

namespace WindowsControlLibrary
{
	/// <summary>
	/// Summary description for PeriodenabschlussSuchPanel.
	/// </summary>
	public class PeriodenabschlussSuchPanel : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.GroupBox groupBox1;
        public ZephirTextBox tbSuchText;
        private ZephirLabel label1;
        private ZephirComboBox cobSuchFelder;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        public System.Windows.Forms.RadioButton raOffenPerioden;
        public WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
        public ZephirTabControl tabControl1;
        public System.Windows.Forms.TabPage tabPeriode;
        private System.Windows.Forms.GroupBox gbPeriode;
        private ZephirListView lvPeriodeListView;
        private System.Windows.Forms.ColumnHeader chPeriode;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMonat;
        private System.Windows.Forms.ColumnHeader chJahr;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chGesperrt;
        private System.Windows.Forms.ColumnHeader chJahresabschluss;
        private System.Windows.Forms.ColumnHeader chDatumAbschl;
        public System.Windows.Forms.RadioButton raallePerioden;

        /// <summary>
        /// These strings are the combo entries, the switch labels in SucheBeginnen and several
        /// column header texts. Monat and Jahr are also the reader column names read when rows are
        /// filled, so renaming them changes the query mapping.
        /// </summary>
        private const string AlleFelder = "Alle Felder";
        private const string Bezeichnung = "Bezeichnung";
        private const string Periode = "Periode";
        private const string Monat = "Monat";
        private const string Jahr = "Jahr";
        private const string Datum = "DatumAbschl";
		
		/// <summary>
		/// Fills the field picker, selects AlleFelder and checks the open-periods button, then
		/// assigns one sort type per column in header order. Periode, Monat and Jahr sort as
		/// numbers and the closing date as a date. Setting the combo text and the radio state can
		/// raise their change events, which call SucheBeginnen before a connection exists.
		/// </summary>
		public PeriodenabschlussSuchPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Initialisieren des Kombinationsfeldes

            this.cobSuchFelder.Items.Clear();

            this.cobSuchFelder.Items.Add( AlleFelder );
            this.cobSuchFelder.Items.Add( Bezeichnung );
            this.cobSuchFelder.Items.Add( Periode );
            this.cobSuchFelder.Items.Add( Monat );
            this.cobSuchFelder.Items.Add( Jahr );
            this.cobSuchFelder.Items.Add( Datum );

            // With the DropDownList style, setting Text selects the matching item, so the picker
            // starts on all fields.
            this.cobSuchFelder.Text = AlleFelder;

            // Initialisieren des Radiobuttons
            raOffenPerioden.Checked = true;

            // set column types
            this.PeriodeListView.SetColumnTypes(
                new ZephirColumnTypes[]
                {
                    ZephirColumnTypes.Numeric,
                    ZephirColumnTypes.Alphanumeric,
                    ZephirColumnTypes.Numeric,
                    ZephirColumnTypes.Numeric,
                    ZephirColumnTypes.Alphanumeric,
                    ZephirColumnTypes.Alphanumeric,
                    ZephirColumnTypes.Alphanumeric,
                    ZephirColumnTypes.DateTime
                }
            );
		}

        /// <summary>
        /// The components container owns the delay timer, so disposing it also stops and releases
        /// the timer.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
		
		#region Code builder-generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new ZephirTabControl();
            this.tabPeriode = new System.Windows.Forms.TabPage();
            this.gbPeriode = new System.Windows.Forms.GroupBox();
            this.lvPeriodeListView = new ZephirListView();
            this.chPeriode = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMonat = new System.Windows.Forms.ColumnHeader();
            this.chJahr = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chGesperrt = new System.Windows.Forms.ColumnHeader();
            this.chJahresabschluss = new System.Windows.Forms.ColumnHeader();
            this.chDatumAbschl = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.raOffenPerioden = new System.Windows.Forms.RadioButton();
            this.raallePerioden = new System.Windows.Forms.RadioButton();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPeriode.SuspendLayout();
            this.gbPeriode.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(432, 544);
            this.panel1.TabIndex = 18;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("4d20a95b-8d86-475d-a7d3-07fbb540a682");
            this.tabControl1.Controls.Add(this.tabPeriode);
            this.tabControl1.ItemSize = new System.Drawing.Size(86, 18);
            this.tabControl1.Location = new System.Drawing.Point(0, 108);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(432, 436);
            this.tabControl1.TabIndex = 16;
            // 
            // tabPeriode
            // 
            this.tabPeriode.Controls.Add(this.gbPeriode);
            this.tabPeriode.Location = new System.Drawing.Point(4, 22);
            this.tabPeriode.Name = "tabPeriode";
            this.tabPeriode.Size = new System.Drawing.Size(424, 410);
            this.tabPeriode.TabIndex = 1;
            this.tabPeriode.Text = "Buchungsperioden";
            // 
            // gbPeriode
            // 
            this.gbPeriode.Controls.Add(this.lvPeriodeListView);
            this.gbPeriode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPeriode.Location = new System.Drawing.Point(0, 0);
            this.gbPeriode.Name = "gbPeriode";
            this.gbPeriode.Size = new System.Drawing.Size(424, 410);
            this.gbPeriode.TabIndex = 2;
            this.gbPeriode.TabStop = false;
            // 
            // lvPeriodeListView
            // 
            this.lvPeriodeListView.AllowColumnReorder = true;
            this.lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvPeriodeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPeriode,
            this.chBezeichnung,
            this.chMonat,
            this.chJahr,
            this.chStatus,
            this.chGesperrt,
            this.chJahresabschluss,
            this.chDatumAbschl});
            this.lvPeriodeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPeriodeListView.FullRowSelect = true;
            this.lvPeriodeListView.GridLines = true;
            this.lvPeriodeListView.HideSelection = false;
            this.lvPeriodeListView.Location = new System.Drawing.Point(3, 17);
            this.lvPeriodeListView.Name = "lvPeriodeListView";
            this.lvPeriodeListView.Protected = false;
            this.lvPeriodeListView.Size = new System.Drawing.Size(418, 390);
            this.lvPeriodeListView.TabIndex = 0;
            this.lvPeriodeListView.UseCompatibleStateImageBehavior = false;
            this.lvPeriodeListView.View = System.Windows.Forms.View.Details;
            // 
            // chPeriode
            // 
            this.chPeriode.Text = Periode;
            this.chPeriode.Width = 50;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = Bezeichnung;
            this.chBezeichnung.Width = 84;
            // 
            // chMonat
            // 
            this.chMonat.Text = Monat;
            this.chMonat.Width = 45;
            // 
            // chJahr
            // 
            this.chJahr.Text = Jahr;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // chGesperrt
            // 
            this.chGesperrt.Text = "Gesperrt";
            // 
            // chJahresabschluss
            // 
            this.chJahresabschluss.Text = "Jahresabschluss";
            // 
            // chDatumAbschl
            // 
            this.chDatumAbschl.Text = "Abgeschl. am";
            this.chDatumAbschl.Width = 70;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbSearchResult);
            this.groupBox1.Controls.Add(this.raOffenPerioden);
            this.groupBox1.Controls.Add(this.raallePerioden);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 102);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 80);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(376, 14);
            this.tbSearchResult.TabIndex = 23;
            // 
            // raOffenPerioden
            // 
            this.raOffenPerioden.Location = new System.Drawing.Point(12, 56);
            this.raOffenPerioden.Name = "raOffenPerioden";
            this.raOffenPerioden.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.raOffenPerioden.Size = new System.Drawing.Size(173, 20);
            this.raOffenPerioden.TabIndex = 19;
            this.raOffenPerioden.Text = "offene Buchungsperioden  ";
            this.raOffenPerioden.CheckedChanged += new System.EventHandler(this.raPeriode_CheckedChanged);
            // 
            // raallePerioden
            // 
            this.raallePerioden.Location = new System.Drawing.Point(198, 56);
            this.raallePerioden.Name = "raallePerioden";
            this.raallePerioden.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.raallePerioden.Size = new System.Drawing.Size(173, 20);
            this.raallePerioden.TabIndex = 18;
            this.raallePerioden.TabStop = true;
            this.raallePerioden.Text = "alle Buchungsperioden";
            this.raallePerioden.CheckedChanged += new System.EventHandler(this.raPeriode_CheckedChanged);
            // 
            // tbSuchText
            // 
            this.tbSuchText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(104, 25);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(168, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(280, 25);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // PeriodenabschlussSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "PeriodenabschlussSuchPanel";
            this.Size = new System.Drawing.Size(432, 544);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPeriode.ResumeLayout(false);
            this.gbPeriode.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Holds a display limit that is 5000 until a caller sets it.
        /// </summary>
        int displayMax = 5000;
        public int DisplayMax
        {
            get
            {
                return this.displayMax;
            }
            set
            {
                this.displayMax = value;
            }
        }

        public ZephirListView PeriodeListView 
        {
            get { return this.lvPeriodeListView; }
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// Moves focus into the period list unless the group box itself has focus, and selects the
        /// first row when the list is not empty.
        /// </summary>
        public override void Listenwechsel()
        {
            if (!this.gbPeriode.Focused)
            {
                this.lvPeriodeListView.Focus();
                this.lvPeriodeListView.Select();
                if (this.lvPeriodeListView.Items.Count > 0)
                {
                    this.lvPeriodeListView.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Returns the period list only while focus is somewhere inside its group box, otherwise
        /// null.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get 
            {
                if (this.gbPeriode.ContainsFocus)
                {
                    return this.PeriodeListView;
                }
                return null;
            }
        }
        public override void SucheBeginnen()
        {
            this.SucheBeginnen(this.tbSuchText.Text, this.cobSuchFelder.Text);
        }

        /// <summary>
        /// Builds the SQL from three parts: the field list, the from/join part and a where part.
        /// The where part starts as "1=1 and", so the switch must append a condition. Each of the
        /// six picker entries has a case that passes its columns to SucheToolkit.GetSuchString.
        /// With the open-periods button checked, only rows with bGesperrt=0 are kept. The count
        /// query and the row query share the same from and where parts, so the status text and the
        /// list describe the same filter.
        /// </summary>
        private void SucheBeginnen( string search, string searchLocation )
        {
            // Without a connection, such as during construction, nothing is queried and the list
            // is left as it is.
            if (this.dbConn == null)
                return;

            //  Felder

            string selectFelder = "Select bp.*, ue.* ";
            
            //  From
            string selectTabellen = @" from BuchungsPeriode bp " +
                                     " left join user ue on bp.EndeBearbeiterID = ue.UserID ";
                                    
            //  Where

            string selectWhere = " where  1=1 and ";

            

            switch (searchLocation)
            {
                // All fields searches the closing date, number, description, month and year
                // together in one GetSuchString call.
                case AlleFelder:
                    selectWhere += SucheToolkit.GetSuchString(new string[]
                                                                {
                                                                    "bp.dateAbschluss",
                                                                    "bp.Nummer",
                                                                    "bp.aBezeichnung",
                                                                    "bp.Monat",
                                                                    "bp.Jahr"
                                                                }, search);
                    break;
                case Datum:
                    selectWhere += SucheToolkit.GetSuchString(new string[]{ "bp.dateAbschluss" }, search);
                    break;
                case Periode:
                    selectWhere += SucheToolkit.GetSuchString(new string[] { "bp.Nummer" }, search);
                    break;
                case Monat:
                    selectWhere += SucheToolkit.GetSuchString(new string[] { "bp.Monat" }, search);
                    break;
                case Jahr:
                    selectWhere += SucheToolkit.GetSuchString(new string[] { "bp.Jahr" }, search);
                    break;
                case Bezeichnung:
                    selectWhere += SucheToolkit.GetSuchString(new string[] { "bp.aBezeichnung" }, search);
                    break;
            }

            if (this.raOffenPerioden.Checked)
            {
                selectWhere += " and bp.bGesperrt=0";
            }

            // Ergebnis

            int maxCount = Int32.Parse(dbConn.gettext("select count(PeriodeID) " + selectTabellen + selectWhere, new Parameter[] { }));

            ArrayList PeriodeListItems = new ArrayList(100);
            // The status text depends on the count. For example, 250 gives "Zu viele Datensätze
            // gefunden(250)...", while 40 goes to DisplayResultStatus with 40.
            if (maxCount > 100)
            {
                this.tbSearchResult.Text = "Zu viele Datensätze gefunden(" + maxCount + "). Es werden nur 100 angezeigt.";
            }
            else
            {
                DisplayResultStatus(this.tbSearchResult, maxCount);
            }
            using (IDataReaderEx dr = dbConn.getResultReaderEx(selectFelder + selectTabellen + selectWhere, new Parameter[] { }))
            {
                while (dr.Read())
                {
                    // Each item gets one empty subitem per column, so every header index below
                    // exists before it is written.
                    ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.PeriodeListView.Columns.Count]);

                    // Each cell is written by its header's Index, the position in the Columns
                    // collection, so a user reordering columns on screen does not shift the data.
                    item.SubItems[this.chDatumAbschl.Index].Text = dr.GetZephirDate("dateAbschluss") == null ? "" : dr.GetZephirDate("dateAbschluss").Date.ToShortDateString();
                    // A missing closing date shows as empty text; a locked period shows "ja", an
                    // unlocked one nothing.
                    item.SubItems[this.chGesperrt.Index].Text = dr.GetBoolean("bGesperrt") ? "ja" : "";
                    // Year-end and status values are stored as ids and shown through the
                    // Bezeichnung of the matching GetByID entry.
                    item.SubItems[this.chJahresabschluss.Index].Text = Jahresabschluss.GetByID( dr.GetInt32("eJahresabschluss") ).Bezeichnung;
                    item.SubItems[this.chBezeichnung.Index].Text = dr.GetString("aBezeichnung");
                    item.SubItems[this.chJahr.Index].Text = dr.GetString(Jahr);
                    item.SubItems[this.chMonat.Index].Text = dr.GetString(Monat);
                    item.SubItems[this.chStatus.Index].Text = BPStatus.GetByID(dr.GetInt32("eStatus")).Bezeichnung;
                    item.SubItems[this.chPeriode.Index].Text = dr.GetString("Nummer");

                    // Keeps the period key on the row so callers can identify the selected period.
                    item.Tag = dr.GetInt32("PeriodeID");

                    PeriodeListItems.Add(item);
                }
            }

            // Rows are collected first and the reader is closed before the list changes. They are
            // then added in one AddRange between BeginUpdate and EndUpdate, so the list redraws
            // once.
            this.lvPeriodeListView.Items.Clear();
            this.PeriodeListView.BeginUpdate();
            this.lvPeriodeListView.Items.AddRange((ListViewItem[])PeriodeListItems.ToArray(typeof(ListViewItem)));
            this.PeriodeListView.EndUpdate();
        
            }

        private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

        /// <summary>
        /// Starts the timer only if it is not already running, so typing does not restart it. For
        /// keystrokes at 0, 200 and 400 ms, one search runs at about 500 ms with the text at that
        /// moment.
        /// </summary>
        private void tbSuchText_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.suchVerzögerungsTimer.Enabled)
            {
                this.suchVerzögerungsTimer.Interval = 500;
                this.suchVerzögerungsTimer.Start();
            }
        }

        /// <summary>
        /// Stops the timer first so each burst of typing leads to a single search.
        /// </summary>
        private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
        {
            this.suchVerzögerungsTimer.Stop();
            SucheBeginnen();
        }

        /// <summary>
        /// Both radio buttons share this handler. A switch raises CheckedChanged on the button
        /// being cleared and on the one being checked, so the search runs for each.
        /// </summary>
        private void raPeriode_CheckedChanged(object sender, System.EventArgs e)
        {
            SucheBeginnen();
        }

       
    }
}
