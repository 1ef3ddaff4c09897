/*
 * Holds one operation row for an offer position: setup and processing time, worker counts and
 * net-time ratios per day type. Rows are built in one of two ways. LadeBestehendeZuordnungen
 * merges stored scheduling assignments into one row per position, after sorting them by position
 * number. LadeTechnologie reads the technology of the position's variant from the database and
 * derives times and worker counts from each operation's own-work data. For external work it uses a
 * lead-time offset instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung.Arbeitsgänge;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Pool;
using PPS.Ressourcen;
using WindowsControlLibrary.Misc;
using System.Data;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFangebotAGzuordnung
    {
        #region Fields
        /// <summary>
        /// Unit ids for minutes, hours and days; every unit lookup in this class goes through these
        /// three.
        /// </summary>
        private const int EinheitMinutenID = 12;
        private const int EinheitStundenID = 13;
        private const int EinheitTagID = 14;

        /// <summary>
        /// Both times start in days. LadeBestehendeZuordnungen adds to them, and LadeTechnologie
        /// replaces them.
        /// </summary>
        public WertEinheit BearbeitungsZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(EinheitTagID));
        /// <summary>
        /// Workers for setup; summed from setup resources, or the largest count among stored setup
        /// assignments.
        /// </summary>
        public int AnzahlAKTA;
        /// <summary>
        /// Workers for processing, filled the same way from processing resources and assignments.
        /// </summary>
        public int AnzahlAKTS;
        public string ArbeitsgangNr = "";
        public string Bezeichnung = "";
        public string Kommentar = "";
        public bool Eigenleistung = true;
        public int ArbeitsgangID;
        public WertEinheit RüstZeit = new WertEinheit(EinheitenTabelle.GetEinheitByID(EinheitTagID));
        public string PositionNr = "";
        public string OriginalPosNr = "";
        public bool ReadOnly = false;

        /// <summary>
        /// Default ratios are 0.666667 for workdays and 0.333333 for Saturdays, with 0 for Sundays
        /// and holidays. LadeTechnologie always overwrites all four.
        /// </summary>
        private decimal tsMaschNettoRatioWerktag = new decimal(666667, 0, 0, false, 6);
        private decimal tsMaschNettoRatioSamstag = new decimal(333333, 0, 0, false, 6);
        private decimal tsMaschNettoRatioSonntag = 0;
        private decimal tsMaschNettoRatioFeiertag = 0;


        /// <summary>
        /// Rows rebuilt from stored assignments get Neu false and ReadOnly true, and collect the
        /// ids of the assignments they merge.
        /// </summary>
        public bool Neu = true;
        public List<int> LefZuordnungIDs = new List<int>();
        #endregion Fields 

        #region Properties (6) 

        public decimal TSmaschNettoRatioWerktag
        {
            get { return tsMaschNettoRatioWerktag; }
            // The setter clamps to 0..1, for example 1.5 becomes 1 and -0.2 becomes 0. The other
            // three ratios work the same way.
            set { tsMaschNettoRatioWerktag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TSmaschNettoRatioSamstag
        {
            get { return tsMaschNettoRatioSamstag; }
            set { tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TSmaschNettoRatioSonntag
        {
            get { return tsMaschNettoRatioSonntag; }
            set { tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, value)); }
        }

        public decimal TSmaschNettoRatioFeiertag
        {
            get { return tsMaschNettoRatioFeiertag; }
            set { tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, value)); }
        }

        /// <summary>
        /// The value is converted to minutes and the int cast drops any fraction; for example, 1.5
        /// h gives 90.
        /// </summary>
        public int RüstZeitMinuten
        {
            get
            {
                return (int)RüstZeit.GetConverted(EinheitenTabelle.GetEinheitByID(EinheitMinutenID)).Wert;
            }
        }

        public int BearbeitungsZeitMinuten
        {
            get
            {
                return (int)BearbeitungsZeit.GetConverted(EinheitenTabelle.GetEinheitByID(EinheitMinutenID)).Wert;
            }
        }
        #endregion Properties 
        #region Methods (4) 

        /// <summary>
        /// Loads the assignments of the position and merges them into one row per position number.
        /// Row fields are filled as the merged entries are read. Both times are then re-expressed
        /// in days or hours.
        /// </summary>
        public static List<LEFangebotAGzuordnung> LadeBestehendeZuordnungen(int belegePosID, SortedList<int, LEFfehlerArbeitsgang> meldungenListe, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            // Sorting makes equal position numbers adjacent, which the grouping below depends on.
            IList<LEFzuordnung> zlist = QuickSortNachPosNum(LEFzuordnung.LadeEinträgeBelegPosition(belegePosID, meldungenListe, null, nutzerEinstellungen, false));

            List<LEFangebotAGzuordnung> ags = new List<LEFangebotAGzuordnung>();
            LEFangebotAGzuordnung lastag = null;
            foreach (LEFzuordnung z in zlist)
            {
                // A new row starts whenever the position number changes, so unsorted input would
                // split one position into several rows.
                if (lastag == null || lastag.PositionNr != z.PositionAGinFA)
                {
                    lastag = new LEFangebotAGzuordnung();
                    lastag.Neu = false;
                    lastag.ReadOnly = true;
                    lastag.OriginalPosNr = z.PositionAGinFA;
                    lastag.PositionNr = z.PositionAGinFA;
                    ags.Add(lastag);
                }
                lastag.LefZuordnungIDs.Add(z.ID);
                // Descriptive fields are overwritten by every entry, so the last entry of a group
                // wins.
                lastag.Bezeichnung = z.Bezeichnung;
                lastag.Kommentar = z.Kommentar;
                lastag.ArbeitsgangID = z.ArbeitsgangID;
                lastag.ArbeitsgangNr = z.ArbeitsgangNummer;
                
                lastag.Eigenleistung = z.IsEigenleistung;
                if (z.IsEigenleistung == true)
                {
                    if (z.BearbTyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                    {
                        // Setup minutes are summed, and the worker count keeps the largest value
                        // seen, not the sum.
                        lastag.RüstZeit += new WertEinheit(z.NettoMinuten, EinheitenTabelle.GetEinheitByID(EinheitMinutenID));
                        if (lastag.AnzahlAKTA < z.AnzahlMitarbeiter)
                            lastag.AnzahlAKTA = z.AnzahlMitarbeiter;
                    }
                    else
                    {
                        lastag.BearbeitungsZeit += new WertEinheit(z.NettoMinuten, EinheitenTabelle.GetEinheitByID(EinheitMinutenID));
                        if (lastag.AnzahlAKTS < z.AnzahlMitarbeiter)
                            lastag.AnzahlAKTS = z.AnzahlMitarbeiter;
                    }
                }
                else
                {
                    // For external work every entry's minutes go into RüstZeit, and the worker
                    // counts stay zero.
                    lastag.RüstZeit += new WertEinheit(z.NettoMinuten, EinheitenTabelle.GetEinheitByID(EinheitMinutenID));
                }
            }

            foreach (LEFangebotAGzuordnung ag in ags)
            {
                // A time of at least one day, or zero, is shown in days. At least one hour is
                // shown in hours. Anything smaller keeps the unit the sums produced. For example,
                // 2000 minutes become days and 90 minutes become hours.
                if (ag.RüstZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(EinheitTagID)) || ag.RüstZeit.Wert == 0)
                    ag.RüstZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(EinheitTagID));
                else if (ag.RüstZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(EinheitStundenID)))
                    ag.RüstZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(EinheitStundenID));

                if (ag.BearbeitungsZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(EinheitTagID)) || ag.BearbeitungsZeit.Wert == 0)
                    ag.BearbeitungsZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(EinheitTagID));
                else if (ag.BearbeitungsZeit >= new WertEinheit(1, EinheitenTabelle.GetEinheitByID(EinheitStundenID)))
                    ag.BearbeitungsZeit.ConvertTo(EinheitenTabelle.GetEinheitByID(EinheitStundenID));
            }

            return ags;
        }

        /// <summary>
        /// Builds new, editable rows from the technology positions of the variant on the given
        /// offer position, in position-number order.
        /// </summary>
        public static List<LEFangebotAGzuordnung> LadeTechnologie(int belegePosID)
        {
            List<LEFangebotAGzuordnung> res = new List<LEFangebotAGzuordnung>();

            // Joins the position's variant to its technology positions and operations. It also
            // left-joins any external-service variant linked to the position, which supplies the
            // order offset for external work.
            string sql = "SELECT ag.arbeitsgangid, ag.aarbeitsgangnummer, tp.bcaneigen,vfl.fpoffsetbestell, vfl.fpoffsetbestellWE," +
                "tp.fpmengevar,tp.fpmengefix,ag.abezeichnung,tp.posnummer" +
                " FROM bestellungartikelpositionen p" +
                " JOIN varianten v ON p.artikelid=v.variantenid AND p.bestellungartikelpositionenid=" + belegePosID.ToString() +
                " JOIN techposition tp ON tp.technologieID=v.technologieid" +
                " JOIN arbeitsgang ag ON ag.arbeitsgangid = tp.komponentid" +
                " LEFT JOIN fremdleistungTechPosZuo fl ON " +
                " fl.techposid=tp.positionid" +
                " LEFT JOIN varianten vfl ON fl.aartikelbezeichnung=vfl.aartikelnummer" +
                " ORDER BY tp.posnummer";
            using (IDataReaderEx drEx = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                while (drEx.Read())
                {
                    // Loads the operation to reach its own-work time object and resources.
                    Arbeitsgang ag = new Arbeitsgang(drEx.GetInt32("arbeitsgangid"));

                    LEFangebotAGzuordnung lefag = new LEFangebotAGzuordnung();
                    lefag.Neu = true;
                    lefag.ArbeitsgangID = drEx.GetInt32("arbeitsgangid");
                    lefag.ArbeitsgangNr = drEx.GetString("aarbeitsgangnummer");
                    lefag.Bezeichnung = drEx.GetString("abezeichnung");
                    lefag.PositionNr = drEx.GetString("posnummer");
                    lefag.ReadOnly = false;

                    // Own work needs both the flag set to 1 and own-work data on the operation;
                    // otherwise the row is treated as external work.
                    if (drEx.GetInt16("bcaneigen") == 1 && ag.Eigenleistung != null)
                    {
                        lefag.RüstZeit = ag.Eigenleistung.Zeitobjekt.NullsafeTS;
                        lefag.BearbeitungsZeit = ag.Eigenleistung.Zeitobjekt.NullsafeTPMasch;
                        // Times are scaled by variable plus fixed quantity; for example, 10
                        // minutes with quantities 4 and 1 give 50 minutes.
                        lefag.RüstZeit.Wert *= drEx.GetDecimal("fpmengevar") + drEx.GetDecimal("fpmengefix");
                        lefag.BearbeitungsZeit.Wert *= drEx.GetDecimal("fpmengevar") + drEx.GetDecimal("fpmengefix");
                        // Assigned to the backing fields directly, so the 0..1 clamp of the
                        // properties does not apply here.
                        if (ag.Eigenleistung.Zeitobjekt.TSMaschNettoEnabled)
                        {
                            lefag.tsMaschNettoRatioFeiertag = ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioFeiertag;
                            lefag.tsMaschNettoRatioSamstag = ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSamstag;
                            lefag.tsMaschNettoRatioSonntag = ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioSonntag;
                            lefag.tsMaschNettoRatioWerktag = ag.Eigenleistung.Zeitobjekt.TPmaschNettoRatioWerktag;
                        }
                        else
                        {
                            // Without net-time settings all four ratios are 1.
                            lefag.tsMaschNettoRatioFeiertag = 1;
                            lefag.tsMaschNettoRatioSamstag = 1;
                            lefag.tsMaschNettoRatioSonntag = 1;
                            lefag.tsMaschNettoRatioWerktag = 1;
                        }

                        foreach (EigenleistungRessourcen eigenRessource in ag.Eigenleistung.Ressourcen)
                        {
                            // A single worker counts 1, a pool counts its configured number, and a
                            // group counts its sub-resources; any other resource type adds 0.
                            int anzahl = 0;
                            if (eigenRessource.Ressource is Arbeitskraft)
                                anzahl = 1;
                            else if (eigenRessource.Ressource is Lohnpool)
                                anzahl = eigenRessource.AnzahlRessourcen;
                            else if (eigenRessource.Ressource is ArbeitskraftGruppe)
                                anzahl = ArbeitskraftGruppe.GetAnzahlSubRessourcen(((IDatabaseRow)eigenRessource.Ressource).ID);

                            // A resource flagged for both setup and processing is added to both
                            // counts.
                            if (eigenRessource.Einrichter)
                            {
                                lefag.AnzahlAKTA += anzahl;
                            }
                            if (eigenRessource.Bearbeiter)
                            {
                                lefag.AnzahlAKTS += anzahl;
                            }
                        }

                    }
                    else
                    {
                        lefag.Eigenleistung = false;
                        lefag.tsMaschNettoRatioFeiertag = 1;
                        lefag.tsMaschNettoRatioSamstag = 1;
                        lefag.tsMaschNettoRatioSonntag = 1;
                        lefag.tsMaschNettoRatioWerktag = 1;

                        // The offset is taken when its unit column is present; otherwise setup
                        // defaults to 48 hours.
                        if (!drEx.IsDBNull("fpoffsetbestellwe"))
                            lefag.RüstZeit = WE.GetWertEinheit(drEx, "fpoffsetbestell");
                        else
                        {
                            lefag.RüstZeit = new WertEinheit(48, EinheitenTabelle.GetEinheitByID(EinheitStundenID));
                        }

                    }
                    res.Add(lefag);
                }
            }

            return res;
        }

        #region Sortierung

        /// <summary>
        /// Three-way quicksort on position number using CompareNumString. A list of fewer than two
        /// items is returned as it is.
        /// </summary>
        private static IList<LEFzuordnung> QuickSortNachPosNum(IList<LEFzuordnung> list)
        {
            if (list.Count < 2)
                return list;

            List<LEFzuordnung> low = new List<LEFzuordnung>(list.Count);
            List<LEFzuordnung> high = new List<LEFzuordnung>(list.Count);
            List<LEFzuordnung> mid = new List<LEFzuordnung>(2);
            // The pivot is the position of the middle element.
            string median = list[list.Count / 2].PositionAGinFA;

            int i;
            for (int j = 0; j < list.Count; j++)
            {
                i = CompareNumString(list[j].PositionAGinFA, median);
                if (i < 0)
                    low.Add(list[j]);
                else if (i > 0)
                    high.Add(list[j]);
                else
                    mid.Add(list[j]);
            }

            // Recursion runs only for more than one element, so each recursive call returns a List
            // built here and the cast holds.
            if (low.Count > 1)
                low = (List<LEFzuordnung>)QuickSortNachPosNum(low);
            if (high.Count > 1)
                high = (List<LEFzuordnung>)QuickSortNachPosNum(high);

            // Equal items keep their input order, because mid is filled in a single pass and is
            // never sorted again.
            low.AddRange(mid);
            low.AddRange(high);
            return low;
        }

        /// <summary>
        /// Compares as integers when both strings parse, otherwise with string.Compare. For
        /// example, "9" vs "10" gives -1, while "9" vs "10a" compares as text.
        /// </summary>
        private static int CompareNumString(string small, string big)
        {
            int sNum, bNum;
            if (int.TryParse(small, out sNum) && int.TryParse(big, out bNum))
            {
                if (sNum < bNum)
                    return -1;
                else if (sNum > bNum)
                    return 1;
                return 0;
            }

            return string.Compare(small, big);
        }

        #endregion

        #endregion Methods 
    }
}
