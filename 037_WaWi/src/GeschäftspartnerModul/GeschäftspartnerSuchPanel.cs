/*
 * Builds the search screen for business partners: the filter controls (search text, search field,
 * category, account manager, partner type checkboxes, archive) are copied into a
 * GeschäftspartnerSuche, whose query fills the virtual list lvKunden row by row through
 * lvKunden_QueryItem. While rows are read, the ID of a row whose number equals the search text is
 * kept in selectTag, and Kundenlisten then preselects that row. A contact list below the partner
 * list is loaded and refreshed on request. In a dialog, each selection change checks the selected
 * partners against the blocked numbers and enables or disables the form's OK button. Searches are
 * held back while isLoading is set, and Typ works fully only once the panel sits on its form.
 */
namespace WaWi.Geschäftspartner
{
    #region usings
    using WindowsControlLibrary.Misc;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Data;

    using Fenvito;

    using DatabaseLibrary;
    using DatabaseLibrary.Dal;

    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.SpecialControls;
    using PersonalModul;
    using WindowsControlLibrary;
using FiBuModul.Base;
    using WindowsControlLibrary.KategorienControls;

    using WindowsControlLibrary.Benutzerverwaltung;

    using GeschäftspartnerModul.Suche;
    using WindowsControlLibrary.Globalization;
    #endregion

    /// <summary>
    /// Some filter changes (text, search field, category, account manager) report user input to the
    /// base class through OnBenutzereingabe, while the checkbox and supplier-type handlers call
    /// Kundenlisten directly.
    /// </summary>
    public class GeschäftspartnerSuchPanel : SuchPanel
    {
        #region private
        /// <summary>
        /// Static, so it is shared by every panel instance. The constructor and every archive
        /// checkbox change overwrite it, and the last writer wins.
        /// </summary>
        public static bool AnsprArchivdruck = false;

        /// <summary>
        /// Set only through SetGeschäftspartnerFormular; while null, an archive change does not
        /// reload the form's contacts.
        /// </summary>
        GeschäftspartnerFormular geschäftspartnerFormular;

        /// <summary>
        /// Written through ShowDialogOffen; Sperre does nothing unless it is true.
        /// </summary>
        private bool flagShowDialogOffen;
        /// <summary>
        /// Result of the last Sperre run, exposed through gesperrt.
        /// </summary>
        private bool flagGesperrt;
        /// <summary>
        /// Set to 0 before each search and overwritten by lvKunden_QueryItem when a row's number
        /// equals the search text.
        /// </summary>
        private int selectTag;

        /// <summary>
        /// Mirrors the supplier-type combo box; written by the LieferantenTyp setter and by that
        /// combo box's change handler.
        /// </summary>
        LieferantenTyp lieferantenTyp = LieferantenTyp.Beides;
        /// <summary>
        /// Stays Kein until Typ is set, and is passed to every search as the partner type.
        /// </summary>
        private GeschäftspartnerTyp typ = GeschäftspartnerTyp.Kein;
 
        /// <summary>
        /// True while the latest search trigger was typing in tbSuche. It is set in
        /// tbSuche_TextChanged and cleared at the end of each SucheBeginnen.
        /// </summary>
        private bool tbSuche_TextChanged_Zuletzt = true;

        #endregion

        #region Windows Controls

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobHerstellerOderLieferanten;
        private System.Windows.Forms.Button buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbInteressenten;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbKunden;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chFirmname;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chPLZ;
        private System.Windows.Forms.ColumnHeader chStraße;
        private System.Windows.Forms.ColumnHeader chBundesland;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private WindowsControlLibrary.SpecialControls.SuchergebnisLabel lbSearchResult;
        public WindowsControlLibrary.FocusableGroupBox KundenGroupBox;
        /// <summary>
        /// Virtual list: Kundenlisten hands it a query, and its rows are filled on demand in
        /// lvKunden_QueryItem.
        /// </summary>
        public WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKunden;
        private WindowsControlLibrary.KategorienControls.KategorienPicker ucKategorie;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        public WindowsControlLibrary.FocusableGroupBox AnsprechpartnerGroupBox;
        /// <summary>
        /// Not placed by InitializeComponent; the constructor adds it to AnsprechpartnerGroupBox.
        /// </summary>
        private Ansprechpartner.AnsprechpartnerListView lvAnsprechpartner;
        private WindowsControlLibrary.KategorienControls.KategorienComboBox cobKategorienTyp;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbLieferanten;
        private System.Windows.Forms.ColumnHeader chStatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private PersonalModul.PersonalPicker ucBetreuer;
        private System.Windows.Forms.ColumnHeader chTelefon;
        /// <summary>
        /// Besides filtering the partner search, this box drives the contact list's archive display
        /// and the static AnsprArchivdruck flag.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchivEinbeziehen;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splKundenUndAnsprechpartnersplitter;
        private System.Windows.Forms.ColumnHeader chLand;

        #endregion

        #region interface
        
