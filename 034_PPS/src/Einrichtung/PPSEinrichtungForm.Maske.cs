/*
 * Binds the PPS setup record held in aktEinrichtung to the settings form. MaskenLaden copies every
 * stored value into the controls, and Speichern validates them, copies them back, saves and
 * reloads. While controls are being filled, the isLoading flag is raised so that change handlers
 * do not mark the record modified for values that came from the database. Some settings are
 * written straight to the record by their own handlers: the cost checkboxes, prices from PPS, the
 * Staffel, the colours and the calculation schema. The rest move only when Speichern runs.
 * Bearbeiten enters edit mode, Verwerfen rejects pending changes, and UpdateButtons derives the
 * toolbar state from the record's Modified and Editiermodus flags.
 */
using System;
using System.Windows.Forms;
using PPS.Enumerations;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Druckoptionen;
using PPS.Planung;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Technologien.Druckoptionen;
using PPS.Planung.Technologien.Kalkulation;
using WaWi;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using CallaTia;

namespace PPS.Einrichtung
{
	public partial class PPSEinrichtungForm : ZephirBaseForm2
	{
	
		#region Event-Handling

        /// <summary>
        /// Fills the controls from aktEinrichtung, fetching the record first if none is held.
        /// Bearbeiten calls it after QueryEditmode, and Speichern calls it after saving, so it must
        /// show exactly what the record holds.
        /// </summary>
        protected override void MaskenLaden()
		{
			// Without read permission the controls keep whatever they showed before, and isLoading
			// is not touched.
			if ( ! PermSet.Read) return;

			if (aktEinrichtung == null)
				aktEinrichtung = PPSEinrichtung.GetEinrichtung();

			// The Fremdleistung print-option button is hidden only when a user is set and notes
			// are not kept in the database.
			if (user != null && !PPSEinrichtung.NotizInDB)
				buFLdruck.Visible = false;

			// Raised before any control is touched: Einrichtung_Changed, DatensatzGeändertLoading,
			// rbDispo_CheckedChanged and rbTerm_CheckedChanged check it and skip marking the
			// record modified for loaded values.
			isLoading = true;
			// The Fremdleistung group is usable only with at least one ÖffneFremdleistungen
			// licence.
			gbFL.Enabled = Lizenzen.GetLicenseCount(LizenzTyp.ÖffneFremdleistungen) > 0;

			BGKalkschema Schema = aktEinrichtung.BGkalkschema;

			lbBaugruppenFarbe.BackColor = aktEinrichtung.FarbeBaugruppen;
			lbMaterialFarbe.BackColor = aktEinrichtung.FarbeMaterial;
			lbRessourcenFarbe.BackColor = aktEinrichtung.FarbeRessourcen;
			lbTechnologieFarbe.BackColor = aktEinrichtung.FarbeTechnologie;
			lbArbeitsgangFarbe.BackColor = aktEinrichtung.FarbeArbeitsgang;
			lbEntnommenesMaterial.BackColor = aktEinrichtung.FarbeEntnommenesMaterial;

			cbAutoEinlagern.Checked = aktEinrichtung.AutomatischEinlagern;
			cbAutoEinlagernBDE.Checked = aktEinrichtung.AutomatischEinlagernBDE;
			cbAutoAuslagernBeiBde.Checked = aktEinrichtung.AutomatischAuslagernBeiBDE;
			cbBeiMehrmengenWarnen.Checked = aktEinrichtung.BeiMehrArbeitWarnen;
			cbRestriktiveBDE.Checked = aktEinrichtung.RestriktiveBDE;
			tbGreenHigh.Value = aktEinrichtung.GreenHigh;
			tbGreenMedium.Value = aktEinrichtung.GreenMedium;
			tbRedMedium.Value = aktEinrichtung.RedMedium;
			tbRedLow.Value = aktEinrichtung.RedLow;
			ecAblaufAngebot.WertEinheit = aktEinrichtung.AblaufAngebotWE;
			ecAblaufWunschende.WertEinheit = aktEinrichtung.AblaufWunschendeWE;

			cobTechStartStatus.SelectedItem = aktEinrichtung.TechnologieStartStatus;
			ucProduktionslistenAnzeigeStart.Value = aktEinrichtung.ProduktionslistenAnzeigestart;

			techPrintCheckBox1.SetFlagTechnologieUnterPos(aktEinrichtung.KalkDruckOptionen.ID);
			techPrintCheckBox1.SetFlagTechnologie(aktEinrichtung.TechPrintOptions.ID);
			tbZuschlagMaterial.Value = aktEinrichtung.MaterialZuschlag;
			tbZuschlagMaschine.Value = aktEinrichtung.MaschineZuschlag;
			tbZuschlagLohn.Value = aktEinrichtung.LohnZuschlag;
			tbZuschlagFL.Value = aktEinrichtung.FremdleistungZuschlag;

			cbPDFToArtikelstamm.Checked = aktEinrichtung.ArchivToArtikelstamm;

			cbMaschinenKosten.Checked = aktEinrichtung.MaschinenKosten;
			cbLohnKosten.Checked = aktEinrichtung.LohnKosten;
			cbFremdleistungsKosten.Checked = aktEinrichtung.FremdleistungsKosten;
			cbMaterialKosten.Checked = aktEinrichtung.MaterialKosten;

			cbDurchlaufzeit.Checked = aktEinrichtung.Durchlaufzeit;		

			// Each radio pair is set from one bool, one button to the value and the other to its
			// negation, so exactly one is checked; Speichern reads back only one button of each
			// pair.
			rbFIFODate.Checked = aktEinrichtung.FifoStartDate;
			rbFIFO.Checked = ! aktEinrichtung.FifoStartDate;
			rbAusBezGutmenge.Checked = ! aktEinrichtung.AusschussNachProduktionsmenge;
			rbAusBezProdmenge.Checked = aktEinrichtung.AusschussNachProduktionsmenge;
			rbProduktionsliste.Checked = aktEinrichtung.BedarfInProduktionsliste;
			cbKurztextÜbernehmen.Checked = aktEinrichtung.KurztextAutomatischÜbernehmen;
			rbBedarfsliste.Checked = ! aktEinrichtung.BedarfInProduktionsliste;

			ucFADruckOption1.SetFlagFA(aktEinrichtung.FAPrintOptions.ID);

			rbStammartikel.Checked = ! aktEinrichtung.FLArtikelTyp;
			rbKatalogartikel.Checked = aktEinrichtung.FLArtikelTyp;

			// Exactly one button is checked when DispositionSchema equals AUTO, MANUAL or QUERY,
			// and any other value leaves all three unchecked. cbAutoAuslagernBeiBde was already
			// set above, so if rbDispo_CheckedChanged handles these buttons, MANUAL clears it
			// again.
			rbDispoAuto.Checked = aktEinrichtung.DispositionSchema == PPSEinrichtung.AUTO;
			rbDispoManual.Checked = aktEinrichtung.DispositionSchema == PPSEinrichtung.MANUAL;
			rbDispoQuery.Checked = aktEinrichtung.DispositionSchema == PPSEinrichtung.QUERY;

			rbInventur1.Checked = aktEinrichtung.InventurSchema == PPSEinrichtung.INVENTURVORKALKULATION;
			rbInventur2.Checked = aktEinrichtung.InventurSchema == PPSEinrichtung.INVENTURNACHKALKULATION;
			rbInventur3.Checked = aktEinrichtung.InventurSchema == PPSEinrichtung.INVENTURMANUELL;

			rbTermAuto.Checked = aktEinrichtung.TerminierungSchema == PPSEinrichtung.AUTO;
			rbTermManual.Checked = aktEinrichtung.TerminierungSchema == PPSEinrichtung.MANUAL;
			rbTermQuery.Checked = aktEinrichtung.TerminierungSchema == PPSEinrichtung.QUERY;

			// A value matching none of the five constants leaves every button unchecked, and
			// Speichern then stores FAD_FA.
			rbFADletztes.Checked = aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_LETZTES;
			rbFADml.Checked = aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_ML;
			rbFADlohn.Checked = aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_LS;
			rbFADpds.Checked = aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_PDLS;
			rbFADfa.Checked = aktEinrichtung.FaSchnellDruck == PPSEinrichtung.FAD_FA;

			cbBearbBaugrupp.Checked = aktEinrichtung.BearbBaugrupp;
			cbUAmitHA.Checked = aktEinrichtung.UnteraufträgeTerminieren;
            // Speichern tests these four buttons with separate ifs, so if none is checked,
            // Materialplanungstyp keeps its stored value.
            rbMatTermAus.Checked = aktEinrichtung.Materialplanungstyp == Materialplanungstyp.aus;
			rbMatTermVLZ.Checked = aktEinrichtung.Materialplanungstyp == Materialplanungstyp.vorlauf;
			rbMatTermBestellungen.Checked = aktEinrichtung.Materialplanungstyp == Materialplanungstyp.bestellungen;
			rbMatTermBestätigt.Checked = aktEinrichtung.Materialplanungstyp == Materialplanungstyp.bestellungenBestätigt;
			rbStandardEKPmanuell.Checked = ! aktEinrichtung.KalkDefaultEinstellungen;
			rbStandardEKPStamm.Checked = aktEinrichtung.KalkDefaultEinstellungen;
			rbBGwieMaterial.Checked = ! aktEinrichtung.KalkBGkalkuliert;
			rbBGausKalkulation.Checked = aktEinrichtung.KalkBGkalkuliert;
			rbStandardBGmanuell.Checked = Schema == BGKalkschema.EKPManuell;
			rbStandardBGausStamm.Checked = Schema == BGKalkschema.EKPEingestellt;
			rbStandardBGausKalkulation.Checked = Schema == BGKalkschema.EKPKalkuliert;

			cbPreiseAusPPS.Checked = aktEinrichtung.PreiseAusPPS;
			cbTeilbestellungen.Checked = aktEinrichtung.TeilBEzulassen;
			cbAusschussgrund.Checked = aktEinrichtung.Ausschussgruende;
			cbAutoZeitMeldung.Checked = aktEinrichtung.AutoZeitMelden;

			cbGrobterminierung.Checked = aktEinrichtung.GrobTerminierung;
			cbKwTerminieung.Checked = aktEinrichtung.KwTerminierung;
			ucVorlauf.Value = aktEinrichtung.KwVorlauf;
			cbLeitsatndAnzeigen.Checked = aktEinrichtung.LeitstandAnzeigenNachTerminierung;
			// The combo index is the numeric enum value, and Speichern maps the index back through
			// Lagerhaltungsstrategien.GetByID, so the item order must follow the enum values.
			cobLagerhaltungsstrategie.SelectedIndex = (int)aktEinrichtung.Lagerhaltungsstrategie;
			cbUAFertigstellen.Checked = aktEinrichtung.UnteraufträgeAutoFertig;

			// The unit is shown by its symbol, and Speichern passes the selected text to
			// GetEinheitByMatchCode to get an ID back.
			cobEinheit.SelectedItem = EinheitenTabelle.GetEinheitByID(aktEinrichtung.MaxZeitEinheit).Einheitenzeichen;

			// A Staffel is shown only for a positive number that still exists as a Kalkulation;
			// otherwise ucStandardStaffel keeps the schema it already had.
			if (aktEinrichtung.StaffelNummer > 0 && Kalkulation.Exists(aktEinrichtung.StaffelNummer))
				ucStandardStaffel.KalkulationSchema = new Kalkulation(aktEinrichtung.StaffelNummer.ToString());

			SetKalkulationsSchema();

			AutoFertistellenStrategie aStrategie = aktEinrichtung.PPSEinrichtungFertigstellenStrategie;

			// Selects the wrapper whose Strategie equals the stored one; with no match the combo
			// keeps its current selection.
			foreach (PPSEinrichtungFerigstellenStrategieWrapper wrap in cobFertigstellen.Items)
			{
				if (wrap.Strategie == aStrategie)
				{
					cobFertigstellen.SelectedItem = wrap;
					break;
				}
			}

			// Cleared unconditionally, so change events from here on count as user edits.
			isLoading = false;
		}

