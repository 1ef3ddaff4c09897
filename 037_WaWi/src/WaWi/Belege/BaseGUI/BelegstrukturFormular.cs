/*
 * Dialog that shows, for every article position of a document, its predecessor positions in the
 * left list and its follow-up positions in the right list. The constructor fills both lists. Each
 * row's Tag holds a document ID parsed from field 4 of the position info. Double-clicking a row
 * passes that ID to ÖffneBeleg, which loads the document and opens it in the purchase or sales
 * editor as an MDI child. The OK button is hidden, leaving only the cancel button, relabelled
 * "Schließen".
 */
using WindowsControlLibrary;
using System;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.BaseGUI
{
    public class BelegstrukturFormular : FenvitoDialog
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chArtNr;
        private System.Windows.Forms.ColumnHeader chBez1;
        private System.Windows.Forms.ColumnHeader chQuellbeleg;
        private System.Windows.Forms.ColumnHeader chMenge;
        private WindowsControlLibrary.FenvitoListView lvQuellbelege;
        private GroupBox gbVorbelege;
        private GroupBox gbFolgebelege;
        private WindowsControlLibrary.FenvitoListView lvFolgebelege;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private WindowsControlLibrary.BaseControls.FenvitoSplitter fenvitoSplitter1;

        public BelegstrukturFormular(IBeleg Beleg)
        {
            InitializeComponent();
            if (User.Current == null) return; //wichtig für den Designer

            // This starting array is replaced by the VorgängerBelegPosInfo result for each
            // position that has a predecessor, so later checks use the returned length.
            string[] posinfos = new string[5];
            foreach (IArtikelPosition pos in Beleg.ArtikelPositionen)
            {
                if (pos.VorgängerPosition != null)
                {
                    // Fields are reordered to match the columns Position, Artikelnummer,
                    // Bezeichnung 1, Quellbeleg, Menge: 1, then the position's own article number,
                    // then 3, 0 and 2. Field 4 supplies the ID.
                    posinfos = pos.VorgängerBelegPosInfo();
                    // A row is skipped only when every field is null or empty; one non-empty field
                    // is enough to list it.
                    bool allempty = true;
                    for (int i = 0; i < posinfos.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(posinfos[i]))
                        {
                            allempty = false;
                            break;
                        }
                    }
                    if (!allempty)
                    {
                        this.lvQuellbelege.Items.Add(new ListViewItem((new[] { posinfos[1], pos.ArtikelNummer, posinfos[3], posinfos[0], posinfos[2] })));
                        // Convert.ToInt32 returns 0 for a null string and throws FormatException
                        // for non-numeric text, so field 4 must be numeric or absent.
                        this.lvQuellbelege.Items[this.lvQuellbelege.Items.Count - 1].Tag = Convert.ToInt32(posinfos[4]);
                    }
                }
                // Follow-ups are queried for every position, whether or not it has a predecessor.
                // Each row of the 2D result is one follow-up position and uses the same field
                // layout as the predecessor info.
                string[,] followinfos = pos.FolgeBelegPosInfo(pos.ID, pos.Beleg.BelegTyp);
                if (followinfos != null)
                {
                    // rank holds the row count from dimension 0, not the array's dimension count.
                    int rank = followinfos.GetLength(0);
                    for (int i = 0; i < rank; i++)
                    {
                        bool allempty = true;
                        // Columns are counted from dimension 1, so the empty check covers each
                        // row's full width.
                        for (int j = 0; j < followinfos.GetLength(1); j++)
                        {
                            if (!string.IsNullOrEmpty(followinfos[i, j]))
                            {
                                allempty = false;
                                break;
                            }
                        }
                        if (!allempty)
                        {
                            this.lvFolgebelege.Items.Add(new ListViewItem((new[] { followinfos[i, 1], pos.ArtikelNummer, followinfos[i, 3], followinfos[i, 0], followinfos[i, 2] })));
                            // The same numeric rule as for the predecessor list applies here, with
                            // field 4 of row i becoming the Tag.
                            this.lvFolgebelege.Items[this.lvFolgebelege.Items.Count - 1].Tag = Convert.ToInt32(followinfos[i, 4]);
                        }
                    }
                }
            }
            this.OkButton.Visible = false;
            this.AbbrechenButton.Text = Sprachtools.Translate("Schließen");
        }
        private void ÖffneBeleg(int ID)
        {
            // The loaded document's BelegTyp decides which editor opens: purchase types go to the
            // purchase editor, and all others go to the sales editor.
            var beleg = WaWi.Belege.Base.BelegController.BelegLaden(ID);
            if (WindowsControlLibrary.Belege.BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
            {
                WindowsControlLibrary.Base.MdiHelper.AddChild(new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(beleg), this);
            }
            else
            {
                WindowsControlLibrary.Base.MdiHelper.AddChild(new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(beleg), this);


            }
        }
        /// <summary>
        /// Shared DoubleClick handler for both lists. Any sender other than lvQuellbelege is
        /// treated as lvFolgebelege. A document opens only if the list has focus and a focused
        /// item, and the item's Tag is unboxed as int.
        /// </summary>
        private void ZeigeBeleg(object sender, System.EventArgs e)
        {
            if (sender == this.lvQuellbelege)
            {
                if (this.lvQuellbelege.Focused && this.lvQuellbelege.FocusedItem != null)
                {
                    // A null Tag shows an information message instead of opening a document.
                    if (this.lvQuellbelege.Items[this.lvQuellbelege.FocusedItem.Index].Tag != null)
                    {
                        ÖffneBeleg((int)this.lvQuellbelege.Items[this.lvQuellbelege.FocusedItem.Index].Tag);
                    }
                    else
                        System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Es wurde kein gültiger Beleg ausgewählt."), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                if (this.lvFolgebelege.Focused)
                {
                    // The focus and focused-item checks are the same as for the left list, only
                    // nested separately.
                    if (this.lvFolgebelege.FocusedItem != null)
                    {
                        if (this.lvFolgebelege.Items[this.lvFolgebelege.FocusedItem.Index].Tag != null)
                        {
                            ÖffneBeleg((int)this.lvFolgebelege.Items[this.lvFolgebelege.FocusedItem.Index].Tag);
                        }
                        else
                            System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Es wurde kein gültiger Beleg ausgewählt."), Sprachtools.Translate("Warnung"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only when disposing explicitly are the designer components released before the base
            // form is disposed.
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
            this.lvQuellbelege = new WindowsControlLibrary.FenvitoListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chBez1 = new System.Windows.Forms.ColumnHeader();
            this.chQuellbeleg = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.gbVorbelege = new System.Windows.Forms.GroupBox();
            this.gbFolgebelege = new System.Windows.Forms.GroupBox();
            this.lvFolgebelege = new WindowsControlLibrary.FenvitoListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.fenvitoSplitter1 = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
            this.buttonPanel.SuspendLayout();
            this.gbVorbelege.SuspendLayout();
            this.gbFolgebelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(902, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(814, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 412);
            this.buttonPanel.Size = new System.Drawing.Size(984, 40);
            // 
            // lvQuellbelege
            // 
            this.lvQuellbelege.AllowColumnReorder = true;
            this.lvQuellbelege.BackColor = System.Drawing.Color.Beige;
            this.lvQuellbelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chArtNr,
            this.chBez1,
            this.chQuellbeleg,
            this.chMenge});
            this.lvQuellbelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQuellbelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQuellbelege.FullRowSelect = true;
            this.lvQuellbelege.GridLines = true;
            this.lvQuellbelege.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvQuellbelege.HideSelection = false;
            this.lvQuellbelege.Location = new System.Drawing.Point(3, 17);
            this.lvQuellbelege.Name = "lvQuellbelege";
            this.lvQuellbelege.Protected = true;
            this.lvQuellbelege.Size = new System.Drawing.Size(485, 392);
            this.lvQuellbelege.SpalteAnpassen = true;
            this.lvQuellbelege.TabIndex = 1001;
            this.lvQuellbelege.UseCompatibleStateImageBehavior = false;
            this.lvQuellbelege.View = System.Windows.Forms.View.Details;
            this.lvQuellbelege.DoubleClick += new System.EventHandler(this.ZeigeBeleg);
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 69;
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Artikelnummer";
            this.chArtNr.Width = 109;
            // 
            // chBez1
            // 
            this.chBez1.Text = "Bezeichnung 1";
            this.chBez1.Width = 182;
            // 
            // chQuellbeleg
            // 
            this.chQuellbeleg.Text = "Quellbeleg";
            this.chQuellbeleg.Width = 350;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.Width = 100;
            // 
            // gbVorbelege
            // 
            this.gbVorbelege.Controls.Add(this.lvQuellbelege);
            this.gbVorbelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbVorbelege.Location = new System.Drawing.Point(0, 0);
            this.gbVorbelege.Name = "gbVorbelege";
            this.gbVorbelege.Size = new System.Drawing.Size(491, 412);
            this.gbVorbelege.TabIndex = 1002;
            this.gbVorbelege.TabStop = false;
            this.gbVorbelege.Text = "Vorbelege";
            // 
            // gbFolgebelege
            // 
            this.gbFolgebelege.Controls.Add(this.lvFolgebelege);
            this.gbFolgebelege.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbFolgebelege.Location = new System.Drawing.Point(491, 0);
            this.gbFolgebelege.Name = "gbFolgebelege";
            this.gbFolgebelege.Size = new System.Drawing.Size(493, 412);
            this.gbFolgebelege.TabIndex = 1003;
            this.gbFolgebelege.TabStop = false;
            this.gbFolgebelege.Text = "Folgebelege";
            // 
            // lvFolgebelege
            // 
            this.lvFolgebelege.AllowColumnReorder = true;
            this.lvFolgebelege.BackColor = System.Drawing.Color.Beige;
            this.lvFolgebelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvFolgebelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFolgebelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFolgebelege.FullRowSelect = true;
            this.lvFolgebelege.GridLines = true;
            this.lvFolgebelege.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFolgebelege.HideSelection = false;
            this.lvFolgebelege.Location = new System.Drawing.Point(3, 17);
            this.lvFolgebelege.Name = "lvFolgebelege";
            this.lvFolgebelege.Protected = true;
            this.lvFolgebelege.Size = new System.Drawing.Size(487, 392);
            this.lvFolgebelege.SpalteAnpassen = true;
            this.lvFolgebelege.TabIndex = 1001;
            this.lvFolgebelege.UseCompatibleStateImageBehavior = false;
            this.lvFolgebelege.View = System.Windows.Forms.View.Details;
            this.lvFolgebelege.DoubleClick += new System.EventHandler(this.ZeigeBeleg);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Position";
            this.columnHeader1.Width = 69;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Artikelnummer";
            this.columnHeader2.Width = 109;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Bezeichnung 1";
            this.columnHeader3.Width = 182;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Quellbeleg";
            this.columnHeader4.Width = 350;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Menge";
            this.columnHeader5.Width = 100;
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(488, 0);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(3, 412);
            this.fenvitoSplitter1.TabIndex = 1004;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // BelegstrukturFormular
            // 
            this.ClientSize = new System.Drawing.Size(984, 452);
            this.Controls.Add(this.fenvitoSplitter1);
            this.Controls.Add(this.gbVorbelege);
            this.Controls.Add(this.gbFolgebelege);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "BelegstrukturFormular";
            this.Text = "Belegstruktur";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.gbFolgebelege, 0);
            this.Controls.SetChildIndex(this.gbVorbelege, 0);
            this.Controls.SetChildIndex(this.fenvitoSplitter1, 0);
            this.buttonPanel.ResumeLayout(false);
            this.gbVorbelege.ResumeLayout(false);
            this.gbFolgebelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
