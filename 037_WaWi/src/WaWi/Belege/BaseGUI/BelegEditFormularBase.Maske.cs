/*
 * Loads the current document (beleg) into the edit form and adapts the form to that document's
 * type, license and state. MaskenLaden copies the document's fields into the controls.
 * MaskeAnpassen sets visibility, protection and the drop-position permission, then finishes with
 * ProtectControls and UpdateButtons. Neu and NeueTextposition add positions; OnAutoLeaveEditmode
 * releases the row locks held through the shared belegController and then hands its documents to a
 * parent controller or clears it. Several methods save the editiermodus field, change it and write
 * it back before returning.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using FiBuModul.Zahlungsbedingungen;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using CallaTia;
using static WindowsControlLibrary.Belege.BelegTyp;

namespace WaWi.Belege.BaseGUI
{
    partial class BelegEditFormularBase : IBelegFormular
	{
        #region MISC

		#region protected virtual string MakeWindowTitle()
		/// <summary>
		/// Erstellt den Fenstertitel aus Belegtyp, Belegnummer und gegebenenfalls der Anzeigewährung.
		/// </summary>
		protected virtual string MakeWindowTitle(IBeleg Beleg)
		{
			// Invoices whose type key is greater than zero take the translated name of that key as
			// title; every other document uses the name of its document type.
			string s = Beleg.BelegTyp == BelegTypRechnung && (TypSchlüssel)Beleg.TypSchlüssel>0 ? Sprachtools.TranslateVar(Beleg.TypSchlüssel.ToString()) : BelegTypenEnum.GetByID(Beleg.BelegTyp).Bezeichnung;
			s += " #" + Beleg.BelegNummer;

			// The currency suffix is added only when the document currency differs from the client
			// currency. Beleg.Währung is read here without a null check, so it must be set.
			if (Beleg.Währung.ID != User.Current.Mandant.WährungID)
			{
				s += Sprachtools.Translate(" - Anzeige in ") + WährungAnzeige;
			}

			return s;
		}
		#endregion

		#region private void MaskeAnpassen()
        /// <summary>
        /// Führt die Maskenanpassung entsprechend des Zustand des aktuellen Beleges durch.
        /// </summary>
		private void MaskeAnpassen()
		{
            #region Geschützt-Eigenschaft bestimmen
            // The document number input is adjusted before any protection is decided here.
            BelegnummernEingabeAnpassen();

			// Angebotsklassen
            if ((Lizenzen.GetLicenseCount(LizenzTyp.Angebotsbewertung) == 0 || Lizenzen.GetLicenseLock((int)LizenzTyp.Angebotsbewertung)))
			{
                // Without an offer-rating license, or when that license is locked, both the order
                // probability and the offer status get Protected and ProtectedSperre.
                tbAuftragswahrscheinlichkeit.Protected = true;
				tbAuftragswahrscheinlichkeit.ProtectedSperre = true;

				cobAngebotsstatus.Protected = true;
				cobAngebotsstatus.ProtectedSperre = true;
			}
            #endregion // Geschützt-Eigenschaft bestimmen

            if (beleg.FakturawerteGeschützt)
            {
                // editiermodus is saved before Editiermodus(false) and written back afterwards, so
                // the field keeps its earlier value while the controls are locked. The two
                // print-settings groups are then made editable again according to the document's
                // own Editiermodus.
                bool mehfürMichErlaubt = editiermodus;
                Editiermodus(false); // wegen grpDruckeinstellungen
                editiermodus = mehfürMichErlaubt;

                this.SetEditable(grpDruckEinstellungen, beleg.Editiermodus);
                this.SetEditable(grpBelegdruckEinstellungen, beleg.Editiermodus);
            }
            else if (Equals(token, beleg.RowLockerToken))
            {
                // Nur die entsperren
                Editiermodus(true);
            }

            // Dropping positions is allowed only for a document that is not protected, not
            // archived and not closed.
            if (!beleg.Geschützt)
            {
                // An archived document unprotects only the archive checkbox and forbids dropping
                // positions.
                if (beleg.Archiv)
                {
                    cbArchiv.Protected = false;
                    AllowDropPos = false;
                }
                else if (beleg.Abgeschlossen)
                {
                    // For a closed document the archive and closed checkboxes are unprotected only
                    // while the form is in edit mode; dropping positions stays forbidden either
                    // way.
                    if (editiermodus)
                    {
                        cbArchiv.Protected = false;
                        cbAbgeschlossen.Protected = false;
                    }
                    AllowDropPos = false;
                }
                else
                {
                    AllowDropPos = true;
                }
            }
            else
            {
                AllowDropPos = false;
            }


			lbFällig.Text = beleg.FälligkeitsDatumBez;
			lbGeschäftspartner.Text = beleg.GeschäftspartnerBez;
			
			// The ersteraufruf flag attaches the delivery-address list handlers only once, for a
			// main document. Without it every call would add another subscription, and each delete
			// or add would run the handler several times.
			if(BelegTypen.IsHauptbeleg(beleg.BelegTyp) && ersteraufruf)
			{
				lvLieferanschriften.ItemLöschen += new ListViewEditEventHandler(lvLieferanschriften_ItemLöschen);
				lvLieferanschriften.ItemHinzufügen += new ListViewEditEventHandler(lvLieferanschriften_ItemHinzufügen);
				ersteraufruf=false;
			}
			
			// The probability group is shown only for offers, and the proforma amount group only
			// for proforma invoices.
			gbAuftragswarscheinlichkeit.Visible = (beleg.BelegTyp==BelegTypAngebot);
			gbProformaBetrag.Visible = BelegTypen.IsProformarechnung(beleg.BelegTyp);
			grpAllgemein.Text = BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;

			#region Headerdaten
            
            // Offers and inquiries hide all six status checkboxes.
            if (beleg.BelegTyp == BelegTypAngebot || beleg.BelegTyp == BelegTypAnfrage)
            {
                cbRechnungErhalten.Visible = false;
                cbWareErhalten.Visible = false;
                cbBezahlt.Visible = false;
                cbVerbucht.Visible = false;
                cbDATEVausgelagert.Visible = false;
                cbRechnungexportiert.Visible = false;
            }

			// Invoices and credit notes hide the two "received" checkboxes, and only invoices lock
			// the due date. The export checkbox is shown only with the electronic-invoice license.
			// All other types hide the payment, booking and export boxes.
			if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp) || BelegTypen.IsGutschriftbeleg(beleg.BelegTyp))
			{
                cbRechnungErhalten.Visible = false;
                cbWareErhalten.Visible = false;
				
				if (BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
                {
                    dateFällig.Protected = true;
                }
                cbRechnungexportiert.Visible = lizenzElektronischeRechnung;
            }
            else
            {
                cbBezahlt.Visible = false;
                cbVerbucht.Visible = false;
                cbDATEVausgelagert.Visible = false;
                cbRechnungexportiert.Visible = false;
            }

            // The export checkbox is unprotected here for every document type, whatever the
            // earlier protection steps did.
            cbRechnungexportiert.ProtectedSperre = false;
            cbRechnungexportiert.Protected = false;


			// The order-confirmation date and its label stay visible only for order confirmations.
			if(beleg.BelegTyp != BelegTypAuftragsbestätigung)
			{
				dateAuftragsbestätigung.Visible = false;
				label48.Visible = false;
			}
            // The second due-date field depends on the type. Offers and inquiries label it
            // "Wiedervorlage" and hide the confirmed due date, while confirmations and orders
            // label it "AB bis". For every other type it is hidden, except Garantie and Jobticket,
            // which show it as "Ablaufdatum".
            if (beleg.BelegTyp == BelegTypAngebot || beleg.BelegTyp == BelegTypAnfrage)
            {
                laFällig2.Text = Sprachtools.Translate("Wiedervorlage");
                labestFällig.Visible = false;
                datebestFällig.Visible = false;
            }
            else if (beleg.BelegTyp == BelegTypAuftragsbestätigung || beleg.BelegTyp == BelegTypBestellung)
            {
                laFällig2.Text = Sprachtools.Translate("AB bis");
                labestFällig.Text = Sprachtools.Translate("bestätigt zum");
            }
            else
            {
                laFällig2.Visible = false;
                dateFällig2.Visible = false;

                // A supplier invoice with payment terms shows a protected cash-discount due date;
                // MaskenLaden computes its value.
                if (beleg.BelegTyp == BelegTypLieferantenrechnung && beleg.Zahlungsbedingung != null)
                {
                    datebestFällig.Visible = true;
                    datebestFällig.Protected = true;
                    labestFällig.Visible = true;
                    labestFällig.Text = Sprachtools.Translate(@"Fällig mit Skonto");
                }
                else
                {
                    datebestFällig.Visible = false;
                    labestFällig.Visible = false;
                }

                if (beleg.BelegTyp == BelegTypGarantie || beleg.BelegTyp == BelegTypJobticket)
                {
                    laFällig2.Text = Sprachtools.Translate("Ablaufdatum");
                    laFällig2.Visible = true;
                    dateFällig2.Visible = true;
                }
            }
            #endregion // Headerdaten

            #region Popup-Menü

            // For documents that are not main documents, the copy button is removed from the
            // toolbar's item collection instead of being hidden.
            if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
			{
				toolStripBase.Items.Remove(tsKopieren);
			}

            #endregion // Popup-Menü

            #region Fakturacontrols
            // Because the current Protected value is part of the condition, a second document
            // number that is already protected stays protected on later calls. Otherwise it
            // follows the edit permission.
            if (beleg.BelegTyp == BelegTypKommission || tbBelegnummer2.Protected || beleg.BelegTyp == BelegTypKommissionslieferung)
			{
				tbBelegnummer2.Protected = true;
			}
			else
			{
				tbBelegnummer2.Protected = !PermSet.Edit;
			}

			// ausgewählteAdresse is true exactly when the document is not a main document.
			bool ausgewählteAdresse = !BelegTypen.IsHauptbeleg(beleg.BelegTyp);
			// Return documents hide the billing-address controls.
			if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp) && !ausgewählteAdresse || BelegTypen.IsRetourebeleg(beleg.BelegTyp))
			{
				ucRechnungsadresse.Visible = false;
                tbRechnungAnspr.Visible = false;
                label15.Visible = false;
                tbRechnungAdresseFirmBez.Visible = false;
			}

            // The billing address is protected for documents that are not main documents and
            // whenever the invoicing values are protected.
            ucRechnungsadresse.Protected = ausgewählteAdresse || beleg.FakturawerteGeschützt;

            #endregion // Fakturacontrols

            // Protection and button state are applied last, after every visibility and protection
            // change above.
            ProtectControls();
            UpdateButtons();
		}//MaskeAnpassen
		#endregion 

        #region protected override void MaskenLaden()
        protected override void MaskenLaden()
		{
			// editiermodus stays false while the controls are filled and is written back only
			// after the position list is loaded; the steps after that run with the restored value.
			bool mehfürMichErlaubt=editiermodus;
			editiermodus=false;

            tbBelegNummer.Text = beleg.BelegNummer.ToString();
            dateBeleg.ZephirValue = beleg.BelegDatum;

            dateErstellt.ZephirValue = beleg.Erstellt;
            dateGeändert.ZephirValue = beleg.Geändert;

            // A document without a date gets today's date, and the date control shows it.
            if (beleg.BelegDatum == null)
            {
                beleg.BelegDatum = new ZephirDate(DateTime.Now);
                dateBeleg.ZephirValue = beleg.BelegDatum;
            }

		    if (beleg.Geschäftspartner != null && beleg.Betreuer != null)
		    {
		        // The document's own advisor is shown when its ID is not zero and differs from the
		        // partner's advisor; otherwise the partner's advisor is shown. Example: partner
		        // advisor 5 and document advisor 8 gives 8, while document advisor 0 gives 5. If
		        // the partner or the advisor is null, the control is left unchanged.
		        ucBetreuer.DatensatzID = beleg.Geschäftspartner.BetreuerID != beleg.Betreuer.ID && beleg.Betreuer.ID != 0
		            ? beleg.Betreuer.ID
		            : beleg.Geschäftspartner.BetreuerID;
		    }
		    ucAnschrift.Anschrift = beleg.Anschrift;

			ucBearbeiter.Mitarbeiter = beleg.Bearbeiter;
			cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
			ucGeschäftspartner.Geschäftspartner = beleg.Geschäftspartner;
			ucGeschäftspartner.Ansprechpartner = beleg.Ansprechpartner;
			// Up to three supplier name parts are joined with single spaces, empty parts are
			// skipped, and the result is trimmed. Example: "Muster", "", "GmbH" gives "Muster
			// GmbH".
			tbFirmenbez.Text = (beleg.LieferantenBez + (string.IsNullOrEmpty(beleg.LieferantenBez2) ? "" : " " + beleg.LieferantenBez2) + (string.IsNullOrEmpty(beleg.LieferantenBez3) ? "" : " " + beleg.LieferantenBez3)).Trim();

			cbBezahlt.Checked = beleg.Bezahlt;
			cbVerbucht.Checked = beleg.Verbucht;
			cbDATEVausgelagert.Checked = beleg.DatevAusgelagert;
			cbRechnungexportiert.Checked = beleg.Rechnungexportiert;
			cbAbgeschlossen.Checked= beleg.Abgeschlossen;
			cbArchiv.Checked= beleg.Archiv;
			cbRechnungErhalten.Checked = beleg.RechnungErhalten;
			cbWareErhalten.Checked= beleg.WareErhalten;
			cbBestätigt.Checked= beleg.Bestätigt;
			cbAusgedruckt.Checked = beleg.Ausgedruckt;
			tbBemerkungen.Text = beleg.Notizen;
			ucZahlungbedingungen.Zahlungsbedingung = beleg.Zahlungsbedingung;
            dateFällig.ZephirValue = beleg.FälligkeitsDatum;
            dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;

			ucDefaultKostenstelle.Kostenstelle = beleg.DefaultKostenstelle;
			ucDefaultKostenträger.Kostenstelle = beleg.DefaultKostenträger;
			ucDefaultKostenstelle2.Kostenstelle = beleg.DefaultKostenstelle2;
			ucDefaultKostenträger2.Kostenstelle = beleg.DefaultKostenträger2;
			ucDefaultKostenstelle3.Kostenstelle = beleg.DefaultKostenstelle3;
			ucDefaultKostenträger3.Kostenstelle = beleg.DefaultKostenträger3;
			ucDefaultLager.Lagerplatz = beleg.DefaultLagerplatz;
			// The default storage location is editable only for main documents.
			ucDefaultLager.Protected = ucDefaultLager.ProtectedSperre = !BelegTypen.IsHauptbeleg(beleg.BelegTyp);
			ucVertreter1.Vertreter = beleg.DefaultVertreter1;
			ucVertreter2.Vertreter = beleg.DefaultVertreter2;
			tbVertreterAnteil2.Value=beleg.DefaultVertreterAnteil2;

			ucGewichtGesamt.WertEinheit=beleg.Gesamtgewicht;
            // eOldEinheit is updated only when a total weight exists; otherwise it keeps its
            // previous unit.
            if (beleg.Gesamtgewicht != null) eOldEinheit = beleg.Gesamtgewicht.AktEinheit;
			
            PositionWurdeGeändert();

            #region Gwst, Qst

            // The withholding-tax location is set only when the accounting parameters allow it and
            // the document's OrtID is valid.
            if (fibuParam.Quellensteuermöglich
                && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(beleg.OrtID)) 
                ucOrtQStGwSt.OrtID = beleg.OrtID;

            #endregion // Gwst, Qst

            SteuerschlüsselMaskenladen();

			tbRabatt.Value = beleg.BelegRabatt;
			
            // New sales documents take the energy surcharge from we; all others show the surcharge
            // stored on the document.
            if (beleg.IsNew && BelegTypen.IsVerkaufbeleg(beleg.BelegTyp))
            {
                tbEnergieZuschlag.Value = we.EnergieZuschlag;
            }
            else
            {
                tbEnergieZuschlag.Value = beleg.EnergiekostenZuschlag;
            }

			tbLieferantAnsp.Text = beleg.LieferantenAnsp;
			cobPreisliste.SelectedIndex = beleg.PreisListe;
            tbAuftragswahrscheinlichkeit.Value = beleg.Chance;
			// The margin, gross profit and selected-position count fields start at zero after
			// loading.
			tbMargePos.Value= 0;
			tbRohgewinnPos.Value = 0;
			tbPositionenAusgewählt.Value=0;

			// The proforma amount is capped at the gross total in display currency. For Kombi and
			// ProformaRechnungKombi documents with no proforma amount but a non-zero total, the
			// gross total becomes the default. Example: a proforma amount of 0 with a total of 100
			// shows WertAnzeigen(BruttoGesamtWert).
			tbProformabetrag.MaxValue = beleg.WertAnzeigen(beleg.BruttoGesamtWert);
            if (beleg.ProformarechnungBetrag == 0 && beleg.Gesamtwert != 0 && (beleg.BelegTyp == BelegTypKombi || beleg.BelegTyp == BelegTypProformaRechnungKombi))
                tbProformabetrag.Value = beleg.WertAnzeigen(beleg.BruttoGesamtWert);
            else
                tbProformabetrag.Value = beleg.WertAnzeigen(beleg.ProformarechnungBetrag);

            tbBelegnummer2.Text = beleg.BelegNummer2;
			cobZahlungsart.SelectedItem = beleg.Zahlungsart;
			tbFakturahinweis.Text = beleg.Fakturahinweis;
			// -1 is selected when the document has no currency.
			cobWährung.SelectedID = (beleg.Währung == null) ? -1 : beleg.Währung.ID;
            dateKurs.ZephirValue = beleg.KursDatum;
            tbWährung.Text = WährungAnzeige;

			// The document currency and the loaded rate are kept in the Tag properties of the rate
			// button and the rate field.
			buKurs.Tag = beleg.Währung;
			// Without a document currency the second part of the label stays empty.
			buKurs.Text = user.Mandant.Währung.Kurzbez + "-" + (beleg.Währung == null ? "" : beleg.Währung.Kurzbez);
			laWährung.Tag = true;
			tbKurs.Value = beleg.Kurs;
			tbKurs.Tag =  beleg.Kurs;
			
            tbVersion.Value = beleg.Version;
			ucProjekt.Projekt = beleg.DefaultProjekt;
			tbObjektBez.Text= beleg.ObjektBezeichnung;
			cbNurKomplettlieferung.Checked = beleg.KomplettLieferung;
			cbDirektlieferung.Checked = beleg.DirektLieferung;
			cbKonsignation.Checked = beleg.Konsignation;

			ucDruckEinstellungen.SetDruckeinstellungen(beleg.BelegTyp, beleg.DefaultArtikelDruckAnsicht, beleg.DefaultArtikelDruckAnsichtVorbeleg);

			ucBelegDruckeinstellungen.Flags = (int)beleg.BelegDruckeinstellungen;
			dateAuftragsbestätigung.ZephirValue = beleg.AUbestätigtAm;

			cobAngebotsstatus.SetSelectedValueDBKey(beleg.AngebotsStatusID);

			LieferanschriftenLaden();

			ucRechnungsadresse.Geschäftspartner = beleg.RechnungGeschäftspartner;
			ucRechnungsadresse.Ansprechpartner = beleg.RechnungAnsp;
            tbRechnungAnspr.Text = beleg.RechnungAnspBezeichnung;
			// The billing firm name comes from the billing contact when there is one, otherwise
			// from the billing partner. If neither is set, the text is left unchanged.
			if (beleg.RechnungAnsp != null)
			{
				tbRechnungAdresseFirmBez.Text = beleg.RechnungAnsp.Firmenname.Trim();
			}
			else if (beleg.RechnungGeschäftspartner != null)
			{
				tbRechnungAdresseFirmBez.Text = beleg.RechnungGeschäftspartner.Firmenname.Trim();
			}
			lvPositionen.FillListview(beleg, false);

			editiermodus = mehfürMichErlaubt;

            dateVersendet.ZephirValue = VersandDatum;

            #region Skontofristen anzeigen

            // For a supplier invoice with payment terms, the due date is computed from the
            // creation date. It uses the cash-discount days when the discount rate is above zero
            // and the net days otherwise, together with the fixed dates and the following-month
            // option. Other documents show the stored confirmed due date.
            if (beleg.BelegTyp == BelegTypLieferantenrechnung && beleg.Zahlungsbedingung != null)
            {
                datebestFällig.ZephirValue = beleg.Zahlungsbedingung.SkontoSatz > 0
                ? Zahlungsbedingung.Fälligkeitsdatumausrechnen(beleg.Erstellt, beleg.Zahlungsbedingung.SkontoTage, beleg.Zahlungsbedingung.FixeTermine, beleg.Zahlungsbedingung.Folgemonat)
                : Zahlungsbedingung.Fälligkeitsdatumausrechnen(beleg.Erstellt, beleg.Zahlungsbedingung.NettoTage, beleg.Zahlungsbedingung.FixeTermine, beleg.Zahlungsbedingung.Folgemonat);
            }
            else
            {
                datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;
            }
            #endregion // Skontofristen anzeigen

            // The deviating-delivery-address label is set only for delivery notes.
            if (beleg.BelegTyp == BelegTypLieferung)
            {
                lbAbweichendeLieferanschrift.Visible = Hat_Abweichende_Lieferanschrift();
            }

            // This button is visible only for the two craftsman-invoice type keys.
            button1.Visible = (beleg.TypSchlüssel == TypSchlüssel.Handwerkerrechnung || beleg.TypSchlüssel == TypSchlüssel.Handwerkerabschlagsrechnung);
		}
        #endregion

        /// <summary>
        /// Both menu sets get the same visibility: every entry is shown, and the condition articles
        /// appear only when enableGAEB is set.
        /// </summary>
        private void MenuitemsEinschalten()
        {
            miKatalogartikel.Visible = true;
            miKonditionsartikel.Visible = enableGAEB;
            miBeistellung.Visible = true;
            miStückliste.Visible = true;
            miArtikel.Visible = true;

            miKatalogartikel2.Visible = true;
            miKonditionsartikel2.Visible = enableGAEB;
            miBeistellung2.Visible = true;
            miStückliste2.Visible = true;
            miArtikel2.Visible = true;
        }
        #region protected override void Neu()
        protected override void Neu()
        {
            // Nothing happens while the new-position dropdown is disabled or while any control
            // fails validation.
            if (!tsNeuDropDown.Enabled) return;
            if (!ValidateAllControls(this)) return;

            // Documents that are not main documents always get a text position.
            if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
            {
                miText_Click(null, null);
            }
            else
            {
                // The position type is the last one used when ImmerletztenPositionsTyp is set,
                // otherwise the configured default. Any type not listed below falls back to an
                // article position.
                NeuPositionsTyp postyp = User.Current.Konfig.ImmerletztenPositionsTyp
                                ? this.letzterPositionsTyp
                                : User.Current.Konfig.NeuPositionsTyp;
                if (postyp == NeuPositionsTyp.Artikel)
                {
                    miArtikel_Click(null, null);
                }
                else if (postyp == NeuPositionsTyp.Stückliste)
                {
                    miStückliste_Click(null, null);
                }
                else if (postyp == NeuPositionsTyp.Lieferantenartikel)
                {
                    miKatalogartikel_Click(null, null);
                }
                else if (postyp == NeuPositionsTyp.Text)
                {
                    miText_Click(null, null);
                }
                else if (postyp == NeuPositionsTyp.Beistellung)
                {
                    miBeistellung_Click(null, null);
                }
                else
                {
                    miArtikel_Click(null, null);
                }
            }
            // Position count and total weight are recalculated after every dispatch.
            PositionsanzahlGeändert();
            GesamtGewichtberechnen();
        }
        #endregion

        /// <summary>
        /// Passt die Einzelpreise der Artikelpositionen an den vorgegebenen Endbetrag des Belegs an.
        /// </summary>
        private decimal NeuerBelegpreisFestlegen(decimal NeuerGesamtpreis)
        {
            // posrabatt is the percentage between the raw total and the target price. Each unit
            // price is reduced by it.
            decimal posrabatt = FMath.RabattBerechnen(beleg.RohGesamtWert, NeuerGesamtpreis);

            foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
            {
                pos.EinzelPreis = FMath.ProzentAbschlagen(pos.EinzelPreis, posrabatt);
                
                // Gesamtrabatt wird verrechnet:
                pos.EinzelPreis = FMath.Round(pos.EinzelPreis * (100 / (100M - beleg.BelegRabatt)) * (100 / (100M + beleg.EnergiekostenZuschlag)));
                pos.Save();
            }
            // The document is marked modified and saved after all positions, and its recomputed
            // total is returned.
            beleg.SetModified();
            beleg.Save();
            return beleg.Gesamtwert;
        }

#region NeueTextposition()
        private void NeueTextposition(bool FormattabZeigen)
        {
            // The method stops if taking over the values or the partner check fails. The current
            // list position is saved before the new one is created.
            if (!WerteÜbernehmen()) return;
            if (!GeschäftspartnerTest()) return;
            SaveLVPosition();

            // Text is recorded as the last type. With ImmerletztenPositionsTyp it also becomes the
            // configured default, and the tooltip names it.
            letzterPositionsTyp = NeuPositionsTyp.Text;
            if (User.Current.Konfig.ImmerletztenPositionsTyp)
            {
                tsNeuDropDown.ToolTipText = Sprachtools.Translate("Erstellt eine neue Text-Position - F7");
                User.Current.Konfig.NeuPositionsTyp = letzterPositionsTyp;
            }

            tsNeuDropDown.Text = Sprachtools.Translate("Neu");
            // The position exists before the dialog opens; on cancel it is deleted again.
            ITextPosition tp = new BestellungTextPosition(beleg);

            using (PositionsTextDialog dlg = new PositionsTextDialog(tp, FormattabZeigen, SprachIDHolen(), tp.TextBausteinID, false, VorundZurückzuStände.GeschütztBeides))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    EinfügeindexSetzen(GetEinfügeIndex(false));
                    // The due date is captured before InsertBelegPosition and reapplied to the
                    // document and the date control afterwards, so any change made while inserting
                    // is undone.
                    ZephirDate d = beleg.FälligkeitsDatum;
                    InsertBelegPosition(tp, true);
                    beleg.FälligkeitsDatum = d;
                    dateFällig.ZephirValue = d;
                    // The list is refilled first, so the new position's Index refers to a current
                    // item when it is selected and scrolled into view.
                    lvPositionen.FillListview(beleg, false);
                    Selektion(tp);
                    lvPositionen.Items[tp.Index].EnsureVisible();
                    lvPositionen.EnsureVisible2(aktLVPosition);
                    lvPositionen.UpdateControls(lvPositionen.ScrollBarOffsetY());
                }
                else
                {
                    tp.Delete();
                }
            }
        }
#endregion // private void NeueTextposition()


        /// <summary>
        /// Gibt es die Belege aus den Bearbeitungen.
        /// </summary>
        protected override void OnAutoLeaveEditmode()
        {
            // Nothing is released unless belegControllerFreigeben is set.
            if (!belegControllerFreigeben)
            {
                return;
            }
            // This document leaves edit mode only while the form holds its lock token.
            if (beleg != null && Equals(beleg.RowLockerToken, token))
            {
                beleg.LeaveEditmode(true, beleg.RowLockerToken, beleg);
            }

                        // Unless the controller is transferring documents, the IDs of the locked
                        // main documents are copied into a queue. Each one is loaded and taken out
                        // of edit mode, then all locks are released and a deleted current document
                        // is removed.
                        if (!belegController.BelegImÜberführungsModus)
            {
                Queue<int> queue = new Queue<int>(belegController.GesperrteHauptBelegeIDs_List);
                while (queue.Count > 0)
                {
                    int id = queue.Dequeue();

                    // Deleted-Belegsonderbehandlung:
                    if (!beleg.IsDeleted || (beleg.ID != id))
                    {
                        IBeleg b = belegController.Lade_Beleg(id);
                        b.LeaveEditmode(false, false, b.RowLockerToken, b);
                    }
                }

                belegController.AlleGesperrtenBelegFreigeben();

                if (beleg.IsDeleted) belegController.Remove_Beleg(beleg.ID, true); // committed auch.
            }

            // After a save error, all locks are released and the controller is cleared without any
            // transfer.
            if (fehlerBeimSpeichern)
            {
                    belegController.AlleGesperrtenBelegFreigeben();
                    belegController.Clear();
                    return;
            }

            // Remaining documents go to the parent controller only when it exists, is not disposed
            // and is not temporary; in every other case the controller is cleared.
            if (belegController.Count > 0)
            {
                if (belegController.Parent != null && !belegController.Parent.IsDisposed)
                {
                    if (!belegController.Parent.IsTemporary)
                    {
                        belegController.TransferAlleBelege(belegController.Parent, true, false, false, null);
                        return;
                    }
                }
                belegController.Clear();
            }
        }



		/// <summary>
		/// Ersetzt den BelegController des Formulars durch den übergebenen.
		/// </summary>
		public void OverrideBelegController(BelegController Belegcontroller)
		{
			// The current belegController must be non-null here, because its trace identifier is
			// written before it is replaced.
			Trace.WriteLine("OVERRIDE " + belegController.TRACE_Kennung() + " mit " + Belegcontroller.TRACE_Kennung(), "><<°>");
			belegController = Belegcontroller;
		}

        protected void Post_Init(BelegBase Beleg)
        {
            // The print-choice dropdown is shown only for invoices and credit notes that carry one
            // of the three receipt type keys; for every other document it is hidden.
            if (Beleg == null || (Beleg.BelegTyp != BelegTypRechnung && Beleg.BelegTyp != BelegTypGutschrift) ||
                (Beleg.TypSchlüssel != TypSchlüssel.Bonbeleg && Beleg.TypSchlüssel != TypSchlüssel.BonRechnungbeleg && Beleg.TypSchlüssel != TypSchlüssel.BonGutsrchriftbeleg))
            {
                zcbBelegdruck.Visible = false;
                return;
            }

            zcbBelegdruck.Items.Clear();
            // The three entries differ only in their invoice or credit-note wording.
            object[] einträge = Beleg.BelegTyp == BelegTypRechnung
                ? new object[] { Sprachtools.Translate("Bondruck"), Sprachtools.Translate("Bon+Re.druck"), Sprachtools.Translate("Re.druck") }
                : new object[] { Sprachtools.Translate("Bondruck"), Sprachtools.Translate("Bon+Gu.druck"), Sprachtools.Translate("Gu.druck") };
            zcbBelegdruck.Items.AddRange(einträge);

            // The selected entry follows the type key: receipt is 0, receipt with invoice is 1,
            // and the credit-note receipt key is 2.
            if (Beleg.TypSchlüssel == TypSchlüssel.Bonbeleg)
            {
                zcbBelegdruck.SelectedIndex = 0;
            }
            else if (beleg.TypSchlüssel == TypSchlüssel.BonRechnungbeleg)
            {
                zcbBelegdruck.SelectedIndex = 1;
            }
            else if (beleg.TypSchlüssel == TypSchlüssel.BonGutsrchriftbeleg)
            {
                zcbBelegdruck.SelectedIndex = 2;
            }

            // The dropdown is explicitly unprotected, enabled and shown, whatever state it had
            // before.
            zcbBelegdruck.ProtectedSperre = false;
            zcbBelegdruck.Protected = false;
            zcbBelegdruck.Enabled = true;
            zcbBelegdruck.Visible = true;
        }

        private void PositionIstNegativ()
		{
			// Negative margin and gross profit are shown in red; zero and positive values are
			// shown in black.
			tbMarge.ForeColor = beleg.Marge < 0 ? Color.Red : Color.Black;
			tbRohgewinn.ForeColor = beleg.Rohgewinn < 0 ? Color.Red : Color.Black;
		}
#endregion // MISC
    }
}