		/// <summary>
		/// Selects the combo entry for the record's calculation schema. The previous isLoading
		/// value is saved and restored, so inside MaskenLaden the flag stays raised, and a
		/// standalone call leaves the flag as it found it.
		/// </summary>
		protected void SetKalkulationsSchema()
		{
			bool wasLoading = isLoading;
			isLoading = true;

			PPSEinrichtungKalkSchema schema = aktEinrichtung.GetPPSKalkulationsSchema();

			// Wrappers are compared by their Schema with ==; if none matches, the selection is
			// left unchanged.
			foreach (PPSEinrichtungKalkSchemaWrapper wrap in cobKalkschema.Items)
			{
				if (wrap.Schema == schema)
				{
					cobKalkschema.SelectedItem = wrap;

					break;
				}
			}

			isLoading = wasLoading;
		}

		/// <summary>
		/// Does nothing while the record is already in edit mode or the user lacks edit rights.
		/// </summary>
		protected override void Bearbeiten()
		{
			if (aktEinrichtung.Editiermodus || ! PermSet.Edit)
				return;

			try
			{
				// When QueryEditmode returns true, the controls are reloaded first, so editing
				// starts from the record's current values rather than from what was on screen.
				if (aktEinrichtung.QueryEditmode())
				{
					MaskenLaden();
				}

				Editiermodus(true);
			}
			catch (ApplicationException E)
			{
				ZephirEvents.Notification(E);
			}
		}

