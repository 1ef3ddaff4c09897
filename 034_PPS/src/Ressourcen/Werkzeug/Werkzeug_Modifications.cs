/*
 * Supplies the property layer of the tool over the fields that Load and Save handle, and most
 * setters record old and new value in the history helper before assigning. Image, maintenance
 * data, storage location, reports, base article and the history helper itself are fetched lazily
 * on first read and cached. StatusRessource is not a plain read: it derives the status from active
 * reports and current occupancy and writes a changed status straight to the header row.
 * HatDateStillgelegt switches the decommission date column on or off by client version.
 */
namespace PPS.Ressourcen.Werkzeug
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using AnlagenBuchhaltung.AnlagenGüter;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Kostenstelle;
    using PPS.Betriebsmittel;
    using PPS.Konstanten;
    using PPS.Planung;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Artikel.Lagerverwaltung;
    using PPS.Planung.Technologien.Logging;
    using WindowsControlLibrary.Base.Helper;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.LaufendeNummern;
    using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
    using WindowsControlLibrary.SpecialControls.Einheiten;
    using WindowsControlLibrary.Strukturen;
    using CallaTia;
    using PPS.Ressourcen.Meldungen;
    using PPS.Ressourcen.Maschinen;
    using PPS.Organisationseinheiten;
    using PPS.Werkzeugartikel;
    using PPS.Planung.Kapazitätsplanung.Einplanung;
    using PPS.Enumerations;

    public partial class Werkzeug : AbstractDetaildatensatz, IRessourcenInterface, ITechnologiePositionInterface, IMeldung
    {
        /// <summary>
        /// True only when the client version is above the fixed threshold; Load, Save and the
        /// archive query use the dateStillgelegt column only then.
        /// </summary>
        public static bool HatDateStillgelegt
        {
            get
            {
                return User.Current.ClientVersion > 2020700L;
            }
        }

        /// <summary>
        /// Saved to FachZahl by Save; it defaults to 1 and records no history entry.
        /// </summary>
        public int Fachzahl
        {
            get
            {
                return fachzahl;
            }
            set
            {
                fachzahl = value;
            }
        }

        public bool IsHumanRessource
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Setting the date changes memory only; Save stores it, MinValue as null, and
        /// WerkzeugStillegen writes its date part directly.
        /// </summary>
        public FenvitoDate DateStillgelegt
        {
            get
            {
                return stillgelegtDate;
            }
            set
            {
                stillgelegtDate = value;
            }
        }

        /// <summary>
        /// Plain flag without a history entry; Save writes it to bStillgelegt.
        /// </summary>
        public bool Stillgelegt
        {
            get
            {
                return stillgelegt;
            }
            set
            {
                stillgelegt = value;
            }
        }

        /// <summary>
        /// Reads the stored decommission date, ignoring the in-memory field; returns
        /// DateTime.MinValue when the row is missing or the column is null.
        /// </summary>
        public DateTime GetStillgelegtDB()
        {
            using (IDataReaderEx reader = dbConn.getResultReaderEx("SELECT datestillgelegt FROM werkzeug WHERE werkzeugid=" + ID.ToString()))
            {
                if (reader.Read() && !reader.IsDBNull("datestillgelegt"))
                {
                    return reader.GetDateTime("datestillgelegt");
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Loaded once by header ID and cached; setting null forces a reload on the next read.
        /// </summary>
        public List<Meldung> AlleMeldungen
        {
            get
            {
                if (alleMeldungen == null)
                {
                    alleMeldungen = Meldung.GetAlleMeldungen(null, this.RessourcenHeaderID);
                }

                return alleMeldungen;
            }
            set
            {
                alleMeldungen = value;
            }
        }

        /// <summary>
        /// The setter records the names of the old and new work area; the value must not be null
        /// because its area name is read.
        /// </summary>
        public Werkbereich Werkbereich
        {
            get
            {
                return werkbereich;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.Werkbereich != null ? this.Werkbereich.Bereich.Bezeichnung : "", value.Bereich.Bezeichnung, WerkzeugKonstanten.WERKBEREICH_PROPNAME));
                werkbereich = value;
            }
        }

        public int SchichtModellSetID
        {
            get
            {
                return 0;
            }
        }

        public int RessourcenHeaderID
        {
            get
            {
                return headerID;
            }
        }

        public StrukturTyp StrukturTyp
        {
            get
            {
                return StrukturTyp.Werkzeuge;
            }
        }

        /// <summary>
        /// The getter reads the blob on first access only, and LoadBild sets bildGeladen even when
        /// no image exists.
        /// </summary>
        public byte[] ImageData
        {
            get
            {
                // hier wird das Image lazy geladen
                if (!bildGeladen)
                {
                    this.LoadBild();
                }

                return imageData;
            }
            // Assigning marks the image as loaded, so the next Save writes it to the blob table, a
            // null value included.
            set
            {
                imageData = value;
                bildGeladen = true;
            }
        }

        /// <summary>
        /// Wert für eindeutigen Zugriff.
        /// </summary>
        /// <value>ID</value>
        public int ID
        {
            get
            {
                return werkzeugID;
            }
        }

        /// <summary>
        /// Gibt zurück, ob das Objekt neu angelegt wurde.
        /// </summary>
        /// <value>True, wenn Objekt neu ist</value>
        public bool IsNew
        {
            get
            {
                return isnew;
            }
        }

        /// <summary>
        /// Gibt zurück, ob das Objekt gelöscht wurde.
        /// </summary>
        /// <value>True, wenn das Objekt gelöscht wurde.</value>
        public bool Deleted
        {
            get
            {
                return deleted;
            }
        }

        /// <summary>
        /// Gibt zurück, ob am Objekt Änderungen vorgenommen wurden.
        /// </summary>
        /// <value>True, wenn das Objekt verändert wurde.</value>
        public bool Modified
        {
            get
            {
                return modified;
            }
        }

        /// <summary>
        /// Liefert die Wartungsdaten zur Ressource.
        /// </summary>
        public override Wartung Wartungsdaten
        {
            // Created from wartungID on first read and cached; returns null when no maintenance
            // row ID is known.
            get
            {
                if (wartung != null)
                {
                    return wartung;
                }
                else if (wartungID != 0)
                {
                    return wartung = new Wartung(wartungID);
                }

                return null;
            }
        }

        /// <summary>
        /// Setzt und liefert die Seriennummer der Ressource.
        /// </summary>
        /// <value>Seriennummer</value>
        public string SerienNummer
        {
            get
            {
                return serienNummer;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(serienNummer, value, PPS.Konstanten.Konstanten.SERIENNUMMER_PROPNAME));
                serienNummer = value;
            }
        }

        /// <summary>
        /// Created on first access for the tool history table; Load, Save, Delete and Reject work
        /// on this same instance.
        /// </summary>
        public HistoryLogHelper History
        {
            get
            {
                if (histLogHelper == null)
                {
                    histLogHelper = new HistoryLogHelper(this, HistoryTables.Werkzeug);
                }

                return histLogHelper;
            }
        }

        /// <summary>
        /// Setzt und liefert die Werkzeugnummer der Ressource.
        /// </summary>
        /// <value>Nummer</value>
        public override string Nummer
        {
            // Number changes are reported through AendereNummer, not through a plain check entry
            // like the other texts.
            get
            {
                return base.Nummer;
            }
            set
            {
                History.AendereNummer(base.Nummer, value);
                base.Nummer = value;
            }
        }

        /// <summary>
        /// Setzt und liefert den Matchcode der Ressource.
        /// </summary>
        /// <value>MatchCode</value>
        public override string MatchCode
        {
            get
            {
                return base.MatchCode;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.MatchCode, value, PPS.Konstanten.Konstanten.MATCHCODE_PROPNAME));
                base.MatchCode = value;
            }
        }

        /// <summary>
        /// Setzt und liefert die Werkzeugbezeichnung.
        /// </summary>
        /// <value>Bezeichnung</value>
        public override string Bezeichnung
        {
            get
            {
                return base.Bezeichnung;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.Bezeichnung, value, PPS.Konstanten.Konstanten.BEZ_PROPNAME));
                base.Bezeichnung = value;
            }
        }

        /// <summary>
        /// Setzt und liefert den Untertyp.
        /// </summary>
        /// <value>UnterTyp</value>
        public override Struktur UnterTyp
        {
            get
            {
                return base.UnterTyp;
            }
            set
            {
                // No history entry is made while no subtype is set; the new value must not be null
                // because its name is read.
                if (base.UnterTyp != null)
                {
                    History.AddEntry(new HistoryCheckEntry(base.UnterTyp.Bezeichnung, value.Bezeichnung, PPS.Konstanten.Konstanten.UTYP_PROPNAME));
                }

                base.UnterTyp = value;
            }
        }

        /// <summary>
        /// Setzt und liefert die Beschreibung als RTF-String.
        /// </summary>
        /// <value>Beschreibung RTF</value>
        public override string BeschreibungRTF
        {
            get
            {
                return base.BeschreibungRTF;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.BeschreibungRTF, value, PPS.Konstanten.Konstanten.BEMERK_PROPNAME));
                base.BeschreibungRTF = value;
            }
        }

        public override string BeschreibungHistoryRTF
        {
            get
            {
                return base.BeschreibungHistoryRTF;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(base.BeschreibungHistoryRTF, value, PPS.Konstanten.Konstanten.BEMERKHIST_PROPNAME));
                base.BeschreibungHistoryRTF = value;
            }
        }

        /// <summary>
        /// Setzt und liefert die Kostenstelle.
        /// </summary>
        /// <value>Kostenstelle</value>
        public override Kostenstelle KST
        {
            get
            {
                return base.KST;
            }
            set
            {
                // Clearing and first setting log entries with empty or one-sided texts and pass
                // false as second argument; replacing logs both names; going from null to null
                // logs nothing.
                if (this.kst != null && value == null)
                {
                    History.AddEntry(new HistoryCheckEntry("", "", WerkzeugKonstanten.KST_PROPNAME), false);
                }
                else if (this.kst == null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, WerkzeugKonstanten.KST_PROPNAME), false);
                }
                else if (this.kst != null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry(this.kst.Bezeichnung, value.Bezeichnung, WerkzeugKonstanten.KST_PROPNAME));
                }

                base.KST = value;
            }
        }

        /// <summary>
        /// Setzt und liefert den Status.
        /// </summary>
        /// <value>Status</value>
        public override RessourcenStatus StatusRessource
        {
            get
            {
                // keineAktiveMeldung stays true unless an active fault report is found. update is set whenever
                // the status must be written back.
                bool keineAktiveMeldung = true;
                bool update = false;
                // The reference time comes from the connection; a report counts as active when now
                // is later than the start date of the report and it has no end or ends after now.
                // The first active report sets Gesperrt and stops the scan.
                DateTime now = dbConn.GetDateTime();
                if (this.AlleMeldungen.Count != 0)
                {
                    foreach (Meldung meldung in AlleMeldungen)
                    {
                        if (now > meldung.DatetimeVon.Date)
                        {
                            if (meldung.DatetimeBis == null || meldung.DatetimeBis.Date > now)
                            {
                                if (ressourcenStatus != RessourcenStatus.Gesperrt)
                                {
                                    ressourcenStatus = RessourcenStatus.Gesperrt;
                                    update = true;
                                }

                                keineAktiveMeldung = false;
                                break;
                            }
                        }
                    }
                }

                // With no active report, Gesperrt, Reparatur and Wartung fall back to InProd or
                // Frei depending on current occupancy and are always written back; for example,
                // Gesperrt with no active report and no occupancy becomes Frei.
                if (keineAktiveMeldung && (ressourcenStatus == RessourcenStatus.Gesperrt || ressourcenStatus == RessourcenStatus.Reparatur || ressourcenStatus == RessourcenStatus.Wartung))
                {
                    bool istBelegt = new RessourcenChecker(now, this).IsBelegt(now);
                    if (istBelegt)
                    {
                        ressourcenStatus = RessourcenStatus.InProd;
                    }
                    else
                    {
                        ressourcenStatus = RessourcenStatus.Frei;
                    }

                    update = true;
                }
                else if (ressourcenStatus == RessourcenStatus.InProd || ressourcenStatus == RessourcenStatus.Frei)
                {
                    bool istBelegt = new RessourcenChecker(now, this).IsBelegt(now);
                    if (istBelegt && ressourcenStatus == RessourcenStatus.Frei)
                    {
                        ressourcenStatus = RessourcenStatus.InProd;
                        update = true;
                    }
                    else if (!istBelegt && ressourcenStatus == RessourcenStatus.InProd)
                    {
                        ressourcenStatus = RessourcenStatus.Frei;
                        update = true;
                    }
                }

                // Reading this property can therefore open a transaction and update eStatus in the
                // header row; a failure rolls back and rethrows with the message only.
                if (update)
                {
                    try
                    {
                        dbConn.BeginTransaction();
                        dbConn.UpdateValues("RessourcenHeader", "RessourcenHeaderID = " + headerID.ToString(), new Parameter("eStatus", ressourcenStatus.ID));
                        dbConn.Commit();
                    }
                    catch (Exception ex)
                    {
                        dbConn.Rollback();
                        throw new ApplicationException(ex.Message);
                    }
                }

                return base.StatusRessource;
            }
            set
            {
                // The setter records the names of the old and new status; the current status must
                // not be null because its name is read.
                History.AddEntry(new HistoryCheckEntry(base.StatusRessource.Bezeichnung, value.Bezeichnung, Konstanten.STATUS_PROPNAME));
                base.StatusRessource = value;
            }
        }

        /// <summary>
        /// The getter resolves the location once from lagerPlatzID and caches it.
        /// </summary>
        public LagerPlatz Lagerplatz
        {
            get
            {
                if (lagerPlatz == null && lagerPlatzID != 0)
                {
                    lagerPlatz = LagerManager.GetLagerPlatz(lagerPlatzID);
                }

                return lagerPlatz;
            }
            // The ID is updated first, so null stores 0; clearing the location records no history
            // entry, while setting or replacing it records the full names.
            set
            {
                if (value == null)
                {
                    lagerPlatzID = 0;
                }
                else
                {
                    lagerPlatzID = value.ID;
                }

                if (lagerPlatz == null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry("", value.FullName, WerkzeugKonstanten.LAGERPLATZ_PROPNAME));
                }
                else if (lagerPlatz != null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry(lagerPlatz.FullName, value.FullName, WerkzeugKonstanten.LAGERPLATZ_PROPNAME));
                }

                lagerPlatz = value;
            }
        }

        /// <summary>
        /// Empty string when no storage location is set; Lagerbezeichnung below follows the same
        /// rule.
        /// </summary>
        public string Lagernummer
        {
            get
            {
                if (Lagerplatz != null)
                {
                    return Lagerplatz.FullNumber;
                }

                return "";
            }
        }

        public string Lagerbezeichnung
        {
            get
            {
                if (Lagerplatz != null)
                {
                    return Lagerplatz.FullName;
                }

                return "";
            }
        }

        /// <summary>
        /// Only a different value is assigned and logged, with a property label translated at the
        /// time of logging.
        /// </summary>
        public Verwendungsart Verwendungsart
        {
            get
            {
                return verwendungsart;
            }
            set
            {
                if (value != verwendungsart)
                {
                    History.AddEntry(new HistoryCheckEntry(verwendungsart.Bezeichnung, value.Bezeichnung, Sprachtools.Translate("Verwendungsart")));
                    verwendungsart = value;
                }
            }
        }

        /// <summary>
        /// Returns the connected BasisArtikel if any.
        /// </summary>
        public BasisArtikel BasisArtikel
        {
            // Returns the cached ba when set; otherwise checks for a variant link and loads and
            // caches the article, or returns null without caching, so each read of a tool without
            // a link queries again.
            get
            {
                if (ba != null)
                {
                    return ba;
                }

                if (!Werkzeugartikel.HasWerkzeugVariantenZuO(this))
                {
                    return null;
                }

                return ba = Werkzeugartikel.LoadBasisArtikelByWerkzeug(this);
            }
        }

        public Anlagengut AnlagenGut
        {
            get => anlagengut;
            // Same transitions as KST: replacing logs both names, first setting and clearing log
            // with false as second argument, null to null logs nothing.
            set
            {
                if (anlagengut != null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry(AnlagenGut.Bezeichnung, value.Bezeichnung, WerkzeugKonstanten.ANLAGENGUT_PROPNAME));
                }
                else if (anlagengut == null && value != null)
                {
                    History.AddEntry(new HistoryCheckEntry("", value.Bezeichnung, WerkzeugKonstanten.ANLAGENGUT_PROPNAME), false);
                }
                else if (anlagengut != null && value == null)
                {
                    History.AddEntry(new HistoryCheckEntry("", "", WerkzeugKonstanten.ANLAGENGUT_PROPNAME), false);
                }

                anlagengut = value;
            }
        }

        public WertEinheit LaufzeitTageProJahr
        {
            get
            {
                return laufzeitTageProJahr;
            }
            set
            {
                // The quantity setters log old and new object and replace it; Save persists only
                // the numeric value.
                History.AddEntry(new HistoryCheckEntry(this.laufzeitTageProJahr, value, WerkzeugKonstanten.LAUFZEIT_PROPNAME));
                laufzeitTageProJahr = value;
            }
        }

        public WertEinheit RüstenStundenProTag
        {
            get
            {
                return rüstenStundenProTag;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.rüstenStundenProTag, value, WerkzeugKonstanten.RUESTZEIT_PROPNAME));
                rüstenStundenProTag = value;
            }
        }

        public WertEinheit BearbeitenStundenProTag
        {
            get
            {
                return bearbeitenStundenProTag;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.bearbeitenStundenProTag, value, WerkzeugKonstanten.BEARBZEIT_PROPNAME));
                bearbeitenStundenProTag = value;
            }
        }

        public WertEinheit FlächenBedarfQm
        {
            get
            {
                return flächenBedarfQm;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.flächenBedarfQm, value, WerkzeugKonstanten.FBEDARF_PROPNAME));
                flächenBedarfQm = value;
            }
        }

        /// <summary>
        /// The energy and other cost setters record old and new decimal under their own property
        /// labels before assigning.
        /// </summary>
        public decimal StromRüsten
        {
            get
            {
                return stromRüsten;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.stromRüsten, value, WerkzeugKonstanten.STROMRUESTEN_PROPNAME));
                stromRüsten = value;
            }
        }

        public decimal StromBearbeiten
        {
            get
            {
                return stromBearbeiten;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.stromBearbeiten, value, WerkzeugKonstanten.STROMBEARB_PROPNAME));
                stromBearbeiten = value;
            }
        }

        public decimal SonstigeKostenStundeRüsten
        {
            get
            {
                return sonstigeKostenStundeRüsten;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.sonstigeKostenStundeRüsten, value, WerkzeugKonstanten.SONSTKOSTEN_RUESTEN_PROPNAME));
                sonstigeKostenStundeRüsten = value;
            }
        }

        public decimal SonstigeKostenStundeBearbeiten
        {
            get
            {
                return sonstigeKostenStundeBearbeiten;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.SonstigeKostenStundeBearbeiten, value, WerkzeugKonstanten.SONSTKOSTEN_BEARB_PROPNAME));
                sonstigeKostenStundeBearbeiten = value;
            }
        }

        public decimal SonstigeKostenJahr
        {
            get
            {
                return sonstigeKostenJahr;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.sonstigeKostenJahr, value, WerkzeugKonstanten.SONSTKOSTEN_FIX_PROPNAME));
                sonstigeKostenJahr = value;
            }
        }

        public decimal InstandhaltungKostenJahr
        {
            get
            {
                return instandhaltungKostenJahr;
            }
            set
            {
                History.AddEntry(new HistoryCheckEntry(this.instandhaltungKostenJahr, value, WerkzeugKonstanten.INSTANDKOSTEN_PROPNAME));
                instandhaltungKostenJahr = value;
            }
        }

        /// <summary>
        /// Service life, acquisition year and the cost values below are plain fields without
        /// history entries; Save writes each to its column and Load reads it back.
        /// </summary>
        public int NutzungsdauerKalkulatorisch
        {
            get
            {
                return nutzungsdauerKalkulatorisch;
            }
            set
            {
                nutzungsdauerKalkulatorisch = value;
            }
        }

        public int NutzungsdauerBilanziell
        {
            get
            {
                return nutzungsdauerBilanziell;
            }
            set
            {
                nutzungsdauerBilanziell = value;
            }
        }

        public int Anschaffungsjahr
        {
            get
            {
                return anschaffungsjahr;
            }
            set
            {
                anschaffungsjahr = value;
            }
        }

        public decimal Anschaffungskosten
        {
            get
            {
                return anschaffungskosten;
            }
            set
            {
                anschaffungskosten = value;
            }
        }

        public decimal Wiederbeschaffungskosten
        {
            get
            {
                return wiederbeschaffungskosten;
            }
            set
            {
                wiederbeschaffungskosten = value;
            }
        }

        public decimal Schrottwert
        {
            get
            {
                return schrottwert;
            }
            set
            {
                schrottwert = value;
            }
        }

        public decimal Zinssatz
        {
            get
            {
                return zinssatz;
            }
            set
            {
                zinssatz = value;
            }
        }

    }
}
