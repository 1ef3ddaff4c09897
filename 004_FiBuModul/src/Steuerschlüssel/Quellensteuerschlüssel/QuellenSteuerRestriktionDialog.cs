/*
 * Dialog for setting up withholding tax. It lists tax key kinds in the search panel on the left.
 * Selecting one loads its tax restrictions into the upper list. For the QuellensteuerGwSt kind it
 * also shows the withholding tax categories; for every other kind it shows the billing-period
 * combo box instead. Restrictions and categories are saved or deleted straight away from the list
 * edit events. Only the period, held in the shared FiBuParameter record, goes through the base
 * form's Bearbeiten, Speichern and Verwerfen cycle. The fields aktSchlüsselart, fibuParameter and
 * editiermodus carry the state between these paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

using static WindowsControlLibrary.Globalization.Sprachtools;

using CallaTia;

using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
    /// <summary>
    /// Class to manage Quellensteuerkategorien
    /// </summary>
    public partial class QuellenSteuerRestriktionDialog : WindowsControlLibrary.Base.ZephirBaseForm3
    {
        #region Membervariables

        /// <summary>
        /// Key kind currently selected in the search panel. It is null when nothing is selected,
        /// and most methods below return early or do nothing in that case.
        /// </summary>
        SchlüsselArt aktSchlüsselart;
        /// <summary>
        /// Accounting parameter record that holds the withholding tax interval edited through
        /// cobPeriode. It is also the record the base form sees through Datensatz.
        /// </summary>
        FiBuParameter fibuParameter;

        #endregion

        #region Constructors

        /// <summary>
        ///  Standard Konstruktor
        /// </summary>
        /// <param name="User"></param>
        public QuellenSteuerRestriktionDialog(User User) : this(User, false, null) { }

        /// <summary>
        /// Interval list for display of Quellensteuerinterval
        /// </summary>
        public string[] Liste = { Translate("monatlich"), Translate("2-monatlich"), Translate("4-monatlich"),
            Translate("vierteljährlich"), Translate("jährlich")};

        /// <summary>
        ///  Constructor - Erzeugt das Formular zum Einrichten der Steuerschlüssel.
        /// </summary>
        /// <param name="User">Der gerade angemeldete Benutzer</param>
        /// <param name="suche">Soll bereits im Formularladen der Suchdialog
        ///                     angezeigt werden? (true/false)</param>
        public QuellenSteuerRestriktionDialog(User User, Boolean suche, string nummer) : base(User, LizenzTyp.Buchhaltung, "29")
        {

            // InitZephirBaseClass is called after InitializeComponent because it is handed the
            // search panel and tab control the designer code has just created.
            InitializeComponent();
            this.InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

            // Without a current user the constructor stops here. The designer controls exist, but
            // the toolbar setup, the parameter load, the event handlers and the initial search are
            // all skipped.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            this.user = User;
            // The toolbar keeps only editing, saving and discarding; new, delete and copy are
            // taken off because key kinds are not created or removed here.
            tsBearbeiten.ToolTipText = Translate("Bearbeiten der ausgewählten Steuerart");
            this.toolStripBase.Items.Remove(this.tsNeu);
            this.toolStripBase.Items.Remove(this.tsLöschen);
            this.toolStripBase.Items.Remove(tsKopieren);
            this.HandBuchTyp = HandBuchTyp.Quellensteuereinrichtung;
            ucSuchPanel.User = user;
            // The combo box index doubles as the interval ID (see Speichern and MaskenLaden), so
            // the order of Liste must match the ID order of the intervals.
            cobPeriode.Items.AddRange(Liste);
            try
            {
                // A failed load only notifies; fibuParameter then stays null and Bearbeiten,
                // MaskenLaden and Verwerfen skip the parameter work.
                fibuParameter = FiBuParameter.GetFibuParameter(user);
            }
            catch (Exception e)
            {
                // The error is only reported to the user; construction carries on.
                ZephirEvents.Notification(e.Message);
            }
            // Eventhandlerzuweisen
            ucSuchPanel.SteuerArtListView.SelectedIndexChanged += SteuerArtListView_SelectedIndexChanged;
            // Activating a key kind (for example with Enter) starts editing directly.
            ucSuchPanel.SteuerArtListView.ItemActivate += SteuerArtListView_ItemActivate;

            // ChangedHandler
            ChangedHandlerInstallieren(cobPeriode);

            // Neuladen anhand auswahl
            KeinStSchlüsselAusgewählt();   // StartUp Selection

            // Daten ins Suchpanel laden
            ucSuchPanel.SucheBeginnen();
        }
        #endregion

        #region overriden Base Members

        /// <summary>
        /// Gibt den aktuell geladenen Datensatz zurück
        /// </summary>
        protected override IDatensatz Datensatz => fibuParameter;

        /// <summary>
        /// Bearbeiten - Implementiert den Bearbeiten Button.
        /// </summary>
        protected override void Bearbeiten()
        {
            // Guards against the activate event calling this while editing is already under way or
            // not allowed.
            if (!tsBearbeiten.Enabled)
                return;

            if (aktSchlüsselart == null || fibuParameter == null)
                return;

            // The button is disabled before anything else. If the period box is hidden, it stays
            // disabled and edit mode is not entered.
            this.tsBearbeiten.Enabled = false;
            if (cobPeriode.Visible)
            {
                // The record is switched into edit mode before the form's controls are unlocked.
                this.fibuParameter.QueryEditmode();
                this.Editiermodus(true);
                // For every kind except QuellensteuerGwSt, the category list is marked protected
                // while editing.
                if (aktSchlüsselart.ID != SchlüsselArt.QuellensteuerGwSt.ID)
                    lvQStKategorie.Protected = true;
            }
        }

        /// <summary>
        /// Drucken
        /// </summary>
   
        protected override void Drucken() { }

        /// <summary>
        /// Wechselt Editiermodus um
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            // The flag set here is read by UpdateButtons and by all list edit handlers.
            this.editiermodus = editable;
            foreach (TabPage tp in tcFormular.TabPages)
            {
                // Edit state is applied to every control on each tab page.
                SetEditable(tp, editable);
            }
            // When leaving edit mode, focus goes back to the base form's active list view.
            if (!editable)
            {
                // Change focus
                this.ActiveListView.Focus();
            }
            this.UpdateButtons();
        }

        /// <summary>
        /// Kopieren
        /// </summary>
        protected override void Kopieren()
        {
           
        }


        /// <summary>
        /// Löschen
        /// </summary>
        protected override void Löschen()
        {
          
        }

        /// <summary>
        /// Refresh Info in der Maske.
        /// </summary>
        protected override void MaskenLaden()
        {
            // The stored interval is cast to its numeric value and used as the combo box index.
            // For example, interval ID 3 selects the fourth entry, "vierteljährlich".
            if (fibuParameter != null)
                cobPeriode.SelectedIndex = (int)fibuParameter.QStintervall;
        }

        /// <summary>
        /// Neu - Implementiert den Neu Button.
        /// </summary>
      
        protected override void Neu()
        {
           
        }

        /// <summary>
        /// Schnelldrucken
        /// </summary>
       
        protected override void Schnelldrucken() { }

        /// <summary>
        /// Speichern - Implementiert den Speichern Button.
        /// </summary>
        /// <returns>true/false</returns>
        protected override Boolean Speichern()
        {
            // Saving happens only when the button is enabled, parameters are loaded, the user may
            // edit and the period box is shown. In every other case the method still returns true,
            // so callers see success; false comes only from failed validation.
            if (tsSpeichern.Enabled && fibuParameter != null && PermSet.Edit && cobPeriode.Visible)
            {
                if (!ValidateAllControls(this))
                    return false;

                // The selected index is mapped back to an interval by ID, mirroring the cast in
                // MaskenLaden.
                fibuParameter.QStintervall = Base.Abrechnungsintervall.GetByID(cobPeriode.SelectedIndex);
                fibuParameter.Save();
                // Refreshes the buttons after saving so that Speichern and Verwerfen follow the
                // record's Modified state.
                UpdateButtons();
                return true;
            }
            return true;
        }
    
        /// <summary>
        ///  Lädt die Steuerrestriktionen der aktuellen Schlüsselart neu.
        /// </summary>
        private void Steuermatrixladen()
        {
            // With no key kind selected, the restriction list keeps its current content.
            if (aktSchlüsselart != null)
            {
                // The list is cleared first so that reloading never doubles the rows.
                this.lvSteuerrestriktionen.Empty();
                foreach (QuellenSteuerschlüsselRestriktion Restriktion in QuellenSteuerschlüsselRestriktion.SteuerrestriktionenLaden(aktSchlüsselart))
                {
                    InsertListViewItemSteuerrestriktion(Restriktion);
                }
                // The list is sorted after all rows are in.
                lvSteuerrestriktionen.SortBy();
            }
        }

        /// <summary>
        /// Einfügen einer Steuerrestriktion in die Anzeige
        /// </summary>
        /// <param name="Restriktion"></param>
        private void InsertListViewItemSteuerrestriktion(QuellenSteuerschlüsselRestriktion  Restriktion)
        {
            // The string array has one entry per column, so the item starts with as many subitems
            // as there are columns. This lets the update method assign cells by column index. For
            // example, 5 columns give Text plus 4 subitems, 5 cells in all.
            ListViewItem lvi = new ListViewItem(new string[this.lvSteuerrestriktionen.Columns.Count]);
            // The restriction object itself is stored as the tag. Edit and delete read it back
            // from there, and FindByTag looks it up by it.
            lvi.Tag = Restriktion;
            UpdateListViewItemSteuerrestriktion(lvi, Restriktion);
            lvSteuerrestriktionen.Items.Add(lvi);
        }

        /// <summary>
        /// Buttons entsprechend anpassen.
        /// </summary>
        protected override void UpdateButtons()
        {
            // With a key kind selected, editing can start only outside edit mode. Discard and save
            // are offered only when the parameter record reports changes.
            if (aktSchlüsselart != null)
            {
                this.tsBearbeiten.Enabled = !editiermodus;
                // Without loaded parameters there is never anything to save or discard.
                Boolean modified = fibuParameter != null ? fibuParameter.Modified : false;
                tsVerwerfen.Enabled = modified;
                tsSpeichern.Enabled = modified;
               
            }
            else
            {
                // With no key kind selected, everything except new is disabled.
                this.tsNeu.Enabled = true;
                this.tsBearbeiten.Enabled = false;
                this.tsLöschen.Enabled = false;
                this.tsVerwerfen.Enabled = false;
                this.tsSpeichern.Enabled = false;
                this.tsKopieren.Enabled = false;
            }
        }

        /// <summary>
        /// Änderungen Verwerfen
        /// </summary>
        protected override void Verwerfen()
        {
            // The combo box is reset to the stored interval, and the record is marked unchanged
            // before edit mode is left.
            if (cobPeriode.Visible && fibuParameter != null)
            {
                this.cobPeriode.SelectedIndex = (int)fibuParameter.QStintervall;
                fibuParameter.Modified = false;
            }
            BearbeitenVerlassen(true);
        }

        #endregion

        #region Member Methodes

        /// <summary>
        /// Reset Manipulation
        /// </summary>
        private void KeinStSchlüsselAusgewählt()
        {
            // Clears the form unless pageflag is set, forgets the selection and leaves edit mode.
            // It runs at startup and whenever the search panel selection becomes empty.
            if (!pageflag)
                LeereMaskeLaden(tcFormular);
            aktSchlüsselart = null;
            Editiermodus(false);
        }

        /// <summary>
        /// Aktualisieren des Anzeigenlistenviewitems in der Suchliste unten
        /// </summary>
        public void UpdateListView()
        {
            //Richtigen Listviewitem finden
            ListViewItem listitem = ucSuchPanel.SteuerArtListView.FindByTag(aktSchlüsselart);

            // Nothing happens when the current kind has no row in the search list, including when
            // aktSchlüsselart is null.
            if (listitem != null)
            {
                // Pads the row with empty subitems so that indexing by column index cannot run
                // past the end.
                while (listitem.SubItems.Count < ucSuchPanel.SteuerArtListView.Columns.Count)
                    listitem.SubItems.Add("");

                // The number shown is the kind's ID minus SchlüsselArt.Quellensteuerindex, not the
                // raw ID.
                listitem.SubItems[ucSuchPanel.chStSchlID.Index].Text = (aktSchlüsselart.ID - SchlüsselArt.Quellensteuerindex).ToString();
                listitem.SubItems[ucSuchPanel.chSteuerart.Index].Text = aktSchlüsselart.Bezeichnung;
                // The search list is sorted again on column 0 after the row text changes.
                ucSuchPanel.SteuerArtListView.SortBy(0, true);
            }
        }

        /// <summary>
        /// UpdateListViewItem - Aktualisieren eines Kontenkategorielistviewitems.
        /// </summary>
        /// <param name="lvi">Das zu aktualisierende Item</param> :nur oben
        /// <param name="Kategorie">Das Steuerkategorieobjekt für welches das Item angezeigt werden soll</param>
        private void UpdateListViewItemQStKategorie(ListViewItem lvi, QuellenSteuerschlüsselKategorie Kategorie)
        {
            // Rich-text names are converted to plain text for the cell; other names are shown as
            // they are.
            lvi.SubItems[chBezeichnung.Index].Text = Converter.IsRichText(Kategorie.Bezeichnung) ?  Converter.ConvertRtfToText(Kategorie.Bezeichnung) : Kategorie.Bezeichnung;
           
            lvi.SubItems[chDienstleistung.Index].Text = Kategorie.Dienstleistung ? S_Ja : S_Nein;

            lvi.SubItems[chOrt.Index].Text = Kategorie.Ortsbezeichnung;

            // The withholding tax number is written only when it is a valid ID; otherwise the cell
            // keeps its previous text.
            if (DatensatzToolkit.IsValidID(Kategorie.QStNummer))
                lvi.SubItems[chQStNummer.Index].Text = Kategorie.QStNummer.ToString();

            // The rate is formatted with the current culture and given a percent sign, for example
            // "8,1 %" under a German culture.
            lvi.SubItems[chSteuersatz.Index].Text = Kategorie.Steuersatz.ToString() + " %";

            lvi.SubItems[chNummer.Index].Text = Kategorie.Nummer;

           lvi.SubItems[chIntervall.Index].Text = Kategorie.QStintervall.Bezeichnung;
        }

        /// <summary>
        /// UpdateListViewItem - Aktualisieren eines Steuerrestriktionslistviewitems.
        /// </summary>
        /// <param name="lvi">Das zu aktualisierende Item</param> :nur oben
        /// <param name="Restriktion">Das QST-Restriktionsobjekt für welches das Item angezeigt werden soll</param>
        private void UpdateListViewItemSteuerrestriktion(ListViewItem lvi, QuellenSteuerschlüsselRestriktion Restriktion)
        {
            lvi.SubItems[chSteuerart.Index].Text = Restriktion.Schlüsselart.Bezeichnung;
            lvi.SubItems[chSteuerregelungKunde.Index].Text = Restriktion.SteuerregelungKunde.Bezeichnung;
            lvi.SubItems[chSteuerregelungLieferant.Index].Text = Restriktion.SteuerregelungLieferant.Bezeichnung;

            // The cell shows "Nein" when the supplier is exempt (QStBefreitLieferant true) and
            // "Ja" when it is not.
            lvi.SubItems[chLieferantQStBefreit.Index].Text = Restriktion.QStBefreitLieferant ? Sprachtools.S_Nein : Sprachtools.S_Ja;
            // Restrictions without a withholding tax key show an empty cell.
            lvi.SubItems[chQStSchlüssel.Index].Text = Restriktion.Qstschlüssel != null ? Restriktion.Qstschlüssel.Bezeichnung : "";
        }

        #endregion

        #region Control-Events and Methodes

        /// <summary>
        /// Listet Quellenkategoriensätze auf
        /// </summary>
        private void Quellenkategorienladen()
        {
            // The category list is emptied on every call, so for any other key kind it stays
            // empty.
            lvQStKategorie.Empty();
            // Categories are loaded only when the current kind is the QuellensteuerGwSt instance.
            if (aktSchlüsselart != null && aktSchlüsselart == SchlüsselArt.QuellensteuerGwSt) // QSt-Kategorien nur bei QSt-Restriktion.                
            {             
                List<QuellenSteuerschlüsselKategorie> QSTKategorien = QuellenSteuerschlüsselKategorie.QuellenkategorienLaden();
                List<ListViewItem> lvis = new List<ListViewItem>();
                foreach (QuellenSteuerschlüsselKategorie Kategorie in QSTKategorien)
                {
                    ListViewItem lvi = new ListViewItem(new string[lvQStKategorie.Columns.Count]);
                    // Unlike restriction rows, category rows carry only the category ID as their
                    // tag. Edit and delete therefore rebuild the category from the ID, and rows
                    // are found again by ID.
                    lvi.Tag = Kategorie.ID;
                    UpdateListViewItemQStKategorie(lvi, Kategorie);
                    lvis.Add(lvi);
                }
                // All rows are added in one call, and the list is sorted afterwards.
                lvQStKategorie.Items.AddRange(lvis.ToArray());
                lvQStKategorie.SortBy();
            }
        }

        /// <summary>
        /// lvQStKategorie_ItemHinzufügen - ItemHinzufügen von Quellensteuerkategorien.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvQStKategorie_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // This guard returns only when the form is not in edit mode and the user also lacks
            // edit permission; either one lets the handler continue. The other list handlers use
            // the same check.
            if (!editiermodus && !PermSet.Edit) return;
            // New categories can be added only while the QuellensteuerGwSt kind is selected.
            if (aktSchlüsselart.ID == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                QuellenSteuerschlüsselKategorie newKat = new QuellenSteuerschlüsselKategorie();
                // The second dialog argument is false for a new category. The edit handler passes
                // whether the category already has a valid QStID.
                using (QuellenSteuerKategorienEditDialog dlg = new QuellenSteuerKategorienEditDialog(newKat, false))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // After saving, the whole list is rebuilt, and the new row is found again
                        // by ID and selected.
                        newKat.Speichern();
                        Quellenkategorienladen();
                        ListViewItem lvi = lvQStKategorie.FindByTag(newKat.ID);
                        lvi.Selected = true;
                        lvi.Focused = true;
                    }
                }
            }
        }

        /// <summary>
        /// lvSteuerrestriktionen_ItemBearbeiten - ItemBearbeiten von Steuerabhängigkeiten.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvSteuerrestriktionen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (lvSteuerrestriktionen.SelectedItems.Count != 0)
            {
                QuellenSteuerschlüsselRestriktion selectedRestriktion = (QuellenSteuerschlüsselRestriktion)lvSteuerrestriktionen.SelectedItems[0].Tag;
                using (QuellenSteuerRestriktionEditDialog dlg = new QuellenSteuerRestriktionEditDialog(selectedRestriktion))
                {
                    // The restriction is saved only if the dialog was confirmed and reports a
                    // change. The row text is refreshed from the edited object before it is saved.
                    if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Veränderung)
                    {
                        UpdateListViewItemSteuerrestriktion(lvSteuerrestriktionen.SelectedItems[0], selectedRestriktion);
                        selectedRestriktion.Speichern();
                    }
                }
            }
        }

        /// <summary>
        /// lvSteuerrestriktionen_ItemHinzufügen - ItemHinzufügen von Steuerabhängigkeiten.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvSteuerrestriktionen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (aktSchlüsselart != null)
            {
                // The new restriction is created for the current key kind. It is shown in the list
                // and then saved once the dialog is confirmed.
                QuellenSteuerschlüsselRestriktion newRestriktion = new QuellenSteuerschlüsselRestriktion(aktSchlüsselart);
                using (QuellenSteuerRestriktionEditDialog dlg = new QuellenSteuerRestriktionEditDialog(newRestriktion))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        InsertListViewItemSteuerrestriktion(newRestriktion);
                        newRestriktion.Speichern();
                    }
                }
            }
        }

        /// <summary>
        /// lvSteuerrestriktionen_ItemLöschen - ItemLöschen von Steuerabhängigkeiten.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvSteuerrestriktionen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            // Deleting needs a selected row and confirmation with OK in the message box.
            if (lvSteuerrestriktionen.SelectedItems.Count != 0 && DialogResult.OK == MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie die Steuerabhängigkeit löschen wollen?"), Sprachtools.S_Achtung,
                MessageBoxButtons.OKCancel))
            {
                QuellenSteuerschlüsselRestriktion restriktion = (QuellenSteuerschlüsselRestriktion)lvSteuerrestriktionen.SelectedItems[0].Tag;
                // The record is deleted first, then its row is found again by the tag object and
                // removed.
                restriktion.Löschen();
                lvSteuerrestriktionen.FindByTag(restriktion).Remove();
            }
        }

        /// <summary>
        /// lvQStKategorie_ItemLöschen - ItemLöschen von Quellensteuerkategorien.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvQStKategorie_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (lvQStKategorie.SelectedItems.Count != 0 && DialogResult.OK == MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher dass Sie die Quellensteuerkategorie löschen wollen?"), Sprachtools.S_Achtung,
                MessageBoxButtons.OKCancel))
            {
                // The category is rebuilt from the ID stored in the row tag before it is deleted.
                QuellenSteuerschlüsselKategorie kategorie = new QuellenSteuerschlüsselKategorie((int)lvQStKategorie.SelectedItems[0].Tag);
                try
                {
                    kategorie.Löschen();
                    lvQStKategorie.FindByTag(kategorie.ID).Remove();
                }
                catch (Exception ex)
                {
                    // If deleting fails, the message is shown in an error box and the row stays in
                    // the list.
                    MessageBox.Show(this, ex.Message, Translate("Löschen fehlgeschlagen"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
      
        /// <summary>
        /// lvQStKategorie_ItemBearbeiten - ItemBearbeiten von Quellensteuerkategorien
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvQStKategorie_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !PermSet.Edit) return;
            if (lvQStKategorie.SelectedItems.Count != 0)
            {
                // The category is loaded fresh from its ID, so the dialog edits the stored state
                // rather than the row text.
                QuellenSteuerschlüsselKategorie kat = new QuellenSteuerschlüsselKategorie((int)lvQStKategorie.SelectedItems[0].Tag);
                using (QuellenSteuerKategorienEditDialog dlg = new QuellenSteuerKategorienEditDialog(kat,
                    DatensatzToolkit.IsValidID(kat.QStID)))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK && dlg.Veränderung)
                    {
                        // After a confirmed change, the list is rebuilt and the edited row is
                        // selected again by ID.
                        kat.Speichern();
                        Quellenkategorienladen();
                        ListViewItem lvi = lvQStKategorie.FindByTag(kat.ID);
                        lvi.Selected = true;
                        lvi.Focused = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// SteuerArtListView_ItemActivate - Es wird auf die Taste Enter in einer Steuarten-Listviewitem reagiert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SteuerArtListView_ItemActivate(object sender, System.EventArgs e)
        {
            // Run "Bearbeiten"
            this.Bearbeiten();
        }

        /// <summary>
        /// SteuerArtListView_SelectedIndexChanged - Es wird auf ein Steuerartlistviewitem reagiert. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SteuerArtListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // If Speicherabfrage returns false, the selection change is ignored and the current
            // kind and mask stay as they are.
            if (!Speicherabfrage())
                return;

            if (ucSuchPanel.SteuerArtListView.SelectedItems.Count != 0)
            {
                // Any running edit is ended before the new kind is loaded, unless pageflag is set.
                if (!pageflag)
                    Editiermodus(false);

                // Each search panel row carries its SchlüsselArt as its tag.
                this.aktSchlüsselart = (SchlüsselArt)ucSuchPanel.SteuerArtListView.Items[ucSuchPanel.SteuerArtListView.SelectedIndices[0]].Tag;
                Steuermatrixladen();

                // Wenn QST-Schlüsselart, dann Quellensteuerkategorien anzeigen, ansonsten Abrechnungsperiode
                if (aktSchlüsselart.ID != SchlüsselArt.QuellensteuerGwSt.ID)
                {
                    // For kinds other than QuellensteuerGwSt, the category group is hidden and the
                    // period selector is shown. Because of this, Bearbeiten, Speichern and
                    // Verwerfen only do their parameter work for these kinds.
                    gbKategorien.Visible = false;
                    lPeriode.Visible = true;
                    cobPeriode.Visible = true;
                }
                else
                {
                    // For QuellensteuerGwSt, the categories are loaded and shown, and the period
                    // selector is hidden.
                    gbKategorien.Visible = true;
                    Quellenkategorienladen();
                    lPeriode.Visible = false;
                    cobPeriode.Visible = false;
                }
                // The mask is loaded after visibility is set, so the combo box picks up the stored
                // interval.
                MaskenLaden();
            }
            else
            {
                // An empty selection resets the form to the no-kind state.
                KeinStSchlüsselAusgewählt();
            }
            // Buttons are refreshed on both branches, after aktSchlüsselart has been updated.
            this.UpdateButtons();
        }
        
        #endregion

       
    }
}
