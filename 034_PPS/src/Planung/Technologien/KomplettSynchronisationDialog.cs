/*
 * Shows each position of a Technologie as a checked row and, when closed with OK, returns the IDs
 * of the rows still checked through TechPosIDs. The constructor that takes a Technologie first
 * runs the parameterless one, which builds and translates the controls, and then fills the list.
 * OnClosing reads the check marks only on OK, so cancelling leaves the empty array set in the
 * constructor.
 */
namespace PPS.Planung.Technologien
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using PPS.Planung.Technologien.PositionenUndCollections;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;

    public class KomplettSynchronisationDialog : Form
    {
        /// <summary>
        /// Starts as an empty array in the Technologie constructor and stays null if only the
        /// parameterless constructor runs and the dialog never closes with OK.
        /// </summary>
        private int[] ids;

        #region Designer Variablen

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label laHinweis;
        private System.Windows.Forms.Button buOK;
        private CheckedListView lvPositionen;
        private System.Windows.Forms.ColumnHeader chPosition;
        private System.Windows.Forms.ColumnHeader chAGNr;
        private System.Windows.Forms.ColumnHeader chAG;
        private System.Windows.Forms.Button buAbbrechen;

        #endregion

        public KomplettSynchronisationDialog()
        {
            InitializeComponent();
            Sprachtools.ControlÜbersetzen(this);
        }

        public KomplettSynchronisationDialog(Technologie tech) : this()
        {
            lvPositionen.EnableAlleMarkieren = true;
            lvPositionen.EnableAlleDemarkieren = true;
            this.ids = new int[0];

            foreach (TechnologiePosition tp in tech.Positioncollection)
            {
                // The array is sized to the column count so that SubItems has an entry at every
                // ColumnHeader.Index written below.
                ListViewItem lvi = new ListViewItem(new string[this.lvPositionen.Columns.Count]);

                lvi.Tag = tp;
                lvi.SubItems[this.chPosition.Index].Text = tp.PositionsNummer.ToString();
                lvi.SubItems[this.chAGNr.Index].Text = tp.Arbeitsgang.ArbeitsgangNummer;
                lvi.SubItems[this.chAG.Index].Text = tp.Arbeitsgang.Bezeichnung;
                // Rows start checked, so pressing OK without changes returns every position's ID.
                lvi.Checked = true;
                lvi.ImageIndex = 1;

                this.lvPositionen.Items.Add(lvi);
            }
        }

        public int[] TechPosIDs
        {
            get { return this.ids; }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // buOK's DialogResult property sets OK before closing.
            if (DialogResult == DialogResult.OK)
            {
                List<int> tmpIDs= new List<int>();

                foreach (ListViewItem lvi in this.lvPositionen.GetCheckedItems())
                {
                    // Each Tag holds the TechnologiePosition assigned in the constructor.
                    tmpIDs.Add((lvi.Tag as TechnologiePosition).ID);
                }

                this.ids = tmpIDs.ToArray();
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The configured keys click the matching button, which closes the dialog with that
            // button's DialogResult. Returning true stops further handling of the key.
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.OK))
            {
                buOK.PerformClick();
                return true;
            }
            else
                if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Abbruch))
                {
                    buAbbrechen.PerformClick();
                    return true;
                }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KomplettSynchronisationDialog));
            this.laHinweis = new System.Windows.Forms.Label();
            this.buOK = new System.Windows.Forms.Button();
            this.buAbbrechen = new System.Windows.Forms.Button();
            this.lvPositionen = new CheckedListView();
            this.chPosition = new System.Windows.Forms.ColumnHeader();
            this.chAGNr = new System.Windows.Forms.ColumnHeader();
            this.chAG = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // laHinweis
            // 
            this.laHinweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.laHinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.laHinweis.Location = new System.Drawing.Point(8, 8);
            this.laHinweis.Name = "laHinweis";
            this.laHinweis.Size = new System.Drawing.Size(375, 16);
            this.laHinweis.TabIndex = 1;
            this.laHinweis.Text = "Mit Stammarbeitsgängen abzugleichende Positionen";
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Location = new System.Drawing.Point(200, 240);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(88, 24);
            this.buOK.TabIndex = 2;
            this.buOK.Text = "OK";
            this.buOK.UseVisualStyleBackColor = true;
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buAbbrechen.Location = new System.Drawing.Point(296, 240);
            this.buAbbrechen.Name = "buAbbrechen";
            this.buAbbrechen.Size = new System.Drawing.Size(88, 24);
            this.buAbbrechen.TabIndex = 3;
            this.buAbbrechen.Text = "Abbrechen";
            this.buAbbrechen.UseVisualStyleBackColor = true;
            // 
            // lvPositionen
            // 
            this.lvPositionen.AllowColumnReorder = true;
            this.lvPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPosition,
            this.chAGNr,
            this.chAG});
            this.lvPositionen.EnableAlleDemarkieren = false;
            this.lvPositionen.EnableAlleMarkieren = false;
            this.lvPositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPositionen.FullRowSelect = true;
            this.lvPositionen.GridLines = true;
            this.lvPositionen.HideSelection = false;
            this.lvPositionen.Location = new System.Drawing.Point(8, 32);
            this.lvPositionen.Name = "lvPositionen";
            this.lvPositionen.Protected = false;
            this.lvPositionen.Size = new System.Drawing.Size(376, 200);
            this.lvPositionen.TabIndex = 4;
            this.lvPositionen.UseCompatibleStateImageBehavior = false;
            this.lvPositionen.View = System.Windows.Forms.View.Details;
            // 
            // chPosition
            // 
            this.chPosition.Text = "Position";
            this.chPosition.Width = 66;
            // 
            // chAGNr
            // 
            this.chAGNr.Text = "AG-Nr.";
            this.chAGNr.Width = 107;
            // 
            // chAG
            // 
            this.chAG.Text = "Arbeitsgangbezeichner";
            this.chAG.Width = 198;
            // 
            // KomplettSynchronisationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 273);
            this.ControlBox = false;
            this.Controls.Add(this.lvPositionen);
            this.Controls.Add(this.buAbbrechen);
            this.Controls.Add(this.buOK);
            this.Controls.Add(this.laHinweis);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(1000, 700);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "KomplettSynchronisationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Komplettsynchronisation";
            this.ResumeLayout(false);

        }
    }
}
