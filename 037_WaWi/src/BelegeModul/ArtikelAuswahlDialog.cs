/*
 * Edits one article position of a document in a dialog built on BaseAuswahlDialog. The constructor
 * loads the position's article into the article picker. Each later pick goes through
 * ucArtikel_AuswahlGeändert into Artikelauswahlgeändert, which copies texts, units, prices,
 * accounts and stock defaults from the article into the position and the controls. UpdateControls
 * runs after article, unit or quantity changes; it sets which fields are protected, the
 * article-type combo and a status line describing the price basis. On sales documents, alternative
 * articles are offered for blocked or invalid articles, and for stock shortages on quantity
 * validation and on OK. OnClosing writes the results back to the position or cancels the close.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using ArtikelModul;
using ArtikelModul.Folgeverarbeitung;
using WaWi.Artikel.Artikelstamm.Folgeverarbeitung;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WaWi.Belege.Serials;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kalkulation;
using WaWi.Artikel.Lagerverwaltung;
using ArtikelModul.Kalkulation;
using KundenModul;
using Textmodul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Belege.BaseGUI {
using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	
	public partial class ArtikelAuswahlDialog : BaseAuswahlDialog {

		/// <summary>
		/// Container for designer components; Dispose releases it only when it was created.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The article picker that the base dialog reaches through the Picker property; every
		/// article lookup, number entry and catalog query in this dialog goes through it.
		/// </summary>
		protected WaWi.Artikel.Artikelstamm.ArtikelPicker ucArtikel;
		/// <summary>
		/// Holds the three strings EinmalArtikel, Direktartikel and Standardartikel; its Text is
		/// compared against those fields, and UpdateControls overwrites it from the picked article.
		/// </summary>
		internal WindowsControlLibrary.BaseControls.ZephirComboBox cobArtikeltyp;
		protected WindowsControlLibrary.BaseControls.ZephirLabel lbArtikeltyp;
		protected WindowsControlLibrary.BaseControls.ZephirButton buKalk;
		/// <summary>
		/// Shown only while HauptartikelPosition is set; on OK its state is copied to
		/// IsFolgeArtikelPositionAktiv of the position.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirCheckBox cbMitHauptpositionAktualisieren;
		protected WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel5;
		/// <summary>
		/// Visible only while the picker reports a customer catalog entry; clicking it shows the
		/// master article behind that entry.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirButton buKatalogInfo;
		/// <summary>
		/// Filled from the article's Herstellernummer on each article change and written to
		/// pos.Bestellnummer when the dialog closes with OK.
		/// </summary>
		protected WindowsControlLibrary.BaseControls.ZephirTextBox tbBestellnummer;
		
		/// <summary>
		/// Disposes the designer container, when present, before the base form releases its own
		/// resources.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		
		/// <summary>
		/// Places the extra controls into the tab pages and panels of the base dialog and
		/// subscribes the handlers for quantity changes and validation, unit changes, article
		/// selection and the two buttons; layout is suspended around these changes and resumed at
		/// the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArtikelAuswahlDialog));
			this.ucArtikel = new WaWi.Artikel.Artikelstamm.ArtikelPicker();
			this.cobArtikeltyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbArtikeltyp = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBestellnummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.buKalk = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.cbMitHauptpositionAktualisieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buKatalogInfo = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.tabPageAllgemein.SuspendLayout();
			this.tabPageSteuerung.SuspendLayout();
			this.artikelnummerPanel.SuspendLayout();
			this.panelExtension.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolTip
			// 
			this.toolTip.SetToolTip(this.cbSkontierbar, "Für diese Position wird Skonto berechnet");
			// 
			// tabPageAllgemein
			// 
			this.tabPageAllgemein.Controls.Add(this.cbMitHauptpositionAktualisieren);
			this.tabPageAllgemein.Controls.Add(this.buKalk);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbBez2, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buKalk, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.laWährung, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.artikelnummerPanel, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buKurztext, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buLangtext, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buErweitert, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbEinzelpreis, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbGesamtpreis, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buOK, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbMenge, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbRabatt, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.ucEinheitenPicker, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.tbArtikelnummer2, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.panelExtension, 0);
			this.tabPageAllgemein.Controls.SetChildIndex(this.cbMitHauptpositionAktualisieren, 0);
			((WindowsControlLibrary.BaseControls.ZephirTextBox)(this.tbMenge)).ContentChanged += new System.EventHandler(this.tbMenge_ContentChanged);
			this.tbMenge.Validating += new CancelEventHandler(this.tbMenge_Validating);
			this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
			this.toolTip.SetToolTip(this.buLangtext, "Bearbeiten Sie hier den Langtext der Position - F4");
			this.toolTip.SetToolTip(this.buKurztext, "Bearbeiten Sie hier den Kurztext der Position - F5");
			this.toolTip.SetToolTip(this.tbRabatt, "Der für diesen Artikel gewährte Rabatt (nur aktiv, wenn der Positionsrabatt für diesen Artikel nicht deaktiviert wurde).");
			this.tbBez2.Size = new System.Drawing.Size(360, 21);
			this.ucEinheitenPicker.Size = new System.Drawing.Size(104, 23);
			this.ucEinheitenPicker.ContentChanged += new System.EventHandler(this.cobEinheit_SelectedIndexChanged);
			this.cobLagerplatz.Size = new System.Drawing.Size(232, 23);
			// 
			// Bilder
			// 
			this.Bilder.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Bilder.ImageStream")));
			this.Bilder.Images.SetKeyName(0, "");
			this.Bilder.Images.SetKeyName(1, "");
			// 
			// artikelnummerPanel
			// 
			this.artikelnummerPanel.Controls.Add(this.buKatalogInfo);
			this.artikelnummerPanel.Controls.Add(this.ucArtikel);
			this.artikelnummerPanel.Size = new System.Drawing.Size(624, 24);
			this.artikelnummerPanel.Controls.SetChildIndex(this.ucArtikel, 0);
			this.artikelnummerPanel.Controls.SetChildIndex(this.buKatalogInfo, 0);
			// 
			// tbNotizen
			// 
			this.toolTip.SetToolTip(this.tbNotizen, "Sie können hier einen Informationstext hinterlegen der nicht auf dem ausgedruckten Beleg erscheinen soll");
			// 
			// cbProvisionierbar
			// 
			this.toolTip.SetToolTip(this.cbProvisionierbar, "Diese Position wird bei der Vertreterprovisionierung berücksichtigt");
			// 
			// cobSteuerSchlüssel
			// 
			this.cobSteuerSchlüssel.Size = new System.Drawing.Size(57, 23);
			this.toolTip.SetToolTip(this.cobSteuerSchlüssel, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steu" +
					"erschlüssel hinterlegt werden");
			// 
			// panelExtension
			// 
			this.panelExtension.Controls.Add(this.tbBestellnummer);
			this.panelExtension.Controls.Add(this.zephirLabel5);
			this.panelExtension.Controls.Add(this.cobArtikeltyp);
			this.panelExtension.Controls.Add(this.lbArtikeltyp);
			this.panelExtension.Controls.SetChildIndex(this.lbArtikeltyp, 0);
			this.panelExtension.Controls.SetChildIndex(this.cobArtikeltyp, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbPositionReservieren, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbSkontierbar, 0);
			this.panelExtension.Controls.SetChildIndex(this.tbNotizen, 0);
			this.panelExtension.Controls.SetChildIndex(this.cobLagerplatz, 0);
			this.panelExtension.Controls.SetChildIndex(this.ucLagerPicker, 0);
			this.panelExtension.Controls.SetChildIndex(this.cbProvisionierbar, 0);
			this.panelExtension.Controls.SetChildIndex(this.tbSelbstkostenPreis, 0);
			this.panelExtension.Controls.SetChildIndex(this.zephirLabel5, 0);
			this.panelExtension.Controls.SetChildIndex(this.tbBestellnummer, 0);
			// 
			// cbPositionReservieren
			// 
			this.toolTip.SetToolTip(this.cbPositionReservieren, "Die komplette Warenmenge in dieser Position soll im Lager für diesen Kunden reser" +
					"viert werden");
			// 
			// cobVerwSchl
			// 
			this.cobVerwSchl.Size = new System.Drawing.Size(136, 23);
			this.toolTip.SetToolTip(this.cobVerwSchl, "Wählen Sie hier einen Steuerschlüssel aus. Es können im Belegkopf maximal 3 Steu" +
					"erschlüssel hinterlegt werden");
			// 
			// ucArtikel
			// 
			this.ucArtikel.Artikel = null;
			this.ucArtikel.ArtikelNummer = "";
			this.ucArtikel.ArtikelValidieren = false;
			this.ucArtikel.BezeichnungVisible = false;
			this.ucArtikel.Location = new System.Drawing.Point(64, 0);
			this.ucArtikel.Name = "ucArtikel";
			this.ucArtikel.Size = new System.Drawing.Size(106, 21);
			this.ucArtikel.TabIndex = 1;
			this.ucArtikel.AuswahlGeändert += new System.EventHandler(this.ucArtikel_AuswahlGeändert);
			// 
			// cobArtikeltyp
			// 
			this.cobArtikeltyp.BackColor = System.Drawing.SystemColors.Window;
			this.cobArtikeltyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobArtikeltyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobArtikeltyp.Location = new System.Drawing.Point(120, 171);
			this.cobArtikeltyp.Name = "cobArtikeltyp";
			this.cobArtikeltyp.ProtectedHelperMessage = "Stammartikel können nicht mehr in Direktartikel oder Einmalartikel umgewandelt we" +
				"rden";
			this.cobArtikeltyp.Size = new System.Drawing.Size(180, 23);
			this.cobArtikeltyp.TabIndex = 28;
			this.toolTip.SetToolTip(this.cobArtikeltyp, "Wählen Sie hier \'Stammartikel\' aus, um den Artikel automatisch permanent im Artik" +
					"elstamm zu hinterlegen");
			// 
			// lbArtikeltyp
			// 
			this.lbArtikeltyp.Location = new System.Drawing.Point(8, 171);
			this.lbArtikeltyp.Name = "lbArtikeltyp";
			this.lbArtikeltyp.Size = new System.Drawing.Size(88, 23);
			this.lbArtikeltyp.TabIndex = 27;
			this.lbArtikeltyp.Text = "Artikeltyp";
			this.lbArtikeltyp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBestellnummer
			// 
			this.tbBestellnummer.BackColor = System.Drawing.SystemColors.Window;
			this.tbBestellnummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBestellnummer.Location = new System.Drawing.Point(400, 171);
			this.tbBestellnummer.Name = "tbBestellnummer";
			this.tbBestellnummer.Size = new System.Drawing.Size(232, 21);
			this.tbBestellnummer.TabIndex = 51;
			this.toolTip.SetToolTip(this.tbBestellnummer, "Die Nummer unter der der Artikel beim Lieferant bestellt werden kann");
			// 
			// buKalk
			// 
			this.buKalk.FlatAppearance.BorderSize = 0;
			this.buKalk.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buKalk.Location = new System.Drawing.Point(389, 80);
			this.buKalk.Name = "buKalk";
			this.buKalk.Size = new System.Drawing.Size(19, 21);
			this.buKalk.TabIndex = 58;
			this.buKalk.Text = "€";
			this.toolTip.SetToolTip(this.buKalk, "Kalkuliert einen aktuellen VK-Preis für die angegebene Menge");
			this.buKalk.UseVisualStyleBackColor = true;
			this.buKalk.Click += new System.EventHandler(this.buKalk_Click);
			// 
			// cbMitHauptpositionAktualisieren
			// 
			this.cbMitHauptpositionAktualisieren.AutoSize = true;
			this.cbMitHauptpositionAktualisieren.Checked = true;
			this.cbMitHauptpositionAktualisieren.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbMitHauptpositionAktualisieren.Location = new System.Drawing.Point(404, 33);
			this.cbMitHauptpositionAktualisieren.Name = "cbMitHauptpositionAktualisieren";
			this.cbMitHauptpositionAktualisieren.Size = new System.Drawing.Size(230, 19);
			this.cbMitHauptpositionAktualisieren.TabIndex = 52;
			this.cbMitHauptpositionAktualisieren.Text = "mit Hauptartikelposition aktualisieren";
			this.toolTip.SetToolTip(this.cbMitHauptpositionAktualisieren, "Diese Position ist ein Folgeartikel. Geben Sie an, ob die Menge bei Änderung der" +
					" Hauptartikelposition aktualisiert werden soll.");
			this.cbMitHauptpositionAktualisieren.UseVisualStyleBackColor = true;
			this.cbMitHauptpositionAktualisieren.Visible = false;
			// 
			// zephirLabel5
			// 
			this.zephirLabel5.Location = new System.Drawing.Point(312, 171);
			this.zephirLabel5.Name = "zephirLabel5";
			this.zephirLabel5.Size = new System.Drawing.Size(88, 23);
			this.zephirLabel5.TabIndex = 52;
			this.zephirLabel5.Text = "Bestell-Nr.";
			this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buKatalogInfo
			// 
			this.buKatalogInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
			this.buKatalogInfo.ForeColor = System.Drawing.Color.Blue;
			this.buKatalogInfo.Location = new System.Drawing.Point(171, 0);
			this.buKatalogInfo.Name = "buKatalogInfo";
			this.buKatalogInfo.Size = new System.Drawing.Size(19, 21);
			this.buKatalogInfo.TabIndex = 104;
			this.buKatalogInfo.Text = "i";
			this.buKatalogInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.toolTip.SetToolTip(this.buKatalogInfo, "Kundenkatalogartikel");
			this.buKatalogInfo.Visible = false;
			this.buKatalogInfo.Click += new System.EventHandler(this.buKatalogInfo_Click);
			// 
			// ArtikelAuswahlDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(650, 394);
			this.Name = "ArtikelAuswahlDialog";
			this.Text = "Artikelposition";
			this.tabPageAllgemein.ResumeLayout(false);
			this.tabPageAllgemein.PerformLayout();
			this.tabPageSteuerung.ResumeLayout(false);
			this.artikelnummerPanel.ResumeLayout(false);
			this.artikelnummerPanel.PerformLayout();
			this.panelExtension.ResumeLayout(false);
			this.panelExtension.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Hands the article picker to the base dialog so its generic number and focus handling
		/// works on ucArtikel.
		/// </summary>
		protected override BasePicker Picker {
			get {
				return this.ucArtikel;
			}
		}

		/// <summary>
		/// Caption the base dialog uses for the picker.
		/// </summary>
		protected override string ArtikelPickerLabel() {
			return "Artikel";
		}
		
		/// <summary>
		/// Shortcut constructor: nothing protected by state, no consignment controls and no GAEB
		/// option.
		/// </summary>
		public ArtikelAuswahlDialog(IArtikelPosition pos, bool isnew, bool IstVerkaufsbelegeAufrufer, decimal Kurs) : this(pos, isnew, BelegEditFormularBase.VorundZurückzuStände.NichtsGeschützt, IstVerkaufsbelegeAufrufer, Kurs, false, false) { }

		/// <summary>
		/// These three texts serve both as combo items and as the values compared against
		/// cobArtikeltyp.Text, so all checks stay consistent as long as they are used through these
		/// fields.
		/// </summary>
		internal String EinmalArtikel = "Einmalartikel"; 
		internal String Direktartikel = "Direktartikel"; 
		internal String Standardartikel = "Standardartikel";

		/// <summary>
		/// Zur Steuerung, ob der Dialog "Nicht lieferbar, Alternativartikel" bereits beim Menge verlassen abgefragt wurde.
		/// Da einmal beim Menge verlassen und einmal beim Dialog schließen abgefragt wird, soll der 2. Dialog nicht kommen.
		/// </summary>
		private bool alternativArtikelAbfrageWegenNichtLieferbarAbgefragt = true;

		/// <summary>
		/// Builds the dialog for the given position; isnew, state, caller kind, exchange rate and
		/// GAEB flag go to the base dialog, Konsignation to SteuerelementeErgänzen.
		/// </summary>
		public ArtikelAuswahlDialog(IArtikelPosition pos, bool isnew, BelegEditFormularBase.VorundZurückzuStände Zustand, bool IstVerkaufsbelegeAufrufer, decimal Kurs, bool Konsignation, bool GaebMöglich)
			: base(pos, isnew, Zustand, IstVerkaufsbelegeAufrufer, Kurs, GaebMöglich) {
			// Controls must exist before SteuerelementeErgänzen and the setup below touch them.
			this.InitializeComponent();
			this.SteuerelementeErgänzen(Konsignation);
			
			// Without a logged-in user the dialog keeps only its layout: no handlers, no Init and
			// no loading of the position take place.
			if(Benutzerverwaltung.User.Current == null) return;
			tbBez1.Enter += new EventHandler(tbBez1_Enter);
			Init();
			buKalk.Protected = true;
			buKalk.Visible = false;
			// Appends the shortcut of ListenSucheErweitert to the tooltip; ProcessCmdKey maps the
			// same key to Kalkulieren.
			toolTip.SetToolTip(buKalk, toolTip.GetToolTip(buKalk) + " - " + ZephirTastenBelegung.GetKey(ZephirKeyActions.ListenSucheErweitert));
			cobArtikeltyp.Items.AddRange(new string[] { this.EinmalArtikel, this.Direktartikel, this.Standardartikel });
			// Default only; UpdateControls replaces it with Einmalartikel or Standardartikel as
			// soon as an article is picked.
			cobArtikeltyp.Text = Direktartikel;
			// Production receipts keep the quantity fixed.
			if (pos.Beleg.BelegTyp == BelegTyp.ProduktionZugang) this.tbMenge.Protected = true;
			// Once invoicing values are protected, article, type, order number and unit can no
			// longer change.
			if(pos.Beleg.FakturawerteGeschützt) {				
				ucArtikel.Protected = true;
				cobArtikeltyp.Protected = true;
				tbBestellnummer.Protected=true;
				ucEinheitenPicker.Protected = true;
			}
			// Positions that have follow positions, or are follow positions themselves, keep their
			// article and article type.
			if(pos.HatFolgeposition || pos is FolgeArtikelPosition) {
				ucArtikel.Protected = true;
				cobArtikeltyp.Protected = true;
			}
			if(pos is FolgeArtikelPosition) {
				tbBestellnummer.Protected = true;
			}
			if(pos is BasisArtikelPosition) {
				// The call fills hauptartikelPosition through ref and returns whether the position
				// should follow its main position; assigning the property afterwards shows the
				// checkbox and narrows tbBez2 when a main position was found.
				this.cbMitHauptpositionAktualisieren.Checked = (pos as BasisArtikelPosition).GetHauptartikelpositionZuFolgeartikelPosition(ref this.hauptartikelPosition);
				this.HauptartikelPosition = this.hauptartikelPosition;
			}
			// Only sales documents accept customer catalog numbers, with the document's partner as
			// the catalog's customer.
			if(BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp)) {
				this.ucArtikel.KundenkatalogVerwenden = WaWi.Artikel.Kundenkatalog.KundenkatalogVerwenden.AlsEingabeZulassen;
				this.ucArtikel.KundeFürKatalog = pos.Beleg.Geschäftspartner as WaWi.Geschäftspartner.Kunden;
			}
			try {
				// While loading is true, the article handlers skip writing to the position,
				// deleting single objects and unit price conversion, so restoring the stored
				// number changes nothing. The number "*" leaves the picker empty.
				this.loading = true;
				if(pos.ArtikelNummer == "*") {
					ucArtikel.ArtikelNummer = "";
				} else {
					this.ucArtikel.SetArtikelNummer(pos.ArtikelNummer, pos.ArtikelID, pos.Kundenartikel, pos.KundenArtikelstammID);
				}
				this.buKatalogInfo.Visible = this.ucArtikel.Kundenkatalog != null;
				this.tbBestellnummer.Text = pos.Bestellnummer;
				this.loading = false;
			} catch(ApplicationException ex) {
				ZephirEvents.Notification(ex);
			} finally {
				this.loading = false;
			}
			// AfterInit runs before UpdateControls, so the status and protections reflect the
			// fully initialised base fields.
			AfterInit();
			this.UpdateControls();
			// Validating the number panel rejects leaving it with neither number nor description.
			this.ArtikelNummerPanel().Validating += new CancelEventHandler(this.ArtikelAuswahlDialog_Validating);
			ucArtikel.SetBezeichnungsBox(tbBez1);
			TestAufNegativenRohertrag();
			// Baselines for later comparison: tbMenge_Validating recalculates costs only when the
			// quantity differs from tbMengeValue, and OnClosing deletes stock plannings only when
			// the article differs from originalArtikel.
			tbMengeValue = tbMenge.Value;
			originalArtikel = ucArtikel.Artikel;
		}

		/// <summary>
		/// Choosing Standardartikel puts a suggested new article number into the picker.
		/// </summary>
		private void cobArtikeltyp_SelectedIndexChanged(object sender, EventArgs e) {
			if(this.cobArtikeltyp.Text == Standardartikel) ucArtikel.ArtikelNummer = WaWi.Artikel.Artikelstamm.Artikel.ArtikelNummerVorschlagen().ToString();
		}

		/// <summary>
		/// True while tbEinzelpreis is expressed per sales unit; it makes each conversion in
		/// cobEinheit_SelectedIndexChanged apply only once per switch.
		/// </summary>
		bool letzteEinheitVerkaufseinheit = false;

		/// <summary>
		/// Converts the unit price when the user switches between purchase and sales unit. Example:
		/// MengeProPreis 1, factor 10, price 2.00 per sales unit becomes 20.00 per purchase unit,
		/// and switching back divides by 10 to 2.00, each result rounded to the document's price
		/// decimals. If purchase and sales units are equal, the handler returns before
		/// UpdateControls.
		/// </summary>
		private void cobEinheit_SelectedIndexChanged(object sender, EventArgs e) {
			if(!pos.bEkVkEinheitenUnterschiedlich) {
				return; // Einheiten sind meistens identisch
			}

			if(!loading) {
				pos.WaWiEinheit = this.ucEinheitenPicker.WaWiEinheit;

				// The purchase unit is the supplier article's unit when present, otherwise the
				// base article's EKEinheit; the flag check prevents multiplying twice on repeated
				// selection.
				if (ucEinheitenPicker.EinheitString == (pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.Bezeichnung : pos.Artikel.BasisArtikel.EKEinheit) && letzteEinheitVerkaufseinheit) {
					tbEinzelpreis.Value = FMath.Round(tbEinzelpreis.Value * pos.MengeProPreis * pos.EinheitUmrechnungsFaktorZurBerechnung, pos.Beleg.NksPreise);
					letzteEinheitVerkaufseinheit = false;
				}
				else if (ucEinheitenPicker.EinheitString == pos.Artikel.BasisArtikel.VKEinheit && !letzteEinheitVerkaufseinheit) {
					tbEinzelpreis.Value = FMath.Round(tbEinzelpreis.Value / pos.MengeProPreis / pos.EinheitUmrechnungsFaktorZurBerechnung, pos.Beleg.NksPreise);
					letzteEinheitVerkaufseinheit = true;
				}
			}
			// Runs even while loading, so the status text follows the unit shown.
			this.UpdateControls();
		}

		/// <summary>
		/// The extended-list-search key recalculates the price instead of its usual action and is
		/// consumed.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.ListenSucheErweitert)) {
				Kalkulieren(true);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Enter-key navigation: from the picker to tbBez1 when no article resolved, else to the
		/// quantity; from tbBez1 to the quantity when OK is enabled, otherwise back to the picker;
		/// then to the unit price, and from there five tabs onward, or six when tbRabatt is
		/// editable. Returning false leaves the key to the base.
		/// </summary>
		protected override bool KeyWasPressed() {
			if(this.Picker.ContainsFocus) {
				if(this.ucArtikel.Artikel == null && this.Picker.Nummer != "") {
					this.tbBez1.Focus();
				} else if(this.ucArtikel.Artikel != null) {
					this.tbMenge.Focus();
				} else {
					this.tbBez1.Focus();
				}
			} else if(this.tbBez1.Focused) {
				if(this.buOK.Enabled) {
					this.tbMenge.Focus();
				} else {
					this.Picker.Focus();
				}
			} else if(this.tbMenge.Focused) {
				this.tbEinzelpreis.Focus();
			} else if(tbEinzelpreis.Focused) {
				if(this.tbRabatt.Protected) SendKeys.Send("{tab}{tab}{tab}{tab}{tab}");
				else SendKeys.Send("{tab}{tab}{tab}{tab}{tab}{tab}");
			} else {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Puts the alternative into the picker and scales the quantity by the alternative's
		/// factor, e.g. 3 with factor 2 becomes 6. The price comes from the article the position
		/// holds, as EK for purchase documents or from the document's price list otherwise, by
		/// BruttoNetto.
		/// </summary>
		private void AlternativartikelÜbernehmen(Alternativartikel alternativArtikel) {
			ucArtikel.Artikel = alternativArtikel.FolgeArtikel;
			tbMenge.Value = tbMenge.Value * alternativArtikel.Menge;
			// Updating the baseline keeps tbMenge_Validating from treating the scaled quantity as
			// a user change.
			tbMengeValue = tbMenge.Value;
			if(BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp)) {
				tbEinzelpreis.Value = pos.Artikel.GetEK(pos.Artikel.EKP, this.pos.Beleg.BruttoNetto);
			} else {
				tbEinzelpreis.Value = pos.Artikel.GetVK(pos.Artikel.PreisListe[pos.Beleg.PreisListe], this.pos.Beleg.BruttoNetto);
			}
		}

		/// <summary>
		/// Opens the article form prefilled with the typed number and texts; only OK with a chosen,
		/// unblocked variant counts. The variant then goes through Artikelauswahlgeändert and
		/// OnMengeValidated like a picked article. False tells OnClosing to cancel.
		/// </summary>
		private bool EinmalartikelAnlegen() {
			ArtikelFormular af = new ArtikelFormular("", tbArtikelnummer2.Text, tbBez1.Text, tbBez2.Text, pos.KurzText, pos.LangText);
			if(af.ShowDialog(this) == DialogResult.OK && af.GewählteVariante != null && !af.GewählteVariante.BasisArtikel.ArtikelSperre) {
				KurzLangTextÄnderungWarnung = false;
				ucArtikel.Artikel = af.GewählteVariante;					
				KurzLangTextÄnderungWarnung = true;
				pos.ArtikelNummer = ucArtikel.ArtikelNummer;
				Artikelauswahlgeändert();
				OnMengeValidated();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Dialog "Artikel nicht lieferbar" anhand der konfigurierten Alternativartikel-Anwendung.
		/// </summary>
		private void AlternativArtikelAbfrageWegenNichtLieferbar() {
			#region Abprüfung "Wenn ich eine Änderung abbreche soll bei der nächsten Änderung an der Artikel-Mge oder Artikelwechsel die Abfrage ERSTMAL wieder kommen, mglw."
			// Only sales orders and delivery notes are checked; other document types are marked as
			// already asked and return at once.
			if(pos.Beleg.BelegTyp != BelegTyp.VerkaufAuftrag && pos.Beleg.BelegTyp != BelegTyp.VerkaufLieferschein) alternativArtikelAbfrageWegenNichtLieferbarAbgefragt = true;
			if(alternativArtikelAbfrageWegenNichtLieferbarAbgefragt) return;
			#endregion
			AlternativArtikelDialog aad = null;
			// Applies only to base positions with a real article (ID above 1) that has
			// follow-processing objects.
			if(pos is BasisArtikelPosition && pos.ArtikelID > 1 && pos.Artikel.FolgeverarbeitungsObjekte.Length > 0) {
				List<FolgeverarbeitungsObjekt> folgeverarbeitungsObjekteAusDieserPosition = new List<FolgeverarbeitungsObjekt>();
				// Total compares the quantity with all stock, Direkt with directly available
				// stock; each flag is true when the deliverable quantity falls short of the
				// entered one.
				bool mengeWirdNichtLagernd = pos.GetMaxLieferMenge(LieferbarkeitsTyp.Total, this.tbMenge.Value) < this.tbMenge.Value;
				bool mengeWirdNichtDirektVerfuegbar = pos.GetMaxLieferMenge(LieferbarkeitsTyp.Direkt, this.tbMenge.Value) < this.tbMenge.Value;
				string angezeigtePopupBegruendung = string.Empty;
				// For each Alternativartikel rule, ImmerVorschlagen is tested first, then
				// WennNurIndirektLieferbar with a direct shortage, then WennNichtLieferbar with a
				// total shortage. Matching rules are collected, and the shown reason comes from
				// the last matching rule. Example: one rule always-suggest, another on total
				// shortage with 5 requested and 3 in stock gives both rules and the stock reason.
				foreach(FolgeverarbeitungsObjekt fvo in pos.Artikel.FolgeverarbeitungsObjekte) {
					Alternativartikel alternativArtikel = fvo as Alternativartikel;
					if(alternativArtikel != null) {
						//Artikel hat eine Alternativartikel-Regel oder sogar mehrere
						if((alternativArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.ImmerVorschlagen) == AlternativartikelAnwendung.ImmerVorschlagen) {
							angezeigtePopupBegruendung = Sprachtools.Translate("Das Artikel-Merkmal 'Alternativartikel immer vorschlagen' ist aktiviert.");
							folgeverarbeitungsObjekteAusDieserPosition.Add(fvo);
						} else if((alternativArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNurIndirektLieferbar) == AlternativartikelAnwendung.WennNurIndirektLieferbar && mengeWirdNichtDirektVerfuegbar) {
							angezeigtePopupBegruendung = Sprachtools.Translate("Der Artikel ist aus dem Hauptlager in der gewünschten Menge nicht verfügbar.");
							folgeverarbeitungsObjekteAusDieserPosition.Add(fvo);
						} else if((alternativArtikel.AlternativartikelAnwendung & AlternativartikelAnwendung.WennNichtLieferbar) == AlternativartikelAnwendung.WennNichtLieferbar) {
							if(mengeWirdNichtLagernd) {
								angezeigtePopupBegruendung = Sprachtools.Translate("Der Artikel ist in keinem Lager in der gewünschten Menge verfügbar.");
								folgeverarbeitungsObjekteAusDieserPosition.Add(fvo);
							}
						}
					}
				}
				// The dialog opens only with matching rules and available alternatives; OK takes
				// over the chosen one.
				if(folgeverarbeitungsObjekteAusDieserPosition.Count > 0) {
					aad = new AlternativArtikelDialog(pos.Beleg, folgeverarbeitungsObjekteAusDieserPosition.ToArray(), angezeigtePopupBegruendung);
					if(aad.AlternativArtikelVerfügbar && aad.ShowDialog() == DialogResult.OK) {
						this.AlternativartikelÜbernehmen(aad.Alternativartikel);
					}
				}
			}
			// Marked as asked whatever the outcome; typing in the quantity field or a new article
			// selection clears the mark.
			alternativArtikelAbfrageWegenNichtLieferbarAbgefragt = true;
		}

		/// <summary>
		/// Verkaufseinheit wird gewählt
		/// </summary>
		/// <returns></returns>
		private bool VerkaufseinheitAusgewählt() {
			// Without an article no sales unit can be selected.
			if (ucArtikel.Artikel == null) return false;
			// This is true only when the purchase and sales units differ and the sales unit is selected.
			return pos.bEkVkEinheitenUnterschiedlich
				&& ucEinheitenPicker.EinheitString == ucArtikel.Artikel.BasisArtikel.VKEinheit
			;
		}

		/// <summary>
		/// Sales documents with an article check stock alternatives before the base quantity
		/// handling runs.
		/// </summary>
		protected override void OnMengeValidated() {
			if(ucArtikel.Artikel != null && BelegTypen.IsVerkaufbeleg(pos.Beleg.BelegTyp)) this.AlternativArtikelAbfrageWegenNichtLieferbar();
			base.OnMengeValidated();
		}

		/// <summary>
		/// Quantity last accepted, compared in tbMenge_Validating.
		/// </summary>
		decimal tbMengeValue = 0;
		
		/// <summary>
		/// Backing field of HauptartikelPosition; it is filled by reference in the constructor.
		/// </summary>
		IArtikelPosition hauptartikelPosition;

		private bool folgeartikel = false;
		/// <summary>
		/// Setting it locks or unlocks the picker, second number, quantity and unit together.
		/// </summary>
		public bool Folgeartikel {
			get { return folgeartikel; }
			set {
				folgeartikel = value;
				ucArtikel.Protected = value;
				tbArtikelnummer2.Protected = value;
				tbMenge.Protected = value;
				ucEinheitenPicker.Protected = value;
			}
		}

		/// <summary>
		/// Speichert den aktuell geöffneten Artikel, damit zum Ende überprüft werden kann, ob ein ander Artikel (im Rahmen der Änderung der Mengeneinheit)
		/// eingetragen wurde. In diesem Fall ist vor dem Speichern der Position zu prüfen, ob es bereits Lagerplanungen gibt, weil diese an den Artikel gebunden sind.
		/// Sie werden ggf rausgeworfen.
		/// </summary>
		WaWi.Artikel.Artikelstamm.Artikel originalArtikel;

		/// <summary>
		/// The setter shows the follow checkbox and narrows tbBez2 from 360 to 122 pixels to make
		/// room for it; null hides the checkbox and restores the width.
		/// </summary>
		IArtikelPosition HauptartikelPosition {
			get {
				return this.hauptartikelPosition;
			}
			set {
				this.hauptartikelPosition = value;
				if(value == null) {
					this.cbMitHauptpositionAktualisieren.Visible = false;
					this.tbBez2.Width = 360;
				} else {
					this.cbMitHauptpositionAktualisieren.Visible = true;
					this.tbBez2.Width = 122;
				}
			}
		}

		/// <summary>
		/// Focusing buOK first makes the focused editor run its validation before the checks below
		/// read the fields.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e) {
			this.buOK.Focus();
			base.OnClosing(e);
			if(this.DialogResult == DialogResult.OK) {
				// Asks about stock alternatives again; this returns at once when already asked for
				// the current change.
				this.AlternativArtikelAbfrageWegenNichtLieferbar();
				if(pos is BasisArtikelPosition) {
					BasisArtikelPosition position = pos as BasisArtikelPosition;
					// Evtl. vorhandene Lagerplanungen der alten Position nun löschen
					if(originalArtikel != null && originalArtikel != this.ucArtikel.Artikel) {
						foreach(WaWi.Artikel.Lagerverwaltung.Lagerplanung.Lagerplanung lp in pos.Lagerplanungen) lp.Delete(lp.LagerplanungsTyp);
					}
					// The checkbox state is stored before the follow-article link is checked.
					position.IsFolgeArtikelPositionAktiv = this.cbMitHauptpositionAktualisieren.Checked;
					/* Folgeartikel-Bezug muss geprüft werden:
					 * Während der Änderung an einer Position muss ein (neuer) Bezug hergestellt werden: Es darf aber nicht der alte Bezug bestehen bleiben!
					 */
					if(this.HauptartikelPosition != null && FolgeartikelBelegzuordnung.LoadVariantenIDinFolgeArtikel(position) != (this.ucArtikel.Artikel == null ? 0 : this.ucArtikel.Artikel.ID)) position.LöscheFolgeartikelBezug();
					// No article in position or picker and a type other than Direktartikel creates
					// a one-off article; aborting that form keeps the dialog open.
					if(pos.Artikel == null && this.ucArtikel.Artikel == null && this.cobArtikeltyp.Text != this.Direktartikel) {
						// es soll ein Einmalartikel angelegt werden
						if(!this.EinmalartikelAnlegen()) {
							e.Cancel = true;
							return;
						}
					} else {
						pos.Artikel = this.ucArtikel.Artikel;
						// Articles without position discount reject any non-zero discount; the
						// dialog stays open on the general tab with the total price focused.
						if(pos.Artikel != null && pos.Artikel.BasisArtikel != null && !pos.Artikel.BasisArtikel.PositionsRabatt && this.tbRabatt.Value != 0) {
							e.Cancel = true;
							ZephirEvents.Notification(Sprachtools.Translate("Für diesen Artikel ist kein Rabatt zulässig,\rkorrigieren Sie bitte den Gesamtpreis."));
							this.tabControl.SelectedTab = this.tabPageAllgemein;
							ActiveControl = this.tbGesamtpreis;
							return;
						}
					}
				}

				try {
					// A failed serial number test cancels the close and reports the message.
					Base.Belege.SerialTest(pos);
				} catch(ApplicationException ex) {
					e.Cancel = true;
					ZephirEvents.Notification(ex);
					return;
				}
				/* Regel: 
				 * Die Bestellnummer wird pro Artikel gespeichert. Die Position fragt primär den Lieferantenartikel ab. Deshalb teile ich diesen gespeicherten Wert 
				 * in der Position mit. Evtl. bereits vorhandene, andere Bestellnummern am Lieferantenartikel werden dabei nicht angepasst.
				 */
				pos.Bestellnummer = this.tbBestellnummer.Text;
			}
			// The static text IDs are cleared on every close except the early returns that cancel
			// it.
			MehrSprachenRichtextAuswahlDialog.KurzBeschTexteID = 0;
			MehrSprachenRichtextAuswahlDialog.LangBeschTexteID = 0;
		}

		/// <summary>
		/// Anpassung der Buttons zur Berechnung der Preise (Kalk etc) nach Auswahl des Artikels.
		/// </summary>
		private void UpdateControls() {
			// Einige Bereiche anpassen.
			WaWi.Artikel.Artikelstamm.Artikel artikel = ucArtikel.Artikel;

			// Starts each pass with an empty status, which the chain below fills.
			this.StatusText = string.Empty;

			this.UpdateLagerPicker(artikel);
			// The objects tab is editable only with an article whose position has object handling.
			ZephirDialogHelper.SetEditable(this.tabPageObjekte, artikel != null && PositionsToolkit.HatObjektbehandlung(pos));

			// With protected invoicing values the unit stays locked; otherwise the type combo
			// locks once an article is present or the unit is locked.
			if(pos.Beleg.FakturawerteGeschützt) {
				ucEinheitenPicker.Protected = true;
			}else{
				cobArtikeltyp.Protected = artikel != null || this.CobEinheitSperren;
			}

			// The status is chosen by the first match: new one-off article, direct article, price
			// basis other than 1 without sales unit, sales unit selected, otherwise empty.
			if (artikel == null && tbBez1.Text != "" && cobArtikeltyp.Text == EinmalArtikel) {
				StatusText = Sprachtools.Translate("Einmalartikel wird angelegt");
			}else if (artikel == null && tbBez1.Text != "" && cobArtikeltyp.Text == Direktartikel) {
				// Time positions show the quantity the price refers to, in pieces.
				if(pos.PositionsTyp == PositionsTyp.Zeit) {
					StatusText = Sprachtools.Translate("Einzelpreis pro") + " " + pos.MengeProPreis.ToString("n2") + " " + Sprachtools.Translate("Stück");
				} else {
					StatusText = Sprachtools.Translate("Direktartikel");
				}
				// A direct article's unit is editable unless the picker or invoicing values are
				// protected or quantity was already called off.
				ucEinheitenPicker.Protected = ucArtikel.Protected || pos.Beleg.FakturawerteGeschützt || pos.AbgerufeneMenge != 0;
			}else if (pos.MengeProPreis != 1 && !VerkaufseinheitAusgewählt()) {
				StatusText = Sprachtools.Translate("Einzelpreis pro") + " " + pos.MengeProPreis.ToString("n2") + 
					" " + (pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.Bezeichnung : artikel.BasisArtikel.EKEinheit);
			} else if(VerkaufseinheitAusgewählt()) {
				decimal mengeLabel = 0;
				// Converts the sales-unit quantity to purchase units. Example: 20 sales units with
				// factor 10 show 2 purchase units, and a price of 1.50 shows as 15.00 per purchase
				// unit.
				mengeLabel = FMath.Round(tbMenge.Value / pos.EinheitUmrechnungsFaktorZurBerechnung, einrichtung.MengenangabenNKS);
				if (pos.MengeProPreis != 1) {
					StatusText = String.Format(
						Sprachtools.Translate("=> {0} {1} (EzP: {2} {3} / {4} {5})"), 
						mengeLabel.ToString("#,##0.####"), 
						pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.Bezeichnung : pos.Artikel.BasisArtikel.EKEinheit, 
						FMath.Round((tbEinzelpreis.Value * pos.MengeProPreis * pos.EinheitUmrechnungsFaktorZurBerechnung), beleg.NksPreise),
						laWährung.Text,
						pos.MengeProPreis.ToString("n2"),
						pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.Bezeichnung : pos.Artikel.BasisArtikel.EKEinheit);
				} else {
					StatusText = String.Format(
						Sprachtools.Translate("=> {0} {1} (EzP: {2} {3})"), 
						mengeLabel.ToString("#,##0.####"),
						pos.Lieferantenartikel != null ? pos.Lieferantenartikel.WaWiEinheit.Bezeichnung : pos.Artikel.BasisArtikel.EKEinheit,
						FMath.Round(tbEinzelpreis.Value * pos.EinheitUmrechnungsFaktorZurBerechnung, beleg.NksPreise),
						laWährung.Text);					
				}
			}else {StatusText = "";}

			// The type combo follows the article: one-off flag gives Einmalartikel, any other
			// article Standardartikel, none Direktartikel.
			if(artikel != null) {
				if(artikel.EinmalArtikel) cobArtikeltyp.Text = this.EinmalArtikel;
				else cobArtikeltyp.Text = this.Standardartikel;

				// Differing units follow CobEinheitSperren; stocked real articles lock the unit.
				if(pos.bEkVkEinheitenUnterschiedlich) {
					ucEinheitenPicker.Protected = CobEinheitSperren;
				} else if(artikel.ID > 1 && artikel.BasisArtikel.Bestandführung) {
					ucEinheitenPicker.Protected = true;
				}
			} else {
				cobArtikeltyp.Text = Direktartikel;
			}			

			// The calculation button is offered only for production articles outside purchase
			// documents, and its colour is refreshed then.
			if(artikel != null && artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel && !BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp)) {
				buKalk.Protected = false;
				buKalk.Visible = true;
				SetbuKalkColor();
			} else {
				buKalk.Protected = true;
				buKalk.Visible = false;
			}
		}

		/// <summary>
		/// Überprüfung auf Alternativartikel.
		/// </summary>
		/// <param name="artikel"></param>
		/// <returns></returns>
		private Artikel AlternativartikelAbfrage(Artikel artikel) {
			// Checks in order whether the article is blocked, not yet valid or expired, comparing
			// with the database date; the first hit becomes the message, with any invoice note
			// appended. On a hit the picker is cleared and alternatives are offered; the result is
			// the chosen alternative, null without one, or the unchanged article when nothing
			// applies.
			string personalisierterHinweisFuerAlternativArtikelDialog = null;
			string fakturahinweis = artikel.BasisArtikel.Fakturahinweis;
			if(fakturahinweis != "") fakturahinweis = Sprachtools.Translate(" - Fakturahinweis: ") + fakturahinweis;

			//Das sind nicht die einzigen Begründungen. Aber diese hier sind alternativartikel-berechtigt
			if(artikel.BasisArtikel.ArtikelSperre) {
				personalisierterHinweisFuerAlternativArtikelDialog = Sprachtools.Translate("Der Artikel ist gesperrt.") + fakturahinweis;
			} else if(artikel.GültigAb != null && Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate() < artikel.GültigAb) {
				personalisierterHinweisFuerAlternativArtikelDialog = Sprachtools.Translate("Der Artikel ist noch nicht gültig.") + fakturahinweis;
			} else if(artikel.GültigBis != null && Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate() > artikel.GültigBis) {
				personalisierterHinweisFuerAlternativArtikelDialog = Sprachtools.Translate("Der Artikel ist nicht mehr gültig.") + fakturahinweis;
			}

			if(personalisierterHinweisFuerAlternativArtikelDialog != null) {
				//Messagebox anzeigen, dann UcArtikel leeren
				System.Windows.Forms.MessageBox.Show(this, personalisierterHinweisFuerAlternativArtikelDialog, Sprachtools.Translate("Artikelposition"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// The picker is emptied before the alternative dialog, so a rejected article does
				// not stay selected.
				ucArtikel.Artikel = null;
				AlternativArtikelDialog aad = new AlternativArtikelDialog(pos.Beleg, artikel, personalisierterHinweisFuerAlternativArtikelDialog);
				if(aad.AlternativArtikelVerfügbar && aad.ShowDialog() == DialogResult.OK) {
					this.AlternativartikelÜbernehmen(aad.Alternativartikel);
					artikel = aad.Alternativartikel.FolgeArtikel;
				} else {
					artikel = null;
				}
			}
			return artikel;
		}

		/// <summary>
		/// Skipped while loading. Single objects whose article differs from the new one are
		/// collected first and deleted afterwards, so the enumerated collection is not changed
		/// inside the foreach; then the collection is saved and the objects view cleared.
		/// </summary>
		private void AlteEinzelobjekteLöschen(Artikel neuerArtikel) {
			//Artikel wurde geändert - Einzelobjekte löschen
			if(loading) return;
			IList löschenswert = new ArrayList();
			foreach(IPositionsEinzelObjekt obj in pos.EinzelObjekte) {
				if(!DatabaseLibrary.Base.DatensatzToolkit.Vergleich(neuerArtikel, obj.Artikel)) löschenswert.Add(obj);
			}
			while (löschenswert.Count != 0) {
				IPositionsEinzelObjekt obj = löschenswert[0] as IPositionsEinzelObjekt;
				obj.Delete();
				löschenswert.Remove(obj);
			}
			pos.EinzelObjekte.Save();
			ObjekteLeeren();
		}

		/// <summary>
		/// Guards against re-entry while the picker number is cleared below, since that change can
		/// report a new selection.
		/// </summary>
		protected bool inArtikelauswahl = false;
		/// <summary>
		/// Carries a newly picked article, or a cleared one, into the position and all dependent
		/// fields.
		/// </summary>
		private void Artikelauswahlgeändert() {
			if(inArtikelauswahl) return;
			bool IstFolgeartikelnotwendig=false;
			Artikel artikel = ucArtikel.Artikel;
			CobEinheitFestlegen(ucArtikel.Protected);
			UpdateDialogKundenbeistellung(true);
			tbBestellnummer.Enabled = true;
			// die ArtikelID soll erst dann gesetzt werden, wenn die EinheitenconboBox den aktuellen Artikel kennt (Artikel.EKEinheit)
			this.Kundenbeistellung = false;
			// The position takes the article only outside loading, so restoring a stored position
			// leaves it untouched.
			if(artikel != null && !loading) {
				pos.Artikel = artikel;
			}
			// Protected invoicing values lock the discount; an article without position discount
			// leaves the current protection as it is.
			if(pos.Beleg.FakturawerteGeschützt) {
				tbRabatt.Protected = true;
			} else if(artikel == null || artikel.BasisArtikel.PositionsRabatt) {
				tbRabatt.Protected = false;
			}		

			this.CobEinheitFestlegen(ucArtikel.Protected);

			if(!loading) {
				// Tax key, combo and cost fields are refreshed from the position only for real
				// user changes.
				Base.Belege.SteuerschlüsselZuweisen(pos, artikel, out _);
				SteuerschlüsselComboFüllen();
				this.ucKostenstelle.Kostenstelle = pos.Kostenstelle;
				this.ucKostenträger.Kostenstelle = pos.Kostenträger;
				this.buKatalogInfo.Visible = false;
				// A number that resolved to no article becomes the description of a direct
				// article; the picker is cleared under the guard and the unit factor reset to 1.
				if(artikel == null) {
					string nummer = ucArtikel.ArtikelNummer;
					if(nummer != "") {
						this.inArtikelauswahl = true;
						ucArtikel.ArtikelNummer = "";
						this.inArtikelauswahl = false;
						tbBez1.Text = nummer;
						pos.EinheitUmrechnungsFaktor = 1;
					}
				} else {
					// The alternative check may swap or drop the article; a dropped article skips
					// UpdateControls and the flag resets at the end.
					artikel = this.AlternativartikelAbfrage(artikel);
					if(artikel == null)
						IstFolgeartikelnotwendig=true;
					else {
						if(artikel.BasisArtikel.Fakturahinweis != "") {
							EventLogWindow f = new EventLogWindow(artikel.BasisArtikel.Fakturahinweis, Sprachtools.Translate("Fakturahinweis"));
							f.ShowDialog(this.ParentForm);
						}
						// Texts are fetched in the contact person's language, falling back to ID 0
						// and empty codes without a contact.
						this.LangTextGeändert(Base.Belege.SprachTextHolen(artikel.BasisArtikel.LangBeschreibung, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.SprachID : 0, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzeliso : "", pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
						this.KurzTextGeändert(Base.Belege.SprachTextHolen(artikel.BasisArtikel.KurzBeschreibung, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.SprachID : 0, pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzeliso : "", pos.Beleg.Ansprechpartner != null ? pos.Beleg.Ansprechpartner.Sprachkürzelcsv : ""));
						cbSkontierbar.Checked = artikel.BasisArtikel.Skonto;
						cbProvisionierbar.Checked = artikel.BasisArtikel.Provision;
						tbArtikelnummer2.Text = artikel.Artikelnummer2;
						// Customer catalog entries supply their own descriptions and show the info
						// button.
						if(this.ucArtikel.Kundenkatalog == null) {
							tbBez1.Text = artikel.Bezeichnung;
							tbBez2.Text = artikel.Beschreibung;
						} else {
							tbBez1.Text = this.ucArtikel.Kundenkatalog.Bezeichnung1;
							tbBez2.Text = this.ucArtikel.Kundenkatalog.Bezeichnung2;
							this.buKatalogInfo.Visible = true;
						}
						tbBestellnummer.Text = artikel.Herstellernummer;
						pos.Zeichnungsnummer = artikel.BasisArtikel.Zeichnungsnummer;
						pos.Version = artikel.BasisArtikel.Version;
						// Purchase documents take the purchase factor and quantity per price,
						// preset an empty quantity to that amount, use the purchase unit and the
						// cost account when its tax rate matches the position's tax key.
						if(BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp)) {
							pos.EinheitUmrechnungsFaktor = artikel.BasisArtikel.FaktorEkZuLagerZurAnzeige;
							pos.bFaktorLagerZuEk = artikel.BasisArtikel.bFaktorLagerZuEk;
							pos.MengeProPreis = artikel.BasisArtikel.EKMenge;
							if (tbMenge.Value == 0) {
								tbMenge.Value = pos.MengeProPreis ;
								tbMengeValue = tbMenge.Value;
							}
							ucEinheitenPicker.SetzeEinheit(artikel.BasisArtikel.EkEinheit);
							if(
								pos.Steuerschlüssel != null && 
								artikel.BasisArtikel.Kostenkonto != null && 
								pos.Steuerschlüssel.Steuersatz == artikel.BasisArtikel.Kostenkonto.Steuerschlüssel.Steuersatz
							) {
								ucSachkonto.Konto = artikel.BasisArtikel.Kostenkonto;
							} else {
								ucSachkonto.Konto = pos.FiBuKonto;
							}
							this.LieferantenpreisZiehen(artikel);
						} else {
							// Sales documents use the sales quantity per price, factor 1, the
							// sales price and unit, the revenue account under the same tax-rate
							// rule, and the article's supplier when no partner is assigned.
							pos.MengeProPreis = artikel.BasisArtikel.VKMenge;
							pos.EinheitUmrechnungsFaktor = 1;
							pos.bFaktorLagerZuEk = false;
							if(tbMenge.Value == 0) {
                                tbMenge.Value = pos.MengeProPreis;
								tbMengeValue = tbMenge.Value;
							}
							this.VKPreisAusArtikelZiehen(artikel);
							ucEinheitenPicker.SetzeEinheit(artikel.BasisArtikel.VkEinheit);
							if(
								pos.Steuerschlüssel != null && 
								artikel.BasisArtikel.Erlöskonto != null &&
								pos.Steuerschlüssel.Steuersatz == artikel.BasisArtikel.Erlöskonto.Steuerschlüssel.Steuersatz
							) {
								ucSachkonto.Konto = artikel.BasisArtikel.Erlöskonto;
							} else {
								ucSachkonto.Konto = pos.FiBuKonto;
							}
							if(ucZugeordneterGeschäftspartner.Geschäftspartner == null) {
								ucZugeordneterGeschäftspartner.Geschäftspartner = artikel.BasisArtikel.Lieferant;
							}
						}
						// The cost price uses the entered quantity and the assigned partner,
						// converted for display with the document's price decimals.
						tbSelbstkostenPreis.Value = beleg.MW_zu_GUI(PositionsToolkit.GetKosten(pos, tbMenge.Value, this.ucZugeordneterGeschäftspartner.Geschäftspartner), beleg.NksPreise, null);

						// pos.EinzelPreis was just set by LieferantenpreisZiehen or
						// VKPreisAusArtikelZiehen; the discount starts at 0.
						tbEinzelpreis.Value = FMath.Round(pos.EinzelPreis, this.beleg.NksPreise);
						tbRabatt.Value = 0;
						if(artikel.BasisArtikel.Kostenstelle != null) ucKostenstelle.Kostenstelle = artikel.BasisArtikel.Kostenstelle;
						if(artikel.BasisArtikel.Kostenträger != null) ucKostenträger.Kostenstelle = artikel.BasisArtikel.Kostenträger;
						// An article default store sets area and place in the store picker;
						// otherwise the document's default place is used.
						if(ucArtikel.Artikel.BasisArtikel.DefaultLager != null) {
							ucLagerPicker.LagerBereich = artikel.BasisArtikel.DefaultLager.LagerBereich;
							ucLagerPicker.LagerplatzCombo.SelectedItem = new LagerVariante(this.ucArtikel.Artikel, artikel.BasisArtikel.DefaultLager).LagerPlatz;
						} else {
							ucLagerPicker.Lagerplatz = pos.Beleg.DefaultLagerplatz;
						}
					}
				}
				if(!IstFolgeartikelnotwendig){
					this.UpdateControls();
					rabattBerechnet = false;
					alternativArtikelAbfrageWegenNichtLieferbarAbgefragt = false; // damit ueberall beim Speichern die AB-Abfrage kommt. 
					if(artikel != null) this.TestAufNegativenRohertrag();
				}
			}
		}

		/// <summary>
		/// The purchase price is multiplied by the document rate when its currency differs from the
		/// client's, e.g. 10.00 at rate 1.1 gives 11.00.
		/// </summary>
		private void LieferantenpreisZiehen(Artikel artikel) {
			pos.EinzelPreis = artikel.GetEK(artikel.EKP, pos.Beleg.BruttoNetto);
			if(pos.Beleg.Währung != null && pos.Beleg.Währung.ID != Benutzerverwaltung.User.Current.Mandant.WährungID) {
				pos.EinzelPreis *= pos.Beleg.Kurs;
			}
		}

		/// <summary>
		/// Kalkuliert die Positionspreise neu anhand der aktuellen Artikeldaten
		/// </summary>
		/// <param name="rabattBerechnetSetzen">Ob auch RabattBenutzt auf TRUE gesetzt werden soll</param>
		private void Kalkulieren(bool rabattBerechnetSetzen) {
			// Runs only for production articles. The schema defaults to the article's, else the
			// production schema of the store settings, and the user must confirm it. Result index
			// 0 is the cost price, rounded to 2 places, and index 1 the unit price; both are
			// logged in the histories.
			Cursor oldcursor = ZephirBaseForm.MainWindow.Cursor;
			try {
				if(ucArtikel.Artikel == null) return;
				if(ucArtikel.Artikel.BasisArtikel.ArtikelTyp != ArtikelTyp.Produktionsartikel) return;
				else {
					
					bool IstMindestVKError = false;

					Kalkulationsschema kalkulationsSchemaHerstellkosten = ucArtikel.Artikel.BasisArtikel.KalkulationsSchemaHerstellkosten;
					if(kalkulationsSchemaHerstellkosten == null) kalkulationsSchemaHerstellkosten = LagerEinrichtung.GetEinrichtung().Produktionsschema;

					KalkulationsschemaAuswahlDialog ad = new KalkulationsschemaAuswahlDialog();
					ad.Kalkulationsschema = kalkulationsSchemaHerstellkosten;
					if(ad.ShowDialog() != DialogResult.OK) return;
					ZephirBaseForm.MainWindow.Cursor = Cursors.WaitCursor;
					decimal[] kalkulationsErgebnisse = ucArtikel.Artikel.BasisArtikel.VKPreisNeuKalkFürProdArtikel(tbMenge.Value, pos.Beleg.PreisListe, pos.Beleg.BelegNummer, ref IstMindestVKError, ad.Kalkulationsschema);
					ZephirBaseForm.MainWindow.Cursor = oldcursor;

					try {
						// An illegal-operation error from the article history is ignored and
						// calculation continues.
						ucArtikel.Artikel.History.LogUpdate("Verkaufspreis wurde im Auftrag " + pos.Beleg.BelegNummer + " neu kalkuliert", true);
					} catch(ZephirIllegalOperationException) { /*OK, dann war in der KalkErgebnisListe kein anderer Artikel_FK als der des BelegArtikels*/ }
					pos.Beleg.History.LogUpdate("Verkaufspreis wurde neu kalkuliert", true);
					
					if(kalkulationsErgebnisse != null) {
						tbEinzelpreis.Value = kalkulationsErgebnisse[1];
						tbSelbstkostenPreis.Value = FMath.Round(kalkulationsErgebnisse[0], 2);
					}
					// rabattBerechnet is set only when the minimum sales price check fails or
					// calculation throws.
					if(!IstMindestVKError) return;
					rabattBerechnet = rabattBerechnetSetzen;
				}
			} catch(Exception) {
				tbEinzelpreis.Value = 0;
				tbSelbstkostenPreis.Value = 0;
				rabattBerechnet = rabattBerechnetSetzen;
				ZephirEvents.Notification("VK-Preis-Kalkulation fehlgeschlagen!");
			} finally {
				ZephirBaseForm.MainWindow.Cursor = oldcursor;
			}
		}

		/// <summary>
		/// Colours the button from the calculation quantity tiers for the entered quantity: red
		/// when no tier matches, green with matching rows, yellow when matched without rows; no
		/// article hides it.
		/// </summary>
		private void SetbuKalkColor() {
			bool FindOK = false;
			int[] ZeilenID;
			if(pos.Artikel == null) {
				buKalk.Visible = false;
			} else {
				ZeilenID = pos.Artikel.GetKalkmengenstaffelIDs(new WertEinheit(tbMenge.Value, pos.Artikel.BasisArtikel.PPSEinheit), out FindOK);
				if(!FindOK) {
					buKalk.BackColor = Color.Red;
				} else {
					if(ZeilenID.Length > 0) buKalk.BackColor = Color.FromArgb(64, 224, 0);
					else buKalk.BackColor = Color.Yellow;
				}
			}
		}

		/// <summary>
		/// Set when tbBez1 is entered with neither article nor description; the number panel's
		/// validation then reruns the article handling.
		/// </summary>
		bool keinArtikelWarAusgewählt = false;
		/// <summary>
		/// Price-list value of the picked article, stored on each real article selection.
		/// </summary>
		decimal empfohlenerVerkaufspreis;

		/// <summary>
		/// Handles each picker change; without a logged-in user nothing happens.
		/// </summary>
		private void ucArtikel_AuswahlGeändert(object sender, EventArgs e) {
			if(Benutzerverwaltung.User.Current == null) return;
			//Produktionsartikel soll generell reserviert werden
			if(!this.loading 
				&& this.ucArtikel.Artikel != null 
				&& this.ucArtikel.Artikel.BasisArtikel != null 
				&& this.ucArtikel.Artikel.BasisArtikel.ArtikelTyp == ArtikelTyp.Produktionsartikel 
				&& WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().ProduktReservieren 
				&& pos != null 
				&& pos.Beleg != null 
				&& pos.Beleg.BelegTyp == BelegTyp.VerkaufLieferschein
			) {
				// Production articles on delivery notes are reserved when the WaWi settings ask
				// for it, outside loading only.
				this.cbPositionReservieren.Checked = true;
			}
			// Runs before the empty-number return, so clearing the article also deletes single
			// objects of the old article.
			AlteEinzelobjekteLöschen(ucArtikel.Artikel);
			// Articles with ID 1 keep the previous recommended price.
			if(ucArtikel.Artikel != null && ucArtikel.Artikel.ID != 1 && pos != null && pos.Beleg != null) empfohlenerVerkaufspreis = ucArtikel.Artikel.PreisListe[pos.Beleg.PreisListe];
			// The unit locks for a protected picker, a stocked real article or quantity already
			// called off.
			ucEinheitenPicker.Protected = ucArtikel.Protected || ((ucArtikel.Artikel != null && ucArtikel.Artikel.ID > 1 && ucArtikel.Artikel.BasisArtikel.Bestandführung)
																																																		||(pos != null && pos.AbgerufeneMenge != 0));
			buKatalogInfo.Visible = ucArtikel.Kundenkatalog != null;
			// An empty number ends here, leaving texts and prices unchanged.
			if(ucArtikel.ArtikelNummer == "") return;
			tbBez1.Focus();
			this.Artikelauswahlgeändert();
			// The discount handler runs after the new price is in place.
			this.tbRabatt_TextChanged(sender, e);
			if(ucArtikel.Artikel != null) {
				// The multilingual text dialog uses the picked article's text IDs until OnClosing
				// clears them.
				MehrSprachenRichtextAuswahlDialog.KurzBeschTexteID = ucArtikel.Artikel.BasisArtikel.KurzBeschreibungID;
				MehrSprachenRichtextAuswahlDialog.LangBeschTexteID = ucArtikel.Artikel.BasisArtikel.LangBeschreibungID;
			}			
			tbMenge.Focus();
		}

		/// <summary>
		/// Rejects leaving the number panel empty in both number and description, then reruns the
		/// article handling if tbBez1 was entered empty.
		/// </summary>
		private void ArtikelAuswahlDialog_Validating(object sender, CancelEventArgs e) {
			if(ucArtikel.ArtikelNummer == "" && tbBez1.Text == "") e.Cancel = true;
			if(keinArtikelWarAusgewählt) this.Artikelauswahlgeändert();
		}

		/// <summary>
		/// Only typing in the focused field reopens the stock alternative question; programmatic
		/// changes leave the mark.
		/// </summary>
		private void tbMenge_ContentChanged(object sender, EventArgs e) {
			if(tbMenge.Focused) {
				alternativArtikelAbfrageWegenNichtLieferbarAbgefragt = false;
			}
			this.SetbuKalkColor();
			this.UpdateControls();
		}
		
		/// <summary>
		/// For real articles outside purchase documents, a quantity differing from the baseline
		/// recalculates the cost price; leaving towards buKalk recalculates without setting
		/// rabattBerechnet. The accepted quantity becomes the new baseline.
		/// </summary>
		private void tbMenge_Validating(object sender, CancelEventArgs e) {
			try {
				decimal.Parse(this.tbMenge.Text);
			} catch(Exception) { }
			if(!BelegTypen.IsEinkaufbeleg(pos.Beleg.BelegTyp) && ucArtikel.Artikel != null && ucArtikel.Artikel.ID > 1 && tbMenge.Value != tbMengeValue) {
				if(ucZugeordneterGeschäftspartner.Geschäftspartner == null) {
					ucZugeordneterGeschäftspartner.Geschäftspartner = ucArtikel.Artikel.BasisArtikel.Lieferant;
				}
				tbSelbstkostenPreis.Value = beleg.MW_zu_GUI(PositionsToolkit.GetKosten(pos, tbMenge.Value, this.ucZugeordneterGeschäftspartner.Geschäftspartner), beleg.NksPreise, null);
			}
			if(buKalk.Focused) {
				this.Kalkulieren(false);
			}
			tbMengeValue = tbMenge.Value;
		}

		/// <summary>
		/// Shows the master article's number and descriptions behind a catalog entry, only when
		/// both catalog entry and article exist.
		/// </summary>
		private void buKatalogInfo_Click(object sender, EventArgs e) {
			if(this.ucArtikel.Kundenkatalog != null && this.ucArtikel.Artikel != null) {
				string inhalt = Sprachtools.Translate("Stammartikel-Nr.") + "\t: " + this.ucArtikel.Artikel.Nummer + "\r\n"
					+ Sprachtools.Translate("Bezeichnung 1") + "\t: " + this.ucArtikel.Artikel.Bezeichnung + "\r\n"
					+ Sprachtools.Translate("Bezeichnung 2") + "\t: " + this.ucArtikel.Artikel.Beschreibung;
				EventLogWindow evl = new EventLogWindow(inhalt, Sprachtools.Translate("Kundenkatalogartikel " + this.ucArtikel.ArtikelNummer));
				evl.ShowDialog(this.ParentForm);
			}
		}

		/// <summary>
		/// Records whether the description field was entered with neither article nor text.
		/// </summary>
		private void tbBez1_Enter(object sender, System.EventArgs e) {
			keinArtikelWarAusgewählt = this.ucArtikel.Artikel == null && tbBez1.Text == "";
		}

		/// <summary>
		/// A button click recalculates and may set rabattBerechnet.
		/// </summary>
		private void buKalk_Click(object sender, EventArgs e) {
			this.Kalkulieren(true);
		}
	}
}
