/*
 * Builds the planning-board assignment records (LEFzuordnung) for one production order from the
 * work-step positions directly under its main position, and collects every warning as translated
 * text in the out parameter. For in-house steps it makes one setup entry and one processing entry
 * per machine slot, or up to two machine-less entries when no machine entry comes about, and then
 * stamps the labour counts from a second pass over the same resources. For external steps it makes
 * a single entry, taking price and lead time from Einplaner.GetFLDauerInMinStatic or, failing
 * that, from the position's price scales. New entries that match existing ones loaded via
 * LadeEinträgeFA are kept but flagged IsRedundant. Afterwards every entry gets the order's
 * purchase-document assignments read from the database, and the list is sorted before it is
 * returned.
 */
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Ressourcen;
using ProjektModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using BelegeModul;
using ArtikelModul.Rabatte;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
	{
		#region Methoden

		/// <summary>
		/// Returns new, unsaved assignments for all work-step positions of fa without writing
		/// anything; faGetter and nutzerEinstellungen are handed to every entry's constructor, and
		/// messages gathers all warnings, one per line, even when entries are still returned.
		/// </summary>
		public static List<LEFzuordnung> ErzeugeAusFA(Fertigungsauftrag fa, out string messages, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
		{
			// Every later warning is appended with "\r\n", so the caller receives a multi-line
			// text that is empty when nothing was noticed.
			messages = "";
			// A null order yields an empty list and one message, before any lookup or database
			// access.
			if (fa == null)
			{
				messages = Sprachtools.Translate("Kein Fertigungsauftrag ausgewählt.");
				return new List<LEFzuordnung>();
			}
			// A completed order only produces a warning; the entries are still built in full.
			if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
			{
				messages += Sprachtools.Translate("{0} ist bereits abgeschlossen und sollte daher nicht mehr verplant werden.", new[] { fa.VolleNummer }) + "\r\n";
			}

			// Existing entries of this order, used further down to flag new entries that duplicate
			// an existing position and processing type (or, for external work, position and
			// assignment type).
			var bereitsZugeordnet = LadeEinträgeFA(fa.ID, null, faGetter, nutzerEinstellungen, false);
			var ret = new List<LEFzuordnung>();

			// These three tables are created once per call and passed to GetFLDauerInMinStatic for
			// every external position, so whatever that method stores in them carries over from
			// one position to the next.
			var gestarteteEPs = new Hashtable();
			var gestartetenHT = new Hashtable();
			var altePreise = new Hashtable();
			//use default variante to make calc
			var defaultVariante = fa.Technologie.BasisArtikel.DefaultVariante;

            // Only direct sub-positions of the main position are visited, and only those of type
            // Arbeitsgang produce entries; all other types are skipped silently.
            foreach (var posTech in fa.HauptPosition.UnterPositionen)
            {
                if (posTech.Typ == PositionsTyp.Arbeitsgang)
                {
                    var techPos = posTech.TechPosition;
                    var ag = techPos.Arbeitsgang;
                    // With FarbeNachFA every bar of this order shares the order's colour;
                    // otherwise the colour follows the master operation ID, so positions based on
                    // the same master operation look alike.
                    var barColor = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(fa.ID) : LeitstandEFfarben.GetFarbeArbeitsgang(Arbeitsgang.GetStammArbeitsgangID(ag.ID));
                    // Stays false when the target-minus-good subtraction throws, so a position
                    // whose quantities cannot be compared stays open for time recording.
                    bool fertigungsauftragAbgeschlossen = false;
                    try
                    {
                        // Example: target 10 and good 10 gives rest 0, so time recording counts as
                        // finished; good 4 leaves 6 and it stays open.
                        var rest = posTech.SollMenge - posTech.Gutmenge;
                        fertigungsauftragAbgeschlossen = rest.Wert <= 0;
                    }
                    catch
                    {
                    }
                    
					// Total order quantity in the base article's PPS unit, turned into sales units
					// when the factor is positive; e.g. 120 PPS units with factor 12 gives 10. A
					// factor of 0 or less leaves the value unchanged, which also avoids dividing
					// by zero. The value is the same for every position.
					var produktionsmengeVKE = fa.MengeGesamt.Convert(defaultVariante.BasisArtikel.PPSEinheit).Wert;
					if (defaultVariante.BasisArtikel.FaktorVkZuPPS > 0)
					{
						produktionsmengeVKE /= defaultVariante.BasisArtikel.FaktorVkZuPPS;
					}


                    //Eigenleistung
                    if (techPos.CanEigenleistung)
                    {
                        // Per-step working state: the two lists collect setup and processing
                        // entries until the labour counts are known, hasRess records whether any
                        // machine entry was made, and hasError stops the missing-processing-time
                        // warning from appearing twice.
                        var tempMaschinenString = "";
                        var sumAnzBearbeiter = 0;
                        var sumAnzEinrichter = 0;
                        var anzRessource = 0;
                        var eigenleistung = ag.Eigenleistung;
                        var hasError = false;
                        var listRuestZeiten = new List<LEFzuordnung>();
                        var listBearbeitungsZeiten = new List<LEFzuordnung>();
                        var hasRess = false;
                        // First pass covers machines only: a Maschine counts as one slot, a
                        // Maschinenpool as its AnzahlRessourcen. Any other resource type gives
                        // zero slots and so no entries here; labour resources are counted in the
                        // second pass.
                        foreach (var r in eigenleistung.Ressourcen)
                        {
                            // Reset for each resource so a pool does not inherit the previous
                            // machine's name as its comment.
                            anzRessource = 0;
                            tempMaschinenString = "";
                            if (r.Ressource is Maschine)
                            {
                                tempMaschinenString = r.Ressource.Bezeichnung;
                                anzRessource = 1;
                            }
                            else if (r.Ressource is PPS.Ressourcen.Pool.Maschinenpool)
                            {
                                anzRessource = r.AnzahlRessourcen;
                            }
                            // Setup time (TA) converted to unit 12; ConvertTo changes the object
                            // in place, as the following check reads einrichter.Wert directly.
                            var einrichter = new WertEinheit(eigenleistung.Zeitobjekt.NullsafeTA);
                            einrichter.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                            // One setup entry per machine slot, each carrying the full setup time.
                            // A pool with 3 machines therefore yields 3 setup entries.
                            if (r.Einrichter && einrichter.Wert > 0)
                            {
                                for (int i = 0; i < anzRessource; i++)
                                {
                                    var fe = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                    fe.agID = ag.ID;
                                    fe.artikelNummer = defaultVariante.Nummer;
                                    fe.artikelBezeichnung = defaultVariante.Bezeichnung;
                                    fe.bearbTyp = Bearbeitungstyp.Rüst;
                                    fe.belegPosID = 0;
                                    fe.bezAG = ag.Bezeichnung;
                                    fe.bezeichnung = ag.Bezeichnung;
                                    fe.bezFA = fa.VolleNummer;
                                    // Start and end are set to LeitstandEF.MINDATE instead of a
                                    // real time; the same holds for every entry built in this
                                    // method.
                                    fe.endeZeitUTC = LeitstandEF.MINDATE;
                                    fe.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                    fe.fertigungsauftragStatus = fa.Status;
                                    fe.faID = fa.ID;
                                    fe.fapAgID = posTech.ID;
                                    fe.IsEigenleistung = true;
                                    fe.kommentar = tempMaschinenString;
                                    fe.lefAblageID = 0;
                                    fe.lefMaschineID = 0;
                                    fe.mengeAGsoll = (int)posTech.MengeAGSoll;
                                    // Setup time is taken once and is not multiplied by the step
                                    // quantity, unlike processing time.
                                    fe.nettoMinutenAGEL = (int)einrichter.Wert;
                                    fe.nettoMinuten = (int)einrichter.Wert;
                                    fe.nummerAG = ag.Nummer;
                                    fe.PositionAGinFA = posTech.PositionsNummer;
                                    fe.preisFL = 0;
                                    // Setup entries always get the ratio 1 on every day type,
                                    // whatever TSMaschNettoEnabled says.
                                    fe.tsMaschNettoRatioFeiertag = 1;
                                    fe.tsMaschNettoRatioSamstag = 1;
                                    fe.tsMaschNettoRatioSonntag = 1;
                                    fe.tsMaschNettoRatioWerktag = 1;
                                    fe.startZeitUTC = LeitstandEF.MINDATE;
                                    fe.variantenID = defaultVariante.ID;
                                    fe.zeiterfassungAbgeschlossenFA = fertigungsauftragAbgeschlossen;
                                    fe.ZeiterfassungAbgeschlossenManuell = false;
                                    fe.ZeiterfassungAusFA = true;
                                    fe.zuordTyp = LEFzuordnungTyp.MASCHINE;
                                    fe.ekpManuell = defaultVariante.EKPmanuell;
                                    fe.prodMengeVKE = produktionsmengeVKE;
                                    // faEnde is only set when a desired finish date exists;
                                    // otherwise it keeps whatever the constructor gave it.
                                    if (fa.WunschFertig != null)
                                    {
                                        fe.faEnde = fa.WunschFertig.Date;
                                    }
                                    fe.zeichnungsnummer = fa.ZeichnungsNummer;

                                    fe.BgColor = barColor;
                                    fe.fertigungsauftrag = fa;
                                    hasRess = true;
                                    listRuestZeiten.Add(fe);
                                }
                            }
                            else if (r.Einrichter && einrichter.Wert == 0 && anzRessource > 0)
                            {
                                messages += Sprachtools.Translate("Position {0} ist keine Rüstzeit hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                            }
                            // Machine processing time per piece (TSMasch), converted in place the
                            // same way as the setup time.
                            var bearbeiter = new WertEinheit(eigenleistung.Zeitobjekt.NullsafeTSMasch);
                            bearbeiter.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                            if (r.Bearbeiter && bearbeiter.Wert > 0)
                            {
                                for (int i = 0; i < anzRessource; i++)
                                {
                                    var fe = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                    fe.agID = ag.ID;
                                    fe.artikelNummer = defaultVariante.Nummer;
                                    fe.artikelBezeichnung = defaultVariante.Bezeichnung;
                                    fe.bearbTyp = Bearbeitungstyp.Durchlauf;
                                    fe.belegPosID = 0;
                                    fe.bezAG = ag.Bezeichnung;
                                    fe.bezeichnung = ag.Bezeichnung;
                                    fe.bezFA = fa.VolleNummer;
                                    fe.endeZeitUTC = LeitstandEF.MINDATE;
                                    fe.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                    fe.fertigungsauftragStatus = fa.Status;
                                    fe.lefAblageID = 0;
                                    fe.lefMaschineID = 0;
                                    fe.mengeAGsoll = (int)posTech.MengeAGSoll;
                                    // Processing time scales with the target quantity, and the int
                                    // cast truncates: 25 pieces at 3.5 gives 87.5, stored as 87.
                                    // mengeAGsoll is truncated the same way.
                                    fe.nettoMinutenAGEL = (int)(posTech.MengeAGSoll * bearbeiter.Wert);
                                    fe.nettoMinuten = (int)(posTech.MengeAGSoll * bearbeiter.Wert);
                                    fe.faID = fa.ID;
                                    fe.fapAgID = posTech.ID;
                                    fe.IsEigenleistung = true;
                                    fe.kommentar = tempMaschinenString;
                                    fe.nummerAG = ag.Nummer;
                                    fe.PositionAGinFA = posTech.PositionsNummer;
                                    fe.preisFL = 0;
                                    fe.ekpManuell = defaultVariante.EKPmanuell;
                                    fe.prodMengeVKE = produktionsmengeVKE;
                                    if (fa.WunschFertig != null)
                                    {
                                        fe.faEnde = fa.WunschFertig.Date;
                                    }
                                    // The day-type ratios come from the time object only when it
                                    // enables them; otherwise all four stay at 1.
                                    if (ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
                                    {
                                        fe.tsMaschNettoRatioFeiertag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
                                        fe.tsMaschNettoRatioSamstag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
                                        fe.tsMaschNettoRatioSonntag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
                                        fe.tsMaschNettoRatioWerktag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
                                    }
                                    else
                                    {
                                        fe.tsMaschNettoRatioFeiertag = 1;
                                        fe.tsMaschNettoRatioSamstag = 1;
                                        fe.tsMaschNettoRatioSonntag = 1;
                                        fe.tsMaschNettoRatioWerktag = 1;
                                    }
                                    fe.startZeitUTC = LeitstandEF.MINDATE;
                                    fe.variantenID = defaultVariante.ID;
                                    fe.zeiterfassungAbgeschlossenFA = fertigungsauftragAbgeschlossen;
                                    fe.ZeiterfassungAbgeschlossenManuell = false;
                                    fe.ZeiterfassungAusFA = true;
                                    fe.zuordTyp = LEFzuordnungTyp.MASCHINE;

                                    fe.BgColor = barColor;
                                    fe.fertigungsauftrag = fa;
                                    fe.zeichnungsnummer = fa.ZeichnungsNummer;
                                    hasRess = true;
                                    listBearbeitungsZeiten.Add(fe);
                                }
                            }
                            else if (r.Bearbeiter && bearbeiter.Wert == 0 && anzRessource > 0)
                            {
                                messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                                // Marks the step so the fallback below does not add the same
                                // warning a second time.
                                hasError = true;
                            }
                        }

                        //wenn keine ressourcen bzw keine passenden ressourcen in der Kalkulation stehen
                        if (!hasRess)
                        {
                            // Fallback when no machine entry was made, for example when the step
                            // lists only labour or every machine time was zero. Pass 0 builds a
                            // setup entry from TA with quantity 1, and pass 1 a processing entry
                            // from the labour time TSLohn times the target quantity.
                            for (int i = 0; i < 2; ++i)
                            {
                                WertEinheit wert;
                                decimal mengeAG;
                                if (i == 0)
                                {
                                    wert = new WertEinheit(eigenleistung.Zeitobjekt.NullsafeTA);
                                    mengeAG = 1;
                                }
                                else
                                {
                                    wert = new WertEinheit(eigenleistung.Zeitobjekt.NullsafeTSLohn);
                                    mengeAG = posTech.MengeAGSoll;
                                }
                                wert.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                                // A zero time creates no entry. Only a missing processing time
                                // (pass 1) is reported, and only if not already reported.
                                if (wert.Wert > 0)
                                {
                                    var fe = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                    fe.agID = ag.ID;
                                    fe.artikelNummer = defaultVariante.Nummer;
                                    fe.artikelBezeichnung = defaultVariante.Bezeichnung;
                                    fe.bearbTyp = i == 0 ? Bearbeitungstyp.Rüst : Bearbeitungstyp.Durchlauf;
                                    fe.belegPosID = 0;
                                    fe.bezAG = ag.Bezeichnung;
                                    fe.bezeichnung = ag.Bezeichnung;
                                    fe.bezFA = fa.VolleNummer;
                                    fe.endeZeitUTC = LeitstandEF.MINDATE;
                                    fe.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                    fe.fertigungsauftragStatus = fa.Status;
                                    fe.lefAblageID = 0;
                                    fe.lefMaschineID = 0;
                                    fe.mengeAGsoll = (int)posTech.MengeAGSoll;
                                    fe.nettoMinutenAGEL = (int)(mengeAG * wert.Wert);
                                    fe.nettoMinuten = (int)(mengeAG * wert.Wert);
                                    fe.faID = fa.ID;
                                    fe.fapAgID = posTech.ID;
                                    fe.IsEigenleistung = true;
                                    // Fallback entries are labelled as having no machine, instead
                                    // of carrying a machine name.
                                    fe.kommentar = Sprachtools.Translate("keine Maschine");
                                    fe.nummerAG = ag.Nummer;
                                    fe.PositionAGinFA = posTech.PositionsNummer;
                                    fe.preisFL = 0;
                                    fe.ekpManuell = defaultVariante.EKPmanuell;
                                    fe.prodMengeVKE = produktionsmengeVKE;
                                    if (fa.WunschFertig != null)
                                    {
                                        fe.faEnde = fa.WunschFertig.Date;
                                    }
                                    // Only the processing entry (i == 1) can take the day-type
                                    // ratios; the setup entry always keeps 1.
                                    if (ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled && i == 1)
                                    {
                                        fe.tsMaschNettoRatioFeiertag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioFeiertag;
                                        fe.tsMaschNettoRatioSamstag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSamstag;
                                        fe.tsMaschNettoRatioSonntag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioSonntag;
                                        fe.tsMaschNettoRatioWerktag = (double)ag.Eigenleistung.Zeitobjekt.TSmaschNettoRatioWerktag;
                                    }
                                    else
                                    {
                                        fe.tsMaschNettoRatioFeiertag = 1;
                                        fe.tsMaschNettoRatioSamstag = 1;
                                        fe.tsMaschNettoRatioSonntag = 1;
                                        fe.tsMaschNettoRatioWerktag = 1;
                                    }
                                    fe.startZeitUTC = LeitstandEF.MINDATE;
                                    fe.variantenID = defaultVariante.ID;
                                    fe.zeiterfassungAbgeschlossenFA = fertigungsauftragAbgeschlossen;
                                    fe.ZeiterfassungAbgeschlossenManuell = false;
                                    fe.ZeiterfassungAusFA = true;
                                    fe.zuordTyp = LEFzuordnungTyp.MASCHINE;

                                    fe.BgColor = barColor;
                                    fe.fertigungsauftrag = fa;
                                    fe.zeichnungsnummer = fa.ZeichnungsNummer;
                                    if (i == 0)
                                        listRuestZeiten.Add(fe);
                                    else
                                        listBearbeitungsZeiten.Add(fe);
                                }
                                else if (!hasError && i == 1)
                                {
                                    messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                                    hasError = true;
                                }
                            }
                        }

                        // Second pass counts labour: an Arbeitskraft is 1, a Lohnpool its
                        // AnzahlRessourcen, and an ArbeitskraftGruppe its number of sub-resources.
                        // A resource flagged for both roles adds to both sums; e.g. one worker in
                        // both roles plus a pool of 2 processors gives 1 setup person and 3
                        // processors.
                        sumAnzBearbeiter = 0;
                        sumAnzEinrichter = 0;
                        foreach (var r in eigenleistung.Ressourcen)
                        {
                            var thisAnzRess = 0;
                            if (r.Ressource is Arbeitskraft)
                            {
                                thisAnzRess = 1;
                            }
                            else if (r.Ressource is PPS.Ressourcen.Pool.Lohnpool)
                            {
                                thisAnzRess = r.AnzahlRessourcen;
                            }
                            else if (r.Ressource is ArbeitskraftGruppe)
                            {
                                thisAnzRess = ArbeitskraftGruppe.GetAnzahlSubRessourcen(r.Ressource.ID);
                            }
                            if (r.Einrichter)
                                sumAnzEinrichter += thisAnzRess;
                            if (r.Bearbeiter)
                                sumAnzBearbeiter += thisAnzRess;
                        }

                        // The labour counts are only known after the second pass, so they are
                        // stamped here; every setup entry of the step gets the same count.
                        foreach (var fe in listRuestZeiten)
                        {
                            fe.anzahlMitarbeiter = sumAnzEinrichter;
                            // An entry that matches an existing one by position and processing
                            // type is still returned, only flagged, and each such entry adds its
                            // own message. Three machine slots therefore produce three messages.
                            foreach (var f in bereitsZugeordnet)
                            {
                                if (f.fapAgID == fe.fapAgID && f.bearbTyp == fe.bearbTyp)
                                {
                                    fe.IsRedundant = true;
                                    messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Rüstzeit hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                                    break;
                                }
                            }
                            ret.Add(fe);
                        }
                        foreach (var fe in listBearbeitungsZeiten)
                        {
                            fe.anzahlMitarbeiter = sumAnzBearbeiter;
                            foreach (var f in bereitsZugeordnet)
                            {
                                if (f.fapAgID == fe.fapAgID && f.bearbTyp == fe.bearbTyp)
                                {
                                    fe.IsRedundant = true;
                                    messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Bearbeitungszeit hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                                    break;
                                }
                            }
                            ret.Add(fe);
                        }
                    }
                    else if (techPos.CanFremdleistung)
                    {
                        // External work is used only when the step cannot be done in-house. Price,
                        // supplier text and lead time come from the planner, and anyPrice tells
                        // whether a price was found at all.
                        var lieferZeit = PPS.Planung.Kapazitätsplanung.Einplanung.Einplaner.GetFLDauerInMinStatic(techPos, fa, true, gestarteteEPs, gestartetenHT, altePreise, out decimal preis, out string lieferantenString, out bool anyPrice);
                        if (anyPrice)
                        {
                            // A price found but equal to 0 is kept; the user is only warned.
                            if (preis == 0)
                            {
                                messages += Sprachtools.Translate("Position {0}: Der Preis der Fremdleistung ist in der Kalkulation mit 0 angegegeben.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                            }
                        }
                        else
                        {
                            // Without a price, the position's price scales are searched for the
                            // lowest positive first price-list value among valid scales that fit
                            // the target quantity. Example: a from-quantity scale at 10 pieces
                            // costing 5.00 and one at 50 pieces costing 4.00 give 4.00 for 60
                            // pieces but 5.00 for 20 pieces.
                            var stueckpreise = RabattCollection.TechnologiePositionStaffelpreise(techPos.ID);
                            Rabatt lastValid = null;
                            decimal lastValidPreis = 0;
                            foreach (var r in stueckpreise.Rabatte)
                            {
                                // The first fitting scale is accepted while nothing has been
                                // chosen yet; after that a scale is only considered when it is
                                // cheaper than the current choice.
                                if (lastValidPreis == 0 || r.Preisliste[0] < lastValidPreis)
                                {
                                    if (r.IsGültig() && r.Preisliste[0] > 0)
                                    {
                                        // "From quantity" types need the target quantity to be at
                                        // least the scale quantity; "up to quantity" types need it
                                        // to be at most the scale quantity. Scale types outside
                                        // these six never match.
                                        if (
                                            (posTech.MengeAGSoll >= r.Menge && (r.RabattTyp == RabattTyp.FestpreisAbMenge || r.RabattTyp == RabattTyp.NachlassFestAbMenge || r.RabattTyp == RabattTyp.RabattAbMenge))
                                            ||
                                            (posTech.MengeAGSoll <= r.Menge && (r.RabattTyp == RabattTyp.FestpreisBisMenge || r.RabattTyp == RabattTyp.AufschlagFestBisMenge || r.RabattTyp == RabattTyp.AufschlagProzentBisMenge)))
                                        {
                                            lastValidPreis = r.Preisliste[0];
                                            lastValid = r;
                                        }
                                    }
                                }
                            }
                            // Stays 0 when no scale fits, and then leads to a zero external price
                            // below.
                            preis = lastValidPreis;
                            if (lastValid == null)
                            {
                                messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel ", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                            }
                            else
                            {
                                // A lead time on the chosen scale replaces the planner's lead
                                // time; ConvertTo changes the scale's own Lieferzeit object in
                                // place before it is truncated to int.
                                if (lastValid.Lieferzeit != null)
                                {
                                    lastValid.Lieferzeit.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                                    lieferZeit = (int)lastValid.Lieferzeit.Wert;
                                }
                                // Tells the user which scale and supplier were used, with the
                                // price shown in the currency of the current user's client.
                                messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel {1} von Lieferant {2} verwendet ({3} {4}).", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"", Rabatt.MengeFormat(lastValid.Menge, lastValid.RabattTyp), lastValid.Lieferantenbezeichnung, preis.ToString("n2"), Benutzerverwaltung.User.Current.Mandant.Währung.WKZ }) + "\r\n";
                            }
                        }

                        // A missing lead time is replaced by two days: 60 × 24 × 2 = 2880, the
                        // same figure the message states.
                        if (lieferZeit == 0)
                        {
                            messages += Sprachtools.Translate("Position {0}: Es wurde keine Lieferzeit für die Fremdleistung gefunden. Angenommene Lieferzeit 2d", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                            lieferZeit = 60 * 24 * 2;
                        }

                        var fe = new LEFzuordnung(faGetter, nutzerEinstellungen);
                        fe.agID = ag.ID;
                        // External entries carry no staff, unlike in-house entries, whose counts
                        // come from the labour pass.
                        fe.anzahlMitarbeiter = 0;
                        fe.artikelNummer = defaultVariante.Nummer;
                        fe.artikelBezeichnung = defaultVariante.Bezeichnung;
                        fe.bearbTyp = Bearbeitungstyp.Durchlauf;
                        fe.belegPosID = 0;
                        fe.bezAG = ag.Bezeichnung;
                        fe.bezeichnung = ag.Bezeichnung;
                        fe.bezFA = fa.VolleNummer;
                        fe.endeZeitUTC = LeitstandEF.MINDATE;
                        fe.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                        fe.fertigungsauftragStatus = fa.Status;
                        fe.faID = fa.ID;
                        fe.fapAgID = posTech.ID;
                        fe.IsEigenleistung = false;
                        // The supplier prefix appears only when the planner returned supplier
                        // text; otherwise the comment stays empty.
                        fe.kommentar = lieferantenString != "" ? Sprachtools.Translate("Lieferant") + ": " + lieferantenString : "";
                        fe.lefAblageID = 0;
                        fe.lefMaschineID = 0;
                        fe.mengeAGsoll = (int)posTech.MengeAGSoll;
                        fe.nettoMinutenAGEL = lieferZeit;
                        fe.nettoMinuten = lieferZeit;
                        fe.nummerAG = ag.Nummer;
                        fe.PositionAGinFA = posTech.PositionsNummer;
                        // Stored price is the unit price times the target quantity, e.g. 4.00 × 60
                        // = 240.00.
                        fe.preisFL = preis * posTech.MengeAGSoll;
                        fe.tsMaschNettoRatioFeiertag = 1;
                        fe.tsMaschNettoRatioSamstag = 1;
                        fe.tsMaschNettoRatioSonntag = 1;
                        fe.tsMaschNettoRatioWerktag = 1;
                        fe.startZeitUTC = LeitstandEF.MINDATE;
                        fe.variantenID = defaultVariante.ID;
                        fe.zeiterfassungAbgeschlossenFA = fertigungsauftragAbgeschlossen;
                        fe.ZeiterfassungAbgeschlossenManuell = false;
                        fe.ZeiterfassungAusFA = true;
                        fe.zuordTyp = LEFzuordnungTyp.FREMDLEISTER;
                        fe.ekpManuell = defaultVariante.EKPmanuell;
                        fe.prodMengeVKE = produktionsmengeVKE;
                        if (fa.WunschFertig != null)
                        {
                            fe.faEnde = fa.WunschFertig.Date;
                        }
                        fe.BgColor = barColor;
                        fe.fertigungsauftrag = fa;
                        fe.zeichnungsnummer = fa.ZeichnungsNummer;
                        ret.Add(fe);
                        // For external work a duplicate is detected by position and assignment
                        // type rather than by processing type. The entry is already in ret, so the
                        // flag still reaches the returned list.
                        foreach (var f in bereitsZugeordnet)
                        {
                            if (f.fapAgID == fe.fapAgID && f.zuordTyp == fe.zuordTyp)
                            {
                                fe.IsRedundant = true;
                                messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen hinterlegt.", new[] { posTech.PositionsNummer + " - \"" + ag.Bezeichnung + "\"" }) + "\r\n";
                                break;
                            }
                        }
                    }
                }

            }

			string strsql;
			// Reads every purchase-document position linked to this order, with quantity, price,
			// exchange rate, tax rate and due dates, and joins the article's VK-to-PPS factor.
			strsql = "SELECT b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS, p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, fz.fpmenge AS zuomenge, p.dateLieferfrist,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, p.abelegpositionsnummer, p.dateFaellig2 " +
			         "FROM feauftragbelegzuordnung fz " +
			         "JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
			         "JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
			         "JOIN varianten v on v.variantenid=p.artikelid JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid " +
			         "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
			         "WHERE fz.feauftragid=" + fa.ID;

			using (var rdr = User.Current.Datenbankverbindung.getResultReaderEx(strsql))
			{
				while (rdr.Read())
				{
					// Unit price: total divided by quantity when the quantity is positive, then by
					// the exchange rate when it is non-zero.
					decimal preis = rdr.GetDecimal("fpGesamtpreis");
					if (rdr.GetDecimal("fpMenge") > 0)
					{
						preis /= rdr.GetDecimal("fpMenge");
					}
					var kurs = rdr.GetNullsafeDecimal("fpkurs");
					if (kurs != 0)
					{
						preis /= kurs;
					}
					// When ebruttonetto is 0 the price is divided by 1 plus the tax rate in
					// percent; e.g. 238 for 2 pieces at rate 1 and 19 % gives 119, then 100.
					if (!rdr.IsDBNull("ebruttonetto") && rdr.GetInt16("ebruttonetto") == 0)
					{
						var steuersatz = 1 + (new decimal(0.01) * rdr.GetNullsafeDecimal("fpsteuersatz"));
						// Only a tax rate of -100 % makes the divisor 0; that case skips the
						// division.
						if (steuersatz != 0)
						{
							preis /= steuersatz;
						}
					}
					// Assigned quantity is turned into sales units when the factor is positive,
					// e.g. 24 / 12 = 2.
					var menge = rdr.GetDecimal("zuomenge");
					
					if (rdr.GetDecimal("fpFaktorVKzuPPS") > 0)
					{
						menge /= rdr.GetDecimal("fpFaktorVKzuPPS");
					}
					// The due date normally comes from dateLieferfrist. For the one belegtyp value
					// tested here it comes from dateFaellig2 instead, or DateTime.MinValue when
					// that column is null.
					DateTime faell = rdr.GetDateTime("dateLieferfrist");
					if (rdr.GetInt32("belegtyp") == -2147483647)
					{
						if (rdr.IsDBNull("dateFaellig2"))
						{
							faell = DateTime.MinValue;
						}
						else
						{
							faell = rdr.GetDateTime("dateFaellig2");
						}
					}
					// The document label joins the short code of the document type with the
					// document number.
					var x = new LEFbelegZuordnung(rdr.GetInt32("zuordnungid"), rdr.GetInt32("bestellungartikelpositionenid"), rdr.GetString("abelegpositionsnummer"), BelegeModul.BelegeToolkit.BelegTypKurzzeichen((BelegTyp)rdr.GetInt32("belegtyp")) + rdr.GetInt64("belegnummer"), rdr.GetString("kundennummer"), rdr.GetString("alieferantenbez"),
						preis,
						menge, rdr.GetInt32("artikelid"), faell
						);
					// Each returned entry, flagged redundant or not, receives every purchase
					// assignment of the order, not only the ones belonging to its own position.
					foreach (var l in ret)
					{
						l.belegZuordnungen.Add(x);
					}

				}
			}

			// The result is sorted by QuickSortNachZugehörigkeit with LEFzugehörigkeit.IGNORIEREN.
			// An order with no work-step positions still passes through and returns an empty list.
			return QuickSortNachZugehörigkeit(ret, LEFzugehörigkeit.IGNORIEREN, true, false);
		}

		#endregion

        public void Reject()
        {
            
        }

        public void SetModified()
        {
            
        }
    }
}
