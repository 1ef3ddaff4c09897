/*
 * A WinForms user control that lists the first-level resources of one Arbeitsgang's Eigenleistung
 * in a tree list view. It lets the user add, edit and remove them through AGRessourcenDialog, and
 * shows the selected entry's rich-text Kurztext. Init must run with a non-null Arbeitsgang before
 * the list and combo box handlers do anything, since they read the arbeitsgang field; after every
 * change to the list, FillRessourcenView rebuilds the whole view. Sub-resources of expandable
 * entries are loaded only when their node is expanded. The cost source combo box writes
 * WerteAusStamm back to the Arbeitsgang and can trigger a cost sync with master data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Ressourcen.Hilfsklassen;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Planung.Arbeitsgänge
{
    /// <summary>
    /// Unterkomponente des AgRessourcenControl
    /// </summary>
    public class RessourcenControl : UserControl
    {
        #region Felder
        private ZephirEinrichtung aktEinrichtung;
        private Arbeitsgang arbeitsgang;
        /// <summary>
        /// True while the constructor or Init selects a combo box entry in code, so
        /// cobKostenHerkunft_SelectedIndexChanged ignores those selections instead of changing
        /// WerteAusStamm or asking the user about a cost sync.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set to true by the add, edit and delete handlers and never reset in this class. The add
        /// handler sets it before each dialog opens, so it is true even when that dialog is
        /// cancelled.
        /// </summary>
        public bool isModified;

        //aktuelle Herkunft,uebergeben an den dialog
        public int herkunft;
        #endregion Felder

        #region Properties
        /// <summary>
        /// Write-only. False protects the tree view and the combo box, and makes the add, edit and
        /// delete handlers return without acting; the Kurztext box is not touched here.
        /// </summary>
        public bool EditMode
        {
            set
            {
                editMode = value;
                this.tlvRessourcen.Protected = !editMode;
                cobKostenHerkunft.Protected = !editMode;
            }
        }

        public ComboBox KostenHerkunft
        {
            get
            {
                return cobKostenHerkunft;
            }
        }
        #endregion Properties


        /// <summary>
        /// Protects all three input controls, including the Kurztext box, but leaves editMode as it
        /// is.
        /// </summary>
        public void SetReadOnly()
        {
            cobKostenHerkunft.Protected = true;
            tlvRessourcen.Protected = true;
            rtbResKurztext.Protected = true;
        }


        /// <summary>
        /// Initialisiert das Control.
        /// </summary>
        /// <param name="arbeitsgang">Der Arbeitsgang, mit dem navigiert werden soll, bzw. null,
        /// wenn kein aktuellen eingestellt werden soll.</param>
        public void Init(Arbeitsgang arbeitsgang)
        {
            // The view is cleared before the null check, so a null argument leaves an empty list
            // while the previously stored arbeitsgang field stays set.
            this.tlvRessourcen.Empty();
            if (arbeitsgang == null)
            {
                return;
            }

            isLoading = true;

            this.arbeitsgang = arbeitsgang;

            // FireDirtyOn is switched off around the selection in code so that loading the stored
            // WerteAusStamm value does not count as a user change; afterwards the previous setting
            // is restored rather than forced to true.
            bool fireDirtyOn = this.cobKostenHerkunft.FireDirtyOn;
            this.cobKostenHerkunft.FireDirtyOn = false;
            cobKostenHerkunft.SelectedItem = this.arbeitsgang.WerteAusStamm ? AgWerteAus.AusStamm : AgWerteAus.Fix;
            this.cobKostenHerkunft.FireDirtyOn = fireDirtyOn;
            FillRessourcenView();
            // The Kurztext box is protected again on every load; it only displays the selected
            // resource's text.
            rtbResKurztext.Protected = true;
            isLoading = false;
        }

        /// <summary>
        /// Defaults to true, so a new control allows editing until EditMode is set to false.
        /// </summary>
        private bool editMode = true;


        public RessourcenControl()
        {
            // Selecting AusStamm below raises SelectedIndexChanged before any arbeitsgang exists;
            // with isLoading set, the handler skips its body instead of dereferencing the null
            // field.
            isLoading = true;
            InitializeComponent();
            aktEinrichtung = ZephirEinrichtung.GetEinrichtung();

            cobKostenHerkunft.Items.AddRange(AgWerteAus.GetValues());
            cobKostenHerkunft.SelectedItem = AgWerteAus.AusStamm;
            isLoading = false;
        }


        /// <summary>
        /// Füllt den Ressourcenview
        /// und muss immer dann aufgerufen werden, wenn die Ressourcenliste geändert wird!
        /// </summary>
        private void FillRessourcenView()
        {
            // Rebuilds the list from arbeitsgang.Eigenleistung.Ressourcen in collection order.
            // Positions are display numbers assigned by index, not stored values; for example,
            // three resources get 10, 20 and 30.
            tlvRessourcen.Empty();
            TreeListViewItem newItem;
            int position = 10;
            foreach (EigenleistungRessourcen ressource in arbeitsgang.Eigenleistung.Ressourcen)
            {
                // Starting with one empty string per column guarantees that every SubItems index
                // used below exists.
                newItem = new TreeListViewItem(new string[tlvRessourcen.Columns.Count], false);

                if (ressource.Ressource is IExpandable)
                {
                    // An empty placeholder child makes the node show an expand marker. When the
                    // node is expanded, BeforeExpand replaces the placeholder with the real
                    // referenced objects.
                    newItem.Items.Add("");
                }

                newItem.SubItems[chDummy.Index].Text = Sprachtools.Translate("Struktur");
                newItem.SubItems[chPosition.Index].Text = position.ToString();

                newItem.SubItems[chNummer.Index].Text = ressource.Ressource.Nummer;
                newItem.SubItems[chBezeichnung.Index].Text = ressource.Ressource.Bezeichnung;
                newItem.SubItems[chTyp.Index].Text = ressource.Ressource.StrukturTyp.ToString();
                newItem.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(ressource.KostenFix);
                newItem.SubItems[chTerminieren.Index].Text = ressource.BeimTerminierenBerücksichtigen ? Sprachtools.S_Ja : Sprachtools.S_Nein;

                // A Werkbereich is shown only for these four structure types, and only when both
                // Werkbereich and its Bereich are non-null; every other case gets an empty cell.
                if (ressource.Ressource.StrukturTyp == StrukturTyp.Arbeitsgang ||
                    ressource.Ressource.StrukturTyp == StrukturTyp.Arbeitskraft ||
                    ressource.Ressource.StrukturTyp == StrukturTyp.Maschine ||
                    ressource.Ressource.StrukturTyp == StrukturTyp.Werkzeuge)
                {
                    if (ressource.Ressource.Werkbereich != null && ressource.Ressource.Werkbereich.Bereich != null)
                        newItem.SubItems[chWerkbereich.Index].Text = ressource.Ressource.Werkbereich.Bereich.Bezeichnung;
                    else
                        newItem.SubItems[chWerkbereich.Index].Text = "";
                }
                else
                {
                    newItem.SubItems[chWerkbereich.Index].Text = "";
                }

                // The TA column shows KostenTAmin only for an Einrichter and "-" otherwise.
                if (ressource.Einrichter)
                {
                    newItem.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(ressource.KostenTAmin);
                }
                else
                {
                    newItem.SubItems[chKostenTA.Index].Text = "-";
                }

                // The TS column shows KostenTSminLohn for a Bearbeiter that is a human resource
                // and KostenTSminMasch for any other Bearbeiter. A resource that is not a
                // Bearbeiter gets "-".
                if (ressource.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(ressource.Ressource.StrukturTyp))
                {
                    newItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(ressource.KostenTSminLohn);
                }
                else if (ressource.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(ressource.Ressource.StrukturTyp))
                {
                    newItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(ressource.KostenTSminMasch);
                }
                else
                {
                    newItem.SubItems[chKostenTS.Index].Text = "-";
                }
                // First-level items carry their EigenleistungRessourcen in Tag. The edit, delete,
                // Kurztext and expand handlers use the Tag type to tell these items apart from
                // sub-items.
                newItem.Tag = ressource;

                tlvRessourcen.Items.Add(newItem);
                position += 10;
            }

            this.tlvRessourcen.SortBy(this.chPosition.Index, true);
        }

        /// <summary>
        /// Fügt die Referenzierten Ressourcen unter der gegebenen ParentRessource ein.
        /// </summary>
        /// <param name="tlviParent">Referenzierende Ressource</param>
        private void UnterRessourcenEinfügen(TreeListViewItem tlviParent, EigenleistungRessourcen elr)
        {
            // The children, including the placeholder, are cleared and reloaded every time the
            // node expands, so each expansion reflects the current referenced objects. Sortable is
            // set to false so the children keep their load order.
            tlviParent.Items.Clear();
            tlviParent.Items.Sortable = false;
            TreeListViewItem newItem;
            int position = 10;
            foreach (IRessourcenInterface referenz in ((IExpandable)elr.Ressource).ReferenzierteObjekteLaden())
            {
                newItem = new TreeListViewItem(new string[tlvRessourcen.Columns.Count], false);

                newItem.SubItems[chDummy.Index].Text = Sprachtools.Translate("Struktur");
                // Sub-item positions combine the parent's position with the child's own counter;
                // for example, the second child of parent "20" gets "20-20".
                newItem.SubItems[chPosition.Index].Text = String.Format("{0}-{1}", tlviParent.SubItems[chPosition.Index].Text, position.ToString());
                newItem.SubItems[chNummer.Index].Text = referenz.Nummer;
                newItem.SubItems[chBezeichnung.Index].Text = referenz.Bezeichnung;
                newItem.SubItems[chTyp.Index].Text = referenz.StrukturTyp.ToString();
                newItem.SubItems[chKostenFix.Index].Text = Format.NKSMinAnzeige(referenz.Kostenobjekt.KostenFix);
                // The Einrichter and Bearbeiter flags and the human-resource test come from the
                // parent elr, not from the referenced object. Here the TA column shows
                // Kostenobjekt.KostenTS, and the TS column shows KostenTPLohn or KostenTPMasch.
                if (elr.Einrichter)
                {
                    newItem.SubItems[chKostenTA.Index].Text = Format.NKSMinAnzeige(referenz.Kostenobjekt.KostenTS);
                }
                else
                {
                    newItem.SubItems[chKostenTA.Index].Text = "-";
                }
                if (elr.Bearbeiter && RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    newItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(referenz.Kostenobjekt.KostenTPLohn);
                }
                else if (elr.Bearbeiter && !RessourcenHilfsklasse.IsHumanRessource(elr.Ressource.StrukturTyp))
                {
                    newItem.SubItems[chKostenTS.Index].Text = Format.NKSMinAnzeige(referenz.Kostenobjekt.KostenTPMasch);
                }
                else
                {
                    newItem.SubItems[chKostenTS.Index].Text = "-";
                }
                // Tag holds an IRessourcenInterface rather than an EigenleistungRessourcen, so the
                // edit, delete and Kurztext handlers ignore these sub-items.
                newItem.Tag = referenz;

                tlviParent.Items.Add(newItem);
                position += 10;
            }
        }

        #region Zugriff auf gespeicherte Tabelleneigenschaften
        /// <summary>
        /// Lädt die gespeicherte Sortierspalte
        /// </summary>
        public bool Load_CustomSortColumn(DB_Connection DBConn)
        {
            return this.tlvRessourcen.Load_CustomSortColumn(DBConn);
        }
        

        public void SaveListViewColumns()
        {
            tlvRessourcen.SaveListViewColumns();
        }

        #endregion Zugriff auf gespeicherte Tabelleneigenschaften

        #region EventHandler

        private void tlvRessourcen_ItemActivate(object sender, EventArgs e)
        {
            // Only the first selected item is edited, even when several are selected.
            if (tlvRessourcen.SelectedItems.Count > 0)
            {
                tlvRessourcen_ItemBearbeiten(sender, new ListViewEditEventArgs(tlvRessourcen.SelectedItems[0]));
            }
        }

        private void tlvRessourcen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (editMode)
            {
                // The loop opens a fresh dialog for a new EigenleistungRessourcen after every OK,
                // so the user can add several resources in a row; any other result ends the loop.
                // The view is rebuilt after each dialog, including the last one that ended the
                // loop.
                tlvRessourcen.CollapseAll();
                DialogResult result = DialogResult.OK;
                AGRessourcenDialog dialog;

                while (result == DialogResult.OK)
                {
                    isModified = true;
                    // This handler does not add the new object to the Eigenleistung itself; it
                    // only rebuilds the view from the Eigenleistung afterwards.
                    using (dialog = new AGRessourcenDialog(new EigenleistungRessourcen(arbeitsgang, arbeitsgang.Eigenleistung.EigenleistungID), arbeitsgang, true, herkunft))
                        result = dialog.ShowDialog(this.FindForm());
                    FillRessourcenView();
                }
            }
        }

        private void tlvRessourcen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Only first-level items can be edited. The view is rebuilt and isModified is set only
            // when the dialog returns OK.
            if (editMode && (e.Item.Tag is EigenleistungRessourcen))
            {
                EigenleistungRessourcen elr = (EigenleistungRessourcen)e.Item.Tag;
                if (elr != null)
                {
                    tlvRessourcen.CollapseAll();
                    using (AGRessourcenDialog dialog = new AGRessourcenDialog(elr, arbeitsgang, false, this.herkunft))
                    {
                        if (dialog.ShowDialog(this.FindForm()) == DialogResult.OK)
                        {
                            isModified = true;
                            FillRessourcenView();
                        }
                    }
                }
            }
        }

        private void tlvRessourcen_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (editMode)
            {
                // Only first-level items are collected. A selection made up only of sub-items
                // produces a notification and no deletion. A mixed selection removes its
                // first-level items without mentioning the skipped sub-items.
                List<EigenleistungRessourcen> removeList = new List<EigenleistungRessourcen>();

                foreach (TreeListViewItem item in tlvRessourcen.SelectedItems)
                {
                    if (item.Tag is EigenleistungRessourcen)
                        removeList.Add((EigenleistungRessourcen)item.Tag);
                }
                if (removeList.Count == 0 && tlvRessourcen.SelectedItems.Count > 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Es können nur die Ressourcen aus der ersten Ebene entfernt werden!" +
                                                "\n Löschen Sie diese bitte in der zugehörigen Ressource!"));
                    return;
                }

                if (removeList.Count > 0)
                {
                    // The confirmation wording switches between singular and plural by the number
                    // of collected items; answering No leaves the list unchanged.
                    if (MessageBox.Show(this, removeList.Count > 1 ? Sprachtools.Translate("Sollen diese Ressourcen wirklich entfernt werden?") :
                        Sprachtools.Translate("Soll diese Ressource wirklich entfernt werden?"),
                            Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                    foreach (EigenleistungRessourcen elr in removeList)
                    {
                        if (elr != null)
                            arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(elr);
                    }
                    isModified = true;

                    FillRessourcenView();
                }
                else if (tlvRessourcen.SelectedItems.Count > 0)
                {
                    ZephirEvents.Notification(Sprachtools.Translate("Es können nur die Ressourcen aus der ersten Ebene entfernt werden.\r\n" +
                                                " Löschen Sie diese bitte in der zugehörigen Ressource."));
                }
            }
        }

        private void tlvRessourcen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Kurztext shows only the first selected item and only if it is a first-level
            // item; otherwise the box is cleared. KurzText is assigned to Rtf, so it has to be
            // valid RTF, or RichTextBox throws an ArgumentException.
            if (tlvRessourcen.SelectedItems.Count > 0 && tlvRessourcen.SelectedItems[0].Tag is EigenleistungRessourcen)
            {
                EigenleistungRessourcen elr = tlvRessourcen.SelectedItems[0].Tag as EigenleistungRessourcen;
                if (elr != null)
                {
                    rtbResKurztext.Rtf = elr.KurzText;
                }
                else
                {
                    rtbResKurztext.Empty();
                }
            }
            else
            {
                rtbResKurztext.Empty();
            }
        }

        private void tlvRessourcen_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            TreeListViewItem item = e.Item;
            // Only first-level items with an IExpandable resource load children; other items
            // expand with whatever children they already have.
            if (item.Tag != null && item.Tag is EigenleistungRessourcen)
            {
                EigenleistungRessourcen elr = item.Tag as EigenleistungRessourcen;
                if (elr.Ressource is IExpandable)
                    UnterRessourcenEinfügen(item, elr);
            }
        }

        /// <summary>
        /// Fix only clears WerteAusStamm. AusStamm sets it to true immediately, and the question
        /// only decides whether costs are synced and the view rebuilt; answering No keeps
        /// WerteAusStamm true. isModified is not set by this handler.
        /// </summary>
        private void cobKostenHerkunft_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading)
            {
                if ((cobKostenHerkunft.SelectedItem as AgWerteAus) == AgWerteAus.Fix)
                {
                    arbeitsgang.WerteAusStamm = false;
                }
                else if ((cobKostenHerkunft.SelectedItem as AgWerteAus) == AgWerteAus.AusStamm)
                {
                    arbeitsgang.WerteAusStamm = true;
                    if (DialogResult.Yes == MessageBox.Show(this, Sprachtools.Translate("Wollen Sie wirklich einen Abgleich der Kosten mit den Stammdaten durchführen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        arbeitsgang.UpdateKostenEigenleistungRessourcen();
                        FillRessourcenView();
                    }
                }
            }
        }
		#endregion EventHandler

		#region Komponenten-Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.tlvRessourcen = new WindowsControlLibrary.SpecialControls.EditablePPSComponentTreeView();
            this.chDummy = new System.Windows.Forms.ColumnHeader();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chKostenTA = new System.Windows.Forms.ColumnHeader();
            this.chKostenTS = new System.Windows.Forms.ColumnHeader();
            this.chKostenFix = new System.Windows.Forms.ColumnHeader();
            this.chTerminieren = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobKostenHerkunft = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rtbResKurztext = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.chWerkbereich = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlvRessourcen
            // 
            this.tlvRessourcen.AllowColumnReorder = true;
            this.tlvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvRessourcen.CollapseOnDblClick = true;
            this.tlvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDummy,
            this.chPosition,
            this.chTyp,
            this.chNummer,
            this.chBezeichnung,
            this.chKostenTA,
            this.chKostenTS,
            this.chKostenFix,
            this.chTerminieren,
            this.chWerkbereich});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.tlvRessourcen.Comparer = treeListViewItemCollectionComparer1;
            this.tlvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvRessourcen.GridLines = true;
            this.tlvRessourcen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvRessourcen.HideSelection = false;
            this.tlvRessourcen.IsSortable = false;
            this.tlvRessourcen.Location = new System.Drawing.Point(0, 0);
            this.tlvRessourcen.MultiSelect = true;
            this.tlvRessourcen.Name = "tlvRessourcen";
            this.tlvRessourcen.NeuItemActivated = true;
            this.tlvRessourcen.Protected = false;
            this.tlvRessourcen.Size = new System.Drawing.Size(616, 120);
            this.tlvRessourcen.SucheErmöglichen = false;
            this.tlvRessourcen.TabIndex = 3;
            this.tlvRessourcen.UseCompatibleStateImageBehavior = false;
            this.tlvRessourcen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.tlvRessourcen_ItemLöschen);
            this.tlvRessourcen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.tlvRessourcen_ItemHinzufügen);
            this.tlvRessourcen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.tlvRessourcen_ItemBearbeiten);
            this.tlvRessourcen.BeforeExpand += new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewCancelEventHandler(this.tlvRessourcen_BeforeExpand);
            this.tlvRessourcen.ItemActivate += new System.EventHandler(this.tlvRessourcen_ItemActivate);
            this.tlvRessourcen.SelectedIndexChanged += new System.EventHandler(this.tlvRessourcen_SelectedIndexChanged);
            // 
            // chDummy
            // 
            this.chDummy.Tag = "Struktur";
            this.chDummy.Text = "";
            this.chDummy.Width = 45;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 75;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            this.chTyp.Width = 65;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 91;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 94;
            // 
            // chKostenTA
            // 
            this.chKostenTA.Text = "Kosten TS/min";
            this.chKostenTA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenTA.Width = 92;
            // 
            // chKostenTS
            // 
            this.chKostenTS.Text = "Kosten TP/min";
            this.chKostenTS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenTS.Width = 93;
            // 
            // chKostenFix
            // 
            this.chKostenFix.Text = "fixe Kosten";
            this.chKostenFix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostenFix.Width = 69;
            // 
            // chTerminieren
            // 
            this.chTerminieren.Text = "Term.";
            this.chTerminieren.Width = 50;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.cobKostenHerkunft);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(616, 32);
            this.panel1.TabIndex = 24;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 24);
            this.label6.TabIndex = 22;
            this.label6.Text = "Werte benutzen ";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobKostenHerkunft
            // 
            this.cobKostenHerkunft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKostenHerkunft.Location = new System.Drawing.Point(104, 0);
            this.cobKostenHerkunft.Name = "cobKostenHerkunft";
            this.cobKostenHerkunft.Size = new System.Drawing.Size(304, 21);
            this.cobKostenHerkunft.TabIndex = 21;
            this.cobKostenHerkunft.SelectedIndexChanged += new System.EventHandler(this.cobKostenHerkunft_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tlvRessourcen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 32);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(616, 120);
            this.panel2.TabIndex = 25;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rtbResKurztext);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 152);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(616, 208);
            this.groupBox3.TabIndex = 27;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Kurztext";
            // 
            // rtbResKurztext
            // 
            this.rtbResKurztext.AcceptsTab = true;
            this.rtbResKurztext.BackColor = System.Drawing.Color.Beige;
            this.rtbResKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbResKurztext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbResKurztext.HideSelection = false;
            this.rtbResKurztext.IsBeschreibung = true;
            this.rtbResKurztext.Location = new System.Drawing.Point(3, 16);
            this.rtbResKurztext.Name = "rtbResKurztext";
            this.rtbResKurztext.Protected = true;
            this.rtbResKurztext.ReadOnly = true;
            this.rtbResKurztext.Size = new System.Drawing.Size(610, 189);
            this.rtbResKurztext.TabIndex = 0;
            this.rtbResKurztext.TabStop = false;
            this.rtbResKurztext.Text = "";
            // 
            // chWerkbereich
            // 
            this.chWerkbereich.Text = "Werkbereich";
            // 
            // RessourcenControl
            // 
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "RessourcenControl";
            this.Size = new System.Drawing.Size(616, 360);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Reports only the tree view's own change state; isModified and the combo box are not part
        /// of the result.
        /// </summary>
        public bool IsChangedByUser()
        {
            return tlvRessourcen.IsChangedByUser();
        }

        /// <summary>
        /// Disposes the designer component container; the base call disposes the child controls
        /// added in InitializeComponent.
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

        #region Komponenten- Designervariablen

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each row puts the translated text "Struktur" in this column.
        /// </summary>
        private ColumnHeader chDummy;
        private ColumnHeader chPosition;
        private ColumnHeader chTyp;
        private ColumnHeader chNummer;
        private ColumnHeader chBezeichnung;
        private ColumnHeader chKostenTA;
        private ColumnHeader chKostenTS;
        private ColumnHeader chTerminieren;
        private ColumnHeader chKostenFix;
        private EditablePPSComponentTreeView tlvRessourcen;
        private Panel panel1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobKostenHerkunft;
        private Panel panel2;
        private GroupBox groupBox3;
        private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbResKurztext;
        private ColumnHeader chWerkbereich;
        #endregion Komponenten- Designervariablen
    }
}
