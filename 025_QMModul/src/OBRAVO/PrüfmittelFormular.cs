/*
 * Shows a list of test equipment records (Prüfmittel) beside a tab control with their fields, and
 * lets the user create, edit, save, discard and delete them. Selecting a list row builds a
 * Prüfmittel from the row's Tag ID into aktPrüfmittel, and MaskenLaden copies it into the
 * controls. Bearbeiten unlocks the mask, ModifiedHandler marks the first change, and Speichern
 * copies the controls back through DatenAusDialog before saving. aktPrüfmittel, the inherited
 * editiermodus and isClosing, and the flags isLoading and speichert are shared by all handlers and
 * decide which buttons are enabled and which events take effect.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Strukturen;
using CallaTia;

namespace QMModul.OBRAVO
{
    /// <summary>
    /// Zusammenfassung für PrüfmittelFormular.
    /// </summary>
    public partial class PrüfmittelFormular : ZephirBaseForm2
    {
        /// <summary>
        /// The record shown in the mask, or null when no row is selected or after a delete. Most
        /// methods past their guards assume it is set.
        /// </summary>
        private Prüfmittel aktPrüfmittel;
        /// <summary>
        /// True only while the constructor runs. ucPrüfplan_Validating checks it.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set while Speichern copies, saves and reloads, and cleared on every exit from Speichern.
        /// </summary>
        private bool speichert;
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TabPage tpPruefmittel;
        private FocusableGroupBox gbPrüfplanung;
        private FocusableGroupBox gbKurztext;
        private MehrsprachenTextTab tabSprachenKurztext;
        private FocusableGroupBox gbStammdaten;
        private ZephirDatePicker zdpGeaendertAm;
        private ZephirLabel zephirLabel8;
        private ZephirTextBox tbZeichnungsNummer;
        private ZephirLabel zephirLabel7;
        /// <summary>
        /// The resource picker and the article picker below share one position in the layout, and
        /// UpdateRessPicker keeps only one of them visible.
        /// </summary>
        private RessourcenPicker ucRessource;
        private ArtikelPicker ucArtikel;
        private ZephirLabel zephirLabel5;
        private ZephirComboBox cobTyp;
        private ZephirDatePicker zdpAngelegtAm;
        private ZephirLabel zephirLabel6;
        private ZephirTextBox tbBezeichnung;
        private ZephirTextBox tbNummer;
        private ZephirLabel zephirLabel2;
        private ZephirLabel zephirLabel3;
        private ZephirLabel zephirLabel4;
        private ZephirTabControl tcPrüfmittel;
        private PrüfplanPicker ucPrüfplan;
        private ZephirLabel zephirLabel9;
        private TabPage tpEreignisse;
        private GroupBox gbEreignisse;
        private EditableListView lvEreignisse;
        private ZephirSplitter zephirSplitter1;
        private GroupBox gbErinnerungen;
        private ZephirListView lvErinnerungen;
        private ColumnHeader chEreignisseBezeichnung;
        private ColumnHeader chEreignisseBearbeiter;
        private ColumnHeader chEreignisseDatum;
        private ColumnHeader chErinnerungBezeichnung;
        private ColumnHeader chErinnerungenDatum;
        private ColumnHeader chErinnerungenErinnerung;
        /// <summary>
        /// The search panel whose active list view drives record selection through the two handlers
        /// attached in Init.
        /// </summary>
        private PrüfmittelSuchPanel ucPrüfmittelListe;

        /// <summary>
        /// The dialog argument decides whether the OK, Abbrechen and Erweitern buttons are shown.
        /// </summary>
        public PrüfmittelFormular(bool dialog)
            : base(LizenzTyp.Pro, "")
        {
            // isLoading stays set for the whole constructor so that Validating events raised while
            // building the form do not touch aktPrüfmittel.
            isLoading = true;
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // Init runs after InitializeComponent because it works on the controls created there.
            Init();

            if (dialog)
            {
                this.buOK.Visible = true;
                this.buAbbrechen.Visible = true;
                this.buErweitern.Visible = true;
                // The search list is shortened by 29 pixels in dialog mode to make room for the
                // OK, Cancel and expand buttons along the bottom edge.
                this.ucPrüfmittelListe.Size = new Size(this.ucPrüfmittelListe.Size.Width, this.ucPrüfmittelListe.Size.Height - 29);
            }
            else
            {
                this.buAbbrechen.Visible = false;
                this.buOK.Visible = false;
                this.buErweitern.Visible = false;
            }

            // From here on ucPrüfplan_Validating writes plan IDs into aktPrüfmittel.
            isLoading = false;
        }


        /// <summary>
        /// Connects the search panel and tab control to the base form, fills the type list, runs
        /// the first search and leaves the mask read-only with no record loaded.
        /// </summary>
        private void Init()
        {
            this.InitZephirBaseClass(ucPrüfmittelListe, this.tcPrüfmittel, false);
            // The combo box holds enum names as strings. Every comparison and Enum.Parse below
            // relies on that. The assignment just after passes the enum value itself and is
            // superseded by the string assignment further down.
            this.cobTyp.Items.AddRange(Enum.GetNames(typeof(PrüfmittelTyp)));
            this.cobTyp.SelectedItem = PrüfmittelTyp.Artikel;
            tabSprachenKurztext.Enabled = true;
            // The multilingual text editor receives the form's user.
            tabSprachenKurztext.User = this.user;
            tsÄnderungen.Visible = true;

            // The search starts with no preselection, and focus goes to the search field.
            ucPrüfmittelListe.VorauswahlSetzen(null);
            ucPrüfmittelListe.SucheBeginnen();
            ucPrüfmittelListe.SuchfeldFokussieren();

            // These handlers are attached after the initial search has run, so the first result
            // list does not trigger a selection load during construction.
            this.ucPrüfmittelListe.ActiveListView.ItemActivate += new System.EventHandler(this.PrüfmittelListView_ItemActivate);
            this.ucPrüfmittelListe.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.PrüfmittelListView_SelectedIndexChanged);
            this.cobTyp.SelectedItem = PrüfmittelTyp.Artikel.ToString();
            // Shows the article picker and hides the resource picker, to match the initial type
            // Artikel.
            UpdateRessPicker();

            // Attached once here and detached in OnClosing. Each attach adds another call, so the
            // two must stay paired.
            SetModifiedHandler();

            // The mask stays locked until Neu or Bearbeiten unlocks it.
            this.SetEditable(this.tcPrüfmittel, false);
            this.UpdateButtons();

        }
        /// <summary>
        /// The change overview action does nothing on this form.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
        }
        /// <summary>
        /// The change history action does nothing on this form.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
        }

        /// <summary>
        /// cobTyp and the two date pickers are not among these controls. Changing only the type
        /// therefore does not mark the record as modified or enable saving.
        /// </summary>
        private void SetModifiedHandler()
        {
            tbNummer.ContentChanged += new EventHandler(ModifiedHandler);
            tbBezeichnung.ContentChanged += new EventHandler(ModifiedHandler);
            tbZeichnungsNummer.ContentChanged += new EventHandler(ModifiedHandler);
            ucArtikel.ContentChanged += new EventHandler(ModifiedHandler);
            ucRessource.ContentChanged += new EventHandler(ModifiedHandler);
            ucPrüfplan.ContentChanged += new EventHandler(ModifiedHandler);
            tabSprachenKurztext.ContentChanged += new EventHandler(ModifiedHandler);
        }
        /// <summary>
        /// Removing with a new delegate instance works because delegates compare equal when target
        /// and method match.
        /// </summary>
        private void ResetModifiedHandler()
        {
            tbNummer.ContentChanged -= new EventHandler(ModifiedHandler);
            tbBezeichnung.ContentChanged -= new EventHandler(ModifiedHandler);
            tbZeichnungsNummer.ContentChanged -= new EventHandler(ModifiedHandler);
            ucArtikel.ContentChanged -= new EventHandler(ModifiedHandler);
            ucRessource.ContentChanged -= new EventHandler(ModifiedHandler);
            ucPrüfplan.ContentChanged -= new EventHandler(ModifiedHandler);
            tabSprachenKurztext.ContentChanged -= new EventHandler(ModifiedHandler);
        }
        private void ModifiedHandler(object sender, EventArgs args)
        {
            // Edits before a record is loaded or outside edit mode, including values set by
            // MaskenLaden while editiermodus is false, never mark the record as modified.
            if (aktPrüfmittel == null || !editiermodus)
            {
                return;
            }
            // Only the first change of a session is acted on. Later keystrokes skip the button
            // refresh because Modified stays set until the record is saved or reloaded.
            if (aktPrüfmittel.Modified)
            {
                return;
            }
            // Sets the modified flag and then refreshes the buttons. With the flag set, Speichern
            // and Verwerfen become enabled in UpdateButtons.
            aktPrüfmittel.SetModified();

            UpdateButtons();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The handlers are detached before closing so that control changes during teardown
            // cannot call SetModified or UpdateButtons on a form that is going away.
            ResetModifiedHandler();
            // Speichern and ucPrüfplan_Validating read this flag. It is reset below when the close
            // is cancelled, so the form keeps working normally.
            isClosing = true;

            base.OnClosing(e);
            if (e.Cancel) isClosing = false;
        }

        private void UpdateRessPicker()
        {
            // Artikel shows the article picker and every other type shows the resource picker.
            // Manuell only protects the resource picker and leaves Typ as it was.
            if (cobTyp.SelectedItem != null)
            {
                // ist nur für Artikel, Maschinen und Werkzeuge gedacht; für die restlichen Prüfmitteltypen kann keine Ressource gewählt werden

                if (this.cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Maschine.ToString())
                {
                    // The resource picker is limited to machines for this type, and to tools in
                    // the next branch.
                    ucRessource.Typ = StrukturTyp.Maschine;
                }
                else if (this.cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Werkzeug.ToString())
                {
                    ucRessource.Typ = StrukturTyp.Werkzeuge;
                }
                else if (this.cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Manuell.ToString())
                {
                    ucRessource.Protected = true;
                }

                // Example: with "Maschine" selected, artikelVisible is false, so the resource
                // picker is shown with Typ Maschine and the article picker is hidden.
                bool artikelVisible = (this.cobTyp.SelectedItem.ToString() == PrüfmittelTyp.Artikel.ToString());
                ucArtikel.Visible = artikelVisible;
                ucRessource.Visible = !artikelVisible;
            }
        }

        /// <summary>
        /// Leaves edit mode and throws away unsaved input, either by reloading the record or by
        /// emptying the mask for a new one.
        /// </summary>
        protected override void Verwerfen()
        {
            editiermodus = false;
            // The discarded input is not kept: a stored record is shown (and edited next) as stored,
            // a new one is dropped.
            aktPrüfmittel.LeaveEditmode();
            // A stored record is rebuilt from its ID, so fields set on the old instance are lost.
            aktPrüfmittel = aktPrüfmittel.IsNew ? null : new Prüfmittel(aktPrüfmittel.ID);
            if (aktPrüfmittel != null) MaskenLaden(); else LeereMaskeLaden(tcPrüfmittel);
            this.SetEditable(this.tcPrüfmittel, false);
            UpdateButtons();
        }

        /// <summary>
        /// Example: a loaded, unmodified record outside edit mode gives Bearbeiten and Löschen
        /// enabled, and Speichern and Verwerfen disabled.
        /// </summary>
        protected override void UpdateButtons()
        {
            // With no record loaded, every button handled here is disabled.
            bool existiertDS = (aktPrüfmittel != null);
            tsBearbeiten.Enabled = existiertDS && !editiermodus;
            // Saving and discarding are only possible once a change has been recorded through
            // ModifiedHandler. Deleting is possible for any loaded record, even outside edit mode.
            tsSpeichern.Enabled = existiertDS && aktPrüfmittel.Modified;
            tsVerwerfen.Enabled = this.tsSpeichern.Enabled;
            tsLöschen.Enabled = existiertDS;
        }

        /// <summary>
        /// Starts a new, unsaved record with an empty mask that can be edited at once.
        /// </summary>
        protected override void Neu()
        {
            // No value of the record shown before stays in the mask (or is saved into the new one).
            LeereMaskeLaden(tcPrüfmittel);
            ucArtikel.Artikel = null;
            ucRessource.Ressource = null;
            ucPrüfplan.Prüfplan = null;
            editiermodus = true;
            // A new record is only kept in memory until Speichern. Its KurzText is bound to the
            // editor at once so that text typed before the first save is kept.
            aktPrüfmittel = new Prüfmittel();
            tabSprachenKurztext.MehrsprachenText = aktPrüfmittel.KurzText;
            this.SetEditable(this.tcPrüfmittel, true);
            // Creation and change dates cannot be edited, even on a new record.
            this.zdpAngelegtAm.Protected = true;
            this.zdpGeaendertAm.Protected = true;
            tabSprachenKurztext.Protected = false;
            // The number field shows whatever number the fresh instance starts with.
            tbNummer.Text = aktPrüfmittel.Nummer;
            tbBezeichnung.Text = Sprachtools.Translate("Neues Prüfmittel");
            this.cobTyp.SelectedItem = PrüfmittelTyp.Artikel.ToString();
            UpdateButtons();
        }

        /// <summary>
        /// Puts the current record into edit mode and unlocks the mask. The caller must make sure
        /// aktPrüfmittel is set, as PrüfmittelListView_ItemActivate and UpdateButtons do.
        /// </summary>
        protected override void Bearbeiten()
        {
            try
            {
                // QueryEditmode may throw, for example when the record cannot be put into edit
                // mode. The form then stays read-only and the message is shown.
                aktPrüfmittel.QueryEditmode();
                this.SetEditable(this.tcPrüfmittel, true);
                this.zdpAngelegtAm.Protected = true;
                this.zdpGeaendertAm.Protected = true;
                tabSprachenKurztext.Protected = false;
                editiermodus = true;
                UpdateRessPicker();
                UpdateButtons();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes only a record that IsInVerwendung reports as unused.
        /// Otherwise it lists the usages that block the delete.
        /// </summary>
        protected override void Löschen()
        {
            if (aktPrüfmittel == null)
            {
                return;
            }

            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie Prüfmittel \"{0}\" wirklich löschen?", aktPrüfmittel.Bezeichnung), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Passed by reference so that IsInVerwendung can fill it.
                IList x = new List<string[]>();

                // IsInVerwendung fills the list with one string array per usage, holding at least
                // three entries each. These are listed instead of deleting the record.
                if (!aktPrüfmittel.IsInVerwendung(ref x))
                {
                    // Reached only when no usage was reported.
                    aktPrüfmittel.Delete();
                    // The reference is dropped before the list is reloaded, so the selection
                    // events raised by the search do not call LeaveEditmode on the deleted record.
                    aktPrüfmittel = null;
                    // Listview aktualisieren
                    ucPrüfmittelListe.ActiveListView.Items.Clear();
                    ucPrüfmittelListe.SucheBeginnen();
                }
                else
                {
                    // Collects one line per usage for the message window.
                    string meldung = "";

                    foreach (string[] str in x)
                    {
                        // Example: a usage entry {"A", "B", "C"} becomes the line "* A (B - C)".
                        meldung += Sprachtools.Translate("* {0} ({1} - {2})" + "\r\n", str[0], str[1], str[2]);
                    }

                    // The translated header and the usage lines are shown together in a modal
                    // window owned by this form.
                    using (EventLogWindow elw = new EventLogWindow(Sprachtools.Translate("Das Prüfmittel kann nicht gelöscht werden, da es noch verwendet wird!" + "\r\n" + "\r\n") + meldung,
                                                                                          Sprachtools.Translate("Löschen")))
                    {
                        elw.ShowDialog(this);
                    }
                }
                // The mask is emptied whether the delete succeeded or was refused, and the buttons
                // follow the empty mask as after any other emptying: a record that was kept is let go.
                if (aktPrüfmittel != null)
                {
                    aktPrüfmittel.LeaveEditmode();
                    aktPrüfmittel = null;
                }
                editiermodus = false;
                tabSprachenKurztext.Protected = true;
                // LeereMaskeLaden empties the controls of the tab control.
                LeereMaskeLaden(tcPrüfmittel);
                this.SetEditable(this.tcPrüfmittel, false);
                UpdateButtons();
            }
        }

        /// <summary>
        /// Selecting either of the tab control's two pages moves focus back to the search list.
        /// </summary>
        private void tcPrüfmittel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.tcPrüfmittel.SelectedTab == this.tpPruefmittel || this.tcPrüfmittel.SelectedTab == this.tpEreignisse)
            {
                this.ucPrüfmittelListe.ActiveListView.Focus();
            }
        }

        /// <summary>
        /// Copies the current record into the controls. aktPrüfmittel must not be null here.
        /// </summary>
        protected override void MaskenLaden()
        {

            tbNummer.Text = aktPrüfmittel.Nummer;
            tbBezeichnung.Text = aktPrüfmittel.Bezeichnung;
            tbZeichnungsNummer.Text = aktPrüfmittel.Zeichnungsnummer;
            // Typ is selected by its name, because the combo box holds name strings.
            this.cobTyp.SelectedItem = aktPrüfmittel.Typ.ToString();

            // Both dates are only displayed. The designer marks their pickers protected.
            zdpAngelegtAm.ZephirValue = aktPrüfmittel.AngelegtAm;
            zdpGeaendertAm.ZephirValue = aktPrüfmittel.GeändertAm;

            // The short text is only rebound while the first language tab (behind "+") or "+" is
            // selected. On any other tab the editor keeps its previous text.
            if (tabSprachenKurztext.SelectedIndex <= 1)
            {
                tabSprachenKurztext.MehrsprachenText = aktPrüfmittel.KurzText;
            }

            // A PrüfplanID of 0 means no test plan. The picker was already cleared by the
            // selection handler before this runs.
            if(aktPrüfmittel.PrüfplanID != 0)
            {
                // The plan picker receives a plan built from the stored ID.
                this.ucPrüfplan.Prüfplan = new Prüfplan(aktPrüfmittel.PrüfplanID);
            }

            // RessourcenID is read as an article ID, a machine ID or a tool ID depending on Typ. A
            // value of 0 or less means nothing is linked.
            if(aktPrüfmittel.RessourcenID > 0)
            {
                if(aktPrüfmittel.Typ == PrüfmittelTyp.Artikel)
                {
                    // Articles are fetched with Artikel.Load. Machines and tools are built from
                    // the ID through their constructors.
                    this.ucArtikel.Artikel = Artikel.Load(aktPrüfmittel.RessourcenID);
                }
                else if(aktPrüfmittel.Typ == PrüfmittelTyp.Maschine)
                {
                    this.ucRessource.Ressource = new Maschine(aktPrüfmittel.RessourcenID);
                }
                else if(aktPrüfmittel.Typ == PrüfmittelTyp.Werkzeug)
                {
                    this.ucRessource.Ressource = new Werkzeug(aktPrüfmittel.RessourcenID);
                }
            }
            // The picker is refreshed at the end because setting SelectedItem above may or may not
            // raise SelectedIndexChanged, depending on whether the type actually changed.
            UpdateRessPicker();
        }

        /// <summary>
        /// Copies the controls back into aktPrüfmittel. It is the reverse of MaskenLaden and is
        /// called only from Speichern.
        /// </summary>
        private void DatenAusDialog()
        {
            aktPrüfmittel.Nummer = tbNummer.Text;
            aktPrüfmittel.Bezeichnung = tbBezeichnung.Text;
            aktPrüfmittel.Zeichnungsnummer = tbZeichnungsNummer.Text;

            if(this.cobTyp.SelectedItem != null)
            {
                // Example: the item "Werkzeug" is parsed back to PrüfmittelTyp.Werkzeug.
                aktPrüfmittel.Typ = (PrüfmittelTyp) Enum.Parse(typeof(PrüfmittelTyp), this.cobTyp.SelectedItem.ToString());
            }

            // Only Artikel, Maschine and Werkzeug write RessourcenID. For any other type the
            // previously loaded ID is kept.
            if(aktPrüfmittel.Typ == PrüfmittelTyp.Artikel)
            {
                if(this.ucArtikel.Artikel != null)
                {
                    aktPrüfmittel.RessourcenID = this.ucArtikel.Artikel.ID;
                }
                else
                {
                    // An empty article picker stores 0, which MaskenLaden reads as no link.
                    aktPrüfmittel.RessourcenID = 0;
                }
            }
            else if(aktPrüfmittel.Typ == PrüfmittelTyp.Maschine || aktPrüfmittel.Typ == PrüfmittelTyp.Werkzeug)
            {
                if(this.ucRessource.Ressource != null)
                {
                    aktPrüfmittel.RessourcenID = this.ucRessource.Ressource.ID;
                }
                else
                {
                    aktPrüfmittel.RessourcenID = 0;
                }
            }

            // A cleared plan picker leaves PrüfplanID unchanged here. Only the Validating handler
            // resets it to 0.
            if(this.ucPrüfplan.Prüfplan != null)
            {
                // Copies the chosen plan's ID into the record.
                aktPrüfmittel.PrüfplanID = this.ucPrüfplan.Prüfplan.ID;
            }
        }

        /// <summary>
        /// Returns true only after a successful save and reload. Every refused or failed attempt
        /// returns false.
        /// </summary>
        protected override bool Speichern()
        {
            // A call that arrives while a save is already running returns false and clears the
            // flag, so a later call can save again.
            if (aktPrüfmittel == null || speichert)
            {
                speichert = false;
                return false;
            }
            try
            {
                // The controls of the tab control are validated before anything is copied into the
                // record.
                if (!ValidateAllControls(tcPrüfmittel))
                {
                    UpdateButtons();
                    speichert = false;
                    return false;
                }

                // The flag is set only after validation passes. It blocks re-entry while
                // DatenAusDialog, Save and Neuladen run. Every exit path below resets it, so a
                // failed save does not lock out the next attempt.
                speichert = true;
                DatenAusDialog();
                // The number is checked after DatenAusDialog, so the record already holds the
                // empty number when the save is refused. The message is not shown while the field
                // has focus or the form is closing.
                if (tbNummer.Text == "")
                {
                    // Example: saving with an empty number while the number field has focus
                    // returns false without a message.
                    if (!tbNummer.Focused && !isClosing)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Nummer ein."),
                            Sprachtools.Translate("Prüfmittel bearbeiten"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    UpdateButtons();
                    speichert = false;
                    return false;
                }
                // The short text editor writes its languages into the record's KurzText before the
                // record itself is saved.
                tabSprachenKurztext.Speichern();
                aktPrüfmittel.Save();
                UpdateButtons();

                // Neuladen runs while speichert is still set, so a Speichern call it triggers
                // returns false at once.
                Neuladen();

                speichert = false;
                // After a successful save, focus returns to the search list.
                ucPrüfmittelListe.ActiveListView.Focus();

                return true;
            }
            catch (Exception ex)
            {
                // After a failed save the number field is left editable so the user can correct a
                // value the save rejected.
                tbNummer.Protected = false;
                speichert = false;
                // The exception is reported through ZephirEvents.Notification instead of being
                // rethrown.
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        /// <summary>
        /// Hands the current record to the base form as an IDatensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return aktPrüfmittel; }
        }

        /// <summary>
        /// Lets code that holds the form read the current record. The value is null when none is
        /// selected.
        /// </summary>
        public Prüfmittel AktPrüfmittel
        {
            get { return aktPrüfmittel; }
        }
        /// <summary>
        /// Loads the record of the single selected row into the mask after offering to save the
        /// previous one, and leaves the mask read-only.
        /// </summary>
        public void PrüfmittelListView_SelectedIndexChanged(object sender, EventArgs args)
        {
            // Only a single selection is handled. With zero or several selected items the current
            // record and the mask stay as they are, so the else branch below is not reached
            // through this path.
            if (this.ucPrüfmittelListe.ActiveListView.SelectedItems.Count != 1)
            {
                return;
            }

            try
            {
                // Edit mode is cleared before Speicherabfrage so that loading the next record
                // through MaskenLaden does not count as a user change.
                editiermodus = false;
                // Speicherabfrage runs while aktPrüfmittel still refers to the previous record.
                Speicherabfrage();

                // Cleared first because MaskenLaden only sets the plan picker when the record has
                // a plan.
                ucPrüfplan.Prüfplan = null;

                if (aktPrüfmittel != null)
                {
                    // The previous record leaves edit mode before it is replaced. That releases
                    // whatever QueryEditmode took in Bearbeiten.
                    aktPrüfmittel.LeaveEditmode();
                }

                if (this.ucPrüfmittelListe.ActiveListView.SelectedItems.Count > 0)
                {
                    // The list item's Tag must hold the record ID as a boxed int, or this cast
                    // throws and the empty catch swallows the selection change.
                    aktPrüfmittel = new Prüfmittel((int)this.ucPrüfmittelListe.ActiveListView.SelectedItems[0].Tag);
                    // The change-history menu entry is enabled only while a record is loaded.
                    miDatensatzÄnderungen.Enabled = true;
                    MaskenLaden();
                }
                else
                {
                    aktPrüfmittel = null;
                    tabSprachenKurztext.MehrsprachenText = null;
                    if (this.ucPrüfmittelListe.ActiveListView.FocusedItem != null)
                    {
                        this.ucPrüfmittelListe.ActiveListView.FocusedItem.Selected = false;
                    }
                    miDatensatzÄnderungen.Enabled = false;
                    LeereMaskeLaden(this.tcPrüfmittel);

                    this.SetEditable(this.tcPrüfmittel, false);
                }

                // Both branches end with a read-only mask and a protected short text, even if the
                // user was editing before.
                this.SetEditable(this.tcPrüfmittel, false);
                tabSprachenKurztext.Protected = true;
                UpdateButtons();
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Activating a row starts editing only when a record is loaded and Bearbeiten is enabled,
        /// that is, when the form is not already in edit mode.
        /// </summary>
        public void PrüfmittelListView_ItemActivate(object sender, EventArgs args)
        {
            if (aktPrüfmittel != null && tsBearbeiten.Enabled)
            {
                Bearbeiten();
            }
        }

        private void ucPrüfplan_Validating(object sender, CancelEventArgs e)
        {
            // The plan ID is written straight into the record whenever the picker loses focus,
            // even outside edit mode. Without the loading and closing guard this would run against
            // a record that is absent or on its way out.
            if(!isLoading && !isClosing)
            {
                if(ucPrüfplan.Prüfplan != null)
                {
                    // Unlike the ContentChanged path, this write does not call SetModified, so it
                    // does not enable Speichern on its own.
                    aktPrüfmittel.PrüfplanID = ucPrüfplan.Prüfplan.ID;
                }
                else
                {
                    aktPrüfmittel.PrüfplanID = 0;
                }
            }
        }

        /// <summary>
        /// Keeps picker visibility and resource type in line with the selected type.
        /// </summary>
        private void cobTyp_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRessPicker();
        }
        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here. Disposing of everything
            // else is left to the base form.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfmittelFormular));
            this.tpPruefmittel = new System.Windows.Forms.TabPage();
            this.gbPrüfplanung = new WindowsControlLibrary.FocusableGroupBox();
            this.zephirLabel9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPrüfplan = new QMModul.OBRAVO.PrüfplanPicker();
            this.gbKurztext = new WindowsControlLibrary.FocusableGroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.gbStammdaten = new WindowsControlLibrary.FocusableGroupBox();
            this.zdpGeaendertAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbZeichnungsNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucRessource = new PPS.Ressourcen.RessourcenPicker();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zdpAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tcPrüfmittel = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpEreignisse = new System.Windows.Forms.TabPage();
            this.gbErinnerungen = new System.Windows.Forms.GroupBox();
            this.lvErinnerungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chErinnerungBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chErinnerungenDatum = new System.Windows.Forms.ColumnHeader();
            this.chErinnerungenErinnerung = new System.Windows.Forms.ColumnHeader();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbEreignisse = new System.Windows.Forms.GroupBox();
            this.lvEreignisse = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chEreignisseBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chEreignisseBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.chEreignisseDatum = new System.Windows.Forms.ColumnHeader();
            this.ucPrüfmittelListe = new QMModul.OBRAVO.PrüfmittelSuchPanel();
            this.tpPruefmittel.SuspendLayout();
            this.gbPrüfplanung.SuspendLayout();
            this.gbKurztext.SuspendLayout();
            this.gbStammdaten.SuspendLayout();
            this.tcPrüfmittel.SuspendLayout();
            this.tpEreignisse.SuspendLayout();
            this.gbErinnerungen.SuspendLayout();
            this.gbEreignisse.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buAbbrechen.Location = new System.Drawing.Point(268, 455);
            this.buAbbrechen.TabIndex = 12;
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
            this.buErweitern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buErweitern.Location = new System.Drawing.Point(348, 455);
            this.buErweitern.TabIndex = 13;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buOK.Location = new System.Drawing.Point(190, 455);
            this.buOK.TabIndex = 11;
            // 
            // tpPruefmittel
            // 
            this.tpPruefmittel.Controls.Add(this.gbPrüfplanung);
            this.tpPruefmittel.Controls.Add(this.gbKurztext);
            this.tpPruefmittel.Controls.Add(this.gbStammdaten);
            this.tpPruefmittel.Location = new System.Drawing.Point(4, 24);
            this.tpPruefmittel.Name = "tpPruefmittel";
            this.tpPruefmittel.Padding = new System.Windows.Forms.Padding(3);
            this.tpPruefmittel.Size = new System.Drawing.Size(527, 395);
            this.tpPruefmittel.TabIndex = 0;
            this.tpPruefmittel.Text = "Prüfmittel";
            // 
            // gbPrüfplanung
            // 
            this.gbPrüfplanung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPrüfplanung.Controls.Add(this.zephirLabel9);
            this.gbPrüfplanung.Controls.Add(this.ucPrüfplan);
            this.gbPrüfplanung.Location = new System.Drawing.Point(2, 150);
            this.gbPrüfplanung.Name = "gbPrüfplanung";
            this.gbPrüfplanung.Size = new System.Drawing.Size(523, 52);
            this.gbPrüfplanung.TabIndex = 4;
            this.gbPrüfplanung.TabStop = false;
            this.gbPrüfplanung.Text = "Prüfplanung";
            // 
            // zephirLabel9
            // 
            this.zephirLabel9.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel9.Name = "zephirLabel9";
            this.zephirLabel9.Size = new System.Drawing.Size(53, 21);
            this.zephirLabel9.TabIndex = 5;
            this.zephirLabel9.Text = "Prüfplan";
            this.zephirLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPrüfplan
            // 
            this.ucPrüfplan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfplan.Location = new System.Drawing.Point(90, 20);
            this.ucPrüfplan.Name = "ucPrüfplan";
            this.ucPrüfplan.Prüfplan = null;
            this.ucPrüfplan.Size = new System.Drawing.Size(217, 21);
            this.ucPrüfplan.TabIndex = 8;
            this.ucPrüfplan.Validating += new System.ComponentModel.CancelEventHandler(this.ucPrüfplan_Validating);
            // 
            // gbKurztext
            // 
            this.gbKurztext.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbKurztext.Controls.Add(this.tabSprachenKurztext);
            this.gbKurztext.Location = new System.Drawing.Point(2, 205);
            this.gbKurztext.Name = "gbKurztext";
            this.gbKurztext.Size = new System.Drawing.Size(523, 185);
            this.gbKurztext.TabIndex = 9;
            this.gbKurztext.TabStop = false;
            this.gbKurztext.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.PaletteMehrsprache = null;
            this.tabSprachenKurztext.Protected = false;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(517, 165);
            this.tabSprachenKurztext.TabIndex = 10;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // gbStammdaten
            // 
            this.gbStammdaten.Controls.Add(this.zdpGeaendertAm);
            this.gbStammdaten.Controls.Add(this.zephirLabel8);
            this.gbStammdaten.Controls.Add(this.tbZeichnungsNummer);
            this.gbStammdaten.Controls.Add(this.ucRessource);
            this.gbStammdaten.Controls.Add(this.zephirLabel7);
            this.gbStammdaten.Controls.Add(this.ucArtikel);
            this.gbStammdaten.Controls.Add(this.zephirLabel5);
            this.gbStammdaten.Controls.Add(this.cobTyp);
            this.gbStammdaten.Controls.Add(this.zdpAngelegtAm);
            this.gbStammdaten.Controls.Add(this.zephirLabel6);
            this.gbStammdaten.Controls.Add(this.tbBezeichnung);
            this.gbStammdaten.Controls.Add(this.tbNummer);
            this.gbStammdaten.Controls.Add(this.zephirLabel2);
            this.gbStammdaten.Controls.Add(this.zephirLabel3);
            this.gbStammdaten.Controls.Add(this.zephirLabel4);
            this.gbStammdaten.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbStammdaten.Location = new System.Drawing.Point(3, 3);
            this.gbStammdaten.Name = "gbStammdaten";
            this.gbStammdaten.Size = new System.Drawing.Size(521, 141);
            this.gbStammdaten.TabIndex = 0;
            this.gbStammdaten.TabStop = false;
            this.gbStammdaten.Text = "Stammdaten";
            // 
            // zdpGeaendertAm
            // 
            this.zdpGeaendertAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdpGeaendertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdpGeaendertAm.Location = new System.Drawing.Point(428, 80);
            this.zdpGeaendertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpGeaendertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpGeaendertAm.Name = "zdpGeaendertAm";
            this.zdpGeaendertAm.Protected = true;
            this.zdpGeaendertAm.Size = new System.Drawing.Size(88, 21);
            this.zdpGeaendertAm.TabIndex = 7;
            this.zdpGeaendertAm.TabStop = false;
            this.zdpGeaendertAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdpGeaendertAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel8.Location = new System.Drawing.Point(323, 80);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(77, 21);
            this.zephirLabel8.TabIndex = 27;
            this.zephirLabel8.Text = "geändert am";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbZeichnungsNummer
            // 
            this.tbZeichnungsNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbZeichnungsNummer.Location = new System.Drawing.Point(90, 80);
            this.tbZeichnungsNummer.MaxLength = 32767;
            this.tbZeichnungsNummer.Name = "tbZeichnungsNummer";
            this.tbZeichnungsNummer.Size = new System.Drawing.Size(215, 21);
            this.tbZeichnungsNummer.TabIndex = 2;
            // 
            // ucRessource
            // 
            this.ucRessource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucRessource.Location = new System.Drawing.Point(90, 110);
            this.ucRessource.Name = "ucRessource";
            this.ucRessource.Ressource = null;
            this.ucRessource.RessourcenNummer = "";
            this.ucRessource.Size = new System.Drawing.Size(215, 21);
            this.ucRessource.TabIndex = 3;
            this.ucRessource.Typ = null;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Location = new System.Drawing.Point(9, 80);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(67, 21);
            this.zephirLabel7.TabIndex = 25;
            this.zephirLabel7.Text = "Zeichn.-Nr.";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucArtikel
            // 
            this.ucArtikel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucArtikel.Artikel = null;
            this.ucArtikel.ArtikelNummer = "";
            this.ucArtikel.ArtikelValidieren = true;
            this.ucArtikel.Location = new System.Drawing.Point(90, 110);
            this.ucArtikel.Name = "ucArtikel";
            this.ucArtikel.Size = new System.Drawing.Size(215, 21);
            this.ucArtikel.Suchmodus = false;
            this.ucArtikel.TabIndex = 4;
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(8, 110);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(68, 21);
            this.zephirLabel5.TabIndex = 22;
            this.zephirLabel5.Text = "Ressource";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobTyp
            // 
            this.cobTyp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cobTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobTyp.FormattingEnabled = true;
            this.cobTyp.ItemHeight = 15;
            this.cobTyp.Location = new System.Drawing.Point(428, 20);
            this.cobTyp.Name = "cobTyp";
            this.cobTyp.SelectedID = 0;
            this.cobTyp.Size = new System.Drawing.Size(86, 23);
            this.cobTyp.TabIndex = 5;
            this.cobTyp.SelectedIndexChanged += new System.EventHandler(this.cobTyp_SelectedIndexChanged);
            // 
            // zdpAngelegtAm
            // 
            this.zdpAngelegtAm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zdpAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdpAngelegtAm.Location = new System.Drawing.Point(428, 51);
            this.zdpAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdpAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdpAngelegtAm.Name = "zdpAngelegtAm";
            this.zdpAngelegtAm.Protected = true;
            this.zdpAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.zdpAngelegtAm.TabIndex = 6;
            this.zdpAngelegtAm.TabStop = false;
            this.zdpAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdpAngelegtAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel6.Location = new System.Drawing.Point(323, 51);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(76, 21);
            this.zephirLabel6.TabIndex = 18;
            this.zephirLabel6.Text = "angelegt am";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBezeichnung.Location = new System.Drawing.Point(90, 50);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(215, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // tbNummer
            // 
            this.tbNummer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNummer.Location = new System.Drawing.Point(90, 20);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(215, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 50);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(78, 21);
            this.zephirLabel2.TabIndex = 13;
            this.zephirLabel2.Text = "Bezeichnung";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(56, 21);
            this.zephirLabel3.TabIndex = 12;
            this.zephirLabel3.Text = "Nummer";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel4.Location = new System.Drawing.Point(323, 20);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(26, 21);
            this.zephirLabel4.TabIndex = 3;
            this.zephirLabel4.Text = "Typ";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tcPrüfmittel
            // 
            this.tcPrüfmittel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfmittel.ControlGuid = new System.Guid("ce5cb34a-0505-4608-bbce-7802d34d0a75");
            this.tcPrüfmittel.Controls.Add(this.tpPruefmittel);
            this.tcPrüfmittel.Controls.Add(this.tpEreignisse);
            this.tcPrüfmittel.Location = new System.Drawing.Point(396, 56);
            this.tcPrüfmittel.Name = "tcPrüfmittel";
            this.tcPrüfmittel.SelectedIndex = 0;
            this.tcPrüfmittel.Size = new System.Drawing.Size(535, 423);
            this.tcPrüfmittel.TabIndex = 47;
            this.tcPrüfmittel.TabStop = false;
            this.tcPrüfmittel.SelectedIndexChanged += new System.EventHandler(this.tcPrüfmittel_SelectedIndexChanged);
            // 
            // tpEreignisse
            // 
            this.tpEreignisse.Controls.Add(this.gbErinnerungen);
            this.tpEreignisse.Controls.Add(this.zephirSplitter1);
            this.tpEreignisse.Controls.Add(this.gbEreignisse);
            this.tpEreignisse.Location = new System.Drawing.Point(4, 24);
            this.tpEreignisse.Name = "tpEreignisse";
            this.tpEreignisse.Size = new System.Drawing.Size(527, 395);
            this.tpEreignisse.TabIndex = 1;
            this.tpEreignisse.Text = "Ereignisse";
            // 
            // gbErinnerungen
            // 
            this.gbErinnerungen.Controls.Add(this.lvErinnerungen);
            this.gbErinnerungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbErinnerungen.Location = new System.Drawing.Point(0, 208);
            this.gbErinnerungen.Name = "gbErinnerungen";
            this.gbErinnerungen.Size = new System.Drawing.Size(527, 187);
            this.gbErinnerungen.TabIndex = 2;
            this.gbErinnerungen.TabStop = false;
            this.gbErinnerungen.Text = "Erinnerungen";
            // 
            // lvErinnerungen
            // 
            this.lvErinnerungen.AllowColumnReorder = true;
            this.lvErinnerungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvErinnerungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chErinnerungBezeichnung,
            this.chErinnerungenDatum,
            this.chErinnerungenErinnerung});
            this.lvErinnerungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvErinnerungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvErinnerungen.FullRowSelect = true;
            this.lvErinnerungen.GridLines = true;
            this.lvErinnerungen.HideSelection = false;
            this.lvErinnerungen.Location = new System.Drawing.Point(3, 17);
            this.lvErinnerungen.Name = "lvErinnerungen";
            this.lvErinnerungen.Protected = false;
            this.lvErinnerungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvErinnerungen.RecoverConditions = new bool[5];
            this.lvErinnerungen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvErinnerungen.RecoverText = "";
            this.lvErinnerungen.Size = new System.Drawing.Size(521, 167);
            this.lvErinnerungen.SpalteAnpassen = true;
            this.lvErinnerungen.SpaltenGeschützt = new int[3];
            this.lvErinnerungen.TabIndex = 0;
            this.lvErinnerungen.UseCompatibleStateImageBehavior = false;
            this.lvErinnerungen.View = System.Windows.Forms.View.Details;
            // 
            // chErinnerungBezeichnung
            // 
            this.chErinnerungBezeichnung.Text = "Bezeichnung";
            this.chErinnerungBezeichnung.Width = 199;
            // 
            // chErinnerungenDatum
            // 
            this.chErinnerungenDatum.Text = "Datum";
            this.chErinnerungenDatum.Width = 193;
            // 
            // chErinnerungenErinnerung
            // 
            this.chErinnerungenErinnerung.Text = "Erinnerung";
            this.chErinnerungenErinnerung.Width = 125;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 193);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(527, 15);
            this.zephirSplitter1.TabIndex = 1;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbEreignisse
            // 
            this.gbEreignisse.Controls.Add(this.lvEreignisse);
            this.gbEreignisse.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbEreignisse.Location = new System.Drawing.Point(0, 0);
            this.gbEreignisse.Name = "gbEreignisse";
            this.gbEreignisse.Size = new System.Drawing.Size(527, 193);
            this.gbEreignisse.TabIndex = 0;
            this.gbEreignisse.TabStop = false;
            this.gbEreignisse.Text = "Ereignisse";
            // 
            // lvEreignisse
            // 
            this.lvEreignisse.AllowColumnReorder = true;
            this.lvEreignisse.BackColor = System.Drawing.SystemColors.Window;
            this.lvEreignisse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEreignisseBezeichnung,
            this.chEreignisseBearbeiter,
            this.chEreignisseDatum});
            this.lvEreignisse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvEreignisse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvEreignisse.FullRowSelect = true;
            this.lvEreignisse.GridLines = true;
            this.lvEreignisse.HideSelection = false;
            this.lvEreignisse.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.SelectFormControl;
            this.lvEreignisse.Location = new System.Drawing.Point(3, 17);
            this.lvEreignisse.Name = "lvEreignisse";
            this.lvEreignisse.Protected = false;
            this.lvEreignisse.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvEreignisse.RecoverConditions = new bool[5];
            this.lvEreignisse.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvEreignisse.RecoverText = "";
            this.lvEreignisse.Size = new System.Drawing.Size(521, 173);
            this.lvEreignisse.SpalteAnpassen = true;
            this.lvEreignisse.SpaltenGeschützt = new int[3];
            this.lvEreignisse.TabIndex = 0;
            this.lvEreignisse.UseCompatibleStateImageBehavior = false;
            this.lvEreignisse.View = System.Windows.Forms.View.Details;
            // 
            // chEreignisseBezeichnung
            // 
            this.chEreignisseBezeichnung.Text = "Bezeichnung";
            this.chEreignisseBezeichnung.Width = 199;
            // 
            // chEreignisseBearbeiter
            // 
            this.chEreignisseBearbeiter.Text = "Bearbeiter";
            this.chEreignisseBearbeiter.Width = 192;
            // 
            // chEreignisseDatum
            // 
            this.chEreignisseDatum.Text = "Datum";
            this.chEreignisseDatum.Width = 126;
            // 
            // ucPrüfmittelListe
            // 
            this.ucPrüfmittelListe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.ucPrüfmittelListe.AutomatischeSuche = true;
            this.ucPrüfmittelListe.Location = new System.Drawing.Point(4, 56);
            this.ucPrüfmittelListe.Name = "ucPrüfmittelListe";
            this.ucPrüfmittelListe.ProtectedSperre = true;
            this.ucPrüfmittelListe.Size = new System.Drawing.Size(390, 393);
            this.ucPrüfmittelListe.SucheBeimStart = true;
            this.ucPrüfmittelListe.TabIndex = 49;
            // 
            // PrüfmittelFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(931, 483);
            this.Controls.Add(this.ucPrüfmittelListe);
            this.Controls.Add(this.tcPrüfmittel);
            this.Name = "PrüfmittelFormular";
            this.Text = "Prüfmittel";
            this.Controls.SetChildIndex(this.tcPrüfmittel, 0);
            this.Controls.SetChildIndex(this.ucPrüfmittelListe, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.tpPruefmittel.ResumeLayout(false);
            this.gbPrüfplanung.ResumeLayout(false);
            this.gbKurztext.ResumeLayout(false);
            this.gbStammdaten.ResumeLayout(false);
            this.gbStammdaten.PerformLayout();
            this.tcPrüfmittel.ResumeLayout(false);
            this.tpEreignisse.ResumeLayout(false);
            this.gbErinnerungen.ResumeLayout(false);
            this.gbEreignisse.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