		/// <summary>
		/// Save and discard are enabled only while the record is modified, and Bearbeiten only
		/// while it is not in edit mode; with no record all three are off.
		/// </summary>
		protected override void UpdateButtons()
		{
			if (aktEinrichtung != null)
			{
				tsSpeichern.Enabled = aktEinrichtung.Modified;
				tsVerwerfen.Enabled = aktEinrichtung.Modified;
				tsBearbeiten.Enabled = ! aktEinrichtung.Editiermodus;
			}
			else
			{
				tsSpeichern.Enabled = false;
				tsVerwerfen.Enabled = false;
				tsBearbeiten.Enabled = false;
			}
		}

		/// <summary>
		/// Rejects the record's pending changes before leaving edit mode.
		/// </summary>
		protected override void Verwerfen()
		{
			aktEinrichtung.Reject();
			BearbeitenVerlassen(true);
		}

		/// <summary>
		/// Copies the controls into aktEinrichtung, validates, saves and reloads. It returns false
		/// on a failed check or any exception, and values copied before the failing check stay on
		/// the record in memory.
		/// </summary>
		protected override bool Speichern()
		{
			if (aktEinrichtung == null)
				aktEinrichtung = PPSEinrichtung.GetEinrichtung();

			try
			{
				aktEinrichtung.AutomatischEinlagern = cbAutoEinlagern.Checked;
				aktEinrichtung.AutomatischEinlagernBDE = cbAutoEinlagernBDE.Checked;
				aktEinrichtung.AutomatischAuslagernBeiBDE = cbAutoAuslagernBeiBde.Checked;
				aktEinrichtung.BeiMehrArbeitWarnen = cbBeiMehrmengenWarnen.Checked;
				aktEinrichtung.RestriktiveBDE = cbRestriktiveBDE.Checked;
				aktEinrichtung.UnteraufträgeTerminieren = cbUAmitHA.Checked;

				aktEinrichtung.AutoZeitMelden = cbAutoZeitMeldung.Checked;
				aktEinrichtung.Ausschussgruende = cbAusschussgrund.Checked;
				aktEinrichtung.UnteraufträgeAutoFertig = cbUAFertigstellen.Checked;

				// These are four independent ifs rather than an else chain: when none is checked,
				// Materialplanungstyp is left unchanged.
				if (rbMatTermAus.Checked)
					aktEinrichtung.Materialplanungstyp = Materialplanungstyp.aus;
                if (rbMatTermVLZ.Checked)
                    aktEinrichtung.Materialplanungstyp = Materialplanungstyp.vorlauf;
				if (rbMatTermBestellungen.Checked)
					aktEinrichtung.Materialplanungstyp = Materialplanungstyp.bestellungen;
                if (rbMatTermBestätigt.Checked)
                    aktEinrichtung.Materialplanungstyp = Materialplanungstyp.bestellungenBestätigt;
                

				// A null WertEinheit aborts the save with a notification, before the threshold
				// check runs.
				if (ecAblaufAngebot.WertEinheit != null)
					aktEinrichtung.AblaufAngebotWE = ecAblaufAngebot.WertEinheit;
				else
				{
					ZephirEvents.Notification("Überprüfen Sie die Eingabe der Warnschwelle bei Angebotsablauf.".Translate());
					return false;
				}

				if (ecAblaufWunschende.WertEinheit != null)
					aktEinrichtung.AblaufWunschendeWE = ecAblaufWunschende.WertEinheit;
				else
				{
					ZephirEvents.Notification("Überprüfen Sie die Eingabe der Warnschwelle bei Ablauf des Wunschende.".Translate());
					return false;
				}

				// The thresholds must strictly decrease and RedMedium must exceed 1. For example,
				// 90, 60, 20 passes, while 60, 60, 20 fails on the first comparison. The values
				// are then cast to byte.
				if ( (tbGreenHigh.Value > tbGreenMedium.Value)
					&& (tbGreenMedium.Value > tbRedMedium.Value)
					&& (tbRedMedium.Value > 1))
				{
					aktEinrichtung.GreenHigh = (byte)tbGreenHigh.Value;
					aktEinrichtung.GreenMedium = (byte)tbGreenMedium.Value;
					aktEinrichtung.RedMedium = (byte)tbRedMedium.Value;
				}
				else
				{
					ZephirEvents.Notification("Überprüfen Sie die Eingaben im Reiter 'Produktion'.".Translate());
					return false;
				}

				// Direct cast: a null SelectedItem or an item of another type throws here and ends
				// up in the catch below.
				aktEinrichtung.TechnologieStartStatus = (TechnologieStatus)cobTechStartStatus.SelectedItem;
				aktEinrichtung.ProduktionslistenAnzeigestart = (int)ucProduktionslistenAnzeigeStart.Value;

				aktEinrichtung.KalkDruckOptionen = (KalkPrintOptions)techPrintCheckBox1.GetFlagTechnologieUnterPos();
				aktEinrichtung.TechPrintOptions = (TechPrintOptions)techPrintCheckBox1.GetFlagTechnologie();
				aktEinrichtung.MaterialZuschlag = tbZuschlagMaterial.Value;
				aktEinrichtung.MaschineZuschlag = tbZuschlagMaschine.Value;
				aktEinrichtung.LohnZuschlag = tbZuschlagLohn.Value;
				aktEinrichtung.FremdleistungZuschlag = tbZuschlagFL.Value;

				aktEinrichtung.ArchivToArtikelstamm = cbPDFToArtikelstamm.Checked;

				aktEinrichtung.Durchlaufzeit = cbDurchlaufzeit.Checked;

				aktEinrichtung.FifoStartDate = rbFIFODate.Checked;
				aktEinrichtung.BedarfInProduktionsliste = rbProduktionsliste.Checked;
				aktEinrichtung.FAPrintOptions = (FADruckOptionen)ucFADruckOption1.GetFlagFA();
				// FLArtikelTyp is true for Katalogartikel here, matching MaskenLaden, which checks
				// rbKatalogartikel when it is true.
				aktEinrichtung.FLArtikelTyp = rbKatalogartikel.Checked;
				aktEinrichtung.AusschussNachProduktionsmenge = rbAusBezProdmenge.Checked;

				// If nothing is selected in cobEinheit, ToString on null throws into the catch
				// below.
				aktEinrichtung.MaxZeitEinheit = EinheitenTabelle.GetEinheitByMatchCode(cobEinheit.SelectedItem.ToString()).ID;

				aktEinrichtung.KurztextAutomatischÜbernehmen = cbKurztextÜbernehmen.Checked;

				aktEinrichtung.BearbBaugrupp = cbBearbBaugrupp.Checked;

				aktEinrichtung.KalkDefaultEinstellungen = rbStandardEKPStamm.Checked;
				aktEinrichtung.KalkBGkalkuliert = rbBGausKalkulation.Checked;

				// Each else chain falls back to its last option when no earlier button is checked,
				// so BGkalkschema, DispositionSchema, InventurSchema, TerminierungSchema and
				// FaSchnellDruck each always receive a value.
				if (rbStandardBGmanuell.Checked)
					aktEinrichtung.BGkalkschema = BGKalkschema.EKPManuell;
				else if (rbStandardBGausStamm.Checked)
					aktEinrichtung.BGkalkschema = BGKalkschema.EKPEingestellt;
				else
					aktEinrichtung.BGkalkschema = BGKalkschema.EKPKalkuliert;

				if (rbDispoAuto.Checked)
					aktEinrichtung.DispositionSchema = PPSEinrichtung.AUTO;
				else if (rbDispoManual.Checked)
					aktEinrichtung.DispositionSchema = PPSEinrichtung.MANUAL;
				else
					aktEinrichtung.DispositionSchema = PPSEinrichtung.QUERY;

				if (rbInventur1.Checked)
					aktEinrichtung.InventurSchema = PPSEinrichtung.INVENTURVORKALKULATION;
				else if (rbInventur2.Checked)
					aktEinrichtung.InventurSchema = PPSEinrichtung.INVENTURNACHKALKULATION;
				else
					aktEinrichtung.InventurSchema = PPSEinrichtung.INVENTURMANUELL;

				if (rbTermAuto.Checked)
					aktEinrichtung.TerminierungSchema = PPSEinrichtung.AUTO;
				else if (rbTermManual.Checked)
					aktEinrichtung.TerminierungSchema = PPSEinrichtung.MANUAL;
				else
					aktEinrichtung.TerminierungSchema = PPSEinrichtung.QUERY;

				if (rbFADletztes.Checked)
					aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_LETZTES;
				else if (rbFADml.Checked)
					aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_ML;
				else if (rbFADlohn.Checked)
					aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_LS;
				else if (rbFADpds.Checked)
					aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_PDLS;
				else
					aktEinrichtung.FaSchnellDruck = PPSEinrichtung.FAD_FA;

				aktEinrichtung.TeilBEzulassen = cbTeilbestellungen.Checked;

				aktEinrichtung.GrobTerminierung = cbGrobterminierung.Checked;
				aktEinrichtung.KwTerminierung = cbKwTerminieung.Checked;
				aktEinrichtung.KwVorlauf = (int) ucVorlauf.Value;

				aktEinrichtung.LeitstandAnzeigenNachTerminierung = cbLeitsatndAnzeigen.Checked;
				// The selected index is used as the strategy ID, mirroring how MaskenLaden set the
				// index from the enum value.
				aktEinrichtung.Lagerhaltungsstrategie = Lagerhaltungsstrategien.GetByID(cobLagerhaltungsstrategie.SelectedIndex);
				
				// Layout is suspended while RefreshTerminal runs and focus moves to the form, and
				// it is resumed before the record is saved.
				SuspendLayout();

				aktEinrichtung.RefreshTerminal();

				Focus();
				ResumeLayout();

				// After Save and DeleteModified, the controls are reloaded from the saved record
				// and the toolbar is refreshed from its flags.
				aktEinrichtung.Save();
				aktEinrichtung.DeleteModified();

				MaskenLaden();
				UpdateButtons();

				return true;
			}
			catch (Exception E)
			{
				ZephirEvents.Notification(E);
				return false;
			}
		}

