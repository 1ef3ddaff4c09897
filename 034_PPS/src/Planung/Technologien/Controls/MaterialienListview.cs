/*
 * Shows the materials of a work step's Eigenleistung in an editable list and imports a bill of
 * materials into them. The constructor builds eight columns and inserts a bill-of-materials entry
 * into the inherited context menu. FillMaterialListView rebuilds every row from
 * arbeitsgang.Eigenleistung.Materialien and stores each material object in its row's Tag. The
 * import is started from the context menu or a shortcut key in ProcessCmdKey. It merges quantities
 * into matching materials or adds new ones inside a database transaction, then refills the list
 * and shows a log. FillMaterialListView requires Arbeitsgang to be set, while the import simply
 * returns without it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Planung.Arbeitsgänge;
using System.Xml.Serialization;
using WaWi.Stückliste;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PPS.Planung.Technologien.Controls
{
    public class MaterialienListview : WindowsControlLibrary.SpecialControls.EditableListView
    {
        #region Variablen / Properties
        /// <summary>
        /// Menu entry for the bill-of-materials import. It is created in the constructor and shown
        /// or hidden by ContextMenu_Popup.
        /// </summary>
        MenuItem miStückliste;
        /// <summary>
        /// Work step whose Eigenleistung materials are shown and extended. It is only assigned
        /// through the Arbeitsgang property, and FillMaterialListView dereferences it without a
        /// null check.
        /// </summary>
        Arbeitsgang arbeitsgang;
        public Arbeitsgang Arbeitsgang { get { return arbeitsgang; } set { arbeitsgang = value; } }
        /// <summary>
        /// Numeric format string made of "n" plus the configured decimal places for PPS quantities,
        /// e.g. "n3" when the setting is 3. It formats the quantities written into the import
        /// messages.
        /// </summary>
        private string anzahlNachkomma;
        private ColumnHeader chbmOptional;
        private ColumnHeader chbmNummer;
        private ColumnHeader chbmBezeichnung;
        private ColumnHeader chbmBezeichnung2;
        private ColumnHeader chbmMengeVar;
        private ColumnHeader chbmMengeFix;
        private ColumnHeader chbmBemerkung;
        private ColumnHeader chbmKBS;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Konstruktoren

        public MaterialienListview()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The headers are built here, after InitializeComponent. Their Index values after
            // AddRange decide which subitem each value lands in during FillMaterialListView.
            this.chbmOptional = new ColumnHeader();
            this.chbmNummer = new ColumnHeader();
            this.chbmBezeichnung = new ColumnHeader();
            this.chbmBezeichnung2 = new ColumnHeader();
            this.chbmMengeVar = new ColumnHeader();
            this.chbmMengeFix = new ColumnHeader();
            this.chbmBemerkung = new ColumnHeader();
            this.chbmKBS = new ColumnHeader();

            // Spaltennamen zuordnen
            this.chbmOptional.Name = "chbmOptional";
            this.chbmNummer.Name = "chbmNummer";
            this.chbmBezeichnung.Name = "chbmBezeichnung";
            this.chbmBezeichnung2.Name = "chbmBezeichnung2";
            this.chbmMengeVar.Name = "chbmMengeVar";
            this.chbmMengeFix.Name = "chbmMengeFix";
            this.chbmBemerkung.Name = "chbmBemerkung";
            this.chbmKBS.Name = "chbmKBS";

            //Spaltenbezeichnungen initialisieren
            this.chbmOptional.Text = "optional";
            this.chbmNummer.Text = "Materialnummer";
            this.chbmBezeichnung.Text = "Bezeichnung";
            this.chbmBezeichnung2.Text = "Bezeichnung 2";
            this.chbmMengeVar.Text = "variable Menge";
            this.chbmMengeFix.Text = "fixe Menge";
            this.chbmBemerkung.Text = "Bemerkung";
            this.chbmKBS.Text = "Kundenbeistellung";

            // Spaltenbreiten neu einstellen
            this.chbmOptional.Width = 80;
            this.chbmNummer.Width = 105;
            // chbmBezeichnung2 gets no explicit width, so it keeps the ColumnHeader default.
            this.chbmBezeichnung.Width = 78;
            this.chbmMengeVar.Width = 112;
            this.chbmMengeFix.Width = 85;
            this.chbmBemerkung.Width = 160;
            this.chbmKBS.Width = 120;

            // Only the two quantity columns are right-aligned, so numbers line up.
            this.chbmMengeVar.TextAlign = HorizontalAlignment.Right;
            this.chbmMengeFix.TextAlign = HorizontalAlignment.Right;

            // Spalten dem Listview hinzufügen
            this.Columns.AddRange(new ColumnHeader[] 
            {
                this.chbmOptional,      
                this.chbmNummer,      
                this.chbmBezeichnung, 
                this.chbmBezeichnung2,
                this.chbmMengeVar,
                this.chbmMengeFix,
                this.chbmBemerkung,
                this.chbmKBS
            });

            //  ContextMenu erweitern
            List<MenuItem> miListe = new List<MenuItem>();
            // The existing items are copied out and the menu cleared so they can be re-added in
            // their old order with the new entry slotted in. Inserting into MenuItems while
            // enumerating it would change the collection during the foreach.
            foreach (MenuItem mi in this.ContextMenu.MenuItems) { miListe.Add(mi); }
            this.ContextMenu.MenuItems.Clear();
            
            this.miStückliste = new MenuItem(
                Sprachtools.Translate("Neu: Stückliste\tStrg+F7"),
                new EventHandler(miStückliste_Click));

            foreach (MenuItem mi in miListe)
            {
                this.ContextMenu.MenuItems.Add(mi);

                // The match is made by text, before MiNeu is renamed on the next line. If no
                // existing item carries that text, miStückliste is never added to the menu, though
                // ContextMenu_Popup still sets its visibility.
                if (mi.Text == this.MiNeu.Text)
                {
                    this.MiNeu.Text = Sprachtools.Translate("Neu: Artikel\tF7");
                    this.ContextMenu.MenuItems.Add(this.miStückliste);
                }
            }

            // Example: if MengenAngabenNKS_PPS is 2, the format becomes "n2" and a quantity of
            // 1234.5 is written as 1,234.50 under the current culture.
            anzahlNachkomma = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString();

            // The Popup handler toggles the new entry each time the menu opens, so it reflects the
            // current Enabled, Protected and AllowNew state.
            ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
        }


        #endregion

        #region Im Listview abgelegte Materialeinträge ermitteln
        /// <summary>
        /// Clears the list and rebuilds it from the current work step. If Materialien is null, the
        /// list stays empty and BeginUpdate is never called.
        /// </summary>
        public void FillMaterialListView()

        {

            Empty();



            if (arbeitsgang.Eigenleistung.Materialien != null)

            {

                this.BeginUpdate();

                ListViewItem tmpItem;

                foreach (EigenleistungMaterial m in arbeitsgang.Eigenleistung.Materialien)

                {

                    // The string array is sized to Columns.Count so that every column has a
                    // subitem to write into by its header Index.
                    tmpItem = new ListViewItem(new String[Columns.Count]);

                    tmpItem.SubItems[chbmNummer.Index].Text = m.Nummer;

                    tmpItem.SubItems[chbmBezeichnung.Index].Text = m.Bezeichnung;

                    // Only stock articles are looked up, by VariantenID. Filling the view also
                    // writes delivery lead time, supplier and last purchase price into the
                    // material object, so displaying the list changes the data it shows. If Load
                    // returns null, the second description stays empty and the material is left
                    // unchanged.
                    if (!m.IsDirektArtikel)
                    {
                        WaWi.Artikel.Artikelstamm.Artikel a = WaWi.Artikel.Artikelstamm.Artikel.Load(m.VariantenID);
                        if (a != null)
                        {
                            tmpItem.SubItems[chbmBezeichnung2.Index].Text = a.Beschreibung;
                            // #4716 für die Überlieferung nach EK-Position
                            m.Lieferzeit = a.VorlaufBestellung;
                            m.Lieferant = a.BasisArtikel.Lieferant;
                            m.EKP = a.LetzterEKPHauptlief;
                        }
                    }

                    // A null quantity leaves its cell empty. Otherwise the value goes through
                    // NKSMinAnzeige rather than the anzahlNachkomma format.
                    if (m.MengeVar != null)

                    {

                        //T-#11871 formatierte Anzeige

                        tmpItem.SubItems[chbmMengeVar.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(m.MengeVar.Wert); // #11871

                    }

                    if (m.MengeFix != null)

                    {

                        //T-#11871 formatierte Anzeige
                        tmpItem.SubItems[chbmMengeFix.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(m.MengeFix.Wert); // #11871

                    }

                    if (m.IsOptional)

                    {

                        tmpItem.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("optional");

                    }

                    else

                    {

                        tmpItem.SubItems[chbmOptional.Index].Text = Sprachtools.Translate("nicht optional");

                    }

                    if (m.IsKundenbeistellung)

                    {

                        tmpItem.SubItems[chbmKBS.Index].Text = Sprachtools.S_Ja;

                    }

                    else

                    {

                        tmpItem.SubItems[chbmKBS.Index].Text = Sprachtools.S_Nein;

                    }

                    tmpItem.SubItems[chbmBemerkung.Index].Text = m.Bemerkung;

                    // The Tag links the row back to its EigenleistungMaterial for code working
                    // with the selected item.
                    tmpItem.Tag = m;

                    Items.Add(tmpItem);

                }

                // Rows are sorted by column 0, the optional column, before drawing resumes with
                // EndUpdate.
                this.SortBy(0, true);

                this.EndUpdate();

            }

        }
        #endregion

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // The key comes from the configurable key mapping, and the same three conditions as in
            // ContextMenu_Popup apply. Returning true marks the key as handled so the base class
            // does not process it.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.NeuStückliste) && this.Enabled && !this.Protected && this.AllowNew)
            {
                //Neu: Stückliste
                miStückliste_Click(null, null);
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }


        #region Event Handler

        
        /// <summary>
        /// Imports a bill of materials chosen in AGStücklistenDialog. It does nothing without a
        /// work step, without its Eigenleistung, or outside edit mode. The do-while loop reopens
        /// the dialog as long as it returns Yes. OK imports once, and any other result ends the
        /// loop without importing.
        /// </summary>
        private void miStückliste_Click(object sender, EventArgs e)
        {
            if (arbeitsgang == null || arbeitsgang.Eigenleistung == null || !arbeitsgang.Editiermodus)
            {
                return;
            }

            DialogResult tmpDialogres;

            do
            {
                using (AGStücklistenDialog d = new AGStücklistenDialog(arbeitsgang, false))
                {
                    tmpDialogres = d.ShowDialog(this);

                    if ((tmpDialogres == DialogResult.OK) || (tmpDialogres == DialogResult.Yes))
                    {
                        // Converts the bill into a flat article list using the dialog's variable
                        // and fixed quantities and its sub-BOM choice. An empty list puts a
                        // warning at the top of the log.
                        List<WaWi.Stückliste.ArtikelMenge> artikelliste = d.Stückliste.ZuStammartikelliste(d.MengeVarPPSundVKE, d.MengeFixPPSundVKE, false,d.Unterstücklisten);
                        string tmpMeldung = artikelliste.Count == 0 ? Sprachtools.Translate("Aus der Stückliste konnten keine Artikel übertragen werden.\r\nStellen Sie sicher, dass die Stückliste keine Lieferantenbeistellungen enthält und nicht leer ist.") + "\r\n" : "";
                        
                        try
                        {
                            // All saves from this import share one transaction, which is committed
                            // after the loop or rolled back in the catch block.
                            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                            EigenleistungMaterial m;
                            int anzNeu = 0;
                            int anzVeraendert = 0;

                            foreach (ArtikelMenge a in artikelliste)
                            {
                                m = null;

                                // Articles whose variable plus fixed quantity is 0 are skipped
                                // with a message, e.g. 0 + 0 produces "Menge ist 0" and no
                                // material.
                                if (a.MengeVarVKE + a.MengeFixVKE == 0)
                                {
                                    tmpMeldung += a.Meldungspräfix + Sprachtools.Translate("Menge ist 0") + "\r\n";
                                    continue;
                                }

                                // Finds an existing material for the same article ID. For IDs of 1
                                // or less, the direct-article designation must also match. For
                                // example, two direct articles with ID 1 named "Bolt" and "Nut"
                                // stay separate materials.
                                foreach (EigenleistungMaterial x in arbeitsgang.Eigenleistung.Materialien)
                                {
                                    if (x.Artikel.ID == a.Artikel.ID)
                                    {
                                        if ((a.Artikel.ID > 1) || (a.Artikel.Bezeichnung == x.DirektArtikelBezeichnung)) 
                                        {
                                            m = x;
                                            break;
                                        }
                                    }
                                }

                                string meldung = "";

                                // Path for a new material. It is only saved, added to the
                                // Eigenleistung and counted if AddiereArtikelMenge returns true.
                                if (m == null)
                                {
                                    m = new EigenleistungMaterial();
                                    m.InitArtikel(a, d.Bezug, d.IstOptional);
                                    m.IsKundenbeistellung = a.IstKundenbeistellung;
                                    m.Bemerkung = a.Bemerkung;

                                    if (m.AddiereArtikelMenge(a, d.Bezug, d.AusbringmengeAG, d.IstOptional, out meldung))
                                    {
                                        // The material is saved immediately only when the work
                                        // step and the Eigenleistung already have positive IDs.
                                        // Otherwise it is only added to the in-memory list.
                                        if (arbeitsgang.ID > 0 && arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                        {
                                            m.EigenleistungID = arbeitsgang.Eigenleistung.EigenleistungID;
                                            m.Save();
                                        }
                                        arbeitsgang.Eigenleistung.AddEigenleistungMaterial(m);
                                        anzNeu++;
                                        if (a.MengeVarVKE > 0)
                                        {
                                            tmpMeldung += a.Meldungspräfix + Sprachtools.Translate("Var. Menge {0} hinzugefügt.", m.MengeVar.ToString(this.anzahlNachkomma)) + "\r\n";
                                        }
                                        if (a.MengeFixVKE > 0)
                                        {
                                            tmpMeldung += a.Meldungspräfix + Sprachtools.Translate("Fixe Menge {0} hinzugefügt.", m.MengeFix.ToString(this.anzahlNachkomma)) + "\r\n";
                                        }
                                    }
                                }
                                else
                                {
                                    // Path for an existing material: the quantities are added to
                                    // it. A non-empty new remark is appended on its own line, or
                                    // replaces a blank existing remark.
                                    if (m.AddiereArtikelMenge(a, d.Bezug, d.AusbringmengeAG, d.IstOptional, out meldung))
                                    {
                                        if (m.Bemerkung.Trim() == "")
                                        {
                                            m.Bemerkung = a.Bemerkung;
                                        }
                                        else if (a.Bemerkung != "")
                                        {
                                            m.Bemerkung = m.Bemerkung + "\r\n" + a.Bemerkung;
                                        }
                                        // Unlike the new-material path, only the Eigenleistung ID
                                        // is checked before saving here.
                                        if (arbeitsgang.Eigenleistung.EigenleistungID > 0)
                                        {
                                            m.Save();
                                        }
                                        anzVeraendert++;
                                        // The message shows the added PPS quantity and the
                                        // resulting total. For example, adding 2 to an existing 3
                                        // reports an increase by 2 to 5.
                                        if (a.MengeVarVKE > 0)
                                        {
                                            // 10091/PPS Meldung für Stücklistenimport nicht exakt
                                            tmpMeldung += a.Meldungspräfix + Sprachtools.Translate("Var. Menge um {0} auf {1} erhöht", a.MengeVarPPS.ToString(this.anzahlNachkomma), m.MengeVar.ToString(this.anzahlNachkomma))+"\r\n";
                                        }
                                        if (a.MengeFixVKE > 0)
                                        {
                                            // 10091/PPS Meldung für Stücklistenimport nicht exakt
                                            tmpMeldung += a.Meldungspräfix + Sprachtools.Translate("Fixe Menge um {0} auf {1} erhöht", a.MengeFixPPS.ToString(this.anzahlNachkomma), m.MengeFix.ToString(this.anzahlNachkomma))+"\r\n";
                                        }
                                    }
                                }
                                // Any message from AddiereArtikelMenge is logged, whether or not
                                // the quantity was accepted.
                                tmpMeldung += meldung;
                            }
                            // After the commit the list is rebuilt, so new and changed quantities
                            // appear before the log is shown.
                            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                            FillMaterialListView();
                            tmpMeldung += "\r\n" + Sprachtools.Translate("{0} Materialpositionen neu angelegt", anzNeu.ToString()) +
                                "\r\n" + Sprachtools.Translate("{0} Materialpositionen verändert", anzVeraendert.ToString());

                            // The log window shows every collected message plus the counts of new
                            // and changed positions, titled with the bill's number.
                            using (WindowsControlLibrary.Misc.EventLogWindow eList =
                                new WindowsControlLibrary.Misc.EventLogWindow(tmpMeldung,
                                    Sprachtools.Translate("Import von Stückliste {0}", d.Stückliste.SL_Nummer)))
                            {
                                eList.ShowDialog(this);
                            }
                        }
                        catch (Exception ex)
                        {
                            // On any exception the database transaction is rolled back and the
                            // error shown. If the dialog had returned Yes, the loop still reopens
                            // it.
                            WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                            MessageBox.Show(this, ex.Message, Sprachtools.Translate("Fehler beim Import von Stückliste {0}", d.Stückliste.SL_Nummer),
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
            while (tmpDialogres == DialogResult.Yes);
        }

        /// <summary>
        /// Hides the import entry unless the list is enabled, not protected and allows new entries.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            // The entry is visible only when the list is enabled, not protected, and allows new
            // entries; the shortcut path checks the same conditions.
            miStückliste.Visible = this.Enabled && !this.Protected && this.AllowNew;
        }
        

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Releases designer components, if any, before the base list view is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer stub that only suspends and resumes layout; the columns are created in the
        /// constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
