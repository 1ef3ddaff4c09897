using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Belege.Bedarfsliste
{
	public partial class BedarfsFormular
	{
		private IContainer components;

		private ZephirListView lvBedarf;

		private ColumnHeader chArtikelnummer;

		private ColumnHeader chBezeichnung;

		private ColumnHeader chLager;

		private ColumnHeader chVerfügt;

		private ColumnHeader chBestellmenge;

		private ColumnHeader chLetzterEK;

		private ColumnHeader chLieferant;

		private ZephirLabel label1;

		private DecimalTextBox tbGesamtwert;

		private ColumnHeader chGesamtpreis;

		private ColumnHeader chBestand;

		private ColumnHeader chBestellt;

		private ColumnHeader chInProduktion;

		private ZephirComboBox cobAuswertungsart;

		private ZephirLabel label2;

		private ColumnHeader chMin;

		private ColumnHeader chMax;

		private GroupBox focusableGroupBox1;

		private ColumnHeader chEKP;

		private ColumnHeader chLieferfrist;

		private ZephirLabel laPositionen;

		private ZephirCheckBox cbAuchOhneLagerpflege;

		private ZephirCheckBox cbDirektartikelAnzeigen;

		private WinFormsDateTimePicker dateBenötigtBis;

		private ZephirCheckBox cbNurArtikelBisDatum;

		private ColumnHeader chNorm;

		private ZephirCheckBox cbProduktionsartikelAnzeigen;

		private ColumnHeader chReserviert;

		private ZephirLabel label3;

		private ZephirLabel label4;

		private ZephirTextBox tbAuftrag;

		private ZephirButton buAuftrag;

		private ZephirTextBox tbLieferant;

		private ZephirButton buLieferant;

		private ColumnHeader chEinheit;

		private ColumnHeader chArt;

		private ZephirCheckBox cbDelegierteAusblenden;

		private ZephirCheckBox cbMitAbrufbestellungen;

		private ZephirCheckBox cbMitAbrufaufträgen;

		private ZephirTextBox tbSuche;

		private ZephirLabel label9;

		private ZephirCheckBox cbMitBestandslimit;

		private ColumnHeader chBestellmengeEK;

		private ColumnHeader chEinheitEK;

		private ImageList imageList2;

		private ToolStripButton tsPreisvergleich;

		private ToolStripButton tsPreisanfrage;

		private ToolStripButton tsBestellen;

		private ToolStripButton tsDelegieren;

		private ZephirCheckBox cbLBSAnzeigen;

		private ColumnHeader chWährung;

		private ColumnHeader chBezeichnung2;

		private ColumnHeader chABC;

		private ZephirLabel laArtikelKat;

		private ZephirCheckBox cbNurCARtikel;

		private KategorienPicker ucArtikelkategorie;

		private ZephirCheckBox cbBestellungAuftrag;

		private Button buErwSuchEinst;

		protected System.Windows.Forms.Timer suchTimer;

		private ZephirCheckBox cbLagersplitten;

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
			components = new System.ComponentModel.Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(BedarfsFormular));
			suchTimer = new System.Windows.Forms.Timer(components);
			lvBedarf = new ZephirListView();
			chArt = new ColumnHeader();
			chArtikelnummer = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chBestellmenge = new ColumnHeader();
			chEinheit = new ColumnHeader();
			chEKP = new ColumnHeader();
			chGesamtpreis = new ColumnHeader();
			chLieferant = new ColumnHeader();
			chWährung = new ColumnHeader();
			chLieferfrist = new ColumnHeader();
			chLager = new ColumnHeader();
			chBestand = new ColumnHeader();
			chBestellt = new ColumnHeader();
			chInProduktion = new ColumnHeader();
			chVerfügt = new ColumnHeader();
			chReserviert = new ColumnHeader();
			chMin = new ColumnHeader();
			chNorm = new ColumnHeader();
			chMax = new ColumnHeader();
			chLetzterEK = new ColumnHeader();
			chBestellmengeEK = new ColumnHeader();
			chEinheitEK = new ColumnHeader();
			chBezeichnung2 = new ColumnHeader();
			chABC = new ColumnHeader();
			tbGesamtwert = new DecimalTextBox();
			label1 = new ZephirLabel();
			imageList2 = new ImageList(components);
			cobAuswertungsart = new ZephirComboBox();
			label2 = new ZephirLabel();
			focusableGroupBox1 = new GroupBox();
			cbLagersplitten = new ZephirCheckBox();
			buErwSuchEinst = new Button();
			cbBestellungAuftrag = new ZephirCheckBox();
			ucArtikelkategorie = new KategorienPicker();
			laArtikelKat = new ZephirLabel();
			cbNurCARtikel = new ZephirCheckBox();
			cbLBSAnzeigen = new ZephirCheckBox();
			cbMitBestandslimit = new ZephirCheckBox();
			tbSuche = new ZephirTextBox();
			label9 = new ZephirLabel();
			cbMitAbrufbestellungen = new ZephirCheckBox();
			cbMitAbrufaufträgen = new ZephirCheckBox();
			cbDelegierteAusblenden = new ZephirCheckBox();
			buAuftrag = new ZephirButton();
			tbAuftrag = new ZephirTextBox();
			cbProduktionsartikelAnzeigen = new ZephirCheckBox();
			cbNurArtikelBisDatum = new ZephirCheckBox();
			dateBenötigtBis = new WinFormsDateTimePicker();
			laPositionen = new ZephirLabel();
			cbAuchOhneLagerpflege = new ZephirCheckBox();
			cbDirektartikelAnzeigen = new ZephirCheckBox();
			label3 = new ZephirLabel();
			label4 = new ZephirLabel();
			tbLieferant = new ZephirTextBox();
			buLieferant = new ZephirButton();
			tsPreisvergleich = new ToolStripButton();
			tsPreisanfrage = new ToolStripButton();
			tsBestellen = new ToolStripButton();
			tsDelegieren = new ToolStripButton();
			buttonpanel.SuspendLayout();
			focusableGroupBox1.SuspendLayout();
			SuspendLayout();
			buAbbrechen.Location = new Point(221, 360);
			buAbbrechen.Size = new Size(86, 25);
			imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
			imageList.Images.SetKeyName(0, "");
			imageList.Images.SetKeyName(1, "");
			imageList.Images.SetKeyName(2, "");
			imageList.Images.SetKeyName(3, "");
			imageList.Images.SetKeyName(4, "");
			imageList.Images.SetKeyName(5, "");
			imageList.Images.SetKeyName(6, "");
			imageList.Images.SetKeyName(7, "");
			imageList.Images.SetKeyName(8, "");
			imageList.Images.SetKeyName(9, "");
			imageList.Images.SetKeyName(10, "");
			imageList.Images.SetKeyName(11, "");
			imageList.Images.SetKeyName(12, "");
			imageList.Images.SetKeyName(13, "");
			imageList.Images.SetKeyName(14, "");
			imageList.Images.SetKeyName(15, "");
			imageList.Images.SetKeyName(16, "");
			imageList.Images.SetKeyName(17, "");
			imageList.Images.SetKeyName(18, "");
			imageList.Images.SetKeyName(19, "");
			imageList.Images.SetKeyName(20, "");
			buErweitern.Location = new Point(317, 360);
			buErweitern.Size = new Size(38, 25);
			buOK.Location = new Point(125, 360);
			buOK.Size = new Size(86, 25);
			buttonpanel.Dock = DockStyle.None;
			buttonpanel.Visible = false;
			suchTimer.Tick += new EventHandler(suchTimer_Tick);
			((ListView)lvBedarf).AllowColumnReorder = true;
			((Control)lvBedarf).Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			((Control)lvBedarf).BackColor = SystemColors.Window;
			((ListView)lvBedarf).Columns.AddRange(new ColumnHeader[24]
			{
				chArt, chArtikelnummer, chBezeichnung, chBestellmenge, chEinheit, chEKP, chGesamtpreis, chLieferant, chWährung, chLieferfrist,
				chLager, chBestand, chBestellt, chInProduktion, chVerfügt, chReserviert, chMin, chNorm, chMax, chLetzterEK,
				chBestellmengeEK, chEinheitEK, chBezeichnung2, chABC
			});
			((Control)lvBedarf).ForeColor = SystemColors.ControlText;
			((ListView)lvBedarf).FullRowSelect = true;
			((ListView)lvBedarf).GridLines = true;
			((ColorListView)lvBedarf).HideSelection = false;
			((Control)lvBedarf).Location = new Point(0, 135);
			lvBedarf.MultiSelect = true;
			lvBedarf.Name = "lvBedarf";
			((ColorListView)lvBedarf).Protected = false;
			lvBedarf.RecoverBackgroundColor = Color.Empty;
			lvBedarf.RecoverConditions = new bool[5];
			lvBedarf.RecoverIndexes = new int[2]
			{
				-1,
				-1
			};
			lvBedarf.RecoverText = "";
			((Control)lvBedarf).Size = new Size(1004, 501);
			lvBedarf.SpalteAnpassen = true;
			lvBedarf.SpaltenGeschützt = new int[24];
			((Control)lvBedarf).TabIndex = 46;
			((ListView)lvBedarf).UseCompatibleStateImageBehavior = false;
			((ListView)lvBedarf).View = View.Details;
			((ListView)lvBedarf).ItemActivate += new EventHandler(lvBedarf_ItemActivate);
			((ListView)lvBedarf).SelectedIndexChanged += new EventHandler(lvBedarf_SelectedIndexChanged);
			chArt.Text = "Art";
			chArt.Width = 30;
			chArtikelnummer.Text = "Artikel-Nr.";
			chArtikelnummer.Width = 105;
			chBezeichnung.Text = "Bezeichnung";
			chBezeichnung.Width = 109;
			chBestellmenge.DisplayIndex = 4;
			chBestellmenge.Text = "Bestellmenge/VK-Einh.";
			chBestellmenge.TextAlign = HorizontalAlignment.Right;
			chBestellmenge.Width = 100;
			chEinheit.DisplayIndex = 5;
			chEinheit.Text = "VK-Einheit";
			chEKP.DisplayIndex = 6;
			chEKP.Text = "EK-Pr./VK-Einh.";
			chEKP.TextAlign = HorizontalAlignment.Right;
			chEKP.Width = 57;
			chGesamtpreis.DisplayIndex = 7;
			chGesamtpreis.Text = "Gesamtpreis";
			chGesamtpreis.TextAlign = HorizontalAlignment.Right;
			chGesamtpreis.Width = 84;
			chLieferant.DisplayIndex = 8;
			chLieferant.Text = "Lieferant";
			chLieferant.Width = 100;
			chWährung.DisplayIndex = 9;
			chWährung.Text = "Währung";
			chWährung.Width = 66;
			chLieferfrist.DisplayIndex = 10;
			chLieferfrist.Text = "Liefertermin";
			chLieferfrist.Width = 79;
			chLager.DisplayIndex = 11;
			chLager.Text = "Standardlager";
			chBestand.DisplayIndex = 12;
			chBestand.Text = "Bestand";
			chBestand.TextAlign = HorizontalAlignment.Right;
			chBestellt.DisplayIndex = 13;
			chBestellt.Text = "bestellt";
			chBestellt.TextAlign = HorizontalAlignment.Right;
			chBestellt.Width = 53;
			chInProduktion.DisplayIndex = 14;
			chInProduktion.Text = "in Prod.";
			chInProduktion.TextAlign = HorizontalAlignment.Right;
			chInProduktion.Width = 53;
			chVerfügt.DisplayIndex = 15;
			chVerfügt.Text = "verfügt";
			chVerfügt.TextAlign = HorizontalAlignment.Right;
			chVerfügt.Width = 54;
			chReserviert.DisplayIndex = 16;
			chReserviert.Text = "reserviert";
			chReserviert.TextAlign = HorizontalAlignment.Right;
			chReserviert.Width = 68;
			chMin.DisplayIndex = 17;
			chMin.Text = "Min.";
			chMin.TextAlign = HorizontalAlignment.Right;
			chMin.Width = 48;
			chNorm.DisplayIndex = 18;
			chNorm.Text = "Norm";
			chNorm.TextAlign = HorizontalAlignment.Right;
			chMax.DisplayIndex = 19;
			chMax.Text = "Max.";
			chMax.TextAlign = HorizontalAlignment.Right;
			chLetzterEK.DisplayIndex = 20;
			chLetzterEK.Text = "Ltz. EK-Pr./EK-Einh.";
			chLetzterEK.TextAlign = HorizontalAlignment.Right;
			chLetzterEK.Width = 70;
			chBestellmengeEK.DisplayIndex = 21;
			chBestellmengeEK.Text = "Bestellmenge/EK-Einh.";
			chBestellmengeEK.TextAlign = HorizontalAlignment.Right;
			chBestellmengeEK.Width = 100;
			chEinheitEK.DisplayIndex = 22;
			chEinheitEK.Text = "EK-Einheit";
			chBezeichnung2.DisplayIndex = 3;
			chBezeichnung2.Text = "Bezeichnung 2";
			chABC.Text = "ABC-Wert";
			((Control)tbGesamtwert).ForeColor = SystemColors.ControlText;
			((Control)tbGesamtwert).Location = new Point(291, 112);
			tbGesamtwert.MaxValue = new decimal(new int[4]
			{
				1316134911,
				2328,
				0,
				0
			});
			tbGesamtwert.MinValue = new decimal(new int[4]
			{
				1316134911,
				2328,
				0,
				-2147483648
			});
			((Control)tbGesamtwert).Name = "tbGesamtwert";
			((ZephirTextBox)tbGesamtwert).Protected = true;
			((TextBoxBase)tbGesamtwert).ReadOnly = true;
			((Control)tbGesamtwert).Size = new Size(171, 21);
			((Control)tbGesamtwert).TabIndex = 1;
			((Control)tbGesamtwert).TabStop = false;
			tbGesamtwert.Value = new decimal(new int[4]
			{
				0,
				0,
				0,
				131072
			});
			((Control)label1).ForeColor = SystemColors.WindowText;
			((Control)label1).Location = new Point(183, 112);
			((Control)label1).Name = "label1";
			((Control)label1).Size = new Size(105, 21);
			((Control)label1).TabIndex = 48;
			((Control)label1).Text = "Gesamtwert";
			((Label)label1).TextAlign = ContentAlignment.MiddleRight;
			imageList2.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList2.ImageStream");
			imageList2.TransparentColor = Color.Transparent;
			imageList2.Images.SetKeyName(0, "");
			imageList2.Images.SetKeyName(1, "icon2.gif");
			imageList2.Images.SetKeyName(2, "icon3.gif");
			imageList2.Images.SetKeyName(3, "icon1.gif");
			imageList2.Images.SetKeyName(4, "PPSArtikel.ico");
			imageList2.Images.SetKeyName(5, "wawi2pps.gif");
			((ComboBox)cobAuswertungsart).DropDownStyle = ComboBoxStyle.DropDownList;
			((Control)cobAuswertungsart).ForeColor = SystemColors.WindowText;
			((Control)cobAuswertungsart).Location = new Point(324, 14);
			((Control)cobAuswertungsart).Name = "cobAuswertungsart";
			cobAuswertungsart.SelectedID = 0;
			((Control)cobAuswertungsart).Size = new Size(139, 23);
			((Control)cobAuswertungsart).TabIndex = 2;
			((ComboBox)cobAuswertungsart).SelectedIndexChanged += new EventHandler(cobAuswertungsart_SelectedIndexChanged);
			((Control)label2).ForeColor = SystemColors.WindowText;
			((Control)label2).Location = new Point(226, 14);
			((Control)label2).Name = "label2";
			((Control)label2).Size = new Size(95, 23);
			((Control)label2).TabIndex = 51;
			((Control)label2).Text = "Auswertungsart";
			((Label)label2).TextAlign = ContentAlignment.MiddleRight;
			focusableGroupBox1.Controls.Add(cbLagersplitten);
			focusableGroupBox1.Controls.Add(buErwSuchEinst);
			focusableGroupBox1.Controls.Add(cbBestellungAuftrag);
			focusableGroupBox1.Controls.Add(ucArtikelkategorie);
			focusableGroupBox1.Controls.Add(laArtikelKat);
			focusableGroupBox1.Controls.Add(cbNurCARtikel);
			focusableGroupBox1.Controls.Add(cbLBSAnzeigen);
			focusableGroupBox1.Controls.Add(cbMitBestandslimit);
			focusableGroupBox1.Controls.Add(tbSuche);
			focusableGroupBox1.Controls.Add(label9);
			focusableGroupBox1.Controls.Add(cbMitAbrufbestellungen);
			focusableGroupBox1.Controls.Add(cbMitAbrufaufträgen);
			focusableGroupBox1.Controls.Add(cbDelegierteAusblenden);
			focusableGroupBox1.Controls.Add(buAuftrag);
			focusableGroupBox1.Controls.Add(tbAuftrag);
			focusableGroupBox1.Controls.Add(cbProduktionsartikelAnzeigen);
			focusableGroupBox1.Controls.Add(cbNurArtikelBisDatum);
			focusableGroupBox1.Controls.Add(dateBenötigtBis);
			focusableGroupBox1.Controls.Add(laPositionen);
			focusableGroupBox1.Controls.Add(lvBedarf);
			focusableGroupBox1.Controls.Add(label2);
			focusableGroupBox1.Controls.Add(label1);
			focusableGroupBox1.Controls.Add(tbGesamtwert);
			focusableGroupBox1.Controls.Add(cobAuswertungsart);
			focusableGroupBox1.Controls.Add(cbAuchOhneLagerpflege);
			focusableGroupBox1.Controls.Add(cbDirektartikelAnzeigen);
			focusableGroupBox1.Controls.Add(label3);
			focusableGroupBox1.Controls.Add(label4);
			focusableGroupBox1.Controls.Add(tbLieferant);
			focusableGroupBox1.Controls.Add(buLieferant);
			focusableGroupBox1.Dock = DockStyle.Fill;
			focusableGroupBox1.ForeColor = Color.Black;
			focusableGroupBox1.Location = new Point(0, 45);
			focusableGroupBox1.Name = "focusableGroupBox1";
			focusableGroupBox1.Size = new Size(1004, 636);
			focusableGroupBox1.TabIndex = 52;
			focusableGroupBox1.TabStop = false;
			((CheckBox)cbLagersplitten).Checked = true;
			((CheckBox)cbLagersplitten).CheckState = CheckState.Checked;
			((Control)cbLagersplitten).Location = new Point(672, 112);
			((Control)cbLagersplitten).Name = "cbLagersplitten";
			cbLagersplitten.ProtectedHelperMessage = null;
			((Control)cbLagersplitten).Size = new Size(200, 19);
			((Control)cbLagersplitten).TabIndex = 60;
			((Control)cbLagersplitten).Text = "nach Lagern splitten";
			toolTip.SetToolTip(cbLagersplitten, "Splittet die Bestellvorschläge abhängig von den Lagerplätzen im Artikelstamm.");
			((ButtonBase)cbLagersplitten).UseVisualStyleBackColor = true;
			((CheckBox)cbLagersplitten).CheckedChanged += new EventHandler(cbLagersplitten_CheckedChanged);
			buErwSuchEinst.Image = (Image)componentResourceManager.GetObject("buErwSuchEinst.Image");
			buErwSuchEinst.Location = new Point(951, 97);
			buErwSuchEinst.Name = "buErwSuchEinst";
			buErwSuchEinst.Size = new Size(28, 28);
			buErwSuchEinst.TabIndex = 59;
			toolTip.SetToolTip(buErwSuchEinst, "erweiterte Sucheinstellungen");
			buErwSuchEinst.Click += new EventHandler(buErwSuchEinst_Click);
			((CheckBox)cbBestellungAuftrag).Checked = true;
			((CheckBox)cbBestellungAuftrag).CheckState = CheckState.Checked;
			((Control)cbBestellungAuftrag).Location = new Point(672, 92);
			((Control)cbBestellungAuftrag).Name = "cbBestellungAuftrag";
			cbBestellungAuftrag.ProtectedHelperMessage = null;
			((Control)cbBestellungAuftrag).Size = new Size(270, 19);
			((Control)cbBestellungAuftrag).TabIndex = 58;
			((Control)cbBestellungAuftrag).Text = "Bestellung mit Auftrag verknüpfen";
			((ButtonBase)cbBestellungAuftrag).UseVisualStyleBackColor = true;
			((CheckBox)cbBestellungAuftrag).CheckedChanged += new EventHandler(cbBestellungAuftrag_CheckedChanged);
			((Control)ucArtikelkategorie).Location = new Point(110, 40);
			((Control)ucArtikelkategorie).Name = "ucArtikelkategorie";
			((Control)ucArtikelkategorie).Size = new Size(352, 21);
			((Control)ucArtikelkategorie).TabIndex = 57;
			ucArtikelkategorie.AuswahlGeändert += new EventHandler(ucArtikelkategorie_AuswahlGeändert);
			((Control)laArtikelKat).Location = new Point(8, 42);
			((Control)laArtikelKat).Name = "laArtikelKat";
			((Control)laArtikelKat).Size = new Size(95, 21);
			((Control)laArtikelKat).TabIndex = 56;
			((Control)laArtikelKat).Text = "Artikelkategorie";
			((Label)laArtikelKat).TextAlign = ContentAlignment.MiddleLeft;
			((Control)cbNurCARtikel).Location = new Point(469, 112);
			((Control)cbNurCARtikel).Name = "cbNurCARtikel";
			cbNurCARtikel.ProtectedHelperMessage = null;
			((Control)cbNurCARtikel).Size = new Size(202, 20);
			((Control)cbNurCARtikel).TabIndex = 55;
			((Control)cbNurCARtikel).Text = "Nur C-Artikel anzeigen";
			((ButtonBase)cbNurCARtikel).UseVisualStyleBackColor = true;
			((CheckBox)cbNurCARtikel).CheckedChanged += new EventHandler(cbNurCARtikel_CheckedChanged);
			((Control)cbLBSAnzeigen).Location = new Point(672, 72);
			((Control)cbLBSAnzeigen).Name = "cbLBSAnzeigen";
			cbLBSAnzeigen.ProtectedHelperMessage = null;
			((Control)cbLBSAnzeigen).Size = new Size(320, 19);
			((Control)cbLBSAnzeigen).TabIndex = 54;
			((Control)cbLBSAnzeigen).Text = "Lieferantenbeistellungen anzeigen";
			((ButtonBase)cbLBSAnzeigen).UseVisualStyleBackColor = true;
			((CheckBox)cbLBSAnzeigen).CheckedChanged += new EventHandler(cbLBSAnzeigen_CheckedChanged);
			((Control)cbMitBestandslimit).ForeColor = SystemColors.WindowText;
			((Control)cbMitBestandslimit).Location = new Point(469, 92);
			((Control)cbMitBestandslimit).Name = "cbMitBestandslimit";
			cbMitBestandslimit.ProtectedHelperMessage = null;
			((Control)cbMitBestandslimit).Size = new Size(202, 20);
			((Control)cbMitBestandslimit).TabIndex = 22;
			((Control)cbMitBestandslimit).Text = "mit Bestandslimit";
			((CheckBox)cbMitBestandslimit).CheckedChanged += new EventHandler(cbMitBestandslimit_CheckedChanged);
			((Control)tbSuche).Location = new Point(110, 16);
			((TextBoxBase)tbSuche).MaxLength = 32767;
			((Control)tbSuche).Name = "tbSuche";
			((Control)tbSuche).Size = new Size(112, 21);
			((Control)tbSuche).TabIndex = 1;
			((Control)tbSuche).TextChanged += new EventHandler(tbSuche_TextChanged);
			((Control)label9).ForeColor = SystemColors.WindowText;
			((Control)label9).Location = new Point(8, 16);
			((Control)label9).Name = "label9";
			((Control)label9).Size = new Size(86, 21);
			((Control)label9).TabIndex = 53;
			((Control)label9).Text = "Art-Nr. / Bez.";
			((Label)label9).TextAlign = ContentAlignment.MiddleLeft;
			((Control)cbMitAbrufbestellungen).ForeColor = SystemColors.WindowText;
			((Control)cbMitAbrufbestellungen).Location = new Point(469, 72);
			((Control)cbMitAbrufbestellungen).Name = "cbMitAbrufbestellungen";
			cbMitAbrufbestellungen.ProtectedHelperMessage = null;
			((Control)cbMitAbrufbestellungen).Size = new Size(202, 20);
			((Control)cbMitAbrufbestellungen).TabIndex = 21;
			((Control)cbMitAbrufbestellungen).Text = "Abrufbestellungen einbeziehen";
			((CheckBox)cbMitAbrufbestellungen).CheckedChanged += new EventHandler(cbMitAbrufbestellungen_CheckedChanged);
			((Control)cbMitAbrufaufträgen).ForeColor = SystemColors.WindowText;
			((Control)cbMitAbrufaufträgen).Location = new Point(469, 52);
			((Control)cbMitAbrufaufträgen).Name = "cbMitAbrufaufträgen";
			cbMitAbrufaufträgen.ProtectedHelperMessage = null;
			((Control)cbMitAbrufaufträgen).Size = new Size(202, 20);
			((Control)cbMitAbrufaufträgen).TabIndex = 20;
			((Control)cbMitAbrufaufträgen).Text = "Abrufaufträge einbeziehen";
			((CheckBox)cbMitAbrufaufträgen).CheckedChanged += new EventHandler(cbMitAbrufaufträgen_CheckedChanged);
			((CheckBox)cbDelegierteAusblenden).Checked = true;
			((CheckBox)cbDelegierteAusblenden).CheckState = CheckState.Checked;
			((Control)cbDelegierteAusblenden).Location = new Point(672, 52);
			((Control)cbDelegierteAusblenden).Name = "cbDelegierteAusblenden";
			cbDelegierteAusblenden.ProtectedHelperMessage = null;
			((Control)cbDelegierteAusblenden).Size = new Size(320, 21);
			((Control)cbDelegierteAusblenden).TabIndex = 36;
			((Control)cbDelegierteAusblenden).Text = "an Produktionsliste übergebene Artikel ausblenden";
			((CheckBox)cbDelegierteAusblenden).CheckedChanged += new EventHandler(cbDelegierteAusblenden_CheckedChanged);
			((ButtonBase)buAuftrag).Image = (Image)componentResourceManager.GetObject("buAuftrag.Image");
			((ButtonBase)buAuftrag).ImageAlign = ContentAlignment.MiddleRight;
			((Control)buAuftrag).Location = new Point(443, 88);
			((Control)buAuftrag).Name = "buAuftrag";
			((Control)buAuftrag).Size = new Size(19, 21);
			((Control)buAuftrag).TabIndex = 6;
			((Control)buAuftrag).Click += new EventHandler(buAuftrag_Click);
			((Control)tbAuftrag).ForeColor = SystemColors.ControlText;
			((Control)tbAuftrag).Location = new Point(110, 88);
			((TextBoxBase)tbAuftrag).MaxLength = 32767;
			((Control)tbAuftrag).Name = "tbAuftrag";
			tbAuftrag.Protected = true;
			((TextBoxBase)tbAuftrag).ReadOnly = true;
			((Control)tbAuftrag).Size = new Size(333, 21);
			((Control)tbAuftrag).TabIndex = 5;
			((Control)tbAuftrag).TabStop = false;
			((Control)tbAuftrag).TextChanged += new EventHandler(tbAuftrag_TextChanged);
			((Control)cbProduktionsartikelAnzeigen).ForeColor = SystemColors.WindowText;
			((Control)cbProduktionsartikelAnzeigen).Location = new Point(672, 32);
			((Control)cbProduktionsartikelAnzeigen).Name = "cbProduktionsartikelAnzeigen";
			cbProduktionsartikelAnzeigen.ProtectedHelperMessage = null;
			((Control)cbProduktionsartikelAnzeigen).Size = new Size(320, 19);
			((Control)cbProduktionsartikelAnzeigen).TabIndex = 35;
			((Control)cbProduktionsartikelAnzeigen).Text = "Produktionsartikel anzeigen";
			((CheckBox)cbProduktionsartikelAnzeigen).CheckedChanged += new EventHandler(cbProduktionsartikelAnzeigen_CheckedChanged);
			((Control)cbNurArtikelBisDatum).Location = new Point(672, 12);
			((Control)cbNurArtikelBisDatum).Name = "cbNurArtikelBisDatum";
			cbNurArtikelBisDatum.ProtectedHelperMessage = null;
			((Control)cbNurArtikelBisDatum).Size = new Size(221, 21);
			((Control)cbNurArtikelBisDatum).TabIndex = 32;
			((Control)cbNurArtikelBisDatum).Text = "nur Artikel, die benötigt werden bis";
			((CheckBox)cbNurArtikelBisDatum).CheckedChanged += new EventHandler(cbNurArtikelBisDatum_CheckedChanged);
			((DateTimePicker)dateBenötigtBis).Format = DateTimePickerFormat.Short;
			((Control)dateBenötigtBis).Location = new Point(896, 12);
			((Control)dateBenötigtBis).Name = "dateBenötigtBis";
			((Control)dateBenötigtBis).Size = new Size(104, 21);
			((Control)dateBenötigtBis).TabIndex = 33;
			((Control)dateBenötigtBis).Leave += new EventHandler(dateBenötigtBis_Leave);
			((Control)dateBenötigtBis).Validating += new CancelEventHandler(dateBenötigtBis_Validating);
			((Control)laPositionen).ForeColor = SystemColors.WindowText;
			((Control)laPositionen).Location = new Point(8, 112);
			((Control)laPositionen).Name = "laPositionen";
			((Control)laPositionen).Size = new Size(168, 21);
			((Control)laPositionen).TabIndex = 52;
			((Control)laPositionen).Text = "Gefundene Datensätze: 0";
			((Label)laPositionen).TextAlign = ContentAlignment.MiddleLeft;
			((Control)cbAuchOhneLagerpflege).ForeColor = SystemColors.WindowText;
			((Control)cbAuchOhneLagerpflege).Location = new Point(469, 32);
			((Control)cbAuchOhneLagerpflege).Name = "cbAuchOhneLagerpflege";
			cbAuchOhneLagerpflege.ProtectedHelperMessage = null;
			((Control)cbAuchOhneLagerpflege).Size = new Size(202, 20);
			((Control)cbAuchOhneLagerpflege).TabIndex = 18;
			((Control)cbAuchOhneLagerpflege).Text = "Artikel ohne Lagerführung";
			((CheckBox)cbAuchOhneLagerpflege).CheckedChanged += new EventHandler(cbAuchOhneLagerpflege_CheckedChanged);
			((Control)cbDirektartikelAnzeigen).ForeColor = SystemColors.WindowText;
			((Control)cbDirektartikelAnzeigen).Location = new Point(469, 12);
			((Control)cbDirektartikelAnzeigen).Name = "cbDirektartikelAnzeigen";
			cbDirektartikelAnzeigen.ProtectedHelperMessage = null;
			((Control)cbDirektartikelAnzeigen).Size = new Size(202, 20);
			((Control)cbDirektartikelAnzeigen).TabIndex = 17;
			((Control)cbDirektartikelAnzeigen).Text = "Direktartikel anzeigen";
			((CheckBox)cbDirektartikelAnzeigen).CheckedChanged += new EventHandler(cbDirektartikelAnzeigen_CheckedChanged);
			((Control)label3).ForeColor = SystemColors.WindowText;
			((Control)label3).Location = new Point(8, 66);
			((Control)label3).Name = "label3";
			((Control)label3).Size = new Size(82, 21);
			((Control)label3).TabIndex = 51;
			((Control)label3).Text = "Lieferant";
			((Label)label3).TextAlign = ContentAlignment.MiddleLeft;
			((Control)label4).ForeColor = SystemColors.WindowText;
			((Control)label4).Location = new Point(8, 90);
			((Control)label4).Name = "label4";
			((Control)label4).Size = new Size(82, 21);
			((Control)label4).TabIndex = 51;
			((Control)label4).Text = "Auftrag";
			((Label)label4).TextAlign = ContentAlignment.MiddleLeft;
			((Control)tbLieferant).ForeColor = SystemColors.ControlText;
			((Control)tbLieferant).Location = new Point(110, 64);
			((TextBoxBase)tbLieferant).MaxLength = 32767;
			((Control)tbLieferant).Name = "tbLieferant";
			tbLieferant.Protected = true;
			((TextBoxBase)tbLieferant).ReadOnly = true;
			((Control)tbLieferant).Size = new Size(333, 21);
			((Control)tbLieferant).TabIndex = 3;
			((Control)tbLieferant).TabStop = false;
			((Control)tbLieferant).TextChanged += new EventHandler(tbLieferant_TextChanged);
			((ButtonBase)buLieferant).Image = (Image)componentResourceManager.GetObject("buLieferant.Image");
			((ButtonBase)buLieferant).ImageAlign = ContentAlignment.MiddleRight;
			((Control)buLieferant).Location = new Point(443, 64);
			((Control)buLieferant).Name = "buLieferant";
			((Control)buLieferant).Size = new Size(19, 21);
			((Control)buLieferant).TabIndex = 4;
			((Control)buLieferant).Click += new EventHandler(buLieferant_Click);
			tsPreisvergleich.AutoSize = false;
			tsPreisvergleich.Image = (Image)componentResourceManager.GetObject("tsPreisvergleich.Image");
			tsPreisvergleich.ImageAlign = ContentAlignment.TopCenter;
			tsPreisvergleich.ImageScaling = ToolStripItemImageScaling.None;
			tsPreisvergleich.ImageTransparentColor = Color.Magenta;
			tsPreisvergleich.Name = "tsPreisvergleich";
			tsPreisvergleich.Size = new Size(70, 36);
			tsPreisvergleich.Text = "Vergleich";
			tsPreisvergleich.TextAlign = ContentAlignment.BottomCenter;
			tsPreisvergleich.TextImageRelation = TextImageRelation.Overlay;
			tsPreisvergleich.ToolTipText = "Vergleicht den Preis dieses Artikels mit ähnlichen Artikeln";
			tsPreisanfrage.AutoSize = false;
			tsPreisanfrage.Image = (Image)componentResourceManager.GetObject("tsPreisanfrage.Image");
			tsPreisanfrage.ImageAlign = ContentAlignment.TopCenter;
			tsPreisanfrage.ImageScaling = ToolStripItemImageScaling.None;
			tsPreisanfrage.ImageTransparentColor = Color.Magenta;
			tsPreisanfrage.Name = "tsPreisanfrage";
			tsPreisanfrage.Size = new Size(70, 36);
			tsPreisanfrage.Text = "Anfrage";
			tsPreisanfrage.TextAlign = ContentAlignment.BottomCenter;
			tsPreisanfrage.TextImageRelation = TextImageRelation.Overlay;
			tsPreisanfrage.ToolTipText = "Fügt diesen Artikel zu einer Preisanfrage hinzu";
			tsBestellen.AutoSize = false;
			tsBestellen.Image = (Image)componentResourceManager.GetObject("tsBestellen.Image");
			tsBestellen.ImageAlign = ContentAlignment.TopCenter;
			tsBestellen.ImageScaling = ToolStripItemImageScaling.None;
			tsBestellen.ImageTransparentColor = Color.Magenta;
			tsBestellen.Name = "tsBestellen";
			tsBestellen.Size = new Size(70, 36);
			tsBestellen.Text = "Bestellen";
			tsBestellen.TextAlign = ContentAlignment.BottomCenter;
			tsBestellen.TextImageRelation = TextImageRelation.Overlay;
			tsBestellen.ToolTipText = "Fügt diesen Artikel zu einer Bestellung hinzu";
			tsDelegieren.AutoSize = false;
			tsDelegieren.Image = (Image)componentResourceManager.GetObject("tsDelegieren.Image");
			tsDelegieren.ImageAlign = ContentAlignment.TopCenter;
			tsDelegieren.ImageScaling = ToolStripItemImageScaling.None;
			tsDelegieren.ImageTransparentColor = Color.Magenta;
			tsDelegieren.Name = "tsDelegieren";
			tsDelegieren.Size = new Size(70, 36);
			tsDelegieren.Text = "Verweisen";
			tsDelegieren.TextAlign = ContentAlignment.BottomCenter;
			tsDelegieren.TextImageRelation = TextImageRelation.Overlay;
			tsDelegieren.ToolTipText = "Verweist einen Produktionsartikel von Bedarfs- zu Produktionsliste und umgekehrt";
			AutoScaleBaseSize = new Size(6, 14);
			ClientSize = new Size(1004, 681);
			Controls.Add(focusableGroupBox1);
			Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			MinimumSize = new Size(1020, 720);
			Name = "BedarfsFormular";
			Text = "Bedarfsliste";
			Controls.SetChildIndex(buttonpanel, 0);
			Controls.SetChildIndex(focusableGroupBox1, 0);
			buttonpanel.ResumeLayout(false);
			focusableGroupBox1.ResumeLayout(false);
			focusableGroupBox1.PerformLayout();
			ResumeLayout(false);
		}
	}
}