		/// <summary>
		/// Maps the sending label to its colour property. Unlike Einrichtung_Changed, it marks the
		/// record modified without checking isLoading or edit mode. A sender that is not a
		/// ColorLabel throws InvalidCastException.
		/// </summary>
		private void ColorLabel_ContentChanged(object sender, EventArgs e)
		{
			if ((ColorLabel) sender == lbMaterialFarbe)
				aktEinrichtung.FarbeMaterial = lbMaterialFarbe.BackColor;
			else if ((ColorLabel) sender == lbBaugruppenFarbe)
				aktEinrichtung.FarbeBaugruppen = lbBaugruppenFarbe.BackColor;
			else if ((ColorLabel) sender == lbRessourcenFarbe)
				aktEinrichtung.FarbeRessourcen = lbRessourcenFarbe.BackColor;
			else if ((ColorLabel) sender == lbTechnologieFarbe)
				aktEinrichtung.FarbeTechnologie = lbTechnologieFarbe.BackColor;
			else if ((ColorLabel) sender == lbArbeitsgangFarbe)
				aktEinrichtung.FarbeArbeitsgang = lbArbeitsgangFarbe.BackColor;
			else if ((ColorLabel) sender == lbEntnommenesMaterial)
				aktEinrichtung.FarbeEntnommenesMaterial = lbEntnommenesMaterial.BackColor;
	
			aktEinrichtung.SetModified();
			UpdateButtons();
		}

