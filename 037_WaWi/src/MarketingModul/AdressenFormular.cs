/*
 * Extends the business-partner form for customers with a Marketing tab that holds appointments,
 * contacts, categories, a sales territory, representatives and an ABC rating. The (bool, string)
 * constructor builds the layout, then runs OnInit to drop unused tabs and wire focus handlers,
 * then presets the search panel. OnMaskenLaden copies the loaded record kunde into the tab's
 * controls, and OnSave copies three of those values back. The focus handlers track which group box
 * is Activated and adjust the toolbar buttons. Neu, Bearbeiten and Löschen use that flag, the edit
 * mode and the selected tab to act either on a contact or through the base form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Globalization;
using GeschäftspartnerModul;
using CallaTia;
using KundenModul;
using KundenModul.ProvisionsgruppenModul.VertreterControls;
using KundenModul.VerkaufsgebieteModul;

namespace MarketingModul
{
	/// <summary>
	/// Customer variant of GeschäftspartnerFormular; most fields below are the Marketing tab's
	/// panels, splitters and child controls.
	/// </summary>
	public class AdressenFormular : GeschäftspartnerModul.GeschäftspartnerFormular
	{
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.TabPage tabPageKontakte;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel paTerminKontakt;
		private WindowsControlLibrary.FocusableGroupBox fgbKontakte;
		private KontaktControl ucKontaktControl1;
		private WindowsControlLibrary.FocusableGroupBox fgbTermine;
		private PIMModul.TermineControl ucTermine;
		private System.Windows.Forms.Panel paVertreterKategorien;
		private System.Windows.Forms.GroupBox groupBox6;
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobABC;
		private System.Windows.Forms.Panel paKategorien;
		private WindowsControlLibrary.FocusableGroupBox fgbVerkaufsgebiete;
		private VerkaufsgebietPicker ucVerkaufsgebiet;
		private WindowsControlLibrary.FocusableGroupBox fgbKategorien;
		private KategorienListenAnzeige ucKategorienListenAnzeige;
		private WindowsControlLibrary.FocusableGroupBox fgbVertreter;
		private VertreterListenAnzeige ucVertreter;
		private WindowsControlLibrary.BaseControls.ZephirSplitter spliTermineUndKontakte;
		private WindowsControlLibrary.BaseControls.ZephirSplitter splMarketingUndTermine;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit dispose, and only if it was
			// created.
			if(disposing)
			{
				if (components!=null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Designer-Unterstützung - ändern Sie nicht den folgenden Code oder verwenden Sie den Code-Editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdressenFormular));
			this.tabPageKontakte = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.paTerminKontakt = new System.Windows.Forms.Panel();
			this.fgbKontakte = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKontaktControl1 = new KontaktControl();
			this.spliTermineUndKontakte = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.fgbTermine = new WindowsControlLibrary.FocusableGroupBox();
			this.ucTermine = new PIMModul.TermineControl();
			this.splMarketingUndTermine = new WindowsControlLibrary.BaseControls.ZephirSplitter();
			this.paVertreterKategorien = new System.Windows.Forms.Panel();
			this.paKategorien = new System.Windows.Forms.Panel();
			this.fgbVerkaufsgebiete = new WindowsControlLibrary.FocusableGroupBox();
			this.ucVerkaufsgebiet = new KundenModul.VerkaufsgebieteModul.VerkaufsgebietPicker();
			this.fgbKategorien = new WindowsControlLibrary.FocusableGroupBox();
			this.ucKategorienListenAnzeige = new WindowsControlLibrary.KategorienControls.KategorienListenAnzeige();
			this.fgbVertreter = new WindowsControlLibrary.FocusableGroupBox();
			this.ucVertreter = new KundenModul.ProvisionsgruppenModul.VertreterControls.VertreterListenAnzeige();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.cobABC = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbStamm.SuspendLayout();
			this.gbVDA.SuspendLayout();
			this.tabPageKunde.SuspendLayout();
			this.tabPageLogistik.SuspendLayout();
			this.tcFormular.SuspendLayout();
			this.tabPageKontakte.SuspendLayout();
			this.panel1.SuspendLayout();
			this.paTerminKontakt.SuspendLayout();
			this.fgbKontakte.SuspendLayout();
			this.fgbTermine.SuspendLayout();
			this.paVertreterKategorien.SuspendLayout();
			this.paKategorien.SuspendLayout();
			this.fgbVerkaufsgebiete.SuspendLayout();
			this.fgbKategorien.SuspendLayout();
			this.fgbVertreter.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// cobStatus
			// 
			this.cobStatus.Size = new System.Drawing.Size(136, 23);
			// 
			// tcFormular
			// 
			this.tcFormular.Controls.Add(this.tabPageKontakte);
			this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
			this.tcFormular.Controls.SetChildIndex(this.tabPageBelege, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageLogistik, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageKonditionen, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageAnsprech, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPagePlanung, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageDokumente, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageFaktura, 0);
			this.tcFormular.Controls.SetChildIndex(this.tabPageKontakte, 0);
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
			this.imageList.Images.SetKeyName(15, "");
			this.imageList.Images.SetKeyName(16, "");
			this.imageList.Images.SetKeyName(17, "");
			this.imageList.Images.SetKeyName(18, "");
			this.imageList.Images.SetKeyName(19, "");
			this.imageList.Images.SetKeyName(20, "");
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
			// tabPageKontakte
			// 
			this.tabPageKontakte.Controls.Add(this.panel1);
			this.tabPageKontakte.Location = new System.Drawing.Point(4, 24);
			this.tabPageKontakte.Name = "tabPageKontakte";
			this.tabPageKontakte.Size = new System.Drawing.Size(600, 600);
			this.tabPageKontakte.TabIndex = 9;
			this.tabPageKontakte.Text = "Marketing";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.paTerminKontakt);
			this.panel1.Controls.Add(this.splMarketingUndTermine);
			this.panel1.Controls.Add(this.paVertreterKategorien);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 600);
			this.panel1.TabIndex = 12;
			// 
			// paTerminKontakt
			// 
			this.paTerminKontakt.Controls.Add(this.fgbKontakte);
			this.paTerminKontakt.Controls.Add(this.spliTermineUndKontakte);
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
			this.fgbKontakte.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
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
			this.ucKontaktControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucKontaktControl1.ForeColor = System.Drawing.Color.Black;
			this.ucKontaktControl1.Location = new System.Drawing.Point(3, 17);
			this.ucKontaktControl1.Name = "ucKontaktControl1";
			this.ucKontaktControl1.Protected = false;
			this.ucKontaktControl1.Size = new System.Drawing.Size(594, 308);
			this.ucKontaktControl1.TabIndex = 7;
			// 
			// spliTermineUndKontakte
			// 
			this.spliTermineUndKontakte.Dock = System.Windows.Forms.DockStyle.Top;
			this.spliTermineUndKontakte.Location = new System.Drawing.Point(0, 112);
			this.spliTermineUndKontakte.MinExtra = 50;
			this.spliTermineUndKontakte.MinSize = 50;
			this.spliTermineUndKontakte.Name = "spliTermineUndKontakte";
			this.spliTermineUndKontakte.Size = new System.Drawing.Size(600, 16);
			this.spliTermineUndKontakte.TabIndex = 13;
			this.spliTermineUndKontakte.TabStop = false;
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
			this.paVertreterKategorien.Controls.Add(this.paKategorien);
			this.paVertreterKategorien.Controls.Add(this.fgbVertreter);
			this.paVertreterKategorien.Dock = System.Windows.Forms.DockStyle.Top;
			this.paVertreterKategorien.Location = new System.Drawing.Point(0, 0);
			this.paVertreterKategorien.Name = "paVertreterKategorien";
			this.paVertreterKategorien.Size = new System.Drawing.Size(600, 128);
			this.paVertreterKategorien.TabIndex = 13;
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
			this.fgbVerkaufsgebiete.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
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
			this.ucVerkaufsgebiet.Location = new System.Drawing.Point(8, 16);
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
			this.fgbKategorien.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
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
			this.fgbVertreter.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.fgbVertreter.ForeColor = System.Drawing.Color.Blue;
			this.fgbVertreter.Location = new System.Drawing.Point(296, 0);
			this.fgbVertreter.Name = "fgbVertreter";
			this.fgbVertreter.Size = new System.Drawing.Size(304, 80);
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
			this.ucVertreter.Size = new System.Drawing.Size(298, 60);
			this.ucVertreter.TabIndex = 0;
			// 
			// groupBox6
			// 
			this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox6.Controls.Add(this.cobABC);
			this.groupBox6.Location = new System.Drawing.Point(296, 80);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(304, 48);
			this.groupBox6.TabIndex = 14;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "ABC Kennzahl";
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
			this.cobABC.Location = new System.Drawing.Point(16, 16);
			this.cobABC.Name = "cobABC";
			this.cobABC.Size = new System.Drawing.Size(56, 21);
			this.cobABC.TabIndex = 88;
			// 
			// AdressenFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 683);
			this.Name = "AdressenFormular";
			this.Text = "Adressen";
			this.gbStamm.ResumeLayout(false);
			this.gbStamm.PerformLayout();
			this.gbVDA.ResumeLayout(false);
			this.gbVDA.PerformLayout();
			this.tabPageKunde.ResumeLayout(false);
			this.tabPageLogistik.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			this.tabPageKontakte.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.paTerminKontakt.ResumeLayout(false);
			this.fgbKontakte.ResumeLayout(false);
			this.fgbTermine.ResumeLayout(false);
			this.paVertreterKategorien.ResumeLayout(false);
			this.paKategorien.ResumeLayout(false);
			this.fgbVerkaufsgebiete.ResumeLayout(false);
			this.fgbKategorien.ResumeLayout(false);
			this.fgbVertreter.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Kunde-Neu-Formular

		/// <summary>
		/// Builds the layout only; unlike the (bool, string) constructor it runs neither OnInit nor
		/// the search preselection.
		/// </summary>
		public AdressenFormular()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The user argument is not passed on; this delegates to non-search mode with an empty
		/// number.
		/// </summary>
		public AdressenFormular(User user): this(false, "")
		{
		}

		public AdressenFormular(bool suche, string nummer): base(FiBuModul.Base.GeschäftspartnerTyp.Kunde, suche, 
			nummer, CallaTia.LizenzTyp.Basis, "1E")
		{
			// 
			// Required for Windows Form Designer support
			// 
			InitializeComponent();
			// OnInit must follow InitializeComponent, because it removes tab pages and attaches
			// handlers to controls created there.
			OnInit();
			// Preselects with prospects and customers ticked and suppliers unticked.
			VorauswahlSetzen(nummer, true, true, false);
		}

		public void VorauswahlSetzen(string nummer, bool interessenten, bool kunden, bool lieferanten)
		{
			// Loading stays true while the four filter properties are set and is cleared before
			// VorauswahlSetzen, so the preselection runs with every flag already in place.
			ucSuchPanel.Loading = true;

			ucSuchPanel.Typ = FiBuModul.Base.GeschäftspartnerTyp.Kunde;
			ucSuchPanel.CBInteressenten = interessenten;
			ucSuchPanel.CBKunden = kunden;
			ucSuchPanel.CBLieferanten = lieferanten;

			ucSuchPanel.Loading = false;

			ucSuchPanel.VorauswahlSetzen(nummer);
		}
		protected override void OnInit()
		{
			base.OnInit();
			// Removes four inherited tabs, which leaves customer, receipts, contacts-person,
			// documents and Marketing pages from the base list.
			tcFormular.TabPages.Remove(this.tabPageFaktura);
			tcFormular.TabPages.Remove(this.tabPageKonditionen);
			tcFormular.TabPages.Remove(this.tabPageLogistik);
			tcFormular.TabPages.Remove(this.tabPagePlanung);
			tcFormular.SelectedTab = this.tabPageKunde;
			// Fills the status combo with the values from GeschäftspartnerStatus.
			SetCobStatus(GeschäftspartnerStatus.GetValues());
			ucVerkaufsgebiet.User = this.user;
			ucVertreter.User = this.user;
			// Detaches the base change tracker from the appointment filters, so changing the
			// filter or the period no longer calls DatensatzWurdeVerändert.
			ucTermine.cbNurNichtErledigt.ContentChanged -=new EventHandler(base.DatensatzWurdeVerändert);
			ucTermine.cobZeitraum.ContentChanged -=new EventHandler(base.DatensatzWurdeVerändert);
			LaZahlungAn.Text = Sprachtools.Translate("Zahlung von");
			UcZahlungAn.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
			LaLieferungAn.Text = Sprachtools.Translate("Lieferung an");
			UcLieferungAn.GeschäftspartnerTyp = GeschäftspartnerTyp.Kunde;
			LaZahlungserfahrung.Text = Sprachtools.Translate("Zahlungserfahrung");
			LaEigeneNummer.Text = Sprachtools.Translate("Eigene Nr. bei Kunde");
			
			// Focus on the contacts group box and focus on its list view both go to the same
			// handler; only the group box gets a lost-focus handler.
			GotFocusHandlerInstallieren(fgbKontakte, 
				new System.EventHandler(this.KontaktControlListView_GotFocus));
			GotFocusHandlerInstallieren(ucKontaktControl1.KontaktControlListView, 
				new System.EventHandler(this.KontaktControlListView_GotFocus));
			GotFocusHandlerInstallieren(ucSuchPanel.lvKunden, 
				new System.EventHandler(this.lvKunden_GotFocus));
			ucKontaktControl1.KontaktControlListView.SelectedIndexChanged += 
				new EventHandler(KontaktControlListView_SelectedIndexChanged);
			LostFocusHandlerInstallieren(fgbKontakte, 
				new System.EventHandler(this.fgbKontakte_LostFocus));

			// Categories, sales territory and representatives each get a got/lost focus pair that
			// follows the same activate-then-release pattern.
			GotFocusHandlerInstallieren(this.fgbKategorien, 
				new System.EventHandler(this.Kategorien_GotFocus));
			LostFocusHandlerInstallieren(this.fgbKategorien, 
				new System.EventHandler(this.Kategorien_LostFocus));

			GotFocusHandlerInstallieren(this.fgbVerkaufsgebiete, 
				new System.EventHandler(this.Verkaufsgebiete_GotFocus));
			LostFocusHandlerInstallieren(this.fgbVerkaufsgebiete, 
				new System.EventHandler(this.Verkaufsgebiete_LostFocus));

			GotFocusHandlerInstallieren(this.fgbVertreter, 
				new System.EventHandler(this.Vertreter_GotFocus));
			LostFocusHandlerInstallieren(this.fgbVertreter, 
				new System.EventHandler(this.Vertreter_LostFocus));
			//Combobox für Zahlungserfahrung setzen
			this.CobZahlungserfahrung.SetContent("Zahlungserfahrung", dbConn,
				"Zahlungserfahrung", "ZahlungserfahrungID", "aBez");
		}
		#endregion
		#region Überschriebene virtuelle Funktionen
		protected override GeschäftspartnerModul.Geschäftspartner GeschäftspartnerLaden
			(System.Int32 ID)
		{
			// Loads through the static Geschäftspartner loader rather than a customer-specific
			// one.
			return Geschäftspartner.GeschäftspartnerLaden(ID);
		}
		protected override Geschäftspartner GeschäftspartnerErzeugen()
		{
			// New records on this form are always created as Kunden.
			return new Kunden();
		}

		protected override void OnMaskenLaden()
		{
			// The same mapping is applied to four controls: a record typed Kunde becomes
			// KundeInteressent, and every other type becomes LieferantHersteller.
			ucKontaktControl1.TeilnehmerTyp = 
				(kunde.Typ == GeschäftspartnerTyp.Kunde ? 
				TeilnehmerTyp.KundeInteressent: TeilnehmerTyp.LieferantHersteller);
			ucTermine.TeilnehmerTyp = 
				(kunde.Typ == GeschäftspartnerTyp.Kunde ? 
				TeilnehmerTyp.KundeInteressent: TeilnehmerTyp.LieferantHersteller);
			LinkAnspEmail.TeilnehmerTyp = (kunde.Typ == GeschäftspartnerTyp.Kunde ? 
				TeilnehmerTyp.KundeInteressent: TeilnehmerTyp.LieferantHersteller);
			LinkEmail.TeilnehmerTyp = (kunde.Typ == GeschäftspartnerTyp.Kunde ? 
				TeilnehmerTyp.KundeInteressent: TeilnehmerTyp.LieferantHersteller);
			ucKategorienListenAnzeige.KategorienListe = kunde.KategorienListe;
			CobZahlungserfahrung.Text = kunde.Bonitaet.Zahlungserf;
			ucVerkaufsgebiet.VerkaufsgebietID = kunde.VerkaufsGebietID;
			// Representatives, contacts and appointments are all keyed by the record's ID.
			ucVertreter.FremdID = kunde.ID;
			ucKontaktControl1.TeilnehmerID = kunde.ID;
			ucTermine.TeilnehmerID = kunde.ID;
			// cobABC is a drop-down list with the items "", A, B and C, so the stored ABC text is
			// meant to match one of these items.
			cobABC.Text = kunde.ABC;
		}



		protected override void ActivateDocControl()
		{
			WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad docPfad = 
				new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
			// The types are compared by their string names. Kunde files documents under
			// docPfad.Kunde with 1; any other type uses docPfad.Lieferanten with 2.
			if (kunde.Typ.ToString() == GeschäftspartnerTyp.Kunde.ToString())
			{
				docControl.Activate(kunde.ID, kunde.Nummer.ToString(), 
					docPfad.Kunde, 1);
			}
			else
			{
				docControl.Activate(kunde.ID, kunde.Nummer.ToString(), 
					docPfad.Lieferanten, 2);
			}
		}

		#endregion
		#region Speichern-Event

		/// <summary>
		/// Writes back only the sales territory, payment experience and ABC value. Categories,
		/// representatives and contacts are not written here.
		/// </summary>
		protected override void OnSave()
		{
			kunde.VerkaufsGebietID = ucVerkaufsgebiet.VerkaufsgebietID;
			kunde.Bonitaet.Zahlungserf = CobZahlungserfahrung.Text;
			kunde.ABC = cobABC.Text;
		}
		#endregion
		#region Event-Handler

		/// <summary>
		/// This acts only with a loaded record in edit mode. It moves activation from the search
		/// panel's groups to the contacts box and disables copy, save and discard.
		/// </summary>
		private void KontaktControlListView_GotFocus(object sender, System.EventArgs e)
		{
			if (kunde != null && editiermodus == true)
			{
				ucSuchPanel.KundenGroupBox.Activated = false;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = true;
				ucKontaktControl1.KontaktControlListView.Focus();
				if (editiermodus == true)
				{
					if (buKopieren.Enabled)
					{
						buKopieren.Enabled = false;
					}
					if (buSpeichern.Enabled)
					{
						buSpeichern.Enabled = false;
					}
					if (buVerwerfen.Enabled)
					{
						buVerwerfen.Enabled = false;
					}
				}
			}
			// This runs even without a record, so the contact control always receives the current
			// contact person as its preset.
			ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
		}
		private void lvKunden_GotFocus(object sender, System.EventArgs e)
		{
			// Focus on the customer list activates the customer group when it is not active.
			if (!ucSuchPanel.KundenGroupBox.Activated)
			{
				ucSuchPanel.KundenGroupBox.Activated = true;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = false;
			}
		}
		/// <summary>
		/// In edit mode, selecting an item with a null Tag turns off all five buttons. A selected
		/// item with a Tag enables edit and delete, and an empty selection disables them. Copy,
		/// save and discard stay off in both cases. Outside edit mode nothing changes.
		/// </summary>
		private void KontaktControlListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
				if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 
					&& ucKontaktControl1.KontaktControlListView.SelectedItems[0].Tag == null 
					&& editiermodus == true)
				{
					buBearbeiten.Enabled = false;
					buLöschen.Enabled = false;
					buKopieren.Enabled = false;
					buSpeichern.Enabled = false;
					buVerwerfen.Enabled = false;
				}
				else
				{
					if (editiermodus == true)
					{
						if (ucKontaktControl1.KontaktControlListView.SelectedItems.Count != 0 
							&& editiermodus == true)
						{
							buBearbeiten.Enabled = true;
							buLöschen.Enabled = true;
						}
						else
						{
							buBearbeiten.Enabled = false;
							buLöschen.Enabled = false;
						}
						buKopieren.Enabled = false;
						buSpeichern.Enabled = false;
						buVerwerfen.Enabled = false;
					}
				}
		}

		/// <summary>
		/// Leaving the contacts box hands activation back to the customer group, but only while a
		/// record is loaded.
		/// </summary>
		private void fgbKontakte_LostFocus(object sender, System.EventArgs e)
		{
			if (kunde != null)
			{
				ucSuchPanel.KundenGroupBox.Activated = true;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = false;
			}
		}

		/// <summary>
		/// Leaving the Marketing tab clears the contacts activation, so Neu, Bearbeiten and Löschen
		/// fall back to the base form.
		/// </summary>
		private void tcFormular_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tcFormular.SelectedTab != this.tabPageKontakte && fgbKontakte.Activated)
			{
				fgbKontakte.Activated = false;
			}
		}

		/// <summary>
		/// Besides copy, save and discard, this also turns off edit, new and delete while
		/// categories have focus.
		/// </summary>
		private void Kategorien_GotFocus(object sender, System.EventArgs e)
		{
			if (kunde != null && editiermodus == true)
			{
				ucSuchPanel.KundenGroupBox.Activated = false;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = false;
				fgbKategorien.Activated = true;
				if (editiermodus == true)
				{
					if (buKopieren.Enabled)
					{
						buKopieren.Enabled = false;
					}
					if (buSpeichern.Enabled)
					{
						buSpeichern.Enabled = false;
					}
					if (buVerwerfen.Enabled)
					{
						buVerwerfen.Enabled = false;
					}
					buBearbeiten.Enabled = false;
					buNeu.Enabled = false;
					buLöschen.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Losing focus re-enables only Neu; edit and delete stay disabled until something else
		/// enables them.
		/// </summary>
		private void Kategorien_LostFocus(object sender, System.EventArgs e)
		{
			if (kunde != null)
			{
				buNeu.Enabled = true;
				fgbKategorien.Activated = false;
			}		
		}


		/// <summary>
		/// Same pattern as categories; this also clears the categories activation before activating
		/// the territory box.
		/// </summary>
		private void Verkaufsgebiete_GotFocus(object sender, System.EventArgs e)
		{
			if (kunde != null && editiermodus == true)
			{
				ucSuchPanel.KundenGroupBox.Activated = false;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = false;
				fgbKategorien.Activated = false;
				fgbVerkaufsgebiete.Activated = true;
				if (editiermodus == true)
				{
					if (buKopieren.Enabled)
					{
						buKopieren.Enabled = false;
					}
					if (buSpeichern.Enabled)
					{
						buSpeichern.Enabled = false;
					}
					if (buVerwerfen.Enabled)
					{
						buVerwerfen.Enabled = false;
					}
					buBearbeiten.Enabled = false;
					buNeu.Enabled = false;
					buLöschen.Enabled = false;
				}
			}
		}

		/// <summary>
		/// As with categories, only Neu is re-enabled here.
		/// </summary>
		private void Verkaufsgebiete_LostFocus(object sender, System.EventArgs e)
		{
			if (kunde != null)
			{
				buNeu.Enabled = true;
				fgbVerkaufsgebiete.Activated = false;
			}		
		}

		/// <summary>
		/// This clears every previously listed group's activation before activating
		/// representatives, and disables the same six buttons.
		/// </summary>
		private void Vertreter_GotFocus(object sender, System.EventArgs e)
		{
			if (kunde != null && editiermodus == true)
			{
				ucSuchPanel.KundenGroupBox.Activated = false;
				ucSuchPanel.AnsprechpartnerGroupBox.Activated = false;
				fgbKontakte.Activated = false;
				fgbKategorien.Activated = false;
				fgbVerkaufsgebiete.Activated = false;
				fgbVertreter.Activated = true;
				if (editiermodus == true)
				{
					if (buKopieren.Enabled)
					{
						buKopieren.Enabled = false;
					}
					if (buSpeichern.Enabled)
					{
						buSpeichern.Enabled = false;
					}
					if (buVerwerfen.Enabled)
					{
						buVerwerfen.Enabled = false;
					}
					buBearbeiten.Enabled = false;
					buNeu.Enabled = false;
					buLöschen.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Only Neu is re-enabled; the representatives box is released.
		/// </summary>
		private void Vertreter_LostFocus(object sender, System.EventArgs e)
		{
			if (kunde != null)
			{
				buNeu.Enabled = true;
				fgbVertreter.Activated = false;
			}		
		}
		/// <summary>
		/// A new contact is created only if the contacts box is active, edit mode is on and the
		/// Marketing tab is shown. Without New permission nothing happens, and there is no fallback
		/// to base.Neu.
		/// </summary>
		protected override void Neu()
		{
			if (fgbKontakte.Activated && editiermodus && 
				tcFormular.SelectedTab == this.tabPageKontakte)
			{
				if (PermSet.New)
				{
					// A selected contact person overrides the preset; if none is selected, the
					// preset from the last focus stays in place.
					if (AusgewählterAnsprechpartner != null)
					{
						ucKontaktControl1.VoreingestellterAnsp = AusgewählterAnsprechpartner;
					}
					ucKontaktControl1.NeuerKontakt();
				}
			}
			else
			{
				base.Neu();
			}
		}
		/// <summary>
		/// This uses the same three-way routing as Neu; without Edit permission no action is taken.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (fgbKontakte.Activated && editiermodus && 
				tcFormular.SelectedTab == this.tabPageKontakte)
			{
				if (PermSet.Edit)
				{
					ucKontaktControl1.EditKontakt(true);
				}
			}
			else
			{
				base.Bearbeiten();
			}
		}
		/// <summary>
		/// This uses the same routing; a missing Delete permission silently skips the contact
		/// deletion.
		/// </summary>
		protected override void Löschen()
		{
			if (fgbKontakte.Activated && editiermodus && 
				tcFormular.SelectedTab == this.tabPageKontakte)
			{
				if (PermSet.Delete)
				{
					ucKontaktControl1.DeleteKontakt();
				}
			}
			else
			{
				base.Löschen();
			}
		}
		#endregion
	}
}
