/*
 * Moves one fixed-asset record between the form's controls and the shared aktAnlagengut object,
 * saves it, and keeps the search list, sub-lists and toolbar in step with it. Speichern copies
 * every control into the object, saves it, patches the matching search-list row through
 * UpdateListView and reloads the depreciation tab if it is showing. The Tab…Laden methods do the
 * reverse, one tab at a time. Picking a row in the search list builds a fresh Anlagengut from the
 * row's tag ID; aktAnlagengut is null whenever no asset is chosen. The inserting flag keeps the
 * selection handler idle while a new row's placeholder tag is replaced, and UpdateButtons derives
 * the toolbar state from aktAnlagengut and editiermodus after such changes.
 */
using System;
using System.Diagnostics;


using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

using DatabaseLibrary.Base;

using FiBuModul;


using WaWi.Geschäftspartner;

using AnlagenBuchhaltung;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AbuEinrichtung;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.AbZuschreibungen;
using AnlagenBuchhaltung.Kategorien;

namespace AnlagenBuchhaltung.AnlagenGüter
{
    /// <summary>
    /// Zusammenfassung für Anlagengut.
    /// </summary>
    public partial class AnlagenGutForm : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		/// <summary>
		/// Datensatz wird in der Datanbank gespeichert
		/// </summary>
		/// <returns>True, wenn erfolgreich.</returns>
        protected override bool Speichern()
		{
            // With no asset loaded there is nothing to write, so the save reports failure without
            // touching the database.
            if (aktAnlagengut == null)
				return false;

            // Validation runs over every control on the tab control before any value is copied, so
            // invalid input leaves the object unchanged.
            if (!ValidateAllControls(tcFormular))
                return false;

            // Only ApplicationException is caught below; any other exception, such as the
            // NotImplementedException for an unknown depreciation method, leaves this method.
            try
			{
				// A category is built only from a valid selected key; otherwise the asset's
				// category is cleared.
				if (cobKategorie.GetSelectedValueDBKey().IsValidID())
					aktAnlagengut.Kategorie = new AnlagenBuchhaltung.Kategorien.Kategorie(User.Current, cobKategorie.GetSelectedValueDBKey());
				else
					aktAnlagengut.Kategorie = null;
				aktAnlagengut.InventarNr = tbInventarNr.Text;
				aktAnlagengut.Bezeichnung = tbBezeichnung.Text;
                aktAnlagengut.Seriennummer = tbSeriennummer.Text;
                aktAnlagengut.ArbeitsplatzID = ucArbeitsplatz.DatensatzID;
                aktAnlagengut.StandortID = bereichePicker1.BereichsID;
                aktAnlagengut.Standort = bereichePicker1.Bezeichnung;
                aktAnlagengut.Raum = cobRaum.Text;

                // The user type picks which picker control supplies NutzerID and the display name;
                // any type not handled below stores ID 0 and an empty name.
                aktAnlagengut.NutzerTyp = (NutzerTyp)cobNutzer.SelectedItem;
                if (aktAnlagengut.NutzerTyp == NutzerTyp.Geschäftspartner)
                {
                    aktAnlagengut.NutzerID = ucGeschäftspartner.DatensatzID;
                    aktAnlagengut.Nutzer = ucGeschäftspartner.Bezeichnung;
                }
                else if (aktAnlagengut.NutzerTyp == NutzerTyp.Benutzer)
                {
                    aktAnlagengut.NutzerID = ucBenutzer.UserID;
                    aktAnlagengut.Nutzer = ucBenutzer.Bezeichnung;
                }
                else if (aktAnlagengut.NutzerTyp == NutzerTyp.Personal)
                {
                    aktAnlagengut.NutzerID = ucPersonal.PersID;
                    aktAnlagengut.Nutzer = ucPersonal.Bezeichnung;
                }
                else if (aktAnlagengut.NutzerTyp == NutzerTyp.Fremdpersonal)
                {
                    aktAnlagengut.NutzerID = ucLeiharbeiter.LeihArbID;
                    aktAnlagengut.Nutzer = ucLeiharbeiter.Bezeichnung;
                }
                else
                {
                    aktAnlagengut.NutzerID = 0;
                    aktAnlagengut.Nutzer = string.Empty;
                }
				aktAnlagengut.Bemerkung = tbBemerkung.Text;
                aktAnlagengut.Einkaufspreis = tbEinkaufspreis.Value;
                aktAnlagengut.Anschaffungsnebenkosten = tbANK.Value;
                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                aktAnlagengut.Verkaufspreis = tbVerkaufspreis.Value;
				aktAnlagengut.Lieferant = ucLieferant.Lieferant;
				// The purchase date is taken only while no completion date is entered; with a
				// completion date set, the construction end is stored instead.
				if (DateKaufdatum.ZephirValue != null && dateFertiggestellt.ZephirValue == null)
                    aktAnlagengut.DateKaufdatum = DateKaufdatum.ZephirValue;
				else if (dateFertiggestellt.ZephirValue != null)
					aktAnlagengut.DateBauende = dateFertiggestellt.ZephirValue;

                // Sale, construction start and construction end dates are then copied directly
                // from their controls.
                aktAnlagengut.DateVerkaufsdatum = DateVerkaufsdatum.ZephirValue;
                aktAnlagengut.DateBaubeginn = dateBegonnen.ZephirValue;
				aktAnlagengut.DateBauende = dateFertiggestellt.ZephirValue;
                aktAnlagengut.Nutzungsdauer = tbNutzungsd.Value;
                aktAnlagengut.Erinnerungswert = cbRWRedBemessung.Checked;
                aktAnlagengut.BelegNr = tbBelegNr.Text;
                // Exactly one depreciation radio button is expected to be checked; if none is,
                // saving stops with NotImplementedException.
                if (raLinear.Checked)
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
                else if (raDegressiv.Checked)
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.degressiv;
                else if (raLeistung.Checked)
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.nachLeistung;
                else if (raKeineAbschreibung.Checked)
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.keineAbschreibung;
                else if (raSofortabschreibungGWG.Checked)
                    aktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.SofortabschreibungGWG;
                else if (raGWGseit2008.Checked)
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.AbschreibungGWGseit2008;
                else
                    throw new NotImplementedException(Sprachtools.Translate("unbekannte Abschreibungsart"));
                aktAnlagengut.WechseljahrDegNachLin = tbWechselJahr.Value;
                aktAnlagengut.Restwert = tbErinnerungsRestwert.Value;
                aktAnlagengut.Gesamtleistung = tbGesamtleistung.Value;
				aktAnlagengut.LeistungImJahr = tbLeistungJahr.Value;
                aktAnlagengut.ImageData = foto.ImageData;
				aktAnlagengut.Wiederbeschaffungswert = tbWBW.Value;
                aktAnlagengut.Schrottwert = tbSchrottwert.Value;
				aktAnlagengut.NutzungsdauerKalkulatorisch = tbNutzungsdauerKalkul.Value;
				AktAnlagengut.Notizen = tbNotizen.Text;
				// Mandatory fields are checked before Save in both branches.
				if (aktAnlagengut.IsNew) 
				{
                    this.Pflichtfelder_prüfen();
					aktAnlagengut.Save();
					// A new asset's search-list row was added with tag 0. After Save the row gets
					// the real ID, and the selection handler is kept idle while the tag changes.
					inserting = true;
					System.Windows.Forms.ListViewItem lvItem = ucSuchPanel.AnlageGutListView.FindByTag(0);
					if (lvItem != null)
						lvItem.Tag = aktAnlagengut.ID;
					inserting = false;
				}
				else 
				{
                    this.Pflichtfelder_prüfen();
					aktAnlagengut.Save();
				}
				// The search-list row is refreshed by the asset's ID, which exists only after
				// Save, so this follows the save.
				UpdateListView();
				// The plan shown is computed again from the saved asset (its values come into it only now).
				if (tcFormular.SelectedTab == tabAbschreibung)
					TabAbschreibungLaden();
			}
			catch (ApplicationException aex)
			{
				// The ApplicationException message is shown to the user and false tells the caller
				// the record was not saved.
				ZephirEvents.Notification(aex, Sprachtools.S_Achtung);
				return false;
            }

			return true;
        }

