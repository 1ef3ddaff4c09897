/*
 * Dialog for assigning production items to the option values of a base article. The left tree
 * shows each article option as a node with its values as children, and each node keeps its option
 * or value in Tag. Selecting a value loads it into the options control on the right and enables
 * the assign button. Assigning adds a VariantenFertigungZuordnung for each optional row the user
 * selected, and removes and deletes one for each row changed from selected to not selected.
 * Closing with OK saves the assignment collection of every value node; any other close rejects
 * each assignment in those collections.
 */
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WaWi.Artikel.Optionen;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.SpecialControls;
using WaWi.Artikel.GlobaleOptionen;
using DatabaseLibrary;
using System.Collections.Generic;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.Kalkulation.Controls;
using WindowsControlLibrary.Interfaces;

namespace PPS.Planung.Technologien.Controls
{
    /// <summary>
    /// Zusammenfassung für WertPPSOptionZuordnung.
    /// </summary>
    public class WertPPSOptionZuordnung : ZephirDialog
    {
        System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbVariantenoptionswerte;
        private System.Windows.Forms.ImageList imageList1;
        private ZephirButton buZuordnen;
        private System.Windows.Forms.GroupBox gbPPSOptionen;
        private PPSOptionenControl ucOptionen;
        private BasisArtikel basisArtikel;
        private System.Windows.Forms.ImageList ilRaster;
        private EditableTreeListView tlvOptionen;
        private System.Windows.Forms.ColumnHeader chOption;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chAddon;


        /// <summary>
        /// This constructor leaves basisArtikel null, and OptionenLoad reads basisArtikel.Optionen.
        /// </summary>
        public WertPPSOptionZuordnung()
        {
            //
            // Erforderlich für die Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
        }

        /// <summary>
        /// With no article or an article without options it returns after InitializeComponent, so
        /// the dialog shows its empty lists.
        /// </summary>
        public WertPPSOptionZuordnung(BasisArtikel basisartikel)
        {
            //
            // Erforderlich für die Windows.Forms-Klassenkompositions-Designerunterstützung
            //
            InitializeComponent();
            if (basisartikel == null || basisartikel.Optionen.Count == 0) return;

            basisArtikel = basisartikel;
            // The tree is filled before the options control receives its image list and the
            // article.
            OptionenLoad();
            ucOptionen.ListViewOpt.SmallImageList = ilRaster;
            ucOptionen.Basisartikel = basisArtikel;
        }


        /// <summary>
        /// Rebuilds the tree from scratch. The option nodes are collected into a separate
        /// collection and added with one AddRange between BeginUpdate and EndUpdate. Afterwards
        /// every node is expanded, so all option values are visible.
        /// </summary>
        public void OptionenLoad()
        {
            tlvOptionen.BeginUpdate();
            tlvOptionen.Items.Clear();
            TreeListViewItemCollection resatz = new TreeListViewItemCollection();
            foreach (ArtikelOption2 mao in basisArtikel.Optionen.Values)
            {
                resatz.Add(NewTLVI(mao));
            }
            tlvOptionen.Items.AddRange(resatz);
            tlvOptionen.EndUpdate();
            tlvOptionen.Refresh();
            tlvOptionen.ExpandAll();
        }

        private TreeListViewItem NewTLVI(ArtikelOption2 ao)
        {
            // The node is sized to the column count, so every column index used below has a
            // subitem.
            TreeListViewItem tlvi = new TreeListViewItem(new string[tlvOptionen.Columns.Count], false);

            tlvi.SubItems[chOption.Index].Text = ao.Bezeichnung;
            tlvi.Tag = ao;
            UpdateTLVI(tlvi);
            return tlvi;
        }

