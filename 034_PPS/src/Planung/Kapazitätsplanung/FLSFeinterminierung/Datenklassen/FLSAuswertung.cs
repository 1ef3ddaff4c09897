/*
 * Builds monthly planned, target and actual time and cost figures for a resource, with
 * FLSRessourcenMonat doing the work. Its constructor first fills a capacity load object for the
 * month and then calls BerechneZeiten, which reads that object together with the resource.
 * BerechneZeiten sorts the resource's scheduled entries into run, setup and offer sums. It adds
 * the daily capacities as target time and totals the recorded actual times. It then prices the
 * planned and actual run and setup times with the resource's cost rates. LadeEinträgeSortiert
 * repeats this for every machine in a collection.
 */
using DatabaseLibrary;
using PPS.Ressourcen.Maschinen;
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class FLSAuswertung
    {
        public FLSAuswertung()
        {

        }



    }
    public class FLSlightWeightFertigungsauftrag
    {
        public int ID;
        public string VolleNummer;

        public WertEinheit SollmengePlusMehrarbeit;
        public string Zeichnungsnummer = "";
        public FertigungsauftragStatus Status;


    }
    public class AuswertungMonat
    {
        /// <summary>
        /// Begin starts at the latest possible date and end at the earliest, so an untouched pair
        /// reads as a begin after its end.
        /// </summary>
        public DateTime BeginnUTC = DateTime.MaxValue;
        public DateTime EndeUTC = DateTime.MinValue;

        public DateTime BeginnIstUTC = DateTime.MaxValue;
        public DateTime EndeIstUTC = DateTime.MinValue;

        public decimal Plankosten;
        public decimal Istkosten;

        public decimal PlankostenProH;
        public decimal IstkostenProH;

        public decimal PlanNettoSekunden;
        public decimal IstNettoSekunden;

        public bool ZeiterfassungLäuft;

        decimal planBruttoSekunden;
        decimal istBruttoSekunden;

        public bool Zeitraum;

        public AuswertungAG AuswertungAG;

        List<feinzuordnung> lefzList;
        List<ExtendedFLSZeitErfassung> zeList;
        DateTime beginnMonatUTC;
        DateTime endeMonatUTC;
    }
    public class AuswertungAG
    {
       
    }

    public class FLSRessourcenMonat
    {
        PPS.Ressourcen.IRessourcenInterface ressource;
        DateTime monat;
        
        public PPS.Ressourcen.IRessourcenInterface Ressource { get { return ressource; } }

        PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung kra;

        public WertEinheit PlanZeitBruttoAngebot { get { return planZeitBruttoAngebot; } }
        public WertEinheit PlanZeitNettoAngebot { get { return planZeitNettoAngebot; } }

        public WertEinheit PlanZeitBrutto { get { return planZeitBrutto; } }
        public WertEinheit PlanZeitNetto { get { return planZeitNetto; } }

        public WertEinheit IstZeitBrutto { get { return istZeitBrutto; } }
        public WertEinheit IstZeitNetto { get { return istZeitNetto; } }

        public WertEinheit SollZeit { get { return sollZeit; } }

        public WertEinheit ZurückgemeldeteMenge { get { return zurückgemeldeteMenge; } }
        public WertEinheit ZurückgemeldeterAusschuss{ get { return zurückgemeldeterAusschuss; } }

        public decimal Sollkosten { get { return sollkosten; } }

        /// <summary>
        /// Leaves ressource and kra unset, so BerechneZeiten throws on an instance made this way
        /// because it reads both fields.
        /// </summary>
        public FLSRessourcenMonat()
        {

        }
        public FLSRessourcenMonat(PPS.Ressourcen.IRessourcenInterface ressource, DateTime monat)
        {
            this.ressource = ressource;
            this.monat = monat;

            // kra must be filled for the month before BerechneZeiten runs, because BerechneZeiten
            // sums its TmpArrayList as target time.
            kra = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung();
            kra.InitKapazitätMonatauslastung(ressource, (ZephirDate)monat, false);

            BerechneZeiten(monat);
        }
        /// <summary>
        /// Every figure is rebuilt from zero on each call, so repeated calls replace earlier
        /// results rather than adding to them.
        /// </summary>
        public void BerechneZeiten(DateTime monat)
        {

            DateTime beginnMonat = new DateTime(monat.Year, monat.Month, 1);
            // The end is the first day of the following month and excludes that day. For any day
            // in December, AddMonths(1) rolls the year, giving 1 January of the next year.
            DateTime endeMonat = new DateTime(monat.AddMonths(1).Year, monat.AddMonths(1).Month, 1);

            // Entries are loaded with the local month bounds, before the conversion below.
            IList<feinzuordnung> liste = feinzuordnung.LadeEinträgeProRessource(beginnMonat, endeMonat, ressource.RessourcenHeaderID, LeitstandNutzereinstellungen.GetNutzereinstellungen(0));
            int planZeitBruttoSek = 0;
            int planZeitNettoSek = 0;

            int planZeitBruttoSekIntern = 0;
            int planZeitNettoSekIntern = 0;

            int planZeitBruttoSekAngebot = 0;
            int planZeitNettoSekAngebot = 0;

            int istZeitBruttoSek = 0;
            int istZeitNettoSek = 0;

            int sollZeitSek = 0;

            decimal plankosten = 0;
            decimal plankostenMaschine = 0;

            decimal istkosten = 0;


            // The new DateTime values have unspecified kind, which ToUniversalTime treats as local
            // time. The brutto clipping below therefore works on UTC bounds.
            beginnMonat = beginnMonat.ToUniversalTime();
            endeMonat = endeMonat.ToUniversalTime();

            foreach (var z in liste)
            {
                // Only Eigenleistung entries count. Within those, Fertigungsauftrag entries split
                // into run or setup by BearbTyp, and Angebot entries go to the offer sums. Every
                // other combination is ignored.
                if (z.IsEigenleistung)
                {
                    if (z.FaTyp == FertigungsauftragTyp.Fertigungsauftrag)
                    {
                        if (z.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                        {
                            // Brutto time is taken only for the part inside the month bounds,
                            // while netto time on the next line is added whole.
                            planZeitBruttoSek += z.BruttoMinutenVonBis(beginnMonat, endeMonat);
                            planZeitNettoSek += z.NettoMinuten;

                        }
                        else if (z.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                        {
                            planZeitBruttoSekIntern += z.BruttoMinutenVonBis(beginnMonat, endeMonat);
                            planZeitNettoSekIntern += z.NettoMinuten;
                        }
                    }
                    else if (z.FaTyp == FertigungsauftragTyp.Angebot)
                    {
                        planZeitBruttoSekAngebot += z.BruttoMinutenVonBis(beginnMonat, endeMonat);
                        planZeitNettoSekAngebot += z.NettoMinuten;
                    }
                }


            }
            foreach (var t in kra.TmpArrayList)
            {

                PPS.Ressourcen.Kapazitätsübersicht.Kapazitätswerte kap = t;

                // Target time is the sum of the daily capacity values of every entry kra holds for
                // the month.
                sollZeitSek += kap.TagesKapa;
            }
            // Each record adds its length in minutes, rounded: a record from 10:00 to 11:29:40
            // lasts 89.67 minutes and adds 90.
            foreach (var z in FLSZeitErfassung.LadeEinträgeRessourcenMonat(monat, ressource))
            {
                if (z.BarbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
                {
                    istZeitBruttoSek += (int)Math.Round((z.EndeZeit - z.StartZeit).TotalMinutes); //erstmal gleich wegen Rückläufer
                }
                else if (z.BarbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                {
                    istZeitNettoSek += (int)Math.Round((z.EndeZeit - z.StartZeit).TotalMinutes);
                }
            }
            // Planned times include setup. Offer times stay separate and enter no cost below.
            planZeitNetto = new WertEinheit(planZeitNettoSek + planZeitNettoSekIntern, minute);
            planZeitBrutto = new WertEinheit(planZeitBruttoSek + planZeitBruttoSekIntern, minute);


            planZeitNettoAngebot = new WertEinheit(planZeitNettoSekAngebot, minute);
            planZeitBruttoAngebot =  new WertEinheit(planZeitBruttoSekAngebot, minute);

            istZeitNetto = new WertEinheit(istZeitBruttoSek + (decimal)istZeitNettoSek, minute);
            istZeitBrutto = new WertEinheit(istZeitBruttoSek + (decimal)istZeitNettoSek, minute);

            sollZeit =  new WertEinheit(sollZeitSek, minute);


            // Run time is priced at the labour rate for human resources and at the machine rate
            // otherwise, and setup time at KostenTS. For example, a rate of 2 with 90 netto run
            // minutes gives 180, and KostenTS 3 with 20 setup minutes gives 60, so sollkosten is
            // 240.
            plankosten = (ressource.IsHumanRessource ? ressource.Kostenobjekt.KostenTPLohn : ressource.Kostenobjekt.KostenTPMasch) * planZeitNettoSek;
            plankostenMaschine = ressource.Kostenobjekt.KostenTS * planZeitNettoSekIntern;

            sollkosten = plankosten + plankostenMaschine;


            // Actual costs use the same rates, applied to the recorded run and setup minutes.
            istkosten = (ressource.IsHumanRessource ? ressource.Kostenobjekt.KostenTPLohn : ressource.Kostenobjekt.KostenTPMasch) * istZeitBruttoSek;
            decimal istkostenMaschine = ressource.Kostenobjekt.KostenTS * istZeitNettoSek;

            istKosten = istkosten + istkostenMaschine;

        }
        /// <summary>
        /// Returns one entry per machine in the order the collection enumerates. Each constructor
        /// loads and computes its own month data, so the cost grows with the number of machines.
        /// </summary>
        public static List<FLSRessourcenMonat> LadeEinträgeSortiert(DateTime mon, MaschinenCollection maschinen)
        {

            List<FLSRessourcenMonat> list = new List<FLSRessourcenMonat>();

            foreach (PPS.Ressourcen.Maschinen.Maschine m in maschinen)
            {

                FLSRessourcenMonat fÜZ = new FLSRessourcenMonat(m ,mon);
                
               
                 list.Add(fÜZ);
            }
            return list;
        }

        /// <summary>
        /// Resolved once when the type is first used, and shared by every WertEinheit built here.
        /// </summary>
        public static Einheit minute = EinheitenTabelle.GetEinheitByID(12);

        WertEinheit planZeitBruttoAngebot;
        WertEinheit planZeitNettoAngebot;

        WertEinheit planZeitBrutto;
        WertEinheit planZeitNetto;

        WertEinheit istZeitBrutto;
        WertEinheit istZeitNetto;

        WertEinheit sollZeit;

        WertEinheit zurückgemeldeteMenge;
        WertEinheit zurückgemeldeterAusschuss;

        decimal istKosten;
        decimal sollkosten;

    }
}
