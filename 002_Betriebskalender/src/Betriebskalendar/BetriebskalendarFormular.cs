/*
 * Edits operating calendars (Betriebskalendar records) in a Windows Forms window: a search panel
 * on the left picks either a calendar or a structure node, and three tabs show the weekly shift
 * plan, its deviations (Abweichungen) and capacity totals. Selection handlers set the shared
 * context fields kalenderID, knotenID, parent_knotenID and all, then MaskenLaden fills the active
 * tab, or every tab while bearbeiten is set. The base-form overrides Neu, Bearbeiten, Speichern,
 * Verwerfen, Löschen and Kopieren drive the edit cycle, and each ends by recomputing button states
 * in UpdateButtons. The weekly grid is edited through seven in-place editors bound to its columns;
 * their handlers mark the record modified, write times back into its per-day arrays and recompute
 * the break column. Capacity and deviation totals are read from static counters on
 * Betriebskalendar and shown either in minutes or as h:mm.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Text;
using CallaTia;

using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls;
using System.Diagnostics.CodeAnalysis;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Strukturen;

namespace Betriebskalender.Betriebskalendar
{
	public class BetriebskalendarFormular : FenvitoBaseForm
	{
		#region Private Felder

		private IContainer components;
		private FenvitoTabControl tcFormular;
		private FenvitoLabel label86;

		private FenvitoLabel label31;
		private FenvitoLabel label33;
		private FenvitoLabel label45;
		private FenvitoLabel label61;
		private GroupBox gbhistory;
		private FenvitoTextBox tbBezeichnung;
		private FenvitoTextBox tbNummer;
		private FenvitoRichTextBox rtbBemerkung;
		private FenvitoDatePicker dateAngelegtAm;
		private FenvitoLabel label12;
		private FenvitoDatePicker dateLetzteÄnderung;
		private FenvitoLabel label13;
		/// <summary>
		/// Rebuilt by MaskeLaden_lvAbweichung with one Abweichung per loaded row, in list order,
		/// and handed to the deviation dialog as AbweichungArray by both NeueAbweichung and
		/// BearbeitenAbweichung.
		/// </summary>
		private ArrayList abweichungArrayPruefungUeberschneidung = new ArrayList();
		private StrukturenPicker ucTyp;
        private StrukturenPicker ucUnterTyp;
		/// <summary>
		/// Structure node of the current context. It is taken from the calendar's KnotenID on list
		/// selection, from the tree object's UnterTypID or the node's Tag on tree selection, and
		/// from UnterTyp.StrukturID when a new record is saved. Deviation loading, capacity
		/// calculation and saved deviations all use it.
		/// </summary>
		private int knotenID;

		/// <summary>
		/// Parent structure node: the calendar's HauptKnotenID, the tree object's RootValue, the
		/// parent node's Tag, or 0 when a root node is selected.
		/// </summary>
		private int parent_knotenID;

		/// <summary>
		/// Calendar ID of the context, or 0 when a plain structure node is selected. NeueAbweichung
		/// and BearbeitenAbweichung check it: 0 gives a deviation the Knoten status, any other
		/// value gives it the Schichten status.
		/// </summary>
		private int kalenderID;

		/// <summary>
		/// One-shot flag set by the unit radio handlers: the next UpdateButtons call clears it and
		/// returns without touching any button. MaskenLaden clears it after forcing the hour unit,
		/// so that forced change does not swallow a button update.
		/// </summary>
		private bool minstdGeaendert;
		/// <summary>
		/// Created when a structure node without a calendar is selected. MaskenLaden uses it for
		/// node-level capacity and deviations only while aktBetriebskalender is null.
		/// </summary>
		private Hilfsklasse aktHilfsklasse;
		private GroupBox gbStammdaten;
		private BetriebskalendarlSuchPanel betriebskalendarSuchPanel1;
		private TabPage tabPageDefinition;
		private TabPage tabPageAbweichungen;
		private GroupBox groupBox3;
		private FenvitoHyperGrid lvZeitplan;
		private ColumnHeader chWochentag;
		private ColumnHeader chVon;
		private ColumnHeader chBis;
		private CheckBox checkBox1;
		/// <summary>
		/// Set while rows are inserted into the search list so that
		/// BetriebskalendarListView_SelectedIndexChanged ignores the selection events raised by the
		/// insert; Neu also returns at once while it is set.
		/// </summary>
		private bool inserting;
		/// <summary>
		/// Record shown in the mask; null when nothing or only a structure node is selected.
		/// Datensatz and GewaehlterKalendar both return it.
		/// </summary>
		private Betriebskalendar aktBetriebskalender;
		private TabPage tabPageUebersicht;
		private ColumnHeader chArbeitstag;
		private FenvitoRadioButton raMin;
		private FenvitoRadioButton raStd;
		private GroupBox groupBox1;
		private GroupBox groupBox7;
		private FenvitoLabel label4;
		private FenvitoLabel label5;
		private FenvitoLabel label6;
		private FenvitoTextBox tbkapMonatEff;
		private FenvitoTextBox tbkapWocheEff;
		private FenvitoTextBox tbkapTagEff;
		private FenvitoLabel laKapMonatEff;
		private FenvitoLabel laKapTagEff;
		private FenvitoLabel laKapWocheEff;
		private GroupBox groupBox8;
		private FenvitoTextBox tbIndustrieTag;
		private FenvitoLabel label10;
		private FenvitoLabel label7;
		private FenvitoLabel label8;
		private FenvitoLabel label9;
		private FenvitoLabel laIndTagBeschreibung;
		private ColumnHeader chPauseVon1;
		private ColumnHeader chPauseBis1;
		private ColumnHeader chPauseVon2;
		private ColumnHeader chPauseBis2;
		private ColumnHeader chPause;
		private FocusableGroupBox groupBox5;
		/// <summary>
		/// Übersicht
		/// </summary>
		public EditableListView lvAbweichungen;
		private ColumnHeader chANr;
		private ColumnHeader chType;
		private ColumnHeader chDVon;
		private ColumnHeader chDBis;
		private ColumnHeader chZVon;
		private ColumnHeader chZBis;
		private ColumnHeader chStatus;
		private ColumnHeader chABemerkung;
		private FenvitoCheckBox cbArbeitAnFeiertage;
		private GroupBox groupBox6;
		private FenvitoTextBox tbabwTag;
		private FenvitoTextBox tbabwWoche;
		private FenvitoTextBox tbabwMonat;
		private FenvitoLabel laAbwMonat;
		private FenvitoLabel laAbwTag;
		private FenvitoLabel laAbwWoche;
		private GroupBox groupBox4;
		private FenvitoLabel label3;
		private FenvitoLabel label2;
		private FenvitoLabel label1;
		private FenvitoTextBox tbkapMonat;
		private FenvitoTextBox tbkapWoche;
		private FenvitoTextBox tbkapTag;
		private FenvitoLabel laKapMonat;
		private FenvitoLabel laKapTag;
		private FenvitoLabel laKapWoche;
		/// <summary>
		/// Tree node picked in StrukturAnzeigeTreeView_AfterSelect. Löschen and Verwerfen remove it
		/// from the tree when the record ends up deleted, and Neu sets it to null.
		/// </summary>
		private TreeNode SelectedNode;

		/// <summary>
		/// Deviation the list actions work on: loaded by lvAbweichungen_SelectedIndexChanged only
		/// in edit mode, or the one just created or edited by the dialog. After
		/// MaskeLaden_lvAbweichung it refers to the object built for the last row.
		/// </summary>
		private Abweichung aAbweichung;
		/// <summary>
		/// While true, MaskenLaden fills all three tabs instead of only the selected one and keeps
		/// the modified flag during capacity loads.
		/// </summary>
		private bool bearbeiten;
		/// <summary>
		/// True only when a root node (one without a parent) is selected; passed to deviation
		/// loading and to node capacity calculation.
		/// </summary>
		private bool all;
		#region WinFomsDateTimePicker
		/// <summary>
		/// Six in-place time editors (HH:mm) bound in the constructor to the Von, Bis and two break
		/// columns. All of them share dateTimePicker1_TextChanged for change detection.
		/// </summary>
		private WinFormsDateTimePicker dateTimePicker1;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker2;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker3;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker4;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker5;
		private WindowsControlLibrary.BaseControls.WinFormsDateTimePicker dateTimePicker6;
		#endregion
		#endregion

		/// <summary>
		/// Releases the component container, if one exists, before the base form disposes its own
		/// parts.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds the three tabs, the search panel and both grids. The six time editors and
		/// checkBox1 are created but not placed in any container here; the constructor attaches
		/// them to grid columns. All seven editors route their value change to
		/// dateTimePicker1_TextChanged. Validation differs: editors 1 and 2 have their own
		/// handlers, 3 to 6 share dateTimePicker3_Validating and also handle Enter through
		/// Keypressed6. The capacity and deviation text boxes are read-only and protected from the
		/// start.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Betriebskalender.Betriebskalendar.BetriebskalendarFormular));
			this.tcFormular = new WindowsControlLibrary.FenvitoTabControl();
			this.tabPageDefinition = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lvZeitplan = new WindowsControlLibrary.SpecialControls.FenvitoHyperGrid();
			this.chArbeitstag = new System.Windows.Forms.ColumnHeader();
			this.chWochentag = new System.Windows.Forms.ColumnHeader();
			this.chVon = new System.Windows.Forms.ColumnHeader();
			this.chBis = new System.Windows.Forms.ColumnHeader();
			this.chPauseVon1 = new System.Windows.Forms.ColumnHeader();
			this.chPauseBis1 = new System.Windows.Forms.ColumnHeader();
			this.chPauseVon2 = new System.Windows.Forms.ColumnHeader();
			this.chPauseBis2 = new System.Windows.Forms.ColumnHeader();
			this.chPause = new System.Windows.Forms.ColumnHeader();
			this.gbStammdaten = new System.Windows.Forms.GroupBox();
			this.cbArbeitAnFeiertage = new WindowsControlLibrary.FenvitoCheckBox();
			this.ucUnterTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
			this.label31 = new WindowsControlLibrary.FenvitoLabel();
			this.label33 = new WindowsControlLibrary.FenvitoLabel();
			this.label45 = new WindowsControlLibrary.FenvitoLabel();
			this.tbBezeichnung = new WindowsControlLibrary.FenvitoTextBox();
			this.tbNummer = new WindowsControlLibrary.FenvitoTextBox();
			this.label61 = new WindowsControlLibrary.FenvitoLabel();
			this.gbhistory = new System.Windows.Forms.GroupBox();
			this.label13 = new WindowsControlLibrary.FenvitoLabel();
			this.dateLetzteÄnderung = new WindowsControlLibrary.FenvitoDatePicker();
			this.label12 = new WindowsControlLibrary.FenvitoLabel();
			this.rtbBemerkung = new WindowsControlLibrary.BaseControls.FenvitoRichTextBox();
			this.dateAngelegtAm = new WindowsControlLibrary.FenvitoDatePicker();
			this.label86 = new WindowsControlLibrary.FenvitoLabel();
			this.tabPageAbweichungen = new System.Windows.Forms.TabPage();
			this.groupBox5 = new WindowsControlLibrary.FocusableGroupBox();
			this.lvAbweichungen = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chANr = new System.Windows.Forms.ColumnHeader();
			this.chType = new System.Windows.Forms.ColumnHeader();
			this.chDVon = new System.Windows.Forms.ColumnHeader();
			this.chDBis = new System.Windows.Forms.ColumnHeader();
			this.chZVon = new System.Windows.Forms.ColumnHeader();
			this.chZBis = new System.Windows.Forms.ColumnHeader();
			this.chStatus = new System.Windows.Forms.ColumnHeader();
			this.chABemerkung = new System.Windows.Forms.ColumnHeader();
			this.tabPageUebersicht = new System.Windows.Forms.TabPage();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.laIndTagBeschreibung = new WindowsControlLibrary.FenvitoLabel();
			this.label10 = new WindowsControlLibrary.FenvitoLabel();
			this.tbIndustrieTag = new WindowsControlLibrary.FenvitoTextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.raMin = new WindowsControlLibrary.FenvitoRadioButton();
			this.raStd = new WindowsControlLibrary.FenvitoRadioButton();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.tbabwMonat = new WindowsControlLibrary.FenvitoTextBox();
			this.tbabwWoche = new WindowsControlLibrary.FenvitoTextBox();
			this.tbabwTag = new WindowsControlLibrary.FenvitoTextBox();
			this.laAbwMonat = new WindowsControlLibrary.FenvitoLabel();
			this.laAbwTag = new WindowsControlLibrary.FenvitoLabel();
			this.laAbwWoche = new WindowsControlLibrary.FenvitoLabel();
			this.label7 = new WindowsControlLibrary.FenvitoLabel();
			this.label8 = new WindowsControlLibrary.FenvitoLabel();
			this.label9 = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.FenvitoLabel();
			this.label2 = new WindowsControlLibrary.FenvitoLabel();
			this.label1 = new WindowsControlLibrary.FenvitoLabel();
			this.tbkapMonat = new WindowsControlLibrary.FenvitoTextBox();
			this.tbkapWoche = new WindowsControlLibrary.FenvitoTextBox();
			this.tbkapTag = new WindowsControlLibrary.FenvitoTextBox();
			this.laKapMonat = new WindowsControlLibrary.FenvitoLabel();
			this.laKapTag = new WindowsControlLibrary.FenvitoLabel();
			this.laKapWoche = new WindowsControlLibrary.FenvitoLabel();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.label4 = new WindowsControlLibrary.FenvitoLabel();
			this.label5 = new WindowsControlLibrary.FenvitoLabel();
			this.label6 = new WindowsControlLibrary.FenvitoLabel();
			this.tbkapMonatEff = new WindowsControlLibrary.FenvitoTextBox();
			this.tbkapWocheEff = new WindowsControlLibrary.FenvitoTextBox();
			this.tbkapTagEff = new WindowsControlLibrary.FenvitoTextBox();
			this.laKapMonatEff = new WindowsControlLibrary.FenvitoLabel();
			this.laKapTagEff = new WindowsControlLibrary.FenvitoLabel();
			this.laKapWocheEff = new WindowsControlLibrary.FenvitoLabel();
			this.betriebskalendarSuchPanel1 = new Betriebskalender.Betriebskalendar.BetriebskalendarlSuchPanel();
			this.dateTimePicker1 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker2 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker3 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker4 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker5 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.dateTimePicker6 = new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.tcFormular.SuspendLayout();
			this.tabPageDefinition.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.gbStammdaten.SuspendLayout();
			this.gbhistory.SuspendLayout();
			this.tabPageAbweichungen.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPageUebersicht.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(232, 544);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(1000, 50);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(312, 544);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(152, 544);
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.tcFormular.ControlGuid = new System.Guid("1d7dbc06-d655-4409-8fab-6f6f7129d3ec");
			this.tcFormular.Controls.Add(this.tabPageDefinition);
			this.tcFormular.Controls.Add(this.tabPageAbweichungen);
			this.tcFormular.Controls.Add(this.tabPageUebersicht);
			this.tcFormular.Location = new System.Drawing.Point(392, 48);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(604, 520);
			this.tcFormular.TabIndex = 0;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabPageDefinition
			// 
			this.tabPageDefinition.Controls.Add(this.groupBox3);
			this.tabPageDefinition.Controls.Add(this.gbStammdaten);
			this.tabPageDefinition.Controls.Add(this.gbhistory);
			this.tabPageDefinition.Location = new System.Drawing.Point(4, 24);
			this.tabPageDefinition.Name = "tabPageDefinition";
			this.tabPageDefinition.Size = new System.Drawing.Size(596, 492);
			this.tabPageDefinition.TabIndex = 2;
			this.tabPageDefinition.Text = "Definition";
			this.tabPageDefinition.Enter += new System.EventHandler(this.tabPageDefinition_Enter);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox3.Controls.Add(this.lvZeitplan);
			this.groupBox3.Location = new System.Drawing.Point(4, 120);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(588, 208);
			this.groupBox3.TabIndex = 8;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Schichtmodell";
			// 
			// lvZeitplan
			// 
			this.lvZeitplan.AllowColumnReorder = true;
			this.lvZeitplan.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.lvZeitplan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArbeitstag,
            this.chWochentag,
            this.chVon,
            this.chBis,
            this.chPauseVon1,
            this.chPauseBis1,
            this.chPauseVon2,
            this.chPauseBis2,
            this.chPause});
			this.lvZeitplan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lvZeitplan.FullRowSelect = true;
			this.lvZeitplan.GridLines = true;
			this.lvZeitplan.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvZeitplan.HideSelection = false;
			this.lvZeitplan.Location = new System.Drawing.Point(8, 17);
			this.lvZeitplan.Name = "lvZeitplan";
			this.lvZeitplan.Protected = false;
			this.lvZeitplan.ShowNeuItem = false;
			this.lvZeitplan.Size = new System.Drawing.Size(572, 184);
			this.lvZeitplan.TabIndex = 10;
			this.lvZeitplan.UseCompatibleStateImageBehavior = false;
			this.lvZeitplan.View = System.Windows.Forms.View.Details;
			this.lvZeitplan.ItemKopieren += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZeitplan_ItemKopieren);
			this.lvZeitplan.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.lvZeitplan_DrawItem);
			this.lvZeitplan.ItemEinfügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvZeitplan_ItemEinfügen);
			// 
			// chArbeitstag
			// 
			this.chArbeitstag.Text = "";
			this.chArbeitstag.Width = 25;
			// 
			// chWochentag
			// 
			this.chWochentag.Text = "Wochentag";
			this.chWochentag.Width = 80;
			// 
			// chVon
			// 
			this.chVon.Text = "Von";
			// 
			// chBis
			// 
			this.chBis.Text = "Bis";
			// 
			// chPauseVon1
			// 
			this.chPauseVon1.Text = "Pause1 von";
			this.chPauseVon1.Width = 70;
			// 
			// chPauseBis1
			// 
			this.chPauseBis1.Text = "Pause1 bis";
			this.chPauseBis1.Width = 70;
			// 
			// chPauseVon2
			// 
			this.chPauseVon2.Text = "Pause2 von";
			this.chPauseVon2.Width = 70;
			// 
			// chPauseBis2
			// 
			this.chPauseBis2.Text = "Pause2 bis";
			this.chPauseBis2.Width = 70;
			// 
			// chPause
			// 
			this.chPause.Text = "Pausenzeit";
			this.chPause.Width = 67;
			// 
			// gbStammdaten
			// 
			this.gbStammdaten.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbStammdaten.Controls.Add(this.cbArbeitAnFeiertage);
			this.gbStammdaten.Controls.Add(this.ucUnterTyp);
			this.gbStammdaten.Controls.Add(this.ucTyp);
			this.gbStammdaten.Controls.Add(this.label31);
			this.gbStammdaten.Controls.Add(this.label33);
			this.gbStammdaten.Controls.Add(this.label45);
			this.gbStammdaten.Controls.Add(this.tbBezeichnung);
			this.gbStammdaten.Controls.Add(this.tbNummer);
			this.gbStammdaten.Controls.Add(this.label61);
			this.gbStammdaten.Location = new System.Drawing.Point(4, 0);
			this.gbStammdaten.Name = "gbStammdaten";
			this.gbStammdaten.Size = new System.Drawing.Size(588, 120);
			this.gbStammdaten.TabIndex = 0;
			this.gbStammdaten.TabStop = false;
			this.gbStammdaten.Text = "Schicht";
			// 
			// cbArbeitAnFeiertage
			// 
			this.cbArbeitAnFeiertage.Location = new System.Drawing.Point(12, 88);
			this.cbArbeitAnFeiertage.Name = "cbArbeitAnFeiertage";
			this.cbArbeitAnFeiertage.Size = new System.Drawing.Size(136, 22);
			this.cbArbeitAnFeiertage.TabIndex = 7;
			this.cbArbeitAnFeiertage.Text = "Arbeit an Feiertagen";
			// 
			// ucUnterTyp
			// 
			this.ucUnterTyp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ucUnterTyp.Location = new System.Drawing.Point(376, 56);
			this.ucUnterTyp.Name = "ucUnterTyp";
			this.ucUnterTyp.Protected = false;
			this.ucUnterTyp.Size = new System.Drawing.Size(202, 24);
			this.ucUnterTyp.TabIndex = 6;
			// 
			// ucTyp
			// 
			this.ucTyp.BuSuchenVisible = false;
			this.ucTyp.Location = new System.Drawing.Point(88, 56);
			this.ucTyp.Name = "ucTyp";
			this.ucTyp.Protected = false;
			this.ucTyp.Size = new System.Drawing.Size(192, 24);
			this.ucTyp.TabIndex = 5;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(288, 56);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(80, 23);
			this.label31.TabIndex = 15;
			this.label31.Text = "Kategorie";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(8, 56);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(32, 23);
			this.label33.TabIndex = 14;
			this.label33.Text = "Typ";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(192, 24);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(80, 24);
			this.label45.TabIndex = 11;
			this.label45.Text = "Bezeichnung";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(280, 24);
			this.tbBezeichnung.MaxLength = 100;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(298, 21);
			this.tbBezeichnung.TabIndex = 2;
			// 
			// tbNummer
			// 
			this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNummer.Location = new System.Drawing.Point(88, 24);
			this.tbNummer.MaxLength = 100;
			this.tbNummer.Name = "tbNummer";
			this.tbNummer.Size = new System.Drawing.Size(96, 21);
			this.tbNummer.TabIndex = 1;
			// 
			// label61
			// 
			this.label61.Location = new System.Drawing.Point(8, 24);
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size(56, 23);
			this.label61.TabIndex = 7;
			this.label61.Text = "Nummer";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbhistory
			// 
			this.gbhistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gbhistory.Controls.Add(this.label13);
			this.gbhistory.Controls.Add(this.dateLetzteÄnderung);
			this.gbhistory.Controls.Add(this.label12);
			this.gbhistory.Controls.Add(this.rtbBemerkung);
			this.gbhistory.Controls.Add(this.dateAngelegtAm);
			this.gbhistory.Controls.Add(this.label86);
			this.gbhistory.Location = new System.Drawing.Point(4, 328);
			this.gbhistory.Name = "gbhistory";
			this.gbhistory.Size = new System.Drawing.Size(588, 160);
			this.gbhistory.TabIndex = 15;
			this.gbhistory.TabStop = false;
			this.gbhistory.Text = "Historie";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 56);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(72, 23);
			this.label13.TabIndex = 56;
			this.label13.Text = "Bemerkung";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetzteÄnderung
			// 
			this.dateLetzteÄnderung.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.dateLetzteÄnderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateLetzteÄnderung.Location = new System.Drawing.Point(492, 24);
			this.dateLetzteÄnderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetzteÄnderung.Name = "dateLetzteÄnderung";
			this.dateLetzteÄnderung.Size = new System.Drawing.Size(88, 20);
			this.dateLetzteÄnderung.TabIndex = 17;
			// 
			// label12
			// 
			this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label12.Location = new System.Drawing.Point(396, 26);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(96, 23);
			this.label12.TabIndex = 54;
			this.label12.Text = "letzte Änderung";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbBemerkung
			// 
			this.rtbBemerkung.AcceptsTab = true;
			this.rtbBemerkung.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtbBemerkung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtbBemerkung.HideSelection = false;
			this.rtbBemerkung.Location = new System.Drawing.Point(88, 60);
			this.rtbBemerkung.Name = "rtbBemerkung";
			this.rtbBemerkung.Protected = false;
			this.rtbBemerkung.Size = new System.Drawing.Size(492, 92);
			this.rtbBemerkung.TabIndex = 18;
			this.rtbBemerkung.TabStop = false;
			this.rtbBemerkung.Text = "";
			// 
			// dateAngelegtAm
			// 
			this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateAngelegtAm.Location = new System.Drawing.Point(88, 24);
			this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateAngelegtAm.Name = "dateAngelegtAm";
			this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
			this.dateAngelegtAm.TabIndex = 16;
			// 
			// label86
			// 
			this.label86.Location = new System.Drawing.Point(8, 26);
			this.label86.Name = "label86";
			this.label86.Size = new System.Drawing.Size(80, 23);
			this.label86.TabIndex = 50;
			this.label86.Text = "angelegt am";
			this.label86.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabPageAbweichungen
			// 
			this.tabPageAbweichungen.Controls.Add(this.groupBox5);
			this.tabPageAbweichungen.Location = new System.Drawing.Point(4, 24);
			this.tabPageAbweichungen.Name = "tabPageAbweichungen";
			this.tabPageAbweichungen.Size = new System.Drawing.Size(596, 492);
			this.tabPageAbweichungen.TabIndex = 3;
			this.tabPageAbweichungen.Text = "Abweichungen";
			this.tabPageAbweichungen.Enter += new System.EventHandler(this.tabPageAbweichungen_Enter);
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.lvAbweichungen);
			this.groupBox5.ForeColor = System.Drawing.Color.Black;
			this.groupBox5.Location = new System.Drawing.Point(4, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(588, 488);
			this.groupBox5.TabIndex = 8;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Übersicht";
			// 
			// lvAbweichungen
			// 
			this.lvAbweichungen.AllowColumnReorder = true;
			this.lvAbweichungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvAbweichungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvAbweichungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chANr,
            this.chType,
            this.chDVon,
            this.chDBis,
            this.chZVon,
            this.chZBis,
            this.chStatus,
            this.chABemerkung});
			this.lvAbweichungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAbweichungen.FullRowSelect = true;
			this.lvAbweichungen.GridLines = true;
			this.lvAbweichungen.HideSelection = false;
			this.lvAbweichungen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvAbweichungen.Location = new System.Drawing.Point(8, 18);
			this.lvAbweichungen.Name = "lvAbweichungen";
			this.lvAbweichungen.Protected = false;
			this.lvAbweichungen.Size = new System.Drawing.Size(572, 462);
			this.lvAbweichungen.TabIndex = 1;
			this.lvAbweichungen.UseCompatibleStateImageBehavior = false;
			this.lvAbweichungen.View = System.Windows.Forms.View.Details;
			this.lvAbweichungen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemLöschen);
			this.lvAbweichungen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemHinzufügen);
			this.lvAbweichungen.SelectedIndexChanged += new System.EventHandler(this.lvAbweichungen_SelectedIndexChanged);
			this.lvAbweichungen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAbweichungen_ItemBearbeiten);
			// 
			// chANr
			// 
			this.chANr.Text = "Nr.";
			this.chANr.Width = 30;
			// 
			// chType
			// 
			this.chType.Text = "Typ";
			this.chType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chType.Width = 100;
			// 
			// chDVon
			// 
			this.chDVon.Text = "Gültig von";
			this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDVon.Width = 80;
			// 
			// chDBis
			// 
			this.chDBis.Text = "Gültig bis";
			this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chDBis.Width = 80;
			// 
			// chZVon
			// 
			this.chZVon.Text = "Startzeit";
			this.chZVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chZVon.Width = 70;
			// 
			// chZBis
			// 
			this.chZBis.Text = "Endzeit";
			this.chZBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chZBis.Width = 70;
			// 
			// chStatus
			// 
			this.chStatus.Text = "Status";
			this.chStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// chABemerkung
			// 
			this.chABemerkung.Text = "Bemerkung";
			this.chABemerkung.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chABemerkung.Width = 92;
			// 
			// tabPageUebersicht
			// 
			this.tabPageUebersicht.Controls.Add(this.groupBox8);
			this.tabPageUebersicht.Controls.Add(this.groupBox1);
			this.tabPageUebersicht.Controls.Add(this.groupBox6);
			this.tabPageUebersicht.Controls.Add(this.groupBox4);
			this.tabPageUebersicht.Controls.Add(this.groupBox7);
			this.tabPageUebersicht.Location = new System.Drawing.Point(4, 24);
			this.tabPageUebersicht.Name = "tabPageUebersicht";
			this.tabPageUebersicht.Size = new System.Drawing.Size(596, 492);
			this.tabPageUebersicht.TabIndex = 5;
			this.tabPageUebersicht.Text = "Übersicht";
			this.tabPageUebersicht.Enter += new System.EventHandler(this.tabPageUebersicht_Enter);
			// 
			// groupBox8
			// 
			this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox8.Controls.Add(this.laIndTagBeschreibung);
			this.groupBox8.Controls.Add(this.label10);
			this.groupBox8.Controls.Add(this.tbIndustrieTag);
			this.groupBox8.Location = new System.Drawing.Point(4, 272);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(588, 120);
			this.groupBox8.TabIndex = 9;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "IndustrieTag";
			this.groupBox8.Visible = false;
			// 
			// laIndTagBeschreibung
			// 
			this.laIndTagBeschreibung.BackColor = System.Drawing.SystemColors.Info;
			this.laIndTagBeschreibung.ForeColor = System.Drawing.SystemColors.WindowText;
			this.laIndTagBeschreibung.Location = new System.Drawing.Point(208, 32);
			this.laIndTagBeschreibung.Name = "laIndTagBeschreibung";
			this.laIndTagBeschreibung.Size = new System.Drawing.Size(248, 21);
			this.laIndTagBeschreibung.TabIndex = 5;
			this.laIndTagBeschreibung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 34);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(56, 16);
			this.label10.TabIndex = 4;
			this.label10.Text = "Tag:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbIndustrieTag
			// 
			this.tbIndustrieTag.BackColor = System.Drawing.SystemColors.Window;
			this.tbIndustrieTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbIndustrieTag.Location = new System.Drawing.Point(104, 32);
			this.tbIndustrieTag.MaxLength = 100;
			this.tbIndustrieTag.Name = "tbIndustrieTag";
			this.tbIndustrieTag.Size = new System.Drawing.Size(72, 21);
			this.tbIndustrieTag.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.raMin);
			this.groupBox1.Controls.Add(this.raStd);
			this.groupBox1.Location = new System.Drawing.Point(258, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(80, 136);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Zeiteinheit";
			// 
			// raMin
			// 
			this.raMin.Location = new System.Drawing.Point(16, 48);
			this.raMin.Name = "raMin";
			this.raMin.Size = new System.Drawing.Size(56, 20);
			this.raMin.TabIndex = 6;
			this.raMin.Text = "min";
			this.raMin.CheckedChanged += new System.EventHandler(this.raMin_CheckedChanged);
			// 
			// raStd
			// 
			this.raStd.Location = new System.Drawing.Point(16, 72);
			this.raStd.Name = "raStd";
			this.raStd.Size = new System.Drawing.Size(56, 20);
			this.raStd.TabIndex = 7;
			this.raStd.Text = "h";
			this.raStd.CheckedChanged += new System.EventHandler(this.raStd_CheckedChanged);
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.tbabwMonat);
			this.groupBox6.Controls.Add(this.tbabwWoche);
			this.groupBox6.Controls.Add(this.tbabwTag);
			this.groupBox6.Controls.Add(this.laAbwMonat);
			this.groupBox6.Controls.Add(this.laAbwTag);
			this.groupBox6.Controls.Add(this.laAbwWoche);
			this.groupBox6.Controls.Add(this.label7);
			this.groupBox6.Controls.Add(this.label8);
			this.groupBox6.Controls.Add(this.label9);
			this.groupBox6.Location = new System.Drawing.Point(4, 136);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(588, 136);
			this.groupBox6.TabIndex = 1;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Abweichungen";
			// 
			// tbabwMonat
			// 
			this.tbabwMonat.BackColor = System.Drawing.Color.Beige;
			this.tbabwMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwMonat.Location = new System.Drawing.Point(104, 96);
			this.tbabwMonat.MaxLength = 100;
			this.tbabwMonat.Name = "tbabwMonat";
			this.tbabwMonat.Protected = true;
			this.tbabwMonat.ReadOnly = true;
			this.tbabwMonat.Size = new System.Drawing.Size(72, 21);
			this.tbabwMonat.TabIndex = 2;
			this.tbabwMonat.TabStop = false;
			// 
			// tbabwWoche
			// 
			this.tbabwWoche.BackColor = System.Drawing.Color.Beige;
			this.tbabwWoche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwWoche.Location = new System.Drawing.Point(104, 64);
			this.tbabwWoche.MaxLength = 100;
			this.tbabwWoche.Name = "tbabwWoche";
			this.tbabwWoche.Protected = true;
			this.tbabwWoche.ReadOnly = true;
			this.tbabwWoche.Size = new System.Drawing.Size(72, 21);
			this.tbabwWoche.TabIndex = 1;
			this.tbabwWoche.TabStop = false;
			// 
			// tbabwTag
			// 
			this.tbabwTag.BackColor = System.Drawing.Color.Beige;
			this.tbabwTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbabwTag.Location = new System.Drawing.Point(104, 32);
			this.tbabwTag.MaxLength = 100;
			this.tbabwTag.Name = "tbabwTag";
			this.tbabwTag.Protected = true;
			this.tbabwTag.ReadOnly = true;
			this.tbabwTag.Size = new System.Drawing.Size(72, 21);
			this.tbabwTag.TabIndex = 0;
			this.tbabwTag.TabStop = false;
			// 
			// laAbwMonat
			// 
			this.laAbwMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwMonat.Location = new System.Drawing.Point(184, 98);
			this.laAbwMonat.Name = "laAbwMonat";
			this.laAbwMonat.Size = new System.Drawing.Size(48, 16);
			this.laAbwMonat.TabIndex = 4;
			this.laAbwMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAbwTag
			// 
			this.laAbwTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwTag.Location = new System.Drawing.Point(184, 34);
			this.laAbwTag.Name = "laAbwTag";
			this.laAbwTag.Size = new System.Drawing.Size(48, 16);
			this.laAbwTag.TabIndex = 3;
			this.laAbwTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laAbwWoche
			// 
			this.laAbwWoche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laAbwWoche.Location = new System.Drawing.Point(184, 66);
			this.laAbwWoche.Name = "laAbwWoche";
			this.laAbwWoche.Size = new System.Drawing.Size(48, 16);
			this.laAbwWoche.TabIndex = 5;
			this.laAbwWoche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 98);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(96, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "pro akt.  Monat:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 34);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 16);
			this.label8.TabIndex = 3;
			this.label8.Text = "pro akt. Tag:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 66);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 16);
			this.label9.TabIndex = 5;
			this.label9.Text = "pro akt. Woche:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.tbkapMonat);
			this.groupBox4.Controls.Add(this.tbkapWoche);
			this.groupBox4.Controls.Add(this.tbkapTag);
			this.groupBox4.Controls.Add(this.laKapMonat);
			this.groupBox4.Controls.Add(this.laKapTag);
			this.groupBox4.Controls.Add(this.laKapWoche);
			this.groupBox4.Location = new System.Drawing.Point(4, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(248, 136);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Schichtenkapazität (total)";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "pro akt. Woche:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 98);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "pro akt.  Monat:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "pro akt. Tag:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbkapMonat
			// 
			this.tbkapMonat.BackColor = System.Drawing.Color.Beige;
			this.tbkapMonat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapMonat.Location = new System.Drawing.Point(104, 96);
			this.tbkapMonat.MaxLength = 100;
			this.tbkapMonat.Name = "tbkapMonat";
			this.tbkapMonat.Protected = true;
			this.tbkapMonat.ReadOnly = true;
			this.tbkapMonat.Size = new System.Drawing.Size(72, 21);
			this.tbkapMonat.TabIndex = 2;
			this.tbkapMonat.TabStop = false;
			// 
			// tbkapWoche
			// 
			this.tbkapWoche.BackColor = System.Drawing.Color.Beige;
			this.tbkapWoche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapWoche.Location = new System.Drawing.Point(104, 64);
			this.tbkapWoche.MaxLength = 100;
			this.tbkapWoche.Name = "tbkapWoche";
			this.tbkapWoche.Protected = true;
			this.tbkapWoche.ReadOnly = true;
			this.tbkapWoche.Size = new System.Drawing.Size(72, 21);
			this.tbkapWoche.TabIndex = 1;
			this.tbkapWoche.TabStop = false;
			// 
			// tbkapTag
			// 
			this.tbkapTag.BackColor = System.Drawing.Color.Beige;
			this.tbkapTag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapTag.Location = new System.Drawing.Point(104, 32);
			this.tbkapTag.MaxLength = 100;
			this.tbkapTag.Name = "tbkapTag";
			this.tbkapTag.Protected = true;
			this.tbkapTag.ReadOnly = true;
			this.tbkapTag.Size = new System.Drawing.Size(72, 21);
			this.tbkapTag.TabIndex = 0;
			this.tbkapTag.TabStop = false;
			// 
			// laKapMonat
			// 
			this.laKapMonat.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapMonat.Location = new System.Drawing.Point(184, 98);
			this.laKapMonat.Name = "laKapMonat";
			this.laKapMonat.Size = new System.Drawing.Size(48, 16);
			this.laKapMonat.TabIndex = 4;
			this.laKapMonat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapTag
			// 
			this.laKapTag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapTag.Location = new System.Drawing.Point(184, 34);
			this.laKapTag.Name = "laKapTag";
			this.laKapTag.Size = new System.Drawing.Size(48, 16);
			this.laKapTag.TabIndex = 3;
			this.laKapTag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapWoche
			// 
			this.laKapWoche.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapWoche.Location = new System.Drawing.Point(184, 66);
			this.laKapWoche.Name = "laKapWoche";
			this.laKapWoche.Size = new System.Drawing.Size(48, 16);
			this.laKapWoche.TabIndex = 5;
			this.laKapWoche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.label4);
			this.groupBox7.Controls.Add(this.label5);
			this.groupBox7.Controls.Add(this.label6);
			this.groupBox7.Controls.Add(this.tbkapMonatEff);
			this.groupBox7.Controls.Add(this.tbkapWocheEff);
			this.groupBox7.Controls.Add(this.tbkapTagEff);
			this.groupBox7.Controls.Add(this.laKapMonatEff);
			this.groupBox7.Controls.Add(this.laKapTagEff);
			this.groupBox7.Controls.Add(this.laKapWocheEff);
			this.groupBox7.Location = new System.Drawing.Point(344, 0);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(248, 136);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Schichtenkapazität (effektiv)";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "pro akt. Woche:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 98);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "pro akt. Monat:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 34);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 16);
			this.label6.TabIndex = 3;
			this.label6.Text = "pro akt. Tag:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbkapMonatEff
			// 
			this.tbkapMonatEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapMonatEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapMonatEff.Location = new System.Drawing.Point(104, 96);
			this.tbkapMonatEff.MaxLength = 100;
			this.tbkapMonatEff.Name = "tbkapMonatEff";
			this.tbkapMonatEff.Protected = true;
			this.tbkapMonatEff.ReadOnly = true;
			this.tbkapMonatEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapMonatEff.TabIndex = 2;
			this.tbkapMonatEff.TabStop = false;
			// 
			// tbkapWocheEff
			// 
			this.tbkapWocheEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapWocheEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapWocheEff.Location = new System.Drawing.Point(104, 64);
			this.tbkapWocheEff.MaxLength = 100;
			this.tbkapWocheEff.Name = "tbkapWocheEff";
			this.tbkapWocheEff.Protected = true;
			this.tbkapWocheEff.ReadOnly = true;
			this.tbkapWocheEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapWocheEff.TabIndex = 1;
			this.tbkapWocheEff.TabStop = false;
			// 
			// tbkapTagEff
			// 
			this.tbkapTagEff.BackColor = System.Drawing.Color.Beige;
			this.tbkapTagEff.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbkapTagEff.Location = new System.Drawing.Point(104, 32);
			this.tbkapTagEff.MaxLength = 100;
			this.tbkapTagEff.Name = "tbkapTagEff";
			this.tbkapTagEff.Protected = true;
			this.tbkapTagEff.ReadOnly = true;
			this.tbkapTagEff.Size = new System.Drawing.Size(72, 21);
			this.tbkapTagEff.TabIndex = 0;
			this.tbkapTagEff.TabStop = false;
			// 
			// laKapMonatEff
			// 
			this.laKapMonatEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapMonatEff.Location = new System.Drawing.Point(184, 98);
			this.laKapMonatEff.Name = "laKapMonatEff";
			this.laKapMonatEff.Size = new System.Drawing.Size(48, 16);
			this.laKapMonatEff.TabIndex = 4;
			this.laKapMonatEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapTagEff
			// 
			this.laKapTagEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapTagEff.Location = new System.Drawing.Point(184, 34);
			this.laKapTagEff.Name = "laKapTagEff";
			this.laKapTagEff.Size = new System.Drawing.Size(48, 16);
			this.laKapTagEff.TabIndex = 3;
			this.laKapTagEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKapWocheEff
			// 
			this.laKapWocheEff.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.laKapWocheEff.Location = new System.Drawing.Point(184, 66);
			this.laKapWocheEff.Name = "laKapWocheEff";
			this.laKapWocheEff.Size = new System.Drawing.Size(48, 16);
			this.laKapWocheEff.TabIndex = 5;
			this.laKapWocheEff.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// betriebskalendarSuchPanel1
			// 
			this.betriebskalendarSuchPanel1.AutomatischeSuche = true;
			this.betriebskalendarSuchPanel1.Location = new System.Drawing.Point(0, 48);
			this.betriebskalendarSuchPanel1.Name = "betriebskalendarSuchPanel1";
			this.betriebskalendarSuchPanel1.ProtectedSperre = true;
			this.betriebskalendarSuchPanel1.Size = new System.Drawing.Size(384, 496);
			this.betriebskalendarSuchPanel1.SucheBeimStart = true;
			this.betriebskalendarSuchPanel1.TabIndex = 46;
			this.betriebskalendarSuchPanel1.Load += new System.EventHandler(this.betriebskalendarSuchPanel1_Load);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "HH:mm";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker1.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.ShowUpDown = true;
			this.dateTimePicker1.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker1.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker1_Validating);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.CustomFormat = "HH:mm";
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker2.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.ShowUpDown = true;
			this.dateTimePicker2.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker2.TabIndex = 1;
			this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker2.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker2_Validating);
			// 
			// dateTimePicker3
			// 
			this.dateTimePicker3.CustomFormat = "HH:mm";
			this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker3.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker3.Name = "dateTimePicker3";
			this.dateTimePicker3.ShowUpDown = true;
			this.dateTimePicker3.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker3.TabIndex = 1;
			this.dateTimePicker3.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker3.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			this.dateTimePicker3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			// 
			// dateTimePicker4
			// 
			this.dateTimePicker4.CustomFormat = "HH:mm";
			this.dateTimePicker4.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker4.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker4.Name = "dateTimePicker4";
			this.dateTimePicker4.ShowUpDown = true;
			this.dateTimePicker4.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker4.TabIndex = 1;
			this.dateTimePicker4.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker4.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			this.dateTimePicker4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			// 
			// dateTimePicker5
			// 
			this.dateTimePicker5.CustomFormat = "HH:mm";
			this.dateTimePicker5.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker5.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker5.Name = "dateTimePicker5";
			this.dateTimePicker5.ShowUpDown = true;
			this.dateTimePicker5.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker5.TabIndex = 1;
			this.dateTimePicker5.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker5.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			this.dateTimePicker5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			// 
			// dateTimePicker6
			// 
			this.dateTimePicker6.CustomFormat = "HH:mm";
			this.dateTimePicker6.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker6.Location = new System.Drawing.Point(0, 0);
			this.dateTimePicker6.Name = "dateTimePicker6";
			this.dateTimePicker6.ShowUpDown = true;
			this.dateTimePicker6.Size = new System.Drawing.Size(64, 20);
			this.dateTimePicker6.TabIndex = 1;
			this.dateTimePicker6.ValueChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			this.dateTimePicker6.Validating += new System.ComponentModel.CancelEventHandler(this.dateTimePicker3_Validating);
			this.dateTimePicker6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Keypressed6);
			// 
			// checkBox1
			// 
			this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.checkBox1.Location = new System.Drawing.Point(88, 264);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(128, 32);
			this.checkBox1.TabIndex = 18;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.dateTimePicker1_TextChanged);
			// 
			// BetriebskalendarFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1000, 573);
			this.Controls.Add(this.betriebskalendarSuchPanel1);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1008, 600);
			this.Name = "BetriebskalendarFormular";
			this.Text = "Betriebskalender";
			this.Load += new System.EventHandler(this.Betriebskalendarformular_Load);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.betriebskalendarSuchPanel1, 0);
			this.tcFormular.ResumeLayout(false);
			this.tabPageDefinition.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.gbStammdaten.ResumeLayout(false);
			this.gbStammdaten.PerformLayout();
			this.gbhistory.ResumeLayout(false);
			this.tabPageAbweichungen.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.tabPageUebersicht.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Konstruktor

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="user">Aktueller Benutzer</param>

		public BetriebskalendarFormular( Benutzerverwaltung.User user ): base( user, LizenzTyp.PPS,"B8" )
		{
			// InitializeComponent must run first so that every control exists before the base form
			// is wired to the search panel and tab control and before the mask is emptied. The
			// form then starts in read mode with buttons matching an empty selection.
			InitializeComponent();
			RolleBeimStartFestlegen("B8", "BB", "BC", "BD", null, null, null);
			InitFenvitoBaseClass(betriebskalendarSuchPanel1, tcFormular,false);
			HandBuchTyp = HandBuchTyp.Industriekalender;
			betriebskalendarSuchPanel1.VorauswahlSetzen(null);
			this.user = user;
			LeereMaskeLaden(tcFormular);
			UpdateButtons();
			Editiermodus(false);

			// Both structure pickers work on the Industriekalender structure type; only ucTyp is
			// marked as the root picker, which matches MaskenLaden feeding it Typ.Root.
			ucTyp.IsRoot = true;
			ucTyp.User = Benutzerverwaltung.User.Current;
			ucUnterTyp.User = Benutzerverwaltung.User.Current;
			ucUnterTyp.StrukturTyp = StrukturTyp.Industriekalender;
			ucTyp.StrukturTyp = StrukturTyp.Industriekalender;
			ChangedHandlerInstallieren(tcFormular);

			// A plain selection in the list loads the record, while activation (double-click or
			// Enter) opens it for editing.
			betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedIndexChanged += new EventHandler(BetriebskalendarListView_SelectedIndexChanged);
			betriebskalendarSuchPanel1.BetriebskalendarListView.ItemActivate += new EventHandler(BetriebskalendarListView_ItemActivate);

			// The tree has its own load path through AfterSelect, its own edit path through
			// DoubleClick, and a delete shortcut through KeyDown.
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AfterSelect += new TreeViewEventHandler(StrukturAnzeigeTreeView_AfterSelect);
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.DoubleClick += new EventHandler(StrukturAnzeigeTreeView_DoubleClick);
			betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.KeyDown += new KeyEventHandler(StrukturAnzeigeTreeView_KeyDown);

			
			// Binds an editor to each editable column: checkBox1 to the working-day column and the
			// six pickers to the time columns. Wochentag and Pausenzeit get no editor;
			// PausenzeitAnzeigen fills the Pausenzeit column.
			lvZeitplan.SetColumnControl(chArbeitstag, checkBox1);
			lvZeitplan.SetColumnControl(chVon, dateTimePicker1);
			lvZeitplan.SetColumnControl(chBis, dateTimePicker2);
			lvZeitplan.SetColumnControl(chPauseVon1, dateTimePicker3);
			lvZeitplan.SetColumnControl(chPauseBis1, dateTimePicker4);
			lvZeitplan.SetColumnControl(chPauseVon2, dateTimePicker5);
			lvZeitplan.SetColumnControl(chPauseBis2, dateTimePicker6);

			// The role codes BB, BC and BD pair in order with the Definition, Abweichungen and
			// Übersicht tabs. The tab Enter handlers later set aktRolle to the same codes.
			TabPagesAnzeigeAnpassen(tcFormular, "BB", "BC", "BD", null, null, null, tabPageDefinition, tabPageAbweichungen, tabPageUebersicht, null, null, null);
			betriebskalendarSuchPanel1.SpaltenOhneRechtAusblenden();
		}
		#endregion

		#region Public Metoden

		/// <summary>
		/// Liefert den aktuell ausgewählten Betriebskalender.
		/// </summary>
		public Betriebskalendar GewaehlterKalendar
		{
			get { return aktBetriebskalender; }

		}

		#endregion

		#region Überschriebene BaseFormular-Methoden

		protected override IDatensatz Datensatz
		{
			// Lets the base form work on the current calendar, which may be null.
			get { return aktBetriebskalender; }
		}

		/// <summary>
		/// Neuen Datensatz anlegen 
		/// </summary>
		protected override void Neu()
		{
			// Neu is also reached while a row is being inserted; the guard stops it from running
			// again in that state.
			if( inserting )
			{
				return;
			}
					
			// Nothing happens when the pending-changes prompt is declined.
			if( Speicherabfrage())
			{
				// On the deviation tab, in edit mode with a deviation row selected, Neu adds a
				// deviation instead of a new calendar.
				if ((tcFormular.SelectedTab == tabPageAbweichungen) && (lvAbweichungen.SelectedItems.Count > 0) && editiermodus)
				{
					NeueAbweichung();
				}
				else
				{
					// Switching to Definition first raises tcFormular_SelectedIndexChanged, which
					// reloads that tab. The mask is then emptied and opened for editing for the
					// new record.
					tcFormular.SelectedTab = tabPageDefinition;
					BearbeitenVerlassen( true );
					LeereMaskeLaden( tcFormular );
					Editiermodus( true );
					ucTyp.StrukturTyp = StrukturTyp.Industriekalender;
					ucTyp.Protected = true;
		
					dateAngelegtAm.Protected = false;
					dateLetzteÄnderung.Protected = true;
					tbNummer.Protected = true;
					tbBezeichnung.Focus();
					// The new record supplies its own number and creation date to the mask.
					aktBetriebskalender = new Betriebskalendar();
					SelectedNode = null;
										
					tbNummer.Text = aktBetriebskalender.Betriebskalendarnummer;
					dateAngelegtAm.Value = aktBetriebskalender.AngelegtAm.Date;
			
					// The feiertag checkbox and the sub-type picker are read after CopyByID(1), so
					// they show whatever values that call leaves on the new record.
					aktBetriebskalender.CopyByID(1);
					cbArbeitAnFeiertage.Checked = aktBetriebskalender.ArbeitAnFeiertage;

					if (aktBetriebskalender.UnterTyp != null)
					{
						ucUnterTyp.StrukturenID = aktBetriebskalender.UnterTyp.StrukturID;
					}
					// inserting brackets InsertNewItem so that the selection event raised by the
					// new row does not reload the list's record and discard this one.
					inserting = true;
					ListViewItem lvi = new ListViewItem();
					lvi = betriebskalendarSuchPanel1.BetriebskalendarListView.InsertNewItem(aktBetriebskalender.ID);
					lvi.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer;
					inserting = false;
					// The grid was emptied by LeereMaskeLaden, so the seven weekday rows are built
					// from scratch out of the new record's day arrays.
					MaskeLaden_lvZeitplan();
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Datensatz bearbeiten
		/// </summary>
		protected override void Bearbeiten()
		{
			// in edit mode (the base runs Bearbeiten there while the button is lit) the record is already being edited:
			// no reload, and the fields the mask protected stay protected (a deviation opens by its double-click)
			if (!buBearbeiten.Enabled || editiermodus)
			{
				return;
			}
			// Edit permission is checked against aktRolle, which the tab Enter handlers set to the
			// code of the tab just entered.
			if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit))
			{
				return;
			}
			// Editing from the Übersicht tab jumps to Definition. Setting SelectedTab raises
			// tcFormular_SelectedIndexChanged, which reloads that tab before edit mode begins.
			if (tcFormular.SelectedTab == tabPageUebersicht)
			{
				try
				{
					//Wenn der Datensatz in Recycling ist,muss er erstmal wieder gefunden werden 
					if ((aktBetriebskalender != null) && (aktBetriebskalender.QueryEditmode() == true))
					{
						MaskenLaden();
					}
					tcFormular.SelectedTab = tabPageDefinition;
					bearbeiten = true;
					Editiermodus(true);
					return;
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
			}
			// The Definition branch runs only for a record that is not already in its own edit
			// mode.
			if (tcFormular.SelectedTab == tabPageDefinition
				&& !(aktBetriebskalender == null || aktBetriebskalender.Editiermodus))
			{
				try
				{
					//Wenn der Datensatz in Recycling ist,muss er erstmal wieder gefunden werden 
					if (aktBetriebskalender.QueryEditmode() == true)
					{
						MaskenLaden();
					}
					bearbeiten = true;
					Editiermodus(true);
					ucTyp.Protected = true;
					// The creation date becomes editable while the last-change date and the
					// structure type stay protected.
					dateAngelegtAm.Protected = false;
					dateLetzteÄnderung.Protected = true;
					if (aktBetriebskalender.ID == 1)
					{
						tbNummer.Protected = true;
						tbBezeichnung.Focus();
					}
					else
					{
						tbNummer.Protected = true;
						tbBezeichnung.Focus();
					}
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
				UpdateButtons();
			}

			// On the deviation tab the mask is not reloaded here, and the result of QueryEditmode
			// does not change the path taken.
			if (tcFormular.SelectedTab == tabPageAbweichungen)
			{

				try
				{
					//Wenn der Datensatz in Recycling ist,muss er erstmal wieder gefunden werden 
					if (aktBetriebskalender != null)
					{
						aktBetriebskalender.QueryEditmode();
					}
					bearbeiten = true;
					Editiermodus(true);
				}
				catch (ApplicationException ex)
				{
					FenvitoEvents.Notification(ex);
				}
				UpdateButtons();
			}
		}

		/// <summary>
		/// Datensatz speichern
		/// </summary>
		/// <returns></returns>
		protected override bool Speichern()
		{
			// UpdateButtons enables buSpeichern only for modified or new records, so an unchanged
			// record is never saved even when every control validates.
			if( ValidateAllControls(tcFormular) == true && (buSpeichern.Enabled == true) )
			{
				try
				{
					// Mask values must reach the record before Save and before the new-record IDs
					// below are read.
					DatenAusDialog();
					if (aktBetriebskalender.IsNew)
					{
						// For a new record the context IDs come from the record itself, so the
						// deviation and capacity loads after saving use it. Typ and UnterTyp must
						// be set at this point, because their StrukturID is read without a null
						// check.
						kalenderID = aktBetriebskalender.BetriebskalenderID;
						knotenID = aktBetriebskalender.UnterTyp.StrukturID;
						parent_knotenID = aktBetriebskalender.Typ.StrukturID;
						all = false;
					}

					aktBetriebskalender.Save();
					UpdateButtons();

					// The record is added to the search results, and its list row then gets its
					// number, description and sub-type text.
					betriebskalendarSuchPanel1.DatensatzAnfügen(aktBetriebskalender);
					UpdateListView();

					return true;
				}
				catch (ApplicationException ex)
				{
					// A failed save shows the exception and returns false.
					// tcFormular_SelectedIndexChanged therefore leaves the record marked modified.
					FenvitoEvents.Notification(ex);
					return false;
				}
			}
			else
			{
				UpdateButtons();
				return false;
			}
		}

        

		/// <summary>
		/// Änderungen verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
			// Reject runs only in edit mode, with the discard button enabled and the record
			// modified. Both branches expect aktBetriebskalender to be set.
			if( ( editiermodus == true ) && ( buVerwerfen.Enabled == true ) && aktBetriebskalender.Modified )
			{
				aktBetriebskalender.Reject();
				Editiermodus(false);

				// If the record reports Deleted after Reject, its list row and tree node are
				// removed as well.
				if (aktBetriebskalender.Deleted)
				{
					betriebskalendarSuchPanel1.BetriebskalendarListView.DeleteItem(aktBetriebskalender.ID);
					if (SelectedNode != null)
					{
						betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Nodes.Remove(SelectedNode);
					}
				}
			}
			else
			{
				// Otherwise the mask is reloaded from the record, and its modified flag is cleared
				// so the reload does not count as a change.
				Editiermodus(false);
				bearbeiten = false;
				MaskenLaden();
				aktBetriebskalender.SetModified_false();
			}
			UpdateButtons();
		}

		/// <summary>
		/// Datensatz in den Papierkorb verschieben
		/// </summary>
		protected override void Löschen()
		{
			if (!buLöschen.Enabled)
			{
				return;
			}
			try
			{
				// A selected deviation row that carries an ID, in edit mode, means this deviation
				// is deleted. Every other case deletes the whole calendar. Both prompts default to
				// No.
				if (editiermodus == true && lvAbweichungen.SelectedItems.Count > 0
					&& lvAbweichungen.SelectedItems[0].Tag != null)
				{
					DialogResult Antwort;
					Antwort = MessageBox.Show(this, Sprachtools.Translate("Diese Abweichung wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (Antwort == DialogResult.Yes)
					{
						aAbweichung.Delete();
						if (aAbweichung.Deleted)
						{
							// The row is removed only if Delete actually marked the deviation
							// deleted.
							lvAbweichungen.DeleteItem(aAbweichung.ID);
						}
					}
				}
				else
				{
					DialogResult Antwort2;
					Antwort2 = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (Antwort2 == DialogResult.Yes)
					{
						// The record is taken out of the search results before Delete. Which UI
						// element is cleaned up next depends on the visible search tab: the tree
						// node on the Alle tab, or the selected row on the calendar list tab.
						betriebskalendarSuchPanel1.DatensatzEntfernen(aktBetriebskalender);
						aktBetriebskalender.Delete();

						if (betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageAlle)
						{
							if (SelectedNode != null)
							{
								betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Nodes.Remove(SelectedNode);
							}
						}

						if ((betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageBetriebskalendar)
							&& (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0))
						{
							// The selected row's Tag holds the calendar ID, which DeleteItem uses
							// to find the row.
							betriebskalendarSuchPanel1.BetriebskalendarListView.DeleteItem(betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag);
						}
					}
				}

			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
			UpdateButtons();
		}

		/// <summary>
		/// Datensatz kopieren
		/// </summary>

		protected override void Kopieren()
		{
			// Copying needs a selected list row; UpdateButtons keeps the copy button disabled.
			if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
			{
				DialogResult Antwort;
				Antwort = MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell kopieren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

				if (Antwort == DialogResult.Yes)
				{
					tbNummer.Focus();
					// Copy returns a new record that replaces the current one. The list insert is
					// guarded by inserting like in Neu, then the mask opens in edit mode with both
					// date fields protected.
					aktBetriebskalender = aktBetriebskalender.Copy(aktBetriebskalender);
					inserting = true;
					ListViewItem lvi = new ListViewItem();
					lvi = betriebskalendarSuchPanel1.BetriebskalendarListView.InsertNewItem(aktBetriebskalender.ID);
					lvi.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer;
					MaskenLaden();
					inserting = false;
					UpdateButtons();
					UpdateListView();
					Editiermodus(true);
					dateAngelegtAm.Protected = true;
					dateLetzteÄnderung.Protected = true;
				}
			}
		}

		/// <summary>
		/// Datensätze drucken
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Buttons anpassen
		/// </summary>
		protected override void UpdateButtons()
		{
			// Set by the unit radio handlers: this single call is skipped, and the flag is cleared
			// for the next one.
			if (minstdGeaendert)
			{
				minstdGeaendert = false;
				return;
			}

	        // Save and discard are offered only for modified or new records, and edit only outside
	        // edit mode. The record with ID 1 never gets the delete button from these base rules.
	        bool isModifiedOrIsNew = aktBetriebskalender != null && (aktBetriebskalender.Modified || aktBetriebskalender.IsNew);
            buVerwerfen.Enabled = isModifiedOrIsNew;
            buSpeichern.Enabled = isModifiedOrIsNew;
            
            buBearbeiten.Enabled = aktBetriebskalender != null && !editiermodus;
            buKopieren.Enabled = false;
            buLöschen.Enabled = aktBetriebskalender != null && !(aktBetriebskalender.ID == 1);


            // On the calendar list tab, deletion also needs a saved record. Without a selected
            // row, only Neu stays meaningful.
            if (betriebskalendarSuchPanel1.tabControl1.SelectedTab == betriebskalendarSuchPanel1.tabPageBetriebskalendar)
            {
                if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
                {
                    buLöschen.Enabled = aktBetriebskalender != null && !aktBetriebskalender.IsNew && aktBetriebskalender.ID != 1;
                    buBearbeiten.Enabled = aktBetriebskalender != null && !editiermodus;
                }
                else
                {
                    buBearbeiten.Enabled = false;
                    buLöschen.Enabled = false;
                    buNeu.Enabled = true;
                }
				// A selected deviation with an ID in edit mode overrides the above and enables
				// edit and delete for that deviation.
				if ((lvAbweichungen.SelectedItems.Count > 0) && editiermodus && (lvAbweichungen.SelectedItems[0].Tag != null))
				{
					buBearbeiten.Enabled = true;
					buLöschen.Enabled = true;
				}
            }
            else
            {
                // On the tree tab the selected node's Tag decides: a TreeViewObject is a calendar
                // leaf, anything else is a structure node. Tag.GetType() requires the selected
                // node to carry a Tag.
                if (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode != null)
                {

                    if (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode.Tag.GetType() == typeof(TreeViewObject))
                    {
                        // A calendar leaf with ID 1 can only have the delete button through a
                        // selected deviation in edit mode, since deleting then removes that
                        // deviation.
                        buLöschen.Enabled = aktBetriebskalender != null && !aktBetriebskalender.IsNew && (aktBetriebskalender.ID != 1 || (editiermodus && lvAbweichungen.SelectedItems.Count > 0 && lvAbweichungen.SelectedItems[0].Tag != null));
                        buBearbeiten.Enabled = aktBetriebskalender != null && !editiermodus;
                       
                        buNeu.Enabled = (aktBetriebskalender != null);
                    }
                    else if ((lvAbweichungen.SelectedItems.Count > 0) && editiermodus && (lvAbweichungen.SelectedItems[0].Tag != null))
                    {
                        buBearbeiten.Enabled = true;
                        buLöschen.Enabled = true;
                    }
                    else
                    {
                        buBearbeiten.Enabled = false;
                        buLöschen.Enabled = false;
                        buNeu.Enabled = true;
                    }
                }
                // On the Übersicht tab all nine totals stay protected whatever the buttons allow.
                if (tcFormular.SelectedTab == tabPageUebersicht)
                {
                    tbkapTag.Protected = true;
                    tbkapWoche.Protected = true;
                    tbkapMonat.Protected = true;
                    tbabwTag.Protected = true;
                    tbabwWoche.Protected = true;
                    tbabwMonat.Protected = true;
                    tbkapTagEff.Protected = true;
                    tbkapMonatEff.Protected = true;
                    tbkapWocheEff.Protected = true;
                }
            }
            // The base form's own adjustments run last, so they can override the states set above.
            PrepareButtons(false);
            ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, buBearbeiten);
		}

		#endregion

		#region Private Methoden

		/// <summary>
		/// ListView aktualisieren
		/// </summary>
		private void UpdateListView()
		{
			// The selection handler must not react to the row rewrite. The row is found by its
			// Tag, the calendar ID, and padded to the column count so indices 1 and 2 exist.
			// UnterTyp must be set, as its description is read directly. The list is then
			// re-sorted by its first column.
			inserting = true;
            ListViewItem lvi = betriebskalendarSuchPanel1.BetriebskalendarListView.FindByTag(aktBetriebskalender.ID);
            if (lvi != null)
			{
                while (lvi.SubItems.Count < betriebskalendarSuchPanel1.BetriebskalendarListView.Columns.Count)
                {
                    lvi.SubItems.Add("");
                }
                lvi.SubItems[0].Text = aktBetriebskalender.Betriebskalendarnummer.ToString();
                lvi.SubItems[1].Text = aktBetriebskalender.Bezeichnung.ToString();
                lvi.SubItems[2].Text = aktBetriebskalender.UnterTyp.Bezeichnung.ToString();

                betriebskalendarSuchPanel1.BetriebskalendarListView.SortBy(0, true);
			}
			inserting = false;
		}

		private void KeinKalendarAusgewählt()
		{
			// Leaves edit state and clears the record and bearbeiten, so UpdateButtons sees an
			// empty selection. The mask is emptied only when pageflag is not set.
			BearbeitenVerlassen(true);
			if (!pageflag)
			{
				LeereMaskeLaden(this);
			}
			bearbeiten = false;
			aktBetriebskalender = null;
			UpdateButtons();
		}


		/// 
		/// Datenmaske neu Laden
		/// 
		protected override void MaskenLaden()
		{

			// Filling the controls can set the record's modified flag. The value captured here is
			// restored at the end, so a pure reload does not change it.
			bool modified = false;
			if (aktBetriebskalender != null)
			{
				modified = aktBetriebskalender.Modified;
			}

			// Each of the three sections runs when its tab is selected, or always while bearbeiten
			// is set.
			if (tcFormular.SelectedTab == tabPageDefinition || bearbeiten)
			{
				if (aktBetriebskalender != null)
				{


					tbBezeichnung.Text = aktBetriebskalender.Bezeichnung;
					tbNummer.Text = aktBetriebskalender.Betriebskalendarnummer;
					dateAngelegtAm.Value = aktBetriebskalender.AngelegtAm;
					dateLetzteÄnderung.FenvitoValue = FenvitoDate.From(aktBetriebskalender.LetzteÄnderung);
					rtbBemerkung.Text = aktBetriebskalender.Bemerkung;
					cbArbeitAnFeiertage.Checked = aktBetriebskalender.ArbeitAnFeiertage;

					// Loading protects the structure type and both dates; Bearbeiten and Neu
					// unprotect the creation date again.
					ucTyp.Protected = true;
					dateAngelegtAm.Protected = true;
					dateLetzteÄnderung.Protected = true;

					if (aktBetriebskalender.Typ != null)
					{
						// ucTyp shows the root of the type structure, while ucUnterTyp shows the
						// sub-type itself.
						ucTyp.StrukturenID = aktBetriebskalender.Typ.Root;
					}
					if (aktBetriebskalender.UnterTyp != null)
					{
						ucUnterTyp.StrukturenID = aktBetriebskalender.UnterTyp.StrukturID;
					}

					// MaskeLaden_lvZeitplan only appends rows, so the grid must be emptied first
					// or a second load would show fourteen rows.
					lvZeitplan.Empty();
					MaskeLaden_lvZeitplan();
				}
				else
				{

					// Without a record, every definition field is protected so nothing can be
					// typed into an empty mask.
					tbNummer.Protected = true;
					tbBezeichnung.Protected = true;
					ucTyp.Protected = true;
					ucUnterTyp.Protected = true;
					cbArbeitAnFeiertage.Protected = true;
					lvZeitplan.Protected = true;
					dateAngelegtAm.Protected = true;
					dateLetzteÄnderung.Protected = true;
					rtbBemerkung.Protected = true;
				}
			}


			if (tcFormular.SelectedTab == tabPageAbweichungen || bearbeiten)
			{
				// The list is always emptied. It is refilled for a calendar or a structure node,
				// using the shared context IDs.
				lvAbweichungen.Empty();
				if (aktBetriebskalender != null || aktHilfsklasse != null)
				{
					MaskeLaden_lvAbweichung();
				}
			}


			if (tcFormular.SelectedTab == tabPageUebersicht || bearbeiten)
			{

				tbkapTag.Protected = true;
				tbkapWoche.Protected = true;
				tbkapMonat.Protected = true;
				tbabwTag.Protected = true;
				tbabwWoche.Protected = true;
				tbabwMonat.Protected = true;
				tbabwTag.Protected = true;
				tbabwWoche.Protected = true;
				tbabwMonat.Protected = true;
				raMin.Protected = true;
				raStd.Protected = true;
				// Each load shows hours. Setting raStd raises its CheckedChanged handler, which
				// arms minstdGeaendert, so the flag is cleared again on the next line or the
				// following UpdateButtons would be skipped.
				raStd.Checked = true;
				minstdGeaendert = false;
				tbkapTagEff.Protected = true;
				tbkapWocheEff.Protected = true;
				tbkapMonatEff.Protected = true;



				if (aktBetriebskalender != null)
				// Wenn ich ein Schichtmodell habe ,dann bin ich nicht auf der Kopfebene
				{
					if (Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit))
					{
						raMin.Protected = false;
						raStd.Protected = false;
					}
					// The static deviation counters are reset before the calculation, so
					// AbweichungenWriteIntoTextBox and KapazitaetWriteIntoTextBox read only this
					// run's values. The order matters: calculate first, then write.
					Betriebskalendar.Tag_Abw = 0;
					Betriebskalendar.Woch_Abw = 0;
					Betriebskalendar.Mon_Abw = 0;
					// The calendar-level call passes all = false and the node flag false; the
					// node-level call below passes the current all value and true.
					aktBetriebskalender.Abweichung(knotenID.ToString(), false, kalenderID.ToString(), false, parent_knotenID);
					AbweichungenWriteIntoTextBox();
					KapazitaetWriteIntoTextBox();
					if (!bearbeiten)
					{
						aktBetriebskalender.SetModified_false();
					}
				}
				else if (aktHilfsklasse != null)
				{

					//Auf der Knotenebene
					raMin.Protected = false;
					raStd.Protected = false;

					// At node level the capacity counters are also reset, because
					// KapazitaetWriteIntoTextBox reads Tag_Kap, Woch_Kap and Mon_Kap when no
					// calendar is set. Today's DayOfWeek is passed as an int, with Sunday as 0.
					Betriebskalendar.Tag_Kap = 0;
					Betriebskalendar.Mon_Kap = 0;
					Betriebskalendar.Woch_Kap = 0;

					aktHilfsklasse.KnotenKapazitaet(knotenID.ToString(), (int)DateTime.Now.DayOfWeek, all);
					Betriebskalendar.Tag_Abw = 0;
					Betriebskalendar.Woch_Abw = 0;
					Betriebskalendar.Mon_Abw = 0;

					aktHilfsklasse.Abweichung(knotenID.ToString(), all, kalenderID.ToString(), true, parent_knotenID);
					AbweichungenWriteIntoTextBox();
					KapazitaetWriteIntoTextBox();
					if (!bearbeiten)
					{
						aktHilfsklasse.SetModified_false();
					}
				}
			}

			// Restores the modified state captured at the top, undoing any flag the reload set or
			// cleared.
			if (aktBetriebskalender != null)
			{
				if (modified)
				{
					aktBetriebskalender.SetModified();
				}
				else
				{
					aktBetriebskalender.SetModified_false();
				}
			}
		}

		/// <summary>
		/// Daten Aus Dialog
		/// </summary>
		private void DatenAusDialog()
		{
			// Copies the mask into the record. The loop reads exactly seven grid rows, so the grid
			// must hold the seven weekday rows that MaskeLaden_lvZeitplan builds.
			string arbeitstageBool = "";

			if (aktBetriebskalender != null)
			{
				aktBetriebskalender.Nummer = tbNummer.Text;
				aktBetriebskalender.Bezeichnung = tbBezeichnung.Text;
				aktBetriebskalender.UnterTyp = ucUnterTyp.Struktur;
				aktBetriebskalender.Bemerkung = rtbBemerkung.Text;
				aktBetriebskalender.ArbeitAnFeiertage = cbArbeitAnFeiertage.Checked;
				// Only the date part of the creation picker is kept.
				aktBetriebskalender.AngelegtAm = dateAngelegtAm.FenvitoValue.Date;
				for (int i = 0; i < 7; i++)
				{
					aktBetriebskalender.Von_k[i] = lvZeitplan.Items[i].SubItems[chVon.Index].Text;
					aktBetriebskalender.Bis_k[i] = lvZeitplan.Items[i].SubItems[chBis.Index].Text;
					aktBetriebskalender.P_von1[i] = lvZeitplan.Items[i].SubItems[chPauseVon1.Index].Text;
					aktBetriebskalender.P_bis1[i] = lvZeitplan.Items[i].SubItems[chPauseBis1.Index].Text;
					aktBetriebskalender.P_von2[i] = lvZeitplan.Items[i].SubItems[chPauseVon2.Index].Text;
					aktBetriebskalender.P_bis2[i] = lvZeitplan.Items[i].SubItems[chPauseBis2.Index].Text;
					arbeitstageBool = lvZeitplan.Items[i].SubItems[chArbeitstag.Index].Text;
					// A working day is recognised only by the exact text "True" in the first
					// column. Empty text, which MaskeLaden_lvZeitplan leaves for days off, gives
					// false.
					if (arbeitstageBool == "True")
					{
						aktBetriebskalender.ArbeitstageCheckboxes[i] = true;
					}
					else
					{
						aktBetriebskalender.ArbeitstageCheckboxes[i] = false;
					}
				}
			}
		}

		/// <summary>
		/// MaskeLaden_lvZeitplan
		/// </summary>
		protected void MaskeLaden_lvZeitplan()
		{
			// One row per weekday index 0 to 6. Each row is built from a string array sized to the
			// column count, so every column index used below exists.
			for (int tage = 0; tage < 7; tage++)
			{
				ListViewItem lvi = new ListViewItem(new string[lvZeitplan.Columns.Count]);
				lvi.SubItems[chWochentag.Index].Text = aktBetriebskalender.Wochentage[tage].ToString();

				lvi.SubItems[chVon.Index].Text = aktBetriebskalender.Von_k[tage];
				lvi.SubItems[chBis.Index].Text = aktBetriebskalender.Bis_k[tage];
				lvi.SubItems[chPauseVon1.Index].Text = aktBetriebskalender.P_von1[tage];
				lvi.SubItems[chPauseBis1.Index].Text = aktBetriebskalender.P_bis1[tage];
				lvi.SubItems[chPauseVon2.Index].Text = aktBetriebskalender.P_von2[tage];
				lvi.SubItems[chPauseBis2.Index].Text = aktBetriebskalender.P_bis2[tage];

				// Only working days get the text "True"; days off keep an empty cell, which
				// DatenAusDialog reads back as false.
				if (aktBetriebskalender.ArbeitstageCheckboxes[tage])
				{
					lvi.SubItems[chArbeitstag.Index].Text = true.ToString();
				}

				// Pausenzeit is the day's own break total plus the extra value computed for the
				// previous index. For tage = 3 it adds PausenzeitBerechnung(3) and
				// PausenzeitExtraBerechnung(2); for tage = 0 the second argument is -1.
				lvi.SubItems[chPause.Index].Text = (aktBetriebskalender.PausenzeitBerechnung(tage) + aktBetriebskalender.PausenzeitExtraBerechnung(tage - 1)).ToString();

				lvZeitplan.Items.Add(lvi);
			}
		}

		/// <summary>
		/// MaskeLaden_lvAbweichung
		/// </summary>
		protected void MaskeLaden_lvAbweichung()
		{
			// The overlap array is rebuilt together with the list, so both always hold the same
			// deviations.
			abweichungArrayPruefungUeberschneidung.Clear();
			FenvitoDataTable dt = Abweichung.Datatable_Abweichung_Laden(user, kalenderID, knotenID, all, parent_knotenID);
			ListViewItem lvi;
			foreach (ZephirDataRow dr in dt)
			{
				lvi = new ListViewItem(new string[lvAbweichungen.Columns.Count]);
				// The row Tag holds AbweichungID; FindByTag, the selection handler and Löschen all
				// locate deviations through it.
				lvi.Tag = dr.GetInt32("AbweichungID");
				lvi.SubItems[chANr.Index].Text = dr.GetString("aAbweichungNummer");
				lvi.SubItems[chDVon.Index].Text = dr.GetDateTime("Startdatum").ToShortDateString();
				// The end date is optional; without one, the Gültig bis cell stays empty.
				if (dr.GetFenvitoDate("Enddatum") != null)
				{
					lvi.SubItems[chDBis.Index].Text = Sprachtools.Translate("{0}", dr.GetFenvitoDate("Enddatum").Date.ToShortDateString());
				}
				lvi.SubItems[chZVon.Index].Text = dr.GetDateTime("Startzeit").ToString("HH:mm");
				lvi.SubItems[chZBis.Index].Text = dr.GetDateTime("Endzeit").ToString("HH:mm");
				lvi.SubItems[chType.Index].Text = dr.GetString("Type");

				lvi.SubItems[chStatus.Index].Text = AbweichungKnotenStatus.GetByID(dr.GetInt32("EStatus")).ToString();
				lvi.SubItems[chABemerkung.Index].Text = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung")).ToString();

				// A separate Abweichung with dates, times, type and status, but no ID, is built
				// for each row and collected for the dialog's overlap checks.
				aAbweichung = new Abweichung(false);
				aAbweichung.Startdatum = dr.GetDateTime("Startdatum");
				aAbweichung.Enddatum = dr.GetFenvitoDate("Enddatum");
				aAbweichung.Startzeit = dr.GetDateTime("Startzeit").ToString("HH:mm");
				aAbweichung.Endzeit = dr.GetDateTime("Endzeit").ToString("HH:mm");
				aAbweichung.Type = dr.GetString("Type");
				aAbweichung.AbweichungStatus = AbweichungStatus.GetByID(dr.GetInt32("ABemerkung"));
				lvAbweichungen.Items.Add(lvi);
				abweichungArrayPruefungUeberschneidung.Add(aAbweichung);
			}
		}
		/// <summary>
		/// UpdateAbweichungListView
		/// </summary>
		private void UpdateAbweichungListView()
		{
			// Nothing to show when no deviation is current, for example after the dialog returned
			// none.
			if (aAbweichung == null)
			{
				return;
			}
			ListViewItem lvi = lvAbweichungen.FindByTag(aAbweichung.ID);
			if (lvi != null)
			{
				// Pads a freshly inserted row up to the column count of the deviation list, so
				// every index below exists.
				while (lvi.SubItems.Count < lvAbweichungen.Columns.Count)
				{
					lvi.SubItems.Add("");
				}
				// The status columns show the Bezeichnung of both status objects.
				lvi.SubItems[chANr.Index].Text = aAbweichung.Abweichungnummer;

				lvi.SubItems[chDVon.Index].Text = aAbweichung.Startdatum.ToShortDateString();
				if (aAbweichung.Enddatum != null)
				{
					lvi.SubItems[chDBis.Index].Text = aAbweichung.Enddatum.Date.ToShortDateString();
				}
				lvi.SubItems[chZVon.Index].Text = aAbweichung.Startzeit;
				lvi.SubItems[chZBis.Index].Text = aAbweichung.Endzeit;
				lvi.SubItems[chType.Index].Text = aAbweichung.Type;
				lvi.SubItems[chStatus.Index].Text = aAbweichung.AbweichungKnotenStatus.Bezeichnung;
				lvi.SubItems[chABemerkung.Index].Text = aAbweichung.AbweichungStatus.Bezeichnung;
			}
		}

		/// <summary>
		/// NeueAbweichung
		/// </summary>
		private void NeueAbweichung()
		{
			try
			{
				// The dialog is built for the current calendar, which is null at node level, and
				// receives the existing deviations and the shift start and end times.
				using (AbweichungZuordnungDialog dlg = new AbweichungZuordnungDialog(aktBetriebskalender))
				{
					dlg.AbweichungArray = abweichungArrayPruefungUeberschneidung;
					if (aktBetriebskalender != null)
					{
						dlg.SchichtenZeitVon = aktBetriebskalender.Von_k;
						dlg.SchichtenZeitBis = aktBetriebskalender.Bis_k;
					}
					// A null calendar means a structure node is selected: the dialog disables its
					// more-work and less-work options, shows its warning and is marked as a node
					// dialog.
					if (aktBetriebskalender == null)
					{
						dlg.RaWenigerArbeitAndRaMehrArbeitDisable(false);
						dlg.LbWarnung.Visible = true;
						dlg.BKnoten = true;
					}
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// A null result skips the save, and UpdateAbweichungListView then returns
						// at once.
						aAbweichung = dlg.GewaehlteAbweichnung;
						if (aAbweichung != null)
						{
							// The deviation is tied to the shared context IDs and saved
							// immediately, independent of the form's own Speichern. kalenderID 0
							// makes it a Knoten deviation, any other value a Schichten deviation.
							aAbweichung.KnotenID = knotenID;
							aAbweichung.KalenderID = kalenderID;
							if (kalenderID == 0)
							{
								aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Knoten;
							}
							else
							{
								aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Schichten;
							}
							aAbweichung.Save();
							aAbweichung.LeaveEditmode();
							// The new row is inserted with the deviation ID as Tag, so
							// UpdateAbweichungListView can find and fill it.
							lvAbweichungen.InsertNewItem(aAbweichung.ID);
						}
						UpdateAbweichungListView();

						if (aktBetriebskalender != null)
						{
							aktBetriebskalender.Abweichung_array.Clear();
						}
					}
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}
		/// <summary>
		/// BearbeitenAbweichung
		/// </summary>
		private void BearbeitenAbweichung()
		{
			try
			{
				// Editing needs edit mode and a current deviation;
				// lvAbweichungen_SelectedIndexChanged sets one only in edit mode.
				if (editiermodus != true || aAbweichung == null)
				{
					return;
				}
				// The deviation enters edit mode before the dialog opens and leaves it on both the
				// OK and the cancel path.
				aAbweichung.QueryEditmode();

				using (AbweichungZuordnungDialog dlg = new AbweichungZuordnungDialog(aAbweichung))
				{
					dlg.AbweichungArray = abweichungArrayPruefungUeberschneidung;
					if (aktBetriebskalender != null)
					{
						dlg.SchichtenZeitVon = aktBetriebskalender.Von_k;
						dlg.SchichtenZeitBis = aktBetriebskalender.Bis_k;
					}
					if (aktBetriebskalender == null)
					{
						dlg.RaWenigerArbeitAndRaMehrArbeitDisable(false);
						dlg.LbWarnung.Visible = true;
						dlg.BKnoten = true;
					}
					if (dlg.ShowDialog() == DialogResult.OK)
					{
						// Unlike NeueAbweichung, the result is used without a null check, so the
						// dialog must return a deviation on OK.
						aAbweichung = dlg.GewaehlteAbweichnung;
						aAbweichung.KnotenID = knotenID;
						aAbweichung.KalenderID = kalenderID;


						if (kalenderID == 0)
						{
							aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Knoten;
						}
						else
						{
							aAbweichung.AbweichungKnotenStatus = AbweichungKnotenStatus.Schichten;
						}

						aAbweichung.Save();
						aAbweichung.LeaveEditmode();
						UpdateAbweichungListView();
						if (aktBetriebskalender != null)
						{
							aktBetriebskalender.Abweichung_array.Clear();
						}
					}
					else
					{
						aAbweichung.LeaveEditmode();
					}
				}
			}
			catch (ApplicationException ex)
			{
				FenvitoEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Pausenzeiten berechnen 
		/// </summary>
		private void PausenzeitAnzeigen()
		{
			// Needs a selected grid row. The day index comes from the grid's list box. All six
			// editor values are written as short time strings into that day's slots in the
			// record's arrays.
			ListViewItem lvi2 = lvZeitplan.SelectedItems[0];

			int i = lvZeitplan.listBox.SelectedIndex;

			aktBetriebskalender.Von_k[i] = dateTimePicker1.Value.ToShortTimeString();
			aktBetriebskalender.Bis_k[i] = dateTimePicker2.Value.ToShortTimeString();
			aktBetriebskalender.P_von1[i] = dateTimePicker3.Value.ToShortTimeString();
			aktBetriebskalender.P_bis1[i] = dateTimePicker4.Value.ToShortTimeString();
			aktBetriebskalender.P_von2[i] = dateTimePicker5.Value.ToShortTimeString();
			aktBetriebskalender.P_bis2[i] = dateTimePicker6.Value.ToShortTimeString();

			// The day's break is recomputed, and so is the following day's, because its value
			// includes PausenzeitExtraBerechnung of this day. For i = 2, row 3 is recomputed with
			// the extra value of index 2. For i = 6 the next index wraps to 0, and row 0 gets the
			// extra value of index -1.
			lvi2.SubItems[chPause.Index].Text = (aktBetriebskalender.PausenzeitBerechnung(i) + aktBetriebskalender.PausenzeitExtraBerechnung(i - 1)).ToString();

			int j = i + 1;
			if (j == 7)
			{
				j = 0;
			}

			ListViewItem lvi3 = lvZeitplan.Items[j];
			lvi3.SubItems[chPause.Index].Text = (aktBetriebskalender.PausenzeitBerechnung(j) + aktBetriebskalender.PausenzeitExtraBerechnung(j - 1)).ToString();

			lvZeitplan.Refresh();
		}
		/// <summary>
		/// kapazität
		/// </summary>
		private void KapazitaetWriteIntoTextBox()
		{
			string tag, woche, monat, tagEff, wocheEff, monatEff, string2min_tagKap, string2min_wocheKap, string2min_monatKap, string2min_tagEffKap, string2min_wocheEffKap,
				string2min_monatEffKap;
			int tagZahl, wocheZahl, monatZahl;

			// A calendar computes its own totals for today's weekday and date, plus week and
			// month. At node level the static counters filled by KnotenKapazitaet are used
			// instead.
			if (aktBetriebskalender != null)
			{
				tagZahl = aktBetriebskalender.TagKapazitaet((int)DateTime.Now.DayOfWeek, DateTime.Now);
				tag = tagZahl.ToString();
				wocheZahl = aktBetriebskalender.WocheKapazitaet();
				woche = wocheZahl.ToString();
				monatZahl = aktBetriebskalender.MonateKapazitaet();
				monat = monatZahl.ToString();
			}
			else
			{
				tagZahl = Betriebskalendar.Tag_Kap;
				tag = tagZahl.ToString();
				wocheZahl = Betriebskalendar.Woch_Kap;
				woche = wocheZahl.ToString();
				monatZahl = Betriebskalendar.Mon_Kap;
				monat = monatZahl.ToString();
			}
			// Effective capacity is total plus the deviation minutes. For a day total of 480 and
			// Tag_Abw of -60 the effective day is 420, shown as "7:00" in the hour unit while the
			// total shows "8:00".
			int i = int.Parse(tag);
			int intKapTag = i + int.Parse(Betriebskalendar.Tag_Abw.ToString());
			tagEff = intKapTag.ToString();

			int j = int.Parse(woche);
			int intKapWoche = j + int.Parse(Betriebskalendar.Woch_Abw.ToString());
			wocheEff = intKapWoche.ToString();

			monatEff = (int.Parse(monat) + int.Parse(Betriebskalendar.Mon_Abw.ToString())).ToString();

			string2min_tagEffKap = minutenToStunden(tagEff);
			string2min_wocheEffKap = minutenToStunden(wocheEff);
			string2min_monatEffKap = minutenToStunden(monatEff);

			string2min_tagKap = minutenToStunden(tag);
			string2min_wocheKap = minutenToStunden(woche);
			string2min_monatKap = minutenToStunden(monat);

			// Neither radio button checked leaves the text boxes unchanged.
			if (raMin.Checked)
			{
				tbkapTag.Text = tag;
				tbkapWoche.Text = woche;
				tbkapMonat.Text = monat;

				laKapTag.Text = Sprachtools.Translate("min");
				laKapWoche.Text = Sprachtools.Translate("min");
				laKapMonat.Text = Sprachtools.Translate("min");

				tbkapTagEff.Text = tagEff;
				tbkapWocheEff.Text = wocheEff;
				tbkapMonatEff.Text = monatEff;

				laKapTagEff.Text = Sprachtools.Translate("min");
				laKapWocheEff.Text = Sprachtools.Translate("min");
				laKapMonatEff.Text = Sprachtools.Translate("min");
			}
			else if (raStd.Checked)
			{
				tbkapTag.Text = string2min_tagKap;
				tbkapWoche.Text = string2min_wocheKap;
				tbkapMonat.Text = string2min_monatKap;

				laKapTag.Text = Sprachtools.Translate("h");
				laKapWoche.Text = Sprachtools.Translate("h");
				laKapMonat.Text = Sprachtools.Translate("h");

				tbkapTagEff.Text = string2min_tagEffKap;
				tbkapWocheEff.Text = string2min_wocheEffKap;
				tbkapMonatEff.Text = string2min_monatEffKap;

				laKapTagEff.Text = Sprachtools.Translate("h");
				laKapWocheEff.Text = Sprachtools.Translate("h");
				laKapMonatEff.Text = Sprachtools.Translate("h");
			}
		}

		/// <summary>
		/// Wandelt Kapazität und Abweichungen von min in Std und schreibt sie dann in die Textboxen
		/// </summary>
		private void AbweichungenWriteIntoTextBox()
		{
			string Tag, Woche, Monat, string2min_tagAbw, string2min_wocheAbw, string2min_monatAbw;
			int tagZahl, wocheZahl;
			// Reads the deviation counters that the Abweichung calls in MaskenLaden fill, and
			// shows them as raw minutes or as h:mm depending on the selected unit.
			tagZahl = Betriebskalendar.Tag_Abw;
			Tag = tagZahl.ToString();
			wocheZahl = Betriebskalendar.Woch_Abw;
			Woche = wocheZahl.ToString();
			Monat = Betriebskalendar.Mon_Abw.ToString();

			string2min_tagAbw = minutenToStunden(Tag);
			string2min_wocheAbw = minutenToStunden(Woche);
			string2min_monatAbw = minutenToStunden(Monat);


			if (raMin.Checked)
			{
				tbabwTag.Text = Tag;
				tbabwWoche.Text = Woche;
				tbabwMonat.Text = Monat;


				laAbwTag.Text = Sprachtools.Translate("min");
				laAbwWoche.Text = Sprachtools.Translate("min");
				laAbwMonat.Text = Sprachtools.Translate("min");
			}

			else if (raStd.Checked)
			{
				tbabwTag.Text = string2min_tagAbw;
				tbabwWoche.Text = string2min_wocheAbw;
				tbabwMonat.Text = string2min_monatAbw;

				laAbwTag.Text = Sprachtools.Translate("h");
				laAbwWoche.Text = Sprachtools.Translate("h");
				laAbwMonat.Text = Sprachtools.Translate("h");

			}

		}

		/// <summary>
		/// Industrietag
		/// </summary>
		/// <param name="tag"></param>
		private void industrieTag(byte tag)
		{
			DateTime ganzerTag = new DateTime(DateTime.Now.Year, 1, 1);
			ganzerTag.AddDays(tag);

			int woche = tag / 7;

		}
		/// <summary>
		/// Industrietag wird in Datum umgewandelt
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		private string industrieTagToDatum(int tag)
		{
			// Converts a day number of the current year into weekday name, date and week count.
			// countWeek starts at the Monday on or before January 1, with Sunday mapped to 7 so it
			// counts back six days. For example, if January 1 is a Wednesday, countWeek starts two
			// days earlier.
			DateTime d = new DateTime();
			string berechnung = "";
			DateTime y = DateTime.Now;
			DateTime x = new DateTime(y.Year, 1, 1);
			int i = 0;
			int z;
			TimeSpan ts;
			DateTime m = x.Date;
			z = (int)m.DayOfWeek;
			if (z == 0)
			{
				z = 7;
			}
			ts = new TimeSpan(z - 1, 0, 0, 0);
			DateTime countWeek = x.Subtract(ts);

			try
			{
                // Values above 366 only raise a notification; the calculation still runs.
                if (tag > 366)
                {
                    FenvitoEvents.Notification(Sprachtools.Translate("Tag soll nicht grösser als 366 sein"));
                }

				// Day 1 is January 1. The loop advances countWeek in 7-day steps until it reaches
				// or passes the date. If January 1 is a Wednesday and tag is 10, the steps land on
				// January 6 and 13, so i is 2 for Friday, January 10. For tag 1, i is 1.
				d = x.AddDays(tag - 1);
				while (countWeek.Date.CompareTo(d.Date) < 0)
				{
					countWeek = countWeek.AddDays(7);
					i++;
				}

				// The weekday is written with its DayOfWeek enum name, followed by the short date
				// and the week count.
				berechnung = d.Date.DayOfWeek + ", " + (d.Date.ToShortDateString()) + ", Wochen: " + i;

			}
			catch (FormatException)
			{
                FenvitoEvents.Notification(Sprachtools.Translate("Das Feld kann nur Ziffern enthalten!"));
			}
			return berechnung;
		}

		/// <summary>
		/// Datum in Industrietag umgewandelt
		/// </summary>
		/// <param name="datum"></param>
		/// <returns></returns>
		private int DatumToindustrieTag(DateTime datum)
		{
			// The inverse of the day count above: the day of the year, from 1 to 366.
			int tag = datum.DayOfYear;
			return tag;
		}

		/// <summary>
		/// Umwandlung von Minuten in Stunden und Minuten
		/// </summary>
		/// <param name="minuten"></param>
		/// <returns>Stunden, Minuten</returns>
		private string minutenToStunden(string minuten)
		{
			string minutenString, res;
			// Works on the absolute value with integer division. For "-135": 135 / 60 is 2 and the
			// rest is 15, giving "2:15"; the sign then makes it "-2:15". For "5" the result is
			// "0:05". Text that is not a whole number makes int.Parse throw FormatException.
			int rest = Math.Abs(int.Parse(minuten)) - Math.Abs(int.Parse(minuten) / 60) * 60;
			minutenString = rest.ToString();

			if (int.Parse(minutenString) < 10)
				minutenString = "0" + minutenString;
			res = Math.Abs(int.Parse(minuten) / 60).ToString() + ":" + minutenString;

			if (int.Parse(minuten) < 0)
				res = "-" + res;

			return res;
		}
		

		/// <summary>
		/// Die ausgewählte Tabpage gibt ,die entsprechende Funktion auf
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tcFormular_SelectedIndexChanged(object sender, EventArgs e)
		{


			// Moving to Definition clears the modified flag and reloads without asking. Every
			// other tab first asks whether to save a modified record.
			if (tcFormular.SelectedTab == tabPageDefinition)
			{
				if (aktBetriebskalender != null)
				{
					aktBetriebskalender.SetModified_false();
				}
				MaskenLaden();
				return;
			}
			// Wenn Datensatz geändert wurde
			if (aktBetriebskalender != null && aktBetriebskalender.Modified)
			{
				DialogResult result;
				result = MessageBox.Show(Sprachtools.Translate("Möchten Sie ihren aktuellen Datensatz Speichern?"), Sprachtools.Translate("Achtung!"), MessageBoxButtons.YesNoCancel);
				switch (result)
				{
					//Ja  ,Datensatz speichern
					case DialogResult.Yes:
						// On Yes the record is reset to unmodified only when Save succeeds.
						if (Speichern())
						{
							aktBetriebskalender.SetModified_false();
						}
						break;

					//Nein Datensatz nicht speichern
					case DialogResult.No:
						// No on a new record discards it through Verwerfen and returns without the
						// reload below. No on a saved record reloads the mask and clears the flag.
						if (aktBetriebskalender.IsNew)
						{
							Verwerfen();
							return;
						}
						else
						{
							MaskenLaden();
							aktBetriebskalender.SetModified_false();
						}
						break;

					//Sprung in die Datenmaske
					case DialogResult.Cancel:
						{
							// Cancel jumps back to Definition. That raises this handler again,
							// which takes the Definition branch before the code here continues.
							tcFormular.SelectedTab = tabPageDefinition;
							MaskenLaden();
							break;
						}
				}
			}
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// Listview wird aktualisiert und wird dann in Editiermodus gesetzt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BetriebskalendarListView_ItemActivate(object sender, EventArgs e)
		{
			// Activation opens the record for editing unless the form is already in edit mode.
			if (!editiermodus)
			{
				Bearbeiten();
			}
		}

		/// <summary>
		/// Selected Item wird geändert
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BetriebskalendarListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores the events raised by the form's own row inserts. If the save prompt is
			// declined, the previous record stays loaded.
			if (inserting)
			{
				return;
			}
			if (!Speicherabfrage())
			{
				return;
			}

			KeinKalendarAusgewählt();

			if (betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems.Count > 0)
			{
				if (!pageflag)
				{
					Editiermodus(false);
				}
				// The row Tag is the calendar ID. It loads the record and becomes kalenderID,
				// while the record supplies the node IDs. all is false because a single calendar
				// is selected.
				aktBetriebskalender = new Betriebskalendar((int)betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag);
				aAbweichung = new Abweichung(false);
				kalenderID = (int)(betriebskalendarSuchPanel1.BetriebskalendarListView.SelectedItems[0].Tag);
				knotenID = aktBetriebskalender.KnotenID;

				parent_knotenID = aktBetriebskalender.HauptKnotenID;

				all = false;
				MaskenLaden();
			}
			else
			{
				KeinKalendarAusgewählt();
			}
			UpdateButtons();
		}

		/// <summary>
		/// StrukturAnzeigeTreeView_AfterSelect
		/// </summary>
		///
		private void StrukturAnzeigeTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// IDs are reset after the save prompt. If the user aborts there, the form keeps the
			// previous record together with its IDs.
			if (!Speicherabfrage())
			{
				return;
			}
			kalenderID = 0;
			knotenID = 0;
			all = false;

			aAbweichung = new Abweichung(false);
			SelectedNode = new TreeNode();
			// The node's Tag decides the context. A TreeViewObject is a calendar and supplies all
			// three IDs. Any other Tag is read as an int node ID: a root node sets all to true
			// with parent 0, and a child takes its parent's Tag as parent_knotenID.
			SelectedNode = betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AktuelleNode;

			KeinKalendarAusgewählt();

			if (SelectedNode != null)
			{
				if (SelectedNode.Tag is WindowsControlLibrary.SpecialControls.TreeViewObject)
				{
					parent_knotenID = 0;
					WindowsControlLibrary.SpecialControls.TreeViewObject tvo = (WindowsControlLibrary.SpecialControls.TreeViewObject)betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode.Tag;
					aktBetriebskalender = new Betriebskalendar(tvo.DatensatzID);
					kalenderID = tvo.DatensatzID;
					knotenID = tvo.UnterTypID;
					parent_knotenID = tvo.RootValue;

					Editiermodus(false);
				}
				else
				{

					parent_knotenID = 0;
					knotenID = (int)SelectedNode.Tag;
					// A fresh node helper is created only for structure nodes. Since
					// aktBetriebskalender was cleared above, MaskenLaden uses this helper.
					aktHilfsklasse = new Hilfsklasse();
					if (SelectedNode.Parent == null)
					{
						all = true;
					}
					else
					{
						parent_knotenID = (int)SelectedNode.Parent.Tag;
					}
				}
			}
			MaskenLaden();
			UpdateButtons();
		}

		/// <summary>
		/// Wenn die Strukturtyp selektiert wird ,dann wird die Eintrag in SelectedNode.Tag gespeichert,
		/// ansonsten wird der Noten in WindowsControlLibrary.SpecialControls.TreeViewObject umgewandelt
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StrukturAnzeigeTreeView_DoubleClick(object sender, EventArgs e)
		{
			TreeNode node = new TreeNode();
			node = betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.AktuelleNode;
			// Only calendar leaves open on double-click, and only outside edit mode. Setting
			// bearbeiten before Bearbeiten makes later mask loads fill all three tabs.
			if (node != null && node.Tag is WindowsControlLibrary.SpecialControls.TreeViewObject)
			{
				if (!editiermodus)
				{
					WindowsControlLibrary.SpecialControls.TreeViewObject tvo = (WindowsControlLibrary.SpecialControls.TreeViewObject)betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.SelectedNode.Tag;
					aktBetriebskalender = new Betriebskalendar(tvo.DatensatzID);
					MaskenLaden();
					bearbeiten = true;
					Bearbeiten();
				}
			}
		}

		private void StrukturAnzeigeTreeView_KeyDown(object sender, KeyEventArgs e)
		{
            // The configured delete key deletes only while the tree itself has focus.
            if (e.KeyData == WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Löschen))
            {
                if (betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView != null 
                        && betriebskalendarSuchPanel1.StrukturenAnzeigeTreeView.Focused)
                {
				    Löschen();
                }
            }
		}

		private void lvAbweichungen_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A deviation is loaded by its row ID only in edit mode. Otherwise aAbweichung is
			// cleared, so BearbeitenAbweichung returns at once.
			if ((lvAbweichungen.SelectedItems.Count > 0) && editiermodus && (lvAbweichungen.SelectedItems[0].Tag != null))
			{
				aAbweichung = new Abweichung((int)lvAbweichungen.SelectedItems[0].Tag);
			}
			else
			{
				aAbweichung = null;
			}
			UpdateButtons();
		}

		private void lvAbweichungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			// NeueAbweichung stores at once; a node's deviations have no Bearbeiten, so the right is asked
			if (!editiermodus && !PermSet.Edit)
				return;
			NeueAbweichung();
		}

		private void lvAbweichungen_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			BearbeitenAbweichung();
		}

		private void lvAbweichungen_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			// Delete from the deviation list works only in edit mode; Löschen then takes its
			// deviation branch.
			if (editiermodus == true)
			{
				Löschen();
			}
		}

		private void lvZeitplan_ItemEinfügen(object sender, ListViewEditEventArgs e)
		{
			// Pastes the copied row into the editors by column index: 0 is the working-day flag,
			// where empty text gives false, and 2 to 7 are the six times, while 1, the weekday, is
			// not copied. Setting the values raises dateTimePicker1_TextChanged, and
			// PausenzeitAnzeigen then writes them into the selected day.
			if (lvZeitplan.KopierteItem.SubItems[0].Text != "")
			{
				checkBox1.Checked = bool.Parse(lvZeitplan.KopierteItem.SubItems[0].Text);
			}
			else
			{
				checkBox1.Checked = false;
			}
			dateTimePicker1.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[2].Text);
			dateTimePicker2.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[3].Text);
			dateTimePicker3.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[4].Text);
			dateTimePicker4.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[5].Text);
			dateTimePicker5.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[6].Text);
			dateTimePicker6.Value = DateTime.Parse(lvZeitplan.KopierteItem.SubItems[7].Text);

			lvZeitplan.Refresh();
			PausenzeitAnzeigen();
		}

		private void lvZeitplan_ItemKopieren(object sender, ListViewEditEventArgs e)
		{

		}

		#region Schichtmodell

		private void dateTimePicker1_TextChanged(object sender, EventArgs e)
		{

			// Shared change handler for all seven editors. It returns when no grid row is selected
			// and expects a loaded record. The record is marked modified only when the changed
			// editor differs from the stored value for that day, so editors that are only filled
			// with a row's values do not mark it.
			int i = lvZeitplan.listBox.SelectedIndex;
			if (i < 0)
			{
				return;
			}
			if (sender == checkBox1 && checkBox1.Checked != aktBetriebskalender.ArbeitstageCheckboxes[i]
				|| sender == checkBox1 && checkBox1.Checked != aktBetriebskalender.ArbeitstageCheckboxes[i]
				|| sender == dateTimePicker1 && dateTimePicker1.Value.ToShortTimeString() != aktBetriebskalender.Von_k[i]
				|| sender == dateTimePicker2 && dateTimePicker2.Value.ToShortTimeString() != aktBetriebskalender.Bis_k[i]
				|| sender == dateTimePicker3 && dateTimePicker3.Value.ToShortTimeString() != aktBetriebskalender.P_von1[i]
				|| sender == dateTimePicker4 && dateTimePicker4.Value.ToShortTimeString() != aktBetriebskalender.P_bis1[i]
				|| sender == dateTimePicker5 && dateTimePicker5.Value.ToShortTimeString() != aktBetriebskalender.P_von2[i]
				|| sender == dateTimePicker6 && dateTimePicker6.Value.ToShortTimeString() != aktBetriebskalender.P_bis2[i])

			{
				aktBetriebskalender.SetModified();
				UpdateButtons();
			}
		}

		private void dateTimePicker2_TextChanged(object sender, EventArgs e)
		{
			aktBetriebskalender.SetModified();
			UpdateButtons();
		}

		/// <summary>
		/// Wenn der Datensatz von dateTimePicker1 geändert wird ,wird es auch geändert in Kasten von dateTimePicker2 
		/// werden die Prüfung vorgenommen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dateTimePicker1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{

			// Tmp keeps the start just entered. The selection then moves to the previous day,
			// wrapping from 0 to 6, and the editors are read again as TmpAnfang and TmpEnde.
			DateTime Tmp = dateTimePicker1.Value;
			//Eine Zeile in lvZeitplan wird ausgewählt
			if (lvZeitplan.listBox.SelectedIndex > 0)
			{
				lvZeitplan.listBox.SelectedIndex -= 1;
			}
			else
			{
				lvZeitplan.listBox.SelectedIndex = 6;
			}


			DateTime TmpAnfang = dateTimePicker1.Value;
			DateTime TmpEnde = dateTimePicker2.Value;
			bool arbeit = checkBox1.Checked;
			// Wenn Tmp2 vor Tmp1 liegt,
			if (arbeit && TmpEnde <= TmpAnfang && Tmp < TmpEnde)
			{
				if (lvZeitplan.listBox.SelectedIndex < 6)
				{
					lvZeitplan.listBox.SelectedIndex += 1;
				}
				else
				{
					lvZeitplan.listBox.SelectedIndex = 0;
				}
				FenvitoEvents.Notification(Sprachtools.Translate("Die Anfangszeit liegt vor dem Endzeit. Prüfen Sie bitte Ihre Eingabe!"));
				dateTimePicker1.Focus();
				dateTimePicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			}

			else
			{
				//Eine Zeile in lvZeitplan wird ausgewählt
				if (lvZeitplan.listBox.SelectedIndex < 6)
				{

					lvZeitplan.listBox.SelectedIndex += 1;
				}
				else
				{
					lvZeitplan.listBox.SelectedIndex = 0;
				}
				dateTimePicker1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
				if (dateTimePicker1.Focused)
				{
					lvZeitplan.GetNextControl(dateTimePicker1, true).Focus();
				}
				else
				{
					dateTimePicker2.Focus();
				}
			}
			// Writes the editor values into the day's arrays and refreshes the break column.
			PausenzeitAnzeigen();

		}

		/// <summary>
		/// Wenn der Datensatz von dateTimePicker2 geändert wird ,wird es auch geändert in Kasten von dateTimePicker1 
		/// werden die Prüfung vorgenommen.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dateTimePicker2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The current day's start and end are captured before the selection moves to the next
			// day, wrapping from 6 to 0, and Tmp then reads the next day's start.
			DateTime TmpAnfang = dateTimePicker1.Value;
			DateTime TmpEnde = dateTimePicker2.Value;


			//Eine Zeile in lvZeitplan wird ausgewählt
			if (lvZeitplan.listBox.SelectedIndex < 6)
			{

				lvZeitplan.listBox.SelectedIndex += 1;
			}
			else
			{
				lvZeitplan.listBox.SelectedIndex = 0;
			}

			DateTime Tmp = dateTimePicker1.Value;

			bool arbeit = checkBox1.Checked;
			// Wenn Tmp2 vor Tmp1 liegt,
			if (arbeit && TmpEnde <= TmpAnfang && Tmp < TmpEnde)
			{
				if (lvZeitplan.listBox.SelectedIndex > 0)
				{
					lvZeitplan.listBox.SelectedIndex -= 1;
				}
				else
				{
					lvZeitplan.listBox.SelectedIndex = 6;
				}

				FenvitoEvents.Notification(Sprachtools.Translate("Das Schichtende liegt vor dem nächsten Schichtanfang. Prüfen Sie bitte Ihre Eingabe!"));
				dateTimePicker2.Focus();
				dateTimePicker2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
			}
			else
			{
				if (lvZeitplan.listBox.SelectedIndex > 0)
				{
					lvZeitplan.listBox.SelectedIndex -= 1;
				}
				else
				{
					lvZeitplan.listBox.SelectedIndex = 6;
				}
				dateTimePicker2.Focus();
				dateTimePicker2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
				if (dateTimePicker2.Focused)
				{
					lvZeitplan.GetNextControl(dateTimePicker2, true).Focus();
				}
				else
				{
					dateTimePicker2.Focus();
				}
			}
			PausenzeitAnzeigen();
		}

		private void dateTimePicker3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Break editors need no overlap check; only the break column is recomputed.
			PausenzeitAnzeigen();
		}

		private void Keypressed6(Object o, KeyPressEventArgs e)
		{
			// Enter in a break editor moves to the next day, wrapping from 6 to 0, and puts focus
			// on the start editor.
			if (e.KeyChar == (char)Keys.Return) //Wird nach Betätigung von Enter ausgeführt
			{
				if (lvZeitplan.listBox.SelectedIndex < 6)
				{
					lvZeitplan.listBox.SelectedIndex += 1;
				}
				else
				{
					lvZeitplan.listBox.SelectedIndex = 0;
				}
				dateTimePicker1.Focus();

			}
		}
		#endregion

		#region Übersicht Abweichungen

		private void raMin_CheckedChanged(object sender, EventArgs e)
		{
			// Redraws both totals groups in the newly chosen unit, clears bearbeiten and the
			// record's modified flag, and arms minstdGeaendert so the next UpdateButtons is
			// skipped. pageflag is held true only around SetModified_false and then restored.
			// Toggling between the two buttons raises both handlers.
			bool modified = pageflag;
			KapazitaetWriteIntoTextBox();
			AbweichungenWriteIntoTextBox();
			bearbeiten = false;
			minstdGeaendert = true;
			pageflag = true;
			if (aktBetriebskalender != null)
			{
				aktBetriebskalender.SetModified_false();
			}
			pageflag = modified;
		}

		private void raStd_CheckedChanged(object sender, EventArgs e)
		{
			// Redraws the totals in the chosen unit, clears bearbeiten and the record's modified
			// flag, arms the one-shot UpdateButtons skip and puts pageflag back to its value on
			// entry.
			bool modified = pageflag;
			KapazitaetWriteIntoTextBox();
			AbweichungenWriteIntoTextBox();
			bearbeiten = false;
			minstdGeaendert = true;
			if (aktBetriebskalender != null)
			{
				aktBetriebskalender.SetModified_false();
			}
			pageflag = modified;
		}

		#endregion

		#region Schreibgeschützt

		private void tabPageUebersicht_Enter(object sender, EventArgs e)
		{
			// Each tab's Enter handler sets aktRolle to that tab's role code before Bearbeiten or
			// the permission check reads it.
			aktRolle = "BD";
			tabPageUebersichtSchreibgeschützt();
		}
		private void tabPageAbweichungen_Enter(object sender, EventArgs e)
		{
			aktRolle = "BC";
			tabPageAbweichungenSchreibgeschützt();
		}
		private void tabPageDefinition_Enter(object sender, EventArgs e)
		{
			aktRolle = "BB";
			tabPageDefinitionSchreibgeschützt();
		}

		private void tabPageUebersichtSchreibgeschützt()
		{
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, buBearbeiten);
			// Without edit rights for the current role, every field on the tab is protected; with
			// them, the protection is left as it was.
			if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit))
			{
				tbkapTag.Protected = true;
				tbkapWoche.Protected = true;
				tbkapMonat.Protected = true;
				raMin.Protected = true;
				raStd.Protected = true;
				tbkapTagEff.Protected = true;
				tbkapWocheEff.Protected = true;
				tbkapMonatEff.Protected = true;
				tbabwTag.Protected = true;
				tbabwWoche.Protected = true;
				tbabwMonat.Protected = true;
				tbIndustrieTag.Protected = true;
			}
		}

		private void tabPageAbweichungenSchreibgeschützt()
		{
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, buBearbeiten);
			if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit))
			{
				lvAbweichungen.Protected = true;
			}
		}
		private void tabPageDefinitionSchreibgeschützt()
		{
			ButtonsAnpassen(betriebskalendarSuchPanel1.ActiveListView, buBearbeiten);
			if (!Benutzerverwaltung.User.Current.RolePermission(aktRolle, RoleAccess.Edit))
			{
				tbNummer.Protected = true;
				tbBezeichnung.Protected = true;
				ucTyp.Protected = true;
				ucUnterTyp.Protected = true;
				cbArbeitAnFeiertage.Protected = true;
				lvZeitplan.Protected = true;
				dateAngelegtAm.Protected = true;
				dateLetzteÄnderung.Protected = true;
				rtbBemerkung.Protected = true;
			}
		}



		private void lvZeitplan_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
		}
		#endregion

		private void Betriebskalendarformular_Load(object sender, EventArgs e)
		{

		}

		private void betriebskalendarSuchPanel1_Load(object sender, EventArgs e)
		{
			

		}
		#endregion

        
		
	}
}
