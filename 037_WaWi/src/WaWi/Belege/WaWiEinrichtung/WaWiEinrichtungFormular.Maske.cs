/*
 * Loads the warehouse-management settings object into the controls of a settings form and writes
 * per-document-type print parameters back to it. Laden fetches the settings through
 * WaWiEinrichtung.GetEinrichtung, locks editing and then fills the controls in MaskenLaden, which
 * reads the shared einrichtung field, so that field must be set first. Several settings are stored
 * as one signed integer: the sign carries a checkbox state and the magnitude goes into a text box.
 * SaveInt splits such a value and IntBoolToInt joins it again. Print settings for the document
 * type last shown are gathered from the print controls into a BelegtypDruckparameter and handed to
 * the settings object.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FiBuModul.Kostenstelle;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel;
using WaWi.Rechnungsbücher;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace WaWi.Belege.WaWiEinrichtung
{
    public partial class WaWiEinrichtungFormular : WindowsControlLibrary.Base.ZephirBaseForm2
	{
		private void BelegansichtenSpeichern()
		{
			// Without a prior document type selection there is nothing to store, so the settings
			// object is left untouched.
			if (letzterBelegTyp == WindowsControlLibrary.Belege.BelegTyp.Unbekannt)
			{
				return;
			}
 
			WindowsControlLibrary.Belege.ArtikelDruckAnsicht artikelDruckAnsicht;
			WindowsControlLibrary.Belege.ArtikelDruckAnsicht artikelDruckAnsichtVorbeleg;
			// Fills both article print views from the print control through out parameters, one
			// for the document itself and one for its predecessor document.
			ucDruckEinstellungen.GetDruckeinstellungen(out artikelDruckAnsicht, out artikelDruckAnsichtVorbeleg);

            BelegtypDruckparameter belegtypDruckparameter = new BelegtypDruckparameter();
			belegtypDruckparameter.ArtikelDruckAnsicht = artikelDruckAnsicht;
			belegtypDruckparameter.ArtikelDruckAnsichtVorbeleg = artikelDruckAnsichtVorbeleg;
			// The header control's flag value is cast straight to the print settings enum, so both
			// must use the same bit values.
			belegtypDruckparameter.BelegDruckeinstellungen = (WindowsControlLibrary.Belege.BelegDruckeinstellungen)ucBelegkopfDruckparameter.Flags;
			belegtypDruckparameter.Belegdruckbezeichnung = tbBelegbez.Text.Trim();
			belegtypDruckparameter.AbsenderEMail = tbAbsenderEMail.Text.Trim();
			belegtypDruckparameter.AbsenderName = tbAbsenderName.Text.Trim();
			belegtypDruckparameter.BelegfussRtf = ucBelegfußtext.Rtf;
			
            // The language tabs are saved before their text ID is read, so the parameters take the
            // ID as it stands after saving.
            tabSprachen.Speichern();
            belegtypDruckparameter.BelegfussTextID = tabSprachen.MehrsprachenText.ID;

			einrichtung.SetBelegtypDruckparameter(letzterBelegTyp, belegtypDruckparameter);
		}

		private void DruckvoreinstellungenLaden()
		{
			// Adds every document type except Unbekannt, then selects the first list entry.
			foreach (WindowsControlLibrary.Belege.BelegTypenEnum current in WindowsControlLibrary.Belege.BelegTypenEnum.GetValues())
			{
				if (current.BelegTyp != WindowsControlLibrary.Belege.BelegTyp.Unbekannt)
				{
					this.AddItem(current.BelegTyp);
				}
			}
			lbBelege.SelectedIndex = 0;
		}

		protected override void Editiermodus(bool Editable)
		{
			base.Editiermodus(Editable);
            if (Editable)
            {
                // The close-period button needs a settings object with a current evaluation period
                // that is not yet closed, plus the editiermodus field set. Leaving edit mode
                // disables it in every case.
                bool periodeVorhanden = this.einrichtung != null && this.einrichtung.AktAuswertungsPeriode != null;
                this.buAbschliessen.Enabled = (periodeVorhanden && !this.einrichtung.AktAuswertungsPeriode.Abgeschlossen && this.editiermodus);
            }
            else
            {
                this.buAbschliessen.Enabled = false;
            }
		}

		private void ElektronischeRechnungControlsEnableSetzen()
		{
			// The combo box index is compared with the e-invoice type IDs, so its item order must
			// match those IDs. The supplier, dispatch and web-service groups are editable only for
			// UBL XML.
			this.SetEditable(gbSoftwareLieferant, cobElektronischeRechnung.SelectedIndex == (ElektronischeRechnungArt.UBLXML.ID));
			this.SetEditable(gbVersandArt, cobElektronischeRechnung.SelectedIndex == (ElektronischeRechnungArt.UBLXML.ID));
            this.SetEditable(gbWebservice, cobElektronischeRechnung.SelectedIndex == (ElektronischeRechnungArt.UBLXML.ID));
            // For every type other than UBL XML the form template stays editable, but its name box
            // is protected.
            if (cobElektronischeRechnung.SelectedIndex != (ElektronischeRechnungArt.UBLXML.ID))
            {
                SetEditable(ucERechnungFormular, true);
                ucERechnungFormular.tbBezeichnung.Protected = true;
            }
            else
                SetEditable(ucERechnungFormular, false);
            // ZUGFeRD forces file output. The path box is always protected, and the browse button
            // is protected unless file output is selected.
            if (cobElektronischeRechnung.SelectedIndex == (ElektronischeRechnungArt.Zugferd.ID))
                raDatei.Checked = true;
            tbPfad.Protected = true;
            buPfadSuchen.Protected = !raDatei.Checked;
        }

		/// <summary>
		/// Returns a fraction between 0 and 1, not a percentage. For example, 40 stock-kept type-0
		/// articles of which 10 use storage locations give 10 / 40 = 0.25. NULLIF turns a zero
		/// count into NULL, so the division yields NULL instead of failing, and COALESCE then
		/// replaces it.
		/// </summary>
		private float GetProzentualeLagerplatzführung()
		{
			// The inner division runs in SQL as a decimal division; with no stock-kept articles of
			// type 0 the result is 0.
			return Convert.ToSingle(dbConn.getScalar("SELECT COALESCE(1.0 * (SELECT COUNT(*) FROM basisartikel WHERE bBestandfuehrung=1 AND eArtikelTyp=0 AND bLagerplatzfuehrung=1) / NULLIF((SELECT COUNT(*) FROM basisartikel WHERE bBestandfuehrung=1 AND eArtikelTyp=0), 0), 0)", new Parameter[0]));
		}

		/// <summary>
		/// Joins a value and its checkbox into one signed integer, the inverse of SaveInt. For
		/// example, 14 with the box unchecked gives -14, which SaveInt turns back into 14 and an
		/// unchecked box. A value of 0 comes back unchecked whatever the box showed.
		/// </summary>
		private int IntBoolToInt(int Val, bool IsChecked)
		{
			if (IsChecked)
			{
				return Val;
			}
			return -Val;
		}

		private void InitListBoxBelegTyp()
		{
			// Purchase types are sorted and added first, then sales types, so the list holds two
			// alphabetical blocks rather than one merged order.
			this.clbBelegTypen.Items.Clear();
			foreach (WindowsControlLibrary.Belege.BelegTypenEnum current in WindowsControlLibrary.Belege.BelegTypenEnum.QuickSortArrayAlphabetisch(WindowsControlLibrary.Belege.BelegTypenEnum.GetEKBelege()))
			{
				this.clbBelegTypen.Items.Add(current);
			}
			foreach (WindowsControlLibrary.Belege.BelegTypenEnum current2 in WindowsControlLibrary.Belege.BelegTypenEnum.QuickSortArrayAlphabetisch(WindowsControlLibrary.Belege.BelegTypenEnum.GetVKBelege()))
			{
				this.clbBelegTypen.Items.Add(current2);
			}
		}

		/// <summary>
		/// This override is empty, so the base form's copy command does nothing on this form.
		/// </summary>
		protected override void Kopieren()
		{
		}

		private void Laden()
		{
			// Both Editiermodus and MaskenLaden read einrichtung, so it is assigned before either
			// of them runs.
			this.einrichtung = WaWiEinrichtung.GetEinrichtung();
			// Opens the form read-only, which also disables the close-period button.
			this.Editiermodus(false);
			this.MaskenLaden();
		}

		protected override void Löschen()
		{
		}

		protected override void MaskenLaden()
		{
            // The selection handler is detached while the controls are filled, so loading cannot
            // trigger it. isLoading covers the same span, and both are undone near the end of the
            // method.
            this.lbBelege.SelectedIndexChanged -= new System.EventHandler(this.lbBelege_SelectedIndexChanged);
            this.isLoading = true; 
            this.cbLagerplanungErstNachBelegabschluss.Checked = this.einrichtung.LagerplanungErstNachBelegabschluss;
            this.cbAngebotePreisanfragenArchivierenAb.Checked = this.einrichtung.AbgeschlosseneBestellungenArchivieren;
            this.cbProduktReservieren.Checked = this.einrichtung.ProduktReservieren;
            this.cbChargenNrVorschlag.Checked = einrichtung.ChargenNrVorschlag;
            this.cobLagerhaltungsstrategie.SelectedIndex = (int)this.einrichtung.Lagerhaltungsstrategie;
			// Each call splits a signed setting. A positive value checks the box, and the text box
			// shows the absolute value.
			SaveInt(tbBestellbestätigungsfrist, cbBestellbestätigungsfrist, einrichtung.BestellBestätigungsFrist);
			SaveInt(tbLiefererinnerungVorFrist, cbLiefererinnerungVorFrist, einrichtung.LiefererinnerungVorFristVerkauf);
            SaveInt(tbPreisanfragefrist, cbPreisanfragefrist, einrichtung.PreisanfrageBestätigungsFrist);
            SaveInt(tbEinlagerungsfrist, cbEinlagerungsfrist, einrichtung.Einlagerungsfrist);
            SaveInt(tbAuftragsbestätigungsfrist, cbAuftragsbestätigungsfrist, einrichtung.Auftragsbestätigungsfrist);
            SaveInt(tbAngebotsfrist, cbAngebotsfrist, einrichtung.Angebotsfrist);
            SaveInt(tbAngebotswiedervorlagefrist, cbAngebotswiedervorlagefrist, einrichtung.Angebotswiedervorlagefrist);
			SaveInt(tbPreisanfrageWiederforlageFrist, cbPreisanfrageWiedervorlagefrist, einrichtung.Preisanfragewiedervorlagefrist);
            SaveInt(tbLieferfrist, cbLieferfrist, einrichtung.Lieferfrist);
            SaveInt(tbEKLieferfrist, cbEKLieferfrist, einrichtung.EKLieferfrist);
            SaveInt(tbLiefervorlaufzeit, cbLiefervorlaufzeit, einrichtung.Liefervorlaufzeit);
			SaveInt(this.tbLieferzeitpuffer, this.cbLieferzeitpuffer, this.einrichtung.Lieferpufferzeit);
			SaveInt(this.tbEKLieferzeitpuffer, this.cbEKLieferzeitpuffer, this.einrichtung.Lieferpufferzeit);
            SaveInt(tbLiefererinnerungEinkauf, cbLiefererinnerungEinkauf, einrichtung.LiefererinnerungVorFristEinkauf);
			// Cost centres and cost objects are set separately for purchase (EK) and sales (VK).
			ucKSTEK.Kostenstelle = einrichtung.DefaultKSTEK;
			ucKSTVK.Kostenstelle = einrichtung.DefaultKSTVK;
			ucKTREK.Kostenstelle = einrichtung.DefaultKTREK;
            ucKTRVK.Kostenstelle = einrichtung.DefaultKTRVK;
            cbRüstscheinErzeugen.Checked = einrichtung.RüstscheinErzeugen;
            cbEinlagerungErzeugen.Checked = einrichtung.EinlagerungErzeugen;
            cbChaotischeLagerführung.Checked = einrichtung.ChaotischeLagerführung;
			chaotischesLagerFürAlle = einrichtung.ChaotischeLagerführungFürAlle;
			cobStücklistenImportType.Flags = einrichtung.DefaultStücklistenImportOptionen;
			// The box is checked for any nonzero import-object value, negative ones included.
			cbStuecklistenObjekte.Checked = (einrichtung.DefaultStücklistenImportObjekte != 0);
			cbGPAnschriftvergleich.Checked = einrichtung.GeschäftspartneranschriftVergleich;
			cbZahlungBed.Checked = einrichtung.ZahlungsBedingungAbgleich;
            // These three choices come from the current user's configuration, not from the
            // settings object.
            if (User.Current.Konfig.ImmerletztenBelegTypEK)
                raImmerLetzterBelegTypEK.Checked = true;
            else
                raImmerFolgenderBelegTypEK.Checked = true;
            cobBelegTypEK.SelectedItem = User.Current.Konfig.NeuBelegTypEK;
			if (User.Current.Konfig.ImmerletztenBelegTypVK)
                raImmerLetzterBelegTypVK.Checked = true;
            else
                raImmerFolgenderBelegTypVK.Checked = true;
            cobBelegTypVK.SelectedItem = User.Current.Konfig.NeuBelegTypVK;
            if (User.Current.Konfig.ImmerletztenPositionsTyp)
                raImmerLetzterPositionstyp.Checked = true;
            else
                raImmerFolgendePositionstyp.Checked = true;
            cobPositionstyp.SelectedItem = User.Current.Konfig.NeuPositionsTyp;
            ucEKZahlungsbedingung.Zahlungsbedingung = einrichtung.EKZahlungsbedingung;
            ucVKZahlungsbedingung.Zahlungsbedingung = einrichtung.VKZahlungsbedingung;
            cobEKZahlungsart.SelectedItem = einrichtung.EKZahlungsart;
            cobVKZahlungsart.SelectedItem = einrichtung.VKZahlungsart;
			tbEnergiezuschlag.Value = einrichtung.EnergieZuschlag;

			DateTime serverDateTime = dbConn.GetDate();

			// Without a current billing period, both ends of the range default to the database
			// server's current month and year, so the range covers exactly one month.
			tbMonatVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatAnfang 
                                                                        : serverDateTime.Month;
			tbJahrVon.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrAnfang 
                                                                       : serverDateTime.Year;
			tbMonatBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.MonatEnde 
                                                                        : serverDateTime.Month;
			tbJahrBis.Value = einrichtung.AktBerechnungPeriode != null ? einrichtung.AktBerechnungPeriode.JahrEnde 
                                                                       : serverDateTime.Year;
			cobAbrechnungsablauf.SelectedItem = einrichtung.Abrechnungsablauf;
			cobAbrechnungsQuelle.SelectedItem = einrichtung.Abrechnungsquelle;
			cbBezahlteBelege.Checked = einrichtung.BezahlteBelegeImportieren;
			ucAuswertungsPeriodePicker.Auswertungsperiode = einrichtung.AktAuswertungsPeriode;
            SaveInt(tbAngebotePreisanfragenArchivierenAb, cbAngebotePreisanfragenArchivierenAb, einrichtung.AngebotePreisanfragenArchivierenAb);
            SaveInt(tbBelegeArchivierenAb, cbBelegeArchivierenAb, einrichtung.BelegeArchivierenAb);
			tbPositionsnummernSchrittweite.Value = einrichtung.PositionsnummernSchrittweite;
			cbKeinePreiseSpeichernEK.Checked = einrichtung.KeinePreiseSpeichernEK;
			cbKeinePreiseSpeichernVK.Checked = einrichtung.KeinePreiseSpeichernVK;
            isLoading = false;
            this.lbBelege.SelectedIndexChanged += new System.EventHandler(this.lbBelege_SelectedIndexChanged);
            cobRohstoffaufschlägeAusweisen.SelectedItem = einrichtung.RohstoffAufschlägeAusweisen;
			cobNummernVergabe.SelectedItem = einrichtung.Nummernvergabeart;
			cbNurAbgeschlosseneBelegeÜberführbar.Checked = einrichtung.NurAbgeschlosseneBelegeÜberführbar;
            // A missing weight unit is replaced by the unit whose match code is kg. This writes
            // into the settings object itself during loading, not only into the control.
            if (einrichtung.GewichtseinheitID == 0)
                einrichtung.GewichtseinheitID = EinheitenTabelle.GetEinheitByMatchCode("kg").ID;
            cobGewichtseinheiten.SelectedItem = EinheitenTabelle.GetEinheitByID(einrichtung.GewichtseinheitID).Einheitenzeichen;
			// The stored number is used directly as the combo box index.
			cobSoforteintrag.SelectedIndex = einrichtung.BelegeInKonatkteArchivieren;
			// Checked whenever a repair warehouse is assigned.
			zcbReparaturLager.Checked = (einrichtung.ReparaturLager != null);
			cbKundenpreiseOhneAblaufdatumSpeichern.Checked = einrichtung.KundenpreiseOhneAblaufdatumSpeichern;

            // The e-invoice fields are filled only when xmlmöglich is set; otherwise they keep
            // whatever they held before.
            if (xmlmöglich)
            {
                cobElektronischeRechnung.SelectedIndex = einrichtung.ElektronischeRechnungArt.ID;
                tbLieferantennummer.Text = einrichtung.LieferantenNummer;
                tbLieferantennummerAuthorisiert.Text = einrichtung.LieferantenNummerAuthorisiert;
                tbPräfix.Text = einrichtung.PräfixRechungsnummer;
                tbSoftwareNummer.Text = einrichtung.SoftwareNummer;
                tbSoftwarePin.Text = einrichtung.SoftwarePin;
                tbCITec.Text = einrichtung.CITec;
                tbBenutzername.Text = einrichtung.BenutzerName;
                tbBenutzerPW.Text = einrichtung.BenutzerPW;
                ucERechnungFormular.FormularID = einrichtung.ERechnungFormularID;
                tbPfad.Text = einrichtung.DokPfadERechnungExport;
                // Send type 0 selects file output; any other value selects the web service.
                if (einrichtung.VersandArt == 0)
                    raDatei.Checked = true;
                else
                    raWebService.Checked = true;
            }
		}

		protected override void Neu()
		{
		}

		/// <summary>
		/// Splits a signed setting into a checkbox and a value. For example, -14 leaves the box
		/// unchecked and shows 14, while 0 also leaves it unchecked and shows 0.
		/// </summary>
		private void SaveInt(IntegerTextBox TB, CheckBox CB, int Val)
		{
			CB.Checked = (Val > 0);
			TB.Value = Math.Abs(Val);
		}
	}
}
