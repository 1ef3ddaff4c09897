/*
 * Runs the dunning screen for customers or suppliers. A search panel lists payment reminders,
 * dunning proposals, printed dunning letters and legal cases, each with a sub-list of open items.
 * A tab control shows the selected proposal, letter or open item. Selection events from the panel
 * go to MahnVorschlagAusgewählt, MahnungAusgewählt or OPAusgewählt, which set the shared fields
 * aktFirma, aktVorschlag, aktMahnung, aktOP and opMahnung and fill the mask through the MaskeLaden
 * methods, with isLoading holding back the change handlers. Saving writes the open item first,
 * recomputes the proposal totals and then saves the proposal. Printing builds a letter from the
 * proposal and, once the user confirms it, updates dunning levels in one transaction and removes
 * the proposal.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CallaTia;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WaehrungModul = WährungsModul.Währung;
using WährungsModul;
using BuchungModul;
using FiBuModul;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using FormularModul;
using Fenvito.Mailing;
using WindowsControlLibrary.SpecialControls;
using WaWi.Geschäftspartner.Ansprechpartner;


using WaWi.Geschäftspartner;
using FiBuModul.FiBuEinrichtung;

namespace MahnwesenModul
{
	/// <summary>
	/// One form serves both partner types; the constructor's typ argument picks the labels, the
	/// email participant type and the data the search panel loads.
	/// </summary>
	public class MahnwesenFormular : WindowsControlLibrary.ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tpMahnung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuFirm1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKuNr;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKuFirma;
		private WindowsControlLibrary.BaseControls.ZephirLabel laKuNr;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private WindowsControlLibrary.AnschriftControls.AnschriftsFeld ucAnschrift;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateZahlung;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateMahnDatum;
		private ContextMenu contextMenu2;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBuchung;
		private ZephirLabel label7;
		private ZephirLabel label8;
		private ZephirLabel label76;
		private ZephirCheckBox cbMahnsperre;
		private ZephirLabel label21;
		private ZephirLabel label20;
		private ZephirLabel label19;
		private IntegerTextBox tbMahn2;
		private IntegerTextBox tbMahn3;
		private IntegerTextBox tbMahn1;
		private ZephirTextBox tbLtzMahn;
		private IntegerTextBox tbAnzahlOP;
		private GroupBox gbMahnung;
		/// <summary>
		/// Open item shown in the "Offener Posten" group; null when no open item is selected, and
		/// also reset to null after a bulk status change.
		/// </summary>
		private BuchungModul.OffenePosten aktOP;
		private GroupBox gbKunde;
		private MenuItem miAktKu;
		private MenuItem miAlleKu;
		private MenuItem miListe;
		private GroupBox gbOP;
		/// <summary>
		/// Dunning setup record that the constructor puts into edit mode for the whole life of the
		/// form; OnClosed and a failed construction release it.
		/// </summary>
		private FiBuModul.MahnwesenEinrichtung aktEinrichtung;
		/// <summary>
		/// Partner of whatever is shown: set from the account ID of a proposal, from the customer
		/// ID of a letter, or from the open item's partner in OPAusgewählt.
		/// </summary>
		private WaWi.Geschäftspartner.Geschäftspartner aktFirma;
		/// <summary>
		/// Current dunning proposal, which is also the record the base form sees through Datensatz;
		/// null when no partner is selected on the proposal tabs.
		/// </summary>
		private MahnVorschlag aktVorschlag;
		/// <summary>
		/// Printed dunning letter, set by selecting one on the letter or legal-case tabs and also
		/// replaced by the letter that the print methods create.
		/// </summary>
		private Mahnung aktMahnung;
		/// <summary>
		/// Read-only open-item entry of a printed letter, loaded by the letter and legal-case
		/// open-item lists.
		/// </summary>
		private OPMahnung opMahnung;
		/// <summary>
		/// Dunning stage one above the open item's current stage, created each time MaskeLadenOP
		/// loads an open item.
		/// </summary>
		private FiBuModul.FiBuEinrichtung.MahnStufe aktMahnStufe;
		private ZephirLabel label10;
		private ZephirLabel label11;
		private ZephirLabel label15;
		private ZephirLabel label16;
		private ZephirLabel label12;
		private ZephirDatePicker dateBeleg;
		private ZephirCheckBox cbMahnenOP;
		private IntegerTextBox tbStufeOP;
		private DecimalTextBox tbBetragOP;
		private ZephirDatePicker dateFällig;
		private IntegerTextBox tbStufeM;
		private DecimalTextBox tbBetragM;
		private DecimalTextBox tbGebührM;
		private DecimalTextBox tbZinsenM;
		private ZephirLabel label9;
		private ZephirLabel laMahnTage;
		private ZephirTextBox tbBelegNR;
		private ZephirLabel label13;
		private ImageList imageList1;
		private AnsprechpartnerPicker ucAnsprechpartner;
		private ZephirDatePicker dateStund;
		private ZephirLabel laStund;
		/// <summary>
		/// Currency picked in the search panel's combo box; it supplies the currency symbol labels
		/// and the currency parameters for every print preview.
		/// </summary>
		private WährungsModul.Währung währung;
		private DecimalTextBox tbZinsenOP;
		private ZephirTextBox tbLtzMahnOP;
		private ZephirLabel label17;
		private ZephirCheckBox cbMahnen;
		private ZephirCheckBox cbStunden;
		/// <summary>
		/// Partner type passed in at construction and handed on to the search panel and the list
		/// printout.
		/// </summary>
		private GeschäftspartnerTyp typ;
		private System.Windows.Forms.TabPage tpText;
		private MahnwesenSuchPanel ucSuchPanel;
		private ToolBarButton buMaDrucken;
		private ToolBarButton buParameter;
		private FocusableGroupBox gbMahntext;
		private ZephirLabel label43;
		private ZephirLabel label44;
		private ZephirTextBox tbTelefon;
		private ZephirTextBox tbFax;
		private ZephirLinkControl LinkEmail;
		private ZephirRichTextBox riMahntext;
		private ZephirLabel laWährung1;
		private ZephirLabel laWährung2;
		private ZephirLabel laWährung3;
		private ZephirLabel laWährung4;
		private ZephirLabel laWährung5;
		private EMailTextBox tbEmail;
		private IntegerTextBox tbMahn4;
		/// <summary>
		/// Fee from the fee box, captured before UpdateMahnung overwrites that box with the
		/// recomputed proposal fee; zero means no override.
		/// </summary>
		private decimal geänderterGebührenWert;
		/// <summary>
		/// Set when the partner list gets focus while an open item is being edited, which is when
		/// the fee box is unlocked; Speichern clears it again.
		/// </summary>
		internal bool Gebührengeändert = false;

		/// <summary>
		/// Die clean-up-Methode: Es wird alles freigegeben, was reserviert wurde.
		/// </summary>
		/// <param name="disposing"></param>
		/// <returns></returns>
		protected override void Dispose( bool disposing )
		{
			// Only on an explicit Dispose are the designer components released; a finalizer pass
			// goes straight to the base class.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// The base form is disposed in both cases, after this form's own components.
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MahnwesenFormular));
			this.contextMenu2 = new System.Windows.Forms.ContextMenu();
			this.miAktKu = new System.Windows.Forms.MenuItem();
			this.miAlleKu = new System.Windows.Forms.MenuItem();
			this.miListe = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tpMahnung = new System.Windows.Forms.TabPage();
			this.gbOP = new System.Windows.Forms.GroupBox();
			this.laWährung5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laWährung4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbStunden = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.tbLtzMahnOP = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateStund = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbZinsenOP = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNR = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMahnenOP = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbStufeOP = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbBetragOP = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laStund = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbMahnung = new System.Windows.Forms.GroupBox();
			this.laWährung3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laWährung2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laWährung1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMahnen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbAnzahlOP = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.dateBuchung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbStufeM = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbBetragM = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGebührM = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZinsenM = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateZahlung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateMahnDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKunde = new System.Windows.Forms.GroupBox();
			this.tbEmail = new WindowsControlLibrary.SpecialControls.EMailTextBox();
			this.LinkEmail = new WindowsControlLibrary.ZephirLinkControl();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTelefon = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbFax = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.ucAnsprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbMahn2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbMahn3 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbMahn4 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbMahn1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbLtzMahn = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label76 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbMahnsperre = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laMahnTage = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucAnschrift = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld();
			this.tbKuFirm1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKuNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.laKuFirma = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laKuNr = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpText = new System.Windows.Forms.TabPage();
			this.gbMahntext = new WindowsControlLibrary.FocusableGroupBox();
			this.riMahntext = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.buMaDrucken = new System.Windows.Forms.ToolBarButton();
			this.buParameter = new System.Windows.Forms.ToolBarButton();
			this.ucSuchPanel = new MahnwesenModul.MahnwesenSuchPanel();
			this.tpMahnung.SuspendLayout();
			this.gbOP.SuspendLayout();
			this.gbMahnung.SuspendLayout();
			this.gbKunde.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tpText.SuspendLayout();
			this.gbMahntext.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 696);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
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
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.buMaDrucken,
																					   this.buParameter});
			this.toolBar.Size = new System.Drawing.Size(1020, 50);
			this.toolBar.TabIndex = 2;
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der ausgewählten Mahnung";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken der ausgewählten Mahnung";
			this.buDrucken.Visible = true;
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Löschen der ausgewählten Mahnung";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern der ausgewählten Mahnung";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 696);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 696);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// contextMenu2
			// 
			this.contextMenu2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miAktKu,
																						 this.miAlleKu,
																						 this.miListe});
			// 
			// miAktKu
			// 
			this.miAktKu.Index = 0;
			this.miAktKu.Text = "für aktuellen Kunden";
			this.miAktKu.Click += new System.EventHandler(this.miAktKu_Click);
			// 
			// miAlleKu
			// 
			this.miAlleKu.Index = 1;
			this.miAlleKu.Text = "für alle Kunden";
			this.miAlleKu.Click += new System.EventHandler(this.miAlleKu_Click);
			// 
			// miListe
			// 
			this.miListe.Index = 2;
			this.miListe.Text = "Liste";
			this.miListe.Click += new System.EventHandler(this.miListe_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			this.imageList1.Images.SetKeyName(7, "");
			// 
			// tpMahnung
			// 
			this.tpMahnung.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.gbOP,
																					this.gbMahnung,
																					this.gbKunde});
			this.tpMahnung.Location = new System.Drawing.Point(4, 22);
			this.tpMahnung.Name = "tpMahnung";
			this.tpMahnung.Size = new System.Drawing.Size(552, 601);
			this.tpMahnung.TabIndex = 0;
			this.tpMahnung.Text = "Mahnung";
			// 
			// gbOP
			// 
			this.gbOP.Controls.AddRange(new System.Windows.Forms.Control[] {
																			   this.laWährung5,
																			   this.laWährung4,
																			   this.cbStunden,
																			   this.tbLtzMahnOP,
																			   this.label17,
																			   this.dateStund,
																			   this.tbZinsenOP,
																			   this.label13,
																			   this.tbBelegNR,
																			   this.dateBeleg,
																			   this.label12,
																			   this.cbMahnenOP,
																			   this.label10,
																			   this.label11,
																			   this.tbStufeOP,
																			   this.tbBetragOP,
																			   this.dateFällig,
																			   this.label15,
																			   this.label16,
																			   this.laStund});
			this.gbOP.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbOP.Location = new System.Drawing.Point(0, 458);
			this.gbOP.Name = "gbOP";
			this.gbOP.Size = new System.Drawing.Size(552, 143);
			this.gbOP.TabIndex = 2;
			this.gbOP.TabStop = false;
			this.gbOP.Text = "Offener Posten";
			// 
			// laWährung5
			// 
			this.laWährung5.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laWährung5.Location = new System.Drawing.Point(512, 112);
			this.laWährung5.Name = "laWährung5";
			this.laWährung5.Size = new System.Drawing.Size(32, 21);
			this.laWährung5.TabIndex = 115;
			this.laWährung5.Text = "€";
			this.laWährung5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung4
			// 
			this.laWährung4.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laWährung4.Location = new System.Drawing.Point(512, 78);
			this.laWährung4.Name = "laWährung4";
			this.laWährung4.Size = new System.Drawing.Size(32, 21);
			this.laWährung4.TabIndex = 114;
			this.laWährung4.Text = "€";
			this.laWährung4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbStunden
			// 
			this.cbStunden.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbStunden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbStunden.Location = new System.Drawing.Point(240, 17);
			this.cbStunden.Name = "cbStunden";
			this.cbStunden.Size = new System.Drawing.Size(72, 19);
			this.cbStunden.TabIndex = 3;
			this.cbStunden.Text = "stunden";
			this.cbStunden.CheckedChanged += new System.EventHandler(this.cbStunden_CheckedChanged);
			// 
			// tbLtzMahnOP
			// 
			this.tbLtzMahnOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbLtzMahnOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLtzMahnOP.Location = new System.Drawing.Point(96, 78);
			this.tbLtzMahnOP.Name = "tbLtzMahnOP";
			this.tbLtzMahnOP.Size = new System.Drawing.Size(75, 21);
			this.tbLtzMahnOP.TabIndex = 1;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(10, 78);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(76, 21);
			this.label17.TabIndex = 113;
			this.label17.Text = "Ltz. Mahn.";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateStund
			// 
			this.dateStund.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateStund.Location = new System.Drawing.Point(251, 112);
			this.dateStund.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateStund.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateStund.Name = "dateStund";
			this.dateStund.Size = new System.Drawing.Size(87, 21);
			this.dateStund.TabIndex = 6;
			// 
			// tbZinsenOP
			// 
			this.tbZinsenOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbZinsenOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZinsenOP.Location = new System.Drawing.Point(400, 112);
			this.tbZinsenOP.MaxValue = new System.Decimal(new int[] {
																		999999999,
																		0,
																		0,
																		0});
			this.tbZinsenOP.MinValue = new System.Decimal(new int[] {
																		999999999,
																		0,
																		0,
																		-2147483648});
			this.tbZinsenOP.Name = "tbZinsenOP";
			this.tbZinsenOP.Size = new System.Drawing.Size(105, 21);
			this.tbZinsenOP.TabIndex = 9;
			this.tbZinsenOP.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(344, 112);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(58, 21);
			this.label13.TabIndex = 109;
			this.label13.Text = "Zinsen";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNR
			// 
			this.tbBelegNR.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNR.Location = new System.Drawing.Point(400, 43);
			this.tbBelegNR.Name = "tbBelegNR";
			this.tbBelegNR.Size = new System.Drawing.Size(105, 21);
			this.tbBelegNR.TabIndex = 7;
			this.tbBelegNR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// dateBeleg
			// 
			this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBeleg.Location = new System.Drawing.Point(251, 43);
			this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.Name = "dateBeleg";
			this.dateBeleg.Size = new System.Drawing.Size(87, 21);
			this.dateBeleg.TabIndex = 4;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(177, 43);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(70, 21);
			this.label12.TabIndex = 106;
			this.label12.Text = "Beleg vom";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnenOP
			// 
			this.cbMahnenOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnenOP.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnenOP.Location = new System.Drawing.Point(96, 17);
			this.cbMahnenOP.Name = "cbMahnenOP";
			this.cbMahnenOP.Size = new System.Drawing.Size(96, 19);
			this.cbMahnenOP.TabIndex = 0;
			this.cbMahnenOP.Text = "OP mahnen";
			this.cbMahnenOP.CheckedChanged += new System.EventHandler(this.cbMahnenOP_CheckedChanged);
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(344, 43);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 21);
			this.label10.TabIndex = 20;
			this.label10.Text = "Beleg Nr.";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(10, 100);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(80, 39);
			this.label11.TabIndex = 1;
			this.label11.Text = "vorhandene  Mahnstufe";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStufeOP
			// 
			this.tbStufeOP.BackColor = System.Drawing.Color.Beige;
			this.tbStufeOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStufeOP.Location = new System.Drawing.Point(96, 112);
			this.tbStufeOP.MaxLength = 1;
			this.tbStufeOP.MaxValue = 9;
			this.tbStufeOP.MinValue = 0;
			this.tbStufeOP.Name = "tbStufeOP";
			this.tbStufeOP.Protected = true;
			this.tbStufeOP.ProtectedSperre = true;
			this.tbStufeOP.ReadOnly = true;
			this.tbStufeOP.Size = new System.Drawing.Size(29, 21);
			this.tbStufeOP.TabIndex = 2;
			this.tbStufeOP.TabStop = false;
			// 
			// tbBetragOP
			// 
			this.tbBetragOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetragOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetragOP.Location = new System.Drawing.Point(400, 78);
			this.tbBetragOP.MaxValue = new System.Decimal(new int[] {
																		999999999,
																		0,
																		0,
																		0});
			this.tbBetragOP.MinValue = new System.Decimal(new int[] {
																		999999999,
																		0,
																		0,
																		-2147483648});
			this.tbBetragOP.Name = "tbBetragOP";
			this.tbBetragOP.Size = new System.Drawing.Size(105, 21);
			this.tbBetragOP.TabIndex = 8;
			this.tbBetragOP.Value = new System.Decimal(new int[] {
																	 0,
																	 0,
																	 0,
																	 131072});
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(251, 78);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(87, 21);
			this.dateFällig.TabIndex = 5;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(344, 78);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(58, 21);
			this.label15.TabIndex = 8;
			this.label15.Text = "Betrag";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(177, 78);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(56, 21);
			this.label16.TabIndex = 5;
			this.label16.Text = "Fällig";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laStund
			// 
			this.laStund.Location = new System.Drawing.Point(175, 112);
			this.laStund.Name = "laStund";
			this.laStund.Size = new System.Drawing.Size(76, 21);
			this.laStund.TabIndex = 111;
			this.laStund.Text = "Stunden bis";
			this.laStund.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbMahnung
			// 
			this.gbMahnung.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.laWährung3,
																					this.laWährung2,
																					this.laWährung1,
																					this.cbMahnen,
																					this.label8,
																					this.tbAnzahlOP,
																					this.dateBuchung,
																					this.label7,
																					this.label6,
																					this.tbStufeM,
																					this.tbBetragM,
																					this.tbGebührM,
																					this.label5,
																					this.tbZinsenM,
																					this.label4,
																					this.dateZahlung,
																					this.label1,
																					this.dateMahnDatum,
																					this.label2,
																					this.label3});
			this.gbMahnung.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbMahnung.Location = new System.Drawing.Point(0, 312);
			this.gbMahnung.Name = "gbMahnung";
			this.gbMahnung.Size = new System.Drawing.Size(552, 146);
			this.gbMahnung.TabIndex = 1;
			this.gbMahnung.TabStop = false;
			this.gbMahnung.Text = "Mahnung";
			// 
			// laWährung3
			// 
			this.laWährung3.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laWährung3.Location = new System.Drawing.Point(512, 112);
			this.laWährung3.Name = "laWährung3";
			this.laWährung3.Size = new System.Drawing.Size(32, 21);
			this.laWährung3.TabIndex = 26;
			this.laWährung3.Text = "€";
			this.laWährung3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung2
			// 
			this.laWährung2.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laWährung2.Location = new System.Drawing.Point(512, 80);
			this.laWährung2.Name = "laWährung2";
			this.laWährung2.Size = new System.Drawing.Size(32, 21);
			this.laWährung2.TabIndex = 25;
			this.laWährung2.Text = "€";
			this.laWährung2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung1
			// 
			this.laWährung1.Font = new System.Drawing.Font("Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.laWährung1.Location = new System.Drawing.Point(512, 40);
			this.laWährung1.Name = "laWährung1";
			this.laWährung1.Size = new System.Drawing.Size(32, 21);
			this.laWährung1.TabIndex = 24;
			this.laWährung1.Text = "€";
			this.laWährung1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnen
			// 
			this.cbMahnen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnen.Location = new System.Drawing.Point(96, 17);
			this.cbMahnen.Name = "cbMahnen";
			this.cbMahnen.Size = new System.Drawing.Size(112, 19);
			this.cbMahnen.TabIndex = 0;
			this.cbMahnen.Text = "Kunde mahnen";
			this.cbMahnen.CheckedChanged += new System.EventHandler(this.cbMahnen_CheckedChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 112);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 21);
			this.label8.TabIndex = 23;
			this.label8.Text = "Anzahl OPs";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbAnzahlOP
			// 
			this.tbAnzahlOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzahlOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzahlOP.Location = new System.Drawing.Point(96, 112);
			this.tbAnzahlOP.MaxLength = 10;
			this.tbAnzahlOP.MinValue = 0;
			this.tbAnzahlOP.Name = "tbAnzahlOP";
			this.tbAnzahlOP.Size = new System.Drawing.Size(29, 21);
			this.tbAnzahlOP.TabIndex = 2;
			// 
			// dateBuchung
			// 
			this.dateBuchung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBuchung.Location = new System.Drawing.Point(240, 112);
			this.dateBuchung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBuchung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBuchung.Name = "dateBuchung";
			this.dateBuchung.Protected = true;
			this.dateBuchung.Size = new System.Drawing.Size(87, 21);
			this.dateBuchung.TabIndex = 5;
			this.dateBuchung.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(152, 112);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(86, 21);
			this.label7.TabIndex = 20;
			this.label7.Text = "Buchung bis";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 78);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(76, 21);
			this.label6.TabIndex = 19;
			this.label6.Text = "Mahnstufe";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStufeM
			// 
			this.tbStufeM.BackColor = System.Drawing.SystemColors.Window;
			this.tbStufeM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStufeM.Location = new System.Drawing.Point(96, 78);
			this.tbStufeM.MaxLength = 1;
			this.tbStufeM.MaxValue = 9;
			this.tbStufeM.MinValue = 0;
			this.tbStufeM.Name = "tbStufeM";
			this.tbStufeM.Size = new System.Drawing.Size(29, 21);
			this.tbStufeM.TabIndex = 1;
			// 
			// tbBetragM
			// 
			this.tbBetragM.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetragM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetragM.Location = new System.Drawing.Point(400, 43);
			this.tbBetragM.MaxValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   0});
			this.tbBetragM.MinValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   -2147483648});
			this.tbBetragM.Name = "tbBetragM";
			this.tbBetragM.Size = new System.Drawing.Size(105, 21);
			this.tbBetragM.TabIndex = 6;
			this.tbBetragM.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// tbGebührM
			// 
			this.tbGebührM.BackColor = System.Drawing.SystemColors.Window;
			this.tbGebührM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGebührM.Location = new System.Drawing.Point(400, 112);
			this.tbGebührM.MaxValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   0});
			this.tbGebührM.MinValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   -2147483648});
			this.tbGebührM.Name = "tbGebührM";
			this.tbGebührM.Size = new System.Drawing.Size(105, 21);
			this.tbGebührM.TabIndex = 8;
			this.tbGebührM.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(344, 112);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(58, 21);
			this.label5.TabIndex = 15;
			this.label5.Text = "Gebühr";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZinsenM
			// 
			this.tbZinsenM.BackColor = System.Drawing.SystemColors.Window;
			this.tbZinsenM.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZinsenM.Location = new System.Drawing.Point(400, 78);
			this.tbZinsenM.MaxValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   0});
			this.tbZinsenM.MinValue = new System.Decimal(new int[] {
																	   999999999,
																	   0,
																	   0,
																	   -2147483648});
			this.tbZinsenM.Name = "tbZinsenM";
			this.tbZinsenM.Size = new System.Drawing.Size(105, 21);
			this.tbZinsenM.TabIndex = 7;
			this.tbZinsenM.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(344, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(58, 21);
			this.label4.TabIndex = 13;
			this.label4.Text = "Zinsen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateZahlung
			// 
			this.dateZahlung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateZahlung.Location = new System.Drawing.Point(240, 78);
			this.dateZahlung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateZahlung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateZahlung.Name = "dateZahlung";
			this.dateZahlung.Size = new System.Drawing.Size(87, 21);
			this.dateZahlung.TabIndex = 4;
			this.dateZahlung.Validating += new System.ComponentModel.CancelEventHandler(this.dateZahlung_Validating);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(152, 78);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(86, 21);
			this.label1.TabIndex = 11;
			this.label1.Text = "Zahlungsziel";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateMahnDatum
			// 
			this.dateMahnDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateMahnDatum.Location = new System.Drawing.Point(240, 43);
			this.dateMahnDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateMahnDatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateMahnDatum.Name = "dateMahnDatum";
			this.dateMahnDatum.Size = new System.Drawing.Size(87, 21);
			this.dateMahnDatum.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(344, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(58, 21);
			this.label2.TabIndex = 8;
			this.label2.Text = "Betrag";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(152, 43);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(57, 21);
			this.label3.TabIndex = 5;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKunde
			// 
			this.gbKunde.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.tbEmail,
																				  this.LinkEmail,
																				  this.label43,
																				  this.label44,
																				  this.tbTelefon,
																				  this.tbFax,
																				  this.ucAnsprechpartner,
																				  this.label9,
																				  this.tbMahn2,
																				  this.tbMahn3,
																				  this.tbMahn4,
																				  this.tbMahn1,
																				  this.tbLtzMahn,
																				  this.label76,
																				  this.cbMahnsperre,
																				  this.label21,
																				  this.label20,
																				  this.label19,
																				  this.laMahnTage,
																				  this.ucAnschrift,
																				  this.tbKuFirm1,
																				  this.tbKuNr,
																				  this.laKuFirma,
																				  this.laKuNr});
			this.gbKunde.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbKunde.Location = new System.Drawing.Point(0, 0);
			this.gbKunde.Name = "gbKunde";
			this.gbKunde.Size = new System.Drawing.Size(552, 312);
			this.gbKunde.TabIndex = 0;
			this.gbKunde.TabStop = false;
			this.gbKunde.Text = "Kunde";
			// 
			// tbEmail
			// 
			this.tbEmail.Location = new System.Drawing.Point(96, 280);
			this.tbEmail.MaxLength = 60;
			this.tbEmail.Name = "tbEmail";
			this.tbEmail.Size = new System.Drawing.Size(190, 21);
			this.tbEmail.TabIndex = 118;
			// 
			// LinkEmail
			// 
			this.LinkEmail.LabelText = "E-Mail";
			this.LinkEmail.Location = new System.Drawing.Point(8, 280);
			this.LinkEmail.Name = "LinkEmail";
			this.LinkEmail.Protected = false;
			this.LinkEmail.Size = new System.Drawing.Size(56, 21);
			this.LinkEmail.TabIndex = 117;
			this.LinkEmail.TextBox = null;
			this.LinkEmail.Vollname = "";
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(248, 248);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(29, 21);
			this.label43.TabIndex = 114;
			this.label43.Text = "Fax";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(8, 248);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(67, 21);
			this.label44.TabIndex = 115;
			this.label44.Text = "Telefon";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTelefon
			// 
			this.tbTelefon.BackColor = System.Drawing.SystemColors.Window;
			this.tbTelefon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTelefon.Location = new System.Drawing.Point(96, 248);
			this.tbTelefon.Name = "tbTelefon";
			this.tbTelefon.Size = new System.Drawing.Size(104, 21);
			this.tbTelefon.TabIndex = 10;
			this.tbTelefon.Text = "01234-56789";
			// 
			// tbFax
			// 
			this.tbFax.BackColor = System.Drawing.SystemColors.Window;
			this.tbFax.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbFax.Location = new System.Drawing.Point(288, 248);
			this.tbFax.Name = "tbFax";
			this.tbFax.Size = new System.Drawing.Size(128, 21);
			this.tbFax.TabIndex = 11;
			// 
			// ucAnsprechpartner
			// 
			this.ucAnsprechpartner.AnspID = 0;
			this.ucAnsprechpartner.Ansprechpartner = null;
			this.ucAnsprechpartner.BelegArt = BelegArt.Mahnung;
			this.ucAnsprechpartner.Firma = null;
			this.ucAnsprechpartner.Location = new System.Drawing.Point(96, 48);
			this.ucAnsprechpartner.Name = "ucAnsprechpartner";
			this.ucAnsprechpartner.Size = new System.Drawing.Size(448, 21);
			this.ucAnsprechpartner.TabIndex = 2;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(86, 21);
			this.label9.TabIndex = 110;
			this.label9.Text = "Ansprechp.";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbMahn2
			// 
			this.tbMahn2.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn2.Location = new System.Drawing.Point(353, 216);
			this.tbMahn2.MaxLength = 11;
			this.tbMahn2.Name = "tbMahn2";
			this.tbMahn2.Size = new System.Drawing.Size(28, 21);
			this.tbMahn2.TabIndex = 7;
			// 
			// tbMahn3
			// 
			this.tbMahn3.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn3.Location = new System.Drawing.Point(419, 216);
			this.tbMahn3.MaxLength = 11;
			this.tbMahn3.Name = "tbMahn3";
			this.tbMahn3.Size = new System.Drawing.Size(29, 21);
			this.tbMahn3.TabIndex = 8;
			// 
			// tbMahn4
			// 
			this.tbMahn4.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn4.Location = new System.Drawing.Point(512, 216);
			this.tbMahn4.MaxLength = 11;
			this.tbMahn4.Name = "tbMahn4";
			this.tbMahn4.Size = new System.Drawing.Size(29, 21);
			this.tbMahn4.TabIndex = 9;
			// 
			// tbMahn1
			// 
			this.tbMahn1.BackColor = System.Drawing.SystemColors.Window;
			this.tbMahn1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMahn1.Location = new System.Drawing.Point(288, 216);
			this.tbMahn1.MaxLength = 11;
			this.tbMahn1.Name = "tbMahn1";
			this.tbMahn1.Size = new System.Drawing.Size(29, 21);
			this.tbMahn1.TabIndex = 6;
			// 
			// tbLtzMahn
			// 
			this.tbLtzMahn.BackColor = System.Drawing.SystemColors.Window;
			this.tbLtzMahn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLtzMahn.Location = new System.Drawing.Point(96, 216);
			this.tbLtzMahn.Name = "tbLtzMahn";
			this.tbLtzMahn.Size = new System.Drawing.Size(104, 21);
			this.tbLtzMahn.TabIndex = 5;
			// 
			// label76
			// 
			this.label76.Location = new System.Drawing.Point(8, 216);
			this.label76.Name = "label76";
			this.label76.Size = new System.Drawing.Size(77, 22);
			this.label76.TabIndex = 104;
			this.label76.Text = "Ltz. Mahn.";
			this.label76.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbMahnsperre
			// 
			this.cbMahnsperre.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbMahnsperre.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cbMahnsperre.Location = new System.Drawing.Point(288, 16);
			this.cbMahnsperre.Name = "cbMahnsperre";
			this.cbMahnsperre.Size = new System.Drawing.Size(106, 23);
			this.cbMahnsperre.TabIndex = 1;
			this.cbMahnsperre.Text = "Mahnsperre";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(454, 216);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(64, 21);
			this.label21.TabIndex = 101;
			this.label21.Text = "Mahnrhyt.";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(391, 216);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(28, 21);
			this.label20.TabIndex = 100;
			this.label20.Text = "3.M";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(327, 216);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(29, 21);
			this.label19.TabIndex = 98;
			this.label19.Text = "2.M";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laMahnTage
			// 
			this.laMahnTage.Location = new System.Drawing.Point(208, 203);
			this.laMahnTage.Name = "laMahnTage";
			this.laMahnTage.Size = new System.Drawing.Size(78, 32);
			this.laMahnTage.TabIndex = 93;
			this.laMahnTage.Text = "Kulanztage 1.M";
			this.laMahnTage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucAnschrift
			// 
			this.ucAnschrift.Location = new System.Drawing.Point(8, 112);
			this.ucAnschrift.Name = "ucAnschrift";
			this.ucAnschrift.Size = new System.Drawing.Size(537, 94);
			this.ucAnschrift.TabIndex = 4;
			// 
			// tbKuFirm1
			// 
			this.tbKuFirm1.BackColor = System.Drawing.SystemColors.Window;
			this.tbKuFirm1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKuFirm1.Location = new System.Drawing.Point(96, 80);
			this.tbKuFirm1.Name = "tbKuFirm1";
			this.tbKuFirm1.Size = new System.Drawing.Size(448, 21);
			this.tbKuFirm1.TabIndex = 3;
			// 
			// tbKuNr
			// 
			this.tbKuNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKuNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKuNr.Location = new System.Drawing.Point(96, 16);
			this.tbKuNr.Name = "tbKuNr";
			this.tbKuNr.Size = new System.Drawing.Size(104, 21);
			this.tbKuNr.TabIndex = 0;
			// 
			// laKuFirma
			// 
			this.laKuFirma.Location = new System.Drawing.Point(10, 80);
			this.laKuFirma.Name = "laKuFirma";
			this.laKuFirma.Size = new System.Drawing.Size(57, 21);
			this.laKuFirma.TabIndex = 10;
			this.laKuFirma.Text = "Firma";
			this.laKuFirma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laKuNr
			// 
			this.laKuNr.Location = new System.Drawing.Point(10, 14);
			this.laKuNr.Name = "laKuNr";
			this.laKuNr.Size = new System.Drawing.Size(76, 25);
			this.laKuNr.TabIndex = 7;
			this.laKuNr.Text = "KundenNr.";
			this.laKuNr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tcFormular.ControlGuid = new System.Guid("38b5cb41-4eb8-411d-a98a-4622ef734f69");
			this.tcFormular.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.tpMahnung,
																					 this.tpText});
			this.tcFormular.ItemSize = new System.Drawing.Size(57, 18);
			this.tcFormular.Location = new System.Drawing.Point(456, 50);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(560, 627);
			this.tcFormular.TabIndex = 1;
			// 
			// tpText
			// 
			this.tpText.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.gbMahntext});
			this.tpText.Location = new System.Drawing.Point(4, 22);
			this.tpText.Name = "tpText";
			this.tpText.Size = new System.Drawing.Size(552, 601);
			this.tpText.TabIndex = 1;
			this.tpText.Text = "Mahntext";
			// 
			// gbMahntext
			// 
			this.gbMahntext.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.riMahntext});
			this.gbMahntext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbMahntext.ForeColor = System.Drawing.Color.Black;
			this.gbMahntext.Location = new System.Drawing.Point(0, 0);
			this.gbMahntext.Name = "gbMahntext";
			this.gbMahntext.Size = new System.Drawing.Size(552, 601);
			this.gbMahntext.TabIndex = 5;
			this.gbMahntext.TabStop = false;
			// 
			// riMahntext
			// 
			this.riMahntext.AcceptsTab = true;
			this.riMahntext.Dock = System.Windows.Forms.DockStyle.Fill;
			this.riMahntext.HideSelection = false;
			this.riMahntext.Location = new System.Drawing.Point(3, 17);
			this.riMahntext.Name = "riMahntext";
			this.riMahntext.Protected = false;
			this.riMahntext.Size = new System.Drawing.Size(546, 581);
			this.riMahntext.TabIndex = 0;
			this.riMahntext.TabStop = false;
			this.riMahntext.Text = "";
			// 
			// buMaDrucken
			// 
			this.buMaDrucken.DropDownMenu = this.contextMenu2;
			this.buMaDrucken.ImageIndex = 8;
			this.buMaDrucken.Name = "buMaDrucken";
			this.buMaDrucken.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buMaDrucken.Text = "Drucken";
			this.buMaDrucken.ToolTipText = "Ausdrucken der ausgewählten Mahnung - F9";
			// 
			// buParameter
			// 
			this.buParameter.ImageIndex = 0;
			this.buParameter.Name = "buParameter";
			this.buParameter.Text = "Parameter";
			this.buParameter.ToolTipText = "Ruft den Parameter-Dialog auf";
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 1000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(448, 629);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			this.ucSuchPanel.Typ = null;
			// 
			// MahnwesenFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1020, 686);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MahnwesenFormular";
			this.Text = "Mahnwesen Kunden";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tpMahnung.ResumeLayout(false);
			this.gbOP.ResumeLayout(false);
			this.gbOP.PerformLayout();
			this.gbMahnung.ResumeLayout(false);
			this.gbMahnung.PerformLayout();
			this.gbKunde.ResumeLayout(false);
			this.gbKunde.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tpText.ResumeLayout(false);
			this.gbMahntext.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Konstruktoren, Destruktor und Initialisierung

		/// <summary>
		/// Passes fixed arguments to the base form and never calls InitializeComponent, so an
		/// instance built this way has no controls, handlers or loaded data.
		/// </summary>
		public MahnwesenFormular()
			: base(0, "00")
		{
		}

		/// <summary>
		/// Erzeugt ein neues MahnwesenFormular (für Kunden).
		/// </summary>
		public MahnwesenFormular(User user, GeschäftspartnerTyp typ)
			: this(user, false, typ)
		{
		}

		/// <summary>
		/// Erzeugt ein neues MahnwesenFormular.
		/// </summary>
		public MahnwesenFormular(User user, bool suche, GeschäftspartnerTyp typ)
			: base(user, LizenzTyp.RW, "24")
		{
			// Must run first, because every control used below, including the search panel and the
			// tab control, is created here.
			InitializeComponent();
			// Hands the search panel and tab control to the base form; the suche flag from the
			// caller goes straight through.
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);
			this.typ = typ;
			ucAnsprechpartner.User = user;
			ucAnsprechpartner.BelegArt = BelegArt.Mahnung;
			ucSuchPanel.User = user;
			ucSuchPanel.Typ = typ;
			ucAnschrift.User = user;

			try
			{
				// The dunning setup is fetched and locked before any data loads; if locking fails,
				// the catch block below aborts construction.
				aktEinrichtung = FiBuModul.MahnwesenEinrichtung.GetMahnwesenEinrichtung();
				aktEinrichtung.QueryEditmode();
				// Refreshes the open-item dunning data for this partner type, so the lists loaded
				// later by SucheBeginnen see current values.
				MahnVorschlag.UpdateOP(user, typ);
			}
			catch (ApplicationException ex)
			{
				// A FormFailedException is shown to the user under the title "Benutzerlimit"
				// before the exception is passed on.
				if (ex is FiBuModul.FormFailedException)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message, Sprachtools.Translate("Benutzerlimit"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				// Releases the setup lock taken above, so that a constructor that throws leaves no
				// locked setup record behind.
				if (aktEinrichtung != null)
					aktEinrichtung.LeaveEditmode();
				throw ex;
			}
			// Supplier forms relabel the column, group box, menu items, check box and title;
			// customer forms keep the texts set in InitializeComponent.
			if (typ == GeschäftspartnerTyp.Lieferant)
			{
				ucSuchPanel.GedruckteMahnListView.Columns[0].Text = Sprachtools.Translate("Lief.Nr");
				gbKunde.Text = Sprachtools.Translate("Lieferant");
				laKuNr.Text = Sprachtools.Translate("Lief.Nr.");
				miAktKu.Text = Sprachtools.Translate("für aktuellen Lieferant");
				miAlleKu.Text = Sprachtools.Translate("für alle Lieferanten");
				cbMahnen.Text = Sprachtools.Translate("Lieferant mahnen");
				this.Text = Sprachtools.Translate("Mahnwesen Lieferanten");
				// The email link control needs the participant type that matches the partner type,
				// so it can resolve the right contact record.
				LinkEmail.TeilnehmerTyp = TeilnehmerTyp.LieferantHersteller;
			}			
			else  //typ == GeschäftspartnerTyp.Kunde
			{
				LinkEmail.TeilnehmerTyp = TeilnehmerTyp.KundeInteressent;
			}
			// Starts with an empty, read-only mask; every tab page gets change handlers so the
			// base form can track edits.
			this.WindowState = FormWindowState.Maximized;
			LeereMaskeLaden(tcFormular);
			foreach (TabPage tabPage in tcFormular.TabPages)
			{
				SetEditable(tabPage, false);
				ChangedHandlerInstallieren(tabPage);
			}

			// Wires every list view of the search panel to this form. Partner lists load a
			// proposal or letter, and open-item lists load a single item.
			ucSuchPanel.AuswahlGeändert += new EventHandler(SuchPanel_AuswahlGeändert);
			ucSuchPanel.ErinnerungListView.SelectedIndexChanged += new EventHandler(this.ErinnerungListView_SelectedIndexChanged);
			ucSuchPanel.ErinnerungListView.ItemActivate += new EventHandler(this.ErinnerungListView_ItemActivate);
			ucSuchPanel.ErinnerungOPListView.SelectedIndexChanged += new EventHandler(this.ErinnerungOPListView_SelectedIndexChanged);
			ucSuchPanel.ErinnerungOPListView.ItemActivate += new EventHandler(this.ErinnerungOPListView_ItemActivate);
			ucSuchPanel.VorschlagKundenListView.SelectedIndexChanged += new EventHandler(this.VorschlagListView_SelectedIndexChanged);
			ucSuchPanel.VorschlagKundenListView.ItemActivate += new EventHandler(this.VorschlagListView_ItemActivate);
			// Focus on the proposal partner list unlocks the fee box during open-item editing;
			// focus on the open-item list at 1336 locks it again.
			ucSuchPanel.VorschlagKundenListView.GotFocus += new EventHandler(this.VorschlagListView_GotFocus);
			ucSuchPanel.VorschlagOPListView.SelectedIndexChanged += new EventHandler(this.VorschlagOPListView_SelectedIndexChanged);
			ucSuchPanel.VorschlagOPListView.ItemActivate += new EventHandler(this.VorschlagOPListView_ItemActivate);
			ucSuchPanel.VorschlagOPListView.GotFocus += new EventHandler(this.VorschlagOPListView_GotFocus);
			ucSuchPanel.GedruckteMahnListView.SelectedIndexChanged += new EventHandler(this.MahnungListView_SelectedIndexChanged);
			ucSuchPanel.GedruckteOPListView.SelectedIndexChanged += new EventHandler(this.MahnungOPListView_SelectedIndexChanged);
			ucSuchPanel.RechtsfallKundenListView.SelectedIndexChanged += new EventHandler(this.RechtsfallListView_SelectedIndexChanged);
			ucSuchPanel.RechtsfallOPListView.SelectedIndexChanged += new EventHandler(this.RechtsfallOPListView_SelectedIndexChanged);

			ucAnsprechpartner.AuswahlGeändert += new EventHandler(this.ucAnsprechpartner_AuswahlGeändert);
			// The currency must be read before SucheBeginnen, because the search can trigger
			// selection handlers that update currency labels.
			währung = WaehrungModul.GetByID(ucSuchPanel.cobWährung.GetSelectedValueDBKey());
			ucSuchPanel.SucheBeginnen();
			// LoadDefaultButtons replaces the toolbar set and disables most buttons; UpdateButtons
			// then enables them for the current tab and selection.
			LoadDefaultButtons();
			UpdateButtons();
		}
		#endregion

		/// <summary>
		/// The base form sees only the proposal as its record; printed letters and open items are
		/// handled by this class alone.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get { return aktVorschlag; }
		}

		/// <summary>
		/// Under "new", this form opens the dunning parameter dialog instead of creating a record,
		/// and only when the user has the New permission.
		/// </summary>
		protected override void Neu()
		{
			if (PermSet.New)
				MahnParameterDialogStarten();
		}

		/// <summary>
		/// Starts editing the selected proposal and, when an open item is selected, that item as
		/// well.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (!PermSet.Edit || !buBearbeiten.Enabled)
				return;
			// A proposal already in edit mode is left as it is, so a second activation does not
			// reload the mask and lose typed values.
			if (aktVorschlag != null && aktVorschlag.Editiermodus)
				return;
			try
			{
				// A partner flagged with a dunning block cannot be edited here; the message names
				// the partner type.
				if (aktFirma.Mahnsperre)
				{
					MessageBox.Show(Sprachtools.Translate("Dieser {0} wurde auf Mahnsperre gesetzt!", aktFirma.Typ));
					return;
				}
				// For customers a positive total of open items means credit notes outweigh
				// invoices; for suppliers a positive total means invoices. Both only warn.
				if (aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					if ( aktFirma.OffenePosten > 0)
						ZephirEvents.Notification(Sprachtools.Translate("Gutschrift(en) vorhanden!"), Sprachtools.Translate("Achtung"));
				}
				else if ( aktFirma.Typ == GeschäftspartnerTyp.Lieferant)
				{
					if ( aktFirma.OffenePosten > 0)
						ZephirEvents.Notification(Sprachtools.Translate("Rechnung(en) vorhanden!"), Sprachtools.Translate("Achtung"));
				}
				// The proposal goes into edit mode first; without an open item, the open-item
				// group is made read-only again after Editiermodus unlocked all pages.
				MahnvorschlagBearbeiten();
				if (aktOP != null)
					OPBearbeiten();
				else
					SetEditable(gbOP, false);
			}
			catch (ApplicationException ex)
			{
				// Failures from locking or loading are shown to the user instead of being passed
				// on to the caller.
				ZephirEvents.Notification(ex);
			}
		}
		


		/// <summary>
		/// Saves the open item, if one is being edited, then copies the mask into the proposal and
		/// saves it; returns false on missing rights, failed validation or an error.
		/// </summary>
		protected override bool Speichern()
		{
			if (!PermSet.Edit || !buSpeichern.Enabled)
				return false;
			// Every control on both tab pages has to pass validation, including the payment target
			// check in dateZahlung_Validating.
			if (!ValidateAllControls(tcFormular))
				return false;
			try
			{
				// Reset so a fee from an earlier save is never reused when no open item is being
				// edited.
				geänderterGebührenWert = 0;
				if (aktOP != null && aktOP.Editiermodus)
				{
					// The fee is captured before UpdateMahnung, because that call overwrites
					// tbGebührM with the recomputed proposal fee.
					geänderterGebührenWert = tbGebührM.Value;
					SpeichernOP();
					// Recomputes count, sum, interest, fee and stage from the open items, now that
					// the saved item's flags are stored.
					UpdateMahnung();					
				}
				aktVorschlag.Firmenname = tbKuFirm1.Text;
				aktVorschlag.DatumAktMahn = dateMahnDatum.Value;
				aktVorschlag.DatumZahlungsziel = dateZahlung.Value;
				aktVorschlag.Ansprechpartner = ucAnsprechpartner.Ansprechpartner;
				aktVorschlag.ZinsenOPs = tbZinsenM.Value;
				aktVorschlag.AnzahlOPs = tbAnzahlOP.Value;
				// The amount box shows the absolute value, so a stored negative sum keeps its
				// sign. Example: the stored sum is -120.00, the box shows 120.00, and -120.00 is
				// saved.
				aktVorschlag.BetragOPs = aktVorschlag.BetragOPs < 0 ? -Math.Abs(tbBetragM.Value) : tbBetragM.Value;
				// A nonzero captured fee wins over the recomputed one. Example: the user typed
				// 5.00, UpdateMahnung put 2.50 in the box, and 5.00 is saved; a typed 0 falls back
				// to 2.50.
				aktVorschlag.Gebühr = geänderterGebührenWert != 0 ? geänderterGebührenWert : tbGebührM.Value;
				aktVorschlag.MahnStufe = tbStufeM.Value;
				aktVorschlag.Mahnstatus = cbMahnen.Checked;
				aktVorschlag.MahnText = riMahntext.Rtf;
				aktVorschlag.Save();
				// Reloads the mask from the saved proposal, then refreshes the proposal's row in
				// the partner list.
				MaskeLadenVorschlag(aktVorschlag);
				ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);
				UpdateButtons();
				Gebührengeändert = false;
			}
			catch (ApplicationException ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rolls back unsaved changes: the open item first, then the proposal, then leaves edit
		/// mode.
		/// </summary>
		protected override void Verwerfen()
		{
			if (aktVorschlag == null)
				return;
			// The open item is rejected, redisplayed and unlocked; the proposal stays locked until
			// BearbeitenVerlassen.
			if (aktOP != null && aktOP.Modified)
			{
				aktOP.Reject();
				MaskeLadenOP(aktOP);
				aktOP.LeaveEditmode();
			}
			if (aktVorschlag != null && aktVorschlag.Modified)
			{
				aktVorschlag.Reject();
				MaskeLadenVorschlag(aktVorschlag);
			}
			// Passes true, as every cancel path in this class does; DruckenKunde and DruckenAlle
			// pass false instead.
			BearbeitenVerlassen(true);
		}

		/// <summary>
		/// Deletes either the selected printed letter or the proposal's dunning marks; a printed
		/// letter takes priority when both are set.
		/// </summary>
		protected override void Löschen()
		{
			if (!PermSet.Delete || !buLöschen.Enabled) 
				return;
			
			if (aktMahnung != null && aktFirma != null)
			{
				// The prompt tells the user that each open item's dunning stage drops back and the
				// address returns to the proposal list.
				if (MessageBox.Show(Sprachtools.Translate("Wenn die Mahnung gelöscht wird\nwird für jeden Offenen Posten die Mahnstufe verringert und \ndie Adresse in die Mahnvorschlagsliste übernommen!\r\nWollen Sie die Mahnung löschen?"),
					Sprachtools.Translate("Achtung"),
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					try
					{
						// After deleting, the partner's last dunning date and stage are set from
						// the letter's recorded previous values and saved.
						aktMahnung.Delete(true);
						aktFirma.MahnungDate = aktMahnung.DatumLtzMahn;
						aktFirma.MahnStufeID = aktMahnung.LtzMahnStufe;
						aktFirma.SaveLtzMahnung();
						ucSuchPanel.GedruckteMahnListView.DeleteItem(aktMahnung.MahnungID);
						// Marks the panel's tabs as not loaded, so the proposal tabs reload and
						// show the address that came back.
						ucSuchPanel.TabLoadedReset();
						UpdateButtons();
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
					finally
					{
						// Releases the partner lock even when the delete threw; the null check
						// covers a partner that was never loaded.
						if (aktFirma != null) aktFirma.LeaveEditmode();
					}
				}
			}
			else
			{
				if (aktVorschlag != null)
				{
					try
					{
						// With an open item selected, only that item is taken off the proposal by
						// clearing its Mahnen flag; the open item itself is kept.
						if (aktOP != null)
						{
							if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen offenen Posten aus der Mahnvorschlagsliste wirklich löschen?"), Sprachtools.Translate("Löschen"),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								aktOP.QueryEditmode();
								aktOP.Mahnen = false;
								aktOP.Save();
								aktOP.LeaveEditmode();
								MaskeLadenOP(aktOP);
								// Recomputes the proposal totals without the removed item before
								// reloading the mask and the list row.
								UpdateMahnung();
								MaskeLadenVorschlag(aktVorschlag);
								ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);
							}
						}
						else
						{
							if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie alle offene Posten aus der Mahnvorschlagsliste wirklich löschen?"), 
								Sprachtools.Translate("Löschen"),
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
							{
								// Without an open item selected, every item in the partner's list
								// gets Mahnen cleared, subject to the skip rules in
								// SetMahnStatusAlleOP.
								SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, true), false);
								UpdateMahnung();
								MaskeLadenVorschlag(aktVorschlag);
								ucSuchPanel.UpdateKundenListView(aktFirma, aktVorschlag);
							}
						}
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
					finally
					{
						if (aktFirma != null) aktFirma.LeaveEditmode();
					}
				}
			}
		}

		/// <summary>
		/// With a proposal or letter selected, only that partner is printed; otherwise the user is
		/// offered a print run for the whole list.
		/// </summary>
		protected override void Drucken()
		{
			if (aktVorschlag != null || aktMahnung != null)
				DruckenKunde();
			else
				DruckenAlle();
		}

		/// <summary>
		/// Quick print is not supported on this form; the toolbar button calls Drucken through
		/// OnToolbarButtonClick instead.
		/// </summary>
		protected override void Schnelldrucken()
		{
		}

		/// <summary>
		/// Copying records is not offered on this form, so the override does nothing.
		/// </summary>
		protected override void Kopieren()
		{
		}

		#region  Mahnsystem 

		/// <summary>
		/// The mask is reloaded only when the lock is granted, so it shows the stored values of the
		/// now-locked proposal.
		/// </summary>
		private void MahnvorschlagBearbeiten()
		{
			if (aktVorschlag != null)
			{
				if (aktVorschlag.QueryEditmode())
					MaskeLadenVorschlag(aktVorschlag);
			}
			Editiermodus(true);
			// The contact picker gets focus because Editiermodus keeps the rest of the partner
			// group read-only and unlocks only that picker.
			ucAnsprechpartner.Focus();
			buBearbeiten.Enabled = false;
		}
		/// <summary>
		/// The parameter hides the field of the same name, so callers can pass null to clear just
		/// the dunning group; the partner fields always come from aktFirma.
		/// </summary>
		private void MaskeLadenVorschlag(MahnVorschlag aktVorschlag)
		{
			isLoading = true;
			// Tab 0 of the search panel holds payment reminders, so its letters are titled
			// "Zahlungserinnerung"; every other tab uses "Mahnung".
			if (ucSuchPanel.TabControl.SelectedIndex == 0)
			{
				tpMahnung.Text = Sprachtools.Translate("Zahlungserinnerung");
				gbMahnung.Text = Sprachtools.Translate("Zahlungserinnerung");
			}
			else
			{
				tpMahnung.Text = Sprachtools.Translate("Mahnung");
				gbMahnung.Text = Sprachtools.Translate("Mahnung");
			}
			MaskeLadenFirma(aktFirma);
			if (aktVorschlag != null)
			{
				dateBuchung.Value = aktVorschlag.DatumLtzBuch;
				dateMahnDatum.Value = aktVorschlag.DatumAktMahn;
				dateZahlung.Value = aktVorschlag.DatumZahlungsziel;
				ucAnsprechpartner.Ansprechpartner = aktVorschlag.Ansprechpartner;
				// The contact's email is preferred; an empty one falls back to the email of the
				// picker's partner.
				if ( ucAnsprechpartner.Ansprechpartner != null && ucAnsprechpartner.Ansprechpartner.EMail != "")
					tbEmail.Text = ucAnsprechpartner.Ansprechpartner.EMail;
				else
					tbEmail.Text = ucAnsprechpartner.Firma.Email;
				tbZinsenM.Value = aktVorschlag.ZinsenOPs;
				tbAnzahlOP.Value = aktVorschlag.AnzahlOPs;
				// The amount is shown as an absolute value; Speichern restores the sign from the
				// stored proposal.
				tbBetragM.Value = Math.Abs(aktVorschlag.BetragOPs);
				tbGebührM.Value = aktVorschlag.Gebühr;
				tbStufeM.Value = aktVorschlag.MahnStufe;
				cbMahnen.Checked = aktVorschlag.Mahnstatus;
				riMahntext.Rtf = aktVorschlag.MahnText;
				ZephirListView listView = ucSuchPanel.ActiveListView;
				// NoAutoFocus stops the list from reacting to the forced focus, so that focusing
				// the proposal's row does not start a new selection.
				listView.NoAutoFocus = true;
				listView.Focus();
				ListViewItem item = listView.FindByTag(aktVorschlag.ID);
				if (item != null)
					item.Focused = true;
				listView.NoAutoFocus = false;
			}
			else
				LeereMaskeLaden(gbMahnung);
			isLoading = false;
		}
		/// <summary>
		/// kontoID is the partner's account ID from the list item's Tag; the proposal is built for
		/// that partner and its open items are listed.
		/// </summary>
		private void MahnVorschlagAusgewählt(int kontoID)
		{
			try
			{
				// The old open item and proposal are released first, so no lock or mask value
				// carries over to the new partner.
				KeinOPAusgewählt();
				if (aktVorschlag != null)
					KeinMahnVorschlagAusgewählt();
				aktFirma = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(kontoID);
				ucAnsprechpartner.Firma = aktFirma;
				aktVorschlag = new MahnVorschlag(user, aktFirma);
				ucSuchPanel.FillListViewOP(kontoID);
				MaskeLadenVorschlag(aktVorschlag);
			}
			catch (ApplicationException ex)
			{
				// On failure the mask goes back to read-only and the error is shown; the fields
				// keep whatever was set before the exception.
				Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Clears the proposal state: leaves edit mode, unlocks the open item, empties the mask and
		/// both open-item lists, and detaches the email link.
		/// </summary>
		private void KeinMahnVorschlagAusgewählt()
		{
			BearbeitenVerlassen(true);
			if (aktOP != null)
				aktOP.LeaveEditmode();
			LeereMaskeLaden(tcFormular);
			ucSuchPanel.ErinnerungOPListView.Items.Clear();
			ucSuchPanel.VorschlagOPListView.Items.Clear();
			aktVorschlag = null;
			aktOP = null;
			LinkEmail.Datensatz = null;
		}

		/// <summary>
		/// The proposal wins over the printed letter when both are set; with neither, the whole
		/// mask is emptied.
		/// </summary>
		protected override void MaskenLaden()
		{
			if (aktVorschlag != null)
			{
				MaskeLadenVorschlag(aktVorschlag);
			}
			else
				if (aktMahnung != null)
			{
				MaskeLadenMahnung(aktMahnung);
			}
			else
				LeereMaskeLaden(tcFormular);
		}

		/// <summary>
		/// Fills the mask from a printed letter. The partner fields are set here directly instead
		/// of through MaskeLadenFirma, so aktFirma must already be loaded.
		/// </summary>
		private void MaskeLadenMahnung(Mahnung aktMahnung)
		{
			isLoading = true;
			tpMahnung.Text = Sprachtools.Translate("Mahnung");
			gbMahnung.Text = Sprachtools.Translate("Mahnung");
			tbKuNr.Text = aktFirma.KontoNr.ToString();
			cbMahnsperre.Checked = aktFirma.Mahnsperre;
			tbMahn1.Value = aktFirma.MTag1;
			tbMahn2.Value = aktFirma.MTag2;
			tbMahn3.Value = aktFirma.MTag3;
			tbMahn4.Value = aktFirma.MahnRhyt;
			// Unlike MaskeLadenFirma, only a null date is blanked here; the default date is
			// printed as it stands.
			tbLtzMahn.Text = (aktFirma.MahnungDate != null) ? aktFirma.MahnungDate.Date.ToShortDateString() : "";
			dateBuchung.Value = aktMahnung.DatumLtzBuch;
			dateMahnDatum.Value = aktMahnung.DatumMahnung;
			dateZahlung.Value = aktMahnung.DatumZahlungsziel;
			ucAnsprechpartner.Ansprechpartner = aktMahnung.Ansprechpartner;
			tbZinsenM.Value = aktMahnung.ZinsenM;
			tbAnzahlOP.Value = aktMahnung.AnzahlOP;
			tbBetragM.Value = Math.Abs(aktMahnung.BetragM);
			tbGebührM.Value = aktMahnung.GebuehrM;
			tbStufeM.Value = aktMahnung.MahnStufe;
			cbMahnen.Checked = true;  //Ist bei der Mahnung immer gesetzt
			riMahntext.Rtf = aktMahnung.MahnText;
			ZephirListView listView = ucSuchPanel.ActiveListView;
			listView.NoAutoFocus = true;
			listView.Focus();
			ListViewItem item = listView.FindByTag(aktMahnung.MahnungID);
			if (item != null)
				item.Focused = true;
			listView.NoAutoFocus = false;
			// The open-item group is emptied, because a letter's open items are shown only once
			// one is picked in its sub-list.
			LeereMaskeLaden(gbOP);
			isLoading = false;
		}

		/// <summary>
		/// Loads a printed letter by ID, its partner through the letter's customer ID, and the
		/// letter's open items into the panel.
		/// </summary>
		private void MahnungAusgewählt(int mahnungID)
		{
			try
			{
				KeinOPAusgewählt();
				aktMahnung = new Mahnung(user, mahnungID);
				aktFirma = WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(aktMahnung.KundenID);
				ucSuchPanel.FillListViewOP(mahnungID);
				MaskeLadenMahnung(aktMahnung);
				UpdateButtons();
			}
			catch (ApplicationException ex)
			{
				Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
		}

		private void KeineMahnungAusgewählt()
		{
			// Clears every control on the form, not only the tab pages, and empties the letter and
			// legal-case open-item lists.
			LeereMaskeLaden(this);
			ucSuchPanel.GedruckteOPListView.Items.Clear();
			ucSuchPanel.RechtsfallOPListView.Items.Clear();
			aktMahnung = null;
			opMahnung = null;
			LinkEmail.Datensatz = null;
		}

		/// <summary>
		/// The fee stays locked while an open item is edited, until the partner list gets focus;
		/// the mask is refreshed only when the item's lock is granted.
		/// </summary>
		private void OPBearbeiten()
		{
			tbGebührM.Protected = true;
			if (aktOP.QueryEditmode())
				MaskeLadenOP(aktOP);
		}
		/// <summary>
		/// Selecting an open item replaces aktFirma with the item's partner and leaves proposal
		/// editing, but keeps aktVorschlag for the later recompute.
		/// </summary>
		private void OPAusgewählt(int opID)
		{
			try
			{
				if (aktOP != null)
					KeinOPAusgewählt();
				if (aktVorschlag != null)
					BearbeitenVerlassen(true);
				aktOP = new BuchungModul.OffenePosten(user, opID);
				aktFirma = aktOP.Geschäftspartner;
				MaskeLadenFirma(aktFirma);
				MaskeLadenOP(aktOP);
			}
			catch (ApplicationException ex)
			{
				Editiermodus(false);
				ZephirEvents.Notification(ex);
			}
		}
		/// <summary>
		/// Releases the item lock, leaves proposal editing, and clears both the open item and any
		/// letter open item.
		/// </summary>
		private void KeinOPAusgewählt()
		{
			if (aktOP != null)
				aktOP.LeaveEditmode();
			if (aktVorschlag != null)
				BearbeitenVerlassen(true);
			LeereMaskeLaden(gbOP);
			aktOP = null;
			opMahnung = null;
		}

		/// <summary>
		/// Copies the open-item fields into aktOP and decides whether the item belongs on the
		/// dunning proposal.
		/// </summary>
		private bool SpeichernOP()
		{
			DateTime aktuellesDatum;
			int kulanztage = 0;
			// The database server's clock, not the local one, is what every due-date comparison
			// below uses.
			aktuellesDatum = dbConn.GetDate();
			// uebernehmen
			aktOP.Mahnen = cbMahnenOP.Checked;
			aktOP.MahnStufe = tbStufeOP.Value;
			aktOP.Stunden = cbStunden.Checked;
			aktOP.Zinsen = tbZinsenOP.Value;
			Geschäftspartner Firma = aktOP.Geschäftspartner;
			FiBuParameter parameter = FiBuParameter.GetFibuParameter();
			
			if ( cbStunden.Checked )   //kopieren auch, falls nicht geändert
			aktOP.DatumNeuFällig = dateStund.ZephirValue;

			// A stage 0 item is first marked as proposed as soon as its due date has passed; the
			// grace test below can still clear the mark.
			if ( aktOP.MahnStufe == 0 && aktuellesDatum > aktOP.DatumOhneSkonto.Date)
				aktOP.MahnVorschlag = true;

			// A partner's own grace days win; 0 means use the stage value from the FiBu
			// parameters. Example: MTag1 0 and stage 1 with 10 days gives 10.
			kulanztage = Firma.MTag1 == 0 ? parameter.MahnStufe1.Kulanztage : Firma.MTag1; 
			// Items still within the first grace period are never proposed. Example: due on day D,
			// today D+5, 10 grace days, and the else branch clears the mark.
			if (aktuellesDatum > aktOP.DatumOhneSkonto.Date.AddDays(kulanztage))
			{
				switch (aktOP.MahnStufe)
				{
				// A stage 0 item past the grace period keeps the mark set above. Example: due on
				// day D, today D+12, grace 10, and the item stays proposed.
				case 0:
					break;
				// Stage 1 needs the stage 2 grace days since the last dunning, or no last dunning
				// at all. Example: grace 14, last dunning on day L, proposed once today is after
				// L+14.
				case 1:
					kulanztage = Firma.MTag2 == 0 ? parameter.MahnStufe2.Kulanztage : Firma.MTag2;
					aktOP.MahnVorschlag = aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && aktuellesDatum > aktOP.DatumLtzMahn.Date.AddDays(kulanztage);
					break;
				case 2:
					kulanztage = Firma.MTag3 == 0 ? parameter.MahnStufe3.Kulanztage : Firma.MTag3;
					aktOP.MahnVorschlag = aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && aktuellesDatum > aktOP.DatumLtzMahn.Date.AddDays(kulanztage);
					break;
				// Stage 3 and higher use the dunning rhythm. It is read from aktVorschlag's
				// partner, so this branch needs a selected proposal.
				default:
					kulanztage = aktVorschlag.Firma.MahnRhyt == 0 ? parameter.MahnRhythmus : aktVorschlag.Firma.MahnRhyt;
					aktOP.MahnVorschlag = aktOP.DatumLtzMahn == null || aktOP.DatumLtzMahn != null && aktuellesDatum > aktOP.DatumLtzMahn.Date.AddDays(kulanztage);
					break;
				}
			}
			else
				aktOP.MahnVorschlag = false;
			// The item is saved, redisplayed and its row in the open-item list updated; the return
			// value is always true.
			aktOP.Save();
			MaskeLadenOP(aktOP);
			ucSuchPanel.UpdateKundenOPListView (aktOP);

			return true;
		}
		/// <summary>
		/// Shows the open item's stored state in the open-item group; a null item clears the group.
		/// </summary>
		private void MaskeLadenOP(BuchungModul.OffenePosten aktOP)
		{
			isLoading = true;
			if (aktOP != null)
			{
				gbOP.Text = Sprachtools.Translate("Offener Posten {0}", aktOP.OffenerPostenTyp);
				cbMahnenOP.Checked = aktOP.Mahnen;
				dateBeleg.ZephirValue = aktOP.DatumBeleg;
				dateFällig.ZephirValue = aktOP.DatumOhneSkonto;
				tbBelegNR.Text = aktOP.BelegNr1;
				// Rest amounts are negated and converted at the item's rate before rounding.
				// Example: a rest of -100 at rate 1.1 gives 110.
				tbBetragOP.Value = FMath.Round(- aktOP.Restbetrag * aktOP.Kurs);
				tbStufeOP.Value = aktOP.MahnStufe;
				cbStunden.Checked = aktOP.Stunden;
				// A deferred item shows its new due date; otherwise the field mirrors the
				// proposal's payment target.
				dateStund.ZephirValue = cbStunden.Checked?aktOP.DatumNeuFällig:dateZahlung.ZephirValue;
				
				aktMahnStufe = new MahnStufe(user, tbStufeOP.Value + 1);
				tbZinsenOP.Value = aktOP.Zinsen;
				tbLtzMahnOP.Text = (aktOP.DatumLtzMahn != null) ? aktOP.DatumLtzMahn.Date.ToShortDateString() : "";
				laStund.Text = cbStunden.Checked ? "Stunden bis" : "Zahlungsziel";
			}
			else
				LeereMaskeLaden(gbOP);

			isLoading = false;
		}
		/// <summary>
		/// Shows a letter's open item read-only. The item was part of a printed letter, so its
		/// dunning box is always checked and the date mirrors the letter's payment target.
		/// </summary>
		private void MaskeLadenOPMahnung(OPMahnung aktOP)
		{
			isLoading = true;
			cbMahnenOP.Checked = true;
			dateBeleg.Value = aktOP.BelegDatum;
			dateFällig.Value = aktOP.DatumFaelligohneSK;
			tbBelegNR.Text = aktOP.BuchBelegNr;
			tbBetragOP.Value = aktOP.BetragOP;
			tbStufeOP.Value = aktOP.MahnstufeOP;
			dateStund.Value = dateZahlung.Value;
			tbZinsenOP.Value = aktOP.ZinsenOP;
			tbLtzMahnOP.Text = (aktOP.DatumLtzMahnOP != null) ? aktOP.DatumLtzMahnOP.Date.ToShortDateString() : "";
			laStund.Text = Sprachtools.Translate("Zahlungsziel");
			isLoading = false;
		}
		/// <summary>
		/// Fills the partner group from aktFirma, or clears it when aktFirma is null.
		/// </summary>
		private void MaskeLadenFirma(WaWi.Geschäftspartner.Geschäftspartner aktFirma)
		{
			if ( aktFirma != null)
			{
				tbKuNr.Text = aktFirma.KontoNr.ToString();
				cbMahnsperre.Checked = aktFirma.Mahnsperre;
				tbMahn1.Value = aktFirma.MTag1;
				tbMahn2.Value = aktFirma.MTag2;
				tbMahn3.Value = aktFirma.MTag3;
				tbMahn4.Value = aktFirma.MahnRhyt;
				// The default date 1/1/1 counts as no dunning yet, as does a null date, and shows
				// as an empty field.
				tbLtzMahn.Text = (aktFirma.MahnungDate != null && aktFirma.MahnungDate.Date != new DateTime(1, 1, 1)) ? aktFirma.MahnungDate.Date.ToShortDateString() : "";
				ucAnsprechpartner.Firma = aktFirma;
				// The format overload of Translate joins area code and number with a space.
				tbTelefon.Text = Sprachtools.Translate("{0} {1}", aktFirma.TelefonVorw, aktFirma.Telefon);
				tbFax.Text = Sprachtools.Translate("{0} {1}", aktFirma.FaxVorw, aktFirma.Fax);
				tbEmail.Text = aktFirma.Email;
				LinkEmail.Datensatz = aktFirma;
			}
			else
				LeereMaskeLaden(gbKunde);
		}


		#endregion

		/// <summary>
		/// Fixes the toolbar to this form's own button set and order, with only parameters, help
		/// and exit enabled until UpdateButtons runs.
		/// </summary>
		private void LoadDefaultButtons()
		{
			toolBar.Buttons.Clear();
			toolBar.Buttons.AddRange(new ToolBarButton[] {buParameter, buBearbeiten, buSpeichern, buVerwerfen, buLöschen, buMaDrucken, buHilfe, buBeenden});
			buParameter.Enabled = true;
			buBearbeiten.Enabled = false;
			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;
			buLöschen.Enabled = false;
			buMaDrucken.Enabled = false;
			buHilfe.Enabled = true;
			buBeenden.Enabled = true;
		}


		
		/// <summary>
		/// Enables buttons by search panel tab: 0 and 1 are the proposal tabs, 2 holds printed
		/// letters, and higher tabs get no editing, deleting or printing.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (ucSuchPanel.TabControl.SelectedIndex < 2)
			{
				buVerwerfen.Enabled = ((aktVorschlag != null && aktVorschlag.Modified) || (aktOP != null && aktOP.Modified));
				buSpeichern.Enabled = ((aktVorschlag != null && aktVorschlag.Modified) || (aktOP != null && aktOP.Modified));
				// With an open item selected, editing depends only on edit mode; otherwise a
				// proposal must be selected as well.
				if (aktOP != null)
					buBearbeiten.Enabled = !editiermodus;
				else
					buBearbeiten.Enabled = (!editiermodus && aktVorschlag != null);
				buLöschen.Enabled = (!editiermodus && aktVorschlag != null);
				buMaDrucken.Enabled = ucSuchPanel.ActiveListView.Items.Count > 0;
				// Printing the current partner needs a nonzero proposal sum; the list printout
				// needs at least one row.
				miAktKu.Enabled = (aktVorschlag != null && aktVorschlag.BetragOPs != 0);
				miListe.Enabled = (ucSuchPanel.ActiveListView.Items.Count > 0);
			}
			else
				if (ucSuchPanel.TabControl.SelectedIndex == 2)
			{
				buLöschen.Enabled = (aktMahnung != null);
				buMaDrucken.Enabled = ucSuchPanel.ActiveListView.Items.Count > 0;
				miAktKu.Enabled = (aktMahnung != null);
				miListe.Enabled = false;
			}
			else
			{
				buLöschen.Enabled = false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled = false;
				buMaDrucken.Enabled = false;
				buBearbeiten.Enabled = false;
			}
			// The base form adjusts the buttons for search-dialog mode. Discard then also requires
			// Edit permission, whatever was computed above.
			base.PrepareButtons(SuchDialogModus);
			buVerwerfen.Enabled &= PermSet.Edit;
		}
		/// <summary>
		/// After the modal parameter dialog closes, the search runs again so the lists reflect any
		/// changed settings.
		/// </summary>
		private void MahnParameterDialogStarten()
		{
			FiBuModul.FiBuEinrichtungDialog dlg = new FiBuModul.FiBuEinrichtungDialog(user, true);
			dlg.ShowDialog();
			ucSuchPanel.SucheBeginnen();
		}
		/// <summary>
		/// Builds the mail header for a letter. The recipient name comes from the contact or,
		/// without one, from the letter's company name.
		/// </summary>
		private Fenvito.Mailing.MailMessage EmailHeaderBauen (Mahnung Mahnung, string Betreff)
		{
			Fenvito.Mailing.MailMessage msg = new Fenvito.Mailing.MailMessage();
			msg.EmpfängerName = (Mahnung.Ansprechpartner == null? Mahnung.Firmenname : Mahnung.Ansprechpartner.VollName);
			msg.AbsenderName = this.user.VollName;
			msg.AbsenderMail = this.user.Mail;
			msg.Betreff = Betreff;
			// The attachment is named after the subject, which callers set to the translated stage
			// name.
			msg.Anhang = Betreff;
			KontaktHelper Kontakt = new KontaktHelper();
			// Only a contact with a nonempty email is used as recipient; otherwise the partner is
			// loaded by the letter's customer ID and its email is used.
			if (Mahnung.Ansprechpartner != null && Mahnung.Ansprechpartner.EMail != "")
			{
				msg.EmpfängerMail = Mahnung.Ansprechpartner.EMail;
				Kontakt.AnschriftID = Mahnung.Ansprechpartner.AnschriftID;
				Kontakt.AnsprechpartnerID = Mahnung.Ansprechpartner.ID;
				Kontakt.EmpfängerTyp = empfängerTyp.Ansprechpartner;
			}
			else
			{
				WaWi.Geschäftspartner.Geschäftspartner Firma =  WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(Mahnung.KundenID);
				msg.EmpfängerMail = Firma.Email;
				Kontakt.EmpfängerTyp = Firma.Typ == GeschäftspartnerTyp.Lieferant ? empfängerTyp.Lieferant:empfängerTyp.Kunde;
				Kontakt.AnschriftID = Firma.AnschriftID;
			}
			Kontakt.EMail = msg.EmpfängerMail;
			msg.Kontaktobj = Kontakt;
			return msg;
		}

		/// <summary>
		/// Appends the letter, partner, currency and company address parameters to the caller's
		/// list, then builds the preview with the mail header.
		/// </summary>
		private FormularModul.PreviewForm GeneriereDruckform( Fenvito.Mailing.MailMessage emh, System.Collections.ArrayList para)
		{
			Mandant mandant = this.user.Mandant;
			// Reads aktMahnung, aktFirma and währung, so callers must set all three before this
			// call.
			para.Add( new FormularModul.FormParam("MahnungID", aktMahnung.MahnungID));
			para.Add( new FormularModul.FormParam("Kundennummer", aktFirma.KontoNr));
			para.Add( new FormularModul.FormParam("Währung", währung.Bezeichnung));
			para.Add( new FormularModul.FormParam("WährungsSymbol", währung.WKZ));
			para.Add( new FormularModul.FormParam("MandantAnschrift", mandant.Firma + " " + mandant.Anschrift.Straße + " " + mandant.Anschrift.Plz + " " + mandant.Anschrift.Ort));
			// A letter with a contact uses the contact's full address; otherwise the letter's
			// address is formatted with the company's firm lines.
			if (aktMahnung.Ansprechpartner != null)
				para.Add( new FormularModul.FormParam("PostAnschrift", aktMahnung.Ansprechpartner.Formatierte_Komplettanschrift));
			else
				para.Add( new FormularModul.FormParam("PostAnschrift", aktMahnung.Anschrift.Formatierte_Komplettanschrift(mandant.Firma1, mandant.Firma2,"", null)));
			return new FormularModul.PreviewForm( user, Datei.aMahnung, Vorgang2.Zahlungserinnerung_Mahnung, TextTyp2.Mahnung_Leer, 0, para, null, emh, null);
		}
		/// <summary>
		/// Prints the selected partner. On the proposal tabs it creates a letter and confirms it;
		/// on the letter tab it reopens a stored letter.
		/// </summary>
		public  void DruckenKunde()
		{
			// If the user cancels the save question for pending edits, or lacks read permission,
			// nothing prints.
			if (!Speicherabfrage() || !PermSet.Read)
				return;
			if (aktVorschlag != null && aktVorschlag.Editiermodus)
			{
				BearbeitenVerlassen(false);
			}
			if (aktOP != null && aktOP.Editiermodus)
			{
				aktOP.LeaveEditmode();
			}
			System.Collections.ArrayList vals = new System.Collections.ArrayList();
			// Only a proposal with its dunning flag set is printed from tabs 0 and 1; other
			// proposals fall through and print nothing.
			if ((ucSuchPanel.TabControl.SelectedIndex < 2) && (aktVorschlag != null && aktVorschlag.Mahnstatus))
			{
				try
				{
					if (aktVorschlag.Mahnstatus)
					{
						// The letter is built from the proposal and its open items; answering No
						// at the confirmation deletes it again with Delete(false).
						aktMahnung = new Mahnung(user, aktVorschlag, ucSuchPanel.OPList(aktVorschlag.Firma.ID, true));
						// The preview opens only when the active list has a selection, but the
						// confirmation question is asked either way.
						if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
						{
							string Bezeichnung;
							// Reminder tab: stage 0 name and offset 0. Proposal tab: the name of
							// the next stage and offset 1. Example: a stage 1 proposal prints as
							// stage 2.
							if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabErinnerung)
							{
								Bezeichnung = Sprachtools.Translate(new MahnStufe(Benutzerverwaltung.User.Current,0).Bezeichnung);
								vals.Add(new FormParam("MahnstufeOffset", 0));
							}
							else
							{
								Bezeichnung = Sprachtools.Translate(new MahnStufe (Benutzerverwaltung.User.Current, aktMahnung.MahnStufe + 1).Bezeichnung);
								if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabVorschlag)
								{
									vals.Add(new FormParam("MahnstufeOffset", 1));
								}
								else
								{
									vals.Add(new FormParam("MahnstufeOffset", 0));
								}
							}
							vals.Add(new FormParam("Bezeichnung", Bezeichnung));

							MailMessage msg = EmailHeaderBauen (aktMahnung, Bezeichnung);
							PreviewForm form = GeneriereDruckform(msg, vals);
							form.Caption = Sprachtools.Translate("Zahlungserinnerung / Mahnung: ") + aktFirma.KontoNr;
							form.ShowDialog();
						}
						System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this, Sprachtools.Translate("Ist die Mahnung (Zahlungserinnerung) für\n{0} in Ordnung?", aktFirma.Firmenname)
							, "", System.Windows.Forms.MessageBoxButtons.YesNo);
						if (result == DialogResult.Yes)
						{
							// A confirmed letter updates the partner and open-item dunning levels
							// first; only then is the proposal deleted.
							UpdateKundeOP(aktFirma, aktMahnung);
							aktVorschlag.Delete();

							// A proposal row lives in the partner list, so when an open-item list
							// is active its matching partner list is the one the row is removed
							// from.
							ZephirListView aktListView = ucSuchPanel.ActiveListView;
							if (aktListView == ucSuchPanel.lvErinnerungOP)
								aktListView = ucSuchPanel.lvErinnerungKunden;
							else if (aktListView == ucSuchPanel.lvMahnvorschlagOP)
								aktListView = ucSuchPanel.lvMahnvorschlagKunden;
							else if (aktListView == ucSuchPanel.lvMahnungOP)
								aktListView = ucSuchPanel.lvMahnungKunden;
							else if (aktListView == ucSuchPanel.lvRechtsfallOP)
								aktListView = ucSuchPanel.lvRechtsfallKunden;
							aktListView.DeleteItem(aktVorschlag.ID);
						}
						else
						{
							aktMahnung.Delete(false);
						}
					}
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}
				finally
				{
					if (aktFirma != null) aktFirma.LeaveEditmode();
				}
				// Tabs are marked for reload after the print, whether it was confirmed or failed.
				ucSuchPanel.TabLoadedReset();
			}
			else 
				if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabMahnung)
			{
				if (aktMahnung == null)
					return;
				string Bezeichnung = Sprachtools.Translate(new MahnStufe (Benutzerverwaltung.User.Current, aktMahnung.MahnStufe).Bezeichnung);
				vals.Add(new FormParam("Bezeichnung", Bezeichnung));
				vals.Add(new FormParam("MahnstufeOffset", 0));
				
				MailMessage msg = EmailHeaderBauen (aktMahnung, Bezeichnung);
				PreviewForm form = GeneriereDruckform(msg, vals);
				form.Caption = "Mahnung: " + aktFirma.KontoNr;
				MdiHelper.AddChild(form, this);
			}
		}
		
		/// <summary>
		/// Prints every row of the active list after a confirmation: proposals one at a time with a
		/// per-partner confirmation, or stored letters as child windows.
		/// </summary>
		public void DruckenAlle()
		{

			if (!PermSet.Read)
				return;

			if (MessageBox.Show(Sprachtools.Translate("Wollen Sie die Mahnungen für ALLE Geschäftspartner drucken?"), Sprachtools.Translate("Achtung")
				, MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;
			if (!Speicherabfrage())
				return;
			if (aktVorschlag != null && aktVorschlag.Editiermodus)
			{
				BearbeitenVerlassen(false);
			}
			if (aktOP != null && aktOP.Editiermodus)
			{
				aktOP.LeaveEditmode();
			}

			System.Collections.ArrayList vals = new System.Collections.ArrayList();
			if (ucSuchPanel.TabControl.SelectedIndex < 2)
			{
				// The list is re-read on each pass, because confirmed proposals are removed from
				// it during the loop.
				for (int i = 0; i < ucSuchPanel.ActiveListView.Items.Count; i++)
				{
					try
					{
						// Each row is selected through the normal selection path, so aktFirma,
						// aktVorschlag and the open-item list follow the row.
						MahnVorschlagAusgewählt((int)ucSuchPanel.ActiveListView.Items[i].Tag);
						if (aktVorschlag.Mahnstatus)
						{
							aktMahnung = new Mahnung(user, aktVorschlag, ucSuchPanel.OPList(aktVorschlag.Firma.ID, true));
							vals.Clear();
							string Bezeichnung;
							if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabErinnerung)
							{
								Bezeichnung = Sprachtools.Translate(new MahnStufe (Benutzerverwaltung.User.Current, 0).Bezeichnung);
								vals.Add(new FormParam("MahnstufeOffset", 0));
							}
							else
							{
								Bezeichnung = Sprachtools.Translate(new MahnStufe (Benutzerverwaltung.User.Current, aktMahnung.MahnStufe + 1).Bezeichnung);
								if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabVorschlag)
								{
									vals.Add(new FormParam("MahnstufeOffset", 1));
								}
								else
								{
									vals.Add(new FormParam("MahnstufeOffset", 0));
								}
							}
							vals.Add(new FormParam("Bezeichnung", Bezeichnung));

							MailMessage msg = EmailHeaderBauen (aktMahnung, Bezeichnung);
							PreviewForm form = GeneriereDruckform(msg, vals);
							form.Caption = Sprachtools.Translate("Zahlungserinnerung / Mahnung: ") + aktFirma.KontoNr;
							form.ShowDialog();

							DialogResult result = MessageBox.Show(Sprachtools.Translate("Ist die Mahnung (Zahlungserinnerung) für\n{0} in Ordnung?"
								, aktFirma.Firmenname), "", MessageBoxButtons.YesNo);
							if (result == DialogResult.Yes)
							{
								UpdateKundeOP(aktFirma, aktMahnung);
								aktVorschlag.Delete();
								// When the delete shrank the list, the index steps back, so the
								// row that moved into this position is not skipped. Example: 3
								// rows, row 0 removed, i goes to -1 and then to 0.
								int anzahl = ucSuchPanel.ActiveListView.Items.Count;
								ucSuchPanel.ActiveListView.DeleteItem(aktVorschlag.ID);
								if (ucSuchPanel.ActiveListView.Items.Count < anzahl)
									i--;
							}
							else
							{
								aktMahnung.Delete(false);
							}
						}
					}
					catch (Exception ex)
					{
						ZephirEvents.Notification(ex);
					}
					finally
					{
						// Each partner's lock is released after its pass, whether it printed, was
						// declined or failed.
						aktFirma.LeaveEditmode();
					}
				}
				ucSuchPanel.TabLoadedReset();
			}
			else
			{
				// Stored letters are opened as separate child windows with no confirmation. The
				// parameter list is built here directly, without GeneriereDruckform.
				for (int i = 0; i < ucSuchPanel.ActiveListView.Items.Count; i++)
				{
					try
					{
						MahnungAusgewählt((int)ucSuchPanel.ActiveListView.Items[i].Tag);
						vals.Clear();
						vals.Add(new FormParam("MahnungID", aktMahnung.MahnungID));
						vals.Add(new FormParam("Währung", währung.Bezeichnung));
						vals.Add(new FormParam("WährungsSymbol", währung.WKZ));
						vals.Add(new FormParam("Kundennummer", aktFirma.KontoNr));
						vals.Add(new FormParam("MandantAnschrift", user.Mandant.Firma1 + " " + user.Mandant.Anschrift.Straße + " " + user.Mandant.Anschrift.Plz + " " + user.Mandant.Anschrift.Ort));
						string Bezeichnung = Sprachtools.Translate( new MahnStufe (Benutzerverwaltung.User.Current, aktMahnung.MahnStufe).Bezeichnung);
						vals.Add(new FormParam("Bezeichnung", Bezeichnung));

						MailMessage msg = EmailHeaderBauen (aktMahnung, Bezeichnung);
						PreviewForm form = new PreviewForm(user, Datei.aMahnung, Vorgang2.Zahlungserinnerung_Mahnung, TextTyp2.Mahnung_Leer, 0, vals, null, msg, null);
						form.Caption = Sprachtools.Translate("Mahnung: ") + aktFirma.KontoNr;
						MdiHelper.AddChild(form, this);
					}
					catch (Exception ex)
					{
						ZephirEvents.Notification(ex);
					}
				}
				// The search runs again after the letters are opened.
				ucSuchPanel.SucheBeginnen();
			}
		}
		/// <summary>
		/// Writes the dunning results of a confirmed letter in one transaction; any exception rolls
		/// it back and is passed on to the caller.
		/// </summary>
		private void UpdateKundeOP(WaWi.Geschäftspartner.Geschäftspartner Firma, Mahnung Mahnung)
		{
			IDbTransaction transaction = null;
			try
			{
				transaction = dbConn.BeginTransaction();
				// Only letters printed from the proposal tab raise the stored letter's stage by
				// one; reminders keep their stage.
				if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabVorschlag)
				{
					dbConn.nonquery("UPDATE gedrucktemahn SET MahnStufe=MahnStufe+1 WHERE MahnungID=" + Convert.ToInt32(Mahnung.MahnungID));
				}

				// The partner's last stage and date become the maxima over its open items with
				// status 1. With no row, the stage is reset to 0.
				System.Collections.IList values = dbConn.getSingleRow_Raw("SELECT MAX(Mahnstufe),MAX(dateLtzMahn) FROM offene_posten WHERE KundenID=" + Convert.ToInt32(Firma.ID) + " AND eStatus=" + 1 );
				if (values != null && values.Count > 0)
				{
					Firma.MahnStufeID = Convert.ToInt32(values[0]);
					Firma.MahnungDate = new DatabaseLibrary.ZephirDate(Convert.ToDateTime(values[1]));
				}
				else
					Firma.MahnStufeID = 0;
				Firma.SaveLtzMahnung();
				// On the proposal tab, every open item and every item assignment of the letter
				// gets stage letter stage + 1. Example: letter stage 1 sets them to 2.
				if (ucSuchPanel.TabControl.SelectedTab == ucSuchPanel.tabVorschlag)
				{
					foreach (object opID in Mahnung.OPIDList)
					{
						dbConn.nonquery("UPDATE offene_posten SET Mahnstufe=" + (Mahnung.MahnStufe + 1) + " WHERE OPID=" + Convert.ToInt32(opID));
					}
					foreach (object opID in Mahnung.OPMahnIDList)
					{
						dbConn.nonquery("UPDATE opmahnungzuordnung SET MahnstufeOP=" + (Mahnung.MahnStufe + 1) + " WHERE OPMahnungID=" + Convert.ToInt32(opID));
					}
				}
				transaction.Commit();
			}
			catch
			{
				if ( transaction != null)
					transaction.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Prints the list of the current proposal tab as a child window; tab indexes above 1 print
		/// nothing.
		/// </summary>
		public void DruckenListe()
		{
			if (ucSuchPanel.TabControl.SelectedIndex > 1)
				return;
			System.Collections.ArrayList vals = new System.Collections.ArrayList();
			// The tab index is passed on, so the report can tell the reminder list (0) from the
			// proposal list (1).
			vals.Add(new FormParam("Mahnvorschlag", ucSuchPanel.TabControl.SelectedIndex));
			vals.Add(new FormParam("MahnstufeOffset", 0));
			vals.Add(new FormParam("Typ", typ.ID));
			vals.Add(new FormParam("Währung", währung.Bezeichnung));
			vals.Add(new FormParam("Mandant", user.Mandant.MandantNr.ToString() + ' ' + user.Mandant.Firma1));
			PreviewForm form = new PreviewForm(user, Datei.aMahnung, Vorgang2.Zahlungserinnerung_Mahnung, TextTyp2.Mahnvorschlagsliste, 0, vals);
			form.Caption = "Mahnvorschlagsliste";
			MdiHelper.AddChild(form, this);
		}

		#region Mahnung und OPs

		/// <summary>
		/// setzt den Mahnstatus für alle OPs 
		/// </summary>
		/// <param name="list">IDs der offenen Posten</param>
		/// <param name="mahnen">Mahnstatus</param>
		public void SetMahnStatusAlleOP(System.Collections.IList list, bool mahnen)
		{
			// An open item being edited is saved and released first, so its pending values are
			// stored before the bulk change and the mask no longer shows it.
			if (aktOP != null && aktOP.Editiermodus)
			{
				SpeichernOP();
				aktOP.LeaveEditmode();
				SetEditable(gbOP, false);
				LeereMaskeLaden(gbOP);
				aktOP = null;
			}
			// The list holds open-item IDs as strings; each is loaded as its own record.
			foreach (string id in list)
			{
				BuchungModul.OffenePosten offenerPosten = new BuchungModul.OffenePosten(user, int.Parse(id));
				try
				{
					// Deferred items are never changed. For suppliers only credit notes are
					// changed; for customers only invoices not paid by direct debit.
					if (offenerPosten.Stunden) continue;
					if (offenerPosten.Geschäftspartner.KontoArt == KontoArt.Lieferant && offenerPosten.OffenerPostenTyp != OPTyp.Gutschrift) 
						continue;
					if (offenerPosten.Geschäftspartner.KontoArt == KontoArt.Kunde)	//Rechnungen nur mahnen wenn ZahlArt!Lastschrift
						if (offenerPosten.OffenerPostenTyp != OPTyp.Rechnung || offenerPosten.ZahlungsArt == ZahlungsArt.Lastschrift) continue;
					offenerPosten.QueryEditmode();
					offenerPosten.Mahnen = mahnen;
					offenerPosten.Save();
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
				finally
				{
					// This also runs for skipped items, because continue leaves the try block
					// through finally; a failed save is shown and the loop goes on.
					offenerPosten.LeaveEditmode();
				}
			}
		}
		#endregion

		/// <summary>
		/// Parameters and the dunning print button are handled here; every other button goes to the
		/// base form.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if (e.Button == buParameter)
				MahnParameterDialogStarten();
			else
				if (e.Button == buMaDrucken)
				Drucken();
			else
				base.OnToolbarButtonClick (e);
		}

		/// <summary>
		/// If the user cancels the save question, the selection change is ignored and the mask
		/// keeps the previous partner.
		/// </summary>
		private void ErinnerungListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.ErinnerungListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					// The open-item list is emptied before MahnVorschlagAusgewählt fills it for
					// the newly selected partner.
					ucSuchPanel.ErinnerungOPListView.Items.Clear();
					MahnVorschlagAusgewählt((int)ucSuchPanel.ErinnerungListView.SelectedItems[0].Tag);
				}
				else
					KeinMahnVorschlagAusgewählt();
				UpdateButtons();
			}
		}
		private void VorschlagListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.VorschlagKundenListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					ucSuchPanel.VorschlagOPListView.Items.Clear();
					MahnVorschlagAusgewählt((int)ucSuchPanel.VorschlagKundenListView.SelectedItems[0].Tag);
				}
				else
					KeinMahnVorschlagAusgewählt();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Activating a row starts editing the selected proposal, through the same guards as the
		/// toolbar button.
		/// </summary>
		private void ErinnerungListView_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		private void VorschlagListView_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// The fee is unlocked and interest locked only while an open item is in edit mode;
		/// Gebührengeändert records that this happened.
		/// </summary>
		private void VorschlagListView_GotFocus(object sender, System.EventArgs e)
		{
			// Ab hier ist die OP-Mahngebuehr änderbar
			if ( aktOP != null && aktOP.Editiermodus)
			{
				tbGebührM.Protected = false;
				tbZinsenOP.Protected = true;
				Gebührengeändert = true;
			}
		}

		/// <summary>
		/// Loads the chosen open item; load errors are shown and the previous mask values stay.
		/// </summary>
		private void ErinnerungOPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.ErinnerungOPListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					int opID = (int)ucSuchPanel.ErinnerungOPListView.SelectedItems[0].Tag;
					try
					{
						OPAusgewählt(opID);
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
				}
				else
					KeinOPAusgewählt();
				UpdateButtons();
			}
		}
		private void VorschlagOPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.VorschlagOPListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					int opID = (int)ucSuchPanel.VorschlagOPListView.SelectedItems[0].Tag;
					try
					{
						OPAusgewählt(opID);
					}
					catch (ApplicationException ex)
					{
						ZephirEvents.Notification(ex);
					}
				}
				else
					KeinOPAusgewählt();
				UpdateButtons();
			}
		}

		private void VorschlagOPListView_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Returning to the open-item list reverses the unlock from VorschlagListView_GotFocus.
		/// </summary>
		private void VorschlagOPListView_GotFocus(object sender, System.EventArgs e)
		{
			// Ab hier ist Gebühr-OP nicht mehr änderbar
			if (aktOP != null && aktOP.Editiermodus)
			{
				tbGebührM.Protected = true;
				tbZinsenOP.Protected = false;
			}
		}

		private void ErinnerungOPListView_ItemActivate(object sender, System.EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// Letter selection loads the letter, its partner and its open items; an empty selection
		/// clears the whole form.
		/// </summary>
		private void MahnungListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.GedruckteMahnListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					ucSuchPanel.GedruckteOPListView.Items.Clear();
					MahnungAusgewählt((int)ucSuchPanel.GedruckteMahnListView.SelectedItems[0].Tag);
				}
				else
					KeineMahnungAusgewählt();
				UpdateButtons();
			}
		}
		/// <summary>
		/// No save question is asked here, because a letter's open items are shown read-only and
		/// cannot hold pending edits.
		/// </summary>
		private void MahnungOPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ucSuchPanel.GedruckteOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				int opMahnungID = (int)ucSuchPanel.GedruckteOPListView.SelectedItems[0].Tag;
				try
				{
					opMahnung = new OPMahnung(user, opMahnungID);
					MaskeLadenOPMahnung(opMahnung);
					UpdateButtons();
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}

		}

		/// <summary>
		/// Legal cases are stored letters, so they load through the same path as the printed-letter
		/// list.
		/// </summary>
		private void RechtsfallListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				if (ucSuchPanel.RechtsfallKundenListView.SelectedItems.Count != 0)
				{
					Editiermodus(false);
					ucSuchPanel.RechtsfallOPListView.Items.Clear();
					MahnungAusgewählt((int)ucSuchPanel.RechtsfallKundenListView.SelectedItems[0].Tag);
				}
				else
					KeineMahnungAusgewählt();
				UpdateButtons();
			}
		}
		private void RechtsfallOPListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ucSuchPanel.RechtsfallOPListView.SelectedItems.Count != 0)
			{
				Editiermodus(false);
				int opMahnungID = (int)ucSuchPanel.RechtsfallOPListView.SelectedItems[0].Tag;
				try
				{
					opMahnung = new OPMahnung(user, opMahnungID);
					MaskeLadenOPMahnung(opMahnung);
					UpdateButtons();
				}
				catch (ApplicationException ex)
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// A chosen contact supplies name, address and email; clearing the contact falls back to
		/// the partner's data.
		/// </summary>
		private void ucAnsprechpartner_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (ucAnsprechpartner.Ansprechpartner != null)
			{
				tbKuFirm1.Text = ucAnsprechpartner.Ansprechpartner.FirmBez1 + ' ' + ucAnsprechpartner.Ansprechpartner.FirmBez2;
				ucAnschrift.Anschrift = ucAnsprechpartner.Ansprechpartner.Anschrift;
				LinkEmail.AnspID = ucAnsprechpartner.AnspID;
				tbEmail.Text = ucAnsprechpartner.Ansprechpartner.EMail;
			}
			else
			{
				tbKuFirm1.Text = aktFirma.Firmenname;
				ucAnschrift.Anschrift = aktFirma.Anschrift;
				LinkEmail.AnspID = 0;
				tbEmail.Text = aktFirma.Email;
			}
		}

		/// <summary>
		/// Switching search tabs clears both selections only if the save question passes, and
		/// always reloads the currency labels.
		/// </summary>
		private void SuchPanel_AuswahlGeändert(object sender, System.EventArgs e)
		{
			if (Speicherabfrage())
			{
				KeinMahnVorschlagAusgewählt();
				KeineMahnungAusgewählt();
			}
			tpMahnung.Text = ucSuchPanel.TabControl.SelectedIndex == 0 ? "Zahlungserinnerung" : "Mahnung";
			gbMahnung.Text = ucSuchPanel.TabControl.SelectedIndex == 0 ? "Zahlungserinnerung" : "Mahnung";

			währung = WaehrungModul.GetByID(ucSuchPanel.cobWährung.GetSelectedValueDBKey());
			laWährung1.Text = währung.WKZ;
			laWährung2.Text = währung.WKZ;
			laWährung3.Text = währung.WKZ;
			laWährung4.Text = währung.WKZ;
			laWährung5.Text = währung.WKZ;
			UpdateButtons();
		}

		/// <summary>
		/// Each warning asks for confirmation before an open item is marked for dunning; isLoading
		/// stops the programmatic re-check from asking again.
		/// </summary>
		private void cbMahnenOP_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!isLoading)
			{
				// A customer whose total is positive, a supplier whose total is negative, or a
				// customer item paid by direct debit each needs an explicit Yes.
				if (cbMahnenOP.Checked && aktFirma.OffenePosten > 0 && aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					isLoading = true;
					if (MessageBox.Show(Sprachtools.Translate("Die Gesamtsumme OPs ist positiv\nMöchten Sie trotzdem fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
						cbMahnenOP.Checked = false;
					isLoading = false;
				}
				if (cbMahnenOP.Checked && aktFirma.OffenePosten < 0 && aktFirma.Typ == GeschäftspartnerTyp.Lieferant)
				{
					isLoading = true;
					if (MessageBox.Show(Sprachtools.Translate("Die Gesamtsumme OPs ist negativ.\nMöchten Sie trotzdem fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
						cbMahnenOP.Checked = false;
					isLoading = false;
				}
				if (cbMahnenOP.Checked && aktOP.ZahlungsArt == ZahlungsArt.Lastschrift && aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					isLoading = true;
					if (MessageBox.Show(Sprachtools.Translate("Die Zahlungsart des OPs ist Lastschrift.\nMöchten Sie trotzdem fortfahren?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						cbMahnenOP.Checked = true;
					}
					else
						cbMahnenOP.Checked = false;
					isLoading = false;
				}

			}
			// Dunning and deferral exclude each other, so marking an item for dunning clears its
			// deferral box.
			if (cbMahnenOP.Checked)
				cbStunden.Checked = false;

		}

		/// <summary>
		/// Works only in edit mode. Checking with no items marks all open items for dunning;
		/// unchecking with items removes them all. Both ask first.
		/// </summary>
		private void cbMahnen_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!editiermodus)
				return;
			if (cbMahnen.Checked && !isLoading && tbAnzahlOP.Value == 0)
			{
				isLoading = true;
				string outString;
				if (aktFirma.Typ == GeschäftspartnerTyp.Kunde)
				{
					outString = (aktFirma.OffenePosten > 0) ? "Die Gesamtsumme OPs ist positiv (Gutschrift)\n" : "";
				}
				else
				{
					outString = (aktFirma.OffenePosten < 0) ? "Die Gesamtsumme OPs ist negativ \n" : "";
				}
				outString += "Alle offenen Posten werden in die Mahnung übernommen\nMöchten Sie fortfahren?"; 
				if (MessageBox.Show(outString, Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					cbMahnen.Checked = true;
					// After marking, the totals are recomputed, and the selected item is reloaded
					// from the database to show its new flag.
					SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, false), cbMahnen.Checked);
					UpdateMahnung();
				}
				else
				{
					cbMahnen.Checked = false;
				}
				if (aktOP != null)
				{
					MaskeLadenOP(new BuchungModul.OffenePosten(user, aktOP.ID));
				}
				isLoading = false;
			}
			if (!cbMahnen.Checked && !isLoading && tbAnzahlOP.Value > 0)
			{
				isLoading = true;
				string outString;
				outString = "Alle offenen Posten werden aus der Mahnung gelöscht\nMöchten Sie trotzdem fortfahren?";
				if (MessageBox.Show(outString, Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					cbMahnen.Checked = false;
					SetMahnStatusAlleOP(ucSuchPanel.OPList(aktVorschlag.Firma.ID, true), cbMahnen.Checked);
					UpdateMahnung();
				}
				else
				{
					cbMahnen.Checked = true;
				}
				isLoading = false;
			}



		}

		/// <summary>
		/// Recomputes the proposal from the partner's open-item list and copies the results to the
		/// dunning group without starting change handlers.
		/// </summary>
		private void UpdateMahnung()
		{
			isLoading = true;
			aktVorschlag.MahnungDaten(ucSuchPanel.OPList(aktFirma.ID));
			tbZinsenM.Value = aktVorschlag.ZinsenOPs;
			tbAnzahlOP.Value = aktVorschlag.AnzahlOPs;
			// The sum is shown here with its sign; MaskeLadenVorschlag shows the absolute value.
			tbBetragM.Value = aktVorschlag.BetragOPs;
			tbGebührM.Value = aktVorschlag.Gebühr;
			tbStufeM.Value = aktVorschlag.MahnStufe;
			cbMahnen.Checked = aktVorschlag.Mahnstatus;
			isLoading = false;
		}


		/// <summary>
		/// Turning deferral on clears dunning, shows the stored new due date, unlocks the date and
		/// locks interest and stage; turning it off reverses this.
		/// </summary>
		private void cbStunden_CheckedChanged(object sender, System.EventArgs e)
		{
			if (editiermodus)
			{
				cbMahnenOP.Checked = !cbStunden.Checked ? cbMahnenOP.Checked : false;
				ZephirDate date = aktOP.DatumNeuFällig;
				// A stored minimum date means no deferral date and is shown as empty.
				if (date != null && date.Date == DateTime.MinValue)
					date = null;
				dateStund.ZephirValue = (cbStunden.Checked) ? date : dateZahlung.ZephirValue;
				laStund.Text = cbStunden.Checked ? "Stunden bis" : "Zahlungsziel";
				dateStund.Protected = cbStunden.Checked ? false : true;
				tbZinsenOP.Protected = cbStunden.Checked ? true : false;
				tbStufeOP.Protected = cbStunden.Checked ? true : false;
			}
		}

		/// <summary>
		/// Prints the current partner and then marks the search tabs for reload.
		/// </summary>
		private void miAktKu_Click(object sender, System.EventArgs e)
		{
			DruckenKunde();
			ucSuchPanel.TabLoadedReset();
		}

		private void miAlleKu_Click(object sender, System.EventArgs e)
		{
			DruckenAlle();
		}

		private void miListe_Click(object sender, System.EventArgs e)
		{
			DruckenListe();
		}


		/// <summary>
		/// Rejects a payment target in the past by restoring the stored one, and warns when the
		/// target lies beyond the grace days before the next stage.
		/// </summary>
		private void dateZahlung_Validating(object sender, CancelEventArgs e)
		{
			if (aktVorschlag != null && !isLoading)
			{
				if (dateZahlung.Value < dbConn.GetDate())
				{
					ZephirEvents.Notification(Sprachtools.Translate("Das Zahlungsziel liegt in der Vergangenheit!"));
					dateZahlung.Value = aktVorschlag.DatumZahlungsziel;
					return;
				}
				// Grace days come from the partner, or from the FiBu parameters when the partner
				// value is 0. Example: stage 0, 10 grace days, target 14 days after the letter
				// date, warning "(14) … (10)".
				int tage = (dateZahlung.Value - dateMahnDatum.Value).Days;
				int kulanztage = 0;
				switch (aktVorschlag.MahnStufe)
				{
					case 0:
						kulanztage = aktVorschlag.Firma.MTag1 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe1.Kulanztage : aktVorschlag.Firma.MTag1;
						if (dateZahlung.Value > dateMahnDatum.Value.AddDays(kulanztage) )
							MessageBox.Show(this, Sprachtools.Translate("Die Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung.", tage, kulanztage), Sprachtools.Translate("Achtung"));
						break;
					case 1:
						kulanztage = aktVorschlag.Firma.MTag2 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe2.Kulanztage : aktVorschlag.Firma.MTag2;
						if (dateZahlung.Value > dateMahnDatum.Value.AddDays(kulanztage) )
							MessageBox.Show(this, Sprachtools.Translate("Die Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung.", tage, kulanztage), Sprachtools.Translate("Achtung"));
						break;
					case 2:
						kulanztage = aktVorschlag.Firma.MTag3 == 0 ? FiBuParameter.GetFibuParameter().MahnStufe3.Kulanztage : aktVorschlag.Firma.MTag3;
						if (dateZahlung.Value > dateMahnDatum.Value.AddDays(kulanztage))
							MessageBox.Show(this, Sprachtools.Translate("Die Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung.", tage, kulanztage), Sprachtools.Translate("Achtung"));
						break;
					default:
						kulanztage = aktVorschlag.Firma.MahnRhyt == 0 ? FiBuParameter.GetFibuParameter().MahnRhythmus : aktVorschlag.Firma.MahnRhyt;
						if (dateZahlung.Value > dateMahnDatum.Value.AddDays(kulanztage))
							MessageBox.Show(this, Sprachtools.Translate("Die Zahlungsfrist ({0}) ist größer als Kulanztage ({1}) bis nächster Mahnung.", tage, kulanztage), Sprachtools.Translate("Achtung"));
						break;
				}
			}
		}

		/// <summary>
		/// Unlocks or locks both tab pages, then locks the partner group and every computed field
		/// whatever the mode; only the contact picker follows the mode.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			editiermodus = editable;
			foreach (TabPage tabPage in tcFormular.TabPages)
				SetEditable(tabPage, editable);
			SetEditable(gbKunde, false);
			ucAnsprechpartner.Protected = !editable;
			tbStufeM.Protected = true;
			tbAnzahlOP.Protected = true;
			tbBetragM.Protected = true;
			tbBelegNR.Protected = true;
			tbLtzMahnOP.Protected = true;
			tbBetragOP.Protected = true;
			tbZinsenM.Protected = true;
			dateBeleg.Protected = true;
			dateFällig.Protected = true;
			dateBuchung.Protected = true;
			// The deferral date is editable only in edit mode with deferral checked.
			if (editable)
				dateStund.Protected = !cbStunden.Checked;
		}

		/// <summary>
		/// Releases the setup lock that the constructor took, before the base form finishes
		/// closing.
		/// </summary>
		protected override void OnClosed(EventArgs e) 
		{
			if(aktEinrichtung != null)
				aktEinrichtung.LeaveEditmode();
			base.OnClosed (e);
		}



	}
}