        public GeschäftspartnerSuchPanel()
        {
            // Stays true until construction ends, so the selections set below do not start a
            // search. Kundenlisten and the input handlers all return while it is set.
            isLoading = true;

            InitializeComponent();

            // Without a current user, as in the designer, construction stops here and isLoading
            // stays true, so Kundenlisten and the input handlers never search on this instance.
            if (User.Current == null) { return; } //Designmodus
            
            // The items are added before SelectedItem is set, because a combo box can only select
            // an item it contains. The change events this raises find isLoading set.
            cobSuchArt.Items.AddRange(GeschäftspartnerSuchfelder.GetValues());
            cobSuchArt.SelectedItem = GeschäftspartnerSuchfelder.AlleFelder;

            cobHerstellerOderLieferanten.Items.AddRange(LieferantenTyp.GetValues());
            // This selection also runs the supplier-type handler, which stores Beides in
            // lieferantenTyp; its Kundenlisten call returns at once because isLoading is set.
            cobHerstellerOderLieferanten.SelectedItem = LieferantenTyp.Beides;

            //[#10513] Spaltenauswahl fuer Ansprechpartner.. muss hier eingestellt werden, falls der SuchPanel als UserControll beim Aufruf des GeschäftspartnerFormulars verwendet wird

            AnsprechpartnerGroupBox.Controls.Add(lvAnsprechpartner);

            // Only the number column gets a type; the other entries stay at the enum default.
            ZephirColumnTypes[] clmTypes = new ZephirColumnTypes[lvKunden.Columns.Count];
            // The array has one slot per column, so chNr.Index is a valid position in it.
            clmTypes[chNr.Index] = ZephirColumnTypes.INTEGER;
            lvKunden.SetColumnTypes(clmTypes);

            // With several rows selected, Sperre checks each of them.
            lvKunden.MultiSelect = true;

            lvAnsprechpartner.Init();

            ucKategorie.User = this.User;
            // Changes of this combo box are copied into ucKategorie.KategorienTyp by
            // cobKategorienTyp_SelectedIndexChanged.
            cobKategorienTyp.Fill();

            // Brings the shared static flag in line with this panel's checkbox at construction.
            AnsprArchivdruck = cbArchivEinbeziehen.Checked;
            // Overrides the designer value, so the account manager picker hides applicants.
            ucBetreuer.BewerberAusblenden = true;

            isLoading = false;
        }

