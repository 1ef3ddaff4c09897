/*
 * Provides a Windows Forms dialog that builds stored XML import mappings and then imports XML data
 * through them. A stored mapping chosen in the search panel is loaded by LoadSchema and ReadSchema
 * into trvModul. For a new mapping, an external XSD is read into trvImportstruktur, and the
 * members of an internal entity type are read by reflection into trvModul through FindStructure
 * and ReadFieldInfos. The user drags external leaves onto matching internal leaves. Saving prunes
 * unmapped nodes with DeleteNodes, rebuilds the schema in SetSchema and SetDataTable, and stores
 * it; a data import shows an XML file in trvImportDaten and hands its record nodes with trvModul's
 * nodes to ObjektErsteller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Schema;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using XMLExport.Komponenten;
using XMLExport.Verarbeitung;

using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;

using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;

using DatabaseLibrary;

namespace XMLExport.Dialoge
{
	/// <summary>
	/// Import dialog on the ZephirBaseForm2 base; the fields schema, extschema and dokument carry
	/// state between the toolbar handlers, and isImportable and schema drive the toolbar state set
	/// in UpdateButtons.
	/// </summary>
	public class XMLImportDialog : ZephirBaseForm2
	{
		#region protected Deklarationen

		/// <summary>
		/// Set to true only by Neu; while true, UpdateButtons offers the structure import and keeps
		/// edit, save and delete disabled.
		/// </summary>
		protected bool					isImportable;

		/// <summary>
		/// Mapping being viewed or edited; null means none is loaded, in which case
		/// tsSaveSchema_Click creates a fresh XSDNeu and tsImportDaten_Click refuses to run.
		/// </summary>
		protected XSDNeu				schema;
		/// <summary>
		/// External XSD loaded from a file by tsImportSchema_Click; it is read only to fill
		/// trvImportstruktur.
		/// </summary>
		protected XSDNeu				extschema;
		/// <summary>
		/// XML file loaded by tsImportDaten_Click; tsSaveDaten_Click stops with a message while it
		/// is null.
		/// </summary>
		protected XMLNeu				dokument;
		protected ObjektErsteller		o;
		/// <summary>
		/// Node under the last right-click in trvModul or trvImportDaten, removed by
		/// miDeleteNode_Click.
		/// </summary>
		protected ExportTreeNode		ClickedNode;
		/// <summary>
		/// Context menu holding miDeleteNode, built in the constructor and shown by both MouseUp
		/// handlers.
		/// </summary>
		protected System.Windows.Forms.ContextMenu datenCntMenue;

		#endregion

		#region Steuerelemente

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripSplitButton tsImport;
		private System.Windows.Forms.ToolStripMenuItem tsImportSchema;
		private System.Windows.Forms.ToolStripMenuItem tsImportDaten;
		private System.Windows.Forms.ToolStripSplitButton tsSpeichernDropDown;
		private System.Windows.Forms.ToolStripMenuItem tsSpeichernStruktur;
		private System.Windows.Forms.ToolStripMenuItem tsSpeichernDaten;
		private System.Windows.Forms.GroupBox grpKonfiguratorAllg;
		private ZephirLabel label5;
		private ZephirLabel label3;
		private ZephirLabel label6;
		private ZephirTextBox tbDatum;
		private ZephirTextBox tbName;
		private ZephirRichTextBox riBeschreibung;
		private XMLSchemaSuchPanel ucSuchPanel;
		private System.Windows.Forms.TabPage tabAllg;
		private System.Windows.Forms.TabPage tabDaten;
		private ZephirTreeView trvImportDaten;
		private System.Windows.Forms.ContextMenu cntMenuSpeichern;
		private System.Windows.Forms.GroupBox grpZuordnung;
		private ZephirLabel label4;
		private ZephirLabel label2;
		private ZephirComboBox cobArt;
		private ZephirTreeView trvModul;
		private ZephirLabel label8;
		private ZephirTreeView trvImportstruktur;
		private System.Windows.Forms.Panel panel1;
		private ZephirLabel label7;
		private ZephirTabControl tcXMLImport;
		private System.Windows.Forms.MenuItem miDeleteNode;
		private ZephirLabel label13;
		private System.Windows.Forms.Panel panel2;
		private ZephirLabel label14;
		private ZephirLabel label15;
		private ZephirLabel label16;
		private ZephirLabel label17;
		private ZephirLabel label20;
		private ZephirLabel label21;
		private ZephirLabel label22;
		private ZephirLabel label23;
		private System.Windows.Forms.Panel panel4;
		private ZephirLabel label38;
		private ZephirLabel label39;
		private ZephirLabel label40;
		private ZephirLabel label41;
		private ZephirLabel label42;
		private ZephirLabel label43;
		private ZephirLabel label9;
		private ZephirTextBox tbBearbeiter;
		private System.Windows.Forms.GroupBox grpDaten;
		private ImageList imageList;

		#endregion


		#region Konstruktoren, Destruktoren

		/// <summary>
		/// When no current user is set, the constructor returns right after InitializeComponent, so
		/// no handlers are hooked, the toolbar is not rearranged and no search is started.
		/// </summary>
		public XMLImportDialog(User user) : base(CallaTia.LizenzTyp.Free, "00")
		{
			//
			// Required for Windows Form Designer support
			//		
			InitializeComponent();
			

			if(WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
			{
				return;
			}
		
		
			this.ActiveControl = ucSuchPanel;

			this.user = user;
			// The designer sets IsExport to true, so this override has to come after
			// InitializeComponent.
			ucSuchPanel.IsExport = false;
			InitZephirBaseClass(ucSuchPanel, tcXMLImport, false);
				
			// Only Artikel and Auftrag are offered here, although FindStructure also handles
			// Lieferantenkatalog and Bestellung, which FillCobArten adds.
			cobArt.Items.AddRange(new object[]{Sprachtools.Translate("Artikel"),Sprachtools.Translate("Auftrag")});

			// The import split button goes in at toolbar index 3, and the save drop-down takes the
			// position of the base save button, which is hidden right after.
			toolStripBase.Items.Insert(3,tsImport);
			toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsSpeichern),tsSpeichernDropDown);

			tsSpeichern.Visible = false;

			// Picking a stored mapping in the search list loads it through
			// lvMuster_SelectedIndexChanged.
			ucSuchPanel.MusterListView.SelectedIndexChanged +=new EventHandler(lvMuster_SelectedIndexChanged);

			// trvImportstruktur has no DragEnter handler and the designer does not set AllowDrop
			// on it, so drops land only on trvModul; trvImportstruktur acts as the drag source
			// through ItemDrag.
			trvModul.DragDrop += new DragEventHandler(this.treeView_DragDrop);
			trvImportstruktur.DragDrop += new DragEventHandler(this.treeView_DragDrop);
			trvImportstruktur.ItemDrag += new ItemDragEventHandler(this.treeView_ItemDrag);
			trvModul.DragEnter  += new DragEventHandler(this.treeView_DragEnter);
			
			// miDeleteNode is the only item of this menu; the designer creates it but attaches it
			// to no menu.
			datenCntMenue = new System.Windows.Forms.ContextMenu();
			datenCntMenue.MenuItems.Add(miDeleteNode);
			
			// Fills the search list before UpdateButtons sets the first toolbar state, which
			// depends on schema still being null.
			ucSuchPanel.SucheBeginnen();
			UpdateButtons();

		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: the search panel on the left and a tab control with the structure tab
		/// (general fields, external tree, internal tree, colour legends) and the data tab
		/// (trvImportDaten and its legend); the import and save split buttons built here are placed
		/// into the toolbar by the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XMLImportDialog));
			this.ucSuchPanel = new XMLSchemaSuchPanel();
			this.tcXMLImport = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabAllg = new System.Windows.Forms.TabPage();
			this.grpZuordnung = new System.Windows.Forms.GroupBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.trvModul = new WindowsControlLibrary.BaseControls.ZephirTreeView();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.trvImportstruktur = new WindowsControlLibrary.BaseControls.ZephirTreeView();
			this.grpKonfiguratorAllg = new System.Windows.Forms.GroupBox();
			this.tbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbDatum = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.tabDaten = new System.Windows.Forms.TabPage();
			this.grpDaten = new System.Windows.Forms.GroupBox();
			this.trvImportDaten = new WindowsControlLibrary.BaseControls.ZephirTreeView();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cntMenuSpeichern = new System.Windows.Forms.ContextMenu();
			this.tsImport = new System.Windows.Forms.ToolStripSplitButton();
			this.tsImportSchema = new System.Windows.Forms.ToolStripMenuItem();
			this.tsImportDaten = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSpeichernDropDown = new System.Windows.Forms.ToolStripSplitButton();
			this.tsSpeichernStruktur = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSpeichernDaten = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteNode = new System.Windows.Forms.MenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.tcXMLImport.SuspendLayout();
			this.tabAllg.SuspendLayout();
			this.grpZuordnung.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel1.SuspendLayout();
			this.grpKonfiguratorAllg.SuspendLayout();
			this.tabDaten.SuspendLayout();
			this.grpDaten.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tsVerwerfen
			// 
			this.tsVerwerfen.Visible = false;
			// 
			// tsImport
			// 
			this.tsImport.AutoSize = false;
			this.tsImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsImportSchema,
				this.tsImportDaten});
			this.tsImport.Image = WindowsControlLibrary.Properties.Resources.open_folder;
			this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsImport.Name = "tsImport";
			this.tsImport.Size = new System.Drawing.Size(81, 36);
			this.tsImport.Text = "Import";
			this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsImport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tsImportSchema
			// 
			this.tsImportSchema.Name = "tsImportSchema";
			this.tsImportSchema.Size = new System.Drawing.Size(100, 22);
			this.tsImportSchema.Text = "Struktur";
			this.tsImportSchema.Click += new System.EventHandler(this.tsImportSchema_Click);
			// 
			// tsImportDaten
			// 
			this.tsImportDaten.Name = "tsImportDaten";
			this.tsImportDaten.Size = new System.Drawing.Size(100, 22);
			this.tsImportDaten.Text = "Daten";
			this.tsImportDaten.Click += new System.EventHandler(this.tsImportDaten_Click);
			// 
			// tsSpeichernDropDown
			// 
			this.tsSpeichernDropDown.AutoSize = false;
			this.tsSpeichernDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tsSpeichernStruktur,
				this.tsSpeichernDaten});
			this.tsSpeichernDropDown.Image = WindowsControlLibrary.Properties.Resources.Diskette_grau;
			this.tsSpeichernDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsSpeichernDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSpeichernDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsSpeichernDropDown.Name = "tsSpeichernDropDown";
			this.tsSpeichernDropDown.Size = new System.Drawing.Size(81, 36);
			this.tsSpeichernDropDown.Text = "Speichern";
			this.tsSpeichernDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsSpeichernDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			// 
			// tsSpeichernStruktur
			// 
			this.tsSpeichernStruktur.Name = "tsSpeichernStruktur";
			this.tsSpeichernStruktur.Size = new System.Drawing.Size(100, 22);
			this.tsSpeichernStruktur.Text = "Struktur";
			this.tsSpeichernStruktur.Click += new System.EventHandler(this.tsSaveSchema_Click);
			// 
			// tsSpeichernDaten
			// 
			this.tsSpeichernDaten.Name = "tsSpeichernDaten";
			this.tsSpeichernDaten.Size = new System.Drawing.Size(100, 22);
			this.tsSpeichernDaten.Text = "Daten";
			this.tsSpeichernDaten.Click += new System.EventHandler(this.tsSaveDaten_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(312, 640);
			this.buAbbrechen.Name = "buAbbrechen";
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(232, 640);
			this.buOK.Name = "buOK";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(392, 640);
			this.buErweitern.Name = "buErweitern";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.Extended = true;
			this.ucSuchPanel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.ucSuchPanel.IsExport = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 56);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Size = new System.Drawing.Size(432, 584);
			this.ucSuchPanel.TabIndex = 47;
			// 
			// tcXMLImport
			// 
			this.tcXMLImport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tcXMLImport.Controls.Add(this.tabAllg);
			this.tcXMLImport.Controls.Add(this.tabDaten);
			this.tcXMLImport.Location = new System.Drawing.Point(440, 64);
			this.tcXMLImport.Name = "tcXMLImport";
			this.tcXMLImport.SelectedIndex = 0;
			this.tcXMLImport.Size = new System.Drawing.Size(584, 600);
			this.tcXMLImport.TabIndex = 48;
			this.tcXMLImport.SelectedIndexChanged += new System.EventHandler(this.tcXMLImport_SelectedIndexChanged);
			// 
			// tabAllg
			// 
			this.tabAllg.Controls.Add(this.grpZuordnung);
			this.tabAllg.Controls.Add(this.grpKonfiguratorAllg);
			this.tabAllg.Location = new System.Drawing.Point(4, 24);
			this.tabAllg.Name = "tabAllg";
			this.tabAllg.Size = new System.Drawing.Size(576, 572);
			this.tabAllg.TabIndex = 0;
			this.tabAllg.Text = "Import-Struktur";
			// 
			// grpZuordnung
			// 
			this.grpZuordnung.Controls.Add(this.panel4);
			this.grpZuordnung.Controls.Add(this.label7);
			this.grpZuordnung.Controls.Add(this.panel1);
			this.grpZuordnung.Controls.Add(this.label4);
			this.grpZuordnung.Controls.Add(this.label2);
			this.grpZuordnung.Controls.Add(this.cobArt);
			this.grpZuordnung.Controls.Add(this.trvModul);
			this.grpZuordnung.Controls.Add(this.label8);
			this.grpZuordnung.Controls.Add(this.trvImportstruktur);
			this.grpZuordnung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpZuordnung.Location = new System.Drawing.Point(0, 232);
			this.grpZuordnung.Name = "grpZuordnung";
			this.grpZuordnung.Size = new System.Drawing.Size(576, 340);
			this.grpZuordnung.TabIndex = 52;
			this.grpZuordnung.TabStop = false;
			this.grpZuordnung.Text = "Strukturzuordnung";
			// 
			// panel4
			// 
			this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.label38);
			this.panel4.Controls.Add(this.label39);
			this.panel4.Controls.Add(this.label40);
			this.panel4.Controls.Add(this.label41);
			this.panel4.Controls.Add(this.label42);
			this.panel4.Controls.Add(this.label43);
			this.panel4.Location = new System.Drawing.Point(240, 232);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(320, 80);
			this.panel4.TabIndex = 43;
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(40, 8);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(100, 16);
			this.label38.TabIndex = 5;
			this.label38.Text = "Strukturknoten";
			// 
			// label39
			// 
			this.label39.BackColor = System.Drawing.Color.PapayaWhip;
			this.label39.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label39.Location = new System.Drawing.Point(8, 32);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(24, 16);
			this.label39.TabIndex = 4;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(40, 56);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(184, 16);
			this.label40.TabIndex = 3;
			this.label40.Text = "Zugeordnetes externes Element";
			// 
			// label41
			// 
			this.label41.BackColor = System.Drawing.Color.LightSalmon;
			this.label41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label41.Location = new System.Drawing.Point(8, 56);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(24, 16);
			this.label41.TabIndex = 2;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(40, 32);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(100, 16);
			this.label42.TabIndex = 1;
			this.label42.Text = "Internes Element";
			// 
			// label43
			// 
			this.label43.BackColor = System.Drawing.Color.LemonChiffon;
			this.label43.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label43.Location = new System.Drawing.Point(8, 8);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(24, 16);
			this.label43.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label7.Location = new System.Drawing.Point(16, 216);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(56, 16);
			this.label7.TabIndex = 42;
			this.label7.Text = "Legende";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.label22);
			this.panel1.Controls.Add(this.label23);
			this.panel1.Controls.Add(this.label20);
			this.panel1.Controls.Add(this.label21);
			this.panel1.Location = new System.Drawing.Point(16, 232);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(216, 80);
			this.panel1.TabIndex = 41;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(40, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(128, 16);
			this.label22.TabIndex = 9;
			this.label22.Text = "Externes Element";
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.LightSalmon;
			this.label23.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label23.Location = new System.Drawing.Point(8, 56);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(24, 16);
			this.label23.TabIndex = 8;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(40, 8);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(136, 16);
			this.label20.TabIndex = 7;
			this.label20.Text = "Externer Strukturknoten";
			// 
			// label21
			// 
			this.label21.BackColor = System.Drawing.Color.LemonChiffon;
			this.label21.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label21.Location = new System.Drawing.Point(8, 8);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(24, 16);
			this.label21.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 16);
			this.label4.TabIndex = 40;
			this.label4.Text = "Externe Struktur";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(304, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 24);
			this.label2.TabIndex = 38;
			this.label2.Text = "Internes Modul";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobArt
			// 
			this.cobArt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cobArt.BackColor = System.Drawing.Color.Beige;
			this.cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobArt.Location = new System.Drawing.Point(416, 21);
			this.cobArt.Name = "cobArt";
			this.cobArt.Protected = true;
			this.cobArt.Size = new System.Drawing.Size(144, 23);
			this.cobArt.TabIndex = 37;
			this.cobArt.TabStop = false;
			this.cobArt.SelectedIndexChanged += new System.EventHandler(this.cobArt_SelectedIndexChanged_1);
			// 
			// trvModul
			// 
			this.trvModul.AllowDrop = true;
			this.trvModul.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trvModul.BackColor = System.Drawing.Color.Beige;
			this.trvModul.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvModul.ImageIndex = -1;
			this.trvModul.Location = new System.Drawing.Point(240, 77);
			this.trvModul.Name = "trvModul";
			this.trvModul.Protected = true;
			this.trvModul.SelectedImageIndex = -1;
			this.trvModul.Size = new System.Drawing.Size(320, 122);
			this.trvModul.TabIndex = 35;
			this.trvModul.TabStop = false;
			this.trvModul.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvModul_MouseUp);
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.Location = new System.Drawing.Point(240, 53);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 24);
			this.label8.TabIndex = 32;
			this.label8.Text = "Zuordnungsstruktur";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// trvImportstruktur
			// 
			this.trvImportstruktur.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trvImportstruktur.BackColor = System.Drawing.Color.Beige;
			this.trvImportstruktur.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvImportstruktur.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvImportstruktur.ImageIndex = -1;
			this.trvImportstruktur.ItemHeight = 18;
			this.trvImportstruktur.Location = new System.Drawing.Point(16, 77);
			this.trvImportstruktur.Name = "trvImportstruktur";
			this.trvImportstruktur.Protected = true;
			this.trvImportstruktur.SelectedImageIndex = -1;
			this.trvImportstruktur.Size = new System.Drawing.Size(216, 123);
			this.trvImportstruktur.Sorted = true;
			this.trvImportstruktur.TabIndex = 19;
			this.trvImportstruktur.TabStop = false;
			// 
			// grpKonfiguratorAllg
			// 
			this.grpKonfiguratorAllg.Controls.Add(this.tbBearbeiter);
			this.grpKonfiguratorAllg.Controls.Add(this.label9);
			this.grpKonfiguratorAllg.Controls.Add(this.label5);
			this.grpKonfiguratorAllg.Controls.Add(this.label3);
			this.grpKonfiguratorAllg.Controls.Add(this.label6);
			this.grpKonfiguratorAllg.Controls.Add(this.tbDatum);
			this.grpKonfiguratorAllg.Controls.Add(this.tbName);
			this.grpKonfiguratorAllg.Controls.Add(this.riBeschreibung);
			this.grpKonfiguratorAllg.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpKonfiguratorAllg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.grpKonfiguratorAllg.Location = new System.Drawing.Point(0, 0);
			this.grpKonfiguratorAllg.Name = "grpKonfiguratorAllg";
			this.grpKonfiguratorAllg.Size = new System.Drawing.Size(576, 232);
			this.grpKonfiguratorAllg.TabIndex = 48;
			this.grpKonfiguratorAllg.TabStop = false;
			this.grpKonfiguratorAllg.Text = "Allgemein";
			// 
			// tbBearbeiter
			// 
			this.tbBearbeiter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBearbeiter.BackColor = System.Drawing.Color.Beige;
			this.tbBearbeiter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiter.Location = new System.Drawing.Point(496, 64);
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Protected = true;
			this.tbBearbeiter.ReadOnly = true;
			this.tbBearbeiter.Size = new System.Drawing.Size(64, 20);
			this.tbBearbeiter.TabIndex = 23;
			this.tbBearbeiter.TabStop = false;
			this.tbBearbeiter.Text = "";
			// 
			// label9
			// 
			this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label9.Location = new System.Drawing.Point(416, 64);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(64, 24);
			this.label9.TabIndex = 22;
			this.label9.Text = "Bearbeiter";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 72);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 24);
			this.label5.TabIndex = 21;
			this.label5.Text = "Bemerkungen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(416, 32);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 24);
			this.label3.TabIndex = 19;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(48, 24);
			this.label6.TabIndex = 18;
			this.label6.Text = "Name";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbDatum
			// 
			this.tbDatum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tbDatum.BackColor = System.Drawing.Color.Beige;
			this.tbDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbDatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatum.Location = new System.Drawing.Point(496, 32);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.Protected = true;
			this.tbDatum.ReadOnly = true;
			this.tbDatum.Size = new System.Drawing.Size(64, 20);
			this.tbDatum.TabIndex = 14;
			this.tbDatum.TabStop = false;
			this.tbDatum.Text = "";
			// 
			// tbName
			// 
			this.tbName.BackColor = System.Drawing.Color.Beige;
			this.tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbName.Location = new System.Drawing.Point(64, 32);
			this.tbName.Name = "tbName";
			this.tbName.Protected = true;
			this.tbName.ReadOnly = true;
			this.tbName.Size = new System.Drawing.Size(272, 20);
			this.tbName.TabIndex = 15;
			this.tbName.TabStop = false;
			this.tbName.Text = "";
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.riBeschreibung.BackColor = System.Drawing.Color.Beige;
			this.riBeschreibung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point(16, 96);
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Protected = true;
			this.riBeschreibung.ReadOnly = true;
			this.riBeschreibung.Size = new System.Drawing.Size(544, 120);
			this.riBeschreibung.TabIndex = 16;
			this.riBeschreibung.Text = "";
			// 
			// tabDaten
			// 
			this.tabDaten.Controls.Add(this.grpDaten);
			this.tabDaten.Location = new System.Drawing.Point(4, 24);
			this.tabDaten.Name = "tabDaten";
			this.tabDaten.Size = new System.Drawing.Size(576, 572);
			this.tabDaten.TabIndex = 2;
			this.tabDaten.Text = "Import-Daten";
			// 
			// grpDaten
			// 
			this.grpDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpDaten.Controls.Add(this.trvImportDaten);
			this.grpDaten.Controls.Add(this.panel2);
			this.grpDaten.Controls.Add(this.label13);
			this.grpDaten.Location = new System.Drawing.Point(8, 8);
			this.grpDaten.Name = "grpDaten";
			this.grpDaten.Size = new System.Drawing.Size(568, 504);
			this.grpDaten.TabIndex = 45;
			this.grpDaten.TabStop = false;
			this.grpDaten.Text = "Importdaten";
			// 
			// trvImportDaten
			// 
			this.trvImportDaten.AllowDrop = true;
			this.trvImportDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trvImportDaten.BackColor = System.Drawing.Color.Beige;
			this.trvImportDaten.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.trvImportDaten.ForeColor = System.Drawing.SystemColors.ControlText;
			this.trvImportDaten.ImageIndex = -1;
			this.trvImportDaten.ItemHeight = 18;
			this.trvImportDaten.Location = new System.Drawing.Point(8, 29);
			this.trvImportDaten.Name = "trvImportDaten";
			this.trvImportDaten.Protected = true;
			this.trvImportDaten.SelectedImageIndex = -1;
			this.trvImportDaten.Size = new System.Drawing.Size(552, 379);
			this.trvImportDaten.Sorted = true;
			this.trvImportDaten.TabIndex = 35;
			this.trvImportDaten.TabStop = false;
			this.trvImportDaten.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvImportDaten_MouseUp);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label17);
			this.panel2.Controls.Add(this.label16);
			this.panel2.Controls.Add(this.label14);
			this.panel2.Controls.Add(this.label15);
			this.panel2.Location = new System.Drawing.Point(16, 432);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(264, 56);
			this.panel2.TabIndex = 43;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(39, 8);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(184, 16);
			this.label17.TabIndex = 5;
			this.label17.Text = "Strukturknoten";
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.Color.LemonChiffon;
			this.label16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label16.Location = new System.Drawing.Point(8, 8);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(24, 16);
			this.label16.TabIndex = 4;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(40, 32);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(184, 16);
			this.label14.TabIndex = 3;
			this.label14.Text = "Datenelemente";
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.Color.LightCoral;
			this.label15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label15.Location = new System.Drawing.Point(8, 32);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(24, 16);
			this.label15.TabIndex = 2;
			// 
			// label13
			// 
			this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label13.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			this.label13.Location = new System.Drawing.Point(16, 416);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(80, 16);
			this.label13.TabIndex = 44;
			this.label13.Text = "Legende";
			// 
			// miDeleteNode
			// 
			this.miDeleteNode.Index = -1;
			this.miDeleteNode.Text = "Entfernen";
			this.miDeleteNode.Click += new System.EventHandler(this.miDeleteNode_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// XMLImportDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1024, 669);
			this.Controls.Add(this.tcXMLImport);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "XMLImportDialog";
			this.Text = "XML-Import";
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolStripBase, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcXMLImport, 0);
			this.tcXMLImport.ResumeLayout(false);
			this.tabAllg.ResumeLayout(false);
			this.grpZuordnung.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.grpKonfiguratorAllg.ResumeLayout(false);
			this.tabDaten.ResumeLayout(false);
			this.grpDaten.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
				
	
		#region überschriebene ZephirBaseclass-Methoden
		
		/// <summary>
		/// Returns null; this dialog's data lives in schema and dokument rather than in a base
		/// record.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get { return null;}
		}
		
		/// <summary>
		/// Sets toolbar state in two passes. The first pass depends on isImportable and schema, and
		/// the second, whenever trvModul has any node, enables save, both imports and the structure
		/// save while keeping edit off. Example: with a stored mapping (IsNew false) the first pass
		/// changes nothing, and after Bearbeiten fills trvModul the second pass enables saving.
		/// </summary>
		protected override void UpdateButtons()
		{

			if(isImportable == true)
			{
				tsImport.Enabled = true;
				tsImportDaten.Enabled = false;
				tsImportSchema.Enabled = true;
				tsBearbeiten.Enabled = false;
				tsSpeichernDropDown.Enabled = false;
				tsLöschen.Enabled = false;
			}
			else
			{
				// A stored schema with IsNew false leaves the buttons as other handlers set them,
				// for example lvMuster_SelectedIndexChanged.
				if(schema != null)
				{
					if(schema.IsNew == true)
					{
						tsNeu.Enabled = true;
						tsBearbeiten.Enabled = false;
						tsLöschen.Enabled = false;
						tsImport.Enabled = true;
						tsSpeichernDropDown.Enabled = false;
					}
				}
				else
				{
					tsNeu.Enabled = true;
					tsBearbeiten.Enabled = false;
					tsImport.Enabled = false;
					tsLöschen.Enabled = false;
					tsSpeichernDropDown.Enabled = false;
				}	
			}

			// Runs after both branches, so a filled trvModul overrides any save and import flags
			// disabled above.
			if(trvModul.Nodes.Count > 0)
			{
				tsSpeichernDropDown.Enabled = true;
				tsSpeichernStruktur.Enabled = true;		
				tsImport.Enabled = true;
				tsImportDaten.Enabled = true;
				tsImportSchema.Enabled = true;
				tsBearbeiten.Enabled = false;
			}

		}		
		/// <summary>
		/// Returns true without storing anything; storing happens in tsSaveSchema_Click and
		/// tsSaveDaten_Click.
		/// </summary>
		protected override bool Speichern()
		{
			return true;	
		}
		/// <summary>
		/// Appends the members of the selected art to trvModul, since FindStructure does not clear
		/// the tree, and then uses SetEditable to lock the art choice and open trvModul for drops
		/// and the delete menu.
		/// </summary>
		protected override void Bearbeiten()
		{
			
			FindStructure((string)cobArt.SelectedItem);

			UpdateButtons();

			SetEditable(cobArt,false);
			SetEditable(trvModul,true);

		}
		/// <summary>
		/// Does nothing without a loaded schema; after confirmation it deletes the stored mapping,
		/// reloads the search list and empties the form.
		/// </summary>
		protected override void Löschen()
		{
			if(schema == null)
				return;

			if(MessageBox.Show(this,Sprachtools.Translate("Sind Sie sicher dass Sie die angelegte Importstruktur löschen wollen?"),Sprachtools.S_Achtung,MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				schema.Delete();
				ucSuchPanel.MusterListView.Items.Clear();
				ucSuchPanel.SucheBeginnen();
				LeereMaskeLaden(this);	
				editiermodus = false;
				UpdateButtons();
				SetEditable(this,false);
			}
		}
		/// <summary>
		/// Starts a new mapping by clearing the form and trvModul and dropping schema. tbDatum gets
		/// DateTime.Now as text, which SetSchemaInfos later parses back with Convert.ToDateTime.
		/// </summary>
		protected override void Neu()
		{
			LeereMaskeLaden(this);

			trvModul.Nodes.Clear();
			
			isImportable = true;
			schema = null;
						

			UpdateButtons();

			tcXMLImport.SelectedTab = tabAllg;
					
			tbDatum.Text = DateTime.Now.ToString();
			tbBearbeiter.Text = user.Username;
		}

		protected override void Verwerfen()
		{
		}
		#endregion
		/// <summary>
		/// tag is the list item's tag, converted to the stored mapping's integer ID.
		/// cobArt.FindString matches by prefix and returns -1 when schema.Art matches no item,
		/// which leaves the box with no selection.
		/// </summary>
		public void LoadSchema(object tag)
		{
		
			schema = new XSDNeu(user,Convert.ToInt32(tag),false);

			int sel = cobArt.FindString(schema.Art);
			cobArt.SelectedIndex = sel;
			tbName.Text = schema.Name;
			tbDatum.Text = schema.Datum.ToShortDateString();
			tbBearbeiter.Text = schema.Ersteller;

		}
		/// <summary>
		/// Clears ziel and the description, then walks the schema's top-level items. Each element
		/// with a complex type is expanded into ziel by BuildXmlSchemaElements, and the markup text
		/// of annotation documentation is appended to riBeschreibung. When schema is null, tbName
		/// takes the name of each top-level element in turn, so the last one wins; intern is passed
		/// on to colour mapped parents as internal.
		/// </summary>
		public void ReadSchema(XmlSchema inhalt,TreeView ziel, bool intern)
		{
			ziel.Nodes.Clear();
			riBeschreibung.Text = "";
			
			foreach(XmlSchemaObject o in inhalt.Items)
			{
				if(o is XmlSchemaElement)
				{
					XmlSchemaElement e = new XmlSchemaElement();
					e = (XmlSchemaElement)o;

					if(schema == null)
					{
						tbName.Text = e.Name;
						tbDatum.Text = DateTime.Now.ToString();
					}

					
					if(e.SchemaType is XmlSchemaComplexType)
					{
						XmlSchemaComplexType complex = new XmlSchemaComplexType();

						complex = (XmlSchemaComplexType)e.SchemaType;
	
						this.BuildXmlSchemaElements(complex, null, ziel,intern);
					}
				}
				else
				{
					if(o is XmlSchemaAnnotation)
					{
						foreach(XmlSchemaObject doc in ((XmlSchemaAnnotation)o).Items)
						{
							if(doc is XmlSchemaDocumentation)
							{
								foreach(System.Xml.XmlNode xn in ((XmlSchemaDocumentation)doc).Markup)
								{
									riBeschreibung.Text += xn.InnerText;

								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends Lieferantenkatalog and Bestellung after Artikel without clearing existing items,
		/// then selects index 0.
		/// </summary>
		public void FillCobArten()
		{
			cobArt.Items.Add(Sprachtools.Translate("Artikel"));
			cobArt.Items.Add(Sprachtools.Translate("Lieferantenkatalog"));
			cobArt.Items.Add(Sprachtools.Translate("Bestellung"));
			cobArt.SelectedIndex = 0;
		}

		/// <summary>
		/// schema must be non-null. Convert.ToDateTime throws a FormatException when tbDatum holds
		/// no parseable date, for example when it is empty.
		/// </summary>
		public void SetSchemaInfos()
		{
			
			schema.Name = tbName.Text;
			schema.Bereich = "";
			schema.Art = (string)cobArt.SelectedItem;
			schema.Datum = Convert.ToDateTime(tbDatum.Text);
		}

		/// <summary>
		/// Turns the children of a complex type's sequence into tree nodes. Only element items of
		/// the sequence are read; choices, groups or any-particles inside a sequence are
		/// skipped. Nested complex types recurse with ziel null, so
		/// only top-level elements go into ziel.
		/// </summary>
		public void BuildXmlSchemaElements(XmlSchemaComplexType t, ExportTreeNode parent, TreeView ziel, bool intern)
		{
			if(t.Particle is XmlSchemaSequence)
			{
				XmlSchemaSequence seq = new XmlSchemaSequence();

				foreach(XmlSchemaObject o in ((XmlSchemaSequence)t.Particle).Items)
				{
					XmlSchemaElement e = o as XmlSchemaElement;
					if(e == null)
						continue;

					ExportTreeNode elem = new ExportTreeNode();
					if(e.SchemaType is XmlSchemaComplexType)
					{
						elem.type = Datentypart.Complex;
						elem.BackColor = Color.LemonChiffon;
						XmlSchemaComplexType complex = new XmlSchemaComplexType();
													
						complex = (XmlSchemaComplexType)e.SchemaType;
						BuildXmlSchemaElements(complex, elem, null,intern);
					}
					else
					{
						// A non-complex child marks its parent Simple, so a parent holding a plain
						// element counts as a mapped leaf, like the result of a drop; with intern
						// it also gets the internal-element colour.
						elem.type = Datentypart.Extern;
						elem.BackColor = Color.LightSalmon;
						if(parent != null)
						{
							parent.type = Datentypart.Simple;
							if(intern == true)
								parent.BackColor = Color.PapayaWhip;
						}
					}
					// dataType can be null when the XSD type name has no .NET mapping; the node
					// text then carries no type suffix.
					elem.dataType = MappingNetToXMLDatatype.getNetTypefromXML(e.SchemaTypeName.Name);
					elem.Text = e.Name;
					
					if(elem.dataType != null)
						elem.Text += " ("+ elem.dataType.Name + ")";

					// Tag holds the bare element name, which SetSchema and SetDataTable use as
					// schema element names and which has to match across the trees.
					elem.Tag = e.Name;
					
					if(parent != null)
						parent.Nodes.Add(elem);
					else
						ziel.Nodes.Add(elem);
				}
			}
		}

		/// <summary>
		/// BeginUpdate and EndUpdate suppress repainting while DisplayTree adds the nodes
		/// recursively.
		/// </summary>
		public void ShowDocument(System.Xml.XmlDocument dokument)
		{
			trvImportDaten.Nodes.Clear();

			trvImportDaten.BeginUpdate();

			DisplayTree(dokument.DocumentElement,null);

			trvImportDaten.EndUpdate();
		}

		/// <summary>
		/// Mirrors an XML node into trvImportDaten. Element nodes with children become LemonChiffon
		/// branches. A text node becomes a LightCoral leaf showing its value, and a childless
		/// element gets a translated "&lt;empty&gt;" child. The leaf branch adds to parent, or to
		/// the tree itself when parent is null (an empty document element, shown without a child).
		/// </summary>
		public void DisplayTree(System.Xml.XmlNode node, ExportTreeNode parent)
		{
			
			if(node.HasChildNodes == true)
			{
				ExportTreeNode rtn = new ExportTreeNode();
				rtn.Text = node.Name;
				rtn.Tag = node.Name;
				rtn.BackColor = Color.LemonChiffon;
				
				// Children are built before rtn joins its parent, so each subtree is complete when
				// it enters the tree.
				foreach (System.Xml.XmlNode xn in node.ChildNodes) 
				{
					DisplayTree(xn, rtn);
				}
				
				if(parent != null)
					parent.Nodes.Add(rtn);
				else
					trvImportDaten.Nodes.Add(rtn);
			}
			else
			{
				ExportTreeNode rtn = new ExportTreeNode();
				
				// XmlNode names text nodes "#text"; other childless nodes such as comments fall
				// into the else branch and show their node name.
				if(node.Name.Equals("#text"))
				{
					rtn.Text = node.Value;
					rtn.BackColor = Color.LightCoral;
				}
				else
				{
					rtn.Text = node.Name;
					// An empty document element gets no placeholder, which the import would take
					// for a record.
					if(parent != null)
					{
						ExportTreeNode cn = new ExportTreeNode();
						cn.Text = Sprachtools.Translate("<empty>");
						cn.BackColor =Color.LightCoral;
						rtn.Nodes.Add(cn);
					}
				}
				if(parent != null)
					parent.Nodes.Add(rtn);
				else
					trvImportDaten.Nodes.Add(rtn);
			}
		}

		/// <summary>
		/// Rebuilds schema from trvModul. It clears the schema, writes the header, and creates a
		/// root element named after tbName with a complex type and a sequence, then adds one
		/// element per top-level node. Complex nodes recurse through SetDataTable; every other node
		/// becomes an element whose own sequence holds its first child, so such a node needs a
		/// child or Nodes[0] throws. Exceptions are reported as a warning and not rethrown.
		/// </summary>
		public void SetSchema(bool intern)
		{
			if(schema == null)
				return;
			
			schema.ClearSchema();

			SetSchemaInfos();

			try
			{
				schema.SetSchemaName(tbName.Text);
				schema.SetSchemaDoku(riBeschreibung.Text);
				
				XmlSchemaSequence seq;
				XmlSchemaElement root = schema.InsertRootNode(tbName.Text);
				XmlSchemaComplexType complex = schema.AddComplexTypeToElem(root);
				seq = schema.AddSequenceToCType(complex);

				foreach(ExportTreeNode node in trvModul.Nodes)
				{
					if(node.type == Datentypart.Complex)
					{
						XmlSchemaElement modul = schema.InsertSchemaElement((string)node.Tag,null,null,seq,node.type, intern, node.multiline);
						XmlSchemaComplexType c = schema.AddComplexTypeToElem(modul);
						XmlSchemaSequence s = schema.AddSequenceToCType(c);
						
						SetDataTable(node, s,intern);

					}
					else
					{
						// A non-complex top node is a mapped internal leaf, and its first child is
						// the external element dropped onto it by treeView_DragDrop, written with
						// that child's tag, type and multiline flag.
						XmlSchemaElement dataroot = schema.InsertSchemaElement((string)node.Tag,null,node.dataType,seq,node.type, intern, node.multiline);
						XmlSchemaComplexType comp = schema.AddComplexTypeToElem(dataroot);
						XmlSchemaSequence s = schema.AddSequenceToCType(comp);
	
						schema.AddElementToSeq((string)node.Nodes[0].Tag,"",((ExportTreeNode)node.Nodes[0]).dataType, s, intern, ((ExportTreeNode)node.Nodes[0]).multiline);
					}

					schema.Bereich = "";
					schema.Art = cobArt.Text;
					
				}
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.S_Warnung);
			}

		}

		/// <summary>
		/// Applies SetSchema's per-node rule to node's children, writing them into seq and
		/// recursing for complex children, so the schema nests as deeply as trvModul does.
		/// </summary>
		public void SetDataTable(ExportTreeNode node, XmlSchemaSequence seq,bool intern)
		{
			foreach(ExportTreeNode cNode in node.Nodes)
			{
				if(cNode.type == Datentypart.Complex)
				{
					XmlSchemaElement modul = schema.InsertSchemaElement((string)cNode.Tag,null,null,seq,cNode.type, intern, cNode.multiline);
					XmlSchemaComplexType c = schema.AddComplexTypeToElem(modul);
					XmlSchemaSequence s = schema.AddSequenceToCType(c);
					
					SetDataTable(cNode, s,intern);

				}
				else
				{
					XmlSchemaElement dataroot = schema.InsertSchemaElement((string)cNode.Tag,null,cNode.dataType,seq,cNode.type, intern, cNode.multiline);
					XmlSchemaComplexType comp = schema.AddComplexTypeToElem(dataroot);
					XmlSchemaSequence s = schema.AddSequenceToCType(comp);
	
					schema.AddElementToSeq((string)cNode.Nodes[0].Tag,"",((ExportTreeNode)cNode.Nodes[0]).dataType, s, intern, ((ExportTreeNode)cNode.Nodes[0]).multiline);
				}
			}
		}

		/// <summary>
		/// Maps the translated art name to an entity type and reads its members into the top level
		/// of trvModul; a name matching none of the four adds nothing. Bestellung and Auftrag both
		/// pass id 'B', and ReadFieldInfos only passes id down.
		/// </summary>
		public void FindStructure(string art)
		{
			if(art == Sprachtools.Translate("Artikel"))
			{
				Metadaten meta = new Metadaten(typeof(BasisArtikel),null);
				
				ReadFieldInfos(meta,null, 'A');
			}
			else if(art == Sprachtools.Translate("Lieferantenkatalog"))
			{
				Metadaten meta = new Metadaten(typeof(Lieferantenkatalog),null);

				ReadFieldInfos(meta,null, 'L');
			
			}
			else if(art == Sprachtools.Translate("Bestellung"))
			{
				Metadaten meta = new Metadaten(typeof(EinkaufsBeleg),null);
				
				ReadFieldInfos(meta,null, 'B');
				
			}
			else if(art == Sprachtools.Translate("Auftrag"))
			{
				Metadaten meta = new Metadaten(typeof(VerkaufsBeleg),null);

				ReadFieldInfos(meta,null, 'B');
				
			}
		}

		/// <summary>
		/// Turns the properties and then the fields described by infos into tree nodes. Members
		/// marked ZephirNonSerialisable, named ImageData, typed SortedList or of an enum type are
		/// skipped. Primitive members become Simple leaves, arrays become Complex nodes with one
		/// element child, and other types become Complex nodes read recursively. infos.felder is
		/// handed to each nested Metadaten and its last entry is removed after the nested read, so
		/// it works as a stack along the current path.
		/// </summary>
		public void ReadFieldInfos(Metadaten infos, ExportTreeNode parent, char id)
		{
			Datentypart part;
			
			foreach(PropertyInfo pInfo in infos.properties)
			{
			
				if(CheckSerializable(pInfo) == true)
					continue;

				if (pInfo.Name.Equals("ImageData"))
				{
					continue;
				}

				if(pInfo.PropertyType == typeof(System.Collections.SortedList))
					continue;

				if (MappingNetToXMLDatatype.TypeIsENum(pInfo.PropertyType))
				{
					continue;
				}

				// For a type whose direct base is ZephirBaseCollection no node is made; each
				// member's type is read into the same parent, which flattens the collection into
				// it.
				if(infos.TypeInfo.BaseType == typeof(ZephirBaseCollection))
				{
					PropertyInfo info = infos.properties[0];
					
					Metadaten i = new Metadaten(pInfo.PropertyType, infos.felder);
					ReadFieldInfos(i,parent, id);
					
					
				}
				else
				{
					ExportTreeNode node = new ExportTreeNode();

					if(MappingNetToXMLDatatype.TypeIsPrimitive(pInfo.PropertyType))
					{
						// Properties without a setter are skipped.
						if(this.CheckZugriffsMethoden(pInfo) == true)
							continue;

						part = Datentypart.Simple;
						node.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(pInfo.PropertyType);
						// ZephirDate members are labelled with a translated "(Datum)" suffix
						// instead of the type name.
						if (pInfo.PropertyType == typeof(DatabaseLibrary.ZephirDate))
						{
							node.Text = Sprachtools.Translate("{0} (Datum)", pInfo.Name);
						}
						else
						{
							node.Text = pInfo.Name + " (" + pInfo.PropertyType.Name + ")";
						}
						node.Tag = pInfo.Name;
						node.BackColor = Color.PapayaWhip;
					}
					else if(pInfo.PropertyType.IsArray)
					{						
						node.Text = pInfo.Name;
						node.Tag = pInfo.Name;
						part = Datentypart.Complex;
						node.BackColor = Color.LemonChiffon;
						
						Type t = pInfo.PropertyType.GetElementType();

						ExportTreeNode child = new ExportTreeNode();
						// The element child is tagged with the member name plus "Element", so a
						// member Preise gives PreiseElement.
						child.Tag = pInfo.Name + "Element";
						child.Text = Sprachtools.Translate("{0}Element ({1})", pInfo.Name, t.Name);

						if(MappingNetToXMLDatatype.TypeIsPrimitive(t) == true)
						{
							child.type = Datentypart.Simple;
							child.dataType = t;
							child.BackColor = Color.PapayaWhip;
							node.Nodes.Add(child);
						}
						else
						{
							child.type = Datentypart.Complex;
							child.BackColor = Color.LemonChiffon;
							node.Nodes.Add(child);
							
							Metadaten n = new Metadaten(t,infos.felder);
							ReadFieldInfos(n,child, id);
							n.felder.RemoveAt(n.felder.Count-1);
						}
					}
					else
					{
						// CheckInfo skips a member whose type's full name is already in felder,
						// which stops the recursion into a type already on the current path.
						if(CheckInfo(pInfo, infos.felder) == true)
							continue;

						Metadaten i = new Metadaten(pInfo.PropertyType, infos.felder);

						part = Datentypart.Complex;

						node.dataType = pInfo.PropertyType;
						node.Text = pInfo.Name;
						node.Tag = pInfo.Name;
						node.BackColor = Color.LemonChiffon;
						ReadFieldInfos(i,node, id);
						
						i.felder.RemoveAt(i.felder.Count-1);
						
					}
					node.type = part;
					
					if(parent == null)
					{
						trvModul.Nodes.Add(node);
					}
					else
					{
						if(pInfo.Name.Equals("ID") && parent.Text.Equals("Geschäftspartner"))
							Console.WriteLine("Stop");

						parent.Nodes.Add(node);
					}
				}
				
			}
			
			// Fields follow the same rules as properties, except that fields have no setter check.
			foreach(FieldInfo fInfo in infos.fields)
			{

				if(CheckSerializable(fInfo) == true)
					continue;

				if(fInfo.Name.Equals("ImageData"))
					continue;

				if(MappingNetToXMLDatatype.TypeIsENum(fInfo.FieldType))
					continue;

				if(fInfo.FieldType == typeof(System.Collections.SortedList))
					continue;

				if(infos.TypeInfo.BaseType == typeof(ZephirBaseCollection))
				{
					FieldInfo info = infos.fields[0];
					
					Metadaten i = new Metadaten(fInfo.FieldType, infos.felder);
					ReadFieldInfos(i,parent, id);

				}
				else
				{
					ExportTreeNode node = new ExportTreeNode();
					node.Tag = fInfo.Name;

					if(MappingNetToXMLDatatype.TypeIsPrimitive(fInfo.FieldType))
					{
						part = Datentypart.Simple;
						node.dataType = MappingNetToXMLDatatype.GetTypeFromZephir(fInfo.FieldType);
						node.Tag = fInfo.Name;
						node.BackColor = Color.PapayaWhip;
						if (fInfo.FieldType == typeof(DatabaseLibrary.ZephirDate))
						{
							node.Text = Sprachtools.Translate("{0} (Datum)", fInfo.Name);
						}
						else
						{
							node.Text = fInfo.Name + " (" + fInfo.FieldType.Name + ")";
						}
					}
					else if(fInfo.FieldType.IsArray)
					{
						node.Text = fInfo.Name;
						node.BackColor = Color.LemonChiffon;
						part = Datentypart.Complex;
						
						Type t = fInfo.FieldType.GetElementType();

						ExportTreeNode child = new ExportTreeNode();
						// In this field branch the child text shows no element type name and a
						// complex child keeps the default colour.
						child.Text = Sprachtools.Translate("{0}Element", fInfo.Name);
						child.Tag = fInfo.Name + "Element";

						if(MappingNetToXMLDatatype.TypeIsPrimitive(t) == true)
						{
							child.type = Datentypart.Simple;
							child.dataType = t;
							node.Nodes.Add(child);
							child.BackColor = Color.PapayaWhip;
						}
						else
						{
							child.type = Datentypart.Complex;
		
							node.Nodes.Add(child);
							Metadaten i = new Metadaten(t,infos.felder);
							ReadFieldInfos(i,child, id);
							i.felder.RemoveAt(i.felder.Count-1);
						}
					}
					else
					{
						if(CheckInfo(fInfo, infos.felder) == true)
							continue;

						Metadaten i = new Metadaten(fInfo.FieldType, infos.felder);

						part = Datentypart.Complex;

						node.dataType = fInfo.FieldType;
						node.Tag = fInfo.Name;
						node.Text = fInfo.Name;
						node.BackColor = Color.LemonChiffon;
						ReadFieldInfos(i,node, id);
						
						i.felder.RemoveAt(i.felder.Count-1);

						
					}

					node.type = part;
					
					if(parent == null)
						trvModul.Nodes.Add(node);
					else
						parent.Nodes.Add(node);
				}
				
			}
		}

		/// <summary>
		/// True means the member is left out of the tree.
		/// </summary>
		public bool CheckSerializable(MemberInfo info)
		{
			return info.IsDefined(typeof(DatabaseLibrary.Misc.ZephirNonSerialisableAttribute), true);
		}

		public bool CheckZugriffsMethoden(PropertyInfo info)
		{
			return (!info.CanWrite);
		}

		/// <summary>
		/// True when the member's type full name equals any entry of felder; members that are
		/// neither properties nor fields always give false.
		/// </summary>
		private bool CheckInfo(MemberInfo info, System.Collections.ArrayList felder)
		{
			bool ret = false;

			if(info is PropertyInfo)
			{
				foreach(object foo in felder)
				{
					if(((string)foo).Equals(((PropertyInfo)info).PropertyType.FullName))
						ret = true;
				}
			}
			else if(info is FieldInfo)
			{
				foreach(object foo in felder)
				{
					if(((string)foo).Equals(((FieldInfo)info).FieldType.FullName))
						ret = true;
				}
			}
			return ret;
		}
		#region EventListener
		/// <summary>
		/// Starts a move drag carrying the ExportTreeNode itself, which treeView_DragDrop reads
		/// back under its full type name.
		/// </summary>
		private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
			this.DoDragDrop(e.Item, DragDropEffects.Move);
		}
		
		private void treeView_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
		}
		
		/// <summary>
		/// Maps an external leaf onto an internal leaf. Source and destination must both be
		/// childless with equal dataType, and destination must not be Extern. Because a mapped
		/// destination then has a child, it rejects later drops. Example: an external Preis
		/// (Decimal) dropped on an internal Preis (Decimal) turns the internal node PapayaWhip with
		/// a LightSalmon Extern copy as its child, and the source leaves trvImportstruktur.
		/// </summary>
		private void treeView_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent("XMLExport.Komponenten.ExportTreeNode", false))
			{
				ExportTreeNode source;
				
				// The event gives screen coordinates, so they are converted to the tree's client
				// space before hit-testing.
				Point movePos = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
				ExportTreeNode destination = (ExportTreeNode)((TreeView)sender).GetNodeAt(movePos);
				if(destination == null)
					return;
				
				source = (ExportTreeNode)e.Data.GetData("XMLExport.Komponenten.ExportTreeNode");

				if(source.Nodes.Count > 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Sie können nur Blätter in der Hierarchie verschieben die elementare Typen beinhalten"),Sprachtools.Translate("Fehler: Nur Blätter in Hierarchie verschiebbar"));
					return;
				}
				if(destination.Nodes.Count > 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Der Zielknoten ist kein elementarer Knoten. Es sind ausschließlich Blätter in der Hierarchie zuzuordnen."),Sprachtools.Translate("Fehler: Nur Blätter in Hierarchie zuordnen"));
					return;
				}
				// Compares Type references; two nodes with a null dataType also match.
				if((source.dataType != destination.dataType))
				{
					ZephirEvents.Notification(Sprachtools.Translate("Die Datentypen von Quellknoten und Zielknoten müssen identisch sein."),Sprachtools.Translate("Fehler: Keine Datentypübereinstimmung"));
					return;
				}
				if(destination.Nodes.Count > 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bereits ein Element für dieses zugeordnet"),Sprachtools.S_Fehler);
					return;
				}
				if(destination.type == Datentypart.Extern)
				{
					ZephirEvents.Notification(Sprachtools.Translate("An ein externes Element kann kein Element angefügt werden"),Sprachtools.S_Fehler);
					return;
				}
				// A drop within the same tree passes every check but changes nothing.
				if(destination.TreeView != source.TreeView)
				{
					ExportTreeNode insertTarget = new ExportTreeNode(source);
					insertTarget.type = Datentypart.Extern;
					insertTarget.BackColor = Color.LightSalmon;

					destination.BackColor = Color.PapayaWhip;
					destination.Nodes.Add(insertTarget);

					destination.Expand();
					
					source.Remove();		
					tsSpeichernDropDown.Enabled = true;
				}
			}
		}
		
		/// <summary>
		/// Removes ClickedNode; when it is its parent's only child, RemoveParentNode first removes
		/// the ancestors that would be left empty.
		/// </summary>
		private void miDeleteNode_Click(object sender, EventArgs e)
		{
			ExportTreeNode node;
			
			MenuItem mItem = (MenuItem)sender;
			
			node = ClickedNode;
			
			if(node != null)
			{
				if(node.Parent != null)
				{
					if(node.Parent.Nodes.Count <2)
						this.RemoveParentNode((ExportTreeNode)node.Parent);
				}
				node.Remove();
			}
		}
		
		/// <summary>
		/// Walks up while each ancestor has fewer than two children and removes child when it has a
		/// parent, so top-level nodes are never removed. Example: R &gt; P &gt; N, each an only
		/// child; deleting N calls this with P, which recurses on R (no parent, nothing happens)
		/// and then removes P with N.
		/// </summary>
		private void RemoveParentNode(ExportTreeNode child)
		{
			ExportTreeNode parent;
			
			parent = (ExportTreeNode)child.Parent;
			if(parent != null)
			{
				if(parent.Nodes.Count < 2)
					this.RemoveParentNode(parent);
				child.Remove();
			}
		}
		
		/// <summary>
		/// Prunes trvModul before saving. A leaf that is not Extern, meaning an internal member
		/// with nothing dropped on it, is removed, and a branch emptied by the recursion is removed
		/// too. j is decremented after each removal so the following sibling is not skipped.
		/// Example: Artikel &gt; {Nummer &gt; Nr (Extern), Name} becomes Artikel &gt; Nummer &gt;
		/// Nr.
		/// </summary>
		private bool DeleteNodes(ExportTreeNode parent)
		{
			bool isEmpty = true;
			if(parent == null)
			{
				for(int j = 0; j < trvModul.Nodes.Count; j++)
				{
					if(trvModul.Nodes[j].Nodes.Count > 0)
					{
						this.DeleteNodes((ExportTreeNode)trvModul.Nodes[j]);
						
						if((trvModul.Nodes[j].Nodes.Count < 1))
						{
							trvModul.Nodes[j].Remove();
							j--;
						}
					}
					else
					{
						if(((ExportTreeNode)trvModul.Nodes[j]).type != Datentypart.Extern)
						{
							trvModul.Nodes[j].Remove();
							j--;
						}
					}
				}
				return false;
			}
			else
			{
				for(int j = 0; j < parent.Nodes.Count; j++)
				{
					if(parent.Nodes[j].Nodes.Count > 0)
					{
						this.DeleteNodes((ExportTreeNode)parent.Nodes[j]);
						
						if((parent.Nodes[j].Nodes.Count < 1))
						{
							parent.Nodes[j].Remove();
							j--;
						}
					}
					else
					{
						if(((ExportTreeNode)parent.Nodes[j]).type != Datentypart.Extern)
						{
							parent.Nodes[j].Remove();
							j--;
						}
						else
							isEmpty = false;
					}
				}
				return isEmpty;
			}
		}
		#endregion

		#region GUI-Events
		/// <summary>
		/// Ignored while cobArt is Protected; otherwise reads the selected art's members into
		/// trvModul and flips Protected, so after one read the box locks again.
		/// </summary>
		private void cobArt_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			if(cobArt.Protected == true)
				return;

			if(cobArt.SelectedIndex != -1)
			{
				FindStructure((string)cobArt.SelectedItem);
			}
			cobArt.Protected = !cobArt.Protected;
		}

		private void trvImportDaten_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Only a right click opens the delete menu, and only while the tree is not protected.
			if(e.Button.ToString().Equals("Right"))
			{
				if(trvImportDaten.Protected == true)
					return;

				ClickedNode = (ExportTreeNode)trvImportDaten.GetNodeAt(e.X,e.Y);
				if(ClickedNode == null)
				{
					return;
				}
				ClickedNode.ForeColor = Color.Black;
				datenCntMenue.Show(trvImportDaten, new Point(e.X,e.Y));
			}
		}

		private void trvModul_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			if(e.Button.ToString().Equals("Right"))
			{
				if(trvModul.Protected == true)
					return;

				ClickedNode = (ExportTreeNode)trvModul.GetNodeAt(e.X,e.Y);
				if(ClickedNode == null)
				{
					return;
				}
				ClickedNode.ForeColor = Color.Black;
				datenCntMenue.Show(trvModul, new Point(e.X,e.Y));
			}
		}

		/// <summary>
		/// Selecting a stored mapping loads it into the form and into trvModul with internal
		/// colouring and switches to view mode with edit and delete enabled; clearing the selection
		/// drops schema and empties the form.
		/// </summary>
		private void lvMuster_SelectedIndexChanged(object sender, EventArgs e)
		{

			if(ucSuchPanel.MusterListView.SelectedItems.Count> 0)
			{
				LeereMaskeLaden(this);	

				// LoadSchema has to run first, because ReadSchema reads schema.exportschema and,
				// with schema non-null, keeps the stored name instead of taking the element name.
				this.LoadSchema(ucSuchPanel.MusterListView.SelectedItems[0].Tag);
				this.ReadSchema(schema.exportschema,trvModul, true);

				editiermodus = true;

				SetEditable(this,false);
				this.tsBearbeiten.Enabled = true;
				this.tsLöschen.Enabled = true;
				tsImport.Enabled = false;
				tsSpeichernDropDown.Enabled = false;
				tcXMLImport.SelectedTab = tabAllg;
				
			}
			else
			{
				schema = null;
				LeereMaskeLaden(this);	
				this.tsLöschen.Enabled = false;
				tsImport.Enabled = false;
				tsSpeichernDropDown.Enabled = false;
			}
		}

		/// <summary>
		/// Reads the chosen XSD into extschema and shows it in trvImportstruktur with external
		/// colours, then enters edit mode so a structure can be chosen and mapped.
		/// </summary>
		private void tsImportSchema_Click(object sender, EventArgs e)
		{
			using(OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "*.xsd|*.xsd";
				dlg.Title = Sprachtools.Translate("Laden einer XSD-Datei als Struktur in die Anwendung");
				if(dlg.ShowDialog(this) == DialogResult.OK)
				{
					string fName = dlg.FileName;
					extschema = new XSDNeu(user, fName,false);
					ReadSchema(extschema.exportschema,trvImportstruktur,false);
					Editiermodus(true);
					// cobArt stays open only while no art is selected, so the internal module can
					// be chosen once through cobArt_SelectedIndexChanged_1.
					cobArt.Protected = !(cobArt.SelectedIndex == -1);
					tbDatum.Protected = true;
					tbBearbeiter.Protected = true;
					tsImportDaten.Enabled = true;
					tbName.Focus();
				}
			}
		}
		/// <summary>
		/// Requires schema to be non-null; parses the chosen XML file into dokument and shows it on
		/// the data tab, and any load error is shown as a notification.
		/// </summary>
		private void tsImportDaten_Click(object sender, EventArgs e)
		{
			
			if(schema == null)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Fehlende Struktur! Bitte vor dem Import der Daten das zugehörige Schema laden"),Sprachtools.S_Fehler);
				return;
			}

			using(OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "*.xml|*.xml";
				dlg.Title = Sprachtools.Translate("Laden eines XML-Dokumentes in die Anwendung");
				if(dlg.ShowDialog(this) == DialogResult.OK)
				{
					string fName = dlg.FileName;

					try
					{
						dokument = new XMLNeu(fName);
						this.ShowDocument(dokument.XmlDokument);

						// Unprotecting trvImportDaten enables its right-click delete menu.
						trvImportDaten.Protected = false;
						tsSpeichernDropDown.Enabled = true;
						this.trvImportDaten.ExpandAll();
						tcXMLImport.SelectedTab = tabDaten;
		
					}
					catch(Exception foo)
					{
						ZephirEvents.Notification(foo,Sprachtools.Translate("Fehler beim Laden des Dokumentes"));
					}
				}
			}
		}

		/// <summary>
		/// Writes the current mapping: creates a new XSDNeu when none is loaded (for example after
		/// Neu), prunes unmapped nodes, refuses an empty result, then writes the header and
		/// structure into schema, saves it and refreshes the search list.
		/// </summary>
		private void tsSaveSchema_Click(object sender, EventArgs e)
		{
			try
			{
				if(schema == null)
				{
					schema = new XSDNeu(user,false);
				}

				// DeleteNodes runs before the emptiness check, so a tree without any mapped leaf
				// counts as empty.
				this.DeleteNodes(null);
				if(trvModul.Nodes.Count == 0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch keine Zuordnungsstruktur angelegt"),Sprachtools.Translate("Fehler: Keine Zuordnung vorgenommen."));
					return;
				}
				SetSchemaInfos();
				SetSchema(false);
				schema.Save();

				ucSuchPanel.MusterListView.Items.Clear();
				ucSuchPanel.SucheBeginnen();	

				editiermodus = false;
			}
			catch(Exception e1)
			{
				ZephirEvents.Notification(e1);
			}
		}

		/// <summary>
		/// Needs a loaded dokument and a confirmed warning dialog. It then prunes trvModul like the
		/// structure save and builds one ObjektErsteller per record node, passing the selected art,
		/// the mapping nodes and the user.
		/// </summary>
		private void tsSaveDaten_Click(object sender, EventArgs e)
		{
			if(dokument == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte Laden Sie vor der Speicherung das gewünschte Dokument über den Menüpunkt \"Import/Daten\""),Sprachtools.Translate("Fehler: Kein XML-Dokument geladen"));
				return;
			}

			using(var dlg = new ImportWarnungsDialog())
			{
				dlg.ShowDialog(this);
				if(dlg.DialogResult != DialogResult.OK)
				{
					return;
				}
			}

			this.DeleteNodes(null);

			// Nodes[0] is the document element shown by ShowDocument, and each of its children is
			// passed on separately.
			foreach(ExportTreeNode node in trvImportDaten.Nodes[0].Nodes)
			{
				o = new ObjektErsteller((string)cobArt.SelectedItem, trvModul.Nodes, node, user);
			}
		}

		#endregion

		/// <summary>
		/// Switching to either tab moves focus back to the search panel's active list.
		/// </summary>
		private void tcXMLImport_SelectedIndexChanged(object sender, EventArgs e)
		{
			if((tcXMLImport.SelectedTab == tabAllg) || (tcXMLImport.SelectedTab == tabDaten))
			{
				ucSuchPanel.ActiveListView.Focus();
			}
		}
	}
}
