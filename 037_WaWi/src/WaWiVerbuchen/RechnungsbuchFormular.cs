/*
 * Shows the documents of one posting type for the current evaluation period, loads the selected
 * one into a detail mask, and lets the user post it, unpost it or record a payment. The
 * constructor creates one WaWiVerbuchung for the period set up in WaWiEinrichtung, hands the same
 * period to the picker and the search panel, swaps the base form's editing buttons for post,
 * post-all and pay buttons, and wires the list and picker events. The field aktBeleg holds the
 * selection and drives button state, the context menu, the mask and every action. Each action
 * calls the WaWiVerbuchung object, then UpdateButtons, then a new panel search, so the list and
 * totals show the new state. Printing queries the period's documents, copies them into a DataSet
 * and opens a preview.
 */
using WindowsControlLibrary.BaseControls.ListViewControl;
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using BelegeModul;
using WaWi.Rechnungsbücher;
using WaWi.Belege.Interfaces;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.WaWiEinrichtung;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FormularModul;

namespace WaWiVerbuchen
{
	/// <summary>
	/// Form with the search panel on the left and a single tab on the right that holds the period
	/// picker, the document mask and the totals; it is registered with the base under
	/// LizenzTyp.WaWi.
	/// </summary>
	public class RechnungsbuchFormular : ZephirBaseForm
	{
		/// <summary>
		/// Cached result of verbuchen.AlleVerbucht(typ), refreshed only in UpdateButtons;
		/// AlleVerbuchen reads it to choose between posting and resetting, so it reflects the state
		/// at the last UpdateButtons call.
		/// </summary>
		bool alleVerbucht;
		/// <summary>
		/// Search mode flag, stored and passed on to InitZephirBaseClass.
		/// </summary>
		readonly bool suche;
		private VerbuchungsTyp typ;
		/// <summary>
		/// The selected document, or null when nothing is selected or after a period change; with
		/// several rows selected it holds the last one loaded.
		/// </summary>
		private IBeleg aktBeleg;
		private WaWiVerbuchung verbuchen;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcRechnungsbücher;
		private System.Windows.Forms.GroupBox gbAuswertung;
		private System.Windows.Forms.TabPage tabRechnungen;

		/// <summary>
		/// One-shot flag set by the Anzeige print item; Drucken reads and clears it, and while it
		/// is set the print query is narrowed by the search panel's current filter.
		/// </summary>
		bool Anzeigedruck = false;
		private WindowsControlLibrary.BaseControls.ZephirLabel laAuswVon;
		/// <summary>
		/// Each reset caption translates the same key as its normal caption, so when a button
		/// switches to reset, only its tooltip and image change.
		/// </summary>
		private string VerbuchenText = Sprachtools.Translate("Buchen");
		private string ResetVerbuchenText = Sprachtools.Translate("Buchen");
		private string AlleVerbuchenText = Sprachtools.Translate("Alle");
		private string ResetAlleVerbuchenText = Sprachtools.Translate("Alle");
		private string VerbuchenTooltip = Sprachtools.Translate("F2 Buchen eines Belegs");
		private string ResetVerbuchenTooltip = Sprachtools.Translate("F2 Hebt das Buchen eines Belegs auf");
		private string AlleVerbuchenTooltip = Sprachtools.Translate("Strg+F2 Buchen aller Belege in der aktuellen Periode");
		private string ResetAlleVerbuchenTooltip = Sprachtools.Translate("Strg+F2 Setzt das Buchen aller Belege in der aktuellen Periode zurück");
		/// <summary>
		/// Positions in imageList; the image at each position is passed to AddImageToImageList, and
		/// the index it returns becomes the toolbar button's ImageIndex.
		/// </summary>
		private readonly int verbuchenImageIndex = 1;
		private readonly int alleVerbuchenImageIndex = 3;
		private readonly int aufhebenImageIndex = 2;
		private readonly int bezahlenImageIndex = 4;
		private WaWi.Rechnungsbücher.WaWiAuswertungsPeriodePicker ucPeriode;
		private System.Windows.Forms.ToolBarButton buBezahlen;
		private System.Windows.Forms.ToolBarButton buVerbuchen;
		private System.Windows.Forms.ToolBarButton buAlleVerbuchen;
		private System.Windows.Forms.MenuItem miVerbuchen;
		private System.Windows.Forms.MenuItem miAlleVerbuchen;
		private System.Windows.Forms.MenuItem miAktualisieren;
		private System.Windows.Forms.MenuItem miBezahlen;
		private System.Windows.Forms.GroupBox gbBeleg;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbProformabetrag;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsart;
		private WindowsControlLibrary.BaseControls.ZephirLabel label31;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontoArt;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKontoName;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbKontoNr;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateSkTage2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateLetztesZahlungsdatum;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateFälligNetto;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateSKTage1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbZahlBedText;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRabatte;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBelegSteuer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBelegBrutto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBelegNetto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label23;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBereitsbezahlt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerBetrag3;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchl3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerBetrag2;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchl2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuerBetrag1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbStSchl1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegTyp;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateBelegDatum;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobBezug;
		private WindowsControlLibrary.FocusableGroupBox gbGesamtwert;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtSteuer;
		private WindowsControlLibrary.BaseControls.ZephirLabel label25;
		private WindowsControlLibrary.BaseControls.ZephirLabel label24;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtNetto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label22;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbBelegAnzahl;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtBrutto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label26;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ContextMenu druckmenu;
		private System.Windows.Forms.MenuItem miPeriode;
		private System.Windows.Forms.MenuItem miAnzeige;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Convenience constructor that opens the form outside search mode.
		/// </summary>
		public RechnungsbuchFormular(Benutzerverwaltung.User user, VerbuchungsTyp typ) : this(user, typ, false)
		{
		}

		public RechnungsbuchFormular(Benutzerverwaltung.User user, VerbuchungsTyp typ, bool suche) : base(user, LizenzTyp.WaWi, "01")
		{
			InitializeComponent();

			// Without a current user the constructor stops here, right after the designer layout,
			// so verbuchen, the new toolbar buttons, the menu items and the event handlers all
			// stay unset.
			if (User.Current == null)
				return;

			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			this.suche = suche;
			this.typ = typ;

			this.buRefresh.Visible = true;
            // One posting object serves the whole form; its Periode is the active evaluation
            // period and may be null.
            this.verbuchen = new WaWiVerbuchung(user, WaWiEinrichtung.GetEinrichtung().AktAuswertungsPeriode);

			// A missing period only triggers a warning; the form still opens, and Drucken later
			// returns early while Periode is null.
			if(this.verbuchen.Periode == null) 
				MessageBox.Show(Sprachtools.Translate("Es wurde noch keine Auswertungsperiode angelegt. Dies können Sie in der WaWiEinrichtung nachholen."), Sprachtools.Translate("Achtung")); 

            // The picker and the search panel start on the same period as the posting object, and
            // ucPeriode_AuswahlGeändert keeps all three in step after that.
            this.ucPeriode.Auswertungsperiode = this.verbuchen.Periode;
			this.ucSuchPanel.Periode = this.verbuchen.Periode;

			// The search panel gets a reference back to this form and the posting type it uses to
			// restrict its search.
			this.ucSuchPanel.Rechnungsbuch = this;
            this.ucSuchPanel.Typ = typ;

			Text = typ.Bezeichnung;

			// The record-editing buttons are removed from the toolbar and also hidden, because
			// this form only views and posts documents.
			toolBar.Buttons.Remove(this.buNeu);
			toolBar.Buttons.Remove(this.buBearbeiten);
			toolBar.Buttons.Remove(this.buLöschen);
			toolBar.Buttons.Remove(this.buKopieren);
			toolBar.Buttons.Remove(this.buSpeichern);
			toolBar.Buttons.Remove(this.buVerwerfen);

			this.buNeu.Visible = false;
			this.buBearbeiten.Visible = false;
			this.buLöschen.Visible = false;
			this.buKopieren.Visible = false;
			this.buSpeichern.Visible = false;
			this.buVerwerfen.Visible = false;

            this.buDrucken.Visible = true;
			
			// The post-all button starts with the non-reset caption, tooltip and image;
			// UpdateButtons switches them once it knows whether everything is already posted.
			this.buAlleVerbuchen = new ToolBarButton(AlleVerbuchenText);
			buAlleVerbuchen.ToolTipText = AlleVerbuchenTooltip;
			buAlleVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.alleVerbuchenImageIndex]);
			
