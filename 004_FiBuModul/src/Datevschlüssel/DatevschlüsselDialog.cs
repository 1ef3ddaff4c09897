/*
 * Runs a master/detail form for Datevschlüssel records: the search panel's list shows the records,
 * and the tab page on the right edits the one selected. Selecting a row loads a fresh
 * Datevschlüssel by its ID into aktSteuerschlüssel and copies it into the fields through
 * MaskenLaden. Neu, Bearbeiten, Speichern, Löschen and Verwerfen change that record and keep the
 * list row and toolbar buttons in step with it. The flags editiermodus, isLoading and inserting
 * are shared between these methods and the event handlers, so that field checks and reloads do not
 * fire at the wrong moment.
 */
using WindowsControlLibrary;
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using CallaTia;
using WindowsControlLibrary.Base;

namespace FiBuModul.Datevschlüssel
{
    public class DatevschlüsselDialog : ZephirBaseForm2
    {
        /// <summary>
        /// The record now shown in the mask, or null when no row is selected; UpdateButtons and
        /// most commands branch on this.
        /// </summary>
        private Datevschlüssel aktSteuerschlüssel;
        /// <summary>
        /// True only while Speichern selects the newly saved row, so the selection handler and the
        /// rate check skip their work during that step.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Holds the record's own key number only while Bearbeiten rebuilds the number list; it is
        /// reset to 0 afterwards.
        /// </summary>
        private int tempnummer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private FiBuModul.DatevschlüsselSuchPanel ucSuchPanel;
        private ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabPage1;
        private ZephirLabel label1;
        private ZephirLabel label2;
        private ZephirLabel label4;
        private ZephirComboBox cobSchlNummer;

        private EditableComboBox cobStSatz;
        private ZephirTextBox tbBezeichnung;
        private ZephirCheckBox cbBerichtigung;

        public DatevschlüsselDialog(User user)
            : this(user, false, null)
        {
        }

        /// <summary>
        /// InitializeComponent must run first because InitZephirBaseClass receives the panel and
        /// tab control it creates. The list handlers are attached before VorauswahlSetzen, so any
        /// selection that call makes goes through SteuerschlüsselListView_SelectedIndexChanged.
        /// </summary>
        public DatevschlüsselDialog(User user, bool suche, string nummer)
            : base(user, LizenzTyp.ZephirFiBuDatevschluessels, "29")
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
                        
            // Without a current user, setup stops here and no handlers are attached.
            if (User.Current == null)
                return;

            tsHilfe.Visible = false;

            ucSuchPanel.User = user;
            cobStSatz.SetContent("StSatz",dbConn,"steuersatz","StSatzID","fpSatz");

            // Änderungserkennung
            ChangedHandlerInstallieren(tcFormular);

            // Controls mit Handlern versehen

            ucSuchPanel.DatevschlüsselListView.SelectedIndexChanged += new EventHandler(SteuerschlüsselListView_SelectedIndexChanged);
            ucSuchPanel.DatevschlüsselListView.ItemActivate += new EventHandler(SteuerschlüsselListView_ItemActivate);
            ucSuchPanel.cbBerichtigungsschlüssel.CheckedChanged += new EventHandler(cbBerichtigungsschlüssel_CheckedChanged);

            KeinStSchlüsselAusgewählt();
            ucSuchPanel.VorauswahlSetzen(nummer);
        }
        #region ZephirBaseForm