        private void UpdateTLVI(TreeListViewItem tlvi)
        {
            // Existing children are cleared first, so calling this again replaces the value nodes
            // instead of duplicating them.
            tlvi.Items.Clear();
            ArtikelOption2 tao = (ArtikelOption2)tlvi.Tag;

            if (tao.OptionsWerte.Count == 0) return;
            foreach (ArtikelOptionsWert2 aow in tao.OptionsWerte)
            {
                ArtikelOptionsWert2 taow = (ArtikelOptionsWert2)aow as ArtikelOptionsWert2;
                // Each value becomes a child node showing its description, number and add-on, with
                // the value itself kept in Tag for selection and for saving on close.
                TreeListViewItem chtlvi = new TreeListViewItem(new string[tlvOptionen.Columns.Count], false);
                chtlvi.Tag = taow;
                chtlvi.SubItems[chOption.Index].Text = taow.Bezeichnung;
                chtlvi.SubItems[chNr.Index].Text = taow.Nummer;
                chtlvi.SubItems[chAddon.Index].Text = taow.AddOn;

                tlvi.Items.Add(chtlvi);
            }
        }

        private void tlvOptionen_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Only a value node can be assigned. Selecting an option node or nothing disables the
            // button and loads null into the control.
            if (tlvOptionen.SelectedItems.Count != 0 && tlvOptionen.SelectedItems[0].Tag is ArtikelOptionsWert2)
            {
                buZuordnen.Enabled = true;
                ucOptionen.Load((ArtikelOptionsWert2)tlvOptionen.SelectedItems[0].Tag);

            }
            else
            {
                buZuordnen.Enabled = false;
                ucOptionen.Load(null);
            }

        }

        private void buZuordnen_Click(object sender, EventArgs e)
        {
            // The button is enabled only while a value node is selected, so the first selected
            // item's Tag is an ArtikelOptionsWert2 here.
            ArtikelOptionsWert2 aow = tlvOptionen.SelectedItems[0].Tag as ArtikelOptionsWert2;

            if (ucOptionen.ListKalkulation.Items.Count != 0)
            {
                foreach (KalkulationTreeViewItem ktvi in ucOptionen.ListKalkulation.Items)
                {
                    // A selected optional row adds an assignment typed as Arbeitsgang when its Tag
                    // is a TechnologiePosition, and as Material otherwise.
                    if (ktvi.Optional && ktvi.Selected)
                    {
                        VariantenFertigungZuordnung vfz = new VariantenFertigungZuordnung(aow, ktvi.ID, (ktvi.Tag is TechnologiePosition ? (int)FAPositionsTyp.Arbeitsgang : (int)FAPositionsTyp.Material));
                        aow.VariantenPPSCollection.Add(vfz);
                    }
                    else if (ktvi.SelectedToNonSelected)
                    {
                        // For a row changed from selected to not selected, an assignment is built
                        // from the value and the row ID alone. That assignment is used to remove
                        // the entry from the collection and to delete it.
                        VariantenFertigungZuordnung vfz = new VariantenFertigungZuordnung(aow, ktvi.ID);
                        aow.VariantenPPSCollection.Remove(vfz);
                        vfz.Delete();
                    }
                }
            }
        }

        protected override void OnClosed(EventArgs e)
        {

            // Assignments stay pending until the dialog closes, and only the OK result saves them.
            // Only child nodes are visited, because value nodes sit one level below the option
            // nodes.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {

                foreach (TreeListViewItem tlvi in tlvOptionen.Items)
                {
                    foreach (TreeListViewItem cltlvi in tlvi.Items)
                    {
                        if (cltlvi.Tag is ArtikelOptionsWert2)
                        {
                            ((cltlvi.Tag as ArtikelOptionsWert2).VariantenPPSCollection).Save();
                        }
                    }
                }

            }
            else
            {
                // Any other dialog result rejects each assignment held by every value node,
                // undoing the changes made with the assign button.
                foreach (TreeListViewItem tlvi in tlvOptionen.Items)
                {
                    foreach (TreeListViewItem cltlvi in tlvi.Items)
                    {
                        if (cltlvi.Tag is ArtikelOptionsWert2)
                        {
                            foreach (VariantenFertigungZuordnung vfz in (cltlvi.Tag as ArtikelOptionsWert2).VariantenPPSCollection)
                            {
                                vfz.Reject();
                            }
                        }
                    }
                }
            }

