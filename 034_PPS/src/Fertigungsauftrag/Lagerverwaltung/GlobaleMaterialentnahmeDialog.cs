/*
 * Shows the Technologie and Material positions of a Fertigungsauftrag, or of a single Arbeitsgang
 * position, as a two-level checkbox tree in which each child row sits under the position that
 * contains it and shows its remaining quantity: SollMenge minus IstMenge, clamped at zero. Rows
 * with a positive remainder start checked, and a parent row starts checked when any of its
 * children does. The ItemChecked handler is attached only after the tree is filled, and it keeps
 * parent and child checks consistent. When the dialog closes with OK, the checked child rows are
 * gathered into MaterialPositionen for the caller to read.
 */
#region

using WindowsControlLibrary.FenvitoEinrichtung;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using WindowsControlLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;

#endregion

namespace PPS.Fertigungsauftrag.Lagerverwaltung
{
    public class GlobaleMaterialentnahmeDialog : FenvitoDialog
    {
        /// <summary>
        /// Guard for tlvPositionen_ItemChecked. It is false while the handler changes Checked
        /// values itself, so any ItemChecked raised by those changes returns at once instead of
        /// re-running the parent/child logic.
        /// </summary>
        private bool tlvPositionen_ItemChecked_Active = true;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox;

        private System.Windows.Forms.Label label1;
        private TreeListView tlvPositionen;
        private System.Windows.Forms.ColumnHeader chTree;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chArtikelnr;
        private System.Windows.Forms.ColumnHeader chBez1;
        private System.Windows.Forms.ColumnHeader chEntnahmemenge;
        private System.Windows.Forms.ColumnHeader chEntnommen;
        private System.Windows.Forms.ImageList imageList1;

        /// <summary>
        /// Number format for all quantities: "n" plus the configured MengenangabenNKS, so a setting
        /// of 3 yields "n3". It stays null when a constructor returns early because no user is
        /// logged in.
        /// </summary>
        private string format;
        /// <summary>
        /// Filled only in OnClosing from checked child rows. It holds the positions themselves, not
        /// the tree items, and is exposed through MaterialPositionen.
        /// </summary>
        private List<FertigungsauftragPosition> materialPositionen = new List<FertigungsauftragPosition>();

