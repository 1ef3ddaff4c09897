/*
 * Edits the entries of a dynamic menu. A search panel lists the records, and selecting one loads a
 * DynMenu business object into aktDynMenu, whose values MaskenLaden copies into the text boxes and
 * radio buttons. The base-form actions (new, copy, edit, save, discard, delete) are overridden to
 * move data between these controls and aktDynMenu and to keep the matching list row in step. The
 * inserting flag mutes the list's selection handler while code adds and selects rows itself. When
 * the form closes, the main window menu is rebuilt so that saved entries take effect.
 */
#region using

using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using CallaTia;
using Fenvito.Customizing.MenuConfig;

#endregion

namespace Fenvito.Customizing
{
    /// <summary>
    /// Maske zum Bearbeiten des dynamischen Menüs.
    /// </summary>
    public class DynMenuForm : ZephirBaseForm
    {
        #region Felder für das aktuelle Menü

        /// <summary>
        /// The record currently shown and edited. It stays null until a row is selected or Neu
        /// runs, and Datensatz hands the same object to the base form.
        /// </summary>
        public DynMenu aktDynMenu;
        #endregion

        #region private Felder

        /// <summary>
        /// Set only while Neu or Kopieren add and select a new list row, so that
        /// SynapseListView_SelectedIndexChanged returns early. Otherwise it would ask to save and
        /// reload the row by its id, replacing the just-created object.
        /// </summary>
        private bool inserting;
        #endregion

        #region Designervariablen und Konstruktor
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Search panel whose SynapseListView rows carry the record id in Tag; the selection
        /// handler unboxes that Tag as int.
        /// </summary>
        private DynMenuSuchPanel DynMenuSuchPanel1;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tcSynapse;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbMenuPath;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbClass;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbText;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbDll;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelMenuPath;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelUnderneath;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelClass;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelDll;
        private WindowsControlLibrary.BaseControls.ZephirLabel labelText;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbBeyond;
        private WindowsControlLibrary.BaseControls.ZephirRadioButton rbUnderneath;
        private WindowsControlLibrary.BaseControls.ZephirButton zephirButtonMenuItemPicker;
        private WindowsControlLibrary.BaseControls.ZephirButton buttonOpenDll;
        private WindowsControlLibrary.BaseControls.ZephirButton bClass;

        /// <summary>
        /// Der Konstruktor der Masken-Klasse.
        /// Es muss ein angemeldeter Benutzer bekannt sein!
        /// </summary>
        public DynMenuForm(User user) : 
            base((LizenzTyp) 16646255, "40")
        {
            // Must run first, because InitZephirBaseClass receives the panel and tab control that
            // InitializeComponent creates.
            InitializeComponent();
            InitZephirBaseClass(DynMenuSuchPanel1, tcFormular, false);

            this.user = user;
            dbConn = user.Datenbankverbindung;
            // The search panel queries through the logged-in user's database connection.
            DynMenuSuchPanel1.DataBase = dbConn;
            DynMenuSuchPanel1.SynapseListView.SelectedIndexChanged += new EventHandler(SynapseListView_SelectedIndexChanged);
            DynMenuSuchPanel1.SynapseListView.ItemActivate += new EventHandler(SynapseListView_ItemActivate);

            DynMenuSuchPanel1.tbSuchText.Text = Sprachtools.Translate("*");
            DynMenuSuchPanel1.MainWindowMenu = MainWindow.Menu;
            // The form opens read-only; Bearbeiten, Neu and Kopieren switch it to edit mode.
            SetEditable(tcFormular, false);

            ChangedHandlerInstallieren(tcFormular);

            // Gleich löschen deaktivieren.
            buLöschen.Enabled = false;
            // No record is loaded yet, so UpdateButtons disables save and discard.
            UpdateButtons();

            // Delete and edit stay off until the selection handler finds a selected row.
            buLöschen.Enabled = false;
            buBearbeiten.Enabled = false;
        }
        #endregion

