/*
 * Maintains booking sessions in a form that has a search panel on the left and, on the right, one
 * tab page holding the session fields, one booking's fields and that booking's proof list.
 * Selecting a session in the panel's list creates a Sitzung by ID and loads it. Loading it also
 * refills the panel's booking list, and selecting a row there loads one Standardbuchung read-only.
 * The fields aktSitzung, aktBuchung and inserting, together with the base form's edit and loading
 * flags, are the shared state. UpdateButtons turns that state into toolbar enabling. The
 * overridden Neu, Bearbeiten, Speichern, Verwerfen and Löschen, plus the extra toolbar buttons,
 * drive all changes, including closing a session and opening the booking dialogs.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
namespace BuchungModul
{
using WindowsControlLibrary.BaseControls;
	using System;
	using WindowsControlLibrary.Misc;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary;
using FiBuModul.Base;
	using WindowsControlLibrary.LaufendeNummern;
	using CallaTia;
	using Globalization = WindowsControlLibrary.Globalization;

	public class SitzungFormular : ZephirBaseForm
	{
		private System.ComponentModel.IContainer components;

		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private WindowsControlLibrary.BaseControls.ZephirLabel label27;
		private WindowsControlLibrary.BaseControls.ZephirLabel label28;
		private WindowsControlLibrary.BaseControls.ZephirLabel label29;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbPeriodischbuchen;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobDatevSchlüssel;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr1;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuchText;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel label35;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker tbBelegdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchlüssel;
		private System.Windows.Forms.GroupBox gbSitzung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label30;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSitzungBez;
		private ZephirLabel label8;
		private ZephirLabel label1;
		private ZephirLabel label3;
		private ZephirTabControl tcFormular;
		private System.Windows.Forms.TabPage tabSitzung;
		private SitzungSuchPanel ucSuchPanel;
		private ZephirLabel label5;
		private ZephirLabel label4;
		private IntegerTextBox tbSitzung;
		private FiBuModul.KontoPicker ucKontoSoll;
		private ZephirTextBox tbSitzungZeitA;
		private ZephirTextBox tbDatumSitzungA;
		private ZephirTextBox tbSitzungZeitE;
		private ZephirTextBox tbDatumSitzungE;
		private ZephirTextBox tbBearbeiterA;
		private ZephirTextBox tbBearbeiterE;
		private ZephirComboBox cobStatus;
		private ToolBarButton buStandard;
		private ToolBarButton buOP;
		private ToolBarButton buBeleg;
		private ToolBarButton buSitzungEnde;
		private System.Windows.Forms.GroupBox gbBuchung;
		private FiBuModul.BuchPeriodePicker ucBuchPeriode;
		private WindowsControlLibrary.BuchungsnachweisPanel ucBuchungsnachweis;
		private ZephirLabel label2;
		private ToolBarButton buVortrag;
		private ImageList imageList1;
		private ZephirLabel label6;
		private FiBuModul.KontoPicker ucKontoHaben;
		/// <summary>
		/// Booking currently shown in gbBuchung, or null when no booking row is selected. While it
		/// is set, UpdateButtons keeps Löschen disabled.
		/// </summary>
		private Standardbuchung aktBuchung = null;
		/// <summary>
		/// Read only in the constructor, to warn when the accounting setup has not been done.
		/// </summary>
		private FiBuModul.FiBuParameter aktParameter;
		/// <summary>
		/// Session shown on the form and returned by Datensatz and GewählteSitzung. Null means no
		/// selection, and UpdateButtons then disables everything except Neu.
		/// </summary>
		private Sitzung aktSitzung = null;
		/// <summary>
		/// True only around InsertNewItem in Neu, so the selection handler returns early instead of
		/// reloading or prompting for the row being inserted.
		/// </summary>
		private bool inserting = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The toolbar list set up here is replaced by ButtonStart in the constructor. cobStatus
		/// gets the two texts "Aktiv" and "Beendet", which MaskeLaden later writes as the status.
		/// The only event wired here is the period picker's AuswahlGeändert.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SitzungFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.gbBuchung = new System.Windows.Forms.GroupBox();
			this.ucKontoHaben = new FiBuModul.KontoPicker();
			this.ucKontoSoll = new FiBuModul.KontoPicker();
			this.tbStSchlüssel = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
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
			this.cobDatevSchlüssel = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBelegNr1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabSitzung = new System.Windows.Forms.TabPage();
			this.ucBuchungsnachweis = new WindowsControlLibrary.BuchungsnachweisPanel();
			this.gbSitzung = new System.Windows.Forms.GroupBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucBuchPeriode = new FiBuModul.BuchPeriodePicker();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSitzung = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbSitzungZeitA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumSitzungA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterA = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSitzungZeitE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbDatumSitzungE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label30 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSitzungBez = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBearbeiterE = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new WindowsControlLibrary.SitzungSuchPanel();
			this.buStandard = new System.Windows.Forms.ToolBarButton();
			this.buOP = new System.Windows.Forms.ToolBarButton();
			this.buBeleg = new System.Windows.Forms.ToolBarButton();
			this.buSitzungEnde = new System.Windows.Forms.ToolBarButton();
			this.buVortrag = new System.Windows.Forms.ToolBarButton();
			this.gbBuchung.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabSitzung.SuspendLayout();
			this.gbSitzung.SuspendLayout();
			this.SuspendLayout();
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(240, 624);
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
			this.imageList.Images.SetKeyName(15, "Info2.gif");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "Historie.gif");
			this.imageList.Images.SetKeyName(19, "reload.gif");
			this.imageList.Images.SetKeyName(20, "lkw2.gif");
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.buSitzungEnde,
																					   this.buStandard,
																					   this.buOP,
																					   this.buBeleg,
																					   this.buVortrag,
																					   this.buSitzungEnde,
																					   this.buStandard,
																					   this.buOP,
																					   this.buBeleg,
																					   this.buVortrag});
			this.toolBar.Size = new System.Drawing.Size(960, 50);
			this.toolBar.TabIndex = 2;
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Bearbeiten der ausgewählten Sitzung";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Ausdrucken der ausgewählten Sitzung";
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Löschen der ausgewählten Sitzung";
			// 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Erstellen einer neuen Sitzung";
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Speichern der ausgewählten Sitzung";
			// 
			// buVerwerfen
			// 
			this.buVerwerfen.ToolTipText = "Verwerfen aller Änderungen seit dem letzten Speichern";
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(344, 624);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(136, 624);
			this.buOK.Size = new System.Drawing.Size(96, 25);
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
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "");
			// 
			// gbBuchung
			// 
			this.gbBuchung.Controls.Add(this.ucKontoHaben);
			this.gbBuchung.Controls.Add(this.ucKontoSoll);
			this.gbBuchung.Controls.Add(this.tbStSchlüssel);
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
			this.gbBuchung.Location = new System.Drawing.Point(0, 152);
			this.gbBuchung.Name = "gbBuchung";
			this.gbBuchung.Size = new System.Drawing.Size(540, 220);
			this.gbBuchung.TabIndex = 1;
			this.gbBuchung.TabStop = false;
			this.gbBuchung.Text = "Buchung";
			// 
			// ucKontoHaben
			// 
			this.ucKontoHaben.BezeichnungVisible = false;
			this.ucKontoHaben.Konto = null;
			this.ucKontoHaben.Location = new System.Drawing.Point(392, 56);
			this.ucKontoHaben.Name = "ucKontoHaben";
			this.ucKontoHaben.ShowComboBox = true;
			this.ucKontoHaben.Sichtbar = true;
			this.ucKontoHaben.Size = new System.Drawing.Size(120, 23);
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
			this.ucKontoSoll.Size = new System.Drawing.Size(120, 23);
			this.ucKontoSoll.TabIndex = 1;
			this.ucKontoSoll.TabStop = false;
			this.ucKontoSoll.user = null;
			// 
			// tbStSchlüssel
			// 
			this.tbStSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchlüssel.Location = new System.Drawing.Point(88, 152);
			this.tbStSchlüssel.MaxLength = 11;
			this.tbStSchlüssel.Name = "tbStSchlüssel";
			this.tbStSchlüssel.Size = new System.Drawing.Size(66, 21);
			this.tbStSchlüssel.TabIndex = 6;
			this.tbStSchlüssel.TabStop = false;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 56);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(84, 21);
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
			this.tbBelegdatum.Size = new System.Drawing.Size(87, 21);
			this.tbBelegdatum.TabIndex = 0;
			this.tbBelegdatum.TabStop = false;
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(8, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(76, 21);
			this.label35.TabIndex = 20;
			this.label35.Text = "Belegdatum";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBetrag
			// 
			this.tbBetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBetrag.Location = new System.Drawing.Point(392, 152);
			this.tbBetrag.MaxValue = new decimal(new int[] {
															   276447231,
															   23283,
															   0,
															   131072});
			this.tbBetrag.MinValue = new decimal(new int[] {
															   276447231,
															   23283,
															   0,
															   -2147352576});
			this.tbBetrag.Name = "tbBetrag";
			this.tbBetrag.Size = new System.Drawing.Size(135, 21);
			this.tbBetrag.TabIndex = 8;
			this.tbBetrag.TabStop = false;
			this.tbBetrag.Value = new decimal(new int[] {0,
															0,
															0,
															131072});
			// 
			// tbSteuer
			// 
			this.tbSteuer.BackColor = System.Drawing.Color.Beige;
			this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuer.Location = new System.Drawing.Point(392, 184);
			this.tbSteuer.MaxValue = new decimal(new int[] {
															   1215752191,
															   23,
															   0,
															   0});
			this.tbSteuer.MinValue = new decimal(new int[] {
															   1410065407,
															   2,
															   0,
															   -2147483648});
			this.tbSteuer.Name = "tbSteuer";
			this.tbSteuer.Protected = true;
			this.tbSteuer.ReadOnly = true;
			this.tbSteuer.Size = new System.Drawing.Size(135, 21);
			this.tbSteuer.TabIndex = 9;
			this.tbSteuer.TabStop = false;
			this.tbSteuer.Value = new decimal(new int[] {0,
															0,
															0,
															131072});
			// 
			// cobBuchText
			// 
			this.cobBuchText.BackColor = System.Drawing.SystemColors.Window;
			this.cobBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBuchText.IsReadOnly = false;
			this.cobBuchText.Location = new System.Drawing.Point(88, 120);
			this.cobBuchText.Name = "cobBuchText";
			this.cobBuchText.Size = new System.Drawing.Size(283, 23);
			this.cobBuchText.Sorted = true;
			this.cobBuchText.TabIndex = 5;
			this.cobBuchText.TabStop = false;
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(8, 120);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(84, 21);
			this.label29.TabIndex = 17;
			this.label29.Text = "BuchText";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPeriodischbuchen
			// 
			this.cbPeriodischbuchen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbPeriodischbuchen.Location = new System.Drawing.Point(10, 184);
			this.cbPeriodischbuchen.Name = "cbPeriodischbuchen";
			this.cbPeriodischbuchen.Size = new System.Drawing.Size(233, 24);
			this.cbPeriodischbuchen.TabIndex = 10;
			this.cbPeriodischbuchen.TabStop = false;
			this.cbPeriodischbuchen.Text = "Buchungsbetrag periodisch buchen";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(335, 184);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(51, 21);
			this.label28.TabIndex = 22;
			this.label28.Text = "Steuer";
			this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(335, 152);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(51, 21);
			this.label27.TabIndex = 21;
			this.label27.Text = "Betrag";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobDatevSchlüssel
			// 
			this.cobDatevSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.cobDatevSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobDatevSchlüssel.Location = new System.Drawing.Point(232, 152);
			this.cobDatevSchlüssel.Name = "cobDatevSchlüssel";
			this.cobDatevSchlüssel.Size = new System.Drawing.Size(48, 23);
			this.cobDatevSchlüssel.TabIndex = 7;
			this.cobDatevSchlüssel.TabStop = false;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(178, 152);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(48, 23);
			this.label26.TabIndex = 8;
			this.label26.Text = "DATEV";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 152);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(84, 21);
			this.label25.TabIndex = 18;
			this.label25.Text = "St.Schlüssel";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr2
			// 
			this.tbBelegNr2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr2.Location = new System.Drawing.Point(392, 88);
			this.tbBelegNr2.Name = "tbBelegNr2";
			this.tbBelegNr2.Size = new System.Drawing.Size(135, 21);
			this.tbBelegNr2.TabIndex = 4;
			this.tbBelegNr2.TabStop = false;
			// 
			// tbBelegNr1
			// 
			this.tbBelegNr1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr1.Location = new System.Drawing.Point(88, 88);
			this.tbBelegNr1.Name = "tbBelegNr1";
			this.tbBelegNr1.Size = new System.Drawing.Size(192, 21);
			this.tbBelegNr1.TabIndex = 3;
			this.tbBelegNr1.TabStop = false;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(321, 88);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(67, 21);
			this.label24.TabIndex = 16;
			this.label24.Text = "Bel.-Nr.2";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 87);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(84, 21);
			this.label23.TabIndex = 22;
			this.label23.Text = "Belegnr. 1";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(339, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(47, 21);
			this.label22.TabIndex = 24;
			this.label22.Text = "Haben";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tcFormular.ControlGuid = new System.Guid("4e3feb29-1d40-4260-8195-6365c01a588d");
			this.tcFormular.Controls.Add(this.tabSitzung);
			this.tcFormular.Location = new System.Drawing.Point(409, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(551, 599);
			this.tcFormular.TabIndex = 1;
			// 
			// tabSitzung
			// 
			this.tabSitzung.Controls.Add(this.ucBuchungsnachweis);
			this.tabSitzung.Controls.Add(this.gbSitzung);
			this.tabSitzung.Controls.Add(this.gbBuchung);
			this.tabSitzung.Location = new System.Drawing.Point(4, 24);
			this.tabSitzung.Name = "tabSitzung";
			this.tabSitzung.Size = new System.Drawing.Size(543, 571);
			this.tabSitzung.TabIndex = 0;
			this.tabSitzung.Text = "Sitzung";
			// 
			// ucBuchungsnachweis
			// 
			this.ucBuchungsnachweis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.ucBuchungsnachweis.BuchungID = 0;
			this.ucBuchungsnachweis.DisplayMax = 5000;
			this.ucBuchungsnachweis.Location = new System.Drawing.Point(0, 374);
			this.ucBuchungsnachweis.Name = "ucBuchungsnachweis";
			this.ucBuchungsnachweis.Size = new System.Drawing.Size(540, 198);
			this.ucBuchungsnachweis.TabIndex = 2;
			this.ucBuchungsnachweis.TabStop = false;
			// 
			// gbSitzung
			// 
			this.gbSitzung.Controls.Add(this.label6);
			this.gbSitzung.Controls.Add(this.ucBuchPeriode);
			this.gbSitzung.Controls.Add(this.label2);
			this.gbSitzung.Controls.Add(this.cobStatus);
			this.gbSitzung.Controls.Add(this.tbSitzung);
			this.gbSitzung.Controls.Add(this.tbSitzungZeitA);
			this.gbSitzung.Controls.Add(this.tbDatumSitzungA);
			this.gbSitzung.Controls.Add(this.label4);
			this.gbSitzung.Controls.Add(this.tbBearbeiterA);
			this.gbSitzung.Controls.Add(this.label5);
			this.gbSitzung.Controls.Add(this.tbSitzungZeitE);
			this.gbSitzung.Controls.Add(this.tbDatumSitzungE);
			this.gbSitzung.Controls.Add(this.label30);
			this.gbSitzung.Controls.Add(this.tbSitzungBez);
			this.gbSitzung.Controls.Add(this.label8);
			this.gbSitzung.Controls.Add(this.label1);
			this.gbSitzung.Controls.Add(this.tbBearbeiterE);
			this.gbSitzung.Controls.Add(this.label3);
			this.gbSitzung.Location = new System.Drawing.Point(0, 0);
			this.gbSitzung.Name = "gbSitzung";
			this.gbSitzung.Size = new System.Drawing.Size(540, 151);
			this.gbSitzung.TabIndex = 0;
			this.gbSitzung.TabStop = false;
			this.gbSitzung.Text = "Sitzung ";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(216, 120);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(84, 21);
			this.label6.TabIndex = 36;
			this.label6.Text = "Bearbeiter";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucBuchPeriode
			// 
			this.ucBuchPeriode.BuchPeriode = null;
			this.ucBuchPeriode.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.ucBuchPeriode.Location = new System.Drawing.Point(304, 56);
			this.ucBuchPeriode.Name = "ucBuchPeriode";
			this.ucBuchPeriode.PeriodeID = 0;
			this.ucBuchPeriode.Protected = false;
			this.ucBuchPeriode.Size = new System.Drawing.Size(224, 21);
			this.ucBuchPeriode.TabIndex = 2;
			this.ucBuchPeriode.AuswahlGeändert += new System.EventHandler(this.ucBuchPeriode_AuswahlGeändert);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label2.Location = new System.Drawing.Point(10, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 21);
			this.label2.TabIndex = 35;
			this.label2.Text = "Status";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobStatus
			// 
			this.cobStatus.BackColor = System.Drawing.SystemColors.Window;
			this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.cobStatus.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStatus.ItemHeight = 15;
			this.cobStatus.Items.AddRange(new object[] {
														   "Aktiv",
														   "Beendet"});
			this.cobStatus.Location = new System.Drawing.Point(88, 56);
			this.cobStatus.Name = "cobStatus";
			this.cobStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cobStatus.Size = new System.Drawing.Size(120, 23);
			this.cobStatus.TabIndex = 3;
			// 
			// tbSitzung
			// 
			this.tbSitzung.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzung.Location = new System.Drawing.Point(88, 24);
			this.tbSitzung.MaxLength = 11;
			this.tbSitzung.Name = "tbSitzung";
			this.tbSitzung.Size = new System.Drawing.Size(120, 21);
			this.tbSitzung.TabIndex = 0;
			// 
			// tbSitzungZeitA
			// 
			this.tbSitzungZeitA.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungZeitA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungZeitA.Location = new System.Drawing.Point(160, 88);
			this.tbSitzungZeitA.Name = "tbSitzungZeitA";
			this.tbSitzungZeitA.Size = new System.Drawing.Size(48, 21);
			this.tbSitzungZeitA.TabIndex = 6;
			// 
			// tbDatumSitzungA
			// 
			this.tbDatumSitzungA.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumSitzungA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumSitzungA.Location = new System.Drawing.Point(88, 88);
			this.tbDatumSitzungA.Name = "tbDatumSitzungA";
			this.tbDatumSitzungA.Size = new System.Drawing.Size(77, 21);
			this.tbDatumSitzungA.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(216, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 21);
			this.label4.TabIndex = 32;
			this.label4.Text = "Bearbeiter";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterA
			// 
			this.tbBearbeiterA.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterA.Location = new System.Drawing.Point(304, 88);
			this.tbBearbeiterA.Name = "tbBearbeiterA";
			this.tbBearbeiterA.Size = new System.Drawing.Size(224, 21);
			this.tbBearbeiterA.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(84, 21);
			this.label5.TabIndex = 30;
			this.label5.Text = "Geöffnet am";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSitzungZeitE
			// 
			this.tbSitzungZeitE.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungZeitE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungZeitE.Location = new System.Drawing.Point(160, 120);
			this.tbSitzungZeitE.Name = "tbSitzungZeitE";
			this.tbSitzungZeitE.Size = new System.Drawing.Size(48, 21);
			this.tbSitzungZeitE.TabIndex = 8;
			// 
			// tbDatumSitzungE
			// 
			this.tbDatumSitzungE.BackColor = System.Drawing.SystemColors.Window;
			this.tbDatumSitzungE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbDatumSitzungE.Location = new System.Drawing.Point(88, 120);
			this.tbDatumSitzungE.Name = "tbDatumSitzungE";
			this.tbDatumSitzungE.Size = new System.Drawing.Size(77, 21);
			this.tbDatumSitzungE.TabIndex = 6;
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(216, 24);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(84, 21);
			this.label30.TabIndex = 10;
			this.label30.Text = "Bezeichnung";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSitzungBez
			// 
			this.tbSitzungBez.BackColor = System.Drawing.SystemColors.Window;
			this.tbSitzungBez.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSitzungBez.Location = new System.Drawing.Point(304, 24);
			this.tbSitzungBez.Name = "tbSitzungBez";
			this.tbSitzungBez.Size = new System.Drawing.Size(224, 21);
			this.tbSitzungBez.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(84, 21);
			this.label8.TabIndex = 7;
			this.label8.Text = "Nummer";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(216, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Periode";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBearbeiterE
			// 
			this.tbBearbeiterE.BackColor = System.Drawing.SystemColors.Window;
			this.tbBearbeiterE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBearbeiterE.Location = new System.Drawing.Point(304, 120);
			this.tbBearbeiterE.Name = "tbBearbeiterE";
			this.tbBearbeiterE.Size = new System.Drawing.Size(224, 21);
			this.tbBearbeiterE.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(84, 21);
			this.label3.TabIndex = 5;
			this.label3.Text = "Beendet am";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 52);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(403, 568);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 0;
			// 
			// buStandard
			// 
			this.buStandard.ImageIndex = 11;
			this.buStandard.Name = "buStandard";
			this.buStandard.Text = "St.Buch.";
			this.buStandard.ToolTipText = "Ruft den Standardbuchung - Dialog auf";
			// 
			// buOP
			// 
			this.buOP.ImageIndex = 14;
			this.buOP.Name = "buOP";
			this.buOP.Text = "OP-Buch.";
			this.buOP.ToolTipText = "Ruft den OP - Buchung - Dialog auf";
			// 
			// buBeleg
			// 
			this.buBeleg.Name = "buBeleg";
			this.buBeleg.Text = "Bel.Buch.";
			this.buBeleg.ToolTipText = "Ruft den Belegbuchung - Dialog auf";
			// 
			// buSitzungEnde
			// 
			this.buSitzungEnde.ImageIndex = 13;
			this.buSitzungEnde.Name = "buSitzungEnde";
			this.buSitzungEnde.Text = "Abschließen";
			this.buSitzungEnde.ToolTipText = "Abschließen der ausgewählten Sitzung";
			// 
			// buVortrag
			// 
			this.buVortrag.ImageIndex = 12;
			this.buVortrag.Name = "buVortrag";
			this.buVortrag.Text = "Vortrag";
			this.buVortrag.ToolTipText = "Ruft den Vortragsbuchung - Dialog auf";
			// 
			// SitzungFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(960, 653);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SitzungFormular";
			this.Text = "Sitzung";
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.gbBuchung.ResumeLayout(false);
			this.gbBuchung.PerformLayout();
			this.tcFormular.ResumeLayout(false);
			this.tabSitzung.ResumeLayout(false);
			this.gbSitzung.ResumeLayout(false);
			this.gbSitzung.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Opens without search mode by passing false for suche.
		/// </summary>
		public SitzungFormular(User user) : this(user, false)
		{
		}

		/// <summary>
		/// The base form receives the user, the combined licence flags of both accounting editions
		/// and a fixed code string.
		/// </summary>
		public SitzungFormular(User user, bool suche) : base(user, LizenzTyp.FibuLite|LizenzTyp.FibuPro, "20")
		{
			InitializeComponent();

			// With no user, the form keeps only its designer layout: no base wiring, data sources,
			// button set or list handlers are installed.
			if( user == null ) return;
			
			InitZephirBaseClass(ucSuchPanel, tcFormular, suche);

			ucSuchPanel.User = user;
			ucSuchPanel.raOffenSitzungen.Checked = true;
			
			try
			{
				// The exception is caught below, so a missing setup only shows a message and
				// construction carries on. A null parameter object passes without any message.
				aktParameter = FiBuModul.FiBuParameter.GetFibuParameter(user);
				if( aktParameter != null && ! aktParameter.Eingerichtet)
					throw new ApplicationException(Globalization.Sprachtools.Translate("Richten Sie bitte die Finanzbuchhaltung unter Rechnungswesen->Einrichtung->Finanzbuchhaltung ein!"));
			}
			catch(ApplicationException exp)
			{
				MessageBox.Show(exp.Message, Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			// The booking-text combo is given the connection plus the table and column names it
			// loads its entries from.
			this.cobBuchText.SetContent("Buchungstext", dbConn, "Buchungstext", "textID", "aText");
			ucKontoSoll.user = user;
			ucKontoHaben.user = user;
			ucKontoHaben.SetKontoArt();
			ucKontoSoll.SetKontoArt();
			ucBuchPeriode.User = user;
			ucBuchungsnachweis.DataBase = user.Datenbankverbindung;

			// Change handlers go onto every tab page first, then all fields are locked and the
			// start button set is built.
			foreach( TabPage tp in tcFormular.TabPages ) ChangedHandlerInstallieren(tp);
			Editiermodus(false);
			ButtonStart();

			// The list handlers are attached only after the initial state exists, so selection
			// events never see a half-built form.
			ucSuchPanel.BuchungListView.SelectedIndexChanged += new EventHandler(BuchungListView_SelectedIndexChanged);
			ucSuchPanel.SitzungListView.SelectedIndexChanged += new EventHandler(SitzungListView_SelectedIndexChanged);
			ucSuchPanel.SitzungListView.ItemActivate += new EventHandler(SitzungListView_ItemActivated);

			LeereMaskeLaden(tcFormular);
			ucSuchPanel.SuchfeldFokussieren();
		}

		protected override IDatensatz Datensatz
		{
			get { return aktSitzung; }
		}

		public Sitzung GewählteSitzung
		{
			get { return aktSitzung; }
		}

		/// <summary>
		/// Rebuilds the toolbar in a fixed order without buBeleg, which is also hidden, and copies
		/// two images from imageList1 into the base image list, using the returned indices. At
		/// start only Neu, Beenden, OP, Standard and Beleg are enabled.
		/// </summary>
		private void ButtonStart()
		{
			toolBar.Buttons.Clear();
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   buNeu,
																					   buBearbeiten,
																					   buSpeichern,
																					   buVerwerfen,
																					   buLöschen,
																					   buSitzungEnde,
																					   buStandard,
																					   buOP,
																					   buVortrag,
																					   buHilfe,buBeenden});
			this.buSitzungEnde.ImageIndex = AddImageToImageList(this.imageList1.Images[10]);
			this.buStandard.ImageIndex = AddImageToImageList(this.imageList1.Images[11]);
			buNeu.Enabled = true;
			buBearbeiten.Enabled = false;
			buBeenden.Enabled = true;
			buOP.Enabled = true;
			buVerwerfen.Enabled = false;
			buBeleg.Enabled = true;
			this.buSitzungEnde.Enabled = false;
			buSpeichern.Enabled = false;
			buStandard.Enabled = true;
			buLöschen.Enabled = false;
			this.buBeleg.Visible = false;
		}

		/// <summary>
		/// With a session loaded: Bearbeiten needs no edit in progress and an active session.
		/// Speichern and Verwerfen need unsaved changes or a new record. Löschen needs a saved
		/// session and no selected booking. Abschließen needs at least one booking row and an
		/// active session. Example: a fresh session with no bookings enables Speichern and
		/// Verwerfen but leaves Löschen off (IsNew) and Abschließen off (zero rows).
		/// </summary>
		protected override void UpdateButtons()
		{
			if(aktSitzung != null)
			{
				buBearbeiten.Enabled = (!editiermodus && aktSitzung.Aktiv);
				buVerwerfen.Enabled = (aktSitzung.Modified || aktSitzung.IsNew);
				buSpeichern.Enabled = (aktSitzung.Modified || aktSitzung.IsNew);
				buLöschen.Enabled = (!aktSitzung.IsNew && (aktBuchung == null));
				buSitzungEnde.Enabled = (ucSuchPanel.BuchungListView.Items.Count > 0 && aktSitzung.Aktiv);
				buOK.Enabled = (aktSitzung.Aktiv);
			}
			else
			{
				buNeu.Enabled = true;
				buBearbeiten.Enabled= false;
				buVerwerfen.Enabled = false;
				buSpeichern.Enabled= false;
				buLöschen.Enabled= false;
				buSitzungEnde.Enabled= false;
				buOK.Enabled= false;
			}
		}

		/// <summary>
		/// Every tab page is first set to the requested state, then both group boxes and the proof
		/// panel are forced read-only. Only the number, the description and the period picker are
		/// then unlocked, by their Protected flags, and these lines come after the group-wide
		/// calls.
		/// </summary>
		protected override void Editiermodus(bool editable)
		{
			editiermodus = editable;
			foreach( TabPage tp in tcFormular.TabPages ) SetEditable(tp, editable);

			SetEditable(gbBuchung, false);
			SetEditable(ucBuchungsnachweis, false);
			SetEditable(gbSitzung, false);

			// The period stays locked once the session has bookings. For example, editable true
			// with 3 rows gives Protected = false || true = true.
			ucBuchPeriode.Protected = ! editable || (ucSuchPanel.BuchungListView.Items.Count != 0);
			tbSitzung.Protected = ! editable;
			tbSitzungBez.Protected = ! editable;

			UpdateButtons();
		}

		/// <summary>
		/// Leaves editing, clears the mask unless the base pageflag is set, empties the booking
		/// list and drops both the current session and the current booking.
		/// </summary>
		private void KeineSitzungAusgewählt()
		{
			BearbeitenVerlassen(true);
			if( ! pageflag ) LeereMaskeLaden(tcFormular);
			ucSuchPanel.BuchungListView.Items.Clear();
			aktSitzung = null;
			KeineBuchungAusgewählt();
		}

		/// <summary>
		/// When a session was already loaded, the full reset runs. Otherwise only edit mode is
		/// left, with false passed. A fresh Sitzung is then built from the ID, so nothing carries
		/// over from the previous object.
		/// </summary>
		private void SitzungAusgewählt(int sitzungID)
		{
			if( aktSitzung != null )
			{
				KeineSitzungAusgewählt();
			}
			else
			{
				BearbeitenVerlassen(false);
			}

			aktSitzung = new Sitzung(user, sitzungID);

			MaskeLaden(aktSitzung);
			// The result of QueryEditmode is not used here.
			if(pageflag) aktSitzung.QueryEditmode();
		}

		private void KeineBuchungAusgewählt()
		{
			LeereMaskeLaden(gbBuchung);
			ucBuchungsnachweis.BuchungsnachweisListView.Items.Clear();
			aktBuchung = null;
		}

		/// <summary>
		/// The parameter hides the field of the same name. The last step refills the booking list
		/// for this session's ID, which is why loading a session also resets the booking rows below
		/// it.
		/// </summary>
		private void MaskeLaden(Sitzung aktSitzung)
		{
			if( aktSitzung == null )
			{
				LeereMaskeLaden(tcFormular);
				return;
			}

			isLoading = true;

			tbSitzung.Text = aktSitzung.Nummer.Nummer;
			tbSitzungBez.Text = aktSitzung.Bezeichnung;
			tbDatumSitzungA.Text = aktSitzung.SitzungsDatumAnfang.ToShortDateString();
			tbSitzungZeitA.Text = aktSitzung.SitzungsDatumAnfang.ToShortTimeString();
			// An end date equal to DateTime.MinValue marks a session that has not been closed, so
			// both end fields stay blank.
			tbDatumSitzungE.Text = aktSitzung.SitzungsDatumEnde == DateTime.MinValue
				? ""
				: aktSitzung.SitzungsDatumEnde.ToShortDateString();
			tbSitzungZeitE.Text = aktSitzung.SitzungsDatumEnde == DateTime.MinValue
				? ""
				: aktSitzung.SitzungsDatumEnde.ToShortTimeString();

			// First and last name are joined with two spaces. A missing user gives an empty field.
			tbBearbeiterA.Text = aktSitzung.AnfangUser != null
				? aktSitzung.AnfangUser.Vorname + "  " + aktSitzung.AnfangUser.Nachname
				: "";
			tbBearbeiterE.Text = aktSitzung.EndeUser != null
				? aktSitzung.EndeUser.Vorname + "  " + aktSitzung.EndeUser.Nachname
				: "";

			ucBuchPeriode.BuchPeriode = aktSitzung.AktPeriode;
			cobStatus.Text = aktSitzung.Aktiv ? "Aktiv" : "Beendet";

			ucSuchPanel.SitzungBuchungFüllen(aktSitzung.ID);

			isLoading = false;
		}

		/// <summary>
		/// Has no null check, so callers pass a loaded booking; MaskenLaden and the booking handler
		/// both do. Only the first entry of SteuerBetrag is shown, and the document date is written
		/// both as Value and as Text.
		/// </summary>
		private void MaskeLaden(Standardbuchung aktBuchung)
		{
			isLoading = true;

			ucKontoSoll.Konto = aktBuchung.KontoSoll;
			ucKontoHaben.Konto = aktBuchung.KontoHaben;
			cobBuchText.Text = aktBuchung.BuchungText.ToString();
			tbBetrag.Value = aktBuchung.Betrag;
			tbBelegNr1.Text = aktBuchung.Belegnummer1.ToString();
			tbBelegNr2.Text = aktBuchung.Belegnummer2.ToString();
			tbSteuer.Value = aktBuchung.SteuerBetrag[0];
			tbBelegdatum.Value = aktBuchung.Belegdatum;
			tbStSchlüssel.Text = aktBuchung.AktStSchl.ID.ToString();
			tbBelegdatum.Text = aktBuchung.Belegdatum.ToShortDateString();
			// Keeps the opener field showing the user who opened the session.
			tbBearbeiterA.Text = aktSitzung != null && aktSitzung.AnfangUser != null
				? aktSitzung.AnfangUser.Vorname + "  " + aktSitzung.AnfangUser.Nachname
				: "";
			
			isLoading = false;
		}

		/// <summary>
		/// Returns early when Neu is disabled or when Speicherabfrage returns false for pending
		/// changes. The new row is inserted with inserting raised, so the list handler does not
		/// treat it as a user selection. After that the row, buttons and edit mode are brought in
		/// line and the record is marked changed.
		/// </summary>
		protected override void Neu()
		{
			if( ! buNeu.Enabled ) return;
			if( ! Speicherabfrage() ) return;

			try
			{
				BearbeitenVerlassen(true);

				aktSitzung = new Sitzung(user);

				inserting = true;
				ucSuchPanel.SitzungListView.InsertNewItem(aktSitzung.SitzungID);
				inserting = false;

				MaskeLaden(aktSitzung);
				UpdateListView();
				UpdateButtons();
				Bearbeiten();
				DatensatzWurdeVerändert();
			}
			catch( ApplicationException exc )
			{
				ZephirEvents.Notification(exc);
			}
		}
		
		/// <summary>
		/// Needs the base Extended flag, an enabled Bearbeiten button and a session. If
		/// QueryEditmode returns true, all masks are reloaded first. A closed session raises a
		/// message naming the user who closed it, and edit mode is then not entered.
		/// </summary>
		protected override void Bearbeiten()
		{
			if( ! this.Extended ) return;
			if( ! buBearbeiten.Enabled ) return;
			if( aktSitzung == null ) return;

			try
			{
				if(aktSitzung.QueryEditmode())
					MaskenLaden();

				if( ! aktSitzung.Aktiv )
					throw new ApplicationException(Globalization.Sprachtools.Translate("Diese Sitzung kann nicht bearbeitet werden da sie bereits von {0} abgeschlossen wurde.",aktSitzung.EndeUser.Username));
				
				Editiermodus(true);

				tbSitzung.Focus();
			}
			catch( ApplicationException exc ) { ZephirEvents.Notification(exc); }

		}
		
		/// <summary>
		/// IsNew is checked after Reject. A discarded new session loses its list row, while an
		/// existing one is reloaded from its rejected state.
		/// </summary>
		protected override void Verwerfen()
		{
			if( ! buVerwerfen.Enabled ) return;
			if( aktSitzung == null ) return;

			aktSitzung.Reject();

			if( aktSitzung.IsNew )
			{
				ucSuchPanel.SitzungListView.DeleteItem(aktSitzung.SitzungID);
			}
			else
			{
				MaskeLaden(aktSitzung);
			}

			Editiermodus(false);
			ucSuchPanel.SitzungListView.Focus();
		}

		/// <summary>
		/// Checks run in this order: control validation, a non-empty number, a chosen period, a
		/// duplicate-number prompt, then the period kind. The duplicate prompt appears only when
		/// the number differs from the stored one. Keeping number "17" skips it, because the first
		/// operand is false. Answering No returns false with focus on the number and no
		/// notification. A provisional year-change period is refused, while a closing-booking
		/// period only warns and then saves.
		/// </summary>
		protected override bool Speichern()
		{
			if( ! buSpeichern.Enabled ) return false;
			if( aktSitzung == null ) return false;
			if( ! ValidateAllControls(tcFormular) ) return false;

			try
			{
				if(tbSitzung.Text=="")
					throw new ApplicationException(Globalization.Sprachtools.Translate("Geben Sie bitte eine gültige Nummer ein!"));
				if(ucBuchPeriode.BuchPeriode==null)
					throw new ApplicationException(Globalization.Sprachtools.Translate("Geben Sie bitte eine gültige Buchungsperiode ein!"));
				if(tbSitzung.Text != aktSitzung.Nummer.Nummer && Sitzung.Sitzungen(tbSitzung.Text) > 0 &&
					MessageBox.Show(Globalization.Sprachtools.Translate("Es existiert bereits eine Sitzung unter dieser Nummer!\nWollen Sie fortfahren und trotzdem speichern?"), Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo) == DialogResult.No)
				{
					tbSitzung.Focus();
					return false;
				}
				if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.JAHRESWECHSEL_VORLÄUFIG)
					throw new ApplicationException(Globalization.Sprachtools.Translate("Periode darf nicht bebucht werden bitte führen Sie ein vorläufiges Jahreswechsel aus!"));
				if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.ABSCHLUSSBUCHUNG)
					MessageBox.Show(this, Globalization.Sprachtools.Translate("Bitte beachten Sie dass nachträgliche Buchungen im Vorjahr die einen Saldovortrag auslösen \nnicht gelöscht werden können!\nBitte erstellen Sie gegebenenfalls eine Stornobuchung."), Globalization.Sprachtools.Translate("Jahresabschluss"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				aktSitzung.Nummer = new LaufendeNummer(tbSitzung.Text);
				aktSitzung.Bezeichnung = tbSitzungBez.Text;
				aktSitzung.AktPeriode = ucBuchPeriode.BuchPeriode;

				aktSitzung.Save();
				
				UpdateListView();
				UpdateButtons();
			}
			catch( ApplicationException exc ) 
			{
				ZephirEvents.Notification(exc);
				ucBuchPeriode.Focus();
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// The permission call comes before the button check. Only active sessions can be deleted.
		/// With more than one booking row the question names the count, for example "Alle Buchungen
		/// (3)". With one or none it is a short question. Both default to No.
		/// </summary>
		protected override void Löschen()
		{
			User.Current.RolePermissionEx("47",RoleAccess.Write | RoleAccess.Delete);
			if(!buLöschen.Enabled) return;
			
			if(aktSitzung.Aktiv == true)
			{
				DialogResult result;
				if(ucSuchPanel.BuchungListView.Items.Count >1)
						result = MessageBox.Show(this,Globalization.Sprachtools.Translate("Alle Buchungen ({0}) der aktuellen Sitzung werden gelöscht!\nDiese Sitzung wirklich löschen?", ucSuchPanel.BuchungListView.Items.Count),Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				else
						result = MessageBox.Show(this,Globalization.Sprachtools.Translate("Diese Sitzung wirklich löschen?"),Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				if(result==DialogResult.Yes)
				{

					try
					{
						aktSitzung.Delete();
						// The list row is removed by the selected item's Tag only when Deleted
						// reports success. The mask is cleared only if no booking row is selected.
						if(aktSitzung.Deleted == true)
						{
							if(ucSuchPanel.SitzungListView.SelectedIndices.Count > 0)
							{
								ucSuchPanel.SitzungListView.DeleteItem(ucSuchPanel.SitzungListView.SelectedItems[0].Tag);
							}

							if(ucSuchPanel.BuchungListView.SelectedIndices.Count == 0)
							{
								LeereMaskeLaden(tcFormular);
							}
						}
					}
					catch(ApplicationException err)
					{
						MessageBox.Show(Globalization.Sprachtools.Translate("Die Sitzung kann nicht gelöscht werden! {0}",err.Message));
						// After a failed delete the booking rows are refilled, because the session
						// may have been partly changed.
						ucSuchPanel.SitzungBuchungFüllen(aktSitzung.ID);
					}
				}
				else
					return;
			}
			else
			{
				ZephirEvents.Notification(Globalization.Sprachtools.Translate("Die Sitzung ist bereits geschlossen. Buchungen sind bereits gebucht\nund können nicht mehr gelöscht werden!"));
			}
		}
		
		/// <summary>
		/// Quick printing, copying and printing do nothing on this form.
		/// </summary>
		protected override void Schnelldrucken() {}
		protected override void Kopieren() {}
		protected override void Drucken() {}

		/// <summary>
		/// Closes the current session after the permission call, the button check and a
		/// confirmation. The reload afterwards shows the end date, the closing user and "Beendet",
		/// and the button is switched off directly rather than through UpdateButtons.
		/// </summary>
		private void SitzungBeenden()
		{
			User.Current.RolePermissionEx("47",RoleAccess.Write | RoleAccess.Delete);
			if(!buSitzungEnde.Enabled) return;
			DialogResult result = MessageBox.Show(this,Globalization.Sprachtools.Translate("Alle Buchungen der aktuellen Sitzung werden gebucht!\nEs können dann keine Änderungen mehr vorgenommen werden!\nStarten?"),Globalization.Sprachtools.Translate("Achtung"),MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{

				try
				{
					Sitzung.SitzungBeenden(user,aktSitzung);
					MaskeLaden(aktSitzung);
					UpdateListView();
					this.buSitzungEnde.Enabled = false;
					MessageBox.Show(this,Globalization.Sprachtools.Translate("Die Sitzung wurde abgeschlossen!"),Globalization.Sprachtools.Translate(""),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
				catch(ApplicationException err)
				{
					ZephirEvents.Notification(err);
				}
			}
		}

		/// <summary>
		/// The session is loaded before the booking, because loading the session refills the
		/// booking rows; the booking fields are then filled last.
		/// </summary>
		protected override void MaskenLaden()
		{
			if(aktSitzung != null) MaskeLaden(aktSitzung);
			if(aktBuchung != null) MaskeLaden(aktBuchung);
		}

		/// <summary>
		/// Copies the on-screen field texts, not the Sitzung object's values, into the session's
		/// list row. Missing sub-items are padded up to the column count first. The period column
		/// is written as month, slash, year, so a period must be set.
		/// </summary>
		public void UpdateListView()
		{
			ListViewItem item = ucSuchPanel.SitzungListView.FindByTag(aktSitzung.SitzungID);
			if( item != null )
			{
				while( item.SubItems.Count < ucSuchPanel.SitzungListView.Columns.Count )
					item.SubItems.Add("");

				item.SubItems[0].Text = tbSitzung.Text;
				item.SubItems[1].Text = tbSitzungBez.Text;
				item.SubItems[2].Text = Globalization.Sprachtools.Translate("{0} / {1}", ucBuchPeriode.BuchPeriode.Monat.ToString(), ucBuchPeriode.BuchPeriode.Jahr.ToString());
				item.SubItems[3].Text = cobStatus.Text;
				item.SubItems[4].Text = tbDatumSitzungA.Text;
				item.SubItems[5].Text = tbBearbeiterA.Text;
				item.SubItems[6].Text = tbDatumSitzungE.Text;
				item.SubItems[7].Text = tbBearbeiterE.Text;
			}
		}

		/// <summary>
		/// Returns early during Neu's insert and when Speicherabfrage cancels. The selected item's
		/// Tag holds the session ID as an int, and outside pageflag the form leaves edit mode
		/// before switching sessions.
		/// </summary>
		private void SitzungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( inserting ) return;
			if( ! Speicherabfrage() ) return;

			if( ucSuchPanel.SitzungListView.SelectedItems.Count != 0 )
			{
				if( ! pageflag ) Editiermodus(false);

				int sitzungID = (int)
					ucSuchPanel.SitzungListView.Items[ucSuchPanel.SitzungListView.SelectedIndices[0]].Tag;

				SitzungAusgewählt(sitzungID);
			}
			else
			{
				KeineSitzungAusgewählt();
			}

			UpdateButtons();
		}

		/// <summary>
		/// Builds the booking from the row's Tag ID, points the proof panel at it, loads it
		/// read-only and enables the tab control. If the constructor throws, the error is reported
		/// and aktBuchung keeps its previous value.
		/// </summary>
		private void BuchungListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if( ucSuchPanel.BuchungListView.SelectedItems.Count != 0 )
			{
				int buchungID = (int)
					ucSuchPanel.BuchungListView.Items[ucSuchPanel.BuchungListView.SelectedIndices[0]].Tag;

				try
				{
					aktBuchung = new Standardbuchung(user, buchungID);
					ucBuchungsnachweis.BuchungID = aktBuchung.ID;
					MaskeLaden(aktBuchung);
					
					Editiermodus(false);
					tcFormular.Enabled = true;
				}
				catch(Exception exc)
				{
					ZephirEvents.Notification(exc);
				}
			}
			else
			{
				KeineBuchungAusgewählt();
			}
			UpdateButtons();
		}

		/// <summary>
		/// Activating a session row tries to edit it, subject to Bearbeiten's own checks.
		/// </summary>
		private void SitzungListView_ItemActivated(object sender, EventArgs e)
		{
			Bearbeiten();
		}

		/// <summary>
		/// The base handles the standard buttons first. The three booking buttons open the same
		/// booking form as an MDI child with different origin values, passing aktSitzung as it is.
		/// </summary>
		protected override void OnToolbarButtonClick(System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick(e);
			if(e.Button == buSitzungEnde)
			{
				SitzungBeenden();
			}
			else	if(e.Button == buStandard)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(user, Herkunft.Sitzung, aktSitzung);
				MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
			else	if(e.Button == buOP)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(user, Herkunft.OPBuchung, aktSitzung);
				MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
			else	if(e.Button == buVortrag)
			{
				StandardbuchungFormular frm = new StandardbuchungFormular(user, Herkunft.SaldoVortrag, aktSitzung);
				MdiHelper.AddChild(frm, this);
				frm.FocusSetzen();
			}
		}

		/// <summary>
		/// Acts only in edit mode. For municipal-treasury and closing-booking periods that are
		/// locked, the user may unlock them, and the same period object is then reassigned to the
		/// picker. A finally closed period is rejected and the picker cleared. A provisional
		/// year-change period only produces a notice, and Speichern refuses it later.
		/// </summary>
		private void ucBuchPeriode_AuswahlGeändert(object sender, EventArgs e)
		{
			if( ! editiermodus ) return;

			try
			{
				if(ucBuchPeriode.BuchPeriode != null)
				{
					if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.KÄMMEREI)
					{
						if(ucBuchPeriode.BuchPeriode.Gesperrt)
						{
							if(MessageBox.Show(Globalization.Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								ucBuchPeriode.BuchPeriode.PeriodeEntsperren();
								ucBuchPeriode.BuchPeriode = ucBuchPeriode.BuchPeriode;
							}
						}
					}
					else if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.ABSCHLUSSBUCHUNG)
					{
						if(ucBuchPeriode.BuchPeriode.Gesperrt)
						{
							if(MessageBox.Show(Globalization.Sprachtools.Translate("Sie öffnen eine abgeschlossene Periode.\nBitte beachten Sie dass Sie ggf. eine berichtigte USt. Anmeldung nachreichen müssen.\n\nMöchten Sie die Periode entsperren?"), Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
							{
								ucBuchPeriode.BuchPeriode.PeriodeEntsperren();
								ucBuchPeriode.BuchPeriode = ucBuchPeriode.BuchPeriode;
							}
						}
					}
					else if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.ENDGÜLTIGER_ABSCHLUSS)
					{
						ZephirEvents.Notification(Globalization.Sprachtools.Translate("Die Buchungsperiode ist endgültig abgeschlossen bitte wählen Sie einen anderen Buchungszeitraum!"));
						ucBuchPeriode.BuchPeriode = null;
						ucBuchPeriode.Focus();
					}
					else if(ucBuchPeriode.BuchPeriode.BuchungsArt == FiBuModul.BuchungsArt.JAHRESWECHSEL_VORLÄUFIG)
						ZephirEvents.Notification(Globalization.Sprachtools.Translate("Periode darf nicht bebucht werden bitte führen Sie ein vorläufiges Jahreswechsel aus!"));
				}
				// Whatever the picker holds now, including null after a rejected final period,
				// becomes the session's period.
				aktSitzung.AktPeriode = ucBuchPeriode.BuchPeriode;
			}
			catch(ApplicationException err)
			{
				ucBuchPeriode.Focus();
				ZephirEvents.Notification(err);
			}
		}
	}
}
