/*
 * Manages recurring purchase or sales contracts: a search panel on the left lists contracts, and
 * picking one loads a Vertrag object into three tab pages that tabLoader fills only when they are
 * needed. Every change goes through the contract's edit lock (QueryEditmode, LeaveEditmode,
 * Reject), and Speichern copies all control values back into the object before saving it. The
 * release buttons save first, then create the main document and move the contract to its next
 * period, and the pending-documents button opens a dialog over all open recurring documents of the
 * area. The shared isLoading flag keeps the change handlers and the list selection handler from
 * acting while controls are filled programmatically. vertrag, aktItem and belegController form the
 * state that almost every method reads, and most of them return early when vertrag is null.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using WaWi.Belege.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Properties;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;

namespace WaWi.Belege.Verträge
{
    public class VerträgeFormular : FenvitoBaseForm2
    {
        /// <summary>
        /// Container owning the components created with it (imageList1 and errorProvider1); Dispose
        /// releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox focusableGroupBox1;
        private WindowsControlLibrary.FenvitoTabControl tcFormular;
        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoTextBox tbBezeichnung;
        private WindowsControlLibrary.FenvitoLabel label3;
        private WindowsControlLibrary.FenvitoLabel label4;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Set once in the constructor to purchase or sales; it picks the edit form used for the
        /// main and template documents and the area for pending documents.
        /// </summary>
        private WaWiBereich bereich;
        /// <summary>
        /// The contract shown in the mask, or null when nothing is selected; UpdateButtons derives
        /// the enabled state of almost every toolbar button from it.
        /// </summary>
        private Vertrag vertrag;
        private WindowsControlLibrary.FenvitoLabel label7;
        private WindowsControlLibrary.FenvitoLabel label10;
        private WindowsControlLibrary.FenvitoLabel label11;
        private WindowsControlLibrary.FenvitoLabel label6;
        private WindowsControlLibrary.FenvitoLabel label13;
        private WindowsControlLibrary.BaseControls.FenvitoNumericUpDown tbPeriodendauer;
        private WindowsControlLibrary.FenvitoComboBox cobPeriodentyp;
        private WindowsControlLibrary.FenvitoDatePicker dateStart;
        private WindowsControlLibrary.FenvitoDatePicker dateEnde;
        private WindowsControlLibrary.BaseControls.FenvitoNumericUpDown tbTageVorherErinnern;
        private System.Windows.Forms.TabPage tabPageDokumente;
        private System.Windows.Forms.TabPage tabPageHistorie;
        private System.Windows.Forms.TabPage tabPageAllgemein;
        /// <summary>
        /// List item of the current contract; UpdateListViewItem refreshes it after saves and
        /// dialogs, and Verwerfen removes it when a rejected new contract is deleted.
        /// </summary>
        private System.Windows.Forms.ListViewItem aktItem;
        private WindowsControlLibrary.FenvitoDatePicker dateKündbarAb;
        private WindowsControlLibrary.FenvitoLabel label14;
        private WindowsControlLibrary.FenvitoCheckBox cbAktiv;
        private WindowsControlLibrary.Benutzerverwaltung.UserPicker ucBearbeiter;
        private WindowsControlLibrary.FenvitoLabel label2;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.FenvitoButton buAuftragAnzeigen;
        private System.Windows.Forms.GroupBox groupBox3;
        private WaWi.Geschäftspartner.BelegInfoSuchPanel ucBelegeHistory;
        private WindowsControlLibrary.FenvitoLabel label9;
        private WindowsControlLibrary.FenvitoTextBox tbNummer;
        private System.Windows.Forms.GroupBox groupBox4;
        private WindowsControlLibrary.FenvitoTextBox tbInfoText;
        private WindowsControlLibrary.FenvitoLabel label15;
        private WindowsControlLibrary.FenvitoButton buVorlagebeleg;
        private WindowsControlLibrary.FenvitoLabel label12;
        private WindowsControlLibrary.FenvitoComboBox cobBelegTyp;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.FenvitoTextBox tbNotizen;
        private WindowsControlLibrary.BaseControls.FenvitoSplitter splNotizenUndDokumente;
        private System.Windows.Forms.GroupBox groupBox5;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAktPeriode;
        private WindowsControlLibrary.FenvitoCheckBox cbBelegeAmPeriodenanfangErstellen;
        private WindowsControlLibrary.FenvitoLabel laBeleg;
        private WindowsControlLibrary.FenvitoDatePicker dateNächsterTermin;
        /// <summary>
        /// Shows the date-order errors set by the two Validating handlers next to the offending
        /// date field.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;
        // Zustand in den Tabpages
        private TabPageLadeToolkit tabLoader = new TabPageLadeToolkit();
        // Komponenten

        private VerträgeSuchPanel ucSuchPanel;

        // Hilfsvariablen

        private Token token = new Token();
        /// <summary>
        /// Opens the dialog of open recurring documents; it is inserted into the base toolbar in
        /// the constructor and handled in OnToolstripItemClick.
        /// </summary>
        private ToolStripButton tsAusstehendeBelege;
        /// <summary>
        /// First release of a contract; enabled by UpdateButtons only while an activation is
        /// pending and the contract is in edit mode.
        /// </summary>
        private ToolStripButton tsVertragFreigeben;
        /// <summary>
        /// Created once in the constructor and passed to every Vertrag this form builds, so all
        /// loaded, new and copied contracts share it.
        /// </summary>
        private BelegController belegController;
        /// <summary>
        /// Set only while cbAktiv_CheckedChanged puts the box back after a "No", so the handler
        /// ignores the change it caused itself.
        /// </summary>
        private bool aktivChanging;
        /// <summary>
        /// The translated text is itself the combo box item, so LadeTabAllgemein selects it by
        /// equality and Speichern recognises it as the one item that is not a BelegTypenEnum.
        /// </summary>
        private string NurOffenePosten = Sprachtools.Translate("Nur Offene Posten");
        /// <summary>
        /// Re-release of a contract that has already run at least one period; it skips creating the
        /// main document.
        /// </summary>
        private ToolStripButton tsVertragFreigeben2;
        private System.Windows.Forms.Label label18;
        /// <summary>
        /// Filled from the client languages in the Load event; SelectedValue holds the language ID
        /// that LadeTabAllgemein selects and the change handler reads.
        /// </summary>
        private WindowsControlLibrary.BaseControls.FenvitoDBComboBox cobVertragssprache;

        #region Properties

        /// <summary>
        /// Hands the current contract to the base form, which sees null whenever no contract is
        /// selected.
        /// </summary>
        protected override IDatensatz Datensatz => vertrag;

        #endregion Properties

        #region Initialisierung

        /// <summary>
        /// The area decides the permission code passed to the base form, the window title, the
        /// document level and which target document types the combo box offers; any area other than
        /// purchase or sales throws.
        /// </summary>
        public VerträgeFormular( WaWiBereich Bereich )
            : base(CallaTia.LizenzTyp.FastChange, Bereich == WaWiBereich.Einkauf ? "0B" : "11")
        {
            // Controls must exist before anything below touches them, including in the designer
            // path that returns right after.
            InitializeComponent();

            // User.Current is null only when the form is created by the designer; everything below
            // needs a logged-in user, the database and the set-up, so it is skipped there.
            if (User.Current == null)    //Designer
                return;
            // Printing and copying are shown for this form because Drucken and Kopieren are
            // overridden here.
            tsDrucken.Visible = true;
            tsKopieren.Visible = true;

            this.ucBelegeHistory.lvPositionen.IsVerkaufsbelegelistview = true;

            // The extra toolbar buttons are placed by index relative to existing base buttons, so
            // tsHilfe and tsVerwerfen must already be in toolStripBase when this runs.
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsHilfe), tsAusstehendeBelege);
            // Inserting at the index of tsHilfe pushes tsHilfe one place to the right, so after
            // the next inserts the order reads tsAusstehendeBelege, tsVertragFreigeben2, tsHilfe,
            // with tsVertragFreigeben just before tsVerwerfen.
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsVerwerfen), tsVertragFreigeben);
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsHilfe), tsVertragFreigeben2);
            // These images from the shared resources replace the ones assigned from this form's
            // resources in InitializeComponent.
            this.tsAusstehendeBelege.Image = Resources.beleg;
            this.tsVertragFreigeben.Image = Resources.ok;
            this.tsVertragFreigeben2.Image = Resources.ok;

            // Stored before any load path runs, because the document buttons and the
            // pending-documents dialog read it.
            this.bereich = Bereich;
            // The base class has to be initialised before handlers are attached and the empty mask
            // is loaded, because LeereMaskeLaden and Editiermodus work on the panels registered
            // here.
            InitFenvitoBaseClass(ucSuchPanel, tcFormular, false);
            // The search panel gets the area before the search at the end of the constructor
            // starts.
            ucSuchPanel.WaWiBereich = Bereich;

            // Handler hinzufügen
            ucSuchPanel.VerträgeListView.SelectedIndexChanged += this.VerträgeListView_SelectedIndexChanged;
            // Activating an item (double click or Enter) goes straight to edit mode when the edit
            // button allows it.
            ucSuchPanel.VerträgeListView.ItemActivate += VerträgeListView_ItemActivate;

            // Handler für das Ändern von verknüpften Daten installieren
            ChangedHandlerInstallieren(this);

            // The mask starts empty and read-only until a contract is selected.
            LeereMaskeLaden(tcFormular);
            Editiermodus(false);
            // Created after the base class is set up and before any Vertrag is built, since each
            // Vertrag constructor takes it.
            belegController = BelegController.CreateBelegControllerStrong();
            // Any area other than purchase reaches the sales setting here; the throw for unknown
            // areas comes only later in this constructor.
            ucBelegeHistory.lvBelege.IsVerkauf = Bereich != WaWiBereich.Einkauf;

            // Sonderfälle

            string dokumentEbene;

            // Purchase contracts can generate a goods receipt or an incoming invoice.
            if ( Bereich == WaWiBereich.Einkauf )
            {
                this.Text = Sprachtools.Translate("Verträge Einkauf");
                // The document level names the storage area that docControl.Initialize uses for
                // this area's contract documents.
                dokumentEbene = "vertraege_einkauf_dokumente";
                this.cobBelegTyp.Items.Add(WindowsControlLibrary.Belege.BelegTypenEnum.Wareneingang);
                this.cobBelegTyp.Items.Add(WindowsControlLibrary.Belege.BelegTypenEnum.Eingangsrechnung);
            }
            else if ( Bereich == WaWiBereich.Verkauf )
            {
                // Sales contracts offer an optional picking slip, a delivery note and an outgoing
                // invoice.
                this.Text = Sprachtools.Translate("Verträge Verkauf");
                dokumentEbene = "vertraege_verkauf_dokumente";
                // A picking slip is offered only when the set-up says picking slips are created,
                // and LadeTabAllgemein reads the same flag again to pick the list entry for
                // delivery contracts.
                if ( WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen )
                    this.cobBelegTyp.Items.Add(WindowsControlLibrary.Belege.BelegTypenEnum.Rüstschein);
                this.cobBelegTyp.Items.Add( WindowsControlLibrary.Belege.BelegTypenEnum.Lieferschein);
                this.cobBelegTyp.Items.Add( WindowsControlLibrary.Belege.BelegTypenEnum.Ausgangsrechnung);
            }
            else
                throw new ArgumentOutOfRangeException(Sprachtools.Translate("Bereich"));
            // The open-items entry is added last in both areas, after the document types.
            this.cobBelegTyp.Items.Add(this.NurOffenePosten);

            // Dokumentenkomponente initialisieren
            DocPfad pfad = new DocPfad(this.user);
            // The document control is initialised once here; LadeTabDokumente and Löschen later
            // switch it to a contract ID with Activate.
            docControl.Initialize(dokumentEbene, 1, pfad.Artikel);

            // Period types have to be in the list before any contract is shown, otherwise
            // selecting vertrag.PeriodenTyp in LadeTabAllgemein finds no matching item.
            this.cobPeriodentyp.Items.AddRange(PeriodenTyp.GetValues());

            // TabPagesLader einrichten
            tabLoader.Add(tabPageAllgemein, LadeTabAllgemein);
            // Each page is registered with its load method, so showing a page runs only that
            // page's loader.
            tabLoader.Add(tabPageDokumente, LadeTabDokumente);
            tabLoader.Add(tabPageHistorie, LadeTabHistorie);

            // SuchListViewBefüllen

            ucSuchPanel.SucheBeginnen();
            // Focus starts in the search text so the user can type a search at once.
            this.ucSuchPanel.tbSuchText.Select();
        }

        #endregion Initialisierung

        #region Steuerung


        /// <summary>
        /// Switches the current contract into edit mode, unless this user already holds it in edit
        /// mode, which is reported instead of opening a second parallel edit.
        /// </summary>
        protected override void Bearbeiten()
        {
            // Only ApplicationException is caught and reported; other exceptions leave this
            // method.
            try
            {
                // Editing needs a selected contract; with none the call does nothing.
                if (vertrag == null)
                    return;

                // A contract already in edit mode, or a CheckEditmode result of 1, counts as held
                // by this user.
                if (vertrag.Editiermodus || vertrag.CheckEditmode() == 1)
                    FenvitoEvents.Notification(Sprachtools.Translate("Dieser Vertrag wird bereits von Ihnen bearbeitet.\nEine parallele Bearbeitung ist deshalb nicht möglich."));
                else
                {
                    // The tabs are reloaded only when the edit lock is granted, so the mask shows
                    // the state that was current when the lock was taken.
                    if (vertrag.QueryEditmode())
                    {
                        // Resetting the tab state forces each page to read the freshly locked
                        // contract when it is next shown.
                        tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
                        MaskenLaden();
                    }
                    // Focus goes to the number field first, which Speichern later checks in
                    // tbNummer_Validierung.
                    tbNummer.Focus();
                    // The base form unlocks the controls; the role check that follows re-protects
                    // two of them.
                    base.Editiermodus(true);
                    // Without role 48 the current period and next date stay read-only in edit
                    // mode, since changing them afterwards would shift which periods get
                    // documents.
                    if (!user.IsInRole("48"))
                    {
                        // The protection message tells the user which right is missing instead of
                        // silently ignoring input.
                        this.tbAktPeriode.Protected = true;
                        this.tbAktPeriode.ProtectedHelperMessage = Sprachtools.Translate("Perioden dürfen nachträglich nur mit folgendem Recht geändert werden: WaWi-Admin.");
                        this.dateNächsterTermin.Protected = true;
                        this.dateNächsterTermin.ProtectedHelperMessage = Sprachtools.Translate("Vertragstermine dürfen nachträglich nur mit folgendem Recht geändert werden: WaWi-Admin.");
                    }
                    // Buttons are recomputed because vertrag.Editiermodus has just changed.
                    UpdateButtons();
                }
            }
            catch (ApplicationException ex)
            {
                // Errors such as a failed lock request are shown to the user instead of ending the
                // action.
                FenvitoEvents.Notification(ex);
            }
        }

        protected override void BenutzereinstellungenLaden()
        {
            // The active-only filter is stored per form type under "NurAktiveVertraege" and
            // defaults to false for users who never saved it.
            this.ucSuchPanel.NurAktiv = User.Current.GetBoolValue(GetType(), "NurAktiveVertraege", false);
            base.BenutzereinstellungenLaden();
        }

        protected override void BenutzereinstellungenSpeichern()
        {
            // Written back under the same key that BenutzereinstellungenLaden reads.
            User.Current.SetBoolValue(GetType(), "NurAktiveVertraege", this.ucSuchPanel.NurAktiv);
            base.BenutzereinstellungenSpeichern();
        }

        protected override void Drucken()
        {
            if (vertrag == null)
                return;
            // Constructing the print object is the whole action; the reference is not kept.
            new Verträge.VerträgeDruck(vertrag);
        }

        /// <summary>
        /// Clears the selection state; the mask is only emptied while pageflag is not set.
        /// </summary>
        private void KeinVertragAusgewählt()
        {
            // Edit mode is left before the reference is dropped, so the lock is released on the
            // contract that held it.
            this.BearbeitenVerlassen(true);
            vertrag = null;
            if (!this.pageflag)
                this.LeereMaskeLaden(this);
        }

        /// <summary>
        /// Copying first offers to save pending changes; the copy is saved straight away so it has
        /// an ID for the new list item.
        /// </summary>
        protected override void Kopieren()
        {
            // Copying needs a selected list item; with no selection the call does nothing.
            if (ucSuchPanel.VerträgeListView.SelectedItems.Count > 0)
            {
                // A refused or failed save prompt cancels the copy before the user is asked.
                if (!this.Speicherabfrage())
                    return;
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie diesen Vertrag kopieren?"), Sprachtools.Translate("Vertrag kopieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    this.BearbeitenVerlassen(true);
                    // The new contract is built from the one still held in vertrag, so this must
                    // happen before vertrag is replaced.
                    this.vertrag = new Vertrag(vertrag, belegController, token);
                    // The copy is written at once so its ID can go into the new list item's Tag.
                    vertrag.Save();
                    // The item gets one empty string per column, which UpdateListViewItem fills.
                    ListViewItem item = new ListViewItem(new string[ucSuchPanel.VerträgeListView.Columns.Count]);
                    ucSuchPanel.VerträgeListView.Items.Add(item);
                    // The Tag holds the contract ID that VerträgeListView_SelectedIndexChanged
                    // casts back to int when the item is selected.
                    item.Tag = vertrag.ID;
                    item.Selected = true;
                    item.Focused = true;
                    ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
                    // After reloading the mask and rerunning the search, the copy is opened in
                    // edit mode at once.
                    this.MaskenLaden();
                    this.ucSuchPanel.SucheBeginnen();
                    this.Bearbeiten();
                }
            }
        }

        #endregion Steuerung

        #region Maske

        /// <summary>
        /// isLoading is set while the controls are filled so that the ContentChanged and
        /// CheckedChanged handlers do not write the loaded values back or ask questions.
        /// </summary>
        private void LadeTabAllgemein()
        {
            // The page becomes visible when the empty form opens, before any contract is shown.
            if (vertrag == null)
                return;
            // From here to the reset below, handlers on these controls see isLoading and leave the
            // contract alone.
            this.isLoading = true;
            tbNummer.Text = vertrag.Vertragsnummer;
            tbBezeichnung.Text = vertrag.Bezeichnung;
            // The current period is shown as stored; only NächstenTerminAnzeigen and the change
            // handler recalculate dates from it.
            this.tbAktPeriode.Value = vertrag.AktuellePeriodennummer;
            tbPeriodendauer.Value = vertrag.PeriodenDauer;
            tbTageVorherErinnern.Value = vertrag.AnzahlTageVorherErinnern;
            tbInfoText.Text = vertrag.InfoText;
            cbBelegeAmPeriodenanfangErstellen.Checked = vertrag.BelegeAmPeriodenanfangErstellen;
            // "Open items only" is stored as a flag, not as a document type, so it is checked
            // before the target type is mapped to a list entry.
            if (vertrag.NurOffenePosten)
                cobBelegTyp.SelectedItem = this.NurOffenePosten;
            else if (vertrag.ZielBelegTyp == WindowsControlLibrary.Belege.BelegTyp.BelegArtLieferung)
                cobBelegTyp.SelectedItem = (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().RüstscheinErzeugen) ? WindowsControlLibrary.Belege.BelegTypenEnum.GetByID( WindowsControlLibrary.Belege.BelegTyp.Lieferschein ) : WindowsControlLibrary.Belege.BelegTypenEnum.GetByID(WindowsControlLibrary.Belege.BelegTyp.Rechnung);
            else if( vertrag.ZielBelegTyp == WindowsControlLibrary.Belege.BelegTyp.BelegArtBestellung )
                cobBelegTyp.SelectedItem = WindowsControlLibrary.Belege.BelegTypenEnum.GetByID( WindowsControlLibrary.Belege.BelegTyp.Bestellung );
            else
                cobBelegTyp.SelectedItem = WindowsControlLibrary.Belege.BelegTypenEnum.GetByID(vertrag.ZielBelegTyp);
            // The database combo box matches the stored language ID against the IDs loaded in
            // FillLanguageBox.
            cobVertragssprache.SelectedValue = vertrag.Sprache.ID;

            // The period type object is selected by equality with the items added in the
            // constructor.
            cobPeriodentyp.SelectedItem = vertrag.PeriodenTyp;
            dateStart.FenvitoValue = vertrag.StartDatum;
            // A stored maximum date means the contract has no end and is shown as an empty field;
            // Speichern writes DateTime.MaxValue.Date back for an empty field.
            dateEnde.FenvitoValue = FenvitoDate.IsMaxDate(vertrag.EndeDatum) ? null : new FenvitoDate(vertrag.EndeDatum);
            // The notice date is taken over as stored, without the max-date check used for the end
            // date.
            dateKündbarAb.FenvitoValue = vertrag.KündbarAb;
            cbAktiv.Checked = vertrag.Aktiv;
            ucBearbeiter.Mitarbeiter = vertrag.Bearbeiter;
            // The next date is shown as stored, so a hand-edited date is kept; recalculation
            // happens only through the change handler or Neu.
            this.dateNächsterTermin.ZephirValue = vertrag.NächsterTermin;
            this.isLoading = false;
            // Focus goes back to the search list so keyboard navigation there continues after
            // loading.
            this.ucSuchPanel.ActiveListView.Focus();
        }

        private void LadeTabDokumente()
        {
            // The page can be opened before any contract is shown.
            if (vertrag == null)
                return;
            // Notes live on this page, which is why Speichern loads every unloaded page before
            // reading tbNotizen.
            tbNotizen.Text = vertrag.Notizen;
            // The document control switches to this contract's ID, with the contract number as its
            // display name.
            this.docControl.Activate(vertrag.ID, vertrag.Vertragsnummer);

            this.ucSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Without a main document the history is filled with ID 0, which clears the follow-up list
        /// instead of keeping the previous contract's entries.
        /// </summary>
        private void LadeTabHistorie()
        {
            // The history page can be shown before any contract is selected.
            if (vertrag == null)
                return;
            if (vertrag.HauptBelegErzeugt)
            {
                // The label reads the type name and number of the main document, for example
                // "Lieferschein Nr. 1234".
                this.laBeleg.Text = Sprachtools.Translate("{0} Nr. {1}", WindowsControlLibrary.Belege.BelegTypenEnum.GetByID(vertrag.HauptBeleg.BelegTyp).Bezeichnung, vertrag.HauptBeleg.BelegNummer.ToString());
                // The follow-up list is built from the main document's ID.
                this.ucBelegeHistory.FillFolgeBelege(vertrag.HauptBeleg.ID);
            }
            else
            {
                this.laBeleg.Text = Sprachtools.Translate("kein Beleg");
                this.ucBelegeHistory.FillFolgeBelege(0);
            }
            // Focus returns to the search list, as on the other pages.
            this.ucSuchPanel.ActiveListView.Focus();
        }

        /// <summary>
        /// Active contracts must be deactivated before they can be deleted.
        /// </summary>
        protected override void Löschen()
        {
            // The toolbar state guards this path too, so a shortcut cannot delete while the button
            // is off; the button is enabled only while a contract is loaded, so vertrag is not
            // null below.
            if (!tsLöschen.Enabled || !tsLöschen.Available) return;
            try
            {
                // Deletion is refused for an active contract before any lock is taken.
                if (vertrag.Aktiv)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Aktive Verträge können nicht gelöscht werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // The edit lock is taken before asking, and released again with LeaveEditmode if
                // the user declines.
                vertrag.QueryEditmode();

                if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Vertrag löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // The ID is kept because vertrag is set to null before the list item is
                    // removed.
                    int ID = this.vertrag.ID;
                    // The document control is activated for this ID with an empty name so its
                    // column for this contract can be removed before the record itself is deleted.
                    this.docControl.Activate(vertrag.ID, "");
                    this.docControl.KillColumn(vertrag.ID);
                    // The record is deleted only after its document column is gone.
                    vertrag.Delete();
                    vertrag = null;
                    //Aus der Liste löschen
                    ucSuchPanel.VerträgeListView.DeleteItem(ID);
                    // The search is rerun so the list matches the database after the delete.
                    ucSuchPanel.SucheBeginnen();
                }
                else
                {
                    // Declining releases the lock taken before the question.
                    vertrag.LeaveEditmode();
                }
            }
            catch (ApplicationException ex)
            {
                // Lock or delete errors are reported and the contract stays as it was.
                FenvitoEvents.Notification(ex);
            }
        }

        protected override void MaskenLaden()
        {
            // With no contract there is nothing to show; LeereMaskeLaden handles the empty case.
            if (vertrag == null)
                return;
            this.isLoading = true;
            // Only the visible page is filled; the others follow when they are shown or when
            // Speichern loads all unloaded pages.
            tabLoader.SichtbareTabpageAnzeigen();
            this.isLoading = false;
        }

        /// <summary>
        /// Recomputes the next date from the last one; skipped while loading so a stored, possibly
        /// hand-edited next date is not overwritten by the calculated one.
        /// </summary>
        private void NächstenTerminAnzeigen()
        {
            if (!this.isLoading)
            {
                // The next date is derived from the contract's last date, using the period values
                // the change handler has just written into the contract.
                ZephirDate nächsterTermin = this.vertrag.NächstenTerminBerechnen(this.vertrag.LetzterTermin);
                this.dateNächsterTermin.ZephirValue = nächsterTermin;
            }
        }

        /// <summary>
        /// A new contract is saved at once only when a number was assigned, so it has an ID; with
        /// an empty number it stays new until the number is validated.
        /// </summary>
        protected override void Neu()
        {
            // Pending changes are resolved first; a refusal, or a New button that is disabled or
            // hidden, ends here.
            if (!this.Speicherabfrage() || !this.tsNeu.Enabled || !this.tsNeu.Available) return;
            try
            {
                this.BearbeitenVerlassen(true);
                // The new contract takes the form's area, controller and token.
                vertrag = new Vertrag(this.bereich, belegController, token);
                // When the contract already has a number it is saved and its lock released, so the
                // Bearbeiten call below takes the lock and does not report the contract as already
                // being edited.
                if (vertrag.Vertragsnummer != "")
                {
                    vertrag.Save();
                    vertrag.LeaveEditmode();
                }
                // A fresh item with one empty cell per column becomes the current item for this
                // contract.
                this.aktItem = new ListViewItem(new string[ucSuchPanel.VerträgeListView.Columns.Count]);
                // isLoading stays set through selecting the new list item, so
                // VerträgeListView_SelectedIndexChanged returns early and does not load another
                // contract over this one.
                isLoading = true;
                ucSuchPanel.VerträgeListView.Items.Add(this.aktItem);
                this.aktItem.Selected = true;
                this.aktItem.Focused = true;
                this.aktItem.EnsureVisible();
                // The item's columns are filled from the new contract.
                ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
                // All pages are marked unloaded so each one reads the new contract.
                tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
                MaskenLaden();
                // A new contract gets its first date calculated here, because the load path leaves
                // dateNächsterTermin as stored.
                this.dateNächsterTermin.ZephirValue = this.vertrag.NächstenTerminBerechnen(this.vertrag.LetzterTermin);
                // The new contract is opened for editing straight away.
                Bearbeiten();
                // The current period is editable for a new contract even without role 48,
                // overriding the protection set in Bearbeiten just before.
                this.tbAktPeriode.Protected = false;
                // Cleared only now, after the selection, edit mode and date have all been set.
                this.isLoading = false;
            }
            catch (ApplicationException ex)
            {
                // A failed creation or lock is reported; the list item may already have been
                // added.
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Returns false if the button is disabled, a control fails validation, the number check
        /// fails or the save throws; the exception is reported, not rethrown.
        /// </summary>
        protected override bool Speichern()
        {
            // Save is refused while the button is off, which also covers the date-order errors
            // from the Validating handlers.
            if (!tsSpeichern.Enabled || !tsSpeichern.Available) return false;
            // Control validation and the number check both run before any value is copied into the
            // contract.
            if (!ValidateAllControls(this) || !tbNummer_Validierung())
                return false;

            try
            {
                // All tabs are loaded first, otherwise fields of never-shown tabs, such as the
                // notes, would still hold the previous contract's text and be saved into this one.
                tabLoader.AlleUngeladenenTabpagesLaden();

                // The number is copied again here, although tbNummer_Validierung may have set it
                // already.
                vertrag.Vertragsnummer = tbNummer.Text;
                vertrag.Bezeichnung = tbBezeichnung.Text;
                vertrag.Notizen = tbNotizen.Text;
                // The up-down controls hold decimals; their ranges (1 to 9999 and 0 to 9999) fit
                // in an int.
                vertrag.AnzahlTageVorherErinnern = (int)tbTageVorherErinnern.Value;
                vertrag.PeriodenDauer = (int)tbPeriodendauer.Value;
                vertrag.InfoText = tbInfoText.Text;
                vertrag.BelegeAmPeriodenanfangErstellen = cbBelegeAmPeriodenanfangErstellen.Checked;
                // Any list entry that is not a document type is the "open items only" entry; the
                // target type is then reset to the default.
                if (cobBelegTyp.SelectedItem is WindowsControlLibrary.Belege.BelegTypenEnum)
                {
                    vertrag.ZielBelegTyp = ((WindowsControlLibrary.Belege.BelegTypenEnum)cobBelegTyp.SelectedItem).BelegTyp;
                    vertrag.NurOffenePosten = false;
                }
                else
                {
                    // The default type is stored together with the open-items flag.
                    vertrag.ZielBelegTyp = default;
                    vertrag.NurOffenePosten = true;
                }
                // An empty start field keeps the contract's previous start date.
                if (dateStart.FenvitoValue != null) vertrag.StartDatum = dateStart.FenvitoValue.Date;
                // An empty end date is stored as the maximum date, meaning open-ended.
                vertrag.EndeDatum = (dateEnde.FenvitoValue == null) ? DateTime.MaxValue.Date : dateEnde.FenvitoValue.Date;

                // With no period type selected this cast fails, which the catch below turns into a
                // notification and a false result.
                vertrag.PeriodenTyp = (PeriodenTyp)cobPeriodentyp.SelectedItem;
                if (dateKündbarAb.FenvitoValue != null) vertrag.KündbarAb = dateKündbarAb.FenvitoValue.Date;
                vertrag.Aktiv = cbAktiv.Checked;
                // The current period is saved as edited; in edit mode this field is protected
                // without role 48.
                vertrag.AktuellePeriodennummer = this.tbAktPeriode.Value;
                vertrag.Bearbeiter = ucBearbeiter.Mitarbeiter;
                // The next date is saved from the field, whether calculated or typed.
                vertrag.NächsterTermin = this.dateNächsterTermin.FenvitoValue;
                vertrag.Save();
                // The main document is updated after the save so it uses the stored contract
                // values.
                vertrag.HauptBelegAktualisieren();

                // The list item is refreshed with the saved values.
                ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
                UpdateButtons();
            }
            catch (Exception ex)
            {
                // Any exception, not only ApplicationException, is reported here and turned into
                // false.
                FenvitoEvents.Notification(ex);
                return false;
            }
            // Reached only after the save and the main document update have both run without an
            // exception.
            return true;
        }

        /// <summary>
        /// Checks an editable number: it must not be empty, and must be an integer when the
        /// numbering is not alphanumeric; a new contract is saved here so it gets an ID.
        /// </summary>
        private bool tbNummer_Validierung()
        {
            // Without a contract there is nothing to check, so validation passes.
            if (vertrag == null)
                return true;

            // The running-number object is used only for its IsAlpha setting of the contract
            // numbering.
            LaufnummerAlpha lnr = new LaufnummerAlpha(NummerTyp.VertragsNr, "vertraege", "aNummer");
            // A protected number cannot have been typed by the user, so it is not checked.
            if (tbNummer.Protected == false)
            {
                string vertragsnummer = tbNummer.Text;
                if (vertragsnummer.Length == 0)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Die Vertragsnummer darf nicht leer sein."));
                    return false;
                }
                // With numeric numbering "A12" is rejected; "0012" passes int.Parse and is kept as
                // typed.
                if (!lnr.IsAlpha)
                {
                    try
                    {
                        int.Parse(this.tbNummer.Text);
                    }
                    catch
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Alphanumerische Eingaben der Vertragsnummern sind nicht möglich.\nBitte ändern Sie dafür die Einstellung in Laufenden Nummern."));
                        return false;
                    }
                }
                // A checked number is written into the contract before a new contract is saved
                // with it.
                vertrag.Vertragsnummer = vertragsnummer;
                if (vertrag.IsNew)
                    vertrag.Save();
            }
            return true;
        }

        /// <summary>
        /// Release needs a pending activation and edit mode; re-release additionally needs at least
        /// one completed period, so a contract at period 0 can only use the first release.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Save and discard are enabled only for a loaded contract with unsaved changes.
            if (vertrag != null && vertrag.Modified)
            {
                tsSpeichern.Enabled = true;
                tsVerwerfen.Enabled = true;
            }
            else
            {
                tsSpeichern.Enabled = false;
                tsVerwerfen.Enabled = false;
            }

            // All buttons below depend on whether a contract is loaded.
            bool aktiv = vertrag != null;

            tsDrucken.Enabled = aktiv;
            tsLöschen.Enabled = aktiv;
            // Edit is offered only while the loaded contract is not already in edit mode.
            tsBearbeiten.Enabled = (aktiv && !vertrag.Editiermodus);
            // Pending documents can be generated only while no contract is being edited, with the right to edit contracts.
            this.tsAusstehendeBelege.Enabled = (aktiv == false || vertrag.Editiermodus == false) && PermSet.Edit;
            // Example: a contract at period 0 with a pending activation, in edit mode, enables the
            // first release only; at period 3 both release buttons are enabled.
            this.tsVertragFreigeben.Enabled = aktiv && vertrag.AktivierungAusstehend && vertrag.Editiermodus;
            this.tsVertragFreigeben2.Enabled = aktiv && vertrag.AktivierungAusstehend && vertrag.Editiermodus && vertrag.AktuellePeriodennummer > 0;
            // The base form then adjusts the buttons for the search dialog mode.
            this.PrepareButtons(SuchDialogModus);
        }

        /// <summary>
        /// When pageflag is set the edit lock is requested right after loading.
        /// </summary>
        private void VertragAusgewählt(int ID)
        {
            try
            {
                // The contract is read again from the database by ID, replacing any earlier
                // object.
                this.vertrag = new Vertrag(ID, belegController, token);
                // Loading runs before the lock request, so the mask shows the contract even if the
                // request fails.
                this.MaskenLaden();
                if (this.pageflag)
                    this.vertrag.QueryEditmode();
            }
            catch (ApplicationException ex)
            {
                // A contract that cannot be loaded or locked is reported; vertrag may still point
                // to the new object.
                FenvitoEvents.Notification(ex);
            }
        }

        #endregion Maske

        #region Spezialroutinen

        /// <summary>
        /// A rejected new contract can end up deleted, in which case its list item is removed
        /// instead of refreshed.
        /// </summary>
        protected override void Verwerfen()
        {
            // With discard disabled there are no pending changes to reject.
            if (!tsVerwerfen.Enabled)
                return;
            try
            {
                // Reject drops the unsaved changes in the contract object.
                vertrag.Reject();
                // Edit mode ends before the list is updated.
                this.Editiermodus(false);
                if (vertrag.Deleted)
                    ucSuchPanel.VerträgeListView.DeleteItem(this.aktItem);
                else
                    ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
                // All pages are reloaded so the discarded values no longer appear.
                tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
                MaskenLaden();
                UpdateButtons();
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        #endregion Spezialroutinen

        #region Eventhandler

        private void buAuftragAnzeigen_Click(object sender, System.EventArgs e)
        {
            // The button does nothing without a contract or a main document.
            if (this.vertrag == null || this.vertrag.HauptBeleg == null)
                return;
            try
            {
                // A new contract must be saved before its documents are opened; declining the save
                // prompt cancels opening.
                if (this.vertrag.IsNew && this.SpeicherabfrageOhneVerwerfen() == false)
                    return;
                // The area picks the purchase or sales document editor; the dialog is disposed
                // when it closes.
                if (this.bereich == WaWiBereich.Einkauf)
                {
                    using (var f = new Belege.Einkauf.EinkaufsBelegEditFormular(this.vertrag.HauptBeleg))
                    {
                        f.ShowDialog(this);
                    }
                }
                else if (this.bereich == WaWiBereich.Verkauf)
                {
                    using (var f = new Belege.Verkauf.VerkaufsBelegEditFormular(this.vertrag.HauptBeleg))
                    {
                        f.ShowDialog(this);
                    }
                }
                else
                    throw new InvalidOperationException();

                // After the dialog closes, the list item is refreshed from the contract.
                this.ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        private void buVorlagebeleg_Click(object sender, System.EventArgs e)
        {
            // The template can be edited only for a loaded contract.
            if (this.vertrag == null)
                return;
            try
            {
                // As for the main document, a new contract has to be saved first.
                if (this.vertrag.IsNew && this.SpeicherabfrageOhneVerwerfen() == false)
                    return;
                if (this.bereich == WaWiBereich.Einkauf)
                {
                    using (var f = new Belege.Einkauf.EinkaufsBelegEditFormular(this.vertrag.VorlageBeleg))
                    {
                        f.ShowDialog(this);
                    }
                }
                else if (this.bereich == WaWiBereich.Verkauf)
                {
                    using (var f = new Belege.Verkauf.VerkaufsBelegEditFormular(this.vertrag.VorlageBeleg))
                    {
                        f.ShowDialog(this);
                    }
                }
                else
                    throw new InvalidOperationException();
                // The edit dialog may dispose the template document; if it survives, it is given
                // this form's lock token again.
                if (!this.vertrag.VorlageBeleg.IsDisposed)
                    this.vertrag.VorlageBeleg.SetRowLockerToken(token);

                this.ucSuchPanel.UpdateListViewItem(this.aktItem, vertrag);
            }
            catch (ApplicationException ex)
            {
                FenvitoEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Asks before changing the active state, with a warning if the notice date or the start
        /// lies in the future; on "No" the box is set back.
        /// </summary>
        private void cbAktiv_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changes from loading, from the reset below, or outside edit mode are passed over
            // without a question.
            if (this.aktivChanging || this.isLoading || !this.editiermodus)
                return;
            DialogResult result;
            // Deactivation warns about the notice date first: if today is before both the notice
            // date and the start, the question names the notice date.
            if (this.cbAktiv.Checked == false)
            {
                // Today's date comes from the database connection, not from the local clock.
                if (User.Current.Datenbankverbindung.GetDate() < this.vertrag.KündbarAb)
                    result = MessageBox.Show(this, Sprachtools.Translate("Der Vertrag ist erst ab {0} kündbar. Trotzdem deaktivieren?", this.vertrag.KündbarAb), Sprachtools.Translate("Vertrag deaktivieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                else if (User.Current.Datenbankverbindung.GetDate() < this.vertrag.StartDatum)
                    result = MessageBox.Show(this, Sprachtools.Translate("Die Vertragslaufzeit beginnt erst ab {0}. Trotzdem deaktivieren?", this.vertrag.StartDatum), Sprachtools.Translate("Vertrag deaktivieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                else
                    result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Vertrag deaktivieren?"), Sprachtools.Translate("Vertrag deaktivieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
            else
            {
                // Reactivation asks a single plain question.
                result = MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Vertrag wieder aktivieren?"), Sprachtools.Translate("Vertrag aktivieren"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            // Anything but Yes (the default button is No) flips the box back.
            if (result != DialogResult.Yes)
            {
                // aktivChanging stops the reset below from running this handler again and asking a
                // second time.
                this.aktivChanging = true;
                this.cbAktiv.Checked = !this.cbAktiv.Checked;
                this.aktivChanging = false;
            }
        }

        /// <summary>
        /// An empty end date is always valid; otherwise the start must be set and no later than the
        /// end, or saving is disabled and focus stays in the field.
        /// </summary>
        private void dateEnde_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Example: start 01.03. and end 15.02. fails and disables saving; an empty end
                // date passes whatever the start is.
                if (this.dateEnde.FenvitoValue == null || (this.dateStart.FenvitoValue != null && this.dateStart.FenvitoValue <= this.dateEnde.FenvitoValue))
                {
                    // A valid date re-enables saving only while edit mode is on.
                    tsSpeichern.Enabled = editiermodus;
                    // The error provider is disposed rather than cleared, which also removes the
                    // error icon.
                    this.errorProvider1.Dispose();
                }
                else
                {
                    this.tsSpeichern.Enabled = false;
                    this.errorProvider1.SetError(this.dateEnde, Sprachtools.Translate("Das Vertragsende darf nicht vor dem Vertragsbeginn liegen."));
                    // Cancelling keeps focus in the end date field until it is valid.
                    e.Cancel = true;
                }
            }
            catch
            {
                // A failed comparison is treated like an invalid date.
                e.Cancel = true;
                this.tsSpeichern.Enabled = false;
            }
        }

        /// <summary>
        /// Same rule as for the end date: an empty notice date is valid, otherwise it must not be
        /// before the start.
        /// </summary>
        private void dateKündbarAb_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // An empty notice date is valid; otherwise the start must be set and not later
                // than the notice date.
                if (dateKündbarAb.FenvitoValue == null ||
                    (dateStart.FenvitoValue != null && dateStart.FenvitoValue <= dateKündbarAb.FenvitoValue))
                {
                    // As for the end date, saving is re-enabled only in edit mode.
                    tsSpeichern.Enabled = editiermodus;
                    errorProvider1.Dispose();
                }
                else
                {
                    // An early notice date disables saving and keeps focus in the field.
                    tsSpeichern.Enabled = false;
                    errorProvider1.SetError(dateKündbarAb, Sprachtools.Translate("Das Kündigungsdatum darf nicht vor dem Vertragsbeginn liegen."));
                    e.Cancel = true;
                }
            }
            catch
            {
                e.Cancel = true;
                tsSpeichern.Enabled = false;
            }
        }

        /// <summary>
        /// First release: saves, creates the main document, then activates the next period;
        /// re-release skips creating the main document.
        /// </summary>
        protected override void OnToolstripItemClick( ToolStripItemClickedEventArgs e )
        {
            // Only the three contract buttons are handled here; every other button goes to the
            // base form.
            if (e.ClickedItem == this.tsAusstehendeBelege)
            {
                // Without the edit right the button does nothing, even if it is enabled.
                if (!PermSet.Edit) return;
                // The dialog lists open recurring documents of this area for the current user,
                // with the form's token; the dialog is disposed when closed.
                using (var dlg = new WiederkehrendeBelegeDlg(Vertrag.GetOffeneWiederkehrendeBelege(this.bereich, User.Current, false, this.belegController, this.token ), this.token))
                    dlg.ShowDialog(this);
            }
            else if( e.ClickedItem == this.tsVertragFreigeben)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Vertrag jetzt freigeben?"), Sprachtools.Translate("Vertrag freigeben"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // The release stops if saving failed or was refused.
                        if (!this.Speichern())
                            return;
                        // The main document is created from the saved contract before the first
                        // period is activated.
                        this.vertrag.HauptbelegErstellen();
                        // Activating the next period advances the contract past its pending
                        // activation.
                        this.vertrag.NächstePeriodeAktivieren();
                        // The button is switched off at once so a second click cannot release
                        // twice.
                        this.tsVertragFreigeben.Enabled = false;
                        // The pages are reloaded to show the period and date after the release.
                        tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
                        MaskenLaden();
                    }
                    catch (FenvitoIllegalOperationException ex)
                    {
                        // An illegal operation during the release is shown as its message; other
                        // exceptions are not caught here.
                        FenvitoEvents.Notification(ex.Message);
                    }
                }
            }
            else if(e.ClickedItem == this.tsVertragFreigeben2 )
            {
                // Unlike the first release, this question defaults to No.
                if( MessageBox.Show(this, Sprachtools.Translate("Möchten sie den Vertrag jetzt WIEDER freigeben?"), 
                    Sprachtools.Translate("Vertrag wieder freigeben"), 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
                {
                    try
                    {
                        if (!this.Speichern())
                            return;
                        // Only the next period is activated; the main document already exists.
                        this.vertrag.NächstePeriodeAktivieren();
                        // The button is switched off until UpdateButtons enables it again.
                        this.tsVertragFreigeben2.Enabled = false;
                        tabLoader.AlleTabpagesAufUngeladenZurücksetzen();
                        MaskenLaden();
                    }
                    catch( FenvitoIllegalOperationException ex)
                    {
                        FenvitoEvents.Notification(ex.Message);
                    }
                }
            }
            else
                base.OnToolstripItemClick( e );
        }

        /// <summary>
        /// Switching to documents for an unsaved contract requires saving first, as the documents
        /// are tied to the contract ID; if declined the general tab is shown again.
        /// </summary>
        private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Setting SelectedTab raises this handler again for the general tab, where the
            // condition is false, so it does not loop.
            if (vertrag != null && (vertrag.IsNew) && tcFormular.SelectedTab == this.tabPageDokumente && !this.SpeicherabfrageOhneVerwerfen())
            {
                tcFormular.SelectedTab = tabPageAllgemein;
            }

            // The page now shown is loaded, whichever page that is.
            MaskenLaden();
        }

        /// <summary>
        /// Writes the period settings straight into the contract while editing so the next date can
        /// be shown at once; errors from half-entered values are ignored.
        /// </summary>
        private void vertragsbedingung_ContentChanged(object sender, System.EventArgs e)
        {
            // Only edits in edit mode are taken over; loading and read-only states are ignored.
            if (vertrag == null || isLoading || !editiermodus)
                return;
            try
            {
                // The values are written into the contract at once, before saving, so the next
                // date can be calculated from them.
                vertrag.PeriodenDauer = (int)tbPeriodendauer.Value;
                vertrag.BelegeAmPeriodenanfangErstellen = cbBelegeAmPeriodenanfangErstellen.Checked;
                vertrag.PeriodenTyp = (PeriodenTyp)cobPeriodentyp.SelectedItem;
                if (dateStart.FenvitoValue != null) vertrag.StartDatum = dateStart.FenvitoValue.Date;
                // An empty end date becomes the maximum date, as in Speichern.
                vertrag.EndeDatum = (dateEnde.FenvitoValue == null) ? DateTime.MaxValue.Date : dateEnde.FenvitoValue.Date;
                vertrag.Aktiv = cbAktiv.Checked;
                // The current period also goes into the contract, since the next date calculation
                // may depend on it.
                vertrag.AktuellePeriodennummer = tbAktPeriode.Value;
                // The next date is recalculated from the values just written.
                NächstenTerminAnzeigen();
            }
            catch (Exception)
            {
            }
        }

        #endregion Eventhandler

        private void VerträgeListView_ItemActivate(object sender, EventArgs e)
        {
            // Activation opens edit mode only when the edit button is enabled, for example not
            // while already editing.
            if (this.tsBearbeiten.Enabled)
                this.Bearbeiten();
        }

        /// <summary>
        /// Several selected items or a running load leave the current contract unchanged; otherwise
        /// pending changes are offered for saving first.
        /// </summary>
        public void VerträgeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several items selected, or during a programmatic selection such as in Neu, the
            // current contract stays loaded.
            if (this.ucSuchPanel.VerträgeListView.SelectedItems.Count > 1 || this.isLoading)
                return;

            // A refused save prompt keeps the previous contract and ignores the new selection.
            if (this.Speicherabfrage())
            {
                // All pages are marked unloaded so the next contract fills each page afresh.
                this.tabLoader.AlleTabpagesAufUngeladenZurücksetzen();

                // An empty selection clears the contract and the mask.
                if (this.ucSuchPanel.VerträgeListView.SelectedItems.Count == 0)
                {
                    this.KeinVertragAusgewählt();
                }
                else
                {
                    // Outside pageflag mode the old contract's edit mode is left before another
                    // one is loaded.
                    if (!this.pageflag)
                        this.Editiermodus(false);

                    // The first selected item becomes the current item; its Tag holds the contract
                    // ID.
                    this.aktItem = this.ucSuchPanel.VerträgeListView.SelectedItems[0];

                    // Datensatz laden
                    this.VertragAusgewählt((int)this.aktItem.Tag);
                }
                // Buttons are updated for the new contract or for the empty state.
                this.UpdateButtons();
            }
        }

        private void VerträgeFormular_Load(object sender, EventArgs e)
        {
            // The language box is filled once the form loads, not in the constructor.
            FillLanguageBox();
        }

        private void FillLanguageBox()
        {
            // Without a logged-in user, as in the designer, the box stays empty.
            if (User.Current == null)
                return;
            // The query yields ID and name of each client language; the ID becomes SelectedValue.
            cobVertragssprache.Query = "SELECT MandantenspracheID,aBezeichnung FROM mandantensprache";
            // Fill runs the query and replaces the box's items.
            cobVertragssprache.Fill();
        }

        /// <summary>
        /// Changing the language rewrites the date markers in the info text from the old language
        /// to the new one and saves at once; having no contract loaded is ignored, other errors are
        /// reported.
        /// </summary>
        private void cobVertragssprache_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The language change is applied to the contract only in edit mode; otherwise the
                // selection changes the box alone.
                if (this.vertrag.Editiermodus)
                {
                    // The old markers must be read before Post_Init, which sets them for the new
                    // language.
                    string alteMarkerVon = this.vertrag.DateVonMarker;
                    string alteMarkerBis = this.vertrag.DateBisMarker;
                    string text = this.vertrag.InfoText;
                    // The new language is built from the selected ID.
                    Sprache sprache = new Sprache((int)this.cobVertragssprache.SelectedValue);
                    this.vertrag.Sprache = sprache;
                    this.vertrag.Post_Init(true, false);
                    // Example: with old markers A and B and new markers C and D, each A in the
                    // info text becomes C and each B becomes D.
                    this.vertrag.InfoText = text.Replace(alteMarkerVon, this.vertrag.DateVonMarker).Replace(alteMarkerBis, this.vertrag.DateBisMarker);
                    // The contract is saved at once with the new language and text.
                    this.vertrag.Save();
                    // The field shows the rewritten text.
                    this.tbInfoText.Text = this.vertrag.InfoText;
                }
            }
            catch (Exception ex)
            {
                // With no contract loaded the error is dropped; otherwise it is reported.
                if (this.vertrag != null)
                    FenvitoEvents.Notification(ex);
            }
        }

        #region  Designer-generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing, not from a finalizer.
            if (disposing)
            {
                if (this.components != null)
                {
                    // This also disposes imageList1 and errorProvider1, which were created with
                    // this container.
                    this.components.Dispose();
                }
            }
            // The base form releases its own resources after this form's.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerträgeFormular));
            this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
            this.tabPageAllgemein = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbInfoText = new WindowsControlLibrary.FenvitoTextBox();
            this.label15 = new WindowsControlLibrary.FenvitoLabel();
            this.buVorlagebeleg = new WindowsControlLibrary.FenvitoButton();
            this.label12 = new WindowsControlLibrary.FenvitoLabel();
            this.cobBelegTyp = new WindowsControlLibrary.FenvitoComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbBelegeAmPeriodenanfangErstellen = new WindowsControlLibrary.FenvitoCheckBox();
            this.tbAktPeriode = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label6 = new WindowsControlLibrary.FenvitoLabel();
            this.label7 = new WindowsControlLibrary.FenvitoLabel();
            this.tbPeriodendauer = new WindowsControlLibrary.BaseControls.FenvitoNumericUpDown();
            this.cobPeriodentyp = new WindowsControlLibrary.FenvitoComboBox();
            this.tbTageVorherErinnern = new WindowsControlLibrary.BaseControls.FenvitoNumericUpDown();
            this.label13 = new WindowsControlLibrary.FenvitoLabel();
            this.label11 = new WindowsControlLibrary.FenvitoLabel();
            this.label10 = new WindowsControlLibrary.FenvitoLabel();
            this.dateNächsterTermin = new WindowsControlLibrary.FenvitoDatePicker();
            this.focusableGroupBox1 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cobVertragssprache = new WindowsControlLibrary.BaseControls.FenvitoDBComboBox();
            this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
            this.label9 = new WindowsControlLibrary.FenvitoLabel();
            this.cbAktiv = new WindowsControlLibrary.FenvitoCheckBox();
            this.dateKündbarAb = new WindowsControlLibrary.FenvitoDatePicker();
            this.label14 = new WindowsControlLibrary.FenvitoLabel();
            this.dateStart = new WindowsControlLibrary.FenvitoDatePicker();
            this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.label3 = new WindowsControlLibrary.FenvitoLabel();
            this.dateEnde = new WindowsControlLibrary.FenvitoDatePicker();
            this.label4 = new WindowsControlLibrary.FenvitoLabel();
            this.label2 = new WindowsControlLibrary.FenvitoLabel();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.tabPageDokumente = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.splNotizenUndDokumente = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbNotizen = new WindowsControlLibrary.FenvitoTextBox();
            this.tabPageHistorie = new System.Windows.Forms.TabPage();
            this.ucBelegeHistory = new WaWi.Geschäftspartner.BelegInfoSuchPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.laBeleg = new WindowsControlLibrary.FenvitoLabel();
            this.buAuftragAnzeigen = new WindowsControlLibrary.FenvitoButton();
            this.tsAusstehendeBelege = new System.Windows.Forms.ToolStripButton();
            this.tsVertragFreigeben = new System.Windows.Forms.ToolStripButton();
            this.tsVertragFreigeben2 = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new WindowsControlLibrary.BaseControls.ZephirErrorProvider(this.components);
            this.ucSuchPanel = new WaWi.Belege.Verträge.VerträgeSuchPanel();
            this.tcFormular.SuspendLayout();
            this.tabPageAllgemein.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbPeriodendauer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTageVorherErinnern)).BeginInit();
            this.focusableGroupBox1.SuspendLayout();
            this.tabPageDokumente.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageHistorie.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(317, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(106, 379);
            this.buOK.Size = new System.Drawing.Size(96, 25);
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("c846448f-9319-4d1c-a732-0fb3bc4a6312");
            this.tcFormular.Controls.Add(this.tabPageAllgemein);
            this.tcFormular.Controls.Add(this.tabPageDokumente);
            this.tcFormular.Controls.Add(this.tabPageHistorie);
            this.tcFormular.Location = new System.Drawing.Point(416, 52);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(480, 500);
            this.tcFormular.TabIndex = 0;
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            // 
            // tabPageAllgemein
            // 
            this.tabPageAllgemein.Controls.Add(this.groupBox4);
            this.tabPageAllgemein.Controls.Add(this.groupBox1);
            this.tabPageAllgemein.Controls.Add(this.focusableGroupBox1);
            this.tabPageAllgemein.Location = new System.Drawing.Point(4, 24);
            this.tabPageAllgemein.Name = "tabPageAllgemein";
            this.tabPageAllgemein.Size = new System.Drawing.Size(472, 472);
            this.tabPageAllgemein.TabIndex = 0;
            this.tabPageAllgemein.Text = "Allgemein";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbInfoText);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.buVorlagebeleg);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.cobBelegTyp);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox4.Location = new System.Drawing.Point(0, 334);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(472, 138);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Erstellen";
            // 
            // tbInfoText
            // 
            this.tbInfoText.AcceptsReturn = true;
            this.tbInfoText.AcceptsTab = true;
            this.tbInfoText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbInfoText.Location = new System.Drawing.Point(104, 65);
            this.tbInfoText.MaxLength = 65000;
            this.tbInfoText.Multiline = true;
            this.tbInfoText.Name = "tbInfoText";
            this.tbInfoText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbInfoText.Size = new System.Drawing.Size(354, 57);
            this.tbInfoText.TabForwardHandling = false;
            this.tbInfoText.TabIndex = 4;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 56);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 23);
            this.label15.TabIndex = 3;
            this.label15.Text = "Info-Text";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buVorlagebeleg
            // 
            this.buVorlagebeleg.Location = new System.Drawing.Point(288, 24);
            this.buVorlagebeleg.Name = "buVorlagebeleg";
            this.buVorlagebeleg.ProtectedSperre = true;
            this.buVorlagebeleg.Size = new System.Drawing.Size(170, 23);
            this.buVorlagebeleg.TabIndex = 2;
            this.buVorlagebeleg.Text = "Vorlagebeleg bearbeiten..";
            this.toolTip.SetToolTip(this.buVorlagebeleg, "Leertaste drücken, um den Button zu aktivieren.");
            this.buVorlagebeleg.Click += new System.EventHandler(this.buVorlagebeleg_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 24);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(80, 23);
            this.label12.TabIndex = 0;
            this.label12.Text = "Zu erstellen";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobBelegTyp
            // 
            this.cobBelegTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBelegTyp.Location = new System.Drawing.Point(104, 24);
            this.cobBelegTyp.Name = "cobBelegTyp";
            this.cobBelegTyp.SelectedID = 0;
            this.cobBelegTyp.Size = new System.Drawing.Size(136, 23);
            this.cobBelegTyp.TabIndex = 1;
            this.toolTip.SetToolTip(this.cobBelegTyp, "Geben Sie den Belegtyp an, der bei Auslösen des Vertrags erstellt werden soll.");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbBelegeAmPeriodenanfangErstellen);
            this.groupBox1.Controls.Add(this.tbAktPeriode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbPeriodendauer);
            this.groupBox1.Controls.Add(this.cobPeriodentyp);
            this.groupBox1.Controls.Add(this.tbTageVorherErinnern);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.dateNächsterTermin);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 206);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(472, 128);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Periode";
            // 
            // cbBelegeAmPeriodenanfangErstellen
            // 
            this.cbBelegeAmPeriodenanfangErstellen.Location = new System.Drawing.Point(8, 88);
            this.cbBelegeAmPeriodenanfangErstellen.Name = "cbBelegeAmPeriodenanfangErstellen";
            this.cbBelegeAmPeriodenanfangErstellen.Size = new System.Drawing.Size(297, 24);
            this.cbBelegeAmPeriodenanfangErstellen.TabIndex = 10;
            this.cbBelegeAmPeriodenanfangErstellen.Text = "Belege am Periodenanfang erstellen";
            this.toolTip.SetToolTip(this.cbBelegeAmPeriodenanfangErstellen, "Geben Sie an, ob die Vertragsbelege am Periodenanfang oder am Periodenende erste" +
        "llt werden sollen.");
            this.cbBelegeAmPeriodenanfangErstellen.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            // 
            // tbAktPeriode
            // 
            this.tbAktPeriode.BackColor = System.Drawing.SystemColors.Window;
            this.tbAktPeriode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAktPeriode.Location = new System.Drawing.Point(370, 56);
            this.tbAktPeriode.MaxLength = 11;
            this.tbAktPeriode.Name = "tbAktPeriode";
            this.tbAktPeriode.Size = new System.Drawing.Size(88, 21);
            this.tbAktPeriode.TabIndex = 9;
            this.toolTip.SetToolTip(this.tbAktPeriode, "Die aktuelle Periode zeigt an, wie viele Belege zu diesem Vertrag bereits erstel" +
        "lt worden sind.");
            this.tbAktPeriode.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(267, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 23);
            this.label6.TabIndex = 3;
            this.label6.Text = "Nächster Termin";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 23);
            this.label7.TabIndex = 0;
            this.label7.Text = "Periodendauer";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbPeriodendauer
            // 
            this.tbPeriodendauer.Location = new System.Drawing.Point(115, 24);
            this.tbPeriodendauer.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.tbPeriodendauer.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbPeriodendauer.Name = "tbPeriodendauer";
            this.tbPeriodendauer.Size = new System.Drawing.Size(40, 21);
            this.tbPeriodendauer.TabIndex = 1;
            this.toolTip.SetToolTip(this.tbPeriodendauer, "Die Anzahl von Tagen, Wochen, Monaten oder Jahren, die zwischen den Perioden lieg" +
        "en sollen.");
            this.tbPeriodendauer.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tbPeriodendauer.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            // 
            // cobPeriodentyp
            // 
            this.cobPeriodentyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPeriodentyp.Location = new System.Drawing.Point(155, 24);
            this.cobPeriodentyp.Name = "cobPeriodentyp";
            this.cobPeriodentyp.SelectedID = 0;
            this.cobPeriodentyp.Size = new System.Drawing.Size(96, 23);
            this.cobPeriodentyp.TabIndex = 2;
            this.toolTip.SetToolTip(this.cobPeriodentyp, "Der Typ der Periode");
            this.cobPeriodentyp.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            // 
            // tbTageVorherErinnern
            // 
            this.tbTageVorherErinnern.Location = new System.Drawing.Point(115, 56);
            this.tbTageVorherErinnern.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.tbTageVorherErinnern.Name = "tbTageVorherErinnern";
            this.tbTageVorherErinnern.Size = new System.Drawing.Size(40, 21);
            this.tbTageVorherErinnern.TabIndex = 6;
            this.toolTip.SetToolTip(this.tbTageVorherErinnern, "Wie viele Tage vor dem Termin möchten Sie erinnert werden.");
            this.tbTageVorherErinnern.Value = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(267, 56);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 23);
            this.label13.TabIndex = 8;
            this.label13.Text = "Aktuelle Periode";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(158, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(96, 23);
            this.label11.TabIndex = 7;
            this.label11.Text = "Werktage vorher";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(56, 23);
            this.label10.TabIndex = 5;
            this.label10.Text = "Erinnern";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateNächsterTermin
            // 
            this.dateNächsterTermin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateNächsterTermin.Location = new System.Drawing.Point(370, 24);
            this.dateNächsterTermin.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateNächsterTermin.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateNächsterTermin.Name = "dateNächsterTermin";
            this.dateNächsterTermin.Size = new System.Drawing.Size(88, 21);
            this.dateNächsterTermin.TabIndex = 10;
            this.toolTip.SetToolTip(this.dateNächsterTermin, "Geben Sie das Datum an, ab dem der Vertrag gekündigt werden darf oder lassen Sie" +
        " das Feld leer.");
            this.dateNächsterTermin.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateNächsterTermin.Uhrzeitmöglich = false;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Controls.Add(this.label18);
            this.focusableGroupBox1.Controls.Add(this.cobVertragssprache);
            this.focusableGroupBox1.Controls.Add(this.tbNummer);
            this.focusableGroupBox1.Controls.Add(this.label9);
            this.focusableGroupBox1.Controls.Add(this.cbAktiv);
            this.focusableGroupBox1.Controls.Add(this.dateKündbarAb);
            this.focusableGroupBox1.Controls.Add(this.label14);
            this.focusableGroupBox1.Controls.Add(this.dateStart);
            this.focusableGroupBox1.Controls.Add(this.tbBezeichnung);
            this.focusableGroupBox1.Controls.Add(this.label1);
            this.focusableGroupBox1.Controls.Add(this.label3);
            this.focusableGroupBox1.Controls.Add(this.dateEnde);
            this.focusableGroupBox1.Controls.Add(this.label4);
            this.focusableGroupBox1.Controls.Add(this.label2);
            this.focusableGroupBox1.Controls.Add(this.ucBearbeiter);
            this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(472, 206);
            this.focusableGroupBox1.TabIndex = 0;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Allgemein";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 172);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(114, 23);
            this.label18.TabIndex = 22;
            this.label18.Text = "Vertragssprache";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobVertragssprache
            // 
            this.cobVertragssprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobVertragssprache.Location = new System.Drawing.Point(155, 172);
            this.cobVertragssprache.Name = "cobVertragssprache";
            this.cobVertragssprache.Nulldatensatzzulassen = false;
            this.cobVertragssprache.Query = "";
            this.cobVertragssprache.Size = new System.Drawing.Size(303, 23);
            this.cobVertragssprache.Sorted = true;
            this.cobVertragssprache.SprachModus = WindowsControlLibrary.BaseControls.SprachModus.StrictMandantensprachenAlsID;
            this.cobVertragssprache.TabIndex = 21;
            this.cobVertragssprache.SelectedIndexChanged += new System.EventHandler(this.cobVertragssprache_SelectedIndexChanged);
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(104, 22);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(168, 21);
            this.tbNummer.TabIndex = 1;
            this.toolTip.SetToolTip(this.tbNummer, "Die Vertragsnummer");
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(80, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Nummer";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAktiv
            // 
            this.cbAktiv.Location = new System.Drawing.Point(288, 22);
            this.cbAktiv.Name = "cbAktiv";
            this.cbAktiv.Size = new System.Drawing.Size(159, 23);
            this.cbAktiv.TabIndex = 2;
            this.cbAktiv.Text = "Aktiv";
            this.toolTip.SetToolTip(this.cbAktiv, "Sie können den Vertrag jederzeit zwischen aktiv und inaktiv umschalten.");
            this.cbAktiv.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            this.cbAktiv.CheckedChanged += new System.EventHandler(this.cbAktiv_CheckedChanged);
            // 
            // dateKündbarAb
            // 
            this.dateKündbarAb.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateKündbarAb.Location = new System.Drawing.Point(360, 82);
            this.dateKündbarAb.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateKündbarAb.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateKündbarAb.Name = "dateKündbarAb";
            this.dateKündbarAb.Size = new System.Drawing.Size(98, 21);
            this.dateKündbarAb.TabIndex = 10;
            this.toolTip.SetToolTip(this.dateKündbarAb, "Geben Sie das Datum an, ab dem der Vertrag gekündigt werden darf oder lassen Sie" +
        " das Feld leer.");
            this.dateKündbarAb.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateKündbarAb.Uhrzeitmöglich = false;
            this.dateKündbarAb.Validating += new System.ComponentModel.CancelEventHandler(this.dateKündbarAb_Validating);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(211, 82);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(146, 23);
            this.label14.TabIndex = 9;
            this.label14.Text = "Kündbar ab";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateStart
            // 
            this.dateStart.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateStart.Location = new System.Drawing.Point(104, 82);
            this.dateStart.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateStart.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateStart.Name = "dateStart";
            this.dateStart.Size = new System.Drawing.Size(88, 21);
            this.dateStart.TabIndex = 6;
            this.toolTip.SetToolTip(this.dateStart, "Das Datum, ab dem der Vertrag gilt.");
            this.dateStart.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateStart.Uhrzeitmöglich = false;
            this.dateStart.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(104, 52);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(354, 21);
            this.tbBezeichnung.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 3;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 23);
            this.label3.TabIndex = 5;
            this.label3.Text = "Vertragsbeginn";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnde
            // 
            this.dateEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateEnde.Location = new System.Drawing.Point(104, 112);
            this.dateEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnde.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnde.Name = "dateEnde";
            this.dateEnde.Size = new System.Drawing.Size(88, 21);
            this.dateEnde.TabIndex = 8;
            this.toolTip.SetToolTip(this.dateEnde, "Geben Sie das Datum an, bis zu dem der Vertrag gilt oder lassen Sie das Feld le" +
        "er, wenn der Vertrag kein festgelegtes Ende besitzt.");
            this.dateEnde.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateEnde.Uhrzeitmöglich = false;
            this.dateEnde.ContentChanged += new System.EventHandler(this.vertragsbedingung_ContentChanged);
            this.dateEnde.Validating += new System.ComponentModel.CancelEventHandler(this.dateEnde_Validating);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(92, 23);
            this.label4.TabIndex = 7;
            this.label4.Text = "Vertragsende";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 142);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 23);
            this.label2.TabIndex = 12;
            this.label2.Text = "Bearbeiter";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(104, 142);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(354, 21);
            this.ucBearbeiter.TabIndex = 13;
            // 
            // tabPageDokumente
            // 
            this.tabPageDokumente.Controls.Add(this.groupBox5);
            this.tabPageDokumente.Controls.Add(this.splNotizenUndDokumente);
            this.tabPageDokumente.Controls.Add(this.groupBox2);
            this.tabPageDokumente.Location = new System.Drawing.Point(4, 24);
            this.tabPageDokumente.Name = "tabPageDokumente";
            this.tabPageDokumente.Size = new System.Drawing.Size(472, 472);
            this.tabPageDokumente.TabIndex = 2;
            this.tabPageDokumente.Text = "Dokumente";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.docControl);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox5.Location = new System.Drawing.Point(0, 255);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(472, 217);
            this.groupBox5.TabIndex = 2;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Dokumente";
            // 
            // docControl
            // 
            this.docControl.Activated = false;
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(3, 17);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.RootName = null;
            this.docControl.Size = new System.Drawing.Size(466, 197);
            this.docControl.TabIndex = 0;
            this.docControl.TableName = null;
            // 
            // splNotizenUndDokumente
            // 
            this.splNotizenUndDokumente.Dock = System.Windows.Forms.DockStyle.Top;
            this.splNotizenUndDokumente.Location = new System.Drawing.Point(0, 240);
            this.splNotizenUndDokumente.MinExtra = 50;
            this.splNotizenUndDokumente.MinSize = 50;
            this.splNotizenUndDokumente.Name = "splNotizenUndDokumente";
            this.splNotizenUndDokumente.Size = new System.Drawing.Size(472, 15);
            this.splNotizenUndDokumente.TabIndex = 1;
            this.splNotizenUndDokumente.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbNotizen);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(472, 240);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Notizen";
            // 
            // tbNotizen
            // 
            this.tbNotizen.AcceptsReturn = true;
            this.tbNotizen.AcceptsTab = true;
            this.tbNotizen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNotizen.Location = new System.Drawing.Point(3, 17);
            this.tbNotizen.MaxLength = 65000;
            this.tbNotizen.Multiline = true;
            this.tbNotizen.Name = "tbNotizen";
            this.tbNotizen.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbNotizen.Size = new System.Drawing.Size(466, 220);
            this.tbNotizen.TabForwardHandling = false;
            this.tbNotizen.TabIndex = 0;
            // 
            // tabPageHistorie
            // 
            this.tabPageHistorie.Controls.Add(this.ucBelegeHistory);
            this.tabPageHistorie.Controls.Add(this.groupBox3);
            this.tabPageHistorie.Location = new System.Drawing.Point(4, 24);
            this.tabPageHistorie.Name = "tabPageHistorie";
            this.tabPageHistorie.Size = new System.Drawing.Size(472, 472);
            this.tabPageHistorie.TabIndex = 3;
            this.tabPageHistorie.Text = "Historie";
            // 
            // ucBelegeHistory
            // 
            this.ucBelegeHistory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucBelegeHistory.FilterPanelAnzeigen = false;
            this.ucBelegeHistory.Location = new System.Drawing.Point(0, 48);
            this.ucBelegeHistory.Name = "ucBelegeHistory";
            this.ucBelegeHistory.Protected = false;
            this.ucBelegeHistory.Size = new System.Drawing.Size(472, 424);
            this.ucBelegeHistory.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.laBeleg);
            this.groupBox3.Controls.Add(this.buAuftragAnzeigen);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(472, 48);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            // 
            // laBeleg
            // 
            this.laBeleg.Location = new System.Drawing.Point(8, 16);
            this.laBeleg.Name = "laBeleg";
            this.laBeleg.Size = new System.Drawing.Size(176, 23);
            this.laBeleg.TabIndex = 1;
            this.laBeleg.Text = "<Belegtyp> Nr.:     . . .";
            this.laBeleg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buAuftragAnzeigen
            // 
            this.buAuftragAnzeigen.Location = new System.Drawing.Point(269, 16);
            this.buAuftragAnzeigen.Name = "buAuftragAnzeigen";
            this.buAuftragAnzeigen.ProtectedSperre = true;
            this.buAuftragAnzeigen.Size = new System.Drawing.Size(93, 23);
            this.buAuftragAnzeigen.TabIndex = 0;
            this.buAuftragAnzeigen.Text = "Anzeigen..";
            this.toolTip.SetToolTip(this.buAuftragAnzeigen, "Leertaste drücken, um den Button zu aktivieren.");
            this.buAuftragAnzeigen.Click += new System.EventHandler(this.buAuftragAnzeigen_Click);
            // 
            // tsAusstehendeBelege
            // 
            this.tsAusstehendeBelege.AutoSize = false;
            this.tsAusstehendeBelege.Image = ((System.Drawing.Image)(resources.GetObject("tsAusstehendeBelege.Image")));
            this.tsAusstehendeBelege.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsAusstehendeBelege.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsAusstehendeBelege.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAusstehendeBelege.Name = "tsAusstehendeBelege";
            this.tsAusstehendeBelege.Size = new System.Drawing.Size(70, 36);
            this.tsAusstehendeBelege.Text = "Generieren";
            this.tsAusstehendeBelege.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsAusstehendeBelege.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsAusstehendeBelege.ToolTipText = "Zeigt eine Liste der ausstehenden Belege an";
            // 
            // tsVertragFreigeben
            // 
            this.tsVertragFreigeben.AutoSize = false;
            this.tsVertragFreigeben.Image = ((System.Drawing.Image)(resources.GetObject("tsVertragFreigeben.Image")));
            this.tsVertragFreigeben.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsVertragFreigeben.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsVertragFreigeben.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVertragFreigeben.Name = "tsVertragFreigeben";
            this.tsVertragFreigeben.Size = new System.Drawing.Size(70, 36);
            this.tsVertragFreigeben.Text = "Freigeben";
            this.tsVertragFreigeben.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsVertragFreigeben.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsVertragFreigeben.ToolTipText = "Schaltet den Vertrag frei und fügt die Positionen für die erste Periode in den H" +
    "auptbeleg ein.";
            // 
            // tsVertragFreigeben2
            // 
            this.tsVertragFreigeben2.AutoSize = false;
            this.tsVertragFreigeben2.Image = ((System.Drawing.Image)(resources.GetObject("tsVertragFreigeben2.Image")));
            this.tsVertragFreigeben2.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsVertragFreigeben2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsVertragFreigeben2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVertragFreigeben2.Name = "tsVertragFreigeben2";
            this.tsVertragFreigeben2.Size = new System.Drawing.Size(70, 36);
            this.tsVertragFreigeben2.Text = "Reaktiv.";
            this.tsVertragFreigeben2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsVertragFreigeben2.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsVertragFreigeben2.ToolTipText = "Schaltet den Vertrag wieder frei.";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "gen.gif");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.NurAktiv = false;
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(408, 504);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 10;
            this.ucSuchPanel.WaWiBereich = null;
            // 
            // VerträgeFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(896, 553);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Name = "VerträgeFormular";
            this.Text = "Verträge";
            this.Load += new System.EventHandler(this.VerträgeFormular_Load);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabPageAllgemein.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbPeriodendauer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTageVorherErinnern)).EndInit();
            this.focusableGroupBox1.ResumeLayout(false);
            this.focusableGroupBox1.PerformLayout();
            this.tabPageDokumente.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageHistorie.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion  //  Designer generated
    }
}
