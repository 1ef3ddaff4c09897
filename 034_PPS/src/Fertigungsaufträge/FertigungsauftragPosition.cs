/*
 * Holds one position of a production order (main position, work step, material or technology line)
 * with its identifiers, quantities, times, costs and references to parent, child and hidden child
 * positions. Most members are plain field wrappers, but several getters do real work: the order,
 * the external-service list and stock objects are loaded from the database on read, and reading
 * IstMenge for external production can recompute the value and save the position. Progress and
 * status figures of the main position are aggregated from its work-step children. Number helpers
 * rewrite the dash-separated position numbers of deleted positions and of whole subtrees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Fremdleistung;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections;


namespace PPS.Fertigungsaufträge
{   
    #region class FertigungsauftragPosition
    /// <summary>
    /// Stelle eine Fertigungsauftragsposition unter einem Fertigungsauftrag dar.
    /// </summary>
    public partial class FertigungsauftragPosition: DatabaseLibrary.Base.ILockableDatensatz, DatabaseLibrary.Base.IDatensatz, IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight, IFertigungsauftragPositionWCL
    {
        #region attribute

        #region Konstanten

        public const int SOLLMENGE = 0;
        public const int ISTMENGE = 1;
        public const int MEHRMENGE = 2;

        #endregion Konstanten

        #region private

        #region allgemein

        bool isNew;
        bool isModified;
        bool isDeleted;
        bool bArchiv;

        /// <summary>
        /// Public flag that other code sets to queue the position for deletion; nothing in this
        /// part of the class reads it.
        /// </summary>
        public bool ZumLöschenVormerken;

        /// <summary>
        /// wird falls die Position gelöscht wird gefüllt die gleichzeitig gelöschten
        /// Daten
        /// also der gelöschte Gruppenname bzw. die technologieposition 
        /// und evtl. die externe Lagernr
        /// </summary>
        private GelöschteFAPDaten gelöschteFAPDaten;

        private User user;
        /// <summary>
        /// Taken from the current user's connection when the object is constructed, so every query
        /// of this position runs on that connection.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

        #endregion allgemein

        #region Identifikation

        int positionID;
        private string aPositionsNummer;
        int auftragID;
        Fertigungsauftrag feAuftrag;
        int oberPositionID;
        int komponentenID;
        int techPosID;
        int ausschussgrundID;
        int lieferantenID;
        int techposmatID;

        #endregion Identifikation

        #region Bearbeitungsdaten

        FAPositionsTyp typ;
        int eStatus;
        WertEinheit fpIstMenge;
        WertEinheit fpSollMenge;
        WertEinheit fpSollMengeOhneGeplantenAusschuss;
        WertEinheit fpNacharbeit;
        WertEinheit fpAusschuss;
        WertEinheit fpMehrarbeit;
        WertEinheit fpSollZeit;
        WertEinheit fpIstZeit;
        WertEinheit fpSollZeitMaschine;
        WertEinheit fpIstZeitMaschine;
        WertEinheit fpRüstzeitSoll;
        WertEinheit fpRüstzeitIst;
        decimal fpSollKosten;
        decimal fpIstKosten;
        decimal mengeAGSoll;
        decimal mengeAGSollNurVariabel;
        WertEinheit fpMengeEF;
        WertEinheit fpMengeFF;
        WertEinheit fpMengeLager;
        WertEinheit fpEingelagert;
        WertEinheit fpEntnahme;

        #endregion Bearbeitungsdaten

        #region Referenzen

        FertigungsauftragPosition oberPosition;
        ArrayList unterPositionen;
        /// <summary>
        /// Child positions that are hidden (deleted) are kept apart from unterPositionen;
        /// IstArchiviert walks both lists.
        /// </summary>
        private ArrayList verdeckteUnterPositionen;
        ArrayList history;

        List<EntnahmeEinlagerungZuo> nummern;
        List<EntnahmeEinlagerungZuoArchiviert> nummernArchiv;

        TechnologiePosition techPosition;

        #endregion Referenzen

        #region Daten die aus Joins stammen

        string lieferant;
        string komponentenNummer;
        string techPosNummer;

        #endregion Daten die aus Joins stammen

        #region Sonstige Daten

        string bezeichnung;
        string bezeichnung2;
        string bemerkungenRtf;

        #endregion Sonstige Daten

        #region Caches

        decimal fixeKosten;

        /// <summary>
        /// Dient zur temporären Hinhaltung der Einzel- Kosteneinteilung, solange noch kein Fertigungsauftrag generiert wurde
        /// </summary>
        decimal kostenCacheEKP;

        /// <summary>
        /// Wird genutzt um die synchronisierung mit der Technologieposition zu bestimmen
        /// </summary>
        int synchronisierenMitTechPos;

        /// <summary>
        /// dient dem internem Zwischenspeichern der Rabatt- Stufen um in der GetFLPreise- Massenmethode nicht bei jedem ein FS anlegen zu müssen
        /// </summary>
        ArrayList flRabattCache;
        MatZuordnungBaseDaten techPosMatZuoCache;

        /// <summary>
        /// Wird bei Verschiebungsoperationen auf der Liste gebraucht
        /// </summary>
        int stammtechnologieID;

        ZephirDate dateBestellung;

        /// <summary>
        /// Snapshot of the last value returned by the IstMenge getter, served while the order is
        /// loading; the IstMenge setter clears it.
        /// </summary>
        WertEinheit IstMengeCached;

        /// <summary>
        /// Static, so one table is shared by every position in the process.
        /// </summary>
        static Hashtable htLagerBestand;

        #endregion Caches

        WaWi.Artikel.Artikelstamm.Artikel wawiArtikel;

        private DataRowLocker rowVersionInfo;

        #region neu zur Auftragssteuerung

        WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerPlatz;
        int lagerPlatzID;
        WertEinheit einlagerVorschlag;
        WertEinheit fpSeriennrMenge;
        #endregion        

        #endregion private

        #endregion attribute

        #region public properties
        public bool IsHidden
        { // Prüfen geht nur hier anhand von gelöschtenFAPDaten
            // A position counts as hidden exactly when deleted-position data was attached to it;
            // no separate flag is kept.
            get { return (gelöschteFAPDaten == null) ? false : true; }
        }


        Fremdleistung.Fremdleistung fremdleistung;
        public Fremdleistung.Fremdleistung Fremdleistung 
        { 
            get
            {
                // Each read runs the query behind Fremdleistungen; when that list is empty the
                // previously cached value stays and is returned, which is null if none was ever
                // found.
                if (Fremdleistungen.Count != 0)
                    fremdleistung = Fremdleistungen[0];
                return fremdleistung;
            }
        }

        int fremdleistungID;
        public int FremdleistungID { set { fremdleistungID = value; } }


        public List<Fremdleistung.Fremdleistung> Fremdleistungen
        {
            get
            {
                // The same list instance is cleared and refilled on every read, so a caller
                // keeping an earlier reference sees its contents replaced by the next read.
                fremdleistungen.Clear();
                // Only positions with a nonzero external quantity are queried; otherwise the list
                // comes back empty.
                if (IstFremdfertigung)
                {
                    // One Fremdleistung object is built per row of the fremdleistung table whose
                    // fapid equals this position's ID.
                    DataReaderEx dr = dbConn.getResultReaderEx("SELECT flid FROM fremdleistung WHERE fapid = " +
                        ID.ToString());
                    using (dr)
                    {
                        while (dr.Read())
                        {
                            Fremdleistung.Fremdleistung fl = new Fremdleistung.Fremdleistung(this, dr.GetInt32("flid"));
                            fremdleistungen.Add(fl);
                        }
                    }
                }
                return fremdleistungen;
            }

        }
        
        bool fremdleistungAbgeschloßen;
        public bool FLAbgeschloßen
        {
            get { return fremdleistungAbgeschloßen; }
            set { fremdleistungAbgeschloßen = value; }
        }

        #region ID bzw. FeAuftrag

        /// <summary>
        /// GET/SET ID (FAP)
        /// </summary>
        public int ID
        {
            get { return positionID; }
            set { positionID = value; }
        }

        /// <summary>
        /// Referenzauflösung ineffizient -> breche Referenz anhand auftragID
        /// </summary>
        public Fertigungsauftrag FEAuftrag
        {
            get
            {
                // Loaded lazily from AuftragID on first access and then kept, so changing
                // AuftragID afterwards does not reload the order.
                if (feAuftrag == null)
                    feAuftrag = new Fertigungsauftrag(AuftragID, true);
                return feAuftrag;
            }
        }
        /// <summary>
        /// AuftragsID
        /// </summary>
        public int AuftragID
        {
            get { return auftragID; }
            set { auftragID = value; }
        }

        /// <summary>
        /// Fremdschlüssel für Ausschusspositionsobjekte WINAU 
        /// </summary>
        public int AusschussgrundID
        {
            get { return ausschussgrundID; }
            set { ausschussgrundID = value; }
        }

        public string AusschussgrundCode
        {
            get { return AGcode; }
            set { AGcode = value; }
        }

        public string AusschussgrundSVBez
        {
            get { return AGSprachvariantenBez; }
            set { AGSprachvariantenBez = value; }
        }

        /// <summary>
        /// Bool, ob die Position die Hauptposition des FAs ist.
        /// </summary>
        public bool IstHauptPosition
        {
            // Compares IDs with the order's main position, which may trigger loading the order
            // through FEAuftrag.
            get { return (this.ID == FEAuftrag.HauptPosition.ID) ? true : false; }
        }

        /// <summary>
        /// Bool, ob noch offene Materialpositionen vorhanden sind.
        /// </summary>
        public bool HatOffeneMaterialPositionen
        {
            get
            {
                // Uses the fremdleistung field, not the Fremdleistung property, so no query runs
                // here and the result depends on whether the property was read before.
                if (typ == FAPositionsTyp.Arbeitsgang && fremdleistung == null)
                {
                    foreach (FertigungsauftragPosition unterPosition in unterPositionen)
                    {
                        // A work step is open as soon as any child's target quantity exceeds its
                        // actual quantity.
                        if (unterPosition.fpSollMenge > unterPosition.fpIstMenge)
                            return true;
                    }
                }
                // Because && binds tighter than ||, this applies to material positions and to
                // technology positions that are not the main position.
                if (typ == FAPositionsTyp.Material ||
                    typ == FAPositionsTyp.Technologie && !IstHauptPosition)
                    return (fpSollMenge > fpIstMenge);
                else
                    return false;
            }
        }

        public GelöschteFAPDaten GelöschteFAPDaten
        {
            get { return gelöschteFAPDaten; }
        }

        #endregion ID bzw. FeAuftrag

        #region Nummern

        public string PositionsNummer
        {
            // Normalises the stored number for hidden positions before returning it, so the getter
            // can change aPositionsNummer.
            get
            {   PositionsNummerFürGelöschtePosition();
                return aPositionsNummer;
            }
            set
            {
                aPositionsNummer = value;
                // Normalising after assignment keeps a hidden position's number ending in 999999
                // even when a plain number is set.
                PositionsNummerFürGelöschtePosition();
            }
        }
        /// <summary>
        /// Für die Anzeige in GridLists wird hier auch dann etwas zurückgegeben, wenn "ausgeblendet" ==1
        /// ist.
        /// </summary>
        public string PositionsNummerText
        {
            get
            {
                if (IsHidden)
                {
                    PositionsNummerFürGelöschtePosition();
                    // Hidden positions show the translated word for deleted in place of the 999999
                    // marker, e.g. 3-999999 becomes 3- followed by that word.
                    return (aPositionsNummer.Replace("999999", Sprachtools.Translate("gelöscht")));
                }
                else
                    return aPositionsNummer;
            }
        }

        public decimal Fortschritt
        {
            get
            {
                // Only the main position of an order with status Eingesteuert reports progress;
                // every other case returns 0.
                if (IstHauptPosition && FEAuftrag.Status == FertigungsauftragStatus.Eingesteuert)
                {
                    decimal zaehler=0, sollwert = 0;
                    ArrayList types = new ArrayList();
                    types.Add(FAPositionsTyp.Arbeitsgang);
                    foreach (FertigungsauftragPosition fp in GetPositionen(types))
                    {
                        // Work steps with a zero target are skipped so they add nothing to either
                        // sum.
                        if(fp.SollMenge.Wert != 0)
                        {
                            zaehler += fp.IstMenge.Wert;
                            sollwert += fp.SollMenge.Wert;
                        }
                    }
                    if (sollwert != 0)
                    {
                        // Ratio of summed actual to summed target quantities in percent, capped at
                        // 100: steps with 50 of 100 and 100 of 100 give 150 / 200 = 0.75, i.e. 75.
                        if (zaehler / sollwert <= 1)
                            return ((zaehler / sollwert) * 100);
                        else
                            return 100;
                    }
                }
                return 0;
            }
        }
        private void PositionsNummerFürGelöschtePosition()
        {
            // Only hidden positions whose number does not already end in 999999 are rewritten, so
            // repeated calls leave the number unchanged.
            if (IsHidden && !aPositionsNummer.EndsWith("999999"))
            {
                string[] teile = aPositionsNummer.Split(new string[]{"-"}, StringSplitOptions.None);
                // Without a dash there is only one segment, and the whole number is replaced by
                // the marker.
                if (teile.Length < 2)
                {
                    // Wenn dies eintritt handelt es sich bei der Position
                    // vermutlich um eine Hauptposition, die gelöscht wurde da diese Informationen
                    // mit einem "-" anfängt
                    aPositionsNummer = "999999";
                }
                else aPositionsNummer = aPositionsNummer.Substring(0,
                                                                        aPositionsNummer.Length -
                                                                        teile[teile.Length - 1].Length) +
                                                                       "999999";
            }
        }
        /// <summary>
        /// Positionsnummer auch andersrum formatieren, damit weiterhin eine sortierung der FAPs
        /// nach Nr. möglich ist
        /// </summary>
        /// <param name="prefix"></param>
        private void PositionsNummerSetPrefix(int prefix)
        {
            // Only the first two segments are used: with prefix 5, 3-12 becomes 5-12, 3 becomes 5,
            // and 3-12-4 also becomes 5-12.
            string[] teile = aPositionsNummer.Split(new string[]{"-"}, StringSplitOptions.None);
            aPositionsNummer = prefix.ToString();
            if (teile.Length < 2) return; // Hauptposition hat keine Bindestrich
            aPositionsNummer += "-" + teile[1];
        }

        /// <summary>
        /// Diese Position und unterlagerte rekursiv um die alte PositionsNummer 
        /// (neuen Wert mit übergeben)
        /// Änderung e.g. für die Hierarchische Sortierung im Fertigungsauftrag
        /// </summary>
        public void SetPositionsNummerRecursiveAndSave(string posNr)
        {
            // The old prefix is the current full number of this position, so every descendant
            // number must start with it or Substring fails.
            setPositionsNummerRecursiveAndSave(aPositionsNummer, posNr);
            aPositionsNummer = posNr; // hier (zuletzt) nummer des 'Top-Knotens'
            PositionsNummerFürGelöschtePosition();
            // Only the top position calls Save, through the feAuftrag field rather than the lazy
            // FEAuftrag property; descendants are only marked as modified.
            Save(feAuftrag.ID, false);
        }

        private void setPositionsNummerRecursiveAndSave(string oldPrefix, string newPrefix)
        {
            isModified = true;
            // Swaps the leading prefix: with old 3 and new 7, a child 3-12 becomes 7 plus -12,
            // i.e. 7-12.
            aPositionsNummer = newPrefix + aPositionsNummer.Substring(oldPrefix.Length);
            foreach (FertigungsauftragPosition fp in this.UnterPositionen)
            {
                fp.setPositionsNummerRecursiveAndSave(oldPrefix, newPrefix);
            }

        }

        #endregion Nummern

        #region int properties

        public int TechPosID
        {
            get { return techPosID; }
            set
            {
                techPosID = value;
            }
        }

        #endregion int properties

        #region decimal properties
        /// <summary>
        /// Verhältniss (Soll- zu Ist)
        /// </summary>
        public decimal StatusProzent
        {
            get
            {
                // A missing target yields 0 and a zero target yields 100 before any aggregation.
                if (SollMenge == null)
                {
                    return 0;
                }
                else if (SollMenge.Wert == 0)
                {
                    return 100;
                }
                // For the main position the result is a weighted average of the work-step
                // percentages, built from the child values.
                if (IstHauptPosition)
                {
                    WertEinheit zaehler = new WertEinheit(EinheitenTabelle.GetEinheitByID(11));
                    WertEinheit nenner = new WertEinheit(EinheitenTabelle.GetEinheitByID(11));
                    foreach (FertigungsauftragPosition fp in unterPositionen)
                    {
                        if (fp.Typ == FAPositionsTyp.Arbeitsgang)
                        {
                            WertEinheit gew;
                            // Each work step is weighted by the larger of its personnel and
                            // machine target time; steps with no positive time add no weight.
                            if (fp.SollZeit > fp.SollZeitMaschine)
                            {
                                gew = fp.SollZeit;
                            }
                            else
                            {
                                gew = fp.SollZeitMaschine;
                            }

                            if (gew.Wert > 0)
                            {
                                // Times are converted to the unit with ID 11 so different time
                                // units can be added; despite their names, zaehler sums the
                                // weights and nenner sums weight times percent.
                                gew.ConvertTo(EinheitenTabelle.GetEinheitByID(11));
                                zaehler += gew;
                                // Example: a step of 2 hours at 50 percent and one of 1 hour at
                                // 100 percent give (100 + 100) / 3, about 66.67.
                                nenner += gew * fp.StatusProzent;

                            }
                        }
                    }
                    // When no step has a target time, the target work-step quantity MengeAGSoll is
                    // used as the weight instead.
                    if (zaehler.Wert == 0)
                    {
                        foreach (FertigungsauftragPosition fp in unterPositionen)
                        {
                            if (fp.Typ == FAPositionsTyp.Arbeitsgang)
                            {
                                zaehler.Wert += fp.MengeAGSoll;
                                nenner.Wert += fp.MengeAGSoll * fp.StatusProzent;
                            }
                        }
                    }
                    if (zaehler.Wert == 0)
                    {
                        return 100;
                    }
                    else
                    {
                        return nenner.Wert / zaehler.Wert;
                    }



                }
                else
                {
                    // Other positions use the corrected actual quantity over the target, in
                    // percent and clamped to 0..100, so extra quantity cannot push it above 100.
                    return (Math.Max(Math.Min(((this.IstMengeKorrigiert / this.SollMenge).Wert * 100), 100), 0));

                }
            }
        }

        #endregion decimal properties

        #region string properties

        /// <summary>
        /// FAP- ID des Lieferanten
        /// </summary>
        public int LieferantenID
        {
            get { return lieferantenID; }
            set { lieferantenID = value; }
        }
        public string Lieferant
        {
            get { return lieferant; }
            set { lieferant = value; }
        }
        #endregion string properties

        #region int properties

        public int Status
        {
            get { return eStatus; }
            set { eStatus = value; }
        }

        public bool IstEigenfertigung
        {
            // Own and external production are decided only by whether the corresponding quantity
            // is nonzero; both can be true at once.
            get { return fpMengeEF.Wert != 0; }
        }

        public bool IstFremdfertigung
        {
            get { return fpMengeFF.Wert != 0; }
        }

        public bool IstArchiviert
        {
            get { return bArchiv; }
            set
            {
                // Changes cascade to visible and hidden children only when the value actually
                // changes, which also stops the recursion.
                if (bArchiv != value)
                {
                    bArchiv = value;
                    foreach (FertigungsauftragPosition fp in unterPositionen)
                    {
                        fp.IstArchiviert = value;
                    }
                    foreach (FertigungsauftragPosition fp in verdeckteUnterPositionen)
                    {
                        fp.IstArchiviert = value;
                    }
                }
            }
        }

        public bool IstLagerentnahme
        {
            get
            {
                // A linked article with a variant ID of 1 or less never counts as a stock
                // withdrawal, whatever the stock quantity.
                if (WaWiArtikel != null && WaWiArtikel.VariantenID <= 1)
                    return false;
                else
                    return fpMengeLager.Wert != 0;
                
            }

        }

        #endregion int properties

        #region Chargen-Funktionalität

        /// <summary>
        /// Returns a new empty list on every read.
        /// </summary>
        public List<WaWi.Artikel.Gebindeverwaltung.Gebinde> Gebinde { get { return new List<WaWi.Artikel.Gebindeverwaltung.Gebinde>(); } }
        public System.Collections.ArrayList LagerEinzelObjekte
        {
            get
            {
                ArrayList objekte = new ArrayList();
                // Queried anew on each read and returned as a read-only wrapper, so callers cannot
                // add objects to it.
                WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt[] loArray = WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt.GetLagereinzelobjekteByFAP(ID).ToArray();

                objekte.AddRange(loArray);

                return ArrayList.ReadOnly(objekte);
            }
        }

        #endregion Chargen-Funktionalität

        #region Gut- und Ausschussmenge

        /// <summary>
        /// für Neuberechnung der Folgemengen über die NachgebeneFolgemengen Methode nach dem
        /// Verschieben in der AG- Gantt- Charts
        /// </summary>
        internal void KorrigiereIstUndMehrMenge()
        {
            // External production positions are left untouched; their actual quantity comes from
            // the external-service documents.
            if (IstFremdfertigung)
                return;
            // Both corrected values are read before either is assigned, because each of them reads
            // IstMenge and Mehrarbeit; assigning IstMenge first would change the extra quantity
            // computed afterwards.
            WertEinheit ist = this.IstMengeKorrigiert;
            WertEinheit mehr = this.MehrarbeitKorrigiert;
            IstMenge = ist;
            Mehrarbeit = mehr;
        }

        /// <summary>
        /// AG dient zur expliziten  Festlegung der Gutmenge, wenn über die Mat- Rückmeldung die Menge auf
        /// 0 gesetzt wird... (dann IstMenge -> 0, Mehrmenge soll bestehen bleiben, soll aber auch einen, insb. unwillkürlichen
        /// Bestätigungsprozeß wiederstehen)
        /// </summary>
        /// <param name="gutmenge"></param>
        internal void KorrigiereIstUndMehrMenge(WertEinheit gutmenge)
        {
            // Does nothing when a value is missing, for external production, or when the good
            // quantity is in a unit category other than the current actual quantity.
            if (gutmenge == null || fpIstMenge == null || IstFremdfertigung || gutmenge.AktEinheit.Kategorie != fpIstMenge.AktEinheit.Kategorie) return;

            // Caps the actual quantity at the target and moves the rest to the extra quantity:
            // target 100 and good quantity 120 give actual 100 and extra 20, good quantity 80
            // gives actual 80 and extra 0.
            if (gutmenge > SollMenge)
            {
                fpIstMenge = SollMenge;
                fpMehrarbeit = gutmenge - fpIstMenge;

            }
            else
            {
                fpIstMenge = gutmenge;
                fpMehrarbeit = new WertEinheit(0, gutmenge.AktEinheit);
            }
        }

        internal WertEinheit IstMengeKorrigiert
        {
            get
            {
                WertEinheit ist = IstMenge;
                // Extra quantity fills the gap up to the target: target 100, actual 90, extra 20
                // give 110, which is capped to 100.
                if (ist < SollMenge && Mehrarbeit.Wert > 0)
                {
                    WertEinheit wr = ist + Mehrarbeit;
                    if (wr > SollMenge)
                        return new WertEinheit(SollMenge);
                    else
                        return wr;
                }
                else
                    if (ist > SollMenge)
                        return new WertEinheit(SollMenge);
                    else
                        return ist;
            }
        }

        internal WertEinheit MehrarbeitKorrigiert
        {
            get
            {
                WertEinheit ist = IstMenge;
                // Returns what remains beyond the target once actual plus extra is capped: with
                // target 100, actual 90 and extra 20 the result is 10; actual 80 and extra 10 give
                // 0.
                if (ist < SollMenge  && Mehrarbeit.Wert > 0)
                {
                    WertEinheit wr = IstMenge + Mehrarbeit;
                    if (wr > SollMenge)
                        return new WertEinheit(wr - SollMenge);
                    else
                        return new WertEinheit(0, SollMenge.AktEinheit);
                }
                else
                    if (ist > SollMenge)
                        return new WertEinheit(ist - SollMenge + Mehrarbeit);
                    else
                        return Mehrarbeit;
            }
        }

        public WertEinheit FremdleistungsMenge
        {
            get 
            {
                List<Fremdleistung.Fremdleistung> fls = Fremdleistungen;
                // Returns null when there is no external service; otherwise the total is expressed
                // in the unit of the actual quantity.
                if (fls.Count != 0)
                {
                    WertEinheit result = new WertEinheit(0, fpIstMenge.AktEinheit);
                    foreach (Fremdleistung.Fremdleistung fl in fls)
                    {
                        foreach (WaWi.Belege.Base.FolgeArtikelPosition fpos in fl.FolgeArtikelPositionen)
                        {
                            // Follow-up document positions are converted by their
                            // purchase-to-production factor and rounded to 3 decimals before being
                            // added.
                            result += new WertEinheit(Math.Round(fpos.Menge * fpos.GetFaktorEkZuPPS(), 3), fpIstMenge.AktEinheit);
                        }
                        // Return shipments that follow the order position are subtracted in the
                        // same way.
                        foreach (WaWi.Belege.Base.FolgeArtikelPosition fpos in WaWi.Belege.Allgemein.BelegSuche.FolgeBelegPositionenFinden(fl.BestellArtikelPosition.ID, WindowsControlLibrary.Belege.BelegTyp.Waren_Ruecksendung))
                        {
                            result -= new WertEinheit(Math.Round(fpos.Menge * fpos.GetFaktorEkZuPPS(), 3), fpIstMenge.AktEinheit);
                        }
                    }
                    return result;
                }
                return null;
            }
        }

        public WertEinheit BestellteMenge
        {
            get
            {
                decimal fpbSumme;
                // The count check reads the fremdleistungen list as it stands; the loop then reads
                // the Fremdleistungen property, which queries and refills that list.
                if (IstFremdfertigung && fremdleistungen.Count>0)
                {
                    fpbSumme = new decimal(0);
                    WertEinheit fpbMenge;
                    foreach (Fremdleistung.Fremdleistung fl in Fremdleistungen)
                    {
                        fpbMenge = new WertEinheit();
                        
                        if (fl.BestellArtikelPosition != null)
                        {
                            // Ordered quantity times the supplier article's purchase-to-stock
                            // factor times the base article's stock-to-production factor, e.g. 10
                            // × 2 × 0.5 = 10.
                            fpbMenge.Wert += fl.BestellArtikelPosition.Menge;
                            if (fl.BestellArtikelPosition.Lieferantenartikel != null)
                            {
                                fpbMenge.Wert *= fl.BestellArtikelPosition.Lieferantenartikel.FaktorEkZuLagerZurBerechnung;
                                if (fl.BestellArtikelPosition.Lieferantenartikel.Artikel != null)
                                {
                                    fpbMenge.Wert *= fl.BestellArtikelPosition.Lieferantenartikel.Artikel.BasisArtikel.FaktorLagerZuPPS;
                                }
                            }
                            else if (fl.BestellArtikelPosition.Artikel != null && fl.BestellArtikelPosition.Artikel.ID > 0)
                                fpbMenge.Wert *= fl.BestellArtikelPosition.Artikel.BasisArtikel.FaktorEkZuLagerZurBerechnung * fl.BestellArtikelPosition.Artikel.BasisArtikel.FaktorLagerZuPPS;
                        }
                        else
                        {
                            fpbMenge.Wert = 0;
                        }
                        fpbSumme += fpbMenge.Wert;
                    }
                }
                else
                {
                    fpbSumme = 0;
                }
                // The sum is returned in the unit of the actual quantity, which reads IstMenge and
                // can run its recomputation.
                return new WertEinheit(fpbSumme, IstMenge.AktEinheit);
            }
        }

        public decimal BestelltOhneGutschrift
        {
            get
            {
                {
                    decimal wertmenge;
                    wertmenge = decimal.Zero;
                    // Reading Fremdleistungen here refills the list that the loop then walks.
                    if (IstFremdfertigung && Fremdleistungen.Count> 0)
                    {
                        foreach (Fremdleistung.Fremdleistung tfl in fremdleistungen)
                        {
                            if (tfl.BestellArtikelPosition != null)
                            {
                                // Quantities of credit notes following each order position,
                                // converted to production units, are summed and taken off the
                                // ordered quantity.
                                foreach (WaWi.Belege.Base.FolgeArtikelPosition fpos in WaWi.Belege.Allgemein.BelegSuche.FolgeBelegPositionenFinden(tfl.BestellArtikelPosition.ID, WindowsControlLibrary.Belege.BelegTyp.Waren_Gutschrift))
                                {
                                    wertmenge += fpos.Menge * fpos.GetFaktorEkZuPPS();
                                }
                            }

                        }
                    }
                    return this.BestellteMenge.Wert- wertmenge;
                } 
            }
        }

        /// <summary>
        /// Gut- ist Ist- + Mehrmenge.
        /// </summary>
        public WertEinheit Gutmenge
        {
            get
            {   // 4703 Auf Basiseinheiten prüfen, da ansonsten ggf.
                // Error: nich mehr angezeigt in Mat-Rückmeldung, wenn bei allen Mehrmeldungen vorher, 
                // die Ist-Menge in einer anderen Einheit angegeben wurde, als der Sollwert
                if (fpIstMenge != null && fpIstMenge.AktEinheit.Kategorie == fpSollMenge.AktEinheit.Kategorie)
                {
                    if (fpMehrarbeit == null)
                        return new WertEinheit(fpIstMenge);
                    else if (fpIstMenge.AktEinheit.Kategorie == fpMehrarbeit.AktEinheit.Kategorie)
                        return (fpMehrarbeit + fpIstMenge);
                }

                return null;
            }
        }

        /// <summary>
        /// Aktuell gemeldete, noch nicht abgebuchte Ist-Menge
        /// </summary>
        public WertEinheit IstMenge
        {
            get
            {
                // While the order is loading, the cached value is returned so the external-service
                // recomputation does not run.
                if (feAuftrag.IsLoading && IstMengeCached != null)
                {
                    return IstMengeCached;
                }
                else if (IstFremdfertigung && Fremdleistungen.Count > 0 && FEAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
                {
                    WertEinheit fpSum = FremdleistungsMenge;
                    fpSum -= fpAusschuss;
                    if (fpIstMenge != fpSum)
                    {
                        // When the computed quantity differs from the stored one, the position is
                        // marked modified and saved, so this getter can write to the database.
                        fpIstMenge = fpSum;
                        SetModified();
                        Save(feAuftrag.ID, true);
                    }
                }
                IstMengeCached = fpIstMenge;
                return fpIstMenge;
            }
            set
            {
                fpIstMenge = value;
                // Clearing the cache makes the next read during loading fall through to the stored
                // field.
                IstMengeCached = null;
            }
        }

        /// <summary>
        /// Aktuelle Ziel- Gutmenge
        /// Nicht einteilen, da Zielmenge in produzierter Einheit
        /// </summary>
        public WertEinheit SollMenge
        {
            get
            {
                return fpSollMenge;
            }
            set
            {
                fpSollMenge = value;
            }
        }

        /// <summary>
        /// SollMenge CA: Ohne den geplanten Ausschuss auszuweisen (nur Produktivmenge ist zu produzieren)
        /// </summary>
        public WertEinheit SollMengeOhneGeplantenAusschuss
        {
            get
            {
                // Only work steps without an external service keep a separate target without
                // planned scrap; other positions return the plain target, and the Fremdleistung
                // check runs a query.
                if (typ == FAPositionsTyp.Arbeitsgang && Fremdleistung == null)
                    return fpSollMengeOhneGeplantenAusschuss;
                else
                    return fpSollMenge;
            }
            set
            {
                if (typ == FAPositionsTyp.Arbeitsgang && Fremdleistung == null)
                    fpSollMengeOhneGeplantenAusschuss = value;
                else
                {
                    // For other positions the assignment is ignored.
                    return;
                }
            }
        }

        /// <summary>
        /// Sollmenge, skaliert mit dem Verhältnis aus Ist- + Mehrmenge zur Sollmenge
        /// (ohne geplanten Ausschuss) des vorhergehenden Arbeitsgangs
        /// </summary>
        public WertEinheit SollMengeLautVorhergehendemAG
        {
            get
            {
                if (IsHidden)
                {
                    // Hidden positions return the stored target directly, without looking up a
                    // predecessor.
                    return fpSollMenge;
                }
                if (typ != FAPositionsTyp.Arbeitsgang)
                    return SollMenge;

                GenericFertigungsauftragPositionComparer comp = new GenericFertigungsauftragPositionComparer();
                FertigungsauftragPosition fp = null;

                // Vorgänger suchen, auf den der Ausschuss angewendet wird
                foreach (FertigungsauftragPosition pos in FEAuftrag.HauptPosition.UnterPositionen)
                {
                    //'fp' ist der letzte Arbeitsgang, der vor 'this' liegt
                    if (fp == null && comp.Compare(pos, this) < 0)
                        fp = pos;
                    else if (comp.Compare(fp, pos) < 0 && comp.Compare(pos, this) < 0)
                        fp = pos;
                }

                // Without a predecessor, or when its target without planned scrap is missing or
                // zero, the scaled target is null.
                if (fp == null || fp.SollMengeOhneGeplantenAusschuss == null || fp.SollMengeOhneGeplantenAusschuss.Wert == 0)
                    return null;

                // Example: a predecessor with actual 90, extra 5 and target 100 gives a ratio of
                // 0.95, so a target of 200 becomes 190.
                WertEinheit wert = (fp.IstMenge + fp.Mehrarbeit) / fp.SollMengeOhneGeplantenAusschuss;

                return (SollMenge * Math.Round(wert.Wert, 6)); // decimals kürzen (auf 6)
            }
        }
        /// <summary>
        /// Uses the same predecessor search as SollMengeLautVorhergehendemAG and returns null for
        /// hidden positions and for anything but work steps.
        /// </summary>
        public FertigungsauftragPosition VorgängerArbeitsgangFAP
        {
            get
            {
                if (IsHidden)
                {
                    return null;
                }
                if (typ != FAPositionsTyp.Arbeitsgang)
                    return null;

                GenericFertigungsauftragPositionComparer comp = new GenericFertigungsauftragPositionComparer();
                FertigungsauftragPosition fp = null;

                // Vorgänger suchen, auf den der Ausschuss angewendet wird
                foreach (FertigungsauftragPosition pos in FEAuftrag.HauptPosition.UnterPositionen)
                {
                    //'fp' ist der letzte Arbeitsgang, der vor 'this' liegt
                    if (fp == null && comp.Compare(pos, this) < 0)
                        fp = pos;
                    else if (comp.Compare(fp, pos) < 0 && comp.Compare(pos, this) < 0)
                        fp = pos;
                }

                return fp;
            }
        }
        /// <summary>
        /// Aktuelle Mehrmenge
        /// </summary>
        public WertEinheit Mehrarbeit
        {
            get
            {
                // When no extra quantity is stored, a zero in the unit of the target is returned;
                // only with neither value set is the result null.
                if (fpMehrarbeit != null)
                    return fpMehrarbeit;
                else if (fpSollMenge != null)
                    return new WertEinheit(0, fpSollMenge.AktEinheit);
                else
                    return null;
            }
            set
            {
                fpMehrarbeit = value;
            }
        }

        /// <summary>
        /// Aktuelle Ausschussmenge
        /// </summary>
        public WertEinheit Ausschuss
        {
            get { return fpAusschuss; }
            set { fpAusschuss = value; }
        }

        /// <summary>
        /// Aktuelle Nacharbeitsmenge
        /// </summary>
        public WertEinheit Nacharbeit
        {
            get { return fpNacharbeit; }
            set { fpNacharbeit = value; }
        }
        #endregion Gut- und Ausschussmenge

        #region Zeiten

        public WertEinheit IstZeit
        {
            get { return fpIstZeit; }
            set { fpIstZeit = value; }
        }

        public WertEinheit SollZeit
        {
            get { return fpSollZeit; }
            set { fpSollZeit = value; }
        }

        public WertEinheit IstZeitMaschine
        {
            get { return fpIstZeitMaschine; }
            set { fpIstZeitMaschine = value; }
        }

        public WertEinheit SollZeitMaschine
        {
            get { return fpSollZeitMaschine; }
            set { fpSollZeitMaschine = value; }
        }

        public WertEinheit RüstzeitSoll
        {
            get { return fpRüstzeitSoll; }
            set { fpRüstzeitSoll = value; }
        }

        public WertEinheit RüstzeitIst
        {
            get { return fpRüstzeitIst; }
            set { fpRüstzeitIst = value; }
        }
        #endregion Zeiten

        #region Kosteninformationen

        /// <summary>
        /// Aktuell geschätzte Kosten
        /// </summary>
        public decimal SollKosten
        {
            get { return fpSollKosten; }
            set { fpSollKosten = value; }
        }

        /// <summary>
        /// Aktuelle tatsächliche Kosten
        /// </summary>
        public decimal IstKosten
        {
            get { return fpIstKosten; }
            set { fpIstKosten = value; }
        }
        #endregion Kosteninformationen

        public FAPositionsTyp Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        #region string properties

        /// <summary>
        /// Fremdschlüssel eines WINAUs mit dem die Position korrespondiert
        /// </summary>
        public int KomponentenID
        {
            get { return komponentenID; }
            set
            {
                // Changing the component resets the cached master-technology ID; setting the same
                // value keeps it.
                if (value != komponentenID)
                {
                    komponentenID = value;
                    stammtechnologieID = 0;
                }
            }
        }

        /// <summary>
        /// Komponentennummer wird redundant gehalten
        /// </summary>
        public string KomponentenNummer
        {
            get
            {
                // Hidden positions always report the number stored with the deleted data,
                // overwriting the field.
                if (IsHidden) komponentenNummer = gelöschteFAPDaten.Nummer;
                // For the main position an empty number is filled from the order's technology,
                // which may load the order.
                if (komponentenNummer == null && IstHauptPosition) komponentenNummer = FEAuftrag.Technologie.Nummer;
                return komponentenNummer;
            }
            set
            {
                // For hidden positions the incoming value is replaced by the deleted data's
                // number, so it cannot be overwritten.
                if (IsHidden == true)
                {
                    value = gelöschteFAPDaten.Nummer;
                }
                komponentenNummer = value;
            }
        }

        /// <summary>
        /// Technologieposition aus dem der Fertigungsauftragsposition hervorgegangen ist
        /// </summary>
        public string TechPosNummer
        {
            get { return techPosNummer; }
            set { techPosNummer = value; }
        }

        /// <summary>
        /// FAP- Datenbank- ID der TechnologiePositionMaterialZuordnung 
        /// (hier nur gebraucht für Nachversand)
        /// </summary>
        public int TechPosMatZuordnungID
        {
            get { return techposmatID; }
            set { techposmatID = value; }
        }
        #endregion string properties
        #endregion public properties
    }
    #endregion class FertigungsauftragPosition
}