		/// <summary>
		/// The depreciation end date is remembered first because loading the plan can change it on
		/// the asset.
		/// </summary>
		private void TabAbschreibungLaden()
		{
            DateTime exEndeAbschreibung = aktAnlagengut.EndeAbschreibung;

            // The plan control computes the schedule from the current asset; the chart is redrawn
            // only when the graphic view is selected.
            ucAbschreibungsplan.Laden(AktAnlagengut);
            if (raGrafisch.Checked)
            {
                AfAGrafikAktualisieren();
            }

            // If loading the plan moved the depreciation end, the record is flagged as changed so
            // the new value gets saved.
            if (aktAnlagengut.EndeAbschreibung != exEndeAbschreibung)
            {
                DatensatzWurdeVerändert();
            }

            this.ShowNotifications();
		}
		
		/// <summary>
		/// Fills the general tab from the asset; an asset without a category clears the category
		/// box to no selection.
		/// </summary>
		private void TabAllgemeinLaden()
		{
			tbBezeichnung.Text = aktAnlagengut.Bezeichnung;
			tbInventarNr.Text = aktAnlagengut.InventarNr;
			if (aktAnlagengut.Kategorie != null)
				cobKategorie.SetSelectedValueDBKey(aktAnlagengut.Kategorie.ID);
			else
				cobKategorie.SelectedIndex = -1;

            tbBemerkung.Text = aktAnlagengut.Bemerkung;
			foto.ImageData = aktAnlagengut.ImageData;
            bereichePicker1.BereichsID = aktAnlagengut.StandortID;
            ucArbeitsplatz.DatensatzID = aktAnlagengut.ArbeitsplatzID;

			cobRaum.Text = aktAnlagengut.Raum;
            // The user type is selected first, and then only the picker matching that type
            // receives NutzerID; the other pickers keep their current values.
            cobNutzer.SelectedItem = aktAnlagengut.NutzerTyp;
            tbSeriennummer.Text = aktAnlagengut.Seriennummer;
            
            if (aktAnlagengut.NutzerTyp == NutzerTyp.Geschäftspartner)
            {
                ucGeschäftspartner.DatensatzID = aktAnlagengut.NutzerID;                
            }
            else if (aktAnlagengut.NutzerTyp == NutzerTyp.Benutzer)
            {
                ucBenutzer.UserID = aktAnlagengut.NutzerID;
            }
            else if (aktAnlagengut.NutzerTyp == NutzerTyp.Personal)
            {
                ucPersonal.PersID = aktAnlagengut.NutzerID;
            }
            else if (aktAnlagengut.NutzerTyp == NutzerTyp.Fremdpersonal)
            {
                ucLeiharbeiter.LeihArbID = aktAnlagengut.NutzerID;
            }
        }

