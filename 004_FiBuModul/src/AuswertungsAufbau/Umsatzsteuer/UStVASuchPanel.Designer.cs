using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.AuswertungsAufbau.Umsatzsteuer
{
    partial class UStVASuchPanel : SuchPanel
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        public ZephirTabControl tabControl1;
        public GroupBox gbSuche;
        public ZephirTextBox tbSuchText;
        private ZephirLabel label1;
        public ZephirComboBox cobSuchFelder;
        public TabPage tabUSt;
        private GroupBox gbPositionen;
        public ZephirListView lvUSTListView;
        private ColumnHeader chUSTID;
        public ColumnHeader chBereich;
        private ColumnHeader chUSTZeile;
        private ColumnHeader chUSTSpalte;
        private Button buErweitern;
        private SuchergebnisLabel tbSearchResult;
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbPositionen = new System.Windows.Forms.GroupBox();
            this.lvUSTListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chUSTID = new System.Windows.Forms.ColumnHeader();
            this.chBereich = new System.Windows.Forms.ColumnHeader();
            this.chUSTZeile = new System.Windows.Forms.ColumnHeader();
            this.chUSTSpalte = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
            this.buErweitern = new System.Windows.Forms.Button();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabUSt = new System.Windows.Forms.TabPage();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            this.gbPositionen.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbPositionen);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(456, 504);
            this.panel1.TabIndex = 18;
            // 
            // gbPositionen
            // 
            this.gbPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPositionen.Controls.Add(this.lvUSTListView);
            this.gbPositionen.Location = new System.Drawing.Point(0, 112);
            this.gbPositionen.Name = "gbPositionen";
            this.gbPositionen.Size = new System.Drawing.Size(456, 392);
            this.gbPositionen.TabIndex = 24;
            this.gbPositionen.TabStop = false;
            this.gbPositionen.Text = "Positionen";
            // 
            // lvUSTListView
            // 
            this.lvUSTListView.AllowColumnReorder = true;
            this.lvUSTListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvUSTListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUSTID,
            this.chBereich,
            this.chUSTZeile,
            this.chUSTSpalte});
            this.lvUSTListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvUSTListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvUSTListView.FullRowSelect = true;
            this.lvUSTListView.GridLines = true;
            this.lvUSTListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUSTListView.HideSelection = false;
            this.lvUSTListView.Location = new System.Drawing.Point(3, 17);
            this.lvUSTListView.Name = "lvUSTListView";
            this.lvUSTListView.Protected = false;
            this.lvUSTListView.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvUSTListView.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvUSTListView.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvUSTListView.RecoverText = "";
            this.lvUSTListView.Size = new System.Drawing.Size(450, 372);
            this.lvUSTListView.SpalteAnpassen = true;
            this.lvUSTListView.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0};
            this.lvUSTListView.TabIndex = 2;
            this.lvUSTListView.UseCompatibleStateImageBehavior = false;
            this.lvUSTListView.View = System.Windows.Forms.View.Details;
            this.chUSTID.Text = "Pos./ KZ";
            this.chUSTID.Width = 65;
            this.chBereich.Text = "Bezeichnung";
            this.chBereich.Width = 255;
            this.chUSTZeile.Text = "Zeile";
            this.chUSTZeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUSTSpalte.Text = "Spalte";
            this.chUSTSpalte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.tbSearchResult);
            this.gbSuche.Controls.Add(this.buErweitern);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cobSuchFelder);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(456, 88);
            this.gbSuche.TabIndex = 23;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // tbSearchResult
            // 
            this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
            this.tbSearchResult.Name = "tbSearchResult";
            this.tbSearchResult.Size = new System.Drawing.Size(304, 23);
            this.tbSearchResult.TabIndex = 19;
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(335, 56);
            this.buErweitern.Name = "buErweitern";
            this.buErweitern.Size = new System.Drawing.Size(98, 23);
            this.buErweitern.TabIndex = 18;
            this.buErweitern.Text = "Erweitern";
            this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(88, 24);
            this.tbSuchText.MaxLength = 32767;
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(232, 21);
            this.tbSuchText.TabIndex = 1;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuchFelder
            // 
            this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchFelder.Location = new System.Drawing.Point(336, 24);
            this.cobSuchFelder.Name = "cobSuchFelder";
            this.cobSuchFelder.SelectedID = 0;
            this.cobSuchFelder.Size = new System.Drawing.Size(96, 23);
            this.cobSuchFelder.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.ControlGuid = new System.Guid("770e9e8f-c57a-4b01-99fa-e0563f426e7c");
            this.tabControl1.Controls.Add(this.tabUSt);
            this.tabControl1.ItemSize = new System.Drawing.Size(141, 20);
            this.tabControl1.Location = new System.Drawing.Point(0, 88);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(456, 32);
            this.tabControl1.TabIndex = 22;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabUSt
            // 
            this.tabUSt.Location = new System.Drawing.Point(4, 24);
            this.tabUSt.Name = "tabUSt";
            this.tabUSt.Size = new System.Drawing.Size(448, 4);
            this.tabUSt.TabIndex = 0;
            this.tabUSt.Text = "Umsatzsteuererklärung";
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // UStVASuchPanel
            // 
            this.Controls.Add(this.panel1);
            this.Name = "UStVASuchPanel";
            this.Size = new System.Drawing.Size(456, 504);
            this.panel1.ResumeLayout(false);
            this.gbPositionen.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        #endregion
    }
}