        /// <summary>
        /// The stored form is used for the contact reload on archive changes. Sperre does not use
        /// it and casts Parent instead.
        /// </summary>
        public void SetGeschäftspartnerFormular(GeschäftspartnerFormular form)
        {
            geschäftspartnerFormular = form;
            lvAnsprechpartner.BaseForm = form;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GeschäftspartnerTyp Typ
        {
            get
            {
                return this.typ;
            }
            set
            {
                this.typ = value;
                // The group box heading becomes the plural name of the chosen type, looked up by
                // its numeric ID.
                KundenGroupBox.Text = GeschäftspartnerTyp.GetByID((int)typ).Plural;
                
                // Hidden checkboxes still pass their Checked state to the search, so hiding one
                // does not drop its filter.
                cobHerstellerOderLieferanten.Visible = typ == GeschäftspartnerTyp.Lieferant;
                cbInteressenten.Visible = typ == GeschäftspartnerTyp.Kunde;
                cbKunden.Visible = typ == GeschäftspartnerTyp.Kunde;
                
                // FindForm() returns null until the panel is on a form, which leaves cbLieferanten
                // hidden. Typ should therefore be set after the panel is placed.
                cbLieferanten.Visible = FindForm() is MarketingModul.AdressenFormular;

                // For any other type, ucKategorie keeps its previous KategorienTyp. The combo box
                // below is synced to that value.
                if (typ == GeschäftspartnerTyp.Kunde)
                {
                    ucKategorie.KategorienTyp = KategorienTyp.KundenKategorien;
                }
                else if (typ == GeschäftspartnerTyp.Lieferant)
                {
                    ucKategorie.KategorienTyp = KategorienTyp.LieferantenKategorien;
                }

                cobKategorienTyp.SelectedKategorienTyp = ucKategorie.KategorienTyp;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LieferantenTyp LieferantenTyp
        {
            set
            {
                // Suppresses the search that selecting an item would trigger. isLoading is reset
                // to false afterwards even if it was true before the call.
                isLoading = true;
                this.lieferantenTyp = value;
                cobHerstellerOderLieferanten.SelectedItem = value;
                isLoading = false;
            }
            get { return this.lieferantenTyp; }
        }

        /// <summary>
        /// Taken from the contact view; SucheBeginnen shows its count in the group box heading.
        /// </summary>
        public List<Ansprechpartner.Ansprechpartner> AnsprechpartnerListe
        {
            get { return lvAnsprechpartner.AnsprechpartnerListe; }
        }

        public Ansprechpartner.Ansprechpartner SelectAnsprechpartner(int anspID)
        {
            // Items are scanned in list order and the first item with the ID is selected.
            foreach (ListViewItem lvi in lvAnsprechpartner.Items)
            {
                // Assumes every contact item's Tag is an int. A null or other tag throws here.
                // Returns null when no contact has the ID.
                if ((int)lvi.Tag == anspID)
                {
                    lvi.Selected = true;
                    return lvAnsprechpartner.SelectedAnsprechpartner;
                }
            }
            return null;
        }

        public void Hideansp()
        {
            // Once the splitter and contact box are removed, the partner list fills the whole
            // panel.
            this.Controls.Remove(splKundenUndAnsprechpartnersplitter);
            this.Controls.Remove(AnsprechpartnerGroupBox);
            KundenGroupBox.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Searches with the current text and search field. If the selected item is not a
        /// GeschäftspartnerSuchfelder, the as-cast passes null as the field.
        /// </summary>
        public void Kundenlisten()
        {
            Kundenlisten(tbSuche.Text, cobSuchArt.SelectedItem as GeschäftspartnerSuchfelder);
        }

     
        #endregion

        #region public

        public void VorauswahlSetzen(string nummer)
        {

            // Only null is rejected. An empty number still runs a search, but Kundenlisten then
            // selects no fallback row.
            if (nummer == null) { throw new ArgumentNullException(Sprachtools.Translate("nummer")); }

            // The text change would otherwise raise OnBenutzereingabe. Instead, one search runs
            // explicitly, over all fields, whatever cobSuchArt shows.
            this.isLoading = true;
            this.tbSuche.Text = nummer;
            this.isLoading = false;

            this.Kundenlisten(nummer, GeschäftspartnerSuchfelder.AlleFelder);
        }

        public Kategorie SuchKategorie
        {
            get { return ucKategorie.Kategorie; }
        }

        public string SuchBegriffe
        {
            get { return tbSuche.Text; }
        }

        public Personal SucheBetreuer
        {
            get { return ucBetreuer.Mitarbeiter; }
        }

        /// <summary>
        /// Reads every filter from the controls at call time, rebuilds lvKunden and sets the
        /// preselection. Callers only supply the text and the search field.
        /// </summary>
        private void Kundenlisten(string search, GeschäftspartnerSuchfelder suchFelder)
        {
            // Nothing is searched while loading or before a connection exists. Every filter-change
            // handler relies on this guard.
            if (isLoading || dbConn == null) { return; }
            // Each requested column is later read back by its alias in lvKunden_QueryItem. The
            // GeschäftspartnerID column also serves as the list's key column.
            GeschäftspartnerSuche gps = new GeschäftspartnerSuche(
                ResultColumns.Nummer,
                ResultColumns.Firma1,
                ResultColumns.Ort,
                ResultColumns.PLZ,
                ResultColumns.Strasse,
                ResultColumns.Land,
                ResultColumns.Bundesland,
                ResultColumns.Vorwahl,
                ResultColumns.Status,
                ResultColumns.Firma2, 
                ResultColumns.Telefon,
                ResultColumns.GeschäftspartnerID
                );
            
            gps.Suchtext = search;
            gps.Kategorie = ucKategorie.Kategorie;
            gps.GeschäftspartnerSuchfelder = suchFelder;
            // The ID of the account manager picked in ucBetreuer filters the results.
            gps.BetreuerID = ucBetreuer.PersID;
            gps.GeschäftspartnerTyp = typ;
            // If no item is selected, the as-cast passes null.
            gps.LieferantenTyp = cobHerstellerOderLieferanten.SelectedItem as LieferantenTyp;
            gps.Interessenten = cbInteressenten.Checked;
            gps.Kunden = cbKunden.Checked;
            gps.Lieferanten = cbLieferanten.Checked;
            gps.ArchivEinbeziehen = cbArchivEinbeziehen.Checked;

            // Cleared before Init, so a match from the previous search cannot carry over to this
            // one.
            selectTag = 0;
            // Init gets the connection, the SQL built from the filters and the alias of the ID
            // column, which is the value lvKunden_QueryItem stores in each row's Tag.
            lvKunden.Init(dbConn, gps.GetQueryString(), ResultColumns.GeschäftspartnerID.Alias, 500);
            // Only the word is translated, and the count is appended: with 42 rows the label reads
            // the translated word, then ": 42".
            lbSearchResult.Text = Sprachtools.Translate("Datensätze") + ": " + lvKunden.ItemCount.ToString();

            // If a row with the tag recorded in lvKunden_QueryItem is present, it is selected.
            // Otherwise the first row is selected, but only when the search text is neither empty
            // nor "*". This way a blank or wildcard listing is not preselected.
            ListViewItem match = lvKunden.FindByTag(selectTag);

            // Vorauswahl setzen
            if (match != null)
            {
                // Only the exact-number match gets RefreshCustomColumns; the first-row fallback
                // below does not.
                lvKunden.SetFocusSelection(match, true);

                RefreshCustomColumns(match);
            }
            else if (lvKunden.ItemCount != 0 && search != "" && search != "*")
            {
                // Example: search "Mül" with 3 rows and no exact number selects row 0, while "*"
                // with 3 rows selects nothing.
                lvKunden.SetFocusSelection(0, true);
            }

          
        }

        /// <summary>
        /// Cells are addressed by each header's Index, its position in the Columns collection. A
        /// user reordering the columns changes only the display order, so the cell mapping stays
        /// correct.
        /// </summary>
        private void lvKunden_QueryItem(ListViewItem lvi, DataRecordEx rd)
        {
            lvi.SubItems[chNr.Index].Text = rd.GetString(ResultColumns.Nummer.Alias);
            // Joins both company lines with a space, e.g. "Muster" and "GmbH" give "Muster GmbH".
            lvi.SubItems[chFirmname.Index].Text = Sprachtools.Translate("{0} {1}", rd.GetString(ResultColumns.Firma1.Alias), rd.GetString(ResultColumns.Firma2.Alias));            
            // Area code and number come from separate columns and are combined by
            // Format.Telefonnummer.
            lvi.SubItems[chTelefon.Index].Text = Format.Telefonnummer(rd.GetString(ResultColumns.Vorwahl.Alias), rd.GetString(ResultColumns.Telefon.Alias));
            lvi.SubItems[chOrt.Index].Text = rd.GetString(ResultColumns.Ort.Alias);
            lvi.SubItems[chPLZ.Index].Text = rd.GetString(ResultColumns.PLZ.Alias);
            lvi.SubItems[chStraße.Index].Text = rd.GetString(ResultColumns.Strasse.Alias);
            lvi.SubItems[chLand.Index].Text = rd.GetString(ResultColumns.Land.Alias);
            lvi.SubItems[chBundesland.Index].Text = rd.GetString(ResultColumns.Bundesland.Alias);
            // The stored status ID is shown as its Bezeichnung.
            lvi.SubItems[chStatus.Index].Text = GeschäftspartnerStatus.GetByID(rd.GetInt32(ResultColumns.Status.Alias)).Bezeichnung;
            // The tag holds the GeschäftspartnerID as an int. FindByTag, UpdateListViewItem and
            // Sperre depend on that.
            lvi.Tag = rd.GetInt32(ResultColumns.GeschäftspartnerID.Alias);

            // Records the ID of a row whose Nummer equals the search text exactly. Kundenlisten
            // then looks this ID up with FindByTag to preselect that partner. The field is cleared
            // before each search.
            if (rd.GetString(ResultColumns.Nummer.Alias) == tbSuche.Text) { this.selectTag = (int)lvi.Tag; }
        }

        /// <summary>
        /// The row is added by ID only; UpdateListViewItem then finds it by that tag and fills the
        /// cells.
        /// </summary>
        public void InsertListViewItem(Geschäftspartner kunde)
        {
            // Adds a row keyed by the partner's ID, so the FindByTag in UpdateListViewItem finds
            // it.
            this.lvKunden.InsertNewItem(kunde.ID);
            this.UpdateListViewItem(kunde);
        }

        public void UpdateListViewItem(Geschäftspartner kunde)
        {
            // A null partner, or one without a row in the list, is ignored.
            if (kunde == null) { return; }
            
            ListViewItem match = this.lvKunden.FindByTag(kunde.ID);
            if (match != null)
            {
                // Nummer is written as its string form. Sperre later parses this cell back with
                // int.Parse.
                match.SubItems[chNr.Index].Text = kunde.Nummer.ToString();
                // Uses Firmenname as a whole, while lvKunden_QueryItem joins the two company lines
                // from the query.
                match.SubItems[chFirmname.Index].Text = kunde.Firmenname;
                match.SubItems[chTelefon.Index].Text = Format.Telefonnummer(kunde.TelefonVorw, kunde.Telefon);
                match.SubItems[chOrt.Index].Text = kunde.Anschrift.Ort;
                match.SubItems[chPLZ.Index].Text = kunde.Anschrift.Plz;
                match.SubItems[chStraße.Index].Text = kunde.Anschrift.Straße;
                match.SubItems[chLand.Index].Text = kunde.Anschrift.Land;
                match.SubItems[chBundesland.Index].Text = kunde.Anschrift.Bundesland;
                match.SubItems[chStatus.Index].Text = kunde.Status.Bezeichnung;
            }
        }

        public Ansprechpartner.AnsprechpartnerListView lvAnsp
        {
            get { return this.lvAnsprechpartner;}
        }

        /// <summary>
        /// The update is left entirely to the contact list view.
        /// </summary>
        public void UpdateListViewItem(Ansprechpartner.Ansprechpartner ansp)
        {
            this.lvAnsprechpartner.UpdateListView(ansp);
        }

        public void AnsprechpartnerListeLaden(Geschäftspartner kunde, int selectedAnspID)
        {
            // The category chosen in the search filter is also passed to the contact list.
            this.lvAnsprechpartner.AnsprechpartnerListeLaden(kunde, selectedAnspID, ucKategorie.Kategorie);
            // The count is concatenated before translation, so Translate receives the complete
            // text, e.g. "Ansprechpartner (3)". The kunde argument must not be null here.
            AnsprechpartnerGroupBox.Text = Sprachtools.Translate("Ansprechpartner (" + kunde.Ansprechpartner.Count + ")");
        }

        /// <summary>
        /// Marks typing as the latest trigger before reporting input, so SucheBeginnen returns
        /// focus to the search box.
        /// </summary>
        private void tbSuche_TextChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                tbSuche_TextChanged_Zuletzt = true;
                base.OnBenutzereingabe(sender, e);
            }
        }

        /// <summary>
        /// ucKategorie.AuswahlGeändert is also wired here, so a category change is reported as user
        /// input as well.
        /// </summary>
        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                base.OnBenutzereingabe(sender, e);
            }
        }

