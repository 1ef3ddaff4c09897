/*
 * Holds one Leitstand assignment: a Fertigungsauftrag work step or a document position placed on a
 * machine (lefMaschineID) or an Ablage (lefAblageID), with a UTC start and end, net minutes and
 * four day-type rates. Each rate is the share of elapsed time that counts as net time. The
 * NettoMinuten setter and SetRaten keep times, rates and net minutes consistent.
 * FrühestesEndeUTCausNettoMinuten and SpätesterStartUTCausNettoMinuten walk local days forward or
 * backward, using per-day Einzeltage overrides and a holiday list that GetFeiertage caches in the
 * shared user settings. Price, delivery date and display strings come from the attached
 * LEFbelegZuordnung list, and the production order is loaded lazily on first access.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using WindowsControlLibrary.Globalization;
using System.Data.SqlClient;
using DatabaseLibrary.Base;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using WaWi;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Parsed as an integer only by TechPosIndex; text that is not a number counts as position
        /// 0 there.
        /// </summary>
        public string PositionAGinFA = "";

        private int id, faID, fapAgID, agID, belegPosID;
        private int lefMaschineID;
        private int lefAblageID;

        private string zeichnungsnummer = "";
        private string bezeichnung = "";

        private string nummerAG = "";


        private string kommentar = "";

        private int anzahlMitarbeiter;

        private int nettoMinuten;
        private int nettoMinutenAGEL;
        /// <summary>
        /// Default rates apply until SetRaten or the NettoMinuten setter replaces them; SetRaten
        /// keeps each rate within 0 to 1. Sunday and holiday rates start at 0, so those days add no
        /// net time until set.
        /// </summary>
        private double tsMaschNettoRatioWerktag = 0.666667;
        private double tsMaschNettoRatioSamstag = 0.333333;
        private double tsMaschNettoRatioSonntag;
        private double tsMaschNettoRatioFeiertag;

        private decimal preisFL;

        private Bearbeitungstyp bearbTyp = Bearbeitungstyp.Durchlauf;

        private LEFzuordnungTyp zuordTyp = LEFzuordnungTyp.ARBEITSKRAFT;

        private DateTime startZeitUTC = LeitstandEF.MINDATE;
        private DateTime endeZeitUTC = LeitstandEF.MINDATE;

        public bool ZeiterfassungAusFA = true;
        public bool ZeiterfassungAbgeschlossenManuell;
        private bool zeiterfassungAbgeschlossenFA;
        /// <summary>
        /// A value on one of these four days times the elapsed minutes of a day section gives that
        /// section's net minutes, as in the loops of the two planning methods.
        /// </summary>
        public bool IsRedundant = false;
        public bool IsEigenleistung = true;
        private List<LEFzuordnungTag> einzeltage = new List<LEFzuordnungTag>();

        private string artikelNummer = "";
        private string artikelBezeichnung = "";

        private int variantenID;

        private Fertigungsauftrag fertigungsauftrag;

        private bool deleted;


        private string belegString = "";
        private string kundenString = "";
        private string bezAG = "";
        private string bezFA = "";
        private int mengeAGsoll;

        FertigungsauftragStatus fertigungsauftragStatus = FertigungsauftragStatus.Erstellt;
        FertigungsauftragTyp fertigungsauftragTyp;
        private Color bgColor = Color.White;
        private Brush textBrush = BlackBrush;

        private List<LEFbelegZuordnung> belegZuordnungen = new List<LEFbelegZuordnung>();

        public List<LEFzuordnung> NachbarObjekte = new List<LEFzuordnung>();

        // in der Laufzeit verwendete Daten:
        private IFertigungsauftragGetter faGetter;

        /// <summary>
        /// DateTime.MaxValue marks "not yet computed" for the lazy cache in FaWunschEnde.
        /// </summary>
        private DateTime faEnde = DateTime.MaxValue;
        public DateTime AlteZeit = DateTime.MinValue;

        public bool Markiert;

        public object Tag;

        private LeitstandEFNutzereinstellungen nutzerEinstellungen;

        private decimal ekpManuell;
        private decimal prodMengeVKE;

        // View-Parameter:
        private bool blockVerschiebenMarker;
        private DateTime blockVerschiebenMinStartZeitUTC = DateTime.MinValue;

        // Zeichnen:
        public bool AlarmFarben = false;
        public int DrawCoordLeft;
        public int DrawCoordRight;
        public int DrawCoordTop;
        public int DrawCoordBottom;
        public int DrawLevel;

        // Framework:

        private DragDropDaten dragDropDaten;



        // Konstruktoren:

        public LEFzuordnung(IFertigungsauftragGetter faGetter, LeitstandEFNutzereinstellungen nutzerEinstellungen)
        {
            this.faGetter = faGetter;
            this.nutzerEinstellungen = nutzerEinstellungen;

            // The StringFormat and the translated text are static, so they are created once by the
            // first instance and shared by all later ones.
            if (StaticStringFormat == null)
            {
                StaticStringFormat = new StringFormat();
                StaticStringFormat.FormatFlags = StringFormatFlags.NoWrap;
                StaticStringFormat.Alignment = StringAlignment.Center;
                StaticStringFormat.LineAlignment = StringAlignment.Center;
                strAbgeschlossen = Sprachtools.Translate("abgeschlossen");
            }
        }

        public LEFzuordnung(int id, SortedList<int, LEFfehlerArbeitsgang> meldungsListe, IFertigungsauftragGetter faGetter,
            LeitstandEFNutzereinstellungen nutzerEinstellungen)
            : this(faGetter, nutzerEinstellungen)
        {
            // Fills this instance through Load with a filter on the row id; meldungsListe is
            // handed on to Load unchanged.
            Load(this, "lefzuordnungid=" + id.ToString(), "", 0, faGetter, nutzerEinstellungen, meldungsListe, LEFsuchtyp.ALLES);
        }

        // Zeiterfassung abgeschlossen:

        public bool ZeiterfassungAbgeschlossen
        {
            get
            {
                // The FA-derived flag is used while ZeiterfassungAusFA is set, otherwise the
                // manual flag, so setting ZeiterfassungAbgeschlossenManuell has no effect on the
                // result while ZeiterfassungAusFA is true.
                if (ZeiterfassungAusFA)
                    return zeiterfassungAbgeschlossenFA;

                else
                    return ZeiterfassungAbgeschlossenManuell;
            }
        }

        public bool ZeiterfassungAbgeschlossenFA
        {
            get
            {
                return zeiterfassungAbgeschlossenFA;
            }
        }

        public LEFabgeschlossen Abgeschlossen
        {
            get
            {
                // Maps the same two flags to four states, so callers can tell a flag taken from
                // the FA (AUTOMATISCH_*) from one set by hand (JA/NEIN).
                if (ZeiterfassungAusFA)
                {
                    if (zeiterfassungAbgeschlossenFA)
                        return LEFabgeschlossen.AUTOMATISCH_JA;

                    else
                        return LEFabgeschlossen.AUTOMATISCH_NEIN;
                }
                else
                {
                    if (ZeiterfassungAbgeschlossenManuell)
                        return LEFabgeschlossen.JA;
                    else
                        return LEFabgeschlossen.NEIN;
                }
            }
        }




        // Eigenschaften:

        /// <summary>
        /// =0, wenn die Zuordnung nicht zu einem Fertigungsauftragsarbeitsgang gehört
        /// </summary>
        public int FapAgID { get { return fapAgID; } }

        /// <summary>
        /// =0, wenn die Zuordnung zu keinem Fertigungsauftrag gehört
        /// </summary>
        public int FertigungsauftragID { get { return faID; } }

        /// <summary>
        /// die WawiAngebotPositionID einer zugehörigen Angebotsposition, =0 wenn es keine gibt
        /// </summary>
        public int WaWiAngebotPositionID { get { return belegPosID; } }

        public List<LEFbelegZuordnung> BelegZuordnungen { get { return belegZuordnungen; } }

        public decimal FLpreis { get { return preisFL; } set { preisFL = value; } }

        /// <summary>
        /// Sums quantity times unit price over all document assignments, then fits the result to
        /// prodMengeVKE. Example: 10 VKE at 5 and 10 VKE at 3 give 80 for 20 VKE; with prodMengeVKE
        /// 25 the extra 5 VKE are priced at ekpManuell, giving 80 + 5 × ekpManuell; with
        /// prodMengeVKE 10 the price is scaled to 80 × 10 / 20 = 40. A prodMengeVKE of 0 leaves the
        /// plain sum.
        /// </summary>
        public decimal PreisAuftrag
        {
            get
            {
                decimal preis = 0;
                decimal vkeSummeEAP = 0;

                if (belegZuordnungen != null)
                    foreach (LEFbelegZuordnung belegZuordnung in belegZuordnungen)
                    {
                        vkeSummeEAP += belegZuordnung.MengeVKE;
                        preis += belegZuordnung.MengeVKE * belegZuordnung.PreisProVKE;
                    }

                if (prodMengeVKE > 0)
                {
                    // Division in the else branch only happens when prodMengeVKE is positive and
                    // below vkeSummeEAP, so vkeSummeEAP is above zero there.
                    if (prodMengeVKE > vkeSummeEAP)
                        preis += (prodMengeVKE - vkeSummeEAP) * ekpManuell;

                    else if (prodMengeVKE < vkeSummeEAP)
                        preis *= prodMengeVKE / vkeSummeEAP;
                }

                return preis;
            }
        }

        public DateTime MinLieferTerminAuftrag
        {
            get
            {
                // Returns the earliest delivery date of all document assignments, or
                // DateTime.MinValue when there are none.
                LEFbelegZuordnung minBelegZuordnung = BelegZuordnungMinLieferTermin;

                if (minBelegZuordnung != null)
                    return minBelegZuordnung.LieferTermin;

                return DateTime.MinValue;
            }
        }

        public DateTime FaWunschEnde
        {
            get
            {
                // Without an FA the wish date is MinValue. If the FA cannot be loaded, faEnde
                // keeps its MaxValue marker and is returned as is. A missing WunschFertig is
                // cached as MinValue, so it is not looked up again.
                if (faID == 0)
                    return DateTime.MinValue;

                if (faEnde == DateTime.MaxValue && Fertigungsauftrag != null)
                    faEnde = fertigungsauftrag.WunschFertig == null ? DateTime.MinValue : fertigungsauftrag.WunschFertig.Date;

                return faEnde;
            }
        }

        public string MinLieferTerminKunde
        {
            get
            {
                // Customer of the assignment with the earliest delivery date, or an empty string
                // when there are no document assignments.
                LEFbelegZuordnung minBelegZuordnung = BelegZuordnungMinLieferTermin;

                if (minBelegZuordnung != null)
                    return minBelegZuordnung.Kunde;

                return "";
            }
        }

        public List<LEFzuordnungTag> Einzeltage
        {
            get
            {
                return einzeltage;
            }
        }

        LEFbelegZuordnung BelegZuordnungMinLieferTermin
        {
            get
            {
                // Linear scan; the comparison is strict, so when several dates are equal the first
                // one in the list wins. Returns null for an empty list.
                if (belegZuordnungen.Count == 0)
                    return null;

                LEFbelegZuordnung minBelegZuordnung = belegZuordnungen[0];

                for (int i = 1; i < belegZuordnungen.Count; i++)
                    if (minBelegZuordnung.LieferTermin > belegZuordnungen[i].LieferTermin)
                        minBelegZuordnung = belegZuordnungen[i];

                return minBelegZuordnung;
            }
        }

        public Color BgColor
        {
            get { return bgColor; }
            set
            {
                bgColor = value;
                // Recomputes the text brush whenever the background changes, so text stays
                // readable: white on a dark colour, black otherwise.
                textBrush = LeitstandEFfarben.IstDunkel(bgColor) ? WhiteBrush : BlackBrush;
            }
        }

        /// <summary>
        /// =0, wenn die Zuordnung einem Arbeitsgang zugeordnet ist, bei dem kein Maschinentyp, also eine zentrale Fremdleistung gewünscht ist
        /// </summary>
        public int LefMaschineID { get { return lefMaschineID; } set { lefMaschineID = value; } }

        /// <summary>
        /// =0, wenn die Zuordnung einem Arbeitsgang zugeordnet ist, bei dem kein Ablagetyp gewünscht ist
        /// </summary>
        public int LefAblageID { get { return lefAblageID; } set { lefAblageID = value; } }


        public string Bezeichnung { get { return bezeichnung; } set { bezeichnung = value; } }

        public string ArbeitsgangNummer { get { return nummerAG; } }

        // eventuell wird zentral Fremdleistung angefordert, dann ist nummerAG leer

        public string Kommentar { get { return kommentar; } set { kommentar = value; } }

        public string ArtikelNummer { get { return artikelNummer; } }

        public string ArtikelBezeichnung { get { return artikelBezeichnung; } }

        public int VariantenID { get { return variantenID; } }


        /// <summary>
        /// =0, wenn die Zuordnung zu keinem AG des FA-Arbeitsplans gehört
        /// </summary>
        public int ArbeitsgangID { get { return agID; } }

        public DateTime StartZeitUTC { get { return startZeitUTC; } }

        public DateTime EndeZeitUTC { get { return endeZeitUTC; } }

        public int NettoMinutenLautAG
        {
            get { return nettoMinutenAGEL; }
            set { nettoMinutenAGEL = value; }
        }

        /// <summary>
        /// gibt die in die Sache hineingerechnete Anzahl von TS-Minuten an, also Ende - Start, wenn sie bestimmbar ist,
        /// sonst die Nettominuten
        /// </summary>
        public int BruttoMinuten
        {
            get
            {
                // Elapsed time only counts when the assignment sits on a machine or an Ablage; for
                // any other assignment the net minutes stand in. Example: 08:00 to 10:30 UTC gives
                // 150 minutes.
                if (BruttoMinutenBestimmbar)
                    return (int)Math.Round((endeZeitUTC - startZeitUTC).TotalMinutes);

                else
                    return nettoMinuten;
            }
        }



        public bool BruttoMinutenBestimmbar
        {
            get { return lefAblageID != 0 || lefMaschineID != 0; }
        }

        /// <summary>
        /// gibt an, ob das Element eine LEFmaschineID enthält, sollte nicht anderes angenommen werden (FM sind evtl. mölich!?)
        /// </summary>
        public bool IstMaschinenZuordnung
        {
            get { return lefMaschineID != 0; }
        }

        public decimal TSmaschNettoRatioWerktag { get { return (decimal)tsMaschNettoRatioWerktag; } }
        public decimal TSmaschNettoRatioSamstag { get { return (decimal)tsMaschNettoRatioSamstag; } }
        public decimal TSmaschNettoRatioSonntag { get { return (decimal)tsMaschNettoRatioSonntag; } }
        public decimal TSmaschNettoRatioFeiertag { get { return (decimal)tsMaschNettoRatioFeiertag; } }
        public decimal ProdMengeVKE { get { return prodMengeVKE; } }

        /// <summary>
        /// setzt die Raten und die Nettominuten und justiert die Zeit entsprechend der Zeitberechnung
        /// </summary>
        public void SetRaten(decimal werktag, decimal samstag, decimal sonntag, decimal feiertag, int nettoMinuten, LEFzeitberechnung zeitberechnung)
        {
            // Net minutes are clamped to 1 to ZweiJahreInMinuten. Because of that the lower bound
            // below is always 0.01, which keeps the weekday rate above zero while the other three
            // rates may be 0.
            this.nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));

            decimal untergrenze = this.nettoMinuten == 0 ? 0 : 0.01m;

            tsMaschNettoRatioWerktag = (double)Math.Min(1, Math.Max(untergrenze, werktag));
            tsMaschNettoRatioSamstag = (double)Math.Min(1, Math.Max(0, samstag));
            tsMaschNettoRatioSonntag = (double)Math.Min(1, Math.Max(0, sonntag));
            tsMaschNettoRatioFeiertag = (double)Math.Min(1, Math.Max(0, feiertag));

            // Rates are held at six decimals so repeated rescaling in the NettoMinuten setter and
            // GetRaten compares and stores stable values.
            Round6(ref tsMaschNettoRatioWerktag);
            Round6(ref tsMaschNettoRatioSamstag);
            Round6(ref tsMaschNettoRatioSonntag);
            Round6(ref tsMaschNettoRatioFeiertag);

            // After the rates change, the fixed time is passed again so the other end is
            // recomputed with the new rates: ÄNDERE_STARTZEIT re-applies the current end through
            // SetEndeZeitUTC, any other mode re-applies the current start through SetStartZeitUTC
            // with ÄNDERE_ENDEZEIT.
            if (zeitberechnung == LEFzeitberechnung.ÄNDERE_STARTZEIT)
            {
                // Endezeit richtig justieren:

                SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
            }
            else
            {
                // Startzeit richtig justieren:

                SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
            }
        }


        /// <summary>
        /// Ist die Nettozeit der Zuordnung, die in die Gesamtzeit gerechnet wird; manchmal 0, wenn gar nicht reingerechnet wird
        /// </summary>
        public int NettoMinuten
        {
            get { return nettoMinuten; }
            set
            {
                // setzt die Zeit auf Basis von nettominuten; bei Maschinenzuordnungen werden die Raten entsprechend geändert,
                // wobei die Verhältnisse untereinander gehalten werden sollen.

                // Die Nettozeit wird nach unten und oben "eingeschränkt",
                // d.h. im Bereich der Grenzen, die durch die jeweilige Raten gegeben sind, bleibt die Nettozeit gleich.
                // Die Eingrenzung erfolgt also "semantisch". D.h. Es wird davon ausgegangen, die Raten bleiben so wie sie sind,
                // bestimme, in welchem Intervall die Nettozeit gesetzt werden kann, begrenze die übergebene Nettozeit mittels diesem Intervall und
                // setze die Nettozeit auf diese Begrenzte Nettozeit
                // bestimme dann die Raten so, dass
                // 1) sie die ursprüngliche Nettozeit als tatsächliche Nettozeit ergeben
                // 2) das Verhältnis der Raten untereinander gleich bleibt

                if (IstMaschinenZuordnung)
                {
                    // Machine assignments keep start and end fixed and change only the rates.
                    // BerechneNettoAusBrutto supplies, for the current interval, the net time now
                    // reached, the lowest and highest reachable net time and a scale value.
                    double nettoIst, nettoUnten, nettoOben, bruttoMinutenBase;

                    BerechneNettoAusBrutto(out nettoIst, out nettoUnten, out nettoOben, out bruttoMinutenBase, startZeitUTC, endeZeitUTC);

                    // Clamps the requested value to the rounded reachable range. Example: range
                    // 100 to 500 and value 700 give 500; value 50 gives 100.
                    int nettoMinutenNeu = Math.Max((int)Math.Round(nettoUnten), Math.Min((int)Math.Round(nettoOben), value));

                    // If the clamped value equals the current net minutes, nothing is changed. If
                    // the range has collapsed to a single value, the net minutes are stored but
                    // the rates are left as they are.
                    if (nettoMinutenNeu != nettoMinuten)
                    {
                        nettoMinuten = nettoMinutenNeu;

                        if ((int)Math.Round(nettoUnten) != (int)Math.Round(nettoOben))
                        {
                            // At the lower bound all four rates are set to 0. At the upper bound
                            // each rate is multiplied by bruttoMinutenBase, or set to 1 when that
                            // value is 0.
                            if (nettoMinutenNeu == (int)Math.Round(nettoUnten))
                            {
                                // alle => 0

                                tsMaschNettoRatioFeiertag = 0;
                                tsMaschNettoRatioSonntag = 0;
                                tsMaschNettoRatioSamstag = 0;
                                tsMaschNettoRatioWerktag = 0;
                            }
                            else if (nettoMinutenNeu == (int)Math.Round(nettoOben))
                            {
                                // alle => 1:
                                tsMaschNettoRatioFeiertag = bruttoMinutenBase == 0 ? 1 : tsMaschNettoRatioFeiertag * bruttoMinutenBase;
                                tsMaschNettoRatioSonntag = bruttoMinutenBase == 0 ? 1 : tsMaschNettoRatioSonntag * bruttoMinutenBase;
                                tsMaschNettoRatioSamstag = bruttoMinutenBase == 0 ? 1 : tsMaschNettoRatioSamstag * bruttoMinutenBase;
                                tsMaschNettoRatioWerktag = bruttoMinutenBase == 0 ? 1 : tsMaschNettoRatioWerktag * bruttoMinutenBase;
                            }
                            else
                            {
                                if (bruttoMinutenBase == 0)
                                {
                                    // Without a scale value all rates get the same linear position
                                    // within the range. Example: range 100 to 500 and new value
                                    // 300 give (300 − 100) / 400 = 0.5 for every day type.
                                    double ratio = (nettoMinutenNeu - (int)Math.Round(nettoUnten)) / (double)((int)Math.Round(nettoOben) - (int)Math.Round(nettoUnten));

                                    Round6(ref ratio);

                                    tsMaschNettoRatioFeiertag = ratio;
                                    tsMaschNettoRatioSonntag = ratio;
                                    tsMaschNettoRatioSamstag = ratio;
                                    tsMaschNettoRatioWerktag = ratio;
                                }
                                else
                                {
                                    // With a scale value the rates are multiplied by a common
                                    // factor, which keeps their ratios to each other. Example:
                                    // base 2 and the same 100..500 range with value 300 give a
                                    // factor of 2 × 200 / 400 = 1.0.
                                    double ratio = bruttoMinutenBase * (nettoMinutenNeu - (int)Math.Round(nettoUnten)) / ((int)Math.Round(nettoOben) - (int)Math.Round(nettoUnten));

                                    tsMaschNettoRatioFeiertag *= ratio;
                                    tsMaschNettoRatioSonntag *= ratio;
                                    tsMaschNettoRatioSamstag *= ratio;
                                    tsMaschNettoRatioWerktag *= ratio;

                                    Round6(ref tsMaschNettoRatioWerktag);
                                    Round6(ref tsMaschNettoRatioSamstag);
                                    Round6(ref tsMaschNettoRatioSonntag);
                                    Round6(ref tsMaschNettoRatioFeiertag);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // begrenzen, juschtieren, fertig:

                    nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, value));

                    // Without a machine the net time is the whole interval, so the end moves to
                    // start plus the clamped minutes. Example: start 08:00 and value 90 give an
                    // end of 09:30.
                    endeZeitUTC = startZeitUTC.AddMinutes(nettoMinuten);
                }
            }
        }


        public int AnzahlMitarbeiter
        {
            get { return anzahlMitarbeiter; }
            set { anzahlMitarbeiter = value; }
        }


        public string BezeichnungArbeitsgang { get { return bezAG; } }

        public LEFzuordnungTyp LEFzuordnungTyp
        {
            get { return zuordTyp; }
            set { zuordTyp = value; }
        }


        public FertigungsauftragTyp FertigungsauftragTyp { get { return fertigungsauftragTyp; } }

        public string FertigungsauftragVolleNummer { get { return bezFA; } }

        /// <summary>
        /// Shows the FA number when there is an FA. Otherwise it shows the name of the only
        /// document assignment. With no document assignments, or more than one, the result is
        /// empty.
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

        public string Zeichnungsnummer { get { return zeichnungsnummer; } }

        /// <summary>
        /// The FA is loaded on first access, through faGetter when one was given, otherwise through
        /// the Fertigungsauftrag constructor. A failing constructor is caught and leaves the field
        /// null, so the load is tried again on the next access.
        /// </summary>
        public Fertigungsauftrag Fertigungsauftrag
        {
            get
            {
                if (faID == 0)
                    return null;

                if (fertigungsauftrag == null)
                {
                    if (faGetter != null)
                        fertigungsauftrag = faGetter.GetFertigungsauftrag(faID);

                    else
                        try
                        {
                            fertigungsauftrag = new Fertigungsauftrag(faID);
                        }
                        catch
                        {
                        }
                }

                return fertigungsauftrag;
            }
        }

        /// <summary>
        /// Returns only what an earlier access to Fertigungsauftrag has loaded and never triggers a
        /// load itself.
        /// </summary>
        public Fertigungsauftrag FertigungsauftragWennGeladen
        {
            get
            {
                return fertigungsauftrag;
            }
        }





        public string BelegeString
        {
            get
            {
                // Built on the first access that finds the string empty and kept afterwards.
                // Document names are deduplicated in list order and separated by single spaces.
                if (belegString == "")
                {
                    List<string> belegNamen = new List<string>();

                    foreach (LEFbelegZuordnung belegZuordnung in belegZuordnungen)
                        if (!belegNamen.Contains(belegZuordnung.BelegName))
                        {
                            belegNamen.Add(belegZuordnung.BelegName);

                            belegString += belegZuordnung.BelegName + " ";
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
                // Same caching as BelegeString, with customers separated by ", ". Example:
                // customers A, B, A become "A, B" after the trailing ", " is cut off.
                if (kundenString == "")
                {
                    List<string> kunden = new List<string>();

                    foreach (LEFbelegZuordnung belegZuordnung in belegZuordnungen)
                        if (!kunden.Contains(belegZuordnung.Kunde))
                        {
                            kunden.Add(belegZuordnung.Kunde);

                            kundenString += belegZuordnung.Kunde + ", ";
                        }

                    if (kundenString.Length > 2)
                        kundenString = kundenString.Substring(0, kundenString.Length - 2);
                }
                return kundenString;
            }
        }

        public Bearbeitungstyp BearbTyp { get { return bearbTyp; } set { bearbTyp = value; } }

        public string BearbTypToString
        {
            get
            {
                // An external service takes priority over bearbTyp; only own work distinguishes
                // Durchlauf (Bearbeiten) from set-up (Rüsten).
                if (IsEigenleistung == false)
                    return Sprachtools.Translate("Fremdleistung");

                else if (bearbTyp == Bearbeitungstyp.Durchlauf)
                    return Sprachtools.TranslateDom(Domain.PPS, "Bearbeiten");

                else
                    return Sprachtools.Translate("Rüsten");
            }
        }

        /// <summary>
        /// in der korrekten Ordnung wird dieser Parameter verwendet, sonst nur FAindex
        /// </summary>
        public long TechPosIndex
        {
            get
            {
                // Entries without an FA work step get a negative key made of belegPosID shifted
                // left by 31 bits plus the position parsed from PositionAGinFA, clamped to
                // 0..Int32.MaxValue. This keeps them apart from the positive fapAgID values.
                // Example: belegPosID 3 and position "2" give −(3 × 2147483648 + 2) = −6442450946.
                if (fapAgID == 0)
                {
                    int techAgIndex;

                    if (!int.TryParse(PositionAGinFA, out techAgIndex))
                        techAgIndex = 0;

                    return -((((long)belegPosID) << 31) + Math.Max(0, Math.Min(Int32.MaxValue, techAgIndex)));
                }

                else
                    return fapAgID;
            }
        }

        /// <summary>
        /// zum Nach-Fertigungsauftragnummer-Sortieren wird (jetzt auch bei AG-Zuordnungen) der FA-Index verwendet; Wichtig: wird
        /// der FA-Index zu 0, bleibt der Query-Name immer noch drin, wird aber nicht mehr angezeigt (Mischung FM und Werkstatt)
        /// </summary>
        public int FAindex
        {
            get
            {
                // Positive for FA assignments and the negated document position id otherwise, so
                // both kinds can share one sort key.
                if (faID != 0)
                    return faID;

                else
                    return 0 - belegPosID;
            }
        }

        public int ID { get { return id; } }

        /// <summary>
        /// Always false; change tracking is not done through this property.
        /// </summary>
        public bool Modified { get { return false; } }

        public bool IsNew { get { return (id == 0); } }

        public bool IsDeleted { get { return deleted; } }

        /// <summary>
        /// Machine assignments need both a work step and a machine. Arbeitskraft, Fremdleister and
        /// Spedition assignments need an Ablage. Every other type is never savable.
        /// </summary>
        public bool Savable
        {
            get
            {
                // maschinenzuordnung:

                if (zuordTyp == LEFzuordnungTyp.MASCHINE)
                    return agID != 0 && lefMaschineID != 0;

                else
                    return (zuordTyp == LEFzuordnungTyp.ARBEITSKRAFT || zuordTyp == LEFzuordnungTyp.FREMDLEISTER || zuordTyp == LEFzuordnungTyp.SPEDITION) && lefAblageID != 0;
            }
        }


        // öffentliche Methoden:

        public int NettoMinutenVor(DateTime utcBis)
        {
            // Net minutes of the part before utcBis. If the assignment ends by then, the full
            // amount counts; otherwise BerechneNettoAusBrutto evaluates the interval from start to
            // utcBis and the result is rounded. Negative net minutes always give 0.
            if (startZeitUTC >= utcBis || nettoMinuten < 0) return 0;

            if (endeZeitUTC <= utcBis) return nettoMinuten;

            double nettoIst, nettoUnten, nettoOben, bruttoMinutenBase;

            BerechneNettoAusBrutto(out nettoIst, out nettoUnten, out nettoOben, out bruttoMinutenBase, startZeitUTC, utcBis);

            return (int)Math.Round(nettoIst);
        }

        public int NettoMinutenNach(DateTime utcVon)
        {
            // Mirror of NettoMinutenVor for the part from utcVon to the end.
            if (endeZeitUTC <= utcVon || nettoMinuten < 0) return 0;

            if (startZeitUTC >= utcVon) return nettoMinuten;

            double nettoIst, nettoUnten, nettoOben, bruttoMinutenBase;

            BerechneNettoAusBrutto(out nettoIst, out nettoUnten, out nettoOben, out bruttoMinutenBase, utcVon, endeZeitUTC);

            return (int)Math.Round(nettoIst);
        }

        public int NettoMinutenVonBis(DateTime utcVon, DateTime utcBis)
        {
            // für alle Fälle ist das Ergebnis == nettoMinuten:
            if (endeZeitUTC <= utcBis && startZeitUTC >= utcVon) return nettoMinuten;

            // für alle Fälle ist das Ergebnis == 0:
            if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon) return 0;

            // Clips the requested window to the assignment's own interval before the partial net
            // time is computed.
            DateTime aktVon = utcVon < startZeitUTC ? startZeitUTC : utcVon;

            DateTime aktBis = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;

            if (aktVon >= aktBis) return 0;

            double nettoIst, nettoUnten, nettoOben, bruttoMinutenBase;

            BerechneNettoAusBrutto(out nettoIst, out nettoUnten, out nettoOben, out bruttoMinutenBase, aktVon, aktBis);

            return (int)Math.Round(nettoIst);
        }

        public int BruttoMinutenVor(DateTime utcBis)
        {
            return BruttoMinutenVonBis(startZeitUTC, utcBis);
        }

        public int BruttoMinutenNach(DateTime utcVon)
        {
            return BruttoMinutenVonBis(utcVon, endeZeitUTC);
        }

        public int BruttoMinutenVonBis(DateTime utcVon, DateTime utcBis)
        {
            // Without a machine or an Ablage the net minutes are returned for any window, even one
            // that does not touch the assignment.
            if (!BruttoMinutenBestimmbar)
                return nettoMinuten;

            // für alle Fälle ist das Ergebnis == 0:
            if (startZeitUTC >= utcBis || endeZeitUTC <= utcVon) return 0;

            DateTime aktVon = utcVon < startZeitUTC ? startZeitUTC : utcVon;

            DateTime aktBis = utcBis > endeZeitUTC ? endeZeitUTC : utcBis;

            // Rounded overlap of the window with the assignment. Example: assignment 08:00 to
            // 12:00 and window 10:00 to 14:00 give 120.
            return (int)Math.Round((aktBis - aktVon).TotalMinutes);
        }

        /// <summary>
        /// Wenn keine Maschinenzuordnung, ist das Ende eine Minute nach dem Start, sonst wird es aus den Nettominuten berechnet
        /// </summary>
        public DateTime FrühestesEndeUTCausNettoMinuten()
        {
            if (!IstMaschinenZuordnung)
            {
                // Keeps the result at LeitstandEF.MAXDATE instead of adding a minute beyond it.
                if (startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-1))
                    return LeitstandEF.MAXDATE;
                else
                    return startZeitUTC.AddMinutes(1);
            }
            else
            {
                // Walks forward from the start one local day at a time. For each day it adds that
                // day's net capacity until the net minutes are covered, then returns the point
                // within that day where they are reached.
                List<DateTime> feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                double maxNettoRatioWerktag, maxNettoRatioSamstag, maxNettoRatioSonntag, maxNettoRatioFeiertag, bMOW;

                double maxNettoMinutenMöglich = 0;

                // The fields are passed by reference, so this call also rounds the stored rates.
                // The normalized rates scale the largest rate to 1 and so give the shortest
                // possible duration.
                GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out maxNettoRatioWerktag, out maxNettoRatioSamstag,
                        out maxNettoRatioSonntag, out maxNettoRatioFeiertag, out bMOW);

                DateTime lokalStart = startZeitUTC.ToLocalTime().Date;

                DateTime lokalEnde = endeZeitUTC.ToLocalTime().Date;

                DateTime start = startZeitUTC;

                DateTime aktTerminGrenze, aktTerminGrenzeUTC;

                DateTime aktTermin = lokalStart;

                int feiertageIndex = 0;

                int einzeltageIndex = 0;

                bool feiertagErreicht, einzeltagErreicht;

                double tsBruttoMinutenAbschnitt;

                while (true)
                {
                    // The section runs from the current point to the next local midnight,
                    // converted to UTC, so days of different length around a clock change give
                    // matching minute counts.
                    aktTerminGrenze = aktTermin.AddDays(1);

                    aktTerminGrenzeUTC = aktTerminGrenze.ToUniversalTime();

                    tsBruttoMinutenAbschnitt = (aktTerminGrenzeUTC - start).TotalMinutes;

                    if (einzeltage.Count > 0)
                    {
                        // Advances the index through Einzeltage, which must be ordered by
                        // DatumLokal, and stops at the last entry. An override counts only on an
                        // exact date match.
                        for (; einzeltageIndex < einzeltage.Count - 1 && einzeltage[einzeltageIndex].DatumLokal < aktTermin; einzeltageIndex++) ;

                        einzeltagErreicht = einzeltage[einzeltageIndex].DatumLokal == aktTermin;
                    }
                    else
                        einzeltagErreicht = false;

                    if (einzeltagErreicht)
                    {
                        // einzelabschnitt:

                        double aktNettoMinutenMöglich = einzeltage[einzeltageIndex].NettoMinuten(tsBruttoMinutenAbschnitt);

                        // A per-day override converts its own capacity, so the remainder of the
                        // net minutes is turned into elapsed minutes by that entry's
                        // BruttoMinuten.
                        if (maxNettoMinutenMöglich + aktNettoMinutenMöglich > nettoMinuten)
                            return start.AddMinutes(Math.Round(einzeltage[einzeltageIndex].BruttoMinuten(nettoMinuten - maxNettoMinutenMöglich)));

                        maxNettoMinutenMöglich += aktNettoMinutenMöglich;
                    }
                    else
                    {
                        // Normalboden
                        if (feiertage.Count > 0)
                        {
                            for (; feiertageIndex < feiertage.Count - 1 && feiertage[feiertageIndex] < aktTermin; feiertageIndex++) ;

                            feiertagErreicht = feiertage[feiertageIndex] == aktTermin;
                        }
                        else
                            feiertagErreicht = false;

                        // Holiday takes priority over Saturday and Sunday; any other day uses the
                        // weekday rate. Example: start Monday 08:00 local, 600 net minutes,
                        // weekday rate 1: the first section has 960 minutes and 960 ≥ 600, so the
                        // end is 18:00.
                        double aktRatioNetto = feiertagErreicht ? maxNettoRatioFeiertag : (aktTermin.DayOfWeek == DayOfWeek.Saturday ? maxNettoRatioSamstag : (aktTermin.DayOfWeek == DayOfWeek.Sunday ? (maxNettoRatioSonntag) : maxNettoRatioWerktag));

                        if ((double)Math.Round(maxNettoMinutenMöglich + (tsBruttoMinutenAbschnitt * aktRatioNetto)) >= nettoMinuten)
                        {
                            return start.AddMinutes(Math.Round(nettoMinuten - maxNettoMinutenMöglich) / aktRatioNetto);
                        }
                        else
                            maxNettoMinutenMöglich += tsBruttoMinutenAbschnitt * aktRatioNetto;
                    }

                    // The next section starts at the midnight just reached; the loop ends only
                    // through one of the returns.
                    aktTermin = aktTerminGrenze;

                    start = aktTerminGrenzeUTC;

                }
            }
        }

        /// <summary>
        /// Wenn keine Maschinenzuordnung, ist der Start eine Minute vor dem Ende, sonst wird er aus den Nettominuten berechnet
        /// </summary>
        public DateTime SpätesterStartUTCausNettoMinuten()
        {
            // Below LeitstandEF.MINDATE plus one minute the result stays at MINDATE.
            if (!IstMaschinenZuordnung)
            {
                if (endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(1))
                    return LeitstandEF.MINDATE;
                else
                    return endeZeitUTC.AddMinutes(-1);
            }
            else
            {
                // Mirror of FrühestesEndeUTCausNettoMinuten, walking backward from the end to each
                // local midnight and counting net capacity until the net minutes are covered.
                List<DateTime> feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                double maxNettoRatioWerktag, maxNettoRatioSamstag, maxNettoRatioSonntag, maxNettoRatioFeiertag, bMOW;

                double maxNettoMinutenMöglich = 0;

                GetRaten(ref tsMaschNettoRatioWerktag, ref tsMaschNettoRatioSamstag, ref tsMaschNettoRatioSonntag, ref tsMaschNettoRatioFeiertag, out maxNettoRatioWerktag, out maxNettoRatioSamstag,
                    out maxNettoRatioSonntag, out maxNettoRatioFeiertag, out bMOW);

                DateTime lokalStart = startZeitUTC.ToLocalTime().Date;

                DateTime lokalEnde = endeZeitUTC.ToLocalTime().Date;

                DateTime ende = endeZeitUTC;

                DateTime aktTerminGrenze, aktTerminGrenzeUTC;
                DateTime aktTermin = lokalEnde;

                // Both indexes start at the last entry and only move toward lower indexes, which
                // relies on the lists being ordered by date.
                int feiertageIndex = feiertage.Count - 1;

                int einzeltageIndex = einzeltage.Count - 1;

                bool feiertagErreicht, einzeltagErreicht;

                double tsBruttoMinutenAbschnitt;

                while (true)
                {
                    aktTerminGrenzeUTC = aktTermin.ToUniversalTime();

                    aktTerminGrenze = aktTermin.Date;

                    // Elapsed minutes from the local midnight of the current day, in UTC, up to
                    // the current end point. After a day is used up, that midnight becomes the new
                    // end point.
                    tsBruttoMinutenAbschnitt = (ende - aktTerminGrenzeUTC).TotalMinutes;

                    if (einzeltage.Count > 0)
                    {
                        for (; einzeltageIndex > 0 && einzeltage[einzeltageIndex].DatumLokal > aktTerminGrenze; einzeltageIndex--) ;

                        einzeltagErreicht = einzeltage[einzeltageIndex].DatumLokal == aktTerminGrenze;
                    }
                    else
                        einzeltagErreicht = false;

                    if (einzeltagErreicht)
                    {
                        // einzelabschnitt:

                        double aktNettoMinutenMöglich = einzeltage[einzeltageIndex].NettoMinuten(tsBruttoMinutenAbschnitt);

                        if (maxNettoMinutenMöglich + aktNettoMinutenMöglich > nettoMinuten)
                            return ende.AddMinutes(-Math.Round(einzeltage[einzeltageIndex].BruttoMinuten(nettoMinuten - maxNettoMinutenMöglich)));

                        maxNettoMinutenMöglich += aktNettoMinutenMöglich;
                    }
                    else
                    {
                        // Normalboden
                        if (feiertage.Count > 0)
                        {
                            for (; feiertageIndex > 0 && feiertage[feiertageIndex] > aktTerminGrenze; feiertageIndex--) ;

                            feiertagErreicht = feiertage[feiertageIndex] == aktTerminGrenze;
                        }
                        else
                            feiertagErreicht = false;

                        double aktRatioNetto = feiertagErreicht ? maxNettoRatioFeiertag : (aktTerminGrenze.DayOfWeek == DayOfWeek.Saturday ? maxNettoRatioSamstag : (aktTerminGrenze.DayOfWeek == DayOfWeek.Sunday ? (maxNettoRatioSonntag) : maxNettoRatioWerktag));

                        if (Math.Round(maxNettoMinutenMöglich + (tsBruttoMinutenAbschnitt * aktRatioNetto)) >= nettoMinuten)
                        {
                            // The remaining net minutes are divided by the day's rate and
                            // subtracted from the current end point. Example: 120 net minutes left
                            // and rate 0.5 put the start 240 minutes earlier.
                            return ende.AddMinutes(-Math.Round(nettoMinuten - maxNettoMinutenMöglich) / aktRatioNetto);
                        }
                        else
                            maxNettoMinutenMöglich += tsBruttoMinutenAbschnitt * aktRatioNetto;
                    }

                    ende = aktTerminGrenzeUTC;

                    aktTermin = aktTermin.AddDays(-1);

                }
            }
        }

        /// <summary>
        /// The holiday list is cached in the user settings together with its local date range and
        /// is shared by all assignments that use the same settings. Without settings or without a
        /// list, an empty list is returned and holidays are ignored.
        /// </summary>
        private List<DateTime> GetFeiertage(DateTime startZeitUTC, DateTime endeZeitUTC)
        {
            List<DateTime> feiertage;

            if (nutzerEinstellungen != null && nutzerEinstellungen.Feiertage != null)
            {
                feiertage = nutzerEinstellungen.Feiertage;

                // Reloads from the company calendar only when the requested interval goes beyond
                // the cached range. The reloaded range is the union of both ranges, so the cache
                // only grows.
                if (startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal || endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal)
                {
                    DateTime von = startZeitUTC.ToLocalTime() < nutzerEinstellungen.FeiertageVonLokal ? startZeitUTC.ToLocalTime() : nutzerEinstellungen.FeiertageVonLokal;

                    DateTime bis = endeZeitUTC.ToLocalTime().Date > nutzerEinstellungen.FeiertageBisLokal ? endeZeitUTC.ToLocalTime().Date : nutzerEinstellungen.FeiertageBisLokal;

                    if (von < LeitstandEF.MAXDATE.AddDays(-1))
                        von = startZeitUTC.ToLocalTime();

                    nutzerEinstellungen.Feiertage = new List<DateTime>((DateTime[])Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(von, bis, User.Current.Mandant.DefaultBundID).ToArray(typeof(DateTime)));

                    nutzerEinstellungen.FeiertageVonLokal = von;

                    nutzerEinstellungen.FeiertageBisLokal = bis;
                }

                // Sorted on every call, because the scans in the two planning methods step through
                // the list by index and expect date order.
                nutzerEinstellungen.Feiertage.Sort(new Einplanung.DateTimeComparer(false));

                feiertage = nutzerEinstellungen.Feiertage;
            }
            else
                feiertage = new List<DateTime>();
            return feiertage;
        }

        /// <summary>
        /// Normalizes the four rates so the largest becomes 1 and returns the factor used. Example:
        /// weekday 0.5 and Saturday 0.25 give factor 2 and normalized rates 1 and 0.5. When all
        /// rates are 0, the factor is 0 and every normalized rate is 1.
        /// </summary>
        private void GetRaten(ref double tsMaschNettoRatioWerktag, ref double tsMaschNettoRatioSamstag, ref double tsMaschNettoRatioSonntag,
            ref double tsMaschNettoRatioFeiertag, out double maxNettoRatioWerktag, out double maxNettoRatioSamstag, out double maxNettoRatioSonntag,
            out double maxNettoRatioFeiertag, out double maxFaktor)
        {
            Round6(ref tsMaschNettoRatioWerktag);
            Round6(ref tsMaschNettoRatioSamstag);
            Round6(ref tsMaschNettoRatioSonntag);
            Round6(ref tsMaschNettoRatioFeiertag);

            double maxTsMaschNettoRatioWerktag = Math.Max(tsMaschNettoRatioFeiertag, tsMaschNettoRatioSonntag);

            maxTsMaschNettoRatioWerktag = Math.Max(maxTsMaschNettoRatioWerktag, tsMaschNettoRatioSamstag);

            maxTsMaschNettoRatioWerktag = Math.Max(maxTsMaschNettoRatioWerktag, tsMaschNettoRatioWerktag);

            if (maxTsMaschNettoRatioWerktag == 0)
            {
                maxFaktor = 0;

                maxNettoRatioWerktag = 1;

                maxNettoRatioSamstag = 1;

                maxNettoRatioSonntag = 1;

                maxNettoRatioFeiertag = 1;
            }
            else
            {
                maxFaktor = 1 / maxTsMaschNettoRatioWerktag;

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
        /// Rounds to six decimals by scaling. The result is the nearest double, which may differ
        /// from the exact decimal in the last bits.
        /// </summary>
        private void Round6(ref double value)
        {
            value = Math.Round(value * 1000000) * 0.000001;
        }
    }
}
