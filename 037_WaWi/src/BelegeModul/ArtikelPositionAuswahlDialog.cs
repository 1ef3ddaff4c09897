/*
 * Shows the given article positions in a details list view, one row per position, and lets the
 * user pick one. The constructor first builds the controls. It then fills the rows, storing each
 * position object in its row's Tag, sets the column sort types and shows the added rows. Last, it
 * applies an optional preselection and sets the OK button state. OK stays enabled only while a row
 * is selected. On closing with OK, the first selected row's position is copied into BelegPosition,
 * which the creator reads afterwards.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace BelegeModul {
    /// <summary>
    /// Dialog liefert Auswahlmöglichkeit für im Katalog vorhandene Artikelpositionen
    /// </summary>
    public class ArtikelPositionAuswahlDialog : ZephirDialog {
        System.ComponentModel.IContainer components;
        System.Windows.Forms.GroupBox gbMain;
        System.Windows.Forms.Label labelWahl;
        ZephirListView lvPositionen;
        System.Windows.Forms.ColumnHeader chPos;
        System.Windows.Forms.ColumnHeader chTyp;
        System.Windows.Forms.ColumnHeader chArtNr;
        System.Windows.Forms.ColumnHeader chBezeichnung;
        System.Windows.Forms.ColumnHeader chMenge;

        /// <summary>
        /// Speichert die Auswahl der ArtikelPosition für den Erzeuger des Dialogs.
        /// </summary>
        public IArtikelPosition BelegPosition;

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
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
            this.gbMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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

        /// <summary>
        /// Der Construktor des Dialoges erzeugt einen Dialog zur Auswahl aus der gegebenen Liste von ArtikelPositionen. Wenn eine Vorauswahl bereits existiert kann diese übergeben werden.
        /// </summary>
        /// <param name="belegStr">Beleg für den die EAc-Positionen ausgewählt werden sollen.</param>
        /// <param name="labelTextTranslated">Label-Text der Dialogs vor der Sprachübersetzung.</param>
        /// <param name="list">Die Menge aller Belegpositionen, aus der ausgewählt werden kann.</param>
        /// <param name="selected">Der Index für die einmalig ausgewählte Belegposition. -1 wenn keine Vorauswahl</param>
        public ArtikelPositionAuswahlDialog(string belegStr, string labelTextTranslated, List<IArtikelPosition> list, int selected)
            : base() {
            // Must run first, because the rows below are built from the column headers' Index
            // values.
            InitializeComponent();
            if(belegStr != null)
                this.Text = belegStr + " " + this.Text;
            if(list != null) {
                ListViewItem temp;
                foreach(IArtikelPosition belegPos in list) {
                    // The string array sized to the column count gives every column a subitem, so
                    // the SubItems[...Index] assignments below have a slot to write into.
                    temp = new ListViewItem(new String[lvPositionen.Columns.Count]);
                    temp.Tag = belegPos;
                    temp.SubItems[chPos.Index].Text = belegPos.BelegPositionsNummer;
                    // Each position in the list must also implement IPosition, or this cast
                    // throws.
                    temp.SubItems[chTyp.Index].Text = BelegeToolkit.PositionsTypKürzel(((IPosition)belegPos).PositionsTyp);
                    temp.SubItems[chArtNr.Index].Text = belegPos.ArtikelNummer;
                    temp.SubItems[chBezeichnung.Index].Text = belegPos.Bezeichnung1;
                    // The number of decimals comes from the settings, for example MengenangabenNKS
                    // 2 gives format "n2", so 1234.5 shows as 1,234.50 under an English culture.
                    temp.SubItems[chMenge.Index].Text = belegPos.Menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
                    lvPositionen.Items.AddOptimiert(temp);
                }
            }
            // Sort types are set before ShowAddedListViewItems passes the collected rows on.
            InitListViewSort();
            lvPositionen.Items.ShowAddedListViewItems();
            // -1 means no preselection, and an index past the end is ignored: selected 5 with 3
            // rows selects nothing.
            if(selected > -1 && lvPositionen.Items.Count > selected) {
                lvPositionen.Items[selected].Selected = true;
                lvPositionen.EnsureVisible(selected);
            }
            // Called directly with null arguments only to set the initial OK state, since the
            // handler uses neither argument.
            lvPositionen_SelectedIndexChanged(null, null);
            labelWahl.Text = labelTextTranslated;
        }

        /// <summary>
        /// Initialisiert die Art der Sortierung der internen ListView.
        /// </summary>
        private void InitListViewSort() {
            // Indexed by column Index, so each column gets its type. Pos sorts as Int, so "10"
            // comes after "9".
            ZephirColumnTypes[] ColType = new ZephirColumnTypes[lvPositionen.Columns.Count];
            ColType[chPos.Index] = ZephirColumnTypes.Int;
            ColType[chTyp.Index] = ZephirColumnTypes.AlphaNumeric;
            ColType[chArtNr.Index] = ZephirColumnTypes.AlphaNumeric;
            ColType[chBezeichnung.Index] = ZephirColumnTypes.AlphaNumeric;
            ColType[chMenge.Index] = ZephirColumnTypes.Decimal;
            lvPositionen.SetColumnTypes(ColType);
        }

        private void lvPositionen_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.OkButton.Enabled = lvPositionen.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Das Dialog-Ergebnis kommt erst gar nicht bis zum Erzeuger des Dialogs, sondern wird gleich hier verarbeitet. Das interne lvPositionen-Ergebnis wird in die "BelegPosition" geschrieben.
        /// </summary>
        /// <param name="e">Argumente bezueglich des Schließen-Event des Dialogs.</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            // On Cancel, or with no selection, BelegPosition keeps its previous value. With
            // several rows selected, only the first counts.
            if(DialogResult == DialogResult.OK && lvPositionen.SelectedItems.Count > 0) {
                // The Tag is cast to BasisArtikelPosition, so the chosen position must be of that
                // class or derive from it.
                this.BelegPosition = (BasisArtikelPosition)lvPositionen.SelectedItems[0].Tag;
            }
        }
    }
}
