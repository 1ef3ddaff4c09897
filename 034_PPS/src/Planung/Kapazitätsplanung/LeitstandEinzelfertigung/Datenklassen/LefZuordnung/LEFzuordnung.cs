/*
 * Holds one scheduled block of work. The block is linked to a production order operation or to
 * document positions, is placed on a machine or a lane, and has a UTC start and end, a net minute
 * count and ratios of net to gross time for each day type. Net and gross time are matched by
 * walking local calendar days: each day adds its gross minutes times the ratio for its type
 * (weekday, Saturday, Sunday or holiday), unless an Einzeltage entry covers that day. Holidays
 * come from a cached range in the shared LeitstandEFNutzereinstellungen, which GetFeiertage widens
 * and reloads when a block falls outside it. The production order, its desired end and the
 * document and customer strings are built on first read and then kept in fields. The first
 * instance built also sets up the static StringFormat and the translated text that every instance
 * shares.
 */
using WindowsControlLibrary.Interfaces;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung;

public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
{
    private int id;
    private int faID;
    private int fapAgID;
    private int agID;
    private int belegPosID;
    private int lefMaschineID;
    private int lefAblageID;
    private int nettoMinuten;
    private int nettoMinutenAGEL;
    /// <summary>
    /// Default ratios of net to gross time for weekdays and Saturdays. Sunday and holiday default
    /// to zero, so those days add no net time until SetRaten or the NettoMinuten setter changes
    /// them.
    /// </summary>
    private double tsMaschNettoRatioWerktag = 0.666667;
    private double tsMaschNettoRatioSamstag = 0.333333;
    private double tsMaschNettoRatioSonntag;
    private double tsMaschNettoRatioFeiertag;
    private decimal preisFL;
    private int variantenID;
    private Fertigungsaufträge.Fertigungsauftrag fertigungsauftrag;
    private int mengeAGsoll;
    private decimal prodMengeVKE;
    private bool blockVerschiebenMarker;
    /// <summary>
    /// DateTime.MaxValue marks faEnde as not yet computed. FaWunschEnde fills it on first read.
    /// </summary>
    private DateTime blockVerschiebenMinStartZeitUTC = DateTime.MinValue;
    private DateTime faEnde = DateTime.MaxValue;
    /// <summary>
    /// An empty string means the text has not been built yet. BelegeString and KundenString build
    /// it on first read and keep it.
    /// </summary>
    private string belegString = "";
    private string kundenString = "";

    public bool IsRedundant;

    #region Keine Auswirkung auf die Datenbank: Except tag

    public bool Markiert;

    public object Tag;

    public string PositionAGinFA = "";

    public bool AlarmFarben;

    #endregion

    #region Die im Konstruktor zu übergebenden Daten

    private LeitstandEFNutzereinstellungen nutzerEinstellungen;
    private IFertigungsauftragGetter faGetter;

    /// <summary>
    /// The static StringFormat is checked for null, so only the first instance builds the centred,
    /// non-wrapping format and translates the closed text. Later instances reuse both.
    /// </summary>
    public LEFzuordnung(IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
    {
        this.faGetter = faGetter;
        this.nutzerEinstellungen = nutzerEinstellungen;
        if (StaticStringFormat == null)
        {
            StaticStringFormat = new StringFormat();
            StaticStringFormat.FormatFlags = StringFormatFlags.NoWrap;
            StaticStringFormat.Alignment = StringAlignment.Center;
            StaticStringFormat.LineAlignment = StringAlignment.Center;
            strAbgeschlossen = Sprachtools.Translate("abgeschlossen");
        }
    }

    /// <summary>
    /// Chains to the main constructor so that the getter, the settings and the shared static format
    /// are in place before Load runs with a filter on this id.
    /// </summary>
    public LEFzuordnung(int id, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen) :
        this(faGetter, nutzerEinstellungen)
    {
        Load(this, "lefzuordnungid=" + id, "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
    }

    #endregion

    #region Abgeschlossen

    public bool ZeiterfassungAbgeschlossenManuell;

    public bool ZeiterfassungAusFA = true;

    private bool zeiterfassungAbgeschlossenFA;

    /// <summary>
    /// True: die ZE ist über Zeiterfassung abgeschlossen;
    /// False: die ZE ist über Zeiterfassung nicht abgeschlossen;
    /// </summary>
    public bool ZeiterfassungAbgeschlossen
    {
        // ZeiterfassungAusFA picks the source of the flag. It defaults to true, so the flag taken
        // from the production order wins unless that default is switched off.
        get { return ZeiterfassungAusFA ? zeiterfassungAbgeschlossenFA : ZeiterfassungAbgeschlossenManuell; }
    }
    /// <summary>
    /// True: die ZE ist über Zeiterfassung abgeschlossen;
    /// False: die ZE ist über Zeiterfassung nicht abgeschlossen;
    /// </summary>
    public bool ZeiterfassungAbgeschlossenFA
    {
        get { return zeiterfassungAbgeschlossenFA; }
    }

    /// <summary>
    /// Combines the source switch and the flag into four states. With the order as the source, the
    /// result is AUTOMATISCH_JA or AUTOMATISCH_NEIN; otherwise it is JA or NEIN from the manual
    /// flag.
    /// </summary>
    public LEFabgeschlossen Abgeschlossen
    {
        get
        {
            if (ZeiterfassungAusFA)
            {
                if (!zeiterfassungAbgeschlossenFA)
                    return LEFabgeschlossen.AUTOMATISCH_NEIN;
                else
                    return LEFabgeschlossen.AUTOMATISCH_JA;
            }
            else
            {
                if (!ZeiterfassungAbgeschlossenManuell)
                    return LEFabgeschlossen.NEIN;
                else
                    return LEFabgeschlossen.JA;
            }
        }
    }

    #endregion

    #region Ausgelagert: Datenquelle, die die LEF-Zuordnung ableitet: Daten, die erst einmal nicht in die Datenbank des Leitstand Einzelfertigung gespeichert werden, sondern aus anderen PPS-, WaWi- oder FiBu-Tabellen bezogen werden


    #region FA

    public int FapAgID
    {
        get
        {
            return fapAgID;
        }
    }

    public int FertigungsauftragID
    {
        get
        {
            return faID;
        }
    }

    public int WaWiAngebotPositionID
    {
        get { return belegPosID; }
    }

    #endregion FA

    #region Beleg: später erweiterbar

    private List<LEFbelegZuordnung> belegZuordnungen = new List<LEFbelegZuordnung>();

    public List<LEFbelegZuordnung> BelegZuordnungen
    {
        get { return belegZuordnungen; }
    }

    /// <summary>
    /// Linear scan for the earliest LieferTermin. The comparison is strict, so on a tie the first
    /// entry in the list wins. With no entries the result is null.
    /// </summary>
    private LEFbelegZuordnung BelegZuordnungMinLieferTermin
    {
        get
        {
            if (belegZuordnungen.Count == 0)
                return null;
            LEFbelegZuordnung bzMin = belegZuordnungen[0];
            for (int i = 1; i < belegZuordnungen.Count; i++)
                if (bzMin.LieferTermin > belegZuordnungen[i].LieferTermin)
                    bzMin = belegZuordnungen[i];
            return bzMin;
        }
    }

    #endregion Beleg

    public decimal FLpreis
    {
        get { return preisFL; }
        set { preisFL = value; }
    }

    /// <summary>
    /// Sums quantity times unit price over all document assignments, then fits the sum to
    /// prodMengeVKE when that is positive. Example: 10 units at 5 give 50. A production quantity of
    /// 12 with ekpManuell 3 gives 50 + 2 × 3 = 56. A production quantity of 5 gives 50 × 5 / 10 =
    /// 25. The division only runs when the assigned quantity is larger than a positive production
    /// quantity, so it is never zero.
    /// </summary>
    public decimal PreisAuftrag
    {
        get
        {
            decimal betragNachkal = 0, anzahlNachkal = 0;
            if (belegZuordnungen != null)
                foreach (LEFbelegZuordnung bz in belegZuordnungen)
                {
                    anzahlNachkal += bz.MengeVKE;
                    betragNachkal += bz.MengeVKE * bz.PreisProVKE;
                }
            if (prodMengeVKE > 0)
                if (prodMengeVKE > anzahlNachkal)
                    betragNachkal += (prodMengeVKE - anzahlNachkal) * ekpManuell;
                else if (prodMengeVKE < anzahlNachkal)
                    betragNachkal *= prodMengeVKE / anzahlNachkal;
            return betragNachkal;
        }
    }

    /// <summary>
    /// DateTime.MinValue means there is no document assignment.
    /// </summary>
    public DateTime MinLieferTerminAuftrag
    {
        get
        {
            LEFbelegZuordnung bzMin = BelegZuordnungMinLieferTermin;
            return bzMin == null ? DateTime.MinValue : bzMin.LieferTermin;
        }
    }

    /// <summary>
    /// Sofern dem Fertigungsauftrag zugeordnet, wird das Wunschende des Fertigungsauftrags zurückgegeben.
    /// </summary>
    public DateTime FaWunschEnde
    {
        // Returns MinValue when there is no order. When the order cannot be loaded, faEnde stays
        // MaxValue and is returned as is, and the next read tries the load again.
        get
        {
            if (faID == 0)
                return DateTime.MinValue;
            if (faEnde == DateTime.MaxValue)
            {
                // Reading the property triggers the lazy load. The code after it then uses the
                // field the load filled.
                if (Fertigungsauftrag != null)
                    if (fertigungsauftrag.WunschFertig != null)
                        faEnde = fertigungsauftrag.WunschFertig.Date;
                    else
                        faEnde = DateTime.MinValue;
            }
            return faEnde;
        }
    }

    /// <summary>
    /// Customer of the assignment with the earliest delivery date, or an empty string when there is
    /// none.
    /// </summary>
    public string MinLieferTerminKunde
    {
        get
        {
            LEFbelegZuordnung bzMin = BelegZuordnungMinLieferTermin;
            return bzMin == null ? "" : bzMin.Kunde;
        }
    }

    public List<LEFzuordnungTag> Einzeltage
    {
        get { return einzeltage; }
    }

    public List<LEFzuordnung> NachbarObjekte = new List<LEFzuordnung>();

    /// <summary>
    /// The forward and backward day walks move an index through this list one way only. They
    /// therefore need the entries in ascending DatumLokal order, with at most one entry per day.
    /// </summary>
    private List<LEFzuordnungTag> einzeltage = new List<LEFzuordnungTag>();

    #endregion

    #region FADaten

    private string artikelNummer = "";
    public string ArtikelNummer
    {
        get { return artikelNummer; }
    }

    private string artikelBezeichnung = "";
    public string ArtikelBezeichnung
    {
        get { return artikelBezeichnung; }
    }

    public int VariantenID
    {
        get { return variantenID; }
    }

    public int ArbeitsgangID
    {
        get { return agID; }
    }

    private DateTime startZeitUTC = LeitstandEF.MINDATE;

    /// <summary>
    /// Zeiten werden vom LeitstandEF immer in Universal/UTC-Zeiten gehandhabt
    /// </summary>
    public DateTime StartZeitUTC
    {
        get { return startZeitUTC; }
    }

    private DateTime endeZeitUTC = LeitstandEF.MINDATE;

    /// <summary>
    /// Zeiten werden vom LeitstandEF immer in Universal/UTC-Zeiten gehandhabt
    /// </summary>
    public DateTime EndeZeitUTC
    {
        get { return endeZeitUTC; }
    }

    public int NettoMinutenLautAG
    {
        get { return nettoMinutenAGEL; }
        set { nettoMinutenAGEL = value; }
    }

    /// <summary>
    /// A block placed on a machine or a lane takes its gross time from its rounded UTC span. An
    /// unplaced block falls back to its net minutes.
    /// </summary>
    public int BruttoMinuten
    {
        get { return BruttoMinutenBestimmbar ? (int)Math.Round((endeZeitUTC - startZeitUTC).TotalMinutes) : nettoMinuten; }
    }

    public bool BruttoMinutenBestimmbar
    {
        get { return lefAblageID != 0 || lefMaschineID != 0; }
    }
    public bool IstMaschinenZuordnung
    {
        get
        {
            return !(lefMaschineID == 0);
        }
    }

    public decimal TSmaschNettoRatioWerktag
    {
        get { return (decimal)tsMaschNettoRatioWerktag; }
    }

    public decimal TSmaschNettoRatioSamstag
    {
        get { return (decimal)tsMaschNettoRatioSamstag; }
    }

    public decimal TSmaschNettoRatioSonntag
    {
        get { return (decimal)tsMaschNettoRatioSonntag; }
    }

    public decimal TSmaschNettoRatioFeiertag
    {
        get { return (decimal)tsMaschNettoRatioFeiertag; }
    }

    public decimal ProdMengeVKE
    {
        get { return prodMengeVKE; }
    }

    #endregion

    /// <summary>
    /// Net minutes are clamped to 1 up to ZweiJahreInMinuten. The weekday ratio is clamped to 0.01
    /// up to 1, and the other ratios to 0 up to 1; all are rounded to six decimals. The branch
    /// below then passes the unchanged end time with ÄNDERE_STARTZEIT, or otherwise the unchanged
    /// start time with ÄNDERE_ENDEZEIT, so that the other bound is set again under the new values.
    /// </summary>
    public void SetRaten(decimal werktag, decimal samstag, decimal sonntag, decimal feiertag, int nettoMinuten, LEFzeitberechnung zeitberechnung)
    {
        this.nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));
        // After the clamp above, nettoMinuten is at least 1, so minEnd here is 0.01.
        decimal minEnd = this.nettoMinuten == 0 ? 0 : (decimal)0.01;
        tsMaschNettoRatioWerktag = (double)Math.Min(1, Math.Max(minEnd, werktag));
        tsMaschNettoRatioSamstag = (double)Math.Min(1, Math.Max(0, samstag));
        tsMaschNettoRatioSonntag = (double)Math.Min(1, Math.Max(0, sonntag));
        tsMaschNettoRatioFeiertag = (double)Math.Min(1, Math.Max(0, feiertag));
        Round6(ref tsMaschNettoRatioWerktag);
        Round6(ref tsMaschNettoRatioSamstag);
        Round6(ref tsMaschNettoRatioSonntag);
        Round6(ref tsMaschNettoRatioFeiertag);
        if (zeitberechnung == LEFzeitberechnung.ÄNDERE_STARTZEIT)
            SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
        else
            SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
    }

    public int NettoMinuten
    {
        get { return nettoMinuten; }
        set
        {
            // A block not on a machine counts gross time as net time. The value is clamped to 1 up
            // to ZweiJahreInMinuten, and the end moves to start plus that many minutes.
            if (!IstMaschinenZuordnung)
            {
                nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, value));
                endeZeitUTC = startZeitUTC.AddMinutes(nettoMinuten);
                return;
            }

            // For a machine block the UTC span stays fixed, and the day-type ratios are changed to
            // fit the new net value instead. The value is first clamped into the rounded minimum
            // and maximum that BerechneNettoAusBrutto returns for the current span.
            BerechneNettoAusBrutto(out _, out double nettoMinutenMin, out double nettoMinutenMax, out double maxFaktor, startZeitUTC, endeZeitUTC);
            int nettoMinutenNeu = Math.Max((int)Math.Round(nettoMinutenMin), Math.Min((int)Math.Round(nettoMinutenMax), value));
            if (nettoMinutenNeu == nettoMinuten)
                return;
            nettoMinuten = nettoMinutenNeu;
            // When the minimum and maximum round to the same value, any value in that range leaves
            // the ratios unchanged.
            if ((int)Math.Round(nettoMinutenMin) == (int)Math.Round(nettoMinutenMax))
                return;
            // At the minimum, every ratio is set to zero.
            if (nettoMinutenNeu == (int)Math.Round(nettoMinutenMin))
            {
                tsMaschNettoRatioFeiertag = 0;
                tsMaschNettoRatioSonntag = 0;
                tsMaschNettoRatioSamstag = 0;
                tsMaschNettoRatioWerktag = 0;
                return;
            }
            // At the maximum, the ratios are scaled by maxFaktor. When maxFaktor is 0, every ratio
            // is set to 1 instead.
            if (nettoMinutenNeu == (int)Math.Round(nettoMinutenMax))
            {
                tsMaschNettoRatioFeiertag = maxFaktor == 0 ? 1 : tsMaschNettoRatioFeiertag * maxFaktor;
                tsMaschNettoRatioSonntag = maxFaktor == 0 ? 1 : tsMaschNettoRatioSonntag * maxFaktor;
                tsMaschNettoRatioSamstag = maxFaktor == 0 ? 1 : tsMaschNettoRatioSamstag * maxFaktor;
                tsMaschNettoRatioWerktag = maxFaktor == 0 ? 1 : tsMaschNettoRatioWerktag * maxFaktor;
                return;
            }
            // With maxFaktor 0, every day type gets the same interpolated ratio. Example: minimum
            // 0, maximum 400, new value 100 gives 0.25 for all four ratios.
            if (maxFaktor == 0)
            {
                double lineareInterpolation = (double)(nettoMinutenNeu - (int)Math.Round(nettoMinutenMin)) / (double)((int)Math.Round(nettoMinutenMax) - (int)Math.Round(nettoMinutenMin));
                Round6(ref lineareInterpolation);
                tsMaschNettoRatioFeiertag = lineareInterpolation;
                tsMaschNettoRatioSonntag = lineareInterpolation;
                tsMaschNettoRatioSamstag = lineareInterpolation;
                tsMaschNettoRatioWerktag = lineareInterpolation;
                return;
            }
            // Otherwise the existing ratios are scaled so that their proportions are kept.
            // Example: maxFaktor 1.5, minimum 0, maximum 600, new value 200 gives a factor of 1.5
            // × 200 / 600 = 0.5, so a weekday ratio of 0.6 becomes 0.3.
            double linearerFaktor = maxFaktor * (nettoMinutenNeu - (int)Math.Round(nettoMinutenMin)) / ((int)Math.Round(nettoMinutenMax) - (int)Math.Round(nettoMinutenMin));
            tsMaschNettoRatioFeiertag *= linearerFaktor;
            tsMaschNettoRatioSonntag *= linearerFaktor;
            tsMaschNettoRatioSamstag *= linearerFaktor;
            tsMaschNettoRatioWerktag *= linearerFaktor;
            Round6(ref tsMaschNettoRatioWerktag);
            Round6(ref tsMaschNettoRatioSamstag);
            Round6(ref tsMaschNettoRatioSonntag);
            Round6(ref tsMaschNettoRatioFeiertag);
        }
    }
    
    #region Anzahl-Spaltenwerte

    private int anzahlMitarbeiter;

    public int AnzahlMitarbeiter
    {
        get { return anzahlMitarbeiter; }
        set { anzahlMitarbeiter = value; }
    }

    /// <summary>
    /// Unit price that PreisAuftrag uses for produced units beyond the quantity assigned to
    /// documents.
    /// </summary>
    private decimal ekpManuell;

    #endregion

    #region Eigenschaften über Text

    private string zeichnungsnummer = "";

    private string bezeichnung = "";
    public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

    private string bezAG = "";
    public string BezeichnungArbeitsgang { get { return bezAG; } }

    private string nummerAG = "";
    public string ArbeitsgangNummer { get { return nummerAG; } }

    private string kommentar = "";
    /// <summary>
    /// Eigene Kommentare für diese Zeitzuordnung.
    /// </summary>
    public string Kommentar
    {
        get { return kommentar; }
        set { kommentar = value; }
    }

    #endregion

    #region FA

    private string bezFA = "";

    #endregion

    #region LEF-Maschine

    public int LefMaschineID
    {
        get { return lefMaschineID; }
        set { lefMaschineID = value; }
    }

    public int LefAblageID
    {
        get { return lefAblageID; }
        set { lefAblageID = value; }
    }

    #endregion

    #region Berechne|Setze Start|Ende|Brutto|Netto, Neuberechnung vorladen vorher

    private LEFzuordnungTyp zuordTyp = LEFzuordnungTyp.ARBEITSKRAFT;
    public LEFzuordnungTyp LEFzuordnungTyp
    {
        get { return zuordTyp; }
        set { zuordTyp = value; }
    }

    private FertigungsauftragTyp fertigungsauftragTyp;
    public FertigungsauftragTyp FertigungsauftragTyp
    {
        get { return fertigungsauftragTyp; }
    }

    public string FertigungsauftragVolleNummer
    {
        get { return bezFA; }
    }


    /// <summary>
    /// Uses the order number when an order is linked. Otherwise it uses the document name only when
    /// exactly one document is assigned; in every other case it returns an empty string.
    /// </summary>
    public string RefBez
    {
        get
        {
            string refBez = "";
            if (faID != 0)
                refBez = bezFA;
            else if (belegZuordnungen.Count == 1)
                refBez = belegZuordnungen[0].BelegName;
            return refBez;
        }
    }

    public string Zeichnungsnummer
    {
        get { return zeichnungsnummer; }
    }

    private FertigungsauftragStatus fertigungsauftragStatus = FertigungsauftragStatus.Erstellt;

    /// <summary>
    /// Loads the order on first access, through faGetter when one was given and otherwise by
    /// constructing it directly. A failed direct load is swallowed and leaves the field null, so
    /// the next access tries again.
    /// </summary>
    public Fertigungsaufträge.Fertigungsauftrag Fertigungsauftrag
    {
        get
        {
            if (faID == 0)
                return null;
            if (fertigungsauftrag == null)
            {
                if (faGetter != null)
                {
                    fertigungsauftrag = faGetter.GetFertigungsauftrag(faID);
                }
                else
                {
                    try
                    {
                        fertigungsauftrag = new Fertigungsauftrag(faID);
                    }
                    catch
                    {
                    }
                }
            }
            return fertigungsauftrag;
        }
    }

    /// <summary>
    /// Returns the order only if it is already loaded and never starts a load, which avoids
    /// database access.
    /// </summary>
    public Fertigungsaufträge.Fertigungsauftrag FertigungsauftragWennGeladen
    {
        get { return fertigungsauftrag; }
    }

    /// <summary>
    /// Bezeichnung der gebündelten Kundenaufträge
    /// </summary>
    public string BelegeString
    {
        // Built once from the distinct document names, joined by spaces. Example: A, B, A gives "A
        // B". Later changes to the assignments are not reflected. If the result is empty, it is
        // rebuilt on every read.
        get
        {
            if (belegString == "")
            {
                List<string> belegBezL = [];
                foreach (LEFbelegZuordnung bz in belegZuordnungen)
                    if (!belegBezL.Contains(bz.BelegName))
                    {
                        belegBezL.Add(bz.BelegName);
                        belegString += bz.BelegName + " ";
                    }
                belegString = belegString.Trim();
            }
            return belegString;
        }
    }

    public string KundenString
    {
        get
        {
            // Same caching as BelegeString, but the distinct customers are joined with ", " and
            // the trailing separator is cut off. Example: X, Y, X gives "X, Y".
            if (kundenString == "")
            {
                List<string> kundenBezL = [];
                foreach (LEFbelegZuordnung bz in belegZuordnungen)
                    if (!kundenBezL.Contains(bz.Kunde))
                    {
                        kundenBezL.Add(bz.Kunde);
                        kundenString += bz.Kunde + ", ";
                    }
                if (kundenString.Length > 2)
                    kundenString = kundenString.Substring(0, kundenString.Length - 2);
            }
            return kundenString;
        }
    }

    private Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;
    public Bearbeitungstyp BearbTyp
    {
        get { return bearbTyp; }
        set { bearbTyp = value; }
    }

    public string BearbTypToString
    {
        get
        {
            // Fremdleistung takes precedence: for work not done in-house, bearbTyp is not
            // consulted.
            if (!IsEigenleistung)
                return Sprachtools.Translate("Fremdleistung");
            else if (bearbTyp != Bearbeitungstyp.Durchlauf)
                return Sprachtools.Translate("Rüsten");
            else
                return Sprachtools.Translate("Bearbeiten");
        }
    }

    /// <summary>
    /// Sort key for the technical position. A nonzero fapAgID is used directly. Otherwise
    /// belegPosID fills the bits above bit 31 and the parsed position, clamped to 0 up to
    /// int.MaxValue, fills the lower 31 bits, and the sum is negated. Example: belegPosID 3 with
    /// position "5" gives -(6442450944 + 5) = -6442450949. A position that cannot be parsed counts
    /// as 0.
    /// </summary>
    public long TechPosIndex
    {
        get
        {
            if (fapAgID != 0)
                return fapAgID;
            int positionAG;
            if (!int.TryParse(PositionAGinFA, out positionAG))
                positionAG = 0;
            return -(((long)belegPosID << 31) + Math.Max(0, Math.Min(int.MaxValue, positionAG)));
        }
    }

    public int FAindex
    {
        // The order id, or the negated document position id when no order is linked.
        get { return faID != 0 ? faID : -belegPosID; }
    }

    #endregion

    #region Koordinaten der Anzeige

    private Color bgColor = Color.White;

    private Brush textBrush = BlackBrush;

    public Color BgColor
    {
        get { return bgColor; }
        // Each colour change also picks white or black text, depending on whether the background
        // counts as dark, so the text stays readable.
        set
        {
            bgColor = value;
            textBrush = LeitstandEFfarben.IstDunkel(bgColor) ? WhiteBrush : BlackBrush;
        }
    }

    public DateTime AlteZeit = DateTime.MinValue;

    public int DrawCoordLeft;

    public int DrawCoordRight;

    public int DrawCoordTop;

    public int DrawCoordBottom;

    public int DrawLevel;

    private DragDropDaten dragDropDaten;
    #endregion

    #region Tasten

    public bool IsEigenleistung = true;

    #endregion

    #region IDatensatz
    /// <summary>
    /// Gets the ID of this data set.
    /// </summary>
    public int ID
    {
        get { return id; }
    }
    /// <summary>
    /// Gets whether the data set is modified.
    /// </summary>
    public bool Modified
    {
        get { return false; }
    }
    /// <summary>
    /// Returns TRUE, if the Datarow has not been saved yet
    /// </summary>
    public bool IsNew
    {
        // A row counts as new until it has an id other than 0.
        get { return id == 0; }
    }
    /// <summary>
    /// Returns TRUE, if the Datarow has been marked as deleted
    /// </summary>
    public bool IsDeleted { get { return deleted; } }
    private bool deleted;
    #endregion

    /// <summary>
    /// A machine block can be saved only with both an operation and a machine. Labour,
    /// subcontractor and shipping blocks need a lane. Any other type cannot be saved.
    /// </summary>
    public bool Savable
    {
        get
        {
            if (zuordTyp == LEFzuordnungTyp.MASCHINE && agID != 0 && lefMaschineID != 0)
                return true;
            else
                return
                    (zuordTyp == LEFzuordnungTyp.ARBEITSKRAFT || zuordTyp == LEFzuordnungTyp.FREMDLEISTER || zuordTyp == LEFzuordnungTyp.SPEDITION)
                    && lefAblageID != 0;
        }
    }

    /// <summary>
    /// Net minutes before utcBis. The result is 0 if the block starts at or after that time or has
    /// negative net minutes, and the full net minutes if the block ends by then. Otherwise the
    /// first output of BerechneNettoAusBrutto over start to utcBis is rounded.
    /// </summary>
    public int NettoMinutenVor(DateTime utcBis)
    {
        if (startZeitUTC >= utcBis || nettoMinuten < 0)
            return 0;
        if (endeZeitUTC <= utcBis)
            return nettoMinuten;
        BerechneNettoAusBrutto(out double nettoMinutenMin, out _, out _, out _, startZeitUTC, utcBis);
        return (int)Math.Round(nettoMinutenMin);
    }
    /// <summary>
    /// Mirror of NettoMinutenVor: net minutes from utcVon to the block end, with the same early
    /// returns.
    /// </summary>
    public int NettoMinutenNach(DateTime utcVon)
    {
        if (endeZeitUTC <= utcVon || nettoMinuten < 0)
            return 0;
        if (startZeitUTC >= utcVon)
            return nettoMinuten;
        BerechneNettoAusBrutto(out double nettoMinutenMin, out _, out _, out _, utcVon, endeZeitUTC);
        return (int)Math.Round(nettoMinutenMin);
    }
    /// <summary>
    /// Zeiten sind UTC-Zeiten
    /// </summary>
    public int NettoMinutenVonBis(DateTime utcVon, DateTime utcBis)
    {
        // A window that covers the whole block returns all net minutes, and a window outside it
        // returns 0. Any other window is clipped to the block before the partial net time is
        // computed.
        if (endeZeitUTC <= utcBis && startZeitUTC >= utcVon)
            return nettoMinuten;
        if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon)
            return 0;
        DateTime von = utcVon < startZeitUTC ? startZeitUTC : utcVon;
        DateTime bis = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;
        if (von >= bis)
            return 0;
        BerechneNettoAusBrutto(out double nettoMinMin, out _, out _, out _, von, bis);
        return (int)Math.Round(nettoMinMin);
    }

    public int BruttoMinutenVor(DateTime utcBis)
    {
        return BruttoMinutenVonBis(startZeitUTC, utcBis);
    }

    public int BruttoMinutenNach(DateTime utcVon)
    {
        return BruttoMinutenVonBis(utcVon, endeZeitUTC);
    }

    /// <summary>
    /// Unplaced blocks return all their net minutes whatever the window. Placed blocks return the
    /// rounded overlap of the window with their span. Example: block 08:00 to 12:00 with window
    /// 10:00 to 14:00 gives 120.
    /// </summary>
    public int BruttoMinutenVonBis(DateTime utcVon, DateTime utcBis)
    {
        if (!BruttoMinutenBestimmbar)
            return nettoMinuten;
        if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon)
            return 0;
        DateTime von = utcVon < startZeitUTC ? startZeitUTC : utcVon;
        DateTime bis = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;
        return (int)Math.Round((bis - von).TotalMinutes);
    }

    /// <summary>
    /// Blocks not on a machine end one minute after their start at the earliest, capped at
    /// LeitstandEF.MAXDATE.
    /// </summary>
    public DateTime FrühestesEndeUTCausNettoMinuten()
    {
        if (!IstMaschinenZuordnung)
        {
            if (startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-1))
                return LeitstandEF.MAXDATE;
            else
                return startZeitUTC.AddMinutes(1);
        }

        ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

        // Uses the ratios scaled so that the largest becomes 1. The earliest end therefore assumes
        // the busiest day type runs at full time and the others in proportion. GetRaten also
        // rounds the ratio fields in place.
        GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag,
            out double maxNettoRatioWerktag, out double maxNettoRatioSamstag, out double maxNettoRatioSonntag, out double maxNettoRatioFeiertag,
            out _);
        double nettoMinuten = 0;
        int feiertagIndex = 0, tagIndex = 0;
        // Walks forward over local days from the start. The first day counts only from the start
        // time to the next local midnight, and each later day counts in full, converted back to
        // UTC so that daylight saving days have their true length.
        DateTime tagLokal = startZeitUTC.ToLocalTime().Date;
        DateTime vonUTC = startZeitUTC;
        while (true)
        {
            DateTime folgetagLokal = tagLokal.AddDays(1);
            DateTime bisUTC = folgetagLokal.ToUniversalTime();
            double maxBruttoMinuten = (bisUTC - vonUTC).TotalMinutes;
            bool istEinzeltag = false;
            // The index only moves forward and stops at the last entry, so a day is treated as
            // special only if it matches exactly.
            if (einzeltage.Count > 0)
            {
                while (tagIndex < einzeltage.Count - 1 && einzeltage[tagIndex].DatumLokal < tagLokal)
                    tagIndex++;
                istEinzeltag = einzeltage[tagIndex].DatumLokal == tagLokal;
            }
            if (istEinzeltag)
            {
                double maxNettoBruttoMinuten = einzeltage[tagIndex].NettoMinuten(maxBruttoMinuten);
                // For a special day, the day's own conversion gives the net time that fits. If the
                // target is passed within the day, the remaining net time is turned back into
                // gross minutes from the day start.
                if (nettoMinuten + maxNettoBruttoMinuten > this.nettoMinuten)
                {
                    return vonUTC.AddMinutes(Math.Round(einzeltage[tagIndex].BruttoMinuten(this.nettoMinuten - nettoMinuten)));
                }
                nettoMinuten += maxNettoBruttoMinuten;
            }
            else
            {
                bool istFeiertag = false;
                if (feiertage.Count > 0)
                {
                    // Moves forward through the holidays, which relies on GetFeiertage returning
                    // them in ascending date order.
                    while (feiertagIndex < feiertage.Count - 1 && (DateTime)feiertage[feiertagIndex] < tagLokal)
                        feiertagIndex++;
                    istFeiertag = (DateTime)feiertage[feiertagIndex] == tagLokal;
                }
                double maxMinutenAnteil;
                if (istFeiertag)
                    maxMinutenAnteil = maxNettoRatioFeiertag;
                else if (tagLokal.DayOfWeek == DayOfWeek.Saturday)
                    maxMinutenAnteil = maxNettoRatioSamstag;
                else if (tagLokal.DayOfWeek == DayOfWeek.Sunday)
                    maxMinutenAnteil = maxNettoRatioSonntag;
                else
                    maxMinutenAnteil = maxNettoRatioWerktag;
                // Ends within this day once the rounded accumulated net time reaches the target.
                // Example: ratios weekday 1 and Saturday 0.5, target 2000, start Friday 00:00.
                // Friday adds 1440. Saturday would reach 2160, so the end is Saturday 00:00 plus
                // 560 / 0.5 = 1120 minutes, which is 18:40.
                if (Math.Round(nettoMinuten + maxBruttoMinuten * maxMinutenAnteil) >= this.nettoMinuten)
                {
                    return vonUTC.AddMinutes(Math.Round(this.nettoMinuten - nettoMinuten) / maxMinutenAnteil);
                }
                nettoMinuten += maxBruttoMinuten * maxMinutenAnteil;
            }
            tagLokal = folgetagLokal;
            vonUTC = bisUTC;
        }
    }

    /// <summary>
    /// Blocks not on a machine start one minute before their end at the latest, floored at
    /// LeitstandEF.MINDATE.
    /// </summary>
    public DateTime SpätesterStartUTCausNettoMinuten()
    {
        if (!IstMaschinenZuordnung)
        {
            if (endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(1))
                return LeitstandEF.MINDATE;
            else
                return endeZeitUTC.AddMinutes(-1);
        }

        ArrayList feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

        GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag,
            out double maxNettoRatioWerktag, out double maxNettoRatioSamstag, out double maxNettoRatioSonntag, out double maxNettoRatioFeiertag,
            out _);
        double nettoMinuten = 0;
        int feiertagIndex = feiertage.Count - 1, tagIndex = einzeltage.Count - 1;
        // Walks backward over local days from the end. The first day counts from its local
        // midnight to the end time. An end at exactly midnight therefore first gives a day of zero
        // length.
        DateTime tagLokal = endeZeitUTC.ToLocalTime().Date;
        DateTime bisUTC = endeZeitUTC;
        while (true)
        {
            DateTime vonUTC = tagLokal.ToUniversalTime();
            double maxBruttoMinuten = (bisUTC - vonUTC).TotalMinutes;
            bool istEinzeltag = false;
            if (einzeltage.Count > 0)
            {
                // The index only moves backward, so Einzeltage must be in ascending order for a
                // match to be found.
                while (tagIndex > 0 && einzeltage[tagIndex].DatumLokal > tagLokal)
                    tagIndex--;
                istEinzeltag = einzeltage[tagIndex].DatumLokal == tagLokal;
            }
            if (istEinzeltag)
            {
                double maxNettoBruttoMinuten = einzeltage[tagIndex].NettoMinuten(maxBruttoMinuten);
                if (nettoMinuten + maxNettoBruttoMinuten > this.nettoMinuten)
                {
                    return bisUTC.AddMinutes(-Math.Round(einzeltage[tagIndex].BruttoMinuten(this.nettoMinuten - nettoMinuten)));
                }
                nettoMinuten += maxNettoBruttoMinuten;
            }
            else
            {
                bool istFeiertag = false;
                if (feiertage.Count > 0)
                {
                    while (feiertagIndex > 0 && (DateTime)feiertage[feiertagIndex] > tagLokal)
                        feiertagIndex--;
                    istFeiertag = (DateTime)feiertage[feiertagIndex] == tagLokal;
                }
                double maxMinutenAnteil;
                if (istFeiertag)
                    maxMinutenAnteil = maxNettoRatioFeiertag;
                else if (tagLokal.DayOfWeek == DayOfWeek.Saturday)
                    maxMinutenAnteil = maxNettoRatioSamstag;
                else if (tagLokal.DayOfWeek == DayOfWeek.Sunday)
                    maxMinutenAnteil = maxNettoRatioSonntag;
                else
                    maxMinutenAnteil = maxNettoRatioWerktag;
                // Example: ratios weekday 1, Saturday 0.5 and Sunday 0, target 2000, end Monday
                // 00:00. Monday adds 0, Sunday adds 0 and Saturday adds 720. Friday would reach
                // 2160, so the start is Saturday 00:00 minus 1280 minutes, which is Friday 02:40.
                if (Math.Round(nettoMinuten + maxBruttoMinuten * maxMinutenAnteil) >= this.nettoMinuten)
                {
                    return bisUTC.AddMinutes(-Math.Round(this.nettoMinuten - nettoMinuten) / maxMinutenAnteil);
                }
                nettoMinuten += maxBruttoMinuten * maxMinutenAnteil;
            }
            bisUTC = vonUTC;
            tagLokal = tagLokal.AddDays(-1);
        }
    }

    /// <summary>
    /// Returns the holiday list cached in the shared user settings, which is the same ArrayList
    /// other instances read. When the requested span reaches outside the cached local range, the
    /// list is reloaded from the company calendar for the current user's mandant DefaultBundID, and
    /// the cached bounds are updated. Without settings or a cached list the result is an empty
    /// list, so no day counts as a holiday.
    /// </summary>
    private ArrayList GetFeiertage(DateTime startZeitUTC, DateTime endeZeitUTC)
    {
        ArrayList feiertage;
        if (nutzerEinstellungen != null && nutzerEinstellungen.Feiertage != null)
        {
            feiertage = nutzerEinstellungen.Feiertage;
            if (startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal || endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal)
            {
                DateTime vonLokal = startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal ? startZeitUTC.ToLocalTime() : nutzerEinstellungen.FeiertageVonLokal;
                DateTime bisLokal = endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal ? endeZeitUTC.ToLocalTime().Date : nutzerEinstellungen.FeiertageBisLokal;
                if (vonLokal < LeitstandEF.MAXDATE.AddDays(-1))
                    vonLokal = startZeitUTC.ToLocalTime();
                nutzerEinstellungen.Feiertage = Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(vonLokal, bisLokal, Benutzerverwaltung.User.Current.Mandant.DefaultBundID);
                nutzerEinstellungen.FeiertageVonLokal = vonLokal;
                nutzerEinstellungen.FeiertageBisLokal = bisLokal;
            }
            // Sorted on every call, because the day walks move through the list by index in one
            // direction only.
            nutzerEinstellungen.Feiertage.Sort(new Einplanung.DateTimeComparer(false));
            feiertage = nutzerEinstellungen.Feiertage;
        }
        else
            feiertage = new ArrayList();
        return feiertage;
    }

    /// <summary>
    /// The ref parameters receive the instance's ratio fields, so the rounding here changes those
    /// fields. The scaled output values divide each ratio by the largest one. Example: weekday 0.5
    /// and Saturday 0.25 give maxFaktor 2 and scaled values 1, 0.5, 0 and 0. When every ratio is
    /// zero, all scaled values are 1 and maxFaktor is 0, so the day walks still add time.
    /// </summary>
    private void GetRaten(ref double tsMaschNettoRatioWerktag, ref double tsMaschNettoRatioSamstag, ref double tsMaschNettoRatioSonntag, ref double tsMaschNettoRatioFeiertag,
        out double maxNettoRatioWerktag, out double maxNettoRatioSamstag, out double maxNettoRatioSonntag, out double maxNettoRatioFeiertag, out double maxFaktor)
    {
        Round6(ref tsMaschNettoRatioWerktag);
        Round6(ref tsMaschNettoRatioSamstag);
        Round6(ref tsMaschNettoRatioSonntag);
        Round6(ref tsMaschNettoRatioFeiertag);
        double maxRatio = Math.Max(tsMaschNettoRatioFeiertag, tsMaschNettoRatioSonntag);
        maxRatio = Math.Max(maxRatio, tsMaschNettoRatioSamstag);
        maxRatio = Math.Max(maxRatio, tsMaschNettoRatioWerktag);
        if (maxRatio == 0)
        {
            maxFaktor = 0;
            maxNettoRatioWerktag = 1;
            maxNettoRatioSamstag = 1;
            maxNettoRatioSonntag = 1;
            maxNettoRatioFeiertag = 1;
        }
        else
        {
            maxFaktor = 1 / maxRatio;
            maxNettoRatioWerktag = tsMaschNettoRatioWerktag * maxFaktor;
            maxNettoRatioSamstag = tsMaschNettoRatioSamstag * maxFaktor;
            maxNettoRatioSonntag = tsMaschNettoRatioSonntag * maxFaktor;
            maxNettoRatioFeiertag = tsMaschNettoRatioFeiertag * maxFaktor;
        }
        Round6(ref maxNettoRatioWerktag);
        Round6(ref maxNettoRatioSamstag);
        Round6(ref maxNettoRatioSonntag);
        Round6(ref maxNettoRatioFeiertag);
    }

    /// <summary>
    /// Rounds to six decimal places with Math.Round's default midpoint rule. Example: 0.1234567
    /// becomes 0.123457.
    /// </summary>
    private void Round6(ref double value)
    {
        value = Math.Round(value * 1e6) * 1e-6;
    }
}