        #region Laden von Menüeinträgen

#pragma warning disable 168
        /// <summary>
        /// liest einen Datensatz aus der Datenbank
        /// aus und zeigt diesen an, wenn der Datensatz existiert.
        /// </summary>
        private void SynapseLaden(int id)
        {
            // Leaves any current edit before loading the record with the given id. If pageflag is
            // set, it then requests edit mode for it at once. An ApplicationException from any
            // step switches edit mode off and is reported to the user. If the constructor throws,
            // aktDynMenu keeps the previous object.
            try
            {
                BearbeitenVerlassen(false);
                aktDynMenu = new DynMenu(user, id);
                MaskenLaden();
                if (pageflag)
                    aktDynMenu.QueryEditmode();
            }
            catch (ApplicationException ex)
            {
                Editiermodus(false);
                ZephirEvents.Notification(ex);
            }
        }
#pragma warning restore 168

        #endregion

        #region MaskenLaden
        /// <summary>
        /// Menüeintrag aus business-layer in Textfelder schreiben
        /// </summary>
        protected override void MaskenLaden()
        {
            // editiermodus is cleared while the controls are filled and restored afterwards, so
            // anything that reacts to control changes during the load sees the form as not
            // editing.
            bool bakEditierModus = editiermodus;
            editiermodus = false;
            tbClass.Text = aktDynMenu.aClass.ToString();
            tbDll.Text = aktDynMenu.aDll.ToString();
            tbMenuPath.Text = aktDynMenu.aMenuPath.ToString();
            tbText.Text = aktDynMenu.aText.ToString();
            // bAlignment true selects "darunter" (rbUnderneath), false selects "darüber"
            // (rbBeyond). Both buttons are set explicitly, so neither keeps a stale state.
            rbBeyond.Checked = !aktDynMenu.bAlignment;
            rbUnderneath.Checked = aktDynMenu.bAlignment;

            editiermodus = bakEditierModus;
        }

        /// <summary>
        /// Aktualsiert das ViewListItem nach einer Änderung
        /// </summary>
        private void UpdateListViewItem()
        {
            // Looks up the row by the record id. If the record is not among the listed rows,
            // nothing is updated.
            ListViewItem lvItem = DynMenuSuchPanel1.SynapseListView.FindByTag( aktDynMenu.DynMenuID ); 

            if( lvItem != null )
            {
                // Pads the row so that every column has a subitem before the indexed writes below.
                // For example, Kopieren's new row starts with one subitem, and in a five-column
                // list it gets four empty ones.
                while( lvItem.SubItems.Count < DynMenuSuchPanel1.SynapseListView.Columns.Count )
                    lvItem.SubItems.Add( "" );

                // Column order is text, menu path, alignment, class, DLL. Subitem 0 replaces the
                // id text that Neu put there.
                lvItem.SubItems[0].Text = aktDynMenu.aText;
                lvItem.SubItems[1].Text = aktDynMenu.aMenuPath;
                lvItem.SubItems[2].Text = aktDynMenu.bAlignment ? "darunter" : "darüber";
                lvItem.SubItems[3].Text = aktDynMenu.aClass;
                lvItem.SubItems[4].Text = aktDynMenu.aDll;
            }
        }

