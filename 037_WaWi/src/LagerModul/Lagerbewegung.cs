/*
 * Reads and writes stock movements. A Lagerbewegung instance collects filter fields and
 * GenerateBewegungQuery turns them into one SELECT over lagerbewegung, joined to variants, base
 * articles, purchase documents and the storage place, area and location. The static
 * LagerBewegungBuchen writes a single movement row inside a transaction. The row's reference
 * column is chosen by the movement's Bewegungsbereich. The instance takes its connection from the
 * current user when it is constructed, and the static methods receive the connection from the
 * caller.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;

namespace LagerModul
{
    public class Lagerbewegung
    {
        /// <summary>
        /// Taken from the current user at construction; if it is null, GenerateBewegungQuery
        /// returns an empty string instead of SQL.
        /// </summary>
        private DatabaseLibrary.DB_Connection dbConn;

        public Bewegungsbereich Bereich;
        public decimal Menge;
        public int LagerOrtID;
        public int LagerPlatzID;
        public int LagerBereichID;
        public FenvitoDate DateVon;
        public FenvitoDate DateBis;
        public bool NurAktMon;
        public WaWi.Artikel.Artikelstamm.Artikel Artikel;
        public bool NurEinlagerung;
        public bool NurAuslagerung;
        public string Objektnr;

        public Lagerbewegung()
        {
            dbConn = Benutzerverwaltung.User.Current.Datenbankverbindung;
        }

        public string GenerateBewegungQuery()
        {
            if (dbConn != null)
            {
                // fpSaldo is the stock after the movement: inbound rows (bBewegungTyp>0) add the
                // quantity to fpMengeBefore and outbound rows subtract it, e.g. before 10 and
                // quantity 3 gives 13 inbound or 7 outbound. The aliases passed to
                // GetLagerBezQuery must match the join aliases lao, lb and lp below.
                string select = "SELECT bew.dateBewegDatum,bew.bBewegungTyp,bew.aBelegTyp,bew.aBelegNr,bew.aLagerBez,bew.aArtikelNummer,bew.fpMenge,bew.aSeriennummer,bew.aChargenNummer,bew.aZeichnungsNummer,bew.aVersion,IF(bew.bBewegungTyp>0,bew.fpMenge+bew.fpMengeBefore,bew.fpMengeBefore-bew.fpMenge) AS fpSaldo,bew.fpMengeBefore,ba.aVKEinheit,bew.aReststuecknummer,bew.eBewegungsbereich,bew.aUserName,ekb.Belegnummer2,bew.InventurID,bew.FEAuftragID,bew.VariantenID,bew.aText,bew.BelegID,bew.LagerbewegungID," + Lager.GetLagerBezQuery("lao", "lb", "lp", "LagerBezeichnung");
                // Variant and base article are inner joins, so a movement whose variant or base
                // article row is missing is dropped. Purchase document and storage place are left
                // joins, so movements without them still appear.
                string join = " FROM lagerbewegung bew JOIN varianten v ON bew.VariantenID=v.VariantenID " +
                        " JOIN basisartikel ba ON v.BasisartikelID=ba.BasisartikelID " +
                        " LEFT JOIN einkaufbeleg ekb ON bew.BelegID=ekb.BelegID LEFT JOIN lagerplatz lp ON bew.LagerplatzID=lp.LagerplatzID " +
                        " LEFT JOIN lagerbereich lb ON lp.LagerBereichID=lb.LagerBereichID LEFT JOIN lagerort lao ON lb.LagerortID=lao.LagerortID";

                // The always-true condition lets every filter below append its own " AND ..."
                // without checking whether it is the first.
                string where = " WHERE 1=1";

                // When NurAktMon is set, DateVon and DateBis are ignored and the range is the
                // calendar month of the database server's current date, from the first of the
                // month up to, but not including, the first of the next month; AddMonths carries
                // December into January of the next year.
                if (NurAktMon)
                {
                    DateTime now = dbConn.GetDate();
                    DateTime firstDayOfMonth = new DateTime(now.Year, now.Month, 1);
                    DateTime firstDayOfNextMonth = firstDayOfMonth.AddMonths(1);
                    where += " AND dateBewegDatum >= " + DbTools.DateToDBValue(firstDayOfMonth);
                    where += " AND dateBewegDatum < " + DbTools.DateToDBValue(firstDayOfNextMonth);
                }
                else
                {
                    // DateBis is inclusive: the bound is the start of the following day, so
                    // movements timestamped later on that day fall inside.
                    if (DateBis != null)
                        where += " AND dateBewegDatum < " + DbTools.DateToDBValue(DateBis.Date.Date.AddDays(1));
                    // DateVon is inclusive from the start of its day.
                    if (DateVon != null)
                        where += " AND dateBewegDatum >= " + DbTools.DateToDBValue(DateVon.Date);
                }

                // An ID of 0 means no filter for that level; several non-zero IDs are combined
                // with AND, so an inconsistent pair returns no rows.
                if (LagerOrtID!=0)
                    where += " AND lao.LagerOrtID=" + LagerOrtID;
                if (LagerBereichID != 0)
                    where += " AND lb.LagerBereichID=" + LagerBereichID;
                if (LagerPlatzID != 0)
                    where += " AND lp.LagerPlatzID=" + LagerPlatzID;
                // A null Bereich returns movements of all areas.
                if (Bereich!=null)
                    where += " AND bew.eBewegungsBereich=" + Bereich.ID;
                // The variant column is compared with Artikel.ID.
                if (Artikel != null)
                    where += " AND bew.VariantenID=" + Artikel.ID;
                
                // If both flags are set only inbound movements are returned; if neither is set
                // both directions are returned.
                if (NurEinlagerung)
                    where += " AND bew.bBewegungTyp=1";
                else if (NurAuslagerung)
                    where += " AND bew.bBewegungTyp=0";
                // One value is matched against the serial, batch and drawing number columns at
                // once. Backslashes are doubled before single quotes are doubled, so the quotes
                // added by the second Replace are not changed again, e.g. O'B becomes O''B.
                if (!string.IsNullOrEmpty(Objektnr))
                {
                    string objektnrSql = Objektnr.Replace("\\", "\\\\").Replace("'", "''");
                    where += " AND (bew.aSeriennummer='" + objektnrSql + "' OR bew.aChargenNummer='" + objektnrSql + "' OR bew.aZeichnungsNummer='" + objektnrSql + "')";
                }

                return select + join + where;
            }
            return "";
        }

        /// <summary>
        /// Unpacks the place's Bezeichnung and ID and the article's Artikelnummer and VariantenID,
        /// then delegates; a null Lagerplatz or artikel throws here before any transaction is
        /// opened.
        /// </summary>
        public static void LagerBewegungBuchen(DB_Connection dbConn, decimal menge, decimal mengeVorher, LagerPlatz Lagerplatz, Bewegungsobjekt bewegungsobjekt, WaWi.Artikel.Artikelstamm.Artikel artikel,
                                                string serienNr, string chargenNr, string zeichnungsNr, string version, string reststückNr, bool einlagern)
        {
            LagerBewegungBuchen(dbConn, menge, mengeVorher, Lagerplatz.Bezeichnung, Lagerplatz.ID, bewegungsobjekt, artikel.Artikelnummer, artikel.VariantenID, serienNr, chargenNr, zeichnungsNr, version, reststückNr, einlagern);
        }

        /// <summary>
        /// Bucht den Lagereingang
        /// </summary>
        public static void LagerBewegungBuchen(DB_Connection dbConn, decimal menge, decimal mengeVorher, string LagerBezeichnung, int LagerplatzID, Bewegungsobjekt bewegungsobjekt, string Artikelnummer,
                                                int VariantenID, string serienNr, string chargenNr, string zeichnungsNr, string version, string reststückNr, bool einlagern)
        {
            // With a null connection nothing is written and no error is raised.
            if (dbConn != null)
            {
                try
                {
                    // The transaction is opened before the parameters are built, so an exception
                    // while building them, such as an unknown Bewegungsbereich, is also rolled
                    // back.
                    dbConn.BeginTransaction();

                    ParameterArray pa = new ParameterArray();
                    // The timestamp comes from dbConn.Functions.DateAndTime, not from the client's
                    // DateTime.Now.
                    pa.Add(new Parameter("dateBewegDatum", dbConn.Functions.DateAndTime));
                    pa.Add(new Parameter("LagerplatzID", LagerplatzID));
                    pa.Add(new Parameter("fpMenge", menge));
                    pa.Add(new Parameter("fpMengeBefore", mengeVorher));
                    // einlagern true marks an inbound movement; GenerateBewegungQuery relies on
                    // this when it computes fpSaldo and applies the 1/0 direction filters.
                    pa.Add(new Parameter("bBewegungTyp", einlagern));
                    pa.Add(new Parameter("aArtikelNummer", Artikelnummer));
                    pa.Add(new Parameter("VariantenID", VariantenID));

                    pa.Add(new Parameter("aBelegNr", bewegungsobjekt.LBBelegNr));
                    pa.Add(new Parameter("aBelegTyp", bewegungsobjekt.LBBelegTyp));
                    pa.Add(new Parameter("eBewegungsBereich", (int)(EnumWrapper)bewegungsobjekt.Bewegungsbereich));
                    
                    // Optional text columns are left out of the insert entirely when they are null
                    // or empty.
                    if (!string.IsNullOrEmpty(LagerBezeichnung))
                        pa.Add(new Parameter("aLagerBez", LagerBezeichnung));
                    if (!string.IsNullOrEmpty(serienNr))
                        pa.Add(new Parameter("aSerienNummer", serienNr));
                    if (!string.IsNullOrEmpty(chargenNr))
                        pa.Add(new Parameter("aChargennummer", chargenNr));
                    if (!string.IsNullOrEmpty(reststückNr))
                        pa.Add(new Parameter("aReststuecknummer", reststückNr));

                    if (!string.IsNullOrEmpty(zeichnungsNr))
                        pa.Add(new Parameter("aZeichnungsnummer", zeichnungsNr));
                    if (!string.IsNullOrEmpty(version))
                        pa.Add(new Parameter("aVersion", version));

                    pa.Add(new Parameter("aUserName", Benutzerverwaltung.User.Current.VollName));
                    // Each movement area writes its reference ID into a different column: Wawi to
                    // BelegID, Inventur to InventurID, Produktion to FEAuftragID, and Versand
                    // takes LBDatensatz2ID as PackmittelID.
                    if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Wawi) //bei Wawi beziehe dich auf den Beleg
                        pa.Add(new Parameter("BelegID", bewegungsobjekt.LBDatensatzID));
                    else if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Inventur) //bei Inventur beziehe dich auf die Inventur
                        pa.Add(new Parameter("InventurID", bewegungsobjekt.LBDatensatzID));
                    else if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Produktion) //bei Produktion beziehe dich auf FEAuftragID oder FAPID
                    {
                        pa.Add(new Parameter("FEAuftragID", bewegungsobjekt.LBDatensatzID)); //FE oder FA
                        // FAPID is written only for a non-zero second ID.
                        if (bewegungsobjekt.LBDatensatz2ID != 0)
                            pa.Add(new Parameter("FAPID", bewegungsobjekt.LBDatensatz2ID)); //Wird sonst nicht benötigt
                    }
                    else if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Import) { } //Import ist in keiner Tabelle berücksichtigt
                    else if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Lagerkorrektur)
                        pa.Add(new Parameter("aText", "LagerBewegungsKorrektur"));
                    else if (bewegungsobjekt.Bewegungsbereich == Bewegungsbereich.Versand) //bei Versand beziehe dich auf Packmittel
                        pa.Add(new Parameter("PackmittelID", bewegungsobjekt.LBDatensatz2ID));
                    else
                        throw new InvalidOperationException(Sprachtools.Translate("Kein gültiger Lagerbuchungstyp zugewiesen."));
                    
                    // The insert and the commit run only after a valid area has been matched.
                    dbConn.InsertValues("lagerbewegung", pa.ToArray());

                    dbConn.Commit();
                }
                catch (Exception ex)
                {
                    // The insert is undone and the exception is passed on to the caller.
                    dbConn.Rollback();
                    throw ex;
                }
            }
        }
    }
}