		private void Einrichtung_Changed(object sender, EventArgs e)
		{
			// Fällt unnötig viele Events aus, wenn aus der DB geladen wird.
			if (! isLoading && aktEinrichtung != null && aktEinrichtung.Editiermodus)
			{
				aktEinrichtung.SetModified();
				UpdateButtons();
			}
		}

		/// <summary>
		/// Reports a change only once loading is finished, whereas DatensatzGeändert reports every
		/// change, including those raised while MaskenLaden fills the form.
		/// </summary>
		private void DatensatzGeändertLoading(object sender, EventArgs e)
		{
			if (! isLoading)
				DatensatzWurdeVerändert();
		}
	
		private void DatensatzGeändert(object sender, EventArgs e)
		{
			DatensatzWurdeVerändert();
		}

		/// <summary>
		/// A cleared selection is stored as 0, which MaskenLaden's positive-number check treats as
		/// no Staffel.
		/// </summary>
		private void OnStaffelChanged(object sender, EventArgs e)
		{
			if (ucStandardStaffel.KalkulationSchema == null)
				aktEinrichtung.StaffelNummer = 0;
			else
				aktEinrichtung.StaffelNummer = ucStandardStaffel.KalkulationSchema.Nummer;
		}

		/// <summary>
		/// Writes to the record on every change with no isLoading check, so it also runs when
		/// MaskenLaden sets the box, storing the same value back. MaschinenKosten, LohnKosten,
		/// FremdleistungsKosten, MaterialKosten and PreiseAusPPS reach the record only through
		/// their handlers, because Speichern does not copy them.
		/// </summary>
		private void OnMaschinenKosten(object sender, EventArgs e)
		{
			aktEinrichtung.MaschinenKosten = cbMaschinenKosten.Checked;
		}

