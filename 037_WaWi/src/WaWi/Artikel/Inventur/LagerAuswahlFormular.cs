/*
 * Shows the storage places that hold one article variant, with the quantity at each, and lets the
 * user pick one of them. The three-argument constructor runs LagerSuchen. LagerSuchen reads the
 * variant's lagervariante rows into searchResults. ErmittleLagerDaten then resolves each row's
 * place, area and location through LagerManager. ErmittleLagerplätze adds up the
 * Lagereinzelobjekte quantities per place in lagerplätze. Each lagerplätze entry becomes one row
 * in lvLagerauswahl, and rows already in the caller's selection list are greyed and flagged.
 * Closing with OK copies the selected row's object into AktLagervariante, and the close is
 * cancelled if that row is flagged.
 */
using System.Data;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;



namespace WaWi.Artikel.Inventur
{
    /// <summary>
    /// Zusammenfassung für LagerAuswahlFormular.
    /// </summary>
    public class LagerAuswahlFormular : ZephirDialog
    {
        private IContainer components = null;

        // User information used across all classes
        protected DB_Connection dbConn;
        /// <summary>
        /// Set only by the User constructor, and only when a current user exists; it is also the
        /// source of dbConn.
        /// </summary>
        protected WindowsControlLibrary.Benutzerverwaltung.User user;


        /// <summary>
        /// Holds ListViewItems whose Tag is an UmlagerungLagervariante. It is first filled with one
        /// hidden item per lagervariante row, and after ErmittleLagerDaten the displayed rows are
        /// appended to it.
        /// </summary>
        IList searchResults = new ArrayList();
        /// <summary>
        /// Null until OnClosing takes the selected row's tag while the DialogResult is OK.
        /// </summary>
        UmlagerungLagervariante aktLagervariante;
        /// <summary>
        /// Keyed by storage place ID, so several stock rows for the same place end up as one list
        /// row holding the quantities of that place's objects.
        /// </summary>
        System.Collections.Generic.Dictionary<int, UmlagerungLagervariante> lagerplätze = new System.Collections.Generic.Dictionary<int, UmlagerungLagervariante>();

        /// <summary>
        /// Only builds the controls. No user or connection is set here, so this form cannot search
        /// on its own.
        /// </summary>
        public LagerAuswahlFormular() : base()
        {
            InitializeComponent();
            if (User.Current == null)
                return;
        }

