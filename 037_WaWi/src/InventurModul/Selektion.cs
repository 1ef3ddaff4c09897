/*
 * Collects one selection rule for an inventory in a modal dialog: a filter kind (article range,
 * goods category, supplier range, minimum quantity or value, or last-stocking date range), an
 * Und/Nicht link and a storage range. It is built from an InventurFormular, whose current
 * inventory supplies the user and connection, and whose inventory kind decides how the storage
 * fields are labelled and shown. Changing the filter kind swaps the visible input panel, and
 * UeberarbeiteTextboxen, UeberarbeiteVerk and UeberarbeiteLager refill the controls from stored
 * values. When the dialog closes with OK, OnClosing validates the storage range and the active
 * filter and writes the bounds as texts and IDs into the InventurFormular. It then either adds a
 * new summary or updates the one in zuord, depending on Bearbeitung.
 */
namespace InventurModul
{
using DatabaseLibrary;
using WindowsControlLibrary.Base;
	using System;
	using WindowsControlLibrary.Misc;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using WindowsControlLibrary;
	using WindowsControlLibrary.KategorienControls;
	using WindowsControlLibrary.Globalization;
	using LagerModul;
	using ArtikelModul;
	using WaWi.Artikel.Lagerverwaltung;
	using Inventur = WaWi.Artikel.Inventur.Inventur;
	using Lieferant = WaWi.Geschäftspartner.Lieferant;
	using ZephirIllegalOperationException = DatabaseLibrary.Base.ZephirIllegalOperationException;
	using WindowsControlLibrary.Benutzerverwaltung;
	/// <summary>
	/// Summary description for Selektion.
	/// </summary>
	public class Selektion : ZephirBaseDialog
	{
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Vorbereitung
		#region Konstruktion
		/// <summary>
		/// This constructor only builds the controls and leaves inventurformular unset, so
		/// OnClosing and ValidateLager, which write into it, need the other constructor.
		/// </summary>
		public Selektion()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			#region Konstruktionsvarianten
			if(User.Current!=null) throw new InvalidOperationException();
			#endregion
		}
		public Selektion(InventurFormular inventurformular)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The user and connection are taken from the inventory that is open in the form, so
			// that inventory must already be loaded.
			this.inventurformular = inventurformular;
			this.dbConn=inventurformular.aktInventur.user.Datenbankverbindung;
			this.user=inventurformular.aktInventur.user;
			ComboBoxFüllen();
			// Selecting index 0 (Artikelnummer) raises cobAuswahl_SelectedIndexChanged, which
			// shows the article panel. At that moment cobVerknüpfungen has no selection (index
			// -1), so the handler leaves cbAlleArtikel protected; the next two lines unprotect it
			// explicitly.
			cobAuswahl.SelectedIndex = 0;
			cbAlleArtikel.Protected = false;
			cbAlleArtikel.Enabled = true;
			cobVerknüpfungen.SelectedIndex = 0;
			// The storage fields start locked because the designer checks cbAlleLager by default;
			// unchecking it unlocks them through cbAlleLager_Click.
			tbVonLager.Protected = true;
			buVonLager.Enabled = false;
			tbBisLager.Protected = true;
			buBisLager.Enabled = false;
			ucArtikelBis.Validating += new CancelEventHandler(ucArtikelBis_Validating);
			ucKatpickerVon.KategorienTyp=KategorienTyp.WarenKategorien;
			ucKatpickerVon.User=user;
			// A new rule is the default; a caller sets Bearbeitung to true so that OnClosing
			// updates zuord instead of adding a summary.
			this.Bearbeitung = false;
			// The inventory kind's ID is cast to Art; any value other than the two cases keeps the
			// designer layout.
			switch ((Art)this.inventurformular.aktInventur.Art.ID)
			{
				case Art.Normalinventur:
					label3.Text=Sprachtools.Translate("Lager von");
					label4.Text=Sprachtools.Translate("Lager bis");
					tbBisLager.Visible=true;
					tbVonLager.Visible=true;
					buBisLager.Visible=true;
					buVonLager.Visible=true;
					this.cbAlleLager.Visible=true;
					
					break;
				case Art.Lagerbuchung:
					// For a stock transfer the labels read source and target store, and the
					// all-stores box is unchecked and hidden; of the range inputs only tbBisLager
					// stays visible.
					label3.Text=Sprachtools.Translate("Ausgangslager");
					label4.Text=Sprachtools.Translate("Ziellager");
					this.cbAlleLager.Enabled=false;
					cbAlleLager.Checked=false;
					this.tbVonLager.Visible=false;
					this.buBisLager.Visible=false;
					this.buVonLager.Visible=false;
					this.cbAlleLager.Visible=false;
					break;
			}
			ucArtikelBis.Validating -= new CancelEventHandler(ucArtikelBis_Validating);
		}
		#endregion
		#region ComboBoxFüllen
		/// <summary>
		/// The item order matters: the constructor selects index 0 (Artikelnummer), and
		/// cobVerknüpfungen.SelectedIndex is stored as indexVerküpfung, so Und is 0 and Nicht is 1.
		/// The date filter is a plain string, not a VorgArt, and is matched by Equals on the same
		/// literal elsewhere. Calling this again appends duplicate items.
		/// </summary>
		public void ComboBoxFüllen()
		{
			cobAuswahl.Items.Add(VorgArt.Artikelnummer);
			cobAuswahl.Items.Add(VorgArt.Warengruppe);
			cobAuswahl.Items.Add(VorgArt.Lieferant);
			cobAuswahl.Items.Add(VorgArt.Mindestmenge);
			cobAuswahl.Items.Add(VorgArt.Mindestwert);
			cobAuswahl.Items.Add("Letzte Einlagerung");

			cobVerknüpfungen.Items.Add(Und);
			cobVerknüpfungen.Items.Add(Nicht);
		}
		#endregion
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard designer disposal of the component container; base.Dispose runs in both
			// cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows-Forms-Designer-generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Selektion));
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.grpSelektion = new System.Windows.Forms.GroupBox();
			this.pnlDateTime = new System.Windows.Forms.Panel();
			this.cbUnendlich = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlleArtikel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.cbAlleLager = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.buBisLager = new System.Windows.Forms.Button();
			this.pnlArtikelnummer = new System.Windows.Forms.Panel();
			this.ucArtikelBis = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.ucArtikelVon = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buVonLager = new System.Windows.Forms.Button();
			this.tbVonLager = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBisLager = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobVerknüpfungen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.cobAuswahl = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pnlMengeWert = new System.Windows.Forms.Panel();
			this.tbBis = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbVon = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.pnlKategorie = new System.Windows.Forms.Panel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKatpickerVon = new WindowsControlLibrary.KategorienControls.KategorienPicker();
			this.pnlLieferant = new System.Windows.Forms.Panel();
			this.ucLieferantBis = new WaWi.Geschäftspartner.LieferantenPicker();
			this.ucLieferantVon = new WaWi.Geschäftspartner.LieferantenPicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucDateTimeVon = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucDateTimeBis = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.grpSelektion.SuspendLayout();
			this.pnlDateTime.SuspendLayout();
			this.pnlArtikelnummer.SuspendLayout();
			this.pnlMengeWert.SuspendLayout();
			this.pnlKategorie.SuspendLayout();
			this.pnlLieferant.SuspendLayout();
			this.SuspendLayout();
			// 
			// buOK
			// 
			this.buOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(272, 254);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(90, 25);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(384, 254);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(90, 25);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// grpSelektion
			// 
			this.grpSelektion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.grpSelektion.Controls.Add(this.pnlDateTime);
			this.grpSelektion.Controls.Add(this.cbUnendlich);
			this.grpSelektion.Controls.Add(this.cbAlleArtikel);
			this.grpSelektion.Controls.Add(this.cbAlleLager);
			this.grpSelektion.Controls.Add(this.buBisLager);
			this.grpSelektion.Controls.Add(this.pnlArtikelnummer);
			this.grpSelektion.Controls.Add(this.buVonLager);
			this.grpSelektion.Controls.Add(this.tbVonLager);
			this.grpSelektion.Controls.Add(this.tbBisLager);
			this.grpSelektion.Controls.Add(this.label4);
			this.grpSelektion.Controls.Add(this.label3);
			this.grpSelektion.Controls.Add(this.label2);
			this.grpSelektion.Controls.Add(this.cobVerknüpfungen);
			this.grpSelektion.Controls.Add(this.cobAuswahl);
			this.grpSelektion.Controls.Add(this.label1);
			this.grpSelektion.Controls.Add(this.pnlMengeWert);
			this.grpSelektion.Controls.Add(this.pnlKategorie);
			this.grpSelektion.Location = new System.Drawing.Point(0, 8);
			this.grpSelektion.Name = "grpSelektion";
			this.grpSelektion.Size = new System.Drawing.Size(488, 238);
			this.grpSelektion.TabIndex = 0;
			this.grpSelektion.TabStop = false;
			this.grpSelektion.Text = "Selektionsfilter";
			// 
			// pnlDateTime
			// 
			this.pnlDateTime.Controls.Add(this.ucDateTimeBis);
			this.pnlDateTime.Controls.Add(this.zephirLabel2);
			this.pnlDateTime.Controls.Add(this.ucDateTimeVon);
			this.pnlDateTime.Controls.Add(this.zephirLabel1);
			this.pnlDateTime.Location = new System.Drawing.Point(8, 88);
			this.pnlDateTime.Name = "pnlDateTime";
			this.pnlDateTime.Size = new System.Drawing.Size(472, 24);
			this.pnlDateTime.TabIndex = 3;
			// 
			// cbUnendlich
			// 
			this.cbUnendlich.Location = new System.Drawing.Point(344, 128);
			this.cbUnendlich.Name = "cbUnendlich";
			this.cbUnendlich.Size = new System.Drawing.Size(124, 24);
			this.cbUnendlich.TabIndex = 13;
			this.cbUnendlich.Text = "Unendlich";
			this.cbUnendlich.CheckedChanged += new System.EventHandler(this.cbUnendlich_CheckedChanged);
			// 
			// cbAlleArtikel
			// 
			this.cbAlleArtikel.Location = new System.Drawing.Point(80, 64);
			this.cbAlleArtikel.Name = "cbAlleArtikel";
			this.cbAlleArtikel.Protected = true;
			this.cbAlleArtikel.Size = new System.Drawing.Size(250, 25);
			this.cbAlleArtikel.TabIndex = 7;
			this.cbAlleArtikel.TabStop = false;
			this.cbAlleArtikel.Text = "Alle Artikel in die Inventur einbeziehen";
			this.cbAlleArtikel.CheckedChanged += new System.EventHandler(this.cbAlleArtikel_CheckedChanged);
			// 
			// cbAlleLager
			// 
			this.cbAlleLager.Checked = true;
			this.cbAlleLager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbAlleLager.Location = new System.Drawing.Point(80, 128);
			this.cbAlleLager.Name = "cbAlleLager";
			this.cbAlleLager.Size = new System.Drawing.Size(248, 24);
			this.cbAlleLager.TabIndex = 12;
			this.cbAlleLager.Text = "Alle Lager in die Inventur einbeziehen";
			this.cbAlleLager.Click += new System.EventHandler(this.cbAlleLager_Click);
			// 
			// buBisLager
			// 
			this.buBisLager.Image = ((System.Drawing.Image)(resources.GetObject("buBisLager.Image")));
			this.buBisLager.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buBisLager.Location = new System.Drawing.Point(216, 198);
			this.buBisLager.Name = "buBisLager";
			this.buBisLager.Size = new System.Drawing.Size(19, 22);
			this.buBisLager.TabIndex = 2;
			this.buBisLager.Click += new System.EventHandler(this.buBisLager_Click);
			// 
			// pnlArtikelnummer
			// 
			this.pnlArtikelnummer.Controls.Add(this.ucArtikelBis);
			this.pnlArtikelnummer.Controls.Add(this.ucArtikelVon);
			this.pnlArtikelnummer.Controls.Add(this.label8);
			this.pnlArtikelnummer.Controls.Add(this.label7);
			this.pnlArtikelnummer.Location = new System.Drawing.Point(8, 88);
			this.pnlArtikelnummer.Name = "pnlArtikelnummer";
			this.pnlArtikelnummer.Size = new System.Drawing.Size(472, 24);
			this.pnlArtikelnummer.TabIndex = 11;
			// 
			// ucArtikelBis
			// 
			this.ucArtikelBis.Artikel = null;
			this.ucArtikelBis.ArtikelNummer = "";
			this.ucArtikelBis.ArtikelValidieren = false;
			this.ucArtikelBis.BezeichnungVisible = false;
			this.ucArtikelBis.Location = new System.Drawing.Point(336, 0);
			this.ucArtikelBis.Name = "ucArtikelBis";
			this.ucArtikelBis.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelBis.TabIndex = 3;
			// 
			// ucArtikelVon
			// 
			this.ucArtikelVon.Artikel = null;
			this.ucArtikelVon.ArtikelNummer = "";
			this.ucArtikelVon.ArtikelValidieren = false;
			this.ucArtikelVon.BezeichnungVisible = false;
			this.ucArtikelVon.Location = new System.Drawing.Point(72, 0);
			this.ucArtikelVon.Name = "ucArtikelVon";
			this.ucArtikelVon.Size = new System.Drawing.Size(104, 21);
			this.ucArtikelVon.TabIndex = 1;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(294, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(36, 23);
			this.label8.TabIndex = 2;
			this.label8.Text = "bis";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 23);
			this.label7.TabIndex = 0;
			this.label7.Text = "von";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buVonLager
			// 
			this.buVonLager.Image = ((System.Drawing.Image)(resources.GetObject("buVonLager.Image")));
			this.buVonLager.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.buVonLager.Location = new System.Drawing.Point(216, 158);
			this.buVonLager.Name = "buVonLager";
			this.buVonLager.Size = new System.Drawing.Size(19, 22);
			this.buVonLager.TabIndex = 16;
			this.buVonLager.Click += new System.EventHandler(this.buVonLager_Click);
			// 
			// tbVonLager
			// 
			this.tbVonLager.BackColor = System.Drawing.SystemColors.Window;
			this.tbVonLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVonLager.Location = new System.Drawing.Point(80, 158);
			this.tbVonLager.Name = "tbVonLager";
			this.tbVonLager.Size = new System.Drawing.Size(136, 21);
			this.tbVonLager.TabIndex = 15;
			this.tbVonLager.TextChanged += new System.EventHandler(this.tbVonLager_TextChanged);
			this.tbVonLager.ContentChanged += new System.EventHandler(this.tbVonLager_ContentChanged);
			this.tbVonLager.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbVonLager_KeyUp);
			// 
			// tbBisLager
			// 
			this.tbBisLager.BackColor = System.Drawing.SystemColors.Window;
			this.tbBisLager.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBisLager.Location = new System.Drawing.Point(80, 198);
			this.tbBisLager.Name = "tbBisLager";
			this.tbBisLager.Size = new System.Drawing.Size(136, 21);
			this.tbBisLager.TabIndex = 1;
			this.tbBisLager.ContentChanged += new System.EventHandler(this.tbBisLager_ContentChanged);
			this.tbBisLager.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbBisLager_KeyUp);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 198);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(67, 21);
			this.label4.TabIndex = 0;
			this.label4.Text = "Lager bis";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 158);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 21);
			this.label3.TabIndex = 14;
			this.label3.Text = "Lager von";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(260, 26);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(82, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Verknüpfung";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cobVerknüpfungen
			// 
			this.cobVerknüpfungen.BackColor = System.Drawing.SystemColors.Window;
			this.cobVerknüpfungen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobVerknüpfungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobVerknüpfungen.Location = new System.Drawing.Point(344, 26);
			this.cobVerknüpfungen.Name = "cobVerknüpfungen";
			this.cobVerknüpfungen.Size = new System.Drawing.Size(136, 23);
			this.cobVerknüpfungen.TabIndex = 6;
			this.cobVerknüpfungen.SelectedIndexChanged += new System.EventHandler(this.cobVerknüpfungen_SelectedIndexChanged);
			// 
			// cobAuswahl
			// 
			this.cobAuswahl.BackColor = System.Drawing.SystemColors.Window;
			this.cobAuswahl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobAuswahl.Location = new System.Drawing.Point(80, 26);
			this.cobAuswahl.Name = "cobAuswahl";
			this.cobAuswahl.Size = new System.Drawing.Size(154, 23);
			this.cobAuswahl.TabIndex = 4;
			this.cobAuswahl.SelectedIndexChanged += new System.EventHandler(this.cobAuswahl_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(28, 23);
			this.label1.TabIndex = 3;
			this.label1.Text = "Art";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pnlMengeWert
			// 
			this.pnlMengeWert.Controls.Add(this.tbBis);
			this.pnlMengeWert.Controls.Add(this.tbVon);
			this.pnlMengeWert.Controls.Add(this.label12);
			this.pnlMengeWert.Controls.Add(this.label11);
			this.pnlMengeWert.Location = new System.Drawing.Point(8, 88);
			this.pnlMengeWert.Name = "pnlMengeWert";
			this.pnlMengeWert.Size = new System.Drawing.Size(472, 24);
			this.pnlMengeWert.TabIndex = 10;
			// 
			// tbBis
			// 
			this.tbBis.BackColor = System.Drawing.SystemColors.Window;
			this.tbBis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBis.Location = new System.Drawing.Point(336, 0);
			this.tbBis.MaxLength = 11;
			this.tbBis.Name = "tbBis";
			this.tbBis.Size = new System.Drawing.Size(100, 21);
			this.tbBis.TabIndex = 3;
			// 
			// tbVon
			// 
			this.tbVon.BackColor = System.Drawing.SystemColors.Window;
			this.tbVon.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbVon.Location = new System.Drawing.Point(72, 0);
			this.tbVon.MaxLength = 11;
			this.tbVon.Name = "tbVon";
			this.tbVon.Size = new System.Drawing.Size(100, 21);
			this.tbVon.TabIndex = 1;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(294, 0);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(36, 21);
			this.label12.TabIndex = 2;
			this.label12.Text = "bis";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(0, 0);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(32, 21);
			this.label11.TabIndex = 0;
			this.label11.Text = "von";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlKategorie
			// 
			this.pnlKategorie.Controls.Add(this.label5);
			this.pnlKategorie.Controls.Add(this.ucKatpickerVon);
			this.pnlKategorie.Controls.Add(this.pnlLieferant);
			this.pnlKategorie.Location = new System.Drawing.Point(8, 88);
			this.pnlKategorie.Name = "pnlKategorie";
			this.pnlKategorie.Size = new System.Drawing.Size(472, 24);
			this.pnlKategorie.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 23);
			this.label5.TabIndex = 0;
			this.label5.Text = "Artikelkategorie";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKatpickerVon
			// 
			this.ucKatpickerVon.Location = new System.Drawing.Point(152, 0);
			this.ucKatpickerVon.Name = "ucKatpickerVon";
			this.ucKatpickerVon.Size = new System.Drawing.Size(312, 22);
			this.ucKatpickerVon.TabIndex = 0;
			// 
			// pnlLieferant
			// 
			this.pnlLieferant.Controls.Add(this.ucLieferantBis);
			this.pnlLieferant.Controls.Add(this.ucLieferantVon);
			this.pnlLieferant.Controls.Add(this.label9);
			this.pnlLieferant.Controls.Add(this.label10);
			this.pnlLieferant.Location = new System.Drawing.Point(0, 0);
			this.pnlLieferant.Name = "pnlLieferant";
			this.pnlLieferant.Size = new System.Drawing.Size(472, 24);
			this.pnlLieferant.TabIndex = 9;
			// 
			// ucLieferantBis
			// 
			this.ucLieferantBis.BezeichnungVisible = false;
			this.ucLieferantBis.InStaffelpreiseRabatte = false;
			this.ucLieferantBis.Location = new System.Drawing.Point(336, 0);
			this.ucLieferantBis.Name = "ucLieferantBis";
			this.ucLieferantBis.Size = new System.Drawing.Size(104, 21);
			this.ucLieferantBis.TabIndex = 2;
			// 
			// ucLieferantVon
			// 
			this.ucLieferantVon.BezeichnungVisible = false;
			this.ucLieferantVon.InStaffelpreiseRabatte = false;
			this.ucLieferantVon.Location = new System.Drawing.Point(72, 0);
			this.ucLieferantVon.Name = "ucLieferantVon";
			this.ucLieferantVon.Size = new System.Drawing.Size(104, 21);
			this.ucLieferantVon.TabIndex = 0;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(0, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(40, 23);
			this.label9.TabIndex = 0;
			this.label9.Text = "von";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(294, 0);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(36, 23);
			this.label10.TabIndex = 1;
			this.label10.Text = "bis";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(4, 0);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(40, 23);
			this.zephirLabel1.TabIndex = 1;
			this.zephirLabel1.Text = "von";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucDateTimeVon
			// 
			this.ucDateTimeVon.Algorithmus = 0;
			this.ucDateTimeVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDateTimeVon.LeftAllign = false;
			this.ucDateTimeVon.Location = new System.Drawing.Point(72, 1);
			this.ucDateTimeVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeVon.Name = "ucDateTimeVon";
			this.ucDateTimeVon.Protected = false;
			this.ucDateTimeVon.Size = new System.Drawing.Size(136, 21);
			this.ucDateTimeVon.TabIndex = 2;
			this.ucDateTimeVon.TopAllign = false;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(294, 0);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(36, 23);
			this.zephirLabel2.TabIndex = 3;
			this.zephirLabel2.Text = "bis";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ucDateTimeBis
			// 
			this.ucDateTimeBis.Algorithmus = 0;
			this.ucDateTimeBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.ucDateTimeBis.LeftAllign = false;
			this.ucDateTimeBis.Location = new System.Drawing.Point(336, 1);
			this.ucDateTimeBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.ucDateTimeBis.Name = "ucDateTimeBis";
			this.ucDateTimeBis.Protected = false;
			this.ucDateTimeBis.Size = new System.Drawing.Size(136, 21);
			this.ucDateTimeBis.TabIndex = 4;
			this.ucDateTimeBis.TopAllign = false;
			// 
			// Selektion
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(490, 293);
			this.Controls.Add(this.grpSelektion);
			this.Controls.Add(this.buAbbrechen);
			this.Controls.Add(this.buOK);
			this.Name = "Selektion";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Selektion";
			this.grpSelektion.ResumeLayout(false);
			this.grpSelektion.PerformLayout();
			this.pnlDateTime.ResumeLayout(false);
			this.pnlArtikelnummer.ResumeLayout(false);
			this.pnlMengeWert.ResumeLayout(false);
			this.pnlMengeWert.PerformLayout();
			this.pnlKategorie.ResumeLayout(false);
			this.pnlLieferant.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion Vorbereitung
		#region OnClosing
		/// <summary>
		/// Only an OK result is checked, and a cancelled close goes straight to base. Each failed
		/// check shows a message and sets e.Cancel, so the dialog stays open with its inputs.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult==DialogResult.OK)
			{
				// ValidateLager runs first and already writes Lagerauswahl1 and Lagerauswahl2 into
				// the form, even when a later filter check cancels the close.
				if (!ValidateLager())
				{
					e.Cancel=true;
					return;
				}
				else
				{
					#region HoleAuswahl
					if(cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge) || cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert))
					{
						if(tbVon.Text==string.Empty||tbVon.Text==null)
						{
							MessageBox.Show(Sprachtools.Translate("Geben Sie eine Mindestmenge an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Cancel=true;
							return;
						}
						else if(!cbUnendlich.Checked&&(tbVon.Text==null||tbBis.Text==string.Empty))
						{
							MessageBox.Show(Sprachtools.Translate("Geben Sie eine Maximalmenge an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Cancel=true;
							return;
						}
						else
						{
							// Texts go to auswahl1/auswahl2 and numbers to the ID fields. For
							// example, von 5 with Unendlich checked gives Auswahl1ID 5 and
							// Auswahl2ID 2147483647, while auswahl2 holds the translated marker
							// that cbUnendlich_CheckedChanged put into tbBis.
							inventurformular.auswahl1=tbVon.Text;
							inventurformular.auswahl2=tbBis.Text;
							inventurformular.Auswahl1ID=tbVon.Value;
							if(cbUnendlich.Checked)
							{
								inventurformular.Auswahl2ID=Int32.MaxValue;
							}
							else
							{
								inventurformular.Auswahl2ID=tbBis.Value;
							}
						}
					}
					#region Warengruppe
					else if(cobAuswahl.SelectedItem.Equals(VorgArt.Warengruppe))
					{
						// A missing category is rejected, and so is a category whose ID equals the
						// numeric value of KategorienTyp.WarenKategorien.
						if(ucKatpickerVon.Kategorie==null||ucKatpickerVon.KategorienID==(int) KategorienTyp.WarenKategorien)
						{
							MessageBox.Show(Sprachtools.Translate("Geben Sie eine Warenkategorie an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Cancel=true;
							return;
						}
						else
						{
							// The category rule has no upper bound: auswahl2 is empty and
							// Auswahl2ID is -1.
							inventurformular.auswahl1=ucKatpickerVon.tbPath.Text;
							inventurformular.auswahl2="";
							inventurformular.Auswahl1ID=ucKatpickerVon.KategorienID;
							inventurformular.Auswahl2ID=-1;
						}
					}
					#endregion
					#region Lieferant
					else if(cobAuswahl.SelectedItem.Equals(VorgArt.Lieferant))
					{
						// Only the lower supplier is required.
						if(ucLieferantVon.Lieferant==null)
						{
							MessageBox.Show(Sprachtools.Translate("Geben Sie einen Lieferanten an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Cancel=true;
							return;
						}
						else
						{
							inventurformular.Auswahl1ID=ucLieferantVon.LieferantID;
							inventurformular.auswahl1=ucLieferantVon.Lieferant.Nummer.ToString();
							// Without an upper supplier the range collapses onto the lower one.
							// The supplier numbers stored as text are later parsed back with
							// int.Parse in UeberarbeiteTextboxen.
							if(ucLieferantBis.Lieferant==null)
							{
								inventurformular.Auswahl2ID=ucLieferantVon.LieferantID;
								inventurformular.auswahl2=ucLieferantVon.Lieferant.Nummer.ToString();
							}
							else
							{
								inventurformular.Auswahl2ID=ucLieferantBis.LieferantID;
								inventurformular.auswahl2=ucLieferantBis.Lieferant.Nummer.ToString();
							}
						}
					}
					#endregion
					#region Artikelnummer
					else if(cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
					{
						// For all articles, indexArt is set here; the HolVerk block below is
						// skipped because cbAlleArtikel is checked, so AlleArtikel stays. The
						// "alle" bounds are also what UeberarbeiteTextboxen recognises.
						if(cbAlleArtikel.Checked)
						{
							inventurformular.indexArt=VorgArt.AlleArtikel;
							inventurformular.auswahl1="alle";
							inventurformular.auswahl2="alle";
							inventurformular.Auswahl1ID=-1;
							inventurformular.Auswahl2ID=-1;
						}
						else
						{
							if(this.ucArtikelVon.Text=="")
							{
								MessageBox.Show(Sprachtools.Translate("Geben Sie einen Artikel an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
								e.Cancel=true;
								return;
							}
							else
							{
								// With an empty upper article, Unendlich puts the marker into
								// auswahl2. Otherwise the lower article is copied into
								// ucArtikelBis, so the upper-bound block below reads the same
								// article ID.
								if(this.ucArtikelBis.Text=="")
								{
									if(cbUnendlich.Checked)
									{
										inventurformular.auswahl2=Inventur.unendlich;
										this.tbBis.Text=Sprachtools.Translate(Inventur.unendlich);
									}
									else
									{
										inventurformular.auswahl2=inventurformular.auswahl1;
										this.tbBis.Text=this.tbVon.Text;
										this.ucArtikelBis.Artikel = this.ucArtikelVon.Artikel;
									}
								}
								// A resolved article gives its ID and number. Otherwise the ID is
								// 0 and the raw typed text travels as the bound.
								if(this.ucArtikelVon.Artikel!=null)
								{
									inventurformular.Auswahl1ID=this.ucArtikelVon.Artikel.ID;
									inventurformular.auswahl1=this.ucArtikelVon.ArtikelNummer;
								}
								else
								{
									inventurformular.Auswahl1ID=0;
									inventurformular.auswahl1=this.ucArtikelVon.Text;
								}
								if(this.ucArtikelBis.Artikel!=null)
								{
									inventurformular.Auswahl2ID=this.ucArtikelBis.Artikel.ID;
									inventurformular.auswahl2=this.ucArtikelBis.ArtikelNummer;
								}
								else if(cbUnendlich.Checked && this.ucArtikelBis.Text=="")
								{
									// auswahl2 keeps the "Unendlich" marker; an upper ID of 0 with a
									// lower article is the open range that InventurAuswahl reads.
									inventurformular.Auswahl2ID=0;
								}
								else
								{
									inventurformular.Auswahl2ID=0;
									inventurformular.auswahl2=this.ucArtikelBis.Text;
								}
							}
						}
						

						
					}
					#endregion Artikelnummer
					#region Letzte Einlagerung
					else if (cobAuswahl.SelectedItem.Equals("Letzte Einlagerung"))
					{
						// The date filter needs at least one bound; a value that is null or equal
						// to MinDate counts as unset.
						if(ucDateTimeVon.ZephirValue==ucDateTimeVon.MinDate || ucDateTimeVon.ZephirValue == null )
						{
							// Muss ein Datum gesetzt sein
							if(ucDateTimeBis.ZephirValue==ucDateTimeBis.MinDate || ucDateTimeBis.ZephirValue == null)
							{
								MessageBox.Show(Sprachtools.Translate("Bitte geben Sie mindestens eine terminliche Begrenzung (von oder bis) an."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
								e.Cancel = true;
								return;
							}

						}
						// Only a null lower bound is replaced by 1001-01-01 with empty text. A
						// MinDate value takes the else branch and stores its own day number
						// instead.
						if(ucDateTimeVon.ZephirValue==null)
						{
							ucDateTimeVon.ZephirValue = (ZephirDate)new DateTime(1001,1,1);
							this.inventurformular.Auswahl1ID = System.Convert.ToInt32(ucDateTimeVon.ZephirValue.Date.ToOADate());
							this.inventurformular.auswahl1 = "";
						}
						else
						{
							if(ucDateTimeVon.ZephirValue.Date > new DateTime(2038,1,1))
							{
								// Warum 2038? WEil der relevante praktische Zeitraum größer als die evtl. Datenbankgrenze ist
								// und etwa geleichzeitig mit der Rechnerzeitmarke 2038 liegt in der die unsigned Darstellung
								// der sekunden übergefloved.
								ucDateTimeVon.ZephirValue = (ZephirDate)new DateTime(2038,1,1);
							}
							// Date.Date drops the time part, so the OLE Automation date is a whole
							// day count from 1899-12-30 and Convert.ToInt32 keeps it exact; for
							// example, 1900-01-01 gives 2.
							this.inventurformular.Auswahl1ID = System.Convert.ToInt32(ucDateTimeVon.ZephirValue.Date.Date.ToOADate());
							this.inventurformular.auswahl1 = ucDateTimeVon.ZephirValue.Date.Date.ToString();
						}
						// A missing upper bound becomes 2038-01-01 with empty text, so the range
						// is open towards the future.
						if(ucDateTimeBis.ZephirValue==null || ucDateTimeBis.ZephirValue==ucDateTimeBis.MinDate)
						{
							ucDateTimeBis.ZephirValue = (ZephirDate)new DateTime(2038,1,1);
							this.inventurformular.Auswahl2ID = System.Convert.ToInt32(ucDateTimeBis.ZephirValue.Date.ToOADate());
							this.inventurformular.auswahl2="";
						}
						else
						{
							if(ucDateTimeBis.ZephirValue.Date > new DateTime(2038,1,1))
							{
								// Warum 2038? WEil der relevante praktische Zeitraum größer als die evtl. Datenbankgrenze ist
								// und etwa geleichzeitig mit der Rechnerzeitmarke 2038 liegt in der die unsigned Darstellung
								// der sekunden übergefloved.
								ucDateTimeBis.ZephirValue = (ZephirDate)new DateTime(2038,1,1);
							}
							this.inventurformular.Auswahl2ID = System.Convert.ToInt32(ucDateTimeBis.ZephirValue.Date.Date.ToOADate());
							this.inventurformular.auswahl2=ucDateTimeBis.ZephirValue.Date.Date.ToString();
						}
						// The comparison runs after the defaults and the clamping. A lower date
						// given alone is clamped to 2038-01-01 at most, so it never exceeds the
						// 2038 default, and already written IDs stay in the form when this
						// cancels.
						if(ucDateTimeVon.ZephirValue > ucDateTimeBis.ZephirValue)
						{
							MessageBox.Show(Sprachtools.Translate("Das minimale Datum darf nicht hinter dem maximalen Datum liegen."),Sprachtools.Translate("Hinweis"),MessageBoxButtons.OK, MessageBoxIcon.Information);
							e.Cancel=true;
							return;
						}

					}
					#endregion Letzte Einlagerung
					#endregion HoleAuswahl




					#region HolVerk
					// The filter kind comes from the selected item, and the date string maps to
					// Einlagerungszeitpunkt.
					if(!cbAlleArtikel.Checked)
					{
						if(cobAuswahl.SelectedItem.GetType()==typeof(VorgArt))
						{
							inventurformular.indexArt=(VorgArt) cobAuswahl.SelectedItem;
						}
						else
						{
							inventurformular.indexArt=VorgArt.Einlagerungszeitpunkt;
						}
					}
					#endregion HolVerk
					#region VorgangsZusammenfassung
					inventurformular.indexVerküpfung=cobVerknüpfungen.SelectedIndex;
					// A new rule is added to the summary list; in edit mode the entry in zuord is
					// updated instead.
					if (!this.Bearbeitung)
						inventurformular.HinzuLvZusammenfassung();
					else
					{
						AktuallisierePosZusammenfassung();
					}
					// This runs after the summary change, and modified marks the inventory as
					// changed.
					inventurformular.SelektionNachMenge();
					inventurformular.aktInventur.modified=true;
					#endregion
				}
			}
			base.OnClosing(e);
		}
		#endregion
		#region Zeugs
		/// <summary>
		/// Does the reverse of OnClosing: it takes the stored kind and the von/bis texts and puts
		/// them back into the matching controls.
		/// </summary>
		public void UeberarbeiteTextboxen(VorgArt art,string von,string bis)
		{
			// The "alle" lower bound written for all articles also leads here, whatever art is
			// passed.
			if(art==VorgArt.AlleArtikel || von == "alle")
			{
				cbAlleArtikel.Checked=true;
				cobAuswahl.SelectedItem=VorgArt.Artikelnummer;
				return;
			}
			else if(art==VorgArt.Warengruppe)
			{
				cobAuswahl.SelectedItem=VorgArt.Warengruppe;
				ucKatpickerVon.tbPath.Text=von;
				ucKatpickerVon.Validate();
				// Focus is moved into the category picker and, if it took it, handed back to
				// cobAuswahl.
				ucKatpickerVon.Focus();
				if(ucKatpickerVon.Focused)
					cobAuswahl.Focus();
				
			}
			else if(art==VorgArt.Artikelnummer)
			{
				this.ucArtikelVon.Text = von;
				// The open-range marker is mapped back to an empty picker; the Unendlich box is
				// set at the end of this method.
				this.ucArtikelBis.Text = bis ==Inventur.unendlich ? "":bis;
				this.ucArtikelVon.ValidateAndAcceptChanges();
				this.ucArtikelBis.ValidateAndAcceptChanges();
			}
			else if(art==VorgArt.Lieferant)
			{
				//Aktuallisiere Lieferantenwerte
				this.ucLieferantVon.Lieferant = Lieferant.LieferantLaden(int.Parse(von));
				this.ucLieferantBis.Lieferant = Lieferant.LieferantLaden(int.Parse(bis));
			}
			else if(art==VorgArt.Mindestmenge)
			{
				tbVon.Text=von;
				tbBis.Text=bis;
			}
			else if(art==VorgArt.Mindestwert)
			{
				tbVon.Text=von;
				tbBis.Text=bis;
			}
			else if(art==VorgArt.Einlagerungszeitpunkt) // Aktuallisiere die Ddatumswerte
			{
				cobAuswahl.SelectedItem="Letzte Einlagerung";
				DateTime date;
				// TryParse reads the text OnClosing wrote with DateTime.ToString. The empty text
				// stored for a defaulted bound fails to parse and leaves that picker unchanged.
				Boolean erfolg = DateTime.TryParse(von, out date);
				if(erfolg)
				{
					ucDateTimeVon.ZephirValue = (ZephirDate)date;
				}
				erfolg = DateTime.TryParse(bis, out date);
				if(erfolg)
				{
					ucDateTimeBis.ZephirValue = (ZephirDate)date;
				}
			}
			else 
			{
				// Any kind not handled above ends here with an exception.
				throw new Exception(Sprachtools.Translate("Hier funtkioniert was nicht."));
			}
			cobAuswahl.SelectedItem=art;
			// Checking the box runs cbUnendlich_CheckedChanged, which writes the translated marker
			// into tbBis, and the next line clears it again, so the order matters.
			if(bis==Inventur.unendlich)
			{
				cbUnendlich.Checked=true;
				tbBis.Text="";
			}
		}
		/// <summary>
		/// The index refers to cobVerknüpfungen, which holds only Und (0) and Nicht (1). Any value
		/// other than -1, 0 or 1 makes the ComboBox throw ArgumentOutOfRangeException.
		/// </summary>
		public void UeberarbeiteVerk(int verk)
		{
			cobVerknüpfungen.SelectedIndex=verk;
		}
		/// <summary>
		/// von and bis are only checked for "alle". The IDs and names come from zuord, which must
		/// be assigned before this is called.
		/// </summary>
		public void UeberarbeiteLager(string von, string bis)
		{
			if(von=="alle" && bis == "alle")
			{
				return;
			}
			this.lager1ID = zuord.LagerVonID;
			this.lager2ID = zuord.LagerBisID;
			this.tbVonLager.Text=zuord.LagerVon;
			this.tbBisLager.Text=zuord.LagerBis;
			this.cbAlleLager.Checked=false;
			// Only the lower field is unlocked here, because setting tbVonLager.Text above already
			// ran tbVonLager_TextChanged, which unlocks the upper field.
			this.tbVonLager.Protected=false;
		}
		/// <summary>
		/// Returns false after a warning and leaves the dialog open. On success it copies lager1ID
		/// and lager2ID into the form, with -1/-1 meaning all stores.
		/// </summary>
		public virtual bool ValidateLager()
		{
			if (cbAlleLager.Checked)
			{
				lager1ID=-1;
				lager2ID=-1;
				// With all stores, existing locks only raise a notification and do not fail the
				// check.
				if (Lager.SperrenExists())
				{
					ZephirEvents.Notification(Sprachtools.Translate("Es gibt Lager auf denen Sperren gesetzt sind. Bestandsänderungen sind dann nicht möglich."));
				}
			}
			else
			{
				String strMsg = "";
				if(tbVonLager.Text == "")
				{
					strMsg = Sprachtools.Translate("Sie müssen die Lagergrenzen (von,bis) angeben.");
				}
				else if(tbBisLager.Text=="")
				{
					strMsg = Sprachtools.Translate("Sie müssen die Lagergrenzen (von,bis) angeben. Soll nur ein Lager behandelt werden bestätigen Sie das Lager bei bis.");
				}
				if(strMsg == "")
				{
					// IDs are resolved again from the texts, so they replace IDs chosen through
					// the picker buttons; 0 means no store has that name.
					int lager1 = Lager.GetLagerID(this.tbVonLager.Text);
					if(lager1 ==0)
					{
						strMsg = Sprachtools.Translate("Bitte wählen sie ein existierendes Lager (von) aus.");
					}
					else
					{
						this.lager1ID = lager1;
					}
				}
				if(strMsg=="")
				{
					int lager2 = Lager.GetLagerID(this.tbBisLager.Text);
					if(lager2 ==0)
					{
						strMsg = Sprachtools.Translate("Bitte wählen sie ein existierendes Lager (bis) aus.");
					}
					else
					{
						this.lager2ID = lager2;
					}
				}
				if(strMsg != "")
				{
					MessageBox.Show(strMsg,Sprachtools.Translate("Achtung"),MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return false;
				}
			}
			inventurformular.Lagerauswahl1=lager1ID;
			inventurformular.Lagerauswahl2=lager2ID;
			return true;
		}
		#endregion
		#region Variabeln
		#region Konstanten
		/// <summary>
		/// The link texts shown in cobVerknüpfungen; only their index is stored.
		/// </summary>
		private const string Und = "Und";
		private const string Nicht = "Nicht";
		#endregion
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobVerknüpfungen;
		protected WindowsControlLibrary.BaseControls.ZephirComboBox cobAuswahl;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		public WindowsControlLibrary.BaseControls.ZephirLabel label3;
		public WindowsControlLibrary.BaseControls.ZephirLabel label4;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbBisLager;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbVonLager;
		public System.Windows.Forms.Button buVonLager;
		public System.Windows.Forms.Button buBisLager;
		protected System.Windows.Forms.GroupBox grpSelektion;
		protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlleLager;
		protected WindowsControlLibrary.KategorienControls.KategorienPicker ucKatpickerVon;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbUnendlich;
		protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlleArtikel;
		private System.Windows.Forms.Panel pnlKategorie;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private System.Windows.Forms.Panel pnlArtikelnummer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikelVon;
		private WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikelBis;
		private System.Windows.Forms.Panel pnlLieferant;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private System.Windows.Forms.Panel pnlMengeWert;
		private WaWi.Geschäftspartner.LieferantenPicker ucLieferantVon;
		private WaWi.Geschäftspartner.LieferantenPicker ucLieferantBis;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbVon;
		private System.Windows.Forms.Panel pnlDateTime;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker ucDateTimeBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker ucDateTimeVon;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBis;
		/// <summary>
		/// -1 stands for all stores or nothing picked, and the ContentChanged handlers skip the
		/// lock check at -1. A store rejected for a lock is set to 0.
		/// </summary>
		private int lager1ID = -1;
		private int lager2ID = -1;
		protected InventurFormular inventurformular;
		protected User user;
		protected DB_Connection dbConn;
		/// <summary>
		/// Chooses in OnClosing between adding a summary (false) and updating zuord (true).
		/// </summary>
		public bool Bearbeitung;
		/// <summary>
		/// The existing rule being edited, read by UeberarbeiteLager and
		/// AktuallisierePosZusammenfassung; the constructors leave it null.
		/// </summary>
		public WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe zuord;
		#endregion
		#region Events
		#region Button_OK_click-Methode
		virtual public void AktuallisierePosZusammenfassung()
		{
			// Passes zuord to the form so that its summary entry is rewritten with the values just
			// stored.
			inventurformular.AktuallisierePosZusammenfassung(zuord);
		}
		#endregion
		#region Button_Abbrechen_click-Methode
		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// With DialogResult set to Cancel, OnClosing skips all checks.
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}
		#endregion
		#region TextBox_Von_EventHandler
		private void tbVon_TextChanged(object sender, System.EventArgs e)
		{
			tbBis.Protected=false;
			this.cbUnendlich.Protected=false;
		}
		#endregion
		#region VonLagerButton
		private void buVonLager_Click(object sender, System.EventArgs e)
		{
			// Opens the store picker modally, and using disposes it afterwards. ID and name are
			// taken only on OK, and setting Text then raises ContentChanged, which runs the lock
			// check on the new store.
			using(LagerFormular lagerform = new LagerFormular(true))
			{
				if(lagerform.ShowDialog(this)==DialogResult.OK)
				{
					lager1ID=lagerform.GewählterLagerBereich.Lager.LagerID;
					this.tbVonLager.Text=lagerform.GewählterLagerBereich.Lager.Bezeichnung;
				}
			}
		}
		#endregion VonLagerButton
		#region BisLagerButton
		private void buBisLager_Click(object sender, System.EventArgs e)
		{
			using(LagerFormular lagerform = new LagerFormular(true))
			{
				if(lagerform.ShowDialog(this)==DialogResult.OK)
				{
					lager2ID=lagerform.GewählterLagerBereich.Lager.ID;
					this.tbBisLager.Text=lagerform.GewählterLagerBereich.Lager.Bezeichnung;
				}
			}
		}
		#endregion BisLagerButton

		private void tbVonLager_TextChanged(object sender, System.EventArgs e)
		{
			// Entering or choosing a lower store unlocks the upper field and its button.
			tbBisLager.Protected=false;
			buBisLager.Enabled=true;
		}

		private void cbAlleLager_Click(object sender, System.EventArgs e)
		{
			// Click runs after Checked has toggled. Checking clears and locks both ranges, while
			// unchecking unlocks only the lower one; the upper opens once the lower has text.
			if(cbAlleLager.Checked==true)
			{
				lager1ID=-1;
				lager2ID=-1;
				tbVonLager.Text="";
				tbVonLager.Protected=true;
				buVonLager.Enabled=false;
				tbBisLager.Text="";
				tbBisLager.Protected=true;
				buBisLager.Enabled=false;
			}
			else
			{
				tbVonLager.Protected=false;
				buVonLager.Enabled=true;
			}
		}
		#region AuswahlGeändert
		private void cobAuswahl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Every input panel sits at the same location, so all are hidden and exactly one is
			// shown. Unendlich is offered only for the three kinds that have an upper bound.
			cbUnendlich.Protected=false;
			// The "Unendlich" box is shown for the article-number, minimum-quantity and minimum-value rules.
			cbUnendlich.Visible=cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer) || cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge) || cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert);
			this.pnlArtikelnummer.Visible=false;
			this.pnlKategorie.Visible=false;
			this.pnlLieferant.Visible=false;
			this.pnlMengeWert.Visible=false;
			this.pnlDateTime.Visible=false;
			if (cobAuswahl.SelectedItem.Equals(VorgArt.Warengruppe))
			{
				cbAlleArtikel.Checked=false;
				cbAlleArtikel.Protected=true;
				this.pnlKategorie.Visible=true;
			}
			else if(cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
			{
				// All articles is offered only while the link is Und (index 0).
				if(cobVerknüpfungen.SelectedIndex==0)
				{
					cbAlleArtikel.Protected=false;
				}
				this.pnlArtikelnummer.Visible=true;						
			}
			else if(cobAuswahl.SelectedItem.Equals(VorgArt.Lieferant))
			{
				this.pnlLieferant.Visible=true;						
			}
			else if(cobAuswahl.SelectedItem.Equals(VorgArt.Mindestwert))
			{
				this.pnlMengeWert.Visible=true;						
			}
			else if(cobAuswahl.SelectedItem.Equals(VorgArt.Mindestmenge))
			{
				this.pnlMengeWert.Visible=true;						
			}
			else if(cobAuswahl.SelectedItem.Equals("Letzte Einlagerung"))
			{
				this.pnlDateTime.Visible=true;						
			}
			
			// Any kind other than Artikelnummer forces all articles off and locks the box.
			if(!cobAuswahl.SelectedItem.Equals(VorgArt.Artikelnummer))
			{
				cbAlleArtikel.Checked=false;
				cbAlleArtikel.Protected=true;
			}
		}
		#endregion
		#region Check_AlleArtikel
		private void cbAlleArtikel_CheckedChanged(object sender, System.EventArgs e)
		{
			// All articles locks both article pickers and disables Unendlich, since no range is
			// entered.
			if(cbAlleArtikel.Checked)
			{
				cbUnendlich.Enabled=false;
				this.ucArtikelVon.Protected=true;
				this.ucArtikelBis.Protected=true;
			}
			else
			{
				cbUnendlich.Enabled=true;
				this.ucArtikelVon.Protected=false;
				this.ucArtikelBis.Protected=false;
			}
		}
		#endregion

		private void cobVerknüpfungen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void cbUnendlich_CheckedChanged(object sender, System.EventArgs e)
		{
			// The translated marker is shown in the upper field and locked; unchecking empties and
			// unlocks it.
			if(cbUnendlich.Checked)
			{
				tbBis.Text=Sprachtools.Translate(Inventur.unendlich);
				tbBis.Protected=true;
			}
			else
			{
				tbBis.Text="";
				tbBis.Protected=false;
			}
		}

		/// <summary>
		/// Set to false before the store lock check and to true after it, so a catch can tell
		/// whether the store itself or one of its areas was locked.
		/// </summary>
		private bool lagerFree;
		/// <summary>
		/// Throws on a store lock first, then on the first locked area. It returns normally only
		/// when nothing is locked.
		/// </summary>
		private bool CheckLagerForSperre(Lager lager)
		{
			this.lagerFree = false;
			if(lager.Lagersperre)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Das Lager: {0} ist gesperrt und kann nicht verwendet werden!\nHeben Sie die Sperre auf um dieses Lager verwenden zu können!",lager.Bezeichnung));
			}
			this.lagerFree= true;
			foreach(LagerBereich bereich in lager.LagerBereiche)
			{
				if(bereich.BereichSperre)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate("Der Lagerbereich: {0} ist gesperrt und kann nicht verwendet werden!\nHeben Sie die Sperre auf um diesen Bereich verwenden zu können!",bereich.Bezeichnung));
				}
			}	
			return false;
		}

		private void tbVonLager_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData==Keys.F3)
			{
				// F3 in the field opens the same picker as the button.
				buVonLager_Click(this,null);
			}
		}

		private void tbBisLager_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData ==Keys.F3)
			{
				buBisLager_Click(this, null);
			}
		}

		private void tbVonLager_ContentChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.lager1ID!=-1)
				{
					// Loads the store by ID so its lock flags can be checked.
					CheckLagerForSperre(new Lager(lager1ID));
				}
			}
			catch(ZephirIllegalOperationException zioe)
			{
				ZephirEvents.Notification(zioe);
				// Only a locked store clears the entry. A locked area leaves lagerFree true, so
				// the store stays selected after the notice.
				if(!this.lagerFree)
				{
					this.lager1ID = 0;
					this.tbVonLager.Text = "";
				}
			}
		}

		private void tbBisLager_ContentChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Mirrors the lower-store handler for the upper store, using lager2ID and
				// tbBisLager.
				if(this.lager2ID!=-1)
				{
					CheckLagerForSperre(new Lager(lager2ID));
				}
			}
			catch(ZephirIllegalOperationException zioe)
			{
				ZephirEvents.Notification(zioe);
				if(!this.lagerFree)
				{
					this.lager2ID = 0;
					this.tbBisLager.Text = "";
				}
			}
		}

		private void ucArtikelBis_Validating(object sender, CancelEventArgs e)
		{
			// Unendlich is checked exactly when no upper article is resolved.
			this.cbUnendlich.Checked = this.ucArtikelBis.Artikel==null;
		}
		#endregion
	}
}
