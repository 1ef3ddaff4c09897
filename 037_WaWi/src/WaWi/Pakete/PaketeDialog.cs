/*
 * Builds a package from the positions of one or more documents. Choosing a document in belegPicker
 * lists its positions in lvBeleg, all checked. "Hinzufügen" copies the checked rows, together with
 * their document number, into lvAuswahl. OK collects the IArtikelPosition objects stored in the
 * lvAuswahl rows into Positionen and closes with DialogResult.OK. Callers should read Positionen
 * only after the dialog has returned OK.
 */
using WindowsControlLibrary.Base;
using System;
using System.Collections.Generic;
using WindowsControlLibrary;
using BelegeModul;
using Warenwirtschaft;
using System.Windows.Forms;


namespace WaWi.Pakete
{
    public class PaketeDialog : ZephirBaseDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private BelegeModul.BelegPicker belegPicker;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBeleg;
        private System.Windows.Forms.ColumnHeader chAuswahl;
        private System.Windows.Forms.ColumnHeader chPos;
        private System.Windows.Forms.ColumnHeader chArtNr;
        private System.Windows.Forms.ColumnHeader chBez;
        private System.Windows.Forms.Panel panel2;
        private WindowsControlLibrary.BaseControls.ZephirButton btnHinzufügen;
        private System.Windows.Forms.Panel panel3;
        private WindowsControlLibrary.BaseControls.ZephirButton btnLöschen;
        private WindowsControlLibrary.BaseControls.ZephirButton btnAbbrechen;
        private WindowsControlLibrary.BaseControls.ZephirButton btnOk;
        private System.Windows.Forms.GroupBox groupBox2;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAuswahl;
        private System.Windows.Forms.ColumnHeader chBeleg;
        private System.Windows.Forms.ColumnHeader chBelegPos;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chArtNr2;
        /// <summary>
        /// Result list of IArtikelPosition objects, filled only by btnOk_Click. It is appended to
        /// and never cleared.
        /// </summary>
        public System.Collections.ArrayList Positionen = new System.Collections.ArrayList();

        #region Initialisierung

        public PaketeDialog()
        {

            InitializeComponent();

            // Subscribing after InitializeComponent means the picker already exists and the
            // designer's Beleg = null assignment does not fire this handler.
            belegPicker.AuswahlGeändert += new EventHandler(belegPicker_AuswahlGeändert);
        }

        #endregion


        #region EreignisseBelegPicker

        /// <summary>
        /// Replaces the rows of lvBeleg with the positions of the newly chosen document.
        /// </summary>
        private void belegPicker_AuswahlGeändert(object sender, EventArgs e)
        {
            // With no document chosen, the old rows stay visible.
            if (belegPicker.Beleg == null)
            {
                return;
            }

            lvBeleg.Items.Clear();
            foreach (IArtikelPosition position in belegPicker.Beleg.Positionen)
            {
                // The first column, "Auswahl", gets no text and only carries the checkbox; the
                // sub-items fill Position, Art. Nr. and Bezeichnung.
                ListViewItem item = new ListViewItem();
                item.SubItems.Add(position.BelegPositionsNummer);
                item.SubItems.Add(position.ArtikelNummer);
                item.SubItems.Add(position.Bezeichnung1);
                item.Tag = position;
                // Each position starts checked, so "Hinzufügen" takes the whole document unless
                // rows are unchecked.
                item.Checked = true;
                lvBeleg.Items.Add(item);
            }
        }
        #endregion