			// No tooltip is set here; UpdateButtons assigns it on its first call, later in this
			// constructor.
			this.buVerbuchen = new ToolBarButton(VerbuchenText);
			buVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.verbuchenImageIndex]);
			
			this.buBezahlen = new ToolBarButton("Bezahlen");
			this.buBezahlen.ToolTipText = Sprachtools.Translate("F4 Den ausgewählten Beleg als 'bezahlt' kennzeichnen");
			this.buBezahlen.ImageIndex = AddImageToImageList(this.imageList.Images[this.bezahlenImageIndex]);

			// Indices 1 to 3 place the three new buttons in order directly after the first
			// remaining toolbar button.
			this.toolBar.Buttons.Insert(1, this.buVerbuchen);
			this.toolBar.Buttons.Insert(2, this.buAlleVerbuchen);
			this.toolBar.Buttons.Insert(3, this.buBezahlen);

			// The menu items are created once here and reused each time OnContextMenuAnpassen
			// rebuilds the context menu.
			miVerbuchen = new MenuItem(VerbuchenText, new System.EventHandler(this.miVerbuchen_Click));
			miAlleVerbuchen = new MenuItem(AlleVerbuchenText, new System.EventHandler(this.miAlleVerbuchen_Click));
			miAktualisieren = new MenuItem(Sprachtools.Translate("Aktualisieren"), new System.EventHandler(this.miAktualisieren_Click));
			miBezahlen = new MenuItem(Sprachtools.Translate("Bezahlen"), new System.EventHandler(this.miBezahlen_Click));

			// Connects the search panel and the tab control to the base form, passing the
			// search-mode flag on.
			InitZephirBaseClass(ucSuchPanel,tcRechnungsbücher, suche);

			cobZahlungsart.Items.AddRange(ZahlungsArt.GetValues());
            // A selection change loads the document into the mask, and activating a row opens the
            // payment dialog.
            ucSuchPanel.RechnungsListView.SelectedIndexChanged += new System.EventHandler(this.RechnungsListView_SelectedIndexChanged);
			ucSuchPanel.RechnungsListView.ItemActivate += new System.EventHandler(this.RechnungsListView_ItemActivate);
			this.ucPeriode.AuswahlGeändert += new System.EventHandler(this.ucPeriode_AuswahlGeändert);

			// Starts with an empty mask and editing switched off, runs the first search, and only
			// then sets the buttons and copies the panel's totals, because those totals exist only
			// after the search.
			KeineRechnungAusgewählt();
			Editiermodus(false);
			ucSuchPanel.SucheBeginnen();
            UpdateButtons();

			this.tbGesamtBrutto.Value = ucSuchPanel.GesamtBrutto;
			this.tbGesamtNetto.Value = ucSuchPanel.GesamtNetto;
			this.tbGesamtSteuer.Value = ucSuchPanel.GesamtSteuer;
			this.tbBelegAnzahl.Value = ucSuchPanel.BelegAnzahl;
		}

        /// <summary>
        /// Bezahlen repeats its own checks, so activating a row does nothing when the pay button is
        /// disabled or the document is not an invoice document.
        /// </summary>
        private void RechnungsListView_ItemActivate(object sender, EventArgs e)
        {
            this.Bezahlen();
        }

		/// <summary>
		/// Exposes the selected document to the base form; it is null when nothing is selected.
		/// </summary>
		protected override IDatensatz Datensatz
		{
			get{ return aktBeleg; }
		}

		/// <summary>
		/// Rebuilds the toolbar state from the selection, the list size and a new AlleVerbucht
		/// query, which also refreshes the cached alleVerbucht flag.
		/// </summary>
		protected override void UpdateButtons()
		{
			bool rechnungAusgewählt = (aktBeleg != null);
			bool belegelisteNichtLeer = ucSuchPanel.RechnungsListView.Items.Count > 0;

			alleVerbucht = this.verbuchen.AlleVerbucht(typ);

			// Buchen-Button anpassen
			if(rechnungAusgewählt && aktBeleg.Abgeschlossen) 
			{
				// A closed document turns the button into its unpost form, with the reset tooltip
				// and the cancel image.
				this.buVerbuchen.Text = this.ResetVerbuchenText;
				this.buVerbuchen.ToolTipText = this.ResetVerbuchenTooltip;
				this.buVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.aufhebenImageIndex]);
			}
			else
			{
				this.buVerbuchen.Text = this.VerbuchenText;
				this.buVerbuchen.ToolTipText = this.VerbuchenTooltip;
				this.buVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.verbuchenImageIndex]);
			}

			// Once every document of this type in the period is posted, the post-all button
			// switches to reset-all.
			if(alleVerbucht) 
			{
				this.buAlleVerbuchen.Text = this.ResetAlleVerbuchenText;
				this.buAlleVerbuchen.ToolTipText = this.ResetAlleVerbuchenTooltip;
				this.buAlleVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.aufhebenImageIndex]);
			}
			else
			{
				this.buAlleVerbuchen.Text = this.AlleVerbuchenText;
				this.buAlleVerbuchen.ToolTipText = this.AlleVerbuchenTooltip;
				this.buAlleVerbuchen.ImageIndex = AddImageToImageList(this.imageList.Images[this.alleVerbuchenImageIndex]);
			}
			// Aktivieren- und Deaktivieren-Buttons
			this.buAlleVerbuchen.Enabled = belegelisteNichtLeer && PermSet.Edit;
			// Buchen is enabled only while a document is selected and not yet posted, with the right to edit documents.
			this.buVerbuchen.Enabled = rechnungAusgewählt && !aktBeleg.Verbucht && PermSet.Edit;
			// Printing needs only a non-empty list, not a selection, because it prints the whole
			// period.
			this.buDrucken.Enabled = belegelisteNichtLeer;
			// Paying needs a selection and edit rights; whether the document is an invoice
			// document is checked only inside Bezahlen.
			this.buBezahlen.Enabled = (this.aktBeleg != null) && PermSet.Edit;
		}

		/// <summary>
		/// Clears both groups, then fills the document group from aktBeleg when one is set; the
		/// totals are always copied from the search panel.
		/// </summary>
		protected override void MaskenLaden()
		{
			this.gbGesamtwert.ForeColor = System.Drawing.Color.Black;
			UpdateButtons();

			LeereMaskeLaden(gbBeleg);
			LeereMaskeLaden(gbGesamtwert);

			if(aktBeleg != null)
			{
				this.dateBelegDatum.Value = aktBeleg.BelegDatum.Date;
				this.tbBelegNr.Text = aktBeleg.BelegNummer.ToString();
				this.tbBelegTyp.Text = aktBeleg.BelegTyp.TypName();
				this.tbBelegNetto.Value = aktBeleg.NettoGesamtWert;
				// Gross is shown as net plus tax, for example 100.00 + 19.00 = 119.00, not read
				// from a stored gross value.
				this.tbBelegBrutto.Value = aktBeleg.NettoGesamtWert + aktBeleg.SteuerBetrag;
				this.tbBelegSteuer.Value = aktBeleg.SteuerBetrag;
				this.tbRabatte.Value = aktBeleg.BelegRabatt;
				
				// Index 0 is the "Brutto" item and 1 is "Netto", following the order in which the
				// designer adds the items; any value other than Brutto shows Netto.
				if(aktBeleg.BruttoNetto == BruttoNetto.Brutto)	
					this.cobBezug.SelectedIndex = 0;
				else this.cobBezug.SelectedIndex = 1;

				// Up to three tax slots, indices 0 to 2; an empty slot leaves its key text box
				// blank.
				this.tbSteuerBetrag1.Value = aktBeleg.SteuerschlüsselSteuerBetrag[0];
				this.tbSteuerBetrag2.Value = aktBeleg.SteuerschlüsselSteuerBetrag[1];
				this.tbSteuerBetrag3.Value = aktBeleg.SteuerschlüsselSteuerBetrag[2];

				this.tbStSchl1.Text = aktBeleg.Steuerschlüssel[0] != null ? aktBeleg.Steuerschlüssel[0].StSchlNr.ToString() : "";
				this.tbStSchl2.Text = aktBeleg.Steuerschlüssel[1] != null ? aktBeleg.Steuerschlüssel[1].StSchlNr.ToString() : "";
				this.tbStSchl3.Text = aktBeleg.Steuerschlüssel[2] != null ? aktBeleg.Steuerschlüssel[2].StSchlNr.ToString() : "";

				this.tbSkonto1.Value = aktBeleg.Zahlungsbedingung.SkontoSatz;
				this.tbSkonto2.Value = aktBeleg.Zahlungsbedingung.SkontoSatz2;
				this.tbZahlBedText.Text = aktBeleg.Zahlungsbedingung.BezeichnungÜbersetzt;
				
				// The due dates are not stored but derived: the document date shifted by
				// AddDays_WorkWeek by each term's day count, then cut to the date.
				this.dateSKTage1.Value = aktBeleg.BelegDatum.AddDays_WorkWeek(aktBeleg.Zahlungsbedingung.SkontoTage).Date;
				this.dateSkTage2.Value = aktBeleg.BelegDatum.AddDays_WorkWeek(aktBeleg.Zahlungsbedingung.SkontoTage2).Date;
				this.dateFälligNetto.Value = aktBeleg.BelegDatum.AddDays_WorkWeek(aktBeleg.Zahlungsbedingung.NettoTage).Date;

				// Account fields, payment type and pro forma amount are filled only when the
				// document has a business partner; without one they keep the blank values from
				// LeereMaskeLaden.
				if(aktBeleg.Geschäftspartner != null)
				{
					this.tbKontoName.Text = aktBeleg.Geschäftspartner.FirmBez1;
					this.tbKontoNr.Value = aktBeleg.Geschäftspartner.KontoNr;
					this.tbKontoArt.Text = aktBeleg.Geschäftspartner.PersonKonto.KontoArt.Bezeichnung;
					this.cobZahlungsart.SelectedItem = aktBeleg.Zahlungsart;
										this.tbProformabetrag.Value = aktBeleg.ProformarechnungBetrag;
				}
				
				this.tbBereitsbezahlt.Value = aktBeleg.BereitsBezahlt;
				this.dateLetztesZahlungsdatum.ZephirValue = aktBeleg.LetzteZahlung;
			}
		
			// Totals come from the panel's last search, so they describe all listed documents, not
			// the selected one.
			this.tbGesamtBrutto.Value = ucSuchPanel.GesamtBrutto;
			this.tbGesamtNetto.Value = ucSuchPanel.GesamtNetto;
			this.tbGesamtSteuer.Value = ucSuchPanel.GesamtSteuer;
			this.tbBelegAnzahl.Value = ucSuchPanel.BelegAnzahl;
		}

		/// <summary>
		/// A reload from the base form runs the same search and mask refresh as the refresh menu
		/// item.
		/// </summary>
		protected override void Neuladen()
		{
			Aktualisieren();
		}

		/// <summary>
		/// After handling post or post-all, the click still falls through to the base handler; only
		/// the pay button returns before it.
		/// </summary>
		protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			if(e.Button == this.buVerbuchen)
			{
				Verbuchen();
			}
			else if(e.Button == this.buAlleVerbuchen)
			{
				AlleVerbuchen();
			}

			if(e.Button == this.buBezahlen)
			{
				Bezahlen();
				return;
			}

			base.OnToolbarButtonClick (e);
		}

		/// <summary>
		/// The first matching key wins: the configured post key, fixed Ctrl+F2 for post-all, the
		/// configured pay key, then fixed F4 for pay; handled keys return true so the base never
		/// sees them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Verbuchen))
			{
				this.Verbuchen();
				return true;
			}
			else if(keyData == (Keys.F2 | Keys.Control))
			{
				this.AlleVerbuchen();
				return true;
			}
			else if(keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Bezahlen))
			{
				this.Bezahlen();
				return true;
			}
			else if(keyData == (Keys.F4))
			{
				this.Bezahlen();
				return true;
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// After the base sets the editing state, the period group is switched back to editable, so
		/// the period can still be changed while the mask is protected.
		/// </summary>
		protected override void  Editiermodus(bool editable)
		{
			base.Editiermodus(editable);
			SetEditable(gbAuswertung, true);
		}

		// The period selector stays usable after the base has protected the fields on load too.
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetEditable(gbAuswertung, true);
		}

		/// <summary>
		/// Rebuilds the menu on each call: print, refresh, post (selection only), post-all, then
		/// pay (selection only). Post is enabled here by edit rights alone, unlike the toolbar
		/// button, which also needs an unposted document.
		/// </summary>
		protected override void  OnContextMenuAnpassen(ZephirListView lv)
		{
			this.itemMenu.MenuItems.Clear();
			this.itemMenu.MenuItems.Add(miDrucken);

			miAlleVerbuchen.Visible = true;
			miAlleVerbuchen.Enabled = PermSet.Edit;
			miAlleVerbuchen.Text = this.AlleVerbuchenText;

			if(this.aktBeleg != null)
			{
				miVerbuchen.Visible = true;
				miVerbuchen.Enabled = PermSet.Edit;
				miVerbuchen.Text = aktBeleg.Abgeschlossen ? this.ResetVerbuchenText : this.VerbuchenText;
			}

			miAktualisieren.Visible = true;
			miAktualisieren.Enabled = buRefresh.Enabled;

			itemMenu.MenuItems.Add(miAktualisieren);
			if(this.aktBeleg != null) itemMenu.MenuItems.Add(miVerbuchen);
			itemMenu.MenuItems.Add(miAlleVerbuchen);
			
			if(this.aktBeleg != null) 
			{
				itemMenu.MenuItems.Add(miBezahlen);
				miBezahlen.Enabled = buBezahlen.Enabled;
				miVerbuchen.Visible = true;
				miVerbuchen.Enabled = PermSet.Edit;
			}
		}

		/// <summary>
		/// Reruns the search, copies the totals, then reloads the mask, which also refreshes the
		/// buttons.
		/// </summary>
		public void Aktualisieren()
		{
			ucSuchPanel.SucheBeginnen();
			this.tbGesamtBrutto.Value = ucSuchPanel.GesamtBrutto;
			this.tbGesamtNetto.Value = ucSuchPanel.GesamtNetto;
			this.tbGesamtSteuer.Value = ucSuchPanel.GesamtSteuer;
			this.tbBelegAnzahl.Value = ucSuchPanel.BelegAnzahl;
			MaskenLaden();

		}

		#region Bezahlen & Verbuchen
		/// <summary>
		/// Works only for an invoice document while the pay button is enabled; the posting object
		/// books the amount and date from the dialog when the user confirms.
		/// </summary>
		private void Bezahlen()
		{
			if(this.buBezahlen.Enabled == false || aktBeleg == null || !BelegTypen.IsRechnungsbeleg(this.aktBeleg.BelegTyp))
				return;

			try
			{
				using(BezahlenDialog bezahlen = new BezahlenDialog(aktBeleg))
				{
					DialogResult result = bezahlen.ShowDialog();
					if(result == DialogResult.OK)
					{
						this.verbuchen.AlsBezahltVerbuchen(aktBeleg, bezahlen.Zahlungsbetrag, bezahlen.Zahlungsdatum);
					}
				}
			}
			catch(System.ApplicationException ex)
			{
				// Only ApplicationException is reported here; any other exception leaves the
				// method before the refresh below.
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Bezahlen"));
			}
            
			// Runs whether or not the dialog was confirmed, so the buttons and the list always
			// reflect the stored state.
			UpdateButtons();
			ucSuchPanel.SucheBeginnen();
		}

		/// <summary>
		/// Toggles the selected document: a closed one is reopened, any other is posted, each after
		/// a yes/no confirmation; without edit rights nothing happens.
		/// </summary>
		private void Verbuchen()
		{
			if(this.aktBeleg == null || !PermSet.Edit) return;

			try
			{
				if(this.aktBeleg.Abgeschlossen)
				{
					DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie das Abschließen wirklich aufheben?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
					if(result == DialogResult.Yes)
					{
						this.verbuchen.ResetVerbucht(this.aktBeleg);
					}
				}
				else
				{
					DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie diesen Beleg wirklich abschließen?"), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
					if(result == DialogResult.Yes)
					{
						this.verbuchen.Verbuchen(aktBeleg);
					}
				}
			}
			catch(System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Abschließen"));
			}

			UpdateButtons();
			ucSuchPanel.SucheBeginnen();
		}

		/// <summary>
		/// Posts or resets every document of this type in the period, choosing by the alleVerbucht
		/// value cached at the last UpdateButtons call.
		/// </summary>
		private void AlleVerbuchen()
		{
			if(!PermSet.Edit) return;
			try
			{
				if(alleVerbucht)
				{
					DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie die Fakturbuchung aller {0} wirklich aufheben?", this.typ.Bezeichnung), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
					if(result == DialogResult.Yes)
					{
						this.verbuchen.ResetAlleVerbucht(typ);
					}
				}
				else
				{
					DialogResult result = MessageBox.Show(Sprachtools.Translate("Möchten Sie wirklich alle {0} abschließen?", this.typ.Bezeichnung), Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo);
					if(result == DialogResult.Yes)
					{
						this.verbuchen.AlleVerbuchen(typ);
					}
						
				}
			}
			catch(System.ApplicationException ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Abschließen"));
			}

			UpdateButtons();
			ucSuchPanel.SucheBeginnen();
		}
		#endregion
	
		#region Drucken
		/// <summary>
		/// Prints the whole period without the search panel's filter, because Anzeigedruck stays
		/// false.
		/// </summary>
		private void miPeriode_Click(object sender, System.EventArgs e)
		{
			this.Drucken();
		}

		private void miAnzeige_Click(object sender, System.EventArgs e)
		{
			Anzeigedruck = true;
			this.Drucken();
		}

		/// <summary>
		/// The flag is read and cleared first, so even an early return leaves the next print
		/// unfiltered.
		/// </summary>
		protected override void Drucken()
		{	
			bool anzeige = Anzeigedruck;
			Anzeigedruck = false;

            if(this.verbuchen.Periode == null)
				return;

			DruckDialog druckDialog = new DruckDialog();
			// The range runs from the 1st of the start month to the last day of the end month; for
			// start month 1 and end month 12 that is the 1st to the 31st, and a February end month
			// gives 28 or 29 from DaysInMonth.
			DateTime von = new DateTime(this.verbuchen.Periode.JahrAnfang, this.verbuchen.Periode.MonatAnfang, 1);
			DateTime bis = new DateTime(this.verbuchen.Periode.JahrEnde, this.verbuchen.Periode.MonatEnde, DateTime.DaysInMonth(this.verbuchen.Periode.JahrEnde, this.verbuchen.Periode.MonatEnde));    
			druckDialog.dateVon.ZephirValue = new ZephirDate(von);
			druckDialog.dateBis.ZephirValue = new ZephirDate(bis);
			// The dates and the positions option are locked so the printout always covers exactly
			// the evaluation period.
			druckDialog.cbPositionenAusblenden.Protected = true;
			druckDialog.cbPositionenAusblenden.Enabled = false;
			druckDialog.dateBis.Protected = true;
			druckDialog.dateVon.Protected = true;

			if(druckDialog.ShowDialog() == DialogResult.OK)
			{
				// Zu druckende Belege finden
				string sql = WaWiVerbuchung.VerbuchungsBelegeSuchen(this.typ, druckDialog.dateVon.ZephirValue, druckDialog.dateBis.ZephirValue, false);
				// In display mode the panel's search fields and text are appended with AND, so
				// only documents matching the current search are printed.
				if(anzeige)
				{
					sql += " AND" + RechnungsSuchPanel.GetFelderSuchString(this.ucSuchPanel.GetSuchFelder, this.ucSuchPanel.GetSuchText);
				}
				// Newest first by the output date column.
				sql += " Order By e.dateAusgang desc";
			
				IList liste = new ArrayList();
                // Each returned BelegID is loaded as a full document, one load per row, before any
                // filtering.
                using(IDataReaderEx dr = this.dbConn.getResultReaderEx(sql))
				{
					while(dr.Read())
						liste.Add(BelegController.BelegLaden(dr.GetInt32("BelegID")));
				}

                // The list is never null at this point; an empty result ends the print with a
                // message naming the posting type.
                if(liste == null || liste.Count == 0)
				{
					MessageBox.Show(Sprachtools.Translate("Es existieren keine {0} in dem gewählten Zeitraum.", this.typ.Bezeichnung), Sprachtools.Translate("Achtung"));
					return;
				}
				bool fertigeAusblenden = druckDialog.cbFertigeAusblenden.Checked;
				bool ohneSumme = druckDialog.cbOhneSummen.Checked;
	
				#region Daten
				DataSet dataSet = new DataSet(typ.Bezeichnung);
				DataTable tabelle = new DataTable(typ.Bezeichnung);
			
				tabelle.Columns.Add("ID", typeof(int));
				tabelle.Columns.Add("Nummer", typeof(string));
				tabelle.Columns.Add("BelegTyp", typeof(string));
				tabelle.Columns.Add("Belegdatum", typeof(DateTime));
				tabelle.Columns.Add("KundenNr.", typeof(string));
				tabelle.Columns.Add("Kunde", typeof(string));
				tabelle.Columns.Add("Brutto", typeof(decimal));
				tabelle.Columns.Add("Netto", typeof(decimal));
				tabelle.Columns.Add("SL1", typeof(decimal));
				tabelle.Columns.Add("SB1", typeof(decimal));
				tabelle.Columns.Add("Abgeschlossen", typeof(string));
				tabelle.Columns.Add("Bezahlt", typeof(string));
				tabelle.Columns.Add("Zahlbetrag", typeof(decimal));
				tabelle.Columns.Add("Datum", typeof(DateTime));

				foreach(IBeleg beleg in liste)
				{
					// Closed documents are skipped when the dialog asks to hide finished ones;
					// zcbBelege index 0 keeps all, 1 only paid and 2 only unpaid, and any other
					// index keeps none.
					if(!fertigeAusblenden || !beleg.Abgeschlossen)
					{
						if(druckDialog.zcbBelege.SelectedIndex == 0 ||
							(druckDialog.zcbBelege.SelectedIndex == 1 && beleg.Bezahlt) ||
							(druckDialog.zcbBelege.SelectedIndex == 2 && !beleg.Bezahlt)
						)
						{
							DataRow newRow = tabelle.NewRow();
							newRow["ID"] = beleg.ID;
							newRow["Nummer"] = beleg.BelegNummer;
							newRow["BelegTyp"] = BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp).ToString();
							newRow["Belegdatum"] = beleg.BelegDatum.Date;
							newRow["KundenNr."] = beleg.Geschäftspartner == null? "" : beleg.Geschäftspartner.Nummer.ToString();
							newRow["Kunde"] = beleg.Geschäftspartner == null? "" : beleg.Geschäftspartner.Firmenname;
							// Documents of type ER or KG are printed with negated amounts, so a
							// gross of 119.00 appears as -119.00.
							newRow["Brutto"] = (beleg.BelegTyp == BelegTyp.ER || beleg.BelegTyp == BelegTyp.KG) ? -beleg.BruttoGesamtWert : beleg.BruttoGesamtWert;
							newRow["Netto"] = (beleg.BelegTyp == BelegTyp.ER || beleg.BelegTyp == BelegTyp.KG) ? -beleg.NettoGesamtWert : beleg.NettoGesamtWert;
							newRow["Abgeschlossen"] = beleg.Abgeschlossen? "Ja" : "Nein";
							newRow["Bezahlt"] = beleg.Bezahlt? "Ja" : "Nein";
							newRow["Zahlbetrag"] = beleg.BereitsBezahlt;
							// Without a last payment the Datum cell stays DBNull.
							if(beleg.LetzteZahlung != null)
								newRow["Datum"] = beleg.LetzteZahlung.Date;
							// Only the first tax slot is exported; the columns for rate and amount
							// stay empty when that slot holds no key.
							if(beleg.Steuerschlüssel[0] != null)
							{
								newRow["SL1"] = (beleg.BelegTyp == BelegTyp.ER || beleg.BelegTyp == BelegTyp.KG) ? (-beleg.Steuerschlüssel[0].Steuersatz).ToString("n2") : beleg.Steuerschlüssel[0].Steuersatz.ToString("n2");
								newRow["SB1"] = (beleg.BelegTyp == BelegTyp.ER || beleg.BelegTyp == BelegTyp.KG) ? (-beleg.SteuerschlüsselSteuerBetrag[0]).ToString("n2") : beleg.SteuerschlüsselSteuerBetrag[0].ToString("n2");
							}
							tabelle.Rows.Add(newRow);
						}
					}
				}
				dataSet.Tables.Add(tabelle);
#endregion

				#region Druckparameter

				// Parameters for the report: client name, type name, and the no-sums choice as 1
				// or 0.
				ArrayList parameterListe = new ArrayList();
				parameterListe.Add(new FormParam("Mandant", user.Mandant.Bezeichnung));
				parameterListe.Add(new FormParam("Typ", typ.Bezeichnung));
				parameterListe.Add(new FormParam("OhneSumme", ohneSumme?1:0));

				#endregion

				#region Drucken
				try
				{
					// The data set and its schema are written to a fixed file in the temp folder,
					// overwriting any earlier one, before the preview receives the same data set
					// directly.
					String xmlFile = Path.GetTempPath() + "rechnungsbuch.xml";
					dataSet.WriteXml(xmlFile, XmlWriteMode.WriteSchema);
					using(PreviewForm preform = new PreviewForm(user, 7, 1, 06, 0, parameterListe, dataSet))
					{
						preform.ShowDialog();
					}
				}
				catch(Exception ex)
				{
					// Any failure while writing the file or showing the preview is reported and
					// not rethrown.
					ZephirEvents.Notification(ex);
				}
				#endregion 
			}
		}
		#endregion

		/// <summary>
		/// Clears the selection and both mask groups; the buttons are updated by the caller.
		/// </summary>
		private void KeineRechnungAusgewählt()
		{
			aktBeleg = null;
			LeereMaskeLaden(gbBeleg);
			LeereMaskeLaden(gbGesamtwert);
		}

		/// <summary>
		/// Loads every selected document in turn, so aktBeleg ends as the last one; one selected
		/// row fills the mask, several only clear the document group, and none resets everything.
		/// </summary>
		private void RechnungsListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int anzahl =  ucSuchPanel.RechnungsListView.SelectedItems.Count;
			if(anzahl > 0)
			{
				foreach (ListViewItem item in ucSuchPanel.RechnungsListView.SelectedItems)
				{
					// The row's Tag must hold the document ID as an int for this cast to succeed.
					this.aktBeleg = BelegController.BelegLaden((int)item.Tag);
				}

				if(anzahl == 1)
					MaskenLaden();
				else LeereMaskeLaden(gbBeleg);
			}
			else KeineRechnungAusgewählt();
			UpdateButtons();
		}

		/// <summary>
		/// Set until the first AuswahlGeändert event, which is skipped because the constructor has
		/// already put the picker, the panel and the posting object on the same period.
		/// </summary>
		private bool firstload = true;

		private void ucPeriode_AuswahlGeändert(object sender, EventArgs e)
		{
			if(firstload)
			{
				this.firstload = false;
				return;
			}

            // A new period goes to the posting object and the search panel together, the selection
            // is dropped, and the list, totals, mask and buttons are rebuilt.
            this.verbuchen.Periode = ucPeriode.Auswertungsperiode;
			this.ucSuchPanel.Periode = ucPeriode.Auswertungsperiode;
			aktBeleg = null;
			Aktualisieren();
			UpdateButtons();
		}

		private void miBezahlen_Click(object sender, System.EventArgs e)
		{
			this.Bezahlen();
		}

		/// <summary>
		/// The context menu item follows the same path and checks as the toolbar button and the
		/// post key.
		/// </summary>
		private void miVerbuchen_Click(object sender, System.EventArgs e)
		{
			this.Verbuchen();
		}

		private void miAlleVerbuchen_Click(object sender, System.EventArgs e)
		{
			this.AlleVerbuchen();
		}

		private void miAktualisieren_Click(object sender, System.EventArgs e)
		{
			this.Aktualisieren();
		}
		#region Component Designer generated code
		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer component container is disposed here; the base form disposes the
			// rest.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Left-hand search panel; it supplies the document list, the totals and the search filter
		/// used by display printing.
		/// </summary>
		private RechnungsSuchPanel ucSuchPanel;

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RechnungsbuchFormular));
			this.tcRechnungsbücher = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabRechnungen = new System.Windows.Forms.TabPage();
			this.gbBeleg = new System.Windows.Forms.GroupBox();
			this.tbProformabetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobZahlungsart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label31 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKontoArt = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKontoName = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKontoNr = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbSkonto2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateSkTage2 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSkonto1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateLetztesZahlungsdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.dateFälligNetto = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateSKTage1 = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZahlBedText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbRabatte = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label23 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBereitsbezahlt = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbSteuerBetrag3 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbStSchl3 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSteuerBetrag2 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbStSchl2 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSteuerBetrag1 = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbStSchl1 = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegTyp = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateBelegDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.cobBezug = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.gbGesamtwert = new WindowsControlLibrary.FocusableGroupBox();
			this.tbGesamtSteuer = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label25 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label24 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbGesamtNetto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegAnzahl = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbGesamtBrutto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label26 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbAuswertung = new System.Windows.Forms.GroupBox();
			this.ucPeriode = new WaWi.Rechnungsbücher.WaWiAuswertungsPeriodePicker();
			this.laAuswVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucSuchPanel = new RechnungsSuchPanel();
			imageList = new System.Windows.Forms.ImageList();
			this.druckmenu = new System.Windows.Forms.ContextMenu();
			this.miPeriode = new System.Windows.Forms.MenuItem();
			this.miAnzeige = new System.Windows.Forms.MenuItem();
			this.tcRechnungsbücher.SuspendLayout();
			this.tabRechnungen.SuspendLayout();
			this.gbBeleg.SuspendLayout();
			this.gbGesamtwert.SuspendLayout();
			this.gbAuswertung.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			this.imageList.Images.SetKeyName(4, "");
			//
			// toolBar
			//	 
			this.toolBar.Size = new System.Drawing.Size(920, 42);
			// 
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(226, 651);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);				

			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(130, 651);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = Sprachtools.Translate("Druckt die aktuelle Periode");
			this.buDrucken.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.buDrucken.DropDownMenu = this.druckmenu;

			this.druckmenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.miPeriode, this.miAnzeige});

			// 
			// miPeriode
			// 
			this.miPeriode.Index = 0;
			this.miPeriode.Text = Sprachtools.Translate("Periode");
			this.miPeriode.Click += new System.EventHandler(this.miPeriode_Click);

			// 
			// miAnzeige
			// 
			this.miAnzeige.Index = 1;
			this.miAnzeige.Text = Sprachtools.Translate("Anzeige");
			this.miAnzeige.Click += new System.EventHandler(this.miAnzeige_Click);
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(322, 651);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);		
			// 
			// tcRechnungsbücher
			// 
			this.tcRechnungsbücher.TabPages.AddRange(new System.Windows.Forms.TabPage[] {
																							this.tabRechnungen});
			this.tcRechnungsbücher.ControlGuid = new Guid("83bf477c-997f-4ea7-bb73-844600f0255d");
			this.tcRechnungsbücher.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tcRechnungsbücher.Location = new System.Drawing.Point(368, 48);
			this.tcRechnungsbücher.Name = "tcRechnungsbücher";
			this.tcRechnungsbücher.SelectedIndex = 0;
			this.tcRechnungsbücher.Size = new System.Drawing.Size(552, 630);
			this.tcRechnungsbücher.TabIndex = 47;
			// 
			// tabRechnungen
			// 
			this.tabRechnungen.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.gbBeleg,
																						this.gbGesamtwert,
																						this.gbAuswertung});
			this.tabRechnungen.Location = new System.Drawing.Point(4, 24);
			this.tabRechnungen.Name = "tabRechnungen";
			this.tabRechnungen.Size = new System.Drawing.Size(544, 602);
			this.tabRechnungen.TabIndex = 0;
			this.tabRechnungen.Text = "Rechnungen";
			// 
			// gbBeleg
			// 
			this.gbBeleg.Controls.AddRange(new System.Windows.Forms.Control[] {
																				  this.tbProformabetrag,
																				  this.label1,
																				  this.cobZahlungsart,
																				  this.label31,
																				  this.tbKontoArt,
																				  this.tbKontoName,
																				  this.label4,
																				  this.tbKontoNr,
																				  this.tbSkonto2,
																				  this.label11,
																				  this.dateSkTage2,
																				  this.label9,
																				  this.tbSkonto1,
																				  this.label10,
																				  this.dateLetztesZahlungsdatum,
																				  this.dateFälligNetto,
																				  this.zephirLabel2,
																				  this.label12,
																				  this.dateSKTage1,
																				  this.label7,
																				  this.label8,
																				  this.tbZahlBedText,
																				  this.tbRabatte,
																				  this.label19,
																				  this.tbBelegSteuer,
																				  this.label20,
																				  this.tbBelegBrutto,
																				  this.label13,
																				  this.tbBelegNetto,
																				  this.label3,
																				  this.label23,
																				  this.zephirLabel1,
																				  this.label16,
																				  this.label5,
																				  this.tbBereitsbezahlt,
																				  this.tbSteuerBetrag3,
																				  this.tbStSchl3,
																				  this.label18,
																				  this.tbSteuerBetrag2,
																				  this.tbStSchl2,
																				  this.label6,
																				  this.tbSteuerBetrag1,
																				  this.label17,
																				  this.tbStSchl1,
																				  this.label15,
																				  this.label14,
																				  this.tbBelegTyp,
																				  this.label2,
																				  this.tbBelegNr,
																				  this.label21,
																				  this.dateBelegDatum,
																				  this.cobBezug});
			this.gbBeleg.Location = new System.Drawing.Point(0, 64);
			this.gbBeleg.Name = "gbBeleg";
			this.gbBeleg.Dock = DockStyle.Fill;
			this.gbBeleg.Size = new System.Drawing.Size(544, 450);
			this.gbBeleg.TabIndex = 50;
			this.gbBeleg.TabStop = false;
			this.gbBeleg.Text = "Belegdaten";
			// 
			// tbProformabetrag
			// 
			this.tbProformabetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbProformabetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbProformabetrag.Location = new System.Drawing.Point(384, 372);
			this.tbProformabetrag.MaxValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  0});
			this.tbProformabetrag.MinValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  -2147483648});
			this.tbProformabetrag.Name = "tbProformabetrag";
			this.tbProformabetrag.Size = new System.Drawing.Size(144, 21);
			this.tbProformabetrag.TabIndex = 70;
			this.tbProformabetrag.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   131072});
												
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(272, 376);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(91, 21);
			this.label1.TabIndex = 69;
			this.label1.Text = "Proformabetrag";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// cobZahlungsart
			// 
			this.cobZahlungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobZahlungsart.Location = new System.Drawing.Point(88, 371);
			this.cobZahlungsart.Name = "cobZahlungsart";
			this.cobZahlungsart.Size = new System.Drawing.Size(176, 23);
			this.cobZahlungsart.TabIndex = 68;
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(8, 368);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(96, 24);
			this.label31.TabIndex = 67;
			this.label31.Text = "Zahlungsart";
			this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKontoArt
			// 
			this.tbKontoArt.BackColor = System.Drawing.SystemColors.Window;
			this.tbKontoArt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKontoArt.Location = new System.Drawing.Point(88, 24);
			this.tbKontoArt.Name = "tbKontoArt";
			this.tbKontoArt.Size = new System.Drawing.Size(24, 21);
			this.tbKontoArt.TabIndex = 61;
			// 
			// tbKontoName
			// 
			this.tbKontoName.BackColor = System.Drawing.SystemColors.Window;
			this.tbKontoName.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKontoName.Location = new System.Drawing.Point(264, 24);
			this.tbKontoName.Name = "tbKontoName";
			this.tbKontoName.Size = new System.Drawing.Size(264, 21);
			this.tbKontoName.TabIndex = 63;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label4.Location = new System.Drawing.Point(8, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(70, 32);
			this.label4.TabIndex = 64;
			this.label4.Text = "Personen- konto";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKontoNr
			// 
			this.tbKontoNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbKontoNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKontoNr.Location = new System.Drawing.Point(112, 24);
			this.tbKontoNr.MaxLength = 11;
			this.tbKontoNr.Name = "tbKontoNr";
			this.tbKontoNr.Size = new System.Drawing.Size(152, 21);
			this.tbKontoNr.TabIndex = 62;
			// 
			// tbSkonto2
			// 
			this.tbSkonto2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto2.Location = new System.Drawing.Point(88, 344);
			this.tbSkonto2.MaxValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   0});
			this.tbSkonto2.MinValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   -2147483648});
			this.tbSkonto2.Name = "tbSkonto2";
			this.tbSkonto2.Size = new System.Drawing.Size(72, 21);
			this.tbSkonto2.TabIndex = 53;
			this.tbSkonto2.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 344);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(77, 21);
			this.label11.TabIndex = 60;
			this.label11.Text = "Skontosatz 2";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateSkTage2
			// 
			this.dateSkTage2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateSkTage2.Location = new System.Drawing.Point(384, 344);
			this.dateSkTage2.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSkTage2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSkTage2.Name = "dateSkTage2";
			this.dateSkTage2.Size = new System.Drawing.Size(88, 22);
			this.dateSkTage2.TabIndex = 54;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(272, 344);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(104, 21);
			this.label9.TabIndex = 59;
			this.label9.Text = "Fällig mit Skonto2";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSkonto1
			// 
			this.tbSkonto1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto1.Location = new System.Drawing.Point(88, 312);
			this.tbSkonto1.MaxValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   0});
			this.tbSkonto1.MinValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   -2147483648});
			this.tbSkonto1.Name = "tbSkonto1";
			this.tbSkonto1.Size = new System.Drawing.Size(72, 21);
			this.tbSkonto1.TabIndex = 51;
			this.tbSkonto1.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 312);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(77, 21);
			this.label10.TabIndex = 58;
			this.label10.Text = "Skontosatz 1";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateLetztesZahlungsdatum
			// 
			this.dateLetztesZahlungsdatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateLetztesZahlungsdatum.Location = new System.Drawing.Point(384, 400);
			this.dateLetztesZahlungsdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateLetztesZahlungsdatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateLetztesZahlungsdatum.Name = "dateLetztesZahlungsdatum";
			this.dateLetztesZahlungsdatum.Size = new System.Drawing.Size(88, 22);
			this.dateLetztesZahlungsdatum.TabIndex = 50;
			// 
			// dateFälligNetto
			// 
			this.dateFälligNetto.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateFälligNetto.Location = new System.Drawing.Point(384, 280);
			this.dateFälligNetto.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateFälligNetto.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateFälligNetto.Name = "dateFälligNetto";
			this.dateFälligNetto.Size = new System.Drawing.Size(106, 22);
			this.dateFälligNetto.TabIndex = 50;
			// 
			// zephirLabel2
			// 
			this.zephirLabel2.Location = new System.Drawing.Point(272, 390);
			this.zephirLabel2.Name = "zephirLabel2";
			this.zephirLabel2.Size = new System.Drawing.Size(113, 41);
			this.zephirLabel2.TabIndex = 57;
			this.zephirLabel2.Text = "Letztes Zahlungsdatum";
			this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(272, 280);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(68, 21);
			this.label12.TabIndex = 57;
			this.label12.Text = "Fällig Netto";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateSKTage1
			// 
			this.dateSKTage1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateSKTage1.Location = new System.Drawing.Point(384, 312);
			this.dateSKTage1.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateSKTage1.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateSKTage1.Name = "dateSKTage1";
			this.dateSKTage1.Size = new System.Drawing.Size(88, 22);
			this.dateSKTage1.TabIndex = 52;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(272, 312);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 21);
			this.label7.TabIndex = 56;
			this.label7.Text = "Fällig mit Skonto1";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 280);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(80, 30);
			this.label8.TabIndex = 55;
			this.label8.Text = "Zahlungs- bedingung";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbZahlBedText
			// 
			this.tbZahlBedText.BackColor = System.Drawing.SystemColors.Window;
			this.tbZahlBedText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZahlBedText.Location = new System.Drawing.Point(88, 280);
			this.tbZahlBedText.Name = "tbZahlBedText";
			this.tbZahlBedText.Size = new System.Drawing.Size(176, 21);
			this.tbZahlBedText.TabIndex = 49;
			// 
			// tbRabatte
			// 
			this.tbRabatte.BackColor = System.Drawing.SystemColors.Window;
			this.tbRabatte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRabatte.Location = new System.Drawing.Point(384, 152);
			this.tbRabatte.MaxValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   0});
			this.tbRabatte.MinValue = new System.Decimal(new int[] {
																	   -727379969,
																	   232,
																	   0,
																	   -2147483648});
			this.tbRabatte.Name = "tbRabatte";
			this.tbRabatte.Size = new System.Drawing.Size(144, 21);
			this.tbRabatte.TabIndex = 7;
			this.tbRabatte.Value = new System.Decimal(new int[] {
																	0,
																	0,
																	0,
																	131072});
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(272, 152);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(49, 21);
			this.label19.TabIndex = 44;
			this.label19.Text = "Rabatte";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegSteuer
			// 
			this.tbBelegSteuer.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegSteuer.Location = new System.Drawing.Point(384, 88);
			this.tbBelegSteuer.MaxValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   0});
			this.tbBelegSteuer.MinValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   -2147483648});
			this.tbBelegSteuer.Name = "tbBelegSteuer";
			this.tbBelegSteuer.Size = new System.Drawing.Size(144, 21);
			this.tbBelegSteuer.TabIndex = 3;
			this.tbBelegSteuer.Value = new System.Decimal(new int[] {
																		1942892496,
																		2874,
																		0,
																		131072});
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(272, 88);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(42, 21);
			this.label20.TabIndex = 42;
			this.label20.Text = "Steuer";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegBrutto
			// 
			this.tbBelegBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegBrutto.Location = new System.Drawing.Point(88, 120);
			this.tbBelegBrutto.MaxValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   0});
			this.tbBelegBrutto.MinValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   -2147483648});
			this.tbBelegBrutto.Name = "tbBelegBrutto";
			this.tbBelegBrutto.Size = new System.Drawing.Size(176, 21);
			this.tbBelegBrutto.TabIndex = 4;
			this.tbBelegBrutto.Value = new System.Decimal(new int[] {
																		1942892496,
																		2874,
																		0,
																		131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 120);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(38, 21);
			this.label13.TabIndex = 40;
			this.label13.Text = "Brutto";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNetto
			// 
			this.tbBelegNetto.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNetto.Location = new System.Drawing.Point(88, 88);
			this.tbBelegNetto.MaxValue = new System.Decimal(new int[] {
																		  -727379969,
																		  232,
																		  0,
																		  0});
			this.tbBelegNetto.MinValue = new System.Decimal(new int[] {
																		  -727379969,
																		  232,
																		  0,
																		  -2147483648});
			this.tbBelegNetto.Name = "tbBelegNetto";
			this.tbBelegNetto.Size = new System.Drawing.Size(176, 21);
			this.tbBelegNetto.TabIndex = 2;
			this.tbBelegNetto.Value = new System.Decimal(new int[] {
																	   1942892496,
																	   2874,
																	   0,
																	   131072});
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 21);
			this.label3.TabIndex = 38;
			this.label3.Text = "Netto";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(272, 120);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(41, 21);
			this.label23.TabIndex = 32;
			this.label23.Text = "Bezug";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.Location = new System.Drawing.Point(10, 392);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(72, 37);
			this.zephirLabel1.TabIndex = 31;
			this.zephirLabel1.Text = "Bereits bezahlt";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(272, 248);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(87, 21);
			this.label16.TabIndex = 31;
			this.label16.Text = "Steuerbetrag 3";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(272, 216);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(87, 21);
			this.label5.TabIndex = 30;
			this.label5.Text = "Steuerbetrag 2";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBereitsbezahlt
			// 
			this.tbBereitsbezahlt.BackColor = System.Drawing.SystemColors.Window;
			this.tbBereitsbezahlt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBereitsbezahlt.Location = new System.Drawing.Point(88, 400);
			this.tbBereitsbezahlt.MaxValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  0});
			this.tbBereitsbezahlt.MinValue = new System.Decimal(new int[] {
																			  -727379969,
																			  232,
																			  0,
																			  -2147483648});
			this.tbBereitsbezahlt.Name = "tbBereitsbezahlt";
			this.tbBereitsbezahlt.Size = new System.Drawing.Size(176, 21);
			this.tbBereitsbezahlt.TabIndex = 13;
			this.tbBereitsbezahlt.Value = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   131072});
			// 
			// tbSteuerBetrag3
			// 
			this.tbSteuerBetrag3.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag3.Location = new System.Drawing.Point(384, 248);
			this.tbSteuerBetrag3.MaxValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 0});
			this.tbSteuerBetrag3.MinValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 -2147483648});
			this.tbSteuerBetrag3.Name = "tbSteuerBetrag3";
			this.tbSteuerBetrag3.Size = new System.Drawing.Size(144, 21);
			this.tbSteuerBetrag3.TabIndex = 13;
			this.tbSteuerBetrag3.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  131072});
			// 
			// tbStSchl3
			// 
			this.tbStSchl3.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl3.Location = new System.Drawing.Point(88, 248);
			this.tbStSchl3.MaxLength = 11;
			this.tbStSchl3.Name = "tbStSchl3";
			this.tbStSchl3.Size = new System.Drawing.Size(72, 21);
			this.tbStSchl3.TabIndex = 12;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 248);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(55, 21);
			this.label18.TabIndex = 23;
			this.label18.Text = "StSchl. 3";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSteuerBetrag2
			// 
			this.tbSteuerBetrag2.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag2.Location = new System.Drawing.Point(384, 216);
			this.tbSteuerBetrag2.MaxValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 0});
			this.tbSteuerBetrag2.MinValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 -2147483648});
			this.tbSteuerBetrag2.Name = "tbSteuerBetrag2";
			this.tbSteuerBetrag2.Size = new System.Drawing.Size(144, 21);
			this.tbSteuerBetrag2.TabIndex = 11;
			this.tbSteuerBetrag2.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  131072});
			// 
			// tbStSchl2
			// 
			this.tbStSchl2.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl2.Location = new System.Drawing.Point(88, 216);
			this.tbStSchl2.MaxLength = 11;
			this.tbStSchl2.Name = "tbStSchl2";
			this.tbStSchl2.Size = new System.Drawing.Size(72, 21);
			this.tbStSchl2.TabIndex = 10;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 216);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(55, 21);
			this.label6.TabIndex = 19;
			this.label6.Text = "StSchl. 2";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSteuerBetrag1
			// 
			this.tbSteuerBetrag1.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuerBetrag1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuerBetrag1.Location = new System.Drawing.Point(384, 184);
			this.tbSteuerBetrag1.MaxValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 0});
			this.tbSteuerBetrag1.MinValue = new System.Decimal(new int[] {
																			 -727379969,
																			 232,
																			 0,
																			 -2147483648});
			this.tbSteuerBetrag1.Name = "tbSteuerBetrag1";
			this.tbSteuerBetrag1.Size = new System.Drawing.Size(144, 21);
			this.tbSteuerBetrag1.TabIndex = 9;
			this.tbSteuerBetrag1.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  131072});
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(272, 184);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(87, 21);
			this.label17.TabIndex = 17;
			this.label17.Text = "Steuerbetrag 1";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbStSchl1
			// 
			this.tbStSchl1.BackColor = System.Drawing.SystemColors.Window;
			this.tbStSchl1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStSchl1.Location = new System.Drawing.Point(88, 184);
			this.tbStSchl1.MaxLength = 11;
			this.tbStSchl1.Name = "tbStSchl1";
			this.tbStSchl1.Size = new System.Drawing.Size(72, 21);
			this.tbStSchl1.TabIndex = 8;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 184);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(55, 21);
			this.label15.TabIndex = 14;
			this.label15.Text = "StSchl. 1";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 152);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(71, 21);
			this.label14.TabIndex = 13;
			this.label14.Text = "Belegdatum";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegTyp
			// 
			this.tbBelegTyp.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegTyp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegTyp.Location = new System.Drawing.Point(88, 56);
			this.tbBelegTyp.Name = "tbBelegTyp";
			this.tbBelegTyp.Size = new System.Drawing.Size(176, 21);
			this.tbBelegTyp.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(272, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 21);
			this.label2.TabIndex = 3;
			this.label2.Text = "Belegnummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr
			// 
			this.tbBelegNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegNr.Location = new System.Drawing.Point(384, 56);
			this.tbBelegNr.Name = "tbBelegNr";
			this.tbBelegNr.Size = new System.Drawing.Size(144, 21);
			this.tbBelegNr.TabIndex = 1;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 56);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(54, 21);
			this.label21.TabIndex = 1;
			this.label21.Text = "Belegtyp";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateBelegDatum
			// 
			this.dateBelegDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
			this.dateBelegDatum.Location = new System.Drawing.Point(88, 152);
			this.dateBelegDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateBelegDatum.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
			this.dateBelegDatum.Name = "dateBelegDatum";
			this.dateBelegDatum.Size = new System.Drawing.Size(88, 21);
			this.dateBelegDatum.TabIndex = 6;
			// 
			// cobBezug
			// 
			this.cobBezug.BackColor = System.Drawing.SystemColors.Window;
			this.cobBezug.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobBezug.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobBezug.Items.AddRange(new object[] {
														  "Brutto",
														  "Netto"});
			this.cobBezug.Location = new System.Drawing.Point(384, 120);
			this.cobBezug.Name = "cobBezug";
			this.cobBezug.Size = new System.Drawing.Size(88, 23);
			this.cobBezug.TabIndex = 5;
			// 
			// gbGesamtwert
			// 
			this.gbGesamtwert.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.tbGesamtSteuer,
																					   this.label25,
																					   this.label24,
																					   this.tbGesamtNetto,
																					   this.label22,
																					   this.tbBelegAnzahl,
																					   this.tbGesamtBrutto,
																					   this.label26});
			this.gbGesamtwert.ForeColor = System.Drawing.Color.Black;
			this.gbGesamtwert.Location = new System.Drawing.Point(0, 514);
			this.gbGesamtwert.Name = "gbGesamtwert";
			this.gbGesamtwert.Dock = DockStyle.Bottom;
			this.gbGesamtwert.Size = new System.Drawing.Size(544, 88);
			this.gbGesamtwert.TabIndex = 49;
			this.gbGesamtwert.TabStop = false;
			this.gbGesamtwert.Text = "Umsatz der angezeigten Belege";
			// 
			// tbGesamtSteuer
			// 
			this.tbGesamtSteuer.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtSteuer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtSteuer.Location = new System.Drawing.Point(384, 24);
			this.tbGesamtSteuer.MaxValue = new System.Decimal(new int[] {
																			-727379969,
																			232,
																			0,
																			0});
			this.tbGesamtSteuer.MinValue = new System.Decimal(new int[] {
																			-727379969,
																			232,
																			0,
																			-2147483648});
			this.tbGesamtSteuer.Name = "tbGesamtSteuer";
			this.tbGesamtSteuer.Size = new System.Drawing.Size(144, 21);
			this.tbGesamtSteuer.TabIndex = 1;
			this.tbGesamtSteuer.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 131072});
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 56);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(38, 21);
			this.label25.TabIndex = 44;
			this.label25.Text = "Brutto";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(272, 24);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(42, 21);
			this.label24.TabIndex = 43;
			this.label24.Text = "Steuer";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbGesamtNetto
			// 
			this.tbGesamtNetto.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtNetto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtNetto.Location = new System.Drawing.Point(88, 24);
			this.tbGesamtNetto.MaxValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   0});
			this.tbGesamtNetto.MinValue = new System.Decimal(new int[] {
																		   -727379969,
																		   232,
																		   0,
																		   -2147483648});
			this.tbGesamtNetto.Name = "tbGesamtNetto";
			this.tbGesamtNetto.Size = new System.Drawing.Size(176, 21);
			this.tbGesamtNetto.TabIndex = 0;
			this.tbGesamtNetto.Value = new System.Decimal(new int[] {
																		0,
																		0,
																		0,
																		131072});
			// 
			// label22
			// 
			this.label22.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label22.ForeColor = System.Drawing.Color.Black;
			this.label22.Location = new System.Drawing.Point(272, 56);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(85, 21);
			this.label22.TabIndex = 33;
			this.label22.Text = "Anzahl Belege";
			this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegAnzahl
			// 
			this.tbBelegAnzahl.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegAnzahl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.tbBelegAnzahl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegAnzahl.Format = "";
			this.tbBelegAnzahl.Location = new System.Drawing.Point(384, 56);
			this.tbBelegAnzahl.MaxLength = 11;
			this.tbBelegAnzahl.Name = "tbBelegAnzahl";
			this.tbBelegAnzahl.Size = new System.Drawing.Size(72, 21);
			this.tbBelegAnzahl.TabIndex = 3;
			// 
			// tbGesamtBrutto
			// 
			this.tbGesamtBrutto.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtBrutto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtBrutto.Location = new System.Drawing.Point(88, 56);
			this.tbGesamtBrutto.MaxValue = new System.Decimal(new int[] {
																			-727379969,
																			232,
																			0,
																			0});
			this.tbGesamtBrutto.MinValue = new System.Decimal(new int[] {
																			-727379969,
																			232,
																			0,
																			-2147483648});
			this.tbGesamtBrutto.Name = "tbGesamtBrutto";
			this.tbGesamtBrutto.Size = new System.Drawing.Size(176, 21);
			this.tbGesamtBrutto.TabIndex = 2;
			this.tbGesamtBrutto.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 131072});
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 26);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(35, 21);
			this.label26.TabIndex = 5;
			this.label26.Text = "Netto";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbAuswertung
			// 
			this.gbAuswertung.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this.ucPeriode,
																					   this.laAuswVon});
			this.gbAuswertung.Location = new System.Drawing.Point(0, 0);
			this.gbAuswertung.Name = "gbAuswertung";
			this.gbAuswertung.Dock = DockStyle.Top;
			this.gbAuswertung.Size = new System.Drawing.Size(544, 64);
			this.gbAuswertung.TabIndex = 0;
			this.gbAuswertung.TabStop = false;
			// 
			// ucPeriode
			// 
			this.ucPeriode.Auswertungsperiode = null;
			this.ucPeriode.Location = new System.Drawing.Point(128, 24);
			this.ucPeriode.Name = "ucPeriode";
			this.ucPeriode.Size = new System.Drawing.Size(216, 21);
			this.ucPeriode.TabIndex = 51;
			this.ucPeriode.AuswahlGeändert += new System.EventHandler(this.ucPeriode_AuswahlGeändert);
			// 
			// laAuswVon
			// 
			this.laAuswVon.Location = new System.Drawing.Point(8, 24);
			this.laAuswVon.Name = "laAuswVon";
			this.laAuswVon.TabIndex = 0;
			this.laAuswVon.Size = new System.Drawing.Size(118, 21);
			this.laAuswVon.Text = "Auswertungsperiode";
			this.laAuswVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Periode = null;
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(360, 598);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 46;
			// 
			// RechnungsbuchFormular
			// 
			this.ClientSize = new System.Drawing.Size(920, 683);
			this.Controls.Add(this.tcRechnungsbücher);
			this.Controls.Add(this.ucSuchPanel);
			this.Name = "RechnungsbuchFormular";
			this.Text = "Rechnungsbücher";
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.tcRechnungsbücher, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.tcRechnungsbücher.ResumeLayout(false);
			this.tabRechnungen.ResumeLayout(false);
			this.gbBeleg.ResumeLayout(false);
			this.gbBeleg.PerformLayout();
			this.gbGesamtwert.ResumeLayout(false);
			this.gbGesamtwert.PerformLayout();
			this.gbAuswertung.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
