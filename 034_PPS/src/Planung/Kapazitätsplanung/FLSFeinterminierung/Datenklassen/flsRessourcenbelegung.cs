/*
 * Represents one planned resource booking of a Fertigungsauftrag's Arbeitsgang, either setup
 * (Rüst) or run (Durchlauf), as a row of flsressourcenbelegung, and moves it between the database
 * and in-memory objects. A single row is loaded by ID through the constructor and Load. Lists are
 * loaded by ZuordnungStatus or by FA-ID, and ErzeugeAusFA builds unsaved items from an order's
 * Arbeitsgang positions, which Save later inserts or updates. Every loader joins the booking to
 * order, technology, variant, base article, tech position, Arbeitsgang and FA position, and turns
 * each row with a linked Beleg into one flsBelegZuordnungen whose unit price, quantity and date
 * feed the derived display properties. Each loaded item also gets its feinzuordnung list from
 * flsfeinterminiert through GetFeinplanungen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Resources;
using System.Drawing;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Interfaces;

using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Belege;
using PPS.Planung.Arbeitsgänge;
using WaWi.Artikel.Artikelstamm;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using CalteTra;
using Sprachtools = CalteTra.Sprachtools;


namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    #region Auslagerung in feinterminer Liste

    /// <summary>
    /// Of the record operations required by IDatensatz only Save writes; Delete, Reject and
    /// SetModified leave both the database and the object unchanged.
    /// </summary>
    public class flsRessourcenbelegung : IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Defaults to Erstellt; neither Load, the list loaders nor ErzeugeAusFA assign it, so it
        /// changes only through the FertigungsauftragStatus property.
        /// </summary>
        private FertigungsauftragStatus fertigungsauftragStatus = FertigungsauftragStatus.Erstellt;
        /// <summary>
        /// Cache behind the Fertigungsauftrag property; ErzeugeAusFA fills it with the order it was
        /// given, so the getter does not have to construct one from faID.
        /// </summary>
        private Fertigungsauftrag fertigungsauftrag;

        /// <summary>
        /// Both flags are set true by the two-argument constructor and by ErzeugeAusFA, and cleared
        /// together after the first successful insert in Save; the update branch leaves them as
        /// they are.
        /// </summary>
        private bool ismodified;
        private bool isnew;
        /// <summary>
        /// Primary key FlsRessbelegungID: returned by the insert in Save, used in the WHERE clause
        /// of Load and of the update, and exposed read-only as ID. Items from ErzeugeAusFA keep 0
        /// until they are saved.
        /// </summary>
        private int id;
        private int agID;
        private int faID;
        private int fapAgID;
        private int techPosID;
        /// <summary>
        /// Integer copy of the position's MengeAGSoll, set only in ErzeugeAusFA with the fraction
        /// cut off; it is not among the save parameters and the loaders leave it 0.
        /// </summary>
        private int mengeAGsoll;
        private string kommentar;
        /// <summary>
        /// Read-only from outside; the loaders fill it through WE.GetWertEinheit with the column
        /// name fpsollmenge, ErzeugeAusFA copies the position's SollMenge.
        /// </summary>
        private WertEinheit sollmenge;
        /// <summary>
        /// Minutes saved as NettoMinuten: in ErzeugeAusFA the setup time for Rüst items, and target
        /// quantity times per-piece time for Durchlauf items.
        /// </summary>
        private int nettoMinuten;
        private string artikelNummer;
        private string artikelBezeichnung;
        private string positionAGinFA;
        private string nummerAG;
        private Color bgColor;

        /// <summary>
        /// Set only by ErzeugeAusFA to the order quantity in PPS units divided by FaktorLagerZuPPS;
        /// the loaders leave it 0.
        /// </summary>
        private decimal prodMengeVKE;
        /// <summary>
        /// The empty string doubles as the marker that the lazy BelegString and KundenString
        /// getters have not built their text yet.
        /// </summary>
        private string belegString = "";
        private string kundenString = "";

        private string zeichnungsnummer;
        private DateTime faEnde;

        /// <summary>
        /// Set by ErzeugeAusFA when ergList already holds an item with the same fapAgID and
        /// bearbTyp; flagged items still stay in the returned list.
        /// </summary>
        public bool IsRedundant = false;

        private Bearbeitungstyp bearbTyp;
        private string bezAG = "";
        private LeitstandNutzereinstellungen nutzerEinstellungen;

        /// <summary>
        /// Assigned by the ID constructor before Load and again at the start of Save; items from
        /// the other constructors have no connection here until Save runs.
        /// </summary>
        protected DB_Connection dbConn;

        /// <summary>
        /// Saved as RessourcenbelegungID; unlike the other ids it is read with GetNullsafeInt, and
        /// ErzeugeAusFA leaves it 0.
        /// </summary>
        int ressourcenbelegungid;

        private string fertigungsauftragVolleNummer;

        private IList<feinzuordnung> feinplanungen;
        private IList<flsBelegZuordnungen> belegzuordnungen;
        /// <summary>
        /// Saved as eZuordnungtyp; ErzeugeAusFA sets GELADEN, and LadeEinträgeUndFAInfo selects
        /// rows by this same column.
        /// </summary>
        private ZuordnungStatus status;
        private IFertigungsauftragGetter faGetter;

        /// <summary>
        /// Saved as VariantenID and used by every loader to join varianten; ErzeugeAusFA takes it
        /// from the technology base article's DefaultVariante.
        /// </summary>
        private int variantenid;

        #region Public Getter und  Setter


        /// <summary>
        /// Wird für das Einplanen benötigt - der FA-zugehörige AG/Rüst.
        /// 0-Wert (sonst) heißt: keine AG-/Rüst-Zeile im FA-Abschnitt
        /// NEIN, keine ArbeitsGangId !
        /// </summary>
        public int FapAgID { get { return fapAgID; } set { fapAgID = value; } }
        /// <summary>
        /// Loaders fill this from the arbeitsgang reached through techposition.KomponentID; it is
        /// not saved, because Save only writes TechPosID and the link is resolved again on the next
        /// load.
        /// </summary>
        public int ArbeitsgangID { get { return agID; } set { agID = value; } }

        public Bearbeitungstyp BearbTyp { get { return bearbTyp; } set { bearbTyp = value; } }

        public string BezeichnungArbeitsgang { get { return bezAG; } set { bezAG = value; } }

        public int FaID { get { return faID; } set { faID = value; } }

        public int TechPosID { get { return techPosID; } set { techPosID = value; } }
        public string Kommentar { get { return kommentar; } set { kommentar = value; } }

        public int MengeAGsoll { get { return mengeAGsoll; } set { mengeAGsoll = value; } }
        public WertEinheit Sollmenge { get { return sollmenge; } }
        public int NettoMinuten { get { return nettoMinuten; } set { nettoMinuten = value; } }

        public string ArtikelNummer { get { return artikelNummer; } set { artikelNummer = value; } }
        public string ArtikelBezeichnung { get { return artikelBezeichnung; } set { artikelBezeichnung = value; } }

        public string PositionAGinFA { get { return positionAGinFA; } set { positionAGinFA = value; } }
        public string NummerAG { get { return nummerAG; } set { nummerAG = value; } }

        public Color BgColor { get { return bgColor; } set { bgColor = value; } }


        /// <summary>
        /// Lazily built from faID and cached in fertigungsauftrag, except for items from
        /// ErzeugeAusFA, whose cache is already filled.
        /// </summary>
        public Fertigungsauftrag Fertigungsauftrag
        {
            get
            {
                // A faID of 0 returns null without touching the cache.
                if (faID == 0)
                {
                    return null;
                }

                if (fertigungsauftrag == null)
                {
                    // A failing constructor is swallowed: the cache stays null, this access
                    // returns null, and the next access tries again.
                    try
                    {
                        fertigungsauftrag = new Fertigungsauftrag(faID);
                    }
                    catch (Exception)
                    {
                    }

                }

                return fertigungsauftrag;



            }
        }

        public FertigungsauftragStatus FertigungsauftragStatus { get { return fertigungsauftragStatus; } set { fertigungsauftragStatus = value; } }


        /// <summary>
        /// Both lists are created by the parameterless constructor, which the other constructors
        /// chain to, so they are never null after construction; the loaders replace the
        /// feinzuordnung list with the one from GetFeinplanungen.
        /// </summary>
        public IList<flsBelegZuordnungen> Belegzuordnungen
        {
            get { return belegzuordnungen; }
        }

        public IList<feinzuordnung> Feinzuordnungen
        {
            get { return feinplanungen; }
        }


        public decimal ProdMengeVKE
        {
            get { return prodMengeVKE; }
            set { prodMengeVKE = value; }
        }


        public string Zeichnungsnummer
        {
            get { return zeichnungsnummer; }
            set { zeichnungsnummer = value; }
        }


        public DateTime FaEnde { get { return faEnde; } set { faEnde = value; } }

        /// <summary>
        /// Ist der lange String für die Belege.
        /// </summary>
        public string BelegString
        {
            // Built once from the distinct BelegName values in list order, joined by single spaces
            // and trimmed, then cached; e.g. names A, B, A give "A B". With no entries the text
            // stays empty and is rebuilt on each access, and entries added after a non-empty
            // result are not reflected.
            get
            {
                if (belegString == "")
                {
                    IList<string> belege = new List<string>();

                    foreach (flsBelegZuordnungen item in belegzuordnungen)
                    {
                        if (!belege.Contains(item.BelegName))
                        {
                            belege.Add(item.BelegName);
                            belegString = belegString + item.BelegName + " ";
                        }
                    }
                    belegString = belegString.Trim();

                }

                return belegString;
            }

        }

        /// <summary>
        /// Lange Kundenstring wenn mehrere oder eigener Kunde
        /// </summary>
        public string KundenString
        {
            // Joins the distinct Kunde values with ", " and caches the result under the same
            // empty-string rule as BelegString; e.g. K1, K2, K1 give "K1, K2, ", cut to "K1, K2".
            get
            {
                if (kundenString == "")
                {

                    IList<string> kunden = new List<string>();

                    foreach (flsBelegZuordnungen item in belegzuordnungen)
                    {
                        if (!kunden.Contains(item.Kunde))
                        {
                            kunden.Add(item.Kunde);
                            kundenString = kundenString + item.Kunde + ", ";
                        }
                    }

                    // The cut needs more than two characters, so a single empty Kunde leaves ", "
                    // in place.
                    if (kundenString.Length > 2)
                        kundenString = kundenString.Substring(0, kundenString.Length - 2);

                }

                return kundenString;
            }
        }


        public flsBelegZuordnungen BelegZuoMitMinLieferTermin
        {
            get
            {
                if (belegzuordnungen.Count == 0)
                {
                    return null;
                }
                // Linear scan that keeps the first entry with the earliest LieferTermin; the
                // strict comparison means ties keep the earlier entry, and an entry whose date the
                // loaders set to DateTime.MinValue is chosen over any later date.
                flsBelegZuordnungen minZuo = belegzuordnungen[0];
                for (int i = 1; i < belegzuordnungen.Count; i++)
                {
                    if (minZuo.LieferTermin > belegzuordnungen[i].LieferTermin)
                    {
                        minZuo = belegzuordnungen[i];
                    }
                }
                return minZuo;
            }
        }


        public string FALieferterminKunde
        {
            get
            {
                //gehe durch alle zuordnungen und merke min date lieferdatum und aneb den Kunden
                flsBelegZuordnungen minZuo = BelegZuoMitMinLieferTermin;

                // No Belegzuordnungen give an empty string rather than null.
                if (minZuo != null)
                    return minZuo.Kunde;
                else
                    return "";


            }
        }
        public LeitstandNutzereinstellungen NutzerEinstellungen { get { return nutzerEinstellungen; } set { nutzerEinstellungen = value; } }

        #endregion Public Getter und  Setter

        public string FertigungsauftragVolleNummer
        {
            get { return fertigungsauftragVolleNummer; }
            set { fertigungsauftragVolleNummer = value; }
        }

        public int Ressourcenbelegungid
        {
            get { return ressourcenbelegungid; }
            set { ressourcenbelegungid = value; }
        }


        #region Konstruktoren
        /// <summary>
        /// Only allocates the two lists. The list loaders use it and then set the fields directly;
        /// since both flags stay false, a Save on such an item takes the update branch with the id
        /// it was read with.
        /// </summary>
        public flsRessourcenbelegung()
        {
            belegzuordnungen = new List<flsBelegZuordnungen>();
            feinplanungen = new List<feinzuordnung>();

        }

        /// <summary>
        /// Marks the item new and modified so that the next Save inserts it; ErzeugeAusFA uses this
        /// constructor for each generated booking.
        /// </summary>
        public flsRessourcenbelegung(LeitstandNutzereinstellungen nutzerEinstellungen, IFertigungsauftragGetter faGetter)
            : this()
        {
            this.nutzerEinstellungen = nutzerEinstellungen;
            this.faGetter = faGetter;
            isnew = true;
            ismodified = true;
        }

        /// <summary>
        /// Loads an existing booking over User.Current's connection; Load throws when no row has
        /// this ID.
        /// </summary>
        public flsRessourcenbelegung(int id)
            : this()
        {
            dbConn = User.Current.Datenbankverbindung;
            this.id = id;
            Load();
        }
        #endregion Konstruktoren










        /// <summary>
        /// Holt sich die Parameter für das Insert/Update
        /// </summary>
        private Parameter[] GetSaveParameter()
        {
            // Column names paired with the current field values. Ids that the loaders take from
            // joins, such as agID and fapAgID, and display-only fields are not written.
            // BezeichnungArbeitsgang is read through the property, which returns bezAG.
            return new Parameter[] {
                new Parameter("FaID", faID),
                new Parameter("TechPosID", techPosID),
                new Parameter("NettoMinuten", nettoMinuten),
                new Parameter("aKommentar", kommentar),
                new Parameter("RessourcenbelegungID", ressourcenbelegungid),
                new Parameter("eBearbeitungstyp", (int)bearbTyp),
                new Parameter("aBezeichnung", BezeichnungArbeitsgang),
                new Parameter("eZuordnungtyp", (int)status),
                new Parameter("VariantenID",variantenid),
            };
        }




        /// <summary>
        /// Hier sollen alle wichtigen Werte geladen werden
        /// Das ist das erste Zusammensetzen über viele SQL-Einträge
        /// von der Datenbank.
        /// Der Konstruktor ruft das auf. 
        /// </summary>
        private void Load()
        {

            // The INNER JOINs require the order, technology, variant, base article, tech position,
            // Arbeitsgang and an FA position with etyp 1, so a booking missing any of them reads
            // as not found. The Beleg tables are LEFT JOINs, which leave belegtyp null when no
            // linked position for this variant exists, and several linked positions give several
            // rows.
            string strSQL = "SELECT flsressbel.FlsRessbelegungID, " +
                "flsressbel.faid, " +
                "flsressbel.techposid, " +
                "flsressbel.nettominuten, " +
                "flsressbel.akommentar, " +
                "flsressbel.ressourcenbelegungid, " +
                "flsressbel.ebearbeitungstyp," +
                "flsressbel.abezeichnung, " +
                "fa.aAuftragNummer, " +
                "fa.eArt, " +
                "fa.dateWunschFertig, " +
                "tech.ATECHNOLOGIENUMMER AS artikelNr, " +
                "tech.abezeichnung AS ArtikelBez, " +
                "v.variantenid as varianteid, " +
                "ag.arbeitsgangid, " +
                 "flsressbel.eZuordnungtyp, " +
                "b.belegtyp, " +
                "fap.Positionid as fapAgID, " +

                "fap.fpSollmenge, " +
                "fap.fpSollmengeWE," +
                "fap.aPositionsNummer AS PosNummer, " +

                                    "v.variantenid, " +
                                    "p.bestellungartikelpositionenid, " +
                                    "p.fpGesamtpreis, " +
                                    "p.fpmenge AS fpMengeBeleg, " +
                                    "p.fpmenge AS fpMengeBeleg, " +
                                    "b.alieferantenbez, " +
                                    "b.kundennummer, " +
                                    "b.belegnummer," +
                                    "p.dateLieferfrist, " +
                                    "p.dateFaellig2, " +
                                    "p.abelegpositionsnummer, " +
                                    "ba.fpFaktorVKzuPPS, " +
                                    "ba.ppseinheitid," +
                                    "ba.fpFaktorVKzuPPS, " +
                                    "ba.ppseinheitid," +
                                    "b.fpkurs,b.ebruttonetto,s.fpsteuersatz " +

                        "FROM flsressourcenbelegung flsressbel  " +
                        "JOIN Fertigungsauftrag fa ON fa.Auftragid=flsressbel.faid " +
                        "JOIN Technologie tech ON tech.Technologieid=fa.technologieid " +
                        "JOIN varianten v on v.variantenid=flsressbel.variantenid " +
                        "JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
                        "JOIN techposition techpos on techpos.positionid=flsressbel.techposid " +
                        "JOIN arbeitsgang ag on ag.arbeitsgangid=techpos.komponentid " +
                         " JOIN fertigungsauftragsposition fap  ON fap.TechPosID  = techpos.PositionID AND fap.etyp = 1 " +
                          "LEFT JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid " +
                             "LEFT JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid " +
                             "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                                 "LEFT JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                        "WHERE flsressbel.FlsRessbelegungID=" + id.ToString();

            using (IDataReaderEx dr = dbConn.getResultReaderEx(strSQL))
            {
                // Only the first row is consumed, so Load attaches at most one Belegzuordnung even
                // when several Belege are linked.
                if (!dr.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Dieser Datensatz konnte nicht gefunden werden!"));

                }

                faID = dr.GetInt32("faid");
                techPosID = dr.GetInt32("techposid");
                nettoMinuten = dr.GetInt32("nettominuten");
                kommentar = dr.GetString("akommentar");
                ressourcenbelegungid = dr.GetNullsafeInt("ressourcenbelegungid");

                bearbTyp = (Bearbeitungstyp)dr.GetInt16("ebearbeitungstyp");
                BezeichnungArbeitsgang = dr.GetString("abezeichnung");
                // The display number is the Kürzel of the FertigungsauftragArt for eArt, a space
                // and the order number; e.g. Kürzel "K" and number 123 give "K 123".
                fertigungsauftragVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt16("eart")).Kürzel + " " + dr.GetInt32("aauftragnummer").ToString();
                agID = dr.GetInt32("arbeitsgangid");
                variantenid = dr.GetInt32("varianteid");
                fapAgID = dr.GetInt32("fapAgID");
                // The value of the connection's GetDateTime() is passed as the fallback argument
                // of GetNullsafeDateTime, while the list loaders read this column with plain
                // GetDateTime.
                faEnde = dr.GetNullsafeDateTime("dateWunschFertig", User.Current.Datenbankverbindung.GetDateTime());
                status = (ZuordnungStatus)dr.GetInt16("eZuordnungtyp");

                // nummerAG and mengeAGsoll are not read here, so they stay at their defaults for
                // items loaded by ID.
                sollmenge = WE.GetWertEinheit(dr, "fpsollmenge");

                artikelBezeichnung = dr.GetString("ArtikelBez");
                artikelNummer = dr.GetString("artikelNr");
                positionAGinFA = dr.GetString("PosNummer");


                // belegtyp comes from the last LEFT JOIN; a null value skips building the
                // Belegzuordnung.
                if (!dr.IsDBNull("belegtyp"))
                {
                    // Unit price in steps: the total is divided by the quantity when that is
                    // positive, then by fpkurs when non-zero, then by 1 + fpsteuersatz/100 when
                    // ebruttonetto is 0. E.g. 120 over 10 gives 12, kurs 1.2 gives 10, and rate 19
                    // gives 10/1.19 ≈ 8.40.
                    decimal priceWERaw = dr.GetDecimal("fpGesamtpreis");
                    if (dr.GetDecimal("fpMengeBeleg") > 0)
                    {
                        priceWERaw = priceWERaw / dr.GetDecimal("fpMengeBeleg");
                    }
                    decimal kurs = dr.GetNullsafeDecimal("fpkurs");
                    if (kurs != 0)
                    {
                        priceWERaw = priceWERaw / kurs;
                    }
                    if (!dr.IsDBNull("ebruttonetto"))
                    {
                        if (dr.GetInt16("ebruttonetto") == 0)
                        {
                            decimal faktor = 1 + .01M * dr.GetNullsafeDecimal("fpsteuersatz");
                            // faktor is 0 only for a rate of -100, the one case in which the
                            // division would fail.
                            if (faktor != 0)
                            {
                                priceWERaw = priceWERaw / faktor;
                            }
                        }
                    }

                    // The Beleg quantity is divided by fpFaktorVKzuPPS when that is positive, e.g.
                    // 10 with factor 4 gives 2.5; a factor of 0 or less keeps the raw quantity.
                    decimal prodmenge = dr.GetDecimal("fpMengeBeleg");
                    if (dr.GetDecimal("fpFaktorVKzuPPS") > 0)
                    {
                        prodmenge = prodmenge / dr.GetDecimal("fpFaktorVKzuPPS");
                    }
                    // dateLieferfrist is the default; for Lieferanten_Bestellung it is replaced by
                    // dateFaellig2, or by DateTime.MinValue when that is null, which makes the
                    // entry the earliest one in BelegZuoMitMinLieferTermin.
                    DateTime lieferfrist = dr.GetDateTime("dateLieferfrist");
                    if (dr.GetInt32("belegtyp") == (int)BelegTyp.Lieferanten_Bestellung)
                    {
                        if (dr.IsDBNull("dateFaellig2"))
                        {
                            lieferfrist = DateTime.MinValue;
                        }
                        else
                        {
                            lieferfrist = dr.GetDateTime("dateFaellig2");
                        }
                    }

                    // The first constructor argument is always 0, and the document label is the
                    // type's Kurzzeichen followed directly by the belegnummer, e.g. "B" and 42
                    // give "B42".
                    belegzuordnungen.Add(new flsBelegZuordnungen(
                               0,
                               dr.GetInt32("bestellungartikelpositionenid"),
                               dr.GetString("abelegpositionsnummer"),
                               BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp")) + dr.GetInt64("belegnummer").ToString(),
                               dr.GetString("kundennummer"),
                               dr.GetString("alieferantenbez"),
                               priceWERaw,
                               prodmenge,
                               dr.GetInt32("variantenid"),
                               lieferfrist
                               ));
                }




                // Runs a second query over User.Current's connection while this reader is still
                // open.
                feinplanungen = GetFeinplanungen(dr.GetInt32("FlsRessbelegungID"));

                //Die Farben werden nun über einen Generator gesetzt
                bgColor = LeitstandFLSfarben.GetFarbeFertigungsauftrag(faID);

            }
        }



        /// <summary>
        /// Holt sich für die Ressourcenbelegung FeinterminierungsDaten
        /// </summary>
        /// <param name="belegungid">ID der Ressourcenbelegung</param>
        /// <returns></returns>
        private static IList<feinzuordnung> GetFeinplanungen(int belegungid)
        {
            // One feinzuordnung per flsfeinterminiert row whose RessBelegungID matches, each built
            // from its FLSfeinID; without matching rows the result is an empty list, not null.
            IList<feinzuordnung> erg = new List<feinzuordnung>();

            using (IDataReaderEx drfein = User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM flsfeinterminiert WHERE RessBelegungID=" + belegungid.ToString()))
            {
                while (drfein.Read())
                {
                    erg.Add(new feinzuordnung(drfein.GetInt32("FLSfeinID")));
                }
            }


            return erg;


        }


        /// <summary>
        /// Führt das INSERT/UPDATE auf der Tabelle aus.
        /// </summary>
        public void Save()
        {
            // All writes run in one transaction on User.Current's connection, which replaces any
            // earlier dbConn. On any exception the transaction is rolled back, Delete is called
            // and the exception is rethrown unchanged.
            try
            {
                this.dbConn = User.Current.Datenbankverbindung;
                dbConn.BeginTransaction();

                Parameter[] para = GetSaveParameter();

                if (isnew)
                {
                    // The insert returns the generated key into id and clears both flags, so every
                    // later Save of this item takes the update branch.
                    id = dbConn.InsertValues_ID("flsressourcenbelegung", para);
                    isnew = false;
                    ismodified = false;
                }
                else
                {
                    // Updates by id, so items from the list loaders write back to the row they
                    // were read from.
                    dbConn.UpdateValues("flsressourcenbelegung", "FlsRessbelegungID =" + id.ToString(), para);
                }


                dbConn.Commit();

            }
            catch
            {
                dbConn.Rollback();
                Delete();
                throw;
            }


        }

        /// <summary>
        /// Löscht den Eintrag.
        /// </summary>
        public void Delete()
        {
            //Das Delete geht nur in datenbankseite. Demnach nicht möglich.
        }

        /// <summary>
        /// Macht nichts - abstrakt von IDatensatz
        /// </summary>
        public void Reject()
        {
            //Kann datenbankseitig nicht geschehen.
        }

        /// <summary>
        /// Macht nichts weil das nicht geht - abstrakt von IDatensatz
        /// </summary>
        public void SetModified()
        {

        }



        /// <summary>
        /// Gibt an, ob dieser Eintrag in der DB noch nicht gespeichert wurde.
        /// (IDatensatz) 
        /// </summary>
        public bool Modified { get { return ismodified; } }

        /// <summary>
        /// Gibt an, ob dieser Eintrag in der DB noch nicht gespeichert wurde.
        /// (IDatensatz)
        /// </summary>
        public bool IsNew { get { return isnew; } }

        /// <summary>
        /// Gibt die ID dieses Eintrags zurück.
        /// (IDatensatz)
        /// </summary>
        public int ID { get { return id; } }


        /// <summary>
        /// Erzeugt alle FeinbelegungenRessourcen zu einem FA (für Einplanung)
        /// </summary>
        /// <param name="fa">Das FA-Objekt</param>
        /// <param name="messages">Hängt die Nachrichten an, welche Positionen des FA nicht eingebucht wurden</param>
        /// <returns>Eintragungen für die GUI tabelle</returns>
        public static IList<flsRessourcenbelegung> ErzeugeAusFA(Fertigungsauftrag fa, out string messages, LeitstandNutzereinstellungen nutzerEinstellungen, IFertigungsauftragGetter faGetter)
        {
            // messages is assigned on every path, so it is defined even when an empty list is
            // returned.
            messages = "";

            if (fa == null)
            {
                messages = Sprachtools.Translate("Kein Fertigungsauftrag ausgewählt.");
                return new List<flsRessourcenbelegung>();
            }
            // Abgeschlossen and Terminiert orders each yield one message and an empty list, and no
            // position is examined.
            if (fa.Status == FertigungsauftragStatus.Abgeschlossen)
            {
                messages += Sprachtools.Translate("{0} ist bereits abgeschlossen und sollte daher nicht mehr verplant werden.", fa.VolleNummer) + "\r\n";
                return new List<flsRessourcenbelegung>();
            }
            if (fa.Status == FertigungsauftragStatus.Terminiert)
            {
                messages += Sprachtools.Translate("{0} ist bereits terminiert und sollte daher nicht wieder eingeplant werden.", fa.VolleNummer) + "\r\n";
                return new List<flsRessourcenbelegung>();
            }

            IList<flsRessourcenbelegung> ergList = new List<flsRessourcenbelegung>();

            // Article number, name and variant of every generated item come from the technology
            // base article's DefaultVariante, not from the positions.
            Artikel artikel = fa.Technologie.BasisArtikel.DefaultVariante;
            IList<flsRessourcenbelegung> erstellteBelegungen = new List<flsRessourcenbelegung>();




            // Only direct UnterPositionen of the HauptPosition with Typ Arbeitsgang are
            // considered, and only tech positions with CanEigenleistung produce bookings; other
            // positions are skipped without a message.
            foreach (FertigungsauftragPosition item in fa.HauptPosition.UnterPositionen)
            {
                if (item.Typ == FAPositionsTyp.Arbeitsgang)
                {
                    TechnologiePosition techpos = item.TechPosition;
                    Arbeitsgang ag = techpos.Arbeitsgang;

                    Color stdCol = LeitstandFLSfarben.GetFarbeFertigungsauftrag(fa.ID);

                    // Order quantity in the base article's PPS unit, divided by FaktorLagerZuPPS
                    // when that is positive; e.g. 100 with factor 4 gives 25. It is the same for
                    // every position, though recomputed on each pass.
                    decimal produxtionMenge = fa.MengeGesamt.Convert(artikel.BasisArtikel.PPSEinheit).Wert;
                    if (artikel.BasisArtikel.FaktorLagerZuPPS > 0)
                    {
                        produxtionMenge /= artikel.BasisArtikel.FaktorLagerZuPPS;
                    }

                    if (techpos.CanEigenleistung)
                    {
                        Eigenleistung komponenteAGEigenleistung = ag.Eigenleistung;

                        WertEinheit rüstzeitMIN;
                        List<flsRessourcenbelegung> ruestNew = new List<flsRessourcenbelegung>();
                        List<flsRessourcenbelegung> bearbeitungNew = new List<flsRessourcenbelegung>();

                        bool einrichter = false;
                        bool bearbeiter = false;

                        // Each resource marked BeimTerminierenBerücksichtigen overwrites both
                        // flags, so the last such resource decides; with none, both stay false and
                        // this position gets no booking.
                        foreach (EigenleistungRessourcen eiglstgRessource in komponenteAGEigenleistung.Ressourcen)
                        {
                            if (eiglstgRessource.BeimTerminierenBerücksichtigen)
                            {
                                einrichter = eiglstgRessource.Einrichter;
                                bearbeiter = eiglstgRessource.Bearbeiter;
                            }
                        }

                        #region Rüstzeit
                        // Setup time is taken from NullsafeTS of the Eigenleistung's Zeitobjekt.
                        rüstzeitMIN = new WertEinheit(komponenteAGEigenleistung.Zeitobjekt.NullsafeTS);
                        rüstzeitMIN.ConvertTo(EinheitenTabelle.GetEinheitByID(12));//in Minuten

                        string SQL;

                        // A setup booking needs an Einrichter flag and a positive time. Otherwise
                        // a missing-time message is added when einrichter is set or the time is
                        // exactly 0, so a position without Einrichter but with a positive time
                        // adds nothing.
                        if (einrichter && rüstzeitMIN.Wert > 0)
                        {
                            flsRessourcenbelegung feinItem = new flsRessourcenbelegung(nutzerEinstellungen, faGetter);

                            // The fields are set directly on the new item; faEnde keeps its
                            // default when WunschFertig is null.
                            feinItem.isnew = true;
                            feinItem.ismodified = true;
                            feinItem.status = ZuordnungStatus.GELADEN;
                            feinItem.agID = ag.ID;
                            feinItem.artikelNummer = artikel.Artikelnummer;
                            feinItem.artikelBezeichnung = artikel.Bezeichnung;
                            feinItem.variantenid = artikel.VariantenID;
                            feinItem.fertigungsauftragVolleNummer = fa.VolleNummer;
                            feinItem.bearbTyp = Bearbeitungstyp.Rüst;
                            feinItem.bezAG = ag.Bezeichnung;
                            feinItem.nummerAG = ag.Nummer;
                            feinItem.faID = fa.ID;
                            feinItem.fapAgID = item.ID;
                            feinItem.techPosID = item.TechPosID;
                            feinItem.kommentar = "";
                            feinItem.mengeAGsoll = (int)item.MengeAGSoll;
                            feinItem.sollmenge = item.SollMenge;
                            // The cast cuts off fractional minutes, e.g. 12.7 becomes 12.
                            feinItem.nettoMinuten = (int)rüstzeitMIN.Wert;
                            feinItem.positionAGinFA = item.PositionsNummer;
                            feinItem.prodMengeVKE = produxtionMenge;
                            if (fa.WunschFertig != null)
                            {
                                feinItem.faEnde = fa.WunschFertig.Date;
                            }


                            feinItem.zeichnungsnummer = fa.ZeichnungsNummer;
                            feinItem.bgColor = stdCol;

                            feinItem.fertigungsauftrag = fa;

                            SQL = " WHERE rh.Ressourcenheaderid IN (";
                            foreach (EigenleistungRessourcen eiglstgRessource in komponenteAGEigenleistung.Ressourcen)
                            {
                                SQL += eiglstgRessource.Ressource.RessourcenHeaderID + ",";
                            }
                            SQL = SQL.Substring(0, SQL.Length - 1) + ")";

                            ruestNew.Add(feinItem);
                        }
                        else if (einrichter || rüstzeitMIN.Wert == 0)
                        {
                            messages += Sprachtools.Translate("Position {0} ist keine Rüstzeit hinterlegt.", item.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
                        }
                        #endregion

                        #region Bearbeitung
                        // The same variable is reused for the per-piece machine time from
                        // NullsafeTPMasch.
                        rüstzeitMIN = new WertEinheit(komponenteAGEigenleistung.Zeitobjekt.NullsafeTPMasch);
                        rüstzeitMIN.ConvertTo(EinheitenTabelle.GetEinheitByID(12)); //in Minuten

                        // Same rule as for setup, using the Bearbeiter flag and the machine time;
                        // the else branch adds the matching message under the same conditions.
                        if (bearbeiter && rüstzeitMIN.Wert > 0)
                        {
                            flsRessourcenbelegung feinItem = new flsRessourcenbelegung(nutzerEinstellungen, faGetter);

                            feinItem.isnew = true;
                            feinItem.ismodified = true;
                            feinItem.status = ZuordnungStatus.GELADEN;
                            feinItem.agID = ag.ID;
                            feinItem.artikelNummer = artikel.Artikelnummer;
                            feinItem.artikelBezeichnung = artikel.Bezeichnung;
                            feinItem.variantenid = artikel.VariantenID;
                            feinItem.fertigungsauftragVolleNummer = fa.VolleNummer;
                            feinItem.bearbTyp = Bearbeitungstyp.Durchlauf;
                            feinItem.bezAG = ag.Bezeichnung;
                            feinItem.faID = fa.ID;
                            feinItem.fapAgID = item.ID;
                            feinItem.techPosID = item.TechPosID;
                            feinItem.kommentar = "";
                            feinItem.mengeAGsoll = (int)item.MengeAGSoll;
                            feinItem.sollmenge = item.SollMenge;
                            // Total run time is the position's target quantity times the per-piece
                            // minutes, truncated; e.g. 50 × 1.5 gives 75 and 3 × 0.7 gives 2.1,
                            // stored as 2.
                            feinItem.nettoMinuten = (int)(item.MengeAGSoll * rüstzeitMIN.Wert);
                            feinItem.nummerAG = ag.Nummer;
                            feinItem.positionAGinFA = item.PositionsNummer;
                            feinItem.prodMengeVKE = produxtionMenge;
                            if (fa.WunschFertig != null)
                            {
                                feinItem.faEnde = fa.WunschFertig.Date;
                            }


                            feinItem.zeichnungsnummer = fa.ZeichnungsNummer;
                            feinItem.bgColor = stdCol;

                            feinItem.fertigungsauftrag = fa;

                            SQL = " WHERE rh.Ressourcenheaderid IN (";
                            foreach (EigenleistungRessourcen eiglstgRessource in komponenteAGEigenleistung.Ressourcen)
                            {
                                SQL += eiglstgRessource.Ressource.RessourcenHeaderID + ",";
                            }
                            SQL = SQL.Substring(0, SQL.Length - 1) + ")";

                            bearbeitungNew.Add(feinItem);
                        }
                        else if (bearbeiter || rüstzeitMIN.Wert == 0)
                        {
                            messages += Sprachtools.Translate("Position {0} ist keine Bearbeitungszeit hinterlegt.", item.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
                        }
                        #endregion

                        // For each position the setup items are appended before the run items, so
                        // the result follows position order with Rüst ahead of Durchlauf. A match
                        // in ergList by fapAgID and bearbTyp flags the item and adds one message,
                        // yet the item is still appended.
                        foreach (flsRessourcenbelegung feinItemNeu in ruestNew)
                        {
                            foreach (flsRessourcenbelegung feinItemRedundant in ergList)
                            {
                                if (feinItemRedundant.fapAgID == feinItemNeu.fapAgID &&
                                  feinItemRedundant.bearbTyp == feinItemNeu.bearbTyp)
                                {
                                    feinItemNeu.IsRedundant = true;
                                    messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Rüstzeit hinterlegt.", item.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
                                    break;
                                }
                            }
                            erstellteBelegungen.Add(feinItemNeu);
                        }

                        foreach (flsRessourcenbelegung feinItem in bearbeitungNew)
                        {
                            foreach (flsRessourcenbelegung feinItemRedundant in ergList)
                            {
                                if (feinItemRedundant.fapAgID == feinItem.fapAgID &&
                                   feinItemRedundant.bearbTyp == feinItem.bearbTyp)
                                {
                                    feinItem.IsRedundant = true;
                                    messages += Sprachtools.Translate("Position {0} sind bereits Zuordnungen für Bearbeitungszeit hinterlegt.", item.PositionsNummer + " - \"" + ag.Bezeichnung + "\"") + "\r\n";
                                    break;
                                }
                            }
                            erstellteBelegungen.Add(feinItem);
                        }
                    }
                }
            }
            // Nothing is saved here; the caller receives unsaved items, which the first Save
            // inserts.
            return erstellteBelegungen;
        }

        internal static IList<flsRessourcenbelegung> LadeEinträgeUndFAInfo(ZuordnungStatus zuordnungStatus)
        {
            IList<flsRessourcenbelegung> erg = new List<flsRessourcenbelegung>();

            try
            {
                string strSQL = "SELECT flsressbel.FlsRessbelegungID, " +
                    "flsressbel.faid, " +
                    "flsressbel.techposid, " +
                    "flsressbel.nettominuten, " +
                    "flsressbel.akommentar, " +
                    "flsressbel.ressourcenbelegungid, " +
                    "flsressbel.ebearbeitungstyp,flsressbel.abezeichnung, " +
                    "flsressbel.eZuordnungtyp, " +
                    "fa.aAuftragNummer, " +
                    "fa.eArt, " +
                    "fa.dateWunschFertig, " +
                    "tech.ATECHNOLOGIENUMMER," +
                    "tech.abezeichnung AS TechBez, " +
                    "v.variantenid as varid," +
                    "ag.arbeitsgangid, " +
                     "ag.aarbeitsgangnummer," +
                "fap.PositionID as fapAgID," +
                                        "b.alieferantenbez," +
                                        "b.kundennummer, " +
                                        "b.belegnummer," +
                                        "b.belegtyp, " +
                                        "b.fpkurs," +
                                        "b.ebruttonetto, " +
                                        "s.fpsteuersatz, " +
                                        "p.bestellungartikelpositionenid,p.fpGesamtpreis, p.fpmenge AS fpMengeBeleg, p.dateLieferfrist, p.dateFaellig2, p.abelegpositionsnummer, " +
                                        "ba.fpFaktorVKzuPPS, " +
                                        "ba.ppseinheitid," +
                "fap.aPositionsnummer, " +
                "fap.fapgeloeschtid, " +
                "fap.fpSollmenge," +
                "fap.fpSollmengeWE," +
                "fa.fpSollmenge AS fasoll, " +
                "fa.fpSollmengeWE AS fasollWE, " +
                "fa.fpZusatzmenge AS fazusatz, " +
                "fa.fpZusatzmengeWE AS fazusatzWE, " +
                "fa.azeichnungsnummer " +

                    "FROM flsressourcenbelegung flsressbel  " +
                    "JOIN Fertigungsauftrag fa ON fa.Auftragid=flsressbel.faid " +
                    "JOIN Technologie tech ON tech.Technologieid=fa.technologieid " +
                    "JOIN varianten v on v.variantenid=flsressbel.variantenid " +
                    "JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
                    "JOIN techposition techpos on techpos.positionid=flsressbel.techposid " +
                    "JOIN arbeitsgang ag on ag.arbeitsgangid=techpos.KomponentID " +
                     " JOIN fertigungsauftragsposition fap  ON fap.TechPosID  = techpos.PositionID AND fap.etyp = 1 " +

                                     "LEFT JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid " +
                             "LEFT JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid " +
                             "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                                 "LEFT JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                    "WHERE eZuordnungtyp=@eZuordnungtyp";

                using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL, new Parameter("eZuordnungtyp", (int)zuordnungStatus)))
                {
                    while (dr.Read())
                    {
                        // Fields are set directly rather than through Load, so the item is neither
                        // new nor modified and has no dbConn until Save.
                        flsRessourcenbelegung feinItem = new flsRessourcenbelegung();
                        feinItem.id = dr.GetInt32("FlsRessbelegungID");
                        feinItem.FaID = dr.GetInt32("faid");
                        feinItem.techPosID = dr.GetInt32("techposid");
                        // nummerAG is read here from aarbeitsgangnummer, which Load does not
                        // select.
                        feinItem.nummerAG = dr.GetString("aarbeitsgangnummer");
                        feinItem.nettoMinuten = dr.GetInt32("nettominuten");
                        feinItem.kommentar = dr.GetString("akommentar");
                        feinItem.ressourcenbelegungid = dr.GetNullsafeInt("ressourcenbelegungid");
                        feinItem.bearbTyp = (Bearbeitungstyp)dr.GetInt16("ebearbeitungstyp");
                        feinItem.BezeichnungArbeitsgang = dr.GetString("abezeichnung");
                        feinItem.fertigungsauftragVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt16("eart")).Kürzel + " " + dr.GetInt32("aauftragnummer").ToString();
                        feinItem.agID = dr.GetInt32("arbeitsgangid");
                        feinItem.fapAgID = dr.GetInt32("fapAgID");
                        feinItem.variantenid = dr.GetInt32("varid");
                        // Read with GetDateTime, without the fallback that Load passes.
                        feinItem.faEnde = dr.GetDateTime("dateWunschFertig");
                        feinItem.status = (ZuordnungStatus)dr.GetInt16("eZuordnungtyp");
                        // The position number is read as Int16 and turned into text, while Load
                        // reads the same column as a string.
                        feinItem.positionAGinFA = dr.GetInt16("aPositionsnummer").ToString();
                        feinItem.sollmenge = WE.GetWertEinheit(dr, "fpsollmenge");
                        // Article number and name come from the technology columns, as in Load,
                        // but under other aliases.
                        feinItem.artikelNummer = dr.GetString("aTechnologienummer");
                        feinItem.artikelBezeichnung = dr.GetString("TechBez");

                        if (!dr.IsDBNull("belegtyp"))
                        {
                            decimal priceWERaw = dr.GetDecimal("fpGesamtpreis");
                            if (dr.GetDecimal("fpMengeBeleg") > 0)
                            {
                                priceWERaw = priceWERaw / dr.GetDecimal("fpMengeBeleg");
                            }
                            decimal kurs = dr.GetNullsafeDecimal("fpkurs");
                            if (kurs != 0)
                            {
                                priceWERaw = priceWERaw / kurs;
                            }
                            if (!dr.IsDBNull("ebruttonetto"))
                            {
                                if (dr.GetInt16("ebruttonetto") == 0)
                                {
                                    decimal faktor = 1 + .01M * dr.GetNullsafeDecimal("fpsteuersatz");
                                    if (faktor != 0)
                                    {
                                        priceWERaw = priceWERaw / faktor;
                                    }
                                }
                            }

                            decimal prodmenge = dr.GetDecimal("fpMengeBeleg");
                            if (dr.GetDecimal("fpFaktorVKzuPPS") > 0)
                            {
                                prodmenge = prodmenge / dr.GetDecimal("fpFaktorVKzuPPS");
                            }
                            DateTime lieferfrist = dr.GetDateTime("dateLieferfrist");
                            if (dr.GetInt32("belegtyp") == (int)BelegTyp.Lieferanten_Bestellung)
                            {
                                if (dr.IsDBNull("dateFaellig2"))
                                {
                                    lieferfrist = DateTime.MinValue;
                                }
                                else
                                {
                                    lieferfrist = dr.GetDateTime("dateFaellig2");
                                }
                            }



                            feinItem.belegzuordnungen.Add(new flsBelegZuordnungen(
                                       0,
                                       dr.GetInt32("bestellungartikelpositionenid"),
                                       dr.GetString("abelegpositionsnummer"),
                                       BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp")) + dr.GetInt64("belegnummer").ToString(),
                                       dr.GetString("kundennummer"),
                                       dr.GetString("alieferantenbez"),
                                       priceWERaw,
                                       prodmenge,
                                       dr.GetInt32("varid"),
                                       lieferfrist
                                       ));
                        }

                        // The color depends only on faID, so all bookings of one order share it.
                        feinItem.bgColor = LeitstandFLSfarben.GetFarbeFertigungsauftrag(feinItem.faID);

                        feinItem.feinplanungen = GetFeinplanungen(dr.GetInt32("FlsRessbelegungID"));

                        erg.Add(feinItem);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }



            return erg;
        }

        /// <summary>
        /// A faid of 0 returns an empty list without a query. Unlike LadeEinträgeUndFAInfo there is
        /// no try block, so database and conversion errors reach the caller.
        /// </summary>
        public static IList<flsRessourcenbelegung> LadeEinträgeAnhandFaID(int faid)
        {
            if (faid == 0)
            {
                return new List<flsRessourcenbelegung>();
            }

            IList<flsRessourcenbelegung> erg = new List<flsRessourcenbelegung>();

            // varianten and basisartikel are LEFT JOINs here, so bookings without a matching
            // variant still produce rows; hence varianteid is read with GetNullsafeInt below.
            string strSQL = "SELECT flsressbel.FlsRessbelegungID, " +
                "flsressbel.faid, " +
                "flsressbel.techposid, " +
                "flsressbel.nettominuten, " +
                "flsressbel.akommentar, " +
                "flsressbel.ressourcenbelegungid, " +
                "flsressbel.ebearbeitungstyp," +
                 "flsressbel.abezeichnung, " +
                 "flsressbel.eZuordnungtyp, " +
                "fa.aAuftragNummer, " +
                "fa.eArt, " +
                "fa.dateWunschFertig, " +
                "tech.ATECHNOLOGIENUMMER, " +
                "tech.abezeichnung AS TechBez, " +
                "v.variantenid as varianteid, " +
                "ag.arbeitsgangid, " +
                 "ag.aarbeitsgangnummer," +
                "fap.PositionID as fapAgID," +

                                        "b.alieferantenbez," +
                                        "b.kundennummer, " +
                                        "b.belegnummer, " +
                                        "b.belegtyp, " +
                                        "b.fpkurs, " +
                                        "b.ebruttonetto, " +
                                        "s.fpsteuersatz, " +
                                        "p.bestellungartikelpositionenid, " +
                                        "p.fpGesamtpreis, " +
                                        "p.fpmenge AS fpMengeBeleg, " +
                                        "p.dateLieferfrist, " +
                                        "p.dateFaellig2, " +
                                        "p.abelegpositionsnummer, " +
                                        "ba.fpFaktorVKzuPPS, " +
                                        "ba.ppseinheitid," +

                "fap.aPositionsnummer, " +
                "fap.fapgeloeschtid, " +
                "fap.fpSollmenge," +
                "fap.fpSollmengeWE," +
                "fa.fpSollmenge AS fasoll, " +
                "fa.fpSollmengeWE AS fasollWE, " +
                "fa.fpZusatzmenge AS fazusatz, " +
                "fa.fpZusatzmengeWE AS fazusatzWE, " +
                "fa.azeichnungsnummer " +

                    "FROM flsressourcenbelegung flsressbel  " +
                    "JOIN Fertigungsauftrag fa ON fa.Auftragid=flsressbel.faid " +
                    "JOIN Technologie tech ON tech.Technologieid=fa.technologieid " +
                    "LEFT JOIN varianten v on v.variantenid=flsressbel.variantenid " +
                    "LEFT JOIN basisartikel ba on v.basisartikelid=ba.basisartikelid " +
                    "JOIN techposition techpos on techpos.positionid=flsressbel.techposid " +
                    "JOIN arbeitsgang ag on ag.arbeitsgangid=techpos.KomponentID " +
                     " JOIN fertigungsauftragsposition fap  ON fap.TechPosID  = techpos.PositionID AND fap.etyp = 1 " +


                                     "LEFT JOIN feauftragbelegzuordnung fz ON fz.feauftragid=fa.auftragid " +
                             "LEFT JOIN bestellungartikelpositionen p ON fz.bestellungartikelpositionenid=p.bestellungartikelpositionenid AND p.artikelid=v.variantenid " +
                             "LEFT JOIN steuerschluessel s ON s.steuerschluesselid=p.steuerschluesselid " +
                                 "LEFT JOIN einkaufbeleg b ON p.bestellungid=b.belegid " +
                    "WHERE fa.Auftragid=" + faid.ToString();

            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(strSQL))
            {
                while (dr.Read())
                {
                    flsRessourcenbelegung feinItem = new flsRessourcenbelegung();
                    feinItem.id = dr.GetInt32("FlsRessbelegungID");
                    feinItem.FaID = dr.GetInt32("faid");
                    feinItem.techPosID = dr.GetInt32("techposid");
                    feinItem.nummerAG = dr.GetString("aarbeitsgangnummer");
                    feinItem.nettoMinuten = dr.GetInt32("nettominuten");
                    feinItem.kommentar = dr.GetString("akommentar");
                    feinItem.ressourcenbelegungid = dr.GetNullsafeInt("ressourcenbelegungid");
                    feinItem.bearbTyp = (Bearbeitungstyp)dr.GetInt16("ebearbeitungstyp");
                    feinItem.BezeichnungArbeitsgang = dr.GetString("abezeichnung");
                    feinItem.fertigungsauftragVolleNummer = FertigungsauftragArt.GetByID(dr.GetInt16("eart")).Kürzel + " " + dr.GetInt32("aauftragnummer").ToString();
                    feinItem.agID = dr.GetInt32("arbeitsgangid");
                    feinItem.fapAgID = dr.GetInt32("fapAgID");
                    feinItem.variantenid = dr.GetNullsafeInt("varianteid");
                    feinItem.faEnde = dr.GetDateTime("dateWunschFertig");
                    feinItem.status = (ZuordnungStatus)dr.GetInt16("eZuordnungtyp");
                    feinItem.positionAGinFA = dr.GetInt16("aPositionsnummer").ToString();
                    feinItem.sollmenge = WE.GetWertEinheit(dr, "fpsollmenge");
                    feinItem.artikelNummer = dr.GetString("aTechnologienummer");
                    feinItem.artikelBezeichnung = dr.GetString("TechBez");



                    // For each row with a linked document, the price, quantity and date are
                    // computed and a flsBelegZuordnungen is added.
                    if (!dr.IsDBNull("belegtyp"))
                    {
                        // Same unit-price steps as in Load; e.g. 200 over 4 gives 50, kurs 0
                        // leaves 50, and an ebruttonetto other than 0 skips the tax step.
                        decimal priceWERaw = dr.GetDecimal("fpGesamtpreis");
                        if (dr.GetDecimal("fpMengeBeleg") > 0)
                        {
                            priceWERaw = priceWERaw / dr.GetDecimal("fpMengeBeleg");
                        }
                        decimal kurs = dr.GetNullsafeDecimal("fpkurs");
                        if (kurs != 0)
                        {
                            priceWERaw = priceWERaw / kurs;
                        }
                        if (!dr.IsDBNull("ebruttonetto"))
                        {
                            if (dr.GetInt16("ebruttonetto") == 0)
                            {
                                decimal faktor = 1 + .01M * dr.GetNullsafeDecimal("fpsteuersatz");
                                if (faktor != 0)
                                {
                                    priceWERaw = priceWERaw / faktor;
                                }
                            }
                        }

                        decimal prodmenge = dr.GetDecimal("fpMengeBeleg");
                        if (dr.GetDecimal("fpFaktorVKzuPPS") > 0)
                        {
                            prodmenge = prodmenge / dr.GetDecimal("fpFaktorVKzuPPS");
                        }
                        // The delivery date follows the same rule as in Load, including
                        // DateTime.MinValue for a Lieferanten_Bestellung without dateFaellig2.
                        DateTime lieferfrist = dr.GetDateTime("dateLieferfrist");
                        if (dr.GetInt32("belegtyp") == (int)BelegTyp.Lieferanten_Bestellung)
                        {
                            if (dr.IsDBNull("dateFaellig2"))
                            {
                                lieferfrist = DateTime.MinValue;
                            }
                            else
                            {
                                lieferfrist = dr.GetDateTime("dateFaellig2");
                            }
                        }

                        // varianteid can be read with GetInt32 here: the
                        // bestellungartikelpositionen join requires p.artikelid = v.variantenid,
                        // so a row with a linked Beleg always has a variant.
                        feinItem.belegzuordnungen.Add(new flsBelegZuordnungen(
                                   0,
                                   dr.GetInt32("bestellungartikelpositionenid"),
                                   dr.GetString("abelegpositionsnummer"),
                                   BelegeToolkit.BelegTypKurzzeichen((BelegTyp)dr.GetInt32("belegtyp")) + dr.GetInt64("belegnummer").ToString(),
                                   dr.GetString("kundennummer"),
                                   dr.GetString("alieferantenbez"),
                                   priceWERaw,
                                   prodmenge,
                                   dr.GetInt32("varianteid"),
                                   lieferfrist
                                   ));
                    }

                    // Each row queries flsfeinterminiert while the outer reader stays open, so
                    // rows repeated by several Beleg links query it again.
                    feinItem.feinplanungen = GetFeinplanungen(dr.GetInt32("FlsRessbelegungID"));

                    erg.Add(feinItem);
                }
            }
            // Unlike the other list loader, this one leaves bgColor at its default for every item.
            return erg;
        }

        #endregion Auslagerung in feinterminer Liste
    }
}
