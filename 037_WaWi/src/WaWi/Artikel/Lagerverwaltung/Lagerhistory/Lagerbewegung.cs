/*
 * Builds the SQL text that lists stock movements, and writes new movement rows. A Lagerbewegung
 * instance serves as a filter object: callers set its public fields, then call
 * GenerateBewegungQuery. That method joins each movement with its variant, base article, sales
 * unit, purchase document, partner and storage location, and appends one WHERE condition per
 * filter that is set. The static LagerBewegungBuchen overloads insert one lagerbewegung row inside
 * a transaction on the connection passed in, and the movement's area picks the reference column.
 * The query uses the connection captured at construction, while the booking methods use only the
 * one they are given.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Artikel.Lagerverwaltung.Lagerhistory
{
    /// <summary>
    /// Filter holder for the movement list: a field left at its default adds no condition to the
    /// query.
    /// </summary>
    public class Lagerbewegung
    {
        /// <summary>
        /// Taken from the current user when the object is created; if it is null,
        /// GenerateBewegungQuery yields an empty string.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbConn;

        /// <summary>
        /// Anzeigen der Bewegungen eines Bereichs: Lagerinventur, WSBuchung, Lieferung oder Rechnung
        /// </summary>
        public Bewegungsbereich Bereich;

        /// <summary>
        /// Both bounds are ignored while NurAktMon is true, and a null bound leaves that side of
        /// the range open.
        /// </summary>
        public ZephirDate DateBis;
        public ZephirDate DateVon;

        /// <summary>
        /// Article, customer and supplier act as filters only when not null; customer and supplier
        /// both add a condition on the same column, the purchase document's partner ID.
        /// </summary>
        public WaWi.Artikel.Artikelstamm.Artikel Artikel;
        public WaWi.Geschäftspartner.Kunden Kunde;
        public WaWi.Geschäftspartner.Lieferant Lieferant;

        /// <summary>
        /// nur Bewegungen im aktuellen Monat
        /// </summary>
        public bool NurAktMon = false;

        /// <summary>
        /// nur Einlagerungen
        /// </summary>
        public bool NurEinlagerung = false;

        /// <summary>
        /// nur Auslagerungen
        /// </summary>
        public bool NurAuslagerung = false;

        public decimal Menge;
        /// <summary>
        /// For each of the three location IDs, zero means no filter.
        /// </summary>
        public int LagerBereichID;
        public int LagerOrtID;
        public int LagerPlatzID;
        /// <summary>
        /// Seriennr, Chargennr oder Zeichnungsnr
        /// </summary>
        public string Objektnr;

        public Lagerbewegung()
        {
            // User.Current is read once here, so a later change of the user's connection is not
            // seen by this instance.
            this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
        }

        /// <summary>
        /// Returns the complete SELECT, FROM and WHERE text with no ordering; the conditions are
        /// joined with AND in the order the filters are checked below.
        /// </summary>
        public string GenerateBewegungQuery()
        {
            if (dbConn != null)
            {
                // fpSaldo is the stock after the movement: an inbound row (bBewegungTyp greater
                // than 0) adds fpMenge to fpMengeBefore, and an outbound row subtracts it, so 10
                // before and a quantity of 3 give 13 or 7. aVkEinheit uses MySQL ELT to pick the
                // unit symbol, name or plural name for the base article's unit mode 1, 2 or 3, and
                // falls back to the symbol when the mode is outside that range.
                string SelectOutput = "SELECT bew.dateBewegDatum,bew.bBewegungTyp,bew.aBelegTyp,bew.aBelegNr,"
                    + Lager.GetLagerBezQuery("lao", "lb", "lp", "LagerBezeichnung")
                    + ",bew.aArtikelNummer,v.aBez,bew.fpMenge,IF(bew.bBewegungTyp>0,bew.fpMenge+bew.fpMengeBefore,bew.fpMengeBefore-bew.fpMenge) AS fpSaldo"
                    + ",bew.fpMengeBefore"
                    + ",IFNULL(ELT(ba.eVkEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aVkEinheit"
                    + ",bew.aSeriennummer,bew.aChargenNummer,bew.aZeichnungsNummer,bew.aVersion,bew.aGebindenummer,bew.aReststuecknummer"
                    + ",bew.eBewegungsbereich,bew.aUserName,ekb.Belegnummer2,bew.aText,gp.aFirm1,gp.Nummer"
                    + ", bew.InventurID,bew.FEAuftragID,bew.VariantenID,bew.BelegID,bew.LagerbewegungID"
                    + ",lao.LagerortID,lb.LagerBereichID,lp.LagerplatzID";

                // The inner joins drop movements whose variant, base article or sales unit row is
                // missing; document, partner and location are left joins, so movements without
                // them still appear with NULLs.
                string SelectTable = " FROM lagerbewegung bew"
                    + " JOIN varianten v ON bew.VariantenID=v.VariantenID "
                    + " JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID"
                    + " JOIN ppseinheit eh ON eh.EinheitID=ba.VkEinheitID"
                    + " LEFT JOIN einkaufbeleg ekb ON bew.BelegID=ekb.BelegID"
                    + " LEFT JOIN kunden gp ON gp.KundenID = ekb.geschaeftspartnerID"
                    + " LEFT JOIN lagerplatz lp ON bew.LagerplatzID=lp.LagerplatzID"
                    + " LEFT JOIN lagerbereich lb ON lp.LagerBereichID=lb.LagerBereichID"
                    + " LEFT JOIN lagerort lao ON lb.LagerortID=lao.LagerortID";

                // Starts with an always-true condition so every later filter can simply append an
                // AND clause.
                string Where = " WHERE 1=1";

                if (this.NurAktMon)
                {
                    // The month comes from dbConn.GetDate: on the 17th of a month the range runs
                    // from the 1st up to, but excluding, the 1st of the next month, and AddMonths
                    // carries December into January of the following year.
                    DateTime DateTimeNow = dbConn.GetDate();
                    DateTime DateFrom = new DateTime(DateTimeNow.Year, DateTimeNow.Month, 1);
                    DateTime DateTo = DateFrom.AddMonths(1);
                    Where += " AND dateBewegDatum >= " + DbTools.DateToDBValue(DateFrom);
                    Where += " AND dateBewegDatum < " + DbTools.DateToDBValue(DateTo);
                }
                else
                {
                    if (DateBis != null)
                    {
                        // DateBis is inclusive: the bound is the start of the following day, so
                        // movements timestamped later on that day fall inside.
                        Where += " AND dateBewegDatum < " + DbTools.DateToDBValue(DateBis.Date.Date.AddDays(1));
                    }
                    // The lower bound is inclusive, unlike the exclusive day-after bound used for
                    // DateBis.
                    if (DateVon != null)
                    {
                        Where += " AND dateBewegDatum >= " + DbTools.DateToDBValue(DateVon.Date);
                    }
                }

                // These conditions test the left-joined location aliases, so once any location ID
                // is set, movements without a storage place drop out.
                if (this.LagerOrtID != 0)
                {
                    Where += " AND lao.LagerOrtID=" + this.LagerOrtID;
                }

                if (this.LagerBereichID != 0)
                {
                    Where += " AND lb.LagerBereichID=" + this.LagerBereichID;
                }

                if (this.LagerPlatzID != 0)
                {
                    Where += " AND lp.LagerPlatzID=" + this.LagerPlatzID;
                }


                // Compared against eBewegungsBereich, the same value LagerBewegungBuchen stores
                // from Bewegungsbereich.ID when booking.
                if (this.Bereich != null)
                {
                    Where += " AND bew.eBewegungsBereich=" + Bereich.ID;
                }

                if (this.Artikel != null)
                {
                    Where += " AND bew.VariantenID=" + this.Artikel.ID;
                }

                // bBewegungTyp 1 is inbound and 0 outbound, matching the Einlagern flag stored on
                // booking; if both flags are true, only inbound movements are kept because that
                // check comes first.
                if (this.NurEinlagerung)
                {
                    Where += " AND bew.bBewegungTyp=1";
                }
                else if (this.NurAuslagerung)
                {
                    Where += " AND bew.bBewegungTyp=0";
                }

                // One value is matched against serial, batch and drawing number at once, so a row
                // matches when any of the three equals it exactly.
                if (!string.IsNullOrEmpty(this.Objektnr))
                {
                    // Backslashes and single quotes are doubled so the value stays inside the
                    // quoted SQL literal, for example O'Neil becomes O''Neil.
                    string ObjektnrSql = this.Objektnr.Replace("\\", "\\\\").Replace("'", "''");
                    Where += " AND (bew.aSeriennummer='" + ObjektnrSql +  "'" +
                        " OR bew.aChargenNummer='" + ObjektnrSql + "'" +
                        " OR bew.aZeichnungsNummer='" + ObjektnrSql + "')";
                }

                // Partner filters test the left-joined purchase document, so movements without a
                // document are excluded once either filter is set.
                if (this.Kunde != null)
                {
                    Where += " AND ekb.geschaeftspartnerID =" + this.Kunde.ID;
                }

                if (this.Lieferant != null)
                {
                    Where += " AND ekb.geschaeftspartnerID =" + this.Lieferant.ID;
                }

                return SelectOutput + SelectTable + Where;
            }

            // Without a connection an empty string is returned instead of a query, so callers must
            // check for it before running the result.
            return "";
        }

        /// <summary>
        /// eine neue Lagerbewegung anlegen
        /// </summary>
        /// <param name="DBConn"></param>
        /// <param name="Menge"></param>
        /// <param name="MengeVorher"></param>
        /// <param name="Lagerplatz"></param>
        /// <param name="Bewegungsobjekt"></param>
        /// <param name="Artikel"></param>
        /// <param name="SerienNr"></param>
        /// <param name="ChargenNr"></param>
        /// <param name="ZeichnungsNr"></param>
        /// <param name="Version"></param>
        /// <param name="GebindeNr"></param>
        public static void LagerBewegungBuchen(DatabaseLibrary.DB_Connection DBConn, decimal Menge, decimal MengeVorher, LagerPlatz Lagerplatz, Bewegungsobjekt Bewegungsobjekt, WaWi.Artikel.Artikelstamm.Artikel Artikel, string SerienNr, string ChargenNr, string ZeichnungsNr, string Version, string GebindeNr, bool Einlagern)
        {
            // Unpacks the place and article into name, ID, article number and variant ID; both
            // objects are dereferenced, so neither may be null.
            LagerBewegungBuchen(DBConn, Menge, MengeVorher, Lagerplatz.Bezeichnung, Lagerplatz.ID, Bewegungsobjekt, Artikel.Artikelnummer, Artikel.VariantenID,
                    SerienNr, ChargenNr, ZeichnungsNr, Version, GebindeNr, Einlagern);
        }

        /// <summary>
        /// eine neue Lagerbewegung anlegen
        /// </summary>
        /// <param name="DBConn"></param>
        /// <param name="Menge"></param>
        /// <param name="MengeVorher"></param>
        /// <param name="LagerBezeichnung"></param>
        /// <param name="LagerplatzID"></param>
        /// <param name="Bewegungsobjekt"></param>
        /// <param name="Artikelnummer"></param>
        /// <param name="VariantenID"></param>
        /// <param name="SerienNr"></param>
        /// <param name="ChargenNr"></param>
        /// <param name="ZeichnungsNr"></param>
        /// <param name="Version"></param>
        /// <param name="GebindeNr"></param>
        public static void LagerBewegungBuchen(DatabaseLibrary.DB_Connection DBConn, decimal Menge, decimal MengeVorher, string LagerBezeichnung, int LagerplatzID, Bewegungsobjekt Bewegungsobjekt, 
            string Artikelnummer, int VariantenID, string SerienNr, string ChargenNr, string ZeichnungsNr, string Version, string GebindeNr, bool Einlagern)
        {
            // With a null connection the method returns without booking anything and without an
            // error.
            if (DBConn != null)
            {
                try
                {
                    // Everything after this point runs inside the transaction, so the area check
                    // below also leads to a rollback.
                    DBConn.BeginTransaction();

                    // These columns are always written: the timestamp comes from
                    // DBConn.Functions.DateAndTime and the user name from the current user.
                    // Bewegungsobjekt and its Bewegungsbereich are dereferenced here, so a null
                    // one throws inside the try.
                    ParameterArray LagerbewParams = new ParameterArray(
                            new Parameter("fpMenge", Menge),
                            new Parameter("bBewegungTyp", Einlagern),
                            new Parameter("fpMengeBefore", MengeVorher), // Dient nur zur Kontrolle!
                            new Parameter("LagerplatzID", LagerplatzID), // = 0 dient nur noch zur Kontrolle, die ordnung erfolgt über die Lagerbezeichnung
                            new Parameter("VariantenID", VariantenID),
                            new Parameter("aArtikelNummer", Artikelnummer),
                            new Parameter("aBelegNr", Bewegungsobjekt.ZielBelegNr),
                            new Parameter("aBelegTyp", Bewegungsobjekt.ZielBelegTyp),
                            new Parameter("dateBewegDatum", DBConn.Functions.DateAndTime),
                            new Parameter("eBewegungsBereich", Bewegungsobjekt.Bewegungsbereich.ID),
                            new Parameter("aUserName", User.Current.VollName));

                    // Optional texts are added only when non-empty, so an empty string leaves the
                    // column to whatever the table defines rather than storing it.
                    if (!string.IsNullOrEmpty(LagerBezeichnung))
                    {
                        LagerbewParams.Add(new Parameter("aLagerBez", LagerBezeichnung));
                    }
                    if (!string.IsNullOrEmpty(SerienNr))
                    {
                        LagerbewParams.Add(new Parameter("aSerienNummer", SerienNr));
                    }
                    if (!string.IsNullOrEmpty(ChargenNr))
                    {
                        LagerbewParams.Add(new Parameter("aChargennummer", ChargenNr));
                    }
                    if (!string.IsNullOrEmpty(GebindeNr))
                    {
                        LagerbewParams.Add(new Parameter("aGebindenummer", GebindeNr));
                    }
                    
                    if (!string.IsNullOrEmpty(ZeichnungsNr))
                    {
                        LagerbewParams.Add(new Parameter("aZeichnungsnummer", ZeichnungsNr));
                    }
                    if (!string.IsNullOrEmpty(Version))
                    {
                        LagerbewParams.Add(new Parameter("aVersion", Version));
                    }

                    // The movement area decides where LBDatensatzID goes: BelegID for Wawi,
                    // InventurID for Inventur and FEAuftragID for Produktion. Lagerkorrektur
                    // stores a fixed text instead, Versand stores LBDatensatz2ID as PackmittelID,
                    // and Import adds nothing.
                    if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Wawi)
                    {
                        LagerbewParams.Add(new Parameter("BelegID", Bewegungsobjekt.LBDatensatzID));
                    }
                    else if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Inventur)
                    {
                        LagerbewParams.Add(new Parameter("InventurID", Bewegungsobjekt.LBDatensatzID));
                    }
                    else if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Produktion)
                    {
                        LagerbewParams.Add(new Parameter("FEAuftragID", Bewegungsobjekt.LBDatensatzID));
                        // For production the second ID is written only when it is not zero.
                        if (Bewegungsobjekt.LBDatensatz2ID != 0)
                        {
                            LagerbewParams.Add(new Parameter("FAPID", Bewegungsobjekt.LBDatensatz2ID));
                        }
                    }
                    else if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Lagerkorrektur)
                    {
                        LagerbewParams.Add(new Parameter("aText", "LagerBewegungsKorrektur"));
                    }
                    else if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Versand)
                    {
                        // Unlike production, the packaging ID is written even when it is zero.
                        LagerbewParams.Add(new Parameter("PackmittelID", Bewegungsobjekt.LBDatensatz2ID));
                    }
                    else if (Bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Import)
                    {
                        // LBDatensatz2 = 0, kein Einfluß auf Lagerbewegung.
                    }
                    else
                    {
                        // Any other area aborts the booking; the exception reaches the catch,
                        // which rolls back before passing it on.
                        throw new InvalidOperationException(Sprachtools.Translate("Kein gültiger Lagerbuchungstyp zugewiesen."));
                    }

                    // The ParameterArray is cast to Parameter[] to match InsertValues.
                    DBConn.InsertValues("lagerbewegung", (Parameter[])LagerbewParams);

                    DBConn.Commit();
                }
                catch (Exception ex)
                {
                    // Ends the transaction opened above for any failure, from the area check
                    // through insert and commit, then rethrows the exception to the caller.
                    DBConn.Rollback();
                    throw ex;
                }
            }
        }
    }
}
