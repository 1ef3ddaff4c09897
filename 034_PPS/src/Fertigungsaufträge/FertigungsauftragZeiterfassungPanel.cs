/*
 * Shows the work-step positions of one production order with their recorded setup, labour and
 * machine times, followed by a light-blue sum row. Init binds the order and sets the date range to
 * the current month. ZeiterfassungBerechnen runs one query to choose the positions, then calls
 * lvZeiterfassung_QueryItem for each returned row. That method runs two more queries, one for
 * terminal counters (including time still running) and one for status entries in the date range,
 * fills the row and adds to six running totals that become the sum row. Changing a filter checkbox
 * or a date, or activating a row, re-runs the whole calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Maschinen;

namespace PPS.Fertigungsaufträge
{
    public class FertigungsauftragZeiterfassungPanel : WindowsControlLibrary.Base.ZephirUserControl
    {
        /// <summary>Set by the order list's designer: the panel stays locked while the list shows an order.</summary>
        public bool ProtectedSperre { get; set; }

        #region DesignerCode
        /// <summary>
        /// Order whose times are shown; null while the panel is unbound, and set in Init only for
        /// orders that are not new.
        /// </summary>
        private Fertigungsauftrag aktAuftrag;
        private FertigungsauftragEditForm parent;
        /// <summary>
        /// Last "(0,id,id…)" list built by AGFapIDsFürZeiterfassungBerechnen; returned as is when
        /// that method is called with false.
        /// </summary>
        private string agFapIDsFürZeiterfassungBerechnen;

        /// <summary>
        /// Per-ID caches used by GetArbeitskraft and GetMaschine; Init replaces them with empty
        /// dictionaries on every call.
        /// </summary>
        private Dictionary<int, Arbeitskraft> htMitarbeiter;
        private Dictionary<int, Maschine> htMaschinen;


        private System.Windows.Forms.GroupBox gbRahmen;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZeitNurLaufend;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZeitNurRüst;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbZeitNurBearb;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvZeiterfassung;

        /// <summary>
        /// Unit looked up in Init; status-entry times are converted to it so their Wert can be
        /// added to the terminal second counts.
        /// </summary>
        private Einheit Sekunde;

        /// <summary>
        /// Running totals in seconds. Each pair holds a grand total and the part that came from the
        /// terminal counters alone. They are reset in ZeiterfassungBerechnen and added to by
        /// lvZeiterfassung_QueryItem once per row.
        /// </summary>
        private int zeiterfassungSummeTA = 0;
        private int zeiterfassungSummeTAZE = 0;
        private int zeiterfassungSummeTSL = 0;
        private int zeiterfassungSummeTSLZE = 0;
        private int zeiterfassungSummeTSM = 0;
        private int zeiterfassungSummeTSMZE = 0;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel3;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucZeitBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucZeitVon;
        /// <summary>
        /// DateTime.MinValue in either bound means that side of the date range is open.
        /// </summary>
        private DateTime dtZeitBis;
        private DateTime dtZeitVon;
        private System.Windows.Forms.ColumnHeader chFAP;
        private System.Windows.Forms.ColumnHeader chAGNr;
        private System.Windows.Forms.ColumnHeader chAGBez;
        private System.Windows.Forms.ColumnHeader chTA;
        private System.Windows.Forms.ColumnHeader chZE;
        private System.Windows.Forms.ColumnHeader chTAZE;
        private System.Windows.Forms.ColumnHeader chTSL;
        private System.Windows.Forms.ColumnHeader chTSLZE;
        private System.Windows.Forms.ColumnHeader chTSM;
        private System.Windows.Forms.ColumnHeader chTSMZE;

        /// <summary>
        /// initialized gates every handler and the calculation. eventsActive lets the two exclusive
        /// checkboxes suppress each other's CheckedChanged while one of them changes the other.
        /// </summary>
        bool initialized = false;
        bool eventsActive = false;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public FertigungsauftragZeiterfassungPanel()
        {
            // Dieser Aufruf ist für den Windows.Forms-Formular-Designer erforderlich.
            InitializeComponent();
        }

        /// <summary>
        /// Init does not load any rows; the list fills only when ZeiterfassungBerechnen runs.
        /// </summary>
        public void Init(FertigungsauftragEditForm parent, Fertigungsauftrag auftrag)
        {
            this.parent = parent;
            // A null or new order takes the else branch, which empties the list, locks both date
            // pickers and leaves initialized false, so every later handler returns at once.
            if (auftrag!=null && !auftrag.IsNew)
            {
                eventsActive = true;
                aktAuftrag = auftrag;

                htMitarbeiter = new Dictionary<int, Arbeitskraft>();
                htMaschinen = new Dictionary<int, Maschine>();

                Sekunde = EinheitenTabelle.GetEinheitByID(11);
                DateTime dtSystem = User.Current.Datenbankverbindung.GetDate().Date;
                // Moves back to the first of the month from the database date; on the 17th,
                // AddDays(1 - 17) subtracts 16 days and lands on the 1st.
                dtZeitVon = dtSystem.AddDays(1 - dtSystem.Day);
                ucZeitVon.ZephirValue = new ZephirDate(dtZeitVon);
                // No upper bound at start, so the range is open-ended from the first of the month.
                dtZeitBis = DateTime.MinValue;
                ucZeitBis.ZephirValue = null;

                ucZeitVon.Protected = false;
                ucZeitBis.Protected = false;

                initialized = true;
            }
            else
            {
                lvZeiterfassung.Items.Clear();
                aktAuftrag = null;
                eventsActive = false;

                htMitarbeiter = new Dictionary<int, Arbeitskraft>();
                htMaschinen = new Dictionary<int, Maschine>();

                ucZeitVon.ZephirValue = null;

                ucZeitVon.Protected = true;
                ucZeitBis.Protected = true;

                initialized = false;
            }
        }

        public static void SetEditable(Control c, bool editable)
        {
        }

        #region propertiesLoading

        /// <summary>
        /// Without a parent form the panel counts as not loading, so handlers still run.
        /// </summary>
        private bool IsLoading
        {
            get
            {
                if (parent == null)
                {
                    return false;
                }
                return parent.IsLoading;
            }
        }

        #endregion

        #region Fertigungsauftrag beackern
        /// <summary>
        /// Forwards to the list view; while it is set, lvZeiterfassung_ItemActivate opens no
        /// dialog.
        /// </summary>
        public Boolean Protected
        {
            get
            {
                return lvZeiterfassung.Protected;
            }
            set
            {
                lvZeiterfassung.Protected = value;
            }
        }

        /// <summary>
        /// Unlike the other two checkbox handlers, this one ignores eventsActive.
        /// </summary>
        private void cbZeitNurLaufend_CheckedChanged(object sender, System.EventArgs e)
        {
            if (initialized && !IsLoading)
            {
                ZeiterfassungBerechnen();
            }
        }

        /// <summary>
        /// Keeps "only processing" and "only setup" mutually exclusive. eventsActive is cleared
        /// before unchecking the other box, so that box's handler returns early and the calculation
        /// runs only once.
        /// </summary>
        private void cbZeitNurBearb_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading || !eventsActive) { return; }

            eventsActive = false;
            if (cbZeitNurBearb.Checked) { cbZeitNurRüst.Checked = false; }
            ZeiterfassungBerechnen();
            eventsActive = true;
        }

        private void cbZeitNurRüst_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading || !eventsActive) { return; }

            eventsActive = false;
            if (cbZeitNurRüst.Checked) { cbZeitNurBearb.Checked = false; }
            ZeiterfassungBerechnen();
            eventsActive = true;
        }

        /// <summary>
        /// The Tag of the first cell holds the position ID. The sum row has no Tag, so activating
        /// it does nothing.
        /// </summary>
        private void lvZeiterfassung_ItemActivate(object sender, System.EventArgs e)
        {
            if (lvZeiterfassung.Protected || !initialized || lvZeiterfassung.SelectedItems.Count == 0) { return; }
            ListViewItem lvi = lvZeiterfassung.SelectedItems[0];
            if (lvi.SubItems[chFAP.Index].Tag == null || (int)lvi.SubItems[chFAP.Index].Tag == 0) { return; }

            using (BDE.ZeiterfassungAbschließenDlg dlgZeiterfassungAbschließen = new BDE.ZeiterfassungAbschließenDlg(aktAuftrag.GetPosition((int)lvi.SubItems[chFAP.Index].Tag), null, null, aktAuftrag.VolleNummer, aktAuftrag.Editiermodus))
            {
                dlgZeiterfassungAbschließen.ShowDialog(this);
            }

            // The dialog may have changed the position's time records, so the list, the parent's
            // lists and any progress bar are refreshed or closed afterwards.
            ZeiterfassungBerechnen();
            if (parent != null) { parent.UpdateListViews(); }
            ProgressDialogAsync.DisposeProgressbar();
        }

        /// <summary>
        /// The list is recomputed only when the stored date actually changes. A from-date after the
        /// to-date drags the to-date along: from 12th with to 5th sets both to the 12th.
        /// </summary>
        private void ucZeitVon_Leave(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading) { return; }

            if (ucZeitVon.ZephirValue == null)
            {
                if (dtZeitVon != DateTime.MinValue)
                {
                    dtZeitVon = DateTime.MinValue;
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitVon != ucZeitVon.ZephirValue.Date)
            {
                dtZeitVon = ucZeitVon.ZephirValue.Date;
                // This check is skipped when the to-date is open (MinValue), since there is
                // nothing to compare against.
                if (dtZeitBis != DateTime.MinValue && dtZeitVon > dtZeitBis)
                {
                    dtZeitBis = dtZeitVon;
                    ucZeitBis.ZephirValue = new ZephirDate(dtZeitBis);
                }
                ZeiterfassungBerechnen();
            }
        }

        /// <summary>
        /// Mirror of ucZeitVon_Leave: a to-date before the from-date pulls the from-date back to
        /// it, and an emptied picker opens the upper bound.
        /// </summary>
        private void ucZeitBis_Leave(object sender, System.EventArgs e)
        {
            if (!initialized || IsLoading) { return; }

            if (ucZeitBis.ZephirValue == null)
            {
                if (dtZeitBis != DateTime.MinValue)
                {
                    dtZeitBis = DateTime.MinValue;
                    ZeiterfassungBerechnen();
                }
            }
            else if (dtZeitBis != ucZeitBis.ZephirValue.Date)
            {
                dtZeitBis = ucZeitBis.ZephirValue.Date;
                if (dtZeitVon != DateTime.MinValue && dtZeitVon > dtZeitBis)
                {
                    dtZeitVon = dtZeitBis;
                    ucZeitVon.ZephirValue = new ZephirDate(dtZeitVon);
                }
                ZeiterfassungBerechnen();
            }
        }

        #region Cachen
        /// <summary>
        /// Returns the cached object for an ID, creating and caching it on first request. IDs below
        /// 1 yield null and are not cached.
        /// </summary>
        private Arbeitskraft GetArbeitskraft(int akID)
        {
            if (akID < 1)
            {
                return null;
            }

            if (htMitarbeiter.ContainsKey(akID))
            {
                return htMitarbeiter[akID];
            }

            Arbeitskraft ak = new Arbeitskraft(akID);
            htMitarbeiter.Add(akID, ak);
            return ak;
        }

        /// <summary>
        /// Same caching scheme as GetArbeitskraft, keyed by machine ID.
        /// </summary>
        private Maschine GetMaschine(int maschID)
        {
            if (maschID < 1)
            {
                return null;
            }

            if (htMaschinen.ContainsKey(maschID))
            {
                return htMaschinen[maschID];
            }

            Maschine maschine = new Maschine(maschID);
            htMaschinen.Add(maschID, maschine);
            return maschine;
        }
        #endregion
        #endregion

        /// <summary>
        /// Builds an SQL IN list of the IDs of all Arbeitsgang-type subpositions, visible and
        /// hidden, e.g. "(0,12,15)". The leading 0 keeps the list valid when the order has no such
        /// positions.
        /// </summary>
        private string AGFapIDsFürZeiterfassungBerechnen(bool neuBerechnen)
        {
            if (neuBerechnen)
            {
                agFapIDsFürZeiterfassungBerechnen = "(0";
                foreach (FertigungsauftragPosition pos in aktAuftrag.HauptPosition.UnterPositionen)
                {
                    if (pos.Typ == FAPositionsTyp.Arbeitsgang)
                    {
                        agFapIDsFürZeiterfassungBerechnen += "," + pos.ID.ToString();
                    }
                }
                foreach (FertigungsauftragPosition pos in aktAuftrag.HauptPosition.VerdeckteUnterPositionen)
                {
                    if (pos.Typ == FAPositionsTyp.Arbeitsgang)
                    {
                        agFapIDsFürZeiterfassungBerechnen += "," + pos.ID.ToString();
                    }
                }
                agFapIDsFürZeiterfassungBerechnen += ")";
            }
            return agFapIDsFürZeiterfassungBerechnen;
        }

        /// <summary>
        /// The list is cleared first, so it ends up empty when the panel is not initialized or the
        /// order has no ID.
        /// </summary>
        public void ZeiterfassungBerechnen()
        {
            lvZeiterfassung.Items.Clear();
            if (!initialized || aktAuftrag.ID == 0) { return; }

            string agFapIDs = AGFapIDsFürZeiterfassungBerechnen(true);

            string whereTerminal, whereAG;
            string whereAGIDs = "";
            // Filter pair used in both queries. whereTerminal selects terminal records whose
            // counter is running or holds seconds. whereAG selects status entries by status. With
            // the designer defaults all three checkboxes are hidden and unchecked, which gives the
            // combined filter in the else branch.
            if (cbZeitNurRüst.Checked)
            {
                whereTerminal = "btarunning=1 OR tasec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Rüstzeit.ID.ToString();
            }
            else if (cbZeitNurBearb.Checked)
            {
                whereTerminal = "btsmaschinerunning=1 OR tsmaschsec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID.ToString();
            }
            else
            {
                whereTerminal = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID.ToString() + " OR estatus=" + ArbeitsgangStatus.Rüstzeit.ID.ToString();
            }
            // Unless only terminal time is wanted, positions that have matching status entries in
            // the date range are also listed. The to-date is made exclusive by adding one day, so
            // a to-date of the 5th keeps entries before the 6th at 00:00 and covers the whole 5th.
            if (!cbZeitNurLaufend.Checked)
            {
                whereAGIDs = "OR fap.positionid IN (SELECT DISTINCT positionid FROM arbeitsgangstatus WHERE positionid IN " + agFapIDs +
                            (dtZeitVon != DateTime.MinValue ? " AND dateeintrag >='" + DbTools.DateTimeToDBValue(dtZeitVon) + "'" : "") +
                            (dtZeitBis != DateTime.MinValue ? " AND dateeintrag <'" + DbTools.DateTimeToDBValue(dtZeitBis.AddDays(1)) + "'" : "") + " AND (" + whereAG + "))";
            }

            // Distinct positions of this order with etyp=1 whose work step has beigenleistbar=1,
            // and which also have matching terminal records or (via whereAGIDs) matching status
            // entries.
            string sqlQuery = "SELECT DISTINCT fap.apositionsnummer, ag.aarbeitsgangnummer, ag.abezeichnung AS agbez,1,1,1,1,1,1,fap.positionid" +
                        " FROM fertigungsauftragsposition fap JOIN arbeitsgang ag ON ag.arbeitsgangid=fap.komponentenid AND fap.auftragid=" + aktAuftrag.ID.ToString() +
                        " AND fap.etyp=1 AND ag.beigenleistbar=1" +
                        " AND (fap.positionid IN (SELECT DISTINCT positionid FROM fertigungsauftragpositionzeiterfassung WHERE positionid IN " +
                        agFapIDs + " AND (" + whereTerminal + "))" +
                        whereAGIDs + ")";

            // The totals must be zeroed before the reader loop, because lvZeiterfassung_QueryItem
            // adds to them for each row and the sum row below is built from their final values.
            zeiterfassungSummeTA = 0;
            zeiterfassungSummeTAZE = 0;
            zeiterfassungSummeTSL = 0;
            zeiterfassungSummeTSLZE = 0;
            zeiterfassungSummeTSM = 0;
            zeiterfassungSummeTSMZE = 0;

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sqlQuery))
            {
                while (dr.Read())
                {
                    ListViewItem lvi = new ListViewItem(new string[lvZeiterfassung.Columns.Count]);
                    lvZeiterfassung_QueryItem(lvi, dr);

                    lvZeiterfassung.Items.Add(lvi);
                }
            }

            // UseItemStyleForSubItems must be false for the per-cell BackColor to show in
            // WinForms. Each formatting step sits in its own try, so a failing conversion leaves
            // just that cell empty.
            ListViewItem lviSumme = new ListViewItem(new string[lvZeiterfassung.Columns.Count]);
            lviSumme.UseItemStyleForSubItems = false;
            for (int i = 0; i < lviSumme.SubItems.Count; i++)
            {
                lviSumme.SubItems[i].BackColor = Color.LightBlue;
            }

            try { lviSumme.SubItems[chTA.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTA, 0, 13); }
            catch { }
            try { lviSumme.SubItems[chTAZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTAZE, 0, 13); }
            catch { }

            try { lviSumme.SubItems[chTSL.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTSL, 0, 13); }
            catch { }
            try { lviSumme.SubItems[chTSLZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTSLZE, 0, 13); }
            catch { }

            try { lviSumme.SubItems[chTSM.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTSM, 0, 13); }
            catch { }
            try { lviSumme.SubItems[chTSMZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungSummeTSMZE, 0, 13); }
            catch { }

            lviSumme.SubItems[chFAP.Index].Text = Sprachtools.Translate("Summe");
            lvZeiterfassung.Items.Add(lviSumme);
        }

        /// <summary>
        /// Fills one list row from the position query and adds its times to the panel totals. It
        /// rebuilds the same filter strings as ZeiterfassungBerechnen, so both must stay in step.
        /// </summary>
        private void lvZeiterfassung_QueryItem(ListViewItem lvi, IDataRecordEx dr)
        {
            string whereTerminal;
            string whereAG;
            if (cbZeitNurRüst.Checked)
            {
                whereTerminal = "btarunning=1 OR tasec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Rüstzeit.ID.ToString();
            }
            else if (cbZeitNurBearb.Checked)
            {
                whereTerminal = "btsmaschinerunning=1 OR tsmaschsec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID.ToString();
            }
            else
            {
                whereTerminal = "btsmaschinerunning=1 OR tsmaschsec>0 OR btarunning=1 OR tasec>0";
                whereAG = "estatus=" + ArbeitsgangStatus.Zeiterfassung.ID.ToString() + " OR estatus=" + ArbeitsgangStatus.Rüstzeit.ID.ToString();
            }

            lvi.SubItems[chFAP.Index].Text = dr.GetString("apositionsnummer");
            lvi.SubItems[chAGNr.Index].Text = dr.GetString("aarbeitsgangnummer");
            lvi.SubItems[chAGBez.Index].Text = dr.GetString("agbez");
            lvi.SubItems[chFAP.Index].Tag = dr.GetInt32("positionid");

            // Terminal
            int zeiterfassungTA = 0;
            int zeiterfassungTSL = 0;
            int zeiterfassungTSM = 0;
            // Current database time, used as the end point for counters that are still running.
            DateTime dtAlteZeiteintraegeVom = User.Current.Datenbankverbindung.GetDateTime();
            DateTime dtDatum = DateTime.MaxValue;
            int _seitTerminal = 0;
            // When the to-date lies more than a day in the past, each counter starts at minus the
            // seconds from the to-date's midnight to now. This cuts off running time after the
            // range. Example: now on the 10th at 12:00 and to-date the 5th gives -475200; a setup
            // counter running since the 4th at 00:00 adds 561600, leaving 86400 seconds.
            if (dtZeitBis != DateTime.MinValue && dtZeitBis.AddDays(1) < dtAlteZeiteintraegeVom)
            {
                TimeSpan ts = dtAlteZeiteintraegeVom.Subtract(dtZeitBis);
                _seitTerminal = (int)(-ts.Ticks / TimeSpan.TicksPerSecond);
            }
            string sqlTerminal = "SELECT * FROM fertigungsauftragpositionzeiterfassung WHERE positionid=" + dr.GetInt32("positionid").ToString() + " AND (" + whereTerminal + ")";
            using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx(sqlTerminal))
            {
                // The offset is applied once per position, not once per terminal record.
                int terminalTA = _seitTerminal;
                int terminalTSL = _seitTerminal;
                int terminalTSM = _seitTerminal;
                while (dr2.Read())
                {
                    // Setup time is skipped in processing-only mode, and labour and machine time
                    // in setup-only mode. For a running counter, the time from its start to now is
                    // added to its stored seconds. dtDatum keeps the earliest such start.
                    if (!cbZeitNurBearb.Checked)
                    {
                        if (dr2.GetNullsafeInt("btarunning") == 1)
                        {
                            DateTime dtAlt = dr2.GetDateTime("datetimestartta");
                            if (dtAlt != DateTime.MinValue && dtAlt < dtAlteZeiteintraegeVom)
                            {
                                TimeSpan ts = dtAlteZeiteintraegeVom.Subtract(dtAlt);
                                terminalTA += (int)(ts.Ticks / TimeSpan.TicksPerSecond);

                                if (dtAlt < dtDatum) { dtDatum = dtAlt; }
                            }
                        }
                        terminalTA += dr2.GetNullsafeInt("tasec");
                    }
                    if (!cbZeitNurRüst.Checked)
                    {
                        if (dr2.GetNullsafeInt("btslohnrunning") == 1)
                        {
                            DateTime dtAlt = dr2.GetDateTime("datetimestarttslohn");
                            if (dtAlt != DateTime.MinValue && dtAlt < dtAlteZeiteintraegeVom)
                            {
                                TimeSpan ts = dtAlteZeiteintraegeVom.Subtract(dtAlt);
                                terminalTSL += (int)(ts.Ticks / TimeSpan.TicksPerSecond);

                                if (dtAlt < dtDatum) { dtDatum = dtAlt; }
                            }
                        }
                        terminalTSL += dr2.GetNullsafeInt("tslohnsec");
                        if (dr2.GetNullsafeInt("btsmaschinerunning") == 1)
                        {
                            DateTime dtAlt = dr2.GetDateTime("datetimestarttsmaschine");
                            if (dtAlt != DateTime.MinValue && dtAlt < dtAlteZeiteintraegeVom)
                            {
                                TimeSpan ts = dtAlteZeiteintraegeVom.Subtract(dtAlt);
                                terminalTSM += (int)(ts.Ticks / TimeSpan.TicksPerSecond);

                                if (dtAlt < dtDatum) { dtDatum = dtAlt; }
                            }
                        }
                        terminalTSM += dr2.GetNullsafeInt("tsmaschsec");
                    }
                }
                  // Only positive totals count. A total pushed below zero by the range offset
                  // contributes 0 rather than a negative value.
                  if (terminalTA > 0)
                    {
                    zeiterfassungTA += terminalTA;
                   }
                  if (terminalTSL > 0)
                    {
                    zeiterfassungTSL += terminalTSL;
                    }
                  if (terminalTSM > 0)
                    {
                    zeiterfassungTSM += terminalTSM;
                    }


            }
            try { lvi.SubItems[chTAZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungTA, 0, 13); }
            catch { }
            try { lvi.SubItems[chTSLZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungTSL, 0, 13); }
            catch { }
            try { lvi.SubItems[chTSMZE.Index].Text = WertEinheit.Time2String((uint)zeiterfassungTSM, 0, 13); }
            catch { }

            // Shows "nein" when no counter is running, otherwise the earliest start among the
            // running counters.
            lvi.SubItems[chZE.Index].Text = (dtDatum == DateTime.MaxValue ? Sprachtools.Translate("nein") : Sprachtools.Translate("seit {0}", dtDatum.ToString()));

            WertEinheit weClassicTS = new WertEinheit(Sekunde);
            WertEinheit weClassicTWP = new WertEinheit(Sekunde);
            WertEinheit weClassicTZP = new WertEinheit(Sekunde);
            // Status entries within the date range. Setup-status entries go to TS. Any other entry
            // goes to TWP when it names a worker and to TZP when it names a machine, so an entry
            // with both counts in both. A row that throws inside the try adds nothing, and the
            // loop continues.
            if (!cbZeitNurLaufend.Checked)
            {
                // Classic
                string sqlClassic = "SELECT positionen, positionenwe, estatus, maschinenid, arbeitskraftid FROM arbeitsgangstatus" +
                            " WHERE positionid=" + dr.GetInt32("positionid").ToString() +
                            (dtZeitVon != DateTime.MinValue ? " AND dateeintrag >='" + DbTools.DateTimeToDBValue(dtZeitVon) + "'" : "") +
                            (dtZeitBis != DateTime.MinValue ? " AND dateeintrag <'" + DbTools.DateTimeToDBValue(dtZeitBis.AddDays(1)) + "'" : "") + " AND (" + whereAG + ")" +
                            " AND positionenwe IS NOT NULL";

                using (IDataReaderEx dr2 = User.Current.Datenbankverbindung.getResultReaderEx(sqlClassic))
                {
                    while (dr2.Read())
                    {
                        try
                        {
                            if (dr2.GetInt32("eStatus") == ArbeitsgangStatus.Rüstzeit.ID)
                            {
                                weClassicTS += WE.GetWertEinheit(dr2, "positionen");
                            }
                            else
                            {
                                if (!dr2.IsDBNull("arbeitskraftid"))
                                {
                                    weClassicTWP += WE.GetWertEinheit(dr2, "positionen");
                                }
                                if (!dr2.IsDBNull("maschinenid"))
                                {
                                    weClassicTZP += WE.GetWertEinheit(dr2, "positionen");
                                }
                            }
                        }
                        catch { }
                    }
                }
            }
            // Converted to the common unit so that Wert can be added to the terminal seconds
            // below.
            weClassicTS.ConvertTo(Sekunde);
            weClassicTWP.ConvertTo(Sekunde);
            weClassicTZP.ConvertTo(Sekunde);

            // Total columns hold status-entry time plus terminal time. The "ohne BDE" columns set
            // above hold the terminal part alone.
            try { lvi.SubItems[chTA.Index].Text = WertEinheit.Time2String((uint)weClassicTS.Wert + (uint)zeiterfassungTA, 0, 13); }
            catch { }
            try { lvi.SubItems[chTSL.Index].Text = WertEinheit.Time2String((uint)weClassicTWP.Wert + (uint)zeiterfassungTSL, 0, 13); }
            catch { }
            try { lvi.SubItems[chTSM.Index].Text = WertEinheit.Time2String((uint)weClassicTZP.Wert + (uint)zeiterfassungTSM, 0, 13); }
            catch { }

            // The same split is added to the panel totals that ZeiterfassungBerechnen turns into
            // the sum row.
            try
            {
                zeiterfassungSummeTA += (int)weClassicTS.Wert + zeiterfassungTA;
                zeiterfassungSummeTAZE += zeiterfassungTA;
            }
            catch { }
            try
            {
                zeiterfassungSummeTSL += (int)weClassicTWP.Wert + zeiterfassungTSL;
                zeiterfassungSummeTSLZE += zeiterfassungTSL;
            }
            catch { }
            try
            {
                zeiterfassungSummeTSM += (int)weClassicTZP.Wert + zeiterfassungTSM;
                zeiterfassungSummeTSMZE += zeiterfassungTSM;
            }
            catch { }
        }

        #region Component Designer generierter Code
        /// <summary> 
        /// Die Dispose-Methode 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbRahmen = new System.Windows.Forms.GroupBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZeitBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucZeitVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbZeitNurLaufend = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZeitNurRüst = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZeitNurBearb = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lvZeiterfassung = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chFAP = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chAGBez = new System.Windows.Forms.ColumnHeader();
            this.chTA = new System.Windows.Forms.ColumnHeader();
            this.chTAZE = new System.Windows.Forms.ColumnHeader();
            this.chTSL = new System.Windows.Forms.ColumnHeader();
            this.chTSLZE = new System.Windows.Forms.ColumnHeader();
            this.chTSM = new System.Windows.Forms.ColumnHeader();
            this.chTSMZE = new System.Windows.Forms.ColumnHeader();
            this.chZE = new System.Windows.Forms.ColumnHeader();
            this.gbRahmen.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRahmen
            // 
            this.gbRahmen.Controls.Add(this.zephirLabel3);
            this.gbRahmen.Controls.Add(this.ucZeitBis);
            this.gbRahmen.Controls.Add(this.zephirLabel2);
            this.gbRahmen.Controls.Add(this.ucZeitVon);
            this.gbRahmen.Controls.Add(this.cbZeitNurLaufend);
            this.gbRahmen.Controls.Add(this.cbZeitNurRüst);
            this.gbRahmen.Controls.Add(this.cbZeitNurBearb);
            this.gbRahmen.Controls.Add(this.lvZeiterfassung);
            this.gbRahmen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRahmen.Location = new System.Drawing.Point(0, 0);
            this.gbRahmen.Name = "gbRahmen";
            this.gbRahmen.Size = new System.Drawing.Size(952, 188);
            this.gbRahmen.TabIndex = 6;
            this.gbRahmen.TabStop = false;
            this.gbRahmen.Text = "Zeiterfassung (Terminal)";
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(197, 18);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(32, 15);
            this.zephirLabel3.TabIndex = 28;
            this.zephirLabel3.Text = "bis";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucZeitBis
            // 
            this.ucZeitBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitBis.Location = new System.Drawing.Point(232, 16);
            this.ucZeitBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitBis.Name = "ucZeitBis";
            this.ucZeitBis.Size = new System.Drawing.Size(88, 21);
            this.ucZeitBis.TabIndex = 27;
            this.ucZeitBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucZeitBis.Uhrzeitmöglich = false;
            this.ucZeitBis.Leave += new System.EventHandler(this.ucZeitBis_Leave);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AutoSize = true;
            this.zephirLabel2.Location = new System.Drawing.Point(8, 18);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(90, 15);
            this.zephirLabel2.TabIndex = 25;
            this.zephirLabel2.Text = "Meldungen von";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucZeitVon
            // 
            this.ucZeitVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.ucZeitVon.Location = new System.Drawing.Point(104, 16);
            this.ucZeitVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucZeitVon.Name = "ucZeitVon";
            this.ucZeitVon.Size = new System.Drawing.Size(88, 21);
            this.ucZeitVon.TabIndex = 26;
            this.ucZeitVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.ucZeitVon.Uhrzeitmöglich = false;
            this.ucZeitVon.Leave += new System.EventHandler(this.ucZeitVon_Leave);
            // 
            // cbZeitNurLaufend
            // 
            this.cbZeitNurLaufend.AutoSize = true;
            this.cbZeitNurLaufend.Location = new System.Drawing.Point(432, 16);
            this.cbZeitNurLaufend.Name = "cbZeitNurLaufend";
            this.cbZeitNurLaufend.Size = new System.Drawing.Size(196, 19);
            this.cbZeitNurLaufend.TabIndex = 24;
            this.cbZeitNurLaufend.Text = "nur Zeiterfassungen ohne BDE";
            this.cbZeitNurLaufend.UseVisualStyleBackColor = true;
            this.cbZeitNurLaufend.Visible = false;
            this.cbZeitNurLaufend.CheckedChanged += new System.EventHandler(this.cbZeitNurLaufend_CheckedChanged);
            // 
            // cbZeitNurRüst
            // 
            this.cbZeitNurRüst.AutoSize = true;
            this.cbZeitNurRüst.Location = new System.Drawing.Point(232, 16);
            this.cbZeitNurRüst.Name = "cbZeitNurRüst";
            this.cbZeitNurRüst.Size = new System.Drawing.Size(105, 19);
            this.cbZeitNurRüst.TabIndex = 23;
            this.cbZeitNurRüst.Text = "nur Rüstzeiten";
            this.cbZeitNurRüst.UseVisualStyleBackColor = true;
            this.cbZeitNurRüst.Visible = false;
            this.cbZeitNurRüst.CheckedChanged += new System.EventHandler(this.cbZeitNurRüst_CheckedChanged);
            // 
            // cbZeitNurBearb
            // 
            this.cbZeitNurBearb.AutoSize = true;
            this.cbZeitNurBearb.Location = new System.Drawing.Point(8, 16);
            this.cbZeitNurBearb.Name = "cbZeitNurBearb";
            this.cbZeitNurBearb.Size = new System.Drawing.Size(153, 19);
            this.cbZeitNurBearb.TabIndex = 18;
            this.cbZeitNurBearb.Text = "nur Bearbeitungszeiten";
            this.cbZeitNurBearb.UseVisualStyleBackColor = true;
            this.cbZeitNurBearb.Visible = false;
            this.cbZeitNurBearb.CheckedChanged += new System.EventHandler(this.cbZeitNurBearb_CheckedChanged);
            // 
            // lvZeiterfassung
            // 
            this.lvZeiterfassung.AllowColumnReorder = true;
            this.lvZeiterfassung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvZeiterfassung.BackColor = System.Drawing.SystemColors.Window;
            this.lvZeiterfassung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFAP,
            this.chAGNr,
            this.chAGBez,
            this.chTA,
            this.chTAZE,
            this.chTSL,
            this.chTSLZE,
            this.chTSM,
            this.chTSMZE,
            this.chZE});
            this.lvZeiterfassung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZeiterfassung.FullRowSelect = true;
            this.lvZeiterfassung.GridLines = true;
            this.lvZeiterfassung.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvZeiterfassung.HideSelection = false;
            this.lvZeiterfassung.Location = new System.Drawing.Point(3, 40);
            this.lvZeiterfassung.Name = "lvZeiterfassung";
            this.lvZeiterfassung.Protected = false;
            this.lvZeiterfassung.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvZeiterfassung.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvZeiterfassung.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvZeiterfassung.RecoverText = "";
            this.lvZeiterfassung.Size = new System.Drawing.Size(946, 145);
            this.lvZeiterfassung.SpalteAnpassen = true;
            this.lvZeiterfassung.SpaltenGeschützt = new int[10];
            this.lvZeiterfassung.TabIndex = 14;
            this.lvZeiterfassung.UseCompatibleStateImageBehavior = false;
            this.lvZeiterfassung.View = System.Windows.Forms.View.Details;
            this.lvZeiterfassung.ItemActivate += new System.EventHandler(this.lvZeiterfassung_ItemActivate);
            // 
            // chFAP
            // 
            this.chFAP.Text = "Positionsnr.";
            this.chFAP.Width = 85;
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "Arbeitsgangnummer";
            this.chAGNr.Width = 140;
            // 
            // chAGBez
            // 
            this.chAGBez.Text = "AG-Bezeichnung";
            this.chAGBez.Width = 139;
            // 
            // chTA
            // 
            this.chTA.Text = "TS gesamt";
            this.chTA.Width = 155;
            // 
            // chTAZE
            // 
            this.chTAZE.Text = "TS ohne BDE";
            this.chTAZE.Width = 155;
            // 
            // chTSL
            // 
            this.chTSL.Text = "TWP Lohn gesamt";
            this.chTSL.Width = 155;
            // 
            // chTSLZE
            // 
            this.chTSLZE.Text = "TWP Lohn ohne BDE";
            this.chTSLZE.Width = 155;
            // 
            // chTSM
            // 
            this.chTSM.Text = "TMP Maschine";
            this.chTSM.Width = 155;
            // 
            // chTSMZE
            // 
            this.chTSMZE.Text = "TMP Maschine ohne BDE";
            this.chTSMZE.Width = 155;
            // 
            // chZE
            // 
            this.chZE.Text = "Zeiterfassung läuft";
            this.chZE.Width = 155;

            // 
            // FertigungsauftragZeiterfassungPanel
            // 
            this.Controls.Add(this.gbRahmen);
            this.Name = "FertigungsauftragZeiterfassungPanel";
            this.Size = new System.Drawing.Size(952, 188);
            this.gbRahmen.ResumeLayout(false);
            this.gbRahmen.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
