/*
 * Implements a document search panel: filter controls in the top "Suche" group box feed three
 * tabbed result lists (price requests, orders with their linked documents, and other documents).
 * Filter changes go through SuchTimerStarten, which does nothing while the BeginNoSuche/EndNoSuche
 * counter is above zero; otherwise it forwards the event to the base class's OnBenutzereingabe and
 * keeps the contact picker in step with the chosen business partner. BelegeLaden builds a query
 * with BelegSuche, fills the list of the selected tab and keeps the selection by BelegID.
 * Selecting an order fills the linked-documents list. LoadUserSettings and OnHandleDestroyed read
 * and write the filter state under shared keys. Mouse moves over a list work out the row under the
 * pointer and show a status tooltip, cached per BelegID for one minute.
 */
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using WindowsControlLibrary.Benutzerverwaltung;
using CrystalDecisions.CrystalReports.Engine;
using DatabaseLibrary;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interop;

namespace BelegeModul
{
	/// <summary>
	/// Summary description for BelegeSuchPanelBase.
	/// </summary>
	public partial class BelegeSuchPanelBase : WindowsControlLibrary.SuchPanel
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Public so that owners can switch tabs; tabControl_SelectedIndexChanged reacts to every
		/// change unless noTabEvent is set.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirTabControl tabControl;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
		private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbArchiv;
		public System.Windows.Forms.TabPage tabPagePreisanfragen;
		public System.Windows.Forms.TabPage tabPageBestellungen;
		public System.Windows.Forms.TabPage tabPageBelege;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateVon;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		/// <summary>
		/// Holds BelegTypenEnum items; GetBelegTyp and cobBelegTyp_SelectedIndexChanged cast the
		/// selection to that type, and VertragFolgebelegesuchen also accepts BelegTypWrapper items.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobBelegTyp;
		public GeschäftspartnerModul.GeschäftspartnerPicker ucGeschäftspartner;
		protected WindowsControlLibrary.BaseControls.ZephirLabel lbFirma;
		protected BelegeListView lvPreisanfragen;
		protected BelegeListView lvBestellungen;
		protected BelegeListView lvBelege;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAbgeschlossene;
		private WindowsControlLibrary.FocusableGroupBox gbBestellungen;
		private WindowsControlLibrary.FocusableGroupBox gbFolgeBelege;
		private WindowsControlLibrary.BaseControls.ZephirButton buErweitern;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		protected BelegeListView lvFolgeBelege;
		/// <summary>
		/// Checked at start, and it cannot be changed while an invoice or credit-note type is
		/// selected in cobBelegTyp.
		/// </summary>
		public WindowsControlLibrary.BaseControls.ZephirCheckBox cbAuchÜberführte;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAuchÜberführteFolgebelege;
		private Benutzerverwaltung.UserPicker ucBearbeiter;
		private ProjektModul.ProjektePicker ucProjekt;
		private WindowsControlLibrary.AnsprechpartnerPicker ucAnsprechpartner;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter1;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLEFeingeplant;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLEFnichtEingeplant;
		private WindowsControlLibrary.BaseControls.ZephirRadioButton rbLEFalle;
		/// <summary>
		/// Hidden by the designer until SwitchToLeitstandEinzelfertigung makes it visible; its
		/// radio buttons pick the LEFsuchmodus passed to the query.
		/// </summary>
		protected System.Windows.Forms.GroupBox gbLeitstandEinzelfertigung;
		/// <summary>
		/// Receives the hit count from DisplayResultStatus after each BelegeLaden.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirLabel lbSearchresult;