        /// <summary>
        /// Documents are attached by the asset's ID, so they are activated only for an asset that
        /// has already been saved.
        /// </summary>
        private void TabDokumenteLaden()
        {
            if (!aktAnlagengut.IsNew)
            {
                this.docControl1.Activate(aktAnlagengut.ID, aktAnlagengut.ID.ToString());
                ucSuchPanel.ActiveListView.Focus();
            }
            tbNotizen.Text = AktAnlagengut.Notizen;
            ucSuchPanel.ActiveListView.Focus();
        }

		/// <summary>
		/// Fills the purchase and depreciation tab from the asset.
		/// </summary>
		private void TabFakturaLaden()
		{
            tbEinkaufspreis.Value = aktAnlagengut.Einkaufspreis;
            tbVerkaufspreis.Value = aktAnlagengut.Verkaufspreis;
			ucLieferant.Lieferant = aktAnlagengut.Lieferant;
			tbBelegNr.Text = aktAnlagengut.BelegNr;
            // A purchase date means a bought asset, so the construction start and end fields are
            // hidden; without one they are shown for a self-built asset.
            if (aktAnlagengut.DateKaufdatum != null)
            {
                laBegonnen.Visible = false;
                dateBegonnen.Visible = false;
                laFertiggestellt.Visible = false;
                dateFertiggestellt.Visible = false;
                DateKaufdatum.ZephirValue = aktAnlagengut.DateKaufdatum;
            }
            else
            {
                laBegonnen.Visible = true;
                dateBegonnen.Visible = true;
                laFertiggestellt.Visible = true;
                dateFertiggestellt.Visible = true;                
				// A construction date whose date part is 1 January of year 1 is shown as empty
				// instead of as that date.
				dateBegonnen.ZephirValue = aktAnlagengut.DateBaubeginn != null && aktAnlagengut.DateBaubeginn.Date == new DateTime(1, 1, 1) ? null : aktAnlagengut.DateBaubeginn;
                dateFertiggestellt.ZephirValue = aktAnlagengut.DateBauende != null && aktAnlagengut.DateBauende.Date == new DateTime(1, 1, 1) ? null : aktAnlagengut.DateBauende;
            }
            DateVerkaufsdatum.ZephirValue = aktAnlagengut.DateVerkaufsdatum;
            tbANK.Value = aktAnlagengut.Anschaffungsnebenkosten;
            tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;
            tbPreisnachlassBetrag.Value = aktAnlagengut.Preisnachlass;
            tbLeistungJahr.Value = aktAnlagengut.LeistungImJahr;
            tbGesamtleistung.Value = aktAnlagengut.Gesamtleistung;
            tbErinnerungsRestwert.Value = aktAnlagengut.Restwert;
            tbNutzungsd.Value = aktAnlagengut.Nutzungsdauer;

			// The displayed acquisition cost is the asset's computed cost plus the sum of recorded
			// cost changes; for example, 1,000 computed plus 200 of changes shows 1,200.
			tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + AHKÄnderungBerechnen();

            if (aktAnlagengut.DateKaufdatum != null && aktAnlagengut.DateBauende == null)
                this.DateKaufdatum.ZephirValue =  aktAnlagengut.DateKaufdatum;

            this.dateAbschrDatum.ZephirValue = aktAnlagengut.BeginnAbschreibung;

            // The radio button for the stored method is checked; a method not listed here leaves
            // the radio buttons as they were.
            AbschreibungsMethode am = aktAnlagengut.AbschreibungsMethode;
            if (am == AbschreibungsMethode.linear)
                raLinear.Checked = true;
            else if (am == AbschreibungsMethode.degressiv)
                raDegressiv.Checked = true;
            else if (am == AbschreibungsMethode.nachLeistung)
                raLeistung.Checked = true;
            else if (am == AbschreibungsMethode.keineAbschreibung) 
                raKeineAbschreibung.Checked = true;
            else if (am == AbschreibungsMethode.SofortabschreibungGWG) 
                raSofortabschreibungGWG.Checked = true;
            else if (am == AbschreibungsMethode.AbschreibungGWGseit2008) 
                raGWGseit2008.Checked = true;
			// The rate is determined after the method radio is set and before the
			// degressive-to-linear switch year is filled.
			this.AfaSatz_Bestimmen();
            this.tbWechselJahr.Value = aktAnlagengut.WechseljahrDegNachLin;
		}
		