        /// <summary>
        /// Select runs before Focus, as the German comment below explains.
        /// </summary>
        public override void SuchfeldFokussieren()
        {
            tbSuche.Select();
            //Wenn der begriff markiert wird, soll er nicht selektiert werden.
            tbSuche.Focus();
        }

        /// <summary>
        /// Clears the contact rows first, so no contacts of a previously selected partner remain on
        /// screen after the new search.
        /// </summary>
        public override void SucheBeginnen()
        {
            lvAnsp.Items.Clear();
            AnsprechpartnerGroupBox.Text = Sprachtools.Translate("Ansprechpartner (" + AnsprechpartnerListe.Count + ")");
            Kundenlisten();

            // The text box only gets focus back when the last trigger was typing. Initially true,
            // so the first search focuses it.
            if (tbSuche_TextChanged_Zuletzt)
            {
                //Wenn der begriff markiert wird, soll er nicht selektiert werden.
                tbSuche.Focus();
            }

            tbSuche_TextChanged_Zuletzt = false;
        }

        /// <summary>
        /// Searches directly instead of reporting user input, as the checkbox handlers do.
        /// </summary>
        private void cobHerstellerOderLieferanten_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the selection before searching. Kundenlisten returns while isLoading is set,
            // so the LieferantenTyp setter stores the value without a search.
            this.lieferantenTyp = cobHerstellerOderLieferanten.SelectedItem as LieferantenTyp;
            Kundenlisten();
        }

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                // Keyboard and list commands go to the contact list only while its group box is
                // activated.
                if (this.AnsprechpartnerGroupBox.Activated)
                {
                    return this.lvAnsprechpartner;
                }
                else
                {
                    return this.lvKunden;
                }
            }
        }

        /// <summary>
        /// Both the button click and outside callers reach the base class through this override,
        /// with buErweitern passed along.
        /// </summary>
        public override void Erweitern()
        {
            base.OnErweitern(buErweitern);
        }

        private void buErweitern_Click(object sender, System.EventArgs e)
        {
            this.Erweitern();
        }

        /// <summary>
        /// Only runs while the panel is shown inside the dialog. Parent must then be a
        /// GeschäftspartnerFormular, or the cast throws. int.Parse throws if a Nummer cell is not
        /// numeric. For types other than Lieferant and Kunde, no message is shown, but OK is still
        /// disabled on a match.
        /// </summary>
        private void Sperre()
        {
            if (flagShowDialogOffen)
            {
                GeschäftspartnerFormular gpf = (GeschäftspartnerFormular)Parent;
                foreach (ListViewItem lvi in lvKunden.SelectedItems)
                {
                    // The blocked-number query runs again for each selected row, and its reader is
                    // disposed after each row.
                    using (IDataReaderEx r = dbConn.getResultReaderEx("Select Nummer from kunden where bAuftragssperre=1"))
                    {
                        while (r.Read())
                        {
                            // Example: selected numbers 1001 and 1002 with blocked number 1002.
                            // Row 1001 mismatches every blocked row, so the flag is false and OK
                            // is enabled. Row 1002 matches, so the flag is true, OK is disabled
                            // and both loops end. If the query returns no rows, neither the flag
                            // nor the button changes.
                            int nummer = int.Parse(lvi.SubItems[chNr.Index].Text);
                            int gesperrteNummer = r.GetInt32("Nummer");
                            if (nummer == gesperrteNummer)
                            {
                                flagGesperrt = true;
                                if (typ == GeschäftspartnerTyp.Lieferant)
                                    MessageBox.Show("Der Lieferant hat eine Bestellsperre!");
                                if (typ == GeschäftspartnerTyp.Kunde)
                                    MessageBox.Show("Der Kunde hat eine Auftragssperre!");
                                gpf.buOK.Enabled = false;
                                break;
                            }
                            else
                            {
                                flagGesperrt = false;
                                gpf.buOK.Enabled = true;
                            }
                        }
                    }
                    if (flagGesperrt) { break; }
                }
            }
        }

        /// <summary>
        /// Every change of the partner selection runs the lock check.
        /// </summary>
        private void lvKunden_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Sperre();
        }

        /// <summary>
        /// Only while this is true do selection changes check locks and touch the parent form's OK
        /// button.
        /// </summary>
        public bool ShowDialogOffen
        {
            set { flagShowDialogOffen = value; }
            get { return flagShowDialogOffen; }
        }
        /// <summary>
        /// True after the last check found a selected partner with a lock.
        /// </summary>
        public bool gesperrt
        {
           get { return flagGesperrt; }
        }

        /// <summary>
        /// Setting any of these checkbox properties raises CheckedChanged, which validates the
        /// boxes and runs a search unless isLoading is set.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CBInteressenten
        {
            get { return cbInteressenten.Checked; }
            set { cbInteressenten.Checked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CBKunden
        {
            get { return cbKunden.Checked; }
            set { cbKunden.Checked = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CBLieferanten
        {
            get { return cbLieferanten.Checked; }
            set { cbLieferanten.Checked = value; }
        }

        /// <summary>
        /// Lets a caller set several filters without a search each time. It must be set back to
        /// false, or Kundenlisten keeps returning without searching.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Loading
        {
            get { return base.isLoading; }
            set { base.isLoading = value; }
        }

        /// <summary>
        /// None of the checkbox handlers check isLoading themselves; the guard in Kundenlisten
        /// stops the search during loading.
        /// </summary>
        private void cbKunden_CheckedChanged(object sender, System.EventArgs e)
        {
            ValidateCheckBoxen();
            Kundenlisten();
        }

        private void cbInteressenten_CheckedChanged(object sender, System.EventArgs e)
        {
            ValidateCheckBoxen();
            Kundenlisten();
        }

        private void cbLieferanten_CheckedChanged(object sender, System.EventArgs e)
        {
            ValidateCheckBoxen();
            Kundenlisten();
        }

        private void ValidateCheckBoxen()
        {
            // Keeps at least one of Kunden, Lieferanten and Interessenten checked by re-checking
            // the box that has focus. Hidden boxes count too. Setting Checked raises
            // CheckedChanged again, so the calling handler re-enters once and searches with the
            // box checked.
            if (!cbKunden.Checked && !cbLieferanten.Checked && !cbInteressenten.Checked)
            {
                // ActiveControl is the focused child of this panel. If focus is elsewhere, for
                // example in tbSuche, no box is re-checked and all three stay unchecked for the
                // search.
                if (this.ActiveControl != null && this.ActiveControl is CheckBox && this.ActiveControl != cbArchivEinbeziehen)
                {
                    ((CheckBox)this.ActiveControl).Checked = true;
                }
            }
        }

        /// <summary>
        /// Changing the category type only changes what the category picker offers; it starts no
        /// search.
        /// </summary>
        private void cobKategorienTyp_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ucKategorie.KategorienTyp = cobKategorienTyp.SelectedKategorienTyp;
        }

        /// <summary>
        /// A change of account manager is reported as user input, like typing.
        /// </summary>
        private void ucBetreuer_AuswahlGeändert(object sender, System.EventArgs e)
        {
            if (!isLoading)
            {
                base.OnBenutzereingabe(sender, e);
            }
        }

        private void cbArchivEinbeziehen_CheckedChanged(object sender, EventArgs e)
        {
            // Both archive flags are set before the form reloads its contacts, so the reload
            // already sees the new setting.
            AnsprArchivdruck = cbArchivEinbeziehen.Checked;
            lvAnsp.ArchivierteAnzeigen = cbArchivEinbeziehen.Checked;
            if (geschäftspartnerFormular != null)
            {
                geschäftspartnerFormular.AnsprechpartnerNeuladen();
            }
            // The archive box is never the one re-checked, but validation still runs before this
            // search.
            ValidateCheckBoxen();
            Kundenlisten();
        }

        /// <summary>
        /// Setting this property raises the archive handler, which also updates the static flag and
        /// reloads the form's contacts.
        /// </summary>
        public bool ArchivEinbeziehen
        {
            get { return this.cbArchivEinbeziehen.Checked; }
            set { this.cbArchivEinbeziehen.Checked = value; }
        }

         /// <summary>
         /// Returns the shared static flag, which holds the last archive setting written by any
         /// panel instance.
         /// </summary>
         public static bool AnsprArchivdrucken()
        {
            return AnsprArchivdruck;
        }
        #endregion

        #region VS Inhalt

        /// <summary>
        /// Only the components container is disposed here; the controls are left to base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.ucBetreuer = new PersonalModul.PersonalPicker();
            this.cobKategorienTyp = new WindowsControlLibrary.KategorienControls.KategorienComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKategorie = new WindowsControlLibrary.KategorienControls.KategorienPicker();
            this.cbKunden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbInteressenten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buErweitern = new System.Windows.Forms.Button();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbLieferanten = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobHerstellerOderLieferanten = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbArchivEinbeziehen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.KundenGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvKunden = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chFirmname = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chPLZ = new System.Windows.Forms.ColumnHeader();
            this.chStraße = new System.Windows.Forms.ColumnHeader();
            this.chLand = new System.Windows.Forms.ColumnHeader();
            this.chBundesland = new System.Windows.Forms.ColumnHeader();
            this.chTelefon = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.splKundenUndAnsprechpartnersplitter = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.AnsprechpartnerGroupBox = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAnsprechpartner = new Ansprechpartner.AnsprechpartnerListView();
            this.gbSuche.SuspendLayout();
            this.KundenGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.ucBetreuer);
            this.gbSuche.Controls.Add(this.cobKategorienTyp);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.ucKategorie);
            this.gbSuche.Controls.Add(this.cbKunden);
            this.gbSuche.Controls.Add(this.cbInteressenten);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.lbSearchResult);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.cbLieferanten);
            this.gbSuche.Controls.Add(this.cobHerstellerOderLieferanten);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.cbArchivEinbeziehen);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(840, 104);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche:";
            // 
            // ucBetreuer
            // 
            this.ucBetreuer.BewerberAusblenden = false;
            this.ucBetreuer.Location = new System.Drawing.Point(504, 72);
            this.ucBetreuer.Mitarbeiter = null;
            this.ucBetreuer.Name = "ucBetreuer";
            this.ucBetreuer.Size = new System.Drawing.Size(288, 21);
            this.ucBetreuer.TabIndex = 11;
            this.ucBetreuer.AuswahlGeändert += new System.EventHandler(this.ucBetreuer_AuswahlGeändert);
            // 
            // cobKategorienTyp
            // 
            this.cobKategorienTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKategorienTyp.Location = new System.Drawing.Point(504, 24);
            this.cobKategorienTyp.Name = "cobKategorienTyp";
            this.cobKategorienTyp.Size = new System.Drawing.Size(288, 23);
            this.cobKategorienTyp.TabIndex = 10;
            this.cobKategorienTyp.SelectedIndexChanged += new System.EventHandler(this.cobKategorienTyp_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(424, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 23);
            this.label1.TabIndex = 9;
            this.label1.Text = "Kategorie";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKategorie
            // 
            this.ucKategorie.Location = new System.Drawing.Point(504, 48);
            this.ucKategorie.Name = "ucKategorie";
            this.ucKategorie.Size = new System.Drawing.Size(290, 20);
            this.ucKategorie.TabIndex = 8;
            this.ucKategorie.AuswahlGeändert += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // cbKunden
            // 
            this.cbKunden.Location = new System.Drawing.Point(208, 48);
            this.cbKunden.Name = "cbKunden";
            this.cbKunden.Size = new System.Drawing.Size(72, 24);
            this.cbKunden.TabIndex = 7;
            this.cbKunden.Text = "Kunden";
            this.cbKunden.CheckedChanged += new System.EventHandler(this.cbKunden_CheckedChanged);
            // 
            // cbInteressenten
            // 
            this.cbInteressenten.Location = new System.Drawing.Point(96, 48);
            this.cbInteressenten.Name = "cbInteressenten";
            this.cbInteressenten.Size = new System.Drawing.Size(104, 24);
            this.cbInteressenten.TabIndex = 6;
            this.cbInteressenten.Text = "Interessenten";
            this.cbInteressenten.CheckedChanged += new System.EventHandler(this.cbInteressenten_CheckedChanged);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(288, 72);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(88, 23);
            this.buErweitern.TabIndex = 5;
            this.buErweitern.Text = "<>";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.BackColor = System.Drawing.SystemColors.Window;
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSuchArt.Location = new System.Drawing.Point(288, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(88, 23);
            this.cobSuchArt.TabIndex = 2;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(96, 24);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 1;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 23);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbSearchResult
            // 
            this.lbSearchResult.Location = new System.Drawing.Point(8, 80);
            this.lbSearchResult.Name = "lbSearchResult";
            this.lbSearchResult.Size = new System.Drawing.Size(144, 16);
            this.lbSearchResult.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(424, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 23);
            this.label2.TabIndex = 9;
            this.label2.Text = "Gruppe";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLieferanten
            // 
            this.cbLieferanten.Location = new System.Drawing.Point(288, 48);
            this.cbLieferanten.Name = "cbLieferanten";
            this.cbLieferanten.Size = new System.Drawing.Size(88, 24);
            this.cbLieferanten.TabIndex = 7;
            this.cbLieferanten.Text = "Lieferanten";
            this.cbLieferanten.CheckedChanged += new System.EventHandler(this.cbLieferanten_CheckedChanged);
            // 
            // cobHerstellerOderLieferanten
            // 
            this.cobHerstellerOderLieferanten.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobHerstellerOderLieferanten.Location = new System.Drawing.Point(288, 48);
            this.cobHerstellerOderLieferanten.Name = "cobHerstellerOderLieferanten";
            this.cobHerstellerOderLieferanten.Size = new System.Drawing.Size(88, 23);
            this.cobHerstellerOderLieferanten.TabIndex = 4;
            this.cobHerstellerOderLieferanten.SelectedIndexChanged += new System.EventHandler(this.cobHerstellerOderLieferanten_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(424, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 23);
            this.label3.TabIndex = 9;
            this.label3.Text = "Betreuer";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbArchivEinbeziehen
            // 
            this.cbArchivEinbeziehen.Location = new System.Drawing.Point(152, 72);
            this.cbArchivEinbeziehen.Name = "cbArchivEinbeziehen";
            this.cbArchivEinbeziehen.Size = new System.Drawing.Size(136, 24);
            this.cbArchivEinbeziehen.TabIndex = 7;
            this.cbArchivEinbeziehen.Text = "Archiv einbeziehen";
            this.cbArchivEinbeziehen.CheckedChanged += new System.EventHandler(this.cbArchivEinbeziehen_CheckedChanged);
            // 
            // KundenGroupBox
            // 
            this.KundenGroupBox.Controls.Add(this.lvKunden);
            this.KundenGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.KundenGroupBox.ForeColor = System.Drawing.Color.Black;
            this.KundenGroupBox.Location = new System.Drawing.Point(0, 104);
            this.KundenGroupBox.Name = "KundenGroupBox";
            this.KundenGroupBox.Size = new System.Drawing.Size(840, 272);
            this.KundenGroupBox.TabIndex = 1;
            this.KundenGroupBox.TabStop = false;
            this.KundenGroupBox.Text = "Kunden";
            // 
            // lvKunden
            // 
            this.lvKunden.AllowColumnReorder = true;
            this.lvKunden.BackColor = System.Drawing.SystemColors.Window;
            this.lvKunden.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chFirmname,
            this.chOrt,
            this.chPLZ,
            this.chStraße,
            this.chLand,
            this.chBundesland,
            this.chTelefon,
            this.chStatus});
            this.lvKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKunden.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKunden.FullRowSelect = true;
            this.lvKunden.GridLines = true;
            this.lvKunden.HideSelection = false;
            this.lvKunden.Location = new System.Drawing.Point(3, 17);
            this.lvKunden.Name = "lvKunden";
            this.lvKunden.Protected = false;
            this.lvKunden.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lvKunden.SekundärSortierung = null;
            this.lvKunden.Size = new System.Drawing.Size(834, 252);
            this.lvKunden.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvKunden.TabIndex = 0;
            this.lvKunden.UseCompatibleStateImageBehavior = false;
            this.lvKunden.View = System.Windows.Forms.View.Details;
            this.lvKunden.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKunden_QueryItem);
            this.lvKunden.SelectedIndexChanged += new System.EventHandler(this.lvKunden_SelectedIndexChanged);
            // 
            // chNr
            // 
            this.chNr.Text = "Nummer";
            this.chNr.Width = 66;
            // 
            // chFirmname
            // 
            this.chFirmname.Text = "Firma";
            this.chFirmname.Width = 150;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            this.chOrt.Width = 100;
            // 
            // chPLZ
            // 
            this.chPLZ.Text = "PLZ";
            // 
            // chStraße
            // 
            this.chStraße.Text = "Straße";
            this.chStraße.Width = 100;
            // 
            // chLand
            // 
            this.chLand.Text = "Land";
            // 
            // chBundesland
            // 
            this.chBundesland.Text = "Bundesland";
            this.chBundesland.Width = 100;
            // 
            // chTelefon
            // 
            this.chTelefon.Text = "Telefon";
            this.chTelefon.Width = 94;
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            // 
            // splKundenUndAnsprechpartnersplitter
            // 
            this.splKundenUndAnsprechpartnersplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splKundenUndAnsprechpartnersplitter.Location = new System.Drawing.Point(0, 376);
            this.splKundenUndAnsprechpartnersplitter.MinExtra = 50;
            this.splKundenUndAnsprechpartnersplitter.MinSize = 50;
            this.splKundenUndAnsprechpartnersplitter.Name = "splKundenUndAnsprechpartnersplitter";
            this.splKundenUndAnsprechpartnersplitter.Size = new System.Drawing.Size(840, 16);
            this.splKundenUndAnsprechpartnersplitter.TabIndex = 2;
            this.splKundenUndAnsprechpartnersplitter.TabStop = false;
            // 
            // AnsprechpartnerGroupBox
            // 
            this.AnsprechpartnerGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AnsprechpartnerGroupBox.ForeColor = System.Drawing.Color.Black;
            this.AnsprechpartnerGroupBox.Location = new System.Drawing.Point(0, 392);
            this.AnsprechpartnerGroupBox.Name = "AnsprechpartnerGroupBox";
            this.AnsprechpartnerGroupBox.Size = new System.Drawing.Size(840, 104);
            this.AnsprechpartnerGroupBox.TabIndex = 4;
            this.AnsprechpartnerGroupBox.TabStop = false;
            this.AnsprechpartnerGroupBox.Text = "Ansprechpartner";
            // 
            // lvAnsprechpartner
            // 
            this.lvAnsprechpartner.AllowColumnReorder = true;
            this.lvAnsprechpartner.ArchivierteAnzeigen = false;
            this.lvAnsprechpartner.BackColor = System.Drawing.SystemColors.Window;
            this.lvAnsprechpartner.BaseForm = null;
            this.lvAnsprechpartner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAnsprechpartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAnsprechpartner.FullRowSelect = true;
            this.lvAnsprechpartner.GridLines = true;
            this.lvAnsprechpartner.HideSelection = false;
            this.lvAnsprechpartner.Location = new System.Drawing.Point(3, 17);
            this.lvAnsprechpartner.Name = "lvAnsprechpartner";
            this.lvAnsprechpartner.Protected = false;
            this.lvAnsprechpartner.Size = new System.Drawing.Size(834, 84);
            this.lvAnsprechpartner.TabIndex = 0;
            this.lvAnsprechpartner.UseCompatibleStateImageBehavior = false;
            this.lvAnsprechpartner.View = System.Windows.Forms.View.Details;
            // 
            // GeschäftspartnerSuchPanel
            // 
            this.Controls.Add(this.AnsprechpartnerGroupBox);
            this.Controls.Add(this.splKundenUndAnsprechpartnersplitter);
            this.Controls.Add(this.KundenGroupBox);
            this.Controls.Add(this.gbSuche);
            this.Name = "GeschäftspartnerSuchPanel";
            this.Size = new System.Drawing.Size(840, 496);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.KundenGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }
}
