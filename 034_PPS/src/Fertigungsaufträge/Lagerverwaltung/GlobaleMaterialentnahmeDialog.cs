/*
 * Shows the work steps of a production order in a checkable two-level tree, each with its material
 * and assembly sub-positions and a computed withdrawal quantity, and returns the checked
 * sub-positions when the dialog closes with OK. Both data constructors pass work steps to
 * Itemfüllen, which builds rows in comparer order and computes quantities from the three option
 * checkboxes. Toggling any of those checkboxes clears the tree and rebuilds it from Bezugstyp. The
 * ItemChecked handler keeps parent and child check states consistent. OnClosing then copies the
 * checked child positions into MaterialPositionen.
 */
namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
    using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Interfaces;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.SpecialControls.TreeListView;
    using WindowsControlLibrary.ZephirEinrichtung;
    
    /// <summary>
    /// Summary description for GlobaleMaterialentnahmeDialog.
    /// </summary>
    public class GlobaleMaterialentnahmeDialog : ZephirDialog
    {
        /// <summary>
        /// Re-entrancy guard for tlvPositionen_ItemChecked: the handler sets Checked on rows
        /// itself, which raises ItemChecked again, and while this is false those nested events are
        /// ignored.
        /// </summary>
        private bool tlvPositionen_ItemChecked_Active = true;
        /// <summary>
        /// Numeric format built in Itemfüllen as "n" plus the configured decimal places, e.g. 3
        /// places gives "n3".
        /// </summary>
        private string format;
        /// <summary>
        /// Snapshots of the three option checkboxes, taken each time Itemfüllen gets past its type
        /// check and exposed through the read-only properties below.
        /// </summary>
        private bool sollist;
        private bool bde;
        private bool entnommene;
        /// <summary>
        /// Filled only in OnClosing; it stays empty unless the dialog closes with OK.
        /// </summary>
        private List<FertigungsauftragPosition> materialPositionen = new List<FertigungsauftragPosition>();
        /// <summary>
        /// Holds either the whole Fertigungsauftrag or a single work step position;
        /// cbAbgleich_CheckedChanged checks its runtime type to rebuild the tree the same way the
        /// constructor built it.
        /// </summary>
        private object Bezugstyp;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox;
        private Label label1;
        private TreeListView tlvPositionen;
        private ColumnHeader chTree;
        private ColumnHeader chPos;
        private ColumnHeader chArtikelnr;
        private ColumnHeader chBez1;
        private ColumnHeader chEntnahmemenge;
        private ImageList imageList1;
        private ColumnHeader chEntnommen;
        private ZephirCheckBox cbBdeBerücksichtigen;
        private ZephirCheckBox cbSollIstAbgleich;
        private ZephirCheckBox cbEntnommeneMenge;

        public GlobaleMaterialentnahmeDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes every direct sub-position of the main position to Itemfüllen, which skips any
        /// that are not work steps. The ItemChecked handler is attached only after filling, so the
        /// check states set while building trigger no cascade.
        /// </summary>
        public GlobaleMaterialentnahmeDialog(Fertigungsauftrag fa)
            : this()
        {
            this.Bezugstyp = fa;
            foreach (FertigungsauftragPosition fap in fa.HauptPosition.UnterPositionen)
            {
                this.Itemfüllen(fap);
            }
            this.tlvPositionen.ItemChecked += new ItemCheckedEventHandler(this.tlvPositionen_ItemChecked);
            this.tlvPositionen.ExpandAll();
        }

        /// <summary>
        /// Builds the tree for one work step only; if it is not of type Arbeitsgang, the tree stays
        /// empty.
        /// </summary>
        public GlobaleMaterialentnahmeDialog(FertigungsauftragPosition fapAG)
            : this()
        {
            this.Bezugstyp = fapAG;
            this.Itemfüllen(fapAG);
            this.tlvPositionen.ItemChecked += new ItemCheckedEventHandler(this.tlvPositionen_ItemChecked);
            this.tlvPositionen.ExpandAll();
        }

        /// <summary>
        /// Top-level rows (Parent == null) are work steps and child rows are materials or
        /// assemblies. Checking a work step checks exactly the children whose quantity is above 0
        /// and keeps the parent checked only if at least one child qualifies. For example, children
        /// with 0 and 2.5 leave the first unchecked and the second and the parent checked. A child
        /// with quantity 0 or less cannot be checked. Unchecking a parent unchecks all its
        /// children, while unchecking a child leaves its parent unchanged.
        /// </summary>
        private void tlvPositionen_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.tlvPositionen_ItemChecked_Active)
            {
                this.tlvPositionen_ItemChecked_Active = false;
                if (e.Item.Checked)
                {
                    if (((TreeListViewItem)e.Item).Parent == null)
                    {
                        bool f = false;
                        foreach (TreeListViewItem tlvi in ((TreeListViewItem)e.Item).Items)
                        {
                            // The child's quantity is read from the WertEinheit that Itemfüllen
                            // stored in the Tag of the quantity cell.
                            tlvi.Checked = ((WertEinheit)tlvi.SubItems[this.chEntnahmemenge.Index].Tag).Wert > 0;
                            f |= tlvi.Checked;
                        }
                        e.Item.Checked = f;
                    }
                    else
                    {
                        if (((WertEinheit)e.Item.SubItems[this.chEntnahmemenge.Index].Tag).Wert <= 0)
                        {
                            e.Item.Checked = false;
                        }
                    }
                }
                else
                {
                    if (((TreeListViewItem)e.Item).Parent == null)
                    {
                        foreach (TreeListViewItem tlvi in ((TreeListViewItem)e.Item).Items)
                        {
                            tlvi.Checked = false;
                        }
                    }
                }
                // Restored only after all cascaded Checked changes are done, so this handler
                // processes only the outermost event.
                this.tlvPositionen_ItemChecked_Active = true;
            }
        }

        /// <summary>
        /// Shared by all three option checkboxes. It discards the whole tree, including any check
        /// states the user set by hand, and recomputes every quantity with the new option values.
        /// </summary>
        private void cbAbgleich_CheckedChanged(object sender, EventArgs e)
        {
            this.tlvPositionen.Items.Clear();
            if (this.Bezugstyp is Fertigungsauftrag)
            {
                foreach (FertigungsauftragPosition fap in ((Fertigungsauftrag)this.Bezugstyp).HauptPosition.UnterPositionen)
                {
                    this.Itemfüllen(fap);
                }
            }
            else
            {
                if (this.Bezugstyp is FertigungsauftragPosition)
                {
                    FertigungsauftragPosition fapAG = (FertigungsauftragPosition)this.Bezugstyp;
                    this.Itemfüllen(fapAG);
                }
            }
            // Itemfüllen detaches the handler on each run, so it is attached again here once
            // filling is done.
            this.tlvPositionen.ItemChecked += new ItemCheckedEventHandler(this.tlvPositionen_ItemChecked);
            this.tlvPositionen.ExpandAll();
        }

        /// <summary>
        /// The base handler runs first so that it can set e.Cancel. The list is cleared on every
        /// close, so a cancelled or non-OK close leaves it empty. Only second-level rows are
        /// collected, never the work step rows themselves.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            this.materialPositionen.Clear();
            if ((this.DialogResult == DialogResult.OK) && (!e.Cancel))
            {
                foreach (TreeListViewItem tlvi_main in this.tlvPositionen.Items)
                {
                    foreach (TreeListViewItem tlvi in tlvi_main.Items)
                    {
                        if (tlvi.Checked)
                        {
                            // The row Tag is the FertigungsauftragPosition that Itemfüllen
                            // attached to the child row.
                            this.materialPositionen.Add((FertigungsauftragPosition)tlvi.Tag);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one top-level row for a work step, with child rows for its Technologie and Material
        /// sub-positions. It returns at once for null or any other type, and in that case the
        /// option snapshots are not updated either.
        /// </summary>
        private void Itemfüllen(FertigungsauftragPosition fapAG)
        {
            if ((fapAG == null) || (fapAG.Typ != FAPositionsTyp.Arbeitsgang))
            {
                return;
            }
            // Detached so that the Checked values set while building do not start the cascade in
            // tlvPositionen_ItemChecked; callers attach it again afterwards.
            this.tlvPositionen.ItemChecked -= new ItemCheckedEventHandler(this.tlvPositionen_ItemChecked);

            this.sollist = this.cbSollIstAbgleich.Checked;
            this.bde = this.cbBdeBerücksichtigen.Checked;
            this.entnommene = this.cbEntnommeneMenge.Checked;
            this.format = "n" + WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString();

            this.tlvPositionen.SmallImageList = this.imageList1;
            GenericFertigungsauftragPositionComparer fapcomp = new GenericFertigungsauftragPositionComparer();
            // The work step row is created lazily on the first matching sub-position, so a work
            // step with no material or technology sub-positions gets no row at all.
            TreeListViewItem tlviAGTop = null;
            bool compareHit;
            {
                foreach (FertigungsauftragPosition fap in fapAG.UnterPositionen)
                {
                    if ((fap.Typ == FAPositionsTyp.Technologie) || (fap.Typ == FAPositionsTyp.Material))
                    {
                        if (tlviAGTop == null)
                        {
                            tlviAGTop = new TreeListViewItem(new string[this.tlvPositionen.Columns.Count], false);
                            tlviAGTop.SubItems[this.chPos.Index].Text = fapAG.PositionsNummerText;
                            tlviAGTop.SubItems[this.chBez1.Index].Text = fapAG.Bezeichnung;
                            tlviAGTop.SubItems[this.chEntnahmemenge.Index].Tag = null;
                            tlviAGTop.Tag = fapAG;
                            tlviAGTop.Checked = false;
                            compareHit = false;
                            // Scans the existing top rows from the end and inserts after the last
                            // one that compares less than or equal to fapAG, or inserts at the
                            // front if none does. This keeps the rows sorted, with equal positions
                            // placed after the existing ones. For example, with rows 10 and 30 and
                            // a new row 20, row 30 compares greater, row 10 compares less, and the
                            // new row goes in at index 1.
                            for (int i = this.tlvPositionen.Items.Count - 1; i >= 0; i--)
                            {
                                if (fapcomp.Compare((FertigungsauftragPosition)this.tlvPositionen.Items[i].Tag, fapAG) <= 0)
                                {
                                    this.tlvPositionen.Items.Insert(i + 1, tlviAGTop);
                                    compareHit = true;
                                    break;
                                }
                            }
                            if (!compareHit)
                            {
                                this.tlvPositionen.Items.Insert(0, tlviAGTop);
                            }
                            tlviAGTop.ImageIndex = 0;
                        }

                        // Assignment passed to the quantity calculation. For material it is the
                        // entry whose MatZuOrdnungID equals the position's TechPosMatZuordnungID,
                        // and for technology it is the assembly entry with the article's
                        // VariantenID. It stays null when the collection is empty or nothing
                        // matches.
                        MatZuordnungBase mz = null;
                        if ((fap.Typ == FAPositionsTyp.Material) && (fap.TechPosition.MaterialCollection.Count > 0))
                        {
                            foreach (MaterialPosition matPos in fap.TechPosition.MaterialCollection)
                            {
                                if (matPos.MatZuOrdnungID == fap.TechPosMatZuordnungID)
                                {
                                    mz = matPos;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if ((fap.Typ == FAPositionsTyp.Technologie) && (fap.TechPosition.BaugruppenCollection.Count > 0))
                            {
                                foreach (BaugruppenPosition bgPos in fap.TechPosition.BaugruppenCollection)
                                {
                                    if (bgPos.VariantenID == fap.WaWiArtikel.VariantenID)
                                    {
                                        mz = bgPos;
                                        break;
                                    }
                                }
                            }
                        }

                        // Takes the three option snapshots, so the quantity shown depends on the
                        // checkbox states at the time the tree was filled.
                        WertEinheit sollMenge = fap.SollIstAbgleichMaterialMenge(mz, null, this.sollist, this.bde, this.entnommene);
                        // Quantities of 0 or less are clamped to 0, which leaves the row unchecked.
                        // Quantities above 0 store this child's quantity on the work step row
                        // and check it, so the work step row ends up holding the last positive
                        // child quantity.
                        if (sollMenge.Wert <= 0)
                        {
                            sollMenge.Wert = 0;
                        }
                        else
                        {
                            tlviAGTop.SubItems[this.chEntnahmemenge.Index].Tag = sollMenge;
                            tlviAGTop.Checked = true;
                        }

                        // Cells are addressed through each header's Index in the Columns
                        // collection rather than by fixed numbers.
                        TreeListViewItem tlvitem = new TreeListViewItem(new string[this.tlvPositionen.Columns.Count], false);
                        tlvitem.SubItems[this.chPos.Index].Text = fap.PositionsNummerText;
                        tlvitem.SubItems[this.chBez1.Index].Text = fap.Bezeichnung;
                        tlvitem.SubItems[this.chArtikelnr.Index].Text = fap.KomponentenNummer;
                        tlvitem.SubItems[this.chEntnahmemenge.Index].Text = sollMenge.ToString(this.format);
                        tlvitem.SubItems[this.chEntnahmemenge.Index].Tag = sollMenge;
                        tlvitem.SubItems[this.chEntnommen.Index].Text = fap.IstMenge.ToString(this.format);

                        // Uses the same rule as the ItemChecked handler: only a positive quantity
                        // can be checked.
                        tlvitem.Checked = sollMenge.Wert > 0;
                        tlvitem.Tag = fap;
                        tlvitem.ImageIndex = 0;
                        compareHit = false;
                        // Places the child row among its siblings with the same sorted insertion
                        // used for the work step rows.
                        for (int i = tlviAGTop.Items.Count - 1; i >= 0; i--)
                        {
                            if (fapcomp.Compare((FertigungsauftragPosition)tlviAGTop.Items[i].Tag, fap) <= 0)
                            {
                                tlviAGTop.Items.Insert(i + 1, tlvitem);
                                compareHit = true;
                                break;
                            }
                        }
                        if (!compareHit)
                        {
                            tlviAGTop.Items.Insert(0, tlvitem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy; it is meaningful only after the dialog has
        /// closed with OK.
        /// </summary>
        public List<FertigungsauftragPosition> MaterialPositionen
        {
            get { return this.materialPositionen; }
        }

        /// <summary>
        /// These three properties report the option values captured by the last Itemfüllen run.
        /// </summary>
        public bool SollIst
        {
            get { return  this.sollist; }
        }

        public bool BdeBerücksichtigen
        {
            get { return this.bde; }
        }

        public bool EntnommenBerücksichtigen
        {
            get { return this.entnommene; }
        }

        /// <summary>
        /// components owns imageList1, so disposing it also releases the image list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connects all three option checkboxes to cbAbgleich_CheckedChanged, with BDE and
        /// withdrawn-quantity options checked at start and target/actual matching unchecked. The
        /// tree's comparer is set with SortOrder.None, and row order comes from the inserts in
        /// Itemfüllen.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobaleMaterialentnahmeDialog));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.cbEntnommeneMenge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBdeBerücksichtigen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSollIstAbgleich = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tlvPositionen = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            this.chTree = new System.Windows.Forms.ColumnHeader();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chArtikelnr = new System.Windows.Forms.ColumnHeader();
            this.chEntnahmemenge = new System.Windows.Forms.ColumnHeader();
            this.chEntnommen = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.cbEntnommeneMenge);
            this.groupBox.Controls.Add(this.cbBdeBerücksichtigen);
            this.groupBox.Controls.Add(this.cbSollIstAbgleich);
            this.groupBox.Controls.Add(this.tlvPositionen);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(643, 368);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // cbEntnommeneMenge
            // 
            this.cbEntnommeneMenge.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cbEntnommeneMenge.AutoSize = true;
            this.cbEntnommeneMenge.Checked = true;
            this.cbEntnommeneMenge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEntnommeneMenge.Location = new System.Drawing.Point(359, 318);
            this.cbEntnommeneMenge.Name = "cbEntnommeneMenge";
            this.cbEntnommeneMenge.Size = new System.Drawing.Size(279, 19);
            this.cbEntnommeneMenge.TabIndex = 109;
            this.cbEntnommeneMenge.Text = "Bereits entnommene Mengen berücksichtigen";
            this.cbEntnommeneMenge.UseVisualStyleBackColor = true;
            this.cbEntnommeneMenge.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            // 
            // cbBdeBerücksichtigen
            // 
            this.cbBdeBerücksichtigen.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbBdeBerücksichtigen.AutoSize = true;
            this.cbBdeBerücksichtigen.Checked = true;
            this.cbBdeBerücksichtigen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBdeBerücksichtigen.Location = new System.Drawing.Point(5, 343);
            this.cbBdeBerücksichtigen.Name = "cbBdeBerücksichtigen";
            this.cbBdeBerücksichtigen.Size = new System.Drawing.Size(280, 19);
            this.cbBdeBerücksichtigen.TabIndex = 108;
            this.cbBdeBerücksichtigen.Text = "Bisher erfasste Betriebsdaten berücksichtigen";
            this.cbBdeBerücksichtigen.UseVisualStyleBackColor = true;
            this.cbBdeBerücksichtigen.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            // 
            // cbSollIstAbgleich
            // 
            this.cbSollIstAbgleich.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cbSollIstAbgleich.AutoSize = true;
            this.cbSollIstAbgleich.Location = new System.Drawing.Point(5, 318);
            this.cbSollIstAbgleich.Name = "cbSollIstAbgleich";
            this.cbSollIstAbgleich.Size = new System.Drawing.Size(243, 19);
            this.cbSollIstAbgleich.TabIndex = 107;
            this.cbSollIstAbgleich.Text = "Istmengen den Sollmengen angleichen";
            this.cbSollIstAbgleich.UseVisualStyleBackColor = true;
            this.cbSollIstAbgleich.CheckedChanged += new System.EventHandler(this.cbAbgleich_CheckedChanged);
            // 
            // tlvPositionen
            // 
            this.tlvPositionen.AllowColumnReorder = true;
            this.tlvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvPositionen.CheckBoxes = true;
            this.tlvPositionen.CollapseOnDblClick = true;
            this.tlvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chTree,
            this.chPos,
            this.chBez1,
            this.chArtikelnr,
            this.chEntnahmemenge,
            this.chEntnommen});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvPositionen.Comparer = treeListViewItemCollectionComparer1;
            this.tlvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvPositionen.GridLines = true;
            this.tlvPositionen.HideSelection = false;
            this.tlvPositionen.Location = new System.Drawing.Point(5, 52);
            this.tlvPositionen.MultiSelect = true;
            this.tlvPositionen.Name = "tlvPositionen";
            this.tlvPositionen.Protected = false;
            this.tlvPositionen.Size = new System.Drawing.Size(633, 260);
            this.tlvPositionen.SucheErmöglichen = false;
            this.tlvPositionen.TabIndex = 106;
            this.tlvPositionen.UseCompatibleStateImageBehavior = false;
            // 
            // chTree
            // 
            this.chTree.Text = "";
            this.chTree.Width = 62;
            // 
            // chPos
            // 
            this.chPos.Text = "Position";
            this.chPos.Width = 80;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung";
            this.chBez1.Width = 139;
            // 
            // chArtikelnr
            // 
            this.chArtikelnr.Text = "Artikelnummer";
            this.chArtikelnr.Width = 110;
            // 
            // chEntnahmemenge
            // 
            this.chEntnahmemenge.Text = "Entnahmemenge";
            this.chEntnahmemenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntnahmemenge.Width = 120;
            // 
            // chEntnommen
            // 
            this.chEntnommen.Text = "bereits entnommen";
            this.chEntnommen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEntnommen.Width = 120;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(607, 40);
            this.label1.TabIndex = 105;
            this.label1.Text = "Wählen Sie die Material und Baugruppenpositionen aus, die aus dem Lager entnommen werden sollen.";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            // 
            // GlobaleMaterialentnahmeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(649, 412);
            this.Controls.Add(this.groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(649, 332);
            this.Name = "GlobaleMaterialentnahmeDialog";
            this.Text = "Materialentnahme Soll-Ist-Abgleich";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
