using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Xml.Serialization;
using XMLExport.Verarbeitung;
using XMLExport.Komponenten;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace XMLExport.Dialoge
{
    partial class XmlExportdialog
    {
        private System.ComponentModel.IContainer components = null;

        #region Vom Windows Form-Designer generierter Code

        private System.Windows.Forms.TabPage tabXMLExport;
        private ZephirTabControl tcXMLExport;
        private System.Windows.Forms.GroupBox grpKonfiguratorAllg;
        private System.Windows.Forms.GroupBox grpZuordnung;
        private ZephirTextBox tbDatum;
        private ZephirTextBox tbName;
        private ZephirTextBox tbBearbeiter;
        private ZephirRichTextBox riBeschreibung;
        private ZephirComboBox cobArt;
        private ZephirComboBox cobBereich;
        private ZephirTreeView trvGewählt;
        private ZephirTreeView trvAuswahl;
        private ZephirButton buShRight;
        private ZephirButton buShRightAll;
        private System.Windows.Forms.ToolStripMenuItem buXPortDaten;
        private System.Windows.Forms.ToolStripMenuItem buXPortSchema;
        private ZephirLabel laMerkmale;
        private ZephirLabel laGewMerkmale;
        private ZephirLabel laMenü;
        private ZephirLabel laUMenü;
        private ZephirLabel laBearbeiter;
        private ZephirLabel laBemerkung;
        private ZephirLabel laDatum;
        private ZephirLabel laExportName;
        private XMLSchemaSuchPanel ucSuchPanel;

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlExportdialog));
            this.tcXMLExport = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabXMLExport = new System.Windows.Forms.TabPage();
            this.grpZuordnung = new System.Windows.Forms.GroupBox();
            this.buShRightAll = new ZephirButton();
            this.laMerkmale = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laGewMerkmale = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laMenü = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laUMenü = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cobBereich = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.buShRight = new ZephirButton();
            this.trvGewählt = new WindowsControlLibrary.BaseControls.ZephirTreeView();
            this.trvAuswahl = new WindowsControlLibrary.BaseControls.ZephirTreeView();
            this.grpKonfiguratorAllg = new System.Windows.Forms.GroupBox();
            this.laBearbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laBemerkung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatum = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laExportName = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.tbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.buXPortDaten = new System.Windows.Forms.ToolStripMenuItem();
            this.buXPortSchema = new System.Windows.Forms.ToolStripMenuItem();
            this.ucSuchPanel = new XMLExport.Dialoge.XMLSchemaSuchPanel();
            this.tcXMLExport.SuspendLayout();
            this.tabXMLExport.SuspendLayout();
            this.grpZuordnung.SuspendLayout();
            this.grpKonfiguratorAllg.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(320, 672);
            this.buAbbrechen.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // toolStripBase
            // 
            this.toolStripBase.Size = new System.Drawing.Size(1004, 50);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(400, 672);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(240, 672);
            this.buOK.Visible = false;
            // 
            // tcXMLExport
            // 
            this.tcXMLExport.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
            this.tcXMLExport.ControlGuid = new System.Guid("779346f5-c2de-40dc-8f36-a04f934749e2");
            this.tcXMLExport.Controls.Add(this.tabXMLExport);
            this.tcXMLExport.Location = new System.Drawing.Point(440, 56);
            this.tcXMLExport.Name = "tcXMLExport";
            this.tcXMLExport.SelectedIndex = 0;
            this.tcXMLExport.Size = new System.Drawing.Size(564, 619);
            this.tcXMLExport.TabIndex = 0;
            // 
            // tabXMLExport
            // 
            this.tabXMLExport.Controls.Add(this.grpZuordnung);
            this.tabXMLExport.Controls.Add(this.grpKonfiguratorAllg);
            this.tabXMLExport.Location = new System.Drawing.Point(4, 24);
            this.tabXMLExport.Name = "tabXMLExport";
            this.tabXMLExport.Size = new System.Drawing.Size(556, 591);
            this.tabXMLExport.TabIndex = 0;
            this.tabXMLExport.Text = "XML-Export";
            // 
            // grpZuordnung
            // 
            this.grpZuordnung.Controls.Add(this.buShRightAll);
            this.grpZuordnung.Controls.Add(this.laMerkmale);
            this.grpZuordnung.Controls.Add(this.laGewMerkmale);
            this.grpZuordnung.Controls.Add(this.laMenü);
            this.grpZuordnung.Controls.Add(this.laUMenü);
            this.grpZuordnung.Controls.Add(this.cobArt);
            this.grpZuordnung.Controls.Add(this.cobBereich);
            this.grpZuordnung.Controls.Add(this.buShRight);
            this.grpZuordnung.Controls.Add(this.trvGewählt);
            this.grpZuordnung.Controls.Add(this.trvAuswahl);
            this.grpZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpZuordnung.Location = new System.Drawing.Point(0, 184);
            this.grpZuordnung.Name = "grpZuordnung";
            this.grpZuordnung.Size = new System.Drawing.Size(556, 407);
            this.grpZuordnung.TabIndex = 50;
            this.grpZuordnung.TabStop = false;
            this.grpZuordnung.Text = "Zuordnung";
            // 
            // buShRightAll
            // 
            this.buShRightAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buShRightAll.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.buShRightAll.Image = (System.Drawing.Image)(resources.GetObject("buShRightAll.Image"));
            this.buShRightAll.Location = new System.Drawing.Point(256, 224);
            this.buShRightAll.Name = "buShRightAll";
            this.buShRightAll.Size = new System.Drawing.Size(56, 47);
            this.buShRightAll.TabIndex = 33;
            this.toolTip.SetToolTip(this.buShRightAll, "Leertaste drücken, um den Button zu aktivieren");
            this.buShRightAll.Visible = false;
            // 
            // laMerkmale
            // 
            this.laMerkmale.Location = new System.Drawing.Point(8, 112);
            this.laMerkmale.Name = "laMerkmale";
            this.laMerkmale.Size = new System.Drawing.Size(136, 16);
            this.laMerkmale.TabIndex = 32;
            this.laMerkmale.Text = "Verfügbare Merkmale:";
            this.laMerkmale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laGewMerkmale
            // 
            this.laGewMerkmale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laGewMerkmale.Location = new System.Drawing.Point(320, 112);
            this.laGewMerkmale.Name = "laGewMerkmale";
            this.laGewMerkmale.Size = new System.Drawing.Size(120, 16);
            this.laGewMerkmale.TabIndex = 31;
            this.laGewMerkmale.Text = "Gewählte Merkmale:";
            this.laGewMerkmale.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laMenü
            // 
            this.laMenü.Location = new System.Drawing.Point(8, 32);
            this.laMenü.Name = "laMenü";
            this.laMenü.Size = new System.Drawing.Size(48, 24);
            this.laMenü.TabIndex = 30;
            this.laMenü.Text = "Menü";
            this.laMenü.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laUMenü
            // 
            this.laUMenü.Location = new System.Drawing.Point(8, 64);
            this.laUMenü.Name = "laUMenü";
            this.laUMenü.Size = new System.Drawing.Size(72, 24);
            this.laUMenü.TabIndex = 29;
            this.laUMenü.Text = "Untermenü";
            this.laUMenü.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobArt
            // 
            this.cobArt.BackColor = System.Drawing.Color.Beige;
            this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobArt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobArt.ItemHeight = 13;
            this.cobArt.Location = new System.Drawing.Point(80, 64);
            this.cobArt.Name = "cobArt";
            this.cobArt.Protected = true;
            this.cobArt.Size = new System.Drawing.Size(128, 21);
            this.cobArt.TabIndex = 18;
            this.cobArt.TabStop = false;
            this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged);
            // 
            // cobBereich
            // 
            this.cobBereich.BackColor = System.Drawing.Color.Beige;
            this.cobBereich.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBereich.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.cobBereich.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBereich.ItemHeight = 13;
            this.cobBereich.Location = new System.Drawing.Point(80, 32);
            this.cobBereich.MaxDropDownItems = 20;
            this.cobBereich.Name = "cobBereich";
            this.cobBereich.Protected = true;
            this.cobBereich.Size = new System.Drawing.Size(128, 21);
            this.cobBereich.TabIndex = 17;
            this.cobBereich.TabStop = false;
            this.toolTip.SetToolTip(this.cobBereich, "Das Modul, für die die exportierten Daten gewählt werden sollen");
            this.cobBereich.SelectedIndexChanged += new System.EventHandler(this.cobBereich_SelectedIndexChanged_1);
            // 
            // buShRight
            // 
            this.buShRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buShRight.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.buShRight.Image = (System.Drawing.Image)(resources.GetObject("buShRight.Image"));
            this.buShRight.Location = new System.Drawing.Point(256, 232);
            this.buShRight.Name = "buShRight";
            this.buShRight.Size = new System.Drawing.Size(56, 48);
            this.buShRight.TabIndex = 20;
            this.toolTip.SetToolTip(this.buShRight, "Leertaste drücken, um den Button zu aktivieren");
            this.buShRight.Click += new System.EventHandler(this.buÜbernehmen_Click);
            // 
            // trvGewählt
            // 
            this.trvGewählt.AllowDrop = true;
            this.trvGewählt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.trvGewählt.BackColor = System.Drawing.Color.Beige;
            this.trvGewählt.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.trvGewählt.ForeColor = System.Drawing.SystemColors.ControlText;
            this.trvGewählt.ItemHeight = 18;
            this.trvGewählt.Location = new System.Drawing.Point(320, 136);
            this.trvGewählt.Name = "trvGewählt";
            this.trvGewählt.Protected = true;
            this.trvGewählt.Size = new System.Drawing.Size(232, 259);
            this.trvGewählt.TabIndex = 21;
            this.trvGewählt.TabStop = false;
            this.trvGewählt.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvGewählt_AfterCheck);
            this.trvGewählt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvGewählt_MouseUp);
            // 
            // trvAuswahl
            // 
            this.trvAuswahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.trvAuswahl.BackColor = System.Drawing.Color.Beige;
            this.trvAuswahl.CheckBoxes = true;
            this.trvAuswahl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.trvAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.trvAuswahl.ItemHeight = 18;
            this.trvAuswahl.Location = new System.Drawing.Point(8, 136);
            this.trvAuswahl.Name = "trvAuswahl";
            this.trvAuswahl.Protected = true;
            this.trvAuswahl.Size = new System.Drawing.Size(240, 256);
            this.trvAuswahl.Sorted = true;
            this.trvAuswahl.TabIndex = 19;
            this.trvAuswahl.TabStop = false;
            this.trvAuswahl.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trvAuswahl_AfterCheck);
            // 
            // grpKonfiguratorAllg
            // 
            this.grpKonfiguratorAllg.Controls.Add(this.laBearbeiter);
            this.grpKonfiguratorAllg.Controls.Add(this.tbBearbeiter);
            this.grpKonfiguratorAllg.Controls.Add(this.laBemerkung);
            this.grpKonfiguratorAllg.Controls.Add(this.laDatum);
            this.grpKonfiguratorAllg.Controls.Add(this.laExportName);
            this.grpKonfiguratorAllg.Controls.Add(this.tbDatum);
            this.grpKonfiguratorAllg.Controls.Add(this.tbName);
            this.grpKonfiguratorAllg.Controls.Add(this.riBeschreibung);
            this.grpKonfiguratorAllg.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpKonfiguratorAllg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.grpKonfiguratorAllg.Location = new System.Drawing.Point(0, 0);
            this.grpKonfiguratorAllg.Name = "grpKonfiguratorAllg";
            this.grpKonfiguratorAllg.Size = new System.Drawing.Size(556, 184);
            this.grpKonfiguratorAllg.TabIndex = 48;
            this.grpKonfiguratorAllg.TabStop = false;
            this.grpKonfiguratorAllg.Text = "Allgemein";
            // 
            // laBearbeiter
            // 
            this.laBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laBearbeiter.Location = new System.Drawing.Point(412, 64);
            this.laBearbeiter.Name = "laBearbeiter";
            this.laBearbeiter.Size = new System.Drawing.Size(64, 24);
            this.laBearbeiter.TabIndex = 23;
            this.laBearbeiter.Text = "Bearbeiter";
            this.laBearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBearbeiter
            // 
            this.tbBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBearbeiter.BackColor = System.Drawing.Color.Beige;
            this.tbBearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBearbeiter.Location = new System.Drawing.Point(484, 64);
            this.tbBearbeiter.Name = "tbBearbeiter";
            this.tbBearbeiter.Protected = true;
            this.tbBearbeiter.ReadOnly = true;
            this.tbBearbeiter.Size = new System.Drawing.Size(64, 20);
            this.tbBearbeiter.TabIndex = 22;
            this.tbBearbeiter.TabStop = false;
            // 
            // laBemerkung
            // 
            this.laBemerkung.Location = new System.Drawing.Point(8, 72);
            this.laBemerkung.Name = "laBemerkung";
            this.laBemerkung.Size = new System.Drawing.Size(88, 24);
            this.laBemerkung.TabIndex = 21;
            this.laBemerkung.Text = "Bemerkungen";
            this.laBemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatum
            // 
            this.laDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.laDatum.Location = new System.Drawing.Point(412, 32);
            this.laDatum.Name = "laDatum";
            this.laDatum.Size = new System.Drawing.Size(48, 24);
            this.laDatum.TabIndex = 19;
            this.laDatum.Text = "Datum";
            this.laDatum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laExportName
            // 
            this.laExportName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.laExportName.Location = new System.Drawing.Point(8, 32);
            this.laExportName.Name = "laExportName";
            this.laExportName.Size = new System.Drawing.Size(48, 24);
            this.laExportName.TabIndex = 18;
            this.laExportName.Text = "Name";
            this.laExportName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDatum
            // 
            this.tbDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDatum.BackColor = System.Drawing.Color.Beige;
            this.tbDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbDatum.Location = new System.Drawing.Point(484, 32);
            this.tbDatum.Name = "tbDatum";
            this.tbDatum.Protected = true;
            this.tbDatum.ReadOnly = true;
            this.tbDatum.Size = new System.Drawing.Size(64, 20);
            this.tbDatum.TabIndex = 14;
            this.tbDatum.TabStop = false;
            // 
            // tbName
            // 
            this.tbName.BackColor = System.Drawing.Color.Beige;
            this.tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbName.Location = new System.Drawing.Point(56, 32);
            this.tbName.Name = "tbName";
            this.tbName.Protected = true;
            this.tbName.ReadOnly = true;
            this.tbName.Size = new System.Drawing.Size(264, 20);
            this.tbName.TabIndex = 15;
            this.tbName.TabStop = false;
            // 
            // riBeschreibung
            // 
            this.riBeschreibung.AcceptsTab = true;
            this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.riBeschreibung.BackColor = System.Drawing.Color.Beige;
            this.riBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.riBeschreibung.HideSelection = false;
            this.riBeschreibung.Location = new System.Drawing.Point(8, 96);
            this.riBeschreibung.Name = "riBeschreibung";
            this.riBeschreibung.Protected = true;
            this.riBeschreibung.ReadOnly = true;
            this.riBeschreibung.Size = new System.Drawing.Size(544, 80);
            this.riBeschreibung.TabIndex = 16;
            this.riBeschreibung.TabStop = false;
            this.riBeschreibung.Text = "";
            // 
            // buXPortDaten
            // 
            this.buXPortDaten.MergeIndex = 0;
            this.buXPortDaten.Text = "Daten";
            this.buXPortDaten.Click += new System.EventHandler(this.buXPortDaten_Click);
            // 
            // buXPortSchema
            // 
            this.buXPortSchema.MergeIndex = 1;
            this.buXPortSchema.Text = "Struktur";
            this.buXPortSchema.Click += new System.EventHandler(this.buXPortSchema_Click);
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.IsExport = true;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(432, 587);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 46;
            // 
            // XmlExportdialog
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.PageTabList;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1004, 688);
            this.Controls.Add(this.ucSuchPanel);
            this.Controls.Add(this.tcXMLExport);
            this.Name = "XmlExportdialog";
            this.Text = "XML - Export";
            this.Controls.SetChildIndex(this.tcXMLExport, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolStripBase, 0);
            this.tcXMLExport.ResumeLayout(false);
            this.tabXMLExport.ResumeLayout(false);
            this.grpZuordnung.ResumeLayout(false);
            this.grpKonfiguratorAllg.ResumeLayout(false);
            this.grpKonfiguratorAllg.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