            // The base class is notified after the assignments have been saved or rejected.
            base.OnClosed (e);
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

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WertPPSOptionZuordnung));
            this.gbVariantenoptionswerte = new System.Windows.Forms.GroupBox();
            this.tlvOptionen = new WindowsControlLibrary.SpecialControls.EditableTreeListView();
            this.chOption = new System.Windows.Forms.ColumnHeader();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chAddon = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buZuordnen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbPPSOptionen = new System.Windows.Forms.GroupBox();
            this.ilRaster = new System.Windows.Forms.ImageList(this.components);
            this.ucOptionen = new PPS.Planung.Technologien.Controls.PPSOptionenControl();
            this.buttonPanel.SuspendLayout();
            this.gbVariantenoptionswerte.SuspendLayout();
            this.gbPPSOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(831, 6);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(741, 6);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 507);
            this.buttonPanel.Size = new System.Drawing.Size(927, 40);
            // 
            // gbVariantenoptionswerte
            // 
            this.gbVariantenoptionswerte.Controls.Add(this.tlvOptionen);
            this.gbVariantenoptionswerte.Dock = System.Windows.Forms.DockStyle.Left;
            this.gbVariantenoptionswerte.Location = new System.Drawing.Point(0, 0);
            this.gbVariantenoptionswerte.Name = "gbVariantenoptionswerte";
            this.gbVariantenoptionswerte.Size = new System.Drawing.Size(314, 507);
            this.gbVariantenoptionswerte.TabIndex = 1002;
            this.gbVariantenoptionswerte.TabStop = false;
            this.gbVariantenoptionswerte.Text = "Variantenoptionswerte";
            // 
            // tlvOptionen
            // 
            this.tlvOptionen.AllowColumnReorder = true;
            this.tlvOptionen.BackColor = System.Drawing.SystemColors.Window;
            this.tlvOptionen.CollapseOnDblClick = true;
            this.tlvOptionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOption,
            this.chNr,
            this.chAddon});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tlvOptionen.Comparer = treeListViewItemCollectionComparer1;
            this.tlvOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlvOptionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tlvOptionen.GridLines = true;
            this.tlvOptionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.tlvOptionen.HideSelection = false;
            this.tlvOptionen.Location = new System.Drawing.Point(3, 17);
            this.tlvOptionen.Name = "tlvOptionen";
            this.tlvOptionen.NeuItemActivated = false;
            this.tlvOptionen.Protected = false;
            this.tlvOptionen.Size = new System.Drawing.Size(308, 487);
            this.tlvOptionen.SpalteAnpassen = true;
            this.tlvOptionen.SucheErmöglichen = false;
            this.tlvOptionen.TabIndex = 0;
            this.tlvOptionen.UseCompatibleStateImageBehavior = false;
            this.tlvOptionen.SelectedIndexChanged += new System.EventHandler(this.tlvOptionen_SelectedIndexChanged);
            // 
            // chOption
            // 
            this.chOption.Text = "Option";
            this.chOption.Width = 113;
            // 
            // chNr
            // 
            this.chNr.Text = "Nummer";
            this.chNr.Width = 101;
            // 
            // chAddon
            // 
            this.chAddon.Text = "Add-on";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Löschen2.gif");
            this.imageList1.Images.SetKeyName(1, "ok.gif");
            // 
            // buZuordnen
            // 
            this.buZuordnen.Enabled = false;
            this.buZuordnen.Image = ((System.Drawing.Image)(resources.GetObject("buZuordnen.Image")));
            this.buZuordnen.Location = new System.Drawing.Point(318, 234);
            this.buZuordnen.Name = "buZuordnen";
            this.buZuordnen.Size = new System.Drawing.Size(35, 35);
            this.buZuordnen.TabIndex = 1003;
            this.buZuordnen.UseVisualStyleBackColor = true;
            this.buZuordnen.Click += new System.EventHandler(this.buZuordnen_Click);
            // 
            // gbPPSOptionen
            // 
            this.gbPPSOptionen.Controls.Add(this.ucOptionen);
            this.gbPPSOptionen.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbPPSOptionen.Location = new System.Drawing.Point(357, 0);
            this.gbPPSOptionen.Name = "gbPPSOptionen";
            this.gbPPSOptionen.Size = new System.Drawing.Size(570, 507);
            this.gbPPSOptionen.TabIndex = 1004;
            this.gbPPSOptionen.TabStop = false;
            this.gbPPSOptionen.Text = "Fertigungsoptionen";
            // 
            // ilRaster
            // 
            this.ilRaster.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRaster.ImageStream")));
            this.ilRaster.TransparentColor = System.Drawing.Color.Transparent;
            this.ilRaster.Images.SetKeyName(0, "");
            this.ilRaster.Images.SetKeyName(1, "");
            this.ilRaster.Images.SetKeyName(2, "");
            this.ilRaster.Images.SetKeyName(3, "");
            this.ilRaster.Images.SetKeyName(4, "");
            this.ilRaster.Images.SetKeyName(5, "");
            this.ilRaster.Images.SetKeyName(6, "");
            this.ilRaster.Images.SetKeyName(7, "");
            this.ilRaster.Images.SetKeyName(8, "");
            this.ilRaster.Images.SetKeyName(9, "");
            this.ilRaster.Images.SetKeyName(10, "");
            this.ilRaster.Images.SetKeyName(11, "");
            this.ilRaster.Images.SetKeyName(12, "");
            this.ilRaster.Images.SetKeyName(13, "");
            this.ilRaster.Images.SetKeyName(14, "");
            this.ilRaster.Images.SetKeyName(15, "");
            this.ilRaster.Images.SetKeyName(16, "");
            this.ilRaster.Images.SetKeyName(17, "");
            this.ilRaster.Images.SetKeyName(18, "");
            this.ilRaster.Images.SetKeyName(19, "");
            this.ilRaster.Images.SetKeyName(20, "");
            this.ilRaster.Images.SetKeyName(21, "");
            this.ilRaster.Images.SetKeyName(22, "");
            this.ilRaster.Images.SetKeyName(23, "");
            this.ilRaster.Images.SetKeyName(24, "");
            this.ilRaster.Images.SetKeyName(25, "");
            this.ilRaster.Images.SetKeyName(26, "");
            this.ilRaster.Images.SetKeyName(27, "");
            this.ilRaster.Images.SetKeyName(28, "");
            this.ilRaster.Images.SetKeyName(29, "");
            this.ilRaster.Images.SetKeyName(30, "altes Bild 3");
            // 
            // ucOptionen
            // 
            this.ucOptionen.Basisartikel = null;
            this.ucOptionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucOptionen.Location = new System.Drawing.Point(3, 17);
            this.ucOptionen.Name = "ucOptionen";
            this.ucOptionen.Size = new System.Drawing.Size(564, 487);
            this.ucOptionen.TabIndex = 0;
            // 
            // WertPPSOptionZuordnung
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(927, 547);
            this.Controls.Add(this.gbPPSOptionen);
            this.Controls.Add(this.buZuordnen);
            this.Controls.Add(this.gbVariantenoptionswerte);
            this.Name = "WertPPSOptionZuordnung";
            this.Text = "Variantenoptionen zuordnen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbVariantenoptionswerte, 0);
            this.Controls.SetChildIndex(this.buZuordnen, 0);
            this.Controls.SetChildIndex(this.gbPPSOptionen, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbVariantenoptionswerte.ResumeLayout(false);
            this.gbPPSOptionen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
