/*
 * Search panel that shows a list of Stichprobe objects, handed in through the Stichproben
 * property, in a details list view. SucheBeginnen clears the view and, when the inherited user is
 * set, refills it with one row per sample showing number, date with time, and tester, then updates
 * the record count label. The base SuchPanel reaches those rows through ActiveListView, and each
 * row's Tag holds its sample.
 */
using WindowsControlLibrary;
using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using System.Collections.Generic;
using WindowsControlLibrary.Misc;
using PersonalModul;
using WindowsControlLibrary.Benutzerverwaltung;

namespace QMModul.QDE.GUI
{
    public class StichprobenSuchPanel : SuchPanel
    {
        private List<Stichprobe> stichproben;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvStichproben;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
        private WindowsControlLibrary.BaseControls.ZephirLabel lblDatensätze;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
        private System.Windows.Forms.ColumnHeader chPrüfer;

        private String AlleFelder = Sprachtools.Translate("Alle Felder");
        private String Nummer = Sprachtools.Translate("Nummer");
        private String Datum = Sprachtools.Translate("Datum");

        public StichprobenSuchPanel()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            stichproben = new List<Stichprobe>();
        }

        /// <summary>
        /// Without a user the view stays empty and the count label keeps its previous text.
        /// </summary>
        public override void SucheBeginnen()
        {
            this.lvStichproben.Items.Clear();

            if (user != null)
            {
                this.AbfrageBeginnen(this.tbSuche.Text, this.cobSuchArt.Text);
            }
        }

        /// <summary>
        /// Rows are built from every entry of stichproben, and an empty list gives "Datensätze: 0"
        /// after translation of the prefix.
        /// </summary>
        private void AbfrageBeginnen(string search, string art)
        {
            foreach (Stichprobe s in stichproben)
            {
                // Creating the item with one empty string per column makes a subitem exist for
                // every column, so the column Index values can be used directly as positions.
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new String[this.lvStichproben.Columns.Count]);

                item.SubItems[chNummer.Index].Text = s.Nummer.ToString();
                item.SubItems[chDatum.Index].Text = s.Datum.ToShortDateString() + ", " + s.Datum.ToLongTimeString();
                // A sample without a tester leaves that cell empty.
                if (s.Prüfer != null)
                {
                    item.SubItems[chPrüfer.Index].Text = s.Prüfer.VollName;
                }

                // The row keeps a reference to its sample so code working on the selection can
                // reach it.
                item.Tag = s;

                this.lvStichproben.Items.Add(item);

            }

            this.lblDatensätze.Text = Sprachtools.Translate("Datensätze: ") + lvStichproben.Items.Count.ToString();
        }

        public override void SuchfeldFokussieren()
        {
            this.tbSuche.Focus();
            this.tbSuche.Select();
        }

        public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
        {
            get
            {
                return this.lvStichproben;
            }
        }

        /// <summary>
        /// Replacing the list takes effect on the next SucheBeginnen; the view is not refreshed
        /// here.
        /// </summary>
        public List<Stichprobe> Stichproben
        {
            get { return stichproben; }
            set { stichproben = value; }
        }

        /// <summary>
        /// components is only created when the designer adds such parts, so it is checked for null
        /// before disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvStichproben = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chPrüfer = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.lblDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvStichproben);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 534);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stichproben";
            // 
            // lvStichproben
            // 
            this.lvStichproben.AllowColumnReorder = true;
            this.lvStichproben.BackColor = System.Drawing.SystemColors.Window;
            this.lvStichproben.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.chNummer,
                this.chDatum,
                this.chPrüfer});
            this.lvStichproben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvStichproben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvStichproben.FullRowSelect = true;
            this.lvStichproben.GridLines = true;
            this.lvStichproben.HideSelection = false;
            this.lvStichproben.Location = new System.Drawing.Point(3, 17);
            this.lvStichproben.Name = "lvStichproben";
            this.lvStichproben.Protected = false;
            this.lvStichproben.Size = new System.Drawing.Size(762, 514);
            this.lvStichproben.TabIndex = 1;
            this.lvStichproben.UseCompatibleStateImageBehavior = false;
            this.lvStichproben.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr";
            this.chNummer.Width = 61;
            // 
            // chDatum
            // 
            this.chDatum.Text = "Datum";
            this.chDatum.Width = 172;
            // 
            // chPrüfer
            // 
            this.chPrüfer.Text = "Prüfer";
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.lblDatensätze);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(768, 82);
            this.gbSuche.TabIndex = 10;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(280, 50);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(96, 23);
            this.buErweitern.TabIndex = 3;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.UseVisualStyleBackColor = true;
            // 
            // lblDatensätze
            // 
            this.lblDatensätze.Location = new System.Drawing.Point(8, 50);
            this.lblDatensätze.Name = "lblDatensätze";
            this.lblDatensätze.Size = new System.Drawing.Size(82, 21);
            this.lblDatensätze.TabIndex = 2;
            this.lblDatensätze.Text = "Datensätze: 0";
            this.lblDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(280, 20);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.Size = new System.Drawing.Size(96, 23);
            this.cobSuchArt.TabIndex = 1;
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 20);
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(184, 21);
            this.tbSuche.TabIndex = 0;
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 20);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(80, 21);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StichprobenSuchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbSuche);
            this.Name = "StichprobenSuchPanel";
            this.Size = new System.Drawing.Size(768, 616);
            this.groupBox1.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
