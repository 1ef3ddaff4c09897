using WindowsControlLibrary.BaseControls;
using MarketingModul;
using PIMModul;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;

namespace LieferantenModul
{
    public partial class LieferantenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
    {
        
        #region Vom Windows Form Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LieferantenFormular));
            this.cbLieferant = new WindowsControlLibrary.FenvitoCheckBox();
            this.cbHersteller = new WindowsControlLibrary.FenvitoCheckBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox27 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox28 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox29 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label127 = new WindowsControlLibrary.FenvitoLabel();
            this.label128 = new WindowsControlLibrary.FenvitoLabel();
            this.label129 = new WindowsControlLibrary.FenvitoLabel();
            this.label130 = new WindowsControlLibrary.FenvitoLabel();
            this.label131 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox30 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label132 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox31 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label133 = new WindowsControlLibrary.FenvitoLabel();
            this.integerTextBox26 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox27 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox28 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox29 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox30 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label33 = new WindowsControlLibrary.FenvitoLabel();
            this.label43 = new WindowsControlLibrary.FenvitoLabel();
            this.label44 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox32 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox33 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label134 = new WindowsControlLibrary.FenvitoLabel();
            this.label135 = new WindowsControlLibrary.FenvitoLabel();
            this.integerTextBox31 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox34 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox35 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox32 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox33 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox34 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox36 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox35 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox36 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox37 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox37 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox38 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox39 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox38 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.label136 = new WindowsControlLibrary.FenvitoLabel();
            this.label137 = new WindowsControlLibrary.FenvitoLabel();
            this.label138 = new WindowsControlLibrary.FenvitoLabel();
            this.label139 = new WindowsControlLibrary.FenvitoLabel();
            this.label140 = new WindowsControlLibrary.FenvitoLabel();
            this.label141 = new WindowsControlLibrary.FenvitoLabel();
            this.label142 = new WindowsControlLibrary.FenvitoLabel();
            this.label143 = new WindowsControlLibrary.FenvitoLabel();
            this.label144 = new WindowsControlLibrary.FenvitoLabel();
            this.label145 = new WindowsControlLibrary.FenvitoLabel();
            this.label146 = new WindowsControlLibrary.FenvitoLabel();
            this.label147 = new WindowsControlLibrary.FenvitoLabel();
            this.label148 = new WindowsControlLibrary.FenvitoLabel();
            this.label149 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.fenvitoComboBox2 = new WindowsControlLibrary.FenvitoComboBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox40 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox41 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox39 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox42 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox43 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox40 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox41 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox42 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox44 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox43 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox44 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox45 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox45 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.decimalTextBox46 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox47 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox46 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label150 = new WindowsControlLibrary.FenvitoLabel();
            this.label151 = new WindowsControlLibrary.FenvitoLabel();
            this.label152 = new WindowsControlLibrary.FenvitoLabel();
            this.label154 = new WindowsControlLibrary.FenvitoLabel();
            this.label155 = new WindowsControlLibrary.FenvitoLabel();
            this.label156 = new WindowsControlLibrary.FenvitoLabel();
            this.label157 = new WindowsControlLibrary.FenvitoLabel();
            this.label158 = new WindowsControlLibrary.FenvitoLabel();
            this.label159 = new WindowsControlLibrary.FenvitoLabel();
            this.label160 = new WindowsControlLibrary.FenvitoLabel();
            this.label161 = new WindowsControlLibrary.FenvitoLabel();
            this.label162 = new WindowsControlLibrary.FenvitoLabel();
            this.label163 = new WindowsControlLibrary.FenvitoLabel();
            this.label164 = new WindowsControlLibrary.FenvitoLabel();
            this.label165 = new WindowsControlLibrary.FenvitoLabel();
            this.label166 = new WindowsControlLibrary.FenvitoLabel();
            this.label167 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox48 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label168 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox49 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label169 = new WindowsControlLibrary.FenvitoLabel();
            this.label170 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox50 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox51 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label171 = new WindowsControlLibrary.FenvitoLabel();
            this.label172 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox52 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox53 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label173 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox54 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label174 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox55 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label175 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox56 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox57 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox58 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox59 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label176 = new WindowsControlLibrary.FenvitoLabel();
            this.label177 = new WindowsControlLibrary.FenvitoLabel();
            this.label178 = new WindowsControlLibrary.FenvitoLabel();
            this.label179 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox60 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox61 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox62 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox63 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox64 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox65 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox66 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox67 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox68 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label180 = new WindowsControlLibrary.FenvitoLabel();
            this.label181 = new WindowsControlLibrary.FenvitoLabel();
            this.label182 = new WindowsControlLibrary.FenvitoLabel();
            this.label183 = new WindowsControlLibrary.FenvitoLabel();
            this.decimalTextBox69 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label184 = new WindowsControlLibrary.FenvitoLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox4 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox5 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label42 = new WindowsControlLibrary.FenvitoLabel();
            this.label48 = new WindowsControlLibrary.FenvitoLabel();
            this.label49 = new WindowsControlLibrary.FenvitoLabel();
            this.label50 = new WindowsControlLibrary.FenvitoLabel();
            this.label51 = new WindowsControlLibrary.FenvitoLabel();
            this.label52 = new WindowsControlLibrary.FenvitoLabel();
            this.label68 = new WindowsControlLibrary.FenvitoLabel();
            this.tabPageKontakte = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox06 = new System.Windows.Forms.GroupBox();
            this.label29 = new WindowsControlLibrary.FenvitoLabel();
            this.cobABC = new WindowsControlLibrary.FenvitoComboBox();
            this.fgbKategorien = new FocusableGroupBox();
            this.ucKategorienListenAnzeige = new KategorienListenAnzeige();
            this.fgbTermine = new FocusableGroupBox();
            this.ucTermine = new PIMModul.TermineControl();
            this.splTermineUndKontakte = new FenvitoSplitter();
            this.fgbKontakte = new FocusableGroupBox();
            this.ucKontaktControl1 = new KontaktControl();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cbPreiseNichtAbspeichern = new WindowsControlLibrary.FenvitoCheckBox();
            this.gbKundenRabatte = new WindowsControlLibrary.FocusableGroupBox();
            this.tabControlEinkaufspreise = new WindowsControlLibrary.FenvitoTabControl();
            this.tabKatalogartikel = new System.Windows.Forms.TabPage();
            this.focusableGroupBox3 = new WindowsControlLibrary.FocusableGroupBox();
            this.laLieferantenkatalogAuswählen = new WindowsControlLibrary.FenvitoLabel();
            this.ucEinkaufKatalogartikelStaffelpreise = new ArtikelModul.Rabatte.EinkaufKatalogartikelStaffelpreiseControl();
            this.fenvitoSplitter1 = new WindowsControlLibrary.BaseControls.FenvitoSplitter();
            this.gbLieferantenPreis = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLieferantenpreise = new LieferantenkatalogModul.KatalogartikelListView();
            this.tabStaffelpreiseUndRabatte = new System.Windows.Forms.TabPage();
            this.ucEinkaufLieferantenArtikelpreiseControl = new ArtikelModul.Rabatte.EinkaufLieferantenArtikelpreiseControl();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.ucAktuellerKatalogartikel = new LieferantenkatalogModul.KatalogartikelListView();
            this.gbStamm.SuspendLayout();
            this.gbVDA.SuspendLayout();
            this.tabPageKonditionen.SuspendLayout();
            this.tabPageKunde.SuspendLayout();
            this.tabPageLogistik.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageKontakte.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox06.SuspendLayout();
            this.fgbKategorien.SuspendLayout();
            this.fgbTermine.SuspendLayout();
            this.fgbKontakte.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.gbKundenRabatte.SuspendLayout();
            this.tabControlEinkaufspreise.SuspendLayout();
            this.tabKatalogartikel.SuspendLayout();
            this.focusableGroupBox3.SuspendLayout();
            this.gbLieferantenPreis.SuspendLayout();
            this.tabStaffelpreiseUndRabatte.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbStamm
            // 
            this.gbStamm.Controls.Add(this.cbHersteller);
            this.gbStamm.Controls.Add(this.cbLieferant);
            this.gbStamm.Controls.SetChildIndex(this.cobStatus, 0);
            this.gbStamm.Controls.SetChildIndex(this.cbLieferant, 0);
            this.gbStamm.Controls.SetChildIndex(this.cbHersteller, 0);
            // 
            // tabPageKonditionen
            // 
            this.tabPageKonditionen.Controls.Add(this.gbKundenRabatte);
            this.tabPageKonditionen.Controls.Add(this.groupBox8);
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.groupBox2);
            this.tabPagePlanung.Controls.Add(this.groupBox20);
            this.tabPagePlanung.Controls.Add(this.groupBox18);
            this.tabPagePlanung.Controls.Add(this.groupBox19);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox19, 0);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox18, 0);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox20, 0);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox2, 0);
            // 
            // cobStatus
            // 
            this.cobStatus.Size = new System.Drawing.Size(136, 23);
            // 
            // tcFormular
            // 
            this.tcFormular.Controls.Add(this.tabPageKontakte);
            this.tcFormular.Location = new System.Drawing.Point(400, 56);
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            this.tcFormular.Controls.SetChildIndex(this.tabPagePlanung, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageDokumente, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageBelege, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageFaktura, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKontakte, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageLogistik, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageAnsprech, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKonditionen, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKunde, 0);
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
            this.toolBar.Size = new System.Drawing.Size(1008, 50);
            // 
            // buBearbeiten
            // 
            this.buBearbeiten.Enabled = false;
            // 
            // buKopieren
            // 
            this.buKopieren.Enabled = false;
            // 
            // buLöschen
            // 
            this.buLöschen.Enabled = false;
            // 
            // buSpeichern
            // 
            this.buSpeichern.Enabled = false;
            // 
            // buVerwerfen
            // 
            this.buVerwerfen.Enabled = false;
            // 
            // cbLieferant
            // 
            this.cbLieferant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbLieferant.Location = new System.Drawing.Point(248, 16);
            this.cbLieferant.Name = "cbLieferant";
            this.cbLieferant.Size = new System.Drawing.Size(88, 22);
            this.cbLieferant.TabIndex = 99;
            this.cbLieferant.Text = "Lieferant";
            this.toolTip.SetToolTip(this.cbLieferant, "Wählen Sie diese Option wenn dieser Geschäftspartner ein Lieferant ist");
            this.cbLieferant.CheckedChanged += new System.EventHandler(this.cbLieferant_CheckedChanged);
            // 
            // cbHersteller
            // 
            this.cbHersteller.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbHersteller.Location = new System.Drawing.Point(352, 16);
            this.cbHersteller.Name = "cbHersteller";
            this.cbHersteller.Size = new System.Drawing.Size(88, 22);
            this.cbHersteller.TabIndex = 100;
            this.cbHersteller.Text = "Hersteller";
            this.toolTip.SetToolTip(this.cbHersteller, "Wählen Sie diese Option wenn dieser Geschäftspartner ein Hersteller ist");
            this.cbHersteller.CheckedChanged += new System.EventHandler(this.cbHersteller_CheckedChanged);
            // 
            // groupBox11
            // 
            this.groupBox11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox11.Controls.Add(this.decimalTextBox27);
            this.groupBox11.Controls.Add(this.decimalTextBox28);
            this.groupBox11.Controls.Add(this.decimalTextBox29);
            this.groupBox11.Controls.Add(this.label127);
            this.groupBox11.Controls.Add(this.label128);
            this.groupBox11.Controls.Add(this.label129);
            this.groupBox11.Controls.Add(this.label130);
            this.groupBox11.Controls.Add(this.label131);
            this.groupBox11.Controls.Add(this.decimalTextBox30);
            this.groupBox11.Controls.Add(this.label132);
            this.groupBox11.Controls.Add(this.decimalTextBox31);
            this.groupBox11.Controls.Add(this.label133);
            this.groupBox11.Controls.Add(this.integerTextBox26);
            this.groupBox11.Controls.Add(this.integerTextBox27);
            this.groupBox11.Controls.Add(this.integerTextBox28);
            this.groupBox11.Controls.Add(this.integerTextBox29);
            this.groupBox11.Controls.Add(this.integerTextBox30);
            this.groupBox11.Location = new System.Drawing.Point(276, -151);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(336, 181);
            this.groupBox11.TabIndex = 112;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Ist-Umsatz";
            // 
            // decimalTextBox27
            // 
            this.decimalTextBox27.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox27.Format = "n";
            this.decimalTextBox27.Location = new System.Drawing.Point(106, 129);
            this.decimalTextBox27.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox27.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox27.Name = "decimalTextBox27";
            this.decimalTextBox27.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox27.TabIndex = 35;
            this.decimalTextBox27.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox28
            // 
            this.decimalTextBox28.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox28.Format = "n";
            this.decimalTextBox28.Location = new System.Drawing.Point(106, 103);
            this.decimalTextBox28.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox28.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox28.Name = "decimalTextBox28";
            this.decimalTextBox28.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox28.TabIndex = 34;
            this.decimalTextBox28.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox29
            // 
            this.decimalTextBox29.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox29.Format = "n";
            this.decimalTextBox29.Location = new System.Drawing.Point(106, 26);
            this.decimalTextBox29.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox29.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox29.Name = "decimalTextBox29";
            this.decimalTextBox29.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox29.TabIndex = 37;
            this.decimalTextBox29.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label127
            // 
            this.label127.Location = new System.Drawing.Point(250, 78);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(19, 17);
            this.label127.TabIndex = 28;
            this.label127.Text = "%";
            this.label127.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label128
            // 
            this.label128.Location = new System.Drawing.Point(10, 26);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(96, 17);
            this.label128.TabIndex = 8;
            this.label128.Text = "Aktuelles Jahr";
            this.label128.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label129
            // 
            this.label129.Location = new System.Drawing.Point(10, 129);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(86, 17);
            this.label129.TabIndex = 24;
            this.label129.Text = "4. Quartal";
            this.label129.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label130
            // 
            this.label130.Location = new System.Drawing.Point(250, 129);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(19, 17);
            this.label130.TabIndex = 28;
            this.label130.Text = "%";
            this.label130.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label131
            // 
            this.label131.Location = new System.Drawing.Point(250, 52);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(19, 17);
            this.label131.TabIndex = 28;
            this.label131.Text = "%";
            this.label131.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox30
            // 
            this.decimalTextBox30.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox30.Format = "n";
            this.decimalTextBox30.Location = new System.Drawing.Point(106, 52);
            this.decimalTextBox30.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox30.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox30.Name = "decimalTextBox30";
            this.decimalTextBox30.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox30.TabIndex = 38;
            this.decimalTextBox30.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label132
            // 
            this.label132.Location = new System.Drawing.Point(10, 103);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(86, 18);
            this.label132.TabIndex = 20;
            this.label132.Text = "3. Quartal";
            this.label132.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox31
            // 
            this.decimalTextBox31.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox31.Format = "n";
            this.decimalTextBox31.Location = new System.Drawing.Point(106, 78);
            this.decimalTextBox31.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox31.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox31.Name = "decimalTextBox31";
            this.decimalTextBox31.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox31.TabIndex = 36;
            this.decimalTextBox31.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label133
            // 
            this.label133.Location = new System.Drawing.Point(250, 26);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(19, 17);
            this.label133.TabIndex = 28;
            this.label133.Text = "%";
            this.label133.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox26
            // 
            this.integerTextBox26.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox26.Location = new System.Drawing.Point(221, 78);
            this.integerTextBox26.MaxLength = 11;
            this.integerTextBox26.Name = "integerTextBox26";
            this.integerTextBox26.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox26.TabIndex = 42;
            // 
            // integerTextBox27
            // 
            this.integerTextBox27.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox27.Location = new System.Drawing.Point(221, 52);
            this.integerTextBox27.MaxLength = 11;
            this.integerTextBox27.Name = "integerTextBox27";
            this.integerTextBox27.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox27.TabIndex = 40;
            // 
            // integerTextBox28
            // 
            this.integerTextBox28.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox28.Location = new System.Drawing.Point(221, 129);
            this.integerTextBox28.MaxLength = 11;
            this.integerTextBox28.Name = "integerTextBox28";
            this.integerTextBox28.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox28.TabIndex = 43;
            // 
            // integerTextBox29
            // 
            this.integerTextBox29.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox29.Location = new System.Drawing.Point(221, 26);
            this.integerTextBox29.MaxLength = 11;
            this.integerTextBox29.Name = "integerTextBox29";
            this.integerTextBox29.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox29.TabIndex = 41;
            // 
            // integerTextBox30
            // 
            this.integerTextBox30.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox30.Location = new System.Drawing.Point(221, 103);
            this.integerTextBox30.MaxLength = 11;
            this.integerTextBox30.Name = "integerTextBox30";
            this.integerTextBox30.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox30.TabIndex = 44;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(250, 103);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(19, 18);
            this.label33.TabIndex = 28;
            this.label33.Text = "%";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(10, 78);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(86, 17);
            this.label43.TabIndex = 16;
            this.label43.Text = "2. Quartal";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(10, 52);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(86, 17);
            this.label44.TabIndex = 12;
            this.label44.Text = "1. Quartal";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox12
            // 
            this.groupBox12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox12.Controls.Add(this.decimalTextBox32);
            this.groupBox12.Controls.Add(this.decimalTextBox33);
            this.groupBox12.Controls.Add(this.label134);
            this.groupBox12.Controls.Add(this.label135);
            this.groupBox12.Controls.Add(this.integerTextBox31);
            this.groupBox12.Controls.Add(this.decimalTextBox34);
            this.groupBox12.Controls.Add(this.decimalTextBox35);
            this.groupBox12.Controls.Add(this.integerTextBox32);
            this.groupBox12.Controls.Add(this.integerTextBox33);
            this.groupBox12.Controls.Add(this.integerTextBox34);
            this.groupBox12.Controls.Add(this.decimalTextBox36);
            this.groupBox12.Controls.Add(this.integerTextBox35);
            this.groupBox12.Controls.Add(this.integerTextBox36);
            this.groupBox12.Controls.Add(this.decimalTextBox37);
            this.groupBox12.Controls.Add(this.integerTextBox37);
            this.groupBox12.Controls.Add(this.decimalTextBox38);
            this.groupBox12.Controls.Add(this.decimalTextBox39);
            this.groupBox12.Controls.Add(this.integerTextBox38);
            this.groupBox12.Location = new System.Drawing.Point(-12, 30);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(288, 267);
            this.groupBox12.TabIndex = 111;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Geplante Zuschüsse";
            // 
            // decimalTextBox32
            // 
            this.decimalTextBox32.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox32.Format = "n";
            this.decimalTextBox32.Location = new System.Drawing.Point(173, 112);
            this.decimalTextBox32.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox32.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox32.Name = "decimalTextBox32";
            this.decimalTextBox32.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox32.TabIndex = 35;
            this.decimalTextBox32.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox33
            // 
            this.decimalTextBox33.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox33.Format = "n";
            this.decimalTextBox33.Location = new System.Drawing.Point(173, 86);
            this.decimalTextBox33.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox33.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox33.Name = "decimalTextBox33";
            this.decimalTextBox33.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox33.TabIndex = 34;
            this.decimalTextBox33.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label134
            // 
            this.label134.Location = new System.Drawing.Point(144, 86);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(19, 17);
            this.label134.TabIndex = 28;
            this.label134.Text = "%";
            this.label134.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label135
            // 
            this.label135.Location = new System.Drawing.Point(10, 60);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(86, 18);
            this.label135.TabIndex = 16;
            this.label135.Text = "Quartal";
            this.label135.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox31
            // 
            this.integerTextBox31.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox31.Location = new System.Drawing.Point(115, 60);
            this.integerTextBox31.MaxLength = 11;
            this.integerTextBox31.Name = "integerTextBox31";
            this.integerTextBox31.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox31.TabIndex = 39;
            // 
            // decimalTextBox34
            // 
            this.decimalTextBox34.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox34.Format = "n";
            this.decimalTextBox34.Location = new System.Drawing.Point(173, 34);
            this.decimalTextBox34.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox34.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox34.Name = "decimalTextBox34";
            this.decimalTextBox34.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox34.TabIndex = 38;
            this.decimalTextBox34.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox35
            // 
            this.decimalTextBox35.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox35.Format = "n";
            this.decimalTextBox35.Location = new System.Drawing.Point(173, 60);
            this.decimalTextBox35.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox35.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox35.Name = "decimalTextBox35";
            this.decimalTextBox35.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox35.TabIndex = 36;
            this.decimalTextBox35.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox32
            // 
            this.integerTextBox32.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox32.Location = new System.Drawing.Point(115, 34);
            this.integerTextBox32.MaxLength = 11;
            this.integerTextBox32.Name = "integerTextBox32";
            this.integerTextBox32.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox32.TabIndex = 39;
            // 
            // integerTextBox33
            // 
            this.integerTextBox33.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox33.Location = new System.Drawing.Point(115, 112);
            this.integerTextBox33.MaxLength = 11;
            this.integerTextBox33.Name = "integerTextBox33";
            this.integerTextBox33.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox33.TabIndex = 39;
            // 
            // integerTextBox34
            // 
            this.integerTextBox34.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox34.Location = new System.Drawing.Point(115, 86);
            this.integerTextBox34.MaxLength = 11;
            this.integerTextBox34.Name = "integerTextBox34";
            this.integerTextBox34.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox34.TabIndex = 39;
            // 
            // decimalTextBox36
            // 
            this.decimalTextBox36.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox36.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox36.Format = "n";
            this.decimalTextBox36.Location = new System.Drawing.Point(173, 138);
            this.decimalTextBox36.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox36.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox36.Name = "decimalTextBox36";
            this.decimalTextBox36.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox36.TabIndex = 35;
            this.decimalTextBox36.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox35
            // 
            this.integerTextBox35.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox35.Location = new System.Drawing.Point(115, 138);
            this.integerTextBox35.MaxLength = 11;
            this.integerTextBox35.Name = "integerTextBox35";
            this.integerTextBox35.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox35.TabIndex = 39;
            // 
            // integerTextBox36
            // 
            this.integerTextBox36.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox36.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox36.Location = new System.Drawing.Point(115, 164);
            this.integerTextBox36.MaxLength = 11;
            this.integerTextBox36.Name = "integerTextBox36";
            this.integerTextBox36.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox36.TabIndex = 39;
            // 
            // decimalTextBox37
            // 
            this.decimalTextBox37.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox37.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox37.Format = "n";
            this.decimalTextBox37.Location = new System.Drawing.Point(173, 164);
            this.decimalTextBox37.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox37.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox37.Name = "decimalTextBox37";
            this.decimalTextBox37.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox37.TabIndex = 35;
            this.decimalTextBox37.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox37
            // 
            this.integerTextBox37.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox37.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox37.Location = new System.Drawing.Point(115, 190);
            this.integerTextBox37.MaxLength = 11;
            this.integerTextBox37.Name = "integerTextBox37";
            this.integerTextBox37.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox37.TabIndex = 39;
            // 
            // decimalTextBox38
            // 
            this.decimalTextBox38.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox38.Format = "n";
            this.decimalTextBox38.Location = new System.Drawing.Point(173, 190);
            this.decimalTextBox38.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox38.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox38.Name = "decimalTextBox38";
            this.decimalTextBox38.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox38.TabIndex = 35;
            this.decimalTextBox38.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox39
            // 
            this.decimalTextBox39.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox39.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox39.Format = "n";
            this.decimalTextBox39.Location = new System.Drawing.Point(173, 233);
            this.decimalTextBox39.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox39.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox39.Name = "decimalTextBox39";
            this.decimalTextBox39.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox39.TabIndex = 35;
            this.decimalTextBox39.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox38
            // 
            this.integerTextBox38.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox38.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox38.Location = new System.Drawing.Point(115, 233);
            this.integerTextBox38.MaxLength = 11;
            this.integerTextBox38.Name = "integerTextBox38";
            this.integerTextBox38.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox38.TabIndex = 39;
            // 
            // groupBox13
            // 
            this.groupBox13.Location = new System.Drawing.Point(10, 215);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(316, 9);
            this.groupBox13.TabIndex = 40;
            this.groupBox13.TabStop = false;
            // 
            // label136
            // 
            this.label136.Location = new System.Drawing.Point(10, 34);
            this.label136.Name = "label136";
            this.label136.Size = new System.Drawing.Size(86, 18);
            this.label136.TabIndex = 12;
            this.label136.Text = "Jahr";
            this.label136.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label137
            // 
            this.label137.Location = new System.Drawing.Point(144, 60);
            this.label137.Name = "label137";
            this.label137.Size = new System.Drawing.Size(19, 18);
            this.label137.TabIndex = 28;
            this.label137.Text = "%";
            this.label137.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label138
            // 
            this.label138.Location = new System.Drawing.Point(10, 112);
            this.label138.Name = "label138";
            this.label138.Size = new System.Drawing.Size(86, 17);
            this.label138.TabIndex = 24;
            this.label138.Text = "Werbekosten";
            this.label138.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label139
            // 
            this.label139.Location = new System.Drawing.Point(144, 112);
            this.label139.Name = "label139";
            this.label139.Size = new System.Drawing.Size(19, 17);
            this.label139.TabIndex = 28;
            this.label139.Text = "%";
            this.label139.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label140
            // 
            this.label140.Location = new System.Drawing.Point(144, 34);
            this.label140.Name = "label140";
            this.label140.Size = new System.Drawing.Size(19, 18);
            this.label140.TabIndex = 28;
            this.label140.Text = "%";
            this.label140.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label141
            // 
            this.label141.Location = new System.Drawing.Point(10, 86);
            this.label141.Name = "label141";
            this.label141.Size = new System.Drawing.Size(86, 17);
            this.label141.TabIndex = 20;
            this.label141.Text = "Kooperation";
            this.label141.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label142
            // 
            this.label142.Location = new System.Drawing.Point(144, 138);
            this.label142.Name = "label142";
            this.label142.Size = new System.Drawing.Size(19, 17);
            this.label142.TabIndex = 28;
            this.label142.Text = "%";
            this.label142.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label143
            // 
            this.label143.Location = new System.Drawing.Point(10, 138);
            this.label143.Name = "label143";
            this.label143.Size = new System.Drawing.Size(86, 17);
            this.label143.TabIndex = 24;
            this.label143.Text = "Sonstige 1";
            this.label143.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label144
            // 
            this.label144.Location = new System.Drawing.Point(10, 164);
            this.label144.Name = "label144";
            this.label144.Size = new System.Drawing.Size(86, 17);
            this.label144.TabIndex = 24;
            this.label144.Text = "Sonstige 2";
            this.label144.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label145
            // 
            this.label145.Location = new System.Drawing.Point(144, 164);
            this.label145.Name = "label145";
            this.label145.Size = new System.Drawing.Size(19, 17);
            this.label145.TabIndex = 28;
            this.label145.Text = "%";
            this.label145.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label146
            // 
            this.label146.Location = new System.Drawing.Point(10, 190);
            this.label146.Name = "label146";
            this.label146.Size = new System.Drawing.Size(86, 17);
            this.label146.TabIndex = 24;
            this.label146.Text = "Skonti";
            this.label146.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label147
            // 
            this.label147.Location = new System.Drawing.Point(144, 190);
            this.label147.Name = "label147";
            this.label147.Size = new System.Drawing.Size(19, 17);
            this.label147.TabIndex = 28;
            this.label147.Text = "%";
            this.label147.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label148
            // 
            this.label148.Location = new System.Drawing.Point(144, 233);
            this.label148.Name = "label148";
            this.label148.Size = new System.Drawing.Size(19, 17);
            this.label148.TabIndex = 28;
            this.label148.Text = "%";
            this.label148.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label149
            // 
            this.label149.Location = new System.Drawing.Point(10, 233);
            this.label149.Name = "label149";
            this.label149.Size = new System.Drawing.Size(86, 17);
            this.label149.TabIndex = 24;
            this.label149.Text = "Gesamt";
            this.label149.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox16
            // 
            this.groupBox16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox16.Controls.Add(this.fenvitoComboBox2);
            this.groupBox16.Controls.Add(this.groupBox17);
            this.groupBox16.Controls.Add(this.decimalTextBox40);
            this.groupBox16.Controls.Add(this.decimalTextBox41);
            this.groupBox16.Controls.Add(this.integerTextBox39);
            this.groupBox16.Controls.Add(this.decimalTextBox42);
            this.groupBox16.Controls.Add(this.decimalTextBox43);
            this.groupBox16.Controls.Add(this.integerTextBox40);
            this.groupBox16.Controls.Add(this.integerTextBox41);
            this.groupBox16.Controls.Add(this.integerTextBox42);
            this.groupBox16.Controls.Add(this.decimalTextBox44);
            this.groupBox16.Controls.Add(this.integerTextBox43);
            this.groupBox16.Controls.Add(this.integerTextBox44);
            this.groupBox16.Controls.Add(this.decimalTextBox45);
            this.groupBox16.Controls.Add(this.integerTextBox45);
            this.groupBox16.Controls.Add(this.decimalTextBox46);
            this.groupBox16.Controls.Add(this.decimalTextBox47);
            this.groupBox16.Controls.Add(this.integerTextBox46);
            this.groupBox16.Location = new System.Drawing.Point(276, 30);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(336, 267);
            this.groupBox16.TabIndex = 110;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "Gewährte Zuschüsse";
            // 
            // fenvitoComboBox2
            // 
            this.fenvitoComboBox2.BackColor = System.Drawing.SystemColors.Window;
            this.fenvitoComboBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fenvitoComboBox2.Location = new System.Drawing.Point(221, 0);
            this.fenvitoComboBox2.Name = "fenvitoComboBox2";
            this.fenvitoComboBox2.Size = new System.Drawing.Size(57, 21);
            this.fenvitoComboBox2.TabIndex = 41;
            // 
            // groupBox17
            // 
            this.groupBox17.Location = new System.Drawing.Point(10, 215);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(316, 9);
            this.groupBox17.TabIndex = 40;
            this.groupBox17.TabStop = false;
            // 
            // decimalTextBox40
            // 
            this.decimalTextBox40.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox40.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox40.Format = "n";
            this.decimalTextBox40.Location = new System.Drawing.Point(173, 112);
            this.decimalTextBox40.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox40.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox40.Name = "decimalTextBox40";
            this.decimalTextBox40.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox40.TabIndex = 35;
            this.decimalTextBox40.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox41
            // 
            this.decimalTextBox41.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox41.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox41.Format = "n";
            this.decimalTextBox41.Location = new System.Drawing.Point(173, 86);
            this.decimalTextBox41.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox41.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox41.Name = "decimalTextBox41";
            this.decimalTextBox41.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox41.TabIndex = 34;
            this.decimalTextBox41.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox39
            // 
            this.integerTextBox39.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox39.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox39.Location = new System.Drawing.Point(115, 60);
            this.integerTextBox39.MaxLength = 11;
            this.integerTextBox39.Name = "integerTextBox39";
            this.integerTextBox39.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox39.TabIndex = 39;
            // 
            // decimalTextBox42
            // 
            this.decimalTextBox42.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox42.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox42.Format = "n";
            this.decimalTextBox42.Location = new System.Drawing.Point(173, 34);
            this.decimalTextBox42.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox42.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox42.Name = "decimalTextBox42";
            this.decimalTextBox42.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox42.TabIndex = 38;
            this.decimalTextBox42.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox43
            // 
            this.decimalTextBox43.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox43.Format = "n";
            this.decimalTextBox43.Location = new System.Drawing.Point(173, 60);
            this.decimalTextBox43.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox43.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox43.Name = "decimalTextBox43";
            this.decimalTextBox43.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox43.TabIndex = 36;
            this.decimalTextBox43.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox40
            // 
            this.integerTextBox40.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox40.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox40.Location = new System.Drawing.Point(115, 34);
            this.integerTextBox40.MaxLength = 11;
            this.integerTextBox40.Name = "integerTextBox40";
            this.integerTextBox40.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox40.TabIndex = 39;
            // 
            // integerTextBox41
            // 
            this.integerTextBox41.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox41.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox41.Location = new System.Drawing.Point(115, 112);
            this.integerTextBox41.MaxLength = 11;
            this.integerTextBox41.Name = "integerTextBox41";
            this.integerTextBox41.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox41.TabIndex = 39;
            // 
            // integerTextBox42
            // 
            this.integerTextBox42.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox42.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox42.Location = new System.Drawing.Point(115, 86);
            this.integerTextBox42.MaxLength = 11;
            this.integerTextBox42.Name = "integerTextBox42";
            this.integerTextBox42.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox42.TabIndex = 39;
            // 
            // decimalTextBox44
            // 
            this.decimalTextBox44.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox44.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox44.Format = "n";
            this.decimalTextBox44.Location = new System.Drawing.Point(173, 138);
            this.decimalTextBox44.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox44.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox44.Name = "decimalTextBox44";
            this.decimalTextBox44.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox44.TabIndex = 35;
            this.decimalTextBox44.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox43
            // 
            this.integerTextBox43.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox43.Location = new System.Drawing.Point(115, 138);
            this.integerTextBox43.MaxLength = 11;
            this.integerTextBox43.Name = "integerTextBox43";
            this.integerTextBox43.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox43.TabIndex = 39;
            // 
            // integerTextBox44
            // 
            this.integerTextBox44.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox44.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox44.Location = new System.Drawing.Point(115, 164);
            this.integerTextBox44.MaxLength = 11;
            this.integerTextBox44.Name = "integerTextBox44";
            this.integerTextBox44.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox44.TabIndex = 39;
            // 
            // decimalTextBox45
            // 
            this.decimalTextBox45.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox45.Format = "n";
            this.decimalTextBox45.Location = new System.Drawing.Point(173, 164);
            this.decimalTextBox45.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox45.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox45.Name = "decimalTextBox45";
            this.decimalTextBox45.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox45.TabIndex = 35;
            this.decimalTextBox45.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox45
            // 
            this.integerTextBox45.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox45.Location = new System.Drawing.Point(115, 190);
            this.integerTextBox45.MaxLength = 11;
            this.integerTextBox45.Name = "integerTextBox45";
            this.integerTextBox45.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox45.TabIndex = 39;
            // 
            // decimalTextBox46
            // 
            this.decimalTextBox46.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox46.Format = "n";
            this.decimalTextBox46.Location = new System.Drawing.Point(173, 190);
            this.decimalTextBox46.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox46.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox46.Name = "decimalTextBox46";
            this.decimalTextBox46.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox46.TabIndex = 35;
            this.decimalTextBox46.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox47
            // 
            this.decimalTextBox47.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox47.Format = "n";
            this.decimalTextBox47.Location = new System.Drawing.Point(173, 233);
            this.decimalTextBox47.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox47.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox47.Name = "decimalTextBox47";
            this.decimalTextBox47.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox47.TabIndex = 35;
            this.decimalTextBox47.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox46
            // 
            this.integerTextBox46.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox46.Location = new System.Drawing.Point(115, 233);
            this.integerTextBox46.MaxLength = 11;
            this.integerTextBox46.Name = "integerTextBox46";
            this.integerTextBox46.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox46.TabIndex = 39;
            // 
            // label150
            // 
            this.label150.Location = new System.Drawing.Point(144, 86);
            this.label150.Name = "label150";
            this.label150.Size = new System.Drawing.Size(19, 17);
            this.label150.TabIndex = 28;
            this.label150.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label151
            // 
            this.label151.Location = new System.Drawing.Point(10, 60);
            this.label151.Name = "label151";
            this.label151.Size = new System.Drawing.Size(86, 18);
            this.label151.TabIndex = 16;
            this.label151.Text = "Quartal";
            this.label151.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label152
            // 
            this.label152.Location = new System.Drawing.Point(10, 34);
            this.label152.Name = "label152";
            this.label152.Size = new System.Drawing.Size(86, 18);
            this.label152.TabIndex = 12;
            this.label152.Text = "Jahr";
            this.label152.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label154
            // 
            this.label154.Location = new System.Drawing.Point(144, 60);
            this.label154.Name = "label154";
            this.label154.Size = new System.Drawing.Size(19, 18);
            this.label154.TabIndex = 28;
            this.label154.Text = "%";
            this.label154.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label155
            // 
            this.label155.Location = new System.Drawing.Point(10, 112);
            this.label155.Name = "label155";
            this.label155.Size = new System.Drawing.Size(86, 17);
            this.label155.TabIndex = 24;
            this.label155.Text = "Werbekosten";
            this.label155.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label156
            // 
            this.label156.Location = new System.Drawing.Point(144, 112);
            this.label156.Name = "label156";
            this.label156.Size = new System.Drawing.Size(19, 17);
            this.label156.TabIndex = 28;
            this.label156.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label157
            // 
            this.label157.Location = new System.Drawing.Point(144, 34);
            this.label157.Name = "label157";
            this.label157.Size = new System.Drawing.Size(19, 18);
            this.label157.TabIndex = 28;
            this.label157.Text = "%";
            this.label157.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label158
            // 
            this.label158.Location = new System.Drawing.Point(10, 86);
            this.label158.Name = "label158";
            this.label158.Size = new System.Drawing.Size(86, 17);
            this.label158.TabIndex = 20;
            this.label158.Text = "Kooperation";
            this.label158.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label159
            // 
            this.label159.Location = new System.Drawing.Point(144, 138);
            this.label159.Name = "label159";
            this.label159.Size = new System.Drawing.Size(19, 17);
            this.label159.TabIndex = 28;
            this.label159.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label160
            // 
            this.label160.Location = new System.Drawing.Point(10, 138);
            this.label160.Name = "label160";
            this.label160.Size = new System.Drawing.Size(86, 17);
            this.label160.TabIndex = 24;
            this.label160.Text = "Sonstige 1";
            this.label160.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label161
            // 
            this.label161.Location = new System.Drawing.Point(10, 164);
            this.label161.Name = "label161";
            this.label161.Size = new System.Drawing.Size(86, 17);
            this.label161.TabIndex = 24;
            this.label161.Text = "Sonstige 2";
            this.label161.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label162
            // 
            this.label162.Location = new System.Drawing.Point(144, 164);
            this.label162.Name = "label162";
            this.label162.Size = new System.Drawing.Size(19, 17);
            this.label162.TabIndex = 28;
            this.label162.Text = "%";
            this.label162.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label163
            // 
            this.label163.Location = new System.Drawing.Point(10, 190);
            this.label163.Name = "label163";
            this.label163.Size = new System.Drawing.Size(86, 17);
            this.label163.TabIndex = 24;
            this.label163.Text = "Skonti";
            this.label163.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label164
            // 
            this.label164.Location = new System.Drawing.Point(144, 190);
            this.label164.Name = "label164";
            this.label164.Size = new System.Drawing.Size(19, 17);
            this.label164.TabIndex = 28;
            this.label164.Text = "%";
            this.label164.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label165
            // 
            this.label165.Location = new System.Drawing.Point(144, 233);
            this.label165.Name = "label165";
            this.label165.Size = new System.Drawing.Size(19, 17);
            this.label165.TabIndex = 28;
            this.label165.Text = "%";
            this.label165.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label166
            // 
            this.label166.Location = new System.Drawing.Point(10, 233);
            this.label166.Name = "label166";
            this.label166.Size = new System.Drawing.Size(86, 17);
            this.label166.TabIndex = 24;
            this.label166.Text = "Gesamt";
            this.label166.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label167
            // 
            this.label167.Location = new System.Drawing.Point(182, 0);
            this.label167.Name = "label167";
            this.label167.Size = new System.Drawing.Size(39, 17);
            this.label167.TabIndex = 12;
            this.label167.Text = "Jahr";
            this.label167.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox18
            // 
            this.groupBox18.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox18.Controls.Add(this.decimalTextBox48);
            this.groupBox18.Controls.Add(this.label168);
            this.groupBox18.Controls.Add(this.decimalTextBox49);
            this.groupBox18.Controls.Add(this.label169);
            this.groupBox18.Controls.Add(this.label170);
            this.groupBox18.Controls.Add(this.decimalTextBox50);
            this.groupBox18.Location = new System.Drawing.Point(8, 440);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(592, 61);
            this.groupBox18.TabIndex = 105;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Umsätze";
            this.groupBox18.Visible = false;
            // 
            // decimalTextBox48
            // 
            this.decimalTextBox48.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox48.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox48.Location = new System.Drawing.Point(67, 26);
            this.decimalTextBox48.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox48.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox48.Name = "decimalTextBox48";
            this.decimalTextBox48.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox48.TabIndex = 0;
            this.decimalTextBox48.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label168
            // 
            this.label168.Location = new System.Drawing.Point(10, 26);
            this.label168.Name = "label168";
            this.label168.Size = new System.Drawing.Size(57, 17);
            this.label168.TabIndex = 65;
            this.label168.Text = "Vorjahr";
            this.label168.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox49
            // 
            this.decimalTextBox49.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox49.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox49.Location = new System.Drawing.Point(250, 26);
            this.decimalTextBox49.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox49.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox49.Name = "decimalTextBox49";
            this.decimalTextBox49.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox49.TabIndex = 0;
            this.decimalTextBox49.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label169
            // 
            this.label169.Location = new System.Drawing.Point(182, 26);
            this.label169.Name = "label169";
            this.label169.Size = new System.Drawing.Size(68, 17);
            this.label169.TabIndex = 65;
            this.label169.Text = "Vormonat";
            this.label169.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label170
            // 
            this.label170.Location = new System.Drawing.Point(365, 26);
            this.label170.Name = "label170";
            this.label170.Size = new System.Drawing.Size(77, 17);
            this.label170.TabIndex = 65;
            this.label170.Text = "akt. Monat";
            this.label170.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox50
            // 
            this.decimalTextBox50.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox50.Location = new System.Drawing.Point(442, 26);
            this.decimalTextBox50.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox50.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox50.Name = "decimalTextBox50";
            this.decimalTextBox50.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox50.TabIndex = 0;
            this.decimalTextBox50.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // groupBox19
            // 
            this.groupBox19.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox19.Controls.Add(this.decimalTextBox51);
            this.groupBox19.Controls.Add(this.label171);
            this.groupBox19.Controls.Add(this.label172);
            this.groupBox19.Controls.Add(this.decimalTextBox52);
            this.groupBox19.Controls.Add(this.decimalTextBox53);
            this.groupBox19.Controls.Add(this.label173);
            this.groupBox19.Controls.Add(this.decimalTextBox54);
            this.groupBox19.Controls.Add(this.label174);
            this.groupBox19.Controls.Add(this.decimalTextBox55);
            this.groupBox19.Controls.Add(this.label175);
            this.groupBox19.Controls.Add(this.decimalTextBox56);
            this.groupBox19.Controls.Add(this.decimalTextBox57);
            this.groupBox19.Controls.Add(this.decimalTextBox58);
            this.groupBox19.Controls.Add(this.decimalTextBox59);
            this.groupBox19.Controls.Add(this.label176);
            this.groupBox19.Controls.Add(this.label177);
            this.groupBox19.Controls.Add(this.label178);
            this.groupBox19.Controls.Add(this.label179);
            this.groupBox19.Location = new System.Drawing.Point(8, 280);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(302, 163);
            this.groupBox19.TabIndex = 104;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Planumsatz";
            this.groupBox19.Visible = false;
            // 
            // decimalTextBox51
            // 
            this.decimalTextBox51.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox51.Location = new System.Drawing.Point(173, 26);
            this.decimalTextBox51.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox51.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox51.Name = "decimalTextBox51";
            this.decimalTextBox51.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox51.TabIndex = 0;
            this.decimalTextBox51.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label171
            // 
            this.label171.Location = new System.Drawing.Point(10, 26);
            this.label171.Name = "label171";
            this.label171.Size = new System.Drawing.Size(48, 17);
            this.label171.TabIndex = 65;
            this.label171.Text = "Jahr";
            this.label171.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label172
            // 
            this.label172.Location = new System.Drawing.Point(10, 52);
            this.label172.Name = "label172";
            this.label172.Size = new System.Drawing.Size(67, 17);
            this.label172.TabIndex = 65;
            this.label172.Text = "1. Quartal";
            this.label172.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox52
            // 
            this.decimalTextBox52.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox52.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox52.Format = "";
            this.decimalTextBox52.Location = new System.Drawing.Point(106, 52);
            this.decimalTextBox52.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox52.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox52.Name = "decimalTextBox52";
            this.decimalTextBox52.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox52.TabIndex = 0;
            this.decimalTextBox52.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // decimalTextBox53
            // 
            this.decimalTextBox53.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox53.Format = "";
            this.decimalTextBox53.Location = new System.Drawing.Point(106, 103);
            this.decimalTextBox53.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox53.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox53.Name = "decimalTextBox53";
            this.decimalTextBox53.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox53.TabIndex = 0;
            this.decimalTextBox53.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label173
            // 
            this.label173.Location = new System.Drawing.Point(10, 78);
            this.label173.Name = "label173";
            this.label173.Size = new System.Drawing.Size(67, 17);
            this.label173.TabIndex = 65;
            this.label173.Text = "2. Quartal";
            this.label173.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox54
            // 
            this.decimalTextBox54.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox54.Format = "";
            this.decimalTextBox54.Location = new System.Drawing.Point(106, 78);
            this.decimalTextBox54.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox54.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox54.Name = "decimalTextBox54";
            this.decimalTextBox54.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox54.TabIndex = 0;
            this.decimalTextBox54.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label174
            // 
            this.label174.Location = new System.Drawing.Point(10, 103);
            this.label174.Name = "label174";
            this.label174.Size = new System.Drawing.Size(67, 18);
            this.label174.TabIndex = 65;
            this.label174.Text = "3. Quartal";
            this.label174.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox55
            // 
            this.decimalTextBox55.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox55.Format = "";
            this.decimalTextBox55.Location = new System.Drawing.Point(106, 129);
            this.decimalTextBox55.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox55.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox55.Name = "decimalTextBox55";
            this.decimalTextBox55.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox55.TabIndex = 0;
            this.decimalTextBox55.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label175
            // 
            this.label175.Location = new System.Drawing.Point(10, 129);
            this.label175.Name = "label175";
            this.label175.Size = new System.Drawing.Size(67, 17);
            this.label175.TabIndex = 65;
            this.label175.Text = "4. Quartal";
            this.label175.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox56
            // 
            this.decimalTextBox56.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox56.Location = new System.Drawing.Point(173, 52);
            this.decimalTextBox56.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox56.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox56.Name = "decimalTextBox56";
            this.decimalTextBox56.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox56.TabIndex = 0;
            this.decimalTextBox56.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox57
            // 
            this.decimalTextBox57.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox57.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox57.Location = new System.Drawing.Point(173, 129);
            this.decimalTextBox57.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox57.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox57.Name = "decimalTextBox57";
            this.decimalTextBox57.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox57.TabIndex = 0;
            this.decimalTextBox57.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox58
            // 
            this.decimalTextBox58.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox58.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox58.Location = new System.Drawing.Point(173, 103);
            this.decimalTextBox58.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox58.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox58.Name = "decimalTextBox58";
            this.decimalTextBox58.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox58.TabIndex = 0;
            this.decimalTextBox58.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox59
            // 
            this.decimalTextBox59.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox59.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox59.Location = new System.Drawing.Point(173, 78);
            this.decimalTextBox59.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox59.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox59.Name = "decimalTextBox59";
            this.decimalTextBox59.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox59.TabIndex = 0;
            this.decimalTextBox59.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label176
            // 
            this.label176.Location = new System.Drawing.Point(144, 129);
            this.label176.Name = "label176";
            this.label176.Size = new System.Drawing.Size(19, 17);
            this.label176.TabIndex = 65;
            this.label176.Text = "%";
            this.label176.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label177
            // 
            this.label177.Location = new System.Drawing.Point(144, 103);
            this.label177.Name = "label177";
            this.label177.Size = new System.Drawing.Size(19, 18);
            this.label177.TabIndex = 65;
            this.label177.Text = "%";
            this.label177.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label178
            // 
            this.label178.Location = new System.Drawing.Point(144, 78);
            this.label178.Name = "label178";
            this.label178.Size = new System.Drawing.Size(19, 17);
            this.label178.TabIndex = 65;
            this.label178.Text = "%";
            this.label178.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label179
            // 
            this.label179.Location = new System.Drawing.Point(144, 52);
            this.label179.Name = "label179";
            this.label179.Size = new System.Drawing.Size(19, 17);
            this.label179.TabIndex = 65;
            this.label179.Text = "%";
            this.label179.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox20
            // 
            this.groupBox20.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox20.Controls.Add(this.decimalTextBox60);
            this.groupBox20.Controls.Add(this.decimalTextBox61);
            this.groupBox20.Controls.Add(this.decimalTextBox62);
            this.groupBox20.Controls.Add(this.decimalTextBox63);
            this.groupBox20.Controls.Add(this.decimalTextBox64);
            this.groupBox20.Controls.Add(this.decimalTextBox65);
            this.groupBox20.Controls.Add(this.decimalTextBox66);
            this.groupBox20.Controls.Add(this.decimalTextBox67);
            this.groupBox20.Controls.Add(this.decimalTextBox68);
            this.groupBox20.Controls.Add(this.label180);
            this.groupBox20.Controls.Add(this.label181);
            this.groupBox20.Controls.Add(this.label182);
            this.groupBox20.Controls.Add(this.label183);
            this.groupBox20.Controls.Add(this.decimalTextBox69);
            this.groupBox20.Controls.Add(this.label184);
            this.groupBox20.Location = new System.Drawing.Point(304, 280);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(288, 163);
            this.groupBox20.TabIndex = 103;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Ist-Umsatz";
            this.groupBox20.Visible = false;
            // 
            // decimalTextBox60
            // 
            this.decimalTextBox60.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox60.Location = new System.Drawing.Point(77, 26);
            this.decimalTextBox60.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox60.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox60.Name = "decimalTextBox60";
            this.decimalTextBox60.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox60.TabIndex = 0;
            this.decimalTextBox60.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox61
            // 
            this.decimalTextBox61.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox61.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox61.Format = "";
            this.decimalTextBox61.Location = new System.Drawing.Point(10, 52);
            this.decimalTextBox61.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox61.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox61.Name = "decimalTextBox61";
            this.decimalTextBox61.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox61.TabIndex = 0;
            this.decimalTextBox61.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // decimalTextBox62
            // 
            this.decimalTextBox62.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox62.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox62.Format = "";
            this.decimalTextBox62.Location = new System.Drawing.Point(10, 103);
            this.decimalTextBox62.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox62.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox62.Name = "decimalTextBox62";
            this.decimalTextBox62.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox62.TabIndex = 0;
            this.decimalTextBox62.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // decimalTextBox63
            // 
            this.decimalTextBox63.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox63.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox63.Format = "";
            this.decimalTextBox63.Location = new System.Drawing.Point(10, 78);
            this.decimalTextBox63.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox63.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox63.Name = "decimalTextBox63";
            this.decimalTextBox63.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox63.TabIndex = 0;
            this.decimalTextBox63.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // decimalTextBox64
            // 
            this.decimalTextBox64.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox64.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox64.Format = "";
            this.decimalTextBox64.Location = new System.Drawing.Point(10, 129);
            this.decimalTextBox64.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox64.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox64.Name = "decimalTextBox64";
            this.decimalTextBox64.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox64.TabIndex = 0;
            this.decimalTextBox64.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // decimalTextBox65
            // 
            this.decimalTextBox65.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox65.Location = new System.Drawing.Point(77, 52);
            this.decimalTextBox65.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox65.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox65.Name = "decimalTextBox65";
            this.decimalTextBox65.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox65.TabIndex = 0;
            this.decimalTextBox65.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox66
            // 
            this.decimalTextBox66.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox66.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox66.Location = new System.Drawing.Point(77, 129);
            this.decimalTextBox66.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox66.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox66.Name = "decimalTextBox66";
            this.decimalTextBox66.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox66.TabIndex = 0;
            this.decimalTextBox66.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox67
            // 
            this.decimalTextBox67.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox67.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox67.Location = new System.Drawing.Point(77, 103);
            this.decimalTextBox67.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox67.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox67.Name = "decimalTextBox67";
            this.decimalTextBox67.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox67.TabIndex = 0;
            this.decimalTextBox67.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox68
            // 
            this.decimalTextBox68.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox68.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox68.Location = new System.Drawing.Point(77, 78);
            this.decimalTextBox68.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox68.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox68.Name = "decimalTextBox68";
            this.decimalTextBox68.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox68.TabIndex = 0;
            this.decimalTextBox68.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // label180
            // 
            this.label180.Location = new System.Drawing.Point(48, 129);
            this.label180.Name = "label180";
            this.label180.Size = new System.Drawing.Size(19, 17);
            this.label180.TabIndex = 65;
            this.label180.Text = "%";
            this.label180.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label181
            // 
            this.label181.Location = new System.Drawing.Point(48, 103);
            this.label181.Name = "label181";
            this.label181.Size = new System.Drawing.Size(19, 18);
            this.label181.TabIndex = 65;
            this.label181.Text = "%";
            this.label181.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label182
            // 
            this.label182.Location = new System.Drawing.Point(48, 78);
            this.label182.Name = "label182";
            this.label182.Size = new System.Drawing.Size(19, 17);
            this.label182.TabIndex = 65;
            this.label182.Text = "%";
            this.label182.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label183
            // 
            this.label183.Location = new System.Drawing.Point(48, 52);
            this.label183.Name = "label183";
            this.label183.Size = new System.Drawing.Size(19, 17);
            this.label183.TabIndex = 65;
            this.label183.Text = "%";
            this.label183.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox69
            // 
            this.decimalTextBox69.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox69.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox69.Format = "";
            this.decimalTextBox69.Location = new System.Drawing.Point(10, 26);
            this.decimalTextBox69.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.decimalTextBox69.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.decimalTextBox69.Name = "decimalTextBox69";
            this.decimalTextBox69.Size = new System.Drawing.Size(38, 21);
            this.decimalTextBox69.TabIndex = 0;
            this.decimalTextBox69.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label184
            // 
            this.label184.Location = new System.Drawing.Point(48, 26);
            this.label184.Name = "label184";
            this.label184.Size = new System.Drawing.Size(19, 17);
            this.label184.TabIndex = 65;
            this.label184.Text = "%";
            this.label184.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(224)), ((System.Byte)(192)));
            this.groupBox2.Controls.Add(this.decimalTextBox1);
            this.groupBox2.Controls.Add(this.decimalTextBox2);
            this.groupBox2.Controls.Add(this.decimalTextBox3);
            this.groupBox2.Controls.Add(this.decimalTextBox4);
            this.groupBox2.Controls.Add(this.decimalTextBox5);
            this.groupBox2.Controls.Add(this.integerTextBox1);
            this.groupBox2.Location = new System.Drawing.Point(8, 488);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(682, 163);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Umsätze";
            this.groupBox2.Visible = false;
            // 
            // decimalTextBox1
            // 
            this.decimalTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox1.Location = new System.Drawing.Point(96, 112);
            this.decimalTextBox1.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox1.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox1.Name = "decimalTextBox1";
            this.decimalTextBox1.Size = new System.Drawing.Size(120, 21);
            this.decimalTextBox1.TabIndex = 4;
            this.decimalTextBox1.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox2
            // 
            this.decimalTextBox2.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox2.Location = new System.Drawing.Point(96, 17);
            this.decimalTextBox2.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox2.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox2.Name = "decimalTextBox2";
            this.decimalTextBox2.Size = new System.Drawing.Size(120, 21);
            this.decimalTextBox2.TabIndex = 0;
            this.decimalTextBox2.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox3
            // 
            this.decimalTextBox3.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox3.Location = new System.Drawing.Point(96, 40);
            this.decimalTextBox3.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox3.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox3.Name = "decimalTextBox3";
            this.decimalTextBox3.Size = new System.Drawing.Size(120, 21);
            this.decimalTextBox3.TabIndex = 1;
            this.decimalTextBox3.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox4
            // 
            this.decimalTextBox4.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox4.Location = new System.Drawing.Point(96, 64);
            this.decimalTextBox4.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox4.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox4.Name = "decimalTextBox4";
            this.decimalTextBox4.Size = new System.Drawing.Size(120, 21);
            this.decimalTextBox4.TabIndex = 2;
            this.decimalTextBox4.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // decimalTextBox5
            // 
            this.decimalTextBox5.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox5.Location = new System.Drawing.Point(96, 88);
            this.decimalTextBox5.MaxValue = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.decimalTextBox5.MinValue = new decimal(new int[] {
            999999999,
            0,
            0,
            -2147483648});
            this.decimalTextBox5.Name = "decimalTextBox5";
            this.decimalTextBox5.Size = new System.Drawing.Size(120, 21);
            this.decimalTextBox5.TabIndex = 3;
            this.decimalTextBox5.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // integerTextBox1
            // 
            this.integerTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox1.Location = new System.Drawing.Point(96, 136);
            this.integerTextBox1.MaxLength = 3;
            this.integerTextBox1.MaxValue = 999;
            this.integerTextBox1.MinValue = 0;
            this.integerTextBox1.Name = "integerTextBox1";
            this.integerTextBox1.Size = new System.Drawing.Size(38, 21);
            this.integerTextBox1.TabIndex = 5;
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(10, 88);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(86, 21);
            this.label42.TabIndex = 20;
            this.label42.Text = "akt. Jahr";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(10, 64);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(86, 21);
            this.label48.TabIndex = 16;
            this.label48.Text = "akt. Monat";
            this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(10, 40);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(86, 22);
            this.label49.TabIndex = 12;
            this.label49.Text = "Vorjahr";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label50
            // 
            this.label50.Location = new System.Drawing.Point(10, 16);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(86, 22);
            this.label50.TabIndex = 8;
            this.label50.Text = "Gesamt";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label51
            // 
            this.label51.Location = new System.Drawing.Point(10, 112);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(86, 21);
            this.label51.TabIndex = 24;
            this.label51.Text = "Soll akt. Jahr";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label52
            // 
            this.label52.Location = new System.Drawing.Point(134, 136);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(39, 17);
            this.label52.TabIndex = 6;
            this.label52.Text = "%";
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label68
            // 
            this.label68.Location = new System.Drawing.Point(10, 136);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(86, 22);
            this.label68.TabIndex = 26;
            this.label68.Text = "Umsatzerf.";
            this.label68.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageKontakte
            // 
            this.tabPageKontakte.Controls.Add(this.panel1);
            this.tabPageKontakte.Controls.Add(this.splTermineUndKontakte);
            this.tabPageKontakte.Controls.Add(this.fgbKontakte);
            this.tabPageKontakte.Location = new System.Drawing.Point(4, 24);
            this.tabPageKontakte.Name = "tabPageKontakte";
            this.tabPageKontakte.Size = new System.Drawing.Size(600, 600);
            this.tabPageKontakte.TabIndex = 9;
            this.tabPageKontakte.Text = "Kontakte";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox06);
            this.panel1.Controls.Add(this.fgbKategorien);
            this.panel1.Controls.Add(this.fgbTermine);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 288);
            this.panel1.TabIndex = 9;
            // 
            // groupBox06
            // 
            this.groupBox06.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox06.Controls.Add(this.label29);
            this.groupBox06.Controls.Add(this.cobABC);
            this.groupBox06.Location = new System.Drawing.Point(391, 0);
            this.groupBox06.Name = "groupBox06";
            this.groupBox06.Size = new System.Drawing.Size(209, 96);
            this.groupBox06.TabIndex = 11;
            this.groupBox06.TabStop = false;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 24);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(88, 23);
            this.label29.TabIndex = 89;
            this.label29.Text = "ABC Kennzahl";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobABC
            // 
            this.cobABC.BackColor = System.Drawing.SystemColors.Window;
            this.cobABC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobABC.Items.AddRange(new object[] {
            "",
            "A",
            "B",
            "C"});
            this.cobABC.Location = new System.Drawing.Point(104, 24);
            this.cobABC.Name = "cobABC";
            this.cobABC.Size = new System.Drawing.Size(56, 23);
            this.cobABC.TabIndex = 88;
            this.toolTip.SetToolTip(this.cobABC, "Kennzahl der ABC Umsatzanalyse des Kunden. Kann bei einer Analyse automatisch ge" +
        "setzt, aber auch direkt manuell geändert werden");
            // 
            // fgbKategorien
            // 
            this.fgbKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbKategorien.Controls.Add(this.ucKategorienListenAnzeige);
            this.fgbKategorien.ForeColor = System.Drawing.Color.Black;
            this.fgbKategorien.Location = new System.Drawing.Point(0, 0);
            this.fgbKategorien.Name = "fgbKategorien";
            this.fgbKategorien.Size = new System.Drawing.Size(385, 96);
            this.fgbKategorien.TabIndex = 10;
            this.fgbKategorien.TabStop = false;
            this.fgbKategorien.Text = "Kategorien";
            // 
            // ucKategorienListenAnzeige
            // 
            this.ucKategorienListenAnzeige.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKategorienListenAnzeige.KategorienListe = null;
            this.ucKategorienListenAnzeige.Location = new System.Drawing.Point(3, 17);
            this.ucKategorienListenAnzeige.Name = "ucKategorienListenAnzeige";
            this.ucKategorienListenAnzeige.Protected = false;
            this.ucKategorienListenAnzeige.Size = new System.Drawing.Size(379, 76);
            this.ucKategorienListenAnzeige.TabIndex = 0;
            // 
            // fgbTermine
            // 
            this.fgbTermine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbTermine.Controls.Add(this.ucTermine);
            this.fgbTermine.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.fgbTermine.ForeColor = System.Drawing.Color.Black;
            this.fgbTermine.Location = new System.Drawing.Point(0, 94);
            this.fgbTermine.Name = "fgbTermine";
            this.fgbTermine.Size = new System.Drawing.Size(600, 194);
            this.fgbTermine.TabIndex = 9;
            this.fgbTermine.TabStop = false;
            this.fgbTermine.Text = "Termine";
            // 
            // ucTermine
            // 
            this.ucTermine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTermine.Location = new System.Drawing.Point(3, 17);
            this.ucTermine.Name = "ucTermine";
            this.ucTermine.Protected = false;
            this.ucTermine.Size = new System.Drawing.Size(594, 174);
            this.ucTermine.TabIndex = 0;
            // 
            // splTermineUndKontakte
            // 
            this.splTermineUndKontakte.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splTermineUndKontakte.Location = new System.Drawing.Point(0, 288);
            this.splTermineUndKontakte.MinExtra = 50;
            this.splTermineUndKontakte.MinSize = 50;
            this.splTermineUndKontakte.Name = "splTermineUndKontakte";
            this.splTermineUndKontakte.Size = new System.Drawing.Size(600, 16);
            this.splTermineUndKontakte.TabIndex = 5;
            this.splTermineUndKontakte.TabStop = false;
            // 
            // fgbKontakte
            // 
            this.fgbKontakte.Activated = true;
            this.fgbKontakte.Controls.Add(this.ucKontaktControl1);
            this.fgbKontakte.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fgbKontakte.ForeColor = System.Drawing.Color.Blue;
            this.fgbKontakte.Location = new System.Drawing.Point(0, 304);
            this.fgbKontakte.Name = "fgbKontakte";
            this.fgbKontakte.Size = new System.Drawing.Size(600, 296);
            this.fgbKontakte.TabIndex = 0;
            this.fgbKontakte.TabStop = false;
            this.fgbKontakte.Text = "Kontakte";
            // 
            // ucKontaktControl1
            // 
            this.ucKontaktControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKontaktControl1.Location = new System.Drawing.Point(3, 17);
            this.ucKontaktControl1.Name = "ucKontaktControl1";
            this.ucKontaktControl1.Protected = false;
            this.ucKontaktControl1.Size = new System.Drawing.Size(594, 276);
            this.ucKontaktControl1.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.cbPreiseNichtAbspeichern);
            this.groupBox8.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox8.Location = new System.Drawing.Point(0, 0);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(600, 56);
            this.groupBox8.TabIndex = 7;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Preise";
            // 
            // cbPreiseNichtAbspeichern
            // 
            this.cbPreiseNichtAbspeichern.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPreiseNichtAbspeichern.Location = new System.Drawing.Point(16, 24);
            this.cbPreiseNichtAbspeichern.Name = "cbPreiseNichtAbspeichern";
            this.cbPreiseNichtAbspeichern.Size = new System.Drawing.Size(168, 21);
            this.cbPreiseNichtAbspeichern.TabIndex = 80;
            this.cbPreiseNichtAbspeichern.Text = "Preise nicht abspeichern";
            this.toolTip.SetToolTip(this.cbPreiseNichtAbspeichern, "Wählen Sie diese Option wenn bei der Belegerstellung für diesen Lieferanten keine" +
        " Aufforderung zum Abspeichern des Preises mehr erscheinen soll");
            // 
            // gbKundenRabatte
            // 
            this.gbKundenRabatte.BackColor = System.Drawing.SystemColors.Control;
            this.gbKundenRabatte.Controls.Add(this.tabControlEinkaufspreise);
            this.gbKundenRabatte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKundenRabatte.ForeColor = System.Drawing.Color.Black;
            this.gbKundenRabatte.Location = new System.Drawing.Point(0, 56);
            this.gbKundenRabatte.Name = "gbKundenRabatte";
            this.gbKundenRabatte.Size = new System.Drawing.Size(600, 544);
            this.gbKundenRabatte.TabIndex = 76;
            this.gbKundenRabatte.TabStop = false;
            this.gbKundenRabatte.Text = "Lieferantenspezifische Preise && Konditionen";
            // 
            // tabControlEinkaufspreise
            // 
            this.tabControlEinkaufspreise.ControlGuid = new System.Guid("d7728f97-3947-47d5-a469-79a074ef48a1");
            this.tabControlEinkaufspreise.Controls.Add(this.tabKatalogartikel);
            this.tabControlEinkaufspreise.Controls.Add(this.tabStaffelpreiseUndRabatte);
            this.tabControlEinkaufspreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlEinkaufspreise.Location = new System.Drawing.Point(3, 17);
            this.tabControlEinkaufspreise.Name = "tabControlEinkaufspreise";
            this.tabControlEinkaufspreise.SelectedIndex = 0;
            this.tabControlEinkaufspreise.Size = new System.Drawing.Size(594, 524);
            this.tabControlEinkaufspreise.TabIndex = 49;
            // 
            // tabKatalogartikel
            // 
            this.tabKatalogartikel.Controls.Add(this.focusableGroupBox3);
            this.tabKatalogartikel.Controls.Add(this.fenvitoSplitter1);
            this.tabKatalogartikel.Controls.Add(this.gbLieferantenPreis);
            this.tabKatalogartikel.Location = new System.Drawing.Point(4, 24);
            this.tabKatalogartikel.Name = "tabKatalogartikel";
            this.tabKatalogartikel.Size = new System.Drawing.Size(586, 496);
            this.tabKatalogartikel.TabIndex = 0;
            this.tabKatalogartikel.Text = "Katalogartikel";
            // 
            // focusableGroupBox3
            // 
            this.focusableGroupBox3.Controls.Add(this.laLieferantenkatalogAuswählen);
            this.focusableGroupBox3.Controls.Add(this.ucEinkaufKatalogartikelStaffelpreise);
            this.focusableGroupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox3.Location = new System.Drawing.Point(0, 176);
            this.focusableGroupBox3.Name = "focusableGroupBox3";
            this.focusableGroupBox3.Size = new System.Drawing.Size(586, 320);
            this.focusableGroupBox3.TabIndex = 4;
            this.focusableGroupBox3.TabStop = false;
            this.focusableGroupBox3.Text = "Lieferantenspezifische Preise && Konditionen";
            // 
            // laLieferantenkatalogAuswählen
            // 
            this.laLieferantenkatalogAuswählen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.laLieferantenkatalogAuswählen.Location = new System.Drawing.Point(3, 17);
            this.laLieferantenkatalogAuswählen.Name = "laLieferantenkatalogAuswählen";
            this.laLieferantenkatalogAuswählen.Size = new System.Drawing.Size(580, 300);
            this.laLieferantenkatalogAuswählen.TabIndex = 2;
            this.laLieferantenkatalogAuswählen.Text = "Sie müssen zuerst einen Katalogartikel auswählen, um Einkaufsstaffelpreise anlegen" +
    " zu können";
            this.laLieferantenkatalogAuswählen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ucEinkaufKatalogartikelStaffelpreise
            // 
            this.ucEinkaufKatalogartikelStaffelpreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEinkaufKatalogartikelStaffelpreise.Location = new System.Drawing.Point(3, 17);
            this.ucEinkaufKatalogartikelStaffelpreise.Name = "ucEinkaufKatalogartikelStaffelpreise";
            this.ucEinkaufKatalogartikelStaffelpreise.Protected = false;
            this.ucEinkaufKatalogartikelStaffelpreise.Rabatte = null;
            this.ucEinkaufKatalogartikelStaffelpreise.Size = new System.Drawing.Size(580, 300);
            this.ucEinkaufKatalogartikelStaffelpreise.StaffelImportierenMöglich = false;
            this.ucEinkaufKatalogartikelStaffelpreise.TabIndex = 1;
            // 
            // fenvitoSplitter1
            // 
            this.fenvitoSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.fenvitoSplitter1.Location = new System.Drawing.Point(0, 160);
            this.fenvitoSplitter1.MinExtra = 50;
            this.fenvitoSplitter1.MinSize = 50;
            this.fenvitoSplitter1.Name = "fenvitoSplitter1";
            this.fenvitoSplitter1.Size = new System.Drawing.Size(586, 16);
            this.fenvitoSplitter1.TabIndex = 3;
            this.fenvitoSplitter1.TabStop = false;
            // 
            // gbLieferantenPreis
            // 
            this.gbLieferantenPreis.Controls.Add(this.lvLieferantenpreise);
            this.gbLieferantenPreis.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbLieferantenPreis.ForeColor = System.Drawing.Color.Black;
            this.gbLieferantenPreis.Location = new System.Drawing.Point(0, 0);
            this.gbLieferantenPreis.Name = "gbLieferantenPreis";
            this.gbLieferantenPreis.Size = new System.Drawing.Size(586, 160);
            this.gbLieferantenPreis.TabIndex = 1;
            this.gbLieferantenPreis.TabStop = false;
            // 
            // lvLieferantenpreise
            // 
            this.lvLieferantenpreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferantenpreise.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferantenpreise.Location = new System.Drawing.Point(3, 17);
            this.lvLieferantenpreise.Name = "lvLieferantenpreise";
            this.lvLieferantenpreise.Protected = false;
            this.lvLieferantenpreise.Size = new System.Drawing.Size(580, 140);
            this.lvLieferantenpreise.TabIndex = 0;
            this.lvLieferantenpreise.SelectedIndexChanged += new System.EventHandler(this.lvLieferantenpreise_SelectedIndexChanged);
            // 
            // tabStaffelpreiseUndRabatte
            // 
            this.tabStaffelpreiseUndRabatte.Controls.Add(this.ucEinkaufLieferantenArtikelpreiseControl);
            this.tabStaffelpreiseUndRabatte.Controls.Add(this.groupBox9);
            this.tabStaffelpreiseUndRabatte.Location = new System.Drawing.Point(4, 24);
            this.tabStaffelpreiseUndRabatte.Name = "tabStaffelpreiseUndRabatte";
            this.tabStaffelpreiseUndRabatte.Size = new System.Drawing.Size(586, 496);
            this.tabStaffelpreiseUndRabatte.TabIndex = 1;
            this.tabStaffelpreiseUndRabatte.Text = "Staffelpreise und Rabatte";
            this.tabStaffelpreiseUndRabatte.Visible = false;
            // 
            // ucEinkaufLieferantenArtikelpreiseControl
            // 
            this.ucEinkaufLieferantenArtikelpreiseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucEinkaufLieferantenArtikelpreiseControl.Location = new System.Drawing.Point(0, 0);
            this.ucEinkaufLieferantenArtikelpreiseControl.Name = "ucEinkaufLieferantenArtikelpreiseControl";
            this.ucEinkaufLieferantenArtikelpreiseControl.Protected = false;
            this.ucEinkaufLieferantenArtikelpreiseControl.Rabatte = null;
            this.ucEinkaufLieferantenArtikelpreiseControl.Size = new System.Drawing.Size(586, 418);
            this.ucEinkaufLieferantenArtikelpreiseControl.StaffelImportierenMöglich = false;
            this.ucEinkaufLieferantenArtikelpreiseControl.TabIndex = 6;
            this.ucEinkaufLieferantenArtikelpreiseControl.SelectedIndexChanged += new System.EventHandler(this.ucEinkaufLieferantenArtikelpreiseControl_SelectedIndexChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.ucAktuellerKatalogartikel);
            this.groupBox9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox9.Location = new System.Drawing.Point(0, 418);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(586, 78);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Katalogartikeldaten des ausgewählten Staffelpreises";
            // 
            // ucAktuellerKatalogartikel
            // 
            this.ucAktuellerKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAktuellerKatalogartikel.Location = new System.Drawing.Point(3, 17);
            this.ucAktuellerKatalogartikel.Name = "ucAktuellerKatalogartikel";
            this.ucAktuellerKatalogartikel.Protected = true;
            this.ucAktuellerKatalogartikel.ProtectedSperre = true;
            this.ucAktuellerKatalogartikel.Size = new System.Drawing.Size(580, 58);
            this.ucAktuellerKatalogartikel.TabIndex = 3;
            // 
            // LieferantenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 683);
            this.Name = "LieferantenFormular";
            this.Text = "Lieferant";
            this.gbStamm.ResumeLayout(false);
            this.gbStamm.PerformLayout();
            this.gbVDA.ResumeLayout(false);
            this.gbVDA.PerformLayout();
            this.tabPageKonditionen.ResumeLayout(false);
            this.tabPageKunde.ResumeLayout(false);
            this.tabPageLogistik.ResumeLayout(false);
            this.tabPagePlanung.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageKontakte.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox06.ResumeLayout(false);
            this.fgbKategorien.ResumeLayout(false);
            this.fgbTermine.ResumeLayout(false);
            this.fgbKontakte.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.gbKundenRabatte.ResumeLayout(false);
            this.tabControlEinkaufspreise.ResumeLayout(false);
            this.tabKatalogartikel.ResumeLayout(false);
            this.focusableGroupBox3.ResumeLayout(false);
            this.gbLieferantenPreis.ResumeLayout(false);
            this.tabStaffelpreiseUndRabatte.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