        /// <summary>
        /// When no current user exists, dbConn stays null. Any later query through it would then
        /// fail.
        /// </summary>
        public LagerAuswahlFormular(WindowsControlLibrary.Benutzerverwaltung.User User) : this()
        {
            if (User.Current == null)
                return;

            user = User;
            dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// The caller's list whose item tags are ZuordnungLagerbuchungselektion entries. Ausgewählt
        /// compares against it, so it must be non-null before LagerSuchen runs.
        /// </summary>
        private ListView selektion;
        /// <summary>
        /// Runs the search during construction, so the list is filled, or a message box is shown,
        /// before the dialog appears.
        /// </summary>
        public LagerAuswahlFormular(WindowsControlLibrary.Benutzerverwaltung.User User, WaWi.Artikel.Artikelstamm.Artikel Variante, ListView LV) : this(User)
        {
            if (User.Current == null)
                return;

            selektion = LV;
            LagerSuchen(Variante);

        }

        /// <summary>
        /// Die Property gibt den aktuell ausgewählten Lagervariante zurück.
        /// </summary>
        public UmlagerungLagervariante AktLagervariante
        {
            get { return aktLagervariante; }
        }

        /// <summary>
        /// Returns true as soon as one item in selektion has a non-null tag with the same variant
        /// and the same source location, area and place IDs as LV. Items with a null tag are
        /// skipped. Every tag must be null or a ZuordnungLagerbuchungselektion, or the cast throws.
        /// </summary>
        private bool Ausgewählt(UmlagerungLagervariante LV)
        {
            foreach (ListViewItem LVI
                in selektion.Items)
            {
                ZuordnungLagerbuchungselektion ZLE = (ZuordnungLagerbuchungselektion)LVI.Tag;

                if (ZLE != null &&
                    ZLE.artikelID == LV.varianteID &&
                    ZLE.ausgangsLagerOrtID == LV.lagerortID &&
                    ZLE.ausgangsLOBereichID == LV.lagerbereichID &&
                    ZLE.ausgangsLOPlatzID == LV.lagerplatzID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For each search result, looks up the LagerPlatz by ID and walks up to its area and
        /// location. It writes their names and IDs into the tagged object and then passes that
        /// object to ErmittleLagerplätze. GetLagerPlatz must return a place with an area and a
        /// location, or the property walk throws.
        /// </summary>
        private void ErmittleLagerDaten()
        {

            foreach (ListViewItem LVI
                in searchResults)
            {
                UmlagerungLagervariante UMLV = (UmlagerungLagervariante)LVI.Tag;

                // Lagerplatzobjekte ermitteln
                WaWi.Artikel.Lagerverwaltung.LagerPlatz tempLP = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(UMLV.lagerplatzID);
                WaWi.Artikel.Lagerverwaltung.LagerBereich tempLB = tempLP.LagerBereich;
                WaWi.Artikel.Lagerverwaltung.Lager tempL = tempLB.Lager;

                // Bezeichnungen laden
                UMLV.lagerort = tempL.Bezeichnung;
                UMLV.lagerbereich = tempLB.Bezeichnung;
                UMLV.lagerplatz = tempLP.Bezeichnung;

                // IDs laden
                UMLV.lagerortID = tempL.ID;
                UMLV.lagerbereichID = tempLB.ID;
                UMLV.lagerplatzID = tempLP.ID;

                ErmittleLagerplätze(UMLV);
            }

        }

        /// <summary>
        /// Returns at once for a place that is already in lagerplätze, so a second lagervariante
        /// row for the same place adds nothing. The query reads the Lagereinzelobjekte rows for
        /// this variant at this place that have no fapid. The first row's fpMenge is stored, and
        /// each later row is added to it. For example, rows of 3 and 5 give one entry with menge 8.
        /// A query with no rows adds no entry, so that place gets no list row.
        /// </summary>
        public void ErmittleLagerplätze(UmlagerungLagervariante LV)
        {
            // Lagerplätze holen
            if (lagerplätze.ContainsKey(LV.lagerplatzID))
                return;
            try
            {
                using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT leo.LagerplatzID,lp.aBez,leo.fpMenge FROM LagerVariante lv JOIN Lagereinzelobjekte leo ON leo.VariantenID=lv.VariantenID AND leo.fapid IS NULL JOIN LagerPlatz lp ON lp.LagerplatzID=leo.LagerplatzID AND lp.LagerplatzID=lv.LagerplatzID WHERE lv.LagerVarianteID=" + LV.lagervarianteID))
                {
                    while (reader.Read())
                    {
                        UmlagerungLagervariante tmpLV = new UmlagerungLagervariante();
                        tmpLV = LV;
                        tmpLV.lagerplatz = reader.GetString("aBez");
                        tmpLV.lagerplatzID = reader.GetInt32("LagerplatzID");

                        if (!lagerplätze.ContainsKey(tmpLV.lagerplatzID))
                        {
                            tmpLV.menge = reader.GetDecimal("fpMenge");
                            lagerplätze.Add(tmpLV.lagerplatzID, tmpLV);
                        }
                        else
                        {
                            tmpLV = lagerplätze[tmpLV.lagerplatzID];
                            tmpLV.menge += reader.GetDecimal("fpMenge");
                            lagerplätze.Remove(tmpLV.lagerplatzID);
                            lagerplätze.Add(tmpLV.lagerplatzID, tmpLV);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while querying or reading is turned into one translated
                // ApplicationException. The caught exception is not attached.
                throw new ApplicationException(Sprachtools.Translate("Es wurde kein Lagerplatz zu den angegebenen Parametern gefunden."));
            }
        }

        private void LagerSuchen(WaWi.Artikel.Artikelstamm.Artikel Variante)
        {
            // Reads every lagervariante row of the variant, with its stock, and disposes the
            // reader in the finally block.
            IDataReaderEx reader = dbConn.getResultReaderEx("SELECT LagervarianteID,LagerplatzID,fpBestand "
                + " FROM lagervariante"
                + " WHERE VariantenID = " + Variante.VariantenID);
            try
            {
                while (reader.Read())
                {
                    // The item has one empty text per column but is never shown. It only carries
                    // the tag that ErmittleLagerDaten reads.
                    ListViewItem item = new ListViewItem(new string[lvLagerauswahl.Columns.Count]);
                    UmlagerungLagervariante tempLagervar = new UmlagerungLagervariante();

                    // IDs laden
                    tempLagervar.lagervarianteID = reader.GetInt32("LagervarianteID");
                    tempLagervar.lagerplatzID = reader.GetInt32("LagerplatzID");

                    // Bestand laden
                    tempLagervar.menge = reader.GetDecimal("fpBestand");

                    // Varianten ID laden
                    tempLagervar.varianteID = Variante.VariantenID;

                    item.Tag = tempLagervar;
                    searchResults.Add(item);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }

            // Ausgabe in die Listbox
            if (searchResults.Count > 0)
            {
                // Set true once lagervariante rows exist. It is reset to false below if no place
                // received Lagereinzelobjekte quantities. With no rows at all it keeps its
                // previous value.
                lagervorhanden = true;

                ErmittleLagerDaten();

                if (lagerplätze.Count != 0)
                {
                    foreach (UmlagerungLagervariante tmpLagervar in lagerplätze.Values)
                    {
                        UmlagerungLagervariante tempLagervar = tmpLagervar;
                        ListViewItem listItem = new ListViewItem(new string[lvLagerauswahl.Columns.Count]);

                        // Lager
                        listItem.SubItems[chAusgangsLagerort.Index].Text = tmpLagervar.lagerort;

                        // LagerBereich
                        listItem.SubItems[chAusgangLagerbereich.Index].Text = tmpLagervar.lagerbereich;

                        // Lagerplatz
                        listItem.SubItems[chAusgangsLagerplatz.Index].Text = tmpLagervar.lagerplatz;

                        // Bestand
                        listItem.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(tmpLagervar.menge);

                        // A place the caller already selected stays in the list but is greyed. Its
                        // flag makes OnClosing refuse it.
                        if (Ausgewählt(tmpLagervar))
                        {
                            listItem.BackColor = Color.DarkGray;
                            tempLagervar.ausgewählt = true;
                        }
                        else
                        {
                            tempLagervar.ausgewählt = false;
                        }

                        listItem.Tag = tempLagervar;
                        searchResults.Add(listItem);

                        lvLagerauswahl.Items.Add(listItem);
                    }

                    // Items is non-empty here, because each lagerplätze entry added one item.
                    // Pre-selecting the first row lets activation pick it at once.
                    lvLagerauswahl.Items[0].Selected = true;
                    lvLagerauswahl.Select();
                }
                else
                {
                    lagervorhanden = false;
                    MessageBox.Show(this, Sprachtools.Translate("Der angegebene Artikel ist in keinem Lager vorhanden!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                // The same text as the warning above, shown with the Asterisk icon when the
                // variant has no lagervariante rows at all.
                MessageBox.Show(this, Sprachtools.Translate("Der angegebene Artikel ist in keinem Lager vorhanden!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLagerauswahl;

        /// <summary>
        /// Activating a row, for example by double-click or Enter, closes the dialog with OK, which
        /// goes through OnClosing.
        /// </summary>
        private void lvLagerauswahl_ItemActivate(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// With OK, the first selected row's tag becomes aktLagervariante. With no row selected,
        /// the previous value is kept. If that object is flagged as already selected, a message is
        /// shown and e.Cancel keeps the dialog open. Other results close without checks.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                if (lvLagerauswahl.SelectedItems.Count > 0)
                {
                    aktLagervariante = (UmlagerungLagervariante)lvLagerauswahl.SelectedItems[0].Tag;
                }

                if (aktLagervariante.ausgewählt)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der Artikel aus diesem Lager befindet sich bereits in der Auswahl!"), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                    return;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvLagerauswahl = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAusgangsLagerort = new System.Windows.Forms.ColumnHeader();
            this.chAusgangLagerbereich = new System.Windows.Forms.ColumnHeader();
            this.chAusgangsLagerplatz = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvLagerauswahl
            // 
            this.lvLagerauswahl.AllowColumnReorder = true;
            this.lvLagerauswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLagerauswahl.BackColor = System.Drawing.SystemColors.Window;
            this.lvLagerauswahl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAusgangsLagerort,
            this.chAusgangLagerbereich,
            this.chAusgangsLagerplatz,
            this.chMenge});
            this.lvLagerauswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLagerauswahl.FullRowSelect = true;
            this.lvLagerauswahl.GridLines = true;
            this.lvLagerauswahl.HideSelection = false;
            this.lvLagerauswahl.Location = new System.Drawing.Point(8, 8);
            this.lvLagerauswahl.Name = "lvLagerauswahl";
            this.lvLagerauswahl.Protected = false;
            this.lvLagerauswahl.Size = new System.Drawing.Size(544, 413);
            this.lvLagerauswahl.TabIndex = 13;
            this.lvLagerauswahl.UseCompatibleStateImageBehavior = false;
            this.lvLagerauswahl.View = System.Windows.Forms.View.Details;
            this.lvLagerauswahl.ItemActivate += new System.EventHandler(this.lvLagerauswahl_ItemActivate);
            // 
            // chAusgangsLagerort
            // 
            this.chAusgangsLagerort.Text = "Ausgangslagerort";
            this.chAusgangsLagerort.Width = 136;
            // 
            // chAusgangLagerbereich
            // 
            this.chAusgangLagerbereich.Text = "Ausganglagerbereich";
            this.chAusgangLagerbereich.Width = 149;
            // 
            // chAusgangsLagerplatz
            // 
            this.chAusgangsLagerplatz.Text = "Ausgangslagerplatz";
            this.chAusgangsLagerplatz.Width = 143;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 108;
            // 
            // LagerAuswahlFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(562, 463);
            this.Controls.Add(this.lvLagerauswahl);
            this.Name = "LagerAuswahlFormular";
            this.Text = "Lagerauswahl";
            this.Controls.SetChildIndex(this.lvLagerauswahl, 0);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ColumnHeader chAusgangsLagerort;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chAusgangLagerbereich;
        private System.Windows.Forms.ColumnHeader chAusgangsLagerplatz;
        /// <summary>
        /// Public result flag for the caller: true when LagerSuchen found lagervariante rows and at
        /// least one place with Lagereinzelobjekte.
        /// </summary>
        public bool lagervorhanden;
        #endregion
    }
}