		#region IDesignerHost
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose; the finalizer path
			// goes straight to the base class.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Vom Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.gbLeitstandEinzelfertigung = new System.Windows.Forms.GroupBox();
			this.rbLEFnichtEingeplant = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbLEFeingeplant = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.rbLEFalle = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProjekt = new ProjektModul.ProjektePicker();
			this.ucAnsprechpartner = new WindowsControlLibrary.AnsprechpartnerPicker();
			this.ucBearbeiter = new Benutzerverwaltung.UserPicker();
			this.buErweitern = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.ucGeschäftspartner = new GeschäftspartnerModul.GeschäftspartnerPicker();
			this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lbFirma = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cbAbgeschlossene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBelegTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbAuchÜberführte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.lbSearchresult = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPagePreisanfragen = new System.Windows.Forms.TabPage();
			this.lvPreisanfragen = new BelegeListView();
			this.tabPageBestellungen = new System.Windows.Forms.TabPage();
			this.gbBestellungen = new WindowsControlLibrary.FocusableGroupBox();
			this.lvBestellungen = new BelegeListView();
			this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.gbFolgeBelege = new WindowsControlLibrary.FocusableGroupBox();
			this.lvFolgeBelege = new BelegeListView();
			this.cbAuchÜberführteFolgebelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tabPageBelege = new System.Windows.Forms.TabPage();
			this.lvBelege = new BelegeListView();
			this.gbSuche.SuspendLayout();
			this.gbLeitstandEinzelfertigung.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPagePreisanfragen.SuspendLayout();
			this.tabPageBestellungen.SuspendLayout();
			this.gbBestellungen.SuspendLayout();
			this.gbFolgeBelege.SuspendLayout();
			this.tabPageBelege.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSuche
			// 
			this.gbSuche.Controls.Add(this.gbLeitstandEinzelfertigung);
			this.gbSuche.Controls.Add(this.zephirLabel2);
			this.gbSuche.Controls.Add(this.ucProjekt);
			this.gbSuche.Controls.Add(this.ucAnsprechpartner);
			this.gbSuche.Controls.Add(this.ucBearbeiter);
			this.gbSuche.Controls.Add(this.buErweitern);
			this.gbSuche.Controls.Add(this.ucGeschäftspartner);
			this.gbSuche.Controls.Add(this.dateVon);
			this.gbSuche.Controls.Add(this.cbArchiv);
			this.gbSuche.Controls.Add(this.cobSuchArt);
			this.gbSuche.Controls.Add(this.tbSuche);
			this.gbSuche.Controls.Add(this.laSuche);
			this.gbSuche.Controls.Add(this.lbFirma);
			this.gbSuche.Controls.Add(this.dateBis);
			this.gbSuche.Controls.Add(this.cbAbgeschlossene);
			this.gbSuche.Controls.Add(this.zephirLabel1);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.label3);
			this.gbSuche.Controls.Add(this.cobBelegTyp);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Controls.Add(this.cbAuchÜberführte);
			this.gbSuche.Controls.Add(this.lbSearchresult);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(1006, 144);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = "Suche";
			// 
			// gbLeitstandEinzelfertigung
			// 
			this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFnichtEingeplant);
			this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFeingeplant);
			this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFalle);
			this.gbLeitstandEinzelfertigung.Location = new System.Drawing.Point(688, 52);
			this.gbLeitstandEinzelfertigung.Name = "gbLeitstandEinzelfertigung";
			this.gbLeitstandEinzelfertigung.Size = new System.Drawing.Size(312, 80);
			this.gbLeitstandEinzelfertigung.TabIndex = 33;
			this.gbLeitstandEinzelfertigung.TabStop = false;
			this.gbLeitstandEinzelfertigung.Text = "Leitstand manuell";
			this.gbLeitstandEinzelfertigung.Visible = false;
			// 
			// rbLEFnichtEingeplant
			// 
			this.rbLEFnichtEingeplant.AutoSize = true;
			this.rbLEFnichtEingeplant.Location = new System.Drawing.Point(12, 56);
			this.rbLEFnichtEingeplant.Name = "rbLEFnichtEingeplant";
			this.rbLEFnichtEingeplant.Size = new System.Drawing.Size(182, 19);
			this.rbLEFnichtEingeplant.TabIndex = 5;
			this.rbLEFnichtEingeplant.Text = "nur nicht eingeplante Belege";
			this.rbLEFnichtEingeplant.UseVisualStyleBackColor = true;
			this.rbLEFnichtEingeplant.CheckedChanged += new System.EventHandler(this.rbLEFnichtEingeplant_CheckedChanged);
			// 
			// rbLEFeingeplant
			// 
			this.rbLEFeingeplant.AutoSize = true;
			this.rbLEFeingeplant.Location = new System.Drawing.Point(12, 38);
			this.rbLEFeingeplant.Name = "rbLEFeingeplant";
			this.rbLEFeingeplant.Size = new System.Drawing.Size(153, 19);
			this.rbLEFeingeplant.TabIndex = 4;
			this.rbLEFeingeplant.Text = "nur eingeplante Belege";
			this.rbLEFeingeplant.UseVisualStyleBackColor = true;
			this.rbLEFeingeplant.CheckedChanged += new System.EventHandler(this.rbLEFeingeplant_CheckedChanged);
			// 
			// rbLEFalle
			// 
			this.rbLEFalle.AutoSize = true;
			this.rbLEFalle.BackColor = System.Drawing.SystemColors.Control;
			this.rbLEFalle.Checked = true;
			this.rbLEFalle.Location = new System.Drawing.Point(12, 20);
			this.rbLEFalle.Name = "rbLEFalle";
			this.rbLEFalle.Size = new System.Drawing.Size(87, 19);
			this.rbLEFalle.TabIndex = 3;
			this.rbLEFalle.TabStop = true;
			this.rbLEFalle.Text = "alle Belege";
			this.rbLEFalle.UseVisualStyleBackColor = false;
			this.rbLEFalle.CheckedChanged += new System.EventHandler(this.rbLEFalle_CheckedChanged);
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.AllowDrop = true;
			this.zephirLabel2.AutoSize = true;
			this.zephirLabel2.Location = new System.Drawing.Point(376, 109);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(69, 15);
			this.zephirLabel2.TabIndex = 31;
			this.zephirLabel2.Text = "Ansprechp.";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProjekt
			// 
			this.ucProjekt.Location = new System.Drawing.Point(456, 52);
			this.ucProjekt.Name = "ucProjekt";
			this.ucProjekt.Size = new System.Drawing.Size(224, 21);
			this.ucProjekt.TabIndex = 18;
			this.ucProjekt.AuswahlGeändert += new System.EventHandler(this.ucProjekt_AuswahlGeändert);
			// 
			// ucAnsprechpartner
			// 
			this.ucAnsprechpartner.AnspID = 0;
			this.ucAnsprechpartner.Ansprechpartner = null;
			this.ucAnsprechpartner.BelegArt = GeschäftspartnerModul.BelegArt.Mahnung;
			this.ucAnsprechpartner.Firma = null;
			this.ucAnsprechpartner.Location = new System.Drawing.Point(456, 108);
			this.ucAnsprechpartner.Name = "ucAnsprechpartner";
			this.ucAnsprechpartner.Protected = true;
			this.ucAnsprechpartner.Size = new System.Drawing.Size(224, 21);
			this.ucAnsprechpartner.TabIndex = 30;
			this.ucAnsprechpartner.TabStop = false;
			this.ucAnsprechpartner.AuswahlGeändert += new System.EventHandler(this.ucAnsprechpartner_AuswahlGeändert);
			// 
			// ucBearbeiter
			// 
			this.ucBearbeiter.Location = new System.Drawing.Point(456, 24);
			this.ucBearbeiter.Name = "ucBearbeiter";
			this.ucBearbeiter.Size = new System.Drawing.Size(224, 21);
			this.ucBearbeiter.TabIndex = 17;
			this.ucBearbeiter.AuswahlGeändert += new System.EventHandler(this.ucBearbeiter_AuswahlGeändert);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(280, 88);
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size(86, 23);
			this.buErweitern.TabIndex = 9;
			this.buErweitern.Text = "<>";
			this.buErweitern.Click += new System.EventHandler(this.buErweitern_Click);
			// 
			// ucGeschäftspartner
			// 
			this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
			this.ucGeschäftspartner.Location = new System.Drawing.Point(88, 56);
			this.ucGeschäftspartner.Name = "ucGeschäftspartner";
			this.ucGeschäftspartner.NummerValidieren = true;
			this.ucGeschäftspartner.Size = new System.Drawing.Size(278, 21);
			this.ucGeschäftspartner.TabIndex = 4;
			this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartner_AndererGeschäftspartnerAusgewählt);
			// 
			// dateVon
			// 
			this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateVon.Location = new System.Drawing.Point(456, 80);
			this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateVon.Name = "dateVon";
			this.dateVon.Size = new System.Drawing.Size(88, 21);
			this.dateVon.TabIndex = 13;
			this.dateVon.Validated += new System.EventHandler(this.dateBis_Validated);
			// 
			// cbArchiv
			// 
			this.cbArchiv.AutoSize = true;
			this.cbArchiv.Location = new System.Drawing.Point(692, 26);
			this.cbArchiv.Name = "cbArchiv";
			this.cbArchiv.Size = new System.Drawing.Size(128, 19);
			this.cbArchiv.TabIndex = 16;
			this.cbArchiv.Text = "Archiv einbeziehen";
			this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
			// 
			// cobSuchArt
			// 
			this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchArt.Location = new System.Drawing.Point(248, 24);
			this.cobSuchArt.Name = "cobSuchArt";
			this.cobSuchArt.Size = new System.Drawing.Size(118, 23);
			this.cobSuchArt.TabIndex = 2;
			this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
			// 
			// tbSuche
			// 
			this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuche.Location = new System.Drawing.Point(88, 24);
			this.tbSuche.Name = "tbSuche";
			this.tbSuche.Size = new System.Drawing.Size(156, 21);
			this.tbSuche.TabIndex = 1;
			this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
			this.tbSuche.Leave += new System.EventHandler(this.tbSuche_Leave);
			// 
			// laSuche
			// 
			this.laSuche.AutoSize = true;
			this.laSuche.Location = new System.Drawing.Point(8, 25);
			this.laSuche.Name = "laSuche";
			this.laSuche.Size = new System.Drawing.Size(76, 15);
			this.laSuche.TabIndex = 0;
			this.laSuche.Text = "Suchbegriffe";
			this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbFirma
			// 
			this.lbFirma.AutoSize = true;
			this.lbFirma.Location = new System.Drawing.Point(8, 57);
			this.lbFirma.Name = "lbFirma";
			this.lbFirma.Size = new System.Drawing.Size(53, 15);
			this.lbFirma.TabIndex = 3;
			this.lbFirma.Text = "<Firma>";
			this.lbFirma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBis
			// 
			this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.dateBis.Location = new System.Drawing.Point(592, 80);
			this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBis.Name = "dateBis";
			this.dateBis.Size = new System.Drawing.Size(88, 21);
			this.dateBis.TabIndex = 15;
			this.dateBis.Validated += new System.EventHandler(this.dateBis_Validated);
			// 
			// cbAbgeschlossene
			// 
			this.cbAbgeschlossene.AutoSize = true;
			this.cbAbgeschlossene.Checked = true;
			this.cbAbgeschlossene.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAbgeschlossene.Location = new System.Drawing.Point(828, 26);
			this.cbAbgeschlossene.Name = "cbAbgeschlossene";
			this.cbAbgeschlossene.Size = new System.Drawing.Size(172, 19);
			this.cbAbgeschlossene.TabIndex = 7;
			this.cbAbgeschlossene.Text = "Abgeschlossene anzeigen";
			this.cbAbgeschlossene.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(376, 81);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(74, 15);
			this.zephirLabel1.TabIndex = 12;
			this.zephirLabel1.Text = "Belegdatum";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(376, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 15);
			this.label2.TabIndex = 12;
			this.label2.Text = "Projekt";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(552, 81);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 15);
			this.label3.TabIndex = 14;
			this.label3.Text = "bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBelegTyp
			// 
			this.cobBelegTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBelegTyp.Location = new System.Drawing.Point(126, 88);
			this.cobBelegTyp.MaxDropDownItems = 20;
			this.cobBelegTyp.Name = "cobBelegTyp";
			this.cobBelegTyp.Size = new System.Drawing.Size(150, 23);
			this.cobBelegTyp.TabIndex = 5;
			this.cobBelegTyp.SelectedIndexChanged += new System.EventHandler(this.cobBelegTyp_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(376, 25);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 15);
			this.label1.TabIndex = 10;
			this.label1.Text = "Bearbeiter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbAuchÜberführte
			// 
			this.cbAuchÜberführte.AutoSize = true;
			this.cbAuchÜberführte.Checked = true;
			this.cbAuchÜberführte.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAuchÜberführte.Location = new System.Drawing.Point(8, 90);
			this.cbAuchÜberführte.Name = "cbAuchÜberführte";
			this.cbAuchÜberführte.Size = new System.Drawing.Size(114, 19);
			this.cbAuchÜberführte.TabIndex = 8;
			this.cbAuchÜberführte.Text = "Auch Überführte";
			this.cbAuchÜberführte.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
			// 
			// lbSearchresult
			// 
			this.lbSearchresult.Location = new System.Drawing.Point(8, 117);
			this.lbSearchresult.Name = "lbSearchresult";
			this.lbSearchresult.Size = new System.Drawing.Size(360, 16);
			this.lbSearchresult.TabIndex = 3;
			this.lbSearchresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl
			// 
			this.tabControl.ControlGuid = new System.Guid("45df3acb-82d9-4270-8336-a2a32b7bf8f2");
			this.tabControl.Controls.Add(this.tabPagePreisanfragen);
			this.tabControl.Controls.Add(this.tabPageBestellungen);
			this.tabControl.Controls.Add(this.tabPageBelege);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 144);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(1006, 376);
			this.tabControl.TabIndex = 1;
			// 
			// tabPagePreisanfragen
			// 
			this.tabPagePreisanfragen.Controls.Add(this.lvPreisanfragen);
			this.tabPagePreisanfragen.Location = new System.Drawing.Point(4, 24);
			this.tabPagePreisanfragen.Name = "tabPagePreisanfragen";
			this.tabPagePreisanfragen.Size = new System.Drawing.Size(998, 348);
			this.tabPagePreisanfragen.TabIndex = 0;
			this.tabPagePreisanfragen.Text = "Preisanfragen";
			// 
			// lvPreisanfragen
			// 
			this.lvPreisanfragen.AllowColumnReorder = true;
			this.lvPreisanfragen.BackColor = System.Drawing.SystemColors.Window;
			this.lvPreisanfragen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPreisanfragen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvPreisanfragen.FullRowSelect = true;
			this.lvPreisanfragen.GridLines = true;
			this.lvPreisanfragen.HideSelection = false;
			this.lvPreisanfragen.IsVerkauf = false;
			this.lvPreisanfragen.Location = new System.Drawing.Point(0, 0);
			this.lvPreisanfragen.Name = "lvPreisanfragen";
			this.lvPreisanfragen.Protected = false;
			this.lvPreisanfragen.SekundärSortierung = null;
			this.lvPreisanfragen.Size = new System.Drawing.Size(998, 348);
			this.lvPreisanfragen.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvPreisanfragen.TabIndex = 0;
			this.lvPreisanfragen.UseCompatibleStateImageBehavior = false;
			this.lvPreisanfragen.View = System.Windows.Forms.View.Details;
			this.lvPreisanfragen.SelectedIndexChanged += new System.EventHandler(this.lvPreisanfragen_SelectedIndexChanged);
			// 
			// tabPageBestellungen
			// 
			this.tabPageBestellungen.Controls.Add(this.gbBestellungen);
			this.tabPageBestellungen.Controls.Add(this.zephirSplitter1);
			this.tabPageBestellungen.Controls.Add(this.gbFolgeBelege);
			this.tabPageBestellungen.Location = new System.Drawing.Point(4, 24);
			this.tabPageBestellungen.Name = "tabPageBestellungen";
			this.tabPageBestellungen.Size = new System.Drawing.Size(998, 348);
			this.tabPageBestellungen.TabIndex = 1;
			this.tabPageBestellungen.Text = "Bestellungen";
			// 
			// gbBestellungen
			// 
			this.gbBestellungen.Controls.Add(this.lvBestellungen);
			this.gbBestellungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbBestellungen.ForeColor = System.Drawing.Color.Black;
			this.gbBestellungen.Location = new System.Drawing.Point(0, 0);
			this.gbBestellungen.Name = "gbBestellungen";
			this.gbBestellungen.Size = new System.Drawing.Size(998, 233);
			this.gbBestellungen.TabIndex = 0;
			this.gbBestellungen.TabStop = false;
			this.gbBestellungen.Resize += new System.EventHandler(this.gbBestellungen_Resize);
			// 
			// lvBestellungen
			// 
			this.lvBestellungen.AllowColumnReorder = true;
			this.lvBestellungen.BackColor = System.Drawing.SystemColors.Window;
			this.lvBestellungen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBestellungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBestellungen.FullRowSelect = true;
			this.lvBestellungen.GridLines = true;
			this.lvBestellungen.HideSelection = false;
			this.lvBestellungen.IsVerkauf = false;
			this.lvBestellungen.Location = new System.Drawing.Point(3, 17);
			this.lvBestellungen.Name = "lvBestellungen";
			this.lvBestellungen.Protected = false;
			this.lvBestellungen.SekundärSortierung = null;
			this.lvBestellungen.Size = new System.Drawing.Size(992, 213);
			this.lvBestellungen.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBestellungen.TabIndex = 0;
			this.lvBestellungen.UseCompatibleStateImageBehavior = false;
			this.lvBestellungen.View = System.Windows.Forms.View.Details;
			this.lvBestellungen.SelectedIndexChanged += new System.EventHandler(this.lvBestellungen_SelectedIndexChanged);
			// 
			// zephirSplitter1
			// 
			this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.zephirSplitter1.Location = new System.Drawing.Point(0, 233);
			this.zephirSplitter1.MinExtra = 100;
			this.zephirSplitter1.MinSize = 100;
			this.zephirSplitter1.Name = "zephirSplitter1";
			this.zephirSplitter1.Size = new System.Drawing.Size(998, 15);
			this.zephirSplitter1.TabIndex = 3;
			this.zephirSplitter1.TabStop = false;
			// 
			// gbFolgeBelege
			// 
			this.gbFolgeBelege.Controls.Add(this.lvFolgeBelege);
			this.gbFolgeBelege.Controls.Add(this.cbAuchÜberführteFolgebelege);
			this.gbFolgeBelege.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbFolgeBelege.ForeColor = System.Drawing.Color.Black;
			this.gbFolgeBelege.Location = new System.Drawing.Point(0, 248);
			this.gbFolgeBelege.Name = "gbFolgeBelege";
			this.gbFolgeBelege.Size = new System.Drawing.Size(998, 100);
			this.gbFolgeBelege.TabIndex = 2;
			this.gbFolgeBelege.TabStop = false;
			this.gbFolgeBelege.Text = "verbundene Belege";
			// 
			// lvFolgeBelege
			// 
			this.lvFolgeBelege.AllowColumnReorder = true;
			this.lvFolgeBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvFolgeBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvFolgeBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvFolgeBelege.FullRowSelect = true;
			this.lvFolgeBelege.GridLines = true;
			this.lvFolgeBelege.HideSelection = false;
			this.lvFolgeBelege.IsVerkauf = false;
			this.lvFolgeBelege.Location = new System.Drawing.Point(4, 46);
			this.lvFolgeBelege.Name = "lvFolgeBelege";
			this.lvFolgeBelege.Protected = false;
			this.lvFolgeBelege.SekundärSortierung = null;
			this.lvFolgeBelege.Size = new System.Drawing.Size(990, 50);
			this.lvFolgeBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvFolgeBelege.TabIndex = 1;
			this.lvFolgeBelege.UseCompatibleStateImageBehavior = false;
			this.lvFolgeBelege.View = System.Windows.Forms.View.Details;
			// 
			// cbAuchÜberführteFolgebelege
			// 
			this.cbAuchÜberführteFolgebelege.Checked = true;
			this.cbAuchÜberführteFolgebelege.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAuchÜberführteFolgebelege.Location = new System.Drawing.Point(8, 16);
			this.cbAuchÜberführteFolgebelege.Name = "cbAuchÜberführteFolgebelege";
			this.cbAuchÜberführteFolgebelege.Size = new System.Drawing.Size(144, 18);
			this.cbAuchÜberführteFolgebelege.TabIndex = 0;
			this.cbAuchÜberführteFolgebelege.Text = "Auch Überführte";
			this.cbAuchÜberführteFolgebelege.CheckedChanged += new System.EventHandler(this.cbAbgeschlosseneFolgeBelege_CheckedChanged);
			// 
			// tabPageBelege
			// 
			this.tabPageBelege.Controls.Add(this.lvBelege);
			this.tabPageBelege.Location = new System.Drawing.Point(4, 24);
			this.tabPageBelege.Name = "tabPageBelege";
			this.tabPageBelege.Size = new System.Drawing.Size(998, 348);
			this.tabPageBelege.TabIndex = 2;
			this.tabPageBelege.Text = "Belege";
			// 
			// lvBelege
			// 
			this.lvBelege.AllowColumnReorder = true;
			this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
			this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvBelege.FullRowSelect = true;
			this.lvBelege.GridLines = true;
			this.lvBelege.HideSelection = false;
			this.lvBelege.IsVerkauf = false;
			this.lvBelege.Location = new System.Drawing.Point(0, 0);
			this.lvBelege.Name = "lvBelege";
			this.lvBelege.Protected = false;
			this.lvBelege.SekundärSortierung = null;
			this.lvBelege.Size = new System.Drawing.Size(998, 348);
			this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvBelege.TabIndex = 0;
			this.lvBelege.UseCompatibleStateImageBehavior = false;
			this.lvBelege.View = System.Windows.Forms.View.Details;
			this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
			// 
			// BelegeSuchPanelBase
			// 
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.gbSuche);
			this.Name = "BelegeSuchPanelBase";
			this.Size = new System.Drawing.Size(1006, 520);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.gbLeitstandEinzelfertigung.ResumeLayout(false);
			this.gbLeitstandEinzelfertigung.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabPagePreisanfragen.ResumeLayout(false);
			this.tabPageBestellungen.ResumeLayout(false);
			this.gbBestellungen.ResumeLayout(false);
			this.gbFolgeBelege.ResumeLayout(false);
			this.tabPageBelege.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Fields
		/// <summary>
		/// Stays null until SetZielBeleg runs. When set, it is passed to the query, adds "üb/" and
		/// a type code to the settings keys, and limits cobBelegTyp to the types that can be
		/// transferred into it.
		/// </summary>
		private IBeleg überführungsZielbeleg;
		/// <summary>
		/// BelegID (an item Tag) of the last item selected in the order, document or price-request
		/// list. FolgeBelegeFüllen reads it, and tabControl_SelectedIndexChanged reads it and then
		/// resets it to 0 after loading the related documents.
		/// </summary>
		private int BestellungID;
		/// <summary>
		/// True only while cobBelegTyp_SelectedIndexChanged runs its hook and search, so any tab
		/// change raised meanwhile returns early from tabControl_SelectedIndexChanged instead of
		/// starting a second reload.
		/// </summary>
		protected bool noTabEvent;
		/// <summary>
		/// Passed unchanged to BelegSuche.BelegeLaden as the area filter.
		/// </summary>
		protected FiBuModul.Base.WaWiBereich bereich;
		/// <summary>
		/// Passed to the main query. VertragFolgebelegesuchen also checks it for VKAngebot to add
		/// the rejection-reason and chance columns.
		/// </summary>
		protected BelegTyp belegTyp;
		/// <summary>
		/// Most recent tooltip handed out; getBelegToolTip returns it for the same BelegID before
		/// it looks at the cache.
		/// </summary>
		protected BelegToolTip lastToolTip;
		/// <summary>
		/// Maps a BelegID (int) to a BelegToolTip. It is created on first use, and an entry counts
		/// only for one minute after its ErstelltUm.
		/// </summary>
		protected Hashtable lastToolTips;
		private IBeleg mCurrentBeleg;
		/// <summary>
		/// Last mouse arguments, kept so that the RequestToolTip handlers can work out the hovered
		/// row from helpevent.Y.
		/// </summary>
		private System.Windows.Forms.MouseEventArgs helpevent;
		/// <summary>
		/// The list view whose MouseMove last fired; OnMouseMove compares it by reference to decide
		/// which list's tooltip to compute.
		/// </summary>
		private object helpsender;
		/// <summary>
		/// Row whose tooltip is currently shown; OnMouseMove uses it to clear the tooltip once the
		/// pointer is no longer over a valid row.
		/// </summary>
		private ListViewItem tooltipLVI;

		/// <summary>
		/// Hidden from designer serialization; every assignment raises BelegChanged, even when the
		/// same document is assigned again.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IBeleg CurrentBeleg
		{
			get
			{
				return mCurrentBeleg;
			}
			set
			{
				mCurrentBeleg = value;
				if(BelegChanged != null)
					BelegChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Presets the search text and the type combo; BelegTyp.kein leaves both untouched. Both
		/// assignments raise their change handlers, so a search follows unless searching is
		/// suppressed.
		/// </summary>
		public void Vorauswahl(string nummer, BelegTyp typ)
		{
			if(typ != BelegTyp.kein)
			{
				tbSuche.Text = nummer;
				SetBelegTyp(BelegTypenEnum.GetByID((int)typ));
		}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Guard used by ucAnsprechpartner_AuswahlGeändert so that a change raised while
		/// SuchTimerStarten is already running for that picker does not run it a second time.
		/// </summary>
		private bool ucAnsprechpartnerAktiv = true; // flag, ob der Checkbox-Handler aktiv sein soll

		// Die zuletzt ausgegebenen ToolTip-Texte
		private string strOldBeleg = "";
		/// <summary>
		/// The strOld fields hold, per list, the text last shown; it is passed as Oldtext with the
		/// next tooltip and reset to an empty string whenever the tooltip is cleared.
		/// </summary>
		private string strOldPreis = "";
		private string strOldBestell = "";
		private string strOldFolge = "";

		// Die zuletzt darstellten Zeilen
		private int iBelegIndex = -1;
		/// <summary>
		/// Row index of the shown tooltip per list, or -1 when none is shown.
		/// </summary>
		private int iPreisIndex = -1;
		private int iBestellIndex = -1;
		private int iFolgeIndex = -1;
        /// <summary>
        /// BelegID of the last tooltip request that CheckTimestamp_BelegID accepted; a tab change
        /// resets it to -1 so the first hover on the new tab is always accepted.
        /// </summary>
        private int iDatenIndex = -1;
        /// <summary>
        /// Tick count at which iDatenIndex was last accepted; it starts at construction time.
        /// </summary>
        private long tsDaten = DateTime.Now.Ticks;

		// Der Konstruktor
		public BelegeSuchPanelBase()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Design Mode beendet dann alles. 
			if(DesignMode)
				return;


			// Applies the 100-pixel minimum for the order group once at start, before any user
			// resize.
			gbBestellungen_Resize(null, null);
            // The type combo displays each entry's Plural property.
            cobBelegTyp.DisplayMember = "Plural";
			ucBearbeiter.TextBoxWidth = 69;
			ucProjekt.TextBoxWidth = 69;
			ucAnsprechpartner.TextBoxWidth = 69;

			// Suppresses searches while defaults are set below; the matching EndNoSuche follows
			// the initial tab hook. Every BeginNoSuche needs its EndNoSuche, or DarfSuchen stays
			// false for good.
			BeginNoSuche();

			// Search modes come from Suchart.GetValues, and the default is AlleFelder.
			cobSuchArt.Items.AddRange(Suchart.GetValues());
			cobSuchArt.SelectedItem = Suchart.AlleFelder;

			// Both date bounds start cleared, and BelegeLaden passes them on as null.
			dateVon.ZephirValue = null;
			dateBis.ZephirValue = null;

			// These focus handlers track which of the two lists on the order tab was entered last;
			// see bestellungFocused.
			lvFolgeBelege.GotFocus += new EventHandler(lvFolgeBelege_GotFocus);
			lvBestellungen.GotFocus += new EventHandler(lvBestellungen_GotFocus);
			tabControl.SelectedIndexChanged += new EventHandler(tabControl_SelectedIndexChanged);

			// Puts the keyboard focus on the search text box when the panel first shows.
			this.ActiveControl = tbSuche;
			SuchfeldFokussieren();
			// Wiedervorlage entfernen
			lvBelege.Columns.RemoveAt(lvBelege.chWiedervorlage.Index);
			// Each RemoveAt looks up the column's current Index right before removing it, so
			// earlier removals cannot shift a later target. The same three columns are removed
			// from all four lists.
			lvBelege.Columns.RemoveAt(lvBelege.chAngebotsstatus.Index);
			lvBelege.Columns.RemoveAt(lvBelege.chAuftragschance.Index);

			lvBestellungen.Columns.RemoveAt(lvBestellungen.chWiedervorlage.Index);
			lvBestellungen.Columns.RemoveAt(lvBestellungen.chAngebotsstatus.Index);
			lvBestellungen.Columns.RemoveAt(lvBestellungen.chAuftragschance.Index);

			lvFolgeBelege.Columns.RemoveAt(lvFolgeBelege.chWiedervorlage.Index);
			lvFolgeBelege.Columns.RemoveAt(lvFolgeBelege.chAngebotsstatus.Index);
			lvFolgeBelege.Columns.RemoveAt(lvFolgeBelege.chAuftragschance.Index);

			lvPreisanfragen.Columns.RemoveAt(lvPreisanfragen.chWiedervorlage.Index);
			lvPreisanfragen.Columns.RemoveAt(lvPreisanfragen.chAngebotsstatus.Index);
			lvPreisanfragen.Columns.RemoveAt(lvPreisanfragen.chAuftragschance.Index);

			// Linked documents get BelegID as their secondary sort key.
			lvFolgeBelege.SekundärSortierung = "BelegID";

			// Runs the tab hook once for the starting tab while searches are still suppressed.
			OnTabControlSelectedIndexChanged();
			EndNoSuche();

			// Sucht die richtigen ToolTips für die Listview-Einträge raus (Wiedervorlage-Daten)
			lvPreisanfragen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvPreisanfragen_MouseMove);
			// Every list's MouseMove records the sender and goes through OnMouseMove, and its
			// RequestToolTip goes to the matching handler; both paths end in the same per-list
			// tooltip code.
			lvBestellungen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvBestellungen_MouseMove);
			lvBelege.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvBelege_MouseMove);
			lvFolgeBelege.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvFolgeBelege_MouseMove);
			lvPreisanfragen.RequestToolTip += new RequestToolTipEventHandler(this.lvPreisanfragen_RequestToolTip);
			lvBestellungen.RequestToolTip += new RequestToolTipEventHandler(this.lvBestellungen_RequestToolTip);
			lvBelege.RequestToolTip += new RequestToolTipEventHandler(this.lvBelege_RequestToolTip);
			lvFolgeBelege.RequestToolTip += new RequestToolTipEventHandler(this.lvFolgeBelege_RequestToolTip);
		}

		/// <summary>
		/// Appends items to the type combo as they are, with no sorting or duplicate check.
		/// </summary>
		protected void AddRangeBelegTyp(object[] typen)
		{
			cobBelegTyp.Items.AddRange(typen);
		}

		protected void AddBelegTyp(BelegTypenEnum typ)
		{
			cobBelegTyp.Items.Add(typ);
		}

		/// <summary>
		/// Selecting a type raises cobBelegTyp_SelectedIndexChanged, which searches unless
		/// suppressed.
		/// </summary>
		protected void SetBelegTyp(BelegTypenEnum typ)
		{
			cobBelegTyp.SelectedItem = typ;
		}

		/// <summary>
		/// Direct cast of the selection; it returns null when nothing is selected.
		/// </summary>
		protected BelegTypenEnum GetBelegTyp()
		{
			return (BelegTypenEnum)cobBelegTyp.SelectedItem;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Restores the saved filter state inside BeginNoSuche/EndNoSuche, so the many change
		/// events raised here start no search. Saved combo indices are applied only when they lie
		/// within the current item count, so a stored index that is out of range leaves the current
		/// selection.
		/// </summary>
		public void LoadUserSettings()
		{
			BeginNoSuche();
			if(tabControl.SelectedTab == tabPageBelege)
			{
				lvBelege.ResetUserSettingsLoaded();
				lvBelege.SetListViewColumns();
			}
			// A stored 1 sets Extended to false before Erweitern; a missing value defaults to 0
			// and sets it to true.
			if(User.Current.GetIntValue(GetType(), KeyPrefix() + "Erweitert", 0) == 1)
				Extended = false; // umdrehen, Methode schaltet wieder um.
			else
				Extended = true;

			Erweitern();

			// The type selection is stored under BelegKeyPrefix, so each transfer target type
			// keeps its own choice. The current index is used as the default.
			int index = User.Current.GetIntValue(GetType(), BelegKeyPrefix() + "Belegansicht", cobBelegTyp.SelectedIndex);
			if(index >= 0 && index < cobBelegTyp.Items.Count)
				cobBelegTyp.SelectedIndex = index;


			index = User.Current.GetIntValue(GetType(), KeyPrefix() + "SuchArt", cobSuchArt.SelectedIndex);
			if(index >= 0 && index < cobSuchArt.Items.Count)
				cobSuchArt.SelectedIndex = index;

			// Split position, then the three check boxes, fall back to their current values when
			// nothing is stored.
			zephirSplitter1.SplitPosition = User.Current.GetIntValue(GetType(), KeyPrefix() + "SplitPosition", zephirSplitter1.SplitPosition);
			cbAuchÜberführte.Checked = User.Current.GetBoolValue(GetType(), BelegKeyPrefix() + "Komplette", cbAuchÜberführte.Checked);
			cbArchiv.Checked = User.Current.GetBoolValue(GetType(), BelegKeyPrefix() + "Archiv", cbArchiv.Checked);
			cbAbgeschlossene.Checked = User.Current.GetBoolValue(GetType(), BelegKeyPrefix() + "Abgeschlossene", cbAbgeschlossene.Checked);
			EndNoSuche();
		}

		/// <summary>
		/// Builds the settings key prefix: "ek/" for an EinkaufsBelegeSuchPanel and "vk/"
		/// otherwise, plus "üb/" while a transfer target is set. For example, a sales panel with a
		/// target gives "vk/üb/".
		/// </summary>
		private string KeyPrefix()
		{
			string prefix;
			if(this is EinkaufsModul.EinkaufsBelegeSuchPanel)
				prefix = "ek/";
			else
				prefix = "vk/";

			if(überführungsZielbeleg != null)
				prefix += "üb/";

			return prefix;
		}

		/// <summary>
		/// Adds the target's type code and a slash to KeyPrefix, for example "ek/üb/" followed by
		/// the code and "/". Without a target it equals KeyPrefix.
		/// </summary>
		private string BelegKeyPrefix()
		{
			string prefix = KeyPrefix();

			if(überführungsZielbeleg != null)
				prefix += BelegeToolkit.BelegTypKurzzeichen(überführungsZielbeleg.BelegTyp) + "/";

			return prefix;
		}

		/// <summary>
		/// Saves the same keys that LoadUserSettings reads, using the same prefixes. It runs only
		/// when User.Current is set and writes through the inherited user.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if(User.Current != null)
			{
				user.SetIntValue(GetType(), KeyPrefix() + "Erweitert", Extended ? 1 : 0);
				user.SetIntValue(GetType(), KeyPrefix() + "SuchArt", cobSuchArt.SelectedIndex);
				user.SetIntValue(GetType(), KeyPrefix() + "SplitPosition", zephirSplitter1.SplitPosition);
				user.SetIntValue(GetType(), BelegKeyPrefix() + "Belegansicht", cobBelegTyp.SelectedIndex);
				user.SetBoolValue(GetType(), BelegKeyPrefix() + "Archiv", cbArchiv.Checked);
				user.SetBoolValue(GetType(), BelegKeyPrefix() + "Komplette", cbAuchÜberführte.Checked);
				user.SetBoolValue(GetType(), BelegKeyPrefix() + "Abgeschlossene", cbAbgeschlossene.Checked);
			}
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
		}
		/// <summary>
		/// SelectionChanged is raised with the list view that gained focus, or with the panel
		/// itself after a tab change.
		/// </summary>
		public event EventHandler SelectionChanged;
		public event EventHandler BelegChanged;
		private void OnSelectionChanged(object sender)
		{
			if(SelectionChanged != null)
				SelectionChanged(sender, EventArgs.Empty);
		}

		/// <summary>
		/// Starts false. lvBestellungen_GotFocus sets it and lvFolgeBelege_GotFocus clears it, each
		/// only when focus arrives from the other list. Focusing the same list twice therefore
		/// raises SelectionChanged once, and focusing the linked list first raises nothing.
		/// </summary>
		bool bestellungFocused = false;

		/// <summary>
		/// True after the linked-documents list gained focus from the order list, false after the
		/// reverse.
		/// </summary>
		public bool folgebelegLVAusgewählt = false;
		private void lvBestellungen_GotFocus(object sender, EventArgs e)
		{
			if(bestellungFocused)
				return;
			bestellungFocused = true;
			OnSelectionChanged(lvBestellungen);
			folgebelegLVAusgewählt = false;
		}
		private void lvFolgeBelege_GotFocus(object sender, EventArgs e)
		{
			if(!bestellungFocused)
				return;
			bestellungFocused = false;
			OnSelectionChanged(lvFolgeBelege);
			folgebelegLVAusgewählt = true;
		}

		#region Eigenschaften
		/// <summary>
		/// On the order tab, the linked list counts only when it is the ActiveControl and has a
		/// selection; otherwise the order list is returned. Any tab other than the first two yields
		/// lvBelege.
		/// </summary>
		public override WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView ActiveListView
		{
			get
			{
				if(tabControl.SelectedTab == tabPagePreisanfragen)
					return lvPreisanfragen;
				else if (tabControl.SelectedTab == tabPageBestellungen)
				{
					if(lvFolgeBelege.SelectedItems.Count != 0 && ActiveControl == lvFolgeBelege)
						return lvFolgeBelege;
					else
						return lvBestellungen;
				}
				else 
					return lvBelege;
			}
		}

		public BelegeListView PreisanfrageListView
		{
			get
			{
				return lvPreisanfragen;
			}
		}

		public BelegeListView BestellungsListView
		{
			get
			{
				return lvBestellungen;
			}
		}

		public BelegeListView BelegeListView
		{
			get
			{
				return lvBelege;
			}
		}

		public BelegeListView FolgeBelegeListView
		{
			get
			{
				return lvFolgeBelege;
			}
		}

		/// <summary>
		/// Passes the user on to the business partner, Bearbeiter and Ansprechpartner pickers as
		/// well as the base class.
		/// </summary>
		public override User User 
		{
			set 
			{ 
				base.User = value; 
				ucGeschäftspartner.User = value;
				ucBearbeiter.User = value;
				ucAnsprechpartner.User = value;
			}
		}
		#endregion

		public override void SuchfeldFokussieren()
		{
			ActiveControl = tbSuche;
		}

		/// <summary>
		/// Calls BelegeLaden directly, so it runs even while noSucheLevel is above zero.
		/// </summary>
		public override void SucheBeginnen()
		{
			BelegeLaden();
		}

		public void BelegeLaden()
		{
			BelegeLaden(tbSuche.Text, (Suchart)cobSuchArt.SelectedItem);
		}

		/// <summary>
		/// Text of the last load; tbSuche_Leave compares against it so leaving the box reloads only
		/// after an unsearched edit.
		/// </summary>
		string lastSuchText = "";
		/// <summary>
		/// Without a database connection it returns before recording the text. An
		/// ApplicationException from query building or filling is reported through
		/// ZephirEvents.Notification; any other exception reaches the caller.
		/// </summary>
		public void BelegeLaden(string search, Suchart suchart)
		{
			if(dbConn == null)
				return;
			lastSuchText = search;

			try
			{
				ZephirDate von = null;
				ZephirDate bis = null;
				User mitarbeiterID = null;
				bool bAbgeschlossene = false;
				bool bIncludeArchiv = false;

				von = dateVon.ZephirValue;
				bis = dateBis.ZephirValue;
				mitarbeiterID = ucBearbeiter.Mitarbeiter;
				bIncludeArchiv = cbArchiv.Checked;
				bAbgeschlossene = cbAbgeschlossene.Checked;

				// Defaults to AlleBelege; the two other radio buttons narrow it to planned or
				// unplanned documents.
				PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFsuchmodus lefmodus =
					PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFsuchmodus.AlleBelege;
				if(rbLEFeingeplant.Checked)
					lefmodus = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFsuchmodus.nurEingeplante;
				else if(rbLEFnichtEingeplant.Checked)
					lefmodus = PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.LEFsuchmodus.nurNichtEingeplante;

				// Every filter on the panel, plus the transfer target, area and document type,
				// goes into one query string built by BelegSuche.
				string query = BelegSuche.BelegeLaden(search, überführungsZielbeleg, ucGeschäftspartner.Geschäftspartner, mitarbeiterID, ucProjekt.ProjektID, von, bis, 
					bereich, bIncludeArchiv, bAbgeschlossene, cbAuchÜberführte.Checked, suchart, belegTyp, ucAnsprechpartner.Ansprechpartner, lefmodus);

				// The target list follows the selected tab; the linked-documents list is never
				// filled here.
				BelegeListView belegListView;
				if(tabControl.SelectedTab == tabPagePreisanfragen)
					belegListView = lvPreisanfragen;
				else if (tabControl.SelectedTab == tabPageBestellungen)
					belegListView = lvBestellungen;
				else 
					belegListView = lvBelege;

				// Item Tags are cast to int, so every list item must carry an int BelegID; without
				// a selection the tag stays 0.
				int lastSelTag = 0;
				if(belegListView.SelectedItems.Count>0 && belegListView.SelectedItems[0] != null)
					lastSelTag = (int) belegListView.SelectedItems[0].Tag;
				belegListView.FillListView(query, "", user);
				// The label shows the number of loaded items.
				DisplayResultStatus(lbSearchresult, belegListView.ItemCount);
			
				// reselect?
				ListViewItem lastSelItem = belegListView.FindByTag(lastSelTag);
				// The item with the previous BelegID is selected again if it is still in the
				// result. A single hit is selected automatically.
				if(lastSelItem != null) belegListView.SetFocusSelection(lastSelItem.Index, true);
				if(belegListView.ItemCount == 1)
					belegListView.SelectNextItem();
			}
			catch(ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		#endregion

		#region Suche
		/// <summary>
		/// Nesting counter: two Begin calls need two End calls before DarfSuchen returns true
		/// again.
		/// </summary>
		int noSucheLevel = 0;
		public void BeginNoSuche()
		{
			noSucheLevel++;
		}
		public void EndNoSuche()
		{
			noSucheLevel--;
		}
		private bool DarfSuchen()
		{
			return (noSucheLevel == 0);
		}

		/// <summary>
		/// Common entry point for every filter change. While suppressed it does nothing at all, not
		/// even the contact sync below.
		/// </summary>
		public void SuchTimerStarten(object sender, System.EventArgs e)
		{
			if(!DarfSuchen())
				return;

			OnBenutzereingabe(sender, e);
			
			// The contact picker needs resyncing when its Firma is not the selected partner,
			// either as a reference or, when both are set, by ID.
			if(ucAnsprechpartner.Firma != ucGeschäftspartner.Geschäftspartner ||
				(ucAnsprechpartner.Firma != null && ucGeschäftspartner.Geschäftspartner != null 
				&& ucAnsprechpartner.Firma.ID != ucGeschäftspartner.Geschäftspartner.ID))
			{
				// The contact is cleared first. With no partner, the picker is locked and keeps
				// its old Firma, so the next call finds the mismatch again and repeats this
				// branch.
				ucAnsprechpartner.Ansprechpartner = null;
				if(ucGeschäftspartner.Geschäftspartner == null)
				{
					ucAnsprechpartner.Protected = true;
					return;
				}
				// The picker takes over the new partner and that partner's contact, and it is
				// unlocked for editing.
				ucAnsprechpartner.Firma = ucGeschäftspartner.Geschäftspartner;
				ucAnsprechpartner.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
				ucAnsprechpartner.Protected = false;
			}
		}
		#endregion

        /// <summary>
        /// Setzt den überführungsZielbeleg und baut die Belegtyp-Auswahl mit den Belegtypen neu auf,
        /// die in diesen Beleg überführt werden können.
        /// </summary>
		public void SetZielBeleg(IBeleg überführungsZielbeleg)
		{
			// A main-document target sets the partner picker's type to GeschäftspartnerTyp.Kein.
			if(BelegTypen.IsHauptbeleg(überführungsZielbeleg.BelegTyp))
				ucGeschäftspartner.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Kein;

			// Stored before the combo is rebuilt, so the key prefixes and the query see the new
			// target from now on.
			this.überführungsZielbeleg = überführungsZielbeleg;
			// Belegtyp-ComboBox wieder von Null aufbauen
			// Nachteil: die Längeneinschränkung gilt hier nicht, da muß man im HinzufügenDialog schon aufpassen.
            // die ComboBox zeigt alle Belegtypen an, die der this.überführungsZielbeleg überführen kann.
			cobBelegTyp.Items.Clear();
			// AlleBelege is always the first entry, followed by the target's predecessor types
			// that BelegTypenEnum knows; types it cannot map are skipped.
			AddBelegTyp(BelegTypenEnum.AlleBelege);

            List<BelegTypenEnum> belegList = new List<BelegTypenEnum>();
			foreach(BelegTyp typ in Belege.VorgängerBelegTypen(überführungsZielbeleg.BelegTyp))
			{
				BelegTypenEnum bte = BelegTypenEnum.GetByID((int) typ);
				if(bte != null)
					belegList.Add(bte);
			}
			// The predecessor types are sorted alphabetically before they are added.
			belegList = BelegTypenEnum.QuickSortAlphabetisch(belegList);
			
			// After this loop, a combo with 1 item (no predecessors) loses AlleBelege and is left
			// empty. One with 2 items loses AlleBelege and keeps the single type, which is then
			// selected. From 3 items on, the list stays as built.
			foreach(BelegTypenEnum bte in belegList)
				AddBelegTyp(bte);
           
			// falls nur ein BelegTyp im DropDown angezeigt wird. Soll dieser separat angezeigt werden.
            if (cobBelegTyp.Items.Count == 1 || cobBelegTyp.Items.Count == 2)
                cobBelegTyp.Items.RemoveAt(0);
			// falls nur ein BelegTyp angezeigt wird, wähle das standard ComboboxItem aus.
			if (cobBelegTyp.Items.Count == 1)
				cobBelegTyp.SelectedIndex = 0;
		}

		/// <summary>
		/// iDatenIndex is reset even when noTabEvent suppresses the rest, so the tooltip debounce
		/// starts over on every tab change.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            iDatenIndex = -1;
			if(noTabEvent)
				return;

			// The tab hook runs with searches suppressed, so changes it makes to the filters do
			// not search early.
			BeginNoSuche();
			OnTabControlSelectedIndexChanged();
			EndNoSuche();

			bool folgebelegeGefüllt = false;
			
			// folgebelege füllen
			if(CurrentBeleg != null)
			{
				// Related documents load only for a current document that is not a main document,
				// or that is a VKAngebot.
				if(!BelegTypen.IsHauptbeleg(CurrentBeleg.BelegTyp) || CurrentBeleg.BelegTyp == BelegTyp.VKAngebot)
				{
					if(tabControl.SelectedTab == tabPageBestellungen)
					{
						// They also need the Bestellungen tab, a selection in the document or
						// price-request list, and a nonzero BestellungID from that selection.
						if(BelegeListView.SelectedItems.Count!=0 || this.PreisanfrageListView.SelectedItems.Count!=0)
						{
							if(this.BestellungID != 0)
							{
								string searchFolgebelegeCommand;
								// A VKAngebot yields its follow-up documents, leaving out the
								// offer itself; any other type yields its main documents.
								// BestellungID goes back to 0 either way, so switching tabs again
								// does not repeat the load.
								if(CurrentBeleg.BelegTyp != BelegTyp.VKAngebot)
								{
									searchFolgebelegeCommand = BelegSuche.HauptBelegeQuery(BestellungID);
									BestellungID = 0;
								}
								else
								{
									searchFolgebelegeCommand = BelegSuche.FolgeBelegeQuery(BestellungID, cbAuchÜberführteFolgebelege.Checked, "b.belegID!=" + BestellungID);
									BestellungID = 0;
								}
                                // Newest outgoing date first, then BelegID; the first row is
                                // selected only when there is at least one.
                                lvBestellungen.FillListView(searchFolgebelegeCommand, "dateAusgang DESC,BelegID", user);
                                // eix#9482, vorauswahl von eintrag aus dem Vorgänger-LVI nur setzen, wenn der Suchergebnis-anzeigende LV nicht leer ist.
                                if (lvBestellungen.Items.Count > 0) lvBestellungen.SelectItem(0, true);
								// Only when the related documents were loaded is the normal filter
								// search below skipped.
								folgebelegeGefüllt = true;
							}
						}
					}
				}
			}
			// Otherwise the normal path applies, which still respects noSucheLevel.
			if(!folgebelegeGefüllt)
				SuchTimerStarten(sender, e);
			
			// Selections on the other tabs are dropped, and listeners are told with the panel as
			// sender.
			lvPreisanfragen.SelectedItems.Clear();
			lvBelege.SelectedItems.Clear();
			OnSelectionChanged(this);
			// The document tab reloads its column layout each time it is entered.
			if(tabControl.SelectedTab == tabPageBelege)
			{
				lvBelege.ResetUserSettingsLoaded();
				lvBelege.SetListViewColumns();
			}
		}
		
		/// <summary>
		/// An empty selection clears the linked list. Otherwise the selected order's BelegID
		/// becomes BestellungID and the linked list is filled for it.
		/// </summary>
		private void lvBestellungen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			if(BestellungsListView.SelectedItems.Count == 0)
			{
				lvFolgeBelege.Items.Clear();
				return;
			}
			BestellungID = (int)(BestellungsListView.SelectedItems)[0].Tag;

			// folgebelege füllen
			FolgeBelegeFüllen();
		}

		/// <summary>
		/// Only records the BelegID; tabControl_SelectedIndexChanged uses it when the order tab is
		/// opened next.
		/// </summary>
		private void lvBelege_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(BelegeListView.SelectedItems.Count == 0)
				return;
			else
				BestellungID = (int)(BelegeListView.SelectedItems)[0].Tag;
		}

		private void lvPreisanfragen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(PreisanfrageListView.SelectedItems.Count == 0)
				return;
			else
				BestellungID = (int)(PreisanfrageListView.SelectedItems)[0].Tag;
		}

		/// <summary>
		/// Loads the documents linked to BestellungID, including transferred ones when the check
		/// box is set. Sort order is type, newest outgoing date, BelegID, and a previously selected
		/// BelegID is reselected if still present.
		/// </summary>
		public void FolgeBelegeFüllen()
		{
			int lastSelTag = 0;
			if(lvFolgeBelege.SelectedItems.Count!=0)
				lastSelTag = (int)lvFolgeBelege.SelectedItems[0].Tag;

			string searchFolgebelegeCommand = BelegSuche.FolgeBelegeQuery(BestellungID, cbAuchÜberführteFolgebelege.Checked, "");
			lvFolgeBelege.FillListView(searchFolgebelegeCommand, "BelegTyp,dateAusgang DESC,BelegID", user);
			// reselect:
			ListViewItem lvi = lvFolgeBelege.FindByTag(lastSelTag);
            if (lvi != null) lvFolgeBelege.SetFocusSelection(lvi.Index, true);
		}

		private void chOffeneBelege_CheckedChanged(object sender, System.EventArgs e)
		{
			FolgeBelegeFüllen();
		}

		private void buErweitern_Click(object sender, System.EventArgs e)
		{
			Erweitern();
		}

		/// <summary>
		/// Hands the button to the base class's OnErweitern.
		/// </summary>
		public override void Erweitern()
		{
			base.OnErweitern(buErweitern);
		}

		/// <summary>
		/// Wired to cbAuchÜberführteFolgebelege; every change refills the linked list for the
		/// current BestellungID.
		/// </summary>
		private void cbAbgeschlosseneFolgeBelege_CheckedChanged(object sender, System.EventArgs e)
		{
			FolgeBelegeFüllen();
		}

		/// <summary>
		/// Moves focus in a fixed cycle: search group to the active list, price-request tab to
		/// orders, orders to linked documents, linked documents to the document list, document tab
		/// back to the search box. With focus anywhere else, nothing happens.
		/// </summary>
		public override void Listenwechsel()
		{
			if(this.gbSuche.ContainsFocus)
				this.EnsureListViewSelected(this.ActiveListView);
			else if (this.tabPagePreisanfragen.ContainsFocus)
			{
				this.EnsureListViewSelected(this.lvBestellungen);
			}
			else if (this.gbBestellungen.ContainsFocus)
			{
				this.EnsureListViewSelected(this.lvFolgeBelege);
			}
			else if (this.gbFolgeBelege.ContainsFocus)
			{
				this.EnsureListViewSelected(this.lvBelege);
			}
			else if (this.tabPageBelege.ContainsFocus)
			{
				SuchfeldFokussieren();
			}
		}

		/// <summary>
		/// Reloads on leaving the box only if the text differs from the last load, and bypasses
		/// noSucheLevel.
		/// </summary>
		private void tbSuche_Leave(object sender, EventArgs e)
		{
			if(tbSuche.Text != lastSuchText)
				BelegeLaden(tbSuche.Text, (Suchart)cobSuchArt.SelectedItem);
		}

		/// <summary>
		/// Loads directly, bypassing noSucheLevel.
		/// </summary>
		private void buSuchen_Click(object sender, System.EventArgs e)
		{
			BelegeLaden(tbSuche.Text, (Suchart)cobSuchArt.SelectedItem);
		}

		private void ucLieferant_AndererLieferantAusgewählt(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		private void tbSuche_TextChanged(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		/// <summary>
		/// Wired to the Validated event of both date pickers, so each bound is applied once it has
		/// been validated.
		/// </summary>
		private void dateBis_Validated(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		/// <summary>
		/// Shared by cbArchiv, cbAbgeschlossene and cbAuchÜberführte.
		/// </summary>
		private void cbArchiv_CheckedChanged(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		/// <summary>
		/// The focus is saved and restored around the hook and the search, and noTabEvent blocks
		/// the tab handler in between.
		/// </summary>
		private void cobBelegTyp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Control ctrl = ActiveControl;
			noTabEvent = true;
			OnCobBelegTypSelectedIndexChanged();
			SuchTimerStarten(sender, e);
			ActiveControl = ctrl;
			noTabEvent = false;

			// Assumes a BelegTypenEnum is selected, since its ID is converted to a BelegTyp.
			BelegTyp typ = (BelegTyp)((BelegTypenEnum)cobBelegTyp.SelectedItem).ID;

			// The Belegnummer2 column header follows the selected type for the document list.
			// Purchase panels label the order and price-request lists by EKBestellung and
			// EKPreisanfrage, sales panels by VKAuftragsbestätigung and VKAngebot.
			lvBelege.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(typ));
			if(this is EinkaufsModul.EinkaufsBelegeSuchPanel)
			{
				lvBestellungen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.EKBestellung));
				lvPreisanfragen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.EKPreisanfrage));
			}
			else
			{
				lvBestellungen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.VKAuftragsbestätigung));
				lvPreisanfragen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.VKAngebot));
			}

			// With a transfer target set, a partner of the wrong side is dropped: a customer for a
			// purchase type, or a supplier for a sales type.
			if(überführungsZielbeleg != null)
			{
				if(BelegTypen.IsEinkaufbeleg(typ) && ucGeschäftspartner.Geschäftspartner is KundenModul.Kunden)
					ucGeschäftspartner.Geschäftspartner = null;
				if(BelegTypen.IsVerkaufbeleg(typ) && ucGeschäftspartner.Geschäftspartner is LieferantenModul.Lieferant)
					ucGeschäftspartner.Geschäftspartner = null;
			}

			// Rechnungen & Gutschriften immer komplett anzeigen
			if(cobBelegTyp.SelectedItem == BelegTypenEnum.Ausgangsrechnung ||
				cobBelegTyp.SelectedItem == BelegTypenEnum.Eingangsrechnung ||
				cobBelegTyp.SelectedItem == BelegTypenEnum.Ausgangsgutschrift ||
				cobBelegTyp.SelectedItem == BelegTypenEnum.Eingangsgutschrift ||
				cobBelegTyp.SelectedItem == BelegTypenEnum.Proformarechnung ||
				cobBelegTyp.SelectedItem == BelegTypenEnum.VKProformarechnung)
			{
				// Setting Checked raises cbArchiv_CheckedChanged and so a search; the box is then
				// locked so the user cannot clear it.
				cbAuchÜberführte.Checked = true;
				cbAuchÜberführte.Protected = true;
				cbAuchÜberführte.Enabled = false;
			}
			else
			{
				// Other types unlock the box but leave its current check state as it is.
				cbAuchÜberführte.Protected = false;
				cbAuchÜberführte.Enabled = true;
			}
		}

		private void ucGeschäftspartner_AndererGeschäftspartnerAusgewählt(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		private void ucBearbeiter_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		private void ucProjekt_AuswahlGeändert(object sender, System.EventArgs e)
		{
			SuchTimerStarten(sender, e);
		}

		/// <summary>
		/// A nested call is ignored until the outer SuchTimerStarten call has returned.
		/// </summary>
		private void ucAnsprechpartner_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if(!ucAnsprechpartnerAktiv)
				return;
			ucAnsprechpartnerAktiv = false;
			SuchTimerStarten(sender, e);
			ucAnsprechpartnerAktiv = true;
		}

		#region Leitstand-Einzelfertigung
		/// <summary>
		/// These three handlers react only to the button that becomes checked; the one being
		/// unchecked also raises CheckedChanged but starts nothing, so one switch searches once.
		/// Nothing happens while isLoading is true.
		/// </summary>
		private void rbLEFalle_CheckedChanged(object sender, EventArgs e)
		{
			if(!isLoading)
			{
				if(rbLEFalle.Checked)
					SucheBeginnenBeiAutoSuche();
			}
		}

		private void rbLEFeingeplant_CheckedChanged(object sender, EventArgs e)
		{
			if(!isLoading)
			{
				if(rbLEFeingeplant.Checked)
					SucheBeginnenBeiAutoSuche();
			}
		}

		private void rbLEFnichtEingeplant_CheckedChanged(object sender, EventArgs e)
		{
			if(!isLoading)
			{
				if(rbLEFnichtEingeplant.Checked)
					SucheBeginnenBeiAutoSuche();
			}
		}

        /// <summary>
        /// Schaltet in Abhängigkeit vom Parameter die Kapazitätsplanung um
        /// </summary>
        /// <param name="nurEingeplante">true - nur eingeplante Belege; false - alle Belege, die in Produktion sind</param>
        internal void SwitchToLeitstandEinzelfertigung(bool nurEingeplante)
        {
            // With true, checking rbLEFeingeplant starts the search through its handler, but only
            // if it was not already checked. With false, the search runs directly and the current
            // radio choice is kept.
            gbLeitstandEinzelfertigung.Visible = true;
            if(nurEingeplante)
                rbLEFeingeplant.Checked = true;
            else
                this.SucheBeginnenBeiAutoSuche();
        }
        #endregion

		#region Tooltip
		/// <summary>
		/// Reached both from the panel's own mouse moves and from the list handlers, which set
		/// helpsender first. The hovered row is the vertical scroll position plus (Y - 21) / 17 in
		/// integer division. For example, scroll 10 and Y 72 give 10 + 3 = 13. Since the division
		/// truncates toward zero, Y from 5 to 20 still gives the top visible row.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			bool no_tip_if_null = false;
			base.OnMouseMove (e);

			try
			{

			// helpsender keeps the last list that raised MouseMove, and only that list's block
			// runs.
			if(this.lvPreisanfragen == helpsender)
			{
				if(this.lvPreisanfragen.ItemCount > 0)
				{
					helpevent = e;
					int visitem2 = Win32.GetScrollPos(this.lvPreisanfragen.Handle, 1/*SB_VERT*/);
					int wol19 = visitem2 + (helpevent.Y - 21) / 17;
					if(wol19 >= 0 && wol19 < lvPreisanfragen.ItemCount)
					{
						this.tooltipLVI = this.lvPreisanfragen.Items2[wol19];
						RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipLVI);
						if(this.helpsender == null)
							helpsender = new object();


                        // The request handler is called directly with the computed row;
                        // no_tip_if_null records that a valid row was found.
                        lvPreisanfragen_RequestToolTip(this.helpsender, re);
						no_tip_if_null = true;
					}
				}
			}

			if(this.lvBestellungen == helpsender)
			{
				if(this.lvBestellungen.ItemCount > 0)
				{
					helpevent = e;
					int visitem = Win32.GetScrollPos(this.lvBestellungen.Handle, 1/*SB_VERT*/);
					int wol17 = visitem + (helpevent.Y - 21) / 17;
					if(wol17 >= 0 && wol17 < lvBestellungen.ItemCount)
					{
						this.tooltipLVI = this.lvBestellungen.Items2[wol17];
						RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipLVI);
						if(this.helpsender == null)
							helpsender = new object();
                        lvBestellungen_RequestToolTip(this.helpsender, re);
						no_tip_if_null = true;
					}
				}
			}

			if(this.lvFolgeBelege == helpsender)
			{
				if(this.lvFolgeBelege.ItemCount > 0)
				{
					helpevent = e;
					int visitem1 = Win32.GetScrollPos(this.lvFolgeBelege.Handle, 1/*SB_VERT*/);
					int wol21 = visitem1 + (helpevent.Y - 21) / 17;
					if(wol21 >= 0 && wol21 < lvFolgeBelege.ItemCount)
					{
						this.tooltipLVI = this.lvFolgeBelege.Items2[wol21];
						RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipLVI);
						if(this.helpsender == null)
							helpsender = new object();
                        lvFolgeBelege_RequestToolTip(this.helpsender, re);
						no_tip_if_null = true;
					}
				}
			}

			if(this.lvBelege == helpsender)
			{
				if(this.lvBelege.ItemCount > 0)
				{
					helpevent = e;
					int visitem2 = Win32.GetScrollPos(this.lvBelege.Handle, 1/*SB_VERT*/);
					int wol21 = visitem2 + (helpevent.Y - 21) / 17;
					if(wol21 >= 0 && wol21 < lvBelege.ItemCount)
					{
						this.tooltipLVI = this.lvBelege.Items2[wol21];
						RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipLVI);
						if(this.helpsender == null)
							helpsender = new object();
						lvBelege_RequestToolTip(this.helpsender, re);
						no_tip_if_null = true;
					}
				}
			}
			}
			catch {}

			// When no valid row was found but a tooltip row is still recorded, the tooltip is
			// cleared and all four lists' remembered texts and indices are reset.
			if(!no_tip_if_null && tooltipLVI != null)
			{
				RequestToolTipEventArgs re = new RequestToolTipEventArgs(this.tooltipLVI);
				re.SetToolTip(null);
				this.tooltipLVI = null;
				this.strOldBeleg = "";
				this.strOldPreis = "";
				this.strOldBestell = "";
				this.strOldFolge = "";
				this.iBelegIndex = -1;
				this.iPreisIndex = -1;
				this.iBestellIndex = -1;
				this.iFolgeIndex = -1;
			}
		}

		/// <summary>
		/// The four MouseMove handlers differ only in the list that becomes helpsender.
		/// </summary>
		private void lvFolgeBelege_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.helpsender = sender;
			OnMouseMove(e);
		}

		private void lvBelege_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.helpsender = sender;
			OnMouseMove(e);
		}

		private void lvBestellungen_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.helpsender = sender;
			OnMouseMove(e);
		}

		private void lvPreisanfragen_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.helpsender = sender;
			OnMouseMove(e);
		}

		/// <summary>
		/// Finds the tooltip text for a row's BelegID. The last handed-out tooltip for the same ID
		/// is returned without checking its age. Otherwise a cached entry younger than one minute
		/// is used; an older one is removed and the text is read again from the database.
		/// </summary>
		private string getBelegToolTip(BelegeListView lv, ListViewItem lvi)
		{
            // Beleg steht bereits im letztem gefundenen Beleg ToolTip?
			if(this.lastToolTip != null && this.lastToolTip.BelegID == (int) lvi.Tag)
				return this.lastToolTip.ToolTip;


            // Datencache anlegen, falls noch nicht vorhanden
			if(lastToolTips == null)
				lastToolTips = new Hashtable();

			// One timestamp serves both the age check and the new entry's ErstelltUm; an entry
			// made at 10:00:00 is served up to just before 10:01:00.
			DateTime toGetTime = DateTime.Now;

			// ist der ToolTip im Cache?
			if(lastToolTips.ContainsKey((int) lvi.Tag)) 
			{
                // Zustand: ToolTips sind im Cache hinterlegt

				// nur gültig, wenn Toolerstellung nicht länger als eine Minute her ist
				if(((BelegToolTip) lastToolTips[(int) lvi.Tag]).ErstelltUm.AddMinutes(1) > toGetTime)
				{
                    // Setzen des letzten gültigen Beleg-ToolTips
					this.lastToolTip = (BelegToolTip) lastToolTips[(int) lvi.Tag];
					return this.lastToolTip.ToolTip;
			}
                else
                {
                    // Prüfung: alter ungültiger ToolTip -> löschen
					lastToolTips.Remove((int) lvi.Tag);
                }
            }
			

            // Vorbereitung Tooltip
			#region Tooltip holen
			// Datenbankbefehl
            string command = "select belegtyp,bLieferfertig,bLieferfertigIndirekt,bBestaetigt,bWareErhalten,bRechnungErhalten,bVorgangAbgeschlossen,datefaellig" +
                ",datefaellig2" +
				" from einkaufbeleg where belegID=" +
				(int) lvi.Tag;

			// ToolTip ist nicht im Cache, muss geholt werden.
			string ReturnToolTip = "";

			// Datenbankbefehl ausführen & ToolTip erstellen
			using (IDataReaderEx rd = User.Current.Datenbankverbindung.getResultReaderEx(command))
			{
				// Only the first row counts. With no row the text stays empty, and the empty text
				// is cached like any other.
				if(rd.Read())
				{
					// The list view turns the row's flags into a BelegStatus, and SetHelpText
					// turns that into lines of text.
					BelegStatus status = lv.GetBelegStatus(rd);
					
					// Tooltip-Text erstellen.
					ReturnToolTip += SetHelpText(rd, status, ReturnToolTip);
				}
			}
			#endregion

			// Cache ToolTip in hashtable hinterlegen und neuen lastToolTip anlegen
			lastToolTip = new BelegToolTip(ReturnToolTip,(int)lvi.Tag);
			// Adding cannot hit a duplicate key: a valid entry returned earlier, and an expired
			// one was removed.
			lastToolTip.ErstelltUm = toGetTime;
			lastToolTips.Add((int) lvi.Tag, lastToolTip);
			
			#region return
			return ReturnToolTip;
			#endregion
		}

		/// <summary>
		/// Same flow as in the other three request handlers: an empty list or a row outside the
		/// list clears the tooltip. A rejected debounce returns and leaves the current tooltip as
		/// it is. A non-empty text is shown with the previous text as Oldtext; an empty one clears
		/// it.
		/// </summary>
		private void lvFolgeBelege_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			
			if(this.lvFolgeBelege.ItemCount == 0)
			{
				e.SetToolTip(null);
				this.strOldFolge = "";
                this.iFolgeIndex = -1;
				return;
			}

            int visitem = Win32.GetScrollPos(this.lvFolgeBelege.Handle, 1 /*SB_VERT*/);
			int wol = visitem + (helpevent.Y - 21) / 17;

			if(wol < 0 || wol >= lvFolgeBelege.ItemCount)
			{
				e.SetToolTip(null);
				this.strOldFolge = "";
				this.iFolgeIndex = -1;
				return;
			
			}
			
			ListViewItem lvi = this.lvFolgeBelege.Items2[wol];

			String str1 = "";
			
			if(lvi != null)
			{
                // Returning here leaves e untouched, so the tooltip already shown stays.
                if (!CheckTimestamp_BelegID(lvi))
                    return;
				// Tooltip aus cache holen (oder auch nicht)

				str1 = this.getBelegToolTip(this.lvFolgeBelege, lvi);
				if(str1 != null && str1.Length > 0)
				{
					e.Oldtext = this.strOldFolge;
					e.SetToolTip(str1);
					this.strOldFolge = str1;
					this.iFolgeIndex = wol;
				}
				else
				{
					e.Oldtext = this.strOldFolge;
					e.SetToolTip(null);
					this.strOldFolge = "";
					this.iFolgeIndex = -1;
				}
			}
			else
			{
				e.Oldtext = this.strOldFolge;
				e.SetToolTip(null);
				this.strOldFolge = "";
				this.iFolgeIndex = -1;
			}
		}


        /// <summary>
        /// prüft, ob der ToolTip für nächste Tag gültig ist,
        /// reizt den ToolTip aus (wird zum Anzeigen Vorgang verwendet)
        /// Wichtig: diese Methode muss im Beleg-RequestToolTip aufgerufen werden
        /// </summary>
        private bool CheckTimestamp_BelegID(ListViewItem lvi)
        {
            // Debounce keyed by BelegID. It accepts when the hovered BelegID differs from the last
            // accepted one, or when more than 5,000,000 ticks (0.5 s) have passed. For example,
            // the same row 0.2 s later is rejected and 0.6 s later is accepted. Only an accepted
            // call updates iDatenIndex and tsDaten.
            int currenttimestamp = (int)lvi.Tag;
            long timestamp;
            timestamp = System.DateTime.Now.Ticks;

            if (iDatenIndex != currenttimestamp || Math.Abs(DateTime.Now.Ticks - tsDaten)>5000000)
            {
                iDatenIndex = currenttimestamp;
                tsDaten = timestamp;
                return true;
            }
            return false;
        }

		private void lvBelege_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
		
			if(this.lvBelege.ItemCount == 0)
			{
				e.SetToolTip(null);
				this.strOldBeleg = "";
                this.iBelegIndex = -1;
				return;
			}

            int visitem = Win32.GetScrollPos(this.lvBelege.Handle, 1 /*SB_VERT*/);
			int wol = visitem + (helpevent.Y - 21) / 17;

			if(wol < 0 || wol >= lvBelege.ItemCount)
			{
				e.SetToolTip(null);
				this.strOldBeleg = "";
				this.iBelegIndex = -1;
				return;
			
			}
			
			ListViewItem lvi = this.lvBelege.Items2[wol];

			String str1 = "";
			
			if(lvi != null)
			{
                if (!CheckTimestamp_BelegID(lvi))
                    return;
                    // Tooltip aus cache holen (oder auch nicht)
                    
				str1 = this.getBelegToolTip(this.lvBelege, lvi);
				if(str1 != null && str1.Length > 0)
				{
					e.Oldtext = this.strOldBeleg;
					e.SetToolTip(str1);
					this.strOldBeleg = str1;
					this.iBelegIndex = wol;
				}
				else
				{
					e.Oldtext = this.strOldBeleg;
					e.SetToolTip(null);
					this.strOldBeleg = "";
					this.iBelegIndex = -1;
				}
			}
			else
			{
				e.Oldtext = this.strOldBeleg;
				e.SetToolTip(null);
				this.strOldBeleg = "";
				this.iBelegIndex = -1;
			}
		}

		/// <summary>
		/// Adds one line per set status flag, in the fixed order below, to help, which is empty
		/// when called from getBelegToolTip. Deadline lines follow for unconfirmed documents.
		/// </summary>
		private string SetHelpText(DatabaseLibrary.IDataReaderEx rd, BelegStatus status, string help)
		{
			if ((status & BelegStatus.AngebotGültig) != 0)
			{
				help += "Angebot ist gültig\r\n";
			}

			if ((status & BelegStatus.PreisanfrageGültig) != 0)
			{
				help += "Preisanfrage ist gültig\r\n";
			}

			if ((status & BelegStatus.Angebotswiedervorlage) != 0)
			{
				help += "Angebotswiedervorlage\r\n";
			}

			if ((status & BelegStatus.Preisanfragewiedervorlage) != 0)
			{
				help += "Preisanfragewiedervorlage\r\n";
			}

			#region ablaufende Fristen
			if ((status & BelegStatus.Auftragsbestätigung) != 0)
			{
				help += "Auftragsbestätigungsfrist abgelaufen\r\n";
			}

			if ((status & BelegStatus.Bestellbestätigung) != 0)
			{
				help += "Bestellbestätigungsfrist abgelaufen\r\n";
			}

			if ((status & BelegStatus.DirektLieferbar) != 0)
			{
				help += "Die Ware ist direkt im Lager verfügbar\r\n";
			}
	
			if ((status & BelegStatus.IndirektLieferbar) != 0)
			{
				help += "Die Ware ist in einem anderen Lager verfügbar\r\n";
			}
			
			if ((status & BelegStatus.Fällig) != 0)
			{
				help += "Das Fälligkeitsdatum wurde überschritten\r\n";
			}
			
			if ((status & BelegStatus.Liefererinnerung) != 0)
			{
				help += "Liefererinnerung. Die Ware sollte bald geliefert werden\r\n";
			}
			
			if ((status & BelegStatus.AblaufterminÜberschritten) != 0)
			{
				help += "Abrufauftrag ist abgelaufen\r\n";
			}
			#endregion
            #region Ablaufdatum der Angebote im ToolTip

            // hole ablaufdatum aus dem Datensatz
            DateTime now = dbConn.GetDate();/*Today*/
            // The current date comes from the database connection, and dateFaellig is compared by
            // its date part. Once bBestaetigt is set, no deadline line is added.
            DateTime hasDate = rd.GetDateTime("dateFaellig");
            // falls der Beleg bereits bestätigt wurde, dann wird der Hinweis nicht mehr angezeigt
            if (!rd.GetBoolean("bBestaetigt"))
            {
                // ablaufdatum nur als Datumswert
                hasDate = hasDate.Date;
                // falls das ablaufdatum bald erreicht ist:
                if (now.AddDays(1) == hasDate
                    || (now.DayOfWeek == DayOfWeek.Friday && now.AddDays(3) == hasDate)
                    || (now.DayOfWeek == DayOfWeek.Saturday
                        && now.AddDays(2) == hasDate))// soon to be past
                {
                    // "Soon" means the deadline is tomorrow, or Monday when today is Friday (+3)
                    // or Saturday (+2). If help is exactly the single "Preisanfrage ist gültig"
                    // line, that line is replaced; otherwise the notice is appended. Only
                    // EKPreisanfrage and VKAngebot get deadline lines.
                    if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.EKPreisanfrage)
                    {
                        if (help == "Preisanfrage ist gültig\r\n")
                        {
                            help = "Preisanfragefrist ist bald abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Preisanfragefrist ist bald abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                    else if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.VKAngebot)
                    {
                        if (help == "Angebot ist gültig\r\n")
                        {
                            help = "Angebotsfrist ist bald abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Angebotsfrist ist bald abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                }
                else if (now == hasDate)// falls ablaufdatum heute ist
                {
                    // Same replace-or-append rule when the deadline is today.
                    if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.EKPreisanfrage) //if belegtyp == preisanfrage
                    {
                        if (help == "Preisanfrage ist gültig\r\n")
                        {
                            help = "Preisanfragefrist wird Heute ablaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Preisanfragefrist wird Heute ablaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                    else if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.VKAngebot)//if belegtyp == angebot
                    {
                        if (help == "Angebot ist gültig\r\n")
                        {
                            help = "Angebotsfrist wird Heute abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Angebotsfrist wird Heute abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                }
                else if (now > hasDate)// falls ablaufdatum überschritten ist
                {
                    // Same rule when the deadline has passed. For example, an offer whose only
                    // flag is AngebotGültig and whose deadline was yesterday shows just the
                    // "Angebotsfrist ist abgelaufen" line with the date.
                    if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.EKPreisanfrage) //if belegtyp == preisanfrage
                    {
                        if (help == "Preisanfrage ist gültig\r\n")
                        {
                            help = "Preisanfragefrist ist ablaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Preisanfragefrist ist ablaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                    else if (rd.GetNullsafeInt("belegtyp") == (int)BelegTyp.VKAngebot)//if belegtyp == angebot
                    {
                        if (help == "Angebot ist gültig\r\n")
                        {
                            help = "Angebotsfrist ist abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                        else
                        {
                            help += "Angebotsfrist ist abgelaufen " + hasDate.ToShortDateString() + " \r\n";
                        }
                    }
                }

            }
            #endregion

            return help;
		}
		
		/// <summary>
		/// Same steps as lvFolgeBelege_RequestToolTip, using the order list's strOldBestell and
		/// iBestellIndex.
		/// </summary>
		private void lvBestellungen_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			if(this.lvBestellungen.ItemCount == 0)
			{
				e.SetToolTip(null);
				this.strOldBestell = "";
                this.iBestellIndex = -1;
				return;
			}

            int visitem = Win32.GetScrollPos(this.lvBestellungen.Handle, 1 /*SB_VERT*/);
			int wol = visitem + (helpevent.Y - 21) / 17;

			if(wol < 0 || wol >= lvBestellungen.ItemCount)
			{
                e.SetToolTip(null);
				this.strOldBestell = "";
				this.iBestellIndex = -1;
				return;
			
			}
			
			ListViewItem lvi = this.lvBestellungen.Items2[wol];

			String str1 = "";
			
			if(lvi != null)
			{
                if (!CheckTimestamp_BelegID(lvi))
                    return;
				// Tooltip aus cache holen (oder auch nicht)

				str1 = this.getBelegToolTip(this.lvBestellungen, lvi);
				if(str1 != null && str1.Length > 0)
				{
					e.Oldtext = this.strOldBestell;
					e.SetToolTip(str1);
					this.strOldBestell = str1;
					this.iBestellIndex = wol;
				}
				else
				{
					e.Oldtext = this.strOldBestell;
					e.SetToolTip(null);
					this.strOldBestell = "";
					this.iBestellIndex = -1;
				}
			}
			else
			{
				e.Oldtext = this.strOldBestell;
				e.SetToolTip(null);
				this.strOldBestell = "";
				this.iBestellIndex = -1;
			}
		}
		
		/// <summary>
		/// Same steps again, for the price-request list with strOldPreis and iPreisIndex.
		/// </summary>
		private void lvPreisanfragen_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
		
			if(this.lvPreisanfragen.ItemCount == 0)
			{
				e.SetToolTip(null);
				this.strOldPreis = "";
                this.iPreisIndex = -1;
				return;
			}
			
            int visitem = Win32.GetScrollPos(this.lvPreisanfragen.Handle, 1 /*SB_VERT*/);
			int wol = visitem + (helpevent.Y - 21) / 17;

			if(wol < 0 || wol >= lvPreisanfragen.ItemCount)
			{
                e.SetToolTip(null);
				this.strOldPreis = "";
				this.iPreisIndex = -1;
				return;
			
			}
			ListViewItem lvi=this.lvPreisanfragen.Items2[wol];
			 
			String str1="";
			
			if(lvi != null)
			{
                if (!CheckTimestamp_BelegID(lvi))
                    return;
				// Tooltip aus cache holen (oder auch nicht)
				
				str1 = this.getBelegToolTip(this.lvPreisanfragen, lvi);
				if(str1!=null && str1.Length>0)
				{
					e.Oldtext = this.strOldPreis;
					e.SetToolTip(str1);
					this.strOldPreis = str1;
					this.iPreisIndex = wol;
				}
				else
				{
					e.Oldtext = this.strOldPreis;
					e.SetToolTip(null);
					this.strOldPreis = "";
					this.iPreisIndex = -1;
				}
			}
			else
			{
				e.Oldtext = this.strOldPreis;
				e.SetToolTip(null);
				this.strOldPreis = "";
				this.iPreisIndex = -1;
			}
		}

        #endregion

        #region BestellungenMini
        /// <summary>
        /// Keeps the order group at least 100 pixels high. When it shrinks below that, the splitter
        /// moves to y=100 and the linked group fills the rest. For example, a 348-pixel tab with a
        /// 15-pixel splitter leaves the linked group 233 pixels high, starting at y=115.
        /// </summary>
        private void gbBestellungen_Resize(object sender, EventArgs e)
        {
            if (gbBestellungen.Height < 100)
            {
                gbFolgeBelege.Height = tabPageBestellungen.Height - zephirSplitter1.Height - 100;
                zephirSplitter1.Location = new Point(0, 100);
                gbFolgeBelege.Location = new Point(0, 100 + zephirSplitter1.Height);
                gbBestellungen.Height = 100;
                gbBestellungen.Location = new Point(0, 0);
            }
        }
        #endregion

        #region Verträge finden

        /// <summary>
        /// Appends UNION parts to the given query for documents tied to contracts. The parent
        /// form's title picks purchase or sales; any other title returns the query unchanged.
        /// gewählterBelegTyp stays 0 when AlleBelege (index 0) or nothing is selected.
        /// </summary>
        public string VertragFolgebelegesuchen(string abfrage)
        {
            System.Collections.IList Belegliste;
            bool isEbeleg;
            int gewählterBelegTyp = 0;


            if (cobBelegTyp.SelectedItem!=null && cobBelegTyp.SelectedIndex != 0) // falls nicht alle Belegtypen ausgewählt sind.
            {
                if (cobBelegTyp.SelectedItem is BelegTypenEnum)
                    gewählterBelegTyp = (int)((BelegTypenEnum)cobBelegTyp.SelectedItem).BelegTyp;
                else if (cobBelegTyp.SelectedItem is BelegTypWrapper)
                    gewählterBelegTyp = (int)((BelegTypWrapper)cobBelegTyp.SelectedItem).BelegTyp;
            }
            if (this.ParentForm.Text == "Einkaufsbelege")
            {
                // Reads the BelegIDs of main documents that have a contract with aNummer other
                // than 0. The purchase and sales variants differ only in whether the BelegTyp bit
                // test is != 0 or = 0.
                Belegliste = User.Current.Datenbankverbindung.getSingleColumn("select p.BelegID from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID join anschrift an on an.AnschriftID=p.AnschriftID left join vertraege v on v.hauptbelegID=p.BelegID where (BelegTyp&1073741824)!=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and v.aNummer != 0");
                isEbeleg = true;
            }
            else if (this.ParentForm.Text == "Verkaufsbelege")
            {
                Belegliste = User.Current.Datenbankverbindung.getSingleColumn("select p.BelegID from EinkaufBeleg p left join user pe on pe.UserID=p.BearbeiterID left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID left join projekte pr on pr.ProjektID=p.DefaultProjektID join anschrift an on an.AnschriftID=p.AnschriftID left join vertraege v on v.hauptbelegID=p.BelegID where (BelegTyp&1073741824)=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and v.aNummer != 0");
                isEbeleg = false;
            }
            else
                return abfrage;


            // Each such BelegID adds two selects. The first matches contract numbers containing
            // the search text and is limited to 50 rows; the second matches documents whose
            // bestellungID is that BelegID. UNION needs the same column count in every part, so
            // both selects get the two VKAngebot columns under the same condition.
            for (int i = 0; i < Belegliste.Count; i++)
            {
                abfrage +=
                    @" 
                union select
                p.BelegTyp,
                p.BelegNummer,
                p.dateAusgang,
                p.aLieferantenBez,
                p.Kundennummer,
                p.BelegNummer2,
                p.fpGesamtwert,
                p.eBruttoNetto,
                concat(pe.aVname,' ',pe.aName)as Bearbeiter,
                p.Positionen,
                pr.aBezeichnung as Projektbezeichnung,
                p.aObjektBez,
                p.aNotizen,
                p.bBestaetigt,
                z.aBezeichnung as Zahlungsbedingung,
                p.dateFaellig,
                p.dateBestFaellig,
                v.aNummer as VertragNummer,
                p.dateFaellig2,
                p.fpSteuerBetrag,
                p.bWareErhalten,
                p.bRechnungErhalten,
                p.bVorgangAbgeschlossen,
                p.bLieferfertig,
                p.bLieferfertigIndirekt,
                p.bGebucht,
                p.BelegID,
                p.GeschaeftspartnerID,
                'dummy f. eTypschlüssel',
                p.AnspID ";
                if (belegTyp == BelegTyp.VKAngebot)
                {
                    abfrage += @" ,anga.aBez as AngebotAblehnungsgrund, p.Chance ";
                }
                abfrage +=
                @" from EinkaufBeleg p
                left join user pe on pe.UserID=p.BearbeiterID 
                left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID 
                left join projekte pr on pr.ProjektID=p.DefaultProjektID
                join EinkaufArtikelpositionen e on e.BelegID=p.BelegID
                join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID
                left join vertraege v on v.hauptbelegID=p.BelegID";

                if (belegTyp == BelegTyp.VKAngebot)
                {
                    abfrage += @" left join AngebotAblehnungsgrund anga on anga.AngebotAblehnungsgrundID=p.AngebotAblehnungsgrundID ";
                }

                abfrage +=" where ";
                    
                // Index 0 filters only by purchase or sales side; any other index also requires
                // the chosen type.
                if (((ZephirComboBox)this.cobBelegTyp).SelectedIndex == 0)
                {
                    if (isEbeleg)
                        abfrage += " (BelegTyp&1073741824)!=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 ";
                    else
                        abfrage += " (BelegTyp&1073741824)=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 ";
                }
                else
                {
                    if (isEbeleg)
                        abfrage +=" (BelegTyp&1073741824)!=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and belegtyp=" + gewählterBelegTyp.ToString() + " ";
                    else
                        abfrage +=" (BelegTyp&1073741824)=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and belegtyp=" + gewählterBelegTyp.ToString() + " ";
                }
                // bArchiv is compared with the text of Boolean.ToString ("True" or "False"). The
                // search text has backslashes doubled first and apostrophes doubled second, so
                // O'Neil becomes O''Neil inside the LIKE pattern.
                abfrage += " and bArchiv=" + this.cbArchiv.Checked.ToString() +
                @"
                and (v.aNummer like '%" + this.tbSuche.Text.Replace("\\", "\\\\").Replace("'", "''") + @"%') limit 0,50
                union select
                p.BelegTyp,
                p.BelegNummer,
                p.dateAusgang,
                p.aLieferantenBez,
                p.Kundennummer,
                p.Belegnummer2,
                p.fpGesamtwert,
                p.eBruttoNetto,
                concat(pe.aVname,' ',pe.aName)as bearbeiter,
                p.positionen,
                pr.aBezeichnung as projektbezeichnung,
                p.aObjektBez,
                p.aNotizen,
                p.bBestaetigt,
                z.aBezeichnung as zahlungsbedingung,
                p.dateFaellig,
                p.dateBestFaellig,
                v.aNummer as VertragNummer,
                p.dateFaellig2,
                p.fpSteuerBetrag,
                p.bWareErhalten,
                p.bRechnungErhalten,
                p.bVorgangabgeschlossen,
                p.bLieferfertig,
                p.bLieferfertigIndirekt,
                p.bGebucht,
                p.BelegID,
                p.GeschaeftspartnerID,
                'dummy f. eTypschlüssel',
                p.AnspID ";

                if (belegTyp == BelegTyp.VKAngebot)
                {
                    abfrage += @" ,anga.aBez as AngebotAblehnungsgrund, p.Chance ";
                }

                abfrage +=
                    @"from EinkaufBeleg p
                left join user pe on pe.UserID=p.BearbeiterID
                left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID
                left join projekte pr on pr.ProjektID=p.DefaultProjektID
                join EinkaufArtikelpositionen e on e.BelegID=p.BelegID
                join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID
                left join vertraege v on v.hauptbelegID=p.BelegID";

                if (belegTyp == BelegTyp.VKAngebot)
                {
                    abfrage += @" left join AngebotAblehnungsgrund anga on anga.AngebotAblehnungsgrundID=p.AngebotAblehnungsgrundID ";
                }
                
                abfrage += " where ";

                if (((ZephirComboBox)this.cobBelegTyp).SelectedIndex == 0)
                {
                    if (isEbeleg)
                        abfrage += " (BelegTyp&1073741824)!=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 ";
                    else
                        abfrage += " (BelegTyp&1073741824)=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 ";
                }
                else
                {
                    if (isEbeleg)
                        abfrage += " (BelegTyp&1073741824)!=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and belegtyp="+
                                    gewählterBelegTyp.ToString() + " ";
                    else
                        abfrage +=" (BelegTyp&1073741824)=0 and belegtyp!=-1073741814 and belegtyp!=-2147483638 and belegtyp=" + 
                                    gewählterBelegTyp.ToString() + " ";
                }
                 
                // This second select has no archive or search-text filter; it is tied only to the
                // current contract document's BelegID, given as a quoted value.
                abfrage += " and bestellungID='" + Belegliste[i] + "' ";
            }

            return abfrage;
        }

        #endregion

        /// <summary>
        /// One value for each of the four result lists.
        /// </summary>
        public enum SuchTyp
		{
			Preisanfrage,
			Bestellungen,
			Belege,
			FolgeBelege
		};
	}
}
