/*
 * Finds production orders in the fertigungsauftrag table that match up to three date filters, then
 * deletes them one at a time. Each checkbox unlocks its date picker and adds one OR branch to the
 * query built in suchQuery. Suchen runs that query, refills the aufträge list with ID and prefixed
 * number, and updates the count label and the delete button. The Validated handlers store the
 * picked date, pull it back to a fixed cutoff, and search again, using the validating flag to
 * ignore events raised while values are set in code. buOK_Click searches again, asks for
 * confirmation, then reloads and deletes each listed order and collects failures for a log window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Dialog zum Löschen alter Fertigungsaufträge.
    /// </summary>
    public class FertigungsaufträgeLöschenDlg : System.Windows.Forms.Form
    {
        #region - Eigene Klassen -
        /// <summary>
        /// Holds only what the delete loop needs per order: the database ID used to reload it, and
        /// the display number used in progress text and error lines.
        /// </summary>
        private class FAWrapper
        {
            // Attribute
            public int ID;
            public string Nummer;

            // Konstruktor

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="id"></param>
            /// <param name="nummer"></param>
            public FAWrapper(int id, string nummer)
            {
                this.ID     = id;
                this.Nummer = nummer;
            }
        }

        #endregion
        
        #region - Member -

        /// <summary>
        /// Last accepted date per picker; it is written back when a picker is cleared and compared
        /// against a new value in the Validated handlers.
        /// </summary>
        private DateTime dtEingesteuert;
        private DateTime dtDisponiert;
        private DateTime dtErstellt;
        /// <summary>
        /// True while dates are written in code, so the Validated handlers return at once instead
        /// of searching again; the constructor holds it true while it fills the pickers.
        /// </summary>
        private bool validating;

        /// <summary>
        /// Result of the last Suchen call; it is rebuilt from scratch on every search and walked in
        /// order by the delete loop.
        /// </summary>
        private List<FAWrapper> aufträge;

        #endregion

        #region - Controls -
        /// <summary>
        /// Each checkbox turns one branch of suchQuery on and makes its picker editable; the
        /// designer starts with only cbEingesteuert checked and only ucEingesteuert unprotected,
        /// matching that rule.
        /// </summary>
        private ZephirCheckBox cbDisponiert;
        private ZephirCheckBox cbEingesteuert;
        private ZephirCheckBox cbErstellt;

        private System.Windows.Forms.Label label;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDisponiert;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucEingesteuert;
		private WindowsControlLibrary.BaseControls.ZephirButton buOK;
		private WindowsControlLibrary.BaseControls.ZephirButton buCancel;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker ucErstellt;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// label7 shows the hit count written by Suchen.
        /// </summary>
        private System.Windows.Forms.Label label7;
        
		private System.ComponentModel.IContainer components = null;

        #endregion

        #region - Construction & Destruction -

        /// <summary>
        /// Konstruktor
        /// </summary>
		public FertigungsaufträgeLöschenDlg()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Without a current user the constructor stops here, with no translation, no order
            // list, no start dates and no search, since Suchen needs that user's database
            // connection.
            if (User.Current == null) return;

            // Sprache setzen
            Sprachtools.ControlÜbersetzen(this);

            // Members setzen
            this.validating = true;
            this.aufträge   = new List<FAWrapper>();

            // All three filters start at the same fixed cutoff, which is also the latest date the
            // Validated handlers accept.
            this.dtEingesteuert = new System.DateTime(2007, 12, 31);
            this.dtDisponiert   = new System.DateTime(2007, 12, 31);
            this.dtErstellt     = new System.DateTime(2007, 12, 31);

            // GUI ausfüllen
            this.ucEingesteuert.ZephirValue = new ZephirDate(this.dtEingesteuert);
            this.ucDisponiert.ZephirValue   = new ZephirDate(this.dtDisponiert);
            this.ucErstellt.ZephirValue     = new ZephirDate(this.dtErstellt);


            // Reset only after the pickers hold their start values, so Validated events caused by
            // that filling are ignored; the search that follows is the first one, since
            // InitializeComponent sets Checked before attaching the CheckedChanged handlers.
            this.validating = false;

            // Aufträge suchen
            this.Suchen();
		}

        #endregion

        #region - Properties -

        /// <summary>
        /// Property suchQuery
        /// </summary>
        private string suchQuery
        {
            get
            {
                // Starts with the always-false 1=0 so each enabled filter can be appended as an
                // "OR ..." branch; with no box checked the bracket stays false, no rows come back,
                // the label shows 0 and the delete button is disabled.
                string query = 
                    "SELECT f.* " +
                    "FROM fertigungsauftrag f " +
                    "WHERE (1=0 ";

                // Picker values go into the SQL through their ToString form inside quotes; a null
                // picker value makes the null-conditional yield null, which concatenates as an
                // empty literal.
                if (this.cbEingesteuert.Checked == true) query +=
                    "OR f.dateEingesteuert <= '" + this.ucEingesteuert.ZephirValue?.ToString() + "' ";

                if (this.cbErstellt.Checked == true) query +=
                    "OR f.dateAngelegt <= '" + this.ucErstellt.ZephirValue?.ToString() + "' ";

                // The cbDisponiert branch compares dateAngelegt, the same column as the cbErstellt
                // branch, and additionally requires eStatus above 1.
                if (this.cbDisponiert.Checked == true) query +=
                    "OR (f.dateAngelegt <= '" + this.ucDisponiert.ZephirValue?.ToString() + "' AND f.eStatus > 1)";

                // The status limit applies to every branch, so orders with eStatus 6 or higher are
                // never listed; with the first and third boxes checked the condition reads (1=0 OR
                // f.dateEingesteuert <= '…' OR (f.dateAngelegt <= '…' AND f.eStatus > 1)) AND
                // f.eStatus < 6.
                query += ") AND f.eStatus < 6 ORDER BY aAuftragNummer";

                // Rückgabe
                return query;
            }
        }
        #endregion

        #region - Methoden -

        #region private void Suchen()
        /// <summary>
        /// Suchen
        /// </summary>
        private void Suchen()
        {
            // Alte löschen
            this.aufträge.Clear();
            
            // Aufträge suchen
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(this.suchQuery))
            {
                // ProgressBar starten
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("lade Fertigungsaufträge..."));

                // The finally closes the progress bar even if reading throws; the reader itself is
                // closed by the surrounding using.
                try
                {
                    while (dr.Read() == true)
                    {
                        int id = dr.GetInt32("AuftragID");

                        // A failure while building one entry drops that row without a message, and
                        // reading continues with the next row.
                        try
                        {
                            // The prefix comes from eArt: 1 gives the Lagerauftrag abbreviation, 2
                            // the Unterauftrag one, and any other value keeps the Kundenauftrag
                            // default; for example, eArt 2 with order number 123 gives the
                            // Unterauftrag abbreviation followed by 123.
                            string nrStr = FertigungsauftragArt.Kundenauftrag.Kürzel;
                            if (dr.GetInt16("eArt") == 1)
                                nrStr = FertigungsauftragArt.Lagerauftrag.Kürzel;

                            if (dr.GetInt16("eArt") == 2)
                                nrStr = FertigungsauftragArt.Unterauftrag.Kürzel;

                            nrStr += dr.GetNullsafeString("aAuftragNummer");

                            FAWrapper fa = new FAWrapper(id, nrStr);

                            this.aufträge.Add(fa);
                        }
                        catch
                        {
                        }
                    }
                }

                finally
                {
                    // ProgressBar stoppen
                    ProgressDialogAsync.DisposeProgressbar();
                }
            }

            // Gefunden-Label
            this.label7.Text = this.aufträge.Count.ToString() + Sprachtools.Translate(" Fertigungsaufträge gefunden.");

            // Löschen-Button
            this.buOK.Enabled = this.aufträge.Count > 0;
        }

        #endregion

        #region - Events -

        #region private void cbEingesteuert_CheckedChanged(object sender, System.EventArgs e)
        /// <summary>
        /// cbEingesteuert_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbEingesteuert_CheckedChanged(object sender, System.EventArgs e)
        {
            // The picker is locked whenever its box is unchecked, and the search runs again
            // because the box adds or removes a query branch.
            this.ucEingesteuert.Protected = (this.cbEingesteuert.Checked == false);
            this.Suchen();
        }

        #endregion

        #region private void cbDisponiert_CheckedChanged(object sender, System.EventArgs e)
        /// <summary>
        /// cbDisponiert_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbDisponiert_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same pairing of lock state and new search as the other checkboxes, for the
            // cbDisponiert branch.
            this.ucDisponiert.Protected = (this.cbDisponiert.Checked == false);
            this.Suchen();
        }

        #region private void cbErstellt_CheckedChanged(object sender, System.EventArgs e)
        /// <summary>
        /// cbErstellt_CheckedChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbErstellt_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same pairing again, for the cbErstellt branch.
            this.ucErstellt.Protected = (this.cbErstellt.Checked == false);
            this.Suchen();
        }

        #endregion

        #endregion

        #region private void ucErstellt_Validated(object sender, System.EventArgs e)
        /// <summary>
        /// ucErstellt_Validated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucErstellt_Validated(object sender, System.EventArgs e)
        {
            // Returns while the flag is set, so the value writes below, and the search they lead
            // to, cannot re-enter this handler.
            if (this.validating == true) return;

            this.validating = true;

            // A cleared picker gets the last stored date back, so dtErstellt and the query never
            // hold a null date.
            if (this.ucErstellt.ZephirValue == null)
            {
                this.ucErstellt.ZephirValue = new ZephirDate(this.dtErstellt);
            }

            else if (this.ucErstellt.ZephirValue.Date != this.dtErstellt)
            {
                // Only a changed date is checked: a date later than the fixed cutoff is pulled
                // back to it, and earlier dates are kept.
                if (this.ucErstellt.ZephirValue.Date > new DateTime(2007, 12, 31))
                    this.ucErstellt.ZephirValue = new ZephirDate(new DateTime(2007, 12, 31));
            }

            // Member merken
            this.dtErstellt = this.ucErstellt.ZephirValue.Date;

            // Aufträge neu suchen
            this.Suchen();

            this.validating = false;
        }

        #endregion

        #region private void ucDisponiert_Validated(object sender, System.EventArgs e)
        /// <summary>
        /// ucDisponiert_Validated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucDisponiert_Validated(object sender, System.EventArgs e)
        {
            // Same sequence as ucErstellt_Validated, for the cbDisponiert date: restore on null,
            // pull back to the cutoff, store, search again.
            if (this.validating == true) return;

            this.validating = true;

            if (this.ucDisponiert.ZephirValue == null)
            {
                this.ucDisponiert.ZephirValue = new ZephirDate(this.dtDisponiert);
            }

            else if (this.ucDisponiert.ZephirValue.Date != this.dtDisponiert)
            {
                if (this.ucDisponiert.ZephirValue.Date > new DateTime(2007, 12, 31))
                    this.ucDisponiert.ZephirValue = new ZephirDate(new DateTime(2007, 12, 31));
            }

            // Member merken
            this.dtDisponiert = this.ucDisponiert.ZephirValue.Date;

            // Aufträge neu suchen
            this.Suchen();

            this.validating = false;
        }

        #endregion

        #region private void ucEingesteuert_Validated(object sender, System.EventArgs e)
        /// <summary>
        /// ucEingesteuert_Validated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ucEingesteuert_Validated(object sender, System.EventArgs e)
        {
            // Same sequence again, for the cbEingesteuert date.
            if (this.validating == true) return;

            this.validating = true;

            if (this.ucEingesteuert.ZephirValue == null)
            {
                this.ucEingesteuert.ZephirValue = new ZephirDate(this.dtEingesteuert);
            }

            else if (this.ucEingesteuert.ZephirValue.Date != this.dtEingesteuert)
            {
                if (this.ucEingesteuert.ZephirValue.Date > new DateTime(2007, 12, 31))
                    this.ucEingesteuert.ZephirValue = new ZephirDate(new DateTime(2007, 12, 31));
            }

            // Member merken
            this.dtEingesteuert = this.ucEingesteuert.ZephirValue.Date;

            // Aufträge neu suchen
            this.Suchen();

            this.validating = false;
        }

        #endregion

        #region private void buOK_Click(object sender, System.EventArgs e)
        /// <summary>
        /// buOK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buOK_Click(object sender, System.EventArgs e)
        {
            // Collects one "number: message" line per order whose reload or deletion threw.
            List<string> errors = new List<string>();

            // Searches again first, so the orders deleted match the filters as they stand now
            // rather than an older result.
            this.Suchen();

            // Reached when the fresh search finds nothing; no confirmation or progress window is
            // shown, only the notice.
            if (this.aufträge.Count == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Es gibt keine Fertigungsaufträge zu löschen."),
                    Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                this.Suchen();
                return;
            }

            // Sicherheitsabfrage
            
            if (MessageBox.Show(this, Sprachtools.Translate("Fertigungsaufträge, die Suchfilter entsprechen, unwiderruflich löschen?"),
                Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            

            // Progressbar anzeigen
            TimeProgress tp = new TimeProgress(true, true, false);
            tp.SetDescription(Sprachtools.Translate("Bitte warten..."));
            tp.SetDetailDescription("");
            // The range is one step longer than the list, and each loop pass increments once; for
            // example, 3 orders give a range of 0 to 4 with three increments.
            tp.SetRange(0, this.aufträge.Count + 1);
            tp.Show();

            // Gives the 1-based position of the current order for the detail text; it is
            // incremented before the abort check, so the second of 3 orders shows 2 of 3.
            int fa = 0;

            // Fertigungsaufträge löschen
            foreach (FAWrapper w in this.aufträge)
            {
                // Progressbar erhöhen
                try { tp.Increment(1); } catch { }
                
                fa++;

                // A cancel from the progress window stops before the next order; orders already
                // deleted stay deleted and their errors are still shown.
                if (tp.IsAborting) break;

                // Checks that the row still exists; an order gone since the search is skipped with
                // no error entry and no detail text.
                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT AuftragID FROM fertigungsauftrag WHERE AuftragID = " + w.ID))
                {
                    if (dr.Read() == false) continue;
                }

                tp.SetDetailDescription(Sprachtools.Translate(
                    "Lösche {0} - Fertigungsauftrag {1} von {2}", w.Nummer, fa, this.aufträge.Count));

                // Each order is reloaded by ID rather than taken from the search row, then deleted
                // through its own Delete call; any exception is recorded and the loop goes on with
                // the next order.
                try
                {
                    // FA neu holen
                    Fertigungsauftrag ferAuf = new Fertigungsauftrag(w.ID);

                    ferAuf.Delete(false);
                }

                catch (Exception fehl)
                {
                    errors.Add(w.Nummer + ": " + fehl.Message);
                }
            }

            // Progressbar schließen
            tp.Close();

            // Ggfs. Error-Log anzeigen
            if (errors.Count > 0)
            {
                // Builds one text from a translated heading plus one line per non-empty error,
                // then shows it modally in the log window.
                string errStr = Sprachtools.Translate("Folgende Fertigungsaufträge konnten nicht gelöscht werden:\r\n\r\n");

                foreach (string str in errors)
                {
                    if ((str != null) && (str != ""))
                    {
                        errStr += str + "\r\n";
                    }
                }

                using (EventLogWindow fenster = new EventLogWindow(errStr))
                {
                    fenster.ShowDialog(this);
                }
            }

            // Aufträge neu suchen
            this.Suchen();
        }
        #endregion

        #region private void buCancel_Click(object sender, System.EventArgs e)
        /// <summary>
        /// buCancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buCancel_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it; the Escape key takes the
            // same path.
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        /// <summary>
        /// ProcessCmdKey: Hier können wir festlegen, was bei bestimmten 
        /// Tastatureingaben passieren soll.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape goes through the cancel button, so both ways of closing behave alike.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Escape))
            {
                this.buCancel.PerformClick();
                return true;
            }

            else if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Hilfe))
            {
                // The configured help key is consumed here and does nothing else.
                return true;
            }

            else if (keyData == (Keys.Q | Keys.Control))
            {
                // Ctrl+Q calls the help toolkit with the PPS manual type, this form's name and a
                // fixed anchor name.
                HilfeToolkit.SprungMarkenTest(HandBuchTyp.PPS, this.Name, "AlteFertigungsaufträgeLöschen");
                return true;
            }

            // All other keys get the normal form handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #endregion

        #endregion

        #region - Zephir -

        #region protected override void Dispose( bool disposing )
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer components are disposed only on an explicit Dispose, not when called
            // from a finalizer.
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Vom Windows Form Designer generierter Code
        #region private void InitializeComponent()
        /// <summary>
        /// Vom Form-Designer benötigte Methode.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FertigungsaufträgeLöschenDlg));
            this.ucDisponiert = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.buOK = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buCancel = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.label = new System.Windows.Forms.Label();
            this.ucEingesteuert = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ucErstellt = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbErstellt = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbDisponiert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbEingesteuert = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ucDisponiert
            // 
            this.ucDisponiert.Location = new System.Drawing.Point(240, 32);
            this.ucDisponiert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucDisponiert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucDisponiert.Name = "ucDisponiert";
            this.ucDisponiert.Protected = true;
            this.ucDisponiert.Size = new System.Drawing.Size(88, 21);
            this.ucDisponiert.TabIndex = 5;
            this.ucDisponiert.TabStop = false;
            this.ucDisponiert.Validated += new System.EventHandler(this.ucDisponiert_Validated);
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.Location = new System.Drawing.Point(131, 128);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(176, 31);
            this.buOK.TabIndex = 9;
            this.buOK.Text = "Fertigungsaufträge löschen";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.buOK_Click);
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buCancel.Location = new System.Drawing.Point(315, 128);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(176, 31);
            this.buCancel.TabIndex = 10;
            this.buCancel.Text = "Schließen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(32, 36);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(193, 13);
            this.label.TabIndex = 2;
            this.label.Text = "Fertigungsaufträge löschen, die bis zum";
            // 
            // ucEingesteuert
            // 
            this.ucEingesteuert.Location = new System.Drawing.Point(240, 56);
            this.ucEingesteuert.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucEingesteuert.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucEingesteuert.Name = "ucEingesteuert";
            this.ucEingesteuert.Size = new System.Drawing.Size(88, 21);
            this.ucEingesteuert.TabIndex = 6;
            this.ucEingesteuert.Validated += new System.EventHandler(this.ucEingesteuert_Validated);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(193, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Fertigungsaufträge löschen, die bis zum";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(336, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(106, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "eingesteuert wurden.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(336, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "disponiert wurden.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(336, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(78, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "erstellt wurden.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(193, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Fertigungsaufträge löschen, die bis zum";
            // 
            // ucErstellt
            // 
            this.ucErstellt.Location = new System.Drawing.Point(240, 8);
            this.ucErstellt.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.ucErstellt.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.ucErstellt.Name = "ucErstellt";
            this.ucErstellt.Protected = true;
            this.ucErstellt.Size = new System.Drawing.Size(88, 21);
            this.ucErstellt.TabIndex = 4;
            this.ucErstellt.TabStop = false;
            this.ucErstellt.Validated += new System.EventHandler(this.ucErstellt_Validated);
            // 
            // cbErstellt
            // 
            this.cbErstellt.AutoSize = true;
            this.cbErstellt.Location = new System.Drawing.Point(8, 12);
            this.cbErstellt.Name = "cbErstellt";
            this.cbErstellt.Size = new System.Drawing.Size(15, 14);
            this.cbErstellt.TabIndex = 1;
            this.cbErstellt.UseVisualStyleBackColor = true;
            this.cbErstellt.CheckedChanged += new System.EventHandler(this.cbErstellt_CheckedChanged);
            // 
            // cbDisponiert
            // 
            this.cbDisponiert.AutoSize = true;
            this.cbDisponiert.Location = new System.Drawing.Point(8, 36);
            this.cbDisponiert.Name = "cbDisponiert";
            this.cbDisponiert.Size = new System.Drawing.Size(15, 14);
            this.cbDisponiert.TabIndex = 17;
            this.cbDisponiert.UseVisualStyleBackColor = true;
            this.cbDisponiert.CheckedChanged += new System.EventHandler(this.cbDisponiert_CheckedChanged);
            // 
            // cbEingesteuert
            // 
            this.cbEingesteuert.AutoSize = true;
            this.cbEingesteuert.Checked = true;
            this.cbEingesteuert.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEingesteuert.Location = new System.Drawing.Point(8, 60);
            this.cbEingesteuert.Name = "cbEingesteuert";
            this.cbEingesteuert.Size = new System.Drawing.Size(15, 14);
            this.cbEingesteuert.TabIndex = 18;
            this.cbEingesteuert.UseVisualStyleBackColor = true;
            this.cbEingesteuert.CheckedChanged += new System.EventHandler(this.cbEingesteuert_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 104);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(441, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Während des Löschens der Fertigungsaufträge sollte kein weiterer Benutzer eingelog" +
    "gt sein.";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(155, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "0 Fertigungsaufträge gefunden.";
            // 
            // FertigungsaufträgeLöschenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(496, 167);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cbEingesteuert);
            this.Controls.Add(this.cbDisponiert);
            this.Controls.Add(this.cbErstellt);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.ucErstellt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ucEingesteuert);
            this.Controls.Add(this.label);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.ucDisponiert);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FertigungsaufträgeLöschenDlg";
            this.Text = "Fertigungsauftäge löschen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion

        #endregion
    }
}
