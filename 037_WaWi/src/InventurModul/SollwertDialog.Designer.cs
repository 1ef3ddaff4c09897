using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace InventurModul
{
    partial class SollwertDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FenvitoListView lvUmlagerungsListe;
        private System.Windows.Forms.ColumnHeader chULVariantenNummer;
        private System.Windows.Forms.ColumnHeader chULVariantenBez;
        private ComboBox comboBox1;
        private Button buOK;
        private Button buCancel;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Zählliste zählliste;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SollwertDialog));
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.buOK = new System.Windows.Forms.Button();
            this.buCancel = new System.Windows.Forms.Button();
            this.lvUmlagerungsListe = new WindowsControlLibrary.FenvitoListView();
            this.chULVariantenNummer = new System.Windows.Forms.ColumnHeader();
            this.chULVariantenBez = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "EKP manuell",
            "Letzter EKP",
            "Durchschnittlicher EKP",
            "Niederstwertprinzip",
            "Durchschnittlicher Lagerwert"});
            this.comboBox1.Location = new System.Drawing.Point(7, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(214, 23);
            this.comboBox1.TabIndex = 15;
            // 
            // buOK
            // 
            this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buOK.Enabled = false;
            this.buOK.Location = new System.Drawing.Point(12, 427);
            this.buOK.Name = "buOK";
            this.buOK.Size = new System.Drawing.Size(128, 23);
            this.buOK.TabIndex = 17;
            this.buOK.Text = "Werte übernehmen";
            this.buOK.UseVisualStyleBackColor = true;
            this.buOK.Click += new System.EventHandler(this.button1_Click);
            // 
            // buCancel
            // 
            this.buCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buCancel.Location = new System.Drawing.Point(151, 427);
            this.buCancel.Name = "buCancel";
            this.buCancel.Size = new System.Drawing.Size(75, 23);
            this.buCancel.TabIndex = 18;
            this.buCancel.Text = "Abbrechen";
            this.buCancel.UseVisualStyleBackColor = true;
            this.buCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // lvUmlagerungsListe
            // 
            this.lvUmlagerungsListe.AllowColumnReorder = true;
            this.lvUmlagerungsListe.BackColor = System.Drawing.SystemColors.Window;
            this.lvUmlagerungsListe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chULVariantenNummer,
            this.chULVariantenBez});
            this.lvUmlagerungsListe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUmlagerungsListe.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUmlagerungsListe.FullRowSelect = true;
            this.lvUmlagerungsListe.GridLines = true;
            this.lvUmlagerungsListe.HideSelection = false;
            this.lvUmlagerungsListe.Location = new System.Drawing.Point(6, 20);
            this.lvUmlagerungsListe.Name = "lvUmlagerungsListe";
            this.lvUmlagerungsListe.Protected = false;
            this.lvUmlagerungsListe.Size = new System.Drawing.Size(592, 426);
            this.lvUmlagerungsListe.TabIndex = 14;
            this.lvUmlagerungsListe.UseCompatibleStateImageBehavior = false;
            this.lvUmlagerungsListe.View = System.Windows.Forms.View.Details;
            // 
            // chULVariantenNummer
            // 
            this.chULVariantenNummer.Text = "Artikelnummer";
            this.chULVariantenNummer.Width = 143;
            // 
            // chULVariantenBez
            // 
            this.chULVariantenBez.Text = "Artikelbezeichnung";
            this.chULVariantenBez.Width = 407;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right))); 
            this.groupBox1.Controls.Add(this.lvUmlagerungsListe);
            this.groupBox1.Location = new System.Drawing.Point(238, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(604, 452);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Artikelliste";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBox1);
            this.groupBox2.Location = new System.Drawing.Point(5, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(227, 56);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inventurwertbasis";
            // 
            // SollwertDialog
            // 
            this.AcceptButton = this.buOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buCancel;
            this.ClientSize = new System.Drawing.Size(847, 462);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buCancel);
            this.Controls.Add(this.buOK);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(863, 500);
            this.Name = "SollwertDialog";
            this.Text = "Fehlende Sollwert initialisieren";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
