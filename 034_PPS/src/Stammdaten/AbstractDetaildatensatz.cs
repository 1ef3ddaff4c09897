/*
 * Abstract base for records that carry name, type, validity, cost, stock, unit and timing data and
 * act as cost object and message through IPPSKostenobjekt and IMeldung. Linked objects such as the
 * article, type structures and cost centers are built from stored IDs on first read and cached in
 * their fields. WaWiArtikeldatenLaden copies stock figures, cost centers, purchase price and unit
 * from the linked article, so wawiArtikel or variantenID must be set before calling it. The stock
 * getters and the six timing getters from TA to NachBearbeitung fall back to a stored zero value
 * without unit and so never return null.
 */
using WindowsControlLibrary.Misc;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

using PPS;
using PPS.Enumerations;
using PPS.Ressourcen;
using PPS.Planung.Technologien.Zeitplanung;

using ArtikelModul;
using ProjektModul;
using BelegeModul;
using FiBuModul;
using PersonalModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Planung;
using System.Collections.Generic;
using Betriebskalender.EinsatzPlanung;
using DatabaseLibrary.JSON;
using PPS.Ressourcen.Meldungen;


using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using FiBuModul.Kostenstelle;
namespace PPS.Betriebsmittel
{
    public abstract class AbstractDetaildatensatz : IPPSKostenobjekt, IMeldung
    {
        // CombinationsEigenschaften
        protected string matchCode;
        /// <summary>
        /// Used only while zjBezeichnung is null; otherwise Bezeichnung reads and writes the ZJson
        /// object instead.
        /// </summary>
        protected string bezeichnung;
        protected string nummer;
        /// <summary>
        /// When set, these take over Bezeichnung and MatchCode completely; the plain string fields
        /// are then neither read nor updated.
        /// </summary>
        protected ZJson zjBezeichnung;
        protected ZJson zjMatchCode;

        /// <summary>
        /// Stored as given; the getters run ConvertToRtfIfNot on every read, so a value read back
        /// may differ from the one assigned.
        /// </summary>
        protected string beschreibungHistoryRTF;
        protected string beschreibungRTF;

        // Eigenschaften
        protected int detailDatensatzID;

        protected int zuordnungID;

        /// <summary>
        /// Zero means no type; Typ and UnterTyp build their Struktur from these IDs only when no
        /// object is cached yet.
        /// </summary>
        protected int typID;
        protected int untertypID;

        protected WindowsControlLibrary.Strukturen.Struktur typ;
        protected WindowsControlLibrary.Strukturen.Struktur untertyp;

        protected decimal faktorZuordnung;

        protected DateTime angelegtAm;
        protected ZephirDate letzteÄnderung;
        protected ZephirDate gültigVon;
        protected ZephirDate gültigBis;

        protected Einheit einheitPPS;
        protected int version;

        protected Status status;
        protected RessourcenStatus ressourcenStatus;

        protected Herstellart herstellart;

        // WaWiArtikel

        protected WaWi.Artikel.Artikelstamm.Artikel wawiArtikel;
        /// <summary>
        /// Article ID used to load wawiArtikel; zero means unknown, and VariantenID fills it from
        /// an article that was assigned directly.
        /// </summary>
        protected int variantenID;

        protected BasisArtikel ba;



        /// <summary>
        /// IDs behind KST and KTR; both resolve to Kostenstelle objects, and zero means none.
        /// </summary>
        protected int kstID;
        protected int ktrID;
        protected Kostenstelle kst;
        protected Kostenstelle ktr;

        // Kostensätze für den abnehmenden Kostenblock in jeder
        // eigenständigen Klasse (Ressourcen, Material).
        // Diese Kosten ergeben dann zusammen den Kostenblock.
        protected decimal kostenTA;
        protected decimal kostenTS;
        protected decimal kostenBeschaffung;
        protected decimal kostenLagerung;
        protected decimal kostenTransport;
        protected decimal kostenFix;

        protected decimal vkFaktor;

        // Artikelfelder
        protected WertEinheit mindestBestand;
        protected WertEinheit maxBestand;
        protected WertEinheit meldeBestand;
        protected WertEinheit aktuellerBestand;
        protected WertEinheit bestandVerfügt;
        protected WertEinheit bestandBestellt;

        protected WertEinheit rüstzeit;
        protected WertEinheit transportzeit;
        protected WertEinheit bearbeitung;
        protected WertEinheit liegezeit;
        protected WertEinheit warteschlage;
        protected WertEinheit nachbearbeitung;

        protected WertEinheit vorlaufBereitstellung;
        protected WertEinheit vorlaufBestellung;
        protected WertEinheit vorlaufentsorgung;

