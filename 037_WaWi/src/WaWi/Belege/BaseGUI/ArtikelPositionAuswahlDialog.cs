/*
 * Shows a list of document positions and lets the user pick one. The constructor fills the list
 * view with one row per position, storing each position object in the row's Tag. It then sets
 * per-column sort types, preselects a row if the given index is in range, and syncs the OK button
 * to the selection. On closing with OK, the position object of the first selected row is copied
 * into BelegPosition for the caller to read.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Belege.Base;

namespace WaWi.Belege.BaseGUI
{
    /// <summary>
    /// Allgemeine Dialog-Klasse für die Auswahl einer Position eines Belegs
    /// </summary>
    public class ArtikelPositionAuswahlDialog : WindowsControlLibrary.Base.ZephirDialog
    {
        /// <summary>
        /// Diese Klasse initialisieren
        /// </summary>
        /// <param name="belegStr">Die Bezeichnung des Belegs, die dem Fenstertitel vorangestellt wird</param>
        /// <param name="labelTextTranslated">Der Text bei "Wählen Sie... "</param>
        /// <param name="list">Die Positionen, die ausgewählt werden können</param>
        /// <param name="selected">Index der vorausgewählten Position</param>
        public ArtikelPositionAuswahlDialog(string belegStr, string labelTextTranslated, List<IArtikelPosition> list, int selected)
        {
            // Designer-Komponenten Initialisieren
            InitializeComponent();

            // A null document label leaves the designer title unchanged; otherwise the label is
            // put in front of it with a space.
            if (belegStr != null)
            {
                Text = belegStr + " " + Text;
            }
            // ListView für Positionen initialisieren
            if (list != null)
            {
                foreach (IArtikelPosition pos in list)
                {
                    // The string array is sized to the column count, so every sub-item exists
                    // before it is addressed by a column's Index below.
                    ListViewItem lvi = new ListViewItem(new string[lvPositionen.Columns.Count]);

                    lvi.Tag = pos;

                    // Columns are addressed through their header's Index rather than fixed
                    // numbers, so the cells stay matched if the column order in the designer
                    // changes.
                    lvi.SubItems[chPos.Index].Text = (pos.BelegPositionsNummer);
                    lvi.SubItems[chTyp.Index].Text = (BelegeToolkit.PositionsTypKürzel(pos.PositionsTyp));
                    lvi.SubItems[chArtNr.Index].Text = (pos.ArtikelNummer);
                    lvi.SubItems[chBezeichnung.Index].Text = (pos.Bezeichnung1);
                    // The quantity is formatted with the configured number of decimals, e.g. 2
                    // gives format "n2", so 1234.5 shows with group separators and two decimals in
                    // the current culture.
                    lvi.SubItems[chMenge.Index].Text = pos.Menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS.ToString());

                    lvPositionen.Items.AddOptimiert(lvi);
                }
            }

            // Column types are set after all rows are added and before ShowAddedListViewItems is
            // called once for the whole batch.
            InitListViewSort();

            lvPositionen.Items.ShowAddedListViewItems();

            // Preselection only happens for an index inside the list; -1 or an index past the end,
            // e.g. 3 with three positions, leaves nothing selected.
            if (selected > -1)
            {
                if (lvPositionen.Items.Count > selected)
                {
                    lvPositionen.Items[selected].Selected = true;
                    lvPositionen.EnsureVisible(selected);
                }
            }
            // The handler is called directly so the OK button starts disabled when nothing was
            // preselected.
            lvPositionen_SelectedIndexChanged(null, null);

            labelWahl.Text = labelTextTranslated;
        }

        /// <summary>
        /// Initialisiert den Sortierungsmodus
        /// </summary>
        void InitListViewSort()
        {
            ZephirColumnTypes[] zct = new ZephirColumnTypes[lvPositionen.Columns.Count];
            zct[chPos.Index] = ZephirColumnTypes.Zahl;
            zct[chTyp.Index] = ZephirColumnTypes.Text;
            zct[chArtNr.Index] = ZephirColumnTypes.Text;
            zct[chBezeichnung.Index] = ZephirColumnTypes.Text;
            zct[chMenge.Index] = ZephirColumnTypes.Gleitkommazahl;
            lvPositionen.SetColumnTypes(zct);
        }

        /// <summary>
        /// Die ausgewählte Position
        /// </summary>
        public IArtikelPosition BelegPosition;

        /// <summary>
        /// OK stays enabled only while at least one row is selected.
        /// </summary>
        private void lvPositionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.OkButton.Enabled = lvPositionen.SelectedItems.Count > 0;
        }

        /// <summary>
        /// BelegPosition is only assigned when the dialog is closed with OK and a row is selected;
        /// otherwise it keeps its previous value, null if never set.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (DialogResult == DialogResult.OK && lvPositionen.SelectedItems.Count > 0)
            {
                // Only the first selected row is used, and its Tag is cast to
                // BasisArtikelPosition.
                BelegPosition = (BasisArtikelPosition)lvPositionen.SelectedItems[0].Tag;
            }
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

        #region Vom Designer generiert

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelPositionAuswahlDialog));
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.lvPositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.labelWahl = new System.Windows.Forms.Label();
            this.gbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbMain
            // 
            this.gbMain.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.gbMain.Controls.Add(this.lvPositionen);
            this.gbMain.Controls.Add(this.labelWahl);
            this.gbMain.Location = new System.Drawing.Point(4, 0);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(544, 268);
            this.gbMain.TabIndex = 1001;
            this.gbMain.TabStop = false;
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chTyp,
            this.chArtNr,
            this.chBezeichnung,
            this.chMenge});
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(8, 36);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(528, 224);
            this.lvPositionen.TabIndex = 1;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            this.lvPositionen.SelectedIndexChanged += new System.EventHandler(this.lvPositionen_SelectedIndexChanged);
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Art.-Nr.";
            this.chArtNr.Width = 122;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bez. 1";
            this.chBezeichnung.Width = 133;
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            this.chMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chMenge.Width = 100;
            // 
            // labelWahl
            // 
            this.labelWahl.AutoSize = true;
            this.labelWahl.Location = new System.Drawing.Point(8, 16);
            this.labelWahl.Name = "labelWahl";
            this.labelWahl.Size = new System.Drawing.Size(172, 15);
            this.labelWahl.TabIndex = 0;
            this.labelWahl.Text = "Wählen Sie eine Position aus.";
            // 
            // ArtikelPositionAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(551, 316);
            this.Controls.Add(this.gbMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "ArtikelPositionAuswahlDialog";
            this.Text = "Position auswählen";
            this.Controls.SetChildIndex(this.gbMain, 0);
            this.gbMain.ResumeLayout(false);
            this.gbMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbMain;
        private System.Windows.Forms.Label labelWahl;
        /// <summary>
        /// Each row's Tag holds the position object it displays, which OnClosing reads back.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvPositionen;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ColumnHeader chArtNr;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chMenge;
    }
}