        /// <summary>
        /// Disposes the designer container, which owns imageList1 because that list was created
        /// with components, before the base form disposal runs.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Builds a group box that holds the instruction label and the checkbox tree. The six
        /// columns are referred to elsewhere only through each header's Index, so SubItems text and
        /// Tag always land in the matching column.
        /// </summary>
        private void InitializeComponent ()
        {
            components = new System.ComponentModel.Container();
            WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobaleMaterialentnahmeDialog));
            groupBox = new System.Windows.Forms.GroupBox();
            tlvPositionen = new WindowsControlLibrary.SpecialControls.TreeListView.TreeListView();
            chTree = new System.Windows.Forms.ColumnHeader();
            chPos = new System.Windows.Forms.ColumnHeader();
            chBez1 = new System.Windows.Forms.ColumnHeader();
            chArtikelnr = new System.Windows.Forms.ColumnHeader();
            chEntnahmemenge = new System.Windows.Forms.ColumnHeader();
            chEntnommen = new System.Windows.Forms.ColumnHeader();
            label1 = new System.Windows.Forms.Label();
            imageList1 = new System.Windows.Forms.ImageList(components);
            groupBox.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox
            // 
            groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            groupBox.Controls.Add(tlvPositionen);
            groupBox.Controls.Add(label1);
            groupBox.Location = new System.Drawing.Point(2, 0);
            groupBox.Name = "groupBox";
            groupBox.Size = new System.Drawing.Size(643, 288);
            groupBox.TabIndex = 1001;
            groupBox.TabStop = false;
            // 
            // tlvPositionen
            // 
            tlvPositionen.AllowColumnReorder = true;
            tlvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            tlvPositionen.BackColor = System.Drawing.SystemColors.Window;
            // The checkboxes on the rows are what OnClosing reads to build the result.
            tlvPositionen.CheckBoxes = WindowsControlLibrary.CheckBoxesTypes.Checkboxes;
            tlvPositionen.CollapseOnDblClick = true;
            // The order here fixes each header's Index: chTree 0, chPos 1, chBez1 2, chArtikelnr
            // 3, chEntnahmemenge 4, chEntnommen 5. Dragging columns, allowed by
            // AllowColumnReorder, changes only the display order and leaves these indexes
            // untouched.
            tlvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chTree,
            chPos,
            chBez1,
            chArtikelnr,
            chEntnahmemenge,
            chEntnommen});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.None;
            tlvPositionen.Comparer = treeListViewItemCollectionComparer1;
            tlvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            tlvPositionen.GridLines = true;
            tlvPositionen.HideSelection = false;
            tlvPositionen.Location = new System.Drawing.Point(5, 52);
            tlvPositionen.MultiSelect = true;
            tlvPositionen.Name = "tlvPositionen";
            tlvPositionen.Protected = false;
            tlvPositionen.Size = new System.Drawing.Size(633, 232);
            tlvPositionen.SucheErmöglichen = false;
            tlvPositionen.TabIndex = 106;
            tlvPositionen.UseCompatibleStateImageBehavior = false;
            // 
            // chTree
            // 
            chTree.Text = "";
            // The constructors never write text into this first column.
            chTree.Width = 62;
            // 
            // chPos
            // 
            chPos.Text = "Position";
            chPos.Width = 80;
            // 
            // chBez1
            // 
            chBez1.Text = "Bezeichnung";
            chBez1.Width = 139;
            // 
            // chArtikelnr
            // 
            chArtikelnr.Text = "Artikelnummer";
            chArtikelnr.Width = 110;
            // 
            // chEntnahmemenge
            // 
            chEntnahmemenge.Text = "Entnahmemenge";
            chEntnahmemenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chEntnahmemenge.Width = 120;
            // 
            // chEntnommen
            // 
            chEntnommen.Text = "bereits entnommen";
            chEntnommen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            chEntnommen.Width = 120;
            // 
            // label1
            // 
            label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            label1.Location = new System.Drawing.Point(4, 12);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(607, 40);
            label1.TabIndex = 105;
            label1.Text = "Wählen Sie die Material und Baugruppenpositionen aus, die aus dem Lager entnommen" +
                " werden sollen.";
            // 
            // imageList1
            // 
            imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // The single image here is the one every row uses through ImageIndex 0.
            imageList1.Images.SetKeyName(0, "");
            // 
            // GlobaleMaterialentnahmeDialog
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(649, 332);
            Controls.Add(groupBox);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimumSize = new System.Drawing.Size(649, 332);
            Name = "GlobaleMaterialentnahmeDialog";
            Text = "Materialentnahme Soll-Ist-Abgleich";
            Controls.SetChildIndex(groupBox, 0);
            groupBox.ResumeLayout(false);
            ResumeLayout(false);
        }

        #region Konstruktoren

        /// <summary>
        /// Builds one parent row for each direct sub-position of fa.HauptPosition that has at least
        /// one Technologie or Material child, plus one child row per such child. Parents and
        /// children are each kept in comparer order by ordered insertion. Without a logged-in user
        /// the dialog stays empty and the check handler is never attached.
        /// </summary>
        public GlobaleMaterialentnahmeDialog (PPS.Fertigungsaufträge.Fertigungsauftrag fa)
        {
            InitializeComponent();

            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            // Nachkommastellenformat ermitteln.
            format = "n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS;

            tlvPositionen.SmallImageList = imageList1;

            FertigungsauftragPositionComparer comparer = new FertigungsauftragPositionComparer();
            // Shared by the parent and child insertions. It is reset before each scan and set once
            // a slot after an existing item has been found.
            bool insert = false;

            // Materialpositionen eintragen.
            foreach (FertigungsauftragPosition agPos in fa.HauptPosition.UnterPositionen)
            {
                // Created lazily on the first qualifying child, so a sub-position without
                // Technologie or Material children produces no row at all.
                TreeListViewItem agItem = null;

                foreach (FertigungsauftragPosition materialPos in agPos.UnterPositionen)
                {
                    // Positionen hinzufügen.
                    if (materialPos.Typ == PositionsTyp.Technologie || materialPos.Typ == PositionsTyp.Material)
                    {
                        // AG hinzufügen
                        if (agItem == null)
                        {
                            // Position der Arbeitsgang-Position in die globale Liste eintragen
                            agItem = new TreeListViewItem(new string[tlvPositionen.Columns.Count]);

                            agItem.SubItems[chPos.Index].Text = agPos.PositionsNummerText;
                            agItem.SubItems[chBez1.Index].Text = agPos.Bezeichnung;

                            // Cleared here; further down it is set to the remainder of a child
                            // whose remainder is positive, and the last such child wins.
                            agItem.SubItems[chEntnahmemenge.Index].Tag = null;

                            agItem.Tag = agPos;
                            // Starts unchecked and becomes checked as soon as any child has a
                            // remainder above zero.
                            agItem.Checked = false;

                            insert = false;

                            // Scans from the end for the last row the comparer ranks at or below
                            // agPos and inserts right after it. This keeps the top level sorted
                            // and puts equally ranked rows in arrival order. Example: rows ranked
                            // r1 and r3 are present and agPos ranks r2; index 1 fails because r3 >
                            // r2, index 0 succeeds, and the new row goes to position 1.
                            for (int index = tlvPositionen.Items.Count - 1; index >= 0; index--)
                            {
                                if (comparer.Compare(tlvPositionen.Items[index].Tag, agPos) <= 0)
                                {
                                    tlvPositionen.Items.Insert(index + 1, agItem);
                                    insert = true;
                                    break;
                                }
                            }

                            // Nothing ranks at or below agPos, or the list is still empty, so the
                            // row becomes the first one.
                            if (insert == false)
                            {
                                tlvPositionen.Items.Insert(0, agItem);
                            }

                            agItem.ImageIndex = 0;

                        } // Ende if (agItem == null)

                        // Restmenge berechnen, wenn 0 soll angezeigt werden
                        WertEinheit weSollMenge = (materialPos.SollMenge - materialPos.IstMenge);

                        // Example: SollMenge 10 and IstMenge 4 leave 6, which checks both this
                        // child and its parent. IstMenge 12 would give -2, which is shown as 0 and
                        // leaves the child unchecked.
                        if (weSollMenge.Wert <= 0)
                        {
                            weSollMenge.Wert = 0;
                        }
                        else
                        {
                            // Restmenge in Subitem hinterlegen
                            agItem.SubItems[chEntnahmemenge.Index].Tag = weSollMenge;
                            agItem.Checked = true;
                        }

                        TreeListViewItem newItem = new TreeListViewItem(new string[tlvPositionen.Columns.Count]);

                        newItem.SubItems[chPos.Index].Text = materialPos.PositionsNummerText;
                        newItem.SubItems[chBez1.Index].Text = materialPos.Bezeichnung;
                        newItem.SubItems[chArtikelnr.Index].Text = materialPos.KomponentenNummer;
                        newItem.SubItems[chEntnahmemenge.Index].Text = weSollMenge.ToString(format);
                        // The clamped remainder stored here is cast back to WertEinheit by
                        // tlvPositionen_ItemChecked to decide whether the row may be checked, so
                        // every child row must carry it.
                        newItem.SubItems[chEntnahmemenge.Index].Tag = weSollMenge;

                        // Shows the quantity already withdrawn, with the same precision as the
                        // remainder.
                        newItem.SubItems[chEntnommen.Index].Text = materialPos.IstMenge.ToString(format);
                        // Preselects only rows with something left to withdraw. The handler is not
                        // attached yet, so this assignment and the parent assignments trigger no
                        // consistency logic.
                        newItem.Checked = weSollMenge.Wert > 0;

                        newItem.Tag = materialPos;
                        newItem.ImageIndex = 0;

                        insert = false;

                        // Same backward ordered insertion as for the parent rows, this time among
                        // agItem's children.
                        for (int index = agItem.Items.Count - 1; index >= 0; index--)
                        {
                            if (comparer.Compare(agItem.Items[index].Tag, materialPos) <= 0)
                            {
                                agItem.Items.Insert(index + 1, newItem);
                                insert = true;
                                break;
                            }
                        }

                        if (insert == false)
                        {
                            agItem.Items.Insert(0, newItem);
                        }

                    } // Ende Positionen hinzufügen
                }
            }

            // ItemChecked Ereignis anmelden.
            tlvPositionen.ItemChecked += tlvPositionen_ItemChecked;
            tlvPositionen.ExpandAll();

        } // Ende GlobaleMaterialentnahmeDialog()

        /// <summary>
        /// Single-position variant that fills the tree only when fapAG is of type Arbeitsgang,
        /// which gives at most one parent row. Any other type, or a missing user, leaves the dialog
        /// empty and without the check handler.
        /// </summary>
        public GlobaleMaterialentnahmeDialog (FertigungsauftragPosition fapAG)
        {
            InitializeComponent();

            if (Benutzerverwaltung.User.Current == null)
            {
                return;
            }

            if (fapAG.Typ != PositionsTyp.Arbeitsgang)
            {
                return;
            }

            // Nachkommastellenformat ermitteln.
            format = "n" + FenvitoEinrichtung.GetEinrichtung().MengenangabenNKS;

            tlvPositionen.SmallImageList = imageList1;
            FertigungsauftragPositionComparer comparer = new FertigungsauftragPositionComparer();

            TreeListViewItem agItem = null;
            bool insert;

            foreach (FertigungsauftragPosition materialPos in fapAG.UnterPositionen)
            {
                // Positionen hinzufügen.
                if (materialPos.Typ == PositionsTyp.Technologie || materialPos.Typ == PositionsTyp.Material)
                {
                    // AG hinzufügen
                    if (agItem == null)
                    {
                        // Position der Arbeitsgang-Position in die globale Liste eintragen
                        agItem = new TreeListViewItem(new string[tlvPositionen.Columns.Count]);

                        agItem.SubItems[chPos.Index].Text = fapAG.PositionsNummerText;
                        agItem.SubItems[chBez1.Index].Text = fapAG.Bezeichnung;

                        agItem.SubItems[chEntnahmemenge.Index].Tag = null;

                        agItem.Tag = fapAG;
                        agItem.Checked = false;

                        // The tree is still empty at this point, so a plain Add needs no ordered
                        // insertion.
                        tlvPositionen.Items.Add(agItem);
                        agItem.ImageIndex = 0;

                    } // Ende if (agItem == null)

                    // Restmenge berechnen, wenn 0 soll angezeigt werden
                    WertEinheit weSollMenge = (materialPos.SollMenge - materialPos.IstMenge);

                    // Same clamping as in the other constructor: a negative remainder is shown as
                    // 0 and leaves the child unchecked.
                    if (weSollMenge.Wert <= 0)
                    {
                        weSollMenge.Wert = 0;
                    }
                    else
                    {
                        // Restmenge in Subitem hinterlegen
                        agItem.SubItems[chEntnahmemenge.Index].Tag = weSollMenge;
                        agItem.Checked = true;
                    }

                    TreeListViewItem newItem = new TreeListViewItem(new string[tlvPositionen.Columns.Count]);

                    newItem.SubItems[chPos.Index].Text = materialPos.PositionsNummerText;
                    newItem.SubItems[chBez1.Index].Text = materialPos.Bezeichnung;
                    newItem.SubItems[chArtikelnr.Index].Text = materialPos.KomponentenNummer;
                    newItem.SubItems[chEntnahmemenge.Index].Text = weSollMenge.ToString(format);
                    newItem.SubItems[chEntnahmemenge.Index].Tag = weSollMenge;

                    newItem.SubItems[chEntnommen.Index].Text = materialPos.IstMenge.ToString(format);
                    newItem.Checked = weSollMenge.Wert > 0;

                    newItem.Tag = materialPos;
                    newItem.ImageIndex = 0;

                    insert = false;

                    // Children are inserted in comparer order, exactly as in the other
                    // constructor.
                    for (int index = agItem.Items.Count - 1; index >= 0; index--)
                    {
                        if (comparer.Compare(agItem.Items[index].Tag, materialPos) <= 0)
                        {
                            agItem.Items.Insert(index + 1, newItem);
                            insert = true;
                            break;
                        }
                    }

                    if (insert == false)
                    {
                        agItem.Items.Insert(0, newItem);
                    }

                } // Ende Positionen hinzufügen
            }

            // ItemChecked Ereignis anmelden.
            tlvPositionen.ItemChecked += tlvPositionen_ItemChecked;
            tlvPositionen.ExpandAll();
        }

        #endregion Konstruktoren

        #region ItemChecked

        /// <summary>
        /// Keeps checks consistent across the two levels. Checking a parent re-evaluates every
        /// child: a child stays checked only if its stored remainder is above zero, and the parent
        /// stays checked only if at least one child does. Checking a child with a remainder of zero
        /// or less undoes the check. Unchecking a parent unchecks all its children. Unchecking a
        /// child changes nothing else.
        /// </summary>
        private void tlvPositionen_ItemChecked (object sender, ItemCheckedEventArgs e)
        {
            if (tlvPositionen_ItemChecked_Active)
            {
                // Cleared before any Checked assignment below so that nested ItemChecked calls are
                // ignored; it is restored at the end.
                tlvPositionen_ItemChecked_Active = false;

                if (e.Item.Checked)
                {
                    // AG
                    if (((TreeListViewItem)e.Item).Parent == null)
                    {
                        // Ist Checked wenn mindestens 1 Element checked ist!
                        bool check = false;

                        foreach (TreeListViewItem childItem in ((TreeListViewItem)e.Item).Items)
                        {
                            // Example: children with remainders 0, 2.5 and 0 end up unchecked,
                            // checked and unchecked, so check becomes true and the parent stays
                            // checked. If every remainder is 0, the parent is unchecked again.
                            childItem.Checked = ((WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)(childItem.SubItems[chEntnahmemenge.Index].Tag)).Wert > 0;
                            check |= childItem.Checked;
                        }

                        e.Item.Checked = check;
                    }
                    else
                    {
                        // Child row: a remainder of zero or less means nothing is left to
                        // withdraw, so the check is reverted.
                        WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weMenge = (WertEinheit)(e.Item.SubItems[chEntnahmemenge.Index].Tag);

                        if (weMenge.Wert <= 0)
                        {
                            e.Item.Checked = false;
                        }
                    }
                }
                else
                {
                    // AG
                    if (((TreeListViewItem)e.Item).Parent == null)
                    {
                        // Unchecking a parent clears all its children, so none of them reaches
                        // MaterialPositionen.
                        foreach (TreeListViewItem childItem in ((TreeListViewItem)e.Item).Items)
                        {
                            childItem.Checked = false;
                        }
                    }
                }

                tlvPositionen_ItemChecked_Active = true;
            }
        }

        #endregion ItemChecked

        #region Methoden

        /// <summary>
        /// Runs base.OnClosing first so that Closing handlers can set Cancel before the result is
        /// built. The list is cleared on every close attempt, so a cancelled or non-OK close leaves
        /// it empty and a repeated attempt adds no duplicates. On OK, only checked second-level
        /// rows are collected, in tree order; parent rows themselves are never added.
        /// </summary>
        protected override void OnClosing (System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            materialPositionen.Clear();

            if (DialogResult == System.Windows.Forms.DialogResult.OK && e.Cancel == false)
            {
                foreach (TreeListViewItem agItem in tlvPositionen.Items)
                {
                    foreach (TreeListViewItem matItem in agItem.Items)
                    {
                        if (matItem.Checked)
                        {
                            // The Tag is the FertigungsauftragPosition assigned when the child row
                            // was built.
                            materialPositionen.Add((FertigungsauftragPosition)matItem.Tag);
                        }
                    }
                }
            }
        }

        #endregion Methoden

        #region Properties

        /// <summary>
        /// Returns the live list, not a copy. It is empty until the dialog has closed with OK.
        /// </summary>
        public List<FertigungsauftragPosition> MaterialPositionen
        {
            get { return materialPositionen; }
        }

        #endregion Properties
    }
}