        /// <summary>
        /// May be null; WaWiArtikeldatenLaden then skips copying the purchase price.
        /// </summary>
        protected Kostenobjekt kostenobjekt;

        /// <summary>
        /// Cleared by the WaWiArtikel getter when neither an article nor an article ID is present.
        /// </summary>
        protected bool isWaWiObjekt;
        protected bool isLagerObjekt;

        /// <summary>
        /// Only derived classes construct records; every field starts at its default, so IDs are
        /// zero and lazy getters return null or zero values until data is assigned.
        /// </summary>
        protected AbstractDetaildatensatz() { }

        /// <summary>
        /// Does nothing when no article is linked. Stock, ordered and allocated quantities are
        /// summed over all storage variants, while reorder, minimum and maximum levels take the
        /// last variant's value: variants with Bestand 5 and 3 and Min 2 and 4 give
        /// AktuellerBestand 8 and MindestBestand 4. Each value is converted from the sales unit to
        /// the production unit before being stored.
        /// </summary>
        protected void WaWiArtikeldatenLaden()
        {
            // Reading WaWiArtikel here loads wawiArtikel from variantenID if needed, so the later
            // uses of the field see the loaded object.
            if (WaWiArtikel != null)
            {
                decimal bestand = 0.00m;
                decimal minBestand = 0.00m;
                decimal maxBestand = 0.00m;
                decimal meldeBestand = 0.00m;
                decimal bestellt = 0.00m;
                decimal verfügt = 0.00m;

                foreach (LagerVariante lvar in WaWiArtikel.LagerVarianten)
                {
                    bestand += lvar.Bestand;
                    meldeBestand = lvar.Norm;
                    minBestand = lvar.Min;
                    maxBestand = lvar.Max;
                    bestellt += lvar.Bestellt;
                    verfügt += lvar.Verfügt;
                }

                // Without a base article nothing is written and the summed figures are discarded.
                if (wawiArtikel.BasisArtikel != null)
                {
                    // With no production unit the stock fields keep their earlier values, yet cost
                    // centers, purchase price and EinheitPPS are still assigned, EinheitPPS to
                    // null.
                    if (wawiArtikel.BasisArtikel.PPSEinheit != null)
                    {
                        // Tagged with the article's production unit, the unit the values were
                        // converted into.
                        AktuellerBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestand),
                                                           wawiArtikel.BasisArtikel.PPSEinheit);
                        MeldeBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(meldeBestand),
                                                       wawiArtikel.BasisArtikel.PPSEinheit);
                        MindestBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(minBestand),
                                                         wawiArtikel.BasisArtikel.PPSEinheit);
                        MaximalBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(maxBestand),
                                                         wawiArtikel.BasisArtikel.PPSEinheit);
                        BestellBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(bestellt),
                                                         wawiArtikel.BasisArtikel.PPSEinheit);
                        VerfügtBestand = new WertEinheit(wawiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(verfügt),
                                                         wawiArtikel.BasisArtikel.PPSEinheit);
                    }
                    // The setters store these objects directly, so kstID and ktrID are no longer
                    // consulted by KST and KTR.
                    KST = WaWiArtikel.BasisArtikel.Kostenstelle;
                    KTR = WaWiArtikel.BasisArtikel.Kostenträger;

                    if (kostenobjekt != null)
                        kostenobjekt.EKP = WaWiArtikel.EKP;

                    // Any unit already stored on this record is replaced by the article's
                    // production unit.
                    EinheitPPS = WaWiArtikel.BasisArtikel.PPSEinheit;
                }
            }
        }

        public int DetailDatensatzID
        {
            get { return detailDatensatzID; }
        }



        #region Banalzeugs

        public virtual WindowsControlLibrary.Strukturen.Struktur Typ
        {
            get
            {
                // A cached or assigned object wins; otherwise it is built once from typID with the
                // current user and kept.
                if (typ != null) return typ;
                if (typID != 0)
                {
                    return typ = new WindowsControlLibrary.Strukturen.Struktur((User)Benutzerverwaltung.User.Current, typID);
                }
                return null;
            }
            set { typ = value; }
        }

        public virtual WindowsControlLibrary.Strukturen.Struktur UnterTyp
        {
            get
            {
                if (untertyp != null) return untertyp;
                if (untertypID != 0)
                {
                    return untertyp = new WindowsControlLibrary.Strukturen.Struktur((User)Benutzerverwaltung.User.Current, untertypID);
                }
                return null;
            }
            set { untertyp = value; }
        }

        public virtual string MatchCode
        {
            get { return zjMatchCode != null ? zjMatchCode.GetString() : matchCode; }
            set { if (zjMatchCode != null) zjMatchCode.SetString(value); else matchCode = value; }
        }

        public virtual string BeschreibungRTF
        {
            get { return Converter.ConvertToRtfIfNot(beschreibungRTF); }
            set { beschreibungRTF = value; }
        }

        public virtual string BeschreibungHistoryRTF
        {
            get { return Converter.ConvertToRtfIfNot(beschreibungHistoryRTF); }
            set { beschreibungHistoryRTF = value; }
        }

        public virtual string Bezeichnung
        {
            get { return zjBezeichnung != null ? zjBezeichnung.GetString() : bezeichnung; }
            set { if (zjBezeichnung != null) zjBezeichnung.SetString(value); else bezeichnung = value; }
        }

        public virtual string Nummer
        {
            get { return nummer; }
            set { nummer = value; }
        }

        public virtual DateTime AngelegtAm
        {
            get { return angelegtAm; }
        }

        public virtual ZephirDate LetzteÄnderung
        {
            get { return letzteÄnderung; }
        }

        public virtual ZephirDate GültigVon
        {
            get { return gültigVon; }
            set { gültigVon = value; }
        }

        public virtual ZephirDate GültigBis
        {
            get { return gültigBis; }
            set { gültigBis = value; }
        }

        public WertEinheit Länge
        {
            get
            {
                // Each read returns the article's value or a new zero value with no unit; nothing
                // is cached, unlike the stock getters.
                if (WaWiArtikel != null)
                    return WaWiArtikel.Länge;
                return new WertEinheit(0, null);
            }
        }
        public WertEinheit Breite
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.Breite;
                return new WertEinheit(0, null);
            }

        }
        public WertEinheit Höhe
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.Höhe;
                return new WertEinheit(0, null);
            }
        }
        public WertEinheit Gewicht
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.Gewicht;
                return new WertEinheit(0, null);
            }
        }

        #endregion


        #region WaWiArtikel

        protected int VariantenID
        {
            get
            {
                // The else belongs to the inner test: with variantenID 0 and an article, the
                // article's ID is stored and returned; with neither, 0 is returned and nothing is
                // stored.
                if (variantenID == 0)
                    if (wawiArtikel != null) return variantenID = wawiArtikel.ID;
                    else return 0;
                return variantenID;
            }
            set { variantenID = value; }
        }

        public Artikel WaWiArtikel
        {
            get
            {
                // A cached article is returned first; otherwise a nonzero VariantenID triggers a
                // load whose result is cached, and with no ID both object flags are cleared before
                // null is returned.
                if (wawiArtikel != null)
                    return wawiArtikel;
                if (VariantenID != 0)
                {
                    wawiArtikel = Artikel.Load(variantenID);
                    return wawiArtikel;
                }
                isWaWiObjekt = false;
                isLagerObjekt = false;
                return null;
            }
            set { wawiArtikel = value; }
        }


        public virtual Kostenstelle KST
        {
            get
            {
                // Built from kstID at most once and kept; an assigned object replaces it without
                // checking kstID.
                if (kst != null) return kst;
                if (kstID != 0)
                {
                    kst = new Kostenstelle((User)Benutzerverwaltung.User.Current, kstID);
                    return kst;
                }
                return null;
            }
            set { kst = value; }
        }

        public Kostenstelle KTR
        {
            get
            {
                if (ktr != null) return ktr;
                if (ktrID != 0)
                {
                    ktr = new Kostenstelle((User)Benutzerverwaltung.User.Current, ktrID);
                    return ktr;
                }
                return null;
            }
            set { ktr = value; }
        }

        #endregion

        #region Artikelmethoden

        public decimal KostenBeschaffung
        {
            get { return kostenBeschaffung; }
            set { kostenBeschaffung = value; }
        }

        public decimal KostenTransport
        {
            get { return kostenTransport; }
            set { kostenTransport = value; }
        }

        public decimal KostenLager
        {
            get { return kostenLagerung; }
            set { kostenLagerung = value; }
        }

        #endregion

        #region Kostenobjektschnittstelle

        public virtual Kostenobjekt Kostenobjekt
        {
            get
            {
                return kostenobjekt;
            }
            set { kostenobjekt = value; }
        }

        /// <summary>
        /// Reading this or AbwesenheitListe in this class always throws NotImplementedException
        /// with a translated message, so a derived class must override them before callers use
        /// them.
        /// </summary>
        public virtual ZeitPlanungObjekt ZeitPlanungObjekt
        {
            get
            {
                throw new NotImplementedException(Sprachtools.Translate("Diese Methode wird nicht implementiert!"));
            }
        }

        public virtual List<AbwesenheitObj> AbwesenheitListe
        {
            get
            {
                throw new NotImplementedException(Sprachtools.Translate("Diese Methode wird nicht implementiert!"));
            }
        }

        public virtual decimal KostenTS
        {
            get { return kostenTS; }
            set { kostenTS = value; }
        }

        #endregion


        public WertEinheit MindestBestand
        {
            get
            {
                // The zero default is stored, so later reads return the same instance; assigning
                // null brings back a fresh default on the next read.
                if (mindestBestand != null) return mindestBestand;
                return mindestBestand = new WertEinheit(0, null);
            }
            set { mindestBestand = value; }
        }

        public WertEinheit MeldeBestand
        {
            get
            {
                if (meldeBestand != null) return meldeBestand;
                return meldeBestand = new WertEinheit(0, null);
            }
            set { meldeBestand = value; }
        }

        public WertEinheit MaximalBestand
        {
            get
            {
                if (maxBestand != null) return maxBestand;
                return maxBestand = new WertEinheit(0, null);
            }
            set { maxBestand = value; }
        }

        public WertEinheit AktuellerBestand
        {
            get
            {
                if (aktuellerBestand != null) return aktuellerBestand;
                return aktuellerBestand = new WertEinheit(0, null);
            }
            set { aktuellerBestand = value; }
        }

        public WertEinheit BestellBestand
        {
            get
            {
                if (bestandBestellt != null) return bestandBestellt;
                return bestandBestellt = new WertEinheit(0, null);
            }
            set { bestandBestellt = value; }
        }

        public WertEinheit VerfügtBestand
        {
            get
            {
                if (bestandVerfügt != null) return bestandVerfügt;
                return bestandVerfügt = new WertEinheit(0, null);
            }
            set { bestandVerfügt = value; }
        }



        public Einheit EinheitPPS
        {
            get
            {
                // A stored unit wins; otherwise the article's production unit is cached, and a
                // null result is looked up again on each read.
                if (einheitPPS != null) return einheitPPS;
                if (WaWiArtikel != null)
                    return einheitPPS = WaWiArtikel.BasisArtikel.PPSEinheit;
                return null;
            }
            set { einheitPPS = value; }
        }


        //ZEITPLAN
        public WertEinheit TA
        {
            get
            {
                if (rüstzeit != null) return rüstzeit;
                return rüstzeit = new WertEinheit(0, null);
            }
            set { rüstzeit = value; }
        }

        public WertEinheit Transportzeit
        {
            get
            {
                if (transportzeit != null) return transportzeit;
                return transportzeit = new WertEinheit(0, null);
            }
            set { transportzeit = value; }
        }

        public WertEinheit TS
        {
            get
            {
                if (bearbeitung != null) return bearbeitung;
                return bearbeitung = new WertEinheit(0, null);
            }
            set { bearbeitung = value; }
        }

        public WertEinheit Liegezeit
        {
            get
            {
                if (liegezeit != null) return liegezeit;
                return liegezeit = new WertEinheit(0, null);
            }
            set { liegezeit = value; }
        }

        public WertEinheit Warteschlange
        {
            get
            {
                if (warteschlage != null) return warteschlage;
                return warteschlage = new WertEinheit(0, null);
            }
            set { warteschlage = value; }
        }

        public WertEinheit NachBearbeitung
        {
            get
            {
                if (nachbearbeitung != null) return nachbearbeitung;
                return nachbearbeitung = new WertEinheit(0, null);
            }
            set { nachbearbeitung = value; }
        }

        public WertEinheit VorlaufBereitstellung
        {
            // Unlike the timing getters above, these three have no default and return null until
            // assigned.
            get { return vorlaufBereitstellung; }
            set { vorlaufBereitstellung = value; }
        }

        public WertEinheit VorlaufBestellung
        {
            get { return vorlaufBestellung; }
            set { vorlaufBestellung = value; }
        }

        public WertEinheit VorlaufEntsorgung
        {
            get { return vorlaufentsorgung; }
            set { vorlaufentsorgung = value; }
        }


        //Status
        public Status Status
        {
            get { return status; }
            set { status = value; }
        }

        public virtual RessourcenStatus StatusRessource
        {
            get { return ressourcenStatus; }
            set { ressourcenStatus = value; }
        }

        public Herstellart Herstellart
        {
            get { return herstellart; }
            set { herstellart = value; }
        }


        //Version
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        public EinheitenTabelle Einheiten
        {
            get
            {
                // Fetched from EinheitenTabelle on each read; nothing is kept on the record.
                return EinheitenTabelle.GetEinheiten();
            }
        }
        #region Layout

        /// <summary>
        /// In this class the getter returns null and assignments are ignored; records with
        /// maintenance data must override both.
        /// </summary>
        public virtual PPS.Ressourcen.Wartung Wartungsdaten
        {
            get { return null; }
            set { }
        }


        #endregion
    }
}
