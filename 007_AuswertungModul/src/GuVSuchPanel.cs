/*
 * Searches accounting periods and fiscal years in the database and shows them in two list views on
 * separate tabs, filtered by a search text and a chosen search field. Typing in the text box
 * starts a 500 ms timer, and both its tick and a change of the search field call SucheBeginnen,
 * which reloads the fiscal-year list first and then the period list. Each loader builds SQL on a
 * fixed "1=1 and" prefix, appends a condition from SucheToolkit.GetSuchString for the columns that
 * match the chosen field, turns each row into a ListViewItem and replaces the list contents in one
 * batch. Both loaders do nothing while dbConn is null.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using FiBuModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;

namespace AuswertungModul
{
	/// <summary>
	/// Summary description for GuVSuchPanel.
	/// </summary>
	public class GuVSuchPanel : SuchPanel
	{
        /// <summary>
        /// Period ID of the row last selected in the period list, set by
        /// lvPeriodeListView_SelectedIndexChanged.
        /// </summary>
        private int periodeID;
		/// <summary>
		/// These constants serve as combo box entries and as switch labels in the loaders, so an
		/// entry's text must equal its case label; Monat and Jahr are also read as column names
		/// from the period rows.
		/// </summary>
		private const string AlleFelder = "Alle Felder";
		private const string Bezeichnung = "Bezeichnung";
		private const string Periode = "Periode";
		private const string Monat = "Monat";
		private const string Jahr = "Jahr";
		private const string Datum = "DatumAbschl";

		#region Felder
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.GroupBox groupBox1;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		/// <summary>
		/// Delays the search after typing; its interval is set to 500 ms when it starts.
		/// </summary>
		private System.Windows.Forms.Timer suchVerzögerungsTimer;
		private System.Windows.Forms.GroupBox groupBox3;
        public System.Windows.Forms.TabPage tabPeriode;
        private ZephirListView lvPeriodeListView;
        private ColumnHeader chMonat;
        private ColumnHeader chJahr;
        private ColumnHeader chStatus;
        private ColumnHeader chGesperrt;
        private ColumnHeader chDatumAbschl;
        private ColumnHeader chVorlJahr;
        private ColumnHeader chEndJahr;
        private ZephirLabel label2;
        private ZephirLabel label3;
        private GroupBox gbBWA;
        private TabPage tabJahr;
        private GroupBox groupBox2;
        private ZephirListView lvGeschäftsjahrListView;
        private ColumnHeader chNr;
        private ColumnHeader chBeginn;
        private ColumnHeader chEnde;
        private ColumnHeader chBearbID;
        private ColumnHeader chDatumAbschluss;
        private ColumnHeader chJAbschluss;
        private BuchPeriodePicker ucPeriodeVon;
        private BuchPeriodePicker ucPeriodeBis;
        private int displayMax = 5000;

        public int DisplayMax
        {
            get { return displayMax; }
            set { displayMax = value; }
        }

        public ZephirListView PeriodeListView
        {
            get { return lvPeriodeListView; }
        }

        public ZephirListView GeschäftsjahrListView
        {
            get { return lvGeschäftsjahrListView; }
        }

        /// <summary>
        /// Tab control holding the period tab and the fiscal-year tab.
        /// </summary>
        public ZephirTabControl tcGuV;

        public BuchPeriodePicker PeriodeVon
        {
            get { return ucPeriodeVon; }
        }

        public BuchPeriodePicker PeriodeBis
        {
            get { return ucPeriodeBis; }
        }

		#endregion

		#region Initialisierung

		public GuVSuchPanel()
		{
			InitializeComponent();

			// The combo box entries are the same constants the loaders switch on, so only these
			// six values reach the switch statements.
			cobSuchFelder.Items.Clear();
			cobSuchFelder.Items.Add(AlleFelder);
			cobSuchFelder.Items.Add(Bezeichnung);
			cobSuchFelder.Items.Add(Periode);
            cobSuchFelder.Items.Add(Monat);
            cobSuchFelder.Items.Add(Jahr);
            cobSuchFelder.Items.Add(Datum);
			// Setting Text on this drop-down list selects the matching item and can raise
			// SelectedIndexChanged, which calls SucheBeginnen; the loaders return at once while
			// dbConn is null.
			cobSuchFelder.Text = AlleFelder;

			// The TextChanged handler is already attached at this point, so this assignment also
			// starts the delay timer and the first load runs on its tick.
			tbSuchText.Text = "*".Translate();

            // One type per column, in the order the columns are added in InitializeComponent:
            // Monat, Jahr, Status, Gesperrt, Abgeschl. am, VorlJahrAb, EndJahrAb.
            lvPeriodeListView.SetColumnTypes(new ZephirColumnTypes[]
			{
                ZephirColumnTypes.Number,   //Monat
				ZephirColumnTypes.Number,   //Jahr
				ZephirColumnTypes.Text, //Status
				ZephirColumnTypes.Text,  // Gesperrt
                ZephirColumnTypes.Date,    //DatumAbschluss
				ZephirColumnTypes.Text,    //VorlJahrAb
				ZephirColumnTypes.Text  //EndJahrAb
			});

            // Ordered like this list's columns: Nr., Beginn, Ende, Jahresabschluss, abgeschl. am,
            // abgeschl. von.
            lvGeschäftsjahrListView.SetColumnTypes(new ZephirColumnTypes[]
			{
                ZephirColumnTypes.Number,   //Nr
				ZephirColumnTypes.Date,   //Beginn
				ZephirColumnTypes.Date, //Ende
				ZephirColumnTypes.Text, //Jahresabschluss
				ZephirColumnTypes.Date, //DatumAbschl
				ZephirColumnTypes.Text  //abgeschl. von
			});
		}

		#endregion

		#region Properties

		#endregion

		#region Methoden
		#region SucheBeginnen

        /// <summary>
        /// setzt den Fokus in das Suchfeld 
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            this.tbSuchText.Focus();
        }

        /// <summary>
        /// setzt den Fokus in die Listview
        /// </summary>
        public override void Listenwechsel()
        {
            // Runs only when the period group box does not itself report focus, then moves focus
            // to the period list and selects its first row if it has one.
            if (!gbBWA.Focused)
            {
                lvPeriodeListView.Focus();
                lvPeriodeListView.Select();
                if (lvPeriodeListView.Items.Count > 0)
                {
                    lvPeriodeListView.Items[0].Selected = true;
                }
            }
        }

        public override ZephirListView ActiveListView
        {
            get
            {
                // Only the period list is ever returned, and only when focus is somewhere inside
                // its group box; otherwise the result is null, including when the fiscal-year tab
                // has focus.
                if (gbBWA.ContainsFocus)
                {
                    return lvPeriodeListView;
                }
               return null;
            }
        }
        public override void SucheBeginnen()
		{
            // Both lists are reloaded with the same text and field, the fiscal years first.
            LadenGeschäftsjahrListView(tbSuchText.Text, cobSuchFelder.Text);
            LadenPeriodeListView(tbSuchText.Text, cobSuchFelder.Text);
		}

        private void LadenPeriodeListView(string search, string searchLocation)
        {
            if (dbConn == null)
                return;
            // The "1=1 and" prefix gives a valid WHERE clause to which each case appends its
            // condition.
            string Sql =
                "Select bp.*, ue.*  from BuchungsPeriode bp  " +
                "left join user ue on bp.EndeBearbeiterID = ue.UserID " +
                " where " +
                " 1=1 and ";
            switch (searchLocation)
            {
                case AlleFelder:
                    // "Alle Felder" searches closing date, number, description, month and year
                    // together; each other entry searches one column.
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.dateAbschluss", "bp.Nummer", "bp.aBezeichnung", "bp.Monat", "bp.Jahr" }, search);
                    break;
                case Datum:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.dateAbschluss" }, search);
                    break;
                case Periode:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Nummer" }, search);
                    break;
                case Monat:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Monat" }, search);
                    break;
                case Jahr:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Jahr" }, search);
                    break;
                case Bezeichnung:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.aBezeichnung" }, search);
                    break;
            }

            ArrayList items = new ArrayList(100);

            using (IDataReaderEx IDR = dbConn.getResultReaderEx(Sql))
            {
                while (IDR.Read())
                {
                    // An empty string per column makes every SubItems index exist, so cells can be
                    // filled by column Index in any order.
                    ListViewItem lvi = new ListViewItem(new string[lvPeriodeListView.Columns.Count]);
                    // A null closing date leaves the cell empty; otherwise only the date part is
                    // shown in short form.
                    lvi.SubItems[chDatumAbschl.Index].Text = IDR.GetZephirDate("dateAbschluss") != null ?
                        IDR.GetZephirDate("dateAbschluss").Date.ToShortDateString() : "";
                    // A locked period shows "ja" and an unlocked one shows an empty cell.
                    lvi.SubItems[chGesperrt.Index].Text = (IDR.GetBoolean("bGesperrt") == true) ? "ja" : "";
                    // The eJahresabschluss code is turned into its Bezeichnung for the EndJahrAb
                    // column, and eStatus likewise below for Status.
                    lvi.SubItems[chEndJahr.Index].Text = Jahresabschluss.GetByID(IDR.GetInt32("eJahresabschluss")).Bezeichnung;
                    // The constants Jahr and Monat are used as column names here, so renaming
                    // those combo entries also changes which columns are read.
                    lvi.SubItems[chJahr.Index].Text = IDR.GetString(Jahr);
                    lvi.SubItems[chMonat.Index].Text = IDR.GetString(Monat);
                    lvi.SubItems[chStatus.Index].Text = BPStatus.GetByID(IDR.GetInt32("eStatus")).Bezeichnung;
                    // The period ID is stored as a boxed int;
                    // lvPeriodeListView_SelectedIndexChanged casts it back.
                    lvi.Tag = IDR.GetInt32("PeriodeID");
                    items.Add(lvi);

                }
            }

            // The old rows are cleared and the new ones added between BeginUpdate and EndUpdate,
            // so the list redraws once for the whole result.
            lvPeriodeListView.Items.Clear();
            lvPeriodeListView.BeginUpdate();
            lvPeriodeListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvPeriodeListView.EndUpdate();
        }

        private void LadenGeschäftsjahrListView(string search, string searchLocation)
        {
            if (dbConn == null)
                return;
            string Sql =
                "Select ue.*,gj.* from  geschaeftsjahr gj   " +
                  "left join user ue on gj.AbschlussBearbeiterID = ue.UserID " +
                  " where " +
                  " 1 = 1 and ";
            // Year searches use date columns: "Periode" matches the month of begin, end or closing
            // date, and "Jahr" the year of those dates.
            switch (searchLocation)
            {
                case AlleFelder:
                    Sql += SucheToolkit.GetSuchString(new string[] { "gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss", "gj.JahrID" }, search);
                    break;
                case Datum:
                    Sql += SucheToolkit.GetSuchString(new string[] { "gj.dateBeginn", "gj.dateEnde", "gj.dateAbschluss" }, search);
                    break;
                case Periode:
                    Sql += SucheToolkit.GetSuchString(new string[] { "MONTH(gj.dateBeginn)", "MONTH(gj.dateEnde)", "MONTH(gj.dateAbschluss)" }, search);
                    break;
                case Jahr:
                    Sql += SucheToolkit.GetSuchString(new string[] { "YEAR(gj.dateBeginn)", "YEAR(gj.dateEnde)", "YEAR(gj.dateAbschluss)" }, search);
                    break;
                // Bezeichnung and Monat have no mapping for fiscal years, so a condition that is
                // always true is appended and every year is listed.
                default:
                    Sql += " 1 = 1 ";
                    break;
            }

            ArrayList items = new ArrayList(100);

            // Rows are grouped by the year of dateBeginn, giving one row per beginning year.
            using (IDataReaderEx IDR = dbConn.getResultReaderEx(Sql + "  group by YEAR(dateBeginn)"))
            {
                while (IDR.Read())
                {
                    ListViewItem lvi = new ListViewItem(new string[lvGeschäftsjahrListView.Columns.Count]);
                    // The closing date is shown only when it is neither null nor
                    // DateTime.MinValue, so both cases leave the cell empty.
                    lvi.SubItems[chDatumAbschluss.Index].Text = IDR.GetZephirDate("dateAbschluss") != null && IDR.GetDateTime("dateAbschluss") != DateTime.MinValue ?
                        IDR.GetZephirDate("dateAbschluss").Date.ToShortDateString() : "";
                    lvi.SubItems[chJAbschluss.Index].Text = Jahresabschluss.GetByID(IDR.GetInt32("eJahresabschluss")).Bezeichnung;
                    lvi.SubItems[chBeginn.Index].Text = IDR.GetZephirDate("dateBeginn") != null ?
                        IDR.GetZephirDate("dateBeginn").Date.ToShortDateString() : "";
                    lvi.SubItems[chEnde.Index].Text = IDR.GetZephirDate("dateEnde") != null ?
                        IDR.GetZephirDate("dateEnde").Date.ToShortDateString() : "";
                    // The "abgeschl. von" column is built from the first name and name of the
                    // joined user row through the translated "{0} {1}" format.
                    lvi.SubItems[chBearbID.Index].Text = "{0} {1}".Translate(IDR.GetString("aVName"), IDR.GetString("aName"));
                    lvi.SubItems[chNr.Index].Text = IDR.GetString("JahrID");
                    // The year number is both the Nr. text and the row's Tag.
                    lvi.Tag = IDR.GetInt32("JahrID");
                    items.Add(lvi);
                }
            }

            lvGeschäftsjahrListView.Items.Clear();
            lvGeschäftsjahrListView.BeginUpdate();
            lvGeschäftsjahrListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvGeschäftsjahrListView.EndUpdate();
        }


		/// <summary>
		/// Runs the same period query as LadenPeriodeListView and fills the same list, but writes
		/// the locked flag as the Boolean's ToString text instead of "ja" or empty.
		/// </summary>
		private void SucheBeginnen(string search, string searchLocation)
		{
			if (dbConn == null)
				return;
			string Sql = 
				"Select bp.*, ue.*  from BuchungsPeriode bp  " +
				"left join user ue on bp.EndeBearbeiterID = ue.UserID " +
				" where " +
				" 1=1 and ";
			switch (searchLocation)
			{
				case AlleFelder:
					Sql += SucheToolkit.GetSuchString(new string[] { "bp.dateAbschluss", "bp.Nummer", "bp.aBezeichnung", "bp.Monat", "bp.Jahr" }, search);
					break;
				case Datum:
					Sql += SucheToolkit.GetSuchString(new string[] { "bp.dateAbschluss" }, search);
					break;
				case Periode:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Nummer" }, search);
					break;
				case Monat:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Monat" }, search);
					break;
				case Jahr:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.Jahr" }, search);
					break;
				case Bezeichnung:
                    Sql += SucheToolkit.GetSuchString(new string[] { "bp.aBezeichnung" }, search);
					break;
			}

			ArrayList items = new ArrayList(100);

			using (IDataReaderEx IDR = dbConn.getResultReaderEx(Sql))
			{
				while (IDR.Read())
				{
					ListViewItem lvi = new ListViewItem(new string[lvPeriodeListView.Columns.Count]);
					lvi.SubItems[chDatumAbschl.Index].Text = IDR.GetZephirDate("dateAbschluss") != null ?
						IDR.GetZephirDate("dateAbschluss").Date.ToShortDateString() : "";
					lvi.SubItems[chGesperrt.Index].Text = IDR.GetBoolean("bGesperrt").ToString();
					lvi.SubItems[chEndJahr.Index].Text = Jahresabschluss.GetByID(IDR.GetInt32("eJahresabschluss")).Bezeichnung;
					lvi.SubItems[chJahr.Index].Text = IDR.GetString(Jahr);
					lvi.SubItems[chMonat.Index].Text = IDR.GetString(Monat);
					lvi.SubItems[chStatus.Index].Text = BPStatus.GetByID(IDR.GetInt32("eStatus")).Bezeichnung;
					lvi.Tag = IDR.GetInt32("PeriodeID");
					items.Add(lvi);

				}
			}

            lvPeriodeListView.Items.Clear();
            lvPeriodeListView.BeginUpdate();
            lvPeriodeListView.Items.AddRange((ListViewItem[])items.ToArray(typeof(ListViewItem)));
            lvPeriodeListView.EndUpdate();
		}

		#endregion

		#region Controlereignisse

		private void cobSuchFelder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SucheBeginnen();
		}

		private void tbSuchText_TextChanged(object sender, System.EventArgs e)
		{
			// The timer starts only if it is not already running, so a burst of keystrokes
			// searches 500 ms after the first one: typing at 0, 200 and 400 ms gives one search at
			// 500 ms, and a key at 600 ms starts a new wait.
			if (!suchVerzögerungsTimer.Enabled)
			{
				suchVerzögerungsTimer.Interval = 500;
				suchVerzögerungsTimer.Start();
			}
		}

		private void suchVerzögerungsTimer_Tick(object sender, System.EventArgs e)
		{
			// Stopping first makes each wait produce one search and lets the next text change
			// start the timer again.
			suchVerzögerungsTimer.Stop();
			SucheBeginnen();
		}

		#endregion

		#endregion

		#region Codegeneriert

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tcGuV = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPeriode = new System.Windows.Forms.TabPage();
            this.gbBWA = new System.Windows.Forms.GroupBox();
            this.lvPeriodeListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chMonat = new System.Windows.Forms.ColumnHeader();
            this.chJahr = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chGesperrt = new System.Windows.Forms.ColumnHeader();
            this.chDatumAbschl = new System.Windows.Forms.ColumnHeader();
            this.chVorlJahr = new System.Windows.Forms.ColumnHeader();
            this.chEndJahr = new System.Windows.Forms.ColumnHeader();
            this.tabJahr = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvGeschäftsjahrListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chBeginn = new System.Windows.Forms.ColumnHeader();
            this.chEnde = new System.Windows.Forms.ColumnHeader();
            this.chJAbschluss = new System.Windows.Forms.ColumnHeader();
            this.chDatumAbschluss = new System.Windows.Forms.ColumnHeader();
            this.chBearbID = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucPeriodeBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.ucPeriodeVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tcGuV.SuspendLayout();
            this.tabPeriode.SuspendLayout();
            this.gbBWA.SuspendLayout();
            this.tabJahr.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(432, 544);
            this.panel1.TabIndex = 18;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tcGuV);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 88);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.groupBox3.Size = new System.Drawing.Size(432, 456);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // tcGuV
            // 
            this.tcGuV.ControlGuid = new System.Guid("8d081090-edc9-43d9-8549-9b4fe186a57a");
            this.tcGuV.Controls.Add(this.tabPeriode);
            this.tcGuV.Controls.Add(this.tabJahr);
            this.tcGuV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcGuV.ItemSize = new System.Drawing.Size(86, 18);
            this.tcGuV.Location = new System.Drawing.Point(6, 14);
            this.tcGuV.Name = "tcGuV";
            this.tcGuV.SelectedIndex = 0;
            this.tcGuV.Size = new System.Drawing.Size(420, 436);
            this.tcGuV.TabIndex = 15;
            // 
            // tabPeriode
            // 
            this.tabPeriode.Controls.Add(this.gbBWA);
            this.tabPeriode.Location = new System.Drawing.Point(4, 22);
            this.tabPeriode.Name = "tabPeriode";
            this.tabPeriode.Size = new System.Drawing.Size(412, 410);
            this.tabPeriode.TabIndex = 1;
            this.tabPeriode.Text = "Buchungsperiode";
            // 
            // gbBWA
            // 
            this.gbBWA.Controls.Add(this.lvPeriodeListView);
            this.gbBWA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBWA.Location = new System.Drawing.Point(0, 0);
            this.gbBWA.Name = "gbBWA";
            this.gbBWA.Size = new System.Drawing.Size(412, 410);
            this.gbBWA.TabIndex = 4;
            this.gbBWA.TabStop = false;
            this.gbBWA.Text = "Übersicht";
            // 
            // lvPeriodeListView
            // 
            this.lvPeriodeListView.AllowColumnReorder = true;
            this.lvPeriodeListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvPeriodeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chMonat,
            this.chJahr,
            this.chStatus,
            this.chGesperrt,
            this.chDatumAbschl,
            this.chVorlJahr,
            this.chEndJahr});
            this.lvPeriodeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPeriodeListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPeriodeListView.FullRowSelect = true;
            this.lvPeriodeListView.GridLines = true;
            this.lvPeriodeListView.HideSelection = false;
            this.lvPeriodeListView.Location = new System.Drawing.Point(3, 17);
            this.lvPeriodeListView.MultiSelect = true;
            this.lvPeriodeListView.Name = "lvPeriodeListView";
            this.lvPeriodeListView.Protected = false;
            this.lvPeriodeListView.Size = new System.Drawing.Size(406, 390);
            this.lvPeriodeListView.TabIndex = 0;
            this.lvPeriodeListView.UseCompatibleStateImageBehavior = false;
            this.lvPeriodeListView.View = System.Windows.Forms.View.Details;
            this.chMonat.Text = "Monat";
            this.chMonat.Width = 45;
            this.chJahr.Text = "Jahr";
            this.chStatus.Text = "Status";
            this.chGesperrt.Text = "Gesperrt";
            this.chDatumAbschl.Text = "Abgeschl. am";
            this.chDatumAbschl.Width = 70;
            this.chVorlJahr.Text = "VorlJahrAb";
            this.chEndJahr.Text = "EndJahrAb";
            // 
            // tabJahr
            // 
            this.tabJahr.Controls.Add(this.groupBox2);
            this.tabJahr.Location = new System.Drawing.Point(4, 22);
            this.tabJahr.Name = "tabJahr";
            this.tabJahr.Size = new System.Drawing.Size(412, 411);
            this.tabJahr.TabIndex = 2;
            this.tabJahr.Text = "Geschäftsjahr";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvGeschäftsjahrListView);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(412, 411);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Übersicht";
            // 
            // lvGeschäftsjahrListView
            // 
            this.lvGeschäftsjahrListView.AllowColumnReorder = true;
            this.lvGeschäftsjahrListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvGeschäftsjahrListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chBeginn,
            this.chEnde,
            this.chJAbschluss,
            this.chDatumAbschluss,
            this.chBearbID});
            this.lvGeschäftsjahrListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGeschäftsjahrListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGeschäftsjahrListView.FullRowSelect = true;
            this.lvGeschäftsjahrListView.GridLines = true;
            this.lvGeschäftsjahrListView.HideSelection = false;
            this.lvGeschäftsjahrListView.Location = new System.Drawing.Point(3, 17);
            this.lvGeschäftsjahrListView.MultiSelect = true;
            this.lvGeschäftsjahrListView.Name = "lvGeschäftsjahrListView";
            this.lvGeschäftsjahrListView.Protected = false;
            this.lvGeschäftsjahrListView.Size = new System.Drawing.Size(406, 391);
            this.lvGeschäftsjahrListView.TabIndex = 1;
            this.lvGeschäftsjahrListView.UseCompatibleStateImageBehavior = false;
            this.lvGeschäftsjahrListView.View = System.Windows.Forms.View.Details;
            this.chNr.Text = "Nr.";
            this.chBeginn.Text = "Beginn";
            this.chEnde.Text = "Ende";
            this.chJAbschluss.Text = "Jahresabschluss";
            this.chDatumAbschluss.Text = "abgeschl. am";
            this.chBearbID.Text = "abgeschl. von";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucPeriodeBis);
            this.groupBox1.Controls.Add(this.ucPeriodeVon);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbSuchText);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cobSuchFelder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(432, 88);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Suche";
            // 
            // ucPeriodeBis
            // 
            this.ucPeriodeBis.BuchPeriode = null;
            this.ucPeriodeBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucPeriodeBis.Location = new System.Drawing.Point(240, 56);
            this.ucPeriodeBis.Name = "ucPeriodeBis";
            this.ucPeriodeBis.PeriodeID = 0;
            this.ucPeriodeBis.Protected = false;
            this.ucPeriodeBis.Size = new System.Drawing.Size(81, 21);
            this.ucPeriodeBis.TabIndex = 25;
            // 
            // ucPeriodeVon
            // 
            this.ucPeriodeVon.BuchPeriode = null;
            this.ucPeriodeVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ucPeriodeVon.Location = new System.Drawing.Point(96, 56);
            this.ucPeriodeVon.Name = "ucPeriodeVon";
            this.ucPeriodeVon.PeriodeID = 0;
            this.ucPeriodeVon.Protected = false;
            this.ucPeriodeVon.Size = new System.Drawing.Size(81, 21);
            this.ucPeriodeVon.TabIndex = 24;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(208, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 21);
            this.label3.TabIndex = 23;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 21);
            this.label2.TabIndex = 21;
            this.label2.Text = "Zeitraum von";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(96, 24);
            this.tbSuchText.MaxLength = 100;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(128, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(240, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.Size = new System.Drawing.Size(128, 23);
            this.cobSuchFelder.TabIndex = 1;
            this.cobSuchFelder.SelectedIndexChanged += new System.EventHandler(this.cobSuchFelder_SelectedIndexChanged);
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // GuVSuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "GuVSuchPanel";
            this.Size = new System.Drawing.Size(432, 544);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.tcGuV.ResumeLayout(false);
            this.tabPeriode.ResumeLayout(false);
            this.gbBWA.ResumeLayout(false);
            this.tabJahr.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

        private void lvPeriodeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When the selection becomes empty, SelectedItems[0] throws and the empty catch
                // keeps the previous periodeID.
                periodeID = (int)lvPeriodeListView.SelectedItems[0].Tag;
            }
            catch (Exception)
            {
                
            }
        }
	}
}
