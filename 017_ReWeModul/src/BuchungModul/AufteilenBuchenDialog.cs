/*
 * Splits one posting (Standardbuchung) into several entries (Hilfskonto) on its Soll and Haben
 * side, then books the result. The constructor seeds the split record with one entry per side.
 * Selecting a list row loads that entry into the edit mask, and Neu or Bearbeiten switch to edit
 * mode. Speichern then either carves a new entry out of the selected one or replaces it. After
 * each save or delete the gross amounts per side are summed into summeSoll and summeHaben, and
 * booking is allowed only when both sides equal the posting amount; the chosen side is kept as a
 * label string in cobKonto and matched by text.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using ReWeModul.Buchung.Data;

using FiBuModul.Kostenstelle;
using FiBuModul.Zahlungsbedingungen;
using FiBuModul.Buchungsperiode;
namespace ReWeModul.Buchung.GUI
{
	/// <summary>
	/// Toolbar buttons, the edit flag editiermodus and the action hooks come from ZephirBaseForm.
	/// This form overrides Neu, Bearbeiten, Speichern, Löschen, Verwerfen and UpdateButtons and
	/// adds its own booking button.
	/// </summary>
	public class AufteilenBuchenDialog : ZephirBaseForm
	{
        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        private WindowsControlLibrary.BaseControls.ZephirLabel label6;
        private System.Windows.Forms.ImageList imageList1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label9;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolBarButton buVerbuchen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label17;
        private WindowsControlLibrary.BaseControls.ZephirLabel label19;
        private System.Windows.Forms.GroupBox gbAusgangswerte;
        /// <summary>
        /// Shows the posting amount the split started from; read-only.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAusgangsbetrag;
        /// <summary>
        /// Shows the amount still open on the side chosen in cobKonto; Aufteilen uses it as the
        /// default amount of a new split.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRestAufteilen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvAufteilungListView;
        private System.Windows.Forms.ColumnHeader chKontoSoll;
        private System.Windows.Forms.ColumnHeader chKontoHaben;
        private System.Windows.Forms.ColumnHeader chBetrag;
        private System.Windows.Forms.ColumnHeader chKST;
        private System.Windows.Forms.ColumnHeader chKTR;
        private System.Windows.Forms.GroupBox gbAufteilung;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobBruttoNetto;
        /// <summary>
        /// Holds one label per side, built as KontoArt.Bezeichnung + KontoNr; the list is sorted,
        /// so the code matches the side by text, never by index.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobKonto;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbNettoBetrag;
        private WindowsControlLibrary.BaseControls.ZephirLabel label18;
        private WindowsControlLibrary.BaseControls.ZephirLabel label7;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBruttoBetrag;
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuer;
        private WindowsControlLibrary.BaseControls.ZephirLabel label14;
        private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label16;
        private WindowsControlLibrary.BaseControls.ZephirLabel label15;
        private WindowsControlLibrary.BaseControls.ZephirLabel label13;
        private WindowsControlLibrary.BaseControls.ZephirLabel label12;
        private WindowsControlLibrary.BaseControls.ZephirLabel label11;
        /// <summary>
        /// Amount of the entry being edited, gross or net as cobBruttoNetto says; leaving it
        /// recomputes tax through SteuerBerechnen.
        /// </summary>
        private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBetragAufteilen;
        private WindowsControlLibrary.BaseControls.ZephirLabel label10;
        public FiBuModul.SteuerschlüsselPicker ucStSchl;
        private FiBuModul.Sachkonto.SachKontoPicker ucKonto;
        private FiBuModul.Kostenstelle.KostenstellePicker KTRPicker;
        private FiBuModul.Kostenstelle.KostenstellePicker KSTPicker;
        /// <summary>
        /// Shows summeHaben minus summeSoll; bold and enabled only while that difference is not
        /// zero.
        /// </summary>
        private WindowsControlLibrary.BaseControls.ZephirTextBox ztbDiff;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbDiff;
        private System.Windows.Forms.ColumnHeader chSteuer;
        private System.Windows.Forms.GroupBox gbBuchungsnachweis;

		/// <summary>
		/// Split record being built; its Konten list holds the Hilfskonto entries shown in the list
		/// view, and Save persists it.
		/// </summary>
		public AufteilenBuchen aktAufteilung;
        /// <summary>
        /// Posting being split; its Betrag is the target each side must reach before booking.
        /// </summary>
        private Standardbuchung aktBuchung;
        /// <summary>
        /// Tax key in use: the posting's key at start, later the selected entry's key or the
        /// picker's key after SteuerBerechnen.
        /// </summary>
        private Steuerschlüssel aktSteuerschlüssel;
        private FiBuParameter aktParameter;
		/// <summary>
		/// Entry currently selected, or the new entry while Speichern fills it; null when no row is
		/// selected.
		/// </summary>
		private Hilfskonto aktHilfskonto;
		private Font boldFont;
		/// <summary>
		/// True between Bearbeiten and the next save, discard or selection change; tells Speichern
		/// to replace aktHilfskonto instead of splitting an amount off it.
		/// </summary>
		private bool bearbeitet = false;
        /// <summary>
        /// Gross sums per side, recomputed by Restberechnung and read by UpdateButtons and
        /// cobKonto_SelectedIndexChanged.
        /// </summary>
        private decimal summeSoll = 0.00m;
        private decimal summeHaben = 0.00m;

        /// <summary>
        /// Order matters here: aktSteuerschlüssel and aktBuchung must be set before LoadKonten,
        /// which reads both, and MaskenLaden can select the first row only after LoadKonten has
        /// filled the list.
        /// </summary>
        public AufteilenBuchenDialog(ref Standardbuchung aktBuchung, AufteilenBuchen aktAufteilung, FiBuParameter aktParameter)
		: base(Benutzerverwaltung.User.Current, CallaTia.LizenzTyp.Buchhaltung, "21")
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            InitZephirBaseClass(null, tcFormular, false);

            KSTPicker.User = base.user;
            KTRPicker.User = base.user;
            ucStSchl.User = base.user;
            ucKonto.User = base.user;
            KSTPicker.Typ = KstKtrTyp.Kostenstelle;
            KTRPicker.Typ = KstKtrTyp.Kostenträger;

            // NullZulässig is set to true here, overriding the designer's false, so the tax picker
            // accepts the null key.
            ucStSchl.Schlüsselart = aktBuchung.tmpSteuerschlüsselArt;
            ucStSchl.NullZulässig = true;
            cobBuchText.SetContent("Buchungstext", this.dbConn, "Buchungstext", "textID", "aText", "order by aText");
            cobBuchText.FragenObHinzufügen = false;
            cobBruttoNetto.Items.AddRange(BruttoNetto.GetValues());

			this.aktAufteilung = aktAufteilung;
            this.aktSteuerschlüssel = aktBuchung.AktStSchl;
			this.aktParameter = aktParameter;
			this.aktBuchung = aktBuchung;

            // Six types for the columns Konto Soll, Konto Haben, Betrag, Steuer, KST and KTR; the
            // two Money columns hold the net amount and the tax.
            this.lvAufteilungListView.SetColumnTypes(
                ZephirColumnTypes.String,
                ZephirColumnTypes.String,
                ZephirColumnTypes.Money,
                ZephirColumnTypes.Money,
                ZephirColumnTypes.String,
                ZephirColumnTypes.String);

			// All action buttons start disabled and both groups start empty and read-only until a
			// row is selected.
			ButtonStart();
			LeereMaskeLaden(this.gbAufteilung);
			LeereMaskeLaden(this.gbAusgangswerte);
            this.Editiermodus(false);
			ChangedHandlerInstallieren(this.gbAufteilung);

			LoadKonten();
            // Sums are reset after LoadKonten, so booking stays disabled and cobKonto shows the
            // full posting amount as remainder until Restberechnung first runs.
            summeSoll = 0.00m;
            summeHaben = 0.00m;
            // Selecting the first row raises the list's selection handler, which loads that entry
            // into the mask.
            MaskenLaden();
			// boldFont must exist before Restberechnung runs, since it highlights a nonzero
			// difference with it.
			boldFont = new Font(Font, FontStyle.Bold);
			ztbDiff.Text = "0,00";
		}

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AufteilenBuchenDialog));
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbAufteilung = new System.Windows.Forms.GroupBox();
            this.cobBruttoNetto = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.cobKonto = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNettoBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBruttoBetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.tbSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBuchText = new WindowsControlLibrary.SpecialControls.EditableComboBox();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBetragAufteilen = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucStSchl = new FiBuModul.SteuerschlüsselPicker();
            this.ucKonto = new FiBuModul.Sachkonto.SachKontoPicker();
            this.KTRPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.KSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.gbAusgangswerte = new System.Windows.Forms.GroupBox();
            this.ztbDiff = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbDiff = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbRestAufteilen = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbAusgangsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buVerbuchen = new System.Windows.Forms.ToolBarButton();
            this.gbBuchungsnachweis = new System.Windows.Forms.GroupBox();
            this.lvAufteilungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chKontoSoll = new System.Windows.Forms.ColumnHeader();
            this.chKontoHaben = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSteuer = new System.Windows.Forms.ColumnHeader();
            this.chKST = new System.Windows.Forms.ColumnHeader();
            this.chKTR = new System.Windows.Forms.ColumnHeader();
            this.tcFormular.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbAufteilung.SuspendLayout();
            this.gbAusgangswerte.SuspendLayout();
            this.gbBuchungsnachweis.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(152, 379);
            this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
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
            this.toolBar.Buttons.AddRange(
                new System.Windows.Forms.ToolBarButton[] {
                                                                                this.buVerbuchen});
            this.toolBar.Size = new System.Drawing.Size(871, 50);
            this.toolBar.TabIndex = 2;
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.ToolTipText = "Bearbeiten der ausgewählten Aufteilung";
            // 
            // buLöschen
            // 
            this.buLöschen.ToolTipText = "Löschen der ausgewählten Aufteilung";
            // 
            // buNeu
            // 
            this.buNeu.Text = "Aufteilen";
            this.buNeu.ToolTipText = "Aufteilen der ausgewählten Buchung";
            // 
            // buSpeichern
            // 
            this.buSpeichern.ToolTipText = "Speichern der ausgewählten Aufteilung";
            // 
            // buErweitern
            //
            this.buErweitern.Location = new System.Drawing.Point(248, 379);
            this.buErweitern.Size = new System.Drawing.Size(38, 25);
            // 
            // buOK
            //
            this.buOK.Location = new System.Drawing.Point(64, 379);
            this.buOK.Size = new System.Drawing.Size(86, 25);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "Konto";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 120);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 9;
            this.label2.Text = "Nettobetrag";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(176, 120);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(40, 16);
            this.label8.TabIndex = 12;
            this.label8.Text = "Brutto";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 184);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 16);
            this.label6.TabIndex = 11;
            this.label6.Text = "KTR";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 16);
            this.label5.TabIndex = 10;
            this.label5.Text = "KST";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(40, 16);
            this.label9.TabIndex = 7;
            this.label9.Text = "StSchl.";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("7badf0c5-087b-4e09-aca6-3874e6b1a555");
            this.tcFormular.Controls.Add(this.tabPage1);
            this.tcFormular.Location = new System.Drawing.Point(400, 55);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(470, 414);
            this.tcFormular.TabIndex = 1;
            this.tcFormular.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbAufteilung);
            this.tabPage1.Controls.Add(this.gbAusgangswerte);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(462, 386);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Aufteilen auf Konto";
            // 
            // gbAufteilung
            // 
            this.gbAufteilung.Controls.Add(this.cobBruttoNetto);
            this.gbAufteilung.Controls.Add(this.cobKonto);
            this.gbAufteilung.Controls.Add(this.label3);
            this.gbAufteilung.Controls.Add(this.tbNettoBetrag);
            this.gbAufteilung.Controls.Add(this.label18);
            this.gbAufteilung.Controls.Add(this.label7);
            this.gbAufteilung.Controls.Add(this.tbBruttoBetrag);
            this.gbAufteilung.Controls.Add(this.tbSteuer);
            this.gbAufteilung.Controls.Add(this.label14);
            this.gbAufteilung.Controls.Add(this.cobBuchText);
            this.gbAufteilung.Controls.Add(this.label16);
            this.gbAufteilung.Controls.Add(this.label15);
            this.gbAufteilung.Controls.Add(this.label13);
            this.gbAufteilung.Controls.Add(this.label12);
            this.gbAufteilung.Controls.Add(this.label11);
            this.gbAufteilung.Controls.Add(this.tbBetragAufteilen);
            this.gbAufteilung.Controls.Add(this.label10);
            this.gbAufteilung.Controls.Add(this.ucStSchl);
            this.gbAufteilung.Controls.Add(this.ucKonto);
            this.gbAufteilung.Controls.Add(this.KTRPicker);
            this.gbAufteilung.Controls.Add(this.KSTPicker);
            this.gbAufteilung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAufteilung.Location = new System.Drawing.Point(0, 74);
            this.gbAufteilung.Name = "gbAufteilung";
            this.gbAufteilung.Size = new System.Drawing.Size(462, 312);
            this.gbAufteilung.TabIndex = 2;
            this.gbAufteilung.TabStop = false;
            this.gbAufteilung.Text = "Aufteilung";
            // 
            // cobBruttoNetto
            // 
            this.cobBruttoNetto.BackColor = System.Drawing.SystemColors.Window;
            this.cobBruttoNetto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBruttoNetto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBruttoNetto.Location = new System.Drawing.Point(240, 120);
            this.cobBruttoNetto.Name = "cobBruttoNetto";
            this.cobBruttoNetto.Size = new System.Drawing.Size(88, 23);
            this.cobBruttoNetto.TabIndex = 4;
            this.toolTip.SetToolTip(this.cobBruttoNetto, "Stellt ein, ob den Wert in diesem Konto in Brutto oder Netto eingeben und Angeze" +
                    "igt wird");
            this.cobBruttoNetto.SelectedIndexChanged += new System.EventHandler(this.cobBruttoNetto_SelectedIndexChanged);
            // 
            // cobKonto
            // 
            this.cobKonto.BackColor = System.Drawing.Color.Beige;
            this.cobKonto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobKonto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobKonto.Location = new System.Drawing.Point(112, 24);
            this.cobKonto.Name = "cobKonto";
            this.cobKonto.Protected = true;
            this.cobKonto.ProtectedSperre = true;
            this.cobKonto.Size = new System.Drawing.Size(88, 23);
            this.cobKonto.Sorted = true;
            this.cobKonto.TabIndex = 0;
            this.cobKonto.TabStop = false;
            this.cobKonto.SelectedIndexChanged += new System.EventHandler(this.cobKonto_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(102, 30);
            this.label3.TabIndex = 28;
            this.label3.Text = "aufzuteilendes Konto";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNettoBetrag
            // 
            this.tbNettoBetrag.BackColor = System.Drawing.Color.Beige;
            this.tbNettoBetrag.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tbNettoBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNettoBetrag.Location = new System.Drawing.Point(112, 280);
            this.tbNettoBetrag.MaxValue = new decimal(new int[] {
                                                                    -727379969,
                                                                    232,
                                                                    0,
                                                                    0});
            this.tbNettoBetrag.MinValue = new decimal(new int[] {
                                                                    -727379969,
                                                                    232,
                                                                    0,
                                                                    -2147483648});
            this.tbNettoBetrag.Name = "tbNettoBetrag";
            this.tbNettoBetrag.Protected = true;
            this.tbNettoBetrag.ProtectedSperre = true;
            this.tbNettoBetrag.ReadOnly = true;
            this.tbNettoBetrag.Size = new System.Drawing.Size(120, 21);
            this.tbNettoBetrag.TabIndex = 10;
            this.tbNettoBetrag.TabStop = false;
            this.tbNettoBetrag.Value = new decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 131072});
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label18.Location = new System.Drawing.Point(8, 280);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 21);
            this.label18.TabIndex = 26;
            this.label18.Text = "Netto";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 248);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 21);
            this.label7.TabIndex = 23;
            this.label7.Text = "Brutto";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBruttoBetrag
            // 
            this.tbBruttoBetrag.BackColor = System.Drawing.Color.Beige;
            this.tbBruttoBetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBruttoBetrag.Location = new System.Drawing.Point(112, 248);
            this.tbBruttoBetrag.MaxValue = new decimal(new int[] {
                                                                     -727379969,
                                                                     232,
                                                                     0,
                                                                     0});
            this.tbBruttoBetrag.MinValue = new decimal(new int[] {
                                                                     -727379969,
                                                                     232,
                                                                     0,
                                                                     -2147483648});
            this.tbBruttoBetrag.Name = "tbBruttoBetrag";
            this.tbBruttoBetrag.Protected = true;
            this.tbBruttoBetrag.ProtectedSperre = true;
            this.tbBruttoBetrag.ReadOnly = true;
            this.tbBruttoBetrag.Size = new System.Drawing.Size(120, 21);
            this.tbBruttoBetrag.TabIndex = 8;
            this.tbBruttoBetrag.TabStop = false;
            this.tbBruttoBetrag.Value = new decimal(new int[] {
                                                                  0,
                                                                  0,
                                                                  0,
                                                                  131072});
            // 
            // tbSteuer
            // 
            this.tbSteuer.BackColor = System.Drawing.Color.Beige;
            this.tbSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSteuer.Location = new System.Drawing.Point(328, 248);
            this.tbSteuer.MaxValue = new decimal(new int[] {
                                                               -727379969,
                                                               232,
                                                               0,
                                                               0});
            this.tbSteuer.MinValue = new decimal(new int[] {
                                                               -727379969,
                                                               232,
                                                               0,
                                                               -2147483648});
            this.tbSteuer.Name = "tbSteuer";
            this.tbSteuer.Protected = true;
            this.tbSteuer.ProtectedSperre = true;
            this.tbSteuer.ReadOnly = true;
            this.tbSteuer.Size = new System.Drawing.Size(120, 21);
            this.tbSteuer.TabIndex = 9;
            this.tbSteuer.TabStop = false;
            this.tbSteuer.Value = new decimal(new int[] {
                                                            0,
                                                            0,
                                                            0,
                                                            131072});
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(277, 248);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(48, 21);
            this.label14.TabIndex = 25;
            this.label14.Text = "Steuer";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobBuchText
            // 
            this.cobBuchText.BackColor = System.Drawing.SystemColors.Window;
            this.cobBuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobBuchText.FragenObHinzufügen = false;
            this.cobBuchText.IsReadOnly = false;
            this.cobBuchText.Location = new System.Drawing.Point(112, 152);
            this.cobBuchText.Name = "cobBuchText";
            this.cobBuchText.Size = new System.Drawing.Size(216, 23);
            this.cobBuchText.Sorted = true;
            this.cobBuchText.TabIndex = 5;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 216);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 21);
            this.label16.TabIndex = 20;
            this.label16.Text = "KTR";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 184);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 21);
            this.label15.TabIndex = 19;
            this.label15.Text = "KST";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 21);
            this.label13.TabIndex = 17;
            this.label13.Text = "Betrag";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 88);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 21);
            this.label12.TabIndex = 16;
            this.label12.Text = "St.Schlüssel";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 21);
            this.label11.TabIndex = 15;
            this.label11.Text = "Konto";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBetragAufteilen
            this.tbBetragAufteilen.BackColor = System.Drawing.SystemColors.Window;
            this.tbBetragAufteilen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBetragAufteilen.Location = new System.Drawing.Point(112, 120);
            this.tbBetragAufteilen.MaxValue = new decimal(new int[] {
                                                                        -727379969,
                                                                        232,
                                                                        0,
                                                                        0});
            this.tbBetragAufteilen.MinValue = new decimal(new int[] {
                                                                        -727379969,
                                                                        232,
                                                                        0,
                                                                        -2147483648});
            this.tbBetragAufteilen.Name = "tbBetragAufteilen";
            this.tbBetragAufteilen.Size = new System.Drawing.Size(120, 21);
            this.tbBetragAufteilen.Value = new decimal(new int[] {
                                                                     0,
                                                                     0,
                                                                     0,
                                                                     131072});
            this.tbBetragAufteilen.Validating += new CancelEventHandler(this.tbBetrag_Validating);
            this.tbBetragAufteilen.TabIndex = 3;
            this.tbBetragAufteilen.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 152);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 23);
            this.label10.TabIndex = 8;
            this.label10.Text = "Buchungstext";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucStSchl
            // 
            this.ucStSchl.Location = new System.Drawing.Point(112, 88);
            this.ucStSchl.Name = "ucStSchl";
            this.ucStSchl.NullZulässig = false;
            this.ucStSchl.Size = new System.Drawing.Size(336, 21);
            this.ucStSchl.TabIndex = 2;
            // 
            // ucKonto
            // 
            this.ucKonto.Location = new System.Drawing.Point(112, 56);
            this.ucKonto.Name = "ucKonto";
            this.ucKonto.Size = new System.Drawing.Size(336, 21);
            this.ucKonto.TabIndex = 1;
            this.ucKonto.TextBoxVisible = false;
            this.ucKonto.AuswahlGeändert += new System.EventHandler(this.ucKonto_KontoAusgewählt);
            // 
            // KTRPicker
            // 
            this.KTRPicker.KSTNummer = "";
            this.KTRPicker.KSTValidieren = true;
            this.KTRPicker.Location = new System.Drawing.Point(112, 216);
            this.KTRPicker.Name = "KTRPicker";
            this.KTRPicker.Size = new System.Drawing.Size(336, 21);
            this.KTRPicker.TabIndex = 7;
            this.KTRPicker.TextBoxVisible = true;
            this.KTRPicker.Typ = null;
            // 
            // KSTPicker
            // 
            this.KSTPicker.KSTNummer = "";
            this.KSTPicker.KSTValidieren = true;
            this.KSTPicker.Location = new System.Drawing.Point(112, 184);
            this.KSTPicker.Name = "KSTPicker";
            this.KSTPicker.Size = new System.Drawing.Size(336, 21);
            this.KSTPicker.TabIndex = 6;
            this.KSTPicker.TextBoxVisible = true;
            this.KSTPicker.Typ = null;
            // 
            // gbAusgangswerte
            // 
            this.gbAusgangswerte.Controls.Add(this.ztbDiff);
            this.gbAusgangswerte.Controls.Add(this.lbDiff);
            this.gbAusgangswerte.Controls.Add(this.tbRestAufteilen);
            this.gbAusgangswerte.Controls.Add(this.label17);
            this.gbAusgangswerte.Controls.Add(this.tbAusgangsbetrag);
            this.gbAusgangswerte.Controls.Add(this.label19);
            this.gbAusgangswerte.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAusgangswerte.Location = new System.Drawing.Point(0, 0);
            this.gbAusgangswerte.Name = "gbAusgangswerte";
            this.gbAusgangswerte.Size = new System.Drawing.Size(462, 74);
            this.gbAusgangswerte.TabIndex = 0;
            this.gbAusgangswerte.TabStop = false;
            this.gbAusgangswerte.Text = "Brutto";
            // 
            // ztbDiff
            // 
            this.ztbDiff.BackColor = System.Drawing.Color.Beige;
            this.ztbDiff.Enabled = false;
            this.ztbDiff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ztbDiff.Location = new System.Drawing.Point(328, 47);
            this.ztbDiff.Name = "ztbDiff";
            this.ztbDiff.Protected = true;
            this.ztbDiff.ProtectedSperre = true;
            this.ztbDiff.ReadOnly = true;
            this.ztbDiff.Size = new System.Drawing.Size(120, 21);
            this.ztbDiff.TabIndex = 29;
            this.ztbDiff.TabStop = false;
            this.ztbDiff.Text = "0,00";
            this.ztbDiff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbDiff
            // 
            this.lbDiff.Enabled = false;
            this.lbDiff.Location = new System.Drawing.Point(185, 47);
            this.lbDiff.Name = "lbDiff";
            this.lbDiff.Size = new System.Drawing.Size(141, 21);
            this.lbDiff.TabIndex = 30;
            this.lbDiff.Text = "Brutto-Fehlbetrag (H/S)";
            this.lbDiff.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbRestAufteilen
            // 
            this.tbRestAufteilen.BackColor = System.Drawing.Color.Beige;
            this.tbRestAufteilen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbRestAufteilen.Location = new System.Drawing.Point(328, 20);
            this.tbRestAufteilen.MaxValue = new decimal(new int[] {
                                                                      999999999,
                                                                      0,
                                                                      0,
                                                                      0});
            this.tbRestAufteilen.MinValue = new decimal(new int[] {
                                                                      999999999,
                                                                      0,
                                                                      0,
                                                                      -2147483648});
            this.tbRestAufteilen.Name = "tbRestAufteilen";
            this.tbRestAufteilen.Protected = true;
            this.tbRestAufteilen.ProtectedSperre = true;
            this.tbRestAufteilen.ReadOnly = true;
            this.tbRestAufteilen.Size = new System.Drawing.Size(120, 21);
            this.tbRestAufteilen.Value = new decimal(new int[] {
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   131072});
            this.tbRestAufteilen.TabIndex = 1;
            this.tbRestAufteilen.TabStop = false;
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 20);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 21);
            this.label17.TabIndex = 22;
            this.label17.Text = "Ausgangsbetrag";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbAusgangsbetrag
            // 
            this.tbAusgangsbetrag.BackColor = System.Drawing.Color.Beige;
            this.tbAusgangsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAusgangsbetrag.Location = new System.Drawing.Point(112, 20);
            this.tbAusgangsbetrag.MaxValue = new decimal(new int[] {
                                                                       -727379969,
                                                                       232,
                                                                       0,
                                                                       0});
            this.tbAusgangsbetrag.MinValue = new decimal(new int[] {
                                                                       -727379969,
                                                                       232,
                                                                       0,
                                                                       -2147483648});
            this.tbAusgangsbetrag.Name = "tbAusgangsbetrag";
            this.tbAusgangsbetrag.Protected = true;
            this.tbAusgangsbetrag.ProtectedSperre = true;
            this.tbAusgangsbetrag.ReadOnly = true;
            this.tbAusgangsbetrag.Size = new System.Drawing.Size(120, 21);
            this.tbAusgangsbetrag.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            this.tbAusgangsbetrag.TabIndex = 0;
            this.tbAusgangsbetrag.TabStop = false;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(253, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(72, 21);
            this.label19.TabIndex = 21;
            this.label19.Text = "Restbetrag";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buVerbuchen
            // 
            this.buVerbuchen.ImageIndex = 5;
            this.buVerbuchen.Name = "buVerbuchen";
            this.buVerbuchen.Text = "Buchen";
            this.buVerbuchen.ToolTipText = "Buchen der ausgewählten Buchung- F3";
            // 
            // gbBuchungsnachweis
            // 
            this.gbBuchungsnachweis.Controls.Add(this.lvAufteilungListView);
            this.gbBuchungsnachweis.Location = new System.Drawing.Point(0, 56);
            this.gbBuchungsnachweis.Name = "gbBuchungsnachweis";
            this.gbBuchungsnachweis.Size = new System.Drawing.Size(397, 413);
            this.gbBuchungsnachweis.TabIndex = 53;
            this.gbBuchungsnachweis.TabStop = false;
            this.gbBuchungsnachweis.Text = "Buchungsnachweis";
            // 
            // lvAufteilungListView
            // 
            this.lvAufteilungListView.AllowColumnReorder = true;
            this.lvAufteilungListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvAufteilungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                   this.chKontoSoll,
                                                                                                   this.chKontoHaben,
                                                                                                   this.chBetrag,
                                                                                                   this.chSteuer,
                                                                                                   this.chKST,
                                                                                                   this.chKTR});
            this.lvAufteilungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAufteilungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAufteilungListView.FullRowSelect = true;
            this.lvAufteilungListView.GridLines = true;
            this.lvAufteilungListView.HideSelection = false;
            this.lvAufteilungListView.Location = new System.Drawing.Point(3, 17);
            this.lvAufteilungListView.Name = "lvAufteilungListView";
            this.lvAufteilungListView.Protected = false;
            this.lvAufteilungListView.Size = new System.Drawing.Size(391, 393);
            this.lvAufteilungListView.TabIndex = 0;
            this.lvAufteilungListView.TabStop = false;
            this.lvAufteilungListView.UseCompatibleStateImageBehavior = false;
            this.lvAufteilungListView.View = System.Windows.Forms.View.Details;
            this.lvAufteilungListView.ItemActivate += new System.EventHandler(this.lvAufteilungListView_ItemActivate);
            this.lvAufteilungListView.SelectedIndexChanged += new System.EventHandler(this.AufteilungListView_SelectedIndexChanged);
            // 
            // chKontoSoll
            // 
            this.chKontoSoll.Text = "Konto Soll";
            this.chKontoSoll.Width = 70;
            // 
            // chKontoHaben
            // 
            this.chKontoHaben.Text = "Konto Haben";
            this.chKontoHaben.Width = 85;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Betrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 69;
            // 
            // chSteuer
            // 
            this.chSteuer.Text = "Steuer";
            this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chKST
            // 
            this.chKST.Text = "KST";
            this.chKST.Width = 46;
            // 
            // chKTR
            // 
            this.chKTR.Text = "KTR";
            this.chKTR.Width = 41;
            // 
            // AufteilenBuchenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(871, 470);
            this.Controls.Add(this.gbBuchungsnachweis);
            this.Controls.Add(this.tcFormular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AufteilenBuchenDialog";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "AufteilenBuchen";
            this.Controls.SetChildIndex(this.tcFormular, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.Controls.SetChildIndex(this.gbBuchungsnachweis, 0);
            this.tcFormular.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbAufteilung.ResumeLayout(false);
            this.gbAufteilung.PerformLayout();
            this.gbAusgangswerte.ResumeLayout(false);
            this.gbAusgangswerte.PerformLayout();
            this.gbBuchungsnachweis.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		#endregion

		/// <summary>
		/// Moves buVerbuchen to position 3 of the toolbar; Insert needs at least three buttons left
		/// after Remove. Every action button starts disabled until UpdateButtons decides.
		/// </summary>
		private void ButtonStart()
		{
			this.toolBar.Buttons.Remove(this.buVerbuchen);
			this.toolBar.Buttons.Insert(3, this.buVerbuchen);
			buNeu.Enabled = false;
			buBearbeiten.Enabled = false;
			buLöschen.Enabled = false;
			buVerbuchen.Enabled = false;
			buSpeichern.Enabled = false;
			buVerwerfen.Enabled = false;
		}

		protected override void UpdateButtons()
		{
			if(this.aktAufteilung != null)
			{
				this.buVerwerfen.Enabled=this.aktAufteilung.Modified;
				this.buSpeichern.Enabled=this.aktAufteilung.Modified;
				// Booking needs edit mode off and both gross sums equal to the posting amount; for
				// a posting of 119.00 that means summeSoll 119.00 and summeHaben 119.00.
				this.buVerbuchen.Enabled= (!editiermodus && (summeHaben == aktBuchung.Betrag && summeSoll == aktBuchung.Betrag));
				// Only Sachkonto entries may be split or edited; Lieferant and Kunde entries stay
				// as they are.
				this.buNeu.Enabled= (!editiermodus && this.aktHilfskonto != null && this.aktHilfskonto.Konto.KontoArt == KontoArt.Sachkonto);
				this.buBearbeiten.Enabled= (!editiermodus && this.aktHilfskonto != null && this.aktHilfskonto.Konto.KontoArt == KontoArt.Sachkonto);
				// Rows 0 and 1 cannot be deleted; after LoadKonten these are the original Soll and
				// Haben entries.
				this.buLöschen.Enabled= (!editiermodus && this.lvAufteilungListView.SelectedItems.Count > 0 && this.lvAufteilungListView.SelectedItems[0].Index > 1);
			}
			else
			{
				// Without a split record only Neu and booking are offered.
				this.buNeu.Enabled = true;
				this.buVerbuchen.Enabled = true;
				this.buSpeichern.Enabled = false;
				this.buVerwerfen.Enabled = false;
				this.buBearbeiten.Enabled = false;
				this.buLöschen.Enabled = false;
			}
		}

		/// <summary>
		/// Exposes the split record to the base form as its current record.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get{return this.aktAufteilung;}
		}


		#region Datenfelder Laden und Berechnen

		/// <summary>
		/// Rebuilds the list from scratch and clears the mask; each row's Tag keeps its Hilfskonto
		/// so the selection handler can get it back.
		/// </summary>
		private void ListViewLaden( System.Collections.IList Konten )
		{
			lvAufteilungListView.Items.Clear();
			LeereMaskeLaden( this.gbAufteilung );
			foreach (Hilfskonto hk in Konten)
			{
				ListViewItem item = new System.Windows.Forms.ListViewItem(new string[this.lvAufteilungListView.Columns.Count]);
				// The account number goes in column 0 for a Soll entry or column 1 for a Haben
				// entry; the other column stays empty.
				if(hk.KontoSeite == KontoSeite.Soll)
				{
					item.SubItems[0].Text = hk.Konto.KontoNr.ToString();
				}
				else
				{
					item.SubItems[1].Text = hk.Konto.KontoNr.ToString();
				}
				// Column 2 shows the net amount and column 3 the tax as gross minus net, e.g.
				// gross 119.00 and net 100.00 give 100.00 and 19.00, formatted in the current
				// culture.
				item.SubItems[2].Text = hk.NettoBetrag.ToString("n2");
                item.SubItems[3].Text = (hk.BruttoBetrag - hk.NettoBetrag).ToString("n2");
				if(hk.Kostenstelle != null)
				{
					item.SubItems[4].Text = hk.Kostenstelle.Nummer.ToString();
				}
				if(hk.Kostenträger != null)
				{
					item.SubItems[5].Text = hk.Kostenträger.Nummer.ToString();
				}
				item.Tag = hk;

				this.lvAufteilungListView.Items.Add(item);
			}
		}

		/// <summary>
		/// Seeds the split with exactly two entries, one for the posting's Soll account and one for
		/// its Haben account, after clearing any earlier entries. It also adds both side labels to
		/// cobKonto, saves the record at once and fills the list.
		/// </summary>
		private void LoadKonten()
		{
            aktAufteilung.Steuerschlüssel = aktBuchung.Steuerschlüssel;
            aktAufteilung.AusgangsBetrag = aktBuchung.Betrag;
			this.tbAusgangsbetrag.Value = aktBuchung.Betrag;
			this.tbRestAufteilen.Value = 0.00m;
		    
            aktAufteilung.Konten.Clear();
			#region Soll-Konto
			// This label format must match the strings built in MaskeLaden, Speichern and
			// cobKonto_SelectedIndexChanged, which find the side by comparing text.
			cobKonto.Items.Add(aktBuchung.KontoSoll.KontoArt.Bezeichnung + aktBuchung.KontoSoll.KontoNr);
			aktHilfskonto = new Hilfskonto();
            
			aktHilfskonto.Konto = aktBuchung.KontoSoll;
			aktHilfskonto.KontoSeite = KontoSeite.Soll;

            //wenn es kein NullSchlüssel ist, dann einen "Basiswert" wählen
            if(aktSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
            {
                // With a real tax key, a tax account (Mehrwertst or Vorst) gets the posting amount
                // minus the first tax amount and is marked Netto, e.g. 119.00 - 19.00 = 100.00;
                // any other account keeps the full amount as Brutto.
                if(aktBuchung.KontoSoll.Funktion == KontoFunktion.Mehrwertst || aktBuchung.KontoSoll.Funktion == KontoFunktion.Vorst)
                {
                    aktHilfskonto.Betrag = aktBuchung.Betrag - aktBuchung.SteuerBetrag[0];
                    aktHilfskonto.BruttoNetto = BruttoNetto.Netto;
                }
                else
                {
                    aktHilfskonto.Betrag = aktBuchung.Betrag;
                    aktHilfskonto.BruttoNetto = BruttoNetto.Brutto;
                }
            }
            else
            {
                // With the null key nothing is taxed, so the full amount is taken as gross.
                aktHilfskonto.Betrag = aktBuchung.Betrag;
                aktHilfskonto.BruttoNetto = BruttoNetto.Brutto;
            }


			aktHilfskonto.BuchungText = aktBuchung.BuchungText;
            // The entry takes the account's own tax key, unless the posting uses the null key,
            // which is then kept.
            aktHilfskonto.Steuerschlüssel = aktSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel ? aktBuchung.KontoSoll.Steuerschlüssel : aktSteuerschlüssel;
			aktHilfskonto.Kostenstelle = null;
			aktHilfskonto.Kostenträger = null;

            aktAufteilung.Konten.Add(aktHilfskonto);
			#endregion
			#region Haben-Konto

			// Same rules as the Soll entry, applied to the Haben account; afterwards aktHilfskonto
			// is this Haben entry until a row is selected.
			cobKonto.Items.Add(aktBuchung.KontoHaben.KontoArt.Bezeichnung + aktBuchung.KontoHaben.KontoNr);
			aktHilfskonto = new Hilfskonto();

			aktHilfskonto.Konto = aktBuchung.KontoHaben;
			aktHilfskonto.KontoSeite = KontoSeite.Haben;

            //wenn es kein NullSchlüssel ist, dann einen "Basiswert" wählen
            if (aktSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel)
            {
                if (aktBuchung.KontoHaben.Funktion == KontoFunktion.Mehrwertst || aktBuchung.KontoHaben.Funktion == KontoFunktion.Vorst)
                {
                    aktHilfskonto.Betrag = aktBuchung.Betrag - aktBuchung.SteuerBetrag[0];
                    aktHilfskonto.BruttoNetto = BruttoNetto.Netto;
                }
                else
                {
                    aktHilfskonto.Betrag = aktBuchung.Betrag;
                    aktHilfskonto.BruttoNetto = BruttoNetto.Brutto;
                }
            }
            else
            {
                aktHilfskonto.Betrag = aktBuchung.Betrag;
                aktHilfskonto.BruttoNetto = BruttoNetto.Brutto;
            }
			aktHilfskonto.BuchungText = aktBuchung.BuchungText;
            aktHilfskonto.Steuerschlüssel = aktSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel ? aktBuchung.KontoHaben.Steuerschlüssel : aktSteuerschlüssel;
			aktHilfskonto.Kostenstelle = null;
			aktHilfskonto.Kostenträger = null;

            aktAufteilung.Konten.Add(aktHilfskonto);
			#endregion

            aktAufteilung.Save();

			ListViewLaden( aktAufteilung.Konten );
		}

		/// <summary>
		/// Aufteilen der Buchung
		/// </summary>
		private void Aufteilen()
		{
			// Opens the mask for a new split off the selected entry, prefilled with the remainder
			// in tbRestAufteilen. A Brutto entry takes the remainder as is; a Netto entry reduces
			// it by its tax rate through FMath.BruttoSteuernAbschlagen, with rate 0 when it has no
			// key. With no entry selected nothing happens.
			if(aktHilfskonto != null)
            {
                decimal aufteilbetrag = (aktHilfskonto.BruttoNetto == BruttoNetto.Brutto ? tbRestAufteilen.Value : (FMath.BruttoSteuernAbschlagen(tbRestAufteilen.Value, aktHilfskonto.Steuerschlüssel != null ? aktHilfskonto.Steuerschlüssel.Steuersatz : 0)));
                // Edit mode is switched on before the amount and pickers are set; bearbeitet stays
                // false, so Speichern treats this as a new split.
                Editiermodus(true);
                this.tbBetragAufteilen.Value = aufteilbetrag;
				// Cost centre and cost unit pickers are editable only when the parameters enable
				// that accounting.
				this.KSTPicker.Protected = !aktParameter.KSTRechnung;
				this.KTRPicker.Protected = !aktParameter.KTRRechnung;
				this.cobBuchText.Text = aktBuchung.BuchungText;
				this.ucKonto.Focus();
			}
		}
		#endregion

		/// <summary>
		/// Löschen der Aufteilung
		/// </summary>
		protected override void Löschen()
		{
			// Removes the selected Sachkonto entry and recalculates. Checking the button state
			// applies the UpdateButtons rules here too, so rows 0 and 1 and edit mode block
			// deletion.
			if(!buLöschen.Enabled)
				return;
			// löschen von nicht Sachkonten ist nicht erlaubt.
			if(aktHilfskonto == null)
				return;
			if (aktHilfskonto.Konto.KontoArt != KontoArt.Sachkonto)
				return;

			this.aktAufteilung.Löschen(aktHilfskonto, this.aktAufteilung.Konten);
			ListViewLaden(this.aktAufteilung.Konten);

			// Restberechnung may call Aufteilen and switch edit mode on when the sides no longer
			// balance; the next line switches it off again and MaskenLaden reselects the first
			// row.
			Restberechnung();

			Editiermodus(false);
			MaskenLaden();
		}

		/// <summary>
		/// Verbuchen des Datensatzes
		/// </summary>
		private void Verbuchen()
		{

			#region Verbuchen
			// Books only while buVerbuchen is enabled, since F3 and Speichern call this too, and
			// only after a yes/no confirmation. On success DialogResult OK closes the modal
			// dialog; an ApplicationException is shown and the dialog stays open, other exceptions
			// pass on.
			if(buVerbuchen.Enabled)
			{
				DialogResult dr = MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Buchung starten?"), WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(dr == DialogResult.Yes)
				{
					try
					{
						this.aktAufteilung.Verbuchen();
						this.DialogResult = DialogResult.OK;
					}
					catch (ApplicationException e)
					{
						WindowsControlLibrary.Misc.ZephirEvents.Notification(e);
					}
				}
			}
			#endregion
		}

		/// <summary>
		/// Neue Aufteilung beginnen
		/// </summary>
		protected override void Neu()
		{
			Aufteilen();
		}

		/// <summary>
		/// Ausgewählte Aufteilung bearbeiten
		/// </summary>
		protected override void Bearbeiten()
		{
			// A Sachkonto entry goes into edit mode with bearbeitet set, so the next Speichern
			// replaces it instead of splitting it. A Lieferant or Kunde entry only gets a message;
			// other account kinds and no selection do nothing.
			if(aktHilfskonto != null && aktHilfskonto.Konto.KontoArt == KontoArt.Sachkonto)
			{
				Editiermodus(true);
				bearbeitet = true;
				this.ucKonto.Focus();
				this.KSTPicker.Protected = !aktParameter.KSTRechnung;
				this.KTRPicker.Protected = !aktParameter.KTRRechnung;
				UpdateButtons();
			}
			else if(aktHilfskonto != null
				&& (aktHilfskonto.Konto.KontoArt == KontoArt.Lieferant || aktHilfskonto.Konto.KontoArt == KontoArt.Kunde))
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Personenkonto kann nicht aufgeteilt werden!"));
			}
		}

		/// <summary>
		/// Speichern der Aufteilung, im Ansichtsmodus wird verbucht
		/// </summary>
		protected override bool Speichern()
		{
			// Outside edit mode with booking allowed, save books the split instead. Otherwise the
			// mask is validated and either a new entry is created, its amount taken off the
			// selected one, or the edited entry is replaced; then list, sums and buttons are
			// refreshed.
			if(!editiermodus && buVerbuchen.Enabled)
			{
				Verbuchen();
				return true;
			}
			// Nothing to save returns true so the caller goes on.
			if(!buSpeichern.Enabled || !buSpeichern.Visible)
				return true;
			if(!this.ValidateAllControls(this.tcFormular))
				return false;

			try
			{
				if(!bearbeitet)
				{
					// A new split needs an account, a tax key and a nonzero amount.
					if(ucKonto.Konto == null || ucStSchl.Steuerschlüssel == null || tbBetragAufteilen.Value == 0)
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Es sind nicht alle benötigten Felder ausgefüllt!"));
					}
					// A tax key with ID 0 skips the check against the chosen account.
					if(ucStSchl.StSchlID != 0 && !aktAufteilung.SteuerschlüsselPrüfen(ucKonto.Konto))
					{
						throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der eingegebene Steuerschlüssel ist nicht korrekt!"));
					}

					// Betrag vom Ausgangskonto abziehen und neue Aufteilung anlegen
					aktHilfskonto.Betrag = aktHilfskonto.Betrag - tbBetragAufteilen.Value;
					// The line above takes the amount off the source entry, e.g. 119.00 minus a
					// split of 40.00 leaves 79.00; the source stays in Konten and the new entry is
					// appended below.
					aktAufteilung.AufteilBetragPrüfen(aktAufteilung.BruttoBetrag, aktBuchung.Betrag);
					// From here aktHilfskonto is the new entry, no longer the source.
					aktHilfskonto = new Hilfskonto();
				}
				else
				{
					// When editing, the old entry is removed and the refilled object is appended
					// again, so it moves to the end of the list.
					aktAufteilung.Konten.Remove(aktHilfskonto);
				}

				aktHilfskonto.Konto = ucKonto.Konto;
				// The side comes from the cobKonto label: the Haben label means Haben, any other
				// text means Soll; if both sides had the same label, Haben would win.
				aktHilfskonto.KontoSeite = (string)cobKonto.SelectedItem == aktBuchung.KontoHaben.KontoArt.Bezeichnung + aktBuchung.KontoHaben.KontoNr ? KontoSeite.Haben : KontoSeite.Soll;
				aktHilfskonto.Betrag = tbBetragAufteilen.Value;
				aktHilfskonto.BuchungText = cobBuchText.Text;
				aktHilfskonto.Steuerschlüssel = ucStSchl.Steuerschlüssel;
				aktHilfskonto.Kostenstelle = KSTPicker.Kostenstelle;
				// The cost unit picker returns its choice through the same Kostenstelle property
				// as the cost centre picker.
				aktHilfskonto.Kostenträger = KTRPicker.Kostenstelle;
				aktHilfskonto.BruttoNetto = (BruttoNetto)cobBruttoNetto.SelectedItem;
				aktAufteilung.Konten.Add(aktHilfskonto);
				aktAufteilung.Save();
				bearbeitet = false;

				ListViewLaden(aktAufteilung.Konten);
				Restberechnung();
				Editiermodus(false);
				// Reject runs after Save and before MaskenLaden changes the selection, whose
				// handler asks to save whenever aktAufteilung.Modified is set.
				aktAufteilung.Reject();
				UpdateButtons();
				MaskenLaden();
				return true;
			}
			catch (ApplicationException exp)
			{
				// Any ApplicationException, also from the checks above, is shown; the mask stays
				// in edit mode and false is returned.
				WindowsControlLibrary.Misc.ZephirEvents.Notification(exp);
				UpdateButtons();
				return false;
			}
		}

        /// <summary>
        /// Sums gross amounts per side, decides whether the split balances and updates the
        /// difference display. Example: posting 119.00 with Soll entries 100.00 + 19.00 and Haben
        /// entry 119.00 gives both sums 119.00 and diff 0; with Haben 100.00 the diff is -19.00.
        /// </summary>
        private void Restberechnung()
        {
            try
            {
                summeSoll = 0.00m;
                summeHaben = 0.00m;

                #region berechnung der KontoSeiten
                foreach (Hilfskonto hk in aktAufteilung.Konten)
                {
                    if (hk.KontoSeite == KontoSeite.Soll)
                    {
                        summeSoll += hk.BruttoBetrag;
                    }
                    else
                    {
                        summeHaben += hk.BruttoBetrag;
                    }
                }
                #endregion

                decimal diff = summeHaben - summeSoll;

                #region Buchungsbutton aktivieren?
                // Balance needs equal sides and a Soll sum equal to the starting amount; otherwise
                // the remainder turns red and Aufteilen reopens the mask for the selected entry.
                if (diff == 0 && aktAufteilung.AusgangsBetrag == summeSoll)
                {
                    // The UpdateButtons call at the end recomputes buVerbuchen.Enabled from the
                    // sums, the posting amount and edit mode, so its rule decides the final state.
                    buVerbuchen.Enabled = true;
                    this.tbRestAufteilen.ForeColor = System.Drawing.Color.Black;
                    Editiermodus(false);
                }
                else
                {
                    buVerbuchen.Enabled = false;
                    this.tbRestAufteilen.ForeColor = System.Drawing.Color.Red;
                    Aufteilen();
                }
                #endregion

                #region fehlerhafte diff hervorheben
                // A nonzero difference is shown bold and enabled; zero uses the form font and
                // greys out both label and box.
                bool isFalscheDiff = diff != 0;

                this.ztbDiff.Text = diff.ToString("N2");
                this.ztbDiff.Font = isFalscheDiff ? boldFont : Font;
                this.ztbDiff.Enabled = isFalscheDiff;
                this.lbDiff.Font = ztbDiff.Font;
                this.lbDiff.Enabled = isFalscheDiff;
                #endregion

                this.UpdateButtons();
            }
            catch (ApplicationException exp)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(exp);
            }
        }

		/// <summary>
		/// Nicht gespeicherte Änderungen verwerfen
		/// </summary>
		protected override void Verwerfen()
		{
			// Only in edit mode: drops pending changes, clears bearbeitet, leaves edit mode and
			// reruns the selection handler with null arguments so the mask is reloaded from the
			// selected entry.
			if(this.editiermodus)
			{
				this.aktAufteilung.Reject();
				bearbeitet = false;
				this.Editiermodus(false);
				this.lvAufteilungListView.Focus();
				this.AufteilungListView_SelectedIndexChanged(null, null);
			}
		}

		protected override void Schnelldrucken(){}

		protected override void Kopieren(){}

		/// <summary>
		/// Focuses the list and selects its first row, which raises the selection handler that
		/// fills the mask; an empty list leaves the mask as it is.
		/// </summary>
		protected override void MaskenLaden()
		{
			lvAufteilungListView.Focus();
			if(this.lvAufteilungListView.Items.Count > 0)
			{
				this.lvAufteilungListView.Items[0].Focused = true;
				this.lvAufteilungListView.Items[0].Selected = true;
			}
		}

		protected override void Drucken(){}

		private void Springen()
		{
			MaskenLaden();
		}

		#region Steuerberechnung
		/// <summary>
		/// Takes the tax key from the picker and derives the other amount from tbBetragAufteilen: a
		/// Netto entry adds tax via FMath.NettoSteuernAufschlagen, a Brutto entry removes it via
		/// FMath.BruttoSteuernAbschlagen, each rounded, with rate 0 without a key. Results go to
		/// aktAufteilung, not to the entry, and the tax box shows their difference.
		/// </summary>
		private void SteuerBerechnen()
		{
			aktSteuerschlüssel = this.ucStSchl.Steuerschlüssel;
			BruttoNetto bruttoNetto = (BruttoNetto)cobBruttoNetto.SelectedItem;
			if(bruttoNetto == BruttoNetto.Netto)
            {
                aktAufteilung.NettoBetrag = tbBetragAufteilen.Value;
                aktAufteilung.BruttoBetrag = FMath.Round(FMath.NettoSteuernAufschlagen(tbBetragAufteilen.Value, aktSteuerschlüssel != null ? aktSteuerschlüssel.Steuersatz : 0));
            }
            else
            {
                aktAufteilung.BruttoBetrag = tbBetragAufteilen.Value;
                aktAufteilung.NettoBetrag = FMath.Round(FMath.BruttoSteuernAbschlagen(tbBetragAufteilen.Value, aktSteuerschlüssel != null ? aktSteuerschlüssel.Steuersatz : 0));
            }

            
            this.tbSteuer.Value = aktAufteilung.BruttoBetrag - aktAufteilung.NettoBetrag;
			tbNettoBetrag.Value = aktAufteilung.NettoBetrag;
			tbBruttoBetrag.Value = aktAufteilung.BruttoBetrag;
		}
		#endregion

		/// <summary>
		/// Ausgewählten Datensatz anzeigen lassen
		/// </summary>
		/// <param name="hk"></param>
		private void MaskeLaden(Hilfskonto hk)
		{
			// Copies an entry into the mask. Setting cobKonto.SelectedItem raises
			// cobKonto_SelectedIndexChanged, which shows that side's remainder; the account and
			// Brutto/Netto handlers only act in edit mode, which the selection handler leaves
			// before calling this.
			cobBuchText.Text = hk.BuchungText;
			cobKonto.SelectedItem = hk.KontoSeite == KontoSeite.Haben ? aktBuchung.KontoHaben.KontoArt.Bezeichnung + aktBuchung.KontoHaben.KontoNr : aktBuchung.KontoSoll.KontoArt.Bezeichnung + aktBuchung.KontoSoll.KontoNr;

			tbNettoBetrag.Value = hk.NettoBetrag;
			tbBruttoBetrag.Value = hk.BruttoBetrag;
			tbSteuer.Value = hk.BruttoBetrag - hk.Betrag;
			ucKonto.Konto = hk.Konto;

			this.ucStSchl.Steuerschlüssel = hk.Steuerschlüssel;
			KSTPicker.Kostenstelle = hk.Kostenstelle;
			KTRPicker.Kostenstelle = hk.Kostenträger;
            tbBetragAufteilen.Value = hk.Betrag;
			cobBruttoNetto.SelectedItem = hk.BruttoNetto;
		}


		#region Events

		/// <summary>
		/// Recomputes tax when the amount box is validated. A gross amount above the starting
		/// amount shows a message and refocuses the box, but e.Cancel is not set, so validation
		/// still passes.
		/// </summary>
		private void tbBetrag_Validating(object sender, CancelEventArgs e)
		{
			SteuerBerechnen();
			if(aktAufteilung.BruttoBetrag > aktAufteilung.AusgangsBetrag)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der eingegebene Betrag ist zu groß!\nBitte korrigieren Sie Ihre Eingabe!"));
				this.tbBetragAufteilen.Focus();
			}
		}

		/// <summary>
		/// Runs on every selection change, including to no selection. Pending changes trigger the
		/// base save prompt, edit mode always ends, then the selected row's Hilfskonto becomes
		/// aktHilfskonto and its key aktSteuerschlüssel.
		/// </summary>
		private void AufteilungListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            if (aktAufteilung.Modified)
            {
                Speicherabfrage();
                bearbeitet = false;
            }
            else if(!aktAufteilung.Modified && bearbeitet)
            {
                bearbeitet = false;
            }

            Editiermodus(false);

			if(this.lvAufteilungListView.SelectedItems.Count > 0)
			{
				aktHilfskonto = (Hilfskonto)this.lvAufteilungListView.SelectedItems[0].Tag;
				MaskeLaden(aktHilfskonto);
				aktSteuerschlüssel = aktHilfskonto.Steuerschlüssel;
			}
            else
            {
                aktHilfskonto = null;
            }
			UpdateButtons();
		}

		/// <summary>
		/// Activating a row starts editing it.
		/// </summary>
		private void lvAufteilungListView_ItemActivate(object sender, EventArgs e)
		{
			Bearbeiten();
		}
		#endregion

		public override ZephirListView ActiveListView
		{
			get{return this.lvAufteilungListView;}
		}

        /// <summary>
        /// Sets the base edit flag and the editable state of the edit group; the tax picker's
        /// protection follows the same flag.
        /// </summary>
        protected override void Editiermodus(bool editable)
        {
            this.editiermodus = editable;
            this.SetEditable(this.gbAufteilung, editable);
            this.ucStSchl.Protected = !editable;
        }
        #region Bedienelemente

        /// <summary>
        /// Tastaturreaktion ESCAPE
        /// </summary>
		private void Escape()
		{
			// Escape discards edits while editing, otherwise closes the dialog.
			if(this.editiermodus)
			{
				Verwerfen();
			}
			else
			{
				Close();
			}
		}

		#region Toolbar

		/// <summary>
		/// F2 saves, or books outside edit mode as Speichern decides, and F3 books; both keys count
		/// as handled whatever the outcome, all others go to the base form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			Keys keyPress = keyData;
			switch(keyPress)
			{
				case Keys.F2:
					this.Speichern();
					return true;
				case Keys.F3:
					this.Verbuchen();
					return true;
				default:
					return base.ProcessCmdKey (ref msg ,keyData);
			}
		}

		/// <summary>
		/// The booking button added by this form is handled here; every other toolbar button goes
		/// to the base handler.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == this.buVerbuchen)
			{
				Verbuchen();
			}
			else
			{
				base.OnToolbarButtonClick(e);
			}
		}

		#endregion

		#endregion

		private void ucKonto_KontoAusgewählt(object sender, EventArgs e)
		{
            // When an account is picked in edit mode, the tax picker gets the key
            // SteuerschlüsselTest returns for the account's own key ID; the account's
            // Steuerschlüssel must not be null here.
            if (editiermodus && ucKonto.Konto != null)
            {
                ucStSchl.Steuerschlüssel = this.aktAufteilung.SteuerschlüsselTest(ucKonto.Konto.Steuerschlüssel.ID);
            }
		}

		private void cobKonto_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Shows the remainder of the chosen side as starting amount minus that side's gross
            // sum, e.g. 119.00 - 100.00 = 19.00; before Restberechnung first runs both sums are 0,
            // so the full amount shows. In edit mode a non-Sachkonto side gets a warning but stays
            // selected.
            if ((string)cobKonto.SelectedItem == aktBuchung.KontoSoll.KontoArt.Bezeichnung + aktBuchung.KontoSoll.KontoNr)
			{
				tbRestAufteilen.Value = aktAufteilung.AusgangsBetrag - summeSoll;

                if (aktBuchung.KontoSoll.KontoArt != KontoArt.Sachkonto && editiermodus)
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Personenkonto kann nicht aufgeteilt werden!"));
                }
			}
			else
			{
				tbRestAufteilen.Value = aktAufteilung.AusgangsBetrag - summeHaben;
                if (aktBuchung.KontoHaben.KontoArt != KontoArt.Sachkonto && editiermodus) 
                {
                    WindowsControlLibrary.Misc.ZephirEvents.Notification(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Personenkonto kann nicht aufgeteilt werden!"));
                }
			}
		}

		private void cobBruttoNetto_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Applies a changed Brutto/Netto choice to the current entry at once and recomputes
            // tax, but only in edit mode, outside design mode and loading, and only when the value
            // really differs; with no entry selected it returns early.
            BruttoNetto tmp = (BruttoNetto)cobBruttoNetto.SelectedItem;
            if(this.aktHilfskonto == null)
            {
                return;
            }

            if(this.editiermodus && !this.DesignMode && !this.isLoading && tmp != this.aktHilfskonto.BruttoNetto)
            {
                this.aktHilfskonto.BruttoNetto = tmp;
                SteuerBerechnen();
            }
		}
	}
}
