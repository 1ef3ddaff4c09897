/*
 * Builds the booking form's two tabs, standard and open-item booking, and wires their event
 * handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi;
using Stammdaten;
using BelegeModul;
using FiBuModul;
using WindowsControlLibrary;

namespace BuchungModul
{
	public partial class BuchungFormular : WindowsControlLibrary.ZephirBaseForm
	{
		/// <summary>
		/// Layout stays suspended while controls are configured, then resumes once at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuchungFormular));
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.neueBuchung = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.neueSitzung = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbKontoSoll = new System.Windows.Forms.GroupBox();
			this.tbSoVorjVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbSoVorjSald = new FiBuModul.BetragAnzeigePicker();
			this.tbSoAktJSaldo = new FiBuModul.BetragAnzeigePicker();
			this.tbSoAktJVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbSoAktJHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSoAktJSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSoVorjHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSoVorjSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSoKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnzeigeKontoSoll = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label32 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKontoSollBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbKontoHaben = new System.Windows.Forms.GroupBox();
			this.tbHaAktJSaldo = new FiBuModul.BetragAnzeigePicker();
			this.tbHaAktJVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbHaVorjSaldo = new FiBuModul.BetragAnzeigePicker();
			this.tbHaVorjVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbHaVorjHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbHaVorjSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbHaAktJHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbHaAktJSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbAnzeigeKontoHaben = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKontoHabenBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbHaKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.gbBuchung = new System.Windows.Forms.GroupBox();
			this.ucStSchl1 = new FiBuModul.SteuerschlüsselPicker();
			this.ucKontoHaben = new FiBuModul.KontoPicker();
			this.ucKontoSoll = new FiBuModul.KontoPicker();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label35 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobBuchText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cbPeriodischbuchen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label28 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label27 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobDatevSchlüssel = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBelegNr1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buStBuchen = new System.Windows.Forms.Button();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabStandard = new System.Windows.Forms.TabPage();
			this.gbSitzung1 = new System.Windows.Forms.GroupBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiter = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label51 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSitzung1 = new SitzungPicker();
			this.tabOP = new System.Windows.Forms.TabPage();
			this.gbEingabe = new System.Windows.Forms.GroupBox();
			this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.opSuchPanel = new OffenePostenSuchPanel();
			this.gbOPInfo = new System.Windows.Forms.GroupBox();
			this.label58 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucProforma = new BelegeModul.BelegPicker();
			this.ucStSchl2 = new FiBuModul.SteuerschlüsselPicker();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label56 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateFällig = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label39 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOPBuchen = new System.Windows.Forms.Button();
			this.tbBeleg2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBuText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label41 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBeleg1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label49 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buErweiternOP = new System.Windows.Forms.Button();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.tbRestbetrag = new FiBuModul.BetragAnzeigePicker();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label38 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBeleg = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbZahlungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.ucPersKonto = new FiBuModul.KontoPicker();
			this.ucSachkonto = new SachKontoPicker();
			this.label42 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label43 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSitzung2 = new System.Windows.Forms.GroupBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterOP = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSitzung2 = new SitzungPicker();
			this.gbPersKonto = new System.Windows.Forms.GroupBox();
			this.tbPVortragVorj = new FiBuModul.BetragAnzeigePicker();
			this.tbPSaldoVorj = new FiBuModul.BetragAnzeigePicker();
			this.tbPSaldo = new FiBuModul.BetragAnzeigePicker();
			this.tbPVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbPHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPHabenVorj = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbPSollVorj = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label36 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label37 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label40 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPersKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnzeigePersKonto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label47 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbPersKontoBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label48 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbSachkonto = new System.Windows.Forms.GroupBox();
			this.tbSVortragVorj = new FiBuModul.BetragAnzeigePicker();
			this.tbSSaldoVorj = new FiBuModul.BetragAnzeigePicker();
			this.tbSSaldo = new FiBuModul.BetragAnzeigePicker();
			this.tbSVortrag = new FiBuModul.BetragAnzeigePicker();
			this.tbSHaben = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSSoll = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSHabenVorj = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSSollVorj = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label45 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label46 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label54 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label55 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label57 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSachKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbAnzeigeSachKonto = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label50 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSachKontoBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label52 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buValuta = new System.Windows.Forms.ToolBarButton();
			this.buSitzungEnde = new System.Windows.Forms.ToolBarButton();
			this.buAufteilen = new System.Windows.Forms.ToolBarButton();
			this.buOhneOP = new System.Windows.Forms.ToolBarButton();
			this.buSkonto = new System.Windows.Forms.ToolBarButton();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.gbKontoSoll.SuspendLayout();
			this.gbKontoHaben.SuspendLayout();
			this.gbBuchung.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabStandard.SuspendLayout();
			this.gbSitzung1.SuspendLayout();
			this.tabOP.SuspendLayout();
			this.gbEingabe.SuspendLayout();
			this.gbOPInfo.SuspendLayout();
			this.gbSitzung2.SuspendLayout();
			this.gbPersKonto.SuspendLayout();
			this.gbSachkonto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(224, 664);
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
																					   this.buValuta,
																					   this.buSitzungEnde,
																					   this.buAufteilen,
																					   this.buOhneOP,
																					   this.buSkonto});
			this.toolBar.Size = new System.Drawing.Size(656, 50);
			this.toolBar.TabIndex = 2;
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.Text = "Bearbeiten-F4";
			this.buBearbeiten.ToolTipText = "Bearbeiten der ausgewählten Buchung";
			this.buBearbeiten.Visible = false;
			// 
			// buLöschen
			// 
			this.buLöschen.Text = "Löschen-Entf";
			this.buLöschen.ToolTipText = "Löschen der ausgewählten Buchung";
			this.buLöschen.Visible = false;
			// 
			// buNeu
			// 
			this.buNeu.Text = "Neu-F7";
			this.buNeu.ToolTipText = "Erstellen einer neuen Buchung";
			this.buNeu.Visible = false;
			// 
			// buSpeichern
			// 
			this.buSpeichern.Text = "Speichern-F2";
			this.buSpeichern.ToolTipText = "Speichern der ausgewählten Buchung";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.Text = "Verwerfen-Esc";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(336, 664);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(120, 664);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// neueBuchung
			// 
			this.neueBuchung.Index = -1;
			this.neueBuchung.Text = "";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = -1;
			this.menuItem2.Text = "";
			// 
			// neueSitzung
			// 
			this.neueSitzung.Index = -1;
			this.neueSitzung.Text = "";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = -1;
			this.menuItem1.Text = "";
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
			this.imageList1.Images.SetKeyName(8, "");
			// 
			// gbKontoSoll
			// 
			this.gbKontoSoll.Controls.Add(this.tbSoVorjVortrag);
			this.gbKontoSoll.Controls.Add(this.tbSoVorjSald);
			this.gbKontoSoll.Controls.Add(this.tbSoAktJSaldo);
			this.gbKontoSoll.Controls.Add(this.tbSoAktJVortrag);
			this.gbKontoSoll.Controls.Add(this.tbSoAktJHaben);
			this.gbKontoSoll.Controls.Add(this.tbSoAktJSoll);
			this.gbKontoSoll.Controls.Add(this.tbSoVorjHaben);
			this.gbKontoSoll.Controls.Add(this.tbSoVorjSoll);
			this.gbKontoSoll.Controls.Add(this.tbSoKontoArt);
			this.gbKontoSoll.Controls.Add(this.tbAnzeigeKontoSoll);
			this.gbKontoSoll.Controls.Add(this.label32);
			this.gbKontoSoll.Controls.Add(this.tbKontoSollBezeichnung);
			this.gbKontoSoll.Controls.Add(this.label15);
			this.gbKontoSoll.Controls.Add(this.label14);
			this.gbKontoSoll.Controls.Add(this.label13);
			this.gbKontoSoll.Controls.Add(this.label12);
			this.gbKontoSoll.Controls.Add(this.label10);
			this.gbKontoSoll.Controls.Add(this.label6);
			this.gbKontoSoll.Controls.Add(this.label9);
			this.gbKontoSoll.Location = new System.Drawing.Point(0, 304);
			this.gbKontoSoll.Name = "gbKontoSoll";
			this.gbKontoSoll.Size = new System.Drawing.Size(312, 296);
			this.gbKontoSoll.TabIndex = 2;
			this.gbKontoSoll.TabStop = false;
			this.gbKontoSoll.Text = "Konto Soll";
			// 
			// tbSoVorjVortrag
			// 
			this.tbSoVorjVortrag.Betrag = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbSoVorjVortrag.Location = new System.Drawing.Point(56, 129);
			this.tbSoVorjVortrag.Name = "tbSoVorjVortrag";
			this.tbSoVorjVortrag.Protected = false;
			this.tbSoVorjVortrag.Size = new System.Drawing.Size(120, 26);
			this.tbSoVorjVortrag.TabIndex = 52;
			// 
			// tbSoVorjSald
			// 
			this.tbSoVorjSald.Betrag = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.tbSoVorjSald.Location = new System.Drawing.Point(56, 233);
			this.tbSoVorjSald.Name = "tbSoVorjSald";
			this.tbSoVorjSald.Protected = false;
			this.tbSoVorjSald.Size = new System.Drawing.Size(120, 25);
			this.tbSoVorjSald.TabIndex = 51;
			// 
			// tbSoAktJSaldo
			// 
			this.tbSoAktJSaldo.Betrag = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.tbSoAktJSaldo.Location = new System.Drawing.Point(184, 233);
			this.tbSoAktJSaldo.Name = "tbSoAktJSaldo";
			this.tbSoAktJSaldo.Protected = false;
			this.tbSoAktJSaldo.Size = new System.Drawing.Size(120, 25);
			this.tbSoAktJSaldo.TabIndex = 50;
			// 
			// tbSoAktJVortrag
			// 
			this.tbSoAktJVortrag.Betrag = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbSoAktJVortrag.Location = new System.Drawing.Point(184, 129);
			this.tbSoAktJVortrag.Name = "tbSoAktJVortrag";
			this.tbSoAktJVortrag.Protected = false;
			this.tbSoAktJVortrag.Size = new System.Drawing.Size(120, 26);
			this.tbSoAktJVortrag.TabIndex = 49;
			// 
			// tbSoAktJHaben
			// 
			this.tbSoAktJHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoAktJHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoAktJHaben.Location = new System.Drawing.Point(184, 198);
			this.tbSoAktJHaben.MaxValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   131072});
			this.tbSoAktJHaben.MinValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   -2147352576});
			this.tbSoAktJHaben.Name = "tbSoAktJHaben";
			this.tbSoAktJHaben.Size = new System.Drawing.Size(120, 21);
			this.tbSoAktJHaben.TabIndex = 47;
			this.tbSoAktJHaben.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// tbSoAktJSoll
			// 
			this.tbSoAktJSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoAktJSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoAktJSoll.Location = new System.Drawing.Point(184, 164);
			this.tbSoAktJSoll.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbSoAktJSoll.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbSoAktJSoll.Name = "tbSoAktJSoll";
			this.tbSoAktJSoll.Size = new System.Drawing.Size(120, 21);
			this.tbSoAktJSoll.TabIndex = 46;
			this.tbSoAktJSoll.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbSoVorjHaben
			// 
			this.tbSoVorjHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoVorjHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoVorjHaben.Location = new System.Drawing.Point(56, 198);
			this.tbSoVorjHaben.MaxValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   131072});
			this.tbSoVorjHaben.MinValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   -2147352576});
			this.tbSoVorjHaben.Name = "tbSoVorjHaben";
			this.tbSoVorjHaben.Size = new System.Drawing.Size(120, 21);
			this.tbSoVorjHaben.TabIndex = 43;
			this.tbSoVorjHaben.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// tbSoVorjSoll
			// 
			this.tbSoVorjSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoVorjSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoVorjSoll.Location = new System.Drawing.Point(56, 164);
			this.tbSoVorjSoll.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbSoVorjSoll.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbSoVorjSoll.Name = "tbSoVorjSoll";
			this.tbSoVorjSoll.Size = new System.Drawing.Size(120, 21);
			this.tbSoVorjSoll.TabIndex = 42;
			this.tbSoVorjSoll.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbSoKontoArt
			// 
			this.tbSoKontoArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbSoKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSoKontoArt.Location = new System.Drawing.Point(56, 26);
			this.tbSoKontoArt.Name = "tbSoKontoArt";
			this.tbSoKontoArt.Size = new System.Drawing.Size(21, 21);
			this.tbSoKontoArt.TabIndex = 24;
			// 
			// tbAnzeigeKontoSoll
			// 
			this.tbAnzeigeKontoSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzeigeKontoSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzeigeKontoSoll.Location = new System.Drawing.Point(80, 26);
			this.tbAnzeigeKontoSoll.Name = "tbAnzeigeKontoSoll";
			this.tbAnzeigeKontoSoll.Size = new System.Drawing.Size(80, 21);
			this.tbAnzeigeKontoSoll.TabIndex = 23;
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(10, 26);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(72, 21);
			this.label32.TabIndex = 22;
			this.label32.Text = "Nr.";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKontoSollBezeichnung
			// 
			this.tbKontoSollBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbKontoSollBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKontoSollBezeichnung.Location = new System.Drawing.Point(56, 60);
			this.tbKontoSollBezeichnung.Name = "tbKontoSollBezeichnung";
			this.tbKontoSollBezeichnung.Size = new System.Drawing.Size(248, 21);
			this.tbKontoSollBezeichnung.TabIndex = 17;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(10, 233);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 21);
			this.label15.TabIndex = 8;
			this.label15.Text = "Saldo";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(10, 198);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(72, 22);
			this.label14.TabIndex = 7;
			this.label14.Text = "Haben";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(10, 164);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(72, 21);
			this.label13.TabIndex = 6;
			this.label13.Text = "Soll";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(10, 129);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 22);
			this.label12.TabIndex = 5;
			this.label12.Text = "Vortrag";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(192, 103);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(115, 22);
			this.label10.TabIndex = 4;
			this.label10.Text = "aktuelles Jahr";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 60);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 22);
			this.label6.TabIndex = 1;
			this.label6.Text = "Name";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(72, 103);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(72, 22);
			this.label9.TabIndex = 3;
			this.label9.Text = "Vorjahr";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbKontoHaben
			// 
			this.gbKontoHaben.Controls.Add(this.tbHaAktJSaldo);
			this.gbKontoHaben.Controls.Add(this.tbHaAktJVortrag);
			this.gbKontoHaben.Controls.Add(this.tbHaVorjSaldo);
			this.gbKontoHaben.Controls.Add(this.tbHaVorjVortrag);
			this.gbKontoHaben.Controls.Add(this.tbHaVorjHaben);
			this.gbKontoHaben.Controls.Add(this.tbHaVorjSoll);
			this.gbKontoHaben.Controls.Add(this.tbHaAktJHaben);
			this.gbKontoHaben.Controls.Add(this.tbHaAktJSoll);
			this.gbKontoHaben.Controls.Add(this.tbAnzeigeKontoHaben);
			this.gbKontoHaben.Controls.Add(this.label33);
			this.gbKontoHaben.Controls.Add(this.tbKontoHabenBezeichnung);
			this.gbKontoHaben.Controls.Add(this.label19);
			this.gbKontoHaben.Controls.Add(this.label18);
			this.gbKontoHaben.Controls.Add(this.label17);
			this.gbKontoHaben.Controls.Add(this.label16);
			this.gbKontoHaben.Controls.Add(this.label20);
			this.gbKontoHaben.Controls.Add(this.label21);
			this.gbKontoHaben.Controls.Add(this.label31);
			this.gbKontoHaben.Controls.Add(this.tbHaKontoArt);
			this.gbKontoHaben.Location = new System.Drawing.Point(320, 304);
			this.gbKontoHaben.Name = "gbKontoHaben";
			this.gbKontoHaben.Size = new System.Drawing.Size(312, 296);
			this.gbKontoHaben.TabIndex = 3;
			this.gbKontoHaben.TabStop = false;
			this.gbKontoHaben.Text = "Konto Haben";
			// 
			// tbHaAktJSaldo
			// 
			this.tbHaAktJSaldo.Betrag = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.tbHaAktJSaldo.Location = new System.Drawing.Point(184, 233);
			this.tbHaAktJSaldo.Name = "tbHaAktJSaldo";
			this.tbHaAktJSaldo.Protected = false;
			this.tbHaAktJSaldo.Size = new System.Drawing.Size(120, 25);
			this.tbHaAktJSaldo.TabIndex = 44;
			// 
			// tbHaAktJVortrag
			// 
			this.tbHaAktJVortrag.Betrag = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbHaAktJVortrag.Location = new System.Drawing.Point(184, 129);
			this.tbHaAktJVortrag.Name = "tbHaAktJVortrag";
			this.tbHaAktJVortrag.Protected = false;
			this.tbHaAktJVortrag.Size = new System.Drawing.Size(120, 26);
			this.tbHaAktJVortrag.TabIndex = 43;
			// 
			// tbHaVorjSaldo
			// 
			this.tbHaVorjSaldo.Betrag = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			this.tbHaVorjSaldo.Location = new System.Drawing.Point(56, 233);
			this.tbHaVorjSaldo.Name = "tbHaVorjSaldo";
			this.tbHaVorjSaldo.Protected = false;
			this.tbHaVorjSaldo.Size = new System.Drawing.Size(120, 25);
			this.tbHaVorjSaldo.TabIndex = 42;
			// 
			// tbHaVorjVortrag
			// 
			this.tbHaVorjVortrag.Betrag = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbHaVorjVortrag.Location = new System.Drawing.Point(56, 129);
			this.tbHaVorjVortrag.Name = "tbHaVorjVortrag";
			this.tbHaVorjVortrag.Protected = false;
			this.tbHaVorjVortrag.Size = new System.Drawing.Size(120, 26);
			this.tbHaVorjVortrag.TabIndex = 41;
			// 
			// tbHaVorjHaben
			// 
			this.tbHaVorjHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbHaVorjHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHaVorjHaben.Location = new System.Drawing.Point(56, 198);
			this.tbHaVorjHaben.MaxValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   131072});
			this.tbHaVorjHaben.MinValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   -2147352576});
			this.tbHaVorjHaben.Name = "tbHaVorjHaben";
			this.tbHaVorjHaben.Size = new System.Drawing.Size(120, 21);
			this.tbHaVorjHaben.TabIndex = 39;
			this.tbHaVorjHaben.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// tbHaVorjSoll
			// 
			this.tbHaVorjSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbHaVorjSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHaVorjSoll.Location = new System.Drawing.Point(56, 164);
			this.tbHaVorjSoll.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbHaVorjSoll.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbHaVorjSoll.Name = "tbHaVorjSoll";
			this.tbHaVorjSoll.Size = new System.Drawing.Size(120, 21);
			this.tbHaVorjSoll.TabIndex = 38;
			this.tbHaVorjSoll.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbHaAktJHaben
			// 
			this.tbHaAktJHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbHaAktJHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHaAktJHaben.Location = new System.Drawing.Point(184, 198);
			this.tbHaAktJHaben.MaxValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   131072});
			this.tbHaAktJHaben.MinValue = new System.Decimal(new int[] {
																		   276447231,
																		   23283,
																		   0,
																		   -2147352576});
			this.tbHaAktJHaben.Name = "tbHaAktJHaben";
			this.tbHaAktJHaben.Size = new System.Drawing.Size(120, 21);
			this.tbHaAktJHaben.TabIndex = 35;
			this.tbHaAktJHaben.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			// 
			// tbHaAktJSoll
			// 
			this.tbHaAktJSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbHaAktJSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHaAktJSoll.Location = new System.Drawing.Point(184, 164);
			this.tbHaAktJSoll.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbHaAktJSoll.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbHaAktJSoll.Name = "tbHaAktJSoll";
			this.tbHaAktJSoll.Size = new System.Drawing.Size(120, 21);
			this.tbHaAktJSoll.TabIndex = 34;
			this.tbHaAktJSoll.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbAnzeigeKontoHaben
			// 
			this.tbAnzeigeKontoHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzeigeKontoHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzeigeKontoHaben.Location = new System.Drawing.Point(80, 26);
			this.tbAnzeigeKontoHaben.Name = "tbAnzeigeKontoHaben";
			this.tbAnzeigeKontoHaben.Size = new System.Drawing.Size(80, 21);
			this.tbAnzeigeKontoHaben.TabIndex = 32;
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(8, 26);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(48, 21);
			this.label33.TabIndex = 31;
			this.label33.Text = "Nr.";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKontoHabenBezeichnung
			// 
			this.tbKontoHabenBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbKontoHabenBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKontoHabenBezeichnung.Location = new System.Drawing.Point(56, 60);
			this.tbKontoHabenBezeichnung.Name = "tbKontoHabenBezeichnung";
			this.tbKontoHabenBezeichnung.Size = new System.Drawing.Size(248, 21);
			this.tbKontoHabenBezeichnung.TabIndex = 27;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 129);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(72, 22);
			this.label19.TabIndex = 9;
			this.label19.Text = "Vortrag";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 164);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(72, 21);
			this.label18.TabIndex = 10;
			this.label18.Text = "Soll";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 198);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(72, 22);
			this.label17.TabIndex = 11;
			this.label17.Text = "Haben";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 233);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(72, 21);
			this.label16.TabIndex = 12;
			this.label16.Text = "Saldo";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(192, 103);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(105, 22);
			this.label20.TabIndex = 18;
			this.label20.Text = "aktuelles Jahr";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(72, 104);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(72, 22);
			this.label21.TabIndex = 17;
			this.label21.Text = "Vorjahr";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 60);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(48, 22);
			this.label31.TabIndex = 22;
			this.label31.Text = "Name";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbHaKontoArt
			// 
			this.tbHaKontoArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbHaKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbHaKontoArt.Location = new System.Drawing.Point(56, 26);
			this.tbHaKontoArt.Name = "tbHaKontoArt";
			this.tbHaKontoArt.Size = new System.Drawing.Size(21, 21);
			this.tbHaKontoArt.TabIndex = 25;
			// 
			// gbBuchung
			// 
			this.gbBuchung.Controls.Add(this.ucStSchl1);
			this.gbBuchung.Controls.Add(this.ucKontoHaben);
			this.gbBuchung.Controls.Add(this.ucKontoSoll);
			this.gbBuchung.Controls.Add(this.label11);
			this.gbBuchung.Controls.Add(this.tbBelegdatum);
			this.gbBuchung.Controls.Add(this.label35);
			this.gbBuchung.Controls.Add(this.tbBetrag);
			this.gbBuchung.Controls.Add(this.tbSteuer);
			this.gbBuchung.Controls.Add(this.cobBuchText);
			this.gbBuchung.Controls.Add(this.label29);
			this.gbBuchung.Controls.Add(this.cbPeriodischbuchen);
			this.gbBuchung.Controls.Add(this.label28);
			this.gbBuchung.Controls.Add(this.label27);
			this.gbBuchung.Controls.Add(this.cobDatevSchlüssel);
			this.gbBuchung.Controls.Add(this.label26);
			this.gbBuchung.Controls.Add(this.label25);
			this.gbBuchung.Controls.Add(this.tbBelegNr2);
			this.gbBuchung.Controls.Add(this.tbBelegNr1);
			this.gbBuchung.Controls.Add(this.label24);
			this.gbBuchung.Controls.Add(this.label23);
			this.gbBuchung.Controls.Add(this.label22);
			this.gbBuchung.Controls.Add(this.buStBuchen);
			this.gbBuchung.Location = new System.Drawing.Point(0, 80);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(632, 224);
			this.gbBuchung.TabIndex = 1;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchungseingabe";
			// 
			// ucStSchl1
			// 
			this.ucStSchl1.Location = new System.Drawing.Point(88, 160);
			this.ucStSchl1.Name = "ucStSchl1";
			this.ucStSchl1.NullZulässig = false;
			this.ucStSchl1.Size = new System.Drawing.Size(96, 23);
			this.ucStSchl1.TabIndex = 6;
			this.ucStSchl1.Validating += new System.ComponentModel.CancelEventHandler(this.ucStSchl1_Validating);
			// 
			// ucKontoHaben
			// 
			this.ucKontoHaben.BezeichnungVisible = false;
			this.ucKontoHaben.Konto = null;
			this.ucKontoHaben.Location = new System.Drawing.Point(368, 56);
			this.ucKontoHaben.Name = "ucKontoHaben";
			this.ucKontoHaben.ShowComboBox = true;
			this.ucKontoHaben.Sichtbar = true;
			this.ucKontoHaben.Size = new System.Drawing.Size(120, 24);
			this.ucKontoHaben.TabIndex = 2;
			this.ucKontoHaben.TabStop = false;
			this.ucKontoHaben.user = null;
			// 
			// ucKontoSoll
			// 
			this.ucKontoSoll.BezeichnungVisible = false;
			this.ucKontoSoll.Konto = null;
			this.ucKontoSoll.Location = new System.Drawing.Point(88, 56);
			this.ucKontoSoll.Name = "ucKontoSoll";
			this.ucKontoSoll.ShowComboBox = true;
			this.ucKontoSoll.Sichtbar = true;
			this.ucKontoSoll.Size = new System.Drawing.Size(120, 24);
			this.ucKontoSoll.TabIndex = 1;
			this.ucKontoSoll.TabStop = false;
			this.ucKontoSoll.user = null;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 21);
			this.label11.TabIndex = 20;
			this.label11.Text = "Konto Soll";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegdatum
			// 
			this.tbBelegdatum.BackColor = System.Drawing.SystemColors.Control;
			this.tbBelegdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.tbBelegdatum.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegdatum.Location = new System.Drawing.Point(88, 24);
			this.tbBelegdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.tbBelegdatum.Name = "tbBelegdatum";
			this.tbBelegdatum.Size = new System.Drawing.Size(106, 22);
			this.tbBelegdatum.TabIndex = 0;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(8, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(86, 22);
			this.label35.TabIndex = 20;
			this.label35.Text = "Belegdatum";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBetrag
			// 
			this.tbBetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetrag.Location = new System.Drawing.Point(368, 160);
			this.tbBetrag.MaxValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  131072});
			this.tbBetrag.MinValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  -2147352576});
			this.tbBetrag.Name = "tbBetrag";
			this.tbBetrag.Size = new System.Drawing.Size(152, 21);
			this.tbBetrag.TabIndex = 8;
			this.tbBetrag.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.tbBetrag.Validated += new System.EventHandler(this.tbBetrag_Validated);
			// 
			// tbSteuer
			// 
			this.tbSteuer.BackColor = System.Drawing.Color.Beige;
			this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuer.Location = new System.Drawing.Point(368, 192);
			this.tbSteuer.MaxValue = new System.Decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  0});
			this.tbSteuer.MinValue = new System.Decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  -2147483648});
			this.tbSteuer.Name = "tbSteuer";
			this.tbSteuer.Protected = true;
			this.tbSteuer.ReadOnly = true;
			this.tbSteuer.Size = new System.Drawing.Size(152, 21);
			this.tbSteuer.TabIndex = 23;
			this.tbSteuer.TabStop = false;
			this.tbSteuer.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// cobBuchText
			// 
			this.cobBuchText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuchText.IsReadOnly = false;
			this.cobBuchText.Location = new System.Drawing.Point(88, 128);
			this.cobBuchText.MaxLength = 40;
			this.cobBuchText.Name = "cobBuchText";
			this.cobBuchText.Size = new System.Drawing.Size(283, 23);
			this.cobBuchText.Sorted = true;
			this.cobBuchText.TabIndex = 5;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 128);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(72, 21);
			this.label29.TabIndex = 17;
			this.label29.Text = "BuchText";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPeriodischbuchen
			// 
			this.cbPeriodischbuchen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbPeriodischbuchen.Location = new System.Drawing.Point(8, 192);
			this.cbPeriodischbuchen.Name = "cbPeriodischbuchen";
			this.cbPeriodischbuchen.Size = new System.Drawing.Size(238, 21);
			this.cbPeriodischbuchen.TabIndex = 10;
			this.cbPeriodischbuchen.TabStop = false;
			this.cbPeriodischbuchen.Text = "Buchungsbetrag periodisch buchen";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(288, 192);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(72, 21);
			this.label28.TabIndex = 22;
			this.label28.Text = "Steuer";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(288, 160);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(72, 22);
			this.label27.TabIndex = 21;
			this.label27.Text = "Betrag";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobDatevSchlüssel
			// 
			this.cobDatevSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.cobDatevSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobDatevSchlüssel.IsReadOnly = false;
			this.cobDatevSchlüssel.Location = new System.Drawing.Point(224, 160);
			this.cobDatevSchlüssel.Name = "cobDatevSchlüssel";
			this.cobDatevSchlüssel.Size = new System.Drawing.Size(48, 23);
			this.cobDatevSchlüssel.Sorted = true;
			this.cobDatevSchlüssel.TabIndex = 7;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(184, 160);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(56, 22);
			this.label26.TabIndex = 20;
			this.label26.Text = "DATEV";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 160);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(86, 22);
			this.label25.TabIndex = 18;
			this.label25.Text = "St.Schlüssel";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr2
			// 
			this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr2.Location = new System.Drawing.Point(368, 96);
			this.tbBelegNr2.Name = "tbBelegNr2";
			this.tbBelegNr2.Size = new System.Drawing.Size(152, 21);
			this.tbBelegNr2.TabIndex = 4;
			// 
			// tbBelegNr1
			// 
			this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr1.Location = new System.Drawing.Point(88, 96);
			this.tbBelegNr1.Name = "tbBelegNr1";
			this.tbBelegNr1.Size = new System.Drawing.Size(183, 21);
			this.tbBelegNr1.TabIndex = 3;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(288, 96);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(72, 22);
			this.label24.TabIndex = 16;
			this.label24.Text = "Belegnr. 2";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 96);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(76, 22);
			this.label23.TabIndex = 22;
			this.label23.Text = "Belegnr. 1";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(288, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(72, 21);
			this.label22.TabIndex = 24;
			this.label22.Text = "Haben";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buStBuchen
			// 
			this.buStBuchen.Location = new System.Drawing.Point(544, 192);
			this.buStBuchen.Name = "buStBuchen";
			this.buStBuchen.Size = new System.Drawing.Size(64, 21);
			this.buStBuchen.TabIndex = 9;
			this.buStBuchen.Text = "Buchen";
			this.buStBuchen.Click += new System.EventHandler(this.buBuchenDialog_Click);
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("7dc45933-7912-45e7-9e98-fd4009db7f31");
			this.tcFormular.Controls.Add(this.tabStandard);
			this.tcFormular.Controls.Add(this.tabOP);
			this.tcFormular.Location = new System.Drawing.Point(8, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(640, 628);
			this.tcFormular.TabIndex = 0;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			// 
			// tabStandard
			// 
			this.tabStandard.Controls.Add(this.gbSitzung1);
			this.tabStandard.Controls.Add(this.gbKontoSoll);
			this.tabStandard.Controls.Add(this.gbKontoHaben);
			this.tabStandard.Controls.Add(this.gbBuchung);
			this.tabStandard.Location = new System.Drawing.Point(4, 24);
			this.tabStandard.Name = "tabStandard";
			this.tabStandard.Size = new System.Drawing.Size(632, 600);
			this.tabStandard.TabIndex = 0;
			this.tabStandard.Text = "F10 - Standardbuchung";
			// 
			// gbSitzung1
			// 
			this.gbSitzung1.Controls.Add(this.label8);
			this.gbSitzung1.Controls.Add(this.tbBearbeiter);
			this.gbSitzung1.Controls.Add(this.label51);
			this.gbSitzung1.Controls.Add(this.ucSitzung1);
			this.gbSitzung1.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung1.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung1.Name = "gbSitzung1";
			this.gbSitzung1.Size = new System.Drawing.Size(632, 80);
			this.gbSitzung1.TabIndex = 0;
			this.gbSitzung1.TabStop = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(72, 22);
			this.label8.TabIndex = 50;
			this.label8.Text = "Sitzung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiter
			// 
			this.tbBearbeiter.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiter.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiter.Location = new System.Drawing.Point(88, 48);
			this.tbBearbeiter.Name = "tbBearbeiter";
			this.tbBearbeiter.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiter.TabIndex = 35;
			// 
			// label51
			// 
			this.label51.Location = new System.Drawing.Point(8, 48);
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size(72, 21);
			this.label51.TabIndex = 36;
			this.label51.Text = "Bearbeiter";
			this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSitzung1
			// 
			this.ucSitzung1.BezeichnungVisible = false;
			this.ucSitzung1.Location = new System.Drawing.Point(88, 16);
			this.ucSitzung1.Name = "ucSitzung1";
			this.ucSitzung1.Sitzung = null;
			this.ucSitzung1.SitzungID = -1;
			this.ucSitzung1.Size = new System.Drawing.Size(520, 24);
			this.ucSitzung1.TabIndex = 0;
			this.ucSitzung1.Validated += new System.EventHandler(this.ucSitzung1_Validated);
			// 
			// tabOP
			// 
			this.tabOP.Controls.Add(this.gbEingabe);
			this.tabOP.Controls.Add(this.gbSitzung2);
			this.tabOP.Controls.Add(this.gbPersKonto);
			this.tabOP.Controls.Add(this.gbSachkonto);
			this.tabOP.Location = new System.Drawing.Point(4, 24);
			this.tabOP.Name = "tabOP";
			this.tabOP.Size = new System.Drawing.Size(632, 600);
			this.tabOP.TabIndex = 1;
			this.tabOP.Text = "OP-Buchung";
			// 
			// gbEingabe
			// 
			this.gbEingabe.Controls.Add(this.cobZahlungsart);
			this.gbEingabe.Controls.Add(this.opSuchPanel);
			this.gbEingabe.Controls.Add(this.gbOPInfo);
			this.gbEingabe.Controls.Add(this.buErweiternOP);
			this.gbEingabe.Controls.Add(this.tbRestbetrag);
			this.gbEingabe.Controls.Add(this.label30);
			this.gbEingabe.Controls.Add(this.label38);
			this.gbEingabe.Controls.Add(this.dateBeleg);
			this.gbEingabe.Controls.Add(this.tbZahlungsbetrag);
			this.gbEingabe.Controls.Add(this.ucPersKonto);
			this.gbEingabe.Controls.Add(this.ucSachkonto);
			this.gbEingabe.Controls.Add(this.label42);
			this.gbEingabe.Controls.Add(this.label43);
			this.gbEingabe.Controls.Add(this.label44);
			this.gbEingabe.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbEingabe.Location = new System.Drawing.Point(0, 80);
			this.gbEingabe.Name = "gbEingabe";
			this.gbEingabe.Size = new System.Drawing.Size(632, 328);
			this.gbEingabe.TabIndex = 1;
			this.gbEingabe.TabStop = false;
			this.gbEingabe.Text = "Buchung";
			// 
			// cobZahlungsart
			// 
			this.cobZahlungsart.BackColor = System.Drawing.SystemColors.Window;
			this.cobZahlungsart.ContextMenu = this.contextMenu1;
			this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZahlungsart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobZahlungsart.Location = new System.Drawing.Point(88, 56);
			this.cobZahlungsart.Name = "cobZahlungsart";
			this.cobZahlungsart.Size = new System.Drawing.Size(32, 23);
			this.cobZahlungsart.TabIndex = 3;
			this.cobZahlungsart.SelectedIndexChanged += new System.EventHandler(this.cobZahlungsart_SelectedIndexChanged);
			// 
			// opSuchPanel
			// 
			this.opSuchPanel.AutoScroll = true;
			this.opSuchPanel.DisplayMax = 5000;
			this.opSuchPanel.Konto = null;
			this.opSuchPanel.Location = new System.Drawing.Point(0, 88);
			this.opSuchPanel.Name = "opSuchPanel";
			this.opSuchPanel.Size = new System.Drawing.Size(632, 240);
			this.opSuchPanel.TabIndex = 0;
			// 
			// gbOPInfo
			// 
			this.gbOPInfo.Controls.Add(this.label58);
			this.gbOPInfo.Controls.Add(this.ucProforma);
			this.gbOPInfo.Controls.Add(this.ucStSchl2);
			this.gbOPInfo.Controls.Add(this.label4);
			this.gbOPInfo.Controls.Add(this.label56);
			this.gbOPInfo.Controls.Add(this.dateFällig);
			this.gbOPInfo.Controls.Add(this.tbSkonto);
			this.gbOPInfo.Controls.Add(this.label39);
			this.gbOPInfo.Controls.Add(this.buOPBuchen);
			this.gbOPInfo.Controls.Add(this.tbBeleg2);
			this.gbOPInfo.Controls.Add(this.label5);
			this.gbOPInfo.Controls.Add(this.cobBuText);
			this.gbOPInfo.Controls.Add(this.label41);
			this.gbOPInfo.Controls.Add(this.tbBeleg1);
			this.gbOPInfo.Controls.Add(this.label49);
			this.gbOPInfo.Location = new System.Drawing.Point(0, 184);
			this.gbOPInfo.Name = "gbOPInfo";
			this.gbOPInfo.Size = new System.Drawing.Size(632, 144);
			this.gbOPInfo.TabIndex = 7;
			this.gbOPInfo.TabStop = false;
			// 
			// label58
			// 
			this.label58.Location = new System.Drawing.Point(296, 16);
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size(112, 21);
			this.label58.TabIndex = 119;
			this.label58.Text = "Proformarechnung";
			this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucProforma
			// 
			this.ucProforma.Beleg = null;
			this.ucProforma.BelegTyp = BelegeModul.BelegTyp.Eingangsrechnung;
			this.ucProforma.BezeichnungVisible = false;
			this.ucProforma.Location = new System.Drawing.Point(408, 16);
			this.ucProforma.Name = "ucProforma";
			this.ucProforma.Size = new System.Drawing.Size(88, 21);
			this.ucProforma.TabIndex = 1;
			this.ucProforma.AuswahlGeändert += new System.EventHandler(this.ProformaAusgewählt);
			// 
			// ucStSchl2
			// 
			this.ucStSchl2.Location = new System.Drawing.Point(408, 48);
			this.ucStSchl2.Name = "ucStSchl2";
			this.ucStSchl2.NullZulässig = false;
			this.ucStSchl2.Size = new System.Drawing.Size(88, 24);
			this.ucStSchl2.TabIndex = 3;
			this.ucStSchl2.Validating += new System.ComponentModel.CancelEventHandler(this.ucStSchl2_Validating);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(296, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(86, 22);
			this.label4.TabIndex = 111;
			this.label4.Text = "St.Schlüssel";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label56
			// 
			this.label56.Location = new System.Drawing.Point(296, 80);
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size(72, 21);
			this.label56.TabIndex = 110;
			this.label56.Text = "Fällig am";
			this.label56.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateFällig
			// 
			this.dateFällig.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateFällig.Location = new System.Drawing.Point(408, 80);
			this.dateFällig.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFällig.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFällig.Name = "dateFällig";
			this.dateFällig.Size = new System.Drawing.Size(88, 21);
			this.dateFällig.TabIndex = 5;
			// 
			// tbSkonto
			// 
			this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto.Location = new System.Drawing.Point(88, 17);
			this.tbSkonto.MaxValue = new System.Decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  0});
			this.tbSkonto.MinValue = new System.Decimal(new int[] {
																	  -727379969,
																	  232,
																	  0,
																	  -2147483648});
			this.tbSkonto.Name = "tbSkonto";
			this.tbSkonto.Size = new System.Drawing.Size(88, 21);
			this.tbSkonto.TabIndex = 0;
			this.tbSkonto.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			this.tbSkonto.Validating += new System.ComponentModel.CancelEventHandler(this.tbSkonto_Validating);
			// 
			// label39
			// 
			this.label39.Location = new System.Drawing.Point(8, 16);
			this.label39.Name = "label39";
			this.label39.Size = new System.Drawing.Size(67, 21);
			this.label39.TabIndex = 106;
			this.label39.Text = "Skonto";
			this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOPBuchen
			// 
			this.buOPBuchen.Location = new System.Drawing.Point(560, 112);
			this.buOPBuchen.Name = "buOPBuchen";
			this.buOPBuchen.Size = new System.Drawing.Size(64, 21);
			this.buOPBuchen.TabIndex = 7;
			this.buOPBuchen.Text = "Buchen";
			this.buOPBuchen.Click += new System.EventHandler(this.buOPBuchen_Click);
			// 
			// tbBeleg2
			// 
			this.tbBeleg2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeleg2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeleg2.Location = new System.Drawing.Point(88, 80);
			this.tbBeleg2.Name = "tbBeleg2";
			this.tbBeleg2.Size = new System.Drawing.Size(168, 21);
			this.tbBeleg2.TabIndex = 4;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 80);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(77, 21);
			this.label5.TabIndex = 96;
			this.label5.Text = "Belegnr. 2";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBuText
			// 
			this.cobBuText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuText.IsReadOnly = false;
			this.cobBuText.Location = new System.Drawing.Point(88, 112);
			this.cobBuText.Name = "cobBuText";
			this.cobBuText.Size = new System.Drawing.Size(283, 23);
			this.cobBuText.Sorted = true;
			this.cobBuText.TabIndex = 6;
			// 
			// label41
			// 
			this.label41.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label41.Location = new System.Drawing.Point(8, 112);
			this.label41.Name = "label41";
			this.label41.Size = new System.Drawing.Size(72, 21);
			this.label41.TabIndex = 94;
			this.label41.Text = "BuchText";
			this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBeleg1
			// 
			this.tbBeleg1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBeleg1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBeleg1.Location = new System.Drawing.Point(88, 48);
			this.tbBeleg1.Name = "tbBeleg1";
			this.tbBeleg1.Size = new System.Drawing.Size(168, 21);
			this.tbBeleg1.TabIndex = 2;
			// 
			// label49
			// 
			this.label49.Location = new System.Drawing.Point(8, 48);
			this.label49.Name = "label49";
			this.label49.Size = new System.Drawing.Size(77, 22);
			this.label49.TabIndex = 92;
			this.label49.Text = "Belegnr. 1";
			this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buErweiternOP
			// 
			this.buErweiternOP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buErweiternOP.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buErweiternOP.ImageIndex = 0;
			this.buErweiternOP.ImageList = this.imageList2;
			this.buErweiternOP.Location = new System.Drawing.Point(536, 60);
			this.buErweiternOP.Name = "buErweiternOP";
			this.buErweiternOP.Size = new System.Drawing.Size(88, 23);
			this.buErweiternOP.TabIndex = 5;
			this.buErweiternOP.Text = "Details";
			this.buErweiternOP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buErweiternOP.Click += new System.EventHandler(this.buErweiternOP_Click);
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "");
			this.imageList2.Images.SetKeyName(1, "");
			// 
			// tbRestbetrag
			// 
			this.tbRestbetrag.Betrag = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.tbRestbetrag.Location = new System.Drawing.Point(344, 56);
			this.tbRestbetrag.Name = "tbRestbetrag";
			this.tbRestbetrag.Protected = false;
			this.tbRestbetrag.Size = new System.Drawing.Size(153, 24);
			this.tbRestbetrag.TabIndex = 48;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(264, 56);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(77, 17);
			this.label30.TabIndex = 47;
			this.label30.Text = "Restbetrag";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label38
			// 
			this.label38.Location = new System.Drawing.Point(456, 24);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(72, 21);
			this.label38.TabIndex = 45;
			this.label38.Text = "Belegdatum";
			this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBeleg
			// 
			this.dateBeleg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateBeleg.Location = new System.Drawing.Point(536, 24);
			this.dateBeleg.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBeleg.Name = "dateBeleg";
			this.dateBeleg.Size = new System.Drawing.Size(88, 21);
			this.dateBeleg.TabIndex = 2;
			this.dateBeleg.Validated += new System.EventHandler(this.dateBeleg_Validated);
			// 
			// tbZahlungsbetrag
			// 
			this.tbZahlungsbetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlungsbetrag.Location = new System.Drawing.Point(120, 56);
			this.tbZahlungsbetrag.MaxValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  0});
			this.tbZahlungsbetrag.MinValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  -2147483648});
			this.tbZahlungsbetrag.Name = "tbZahlungsbetrag";
			this.tbZahlungsbetrag.Size = new System.Drawing.Size(135, 21);
			this.tbZahlungsbetrag.TabIndex = 4;
			this.tbZahlungsbetrag.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.tbZahlungsbetrag.Enter += new System.EventHandler(this.tbZahlungsbetrag_Enter);
			// 
			// ucPersKonto
			// 
			this.ucPersKonto.BezeichnungVisible = false;
			this.ucPersKonto.Konto = null;
			this.ucPersKonto.Location = new System.Drawing.Point(88, 24);
			this.ucPersKonto.Name = "ucPersKonto";
			this.ucPersKonto.ShowComboBox = true;
			this.ucPersKonto.Sichtbar = true;
			this.ucPersKonto.Size = new System.Drawing.Size(120, 24);
			this.ucPersKonto.TabIndex = 0;
			this.ucPersKonto.TabStop = false;
			this.ucPersKonto.user = null;
			// 
			// ucSachkonto
			// 
			this.ucSachkonto.Funktion = null;
			this.ucSachkonto.Konto = null;
			this.ucSachkonto.KontoID = -1;
			this.ucSachkonto.Location = new System.Drawing.Point(344, 24);
			this.ucSachkonto.Name = "ucSachkonto";
			this.ucSachkonto.Size = new System.Drawing.Size(88, 21);
			this.ucSachkonto.TabIndex = 1;
			this.ucSachkonto.TextBoxVisible = false;
			// 
			// label42
			// 
			this.label42.Location = new System.Drawing.Point(8, 56);
			this.label42.Name = "label42";
			this.label42.Size = new System.Drawing.Size(72, 22);
			this.label42.TabIndex = 27;
			this.label42.Text = "Betrag";
			this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label43
			// 
			this.label43.Location = new System.Drawing.Point(264, 24);
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size(77, 21);
			this.label43.TabIndex = 23;
			this.label43.Text = "Sachkonto";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label44
			// 
			this.label44.Location = new System.Drawing.Point(10, 24);
			this.label44.Name = "label44";
			this.label44.Size = new System.Drawing.Size(96, 21);
			this.label44.TabIndex = 21;
			this.label44.Text = "Pers.-Konto";
			this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSitzung2
			// 
			this.gbSitzung2.Controls.Add(this.label3);
			this.gbSitzung2.Controls.Add(this.tbBearbeiterOP);
			this.gbSitzung2.Controls.Add(this.label1);
			this.gbSitzung2.Controls.Add(this.ucSitzung2);
			this.gbSitzung2.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSitzung2.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung2.Name = "gbSitzung2";
			this.gbSitzung2.Size = new System.Drawing.Size(632, 80);
			this.gbSitzung2.TabIndex = 0;
			this.gbSitzung2.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 22);
			this.label3.TabIndex = 50;
			this.label3.Text = "Sitzung";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterOP
			// 
			this.tbBearbeiterOP.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterOP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterOP.Location = new System.Drawing.Point(88, 48);
			this.tbBearbeiterOP.Name = "tbBearbeiterOP";
			this.tbBearbeiterOP.Size = new System.Drawing.Size(216, 21);
			this.tbBearbeiterOP.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 22);
			this.label1.TabIndex = 49;
			this.label1.Text = "Bearbeiter";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSitzung2
			// 
			this.ucSitzung2.Location = new System.Drawing.Point(88, 17);
			this.ucSitzung2.Name = "ucSitzung2";
			this.ucSitzung2.Sitzung = null;
			this.ucSitzung2.SitzungID = -1;
			this.ucSitzung2.Size = new System.Drawing.Size(520, 23);
			this.ucSitzung2.TabIndex = 0;
			// 
			// gbPersKonto
			// 
			this.gbPersKonto.Controls.Add(this.tbPVortragVorj);
			this.gbPersKonto.Controls.Add(this.tbPSaldoVorj);
			this.gbPersKonto.Controls.Add(this.tbPSaldo);
			this.gbPersKonto.Controls.Add(this.tbPVortrag);
			this.gbPersKonto.Controls.Add(this.tbPHaben);
			this.gbPersKonto.Controls.Add(this.tbPSoll);
			this.gbPersKonto.Controls.Add(this.tbPHabenVorj);
			this.gbPersKonto.Controls.Add(this.tbPSollVorj);
			this.gbPersKonto.Controls.Add(this.label2);
			this.gbPersKonto.Controls.Add(this.label7);
			this.gbPersKonto.Controls.Add(this.label34);
			this.gbPersKonto.Controls.Add(this.label36);
			this.gbPersKonto.Controls.Add(this.label37);
			this.gbPersKonto.Controls.Add(this.label40);
			this.gbPersKonto.Controls.Add(this.tbPersKontoArt);
			this.gbPersKonto.Controls.Add(this.tbAnzeigePersKonto);
			this.gbPersKonto.Controls.Add(this.label47);
			this.gbPersKonto.Controls.Add(this.tbPersKontoBezeichnung);
			this.gbPersKonto.Controls.Add(this.label48);
			this.gbPersKonto.Location = new System.Drawing.Point(0, 408);
			this.gbPersKonto.Name = "gbPersKonto";
			this.gbPersKonto.Size = new System.Drawing.Size(312, 192);
			this.gbPersKonto.TabIndex = 3;
			this.gbPersKonto.TabStop = false;
			this.gbPersKonto.Text = "Personenkonto";
			// 
			// tbPVortragVorj
			// 
			this.tbPVortragVorj.Betrag = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.tbPVortragVorj.Location = new System.Drawing.Point(54, 88);
			this.tbPVortragVorj.Name = "tbPVortragVorj";
			this.tbPVortragVorj.Protected = false;
			this.tbPVortragVorj.Size = new System.Drawing.Size(120, 24);
			this.tbPVortragVorj.TabIndex = 66;
			// 
			// tbPSaldoVorj
			// 
			this.tbPSaldoVorj.Betrag = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.tbPSaldoVorj.Location = new System.Drawing.Point(54, 160);
			this.tbPSaldoVorj.Name = "tbPSaldoVorj";
			this.tbPSaldoVorj.Protected = false;
			this.tbPSaldoVorj.Size = new System.Drawing.Size(120, 24);
			this.tbPSaldoVorj.TabIndex = 65;
			// 
			// tbPSaldo
			// 
			this.tbPSaldo.Betrag = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.tbPSaldo.Location = new System.Drawing.Point(182, 160);
			this.tbPSaldo.Name = "tbPSaldo";
			this.tbPSaldo.Protected = false;
			this.tbPSaldo.Size = new System.Drawing.Size(120, 24);
			this.tbPSaldo.TabIndex = 64;
			// 
			// tbPVortrag
			// 
			this.tbPVortrag.Betrag = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.tbPVortrag.Location = new System.Drawing.Point(182, 88);
			this.tbPVortrag.Name = "tbPVortrag";
			this.tbPVortrag.Protected = false;
			this.tbPVortrag.Size = new System.Drawing.Size(120, 24);
			this.tbPVortrag.TabIndex = 63;
			// 
			// tbPHaben
			// 
			this.tbPHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbPHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPHaben.Location = new System.Drawing.Point(182, 136);
			this.tbPHaben.MaxValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  131072});
			this.tbPHaben.MinValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  -2147352576});
			this.tbPHaben.Name = "tbPHaben";
			this.tbPHaben.Size = new System.Drawing.Size(120, 21);
			this.tbPHaben.TabIndex = 62;
			this.tbPHaben.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// tbPSoll
			// 
			this.tbPSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbPSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPSoll.Location = new System.Drawing.Point(182, 112);
			this.tbPSoll.MaxValue = new System.Decimal(new int[] {
																	 276447231,
																	 23283,
																	 0,
																	 131072});
			this.tbPSoll.MinValue = new System.Decimal(new int[] {
																	 276447231,
																	 23283,
																	 0,
																	 -2147352576});
			this.tbPSoll.Name = "tbPSoll";
			this.tbPSoll.Size = new System.Drawing.Size(120, 21);
			this.tbPSoll.TabIndex = 61;
			this.tbPSoll.Value = new System.Decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			// 
			// tbPHabenVorj
			// 
			this.tbPHabenVorj.BackColor = System.Drawing.SystemColors.Window;
			this.tbPHabenVorj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPHabenVorj.Location = new System.Drawing.Point(54, 136);
			this.tbPHabenVorj.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbPHabenVorj.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbPHabenVorj.Name = "tbPHabenVorj";
			this.tbPHabenVorj.Size = new System.Drawing.Size(120, 21);
			this.tbPHabenVorj.TabIndex = 60;
			this.tbPHabenVorj.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbPSollVorj
			// 
			this.tbPSollVorj.BackColor = System.Drawing.SystemColors.Window;
			this.tbPSollVorj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPSollVorj.Location = new System.Drawing.Point(54, 112);
			this.tbPSollVorj.MaxValue = new System.Decimal(new int[] {
																		 276447231,
																		 23283,
																		 0,
																		 131072});
			this.tbPSollVorj.MinValue = new System.Decimal(new int[] {
																		 276447231,
																		 23283,
																		 0,
																		 -2147352576});
			this.tbPSollVorj.Name = "tbPSollVorj";
			this.tbPSollVorj.Size = new System.Drawing.Size(120, 21);
			this.tbPSollVorj.TabIndex = 59;
			this.tbPSollVorj.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 160);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 21);
			this.label2.TabIndex = 58;
			this.label2.Text = "Saldo";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 136);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 22);
			this.label7.TabIndex = 57;
			this.label7.Text = "Haben";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label34
			// 
			this.label34.Location = new System.Drawing.Point(8, 112);
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size(72, 21);
			this.label34.TabIndex = 56;
			this.label34.Text = "Soll";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(8, 88);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(72, 22);
			this.label36.TabIndex = 55;
			this.label36.Text = "Vortrag";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label37
			// 
			this.label37.Location = new System.Drawing.Point(190, 64);
			this.label37.Name = "label37";
			this.label37.Size = new System.Drawing.Size(115, 22);
			this.label37.TabIndex = 54;
			this.label37.Text = "aktuelles Jahr";
			this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label40
			// 
			this.label40.Location = new System.Drawing.Point(70, 64);
			this.label40.Name = "label40";
			this.label40.Size = new System.Drawing.Size(72, 22);
			this.label40.TabIndex = 53;
			this.label40.Text = "Vorjahr";
			this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPersKontoArt
			// 
			this.tbPersKontoArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbPersKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPersKontoArt.Location = new System.Drawing.Point(88, 16);
			this.tbPersKontoArt.Name = "tbPersKontoArt";
			this.tbPersKontoArt.Size = new System.Drawing.Size(21, 21);
			this.tbPersKontoArt.TabIndex = 0;
			// 
			// tbAnzeigePersKonto
			// 
			this.tbAnzeigePersKonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzeigePersKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzeigePersKonto.Location = new System.Drawing.Point(112, 16);
			this.tbAnzeigePersKonto.Name = "tbAnzeigePersKonto";
			this.tbAnzeigePersKonto.Size = new System.Drawing.Size(80, 21);
			this.tbAnzeigePersKonto.TabIndex = 1;
			// 
			// label47
			// 
			this.label47.Location = new System.Drawing.Point(10, 16);
			this.label47.Name = "label47";
			this.label47.Size = new System.Drawing.Size(72, 21);
			this.label47.TabIndex = 26;
			this.label47.Text = "Nr.";
			this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbPersKontoBezeichnung
			// 
			this.tbPersKontoBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbPersKontoBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbPersKontoBezeichnung.Location = new System.Drawing.Point(88, 40);
			this.tbPersKontoBezeichnung.Name = "tbPersKontoBezeichnung";
			this.tbPersKontoBezeichnung.Size = new System.Drawing.Size(216, 21);
			this.tbPersKontoBezeichnung.TabIndex = 3;
			// 
			// label48
			// 
			this.label48.Location = new System.Drawing.Point(10, 40);
			this.label48.Name = "label48";
			this.label48.Size = new System.Drawing.Size(72, 21);
			this.label48.TabIndex = 24;
			this.label48.Text = "Name";
			this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbSachkonto
			// 
			this.gbSachkonto.Controls.Add(this.tbSVortragVorj);
			this.gbSachkonto.Controls.Add(this.tbSSaldoVorj);
			this.gbSachkonto.Controls.Add(this.tbSSaldo);
			this.gbSachkonto.Controls.Add(this.tbSVortrag);
			this.gbSachkonto.Controls.Add(this.tbSHaben);
			this.gbSachkonto.Controls.Add(this.tbSSoll);
			this.gbSachkonto.Controls.Add(this.tbSHabenVorj);
			this.gbSachkonto.Controls.Add(this.tbSSollVorj);
			this.gbSachkonto.Controls.Add(this.label45);
			this.gbSachkonto.Controls.Add(this.label46);
			this.gbSachkonto.Controls.Add(this.label53);
			this.gbSachkonto.Controls.Add(this.label54);
			this.gbSachkonto.Controls.Add(this.label55);
			this.gbSachkonto.Controls.Add(this.label57);
			this.gbSachkonto.Controls.Add(this.tbSachKontoArt);
			this.gbSachkonto.Controls.Add(this.tbAnzeigeSachKonto);
			this.gbSachkonto.Controls.Add(this.label50);
			this.gbSachkonto.Controls.Add(this.tbSachKontoBezeichnung);
			this.gbSachkonto.Controls.Add(this.label52);
			this.gbSachkonto.Location = new System.Drawing.Point(320, 408);
			this.gbSachkonto.Name = "gbSachkonto";
			this.gbSachkonto.Size = new System.Drawing.Size(312, 192);
			this.gbSachkonto.TabIndex = 4;
			this.gbSachkonto.TabStop = false;
			this.gbSachkonto.Text = "Sachkonto";
			// 
			// tbSVortragVorj
			// 
			this.tbSVortragVorj.Betrag = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			this.tbSVortragVorj.Location = new System.Drawing.Point(54, 88);
			this.tbSVortragVorj.Name = "tbSVortragVorj";
			this.tbSVortragVorj.Protected = false;
			this.tbSVortragVorj.Size = new System.Drawing.Size(120, 24);
			this.tbSVortragVorj.TabIndex = 80;
			// 
			// tbSSaldoVorj
			// 
			this.tbSSaldoVorj.Betrag = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		0});
			this.tbSSaldoVorj.Location = new System.Drawing.Point(54, 160);
			this.tbSSaldoVorj.Name = "tbSSaldoVorj";
			this.tbSSaldoVorj.Protected = false;
			this.tbSSaldoVorj.Size = new System.Drawing.Size(120, 24);
			this.tbSSaldoVorj.TabIndex = 79;
			// 
			// tbSSaldo
			// 
			this.tbSSaldo.Betrag = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	0});
			this.tbSSaldo.Location = new System.Drawing.Point(182, 160);
			this.tbSSaldo.Name = "tbSSaldo";
			this.tbSSaldo.Protected = false;
			this.tbSSaldo.Size = new System.Drawing.Size(120, 24);
			this.tbSSaldo.TabIndex = 78;
			// 
			// tbSVortrag
			// 
			this.tbSVortrag.Betrag = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			this.tbSVortrag.Location = new System.Drawing.Point(182, 88);
			this.tbSVortrag.Name = "tbSVortrag";
			this.tbSVortrag.Protected = false;
			this.tbSVortrag.Size = new System.Drawing.Size(120, 24);
			this.tbSVortrag.TabIndex = 77;
			// 
			// tbSHaben
			// 
			this.tbSHaben.BackColor = System.Drawing.SystemColors.Window;
			this.tbSHaben.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSHaben.Location = new System.Drawing.Point(182, 136);
			this.tbSHaben.MaxValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  131072});
			this.tbSHaben.MinValue = new System.Decimal(new int[] {
																	  276447231,
																	  23283,
																	  0,
																	  -2147352576});
			this.tbSHaben.Name = "tbSHaben";
			this.tbSHaben.Size = new System.Drawing.Size(120, 21);
			this.tbSHaben.TabIndex = 76;
			this.tbSHaben.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   0});
			// 
			// tbSSoll
			// 
			this.tbSSoll.BackColor = System.Drawing.SystemColors.Window;
			this.tbSSoll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSSoll.Location = new System.Drawing.Point(182, 112);
			this.tbSSoll.MaxValue = new System.Decimal(new int[] {
																	 276447231,
																	 23283,
																	 0,
																	 131072});
			this.tbSSoll.MinValue = new System.Decimal(new int[] {
																	 276447231,
																	 23283,
																	 0,
																	 -2147352576});
			this.tbSSoll.Name = "tbSSoll";
			this.tbSSoll.Size = new System.Drawing.Size(120, 21);
			this.tbSSoll.TabIndex = 75;
			this.tbSSoll.Value = new System.Decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			// 
			// tbSHabenVorj
			// 
			this.tbSHabenVorj.BackColor = System.Drawing.SystemColors.Window;
			this.tbSHabenVorj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSHabenVorj.Location = new System.Drawing.Point(54, 136);
			this.tbSHabenVorj.MaxValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  131072});
			this.tbSHabenVorj.MinValue = new System.Decimal(new int[] {
																		  276447231,
																		  23283,
																		  0,
																		  -2147352576});
			this.tbSHabenVorj.Name = "tbSHabenVorj";
			this.tbSHabenVorj.Size = new System.Drawing.Size(120, 21);
			this.tbSHabenVorj.TabIndex = 74;
			this.tbSHabenVorj.Value = new System.Decimal(new int[] {
																	   0,
																	   0,
																	   0,
																	   0});
			// 
			// tbSSollVorj
			// 
			this.tbSSollVorj.BackColor = System.Drawing.SystemColors.Window;
			this.tbSSollVorj.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSSollVorj.Location = new System.Drawing.Point(54, 112);
			this.tbSSollVorj.MaxValue = new System.Decimal(new int[] {
																		 276447231,
																		 23283,
																		 0,
																		 131072});
			this.tbSSollVorj.MinValue = new System.Decimal(new int[] {
																		 276447231,
																		 23283,
																		 0,
																		 -2147352576});
			this.tbSSollVorj.Name = "tbSSollVorj";
			this.tbSSollVorj.Size = new System.Drawing.Size(120, 21);
			this.tbSSollVorj.TabIndex = 73;
			this.tbSSollVorj.Value = new System.Decimal(new int[] {
																	  0,
																	  0,
																	  0,
																	  0});
			// 
			// label45
			// 
			this.label45.Location = new System.Drawing.Point(8, 160);
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size(72, 21);
			this.label45.TabIndex = 72;
			this.label45.Text = "Saldo";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label46
			// 
			this.label46.Location = new System.Drawing.Point(8, 136);
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size(72, 22);
			this.label46.TabIndex = 71;
			this.label46.Text = "Haben";
			this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label53
			// 
			this.label53.Location = new System.Drawing.Point(8, 112);
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size(72, 21);
			this.label53.TabIndex = 70;
			this.label53.Text = "Soll";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label54
			// 
			this.label54.Location = new System.Drawing.Point(8, 88);
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size(72, 22);
			this.label54.TabIndex = 69;
			this.label54.Text = "Vortrag";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label55
			// 
			this.label55.Location = new System.Drawing.Point(190, 64);
			this.label55.Name = "label55";
			this.label55.Size = new System.Drawing.Size(115, 22);
			this.label55.TabIndex = 68;
			this.label55.Text = "aktuelles Jahr";
			this.label55.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label57
			// 
			this.label57.Location = new System.Drawing.Point(70, 64);
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size(72, 22);
			this.label57.TabIndex = 67;
			this.label57.Text = "Vorjahr";
			this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSachKontoArt
			// 
			this.tbSachKontoArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbSachKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSachKontoArt.Location = new System.Drawing.Point(88, 16);
			this.tbSachKontoArt.Name = "tbSachKontoArt";
			this.tbSachKontoArt.Size = new System.Drawing.Size(20, 21);
			this.tbSachKontoArt.TabIndex = 0;
			// 
			// tbAnzeigeSachKonto
			// 
			this.tbAnzeigeSachKonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbAnzeigeSachKonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAnzeigeSachKonto.Location = new System.Drawing.Point(112, 16);
			this.tbAnzeigeSachKonto.Name = "tbAnzeigeSachKonto";
			this.tbAnzeigeSachKonto.Size = new System.Drawing.Size(80, 21);
			this.tbAnzeigeSachKonto.TabIndex = 1;
			// 
			// label50
			// 
			this.label50.Location = new System.Drawing.Point(10, 16);
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size(72, 21);
			this.label50.TabIndex = 34;
			this.label50.Text = "Nr.";
			this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSachKontoBezeichnung
			// 
			this.tbSachKontoBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbSachKontoBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSachKontoBezeichnung.Location = new System.Drawing.Point(88, 40);
			this.tbSachKontoBezeichnung.Name = "tbSachKontoBezeichnung";
			this.tbSachKontoBezeichnung.Size = new System.Drawing.Size(216, 21);
			this.tbSachKontoBezeichnung.TabIndex = 2;
			// 
			// label52
			// 
			this.label52.Location = new System.Drawing.Point(10, 40);
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size(72, 21);
			this.label52.TabIndex = 32;
			this.label52.Text = "Name";
			this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buValuta
			// 
			this.buValuta.Name = "buValuta";
			this.buValuta.Text = "Valuta-F5";
			this.buValuta.ToolTipText = "Ruft den ValutaBuchen - Dialog auf - F5";
			// 
			// buSitzungEnde
			// 
			this.buSitzungEnde.ImageIndex = 5;
			this.buSitzungEnde.Name = "buSitzungEnde";
			this.buSitzungEnde.Text = "Sitzung Ende";
			this.buSitzungEnde.ToolTipText = "Abschließen der ausgewählten Sitzung";
			this.buSitzungEnde.Visible = false;
			// 
			// buAufteilen
			// 
			this.buAufteilen.Name = "buAufteilen";
			this.buAufteilen.Text = "Aufteilen-F8";
			this.buAufteilen.ToolTipText = "Aufteilungsbuchung - Dialog aufrufen - F8";
			// 
			// buOhneOP
			// 
			this.buOhneOP.Name = "buOhneOP";
			this.buOhneOP.Text = "Ohne OP-F9";
			this.buOhneOP.ToolTipText = "Ohne offene Posten buchen - F9";
			// 
			// buSkonto
			// 
			this.buSkonto.Name = "buSkonto";
			this.buSkonto.Text = "Skonto-F12";
			this.buSkonto.ToolTipText = "Skonto bearbeiten - F12";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// BuchungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(656, 693);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BuchungFormular";
			this.Text = "Standardbuchung";
			this.Load += new System.EventHandler(this.StandardbuchungDialog1_Load);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.gbKontoSoll.ResumeLayout(false);
			this.gbKontoSoll.PerformLayout();
			this.gbKontoHaben.ResumeLayout(false);
			this.gbKontoHaben.PerformLayout();
			this.gbBuchung.ResumeLayout(false);
			this.gbBuchung.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tabStandard.ResumeLayout(false);
			this.gbSitzung1.ResumeLayout(false);
			this.gbSitzung1.PerformLayout();
			this.tabOP.ResumeLayout(false);
			this.gbEingabe.ResumeLayout(false);
			this.gbEingabe.PerformLayout();
			this.gbOPInfo.ResumeLayout(false);
			this.gbOPInfo.PerformLayout();
			this.gbSitzung2.ResumeLayout(false);
			this.gbSitzung2.PerformLayout();
			this.gbPersKonto.ResumeLayout(false);
			this.gbPersKonto.PerformLayout();
			this.gbSachkonto.ResumeLayout(false);
			this.gbSachkonto.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