		/// <summary>
		/// Fills the imputed-costing tab with the replacement value, scrap value and imputed useful
		/// life.
		/// </summary>
		private void TabKalkulatorischLaden()
		{
			this.tbWBW.Value = aktAnlagengut.Wiederbeschaffungswert;
            this.tbSchrottwert.Value = aktAnlagengut.Schrottwert;
			this.tbNutzungsdauerKalkul.Value = aktAnlagengut.NutzungsdauerKalkulatorisch;
		}

        /// <summary>
        /// Rebuilds the write-up and write-down list from the asset's entries. A sale entry also
        /// fills the sale date and sale price controls.
        /// </summary>
        public void Update_lvAbZuschreibungen()
        {
            lvAbZuschreibung.Empty();
            AbschreibungsplanListe p = new AbschreibungsplanListe(this.AktAnlagengut, PeriodenTyp.Jährlich);

			this.supressNotifyWin = false;
            this.ShowNotifications();
            bool VerkaufsDatenVorhanden = false;

            foreach (AbZuschreibung abzu in this.AktAnlagengut.AbZuschreibungen)
            {
                // Each row is created with one empty cell per column so cells can be addressed by
                // the column header's index.
                System.Windows.Forms.ListViewItem DZeile = new System.Windows.Forms.ListViewItem(new string[this.lvAbZuschreibung.Columns.Count]);
                DZeile.Tag = abzu;
                DZeile.SubItems[this.chDatumAbZu.Index].Text = abzu.dateAbZuschr != null ? abzu.dateAbZuschr.Date.ToShortDateString() : string.Empty;
                DZeile.SubItems[this.chArtAbZu.Index].Text = abzu.AbZuschrArt.Bezeichnung;
                DZeile.SubItems[this.chBetragAbZu.Index].Text = abzu.AbZuschrBetrag.ToString("N2");
                DZeile.SubItems[this.chGrund.Index].Text = abzu.AbZuschrGrund;

                this.lvAbZuschreibung.Items.Add(DZeile);
                // With several sale entries, the last one in the asset's list sets the sale date
                // and price.
                if (abzu.AbZuschrArt == AbZuschreibungsArt.Verkauf)
                {
                    DateVerkaufsdatum.ZephirValue = abzu.dateAbZuschr.Date;
                    tbVerkaufspreis.Value = abzu.AbZuschrBetrag;
                    VerkaufsDatenVorhanden = true;
                }
            }

            // A stored sale date with no matching sale entry is cleared on both the controls and
            // the asset, along with the sale price.
            if (!VerkaufsDatenVorhanden && this.aktAnlagengut.DateVerkaufsdatum != null)
            {
                this.DateVerkaufsdatum.ZephirValue = null;
                this.tbVerkaufspreis.Value = 0.00M;
                this.aktAnlagengut.DateVerkaufsdatum = null;
                this.aktAnlagengut.Verkaufspreis = 0.00M;
            }

            this.lvAbZuschreibung.SortBy(0, true);

            return;
        }