        #region EreignisseBtnHinzufügen
        /// <summary>
        /// Appends every checked position to the package list. Because earlier entries are not
        /// compared, pressing it twice lists the same positions twice. This also works across
        /// documents: switch documents in belegPicker, then add again.
        /// </summary>
        private void btnHinzufügen_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item1 in lvBeleg.Items)
            {
                IArtikelPosition position;
                if (item1.Checked == true)
                {
                    position = (IArtikelPosition)item1.Tag;
                    // The document number comes from the position's own Beleg, so rows from
                    // different documents stay distinguishable.
                    ListViewItem item = new ListViewItem(position.Beleg.BelegNummer.ToString());
                    item.SubItems.Add(position.BelegPositionsNummer);
                    item.SubItems.Add(position.ArtikelNummer);
                    item.SubItems.Add(position.Bezeichnung1);
                    item.Tag = position;
                    lvAuswahl.Items.Add(item);
                }
            }
        }
        #endregion
        /// <summary>
        /// Collects the package in the order of the lvAuswahl rows, then closes the dialog.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item1 in lvAuswahl.Items)
            {
                IArtikelPosition position;
                position = (IArtikelPosition)item1.Tag;
                Positionen.Add(position);
            }

            // Set before Close so that ShowDialog returns OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }
        #region Componenten-Designer generierter Code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.  Diese fasst keinen Methoden-Inhalt - 
        /// passen Sie den Inhalt gegebenenfalls im Code-Editor an. 
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ComponentResourceManager resources = new System.Resources.ComponentResourceManager(typeof(PaketeDialog));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.belegPicker = new BelegeModul.BelegPicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvBeleg = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chAuswahl = new System.Windows.Forms.ColumnHeader();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chArtNr = new System.Windows.Forms.ColumnHeader();
            this.chBez = new System.Windows.Forms.ColumnHeader();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnHinzufügen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btnLöschen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.btnAbbrechen = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.btnOk = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvAuswahl = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBeleg = new System.Windows.Forms.ColumnHeader();
            this.chBelegPos = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chArtNr2 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.belegPicker);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(663, 35);
            this.panel1.TabIndex = 37;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 9);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(86, 15);
            this.label10.TabIndex = 31;
            this.label10.Text = "Belegnummer";
            // 
            // belegPicker
            // 
            this.belegPicker.Beleg = null;
            this.belegPicker.BelegTyp = ((BelegeModul.BelegTyp)(((BelegeModul.BelegTyp.Image | BelegeModul.BelegTyp.Bestellung)
                        | BelegeModul.BelegTyp.Anfrage)));
            this.belegPicker.BezeichnungVisible = false;
            this.belegPicker.Location = new System.Drawing.Point(101, 9);
            this.belegPicker.Name = "belegPicker";
            this.belegPicker.Size = new System.Drawing.Size(111, 21);
            this.belegPicker.TabIndex = 30;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvBeleg);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 35);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(663, 225);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Beleg";
            // 
            // lvBeleg
            // 
            this.lvBeleg.AllowColumnReorder = true;
            this.lvBeleg.BackColor = System.Drawing.SystemColors.Window;
            this.lvBeleg.CheckBoxes = true;
            this.lvBeleg.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chAuswahl,
            this.chPos,
            this.chArtNr,
            this.chBez});
            this.lvBeleg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBeleg.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBeleg.FullRowSelect = true;
            this.lvBeleg.GridLines = true;
            this.lvBeleg.HideSelection = false;
            this.lvBeleg.Location = new System.Drawing.Point(3, 17);
            this.lvBeleg.Name = "lvBeleg";
            this.lvBeleg.Protected = false;
            this.lvBeleg.Size = new System.Drawing.Size(657, 205);
            this.lvBeleg.TabIndex = 31;
            this.lvBeleg.UseCompatibleStateImageBehavior = false;
            this.lvBeleg.View = System.Windows.Forms.View.Details;
            // 
            // chAuswahl
            // 
            this.chAuswahl.Text = "Auswahl";
            // 
            // chPos
            // 
            this.chPos.Text = "Position";
            // 
            // chArtNr
            // 
            this.chArtNr.Text = "Art. Nr.";
            this.chArtNr.Width = 58;
            // 
            // chBez
            // 
            this.chBez.Text = "Bezeichnung";
            this.chBez.Width = 156;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnHinzufügen);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 260);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(663, 31);
            this.panel2.TabIndex = 40;
            // 
            // btnHinzufügen
            // 
            this.btnHinzufügen.Image = ((System.Drawing.Image)(resources.GetObject("btnHinzufügen.Image")));
            this.btnHinzufügen.Location = new System.Drawing.Point(284, 6);
            this.btnHinzufügen.Name = "btnHinzufügen";
            this.btnHinzufügen.Size = new System.Drawing.Size(75, 23);
            this.btnHinzufügen.TabIndex = 34;
            this.btnHinzufügen.UseVisualStyleBackColor = true;
            this.btnHinzufügen.Click += new System.EventHandler(this.btnHinzufügen_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btnLöschen);
            this.panel3.Controls.Add(this.btnAbbrechen);
            this.panel3.Controls.Add(this.btnOk);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 469);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(663, 35);
            this.panel3.TabIndex = 301;
            // 
            // btnLöschen
            // 
            this.btnLöschen.Location = new System.Drawing.Point(284, 6);
            this.btnLöschen.Name = "btnLöschen";
            this.btnLöschen.Size = new System.Drawing.Size(75, 23);
            this.btnLöschen.TabIndex = 41;
            this.btnLöschen.Text = "Löschen";
            this.btnLöschen.UseVisualStyleBackColor = true;
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(101, 6);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.btnAbbrechen.TabIndex = 40;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(12, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 39;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lvAuswahl);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 291);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(663, 178);
            this.groupBox2.TabIndex = 302;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Paket";
            // 
            // lvAuswahl
            // 
            this.lvAuswahl.AllowColumnReorder = true;
            this.lvAuswahl.BackColor = System.Drawing.SystemColors.Window;
            this.lvAuswahl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBeleg,
            this.chBelegPos,
            this.chArtNr2,
            this.chBezeichnung});
            this.lvAuswahl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAuswahl.FullRowSelect = true;
            this.lvAuswahl.GridLines = true;
            this.lvAuswahl.HideSelection = false;
            this.lvAuswahl.Location = new System.Drawing.Point(3, 17);
            this.lvAuswahl.Name = "lvAuswahl";
            this.lvAuswahl.Protected = false;
            this.lvAuswahl.Size = new System.Drawing.Size(657, 158);
            this.lvAuswahl.TabIndex = 38;
            this.lvAuswahl.UseCompatibleStateImageBehavior = false;
            this.lvAuswahl.View = System.Windows.Forms.View.Details;
            // 
            // chBeleg
            // 
            this.chBeleg.Text = "Belegnummer";
            this.chBeleg.Width = 93;
            // 
            // chBelegPos
            // 
            this.chBelegPos.Text = "Position";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 85;
            // 
            // chArtNr2
            // 
            this.chArtNr2.Text = "Art. Nr.";
            // 
            // PaketeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 504);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "PaketeDialog";
            this.Text = "Beleg";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
