/*
 * Shows the remnant pieces (Reststücke) of one article in a details-mode list with one column per
 * attribute, and offers editing, deleting, checking and clipboard-based matching. Init() builds
 * the columns and the context menu once, Init(artikel) sets the current article and clears the
 * cached list, and FillListView clears the items and reloads them through LadeReststücke, which
 * adds one row per piece with AddReststück. The private reststücke list is a cache: it is refilled
 * from the article only when it is null or empty, and editing or deleting a piece sets it back to
 * null. Each row keeps its Reststück in Tag, and the handlers read it from there.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.Einheiten;
using DatabaseLibrary.Base;
namespace WaWi.Artikel.Reststückverwaltung
{
    /// <summary>
    /// Zusammenfassende Beschreibung für ReststückAnzeigeListView.
    /// </summary>
    public class ReststückAnzeigeListView : WindowsControlLibrary.SpecialControls.EditableListView
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private ColumnHeader chReststücknummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chMenge;
        private ColumnHeader chMengeLagerPPS;
        private ColumnHeader chLänge;
        private ColumnHeader chBreite;
        private ColumnHeader chHöhe;
        private ColumnHeader chTyp;
        private ColumnHeader chSeriennummer;
        private ColumnHeader chChargennummer;
        private ColumnHeader chZeichnungsnummer;
        private ColumnHeader chLagerNummer;
        internal ColumnHeader chLagerBezeichnung;
        private Artikel.Artikelstamm.Artikel aktArtikel;
        private MenuItem miLöschen;
        private MenuItem miInsertFromClipboard;
        System.Windows.Forms.MenuItem miSep = new MenuItem ("-");
        private MenuItem miAlleMarkieren;
        private MenuItem miMarkierungUmkehren;
        /// <summary>
        /// Cached pieces of the current article; LadeReststücke fetches from aktArtikel only while
        /// this is null or empty, so setting it to null forces a fresh load.
        /// </summary>
        private System.Collections.Generic.List<Reststück> reststücke = null;

        private WertEinheit mengeVar = null;
        /// <summary>
        /// Die Bereinigung aller verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the column headers and menu items are
            // not disposed by this override.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public ReststückAnzeigeListView()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
        }

        /// <summary>
        /// Initiiert das Control nach dem Erzeugen
        /// </summary>
        public void Init()
        {
            // Without a logged-in user nothing is set up, so no columns or menu entries exist and
            // the ch* fields stay null; AddReststück would then fail with a
            // NullReferenceException.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;
            // Columns must exist before any row is added, because AddReststück addresses its
            // subitems through the column indexes.
            SpaltenFestlegen();
            ContextMenuFestlegen();
            base.AllowColumnReorder = true;
            base.FullRowSelect = true;
            base.GridLines = true;
            base.HideSelection = false;
            // Activating an item starts the base class's edit action rather than only selecting
            // it.
            base.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.EditItem;
            base.UseCompatibleStateImageBehavior = false;
            base.View = System.Windows.Forms.View.Details;
        }

        /// <summary>
        /// Appends the separator and four entries to the base control's existing context menu and
        /// hooks Popup so visibility is recomputed each time the menu opens.
        /// </summary>
        private void ContextMenuFestlegen()
        {
            // miSep is created at field initialisation, so it already exists when it is added
            // here.
            base.ContextMenu.MenuItems.Add(miSep);

            miLöschen = new MenuItem (WindowsControlLibrary.Globalization.Sprachtools.Translate("Löschen"), new EventHandler (OnLöschen));
            // The Del shortcut only reaches OnLöschen while the item is enabled, and OnLöschen
            // checks Enabled again.
            miLöschen.Shortcut = Shortcut.Del;
            base.ContextMenu.MenuItems.Add(miLöschen);
            miInsertFromClipboard = new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Einfügen"), miInsertFromClipboard_Click);
            miInsertFromClipboard.Shortcut = Shortcut.ShiftIns;
            miAlleMarkieren = new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("alle auswählen"), miAlleMarkieren_Click);
            miMarkierungUmkehren = new MenuItem(WindowsControlLibrary.Globalization.Sprachtools.Translate("Auswahl Umkehren"), miMarkierungUmkehren_Click);
            base.ContextMenu.MenuItems.Add(miInsertFromClipboard);
            base.ContextMenu.MenuItems.Add(miAlleMarkieren);
            base.ContextMenu.MenuItems.Add(miMarkierungUmkehren);

            // Löschen and Einfügen start hidden and disabled; ContextMenu_Popup later turns
            // Einfügen on when the list has items.
            miSep.Visible = false;
            miLöschen.Visible = false;
            miLöschen.Enabled = false;
            miInsertFromClipboard.Visible = false;
            miInsertFromClipboard.Enabled = false;
            base.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
        }

        /// <summary>
        /// Creates the thirteen headers, sets translated captions, adds them in a fixed order and
        /// then tells the base class each column's value type.
        /// </summary>
        private void SpaltenFestlegen()
        {
            chReststücknummer = new System.Windows.Forms.ColumnHeader();
            chBezeichnung = new System.Windows.Forms.ColumnHeader();
            chMenge = new System.Windows.Forms.ColumnHeader();
            chMengeLagerPPS = new System.Windows.Forms.ColumnHeader();
            chLänge = new System.Windows.Forms.ColumnHeader();
            chBreite = new System.Windows.Forms.ColumnHeader();
            chHöhe = new System.Windows.Forms.ColumnHeader();
            chTyp = new System.Windows.Forms.ColumnHeader();
            chSeriennummer = new System.Windows.Forms.ColumnHeader();
            chChargennummer = new System.Windows.Forms.ColumnHeader();
            chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            chLagerNummer = new System.Windows.Forms.ColumnHeader();
            chLagerBezeichnung = new System.Windows.Forms.ColumnHeader();
            //
            // chReststücknummer
            //
            chReststücknummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Reststücknr.");
            // Columns with no Width set here (Menge, MengePPS, Länge, Breite, Höhe) keep the
            // ListView default width.
            chReststücknummer.Width = 120;
            //
            // chBezeichnung
            //
            chBezeichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Bezeichnung");
            chBezeichnung.Width = 100;
            //
            // chMenge
            //
            chMenge.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge in Lagereinheit");
            //
            // chMengeLagerPPS
            //
            chMengeLagerPPS.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Menge in PPS-Einheit");
            //
            // chLänge
            //
            chLänge.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Länge");
            //
            // chBreite
            //
            chBreite.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Breite");
            //
            // chHöhe
            //
            chHöhe.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Höhe");
            //
            // chTyp
            //
            chTyp.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Typ");
            chTyp.Width = 120;
            //
            // chSeriennummer
            //
            chSeriennummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Seriennr.");
            chSeriennummer.Width = 120;
            //
            // chChargennummer
            //
            chChargennummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Chargennr.");
            chChargennummer.Width = 120;
            //
            // chZeichnungsnummer
            //
            chZeichnungsnummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Zeichnungsnr.");
            chZeichnungsnummer.Width = 120;
            //
            // chLagerNummer
            //
            chLagerNummer.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lager-Nr.");
            chLagerNummer.Width = 60;
            //
            // chLagerBezeichnung
            //
            chLagerBezeichnung.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Lager");
            chLagerBezeichnung.Width = 150;
            //
            // Spalten hinzufügen
            //
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chReststücknummer,
            chBezeichnung,
            chMenge,
            chMengeLagerPPS,
            chLänge,
            chBreite,
            chHöhe,
            chTyp,
            chSeriennummer,
            chChargennummer,
            chZeichnungsnummer,
            chLagerNummer,
            chLagerBezeichnung});

            // One entry per column. Index is valid only after AddRange, so this array has to be
            // filled after the headers are added.
            WindowsControlLibrary.FenvitoColumnTypes[] listFenvitoColTypes = new WindowsControlLibrary.FenvitoColumnTypes[this.Columns.Count];
            listFenvitoColTypes[chReststücknummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.AlphaNumerics;
            listFenvitoColTypes[chBezeichnung.Index] = WindowsControlLibrary.FenvitoColumnTypes.Strings;
            listFenvitoColTypes[chMenge.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimals;
            listFenvitoColTypes[chMengeLagerPPS.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimals;
            listFenvitoColTypes[chLänge.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimals;
            listFenvitoColTypes[chBreite.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimals;
            listFenvitoColTypes[chHöhe.Index] = WindowsControlLibrary.FenvitoColumnTypes.Decimals;
            listFenvitoColTypes[chTyp.Index] = WindowsControlLibrary.FenvitoColumnTypes.Strings;
            listFenvitoColTypes[chSeriennummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.AlphaNumerics;
            listFenvitoColTypes[chChargennummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.AlphaNumerics;
            listFenvitoColTypes[chZeichnungsnummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.AlphaNumerics;
            listFenvitoColTypes[chLagerNummer.Index] = WindowsControlLibrary.FenvitoColumnTypes.Strings;
            listFenvitoColTypes[chLagerBezeichnung.Index] = WindowsControlLibrary.FenvitoColumnTypes.Strings;
            // The type array is handed over before SetListViewColumns so the base class has both
            // when it sets up its columns.
            this.SetColumnTypes(listFenvitoColTypes);

            base.SetListViewColumns();
        }

        /// <summary>
        /// Initiiert das Control sobald ein neuer Artikel in die Maske geladen wird inkl. Darstellung der Reststücken
        /// </summary>
        /// <param name="artikel"></param>
        public void Init(Artikel.Artikelstamm.Artikel artikel)
        {
            // Clearing the cache makes the next LadeReststücke read the pieces of the new article
            // instead of showing the previous article's list.
            this.reststücke = null;
            aktArtikel = artikel;
            // Makes sure the Menge column is visible again for each newly loaded article.
            base.ShowColumn(chMenge);
            return;
        }

        /// <summary>
        /// Fügt ein einzelnes Reststück in der Anzeigeliste mit allen nötigen informationen hinzu
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        public ListViewItem AddReststück(Reststück rs)
        {
            // A null piece produces no row and the caller gets null back.
            if (rs == null)
                return null;
            // A string array as long as the column count makes the item start with one subitem per
            // column, so every chX.Index below is in range.
            ListViewItem lvi = new ListViewItem(new string[this.Columns.Count]);
            lvi.Tag = rs;
            // Pieces with no number yet are shown as "Neu". The colour test below compares the
            // shown text, so any row whose cell reads "Neu" gets the ActiveCaption colour.
            lvi.SubItems[chReststücknummer.Index].Text = string.IsNullOrEmpty(rs.Reststücknummer) ? "Neu" : rs.Reststücknummer;
            if (lvi.SubItems[chReststücknummer.Index].Text == "Neu")
                lvi.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            lvi.SubItems[chBezeichnung.Index].Text = rs.Bezeichnung;
            // Each amount is shown as its formatted number followed by its current unit, for
            // example a value of 2.5 in unit m as "2.5 m" if the formatter leaves it that way;
            // Menge, MengePPS and the three dimensions must be non-null.
            lvi.SubItems[chMenge.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.Menge.Wert) + " " + rs.Menge.AktEinheit.ToString();
            lvi.SubItems[chMengeLagerPPS.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.MengePPS.Wert) + " " + rs.MengePPS.AktEinheit.ToString();
            lvi.SubItems[chLänge.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.Länge.Wert) + " " + rs.Länge.AktEinheit.ToString();
            lvi.SubItems[chBreite.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.Breite.Wert) + " " + rs.Breite.AktEinheit.ToString();
            lvi.SubItems[chHöhe.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.Höhe.Wert) + " " + rs.Höhe.AktEinheit.ToString();
            lvi.SubItems[chSeriennummer.Index].Text = string.IsNullOrEmpty(rs.Seriennummer) ? "" : rs.Seriennummer;
            lvi.SubItems[chChargennummer.Index].Text = string.IsNullOrEmpty(rs.Chargennummer) ? "" : rs.Chargennummer;
            lvi.SubItems[chZeichnungsnummer.Index].Text = string.IsNullOrEmpty(rs.Zeichnungsnummer) ? "" : rs.Zeichnungsnummer;
            // The storage location object is kept in the Lager subitem's Tag; without a location
            // both storage cells stay empty and that Tag is null.
            if (rs.LagerPlatz != null)
            {
                lvi.SubItems[chLagerNummer.Index].Text = rs.LagerPlatz.FullNumber;
                lvi.SubItems[chLagerBezeichnung.Index].Text = rs.LagerPlatz.FullName;
                lvi.SubItems[chLagerBezeichnung.Index].Tag = rs.LagerPlatz;
            }
            else
                lvi.SubItems[chLagerBezeichnung.Index].Tag = null;
            lvi.SubItems[chHöhe.Index].Text = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(rs.Höhe.Wert) + " " + rs.Höhe.AktEinheit.ToString();
            // The Typ column tells archived pieces from normal ones; LadeReststücke skips archived
            // pieces unless Archiv is true.
            if (rs.Archiv)
                lvi.SubItems[chTyp.Index].Text = "Archiv";
            else
                lvi.SubItems[chTyp.Index].Text = "Reststück";
            // The row is added through AddOptimiert; callers that add several rows call
            // Items.ShowAddedListViewItems afterwards.
            this.Items.AddOptimiert(lvi);
            return lvi;
        }
        /// <summary>
        /// Replaces the selected row with a freshly built row for rs at the same position and
        /// leaves the new row selected and checked. A row must be selected, otherwise
        /// SelectedItems[0] throws.
        /// </summary>
        private void UpdateReststückLvi(Reststück rs)
        {
            ListViewItem lvi = AddReststück(rs);
            // The index is read before the old row is removed so the new row can be inserted where
            // the old one was.
            int index = this.SelectedItems[0].Index;
            this.SelectedItems[0].Checked = false;
            this.SelectedItems[0].Remove();
            Items.Insert(index, lvi);
            lvi.Selected = true;
            lvi.Checked = true;
        }
        /// <summary>
        /// Lets a caller supply the pieces to show; a list set here is used as-is by LadeReststücke
        /// as long as it is not empty.
        /// </summary>
        public System.Collections.Generic.List<Reststück> Reststücke
        {
            get
            {
                return reststücke;
            }
            set
            {
                reststücke = value;
            }
        }
        /// <summary>
        /// Adds rows for the cached pieces, loading them from the current article first if the
        /// cache is null or empty. With no article set it uses whatever list was assigned through
        /// Reststücke.
        /// </summary>
        public void LadeReststücke()
        {
            // Articles without remnant management show nothing.
            if (aktArtikel != null && aktArtikel.Reststückverwaltung == false)
                return;

            if (aktArtikel != null)
            {
                if (Reststücke == null || Reststücke.Count == 0)
                {
                    try
                    {
                        // Reading the article's pieces can throw FenvitoRecordNotFoundException;
                        // the message is shown as a hint and no rows are added.
                        Reststücke = aktArtikel.Reststücke;
                    }
                    catch (FenvitoRecordNotFoundException ex)
                    {
                        MessageBox.Show(ex.Message, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
            BeginUpdate();
            foreach (Reststück rs in Reststücke)
            {
                // Archived pieces are listed only in archive mode.
                if (this.Archiv == false && rs.Archiv == true)
                    continue;
                // Pieces without an amount or without a unit are skipped, because AddReststück
                // formats Menge together with its unit.
                if (rs.Menge == null || rs.Menge.AktEinheit == null) // Reststücke ohne Menge zeigen wir nicht an
                    continue;
                AddReststück(rs);
                // DoEvents after each row keeps the window responsive while many pieces are added;
                // it also lets other queued UI events run in the middle of the load.
                System.Windows.Forms.Application.DoEvents();
            }
            // Called once after the loop for all rows added through AddOptimiert.
            this.Items.ShowAddedListViewItems();
            EndUpdate();
        }

        /// <summary>
        /// Archive mode: when true, archived pieces are also loaded, and an edit that archives a
        /// piece keeps its row instead of removing it.
        /// </summary>
        public bool Archiv
        {
            get
            {
                return this.archiv;
            }
            set
            {
                this.archiv = value;
            }
        }

        /// <summary>
        /// Full refresh: empties the list, reloads the pieces of the current article and then
        /// applies the user's saved sort column from the database. The BeginUpdate/EndUpdate pair
        /// here encloses the one inside LadeReststücke.
        /// </summary>
        public void FillListView()
        {

            this.Items.Clear();
            // With no article the list simply stays empty.
            if (aktArtikel == null)
                return;
            this.BeginUpdate();

            if (aktArtikel.Reststückverwaltung)
            {
                LadeReststücke();
            }

            // Runs even when the article has no remnant management, so the stored sort setting is
            // loaded in either case.
            this.Load_CustomSortColumn(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung, true);
            this.EndUpdate();
        }

        /// <summary>
        /// Colours a row by comparing menge with mengeVar: menge is first converted to mengeVar's
        /// unit, then greater, equal and smaller each get their own fixed colour. Nothing happens
        /// without an article licence or when either argument is null.
        /// </summary>
        private void SetLviColor(ListViewItem lvi, WertEinheit menge)
        {
            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Articles) == 0)
                return;
            if (lvi == null || menge == null)
                return;
            menge.ConvertTo(this.mengeVar.AktEinheit);
            if (menge.Wert > this.mengeVar.Wert)
                lvi.ForeColor = System.Drawing.Color.FromArgb(0, 112, 32);
            else if (menge.Wert == this.mengeVar.Wert)
                lvi.ForeColor = System.Drawing.Color.FromArgb(112, 160, 0);
            else
                lvi.ForeColor = System.Drawing.Color.FromArgb(144, 144, 144);
        }

        /// <summary>
        /// Creates anz new pieces as copies of quelle, saves each, adds a row for each and then
        /// checks all new rows; anz of zero or less creates nothing.
        /// </summary>
        private void ErstelleReststücke(int anz, Reststück quelle)
        {
            if (anz == 0)
                return;
            System.Collections.Generic.List<ListViewItem> liste = new System.Collections.Generic.List<ListViewItem>();
            for (int i = 0; i < anz; i++)
            {
                // Each copy gets the article loaded again from the source's VariantenID, so the
                // copies belong to the same variant as quelle.
                Reststück rs = new Reststück(Artikel.Artikelstamm.Artikel.Load(quelle.VariantenID), true);
                rs.Kopieren(quelle);
                // Saved before the row is added, so AddReststück usually sees the number assigned
                // on saving instead of showing "Neu".
                rs.Save();
                ListViewItem lvi = AddReststück(rs);
                
                liste.Add(lvi);
            }
            // The new rows are checked only after ShowAddedListViewItems has run for them.
            Items.ShowAddedListViewItems();
            foreach (ListViewItem lvi in liste)
                lvi.Checked = true;
        }

        /// <summary>
        /// Routes the paste keys to the clipboard matcher and leaves all other keys to the base
        /// class.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // && binds tighter than ||, so the first key combination counts only while the control
            // has focus, while Ctrl+V is handled regardless of focus.
            if (this.Focused && keyData == (Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift | Keys.Insert)
                || keyData == (Keys.V | Keys.Control))
            {
                miInsertFromClipboard_Click(null, null);
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Needs a selected row and at least one article licence; on a protected list it does
        /// nothing. Opens the edit dialog for the selected piece and applies the result to that
        /// row.
        /// </summary>
        private void lvReststücke_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (SelectedItems.Count == 0 || CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Articles) == 0)
                return;

            if (this.Protected == false)
            {
                ReststückEditDialog dlg = new ReststückEditDialog(CallaTia.LizenzTyp.Articles, "CA", ((ListViewItem)SelectedItems[0]).Tag as Reststück);

                DialogResult res = dlg.ShowDialog();
                // The cache is cleared after every dialog, whatever the result, because the piece
                // may have been changed or deleted in the dialog.
                this.reststücke = null;
                if (res == DialogResult.OK)
                {
                    // A piece that became archived while the list is not in archive mode is taken
                    // out of the list instead of being updated.
                    if (this.archiv == false && dlg.Reststück.Archiv == true)
                    {
                        ((ListViewItem)SelectedItems[0]).Remove();
                        return;
                    }
                    else
                        UpdateReststückLvi(dlg.Reststück);
                }
                else if (res == DialogResult.Ignore) // lösche
                    ((ListViewItem)SelectedItems[0]).Remove();
            }
        }

        /// <summary>
        /// Deletes the first selected piece from the database, clears the cache and removes its
        /// row; it only acts when the menu entry is enabled and a row is selected.
        /// </summary>
        private void OnLöschen(Object sender, EventArgs e)
        {
            if (miLöschen.Enabled && this.SelectedItems.Count > 0)
            {
                // Relies on each row's Tag holding its Reststück, as set by AddReststück.
                Reststück r = this.SelectedItems[0].Tag as Reststück;
                r.Delete();
                this.reststücke = null;
                ((ListViewItem)SelectedItems[0]).Remove();
            }
        }

        /// <summary>
        /// Checks every row except the base class's NeuItem.
        /// </summary>
        private void miAlleMarkieren_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] != NeuItem)
                    Items[i].Checked = true;
            }
        }

        /// <summary>
        /// Flips each row's check mark, again leaving NeuItem as it is.
        /// </summary>
        private void miMarkierungUmkehren_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Items[i] != NeuItem)
                    Items[i].Checked = !Items[i].Checked;
        }

        /// <summary>
        /// Checks rows whose serial, batch and drawing numbers match the clipboard text. Each text
        /// line is one query of up to three terms, split at tabs or commas; a row matches when each
        /// term equals one of its non-empty numbers, compared trimmed and case-insensitively.
        /// </summary>
        private void miInsertFromClipboard_Click(object sender, EventArgs e)
        {
            // Disabled or protected lists ignore pasting; the key handler calls this with null
            // arguments, so the same checks apply there.
            if (!miInsertFromClipboard.Enabled || this.Protected)
                return;
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                // Line breaks become ';' and tabs become ','. For example "SN1\tCH2\r\nSN3"
                // becomes "SN1,CH2 ;SN3", so the lines are "SN1,CH2 " and "SN3".
                string[] lines = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',').Split(';');

                foreach (string s in lines)
                {
                    if (s.Trim() == "")
                        continue;

                    string[] split = s.Split(',');
                    System.Collections.Generic.List<string> search = new System.Collections.Generic.List<string>();
                    foreach (string s2 in split)
                    {
                        // Empty cells are dropped and only the first three non-empty terms count,
                        // so "SN1,,CH2" gives the terms sn1 and ch2.
                        if (!string.IsNullOrEmpty(s2.Trim()) && search.Count < 3)
                            search.Add(s2.Trim().ToLower());
                    }
                    if (search.Count > 0)
                    {
                        foreach (ListViewItem lvi in Items)
                        {
                            // Rows already checked are left alone, so a row checked by an earlier
                            // clipboard line stays checked when later lines do not match it.
                            if (lvi.Checked == true)
                                continue;
                            bool valid = true;
                            System.Collections.Generic.List<string> searchWords = new System.Collections.Generic.List<string>();
                            if (!string.IsNullOrEmpty(lvi.SubItems[chSeriennummer.Index].Text))
                                searchWords.Add(lvi.SubItems[chSeriennummer.Index].Text.Trim().ToLower());
                            if (!string.IsNullOrEmpty(lvi.SubItems[chChargennummer.Index].Text))
                                searchWords.Add(lvi.SubItems[chChargennummer.Index].Text.Trim().ToLower());
                            if (!string.IsNullOrEmpty(lvi.SubItems[chZeichnungsnummer.Index].Text))
                                searchWords.Add(lvi.SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());
                            // Rows without any of the three numbers can never match and keep their
                            // current state.
                            if (searchWords.Count == 0)
                                continue;
                            // All terms must be found. Example: terms sn1 and ch2 match a row with
                            // serial "SN1" and batch "ch2", but not a row that has only serial
                            // "SN1".
                            foreach (string s2 in search)
                            {
                                bool found = false;
                                foreach (string sSW in searchWords)
                                {
                                    if (s2 == sSW)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (found == false)
                                {
                                    valid = false;
                                    break;
                                }
                            }
                            // Unchecked rows that were tested are set to the result, so a match
                            // checks them and a mismatch leaves them unchecked.
                            lvi.Checked = valid;
                        }
                    }
                }
            }
            else
                WindowsControlLibrary.FenvitoEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
        }

        /// <summary>
        /// Runs each time the menu opens: pasting is offered only when there are rows to match, and
        /// the separator shows only when at least one of the entries after it is enabled.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            miInsertFromClipboard.Visible = this.Items.Count > 0;
            miInsertFromClipboard.Enabled = this.Items.Count > 0;
            this.miSep.Visible = miInsertFromClipboard.Enabled || miLöschen.Enabled;
        }
        /// <summary>
        /// Backing field of the Archiv property; false by default, so archived pieces are hidden
        /// until the property is set.
        /// </summary>
        private bool archiv = false;
    }
}