        /// <summary>
        /// Rebuilds the list of acquisition-cost changes from the asset's Veränderungen, one row
        /// per part with its entry in the Tag.
        /// </summary>
        public void Update_lvAKVeränderungen()
        {
            lvAKVeränderungen.Empty();
            AbschreibungsplanListe p = new AbschreibungsplanListe(this.AktAnlagengut, PeriodenTyp.Jährlich);
			this.ShowNotifications();
            
			foreach (AnlageTeil ak in this.AktAnlagengut.Veränderungen)
            {
                System.Windows.Forms.ListViewItem DZeile = new System.Windows.Forms.ListViewItem(new string[this.lvAKVeränderungen.Columns.Count]);
                DZeile.Tag = ak;
                DZeile.SubItems[this.chDatum.Index].Text = ak.DateKaufdatum != null ? ak.DateKaufdatum.Date.ToShortDateString() : string.Empty;
                DZeile.SubItems[this.chBezeichnNAK.Index].Text = ak.Bezeichnung;
                // A change kind with ID 0 is shown with the label of the Zugang kind.
                if (ak.AkVeränderung.ID != 0)
                    DZeile.SubItems[this.chArtAkVeraenderung.Index].Text = ak.AkVeränderung.Bezeichnung;
                else
                    DZeile.SubItems[this.chArtAkVeraenderung.Index].Text = AnlagenBuchhaltung.AnlageTeile.AkVeränderung.Zugang.Bezeichnung;
                DZeile.SubItems[this.chEinkaufspreisHK.Index].Text = ak.Einkaufspreis.ToString();
                DZeile.SubItems[this.chBelegNr.Index].Text = ak.BelegNr;

                this.lvAKVeränderungen.Items.Add(DZeile);
            }

            return;
        }

        /// <summary>
        /// Rebuilds the components list, sorted by its third column; the cost-change list is
        /// re-sorted by its first column as well.
        /// </summary>
        public void Update_lvAnlageTeile()
        {
            lvBestandteile.Items.Clear();
            
			foreach (AnlageTeil at in this.AktAnlagengut.Bestandteile)
            {
                System.Windows.Forms.ListViewItem DZeile = new System.Windows.Forms.ListViewItem(new string[this.lvBestandteile.Columns.Count]);
                DZeile.Tag = at;
                DZeile.SubItems[this.chBezeichnung2.Index].Text = at.Bezeichnung;
                DZeile.SubItems[this.chKaufdatum2.Index].Text = at.DateKaufdatum != null ? at.DateKaufdatum.Date.ToShortDateString() : string.Empty;
                DZeile.SubItems[this.chVerkaufsdatum2.Index].Text = at.DateVerkaufsdatum != null ? at.DateVerkaufsdatum.Date.ToShortDateString() : string.Empty;
                DZeile.SubItems[this.chEinkaufspreis2.Index].Text = at.Einkaufspreis.ToString();
                DZeile.SubItems[this.chVerkaufspreis2.Index].Text = at.Verkaufspreis.ToString();                
                // Components without a supplier show an empty manufacturer cell.
                DZeile.SubItems[this.chHersteller2.Index].Text = at.Lieferant == null ? string.Empty : at.Lieferant.Firmenname;
                lvBestandteile.Items.Add(DZeile);
            }

            lvBestandteile.SortBy(2, true);
            lvAKVeränderungen.SortBy(0, true);
			return;
		}

