/*
 * Lists the tax keys that are missing for the current chart of accounts and records them as hints
 * when the dialog closes. FehlendeSteuerschlüsselFinden checks each rate in
 * SKRAktualisierungFormular.steuersätze for a VAT key and an input-tax key, encoding each gap as
 * "rate;M" or "rate;V". listviewfüllen turns these strings into rows whose Tag holds the split
 * parts. Double-clicking a row or pressing Neu opens SteuerschlüsselDialog for it, then searches
 * again and rebuilds the list. schließen, called from OkButton_Click and on FormClosing, saves one
 * Hinweise per remaining gap unless a matching row already exists. Because fibuParam,
 * fehlendeSteuerschlüssel and dbConn are dereferenced without checks, they must be assigned before
 * these methods run.
 */
namespace FiBuModul.Sachkonto
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using DatabaseLibrary;

	using FiBuModul.FiBuEinrichtung;
	using FiBuModul.Steuerschlüssel;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.BaseControls.ListViewControl;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Belege;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;
	using System.ComponentModel;

    /// <summary>
    /// Beschreibung der Klasse SKRSteuerschlüsselEinfügeDlg.
    /// Funktion zum Einfügen fehlender Steuerschlüssel in die Datenbank
    /// </summary>
    public partial class SKRSteuerschlüsselEinfügeDlg : ZephirDialog
    {
        #region Felder

        /// <summary>
        /// Each entry has the form "rate;M" or "rate;V", as built by FehlendeSteuerschlüsselFinden.
        /// Both listviewfüllen and schließen iterate over it.
        /// </summary>
        private List<string> fehlendeSteuerschlüssel;

        /// <summary>
        /// A scratch hint that schließen fills in and Hinweiseeintragspeichern saves and then
        /// clears. It must not be null when Hinweiseeintragspeichern runs.
        /// </summary>
        private Hinweise aktuellerHinweis = null;

        /// <summary>
        /// Used only for the existence check before a hint is saved.
        /// </summary>
        private DB_Connection dbConn;

        /// <summary>
        /// Passed to SteuerschlüsselDialog when a missing key is created.
        /// </summary>
        private User user;

        /// <summary>
        /// Its SKR.ID is the chart number used in the count queries, the SKR column and the hint
        /// text.
        /// </summary>
        private FiBuParameter fibuParam;

        /// <summary>
        /// Holds the split parts of the entry being processed: [0] is the rate and [1] is the type
        /// letter.
        /// </summary>
        private string[] fehlenderSchlüssel;


        #endregion

        #region Windows-Steuerelement-Generierung (Desinger generated code)

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Shown or hidden together with the enabled state of buNeu, depending on the selection.
        /// </summary>
        private MenuItem miNeu;
        private ZephirTextBox tbHinweis;
        private ZephirListView lvSteuerschlüssel;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        private System.Windows.Forms.ColumnHeader chSteuerschlüsselart;
        private ZephirButton buNeu;
        private System.Windows.Forms.ColumnHeader chSKR;


        // <summary>
        // Bereinigt alle verwendeten Ressourcen.
        // </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // <summary>
        // Erforderliche Methode für die Designerunterstützung.
        // Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        // </summary>
        private void InitializeComponent ()
        {
            this.tbHinweis = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lvSteuerschlüssel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chSteuerschlüsselart = new System.Windows.Forms.ColumnHeader();
            this.chSKR = new System.Windows.Forms.ColumnHeader();
            this.buNeu = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(521, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(433, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.buNeu);
            this.buttonPanel.Location = new System.Drawing.Point(0, 589);
            this.buttonPanel.Size = new System.Drawing.Size(607, 40);
            this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buNeu, 0);
            // 
            // tbHinweis
            // 
            this.tbHinweis.AcceptsReturn = true;
            this.tbHinweis.AcceptsTab = true;
            this.tbHinweis.BackColor = System.Drawing.Color.Beige;
            this.tbHinweis.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbHinweis.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbHinweis.Location = new System.Drawing.Point(0, 0);
            this.tbHinweis.MaxLength = 65000;
            this.tbHinweis.Multiline = true;
            this.tbHinweis.Name = "tbHinweis";
            this.tbHinweis.Protected = true;
            this.tbHinweis.ReadOnly = true;
            this.tbHinweis.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbHinweis.Size = new System.Drawing.Size(607, 68);
            this.tbHinweis.TabForwardHandling = false;
            this.tbHinweis.TabIndex = 1001;
            this.tbHinweis.TabStop = false;
            // 
            // lvSteuerschlüssel
            // 
            this.lvSteuerschlüssel.AllowColumnReorder = true;
            this.lvSteuerschlüssel.BackColor = System.Drawing.SystemColors.Window;
            this.lvSteuerschlüssel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chSteuersatz,
            this.chSteuerschlüsselart,
            this.chSKR});
            this.lvSteuerschlüssel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSteuerschlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSteuerschlüssel.FullRowSelect = true;
            this.lvSteuerschlüssel.GridLines = true;
            this.lvSteuerschlüssel.HideSelection = false;
            this.lvSteuerschlüssel.Location = new System.Drawing.Point(0, 68);
            this.lvSteuerschlüssel.Name = "lvSteuerschlüssel";
            this.lvSteuerschlüssel.Protected = false;
            this.lvSteuerschlüssel.Size = new System.Drawing.Size(607, 521);
            this.lvSteuerschlüssel.SpalteAnpassen = true;
            this.lvSteuerschlüssel.SpaltenGeschützt = new int[4];
            this.lvSteuerschlüssel.TabIndex = 1002;
            this.lvSteuerschlüssel.UseCompatibleStateImageBehavior = false;
            this.lvSteuerschlüssel.View = System.Windows.Forms.View.Details;
            this.lvSteuerschlüssel.SelectedIndexChanged += new System.EventHandler(this.lvSteuerschlüssel_SelectedIndexChanged);
            // Double-clicking a row and clicking buNeu share one handler, so both open the same
            // dialog.
            this.lvSteuerschlüssel.DoubleClick += new System.EventHandler(this.lvSteuerschlüssel_DoubleClick);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Steuersatz";
            this.chSteuersatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chSteuersatz.Width = 195;
            // 
            // chSteuerschlüsselart
            // 
            this.chSteuerschlüsselart.Text = "Steuerschlüsselart";
            this.chSteuerschlüsselart.Width = 259;
            // 
            // chSKR
            // 
            this.chSKR.Text = "SKR";
            // 
            // buNeu
            // 
            this.buNeu.Location = new System.Drawing.Point(275, 8);
            this.buNeu.Name = "buNeu";
            this.buNeu.Size = new System.Drawing.Size(75, 23);
            this.buNeu.TabIndex = 503;
            this.buNeu.Text = "Neu";
            this.buNeu.UseVisualStyleBackColor = true;
            // The Neu button reuses the double-click handler rather than having its own.
            this.buNeu.Click += new System.EventHandler(this.lvSteuerschlüssel_DoubleClick);
            // 
            // SKRSteuerschlüsselEinfügeDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 629);
            this.Controls.Add(this.lvSteuerschlüssel);
            this.Controls.Add(this.tbHinweis);
            this.Name = "SKRSteuerschlüsselEinfügeDlg";
            this.Text = "Fehlende Steuerschlüssel";
            // Closing the form by any route runs schließen, so the remaining gaps are stored as
            // hints.
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SKRSteuerschlüsselEinfügeDlg_FormClosing);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.tbHinweis, 0);
            // The list view is moved to the front last, so it docks after the top text box and the
            // button panel and fills the space between them.
            this.Controls.SetChildIndex(this.lvSteuerschlüssel, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// The three parameters are used only in the existence query. The stored data comes from
        /// aktuellerHinweis, which is cleared afterwards whether or not anything was saved.
        /// </summary>
        private void Hinweiseeintragspeichern (string Name, string Erklärung, int ID)
        {

            // Name and erklaerung are matched as double-quoted literals and skraktualisierungid as
            // a number. Saving happens only when getSingleRow returns null.
            if (this.dbConn.getSingleRow("SELECT * FROM skraktualisierung_hinweise WHERE name = \"" + Name + "\" " +
               "AND erklaerung = \"" + Erklärung + "\" AND  skraktualisierungid =" + ID) == null)
            {
                this.aktuellerHinweis.Speichern();
            }
            this.aktuellerHinweis = null;
        }

        /// <summary>
        /// Füllt die Liste mit den fehlenden Steuerschlüsseln
        /// </summary>
        private void listviewfüllen ()
        {
            // The running number for the Nr. column starts at 1 for each rebuild.
            int i = 1;
            List<ListViewItem> lvi = new List<ListViewItem>();
            this.lvSteuerschlüssel.Items.Clear();
            this.fehlenderSchlüssel = null;

            foreach (string fs in this.fehlendeSteuerschlüssel)
            {

                ListViewItem NeuesListviewelement = new ListViewItem(new string[this.lvSteuerschlüssel.Columns.Count]);
                // For example, "19;M" splits into ["19","M"]. Empty parts are dropped, so index
                // [1] below needs both parts to be present.
                this.fehlenderSchlüssel = fs.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                // The Tag keeps the split array so that the double-click handler can read the rate
                // and type without parsing again.
                NeuesListviewelement.Tag = this.fehlenderSchlüssel;
                NeuesListviewelement.SubItems[chNr.Index].Text = i.ToString();
                NeuesListviewelement.SubItems[chSteuersatz.Index].Text = this.fehlenderSchlüssel[0];

                // Any letter other than "M" is shown as Vorsteuer. The search method produces only
                // "M" or "V".
                if (this.fehlenderSchlüssel[1] == "M")
                {
                    NeuesListviewelement.SubItems[chSteuerschlüsselart.Index].Text = Sprachtools.Translate("Mehrwertsteuer");
                }
                else
                {
                    NeuesListviewelement.SubItems[chSteuerschlüsselart.Index].Text = Sprachtools.Translate("Vorsteuer");
                }

                // Every row shows the same chart number, because all entries come from one chart.
                NeuesListviewelement.SubItems[chSKR.Index].Text = this.fibuParam.SKR.ID.ToString();

                lvi.Add(NeuesListviewelement);
                i++;
            }

            // Rows are inserted in one call and then sorted by the list view's current sort.
            this.lvSteuerschlüssel.Items.AddRange(lvi.ToArray());
            this.lvSteuerschlüssel.SortBy();

            this.fehlenderSchlüssel = null;
        }

        /// <summary>
        /// Creates one hint for each entry still in fehlendeSteuerschlüssel and passes it to the
        /// save check. If the list is empty, nothing is saved.
        /// </summary>
        public void schließen ()
        {
            foreach (string fs in this.fehlendeSteuerschlüssel)
            {
                this.fehlenderSchlüssel = fs.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                this.aktuellerHinweis = new Hinweise();
                // Every hint gets the same name, so only the explanation tells one hint from
                // another.
                this.aktuellerHinweis.name = Sprachtools.Translate("Steuerschlüssel");

                if (this.fehlenderSchlüssel[1] == "M")
                {
                    // The explanation starts with the rate, followed by the translated text. For
                    // example, "19" gives "19% Mehrwertsteuer fehlt für SKR …". The number
                    // inserted is the chart id shown in the list.
                    this.aktuellerHinweis.erklärung = this.fehlenderSchlüssel[0] + Sprachtools.Translate("% Mehrwertsteuer fehlt für SKR {0}", this.fibuParam.SKR.ID.ToString());
                }
                else
                {
                    // For a rate of "7" this gives "7" followed by "% Vorsteuer fehlt für SKR" and
                    // the chart id.
                    this.aktuellerHinweis.erklärung = this.fehlenderSchlüssel[0] + Sprachtools.Translate("% Vorsteuer fehlt für SKR {0}", this.fibuParam.SKR.ID.ToString());
                }
                // The existence check is always run with 0 as the update id.
                this.Hinweiseeintragspeichern
                   (this.aktuellerHinweis.name, this.aktuellerHinweis.erklärung, 0);

            }

            this.fehlenderSchlüssel = null;
        }

        /// <summary>
        /// Die Steuerschlüssel die bei den Standardimports verwendet, aber nicht angelegt wurden
        /// Diese auf der Hinweisseite anzeigen lassen
        /// und für alle SKR anlegen
        /// </summary>
        public static List<string> FehlendeSteuerschlüsselFinden (FiBuParameter FibuParam)
        {
            // Whatever was added before an exception is returned, so the result may be partial or
            // empty.
            List<string> result = new List<string>();
            try
            {
                // Two count queries are run per rate, one for each key type. For example, if rate
                // 19 already has a VAT key but no input-tax key, only "19;V" is added.
                foreach (string steuersatz in SKRAktualisierungFormular.steuersätze)
                {
                    // gettext returns the count as text and int.Parse converts it. A parse failure
                    // falls through to the catch. The enum cast supplies the numeric value stored
                    // in eSchluesselart.
                    if (int.Parse(User.Current.Datenbankverbindung.gettext("SELECT Count(*) FROM steuerschluessel " +
                            "WHERE fpsteuersatz = " + steuersatz + " AND eSchluesselart =" + (int)SchlüsselArt.Mehrwertsteuer + " AND SKRNummer = " +
                            FibuParam.SKR.ID)) == 0)
                    {
                        result.Add(steuersatz + ";M");
                    }
                    if (int.Parse(User.Current.Datenbankverbindung.gettext("SELECT Count(*) FROM steuerschluessel " +
                              "WHERE fpsteuersatz = " + steuersatz + " AND eSchluesselart =" + (int)SchlüsselArt.Vorsteuer + " AND SKRNummer = " +
                              FibuParam.SKR.ID)) == 0)
                    {
                        result.Add(steuersatz + ";V");
                    }
                }
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
            return result;

        }

        private void lvSteuerschlüssel_DoubleClick (object sender, EventArgs e)
        {
            // The handler acts only when exactly one row is selected. With several rows selected
            // it does nothing, even though buNeu is enabled.
            if (this.lvSteuerschlüssel.SelectedItems.Count == 1)
            {
                this.fehlenderSchlüssel = (string[])this.lvSteuerschlüssel.SelectedItems[0].Tag;
                // The dialog receives the rate with a comma as the decimal separator, so "7.5"
                // becomes "7,5".
                string Steuersatz = this.fehlenderSchlüssel[0].Replace(".", ",");
                // The type letter and the rate preselect the key that the user is about to create.
                using (SteuerschlüsselDialog SKRSKDlg = new SteuerschlüsselDialog(this.user, this.fehlenderSchlüssel[1], Steuersatz))
                {
                    SKRSKDlg.ShowDialog(this);
                    this.fehlenderSchlüssel = null;
                    // After the dialog closes, whatever its result, the gaps are searched again so
                    // that keys created in the dialog drop out of the rebuilt list.
                    this.fehlendeSteuerschlüssel = FehlendeSteuerschlüsselFinden(this.fibuParam);
                    listviewfüllen();
                }
            }
        }


        private void lvSteuerschlüssel_SelectedIndexChanged (object sender, EventArgs e)
        {
            // Any selection enables the Neu command. The handler itself still requires exactly one
            // selected row.
            if (this.lvSteuerschlüssel.SelectedItems.Count > 0)
            {
                this.buNeu.Enabled = true;
                this.miNeu.Visible = true;
            }
            else
            {
                this.buNeu.Enabled = false;
                this.miNeu.Visible = false;
            }
        }

        protected void OkButton_Click (object sender, EventArgs e)
        {
            // Saves the hints for the remaining gaps. Closing the form runs the same method again
            // through FormClosing.
            this.schließen();
        }

        private void SKRSteuerschlüsselEinfügeDlg_FormClosing (object sender,
            FormClosingEventArgs e)
        {
            // This also runs when the dialog is cancelled, so the hints are written on every
            // close.
            this.schließen();
        }
    }
}
