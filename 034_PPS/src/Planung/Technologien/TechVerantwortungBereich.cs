/*
 * Shows a list of responsibility areas (VerantwortungsBereich entries) for a technology and lets
 * the user add, edit and delete them through TechVerantwortungsBereichAddDialog. InitTechnologie
 * takes a collection by reference and builds one list row per entry, with the entry itself stored
 * in the row's Tag. The add, edit and delete handlers change that same collection or its entries,
 * raise VerantwortungsBereicheGeändert and then refresh the matching row. InitTechnologie must run
 * before any of these handlers fire, because they use the stored collection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls;
using PPS.Planung.Technologien.Verantwortungsbereich;

namespace PPS.Planung.Technologien
{
    /// <summary>
    /// Summary description for TechVerantwortungBereich.
    /// </summary>
    public class TechVerantwortungBereich : FenvitoUserControl, WindowsControlLibrary.IProtectableControl
    {
        private const int iconAbgeschlossen = 0;
        private const int iconNichtAbgeschlossen = 1;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private WindowsControlLibrary.FocusableGroupBox gbTätigkeiten;
        private WindowsControlLibrary.SpecialControls.EditableListView lvBereichszuweisung;
        private System.Windows.Forms.ImageList iconList;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ColumnHeader chTaetigkeit;
        private System.Windows.Forms.ColumnHeader chBearbeiter;

        /// <summary>
        /// Held by reference, so the add and delete handlers change the caller's collection
        /// directly; each row's Tag refers to one of its entries.
        /// </summary>
        private VerantwortungsBereichCollection verantBereiche;

        /// <summary>
        /// Backing delegate for VerantwortungsBereicheGeändert; it is invoked with null EventArgs,
        /// so handlers must not read the event arguments.
        /// </summary>
        private EventHandler bereicheGeändert;

        /// <summary>
        /// The explicit accessors only forward to bereicheGeändert, which the handlers check for
        /// null before invoking.
        /// </summary>
        public event EventHandler VerantwortungsBereicheGeändert
        {
            add
            {
                bereicheGeändert += value;
            }
            remove
            {
                bereicheGeändert -= value;
            }
        }

        /// <summary>
        /// The protection state lives entirely in the list view; this control keeps no flag of its
        /// own.
        /// </summary>
        public bool Protected
        {
            get { return lvBereichszuweisung.Protected; }
            set { this.lvBereichszuweisung.Protected = value; }
        }

        public TechVerantwortungBereich()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must come after InitializeComponent, because iconList and the list view are created
            // there.
            Init();
        }

        /// <summary> 
        /// Clean up any resources being used.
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechVerantwortungBereich));
            this.gbTätigkeiten = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBereichszuweisung = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.chTaetigkeit = new System.Windows.Forms.ColumnHeader();
            this.chBearbeiter = new System.Windows.Forms.ColumnHeader();
            this.iconList = new System.Windows.Forms.ImageList(this.components);
            this.gbTätigkeiten.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTätigkeiten
            // 
            this.gbTätigkeiten.Controls.Add(this.lvBereichszuweisung);
            this.gbTätigkeiten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTätigkeiten.ForeColor = System.Drawing.Color.Black;
            this.gbTätigkeiten.Location = new System.Drawing.Point(0, 0);
            this.gbTätigkeiten.Name = "gbTätigkeiten";
            this.gbTätigkeiten.Size = new System.Drawing.Size(584, 216);
            this.gbTätigkeiten.TabIndex = 0;
            this.gbTätigkeiten.TabStop = false;
            // 
            // lvBereichszuweisung
            // 
            this.lvBereichszuweisung.AllowColumnReorder = true;
            this.lvBereichszuweisung.BackColor = System.Drawing.SystemColors.Window;
            this.lvBereichszuweisung.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStatus,
            this.chTaetigkeit,
            this.chBearbeiter});
            this.lvBereichszuweisung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBereichszuweisung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBereichszuweisung.FullRowSelect = true;
            this.lvBereichszuweisung.GridLines = true;
            this.lvBereichszuweisung.HideSelection = false;
            this.lvBereichszuweisung.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
            this.lvBereichszuweisung.Location = new System.Drawing.Point(3, 17);
            this.lvBereichszuweisung.MultiSelect = true;
            this.lvBereichszuweisung.Name = "lvBereichszuweisung";
            this.lvBereichszuweisung.Protected = false;
            this.lvBereichszuweisung.Size = new System.Drawing.Size(578, 196);
            this.lvBereichszuweisung.TabIndex = 0;
            this.lvBereichszuweisung.UseCompatibleStateImageBehavior = false;
            this.lvBereichszuweisung.View = System.Windows.Forms.View.Details;
            this.lvBereichszuweisung.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBereichszuweisung_ItemLöschen);
            this.lvBereichszuweisung.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBereichszuweisung_ItemHinzufügen);
            this.lvBereichszuweisung.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvBereichszuweisung_ItemBearbeiten);
            // 
            // chStatus
            // 
            this.chStatus.Text = "Status";
            this.chStatus.Width = 59;
            // 
            // chTaetigkeit
            // 
            this.chTaetigkeit.Text = "Tätigkeit";
            this.chTaetigkeit.Width = 205;
            // 
            // chBearbeiter
            // 
            this.chBearbeiter.Text = "Bearbeiter / Bereich";
            this.chBearbeiter.Width = 150;
            // 
            // iconList
            // 
            this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
            this.iconList.TransparentColor = System.Drawing.Color.Transparent;
            this.iconList.Images.SetKeyName(0, "config_V17.ico");
            this.iconList.Images.SetKeyName(1, "config_real_71.ico");
            // 
            // TechVerantwortungBereich
            // 
            this.Controls.Add(this.gbTätigkeiten);
            this.Name = "TechVerantwortungBereich";
            this.Size = new System.Drawing.Size(584, 216);
            this.gbTätigkeiten.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Rebuilds the rows from the given collection and keeps it for later edits; until this is
        /// called, verantBereiche is null and adding or deleting would fail.
        /// </summary>
        public void InitTechnologie(VerantwortungsBereichCollection verantBereiche)
        {
            this.verantBereiche = verantBereiche;
            this.lvBereichszuweisung.Empty();
            foreach (VerantwortungsBereich vb in this.verantBereiche)
            {
                InsertListViewItem(vb);
            }
        }

        private void Init()
        {
            this.lvBereichszuweisung.SmallImageList = this.iconList;
        }

        /// <summary>
        /// Raised by the list view for the add action; opens the dialog for a new entry and changes
        /// nothing unless it closes with OK.
        /// </summary>
        private void lvBereichszuweisung_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Passing null makes the dialog start without an existing entry; the result is read
            // from VerantwortBereich afterwards.
            TechVerantwortungsBereichAddDialog dlg = new TechVerantwortungsBereichAddDialog(null);

            dlg.ShowDialog();

            if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                VerantwortungsBereich vb = dlg.VerantwortBereich;

                // The entry is added to the collection and listeners are notified before its row
                // appears in the list.
                this.verantBereiche.Add(vb);

                if (bereicheGeändert != null)
                {
                    bereicheGeändert(this, null);
                }

                this.InsertListViewItem(vb);
            }

            // The dialog is disposed whether or not it returned OK.
            dlg.Dispose();
        }

        private void lvBereichszuweisung_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // With nothing selected nothing happens; with several rows selected only the first one
            // is edited.
            if (this.lvBereichszuweisung.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem lvi = this.lvBereichszuweisung.SelectedItems[0];
                // The dialog gets the very object stored in the row, so its Modified flag is read
                // on that same instance afterwards.
                VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;
            
                TechVerantwortungsBereichAddDialog dlg = new TechVerantwortungsBereichAddDialog(vb);

                dlg.ShowDialog(this.ParentForm);

                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // OK without any change neither notifies listeners nor repaints the row.
                    if (vb.Modified)
                    {
                        if (bereicheGeändert != null)
                        {
                            bereicheGeändert(this, null);
                        }
                    
                        this.UpdateListViewItem(lvi);
                    }
                }

                dlg.Dispose();
            }
        }

        private void lvBereichszuweisung_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // Only the first selected row is deleted, even though the list allows multi-selection.
            if (this.lvBereichszuweisung.SelectedItems.Count > 0)
            {
                //aus der Collection entfernen
                System.Windows.Forms.ListViewItem lvi = this.lvBereichszuweisung.SelectedItems[0];
                VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;

                // Entries not yet stored leave the collection completely, while stored ones stay
                // in it with NotedDelete set, so the collection still holds them after their row
                // is gone.
                if (vb.IsNew)
                {
                    this.verantBereiche.Remove(vb);
                }
                else
                {
                    vb.NotedDelete = true;
                }

                if (bereicheGeändert != null)
                {
                    bereicheGeändert(this, null);
                }

                lvi.Remove();
            }
        }

        /// <summary>
        /// Builds a new row from the entry and appends it inside BeginUpdate/EndUpdate.
        /// </summary>
        public void InsertListViewItem(VerantwortungsBereich vb)
        {
            // The empty string array sized to the column count creates one subitem per column, so
            // the subitems can be indexed by chTaetigkeit.Index and chBearbeiter.Index; these are
            // collection indexes and are not changed by user column reordering.
            System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem(new string[this.lvBereichszuweisung.Columns.Count]);

            lvi.SubItems[this.chTaetigkeit.Index].Text = vb.Tätigkeit;
            //Image(Status)
            if (vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
            {
                // Image 0 of iconList marks Abgeschlossen and image 1 marks every other status;
                // this works because Init set iconList as SmallImageList.
                lvi.ImageIndex = 0;
            }
            else
            {
                lvi.ImageIndex = 1;
            }

            // Both names are shown as "VollName / bezeichnung" through Translate, a single one is
            // shown alone, and with neither the cell stays empty.
            if (vb.Bearbeiter != null && vb.UnternehmensBereich != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} / {1}", vb.Bearbeiter.VollName, vb.UnternehmensBereich.bezeichnung);
            }
            else if (vb.Bearbeiter != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
            }
            else if (vb.UnternehmensBereich != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = vb.UnternehmensBereich.bezeichnung;
            }

            // The Tag is how the edit and delete handlers find the entry behind a selected row.
            lvi.Tag = vb;
            this.lvBereichszuweisung.BeginUpdate();
            this.lvBereichszuweisung.Items.Add(lvi);
            this.lvBereichszuweisung.EndUpdate();
        }

        /// <summary>
        /// Rewrites an existing row from the entry in its Tag, using the same rules as
        /// InsertListViewItem.
        /// </summary>
        public void UpdateListViewItem(System.Windows.Forms.ListViewItem lvi)
        {
            VerantwortungsBereich vb = (VerantwortungsBereich)lvi.Tag;

            this.lvBereichszuweisung.BeginUpdate();

            lvi.SubItems[this.chTaetigkeit.Index].Text = vb.Tätigkeit;
            //Image(Status)
            if (vb.Status == StatusVerantwortungsBereich.Abgeschlossen)
            {
                lvi.ImageIndex = 0;
            }
            else
            {
                lvi.ImageIndex = 1;
            }

            if (vb.Bearbeiter != null && vb.UnternehmensBereich != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("{0} / {1}", vb.Bearbeiter.VollName, vb.UnternehmensBereich.bezeichnung);
            }
            else if (vb.Bearbeiter != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = vb.Bearbeiter.VollName;
            }
            else if (vb.UnternehmensBereich != null)
            {
                lvi.SubItems[this.chBearbeiter.Index].Text = vb.UnternehmensBereich.bezeichnung;
            }
            else
            {
                // Unlike a fresh row, an existing row may still show an earlier name, so the cell
                // is cleared explicitly when both are missing.
                lvi.SubItems[this.chBearbeiter.Index].Text = string.Empty;
            }

            this.lvBereichszuweisung.EndUpdate();
        }
    }
}