		/// <summary>
		/// Buttons werden Aktualisiert.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktAnlagengut != null)
			{
				tsBearbeiten.Enabled = !editiermodus;
				tsKopieren.Enabled = !aktAnlagengut.IsNew;
				tsSpeichern.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
				tsVerwerfen.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
				tsLöschen.Enabled = !aktAnlagengut.IsNew;
                // The depreciation method panel can be edited only in edit mode and only while no
                // degressive-to-linear switch year is set.
                SetEditable(paAbschreibungsmethode, editiermodus && aktAnlagengut.WechseljahrDegNachLin == 0);
			}
			else
			{
				tsBearbeiten.Enabled = false;
				tsLöschen.Enabled = false;
				tsKopieren.Enabled = false;
				tsSpeichern.Enabled = false;
				tsVerwerfen.Enabled = false;
			}
            miAbschreibungsplanJ.Enabled = AktAnlagengut != null;
            miAbschreibungsplanM.Enabled = AktAnlagengut != null;
            // The output panel is shown only for output-based depreciation, and the rate panel is
            // hidden for that method and for no depreciation.
            paLeistung.Visible = raLeistung.Checked;
			paAfaSätze.Visible = !raLeistung.Checked && !raKeineAbschreibung.Checked;
             // The useful life is locked outside edit mode and for both low-value-asset methods.
             tbNutzungsd.Protected = !editiermodus || raSofortabschreibungGWG.Checked || raGWGseit2008.Checked;
             // Immediate low-value write-off is locked when computed acquisition cost exceeds the
             // configured low-value limit; for example, with a limit of 800, costs of 1,000 lock
             // it.
             raSofortabschreibungGWG.Protected = !editiermodus || AktAnlagengut.AnschaffungskostenBerechnen() > AbuParameter.GetAbuParameter().BetragGwG;
		}
		
		/// <summary>
		/// Updates the search-list row whose tag equals the asset's ID; if no such row exists
		/// nothing changes.
		/// </summary>
		private void UpdateListView()
		{
			System.Windows.Forms.ListViewItem lvItem = ucSuchPanel.AnlageGutListView.FindByTag(aktAnlagengut.ID);
			if (lvItem != null)
			{
				lvItem.SubItems[ucSuchPanel.chInventarNr.Index].Text = aktAnlagengut.InventarNr;
				lvItem.SubItems[ucSuchPanel.chBezeichnung.Index].Text = aktAnlagengut.Bezeichnung;
				lvItem.SubItems[ucSuchPanel.chKategorie.Index].Text = aktAnlagengut.Kategorie.KategorieName;
                lvItem.SubItems[ucSuchPanel.chSeriennummer.Index].Text = aktAnlagengut.Seriennummer;
                lvItem.SubItems[ucSuchPanel.chLieferant.Index].Text = aktAnlagengut.Lieferant == null ? string.Empty : aktAnlagengut.Lieferant.Firmenname;
                lvItem.SubItems[ucSuchPanel.chStandort.Index].Text = aktAnlagengut.Standort;
                lvItem.SubItems[ucSuchPanel.chNutzer.Index].Text = aktAnlagengut.Nutzer;
                lvItem.SubItems[ucSuchPanel.chNutzungsdauer.Index].Text = aktAnlagengut.Nutzungsdauer.ToString();
				// Without a purchase date the purchase-date cell keeps its previous text.
				if (aktAnlagengut.DateKaufdatum != null)
				    lvItem.SubItems[ucSuchPanel.chKaufdatum.Index].Text = aktAnlagengut.DateKaufdatum.Date.ToShortDateString();
				lvItem.SubItems[ucSuchPanel.chEinkaufspreis.Index].Text = aktAnlagengut.Einkaufspreis.ToString("n2");
				lvItem.SubItems[ucSuchPanel.chAnschaffungskosten.Index].Text = aktAnlagengut.Anschaffungskosten.ToString("n2");
			}
		}

		/// <summary>
		/// Does nothing when discard is disabled or no asset is loaded. Otherwise it leaves edit
		/// mode, rejects the pending changes, and then reloads or empties the mask.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!tsVerwerfen.Enabled || aktAnlagengut == null)
				return;

			BearbeitenVerlassen(true);
			aktAnlagengut.Reject();
			// A new asset has no stored row to reload, so its list entry is removed and the mask emptied, as when no
			// asset is chosen (removing the entry reports no new selection).
			if (aktAnlagengut.IsNew)
			{
				ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
				ucSuchPanel.UpdateSearchResult();
				aktAnlagengut = null;
				LeereMaskeLaden(tcFormular);
			}
			else
				MaskenLaden();
			UpdateButtons();
			bearbeiten = false;
		}

        /// <summary>
        /// Activating a row, such as by double-click or Enter, switches the form into edit mode.
        /// </summary>
        private void AnlageGutListView_ItemActivate(object sender, System.EventArgs e)
        {
            this.Bearbeiten();
        }

        /// <summary>
        /// Loads the chosen asset when the search-list selection changes, but only after the save
        /// prompt allows leaving the current one.
        /// </summary>
        public void AnlageGutListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// Set by Speichern while a new row's tag is replaced; the change must not reload the
			// form.
			if (inserting)
				return;

			if (Speicherabfrage())
			{
                if (ucSuchPanel.AnlageGutListView.SelectedItems.Count > 0)
				{
					// Unless pageflag is set, edit mode is left and the loaded state reset before
					// the next asset is read.
					if (!pageflag)
					{
						Editiermodus(false);
						geladen = false;
					}
                    // The selection is checked again after leaving edit mode before its first
                    // row's tag is read as the asset ID.
                    if (ucSuchPanel.AnlageGutListView.SelectedItems.Count == 0)
						return;

                    // The row tag holds the asset's database ID, and a new Anlagengut is read from
                    // it each time.
                    int id = (int)ucSuchPanel.AnlageGutListView.SelectedItems[0].Tag;
					aktAnlagengut = new Anlagengut(id);
					MaskenLaden();
				}
				else
				{
					// With nothing selected, the asset is dropped and the mask, plan and chart are
					// emptied.
					BearbeitenVerlassen(true);
					aktAnlagengut = null;
					LeereMaskeLaden(tcFormular);
                    ucAbschreibungsplan.Reset();
                    grafikAbschreibung.Init(null);
				}
			}
			// Runs even when the save prompt refused the change, so the buttons match the asset
			// still loaded.
			UpdateButtons();
		}

        /// <summary>
        /// Marks the record as changed only when the picked area differs from the stored location
        /// ID.
        /// </summary>
        private void bereichePicker1_AuswahlGeändert(object sender, EventArgs e)
        {
            if (this.aktAnlagengut == null) return;
            if (aktAnlagengut.StandortID != bereichePicker1.DatensatzID)
            {
                DatensatzWurdeVerändert();
            }
        }

        /// <summary>
        /// Opens the depreciation table file from the program's start folder through the shell. Any
        /// failure is reported to the user as a missing file.
        /// </summary>
        private void buAfA_Tabelle_Click(object sender, System.EventArgs e)
        {
            Process prozess;
            try 
            {
                prozess = Process.Start(System.Windows.Forms.Application.StartupPath + @"\AfA_Tabelle.pdf");
            }
            catch (Exception eDlg) 
            {
                ZephirEvents.Notification(Sprachtools.Translate("Datei wurde nicht gefunden!"));
            }
        }

        /// <summary>
        /// Applies a newly chosen category to the asset and fills the depreciation and asset
        /// accounts from that category.
        /// </summary>
        private void cobKategorie_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.aktAnlagengut == null)
                return;
            if (!cobKategorie.GetSelectedValueDBKey().IsValidID())
                return;
            Kategorien.Kategorie selectedCategory;

            selectedCategory = new Kategorien.Kategorie(User.Current, cobKategorie.GetSelectedValueDBKey());
            ucAbschreibungskonto.DatensatzID = selectedCategory.AbschreibKontoID;
            ucAnlagenkonto.DatensatzID = selectedCategory.AnlagenkontoID;

            // For a new asset the inventory number is regenerated only while it is empty or still
            // equals the number generated for the previous category, so a typed number is kept.
            if (aktAnlagengut.IsNew)
            {
                if (tbInventarNr.Text == string.Empty || (aktAnlagengut.Kategorie != null && tbInventarNr.Text == aktAnlagengut.InventarNr_Bestimmen(aktAnlagengut.Kategorie)))
                {
                    tbInventarNr.Text = aktAnlagengut.InventarNr_Bestimmen(selectedCategory);
                }
            }
            // The category is assigned last because the check above needs the previous category to
            // rebuild its generated number.
            aktAnlagengut.Kategorie = selectedCategory;
        }
    }
}
