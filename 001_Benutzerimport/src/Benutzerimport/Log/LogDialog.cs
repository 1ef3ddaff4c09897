/*
 * Shows a log file read-only: the constructor loads a LogFile from the given path and lists one
 * row per entry (import type, start time) in lvArten, and selecting a row fills the detail text
 * boxes and the lvFehler message list for that entry. Detail lookup assumes row positions in
 * lvArten match positions in LogEinträge, so rows are added in entry order and never sorted or
 * removed. The editing toolbar buttons are removed, and the Datensatz property returns null.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary.Base;

using CallaTia;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;

namespace Benutzerimport.Log {
    #region Zephir Vereinbarungen
    public partial class LogDialog : ZephirBaseForm
    #endregion
    {
        //Log-File
        private LogFile logfile;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbArt;
        private System.Windows.Forms.TabControl tpLog;
        private System.Windows.Forms.TabPage tp_Log;
        private System.Windows.Forms.GroupBox gbAllgemein;
        private System.Windows.Forms.GroupBox gbUebersicht;
        private System.Windows.Forms.ColumnHeader chArt;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chMeldung;
        private System.Windows.Forms.ColumnHeader chDatensatznummer;
        private System.Windows.Forms.ColumnHeader chFeld;
        private System.Windows.Forms.ColumnHeader chWert;
        private System.Windows.Forms.ColumnHeader chFunktion;
        private System.Windows.Forms.ColumnHeader chStart;
        private System.Windows.Forms.ColumnHeader chWo;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvArten;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMandant;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbStartzeit;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbTyp;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDatei;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbFehl;
        private Label label5;
        private ZephirTextBox lbPfad;
        private ZephirListView lvFehler;

        /// <summary>
        /// InitializeComponent must run first, because every later step writes to controls it
        /// creates.
        /// </summary>
        public LogDialog(string logpfad) : base(User.Current, LizenzTyp.ASCOMPROB, "43") {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            #region Zephir Vereinbarungen
            InitZephirBaseClass(null, null, false);
            #endregion

            // Removing these buttons leaves the form with no editing actions for the displayed
            // log.
            toolBar.Buttons.Remove(buBearbeiten);
            toolBar.Buttons.Remove(buNeu);
            toolBar.Buttons.Remove(buSpeichern);
            toolBar.Buttons.Remove(buVerwerfen);
            toolBar.Buttons.Remove(buLöschen);

            // The LogFile must exist before LogEinträgeAnzeigen, which reads its LogEinträge.
            logfile = new LogFile(logpfad);

            #region Kopfzeile ausfüllen
            lbPfad.Text = logpfad;
            #endregion

            LogEinträgeAnzeigen();
            if (this.lvArten.Items.Count > 0) {
                this.lvArten.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Adds one row per entry in index order, so row i stands for LogEinträge[i]. The rows are
        /// collected with AddOptimiert and shown together by one ShowAddedListViewItems call after
        /// the loop. Item 0 is focused as well as selected because the selection handler reads
        /// FocusedItem.
        /// </summary>
        private void LogEinträgeAnzeigen() {

            for (int i = 0; i < this.logfile.LogEinträge.Count; i++) {
                LogEintrag le = (LogEintrag)this.logfile.LogEinträge[i];
                ListViewItem item = new ListViewItem(new string[] {le.Importtyp, le.Startzeit});
                this.lvArten.Items.AddOptimiert(item);
                
            }
            lvArten.Items.ShowAddedListViewItems();
            if (this.lvArten.Items.Count > 0) {
                this.lvArten.Items[0].Focused = true;
                this.lvArten.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Runs only when an item is both focused and selected. The focused item's index, not the
        /// selected item, picks the entry: focusing the third row (index 2) shows LogEinträge[2].
        /// Without a focused item or a selection, the details and messages are cleared, but a
        /// focused index of -1 changes nothing.
        /// </summary>
        private void lvArten_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lvArten.FocusedItem != null && lvArten.SelectedItems.Count > 0) {
                if (lvArten.FocusedItem.Index != -1) {
                    LogEintrag le = (LogEintrag)this.logfile.LogEinträge[lvArten.FocusedItem.Index];

                    this.tbDatei.Text = le.Transferdatei;
                    // The Fehler box shows the number of messages, e.g. "3" for an entry holding
                    // three LogMeldung objects.
                    this.tbFehl.Text = le.LogMeldung.Count.ToString();
                    this.tbMandant.Text = le.Mandant;
                    this.tbStartzeit.Text = le.Startzeit;
                    this.tbTyp.Text = le.Importtyp;
                    this.lvFehler.Items.Clear();

                    // With exactly three columns the values are placed by position as Status, Wo,
                    // Fehlermeldung. Any other column count takes the else branch.
                    if (lvFehler.Columns.Count == 3) {
                        foreach (LogMeldung lm in le.LogMeldung) {
                            lvFehler.Items.AddOptimiert(new ListViewItem(new string[] {lm.Status, lm.Wo, lm.Fehlermeldung}));                        
                        }
                    }
                    else {
                        for (int i = 0; i < le.LogMeldung.Count; i++) {
                            LogMeldung lm = (LogMeldung)le.LogMeldung[i];
                            // The string array has one element per column, so every header Index
                            // used below refers to an existing subitem. Each value is written into
                            // its column by that header's Index.
                            ListViewItem item = new ListViewItem(new string[lvFehler.Columns.Count]);
                            this.lvFehler.Items.AddOptimiert(item);
                            item.SubItems[this.chStatus.Index].Text = lm.Status;
                            item.SubItems[this.chWo.Index].Text = lm.Wo;
                            item.SubItems[this.chMeldung.Index].Text = lm.Fehlermeldung;
                        }
                    }
                    lvFehler.Items.ShowAddedListViewItems();
                    return;
                }
            }
            else {
                // With no focused item or selection, the text boxes and the message list are
                // emptied, so no previous entry's details remain visible.
                this.lvFehler.Items.Clear();
                tbDatei.Text = "".Translate();
                tbFehl.Text = "".Translate();
                tbMandant.Text = "".Translate();
                tbStartzeit.Text = "".Translate();
                tbTyp.Text = "".Translate();
            }
        }

        /// <summary>
        /// Adds nothing and passes every click to the base form.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e) {
            base.OnToolbarButtonClick(e);
        }
        #region Datensatz-Properties

        /// <summary>
        /// Returns null because the dialog has no record to edit.
        /// </summary>
        protected override IDatensatz Datensatz {
            get {
                return null;
            }
        }


        #region Zephir Vereinbarungen
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only an explicit dispose releases the designer container. A finalizer call
            // (disposing false) goes straight to the base.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