        /// <summary>
        /// With a record, Bearbeiten is enabled only outside edit mode and Löschen only for a
        /// stored record. Verwerfen and Speichern are enabled only while there are changes or the
        /// record is new. With no record, Neu is the only command enabled.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktSteuerschlüssel != null)
            {
                tsBearbeiten.Enabled = !editiermodus;
                tsLöschen.Enabled    = !aktSteuerschlüssel.IsNew;
                tsVerwerfen.Enabled  = (aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew);
                tsSpeichern.Enabled  = (aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew);
            }
            else
            {
                tsNeu.Enabled        = true;
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled    = false;
                tsVerwerfen.Enabled  = false;
                tsSpeichern.Enabled  = false;
            }
        }

        /// <summary>
        /// isLoading is held true while the fields are filled, so cobStSatz_Leave does not check a
        /// rate that comes from the database.
        /// </summary>
        protected override void MaskenLaden()
        {
            isLoading = true;
            if (aktSteuerschlüssel != null)
            {
                // Clearing the number list leaves only the stored number as text; the choices are
                // built only by Neu and Bearbeiten.
                cobSchlNummer.Items.Clear();
                tbBezeichnung.Text = Sprachtools.Translate("{0}",aktSteuerschlüssel.Bezeichnung);
                cobSchlNummer.Text = Sprachtools.Translate("{0}",aktSteuerschlüssel.DstSchlNr);
                cobStSatz.Text = aktSteuerschlüssel.Steuersatz.ToString();
                // The stored flag is an integer: 1 ticks the box and any other value clears it.
                if(aktSteuerschlüssel.Berichtigung == 1)
                    cbBerichtigung.Checked = true;
                else
                    cbBerichtigung.Checked = false;
            }
            isLoading = false;
        }

        /// <summary>
        /// Unless pageflag is set, the mask is emptied. The current record is then dropped, and
        /// Editiermodus(false) moves focus to the list and refreshes the buttons.
        /// </summary>
        private void KeinStSchlüsselAusgewählt()
        {
            if(!pageflag)
                LeereMaskeLaden(tcFormular);
            aktSteuerschlüssel = null;
            Editiermodus(false);
        }

        /// <summary>
        /// Leaving edit mode returns focus to the list, so the user can go straight on to choose
        /// another row.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            editiermodus = editable;
            SetEditable(this,editable);
            if(!editable)
                ActiveListView.Focus();
            UpdateButtons();
        }

        protected override IDatensatz Datensatz
        {
            get
            {
                return aktSteuerschlüssel;
            }
        }
   

        /// <summary>
        /// The row is found through the record ID in its Tag, and a missing row is left alone.
        /// Empty subitems are added until there is one per column, so the writes to indices 0 to 2
        /// do not go past the end. aktSteuerschlüssel must not be null here.
        /// </summary>
        public void UpdateListView()
        {
            ListViewItem lvi;
            

            lvi = ucSuchPanel.DatevschlüsselListView.FindByTag(aktSteuerschlüssel.ID);
            if(lvi != null)
            {
                while(lvi.SubItems.Count < ucSuchPanel.DatevschlüsselListView.Columns.Count)
                    lvi.SubItems.Add("");

                lvi.SubItems[0].Text = aktSteuerschlüssel.DstSchlNr.ToString();
                lvi.SubItems[1].Text = aktSteuerschlüssel.Bezeichnung;
                lvi.SubItems[2].Text = aktSteuerschlüssel.Steuersatz.ToString();
            }
        }

        /// <summary>
        /// Runs only when Speicherabfrage allows the current record to be left.
        /// </summary>
        protected override void Neu()
        {
            if (Speicherabfrage())
            {
                try
                {
                    aktSteuerschlüssel = new Datevschlüssel(user);
                    aktSteuerschlüssel.IsNew = true;
                    Editiermodus(true);
                    LeereMaskeLaden(tcFormular);
                    cobStSatz.Text = Sprachtools.Translate("{0}",0);
                    // Marking the new record as modified keeps Speichern and Verwerfen available,
                    // even before the user types anything.
                    aktSteuerschlüssel.Modified = true;
                    cobSchlNummer.Items.Clear();
                    foreach (object item in aktSteuerschlüssel.FreieNummernSuchen())
                    {
                        cobSchlNummer.Items.Add(item);
                    }
                    // The first free number is preselected. If FreieNummernSuchen returns nothing,
                    // SelectedIndex 0 throws, and the catch reports it.
                    cobSchlNummer.SelectedIndex = 0;
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }
        protected override void Bearbeiten()
        {
            bool inserted = false;

            if (!tsBearbeiten.Enabled || aktSteuerschlüssel == null)
                return;

            // The button is disabled at once, so a second activation of the same row returns at
            // the guard above.
            tsBearbeiten.Enabled = false;

            Editiermodus(true);
            tbBezeichnung.Focus();
            // The number shown in the field is read as a 16-bit integer before the list is
            // cleared, because clearing the list would otherwise lose the only copy of it.
            tempnummer = Convert.ToInt16(cobSchlNummer.Text);
            cobSchlNummer.Items.Clear();
            // Rebuilds the choices as the free numbers plus the key's own number, slotted in
            // before the first larger free number so the list stays ascending. Example: own number
            // 5, free numbers 3, 7, 9 gives 3, 5, 7, 9. If no free number is larger, the own
            // number is added at the end.
            foreach (int t in aktSteuerschlüssel.FreieNummernSuchen())
            {
                if (!inserted && tempnummer < t)
                {
                    cobSchlNummer.Items.Add(tempnummer);
                    inserted = true;
                }
                cobSchlNummer.Items.Add(t);                                
            }
            if (!inserted)
                cobSchlNummer.Items.Add(tempnummer);
            tempnummer = 0;
        }

        /// <summary>
        /// Returns false when saving is disabled, a control fails validation, or EingabenPrüfen
        /// rejects a field. Only ApplicationException is caught and reported; any other exception
        /// reaches the caller.
        /// </summary>
        protected override bool Speichern()
        {
            ListViewItem lvi;
            bool retVal;

            if (!tsSpeichern.Enabled || !ValidateAllControls(tabPage1))
                return false;

            if (EingabenPrüfen())
            {
                try
                {
                    aktSteuerschlüssel.DstSchlNr = int.Parse(cobSchlNummer.Text);
                    aktSteuerschlüssel.Bezeichnung = tbBezeichnung.Text;
                    aktSteuerschlüssel.Steuersatz = decimal.Parse(cobStSatz.Text);
                    // A ticked box is stored as 1 and an unticked box as 0, which matches how
                    // MaskenLaden reads the flag back.
                    if(cbBerichtigung.Checked == true)
                        aktSteuerschlüssel.Berichtigung = 1;
                    else
                        aktSteuerschlüssel.Berichtigung = 0;
                    
                    if (aktSteuerschlüssel.IsNew)
                    {
                        aktSteuerschlüssel.SaveNeu();
                    if (ucSuchPanel != null)
                    {
                        // After an insert, the search is run again so the new row appears in the
                        // list. The row is then found by the new ID and scrolled into view.
                        ucSuchPanel.SucheBeginnen();
                        
                        lvi = null;
                    
                        lvi = ucSuchPanel.ActiveListView.FindByTag(aktSteuerschlüssel.ID);
                        if (lvi != null)
                        {
                            // The row is selected with inserting set, so the selection handler
                            // does not ask about saving or reload the record just saved.
                            inserting = true;
                            ucSuchPanel.lvDatevschlüsselListView.EnsureVisible( lvi.Index);
                            ucSuchPanel.lvDatevschlüsselListView.Items[lvi.Index].Selected = true;
                            inserting = false;
                        }
                    }
                }
                else
                {
                    aktSteuerschlüssel.Save();
                }
                    // The flags are cleared only after the save call returns. If the save fails,
                    // the record stays new or modified and can be saved again.
                    UpdateListView();
                    aktSteuerschlüssel.IsNew = false;
                    aktSteuerschlüssel.Modified = false;
                    UpdateButtons();
                    retVal = true;
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                    retVal = false;
                }
            }
            else
                return false;

            return retVal;
        }

        protected override void Löschen()
        {
            if (!tsLöschen.Enabled || aktSteuerschlüssel == null)
                return;

            // The default button is the second one (No), so pressing Enter does not delete.
            if (MessageBox.Show(this, Sprachtools.Translate("Diesen Steuerschlüssel wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                try
                {
                    aktSteuerschlüssel.Delete();
                    // The row is removed by record ID after the delete succeeds. If Delete throws
                    // an ApplicationException, the list is left unchanged.
                    ucSuchPanel.DatevschlüsselListView.DeleteItem(aktSteuerschlüssel.ID);
                    UpdateButtons();
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                }
            }
        }

        protected override void Verwerfen()
        {
            if (!tsVerwerfen.Enabled || aktSteuerschlüssel == null)
                return;

            // Reject is called first. For a record that was never saved, the placeholder row is
            // then removed, and the selection handler is called directly so the mask follows
            // whatever the list now shows.
            aktSteuerschlüssel.Reject();
            if (aktSteuerschlüssel.IsNew)
            {
                ucSuchPanel.DatevschlüsselListView.DeleteItem(aktSteuerschlüssel.ID);
                SteuerschlüsselListView_SelectedIndexChanged(null,null);
            }
        }

        /// <summary>
        /// Quick print and print are empty here, so both toolbar actions do nothing in this dialog.
        /// </summary>
        protected override void Schnelldrucken()
        {
        }

        protected override void Drucken()
        {
        }
        #endregion
        
        #region Private Methoden

        /// <summary>
        /// Both fields are parsed even when the first one fails, so each format error gets its own
        /// message. When both fail, focus ends on the rate field. The parsed values are already
        /// written into the record. Only FormatException is caught, and decimal.Parse follows the
        /// current culture.
        /// </summary>
        private bool EingabenPrüfen()
        {
            bool iOK1, iOK2;
            
            try
            {
                aktSteuerschlüssel.DstSchlNr = int.Parse(cobSchlNummer.Text);
                iOK1 = true;
            }
            catch (FormatException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
                cobSchlNummer.Focus();
                iOK1 = false;
            }

            try
            {
                aktSteuerschlüssel.Steuersatz = decimal.Parse(cobStSatz.Text);
                iOK2 = true;
            }
            catch (FormatException)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
                cobStSatz.Focus();
                iOK2 = false;
            }

            if (iOK1 && iOK2)
            return true;
            
            else
                return false;
        }

        /// <summary>
        /// Exposes the record now in the mask to callers, or null when none is selected.
        /// </summary>
        public Datevschlüssel Datevschlüssel
        {
            get
            {
                return aktSteuerschlüssel;
            }
        }

        private void SteuerschlüsselListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While inserting is set, or when Speicherabfrage refuses to leave the current record,
            // the selection change is ignored.
            if (inserting || !Speicherabfrage())
                return;

            if (ucSuchPanel.DatevschlüsselListView.SelectedItems.Count > 0)
            {
                if(!pageflag)
                    Editiermodus(false);
                // The Tag of the first selected row must hold an int ID; a new Datevschlüssel is
                // built from it, so the mask always shows freshly read data.
                int id2 = (int)ucSuchPanel.DatevschlüsselListView.Items[ucSuchPanel.DatevschlüsselListView.SelectedIndices[0]].Tag;
                aktSteuerschlüssel = new Datevschlüssel(user,id2);
                MaskenLaden();
            }
            else
                KeinStSchlüsselAusgewählt();

            UpdateButtons();
        }

        private void SteuerschlüsselListView_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }
        #endregion

        /// <summary>
        /// Checks the number only for new records, when the user leaves the field. An empty field
        /// keeps focus there. If Vorhanden reports the number after it is assigned, a message names
        /// the number and focus returns to the field.
        /// </summary>
        private void cobSchlNummer_Leave(object sender, EventArgs e)
        {
            if (aktSteuerschlüssel != null && aktSteuerschlüssel.IsNew)
            {
                try
                {
                    if (cobSchlNummer.Text == "")
                        cobSchlNummer.Focus();
                    else
                    {
                        aktSteuerschlüssel.DstSchlNr = int.Parse(cobSchlNummer.Text);
                        if (aktSteuerschlüssel.Vorhanden)
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Diese Schlüsselnummer {0} ist bereits vorhanden!", aktSteuerschlüssel.DstSchlNr));
                            cobSchlNummer.Focus();
                        }
                    }
                }
                catch (FormatException)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Eingabefehler - Falsches Format!"));
                    cobSchlNummer.Focus();
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                    cobSchlNummer.Focus();
                }
            }
        }

        private void cobStSatz_Leave(object sender, EventArgs e)
        {
            // The rate check is skipped while inserting is set, which is true only during the short
            // selection step in Speichern.
            if (!isLoading)
            {
                if (!inserting)
                {
                    // Rates of 100 or more are rejected, so 19 passes while 100 or 150 raise the
                    // message and take focus back to the field. Text that is not a number raises
                    // the format message instead.
                    decimal pr = 100;
                    try
                    {
                        cobStSatz.Invalid();
                        if (decimal.Parse(cobStSatz.Text.ToString()) >= pr)
                        {
                            ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz"));
                            cobStSatz.Focus();
                        }
                    }
                    catch (FormatException)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz bzw. ungültiges Format!"));
                        cobStSatz.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// The search is run again for the new filter state, and the group box and tab titles are
        /// switched to match it.
        /// </summary>
        private void cbBerichtigungsschlüssel_CheckedChanged(object sender, EventArgs e)
        {
            ucSuchPanel.SucheBeginnen();
            if(ucSuchPanel.cbBerichtigungsschlüssel.Checked == true)
            {
                this.ucSuchPanel.groupBox3.Text = "Datevberichtigungsschlüssel";
                 this.tabPage1.Text = "Datevberichtigungsschlüssel";
            }
            else
            {
                ucSuchPanel.groupBox3.Text = "Datevsteuerschlüssel";
                this.tabPage1.Text = "Datevsteuerschlüssel";
            }
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base form release
        /// its own resources.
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

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (DatevschlüsselDialog));
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.cbBerichtigung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSchlNummer = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStSatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucSuchPanel = new FiBuModul.DatevschlüsselSuchPanel();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tcFormular.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(416, 472);
            this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
            // 
            // tsBearbeiten
            // 
            this.tsBearbeiten.ToolTipText = "Bearbeiten des ausgewählten Steuerschlüssels";
            // 
            // tsDrucken
            // 
            this.tsDrucken.ToolTipText = "Ausdrucken des ausgewählten Steuerschlüssels";
            // 
            // tsLöschen
            // 
            this.tsLöschen.ToolTipText = "Löschen des ausgewählten Steuerschlüssels";
            // 
            // tsNeu
            // 
            this.tsNeu.ToolTipText = "Erstellen eines neuen Steuerschlüssels";
            // 
            // tsSpeichern
            // 
            this.tsSpeichern.ToolTipText = "Speichert den ausgewählten Steuerschlüssel";
            // 
            // tsVerwerfen
            // 
            this.tsVerwerfen.ToolTipText = "Verwerfen aller Änderungen seit dem letzten Speichern";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(520, 472);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(312, 472);
            this.buOK.Size = new System.Drawing.Size(96, 25);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Erlöskonto";
            this.columnHeader1.Width = 72;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "MwSt.Konto";
            this.columnHeader2.Width = 72;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "MwSt NF Konto";
            this.columnHeader3.Width = 72;
            // 
            // tcFormular
            // 
            this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.tcFormular.Controls.Add(this.tabPage1);
            this.tcFormular.ControlGuid = new System.Guid("edb16fbd-da8f-4db2-a1e9-35033851426e");
            this.tcFormular.ItemSize = new System.Drawing.Size(72, 18);
            this.tcFormular.Location = new System.Drawing.Point(568, 51);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(432, 446);
            this.tcFormular.TabIndex = 1;
            // 
            // cbBerichtigung
            // 
            this.cbBerichtigung.AutoSize = true;
            this.cbBerichtigung.Location = new System.Drawing.Point(131, 118);
            this.cbBerichtigung.Name = "cbBerichtigung";
            this.cbBerichtigung.Size = new System.Drawing.Size(95, 19);
            this.cbBerichtigung.TabIndex = 8;
            this.cbBerichtigung.Text = "Berichtigung";
            this.cbBerichtigung.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 17);
            this.label2.TabIndex = 5;
            this.label2.Text = "Schlüsselnummer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSchlNummer
            // 
            this.cobSchlNummer.BackColor = System.Drawing.SystemColors.Window;
            this.cobSchlNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobSchlNummer.Location = new System.Drawing.Point(131, 16);
            this.cobSchlNummer.Name = "cobSchlNummer";
            this.cobSchlNummer.Size = new System.Drawing.Size(96, 23);
            this.cobSchlNummer.TabIndex = 0;
            this.cobSchlNummer.Leave += new System.EventHandler(this.cobSchlNummer_Leave);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cbBerichtigung);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cobSchlNummer);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cobStSatz);
            this.tabPage1.Controls.Add(this.tbBezeichnung);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(424, 420);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Datevsteuerschlüssel";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "Bezeichnung";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStSatz
            // 
            this.cobStSatz.BackColor = System.Drawing.SystemColors.Window;
            this.cobStSatz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobStSatz.IsReadOnly = false;
            this.cobStSatz.Location = new System.Drawing.Point(131, 80);
            this.cobStSatz.MaxLength = 5;
            this.cobStSatz.Name = "cobStSatz";
            this.cobStSatz.Size = new System.Drawing.Size(96, 23);
            this.cobStSatz.Sorted = true;
            this.cobStSatz.TabIndex = 2;
            this.cobStSatz.Leave += new System.EventHandler(this.cobStSatz_Leave);
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(131, 48);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(279, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(13, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 17);
            this.label4.TabIndex = 7;
            this.label4.Text = "Steuersatz";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.DisplayMax = 5000;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(560, 424);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 0;
            this.ucSuchPanel.TabStop = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // DatevschlüsselDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1000, 501);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcFormular);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DatevschlüsselDialog";
            this.Text = "Datevschlüssel";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(buErweitern, 0);
            this.Controls.SetChildIndex(buOK, 0);
            this.Controls.SetChildIndex(buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolStripBase, 0);
            tcFormular.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