		private void OnLohnKosten(object sender, EventArgs e)
		{
			aktEinrichtung.LohnKosten = cbLohnKosten.Checked;
		}

		private void OnFremdleitungsKosten(object sender, EventArgs e)
		{
			aktEinrichtung.FremdleistungsKosten = cbFremdleistungsKosten.Checked;
		}

		private void OnMaterialKosten(object sender, EventArgs e)
		{
			aktEinrichtung.MaterialKosten = cbMaterialKosten.Checked;
		}

		/// <summary>
		/// Durchlaufzeit and FifoStartDate are written here on change and copied again in
		/// Speichern.
		/// </summary>
		private void OnDurchlaufzeit(object sender, EventArgs e)
		{
			aktEinrichtung.Durchlaufzeit = cbDurchlaufzeit.Checked;
		}

		private void OnFifoChanged(object sender, EventArgs e)
		{
			aktEinrichtung.FifoStartDate = rbFIFODate.Checked;
		}

		/// <summary>
		/// Skipped while loading. With no selection it falls back to the second entry, which needs
		/// at least two items, and returns without applying a schema. Otherwise the selected
		/// wrapper's Schema is written to the record.
		/// </summary>
		private void OnKalkulationsSchemaChanged(object sender, EventArgs e)
		{
			if (IsLoading)
			{
				return;
			}

			DatensatzWurdeVerändert();

			if (cobKalkschema.SelectedItem == null)
			{
				cobKalkschema.SelectedIndex = 1;
				return;
			}

			PPSEinrichtungKalkSchemaWrapper wrap = (PPSEinrichtungKalkSchemaWrapper) cobKalkschema.SelectedItem;
			
			aktEinrichtung.SetPPSKalkulationsSchema(wrap.Schema);

		}

