/*
 * Builds the customer form's extra tabs (planning, marketing, price-list conditions and remote
 * maintenance) and adds them to the tab control and toolbar it extends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using KundenModul.ProvisionsgruppenModul.VertreterControls;
using PIMModul;
using System.Data.SqlTypes;
using ArtikelModul.Rabatte;
using KundenModul.VerkaufsgebieteModul;
using System.Data.SqlClient;

namespace KundenModul
{
    public partial class KundenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
	{
		#region Create Control
		/// <summary>
		/// Layout is suspended on the containers before their properties are set and resumed at the
		/// end, so docking and anchoring resolve once; the edit buttons start disabled.
		/// </summary>
		private void InitializeComponent() 
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KundenFormular));
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox53 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox54 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label177 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox55 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label178 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label179 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label180 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label181 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label182 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label183 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label184 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox56 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label185 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox57 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label186 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox51 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox52 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox53 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox54 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox55 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox58 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox59 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label187 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label188 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label189 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox56 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label190 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label191 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label192 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label193 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox60 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label194 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox61 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox57 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox58 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox59 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label195 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox62 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label196 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox60 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label197 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox61 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label198 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox63 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label199 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox62 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label200 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox64 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label201 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox65 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label202 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox63 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.zephirComboBox3 = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox66 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox67 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label203 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label204 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label205 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox64 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label206 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label207 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label208 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label209 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox68 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label210 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox69 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.integerTextBox65 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox66 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox67 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label211 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox70 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label212 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox68 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label213 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox69 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label214 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox71 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label215 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox70 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label216 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox72 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label217 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox73 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label218 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox71 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label219 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.integerTextBox47 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label168 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox48 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label169 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label170 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label171 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label172 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox49 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox50 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox51 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox52 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label173 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label174 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label175 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label176 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox48 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox49 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox50 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.decimalTextBox27 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox29 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.decimalTextBox30 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label128 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label129 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label130 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label131 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label132 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label133 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox31 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label134 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.decimalTextBox32 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.label135 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.integerTextBox26 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox27 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox28 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox29 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.integerTextBox30 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.label33 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label44 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPageMarketing = new System.Windows.Forms.TabPage();
            this.paMarketing = new System.Windows.Forms.Panel();
            this.paTerminKontakt = new System.Windows.Forms.Panel();
            this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
            this.ucKontaktControl1 = new MarketingModul.KontaktControl();
            this.splKontakteUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
            this.ucTermine = new PIMModul.TermineControl();
            this.splMarketingUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.paVertreterKategorien = new System.Windows.Forms.Panel();
            this.groupBox06 = new System.Windows.Forms.GroupBox();
            this.cobABC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.paKategorien = new System.Windows.Forms.Panel();
            this.fgbVerkaufsgebiete = new WindowsControlLibrary.FocusableGroupBox();
            this.ucVerkaufsgebiet = new KundenModul.VerkaufsgebieteModul.VerkaufsgebietPicker();
            this.fgbKategorien = new WindowsControlLibrary.FocusableGroupBox();
            this.ucKategorienListenAnzeige = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
            this.fgbVertreter = new WindowsControlLibrary.FocusableGroupBox();
            this.ucVertreter = new KundenModul.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige();
            this.cobPreisliste = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlKonditionen = new System.Windows.Forms.Panel();
            this.gbKundenSpezPreise = new WindowsControlLibrary.FocusableGroupBox();
            this.ucVerkaufKundenArtikelpreiseControl = new ArtikelModul.Rabatte.VerkaufKundenArtikelpreiseControl();
            this.gbPLZuordnung = new System.Windows.Forms.GroupBox();
            this.cbPreiseNichtAbspeichern = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label53 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.label80 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label79 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateEnd = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateBegin = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirButton1 = new System.Windows.Forms.Button();
            this.cbFernwartung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label34 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFW_Password = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label29 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFW_User = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gbSoftware = new System.Windows.Forms.GroupBox();
            this.zephirRadioButton3 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirRadioButton2 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirRadioButton1 = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbFW_Server = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.gbStamm.SuspendLayout();
            this.gbVDA.SuspendLayout();
            this.tabPageKonditionen.SuspendLayout();
            this.tabPageKunde.SuspendLayout();
            this.tabPageLogistik.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox22.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabPageMarketing.SuspendLayout();
            this.paMarketing.SuspendLayout();
            this.paTerminKontakt.SuspendLayout();
            this.fgbKontakte.SuspendLayout();
            this.fgbTermine.SuspendLayout();
            this.paVertreterKategorien.SuspendLayout();
            this.groupBox06.SuspendLayout();
            this.paKategorien.SuspendLayout();
            this.fgbVerkaufsgebiete.SuspendLayout();
            this.fgbKategorien.SuspendLayout();
            this.fgbVertreter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlKonditionen.SuspendLayout();
            this.gbKundenSpezPreise.SuspendLayout();
            this.gbPLZuordnung.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.gbSoftware.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageAnsprech
            // 
            this.tabPageAnsprech.Size = new System.Drawing.Size(600, 601);
            // 
            // tabPageKonditionen
            // 
            this.tabPageKonditionen.Controls.Add(this.panel1);
            // 
            // tabPageKunde
            // 
            this.tabPageKunde.Size = new System.Drawing.Size(600, 601);
            // 
            // tabPageLogistik
            // 
            this.tabPageLogistik.Controls.Add(this.groupBox8);
            this.tabPageLogistik.Controls.SetChildIndex(this.gbFrachtpostCodierung, 0);
            this.tabPageLogistik.Controls.SetChildIndex(this.gbVDA, 0);
            this.tabPageLogistik.Controls.SetChildIndex(this.groupBox8, 0);
            this.tabPageLogistik.Size = new System.Drawing.Size(600, 601);
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.groupBox18);
            this.tabPagePlanung.Controls.Add(this.groupBox11);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox11, 0);
            this.tabPagePlanung.Controls.SetChildIndex(this.groupBox18, 0);
            this.tabPagePlanung.Size = new System.Drawing.Size(600, 601);
            // 
            // cobStatus
            // 
            this.cobStatus.Size = new System.Drawing.Size(136, 23);
            // 
            // tcFormular
            // 
            this.tcFormular.Controls.Add(this.tabPageMarketing);
            this.tcFormular.Size = new System.Drawing.Size(608, 629);
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged_1);
            this.tcFormular.Controls.SetChildIndex(this.tabPagePlanung, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageDokumente, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageAnsprech, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKonditionen, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageMarketing, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageLogistik, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageBelege, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageFaktura, 0);
            this.tcFormular.Controls.SetChildIndex(this.tabPageKunde, 0);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Size = new System.Drawing.Size(76, 25);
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
            this.imageList.Images.SetKeyName(8, "drucker.gif");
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
            // groupBox19
            // 
            this.groupBox19.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(224)), ((byte)(192)));
            this.groupBox19.Controls.Add(this.decimalTextBox53);
            this.groupBox19.Controls.Add(this.decimalTextBox54);
            this.groupBox19.Controls.Add(this.label177);
            this.groupBox19.Controls.Add(this.decimalTextBox55);
            this.groupBox19.Controls.Add(this.label178);
            this.groupBox19.Controls.Add(this.label179);
            this.groupBox19.Controls.Add(this.label180);
            this.groupBox19.Controls.Add(this.label181);
            this.groupBox19.Controls.Add(this.label182);
            this.groupBox19.Controls.Add(this.label183);
            this.groupBox19.Controls.Add(this.label184);
            this.groupBox19.Controls.Add(this.decimalTextBox56);
            this.groupBox19.Controls.Add(this.label185);
            this.groupBox19.Controls.Add(this.decimalTextBox57);
            this.groupBox19.Controls.Add(this.label186);
            this.groupBox19.Controls.Add(this.integerTextBox51);
            this.groupBox19.Controls.Add(this.integerTextBox52);
            this.groupBox19.Controls.Add(this.integerTextBox53);
            this.groupBox19.Controls.Add(this.integerTextBox54);
            this.groupBox19.Controls.Add(this.integerTextBox55);
            this.groupBox19.Location = new System.Drawing.Point(272, -152);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(336, 181);
            this.groupBox19.TabIndex = 112;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Ist-Umsatz";
            // 
            // decimalTextBox53
            // 
            this.decimalTextBox53.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox53.Format = "n";
            this.decimalTextBox53.Location = new System.Drawing.Point(106, 129);
            this.decimalTextBox53.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox53.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox53.Name = "decimalTextBox53";
            this.decimalTextBox53.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox53.TabIndex = 35;
            this.decimalTextBox53.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // decimalTextBox54
            // 
            this.decimalTextBox54.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox54.Format = "n";
            this.decimalTextBox54.Location = new System.Drawing.Point(106, 103);
            this.decimalTextBox54.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox54.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox54.Name = "decimalTextBox54";
            this.decimalTextBox54.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox54.TabIndex = 34;
            this.decimalTextBox54.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label177
            // 
            this.label177.Location = new System.Drawing.Point(250, 103);
            this.label177.Name = "label177";
            this.label177.Size = new System.Drawing.Size(19, 18);
            this.label177.TabIndex = 28;
            this.label177.Text = "%";
            this.label177.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox55
            // 
            this.decimalTextBox55.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox55.Format = "n";
            this.decimalTextBox55.Location = new System.Drawing.Point(106, 26);
            this.decimalTextBox55.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox55.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox55.Name = "decimalTextBox55";
            this.decimalTextBox55.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox55.TabIndex = 37;
            this.decimalTextBox55.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label178
            // 
            this.label178.Location = new System.Drawing.Point(10, 78);
            this.label178.Name = "label178";
            this.label178.Size = new System.Drawing.Size(86, 17);
            this.label178.TabIndex = 16;
            this.label178.Text = "2. Quartal";
            this.label178.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label179
            // 
            this.label179.Location = new System.Drawing.Point(10, 52);
            this.label179.Name = "label179";
            this.label179.Size = new System.Drawing.Size(86, 17);
            this.label179.TabIndex = 12;
            this.label179.Text = "1. Quartal";
            this.label179.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label180
            // 
            this.label180.Location = new System.Drawing.Point(250, 78);
            this.label180.Name = "label180";
            this.label180.Size = new System.Drawing.Size(19, 17);
            this.label180.TabIndex = 28;
            this.label180.Text = "%";
            this.label180.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label181
            // 
            this.label181.Location = new System.Drawing.Point(10, 26);
            this.label181.Name = "label181";
            this.label181.Size = new System.Drawing.Size(96, 17);
            this.label181.TabIndex = 8;
            this.label181.Text = "Aktuelles Jahr";
            this.label181.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label182
            // 
            this.label182.Location = new System.Drawing.Point(10, 129);
            this.label182.Name = "label182";
            this.label182.Size = new System.Drawing.Size(86, 17);
            this.label182.TabIndex = 24;
            this.label182.Text = "4. Quartal";
            this.label182.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label183
            // 
            this.label183.Location = new System.Drawing.Point(250, 129);
            this.label183.Name = "label183";
            this.label183.Size = new System.Drawing.Size(19, 17);
            this.label183.TabIndex = 28;
            this.label183.Text = "%";
            this.label183.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label184
            // 
            this.label184.Location = new System.Drawing.Point(250, 52);
            this.label184.Name = "label184";
            this.label184.Size = new System.Drawing.Size(19, 17);
            this.label184.TabIndex = 28;
            this.label184.Text = "%";
            this.label184.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox56
            // 
            this.decimalTextBox56.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox56.Format = "n";
            this.decimalTextBox56.Location = new System.Drawing.Point(106, 52);
            this.decimalTextBox56.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox56.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox56.Name = "decimalTextBox56";
            this.decimalTextBox56.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox56.TabIndex = 38;
            this.decimalTextBox56.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label185
            // 
            this.label185.Location = new System.Drawing.Point(10, 103);
            this.label185.Name = "label185";
            this.label185.Size = new System.Drawing.Size(86, 18);
            this.label185.TabIndex = 20;
            this.label185.Text = "3. Quartal";
            this.label185.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox57
            // 
            this.decimalTextBox57.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox57.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox57.Format = "n";
            this.decimalTextBox57.Location = new System.Drawing.Point(106, 78);
            this.decimalTextBox57.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox57.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox57.Name = "decimalTextBox57";
            this.decimalTextBox57.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox57.TabIndex = 36;
            this.decimalTextBox57.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label186
            // 
            this.label186.Location = new System.Drawing.Point(250, 26);
            this.label186.Name = "label186";
            this.label186.Size = new System.Drawing.Size(19, 17);
            this.label186.TabIndex = 28;
            this.label186.Text = "%";
            this.label186.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox51
            // 
            this.integerTextBox51.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox51.Location = new System.Drawing.Point(221, 78);
            this.integerTextBox51.MaxLength = 11;
            this.integerTextBox51.Name = "integerTextBox51";
            this.integerTextBox51.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox51.TabIndex = 42;
            // 
            // integerTextBox52
            // 
            this.integerTextBox52.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox52.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox52.Location = new System.Drawing.Point(221, 52);
            this.integerTextBox52.MaxLength = 11;
            this.integerTextBox52.Name = "integerTextBox52";
            this.integerTextBox52.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox52.TabIndex = 40;
            // 
            // integerTextBox53
            // 
            this.integerTextBox53.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox53.Location = new System.Drawing.Point(221, 129);
            this.integerTextBox53.MaxLength = 11;
            this.integerTextBox53.Name = "integerTextBox53";
            this.integerTextBox53.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox53.TabIndex = 43;
            // 
            // integerTextBox54
            // 
            this.integerTextBox54.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox54.Location = new System.Drawing.Point(221, 26);
            this.integerTextBox54.MaxLength = 11;
            this.integerTextBox54.Name = "integerTextBox54";
            this.integerTextBox54.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox54.TabIndex = 41;
            // 
            // integerTextBox55
            // 
            this.integerTextBox55.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox55.Location = new System.Drawing.Point(221, 103);
            this.integerTextBox55.MaxLength = 11;
            this.integerTextBox55.Name = "integerTextBox55";
            this.integerTextBox55.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox55.TabIndex = 44;
            // 
            // groupBox20
            // 
            this.groupBox20.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(224)), ((byte)(192)));
            this.groupBox20.Controls.Add(this.groupBox21);
            this.groupBox20.Controls.Add(this.decimalTextBox58);
            this.groupBox20.Controls.Add(this.decimalTextBox59);
            this.groupBox20.Controls.Add(this.label187);
            this.groupBox20.Controls.Add(this.label188);
            this.groupBox20.Controls.Add(this.label189);
            this.groupBox20.Controls.Add(this.integerTextBox56);
            this.groupBox20.Controls.Add(this.label190);
            this.groupBox20.Controls.Add(this.label191);
            this.groupBox20.Controls.Add(this.label192);
            this.groupBox20.Controls.Add(this.label193);
            this.groupBox20.Controls.Add(this.decimalTextBox60);
            this.groupBox20.Controls.Add(this.label194);
            this.groupBox20.Controls.Add(this.decimalTextBox61);
            this.groupBox20.Controls.Add(this.integerTextBox57);
            this.groupBox20.Controls.Add(this.integerTextBox58);
            this.groupBox20.Controls.Add(this.integerTextBox59);
            this.groupBox20.Controls.Add(this.label195);
            this.groupBox20.Controls.Add(this.decimalTextBox62);
            this.groupBox20.Controls.Add(this.label196);
            this.groupBox20.Controls.Add(this.integerTextBox60);
            this.groupBox20.Controls.Add(this.label197);
            this.groupBox20.Controls.Add(this.integerTextBox61);
            this.groupBox20.Controls.Add(this.label198);
            this.groupBox20.Controls.Add(this.decimalTextBox63);
            this.groupBox20.Controls.Add(this.label199);
            this.groupBox20.Controls.Add(this.integerTextBox62);
            this.groupBox20.Controls.Add(this.label200);
            this.groupBox20.Controls.Add(this.decimalTextBox64);
            this.groupBox20.Controls.Add(this.label201);
            this.groupBox20.Controls.Add(this.decimalTextBox65);
            this.groupBox20.Controls.Add(this.label202);
            this.groupBox20.Controls.Add(this.integerTextBox63);
            this.groupBox20.Location = new System.Drawing.Point(-8, 32);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(288, 267);
            this.groupBox20.TabIndex = 110;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Geplante Zuschüsse";
            // 
            // groupBox21
            // 
            this.groupBox21.Location = new System.Drawing.Point(10, 215);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(316, 9);
            this.groupBox21.TabIndex = 40;
            this.groupBox21.TabStop = false;
            // 
            // decimalTextBox58
            // 
            this.decimalTextBox58.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox58.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox58.Format = "n";
            this.decimalTextBox58.Location = new System.Drawing.Point(173, 112);
            this.decimalTextBox58.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox58.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox58.Name = "decimalTextBox58";
            this.decimalTextBox58.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox58.TabIndex = 35;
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
            this.decimalTextBox59.Format = "n";
            this.decimalTextBox59.Location = new System.Drawing.Point(173, 86);
            this.decimalTextBox59.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox59.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox59.Name = "decimalTextBox59";
            this.decimalTextBox59.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox59.TabIndex = 34;
            this.decimalTextBox59.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label187
            // 
            this.label187.Location = new System.Drawing.Point(144, 86);
            this.label187.Name = "label187";
            this.label187.Size = new System.Drawing.Size(19, 17);
            this.label187.TabIndex = 28;
            this.label187.Text = "%";
            this.label187.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label188
            // 
            this.label188.Location = new System.Drawing.Point(10, 60);
            this.label188.Name = "label188";
            this.label188.Size = new System.Drawing.Size(86, 18);
            this.label188.TabIndex = 16;
            this.label188.Text = "Quartal";
            this.label188.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label189
            // 
            this.label189.Location = new System.Drawing.Point(10, 34);
            this.label189.Name = "label189";
            this.label189.Size = new System.Drawing.Size(86, 18);
            this.label189.TabIndex = 12;
            this.label189.Text = "Jahr";
            this.label189.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox56
            // 
            this.integerTextBox56.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox56.Location = new System.Drawing.Point(115, 60);
            this.integerTextBox56.MaxLength = 11;
            this.integerTextBox56.Name = "integerTextBox56";
            this.integerTextBox56.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox56.TabIndex = 39;
            // 
            // label190
            // 
            this.label190.Location = new System.Drawing.Point(144, 60);
            this.label190.Name = "label190";
            this.label190.Size = new System.Drawing.Size(19, 18);
            this.label190.TabIndex = 28;
            this.label190.Text = "%";
            this.label190.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label191
            // 
            this.label191.Location = new System.Drawing.Point(10, 112);
            this.label191.Name = "label191";
            this.label191.Size = new System.Drawing.Size(86, 17);
            this.label191.TabIndex = 24;
            this.label191.Text = "Werbekosten";
            this.label191.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label192
            // 
            this.label192.Location = new System.Drawing.Point(144, 112);
            this.label192.Name = "label192";
            this.label192.Size = new System.Drawing.Size(19, 17);
            this.label192.TabIndex = 28;
            this.label192.Text = "%";
            this.label192.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label193
            // 
            this.label193.Location = new System.Drawing.Point(144, 34);
            this.label193.Name = "label193";
            this.label193.Size = new System.Drawing.Size(19, 18);
            this.label193.TabIndex = 28;
            this.label193.Text = "%";
            this.label193.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox60
            // 
            this.decimalTextBox60.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox60.Format = "n";
            this.decimalTextBox60.Location = new System.Drawing.Point(173, 34);
            this.decimalTextBox60.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox60.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox60.Name = "decimalTextBox60";
            this.decimalTextBox60.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox60.TabIndex = 38;
            this.decimalTextBox60.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label194
            // 
            this.label194.Location = new System.Drawing.Point(10, 86);
            this.label194.Name = "label194";
            this.label194.Size = new System.Drawing.Size(86, 17);
            this.label194.TabIndex = 20;
            this.label194.Text = "Kooperation";
            this.label194.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox61
            // 
            this.decimalTextBox61.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox61.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox61.Format = "n";
            this.decimalTextBox61.Location = new System.Drawing.Point(173, 60);
            this.decimalTextBox61.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox61.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox61.Name = "decimalTextBox61";
            this.decimalTextBox61.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox61.TabIndex = 36;
            this.decimalTextBox61.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // integerTextBox57
            // 
            this.integerTextBox57.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox57.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox57.Location = new System.Drawing.Point(115, 34);
            this.integerTextBox57.MaxLength = 11;
            this.integerTextBox57.Name = "integerTextBox57";
            this.integerTextBox57.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox57.TabIndex = 39;
            // 
            // integerTextBox58
            // 
            this.integerTextBox58.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox58.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox58.Location = new System.Drawing.Point(115, 112);
            this.integerTextBox58.MaxLength = 11;
            this.integerTextBox58.Name = "integerTextBox58";
            this.integerTextBox58.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox58.TabIndex = 39;
            // 
            // integerTextBox59
            // 
            this.integerTextBox59.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox59.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox59.Location = new System.Drawing.Point(115, 86);
            this.integerTextBox59.MaxLength = 11;
            this.integerTextBox59.Name = "integerTextBox59";
            this.integerTextBox59.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox59.TabIndex = 39;
            // 
            // label195
            // 
            this.label195.Location = new System.Drawing.Point(144, 138);
            this.label195.Name = "label195";
            this.label195.Size = new System.Drawing.Size(19, 17);
            this.label195.TabIndex = 28;
            this.label195.Text = "%";
            this.label195.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox62
            // 
            this.decimalTextBox62.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox62.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox62.Format = "n";
            this.decimalTextBox62.Location = new System.Drawing.Point(173, 138);
            this.decimalTextBox62.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox62.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox62.Name = "decimalTextBox62";
            this.decimalTextBox62.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox62.TabIndex = 35;
            this.decimalTextBox62.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label196
            // 
            this.label196.Location = new System.Drawing.Point(10, 138);
            this.label196.Name = "label196";
            this.label196.Size = new System.Drawing.Size(86, 17);
            this.label196.TabIndex = 24;
            this.label196.Text = "Sonstige 1";
            this.label196.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox60
            // 
            this.integerTextBox60.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox60.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox60.Location = new System.Drawing.Point(115, 138);
            this.integerTextBox60.MaxLength = 11;
            this.integerTextBox60.Name = "integerTextBox60";
            this.integerTextBox60.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox60.TabIndex = 39;
            // 
            // label197
            // 
            this.label197.Location = new System.Drawing.Point(10, 164);
            this.label197.Name = "label197";
            this.label197.Size = new System.Drawing.Size(86, 17);
            this.label197.TabIndex = 24;
            this.label197.Text = "Sonstige 2";
            this.label197.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox61
            // 
            this.integerTextBox61.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox61.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox61.Location = new System.Drawing.Point(115, 164);
            this.integerTextBox61.MaxLength = 11;
            this.integerTextBox61.Name = "integerTextBox61";
            this.integerTextBox61.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox61.TabIndex = 39;
            // 
            // label198
            // 
            this.label198.Location = new System.Drawing.Point(144, 164);
            this.label198.Name = "label198";
            this.label198.Size = new System.Drawing.Size(19, 17);
            this.label198.TabIndex = 28;
            this.label198.Text = "%";
            this.label198.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox63
            // 
            this.decimalTextBox63.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox63.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox63.Format = "n";
            this.decimalTextBox63.Location = new System.Drawing.Point(173, 164);
            this.decimalTextBox63.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox63.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox63.Name = "decimalTextBox63";
            this.decimalTextBox63.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox63.TabIndex = 35;
            this.decimalTextBox63.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label199
            // 
            this.label199.Location = new System.Drawing.Point(10, 190);
            this.label199.Name = "label199";
            this.label199.Size = new System.Drawing.Size(86, 17);
            this.label199.TabIndex = 24;
            this.label199.Text = "Skonti";
            this.label199.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox62
            // 
            this.integerTextBox62.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox62.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox62.Location = new System.Drawing.Point(115, 190);
            this.integerTextBox62.MaxLength = 11;
            this.integerTextBox62.Name = "integerTextBox62";
            this.integerTextBox62.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox62.TabIndex = 39;
            // 
            // label200
            // 
            this.label200.Location = new System.Drawing.Point(144, 190);
            this.label200.Name = "label200";
            this.label200.Size = new System.Drawing.Size(19, 17);
            this.label200.TabIndex = 28;
            this.label200.Text = "%";
            this.label200.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox64
            // 
            this.decimalTextBox64.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox64.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox64.Format = "n";
            this.decimalTextBox64.Location = new System.Drawing.Point(173, 190);
            this.decimalTextBox64.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox64.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox64.Name = "decimalTextBox64";
            this.decimalTextBox64.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox64.TabIndex = 35;
            this.decimalTextBox64.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label201
            // 
            this.label201.Location = new System.Drawing.Point(144, 233);
            this.label201.Name = "label201";
            this.label201.Size = new System.Drawing.Size(19, 17);
            this.label201.TabIndex = 28;
            this.label201.Text = "%";
            this.label201.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox65
            // 
            this.decimalTextBox65.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox65.Format = "n";
            this.decimalTextBox65.Location = new System.Drawing.Point(173, 233);
            this.decimalTextBox65.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox65.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox65.Name = "decimalTextBox65";
            this.decimalTextBox65.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox65.TabIndex = 35;
            this.decimalTextBox65.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label202
            // 
            this.label202.Location = new System.Drawing.Point(10, 233);
            this.label202.Name = "label202";
            this.label202.Size = new System.Drawing.Size(86, 17);
            this.label202.TabIndex = 24;
            this.label202.Text = "Gesamt";
            this.label202.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox63
            // 
            this.integerTextBox63.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox63.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox63.Location = new System.Drawing.Point(115, 233);
            this.integerTextBox63.MaxLength = 11;
            this.integerTextBox63.Name = "integerTextBox63";
            this.integerTextBox63.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox63.TabIndex = 39;
            // 
            // groupBox22
            // 
            this.groupBox22.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(224)), ((byte)(192)));
            this.groupBox22.Controls.Add(this.zephirComboBox3);
            this.groupBox22.Controls.Add(this.groupBox23);
            this.groupBox22.Controls.Add(this.decimalTextBox66);
            this.groupBox22.Controls.Add(this.decimalTextBox67);
            this.groupBox22.Controls.Add(this.label203);
            this.groupBox22.Controls.Add(this.label204);
            this.groupBox22.Controls.Add(this.label205);
            this.groupBox22.Controls.Add(this.integerTextBox64);
            this.groupBox22.Controls.Add(this.label206);
            this.groupBox22.Controls.Add(this.label207);
            this.groupBox22.Controls.Add(this.label208);
            this.groupBox22.Controls.Add(this.label209);
            this.groupBox22.Controls.Add(this.decimalTextBox68);
            this.groupBox22.Controls.Add(this.label210);
            this.groupBox22.Controls.Add(this.decimalTextBox69);
            this.groupBox22.Controls.Add(this.integerTextBox65);
            this.groupBox22.Controls.Add(this.integerTextBox66);
            this.groupBox22.Controls.Add(this.integerTextBox67);
            this.groupBox22.Controls.Add(this.label211);
            this.groupBox22.Controls.Add(this.decimalTextBox70);
            this.groupBox22.Controls.Add(this.label212);
            this.groupBox22.Controls.Add(this.integerTextBox68);
            this.groupBox22.Controls.Add(this.label213);
            this.groupBox22.Controls.Add(this.integerTextBox69);
            this.groupBox22.Controls.Add(this.label214);
            this.groupBox22.Controls.Add(this.decimalTextBox71);
            this.groupBox22.Controls.Add(this.label215);
            this.groupBox22.Controls.Add(this.integerTextBox70);
            this.groupBox22.Controls.Add(this.label216);
            this.groupBox22.Controls.Add(this.decimalTextBox72);
            this.groupBox22.Controls.Add(this.label217);
            this.groupBox22.Controls.Add(this.decimalTextBox73);
            this.groupBox22.Controls.Add(this.label218);
            this.groupBox22.Controls.Add(this.integerTextBox71);
            this.groupBox22.Controls.Add(this.label219);
            this.groupBox22.Location = new System.Drawing.Point(272, 32);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(336, 267);
            this.groupBox22.TabIndex = 111;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "Gewährte Zuschüsse";
            // 
            // zephirComboBox3
            // 
            this.zephirComboBox3.BackColor = System.Drawing.SystemColors.Window;
            this.zephirComboBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.zephirComboBox3.Location = new System.Drawing.Point(221, 0);
            this.zephirComboBox3.Name = "zephirComboBox3";
            this.zephirComboBox3.Size = new System.Drawing.Size(57, 21);
            this.zephirComboBox3.TabIndex = 41;
            // 
            // groupBox23
            // 
            this.groupBox23.Location = new System.Drawing.Point(10, 215);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(316, 9);
            this.groupBox23.TabIndex = 40;
            this.groupBox23.TabStop = false;
            // 
            // decimalTextBox66
            // 
            this.decimalTextBox66.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox66.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox66.Format = "n";
            this.decimalTextBox66.Location = new System.Drawing.Point(173, 112);
            this.decimalTextBox66.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox66.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox66.Name = "decimalTextBox66";
            this.decimalTextBox66.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox66.TabIndex = 35;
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
            this.decimalTextBox67.Format = "n";
            this.decimalTextBox67.Location = new System.Drawing.Point(173, 86);
            this.decimalTextBox67.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox67.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox67.Name = "decimalTextBox67";
            this.decimalTextBox67.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox67.TabIndex = 34;
            this.decimalTextBox67.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label203
            // 
            this.label203.Location = new System.Drawing.Point(144, 86);
            this.label203.Name = "label203";
            this.label203.Size = new System.Drawing.Size(19, 17);
            this.label203.TabIndex = 28;
            this.label203.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label204
            // 
            this.label204.Location = new System.Drawing.Point(10, 60);
            this.label204.Name = "label204";
            this.label204.Size = new System.Drawing.Size(86, 18);
            this.label204.TabIndex = 16;
            this.label204.Text = "Quartal";
            this.label204.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label205
            // 
            this.label205.Location = new System.Drawing.Point(10, 34);
            this.label205.Name = "label205";
            this.label205.Size = new System.Drawing.Size(86, 18);
            this.label205.TabIndex = 12;
            this.label205.Text = "Jahr";
            this.label205.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox64
            // 
            this.integerTextBox64.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox64.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox64.Location = new System.Drawing.Point(115, 60);
            this.integerTextBox64.MaxLength = 11;
            this.integerTextBox64.Name = "integerTextBox64";
            this.integerTextBox64.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox64.TabIndex = 39;
            // 
            // label206
            // 
            this.label206.Location = new System.Drawing.Point(144, 60);
            this.label206.Name = "label206";
            this.label206.Size = new System.Drawing.Size(19, 18);
            this.label206.TabIndex = 28;
            this.label206.Text = "%";
            this.label206.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label207
            // 
            this.label207.Location = new System.Drawing.Point(10, 112);
            this.label207.Name = "label207";
            this.label207.Size = new System.Drawing.Size(86, 17);
            this.label207.TabIndex = 24;
            this.label207.Text = "Werbekosten";
            this.label207.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label208
            // 
            this.label208.Location = new System.Drawing.Point(144, 112);
            this.label208.Name = "label208";
            this.label208.Size = new System.Drawing.Size(19, 17);
            this.label208.TabIndex = 28;
            this.label208.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label209
            // 
            this.label209.Location = new System.Drawing.Point(144, 34);
            this.label209.Name = "label209";
            this.label209.Size = new System.Drawing.Size(19, 18);
            this.label209.TabIndex = 28;
            this.label209.Text = "%";
            this.label209.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox68
            // 
            this.decimalTextBox68.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox68.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox68.Format = "n";
            this.decimalTextBox68.Location = new System.Drawing.Point(173, 34);
            this.decimalTextBox68.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox68.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox68.Name = "decimalTextBox68";
            this.decimalTextBox68.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox68.TabIndex = 38;
            this.decimalTextBox68.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label210
            // 
            this.label210.Location = new System.Drawing.Point(10, 86);
            this.label210.Name = "label210";
            this.label210.Size = new System.Drawing.Size(86, 17);
            this.label210.TabIndex = 20;
            this.label210.Text = "Kooperation";
            this.label210.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox69
            // 
            this.decimalTextBox69.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox69.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox69.Format = "n";
            this.decimalTextBox69.Location = new System.Drawing.Point(173, 60);
            this.decimalTextBox69.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox69.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox69.Name = "decimalTextBox69";
            this.decimalTextBox69.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox69.TabIndex = 36;
            this.decimalTextBox69.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // integerTextBox65
            // 
            this.integerTextBox65.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox65.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox65.Location = new System.Drawing.Point(115, 34);
            this.integerTextBox65.MaxLength = 11;
            this.integerTextBox65.Name = "integerTextBox65";
            this.integerTextBox65.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox65.TabIndex = 39;
            // 
            // integerTextBox66
            // 
            this.integerTextBox66.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox66.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox66.Location = new System.Drawing.Point(115, 112);
            this.integerTextBox66.MaxLength = 11;
            this.integerTextBox66.Name = "integerTextBox66";
            this.integerTextBox66.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox66.TabIndex = 39;
            // 
            // integerTextBox67
            // 
            this.integerTextBox67.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox67.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox67.Location = new System.Drawing.Point(115, 86);
            this.integerTextBox67.MaxLength = 11;
            this.integerTextBox67.Name = "integerTextBox67";
            this.integerTextBox67.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox67.TabIndex = 39;
            // 
            // label211
            // 
            this.label211.Location = new System.Drawing.Point(144, 138);
            this.label211.Name = "label211";
            this.label211.Size = new System.Drawing.Size(19, 17);
            this.label211.TabIndex = 28;
            this.label211.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox70
            // 
            this.decimalTextBox70.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox70.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox70.Format = "n";
            this.decimalTextBox70.Location = new System.Drawing.Point(173, 138);
            this.decimalTextBox70.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox70.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox70.Name = "decimalTextBox70";
            this.decimalTextBox70.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox70.TabIndex = 35;
            this.decimalTextBox70.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label212
            // 
            this.label212.Location = new System.Drawing.Point(10, 138);
            this.label212.Name = "label212";
            this.label212.Size = new System.Drawing.Size(86, 17);
            this.label212.TabIndex = 24;
            this.label212.Text = "Sonstige 1";
            this.label212.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox68
            // 
            this.integerTextBox68.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox68.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox68.Location = new System.Drawing.Point(115, 138);
            this.integerTextBox68.MaxLength = 11;
            this.integerTextBox68.Name = "integerTextBox68";
            this.integerTextBox68.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox68.TabIndex = 39;
            // 
            // label213
            // 
            this.label213.Location = new System.Drawing.Point(10, 164);
            this.label213.Name = "label213";
            this.label213.Size = new System.Drawing.Size(86, 17);
            this.label213.TabIndex = 24;
            this.label213.Text = "Sonstige 2";
            this.label213.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox69
            // 
            this.integerTextBox69.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox69.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox69.Location = new System.Drawing.Point(115, 164);
            this.integerTextBox69.MaxLength = 11;
            this.integerTextBox69.Name = "integerTextBox69";
            this.integerTextBox69.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox69.TabIndex = 39;
            // 
            // label214
            // 
            this.label214.Location = new System.Drawing.Point(144, 164);
            this.label214.Name = "label214";
            this.label214.Size = new System.Drawing.Size(19, 17);
            this.label214.TabIndex = 28;
            this.label214.Text = "%";
            this.label214.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox71
            // 
            this.decimalTextBox71.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox71.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox71.Format = "n";
            this.decimalTextBox71.Location = new System.Drawing.Point(173, 164);
            this.decimalTextBox71.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox71.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox71.Name = "decimalTextBox71";
            this.decimalTextBox71.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox71.TabIndex = 35;
            this.decimalTextBox71.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label215
            // 
            this.label215.Location = new System.Drawing.Point(10, 190);
            this.label215.Name = "label215";
            this.label215.Size = new System.Drawing.Size(86, 17);
            this.label215.TabIndex = 24;
            this.label215.Text = "Skonti";
            this.label215.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox70
            // 
            this.integerTextBox70.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox70.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox70.Location = new System.Drawing.Point(115, 190);
            this.integerTextBox70.MaxLength = 11;
            this.integerTextBox70.Name = "integerTextBox70";
            this.integerTextBox70.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox70.TabIndex = 39;
            // 
            // label216
            // 
            this.label216.Location = new System.Drawing.Point(144, 190);
            this.label216.Name = "label216";
            this.label216.Size = new System.Drawing.Size(19, 17);
            this.label216.TabIndex = 28;
            this.label216.Text = "%";
            this.label216.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox72
            // 
            this.decimalTextBox72.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox72.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox72.Format = "n";
            this.decimalTextBox72.Location = new System.Drawing.Point(173, 190);
            this.decimalTextBox72.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox72.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox72.Name = "decimalTextBox72";
            this.decimalTextBox72.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox72.TabIndex = 35;
            this.decimalTextBox72.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label217
            // 
            this.label217.Location = new System.Drawing.Point(144, 233);
            this.label217.Name = "label217";
            this.label217.Size = new System.Drawing.Size(19, 17);
            this.label217.TabIndex = 28;
            this.label217.Text = "%";
            this.label217.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox73
            // 
            this.decimalTextBox73.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox73.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox73.Format = "n";
            this.decimalTextBox73.Location = new System.Drawing.Point(173, 233);
            this.decimalTextBox73.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox73.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox73.Name = "decimalTextBox73";
            this.decimalTextBox73.Size = new System.Drawing.Size(105, 20);
            this.decimalTextBox73.TabIndex = 35;
            this.decimalTextBox73.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label218
            // 
            this.label218.Location = new System.Drawing.Point(10, 233);
            this.label218.Name = "label218";
            this.label218.Size = new System.Drawing.Size(86, 17);
            this.label218.TabIndex = 24;
            this.label218.Text = "Gesamt";
            this.label218.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox71
            // 
            this.integerTextBox71.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox71.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox71.Location = new System.Drawing.Point(115, 233);
            this.integerTextBox71.MaxLength = 11;
            this.integerTextBox71.Name = "integerTextBox71";
            this.integerTextBox71.Size = new System.Drawing.Size(29, 20);
            this.integerTextBox71.TabIndex = 39;
            // 
            // label219
            // 
            this.label219.Location = new System.Drawing.Point(182, 0);
            this.label219.Name = "label219";
            this.label219.Size = new System.Drawing.Size(39, 17);
            this.label219.TabIndex = 12;
            this.label219.Text = "Jahr";
            this.label219.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox18
            // 
            this.groupBox18.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(224)), ((byte)(192)));
            this.groupBox18.Controls.Add(this.integerTextBox47);
            this.groupBox18.Controls.Add(this.label168);
            this.groupBox18.Controls.Add(this.decimalTextBox48);
            this.groupBox18.Controls.Add(this.label169);
            this.groupBox18.Controls.Add(this.label170);
            this.groupBox18.Controls.Add(this.label171);
            this.groupBox18.Controls.Add(this.label172);
            this.groupBox18.Controls.Add(this.decimalTextBox49);
            this.groupBox18.Controls.Add(this.decimalTextBox50);
            this.groupBox18.Controls.Add(this.decimalTextBox51);
            this.groupBox18.Controls.Add(this.decimalTextBox52);
            this.groupBox18.Controls.Add(this.label173);
            this.groupBox18.Controls.Add(this.label174);
            this.groupBox18.Controls.Add(this.label175);
            this.groupBox18.Controls.Add(this.label176);
            this.groupBox18.Controls.Add(this.integerTextBox48);
            this.groupBox18.Controls.Add(this.integerTextBox49);
            this.groupBox18.Controls.Add(this.integerTextBox50);
            this.groupBox18.Location = new System.Drawing.Point(0, 232);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(288, 144);
            this.groupBox18.TabIndex = 76;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Planumsatz";
            this.groupBox18.Visible = false;
            // 
            // integerTextBox47
            // 
            this.integerTextBox47.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox47.Location = new System.Drawing.Point(106, 112);
            this.integerTextBox47.MaxLength = 11;
            this.integerTextBox47.Name = "integerTextBox47";
            this.integerTextBox47.Size = new System.Drawing.Size(28, 21);
            this.integerTextBox47.TabIndex = 39;
            // 
            // label168
            // 
            this.label168.Location = new System.Drawing.Point(10, 88);
            this.label168.Name = "label168";
            this.label168.Size = new System.Drawing.Size(86, 18);
            this.label168.TabIndex = 20;
            this.label168.Text = "3. Quartal";
            this.label168.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox48
            // 
            this.decimalTextBox48.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox48.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox48.Format = "n";
            this.decimalTextBox48.Location = new System.Drawing.Point(163, 16);
            this.decimalTextBox48.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox48.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox48.Name = "decimalTextBox48";
            this.decimalTextBox48.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox48.TabIndex = 37;
            this.decimalTextBox48.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label169
            // 
            this.label169.Location = new System.Drawing.Point(10, 64);
            this.label169.Name = "label169";
            this.label169.Size = new System.Drawing.Size(86, 17);
            this.label169.TabIndex = 16;
            this.label169.Text = "2. Quartal";
            this.label169.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label170
            // 
            this.label170.Location = new System.Drawing.Point(10, 40);
            this.label170.Name = "label170";
            this.label170.Size = new System.Drawing.Size(86, 17);
            this.label170.TabIndex = 12;
            this.label170.Text = "1. Quartal";
            this.label170.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label171
            // 
            this.label171.Location = new System.Drawing.Point(10, 16);
            this.label171.Name = "label171";
            this.label171.Size = new System.Drawing.Size(96, 17);
            this.label171.TabIndex = 8;
            this.label171.Text = "Aktuelles Jahr";
            this.label171.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label172
            // 
            this.label172.Location = new System.Drawing.Point(10, 112);
            this.label172.Name = "label172";
            this.label172.Size = new System.Drawing.Size(86, 17);
            this.label172.TabIndex = 24;
            this.label172.Text = "4. Quartal";
            this.label172.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox49
            // 
            this.decimalTextBox49.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox49.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox49.Format = "n";
            this.decimalTextBox49.Location = new System.Drawing.Point(163, 40);
            this.decimalTextBox49.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox49.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox49.Name = "decimalTextBox49";
            this.decimalTextBox49.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox49.TabIndex = 38;
            this.decimalTextBox49.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // decimalTextBox50
            // 
            this.decimalTextBox50.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox50.Format = "n";
            this.decimalTextBox50.Location = new System.Drawing.Point(163, 112);
            this.decimalTextBox50.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox50.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox50.Name = "decimalTextBox50";
            this.decimalTextBox50.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox50.TabIndex = 35;
            this.decimalTextBox50.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // decimalTextBox51
            // 
            this.decimalTextBox51.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox51.Format = "n";
            this.decimalTextBox51.Location = new System.Drawing.Point(163, 64);
            this.decimalTextBox51.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox51.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox51.Name = "decimalTextBox51";
            this.decimalTextBox51.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox51.TabIndex = 36;
            this.decimalTextBox51.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // decimalTextBox52
            // 
            this.decimalTextBox52.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox52.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox52.Format = "n";
            this.decimalTextBox52.Location = new System.Drawing.Point(163, 88);
            this.decimalTextBox52.MaxValue = new decimal(new int[] {
                                                                       1410065407,
                                                                       2,
                                                                       0,
                                                                       0});
            this.decimalTextBox52.MinValue = new decimal(new int[] {
                                                                       999999999,
                                                                       0,
                                                                       0,
                                                                       -2147483648});
            this.decimalTextBox52.Name = "decimalTextBox52";
            this.decimalTextBox52.Size = new System.Drawing.Size(106, 21);
            this.decimalTextBox52.TabIndex = 34;
            this.decimalTextBox52.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label173
            // 
            this.label173.Location = new System.Drawing.Point(134, 112);
            this.label173.Name = "label173";
            this.label173.Size = new System.Drawing.Size(20, 17);
            this.label173.TabIndex = 28;
            this.label173.Text = "%";
            this.label173.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label174
            // 
            this.label174.Location = new System.Drawing.Point(134, 88);
            this.label174.Name = "label174";
            this.label174.Size = new System.Drawing.Size(20, 18);
            this.label174.TabIndex = 28;
            this.label174.Text = "%";
            this.label174.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label175
            // 
            this.label175.Location = new System.Drawing.Point(134, 64);
            this.label175.Name = "label175";
            this.label175.Size = new System.Drawing.Size(20, 17);
            this.label175.TabIndex = 28;
            this.label175.Text = "%";
            this.label175.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label176
            // 
            this.label176.Location = new System.Drawing.Point(134, 40);
            this.label176.Name = "label176";
            this.label176.Size = new System.Drawing.Size(20, 17);
            this.label176.TabIndex = 28;
            this.label176.Text = "%";
            this.label176.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox48
            // 
            this.integerTextBox48.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox48.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox48.Location = new System.Drawing.Point(106, 88);
            this.integerTextBox48.MaxLength = 11;
            this.integerTextBox48.Name = "integerTextBox48";
            this.integerTextBox48.Size = new System.Drawing.Size(28, 21);
            this.integerTextBox48.TabIndex = 39;
            // 
            // integerTextBox49
            // 
            this.integerTextBox49.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox49.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox49.Location = new System.Drawing.Point(106, 64);
            this.integerTextBox49.MaxLength = 11;
            this.integerTextBox49.Name = "integerTextBox49";
            this.integerTextBox49.Size = new System.Drawing.Size(28, 21);
            this.integerTextBox49.TabIndex = 39;
            // 
            // integerTextBox50
            // 
            this.integerTextBox50.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox50.Location = new System.Drawing.Point(106, 40);
            this.integerTextBox50.MaxLength = 11;
            this.integerTextBox50.Name = "integerTextBox50";
            this.integerTextBox50.Size = new System.Drawing.Size(28, 21);
            this.integerTextBox50.TabIndex = 39;
            // 
            // groupBox11
            // 
            this.groupBox11.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(224)), ((byte)(192)));
            this.groupBox11.Controls.Add(this.decimalTextBox27);
            this.groupBox11.Controls.Add(this.decimalTextBox29);
            this.groupBox11.Controls.Add(this.decimalTextBox30);
            this.groupBox11.Controls.Add(this.label128);
            this.groupBox11.Controls.Add(this.label129);
            this.groupBox11.Controls.Add(this.label130);
            this.groupBox11.Controls.Add(this.label131);
            this.groupBox11.Controls.Add(this.label132);
            this.groupBox11.Controls.Add(this.label133);
            this.groupBox11.Controls.Add(this.decimalTextBox31);
            this.groupBox11.Controls.Add(this.label134);
            this.groupBox11.Controls.Add(this.decimalTextBox32);
            this.groupBox11.Controls.Add(this.label135);
            this.groupBox11.Controls.Add(this.integerTextBox26);
            this.groupBox11.Controls.Add(this.integerTextBox27);
            this.groupBox11.Controls.Add(this.integerTextBox28);
            this.groupBox11.Controls.Add(this.integerTextBox29);
            this.groupBox11.Controls.Add(this.integerTextBox30);
            this.groupBox11.Location = new System.Drawing.Point(280, 232);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(336, 144);
            this.groupBox11.TabIndex = 77;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Ist-Umsatz";
            this.groupBox11.Visible = false;
            // 
            // decimalTextBox27
            // 
            this.decimalTextBox27.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox27.Format = "n";
            this.decimalTextBox27.Location = new System.Drawing.Point(106, 112);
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
            this.decimalTextBox27.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox27.TabIndex = 35;
            this.decimalTextBox27.Value = new decimal(new int[] {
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
            this.decimalTextBox29.Location = new System.Drawing.Point(106, 88);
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
            this.decimalTextBox29.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox29.TabIndex = 34;
            this.decimalTextBox29.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // decimalTextBox30
            // 
            this.decimalTextBox30.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox30.Format = "n";
            this.decimalTextBox30.Location = new System.Drawing.Point(106, 16);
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
            this.decimalTextBox30.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox30.TabIndex = 37;
            this.decimalTextBox30.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label128
            // 
            this.label128.Location = new System.Drawing.Point(10, 40);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(86, 17);
            this.label128.TabIndex = 12;
            this.label128.Text = "1. Quartal";
            this.label128.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label129
            // 
            this.label129.Location = new System.Drawing.Point(250, 64);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(19, 17);
            this.label129.TabIndex = 28;
            this.label129.Text = "%";
            this.label129.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label130
            // 
            this.label130.Location = new System.Drawing.Point(10, 16);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(96, 17);
            this.label130.TabIndex = 8;
            this.label130.Text = "Aktuelles Jahr";
            this.label130.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label131
            // 
            this.label131.Location = new System.Drawing.Point(10, 112);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(86, 17);
            this.label131.TabIndex = 24;
            this.label131.Text = "4. Quartal";
            this.label131.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label132
            // 
            this.label132.Location = new System.Drawing.Point(250, 112);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(19, 17);
            this.label132.TabIndex = 28;
            this.label132.Text = "%";
            this.label132.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label133
            // 
            this.label133.Location = new System.Drawing.Point(250, 40);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(19, 17);
            this.label133.TabIndex = 28;
            this.label133.Text = "%";
            this.label133.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox31
            // 
            this.decimalTextBox31.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox31.Format = "n";
            this.decimalTextBox31.Location = new System.Drawing.Point(106, 40);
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
            this.decimalTextBox31.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox31.TabIndex = 38;
            this.decimalTextBox31.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label134
            // 
            this.label134.Location = new System.Drawing.Point(10, 88);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(86, 18);
            this.label134.TabIndex = 20;
            this.label134.Text = "3. Quartal";
            this.label134.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // decimalTextBox32
            // 
            this.decimalTextBox32.BackColor = System.Drawing.SystemColors.Window;
            this.decimalTextBox32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.decimalTextBox32.Format = "n";
            this.decimalTextBox32.Location = new System.Drawing.Point(106, 64);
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
            this.decimalTextBox32.Size = new System.Drawing.Size(105, 21);
            this.decimalTextBox32.TabIndex = 36;
            this.decimalTextBox32.Value = new decimal(new int[] {
                                                                    0,
                                                                    0,
                                                                    0,
                                                                    131072});
            // 
            // label135
            // 
            this.label135.Location = new System.Drawing.Point(250, 16);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(19, 17);
            this.label135.TabIndex = 28;
            this.label135.Text = "%";
            this.label135.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // integerTextBox26
            // 
            this.integerTextBox26.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox26.Location = new System.Drawing.Point(221, 64);
            this.integerTextBox26.MaxLength = 11;
            this.integerTextBox26.Name = "integerTextBox26";
            this.integerTextBox26.Size = new System.Drawing.Size(29, 21);
            this.integerTextBox26.TabIndex = 42;
            // 
            // integerTextBox27
            // 
            this.integerTextBox27.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox27.Location = new System.Drawing.Point(221, 40);
            this.integerTextBox27.MaxLength = 11;
            this.integerTextBox27.Name = "integerTextBox27";
            this.integerTextBox27.Size = new System.Drawing.Size(29, 21);
            this.integerTextBox27.TabIndex = 40;
            // 
            // integerTextBox28
            // 
            this.integerTextBox28.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox28.Location = new System.Drawing.Point(221, 112);
            this.integerTextBox28.MaxLength = 11;
            this.integerTextBox28.Name = "integerTextBox28";
            this.integerTextBox28.Size = new System.Drawing.Size(29, 21);
            this.integerTextBox28.TabIndex = 43;
            // 
            // integerTextBox29
            // 
            this.integerTextBox29.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox29.Location = new System.Drawing.Point(221, 16);
            this.integerTextBox29.MaxLength = 11;
            this.integerTextBox29.Name = "integerTextBox29";
            this.integerTextBox29.Size = new System.Drawing.Size(29, 21);
            this.integerTextBox29.TabIndex = 41;
            // 
            // integerTextBox30
            // 
            this.integerTextBox30.BackColor = System.Drawing.SystemColors.Window;
            this.integerTextBox30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.integerTextBox30.Location = new System.Drawing.Point(221, 88);
            this.integerTextBox30.MaxLength = 11;
            this.integerTextBox30.Name = "integerTextBox30";
            this.integerTextBox30.Size = new System.Drawing.Size(29, 21);
            this.integerTextBox30.TabIndex = 44;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(250, 88);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(19, 18);
            this.label33.TabIndex = 28;
            this.label33.Text = "%";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(10, 64);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(86, 17);
            this.label44.TabIndex = 16;
            this.label44.Text = "2. Quartal";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageMarketing
            // 
            this.tabPageMarketing.Controls.Add(this.paMarketing);
            this.tabPageMarketing.Location = new System.Drawing.Point(4, 24);
            this.tabPageMarketing.Name = "tabPageMarketing";
            this.tabPageMarketing.Size = new System.Drawing.Size(600, 600);
            this.tabPageMarketing.TabIndex = 9;
            this.tabPageMarketing.Text = "Marketing";
            // 
            // paMarketing
            // 
            this.paMarketing.Controls.Add(this.paTerminKontakt);
            this.paMarketing.Controls.Add(this.splMarketingUndTermine);
            this.paMarketing.Controls.Add(this.paVertreterKategorien);
            this.paMarketing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paMarketing.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.paMarketing.Location = new System.Drawing.Point(0, 0);
            this.paMarketing.Name = "paMarketing";
            this.paMarketing.Size = new System.Drawing.Size(600, 600);
            this.paMarketing.TabIndex = 11;
            // 
            // paTerminKontakt
            // 
            this.paTerminKontakt.Controls.Add(this.fgbKontakte);
            this.paTerminKontakt.Controls.Add(this.splKontakteUndTermine);
            this.paTerminKontakt.Controls.Add(this.fgbTermine);
            this.paTerminKontakt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.paTerminKontakt.Location = new System.Drawing.Point(0, 144);
            this.paTerminKontakt.Name = "paTerminKontakt";
            this.paTerminKontakt.Size = new System.Drawing.Size(600, 456);
            this.paTerminKontakt.TabIndex = 16;
            // 
            // fgbKontakte
            // 
            this.fgbKontakte.Controls.Add(this.ucKontaktControl1);
            this.fgbKontakte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fgbKontakte.ForeColor = System.Drawing.Color.Black;
            this.fgbKontakte.Location = new System.Drawing.Point(0, 128);
            this.fgbKontakte.Name = "fgbKontakte";
            this.fgbKontakte.Size = new System.Drawing.Size(600, 328);
            this.fgbKontakte.TabIndex = 14;
            this.fgbKontakte.TabStop = false;
            this.fgbKontakte.Text = "Kontakte";
            // 
            // ucKontaktControl1
            // 
            this.ucKontaktControl1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.ucKontaktControl1.Location = new System.Drawing.Point(3, 16);
            this.ucKontaktControl1.Name = "ucKontaktControl1";
            this.ucKontaktControl1.Protected = false;
            this.ucKontaktControl1.Size = new System.Drawing.Size(594, 308);
            this.ucKontaktControl1.TabIndex = 0;
            // 
            // splKontakteUndTermine
            // 
            this.splKontakteUndTermine.Dock = System.Windows.Forms.DockStyle.Top;
            this.splKontakteUndTermine.Location = new System.Drawing.Point(0, 112);
            this.splKontakteUndTermine.MinExtra = 50;
            this.splKontakteUndTermine.MinSize = 50;
            this.splKontakteUndTermine.Name = "splKontakteUndTermine";
            this.splKontakteUndTermine.Size = new System.Drawing.Size(600, 16);
            this.splKontakteUndTermine.TabIndex = 13;
            this.splKontakteUndTermine.TabStop = false;
            // 
            // fgbTermine
            // 
            this.fgbTermine.Controls.Add(this.ucTermine);
            this.fgbTermine.Dock = System.Windows.Forms.DockStyle.Top;
            this.fgbTermine.ForeColor = System.Drawing.Color.Black;
            this.fgbTermine.Location = new System.Drawing.Point(0, 0);
            this.fgbTermine.Name = "fgbTermine";
            this.fgbTermine.Size = new System.Drawing.Size(600, 112);
            this.fgbTermine.TabIndex = 12;
            this.fgbTermine.TabStop = false;
            this.fgbTermine.Text = "Termine";
            // 
            // ucTermine
            // 
            this.ucTermine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTermine.Location = new System.Drawing.Point(3, 17);
            this.ucTermine.Name = "ucTermine";
            this.ucTermine.Protected = false;
            this.ucTermine.Size = new System.Drawing.Size(594, 92);
            this.ucTermine.TabIndex = 0;
            // 
            // splMarketingUndTermine
            // 
            this.splMarketingUndTermine.Dock = System.Windows.Forms.DockStyle.Top;
            this.splMarketingUndTermine.Location = new System.Drawing.Point(0, 128);
            this.splMarketingUndTermine.MinExtra = 50;
            this.splMarketingUndTermine.MinSize = 50;
            this.splMarketingUndTermine.Name = "splMarketingUndTermine";
            this.splMarketingUndTermine.Size = new System.Drawing.Size(600, 16);
            this.splMarketingUndTermine.TabIndex = 14;
            this.splMarketingUndTermine.TabStop = false;
            // 
            // paVertreterKategorien
            // 
            this.paVertreterKategorien.Controls.Add(this.groupBox06);
            this.paVertreterKategorien.Controls.Add(this.paKategorien);
            this.paVertreterKategorien.Controls.Add(this.fgbVertreter);
            this.paVertreterKategorien.Dock = System.Windows.Forms.DockStyle.Top;
            this.paVertreterKategorien.Location = new System.Drawing.Point(0, 0);
            this.paVertreterKategorien.Name = "paVertreterKategorien";
            this.paVertreterKategorien.Size = new System.Drawing.Size(600, 128);
            this.paVertreterKategorien.TabIndex = 13;
            // 
            // groupBox06
            // 
            this.groupBox06.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox06.Controls.Add(this.cobABC);
            this.groupBox06.Location = new System.Drawing.Point(299, 80);
            this.groupBox06.Name = "groupBox06";
            this.groupBox06.Size = new System.Drawing.Size(301, 48);
            this.groupBox06.TabIndex = 14;
            this.groupBox06.TabStop = false;
            this.groupBox06.Text = "ABC Kennzahl";
            // 
            // cobABC
            // 
            this.cobABC.BackColor = System.Drawing.SystemColors.Window;
            this.cobABC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobABC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobABC.Items.AddRange(new object[] {
                                                        "",
                                                        "A",
                                                        "B",
                                                        "C"});
            this.cobABC.Location = new System.Drawing.Point(8, 16);
            this.cobABC.Name = "cobABC";
            this.cobABC.Size = new System.Drawing.Size(56, 23);
            this.cobABC.TabIndex = 87;
            this.toolTip.SetToolTip(this.cobABC, "Kennzahl der ABC Umsatzanalyse des Kunden. Kann bei einer Analyse automatisch ge" +
                "setzt, aber auch direkt manuell geändert werden");
            // 
            // paKategorien
            // 
            this.paKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.paKategorien.Controls.Add(this.fgbVerkaufsgebiete);
            this.paKategorien.Controls.Add(this.fgbKategorien);
            this.paKategorien.Location = new System.Drawing.Point(0, 0);
            this.paKategorien.Name = "paKategorien";
            this.paKategorien.Size = new System.Drawing.Size(296, 128);
            this.paKategorien.TabIndex = 13;
            // 
            // fgbVerkaufsgebiete
            // 
            this.fgbVerkaufsgebiete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbVerkaufsgebiete.Controls.Add(this.ucVerkaufsgebiet);
            this.fgbVerkaufsgebiete.ForeColor = System.Drawing.Color.Black;
            this.fgbVerkaufsgebiete.Location = new System.Drawing.Point(0, 80);
            this.fgbVerkaufsgebiete.Name = "fgbVerkaufsgebiete";
            this.fgbVerkaufsgebiete.Size = new System.Drawing.Size(296, 48);
            this.fgbVerkaufsgebiete.TabIndex = 13;
            this.fgbVerkaufsgebiete.TabStop = false;
            this.fgbVerkaufsgebiete.Text = "Verkaufsgebiet";
            // 
            // ucVerkaufsgebiet
            // 
            this.ucVerkaufsgebiet.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.ucVerkaufsgebiet.Location = new System.Drawing.Point(8, 18);
            this.ucVerkaufsgebiet.Name = "ucVerkaufsgebiet";
            this.ucVerkaufsgebiet.Size = new System.Drawing.Size(280, 21);
            this.ucVerkaufsgebiet.TabIndex = 0;
            this.ucVerkaufsgebiet.Verkaufsgebiet = null;
            this.ucVerkaufsgebiet.VerkaufsgebietID = 0;
            this.ucVerkaufsgebiet.Verkaufsgebietsnummer = null;
            // 
            // fgbKategorien
            // 
            this.fgbKategorien.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbKategorien.Controls.Add(this.ucKategorienListenAnzeige);
            this.fgbKategorien.ForeColor = System.Drawing.Color.Black;
            this.fgbKategorien.Location = new System.Drawing.Point(0, 0);
            this.fgbKategorien.Name = "fgbKategorien";
            this.fgbKategorien.Size = new System.Drawing.Size(296, 80);
            this.fgbKategorien.TabIndex = 11;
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
            this.ucKategorienListenAnzeige.Size = new System.Drawing.Size(290, 60);
            this.ucKategorienListenAnzeige.TabIndex = 0;
            // 
            // fgbVertreter
            // 
            this.fgbVertreter.Activated = true;
            this.fgbVertreter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.fgbVertreter.Controls.Add(this.ucVertreter);
            this.fgbVertreter.ForeColor = System.Drawing.Color.Blue;
            this.fgbVertreter.Location = new System.Drawing.Point(299, 0);
            this.fgbVertreter.Name = "fgbVertreter";
            this.fgbVertreter.Size = new System.Drawing.Size(301, 80);
            this.fgbVertreter.TabIndex = 11;
            this.fgbVertreter.TabStop = false;
            this.fgbVertreter.Text = "Vertreter";
            // 
            // ucVertreter
            // 
            this.ucVertreter.AnzeigeTyp = KundenModul.ProvisionsgruppenModul.VertreterControls.AnzeigeTyp.Kunde;
            this.ucVertreter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucVertreter.Location = new System.Drawing.Point(3, 17);
            this.ucVertreter.Name = "ucVertreter";
            this.ucVertreter.Protected = false;
            this.ucVertreter.Size = new System.Drawing.Size(295, 60);
            this.ucVertreter.TabIndex = 0;
            // 
            // cobPreisliste
            // 
            this.cobPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPreisliste.Location = new System.Drawing.Point(88, 26);
            this.cobPreisliste.Name = "cobPreisliste";
            this.cobPreisliste.Size = new System.Drawing.Size(192, 23);
            this.cobPreisliste.TabIndex = 1;
            this.toolTip.SetToolTip(this.cobPreisliste, "Die Preisliste die für diesen Kunden gilt. Es gibt 6 Preislisten zur Auswahl");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlKonditionen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 600);
            this.panel1.TabIndex = 80;
            // 
            // pnlKonditionen
            // 
            this.pnlKonditionen.Controls.Add(this.gbKundenSpezPreise);
            this.pnlKonditionen.Controls.Add(this.gbPLZuordnung);
            this.pnlKonditionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlKonditionen.Location = new System.Drawing.Point(0, 0);
            this.pnlKonditionen.Name = "pnlKonditionen";
            this.pnlKonditionen.Size = new System.Drawing.Size(600, 600);
            this.pnlKonditionen.TabIndex = 80;
            // 
            // gbKundenSpezPreise
            // 
            this.gbKundenSpezPreise.Controls.Add(this.ucVerkaufKundenArtikelpreiseControl);
            this.gbKundenSpezPreise.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKundenSpezPreise.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gbKundenSpezPreise.ForeColor = System.Drawing.Color.Black;
            this.gbKundenSpezPreise.Location = new System.Drawing.Point(0, 64);
            this.gbKundenSpezPreise.Name = "gbKundenSpezPreise";
            this.gbKundenSpezPreise.Size = new System.Drawing.Size(600, 536);
            this.gbKundenSpezPreise.TabIndex = 81;
            this.gbKundenSpezPreise.TabStop = false;
            this.gbKundenSpezPreise.Text = "Kundenspezifische Preise && Konditionen";
            // 
            // ucVerkaufKundenArtikelpreiseControl
            // 
            this.ucVerkaufKundenArtikelpreiseControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucVerkaufKundenArtikelpreiseControl.ForeColor = System.Drawing.Color.Black;
            this.ucVerkaufKundenArtikelpreiseControl.Location = new System.Drawing.Point(3, 17);
            this.ucVerkaufKundenArtikelpreiseControl.Name = "ucVerkaufKundenArtikelpreiseControl";
            this.ucVerkaufKundenArtikelpreiseControl.Protected = false;
            this.ucVerkaufKundenArtikelpreiseControl.Rabatte = null;
            this.ucVerkaufKundenArtikelpreiseControl.Size = new System.Drawing.Size(594, 516);
            this.ucVerkaufKundenArtikelpreiseControl.StaffelImportierenMöglich = false;
            this.ucVerkaufKundenArtikelpreiseControl.TabIndex = 80;
            // 
            // gbPLZuordnung
            // 
            this.gbPLZuordnung.Controls.Add(this.cbPreiseNichtAbspeichern);
            this.gbPLZuordnung.Controls.Add(this.cobPreisliste);
            this.gbPLZuordnung.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbPLZuordnung.Location = new System.Drawing.Point(0, 0);
            this.gbPLZuordnung.Name = "gbPLZuordnung";
            this.gbPLZuordnung.Size = new System.Drawing.Size(600, 64);
            this.gbPLZuordnung.TabIndex = 79;
            this.gbPLZuordnung.TabStop = false;
            this.gbPLZuordnung.Text = "Preislistenzuordnung";
            this.gbPLZuordnung.Leave += new System.EventHandler(this.gbKonditionenLeave);
            this.gbPLZuordnung.Enter += new System.EventHandler(this.gbKonditionenEnter);
            // 
            // cbPreiseNichtAbspeichern
            // 
            this.cbPreiseNichtAbspeichern.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPreiseNichtAbspeichern.Location = new System.Drawing.Point(304, 24);
            this.cbPreiseNichtAbspeichern.Name = "cbPreiseNichtAbspeichern";
            this.cbPreiseNichtAbspeichern.Size = new System.Drawing.Size(168, 21);
            this.cbPreiseNichtAbspeichern.TabIndex = 79;
            this.cbPreiseNichtAbspeichern.Text = "Preise nicht abspeichern";
            this.toolTip.SetToolTip(this.cbPreiseNichtAbspeichern, "Wählen Sie diese Option wenn bei der Belegerstellung für diesen Lieferanten keine" +
                " Aufforderung zum Abspeichern des Preises mehr erscheinen soll");
            // 
            // label53
            // 
            this.label53.Location = new System.Drawing.Point(16, 26);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(56, 23);
            this.label53.TabIndex = 2;
            this.label53.Text = "Preisliste";
            this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox8.Controls.Add(this.label80);
            this.groupBox8.Controls.Add(this.label79);
            this.groupBox8.Controls.Add(this.dateEnd);
            this.groupBox8.Controls.Add(this.dateBegin);
            this.groupBox8.Controls.Add(this.zephirButton1);
            this.groupBox8.Controls.Add(this.cbFernwartung);
            this.groupBox8.Controls.Add(this.label34);
            this.groupBox8.Controls.Add(this.tbFW_Password);
            this.groupBox8.Controls.Add(this.label29);
            this.groupBox8.Controls.Add(this.tbFW_User);
            this.groupBox8.Controls.Add(this.gbSoftware);
            this.groupBox8.Controls.Add(this.label16);
            this.groupBox8.Controls.Add(this.tbFW_Server);
            this.groupBox8.Location = new System.Drawing.Point(0, 424);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(600, 177);
            this.groupBox8.TabIndex = 3;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Fernwartung";
            // 
            // label80
            // 
            this.label80.Location = new System.Drawing.Point(16, 144);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(64, 21);
            this.label80.TabIndex = 16;
            this.label80.Text = "Zeitraum";
            this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label79
            // 
            this.label79.Location = new System.Drawing.Point(216, 144);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(40, 21);
            this.label79.TabIndex = 15;
            this.label79.Text = "bis";
            this.label79.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateEnd
            // 
            this.dateEnd.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateEnd.Location = new System.Drawing.Point(256, 144);
            this.dateEnd.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateEnd.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateEnd.Name = "dateEnd";
            this.dateEnd.Size = new System.Drawing.Size(87, 21);
            this.dateEnd.TabIndex = 13;
            // 
            // dateBegin
            // 
            this.dateBegin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.dateBegin.Location = new System.Drawing.Point(112, 144);
            this.dateBegin.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBegin.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dateBegin.Name = "dateBegin";
            this.dateBegin.Size = new System.Drawing.Size(87, 21);
            this.dateBegin.TabIndex = 12;
            // 
            // zephirButton1
            // 
            this.zephirButton1.Image = ((System.Drawing.Image)(resources.GetObject("zephirButton1.Image")));
            this.zephirButton1.Location = new System.Drawing.Point(388, 112);
            this.zephirButton1.Name = "zephirButton1";
            this.zephirButton1.Size = new System.Drawing.Size(24, 21);
            this.zephirButton1.TabIndex = 11;
            this.zephirButton1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.zephirButton1_MouseUp);
            this.zephirButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.zephirButton1_MouseDown);
            // 
            // cbFernwartung
            // 
            this.cbFernwartung.Location = new System.Drawing.Point(112, 18);
            this.cbFernwartung.Name = "cbFernwartung";
            this.cbFernwartung.Size = new System.Drawing.Size(152, 24);
            this.cbFernwartung.TabIndex = 10;
            this.cbFernwartung.Text = "Fernwartung verfügbar";
            this.cbFernwartung.Click += new System.EventHandler(this.cbFernwartung_Click);
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(16, 112);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(64, 21);
            this.label34.TabIndex = 9;
            this.label34.Text = "Kennwort";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFW_Password
            // 
            this.tbFW_Password.BackColor = System.Drawing.SystemColors.Window;
            this.tbFW_Password.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFW_Password.Location = new System.Drawing.Point(112, 112);
            this.tbFW_Password.Name = "tbFW_Password";
            this.tbFW_Password.PasswordChar = '*';
            this.tbFW_Password.Size = new System.Drawing.Size(276, 21);
            this.tbFW_Password.TabIndex = 8;
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(16, 80);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(56, 21);
            this.label29.TabIndex = 7;
            this.label29.Text = "Benutzer";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFW_User
            // 
            this.tbFW_User.BackColor = System.Drawing.SystemColors.Window;
            this.tbFW_User.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFW_User.Location = new System.Drawing.Point(112, 80);
            this.tbFW_User.Name = "tbFW_User";
            this.tbFW_User.Size = new System.Drawing.Size(300, 21);
            this.tbFW_User.TabIndex = 6;
            // 
            // gbSoftware
            // 
            this.gbSoftware.Controls.Add(this.zephirRadioButton3);
            this.gbSoftware.Controls.Add(this.zephirRadioButton2);
            this.gbSoftware.Controls.Add(this.zephirRadioButton1);
            this.gbSoftware.Location = new System.Drawing.Point(424, 40);
            this.gbSoftware.Name = "gbSoftware";
            this.gbSoftware.Size = new System.Drawing.Size(168, 96);
            this.gbSoftware.TabIndex = 5;
            this.gbSoftware.TabStop = false;
            this.gbSoftware.Text = " Software";
            // 
            // zephirRadioButton3
            // 
            this.zephirRadioButton3.Enabled = false;
            this.zephirRadioButton3.Location = new System.Drawing.Point(8, 68);
            this.zephirRadioButton3.Name = "zephirRadioButton3";
            this.zephirRadioButton3.Size = new System.Drawing.Size(120, 18);
            this.zephirRadioButton3.TabIndex = 6;
            this.zephirRadioButton3.Text = "Remote Desktop";
            // 
            // zephirRadioButton2
            // 
            this.zephirRadioButton2.Enabled = false;
            this.zephirRadioButton2.Location = new System.Drawing.Point(8, 44);
            this.zephirRadioButton2.Name = "zephirRadioButton2";
            this.zephirRadioButton2.Size = new System.Drawing.Size(100, 18);
            this.zephirRadioButton2.TabIndex = 5;
            this.zephirRadioButton2.Text = "PC Anywhere";
            // 
            // zephirRadioButton1
            // 
            this.zephirRadioButton1.Checked = true;
            this.zephirRadioButton1.Location = new System.Drawing.Point(8, 20);
            this.zephirRadioButton1.Name = "zephirRadioButton1";
            this.zephirRadioButton1.Size = new System.Drawing.Size(154, 18);
            this.zephirRadioButton1.TabIndex = 4;
            this.zephirRadioButton1.TabStop = true;
            this.zephirRadioButton1.Text = "VNC Viewer (RealVNC)";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(16, 48);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(48, 21);
            this.label16.TabIndex = 2;
            this.label16.Text = "Server";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbFW_Server
            // 
            this.tbFW_Server.BackColor = System.Drawing.SystemColors.Window;
            this.tbFW_Server.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbFW_Server.Location = new System.Drawing.Point(112, 48);
            this.tbFW_Server.Name = "tbFW_Server";
            this.tbFW_Server.Size = new System.Drawing.Size(300, 21);
            this.tbFW_Server.TabIndex = 1;
            // 
            // KundenFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(1008, 681);
            this.Name = "KundenFormular";
            this.Text = "Kunden";
            this.gbStamm.ResumeLayout(false);
            this.gbStamm.PerformLayout();
            this.gbVDA.ResumeLayout(false);
            this.gbVDA.PerformLayout();
            this.tabPageKonditionen.ResumeLayout(false);
            this.tabPageKunde.ResumeLayout(false);
            this.tabPageLogistik.ResumeLayout(false);
            this.tabPagePlanung.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox22.ResumeLayout(false);
            this.groupBox22.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabPageMarketing.ResumeLayout(false);
            this.paMarketing.ResumeLayout(false);
            this.paTerminKontakt.ResumeLayout(false);
            this.fgbKontakte.ResumeLayout(false);
            this.fgbTermine.ResumeLayout(false);
            this.paVertreterKategorien.ResumeLayout(false);
            this.groupBox06.ResumeLayout(false);
            this.paKategorien.ResumeLayout(false);
            this.fgbVerkaufsgebiete.ResumeLayout(false);
            this.fgbKategorien.ResumeLayout(false);
            this.fgbVertreter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlKonditionen.ResumeLayout(false);
            this.gbKundenSpezPreise.ResumeLayout(false);
            this.gbPLZuordnung.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.gbSoftware.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}
}
