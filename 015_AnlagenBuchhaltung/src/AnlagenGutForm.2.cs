/*
 * Edits one fixed asset held in aktAnlagengut, the record that every handler here reads and
 * writes. Selecting a row in the search panel's list loads that record and fills the controls
 * through MaskenLaden. Speichern copies every control back into the record, saves it and refreshes
 * the matching list row. Verwerfen and Löschen undo or delete the record and keep the list in
 * step, and UpdateButtons derives toolbar and panel states from whether the record is new,
 * modified and in edit mode. Validated handlers write single values at once and recompute the
 * depreciation rate or the useful life, while modal dialogs add components and acquisition-cost
 * changes as AnlageTeil entries.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using GeschäftspartnerModul;
using AnlagenBuchhaltung.Abschreibungsplan;
using AnlagenBuchhaltung.Kategorien;
using AnlagenBuchhaltung.AnlagenGüter;
using AnlagenBuchhaltung.AnlageTeile;
using AnlagenBuchhaltung.AbuEinrichtung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PersonalModul;
using WindowsControlLibrary.SpecialControls;

namespace AnlagenBuchhaltung
{
	public partial class AnlagenGutForm : FenvitoBaseForm
	{
		/// <summary>
		/// Returns false without touching the record when nothing is loaded or any control on
		/// tcFormular fails validation. Otherwise it copies all fields, saves, and updates the list
		/// row. An ApplicationException raised anywhere in the try block is shown as a notification
		/// and yields false. Other exceptions, such as the NotImplementedException for an unknown
		/// depreciation method, are not caught here and reach the caller.
		/// </summary>
		protected override bool Speichern()
		{
            if (aktAnlagengut == null)
                return false;

            if (!ValidateAllControls(this.tcFormular))
                return false;
            try
            {
                // Daten eintragen
                if (cobKategorie.GetSelectedValueDBKey().IsValidID())
                {
                    aktAnlagengut.Kategorie = new AnlagenBuchhaltung.Kategorien.Kategorie(User.Current, cobKategorie.GetSelectedValueDBKey());
                }
                else
                {
                    aktAnlagengut.Kategorie = null;
                }

                aktAnlagengut.InventarNr = tbInventarNr.Text;

                aktAnlagengut.Bezeichnung = tbBezeichnung.Text;
                aktAnlagengut.Seriennummer = tbSeriennummer.Text;
                aktAnlagengut.ArbeitsplatzID = ucArbeitsplatz.DatensatzID;
                aktAnlagengut.StandortID = bereichePicker1.BereichsID;
                aktAnlagengut.Standort = bereichePicker1.Bezeichnung;
                aktAnlagengut.Raum = cobRaum.Text;
                // The selected user type decides which of the four pickers supplies the ID and
                // display name. Any other type stores ID 0 and an empty name, so no user from an
                // earlier choice stays on the record.
                aktAnlagengut.NutzerTyp = (NutzerTyp)(cobNutzer.SelectedItem);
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
                    aktAnlagengut.Nutzer = "";
                }

                aktAnlagengut.Bemerkung = tbBemerkung.Text;
                aktAnlagengut.Einkaufspreis = tbEinkaufspreis.Value;
                aktAnlagengut.Anschaffungsnebenkosten = tbANK.Value;
                aktAnlagengut.Preisnachlass = tbPreisnachlassBetrag.Value;
                aktAnlagengut.Verkaufspreis = tbVerkaufspreis.Value;
                aktAnlagengut.Lieferant = ucLieferant.Lieferant;
                

                // A purchase date is taken here only while no completion date is set. When a
                // completion date exists, it is stored as the construction end date instead.
                if (this.DateKaufdatum.FenvitoValue != null && dateFertiggestellt.FenvitoValue == null)
                {
                    aktAnlagengut.DateKaufdatum = this.DateKaufdatum.FenvitoValue;
                }
                else if (this.dateFertiggestellt.FenvitoValue != null)
                {
                    aktAnlagengut.DateBauende = this.dateFertiggestellt.FenvitoValue;
                }
                aktAnlagengut.DateVerkaufsdatum = this.DateVerkaufsdatum.FenvitoValue;
                aktAnlagengut.DateBaubeginn = this.dateBegonnen.FenvitoValue;
                aktAnlagengut.DateBauende = this.dateFertiggestellt.FenvitoValue;
                aktAnlagengut.Nutzungsdauer = tbNutzungsd.Value;
                aktAnlagengut.Erinnerungswert = this.cbRWRedBemessung.Checked;
                aktAnlagengut.BelegNr = this.tbBelegNr.Text;

                // hole die passende Abschreibungsart nach der im Radiobuttonpanel gewählten Option
                if (raLinear.Checked)
                {
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.linear;
                }
                else if (raDegressiv.Checked)
                {
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.degressiv;
                }
                else if (raLeistung.Checked)
                {
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.nachLeistung;
                }
                else if (raKeineAbschreibung.Checked)
                {
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.keineAbschreibung;
                }
                else if (raSofortabschreibungGWG.Checked)
                {
                    AktAnlagengut.AbschreibungsMethode = AbschreibungsMethode.SofortabschreibungGWG;
                }
                else if (raGWGseit2008.Checked)
                {
                    this.AktAnlagengut.AbschreibungsMethode =
                        AbschreibungsMethode.AbschreibungGWGseit2008;
                }
                else
                {
                    // Reached only when none of the six method radio buttons is checked.
                    // NotImplementedException does not derive from ApplicationException, so the
                    // catch below lets it pass.
                    throw new NotImplementedException(
                        Sprachtools.Translate("unbekannte Abschreibungsart"));
                }

                // A non-zero switch year also locks the depreciation method panel in
                // UpdateButtons.
                aktAnlagengut.WechseljahrDegNachLin = this.tbWechselJahr.Value;

                aktAnlagengut.Restwert = this.tbErinnerungsRestwert.Value;

              

                aktAnlagengut.Gesamtleistung = this.tbGesamtleistung.Value;
                aktAnlagengut.LeistungImJahr = this.tbLeistungJahr.Value;

                aktAnlagengut.ImageData = this.foto.ImageData;

                // kalkulatorische KPA
                aktAnlagengut.Wiederbeschaffungswert = tbWBW.Value;
                aktAnlagengut.Schrottwert = tbSchrottwert.Value;
                aktAnlagengut.NutzungsdauerKalkulatorisch = this.tbNutzungsdauerKalkul.Value;

                this.AktAnlagengut.Notizen = this.tbNotizen.Text;

                

                // Pflichtfelder_prüfen runs before Save in both branches. For a new record, the
                // list row that still carries the placeholder tag 0 is retagged with the ID
                // assigned by Save, so later lookups by ID find it. The inserting flag is set
                // during this step, and while it is set AnlageGutListView_SelectedIndexChanged
                // returns at once.
                if (aktAnlagengut.IsNew)
                {
                    Pflichtfelder_prüfen();
                    // in die DB schreiben
                    aktAnlagengut.Save();
                    this.inserting = true;
                    // Tag des Listenelements setzen
                    ListViewItem lieGutItem = ucSuchPanel.AnlageGutListView.FindByTag(0);
                    if (lieGutItem != null)
                        lieGutItem.Tag = aktAnlagengut.ID;
                    this.inserting = false;

                }
                else
                {
                    Pflichtfelder_prüfen();
                    aktAnlagengut.Save();

                }

                // Runs after the save in both branches, so a newly inserted row is found by its
                // real ID.
                UpdateListView();

            }
            catch(ApplicationException ae)
            {
                FenvitoEvents.Notification(ae,Sprachtools.Translate("Achtung"));
                return false;
            }
            return true;
        }

		/// <summary>
		/// Does nothing unless the discard button is enabled and a record is loaded, so every way
		/// of calling it follows the button state. Edit mode is left before Reject. After that, a
		/// record that was never saved has only its list row removed, while an existing record is
		/// reloaded into the mask from its rejected state.
		/// </summary>
		protected override void Verwerfen()
		{
			if (!buVerwerfen.Enabled)
				return;

			if (aktAnlagengut == null)
				return;

			this.BearbeitenVerlassen(true);
			aktAnlagengut.Reject();

			if (aktAnlagengut.IsNew)
			{
				this.ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
			}
			else
			{
				this.MaskenLaden();
			}

			this.UpdateButtons();

			this.bearbeiten = false;
		}

		/// <summary>
		/// Runs only while the delete button is enabled and a record is loaded. The confirmation
		/// defaults to No (Button2). The record's Deleted flag is checked after Delete: only then
		/// are its document column and list row removed, and the mask is cleared when no row
		/// remains selected. Otherwise the user is told the asset cannot be deleted.
		/// </summary>
		protected override void Löschen()
		{
			if (!buLöschen.Enabled)
				return;
			
			if (aktAnlagengut == null)
				return;

			DialogResult result = MessageBox.Show(this, Sprachtools.Translate("Dieses Anlagegut wirklich löschen?"), 
				Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );

			if(result == DialogResult.Yes) 
			{
				aktAnlagengut.Delete();
				if (aktAnlagengut.Deleted)
				{
					docControl1.Activate(aktAnlagengut.ID, "");
					docControl1.KillColumn(aktAnlagengut.ID);
					ucSuchPanel.AnlageGutListView.DeleteItem(aktAnlagengut.ID);
					if (ucSuchPanel.AnlageGutListView.SelectedIndices.Count == 0)
					{
						LeereMaskeLaden(tcFormular);
					}
				}
				else
				{
					FenvitoEvents.Notification(Sprachtools.Translate("Dieses Anlagegut kann nicht gelöscht werden"));
				}
			}
		}

		protected override void Drucken()
		{
			// Opens the print menu directly below the print button, at its X position and at the
			// toolbar's bottom edge.
			cmDrucken.Show(toolBar, new Point(buDrucken.Rectangle.X, toolBar.Height));
		}

	

		#region update

		/// <summary>
		/// Finds the list row by the record's ID and overwrites each shown column through its
		/// column header's index. When no row carries that ID, nothing changes. The purchase date
		/// cell is written only when a date exists, so an older value in that cell stays otherwise.
		/// Prices use the "n2" format of the current culture, for example 1234.5 becomes "1.234,50"
		/// under German settings.
		/// </summary>
		private void UpdateListView()
		{
			ListViewItem lieItem = ucSuchPanel.AnlageGutListView.FindByTag(aktAnlagengut.ID);
			if (lieItem != null)
			{
                lieItem.SubItems[ucSuchPanel.chInventarNr.Index].Text = aktAnlagengut.InventarNr;
                lieItem.SubItems[ucSuchPanel.chBezeichnung.Index].Text = aktAnlagengut.Bezeichnung;
                lieItem.SubItems[ucSuchPanel.chKategorie.Index].Text = aktAnlagengut.Kategorie.KategorieName;
                lieItem.SubItems[ucSuchPanel.chLieferant.Index].Text = aktAnlagengut.Lieferant == null ? "" : aktAnlagengut.Lieferant.Firmenname;
                lieItem.SubItems[ucSuchPanel.chStandort.Index].Text = aktAnlagengut.Standort;
                lieItem.SubItems[ucSuchPanel.chNutzer.Index].Text = aktAnlagengut.Nutzer;
                lieItem.SubItems[ucSuchPanel.chNutzungsdauer.Index].Text = aktAnlagengut.Nutzungsdauer.ToString();
                if (aktAnlagengut.DateKaufdatum != null)
                {
                    lieItem.SubItems[ucSuchPanel.chKaufdatum.Index].Text = aktAnlagengut.DateKaufdatum.Date.ToShortDateString();
                }

				lieItem.SubItems[ucSuchPanel.chEinkaufspreis.Index].Text	= aktAnlagengut.Einkaufspreis.ToString("n2");			
				lieItem.SubItems[ucSuchPanel.chAnschaffungskosten.Index].Text	= aktAnlagengut.Anschaffungskosten.ToString("n2");	
			}
		}
		#endregion

		/// <summary>
		/// Hands the current record to the base form, or null when nothing is selected.
		/// </summary>
		protected override DatabaseLibrary.Base.IDatensatz Datensatz
		{
			get
			{
				return this.aktAnlagengut;
			}
		}
		


		/// <summary>
		/// The base class handles its buttons first. The asset-register dialog receives the search
		/// panel's current query, and any exception it throws is shown in an error box instead of
		/// propagating.
		/// </summary>
		protected override void  OnToolbarButtonClick(ToolBarButtonClickEventArgs e)
		{
			base.OnToolbarButtonClick (e);
			if (e.Button.Equals(this.buAnlagespiegel))
			{
				try
				{
					using(AnlagespiegeldruckDialog dialog = new AnlagespiegeldruckDialog(this.ucSuchPanel.Query))
					{
						dialog.ShowDialog( this );
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
			else if (e.Button.Equals(this.buBerichte))
			{
				cmBerichte.Show(toolBar, new Point(buBerichte.Rectangle.X, toolBar.Height));
			}
		}

		/// <summary>
		/// After the depreciation rate is edited, the useful life is derived from it.
		/// </summary>
		private void tbAfaSatz_Validated(object sender, System.EventArgs e)
		{
			if(aktAnlagengut != null)
			{
				Nutzungsdauer_Berechnen();
			}
		}

        /// <summary>
        /// Only in edit mode is the useful life written into the record, followed by recomputing
        /// the rate from it.
        /// </summary>
        private void tbNutzungsd_Validated(object sender, System.EventArgs e)
        {
            if (this.aktAnlagengut != null && editiermodus)
            {
                aktAnlagengut.Nutzungsdauer = tbNutzungsd.Value;
                AfaSatz_Bestimmen();
            }
        }

        /// <summary>
        /// Unlike the useful-life handler, this one writes the total output and recomputes the rate
        /// without checking edit mode.
        /// </summary>
        private void tbGesamtleistung_Validated(object sender, System.EventArgs e)
        {
            if (this.aktAnlagengut != null)
            {
                aktAnlagengut.Gesamtleistung = this.tbGesamtleistung.Value;
                AfaSatz_Bestimmen();
            }
        }

		/// <summary>
		/// The purchase date goes into the record and also becomes the depreciation start date. A
		/// set purchase date hides the construction start and completion fields, and clearing it
		/// shows them again. The rate is recomputed only when a non-zero useful life is entered.
		/// </summary>
		private void DateKaufdatum_Validated(object sender, System.EventArgs e)
		{
			if (aktAnlagengut == null)
				return;

			aktAnlagengut.DateKaufdatum = this.DateKaufdatum.FenvitoValue;
			this.dateAbschrDatum.FenvitoValue = DateKaufdatum.FenvitoValue;
			if (this.DateKaufdatum.FenvitoValue != null)
			{
				this.laBegonnen.Visible = false;
				this.dateBegonnen.Visible = false;
				this.laFertiggestellt.Visible = false;
				this.dateFertiggestellt.Visible = false;
				if (tbNutzungsd.Value != 0)
				{
					this.AfaSatz_Bestimmen();
				}
			}
			else
			{
				this.laBegonnen.Visible = true;
				this.dateBegonnen.Visible = true;
				this.laFertiggestellt.Visible = true;
				this.dateFertiggestellt.Visible = true;
			}
		}

		/// <summary>
		/// A completion date clears the purchase date in the record and becomes the depreciation
		/// start date, so the record holds only one of the two.
		/// </summary>
		private void dateFertiggestellt_Validated(object sender, System.EventArgs e)
		{
			if (aktAnlagengut == null)
				return;

			aktAnlagengut.DateKaufdatum = null;
			aktAnlagengut.DateBauende = this.dateFertiggestellt.FenvitoValue;
			this.dateAbschrDatum.FenvitoValue = dateFertiggestellt.FenvitoValue;
		}
		#region Nutzer
		/// <summary>
		/// Shows exactly the picker that matches the selected user type and hides the other three.
		/// Any other type hides all four, which matches the mapping Speichern uses to read the user
		/// ID.
		/// </summary>
		private void cobNutzer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Geschäftspartner)
			{
				ucGeschäftspartner.Visible = true;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Benutzer)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = true;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Personal)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = true;
				ucLeiharbeiter.Visible = false;
			}
			else if ((NutzerTyp)cobNutzer.SelectedItem == NutzerTyp.Fremdpersonal)
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = true;
			}
			else
			{
				ucGeschäftspartner.Visible = false;
				ucBenutzer.Visible = false;
				ucPersonal.Visible = false;
				ucLeiharbeiter.Visible = false;
			}
		}
		#endregion
		#region Kategorie

		/// <summary>
		/// Ignored without a loaded record or a valid category key. The chosen category sets the
		/// depreciation and asset accounts. For a new record, the inventory number is replaced only
		/// when it is empty or still equals the number generated for the previous category, so a
		/// number typed by hand is kept. The category is assigned last because that comparison
		/// needs the old one.
		/// </summary>
		private void cobKategorie_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (aktAnlagengut == null)
				return;

			if (!cobKategorie.GetSelectedValueDBKey().IsValidID())
				return;

			AnlagenBuchhaltung.Kategorien.Kategorie katInCob = new AnlagenBuchhaltung.Kategorien.Kategorie(User.Current, cobKategorie.GetSelectedValueDBKey());
			ucAbschreibungskonto.DatensatzID	= katInCob.AbschreibKontoID;
			ucAnlagenkonto.DatensatzID			= katInCob.AnlagenkontoID;

			if (aktAnlagengut.IsNew)
			{
				if (tbInventarNr.Text == "" || (aktAnlagengut.Kategorie != null && tbInventarNr.Text == aktAnlagengut.InventarNr_Bestimmen(aktAnlagengut.Kategorie)))
					tbInventarNr.Text = aktAnlagengut.InventarNr_Bestimmen(katInCob);
			}
			aktAnlagengut.Kategorie = katInCob;
		}

		#endregion

        /// <summary>
        /// Save and discard are enabled only for new or modified records, and delete and copy only
        /// for saved ones. The method panel is editable only in edit mode while no switch year is
        /// set. The output panel is shown only for output-based depreciation, and the rate panel is
        /// hidden for output-based and no depreciation.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (aktAnlagengut != null)
            {
                buBearbeiten.Enabled = !editiermodus;
                buKopieren.Enabled = !aktAnlagengut.IsNew;

                buSpeichern.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
                buVerwerfen.Enabled = aktAnlagengut.IsNew || aktAnlagengut.Modified;
                buLöschen.Enabled = !aktAnlagengut.IsNew;
                
                SetEditable(this.paAbschreibungsmethode, editiermodus && aktAnlagengut.WechseljahrDegNachLin == 0);
            }
            else
            {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buKopieren.Enabled = false;
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
            }
            miAbschreibungsplanJ.Enabled = (AktAnlagengut == null  ?  false  :  true);
            miAbschreibungsplanM.Enabled = (AktAnlagengut == null  ?  false  :  true);
            
            paLeistung.Visible = raLeistung.Checked;
            paAfaSätze.Visible = (!raLeistung.Checked && !raKeineAbschreibung.Checked);

            // Useful life is locked outside edit mode and for both low-value-asset methods. The
            // immediate write-off option is locked when the computed acquisition costs exceed
            // BetragGwG. For example, with a BetragGwG of 800 and costs of 950 it stays locked
            // even in edit mode.
            tbNutzungsd.Protected = !editiermodus || raSofortabschreibungGWG.Checked 
                || raGWGseit2008.Checked;            
            raSofortabschreibungGWG.Protected = !editiermodus || this.AktAnlagengut.AnschaffungskostenBerechnen() >
                AbuParameter.GetAbuParameter().BetragGwG;
        }

        /// <summary>
        /// Returns at once while Speichern retags a new row. The selection is acted on only when
        /// Speicherabfrage returns true, and the buttons are refreshed in every case that passes
        /// the inserting check. With a row selected, edit mode is left unless pageflag is set, and
        /// the record is loaded anew from the integer ID in the row's tag.
        /// </summary>
        public void AnlageGutListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.inserting)
                return;

            if (Speicherabfrage())
            {
                if (ucSuchPanel.AnlageGutListView.SelectedItems.Count > 0)
                {
                    if (!pageflag)
                    {
                        Editiermodus(false);
                        this.geladen = false;
                    }

                    // The selection is checked again after leaving edit mode, before the first
                    // selected row's tag is read.
                    if (ucSuchPanel.AnlageGutListView.SelectedItems.Count == 0)
                        return;
                    int id = (int)ucSuchPanel.AnlageGutListView.SelectedItems[0].Tag;

                    aktAnlagengut = new Anlagengut(id);
                    this.MaskenLaden();
                }
                else
                {
                    // With no row selected, edit mode is left and the record is dropped. The mask,
                    // the depreciation plan and the chart are then cleared so no values from the
                    // old asset remain.
                    this.BearbeitenVerlassen(true);

                    aktAnlagengut = null;

                    this.LeereMaskeLaden(tcFormular);
                    // Abschreibungsplan und Grafik zurücksetzen
                    ucAbschreibungsplan.Reset();
                    grafikAbschreibung.Init(null);
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Activating a row, for example by double-click, starts editing it.
        /// </summary>
        private void AnlageGutListView_ItemActivate(object sender, System.EventArgs e)
        {
            Bearbeiten();
        }
        #region Bestandteile/Ergänzung

        /// <summary>
        /// Acts only when Speicherabfrage returns true. A row for the new component is inserted
        /// before the dialog opens. On OK the component joins the record's collection, the list is
        /// rebuilt and the acquisition costs are recalculated. On cancel only that row is removed
        /// again.
        /// </summary>
        private void lvBestandteile_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (Speicherabfrage())
            {
                AnlageTeil bestTeil = new AnlageTeil(aktAnlagengut);
                lvBestandteile.InsertNewItem(bestTeil);
                using (BestandTeileForm bestTeilForm = new BestandTeileForm(bestTeil))
                {
                    if (bestTeilForm.ShowDialog() == DialogResult.OK)
                    {
                        AktAnlagengut.Bestandteile.Add(bestTeil);
                        Update_lvAnlageTeile();
                        tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
                    }
                    else
                        lvBestandteile.DeleteItem(bestTeil);
                }
            }
        }

        /// <summary>
        /// Needs a selected row whose tag holds the component. The component is deleted first, and
        /// only on success are its row and collection entry removed and the costs recalculated. An
        /// ApplicationException is shown and leaves the list and the collection unchanged.
        /// </summary>
        private void lvBestandteile_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (lvBestandteile.SelectedItems.Count == 0)
                return;
            if (lvBestandteile.SelectedItems[0].Tag == null)
                return;
            DialogResult result = MessageBox.Show(
                Sprachtools.Translate("Möchten Sie dieses Bestandteil wirklich aus dem Anlagegut löschen?"),
                Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo);

            if (result == DialogResult.Yes)
            {
                AnlageTeil iTeil = lvBestandteile.SelectedItems[0].Tag as AnlageTeil;
                try
                {
                    iTeil.Delete();
                    lvBestandteile.DeleteItem(iTeil);
                    AktAnlagengut.Bestandteile.Remove(iTeil);
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen();
                }
                catch (ApplicationException ae)
                {
                    FenvitoEvents.Notification(ae, Sprachtools.Translate("Fehler beim Löschen"));
                }
            }
        }

        /// <summary>
        /// Rebuilds the component list from the record's collection. Each row is tagged with its
        /// AnlageTeil so the delete handler can get the component back. Empty dates appear as empty
        /// cells.
        /// </summary>
        public void Update_lvAnlageTeile()
        {
            // bisher vorhandene Items löschen
            this.lvBestandteile.Items.Clear();
            ListViewItem lieGutItem;
            foreach (AnlageTeil bTItem in AktAnlagengut.Bestandteile)
            {
                lieGutItem = new ListViewItem(new string[lvBestandteile.Columns.Count]);
                lieGutItem.Tag = bTItem;
                lieGutItem.SubItems[chBezeichnung2.Index].Text = bTItem.Bezeichnung;
                lieGutItem.SubItems[chKaufdatum2.Index].Text =  bTItem.DateKaufdatum ==  null  ?  ""  :  bTItem.DateKaufdatum.Date.ToShortDateString();
                lieGutItem.SubItems[chVerkaufsdatum2.Index].Text =   bTItem.DateVerkaufsdatum ==  null  ?  ""  :  bTItem.DateVerkaufsdatum.Date.ToShortDateString();
                lieGutItem.SubItems[chEinkaufspreis2.Index].Text = bTItem.Einkaufspreis.ToString();
                lieGutItem.SubItems[chVerkaufspreis2.Index].Text = bTItem.Verkaufspreis.ToString();
                lieGutItem.SubItems[chHersteller2.Index].Text = bTItem.Lieferant == null ? "" : bTItem.Lieferant.Firmenname;
                lvBestandteile.Items.Add(lieGutItem);
            }
            // sortReverse muss hier dauerhaft gesetzt bleiben, sonst sortieren
            // nachfolgende SortBy wieder in der anderen Richtung.
            lvBestandteile.SortBy(2, true);
            // Re-sorts the change list on its first column in the same way.
            lvAKVeränderungen.SortBy(0, true);
        }

        /// <summary>
        /// Rebuilds the list of acquisition-cost changes from the record's Veränderungen
        /// collection, one row per AnlageTeil tagged with that entry.
        /// </summary>
        public void Update_lvAKVeränderungen()
        {
            // bisher vorhandene Items löschen
            lvAKVeränderungen.Empty();
            Abschreibungsplan.AbschreibungsplanListe p = 
                new AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanListe(this.AktAnlagengut, 
                    AnlagenBuchhaltung.Abschreibungsplan.PeriodenTyp.Jährlich);
            this.ShowNotifications();
            ListViewItem lieGutItem;
            foreach (AnlageTeil bTItem in AktAnlagengut.Veränderungen)
            {
                lieGutItem = new ListViewItem(new string[lvAKVeränderungen.Columns.Count]);
                lieGutItem.Tag = bTItem;
                lieGutItem.SubItems[chDatum.Index].Text = bTItem.DateKaufdatum ==  null  ?  ""  :  bTItem.DateKaufdatum.Date.ToShortDateString();
                lieGutItem.SubItems[chBezeichnNAK.Index].Text = bTItem.Bezeichnung;
                // A change whose kind has ID 0 is shown as an addition (Zugang).
                if (bTItem.AkVeränderung.ID != 0)
                    lieGutItem.SubItems[chArtAkVeraenderung.Index].Text = bTItem.AkVeränderung.Bezeichnung;
                else
                    lieGutItem.SubItems[chArtAkVeraenderung.Index].Text = AkVeränderung.Zugang.Bezeichnung;
                lieGutItem.SubItems[chEinkaufspreisHK.Index].Text = bTItem.Einkaufspreis.ToString();
                lieGutItem.SubItems[chBelegNr.Index].Text = bTItem.BelegNr;

                lvAKVeränderungen.Items.Add(lieGutItem);
            }
        }

        /// <summary>
        /// Changes can be added only to a saved asset; for a new one the user is asked to save
        /// first. A row is inserted before the dialog opens and removed again on cancel. On OK the
        /// shown acquisition costs become AnschaffungskostenBerechnen plus AHKÄnderungBerechnen.
        /// The component list is rebuilt afterwards whatever the dialog result.
        /// </summary>
        private void lvAKVeränderungen_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            if (aktAnlagengut.IsNew)
            {
                FenvitoEvents.Notification(Sprachtools.Translate(
                    "Bitte speichern Sie zuerst das Anlagegut."));
                return;
            }
            AnlageTeil akVaItem = new AnlageTeil(aktAnlagengut);
            lvAKVeränderungen.InsertNewItem(akVaItem);
            using (AkVeränderungenForm akVaForm = new AkVeränderungenForm(akVaItem))
            {
                if (akVaForm.ShowDialog() == DialogResult.OK)
                {
                    AktAnlagengut.Veränderungen.Add(akVaItem);
                    Update_lvAKVeränderungen();
                    tbAK.Value = aktAnlagengut.AnschaffungskostenBerechnen() + this.AHKÄnderungBerechnen();
                }
                else
                    lvAKVeränderungen.DeleteItem(akVaItem);
            }
            this.Update_lvAnlageTeile();
        }
        #endregion
	}
}
