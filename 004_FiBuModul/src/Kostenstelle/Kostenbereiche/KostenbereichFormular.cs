/*
 * Lets the user edit cost areas (Kostenbereich) in a form that pairs a search panel listing the
 * areas with a tab page holding the selected area's fields and the cost centers assigned to it.
 * Selecting a row in the search list first runs the save prompt, then loads the record with that
 * row's ID into the fields and queries the cost centers whose KostenbereichID matches it. Saving
 * copies the fields back into the record, saves it and rewrites the matching search-list row. Cost
 * centers are assigned to or released from the area by setting their own KostenbereichID and
 * saving each one. While edit mode is on and a cost center is selected, New and Delete act on cost
 * centers instead of on the area.
 */
using System;
using FiBuModul.Kostenstelle;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Kostenstelle.Kostenbereiche
{
    /// <summary>
    /// Stellt einen Kostenbereich dar.
    /// </summary>
    public partial class KostenbereichFormular : ZephirBaseForm2
    {
        #region Felder

        /// <summary>
        /// The record shown in the tab page, or null when no area is selected. Speichern and
        /// Verwerfen use it without a null check; they are reachable only while their toolbar
        /// buttons are enabled, and UpdateButtons disables both when this is null.
        /// </summary>
        private Kostenbereich aktBereich;

        /// <summary>
        /// True only while Neu inserts the new record's row into the search list.
        /// KostenbereichListView_SelectedIndexChanged returns at once during that time, so the
        /// insert does not trigger the save prompt or reload a record.
        /// </summary>
        private bool inserting;

        #endregion



        #region Konstruktor

        /// <summary>
        /// Erstellt ein neues UI eines Kostenbereichs.
        /// </summary>
        /// <param name="User">aktueller Benutzer</param>
        public KostenbereichFormular(User User)
            : this(User, false, null)
        {
        }


        /// <summary>
        /// Erstellt ein neues UI eines Kostenbereichs.
        /// </summary>
        /// <param name="User">aktueller Benutzer</param>
        public KostenbereichFormular(User User, bool Suche, string Nummer)
            : base(User, CallaTia.LizenzTyp.FiBu, "29")
        {
            this.user = User;

            InitializeComponent();

            // Hands the search panel and the tab control to the base form, together with the
            // search-mode flag.
            this.InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, Suche);

            // Without a current user, the constructor stops here: no database connection, toolbar
            // changes or event wiring happen.
            if (User.Current == null) return;
            this.dbConn = this.user.Datenbankverbindung;

            // In search mode only the search panel stays visible.
            if (Suche) this.tcFormular.Visible = false;

            // Print and copy are taken off the toolbar; Kopieren is empty and Drucken only shows a
            // message.
            this.toolStripBase.Items.Remove(this.tsDrucken);
            this.toolStripBase.Items.Remove(this.tsKopieren);

            buErweitern.Visible = false;

            ucSuchPanel.SuchfeldFokussieren();
            ucSuchPanel.VorauswahlSetzen(Nummer);
            ucSuchPanel.KostenbereichListView.SelectedIndexChanged += KostenbereichListView_SelectedIndexChanged;
            ucSuchPanel.KostenbereichListView.ItemActivate += KostenbereichListView_ItemActivate;

            ChangedHandlerInstallieren(tcFormular);

            // At this point aktBereich is still null, so the form starts read-only and
            // UpdateButtons leaves only New enabled.
            Editiermodus(false);
            UpdateButtons();
        }

        #endregion



        #region Eigenschaften

        /// <summary>
        /// Liefert den aktuellen Datensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // The base form reaches the current record through this property.
            get { return aktBereich; }
        }

        public Kostenbereich Kostenbereich
        {
            get { return aktBereich; }
        }

        #endregion



        #region Methoden

        /// <summary>
        /// Does nothing without a record. The fields are reloaded only when QueryEditmode returns
        /// true, but edit mode is switched on in both cases. Only an ApplicationException is caught
        /// here and shown as a notification.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (Datensatz == null) { return; }
            try
            {
                if (aktBereich.QueryEditmode())
                    MaskenLaden();
                Editiermodus(true);
                tbNummer.Focus();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }


        /// <summary>
        /// Wird aufgerufen, wenn ein Kostenbereich aus der Liste der Kostenbereiche ausgewählt wird.
        /// </summary>
        private void BereichAusgewählt(int ID)
        {
            // Edit mode is left for the old record before it is replaced.
            BearbeitenVerlassen(false);

            // An invalid ID clears the record, and MaskenLaden then empties the tab control.
            aktBereich = (DatensatzToolkit.IsValidID(ID)) ? new Kostenbereich(user, ID) : null;

            MaskenLaden();
        }

        protected override void Drucken()
        {
            MessageBox.Show(this,
                             Sprachtools.Translate("Es wurde leider kein passendes Formular gefunden.\nBitte wenden Sie sich an Ihren Fachhändler."),
                             Sprachtools.Translate("Hilfe"),
                             MessageBoxButtons.OK);
        }

        /// <summary>
        /// Wird aufgerufen, wenn kein Kostenbereich aus der Liste der Kostenbereiche ausgewählt wird.
        /// </summary>
        private void KeinBereichAusgewählt()
        {
            // Unlike BereichAusgewählt, passes true when leaving edit mode.
            BearbeitenVerlassen(true);

            aktBereich = null;
            // The whole form is emptied only when pageflag is not set.
            if (!this.pageflag)
                LeereMaskeLaden(this);
        }

        protected override void Kopieren()
        {
        }

        private void KostenstelleEntfernen()
        {
            // The confirmation runs before the try block. On No, nothing is changed and only the
            // buttons are refreshed.
            DialogResult dr = MessageBox.Show(this,
                Sprachtools.Translate("Möchten Sie diese Kostenstelle wirklich aus dem Kostenbereich löschen?"),
                Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);

            try
            {
                if (dr == DialogResult.Yes)
                {
                    // Tag holds the cost center ID as an int. Only the first selected item is
                    // handled, even though the list allows multi-select. The cost center leaves the
                    // area as adding one enters it: through its KostenbereichID.
                    Kostenstelle kostenstelle = new Kostenstelle(this.user, (int)this.lvKostenstellen.SelectedItems[0].Tag);
                    // The row is removed from the list only after Save returns. A failing Save
                    // leaves the list unchanged and shows the error as a notification.
                    kostenstelle.KostenbereichID = 0;
                    kostenstelle.Save();
                    this.lvKostenstellen.DeleteItem(kostenstelle.ID);
                }
                this.UpdateButtons();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        private void KostenstelleHinzufügen()
        {
            try
            {
                // Opens the cost center selection dialog. Cancelling it, or confirming without a
                // selection, changes nothing. The early return also skips the reload below.
                using (KostenstelleForm KstForm = new KostenstelleForm(true, ""))
                {
                    if (KstForm.ShowDialog(this) == DialogResult.OK)
                    {
                        Kostenstelle kst = KstForm.GewählteKstKtr;
                        if (kst == null)
                            return;
                        // A cost center that already belongs to another valid area is moved only
                        // after the user confirms. Example: a cost center in area 5, opened while
                        // area 7 is shown, prompts with area 5's Bezeichnung, and Yes sets its
                        // KostenbereichID to 7. A cost center with no valid area, or one already
                        // in this area, is saved with this area's ID straight away.
                        if (DatensatzToolkit.IsValidID(kst.KostenbereichID) && kst.KostenbereichID != this.aktBereich.ID)
                        {
                            if (MessageBox.Show(this,
                                                 Sprachtools.Translate(
                                                     "Die Kostenstelle ist bereits dem Kostenbereich \"{0}\" zugeordnet." +
                                                     "\nMöchten Sie diese Zuordnung ändern?", new Kostenbereich(user, kst.KostenbereichID).Bezeichnung),
                                                 Sprachtools.Translate("Zuordnung vorhanden"),
                                                 MessageBoxButtons.YesNo) ==
                                DialogResult.Yes)
                            {
                                kst.KostenbereichID = this.aktBereich.ID;
                                kst.Save();
                            }
                        }
                        else
                        {
                            kst.KostenbereichID = this.aktBereich.ID;
                            kst.Save();
                        }
                    }
                }
                // Reloading the fields also rebuilds the cost center list from the database, so a
                // new assignment appears.
                this.MaskenLaden();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        protected override void Löschen()
        {
            // Guards against calls from a shortcut or handler while Delete is disabled or no
            // record is loaded.
            if (!tsLöschen.Enabled || aktBereich == null) return;

            try
            {
                // In edit mode a selected cost center takes priority. Delete then removes that
                // assignment instead of the whole area.
                if (this.lvKostenstellen.SelectedItems.Count > 0 && this.editiermodus)
                {
                    KostenstelleEntfernen();
                    return;
                }
                else if (MessageBox.Show(this,
                    Sprachtools.Translate("Möchten Sie diesen Kostenbereich wirklich löschen?"),
                    Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.Yes)
                {
                    aktBereich.Delete();

                    // The search-list row is removed only when the record reports itself as
                    // deleted after Delete.
                    if (aktBereich.Deleted)
                        ucSuchPanel.KostenbereichListView.DeleteItem(aktBereich.ID);
                }
                MaskenLaden();
                UpdateButtons();
            }
            catch (Exception e)
            {
                ZephirEvents.Notification(e);
            }
            finally
            {
                // Runs on every path, including the early return after KostenstelleEntfernen, so
                // the record always leaves edit mode here.
                if (aktBereich != null)
                    aktBereich.LeaveEditmode();
            }
        }

        /// <summary>
        /// Lädt die Daten eines Kostenbereichs.
        /// </summary>
        protected override void MaskenLaden()
        {
            try
            {
                if (aktBereich == null)
                {
                    // With no record, only the tab control is emptied; the search panel keeps its
                    // content.
                    LeereMaskeLaden(this.tcFormular);
                }
                else
                {
                    this.tbBezeichnung.Text = aktBereich.Bezeichnung;
                    this.tbNummer.Value = aktBereich.Nummer;
                    this.cbObligatorisch.Checked = aktBereich.Obligatorisch;
                    this.cbStandard.Checked = aktBereich.Standard;
                    this.tbBemerkung.Text = aktBereich.Bemerkung;
                    this.tbGKF.Value = aktBereich.Gemeinkostenfaktor;
                    // The cost center list is queried again on every load, so it always reflects
                    // the database.
                    UpdateKostenstellenListView();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        protected override void Neu()
        {
            // Speicherabfrage can cancel the whole action. This happens before the edit-mode
            // branch, so adding a cost center is also subject to the save prompt.
            if (!tsNeu.Enabled || !Speicherabfrage())
                return;

            try
            {
                // This mirrors Löschen: in edit mode with a cost center selected, New adds a cost
                // center to this area instead of creating a new area.
                if (this.lvKostenstellen.SelectedItems.Count > 0 && this.editiermodus)
                {
                    KostenstelleHinzufügen();
                    return;
                }

                BearbeitenVerlassen(true);

                // The new, unsaved record's ID is inserted into the search list under the
                // inserting flag. Bearbeiten then puts it straight into edit mode.
                aktBereich = new Kostenbereich(user);
                inserting = true;
                ucSuchPanel.ActiveListView.InsertNewItem(aktBereich.ID);
                inserting = false;
                MaskenLaden();

                Bearbeiten();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        protected override void Schnelldrucken()
        {

        }


        /// <summary>
        /// Speichert die Angaben zum Kostenbereich.
        /// </summary>
        protected override bool Speichern()
        {
            // Returns false without touching the record when saving is disabled or any control
            // fails validation.
            if (!tsSpeichern.Enabled || !this.ValidateAllControls(this)) return false;

            try
            {
                // All six fields are copied into the record before a single Save.
                aktBereich.Bezeichnung = this.tbBezeichnung.Text;
                aktBereich.Nummer = this.tbNummer.Value;
                aktBereich.Obligatorisch = this.cbObligatorisch.Checked;
                aktBereich.Standard = this.cbStandard.Checked;
                aktBereich.Bemerkung = this.tbBemerkung.Text;
                aktBereich.Gemeinkostenfaktor = tbGKF.Value;
                aktBereich.Save();

                // The search-list row is rewritten only after Save succeeds. Any exception is
                // shown and makes the method return false.
                UpdateListView();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
            finally
            {
               // Edit mode is left whether the save succeeded or failed.
               aktBereich.LeaveEditmode();
            }

            return true;
        }


        /// <summary>
        /// Aktualisiert den Zustand der Toolstrip-Buttons.
        /// </summary>
        protected override void UpdateButtons()
        {
            // New is always available, even without a record.
            tsNeu.Enabled = true;

            if (aktBereich != null)
            {
                tsKopieren.Enabled = true;
                // Discard and save are enabled only for records that are modified or not yet
                // stored.
                tsVerwerfen.Enabled = aktBereich.Modified || aktBereich.IsNew;
                tsSpeichern.Enabled = aktBereich.Modified || aktBereich.IsNew;

                tsLöschen.Enabled = !aktBereich.IsNew;

                tsBearbeiten.Enabled = !editiermodus;

                // In edit mode, a selected cost center takes over the delete button, which is
                // enabled only when the row's Tag holds an ID. Edit and copy are disabled while
                // the row is selected. Rows built by UpdateKostenstellenListView always carry a
                // Tag.
                if (editiermodus && this.lvKostenstellen.SelectedItems.Count > 0)
                {
                    tsLöschen.Enabled = (this.lvKostenstellen.SelectedItems[0].Tag != null);
                    tsBearbeiten.Enabled = false;
                    tsKopieren.Enabled = false;
                }
            }
            else
            {
                tsLöschen.Enabled = false;
                tsKopieren.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
                tsBearbeiten.Enabled = false;
            }
        }

        private void UpdateKostenstellenListView()
        {
            try
            {
                string aktiv = Sprachtools.Translate("aktiv");
                string passiv = Sprachtools.Translate("passiv");
                this.lvKostenstellen.Empty();

                // The query is built from two integer values, the cost center type ID and the area
                // ID. It returns only this area's cost centers, ordered by Nummer.
                ZephirDataTable table = new ZephirDataTable(this.user.Datenbankverbindung,
                    "SELECT * FROM kostenstelle WHERE eTyp=" + KstKtrTyp.Kostenstelle.ID +
                    " AND KostenbereichID=" + this.aktBereich.ID +
                    " ORDER BY Nummer");

                table.First();

                while (!table.EOF)
                {
                    // Each item starts with one empty string per column, so its subitems can be
                    // indexed by each column header's Index even after the columns are reordered.
                    ListViewItem item = new ListViewItem(new String[lvKostenstellen.Columns.Count]);
                    item.Tag = table.GetInt32("KostenstelleID");
                    lvKostenstellen.Items.Add(item);
                    item.SubItems[chNummer.Index].Text = table.GetString("Nummer");
                    item.SubItems[chBezeichnung.Index].Text = table.GetString("aName");
                    // The Boolean flag is shown as the translated word for active or passive.
                    item.SubItems[chAktiv.Index].Text = table.GetBoolean("bAktiv") ? aktiv : passiv;
                    // Shown with two decimals in the current culture, for example 15 becomes
                    // "15.00" or "15,00".
                    item.SubItems[chGKZS.Index].Text = table.GetDecimal("fpLohnkostenZuschlagsSatz").ToString("n2");

                    table.Next();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Aktualisiert die Einträge des aktuellen Kostenbereichs in der Liste der Kostenbereiche.
        /// </summary>
        public void UpdateListView()
        {
            // The row is found through its Tag, which holds the area ID. If no row matches,
            // nothing is updated.
            ListViewItem item = ucSuchPanel.KostenbereichListView.FindByTag(aktBereich.ID);
            if (item != null)
            {
                // Pads the row with empty subitems up to the column count before fixed indexes 0
                // to 2 are written.
                while (item.SubItems.Count < ucSuchPanel.KostenbereichListView.Columns.Count)
                    item.SubItems.Add("");
                item.SubItems[0].Text = aktBereich.Nummer.ToString();
                item.SubItems[1].Text = aktBereich.Bezeichnung;
                item.SubItems[2].Text = aktBereich.Gemeinkostenfaktor.ToString("n2");
            }
        }

        protected override void Verwerfen()
        {
            if (!this.tsVerwerfen.Enabled) return;
            try
            {
                BearbeitenVerlassen(true);

                // After Reject, a record that is still new was never stored, so its row is removed
                // from the search list.
                aktBereich.Reject();
                if (aktBereich.IsNew)
                    ucSuchPanel.KostenbereichListView.DeleteItem(aktBereich.ID);
                MaskenLaden();
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        #endregion



        #region Events

        public void KostenbereichListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row in the search list puts the loaded area into edit mode.
            Bearbeiten();
        }

        public void KostenbereichListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.inserting) return;

            // If the save prompt returns false, the selection change is ignored and the previous
            // record stays loaded.
            if (Speicherabfrage())
            {
                if (ucSuchPanel.KostenbereichListView.SelectedItems.Count != 0)
                {
                    if (!this.pageflag)
                        Editiermodus(false);
                    // The Tag of a search-list row holds the area ID as an int.
                    BereichAusgewählt((int)ucSuchPanel.KostenbereichListView.SelectedItems[0].Tag);
                }
                else
                    KeinBereichAusgewählt();

                UpdateButtons();
            }
        }

        private void lvKostenstellen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Returns only when the form is outside edit mode and the user also lacks edit
            // permission.
            if (!editiermodus && !PermSet.Edit) return;
            KostenstelleHinzufügen();
        }

        private void lvKostenstellen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            KostenstelleEntfernen();
        }

        private void lvKostenstellen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the delete, edit and copy buttons in step with the cost center selection.
            this.UpdateButtons();
        }
        #endregion

    }
}