		private void OnPreiseAusPPS(object sender, EventArgs e)
		{
			aktEinrichtung.PreiseAusPPS = cbPreiseAusPPS.Checked;
		}

		/// <summary>
		/// Manual disposition forces automatic removal on BDE off and locks the box, while the
		/// other schemes only re-enable it. This also runs while loading: when the stored scheme is
		/// MANUAL, the box shows unchecked even if AutomatischAuslagernBeiBDE was true, and the
		/// next Speichern stores false.
		/// </summary>
		private void rbDispo_CheckedChanged(object sender, EventArgs e)
		{
			if (rbDispoManual.Checked)
			{
				cbAutoAuslagernBeiBde.Checked = false;
				cbAutoAuslagernBeiBde.Enabled = false;
			}
			else
			{
				cbAutoAuslagernBeiBde.Enabled = true;
			}

			if (! isLoading)
				aktEinrichtung.SetModified();
		}

		/// <summary>
		/// Only marks the record modified outside loading; the chosen scheme itself is copied in
		/// Speichern.
		/// </summary>
		private void rbTerm_CheckedChanged(object sender, EventArgs e)
		{
			if (! isLoading)
				aktEinrichtung.SetModified();
		}

		/// <summary>
		/// Opens the FLS user settings dialog modally; its result does not touch the record or the
		/// form's modified state.
		/// </summary>
		private void buLef_Click(object sender, EventArgs e)
		{
			using (FLSNutzerEinstellungDialog dlg = new FLSNutzerEinstellungDialog())
				dlg.ShowDialog(this);
		}
		
		/// <summary>
		/// The dialog receives the record itself, and only an OK result marks the form as changed.
		/// </summary>
		private void buFLdruck_Click(object sender, EventArgs e)
		{
			using (FremdleistungDruckoptionenDlg dlg = new FremdleistungDruckoptionenDlg(aktEinrichtung))
			{
				if (dlg.ShowDialog(this) == DialogResult.OK)
					DatensatzWurdeVerändert();
			}
		}
		#endregion // Event-Handling
	} // class PPSEinrichtungForm
} // namespace PPS.Einrichtung
