/*
 * A Windows Forms maintenance window for records that carry a code, a multilingual designation and
 * a multilingual text: a search list on the left picks the record and a tab form on the right
 * edits it. Selecting a list row reads its int Tag as the record ID, loads that record into
 * aktAusschussgrund and fills the mask; the toolbar overrides (Neu, Bearbeiten, Speichern,
 * Verwerfen, Löschen) all act on that one field. The two language tab controls are kept in step by
 * SprachID, with the text tab following whatever language tabSprachenAG shows. The flags
 * inserting, neueSpracheMöglich and editiermodus stop event handlers from reacting while the code
 * itself changes the selection or the fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.ZephirEinrichtung;
using CallaTia;

namespace PPS.Fertigungsaufträge.Auschussgruende
{
    public partial class AGFormular : ZephirBaseForm2
    {
        #region | Felder |
        /// <summary>
        /// The record shown in the mask; it is null when nothing is selected, and every toolbar
        /// action checks or relies on it.
        /// </summary>
        public Ausschussgrund aktAusschussgrund;
        /// <summary>
        /// Set in Bearbeiten and handed to the uniqueness check in Speichern.
        /// </summary>
        public Ausschussgrund kopieAusschussgrund;
        static int laCodeXdrawingPoint = 6;
        static int laAGCodeHorizontalSize = 135;
        static string laAGCodeSpanish = "código de razón del desecho";
　
        /// <summary>
        /// True only while Neu adds and selects the blank list row, so the list's
        /// SelectedIndexChanged handler ignores that selection.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Compared with the record's ATextAG in Bearbeiten to decide whether the uniqueness check
        /// applies.
        /// </summary>
        private const string checkFirstTime = "first time";
        #endregion
　
        #region | Konstruktoren |
        public AGFormular(User User) : this(User, false, null)
        {
        }
        /// <summary>
        /// Cleared while texts are loaded or the mask is emptied, so that a switch onto the "new"
        /// language tab during those steps does not open the language dialog in checkTabSprachenAG.
        /// </summary>
        bool neueSpracheMöglich = true;
　
　
        /// <summary>
        /// Modus is passed on to InitZephirBaseClass, and the match code preselects an entry in the
        /// search panel before the first search runs.
        /// </summary>
        public AGFormular(User User, Boolean Modus, string Ausschussgrundematchcode) : base(LizenzTyp.Professional, "54")
        {
            // The fonts are set before the User check, so the editors get them even when the form
            // is built without a user.
            InitializeComponent();
            // Todos los rtb del sistema tienen la misma fuente
            InitializeSchriftartRTB();
　
            // Frühzeitig raus, falls der Designer Hilfe will
            if (User == null)
            {
                // Nothing below runs without a user, so the list stays empty and no handlers are
                // attached.
                return;
            }
            // The form starts read-only; editing begins only through Bearbeiten or Neu.
            Editiermodus(false);
            tabSprachenAG.User = User;
            // Index 1 is chosen because index 0 holds the "new language" page (tabPageNeu), which
            // the tab handlers treat as a command and not as a language.
            tabSprachenAG.SelectedIndex = 1;
            tabSprachenAG.tabcontrolsnichtsynchronisieren = false;
            tabSprachenAGText.User = User;
            tabSprachenAGText.SelectedIndex = 1;
            tabSprachenAGText.tabcontrolsnichtsynchronisieren = false;
　
            // Für alle Bediencontrols Change-Handler setzen.
            foreach (TabPage tabPage in tcFormular.TabPages)
            {
                // Change-Handler installieren
                ChangedHandlerInstallieren(tabPage);
                // Controls editierbar machen
                SetEditable(tabPage, false);
            }
　
            // With fixed sizing and an item height of 1 pixel the text tab's headers are
            // practically hidden, so its language is chosen only through tabSprachenAG and
            // checkTabSprachenAG.
            tabSprachenAGText.SizeMode = TabSizeMode.Fixed;
            tabSprachenAGText.ItemSize = new Size(0, 1);
            // Each change of the designation's language tab runs checkTabSprachenAG, which either
            // selects the matching text tab or opens the language dialog.
            tabSprachenAG.SelectedIndexChanged += new EventHandler(tabSprachenAG_SelectedIndexChanged);
            tabSprachenAG.MouseUp += new MouseEventHandler(tabSprachenAG_MouseWasUp);
　
            // The base class is initialised with the panel and tab control before the preselection
            // and search, so both calls run against a set-up form.
            InitZephirBaseClass(AGSuchPanel, tcFormular, Modus);
            AGSuchPanel.VorauswahlSetzen(Ausschussgrundematchcode);
            HandBuchTyp = HandBuchTyp.Ausschussgruende;
            // These list handlers are attached before SucheBeginnen fills the list, so a selection
            // made by the first search already loads its record.
            AGSuchPanel.AuschussgrundeListView.SelectedIndexChanged += new EventHandler(AuschussgrundeListView_SelectedIndexChanged);
            AGSuchPanel.AuschussgrundeListView.ItemActivate += new EventHandler(AuschussgrundeListView_ItemActivate);
            // Liste füllen
            AGSuchPanel.SucheBeginnen();

　
            // The search field gets the focus last, after the list is filled, and the toolbar is
            // then set for the state with no record loaded yet.
            AGSuchPanel.SuchfeldFokussieren();
            UpdateButtons();
        }
        #endregion
　
        #region | weitere Methoden |
        // Se inicializan las propiedades del control con la configuración predeterminada
        private void InitializeSchriftartRTB()
        {
            tabSprachenAG.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            tabSprachenAGText.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        }
        #endregion
　
        #region | Properties |
        /// <summary>
        /// Win32 GetFocus returns the handle of the window that has keyboard focus in the calling
        /// thread, or zero when there is none; GetFocusControl uses it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetFocus", CharSet = CharSet.Auto)]
        internal static extern IntPtr GetFocus();

        /// <summary>
        /// Liefert die in diesem Fenster ausgewählte Ausschussgrund.
        /// </summary>
        public Ausschussgrund GewählteAusschussgrund
        {
            get
            {
                return aktAusschussgrund;
            }
        }
　
        /// <summary>
        /// Die aktuell angezeigte Ausschussgrund
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // The base class reaches the current record through this property; it returns null
            // while no record is loaded.
            get
            {
                return aktAusschussgrund;
            }
        }
　
　
　
        #endregion
　
        #region | weitere Methoden |
        /// <summary>
        /// Lädt die Ausschussgrund aus der Datenbank.
        /// </summary>
        /// <param name="ID">  Die ID des Ausschussgrundes</param>
        void AusschussgrundLaden(int ID)
        {
            try
            {
                // The field is replaced only when the constructor returns, so if it throws the
                // previous record stays current and the mask is not reloaded.
                aktAusschussgrund = new Ausschussgrund(user, ID);
                MaskenLaden();
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is caught and shown; any other exception goes on to
                // the caller.
                ZephirEvents.Notification(ex);
            }
        }
　
        protected override void MaskenLaden()
        {
            // Edit mode is switched off while the fields are filled and restored afterwards, so
            // loading runs as it would in read-only mode whatever state the form was in.
            bool formEditiermodus = editiermodus;
            editiermodus = false;
　
            tbCode.Text = aktAusschussgrund.Code;
　
            // texteLaden can change the selected language tab; with this flag false,
            // checkTabSprachenAG will not open the language dialog for that change.
            neueSpracheMöglich = false;
            texteLaden(aktAusschussgrund);
            AGSuchPanel.AuschussgrundeListView.Focus();
　
            editiermodus = formEditiermodus;
            neueSpracheMöglich = true;
            isLoading = false;
        }
　
　
        private void KeineAusschussgrundAusgewählt()
        {
            Editiermodus(false);
            // Requires aktAusschussgrund to be non-null here; the field is set to null only in the
            // finally block below.
            aktAusschussgrund.Reject();
　
            neueSpracheMöglich = false;
            try
            {
　
                // When pageflag is set the fields keep their contents; otherwise every control in
                // each group box of each form tab page is emptied.
                if (!pageflag) //pageFlag para arreglar las solicitudes de crear un nuevo Ausschussgrund auch de esta manera!
                {
                    foreach (TabPage TabPageControl in tcFormular.Controls) //Tabs
                        foreach (Control GroupBoxSatzControl in TabPageControl.Controls) //Tabs in die Form-Felder records
                            ZephirDialogHelper.LeereMaskeLaden(GroupBoxSatzControl);
                }
            }
            finally
            {
                neueSpracheMöglich = true;
                // Done in finally so that UpdateButtons below sees no record and disables
                // everything except Neu, even if emptying the mask throws.
                aktAusschussgrund = null;
　
                UpdateButtons();
            }
        }

        /// <summary>
        /// Schaltet den aktuellen Ausschussgrund in den Bearbeitungsmodus.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktAusschussgrund == null)
            { return; }
　
            // Bearbeitungen in andere Applikation oder system sollen nicht erlauben wenn es Existiert
            // Leider mit die Neuer Ausschussgrund gilt es einen default text der nicht speicherbar ist, darum bearbeitEindeutigkeit für neu eingefügt
            if (aktAusschussgrund.ATextAG.ToString() != Sprachtools.Translate("Neuer Ausschussgrund") || aktAusschussgrund.ATextAG.ToString() == checkFirstTime)
            {
                // The check applies unless ATextAG equals the translated default text "Neuer
                // Ausschussgrund"; the second condition also sets it when the text is "first
                // time". For a record whose text is still that translated default the check is
                // off.
                aktAusschussgrund.bearbeitEindeutigkeit = true;
            }
            else
            { aktAusschussgrund.bearbeitEindeutigkeit = false; }
　
            // This reference is passed to SuchEindeutigkeit when the record is saved.
            kopieAusschussgrund = aktAusschussgrund;
            Editiermodus(true);
            tbCode.Focus();
            tbCode.SelectAll();
            UpdateButtons();
        }

        /// <summary>
        /// Neue Ausschussgrund eintragen.
        /// </summary>
        protected override void Neu()
        {
            // Neu can be reached by a shortcut as well as by the button, so a disabled button also
            // blocks the shortcut.
            if (!tsNeu.Enabled)
                return;
　
            // Neue Sprache
            // Wenn Sprache Tab in Fokus ist
            // und im Editiermodus
            if (editiermodus && tabSprachenAG.ContainsFocus)
            {
                // With only one page (the "new" page) the count is taken as 0, so the language
                // branch below cannot run; with 3 pages it stays 3.
                int TabCount = tabSprachenAG.TabCount == 1 ? 0 : tabSprachenAG.TabCount;
                int si = tabSprachenAG != null ? tabSprachenAG.SelectedIndex : -1;
                // The designation and text tabs are indexed alike here, so page si must exist in
                // both controls.
                if (TabCount > 1 && si != -1 && tabSprachenAG.TabPages[si].Controls[0] != null && tabSprachenAGText.TabPages[si].Controls[0] != null)
                {
                    ZephirRichTextBox tabSprachenAGRTB = tabSprachenAG.TabPages[si].Controls[0] as ZephirRichTextBox;
                    ZephirRichTextBox tabSprachenAGTextRTB = tabSprachenAGText.TabPages[si].Controls[0] as ZephirRichTextBox;
                    // A new language is added only when the focus is on the tab strip itself; if
                    // one of the two editors has it, Neu creates a new record instead.
                    if (!tabSprachenAGRTB.Focused && !tabSprachenAGTextRTB.Focused)
                    {
                        tabSprachenAG.NeueSprache();
                        return;
                    }
                }
            }
　
            // A new record is created only when Speicherabfrage returns true.
            if (Speicherabfrage())
            {
                try
                {
                    aktAusschussgrund = new Ausschussgrund(user);

                    // The blank row gets one empty cell per column, so UpdateListViewItem can
                    // later write the code and designation into cells 0 and 1.
                    ListViewItem sli = new ListViewItem(new string[AGSuchPanel.AuschussgrundeListView.Columns.Count]);
                    // Selecting the row raises SelectedIndexChanged before Tag is set, and the
                    // handler would cast that null Tag to int; the flag makes it return at once.
                    inserting = true;
                    AGSuchPanel.AuschussgrundeListView.Items.Add(sli);
                    sli.Selected = true;
                    sli.Focused = true;
                    // The row is tagged with the new record's ID, so UpdateListViewItem and
                    // DeleteItem can find it by Tag.
                    sli.Tag = aktAusschussgrund.AusschussgrundID;
                    inserting = false;
                    UpdateListViewItem();
                    MaskenLaden();
                }
                catch (System.ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
                finally
                {
                    // These steps run in finally, so the form goes into edit mode and refreshes
                    // its buttons even when creating or loading the record failed.
                    tbCode.Select();
                    tbCode.Focus();
                    Bearbeiten();
                    DatensatzWurdeVerändert(null, null);
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Veränderungen verwerfen.
        /// </summary>
        protected override void Verwerfen()
        {
            if (aktAusschussgrund == null)
            {
                return;
            }
            aktAusschussgrund.Reject();

            // A record that was never saved ends up deleted after Reject, so only its placeholder
            // row is removed (the row chosen next is loaded); where no row is left to choose, the
            // mask is emptied. Otherwise the record is loaded again, so the fields show the stored
            // values (Reject keeps the edited ones).
            if (aktAusschussgrund.Deleted)
            {
                AGSuchPanel.AuschussgrundeListView.DeleteItem(aktAusschussgrund.AusschussgrundID);
                // Tested again because removing the row can move the selection, which loads
                // another record into aktAusschussgrund through the list handler; only if the
                // deleted record is still current is the mask emptied.
                if (aktAusschussgrund != null && aktAusschussgrund.Deleted)
                    KeineAusschussgrundAusgewählt();
            }
            else//刷新一下界面
            {
                AusschussgrundLaden(aktAusschussgrund.AusschussgrundID);
            }
        }

        /// <summary>
        /// Veränderungen speichern.
        /// </summary>
        /// <returns>False kann zurück gegeben werden, wenn ein Speichern nicht möglich war.</returns>
        protected override bool Speichern()
        {
            // Without a record or with a control that fails validation, nothing is saved and false
            // is returned.
            if (aktAusschussgrund == null || !ValidateAllControls(this))
                return false;
　
            if (string.IsNullOrEmpty(tbCode.Text))
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie einen Code ein."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            speichernVorbereiten(); //Soll keine änderung ausgeführt werden, die nicht gesehen wird.

            #region hinzugefügt zur Prüfung ob Ausschussgrundetext gefüllt ist.  
            // The save is refused only when every language's designation is empty in plain text;
            // for example, with 3 languages of which 2 are empty it goes on.
            if (tabSprachenAG.MehrsprachenText.Texte.Count > 0)
            {
                int empty = 0;
                foreach (var tab in tabSprachenAG.MehrsprachenText.Texte)
                {
                    if (String.IsNullOrEmpty(Converter.ConvertRtfToText(tab.Rtf.ToString())))
                    {
                        empty++;
                    }
                }
                // An empty text collection skips this check entirely.
                if (empty == tabSprachenAG.MehrsprachenText.Texte.Count)
                {
                    MessageBox.Show(this,Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            #endregion
　
            aktAusschussgrund.Code = tbCode.Text;
　
            // The stored designation is the plain text of the first language entry, whatever
            // language the user was viewing.
            aktAusschussgrund.Bezeichnung = Converter.ConvertRtfToText(tabSprachenAG.mehrsprachenText.Texte[0].Rtf.ToString());
            if (tabSprachenAGText.mehrsprachenText.Texte.Count >= 1)//auch wenn nur 1 im tab
            {
                try
                {
                    // Any exception while converting the first text entry stores an empty text
                    // instead of stopping the save.
                    aktAusschussgrund.ATextAG = Converter.ConvertRtfToText(tabSprachenAGText.mehrsprachenText.Texte[0].Rtf.ToString());
                }
                catch
                {
                    aktAusschussgrund.ATextAG = "";
                }
            }
            // On failure the list is searched again, the uniqueness flag is cleared so the next
            // attempt skips the check, and the user gets a warning with false returned.
            if (!AGSuchPanel.SuchEindeutigkeit(tbCode.Text, aktAusschussgrund.Bezeichnung, editiermodus, aktAusschussgrund.bearbeitEindeutigkeit, kopieAusschussgrund))
            {
                this.AGSuchPanel.SucheBeginnen();
                // Wenn Eindeutigkeitsprüfung fehlschlug, sollte sie danach nochmals nicht geprüft werden
                aktAusschussgrund.bearbeitEindeutigkeit = false;
                MessageBox.Show(this, Sprachtools.Translate("Ein Code mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Der Tab ist noch nicht verändert, wenn die Eindeutigkeitsprüfung nicht durchgeführt worden wäre.
            // Aber der Tab muss trotzdem gesichert werden, auch wenn keine änderung empfunden wurde
            if (aktAusschussgrund.bearbeitEindeutigkeit)
            {
                aktAusschussgrund.SetModified();
            }
            try
            {
                // After a successful save the list is searched again and the row is updated from
                // the record, so it shows the stored code and designation.
                aktAusschussgrund.Save();
                AGSuchPanel.SucheBeginnen();
　
                UpdateListViewItem();
                UpdateButtons();
　
                // A save also raises the counter on any open terminal form.
                RefreshTerminal();
            }
            catch (System.ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
　
            return true;
        }
        #endregion
　
      
        #region | private Methoden |      
        #region | Texte |
　
        private void speichernVorbereiten()
        {
            // Both language tab controls are prepared, so the designation and text collections
            // read in Speichern come from the same state.
            tabSprachenAG.SpeichernVorbereiten();
            tabSprachenAGText.SpeichernVorbereiten();
        }
        #endregion
　
        /// <summary>
        /// Aktualisiert den ListviewItem.
        /// </summary>
        private void UpdateListViewItem()
        {
            // The row is found by its Tag, the record ID; if none matches, nothing changes.
            ListViewItem li = AGSuchPanel.AuschussgrundeListView.FindByTag(aktAusschussgrund.AusschussgrundID);
            if (li != null)
            {
                // Rows can have fewer cells than columns, so empty cells are appended before cells
                // 0 and 1 are written; the list must have at least two columns.
                while (li.SubItems.Count < AGSuchPanel.AuschussgrundeListView.Columns.Count)
                {
                    li.SubItems.Add("");
                }
                li.SubItems[0].Text = aktAusschussgrund.Code;
                li.SubItems[1].Text = aktAusschussgrund.Bezeichnung;
            }
        }

        /// <summary>
        /// Setzt den Vorhanden Status der Buttons in der Toolbar
        /// </summary>
        protected override void UpdateButtons()
        {
            // Verwerfen and Speichern are offered only for a record that is changed or new;
            // Löschen and Kopieren for any loaded record; Bearbeiten only outside edit mode; Neu
            // always.
            bool modifiedOrCreated = aktAusschussgrund != null && (aktAusschussgrund.Modified || aktAusschussgrund.IsNew);
            tsVerwerfen.Enabled = modifiedOrCreated;
            tsSpeichern.Enabled = modifiedOrCreated;
            tsLöschen.Enabled = aktAusschussgrund != null;
            tsKopieren.Enabled = aktAusschussgrund != null;
            tsNeu.Enabled = true;
            tsBearbeiten.Enabled = aktAusschussgrund != null && !editiermodus;
        }

        /// <summary>
        /// Löscht die ausgewählte Ausschussgrund.
        /// </summary>
        protected override void Löschen()
        {
            if (aktAusschussgrund == null)
                return;
　
            // When the focus is on the language group box, Löschen removes the selected language
            // instead of the whole record.
            if (gbAGSprachVar.Focused)
            {
                SpracheLöschen(null, null);
            }
            else
            {
                try
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Ausschussgrund wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The record is deleted only after the user answers Yes; its list row is
                        // then removed by ID.
                        aktAusschussgrund.Delete();
                        AGSuchPanel.AuschussgrundeListView.DeleteItem(aktAusschussgrund.AusschussgrundID);
                        // RefreshTerminal always counts up, so a deletion raises the terminal
                        // counter just as a save does.
                        RefreshTerminal();
                    }
                }
                catch(System.ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }

        /// <summary>
        /// Wenn Lables breiter wird, dass ueber 135 hinaus geht, wird den Codetextbox verschoben zur richtige position.
        /// </summary>
        private void FixPositiontbSuchText()
        {
            // The text box is moved only when the label's right edge passes 135; with the designer
            // values, X 6 plus width 135 gives 141, so it moves to (173, 6 + 17 = 23).
            if (laAGCode.Location.X + laAGCode.Size.Width > laAGCodeHorizontalSize)
            {
                SuspendLayout();
                tbCode.Location = new Point(173, laCodeXdrawingPoint + 17);
                ResumeLayout();
            }
        }
        #region | Texte |
        /// <summary>
        /// Lädt die Texte und fügt neue (noch nicht gespeicherte) Einträge für die erste Sprache hinzu.
        /// </summary>
        /// <param name="aktAG">Die aktuell gewählte Ausschussgrund.</param>
        private void texteLaden(Ausschussgrund aktAG)
        {
            // isLoading is set and the change handlers are removed while the tabs are rebound, so
            // binding the texts does not reach those handlers; both are restored at the end.
            isLoading = true;
            ChangedHandlerDeinstallieren(tabSprachenAG);
            ChangedHandlerDeinstallieren(tabSprachenAGText);
　
            // Wenn Ausschussgrund neu ist
            if (aktAG.SprachenAG == null)
            {
                // A record without designations gets a new collection whose first entry holds the
                // RTF of the translated empty text, so the tab always has one language to show.
                aktAG.SprachenAG = new MehrsprachenText(0);
                aktAG.SprachenAG.Texte[0].Rtf = Converter.ConvertToRtfIfNot(Sprachtools.Translate(""));
            }

　
            // The control's previous collection is reset before the new one is bound, so a tab
            // from the previous record does not carry over.
            if (tabSprachenAG.MehrsprachenText != null)
            {
                tabSprachenAG.MehrsprachenText.Reset();
                tabSprachenAG.NeueSprache();
            }
            tabSprachenAG.MehrsprachenText = aktAG.SprachenAG;

            //Text
            // Wenn Ausschussgrund neu ist oder noch keinen Text hat
            if (aktAG.SprachenAGText == null || aktAG.SprachenAGText.Texte.Count == 0)
            {
                aktAG.SprachenAGText = new MehrsprachenText(0);
                aktAG.SprachenAGText.Texte[0].Rtf = Converter.ConvertToRtfIfNot(Sprachtools.Translate(""));
            }
            // The text collection is also replaced when it exists but is empty, which the
            // designation side does not do.
            tabSprachenAGText.MehrsprachenText = aktAG.SprachenAGText;
　
　
            ChangedHandlerInstallieren(tabSprachenAG);
            ChangedHandlerInstallieren(tabSprachenAGText);
            isLoading = false;
        }
　
        private void checkTabSprachenAG()
        {
　
            // If a real language tab is selected, the text tab with the same SprachID is selected.
            // If the "new" tab is selected, the language dialog opens instead, unless a load is in
            // progress or the mask is protected (outside the edit mode).
            if (tabSprachenAG.SelectedTab != tabSprachenAG.tabPageNeu)
            {
                foreach (TabPage tab in tabSprachenAGText.TabPages)
                {
                    if (tab == tabSprachenAGText.tabPageNeu) { continue; }
　
                    // Each language page's first control must carry a SprachText in its Tag; the
                    // text page whose SprachID matches the selected designation page is selected.
                    if (((SprachText)tabSprachenAG.SelectedTab.Controls[0].Tag).SprachID == ((SprachText)tab.Controls[0].Tag).SprachID)
                    {
                        tabSprachenAGText.SelectedTab = tab;
                        return; // beenden wenn gefunden
                    }
                }
            }
            else if (neueSpracheMöglich && !tabSprachenAG.isProtected)
            {
                NeueSprache(null, null);
            }
　
        }
        #endregion
　
        private void AppendMenu(ContextMenu CM)
        {
            // The editor's context menu gets a separator plus "Neu" and "Löschen" items that run
            // NeueSprache and SpracheLöschen.
            CM.MenuItems.Add("-");
            CM.MenuItems.Add(new MenuItem(Sprachtools.Translate("Neu"), NeueSprache));
            CM.MenuItems.Add(new MenuItem(Sprachtools.Translate("Löschen"), SpracheLöschen));
        }
        #endregion
　
        #region Ereignisbehandlung
　
        private void AuschussgrundeListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the selection that Neu makes on its own blank row.
            if (inserting)
                return;
　
            // The record changes only when Speicherabfrage returns true; the buttons are updated
            // in either case.
            if (Speicherabfrage())
            {
                if (AGSuchPanel.AuschussgrundeListView.SelectedItems.Count != 0)
                {
                    // Unless pageflag is set, edit mode is left before the selected row's record
                    // is loaded by the int ID in its Tag.
                    if (!pageflag)
                    {
                        Editiermodus(false);
                    }
                    AusschussgrundLaden((int)AGSuchPanel.AuschussgrundeListView.SelectedItems[0].Tag);
                }
                else if (!pageflag && AGSuchPanel.AuschussgrundeListView.Focused && AGSuchPanel.AuschussgrundeListView.SelectedItems.Count == 0)
                {
                    // The mask is emptied only when the list itself has the focus and no row is
                    // selected, so a selection lost by code elsewhere keeps the record.
                    KeineAusschussgrundAusgewählt();
                }
            }
            UpdateButtons();
        }

        private void AuschussgrundeListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row switches the loaded record into edit mode.
            Bearbeiten();
        }
　
        private void NeueSprache(object sender, EventArgs e)
        {
            // Without a current user the language dialog is not shown.
            if (User.Current == null)
                return;
            bool script = false;
            using (Sprachauswahl SA = new Sprachauswahl(tabSprachenAG.User.Datenbankverbindung, script))
            {
                // Kept before the dialog so that on cancel the record's designations can be bound
                // to the tab again.
                Ausschussgrund temp = aktAusschussgrund;
                if (SA.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // If the chosen language already has a tab, that tab is selected and nothing
                    // new is created; the SelectedIndexChanged handler then moves the text tab to
                    // the same language.
                    foreach (TabPage tab in tabSprachenAG.TabPages)
                    {
                        if (tab == tabSprachenAG.tabPageNeu) { continue; }
                        
                        if (SA.SprachID == ((SprachText)tab.Controls[0].Tag).SprachID)
                        {
                            tabSprachenAG.SelectedTab = tab;
                            return;
                        }
                    }
                    // Wenn der Sprache nicht gefunden wurde
                    tabSprachenAG.sprachtextneuSyn = new SprachText(tabSprachenAG.mehrsprachenText, SA.SprachID, SA.Sprache);

                    // The new SprachText and tab are held in the control's Syn fields only for the
                    // length of this method and are cleared again below.
                    tabSprachenAG.tabpageneuSyn = tabSprachenAG.NeuenSprachTabErzeugen(tabSprachenAG.sprachtextneuSyn.Sprache, "", tabSprachenAG.sprachtextneuSyn);

                    // Only a rich text editor gets the extra language menu items; the tab page
                    // itself gets the control's language context menu.
                    if (tabSprachenAG.tabpageneuSyn.Controls[0] is ZephirRichTextBox)
                    { AppendMenu(tabSprachenAG.tabpageneuSyn.Controls[0].ContextMenu); }
                    tabSprachenAG.tabpageneuSyn.ContextMenu = tabSprachenAG.sprachTabContextMenu;

                    bool gefunden = false;

                    #region SprachtextTab oder nicht gefunden bei 20.04.2018

                    // The text control may already have the language even when the designation
                    // control did not, so a tab is created there only if no page has the same
                    // SprachID.
                    foreach (TabPage tab in tabSprachenAGText.TabPages)
                    {
                        if (tab == tabSprachenAGText.tabPageNeu) { continue; }
                        if (SA.SprachID == ((SprachText)tab.Controls[0].Tag).SprachID)
                        {
                            tabSprachenAGText.SelectedTab = tab;
                            gefunden = true;
                            break;
                        }
                    }
                    // Wenn der Sprache nicht gefunden wurde
                    if (!gefunden)
                    {
                        tabSprachenAGText.sprachtextneuSyn = new SprachText(tabSprachenAGText.mehrsprachenText, SA.SprachID, SA.Sprache);

                        tabSprachenAGText.tabpageneuSyn = tabSprachenAGText.NeuenSprachTabErzeugen(tabSprachenAGText.sprachtextneuSyn.Sprache, "", tabSprachenAGText.sprachtextneuSyn);

                        if (tabSprachenAGText.tabpageneuSyn.Controls[0] is ZephirRichTextBox)
                        { AppendMenu(tabSprachenAGText.tabpageneuSyn.Controls[0].ContextMenu); }
                        tabSprachenAGText.tabpageneuSyn.ContextMenu = tabSprachenAGText.sprachTabContextMenu;
                    }

                    #endregion

                    // Selecting the new tab raises SelectedIndexChanged, whose handler selects the
                    // matching text tab; the new editor then gets the focus.
                    tabSprachenAG.SelectedTab = tabSprachenAG.tabpageneuSyn;
                    tabSprachenAG.SelectedTab.Controls[0].Focus();

                    // The Syn fields are reset, so the next language added starts without
                    // leftovers from this one.
                    tabSprachenAG.sprachtextneuSyn = null;
                    tabSprachenAG.tabpageneuSyn = null;
　
                    tabSprachenAGText.sprachtextneuSyn = null;
                    tabSprachenAGText.tabpageneuSyn = null;
                }
                else
                {
                    // On cancel the previous language tab is selected again; if none above the
                    // "new" page is known, the record's designations are bound again and page 1 is
                    // selected.
                    if (tabSprachenAG.lastTabPageIndex > 0)
                    {
                        tabSprachenAG.SelectedIndex = tabSprachenAG.lastTabPageIndex;
                    }
                    else
                    {
                        tabSprachenAG.MehrsprachenText = temp.SprachenAG;
                        tabSprachenAG.SelectedIndex = 1;
                    }
                }
            }
        }
　
        private void SpracheLöschen(object sender, EventArgs e)
        {
            // Index 0 is the "new" page, so nothing is deleted while it is selected.
            if (tabSprachenAG.SelectedIndex > 0)
            {
                // The language whose SprachID matches the client's (Mandant's) own language cannot
                // be removed.
                if (((SprachText)tabSprachenAG.TabPages[tabSprachenAG.SelectedIndex].Controls[0].Tag).SprachID == tabSprachenAG.User.Mandant.SprachID)
                {
                    MessageBox.Show(FindForm(), Sprachtools.Translate("Standardsprache kann nicht gelöscht werden."), Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }
                // Removing a page changes the selection; both handlers are detached first so that
                // change opens no language dialog and no text sync. A new delegate for the same
                // target and method is equal to the attached one, so -= removes it.
                tabSprachenAG.SelectedIndexChanged -= new EventHandler(tabSprachenAG.MehrsprachenTextTab_SelectedIndexChanged);
                tabSprachenAG.SelectedIndexChanged -= new EventHandler(tabSprachenAG_SelectedIndexChanged);

                tabSprachenAGText.SelectedIndexChanged -= new EventHandler(tabSprachenAGText.MehrsprachenTextTab_SelectedIndexChanged);
　
                string tabSprache = tabSprachenAG.SelectedTab.Text;
                try
                {
                    // After removal, if the selection falls on index 0, page 0 is set to the "new"
                    // page again and, when more pages remain, page 1 is selected.
                    tabSprachenAG.TabPages.RemoveAt(tabSprachenAG.SelectedIndex);
　
                    if (tabSprachenAG.SelectedIndex == 0)
                    {
                        tabSprachenAG.TabPages[0] = tabSprachenAG.tabPageNeu;
                        if (tabSprachenAG.TabPages.Count > 1)
                        {
                            tabSprachenAG.SelectedIndex = 1;
                        }
                    }

                    // The text page is removed at the text control's own selected index, which
                    // must point at the same language as the designation page just removed.
                    tabSprachenAGText.TabPages.RemoveAt(tabSprachenAGText.SelectedIndex);
　
                    if (tabSprachenAGText.SelectedIndex == 0)
                    {
                        tabSprachenAGText.TabPages[0] = tabSprachenAGText.tabPageNeu;
                        if (tabSprachenAGText.TabPages.Count > 1)
                        {
                            tabSprachenAGText.SelectedIndex = 1;
                        }
                    }
                    // The handlers are attached again only after both removals, in the same set as
                    // were detached.
                    tabSprachenAG.SelectedIndexChanged += new EventHandler(tabSprachenAG.MehrsprachenTextTab_SelectedIndexChanged);
                    tabSprachenAG.SelectedIndexChanged += new EventHandler(tabSprachenAG_SelectedIndexChanged);
　
                    tabSprachenAGText.SelectedIndexChanged += new EventHandler(tabSprachenAGText.MehrsprachenTextTab_SelectedIndexChanged);
　
                }
                catch (EvaluateException ex)
                {
                    // Ausnahme entsteht, wenn der letzte Tab gelöscht werden soll und der Index deshalb auf -1 gesetzt wird.
                    tabSprachenAG.SelectedIndexChanged += new EventHandler(tabSprachenAG.MehrsprachenTextTab_SelectedIndexChanged);
                    tabSprachenAG.SelectedIndexChanged += new EventHandler(tabSprachenAG_SelectedIndexChanged);
                    tabSprachenAGText.SelectedIndexChanged += new EventHandler(tabSprachenAGText.MehrsprachenTextTab_SelectedIndexChanged);
                    ZephirEvents.Notification(ex);
                }
            }
        }
　
        private void tabSprachenAG_MouseWasUp(object sender, MouseEventArgs e)
        {
            // The context menu opens only for a right click on a tab header while the control is
            // not protected.
            if (e.Button == MouseButtons.Right && !tabSprachenAG.isProtected)
            {
                Point m = new Point(e.X, e.Y);
                // Each header rectangle is tested against the mouse point; the first one that
                // contains it is used.
                for (int i = 0; i < tabSprachenAG.TabPages.Count; ++i)
                {
                    // "zur richtigen Maus-Position" gehen
                    if (tabSprachenAG.GetTabRect(i).Contains(m))
                    {
                        // A right click on the "new" header at index 0 shows no menu; for any
                        // other header that tab is selected first, so the menu acts on the
                        // language clicked.
                        if (i != 0)
                        {
                            Focus();
                            tabSprachenAG.SelectedIndex = i;
                            tabSprachenAG.sprachTabContextMenu.Show(tabSprachenAG, m);
                            break;
                        }
                    }
                }
            }
        }
　
        private void tabSprachenAG_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkTabSprachenAG();
        }
　
　
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
　
            // Tab on the language strip itself moves into the editor of the selected language, as
            // long as there is more than one page; for example with 3 pages and index 2, 2 ≤ 2
            // holds.
            if (keyData == Keys.Tab && tabSprachenAG.Focused)
            {
                int si = tabSprachenAG != null ? tabSprachenAG.SelectedIndex : -1;
                // With only the "new" page present the count is taken as 0, so si ≤ -1 fails and
                // the key goes on to the next block.
                int TabCount = tabSprachenAG.TabCount == 1 ? 0 : tabSprachenAG.TabCount;
                if (si >= 0 && si <= TabCount - 1)
                {
                    tabSprachenAG.SelectRTB(si);
                    return true;
                }
            }
　
            // Tab inside the designation control: with only one page it jumps to the search field;
            // otherwise Tab from the designation editor follows the normal tab order, and from
            // anywhere else it moves to the text editor at the text control's index.
            if (keyData == Keys.Tab && tabSprachenAG.ContainsFocus)
            {
                int si = tabSprachenAGText != null ? tabSprachenAGText.SelectedIndex : -1;
　
                if (si >= 0 && tabSprachenAG.TabCount == 1)
                {
                    AGSuchPanel.tbSuchText.Focus();
                    return true;
                }

                else
                {
                    #region Geht zur neuen Sprache, bei 15.4.2018

                    // si is the text control's index, used here on the designation pages, so both
                    // controls must have the same number of pages.
                    if (tabSprachenAG.TabPages[si].Controls[0].Focused)
                    {
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                    else
                    {
                        tabSprachenAGText.SelectRTB(si);
                        return true;
                    }
                    #endregion
                }
            }
            // The switch key toggles between lists in the search panel, and otherwise moves
            // between the designation editor and the text editor; the code box counts as the text
            // side.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.SwitchTextFeldAndSuchfeld))
            {
                if (AGSuchPanel == null)
                    return false;

                if (AGSuchPanel.ContainsFocus)
                {
                    AGSuchPanel.Listenwechsel();
                    return true;
                }
                else if (tabSprachenAG.ContainsFocus)
                {
                    // Same page-count rule as above, with the index taken from the text control.
                    int TabCount = tabSprachenAG.TabCount == 1 ? 0 : tabSprachenAG.TabCount;
                    int si = tabSprachenAGText != null ? tabSprachenAGText.SelectedIndex : -1;
                    if (si >= 0 && si <= TabCount - 1)
                    {
                        tabSprachenAGText.SelectRTB(si);//Erste Tab enthält nur eine RichTextbox
                        return true;
                    }
                }
                else if (tabSprachenAGText.ContainsFocus || tbCode.Focused) //Tab de la descripción .
                {
                    int TabCount = tabSprachenAG.TabCount == 1 ? 0 : tabSprachenAG.TabCount;
                    int si = tabSprachenAG != null ? tabSprachenAG.SelectedIndex : -1;
                    if (si >= 0 && si <= TabCount - 1)
                    {
                        tabSprachenAG.SelectRTB(si);      //Erste Tab enthält nur eine RichTextbox
                        return true;
                    }
                }
            }
            // The focus key jumps to the search field when the focus is on the form's tab control,
            // and to the code box from anywhere else.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FocusTextFeld))
            {
                if (tcFormular.ContainsFocus)
                {
                    AGSuchPanel.tbSuchText.Focus();
                    return true;
                }
                else
                {
                    tbCode.Focus();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region
        private string GetFocusControl()
        {
            Control cFocus = null;
            // A zero handle means no window of this thread has the focus, and "NOT FOUND" is
            // returned.
            IntPtr hFocus = GetFocus();
            if (hFocus != IntPtr.Zero)
            {
                // Control.FromHandle returns null for a handle that belongs to no Windows Forms
                // control, which also ends in "NOT FOUND".
                cFocus = Control.FromHandle(hFocus);
            }

            if (cFocus != null && !String.IsNullOrEmpty(cFocus.Name))
            {
                return cFocus.Name.ToString().Length == 0 ? cFocus.Parent.Parent.Name.ToString() : cFocus.Name.ToString();
            }
            return "NOT FOUND";
        }
        #endregion

        private void tabsHasBeen_Pressed(object sender, EventArgs e)
        {
        }
        #endregion

        public void RefreshTerminal()
        {
            CheckIfFormIsOpen("TerminalForm", true);
        }
　
        private void CheckIfFormIsOpen(string formname, bool add)
        {
            // Every open form is checked; each one whose Name matches the given name has its
            // counter changed.
            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.Name == formname)
                {
                    // The matching form is used through ITerminalForm and its AusschussgrundAdded
                    // counter.
                    ITerminalForm usedform = openForm as ITerminalForm;
                    int value = usedform.AusschussgrundAdded;
                    // add true raises the counter by 1, false lowers it by 1; RefreshTerminal
                    // always passes true.
                    if (add)
                    {
                        usedform.AusschussgrundAdded = value + 1;
                    }
                    else
                    {
                        usedform.AusschussgrundAdded = value - 1;
                    }
                }
            }
        }
    }
}
