/*
 * Turns one production order into unscheduled planning-board entries, one set per work step, and
 * returns them sorted. Work steps that can be done in-house yield setup and run entries per
 * machine, or machine-less fallback entries, with staff counts from the step's resources. Work
 * steps that can only be bought in yield one external-service entry, priced from the calculation
 * or from the cheapest fitting price tier. Entries that match already-saved ones are flagged
 * rather than dropped, and every entry finally gets the purchase document positions linked to the
 * order. Warnings collect in the out string, one line each ending in CR LF, and never stop the
 * build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using WaWi.Artikel.Rabatte;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        #region Konstruktoren
        /// <summary>
        /// Each warning is appended to messages, so a caller gets the full list of problems with
        /// one call. A null order returns an empty list at once. A closed order only adds a warning
        /// and is still processed. Every new entry receives the same faGetter and user settings
        /// through its constructor.
        /// </summary>
        public static List<LEFzuordnung> ErzeugeAusFA(Fertigungsauftrag fa, out string messages, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // The out parameter must be assigned on every path, so it starts empty and later steps
            // only append to it.
            messages = "";

            if (fa == null)
            {
                messages = Sprachtools.Translate("Kein Fertigungsauftrag ausgewählt.");
                return new();
            }
            else if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
            {
                // Only a warning: unlike the null case there is no return, so a closed order still
                // produces entries.
                messages += Sprachtools.Translate("{0} ist bereits abgeschlossen und sollte daher nicht mehr verplant werden.", fa.VolleNummer) + "\r\n";
            }


            // Entries already stored for this order are loaded once and used later only to flag
            // new entries that would repeat them; they are never merged into the result.
            var vorhandeneEinträge = LadeEinträgeFA(fa.ID, null, faGetter, nutzerEinstellungen, false);
            var zuordnungen = new List<LEFzuordnung>();

            //Alle fremdleistungen mit ihren Preisen ermitteln
            Dictionary<int, int> fpDauerInMin = new();
            // These dictionaries are created once per call and passed into every external-service
            // duration lookup. Whatever that lookup stores in them therefore carries over from one
            // work step of the order to the next.
            Dictionary<int, int> arbeitstageUntilLieferpunkt = new();
            Dictionary<int, int> faktorMManueller = new();

            // All entries, whatever their work step, take article number, name and variant ID from
            // the default variant of the technology's base article.
            var variante = fa.Technologie.BasisArtikel.DefaultVariante;

            //für jeden Arbeitsgang im Fertigungsauftrag
            foreach (FertigungsauftragPosition ag in fa.HauptPosition.UnterPositionen)
            {
                // Only children of the main position typed as work steps are turned into entries;
                // every other position type is skipped.
                if (ag.Typ != FAPositionsTyp.Arbeitsgang)
                {
                    continue;
                }

                TechnologiePosition tp = ag.TechPosition;
                Arbeitsgang arbeitsgang = tp.Arbeitsgang;

                // The setting decides whether all steps of one order share the order's colour or
                // whether each step is coloured by its master work step ID.
                var farbe = nutzerEinstellungen.FarbeNachFA ? LeitstandEFfarben.GetFarbeFertigungsauftrag(fa.ID) : LeitstandEFfarben.GetFarbeArbeitsgang(Arbeitsgang.GetStammArbeitsgangID(arbeitsgang.ID));

                // Starts as true, so if the target-minus-good subtraction below throws, the step
                // still counts as finished for time recording.
                bool zeitAbgeschlossen = true;
                try
                {
                    // True when the good quantity has reached or passed the target, for example
                    // target 10 and good 10 gives 0, which is finished.
                    zeitAbgeschlossen = (ag.SollMenge - ag.Gutmenge).Wert <= 0;
                }
                catch
                {
                }

                // The order's total quantity in the base article's PPS unit, divided by the
                // stock-to-PPS factor when that factor is positive. For example 500 with factor 10
                // gives 50. It does not depend on the work step, so every entry of the order gets
                // the same value.
                decimal produzierteMenge = fa.MengeGesamt.Convert(variante.BasisArtikel.PPSEinheit).Wert;
                if (variante.BasisArtikel.FaktorLagerZuPPS > 0)
                {
                    produzierteMenge /= variante.BasisArtikel.FaktorLagerZuPPS;
                }

                #region Eigenleistung erzeugen
                // In-house work is checked first. The continue at the end of this block means a
                // step that can be done in-house never also gets an external-service entry.
                if (tp.CanEigenleistung)
                {
                    string kom = "";
                    int anzahlEinrichter = 0;
                    int anzahlBearbeiter = 0;
                    int anzahlMaschinen = 0;

                    // Setup and run entries are gathered in separate lists so that the setup
                    // entries later get the setter count and the run entries the operator count.
                    Eigenleistung el = arbeitsgang.Eigenleistung;

                    // Set when a run entry was wanted but had no run time. It keeps the fallback
                    // below from adding the same "no processing time" warning a second time.
                    bool keineMaschine = false;

                    List<LEFzuordnung> maschinenzuordnungenRüst = new();
                    List<LEFzuordnung> maschinenzuordnungenBearb = new();

                    // Stays false when no resource produced any machine entry. That triggers the
                    // fallback that creates entries without a machine.
                    bool erzeugt = false;

                    #region Liste der Ressourcen durchgehen
                    foreach (EigenleistungRessourcen er in el.Ressourcen)
                    {
                        // Reset for each resource. Staff resources leave the machine count at 0,
                        // so the loops below create nothing for them and the zero-time warnings
                        // are skipped.
                        anzahlMaschinen = 0;
                        kom = "";

                        // A single machine adds one entry per time type and puts its name in the
                        // comment. A machine pool adds as many entries as the resource count says,
                        // with an empty comment.
                        if (er.Ressource is Maschine)
                        {
                            kom = ((Maschine)er.Ressource).Bezeichnung;
                            anzahlMaschinen = 1;
                        }
                        else if (er.Ressource is Maschinenpool)
                        {
                            anzahlMaschinen = er.AnzahlRessourcen;
                        }

                        // Setup time is read from the NullsafeTS value and converted to unit 12
                        // before the check against zero.
                        var zeit = new WertEinheit(el.Zeitobjekt.NullsafeTS);
                        zeit.ConvertTo(EinheitenTabelle.GetEinheitByID(12));

                        #region RUEST
                        // One setup entry per machine, for example three for a pool of three.
                        // Setup time is not multiplied by the quantity, because each entry gets
                        // the converted time truncated to an int.
                        if (er.Einrichter && zeit.Wert > 0)
                        {
                            for (int i = 0; i < anzahlMaschinen; i++)
                            {
                                var neuRUEST = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                neuRUEST.agID = arbeitsgang.ID;
                                neuRUEST.artikelNummer = variante.Nummer;
                                neuRUEST.artikelBezeichnung = variante.Bezeichnung;
                                neuRUEST.bearbTyp = Bearbeitungstyp.Rüst;
                                neuRUEST.belegPosID = 0;
                                neuRUEST.bezAG = arbeitsgang.Bezeichnung;
                                neuRUEST.bezeichnung = arbeitsgang.Bezeichnung;
                                neuRUEST.bezFA = fa.VolleNummer;
                                // Start and end are both set to LeitstandEF.MINDATE, the same as
                                // for every other new entry in this method.
                                neuRUEST.endeZeitUTC = LeitstandEF.MINDATE;
                                neuRUEST.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                neuRUEST.fertigungsauftragStatus = fa.Status;
                                neuRUEST.faID = fa.ID;
                                neuRUEST.fapAgID = ag.ID;
                                neuRUEST.IsEigenleistung = true;
                                neuRUEST.kommentar = kom;
                                neuRUEST.lefAblageID = 0;
                                neuRUEST.lefMaschineID = 0;
                                // The target quantity is truncated to int here, while the run
                                // minutes below multiply the untruncated quantity.
                                neuRUEST.mengeAGsoll = (int)ag.MengeAGSoll;
                                neuRUEST.nettoMinutenAGEL = (int)zeit.Wert;
                                neuRUEST.nettoMinuten = (int)zeit.Wert;
                                neuRUEST.nummerAG = arbeitsgang.Nummer;
                                neuRUEST.PositionAGinFA = ag.PositionsNummer;
                                neuRUEST.preisFL = 0;
                                // Setup entries always use ratio 1 for every day type, even when
                                // net machine ratios are enabled for the step.
                                neuRUEST.tsMaschNettoRatioFeiertag = 1;
                                neuRUEST.tsMaschNettoRatioSamstag = 1;
                                neuRUEST.tsMaschNettoRatioSonntag = 1;
                                neuRUEST.tsMaschNettoRatioWerktag = 1;
                                neuRUEST.startZeitUTC = LeitstandEF.MINDATE;
                                neuRUEST.variantenID = variante.ID;
                                neuRUEST.zeiterfassungAbgeschlossenFA = zeitAbgeschlossen;
                                neuRUEST.ZeiterfassungAbgeschlossenManuell = false;
                                neuRUEST.ZeiterfassungAusFA = true;
                                neuRUEST.zuordTyp = LEFzuordnungTyp.MASCHINE;
                                neuRUEST.ekpManuell = variante.EKPmanuell;
                                neuRUEST.prodMengeVKE = produzierteMenge;
                                if (fa.WunschFertig != null)
                                {
                                    neuRUEST.faEnde = fa.WunschFertig.Date;
                                }
                                neuRUEST.zeichnungsnummer = fa.ZeichnungsNummer;
                                neuRUEST.BgColor = farbe;
                                neuRUEST.fertigungsauftrag = fa;

                                // Marks that a machine entry exists, so the machine-less fallback
                                // is skipped for this step.
                                erzeugt = true;
                                maschinenzuordnungenRüst.Add(neuRUEST);
                            }
                        }
                        else if (er.Einrichter && zeit.Wert == 0 && anzahlMaschinen > 0)
                        {
                            // Warned only when the resource is a setter with at least one machine
                            // and the converted setup time is exactly zero.
                            messages += Sprachtools.Translate("Position {0} ist keine Rüstzeit hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                        }
                        #endregion
                        #region Durchlauf
                        // Run time per piece comes from the NullsafeTPMasch value, converted to
                        // the same unit as the setup time.
                        zeit = new WertEinheit(el.Zeitobjekt.NullsafeTPMasch);
                        zeit.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                        if (er.Bearbeiter && zeit.Wert > 0)
                        {
                            for (int i = 0; i < anzahlMaschinen; i++)
                            {
                                var neuDURCH = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                neuDURCH.agID = arbeitsgang.ID;
                                neuDURCH.artikelNummer = variante.Nummer;
                                neuDURCH.artikelBezeichnung = variante.Bezeichnung;
                                neuDURCH.bearbTyp = Bearbeitungstyp.Durchlauf;
                                neuDURCH.belegPosID = 0;
                                neuDURCH.bezAG = arbeitsgang.Bezeichnung;
                                neuDURCH.bezeichnung = arbeitsgang.Bezeichnung;
                                neuDURCH.bezFA = fa.VolleNummer;
                                neuDURCH.endeZeitUTC = LeitstandEF.MINDATE;
                                neuDURCH.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                neuDURCH.fertigungsauftragStatus = fa.Status;
                                neuDURCH.lefAblageID = 0;
                                neuDURCH.lefMaschineID = 0;
                                neuDURCH.mengeAGsoll = (int)ag.MengeAGSoll;
                                // Run minutes are the time per piece times the target quantity,
                                // truncated. For example 2.5 times 3 gives 7.5, stored as 7. Every
                                // machine entry of the pool gets the full amount.
                                neuDURCH.nettoMinutenAGEL = (int)(ag.MengeAGSoll * zeit.Wert);
                                neuDURCH.nettoMinuten = (int)(ag.MengeAGSoll * zeit.Wert);
                                neuDURCH.faID = fa.ID;
                                neuDURCH.fapAgID = ag.ID;
                                neuDURCH.IsEigenleistung = true;
                                neuDURCH.kommentar = kom;
                                neuDURCH.nummerAG = arbeitsgang.Nummer;
                                neuDURCH.PositionAGinFA = ag.PositionsNummer;
                                neuDURCH.preisFL = 0;
                                neuDURCH.ekpManuell = variante.EKPmanuell;
                                neuDURCH.prodMengeVKE = produzierteMenge;
                                if (fa.WunschFertig != null)
                                {
                                    neuDURCH.faEnde = fa.WunschFertig.Date;
                                }
                                // When net machine ratios are enabled, the four day-type ratios
                                // are copied from the step's time object. Otherwise they are all
                                // 1, as for setup entries.
                                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
                                {
                                    neuDURCH.tsMaschNettoRatioFeiertag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioFeiertag;
                                    neuDURCH.tsMaschNettoRatioSamstag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSamstag;
                                    neuDURCH.tsMaschNettoRatioSonntag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSonntag;
                                    neuDURCH.tsMaschNettoRatioWerktag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioWerktag;
                                }
                                else
                                {
                                    neuDURCH.tsMaschNettoRatioFeiertag = 1;
                                    neuDURCH.tsMaschNettoRatioSamstag = 1;
                                    neuDURCH.tsMaschNettoRatioSonntag = 1;
                                    neuDURCH.tsMaschNettoRatioWerktag = 1;
                                }
                                neuDURCH.startZeitUTC = LeitstandEF.MINDATE;
                                neuDURCH.variantenID = variante.ID;
                                neuDURCH.zeiterfassungAbgeschlossenFA = zeitAbgeschlossen;
                                neuDURCH.ZeiterfassungAbgeschlossenManuell = false;
                                neuDURCH.ZeiterfassungAusFA = true;
                                neuDURCH.zuordTyp = LEFzuordnungTyp.MASCHINE;
                                neuDURCH.BgColor = farbe;
                                neuDURCH.fertigungsauftrag = fa;
                                neuDURCH.zeichnungsnummer = fa.ZeichnungsNummer;

                                erzeugt = true;
                                maschinenzuordnungenBearb.Add(neuDURCH);
                            }
                        }
                        else if (er.Bearbeiter && zeit.Wert == 0 && anzahlMaschinen > 0)
                        {
                            messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                            // Recording this keeps the fallback from warning again if it also
                            // finds no run time.
                            keineMaschine = true;
                        }
                        #endregion
                    }
                    #endregion

                    #region Sollte es für die Eigenleistung keine Maschine geben, diese ohne Maschinenbezug erzeugen
                    // Runs only when no resource gave a machine entry: no machine resources, or
                    // zero times, or a resource that is neither setter nor operator.
                    if (!erzeugt)
                    {
                        // Pass 0 builds a setup entry from NullsafeTS with quantity 1. Pass 1
                        // builds a run entry from NullsafeTSLohn times the target quantity.
                        for (int i = 0; i < 2; i++)
                        {
                            WertEinheit zeit;
                            decimal menge;
                            if (i == 0)
                            {
                                zeit = new WertEinheit(el.Zeitobjekt.NullsafeTS);
                                menge = 1;
                            }
                            else
                            {
                                zeit = new WertEinheit(el.Zeitobjekt.NullsafeTSLohn);
                                menge = ag.MengeAGSoll;
                            }

                            zeit.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                            // A pass whose converted time is not positive creates nothing. Only
                            // the run pass can then warn, and only when no warning came earlier.
                            if (zeit.Wert > 0)
                            {
                                var neuEK = new LEFzuordnung(faGetter, nutzerEinstellungen);
                                neuEK.agID = arbeitsgang.ID;
                                neuEK.artikelNummer = variante.Nummer;
                                neuEK.artikelBezeichnung = variante.Bezeichnung;
                                neuEK.bearbTyp = i == 0 ? Bearbeitungstyp.Rüst : Bearbeitungstyp.Durchlauf;
                                neuEK.belegPosID = 0;
                                neuEK.bezAG = arbeitsgang.Bezeichnung;
                                neuEK.bezeichnung = arbeitsgang.Bezeichnung;
                                neuEK.bezFA = fa.VolleNummer;
                                neuEK.endeZeitUTC = LeitstandEF.MINDATE;
                                neuEK.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                                neuEK.fertigungsauftragStatus = fa.Status;
                                neuEK.lefAblageID = 0;
                                neuEK.lefMaschineID = 0;
                                neuEK.mengeAGsoll = (int)ag.MengeAGSoll;
                                // For example a run time of 4 with target quantity 5 gives 20
                                // minutes; the setup pass always multiplies by 1.
                                neuEK.nettoMinutenAGEL = (int)(menge * zeit.Wert);
                                neuEK.nettoMinuten = (int)(menge * zeit.Wert);
                                neuEK.faID = fa.ID;
                                neuEK.fapAgID = ag.ID;
                                neuEK.IsEigenleistung = true;
                                // Fallback entries are told apart from machine entries by this
                                // translated comment, and they keep the same MASCHINE assignment
                                // type.
                                neuEK.kommentar = Sprachtools.Translate("keine Maschine");
                                neuEK.nummerAG = arbeitsgang.Nummer;
                                neuEK.PositionAGinFA = ag.PositionsNummer;
                                neuEK.preisFL = 0;
                                neuEK.ekpManuell = variante.EKPmanuell;
                                neuEK.prodMengeVKE = produzierteMenge;
                                if (fa.WunschFertig != null)
                                {
                                    neuEK.faEnde = fa.WunschFertig.Date;
                                }
                                // Net machine ratios apply only to the run pass; the setup pass
                                // always gets ratio 1.
                                if (arbeitsgang.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled && i == 1)
                                {
                                    neuEK.tsMaschNettoRatioFeiertag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioFeiertag;
                                    neuEK.tsMaschNettoRatioSamstag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSamstag;
                                    neuEK.tsMaschNettoRatioSonntag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSonntag;
                                    neuEK.tsMaschNettoRatioWerktag = (double)arbeitsgang.Eigenleistung.Zeitobjekt.TPmaschNettoRatioWerktag;
                                }
                                else
                                {
                                    neuEK.tsMaschNettoRatioFeiertag = 1;
                                    neuEK.tsMaschNettoRatioSamstag = 1;
                                    neuEK.tsMaschNettoRatioSonntag = 1;
                                    neuEK.tsMaschNettoRatioWerktag = 1;
                                }
                                neuEK.startZeitUTC = LeitstandEF.MINDATE;
                                neuEK.variantenID = variante.ID;
                                neuEK.zeiterfassungAbgeschlossenFA = zeitAbgeschlossen;
                                neuEK.ZeiterfassungAbgeschlossenManuell = false;
                                neuEK.ZeiterfassungAusFA = true;
                                neuEK.zuordTyp = LEFzuordnungTyp.MASCHINE;
                                neuEK.BgColor = farbe;
                                neuEK.fertigungsauftrag = fa;
                                neuEK.zeichnungsnummer = fa.ZeichnungsNummer;

                                // Fallback entries go into the same lists as machine entries, so
                                // they get the same staff counts and duplicate check.
                                if (i == 0)
                                {
                                    maschinenzuordnungenRüst.Add(neuEK);
                                }
                                else
                                {
                                    maschinenzuordnungenBearb.Add(neuEK);
                                }
                            }
                            else if (!keineMaschine && i == 1)
                            {
                                messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                                keineMaschine = true;
                            }
                        }
                    }
                    #endregion

                    #region Mitarbeiter er- und anzahl berechnen
                    // Staff counts are worked out in a second pass over the same resources, after
                    // all entries exist, because each count goes to every entry of its time type.
                    anzahlEinrichter = 0;
                    anzahlBearbeiter = 0;
                    foreach (var er in el.Ressourcen)
                    {
                        int ressAnzMA = 0;
                        // A single worker counts 1, a wage pool counts its resource count, and a
                        // worker group counts its sub-resources looked up by the group's ID. Any
                        // other resource, such as a machine, counts 0.
                        if (er.Ressource is Arbeitskraft)
                        {
                            ressAnzMA = 1;
                        }
                        else if (er.Ressource is Lohnpool)
                        {
                            ressAnzMA = er.AnzahlRessourcen;
                        }
                        else if (er.Ressource is ArbeitskraftGruppe)
                        {
                            ressAnzMA = ArbeitskraftGruppe.GetAnzahlSubRessourcen(((IDatabaseRow)er.Ressource).ID);
                        }

                        // A resource marked as both setter and operator is added to both totals.
                        // For example one worker with both flags plus a pool of 2 operators gives
                        // 1 setter and 3 operators.
                        if (er.Einrichter)
                        {
                            anzahlEinrichter += ressAnzMA;
                        }
                        if (er.Bearbeiter)
                        {
                            anzahlBearbeiter += ressAnzMA;
                        }
                    }
                    #endregion

                    #region Vorhandene Einträge markieren
                    // Every setup entry, whether per machine or fallback, gets the total setter
                    // count, so a pool of three machines gives three entries each carrying the
                    // same count.
                    foreach (var muster in maschinenzuordnungenRüst)
                    {
                        muster.anzahlMitarbeiter = anzahlEinrichter;

                        foreach (var doppelter in vorhandeneEinträge)
                        {
                            // A stored entry counts as a match when it has the same order
                            // work-step position and the same time type; the machine is not
                            // compared.
                            if (doppelter.fapAgID == muster.fapAgID && doppelter.bearbTyp == muster.bearbTyp)
                            {
                                // Matching entries are only flagged and are still added to the
                                // result. The warning is added once per flagged entry, so three
                                // machine entries can give three identical lines.
                                muster.IsRedundant = true;
                                messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Rüstzeit hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                                break;
                            }
                        }
                        zuordnungen.Add(muster);

                    }
                    // Run entries get the operator total and the same duplicate check, matched on
                    // run time.
                    foreach (var muster in maschinenzuordnungenBearb)
                    {
                        muster.anzahlMitarbeiter = anzahlBearbeiter;

                        foreach (var doppelter in vorhandeneEinträge)
                        {
                            if (doppelter.fapAgID == muster.fapAgID && doppelter.bearbTyp == muster.bearbTyp)
                            {
                                muster.IsRedundant = true;
                                messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Bearbeitungszeit hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                                break;
                            }
                        }
                        zuordnungen.Add(muster);

                    }
                    #endregion
                    // Skips the external-service block, so an in-house step never gets an external
                    // entry as well.
                    continue;
                }
                #endregion

                #region Fremdleistung erzeugen
                // Reached only for steps that cannot be done in-house. A step that allows neither
                // kind produces no entry.
                if (tp.CanFremdleistung)
                {
                    string lieferant;
                    decimal fpPreis;
                    bool aufpreis;
                    // Returns the delivery duration and fills the price, supplier and aufpreis
                    // outputs. These three decide which pricing path below is taken.
                    int lieferdauer = Einplaner.GetFLDauerInMinStatic(tp, fa, true, fpDauerInMin, arbeitstageUntilLieferpunkt, faktorMManueller, out fpPreis, out lieferant, out aufpreis);

                    //Preis checken
                    if (aufpreis)
                    {
                        // When aufpreis is set, the price from the calculation is kept and only a
                        // zero price is reported.
                        if (fpPreis == 0)
                        {
                            messages += Sprachtools.Translate("Position {0}: Der Preis der Fremdleistung ist in der Kalkulation mit 0 angegegeben.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                        }
                    }
                    else
                    {
                        //In der Preisstaffel das minimum raussuchen
                        RabattCollection rabatte = RabattCollection.TechnologiePositionStaffelpreise(tp.ID, false);

                        // Otherwise the calculation price is replaced by the lowest positive first
                        // price among the valid price tiers that fit the target quantity.
                        Rabatt rabatt = null;
                        decimal preis = 0;
                        foreach (Rabatt rabatt0 in rabatte.Rabatte)
                        {
                            // While nothing is chosen, preis is 0, so the first tier that passes
                            // the checks is taken. After that only a strictly lower first price
                            // can replace it.
                            if (preis == 0 || rabatt0.Preisliste[0] < preis)
                            {
                                // "From quantity" types need the target quantity to reach the tier
                                // quantity, and "up to quantity" types need it not to exceed it.
                                // For example tiers from 5 at 12 and from 10 at 9 with quantity 8
                                // pick 12, because the tier from 10 does not fit.
                                if (rabatt0.IsGültig() &&
                                    rabatt0.Preisliste[0] > 0 &&
                                    ((ag.MengeAGSoll >= rabatt0.Menge && (rabatt0.RabattTyp == RabattTyp.FestpreisAbMenge || rabatt0.RabattTyp == RabattTyp.NachlassFestAbMenge || rabatt0.RabattTyp == RabattTyp.RabattAbMenge)) ||
                                    (ag.MengeAGSoll <= rabatt0.Menge && (rabatt0.RabattTyp == RabattTyp.FestpreisBisMenge || rabatt0.RabattTyp == RabattTyp.AufschlagFestBisMenge || rabatt0.RabattTyp == RabattTyp.AufschlagProzentBisMenge))))
                                {
                                    preis = rabatt0.Preisliste[0];
                                    rabatt = rabatt0;
                                }
                            }
                        }
                        // Without a fitting tier this sets the price to 0, dropping the value the
                        // duration lookup gave.
                        fpPreis = preis;

                        if (rabatt == null)
                        {
                            messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel ", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                        }
                        else
                        {
                            // A chosen tier with a delivery time replaces the duration from the
                            // lookup with that time, converted to unit 12 and truncated.
                            if(rabatt.Lieferzeit != null)
                            {
                                rabatt.Lieferzeit.ConvertTo(EinheitenTabelle.GetEinheitByID(12));
                                lieferdauer = (int)rabatt.Lieferzeit.Wert;
                            }
                            messages += Sprachtools.Translate("Position {0}: Keine Kalkulation gefunden. Preisstaffel {1} von Lieferant {2} verwendet ({3} {4}).",
                                                ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"", Rabatt.MengeFormat(rabatt.Menge, rabatt.RabattTyp),
                                                rabatt.Lieferantenbezeichnung, fpPreis.ToString("n2"), User.Current.Mandant.Währung.WKZ) + "\r\n";
                        }
                    }

                    // A duration of 0, from the lookup or from the tier, becomes 2880, which is
                    // the two days named in the message when counted in minutes.
                    if (lieferdauer == 0)
                    {
                        messages += Sprachtools.Translate("Position {0}: Es wurde keine Lieferzeit für die Fremdleistung gefunden. Angenommene Lieferzeit 2d", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                        lieferdauer = 2880;
                    }

                    // One external entry per work step. It is a run entry with no staff, and its
                    // net minutes are the delivery duration.
                    var neu = new LEFzuordnung(faGetter, nutzerEinstellungen);
                    neu.agID = arbeitsgang.ID;
                    neu.anzahlMitarbeiter = 0;
                    neu.artikelNummer = variante.Nummer;
                    neu.artikelBezeichnung = variante.Bezeichnung;
                    neu.bearbTyp = Bearbeitungstyp.Durchlauf;
                    neu.belegPosID = 0;
                    neu.bezAG = arbeitsgang.Bezeichnung;
                    neu.bezeichnung = arbeitsgang.Bezeichnung;
                    neu.bezFA = fa.VolleNummer;
                    neu.endeZeitUTC = LeitstandEF.MINDATE;
                    neu.fertigungsauftragTyp = fa.Fertigungsauftragtyp;
                    neu.fertigungsauftragStatus = fa.Status;
                    neu.faID = fa.ID;
                    neu.fapAgID = ag.ID;
                    neu.IsEigenleistung = false;
                    // The comment shows "Lieferant: " and the supplier name, or stays empty when
                    // the lookup gave an empty supplier.
                    neu.kommentar = lieferant != "" ? Sprachtools.Translate(
                        "Lieferant") + ": " + lieferant : "";
                    neu.lefAblageID = 0;
                    neu.lefMaschineID = 0;
                    neu.mengeAGsoll = (int)ag.MengeAGSoll;
                    neu.nettoMinutenAGEL = lieferdauer;
                    neu.nettoMinuten = lieferdauer;
                    neu.nummerAG = arbeitsgang.Nummer;
                    neu.PositionAGinFA = ag.PositionsNummer;
                    // Stores the total external price: unit price times target quantity, for
                    // example 12 times 8 gives 96.
                    neu.preisFL = fpPreis * ag.MengeAGSoll;
                    neu.tsMaschNettoRatioFeiertag = 1;
                    neu.tsMaschNettoRatioSamstag = 1;
                    neu.tsMaschNettoRatioSonntag = 1;
                    neu.tsMaschNettoRatioWerktag = 1;
                    neu.startZeitUTC = LeitstandEF.MINDATE;
                    neu.variantenID = variante.ID;
                    neu.zeiterfassungAbgeschlossenFA = zeitAbgeschlossen;
                    neu.ZeiterfassungAbgeschlossenManuell = false;
                    neu.ZeiterfassungAusFA = true;
                    neu.zuordTyp = LEFzuordnungTyp.FREMDLEISTER;
                    neu.ekpManuell = variante.EKPmanuell;
                    neu.prodMengeVKE = produzierteMenge;
                    if (fa.WunschFertig != null)
                    {
                        neu.faEnde = fa.WunschFertig.Date;
                    }
                    neu.BgColor = farbe;
                    neu.fertigungsauftrag = fa;
                    neu.zeichnungsnummer = fa.ZeichnungsNummer;

                    // Added before the duplicate check. Because the list holds the same object,
                    // flagging it below still affects the returned entry.
                    zuordnungen.Add(neu);

                    foreach (var doppelter in vorhandeneEinträge)
                    {
                        // External entries match stored ones by order work-step position and
                        // assignment type, not by time type as in-house entries do.
                        if (doppelter.fapAgID == neu.fapAgID && doppelter.zuordTyp == neu.zuordTyp)
                        {
                            neu.IsRedundant = true;
                            messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen hinterlegt.", ag.PositionsNummer + " - \"" + arbeitsgang.Bezeichnung + "\"") + "\r\n";
                            break;
                        }
                    }
                }
                #endregion
            }

            #region Belege der Planung hinzufügen
            // Reads every purchase document position linked to this order, with price, quantities,
            // currency rate, gross or net flag, tax rate and the dates needed below.
            var cmd = "SELECT b.alieferantenbez, b.kundennummer, b.belegnummer, b.belegtyp, p.fpGesamtpreis, p.fpmenge, ba.fpFaktorVKzuPPS, p.bestellungartikelpositionenid, p.artikelid, fz.zuordnungid, fz.fpmenge AS zuomenge, p.dateLieferfrist,b.fpkurs,b.ebruttonetto,s.fpsteuersatz, p.abelegpositionsnummer, p.dateFaellig2 " +
                      "FROM feauftragbelegzuordnung fz JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                      "JOIN varianten v on v.variantenid=p.artikelid JOIN basisartikel ba on v.basisartikelid = ba.basisartikelid " +
                      "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                      "WHERE fz.feauftragid=" + fa.ID;

            using (var reader = User.Current.Datenbankverbindung.getResultReaderEx(cmd))
            {
                while (reader.Read())
                {
                    // Unit price is the total divided by the position quantity when that quantity
                    // is positive. Otherwise the total is kept as it is.
                    decimal preis = reader.GetDecimal("fpGesamtpreis");
                    if (reader.GetDecimal("fpMenge") > 0)
                    {
                        preis /= reader.GetDecimal("fpMenge");
                    }

                    // A non-zero currency rate divides the price; a rate of 0 or null leaves it
                    // unchanged.
                    decimal kurs = reader.GetNullsafeDecimal("fpkurs");
                    if (kurs != 0)
                    {
                        preis /= kurs;
                    }

                    // When the flag is present and 0, tax is taken out of the price. For example
                    // 238 for 2 pieces gives 119, and at 19 percent 119 / 1.19 gives 100. A
                    // missing tax rate gives a divisor of 1.
                    if (!reader.IsDBNull("ebruttonetto") && reader.GetInt16("ebruttonetto") == 0)
                    {
                        decimal MwSt = 1 + 0.01m * reader.GetNullsafeDecimal("fpsteuersatz");
                        if (MwSt != 0)
                        {
                            preis /= MwSt;
                        }
                    }

                    // The linked quantity is divided by the base article's sales-to-PPS factor
                    // when it is positive, for example 50 with factor 10 gives 5.
                    decimal menge = reader.GetDecimal("zuomenge");
                    if (reader.GetDecimal("fpFaktorVKzuPPS") > 0)
                    {
                        menge /= reader.GetDecimal("fpFaktorVKzuPPS");
                    }
                    DateTime lieferung = reader.GetDateTime("dateLieferfrist");
                    // Order confirmations use the second due date instead of the delivery
                    // deadline, and DateTime.MinValue when that date is null.
                    if (reader.GetInt32("belegtyp") == (int) BelegTyp.Auftragsbestätigung)
                    {
                        if (reader.IsDBNull("dateFaellig2"))
                        {
                            lieferung = DateTime.MinValue;
                        }
                        else
                        {
                            lieferung = reader.GetDateTime("dateFaellig2");
                        }
                    }

                    // The document label joins the short code of the document type with the
                    // document number.
                    var zuoBeleg = new LEFbelegZuordnung(reader.GetInt32("zuordnungid"), reader.GetInt32("bestellungartikelpositionenid"),reader.GetString("abelegpositionsnummer"),
                        BelegeToolkit.BelegTypKurzzeichen((BelegTyp)reader.GetInt32("belegtyp")) + reader.GetInt64("belegnummer"),
                        reader.GetString("kundennummer"), reader.GetString("alieferantenbez"), preis, menge, reader.GetInt32("artikelid"),
                        lieferung);

                    // Every entry built above, redundant ones included, receives the same document
                    // object. If no entry was built, the rows are read but attached nowhere.
                    foreach (var z in zuordnungen)
                    {
                        z.belegZuordnungen.Add(zuoBeleg);
                    }
                }
            }
            #endregion

            // The entries, flagged duplicates included, are returned in the order given by
            // QuickSortNachZugehörigkeit, called with LEFzugehörigkeit.IGNORIEREN.
            return QuickSortNachZugehörigkeit(zuordnungen, LEFzugehörigkeit.IGNORIEREN, true, false);
        }
        #endregion

        #region public functions
        /// <summary>
        /// The body is empty, so a call returns without changing the entry.
        /// </summary>
        public void Reject()
        {
        }

        /// <summary>
        /// The body is empty, so a call does not change any modification state held by this object.
        /// </summary>
        public void SetModified()
        {
        }
        #endregion
    }
}