        /// <summary>
        /// speichert den aktuellen Datensatz
        /// updated den Suchresult-View
        /// </summary>
        /// <returns></returns>
        protected override bool Speichern()
        {
            // Returns false without saving when nothing is modified (button disabled), when a
            // control fails validation, or when Save throws. The control values are copied into
            // aktDynMenu first, so after a failed save the object already holds the form's values.
            if( !buSpeichern.Enabled )
                return false;

            // überprüfen, ob Pflichtfelder korrekt ausgefüllt sind.
            if (!ValidateAllControls(this))
                return false;

            // alle Eigenschaften auf die bereitgestellten Daten aus der Maske setzen
            aktDynMenu.aMenuPath = tbMenuPath.Text;
            // Only rbUnderneath is read; rbBeyond is its complement.
            aktDynMenu.bAlignment = rbUnderneath.Checked;
            aktDynMenu.aDll = tbDll.Text;
            aktDynMenu.aText = tbText.Text;
            aktDynMenu.aClass = tbClass.Text;

            try
            {
                // Speicherung der Daten in die Datenbank
                aktDynMenu.Save();
                
                // ViewList Aktualisieren
                UpdateListViewItem();
                
                // Refreshes save and discard from the Modified flag after Save.
                UpdateButtons();
            }
            catch( ApplicationException ex )
            {
                // falls eine Exception geworfen wird, den Benutzer informieren.
                ZephirEvents.Notification(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Setzt die Maske in den Editiermodus.
        /// Prüft vorher, ob der aktuelle Datensatz
        /// noch von einem anderen Benutzer bearbeitet wird.
        /// In diesem Fall wird abgebrochen.
        /// </summary>
        protected override void Bearbeiten()
        {
            // falls kein Datensatz geladen/in der Liste vorhanden ist, nichts ausführen.
            if (Datensatz == null || aktDynMenu.Editiermodus) 
                return;

            // Datensatz is checked first, so aktDynMenu is never null here. When QueryEditmode
            // returns true, the record is reloaded into the controls so that changes made
            // meanwhile by another user are shown. If it throws, the form stays read-only and the
            // user is notified.
            try
            {
                // Wenn ich in den Bearbeitenmodus gehe, muss ich die Informationen, 
                // die in der Zwischenzeit von einem anderen Benutzer geändert
                // wurden, anzeigen.
                if (aktDynMenu.QueryEditmode())
                    MaskenLaden();

                // Editmodus aktivieren
                Editiermodus(true);
                // weil der Editmodus schon aktiv sein muss, wird der
                // Button deaktiviert, da nochmaliges Drücken keine Auswirkungen
                // hat.
                buBearbeiten.Enabled = false;
            }
            catch( ApplicationException ex )
            {
                // falls eine Exception geworfen wird, den Benutzer informieren.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Löscht den aktuellen Datensatz.
        /// Vorher wird der Anwender angefragt, ob er den Datensatz wirklich löschen will.
        /// </summary>
        protected override void Löschen()
        {
            // Prüfen ob der Button aktiviert ist
            if (!buLöschen.Enabled) 
                return;

            // kann nur erfolgen, wenn Elemente in der ViewList sind
            if( DynMenuSuchPanel1.SynapseListView.Items.Count == 0 )
                return;

            // Only a "Yes" answer deletes the record. After deleting, the row with the same id is
            // removed. The controls are then refilled from aktDynMenu, which still refers to the
            // deleted object.
            try 
            {
                // Anfrage
                DialogResult dlgRes = MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Synapse löschen wollen?"),
                    Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			
                // Im Fall der Antwort ja, wird der aktuelle Datensatz Gelöscht.
                if( dlgRes == DialogResult.Yes)
                {
                    // Löschen des aktuellen Wertes
                    aktDynMenu.Delete();

                    // Item aus ViewList entfernen
                    DynMenuSuchPanel1.SynapseListView.DeleteItem( aktDynMenu.DynMenuID );

                    // Neuladen der Maske
                    MaskenLaden();
                }
            }
            catch (ApplicationException ae)
            {
                ZephirEvents.Notification(ae);
            }
        }

        /// <summary>
        /// setzt die aktuelle Änderung zurück.
        /// Wird die Maske, wenn sie im Editiermodus war, verlassen.
        /// </summary>
        protected override void Verwerfen()
        {
            // A disabled discard button means there is nothing modified, so there is nothing to
            // undo.
            if (!buVerwerfen.Enabled) 
                return;

            try
            {
                // Reject runs before the Deleted check, so the check sees the state after the
                // rollback. When Deleted is then true, Delete is called and the row is removed
                // from the list.
                aktDynMenu.Reject();

                if( aktDynMenu.Deleted )
                {
                    aktDynMenu.Delete();
                    DynMenuSuchPanel1.SynapseListView.DeleteItem( aktDynMenu.DynMenuID );
                }

                // Leaves edit mode, refills the controls from the rolled-back object and returns
                // focus to the list with editing available again.
                Editiermodus(false);
                MaskenLaden();

                DynMenuSuchPanel1.SynapseListView.Focus();
                buBearbeiten.Enabled = true;
            }
            catch( ApplicationException ex )
            {
                // falls eine Exception geworfen wird, den Benutzer informieren.
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// legt einen neuen Menüeintrag mit leeren Werten an.
        /// </summary>
        protected override void Neu()
        {
            // If the user cancels the save prompt, the current record stays and nothing is
            // created.
            if (!Speicherabfrage())
                return;

            try
            {
                // Releases edit mode on the previous record before it is replaced.
                if( aktDynMenu != null )
                    aktDynMenu.LeaveEditmode();

                DatensatzWurdeVerändert( null, null );

                // The new object supplies the id used for both the row text and the Tag.
                aktDynMenu = new DynMenu(user);

                // One text cell plus four empty subitems gives five cells; UpdateListViewItem
                // overwrites them below.
                ListViewItem item = new ListViewItem(aktDynMenu.DynMenuID.ToString());
                item.SubItems.Add( "" );
                item.SubItems.Add( "" );
                item.SubItems.Add( "" );
                item.SubItems.Add( "" );
                
                item.Tag = aktDynMenu.DynMenuID;

                // suppress event
                inserting = true;

                // Adding and selecting the row would raise SelectedIndexChanged, which inserting
                // suppresses, so the unsaved object is not reloaded by id.
                DynMenuSuchPanel1.SynapseListView.Items.Add( item );
                item.Focused = true;
                item.Selected = true;

                // event-Unterdrückung aufheben
                inserting = false;

                // Fills the row and the controls from the new object and then enables editing.
                UpdateListViewItem();
                MaskenLaden();
                Editiermodus(true);
            }
            catch (ApplicationException e)
            {
                ZephirEvents.Notification(e);
            }
        }

        /// <summary>
        /// Kopiert den Datensatz im Editiermodus und fügt ihn als neuen ein.
        /// </summary>
        protected override void Kopieren()
        {
            // falls der Button inaktiv ist, wird nichts bearbeitet
            if (!buKopieren.Enabled) 
                return;

            // die alten Daten werden in die Datenbank geschrieben, falls sie
            // durch den Anwender geändert wurden. 
            if (!Speicherabfrage()) 
                return;

            // Leaves edit mode on the source and turns edit mode on again before the copy is made
            // from the current aktDynMenu.
            BearbeitenVerlassen(true);

            // Datensatz wird kopiert, per Copy-Konstruktor vom aktuellen Menüeintrag.
            Editiermodus(true);
            // The copy constructor builds the new record from the one being replaced, which the
            // copy needs as its source.
            aktDynMenu = new DynMenu(aktDynMenu);

            // An empty row with only the Tag set; UpdateListViewItem pads and fills it from the
            // copy.
            ListViewItem item = new ListViewItem();
            item.Tag = aktDynMenu.DynMenuID;

            // suppress event
            inserting = true;

            // Muted by inserting, as in Neu, so selecting the row does not reload it from the
            // database.
            DynMenuSuchPanel1.SynapseListView.Items.Add( item );
            item.Selected = true;

            // event-Unterdrückung aufheben
            inserting = false;

            UpdateListViewItem();
            MaskenLaden();
        }

        /// <summary>
        /// Runs when the selection becomes empty. It leaves edit mode and clears all controls,
        /// unless pageflag is set.
        /// </summary>
        private void NichtsAusgewählt()
        {
            BearbeitenVerlassen(true);

            if (!pageflag) 
                LeereMaskeLaden(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Event-Handler, wird ausgelöst
        /// wenn ein Item in der Viewlist (DynMenuSuchPanel)
        /// doppelt angeklickt wird
        /// dann wird der DatenSatz bearbeitet
        /// </summary>
        private void SynapseListView_ItemActivate(object sender, EventArgs e)
        {
            // Activating a row starts editing it.
            Bearbeiten();
        }

        /// <summary>
        /// Event-Handler, wird ausgelöst
        /// wenn ein Item in der Viewlist (DynMenuSuchPanel)
        /// selektiert wird
        /// </summary>
        private void SynapseListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // kein normales Event
            if( inserting ) return;

            // Ausnahmeregelung, wenn die Speicherabfrage negativ beantwortet wird.
            if (Speicherabfrage())
            {
                // Ausnahmeregelung keiner ausgewählt
                if(DynMenuSuchPanel1.SynapseListView.SelectedItems.Count < 1)
                {
                    // With no row selected, delete and edit are disabled and the controls are
                    // cleared.
                    buLöschen.Enabled = false;
                    NichtsAusgewählt();
                    buBearbeiten.Enabled = false;
                }
                else
                {
                    // Tag must hold a boxed int, because unboxing any other type throws
                    // InvalidCastException. If the user declines the save prompt, the branch is
                    // skipped and the buttons and record stay as they were.
                    buLöschen.Enabled = true;
                    SynapseLaden( (int) DynMenuSuchPanel1.SynapseListView.SelectedItems[0].Tag );
                    buBearbeiten.Enabled = true;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property Datensatz, gibt einen feldweisen View auf den aktuellen
        /// Datensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // Null until a record is loaded, which is the case Bearbeiten checks for.
            get{ return aktDynMenu;}
        }
        #endregion

        #region UpdateButtons
        /// <summary>
        /// aktualisiert die Buttons für Speichern und Verwerfen
        /// </summary>
        protected override void UpdateButtons()
        {
            // Save and discard are enabled only while a record is loaded and reports changes.
            if (aktDynMenu != null && aktDynMenu.Modified)
            {
                buSpeichern.Enabled = true;
                buVerwerfen.Enabled  = true;
            }
            else
            {
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled  = false;
            }
        }
        #endregion

        #region Disposing

        /// <summary>
        /// Bereinigung der verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer container only on explicit disposal, then lets the base form
            // release its own resources.
            if( disposing )
                if(components != null)
                    components.Dispose();
            
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Form Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynMenuForm));
            this.DynMenuSuchPanel1 = new Fenvito.Customizing.DynMenuSuchPanel();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tcSynapse = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bClass = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.buttonOpenDll = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.zephirButtonMenuItemPicker = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.rbUnderneath = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbBeyond = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.labelText = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelDll = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelClass = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelUnderneath = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.labelMenuPath = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbDll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbClass = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbMenuPath = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tcFormular.SuspendLayout();
            this.tcSynapse.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList.ImageStream")));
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(944, 50);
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
            // DynMenuSuchPanel1
            // 
            this.DynMenuSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left);
            this.DynMenuSuchPanel1.AutomatischeSuche = true;
            this.DynMenuSuchPanel1.DisplayMax = 5000;
            this.DynMenuSuchPanel1.Location = new System.Drawing.Point(2, 48);
            this.DynMenuSuchPanel1.Name = "DynMenuSuchPanel1";
            this.DynMenuSuchPanel1.ProtectedSperre = true;
            this.DynMenuSuchPanel1.Size = new System.Drawing.Size(424, 388);
            this.DynMenuSuchPanel1.SucheBeimStart = true;
            this.DynMenuSuchPanel1.TabIndex = 0;
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.tcFormular.ControlGuid = new System.Guid("2013b0f1-39df-4ad7-bf90-4198b8dba4be");
            this.tcFormular.Controls.Add(this.tcSynapse);
            this.tcFormular.Location = new System.Drawing.Point(434, 48);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(510, 388);
            this.tcFormular.TabIndex = 3;
            // 
            // tcSynapse
            // 
            this.tcSynapse.Controls.Add(this.groupBox1);
            this.tcSynapse.Location = new System.Drawing.Point(4, 24);
            this.tcSynapse.Name = "tcSynapse";
            this.tcSynapse.Size = new System.Drawing.Size(502, 360);
            this.tcSynapse.TabIndex = 0;
            this.tcSynapse.Text = "Dynamisches Menü";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bClass);
            this.groupBox1.Controls.Add(this.buttonOpenDll);
            this.groupBox1.Controls.Add(this.zephirButtonMenuItemPicker);
            this.groupBox1.Controls.Add(this.rbUnderneath);
            this.groupBox1.Controls.Add(this.rbBeyond);
            this.groupBox1.Controls.Add(this.labelText);
            this.groupBox1.Controls.Add(this.labelDll);
            this.groupBox1.Controls.Add(this.labelClass);
            this.groupBox1.Controls.Add(this.labelUnderneath);
            this.groupBox1.Controls.Add(this.labelMenuPath);
            this.groupBox1.Controls.Add(this.tbDll);
            this.groupBox1.Controls.Add(this.tbText);
            this.groupBox1.Controls.Add(this.tbClass);
            this.groupBox1.Controls.Add(this.tbMenuPath);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(502, 360);
            this.groupBox1.TabIndex = 32;
            this.groupBox1.TabStop = false;
            // 
            // bClass
            // 
            this.bClass.Image = ((System.Drawing.Image) (resources.GetObject("bClass.Image")));
            this.bClass.Location = new System.Drawing.Point(464, 176);
            this.bClass.Name = "bClass";
            this.bClass.Size = new System.Drawing.Size(24, 21);
            this.bClass.TabIndex = 8;
            this.bClass.Click += new System.EventHandler(this.bClass_Click);
            // 
            // buttonOpenDll
            // 
            this.buttonOpenDll.Image = ((System.Drawing.Image) (resources.GetObject("buttonOpenDll.Image")));
            this.buttonOpenDll.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOpenDll.Location = new System.Drawing.Point(464, 144);
            this.buttonOpenDll.Name = "buttonOpenDll";
            this.buttonOpenDll.Size = new System.Drawing.Size(24, 21);
            this.buttonOpenDll.TabIndex = 6;
            this.toolTip.SetToolTip(this.buttonOpenDll, "Leertaste drücken, um den Button zu aktivieren");
            this.buttonOpenDll.Click += new System.EventHandler(this.buttonOpenDll_Click);
            // 
            // zephirButtonMenuItemPicker
            // 
            this.zephirButtonMenuItemPicker.Image = ((System.Drawing.Image) (resources.GetObject("zephirButtonMenuItemPicker.Image")));
            this.zephirButtonMenuItemPicker.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.zephirButtonMenuItemPicker.Location = new System.Drawing.Point(464, 72);
            this.zephirButtonMenuItemPicker.Name = "zephirButtonMenuItemPicker";
            this.zephirButtonMenuItemPicker.Size = new System.Drawing.Size(24, 21);
            this.zephirButtonMenuItemPicker.TabIndex = 2;
            this.toolTip.SetToolTip(this.zephirButtonMenuItemPicker, "Leertaste drücken, um den Button zu aktivieren");
            this.zephirButtonMenuItemPicker.Click += new System.EventHandler(this.zephirButtonMenuItemPicker_Click);
            // 
            // rbUnderneath
            // 
            this.rbUnderneath.Location = new System.Drawing.Point(264, 104);
            this.rbUnderneath.Name = "rbUnderneath";
            this.rbUnderneath.Size = new System.Drawing.Size(144, 24);
            this.rbUnderneath.TabIndex = 4;
            this.rbUnderneath.Text = "darunter";
            // 
            // rbBeyond
            // 
            this.rbBeyond.Location = new System.Drawing.Point(112, 104);
            this.rbBeyond.Name = "rbBeyond";
            this.rbBeyond.Size = new System.Drawing.Size(144, 24);
            this.rbBeyond.TabIndex = 3;
            this.rbBeyond.Text = "darüber";
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(8, 32);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(80, 23);
            this.labelText.TabIndex = 11;
            this.labelText.Text = "Beschriftung";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDll
            // 
            this.labelDll.Location = new System.Drawing.Point(8, 144);
            this.labelDll.Name = "labelDll";
            this.labelDll.Size = new System.Drawing.Size(80, 23);
            this.labelDll.TabIndex = 10;
            this.labelDll.Text = "Datei";
            this.labelDll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelClass
            // 
            this.labelClass.Location = new System.Drawing.Point(8, 176);
            this.labelClass.Name = "labelClass";
            this.labelClass.Size = new System.Drawing.Size(80, 24);
            this.labelClass.TabIndex = 9;
            this.labelClass.Text = "Klasse";
            this.labelClass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUnderneath
            // 
            this.labelUnderneath.Location = new System.Drawing.Point(8, 104);
            this.labelUnderneath.Name = "labelUnderneath";
            this.labelUnderneath.Size = new System.Drawing.Size(80, 23);
            this.labelUnderneath.TabIndex = 7;
            this.labelUnderneath.Text = "Ausrichtung";
            this.labelUnderneath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMenuPath
            // 
            this.labelMenuPath.Location = new System.Drawing.Point(8, 72);
            this.labelMenuPath.Name = "labelMenuPath";
            this.labelMenuPath.Size = new System.Drawing.Size(80, 23);
            this.labelMenuPath.TabIndex = 6;
            this.labelMenuPath.Text = "Menüpfad";
            this.labelMenuPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDll
            // 
            this.tbDll.Location = new System.Drawing.Point(112, 144);
            this.tbDll.MaxLength = 250;
            this.tbDll.Name = "tbDll";
            this.tbDll.Size = new System.Drawing.Size(352, 21);
            this.tbDll.TabIndex = 5;
            // 
            // tbText
            // 
            this.tbText.Location = new System.Drawing.Point(112, 32);
            this.tbText.MaxLength = 100;
            this.tbText.Name = "tbText";
            this.tbText.Size = new System.Drawing.Size(376, 21);
            this.tbText.TabIndex = 0;
            // 
            // tbClass
            // 
            this.tbClass.Location = new System.Drawing.Point(112, 176);
            this.tbClass.Name = "tbClass";
            this.tbClass.Size = new System.Drawing.Size(352, 21);
            this.tbClass.TabIndex = 7;
            // 
            // tbMenuPath
            // 
            this.tbMenuPath.BackColor = System.Drawing.Color.Beige;
            this.tbMenuPath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMenuPath.Location = new System.Drawing.Point(112, 72);
            this.tbMenuPath.MaxLength = 250;
            this.tbMenuPath.Name = "tbMenuPath";
            this.tbMenuPath.Protected = true;
            this.tbMenuPath.ProtectedSperre = true;
            this.tbMenuPath.ReadOnly = true;
            this.tbMenuPath.Size = new System.Drawing.Size(352, 21);
            this.tbMenuPath.TabIndex = 1;
            this.tbMenuPath.TabStop = false;
            // 
            // DynMenuForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(944, 437);
            this.Controls.Add(this.tcFormular);
            this.Controls.Add(this.DynMenuSuchPanel1);
            this.Name = "DynMenuForm";
            this.Text = "Dynamisches Menü";
            this.Closed += new System.EventHandler(this.DynMenuForm_Closed);
            this.Controls.SetChildIndex(this.DynMenuSuchPanel1, 0);
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tcFormular.ResumeLayout(false);
            this.tcSynapse.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Events

        /// <summary>
        /// The menu path box is read-only, so this picker is the only way to change the path. It
        /// picks from the main window's current menu.
        /// </summary>
        private void zephirButtonMenuItemPicker_Click(object sender, EventArgs e)
        {
            using (DynMenuPicker menuPicker = new DynMenuPicker(MainWindow.Menu))
            {
                menuPicker.ShowDialog();
                // A null result leaves the path unchanged. Otherwise SetModified marks the record
                // as changed, so that UpdateButtons enables save and discard for a change the
                // read-only box would not report.
                if (menuPicker.String != null)
                {
                    tbMenuPath.Text = menuPicker.String;
                    aktDynMenu.SetModified();
                    UpdateButtons();
                }
            }
        }

        /// <summary>
        /// Lets the user browse for a DLL, starting in the Plugins folder under the application
        /// directory.
        /// </summary>
        private void buttonOpenDll_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fd = new OpenFileDialog())
            {
                fd.Filter = "Klassenbibliothek (*.dll)|*.dll";
                fd.AddExtension = true;
                fd.CheckFileExists = true;
                fd.CheckPathExists = true;
                fd.DefaultExt = ".dll";
                fd.InitialDirectory = Application.StartupPath + "\\Plugins\\";
                fd.Multiselect = false;
                fd.Title = "Auswahl der Klassenbibliothek";
                // The dialog result is not read. The non-empty FileName check is what keeps a
                // cancelled dialog from overwriting the text box.
                fd.ShowDialog();
                if (fd.FileName.Length > 0)
                    tbDll.Text = fd.FileName;
            }
        }

        #endregion

        private void DynMenuForm_Closed(object sender, EventArgs e)
        {
            // Rebuilds the main window menu from the dynamic menu definitions, so saved entries
            // appear once the form is closed.
            DynamicMenu.LoadMenu(MainWindow.Menu);
        }

        /// <summary>
        /// Class selection needs a DLL path that is filled in and exists. In either failure case a
        /// message is shown and no picker opens.
        /// </summary>
        private void bClass_Click(object sender, EventArgs e)
        {
            if (tbDll.Text.Length == 0)
            {
                MessageBox.Show(Sprachtools.Translate("Bitte geben Sie einen Pfad zur DLL an."), Sprachtools.Translate(""), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }
            if (!File.Exists(tbDll.Text))
            {
                MessageBox.Show(Sprachtools.Translate("Die Datei \"{0}\" konnte nicht gefunden werden.", tbDll.Text),
                    Sprachtools.Translate("Datei nicht gefunden"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Lists the classes of type SynapseTypes.DynMenu in the chosen DLL. A null result
            // leaves the class box unchanged.
            using (SynapsePicker Picker = new SynapsePicker(tbDll.Text, SynapseTypes.DynMenu))
            {
                Picker.ShowDialog();
                if (Picker.String != null)
                    tbClass.Text = Picker.String;
            }
        }
    }
}
