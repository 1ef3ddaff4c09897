/*
 * Builds the GuV figures for one chosen time span from the bookings database and also fills the
 * per-account table kontenauswertung. The constructor picks a filter (one period, a fiscal year,
 * or a range of period IDs) and stores a SQL prefix in query that ends in "s.guv = ".
 * GuVVariablenZuweisen then appends each GuV code to that prefix, reads one summed value per code
 * and combines them into subtotals. The Z fields come from bookings in the chosen span; the J
 * fields come from the stored totals in Sachkonto. The two static GuV_Rechnung overloads work
 * apart from any instance: each empties kontenauswertung and refills it inside one transaction on
 * User.Current's connection.
 */
using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using FiBuModul;
using WindowsControlLibrary.Globalization;
using FiBuModul.Buchungsperiode;
using FiBuModul.Sachkonto;
using FiBuModul.FiBuEinrichtung;

namespace AuswertungModul {
    /// <summary>
    /// An instance is ready to read as soon as the constructor returns, because the constructor
    /// runs GuVVariablenZuweisen itself; no further call is needed.
    /// </summary>
    public class GuVRechnung {
        /// <summary>
        /// Taken from user.Datenbankverbindung in the constructor; every Z and J value is read
        /// through it.
        /// </summary>
        DB_Connection dbConn;

        /// <summary>
        /// The user whose database connection the instance reads from, kept as passed to the
        /// constructor.
        /// </summary>
        public User user;
        /// <summary>
        /// Z values are sums of fpUmsatzHaben minus fpUmsatzSoll over the bookings in the chosen
        /// span, one per GuV code or subtotal; codes with no matching rows stay 0.
        /// </summary>
        public decimal Z1;
        public decimal Z2;
        public decimal Z3;
        public decimal Z4;
        public decimal Z5;
        public decimal Z5a;
        public decimal Z5b;
        public decimal Z6;
        public decimal Z6a;
        public decimal Z6b;
        public decimal Z6davon;
        public decimal Z7;
        public decimal Z7a;
        public decimal Z7b;
        public decimal Z8;
        public decimal Z9;
        public decimal Z9davon;
        public decimal Z10;
        public decimal Z10davon;
        public decimal Z11;
        public decimal Z11davon;
        public decimal Z12;
        public decimal Z13;
        public decimal Z13davon;
        public decimal Z14;
        public decimal Z15;
        public decimal Z16;
        public decimal Z17;
        public decimal Z18;
        public decimal Z19;
        public decimal Z20;
        /// <summary>
        /// J values mirror the Z layout but are read from the Sachkonto columns fpVortrag,
        /// fpUmsatzHabenJahr and fpUmsatzSollJahr, so they do not depend on the span given to the
        /// constructor.
        /// </summary>
        public decimal J1;
        public decimal J2;
        public decimal J3;
        public decimal J4;
        public decimal J5;
        public decimal J5a;
        public decimal J5b;
        public decimal J6;
        public decimal J6a;
        public decimal J6b;
        public decimal J6davon;
        public decimal J7;
        public decimal J7a;
        public decimal J7b;
        public decimal J8;
        public decimal J9;
        public decimal J9davon;
        public decimal J10;
        public decimal J10davon;
        public decimal J11;
        public decimal J11davon;
        public decimal J12;
        public decimal J13;
        public decimal J13davon;
        public decimal J14;
        public decimal J15;
        public decimal J16;
        public decimal J17;
        public decimal J18;
        public decimal J19;
        public decimal J20;
        /// <summary>
        /// Per-account query (number, label, sum, GuV code, grouped by account) for the same span
        /// as query; this class only builds it and never runs it.
        /// </summary>
        public string Query;

        /// <summary>
        /// SQL prefix that ends in "s.guv = " so a code number can be appended; it is replaced by
        /// the Sachkonto prefix partway through GuVVariablenZuweisen.
        /// </summary>
        string query;

        /// <summary>
        /// The span is chosen by priority: a non-null periode wins, else a non-null jahr, else
        /// periodeVon and periodeBis, which must both pass IsValidID. If none applies, an
        /// ApplicationException with a translated message is thrown before any value is read.
        /// </summary>
        public GuVRechnung(User user, BuchungPeriode periode, GeschaeftsJahr jahr, int periodeVon, int periodeBis) {
            try {

                this.user = user;
                dbConn = user.Datenbankverbindung;

                // A non-empty result from the consistency check is used as the exception message,
                // and the report stops before any query is built.
                string sample = SachKonto.AuswertungKonsistenzprüfung();

                if (sample != "") {
                    throw new ApplicationException(sample);
                }
                else if (!(periode == null)) {
                    // Single-period filter: only bookings whose period ID equals periode.ID, and
                    // only bookings whose eHerkunft is not 4, are summed. The WHERE conditions on
                    // the joined tables drop any booking line without a matching account or
                    // period, even though the joins are LEFT joins.
                    query = "select sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll) from Buchungsvorgang bv " +
                        " left join buchung b on b.buchungID = bv.buchungID" +
                        " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                        " left join Sachkonto s on bv.Konto = s.Nummer " +
                        " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                        " and b.eHerkunft <>" + 4 +
                        " and bp.PeriodeID=" + periode.ID + " and s.guv = ";

                    // Same filter as query, but it returns one row per account instead of one sum
                    // per GuV code.
                    Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
                        " from Buchungsvorgang bv " +
                        " left join buchung b on b.buchungID = bv.buchungID" +
                        " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                        " left join Sachkonto s on bv.Konto = s.Nummer " +
                        " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                        " and b.eHerkunft <>" + 4 +
                        " and bp.PeriodeID=" + periode.ID + " group by s.nummer";
                }
                else if (!(jahr == null)) {
                    // Fiscal-year filter on the period's Jahr and Monat. Because AND binds tighter
                    // than OR, it matches months from the begin month in the begin year, or up to
                    // the end month in the end year. For example, begin month 7 of year Y and end
                    // month 6 of year Y+1 take months 7 to 12 of Y and 1 to 6 of Y+1. Unlike the
                    // other two branches, this one has no eHerkunft condition.
                    query = "select sum(bv.fpumsatzhaben - bv.fpumsatzsoll) from Buchungsvorgang bv " +
                        " left join buchung b on bv.BuchungID = b.BuchungID " +
                        " left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
                        " left join sachkonto s on s.Nummer = bv.Konto " +
                        " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                        " and (bp.Jahr=" + jahr.DateBeginn.Year + " and bp.Monat>=" + jahr.DateBeginn.Month +
                        " or bp.Jahr=" + jahr.DateEnde.Year + " and bp.Monat<=" + jahr.DateEnde.Month + ") and s.guv = ";

                    // Per-account counterpart of the fiscal-year filter, with the same Jahr/Monat
                    // condition.
                    Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
                        " from Buchungsvorgang bv " +
                        " left join buchung b on bv.BuchungID = b.BuchungID " +
                        " left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
                        " left join sachkonto s on s.Nummer = bv.Konto " +
                        " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                        " and (bp.Jahr=" + jahr.DateBeginn.Year + " and bp.Monat>=" + jahr.DateBeginn.Month +
                        " or bp.Jahr=" + jahr.DateEnde.Year + " and bp.Monat<=" + jahr.DateEnde.Month + ") group by s.nummer";
                }
                else
                    if (DatabaseLibrary.Base.DatensatzToolkit.IsValidID(periodeVon) && DatabaseLibrary.Base.DatensatzToolkit.IsValidID(periodeBis)) {
                        // Range filter on the numeric period IDs, inclusive at both ends:
                        // periodeVon 3 and periodeBis 5 take periods 3, 4 and 5. Periods count as
                        // being in the span because of their ID order, not their dates.
                        query = "select sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll) from Buchungsvorgang bv " +
                        " left join buchung b on b.buchungID = bv.buchungID" +
                        " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                        " left join Sachkonto s on bv.Konto = s.Nummer " +
                        " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                        " and b.eHerkunft <>" + 4 +
                        " and bp.PeriodeID >=" + periodeVon + " and bp.PeriodeID <=" + periodeBis
                        + " and s.guv = ";

                        // Per-account counterpart of the range filter, with the same eHerkunft and
                        // ID bounds.
                        Query = "select s.nummer, s.abezeichnung, sum(bv.fpUmsatzHaben - bv.fpUmsatzSoll),s.guv " +
                            " from Buchungsvorgang bv " +
                            " left join buchung b on bv.BuchungID = b.BuchungID " +
                            " left join buchungsperiode bp on bp.PeriodeID = b.PeriodeID " +
                            " left join sachkonto s on s.Nummer = bv.Konto " +
                            " where s.SKRNummer = " + (FiBuParameter.GetFibuParameter().SKR).ID +
                            " and b.eHerkunft <>" + 4 +
                            " and bp.PeriodeID >=" + periodeVon + " and bp.PeriodeID <=" + periodeBis + " group by s.nummer";
                    }
                    else throw new ApplicationException(Sprachtools.Translate("Bitte wählen Sie einen gültigen Zeitraum aus"));

                // Runs only after query has been set by one of the three branches; the throwing
                // branch never reaches this call.
                GuVVariablenZuweisen();
            }

            catch (ApplicationException ex) {
                // Only ApplicationException is caught and rethrown here; other exceptions, such as
                // a parse or database error from GuVVariablenZuweisen, pass out of the constructor
                // unchanged.
                throw ex;
            }
        }

        /// <summary>
        /// Must run with query still holding the span prefix from the constructor, because the
        /// method replaces query with the Sachkonto prefix before it reads the J values. A second
        /// call would therefore compute the Z values from Sachkonto as well.
        /// </summary>
        public void GuVVariablenZuweisen() {
            // Each value appends a GuV code to the prefix, for example "... and s.guv = 1 group by
            // s.guv". The same query runs twice: once to test for null (no rows, giving 0) and
            // once to parse the text with decimal.Parse, which throws if the text is not a number.
            Z1 = dbConn.gettext(query + 1 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 1 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z2 = dbConn.gettext(query + 2 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 2 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z3 = dbConn.gettext(query + 3 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 3 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z4 = dbConn.gettext(query + 4 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 4 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // From here on, the code numbers follow the order of the fields rather than their
            // names: Z5a reads code 5, Z5b code 6, Z6a code 7, and so on up to Z13davon with code
            // 21.
            Z5a = dbConn.gettext(query + 5 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 5 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z5b = dbConn.gettext(query + 6 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 6 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // Z5 is the sum of its two parts. Z14 adds Z5 only, so the parts are not counted
            // twice.
            Z5 = Z5a + Z5b;
            Z6a = dbConn.gettext(query + 7 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 7 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z6b = dbConn.gettext(query + 8 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 8 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // Code 9 is read separately and is then folded into Z6b, so the Z6davon field still
            // holds only its own share.
            Z6davon = dbConn.gettext(query + 9 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 9 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // Example: Z6a 100, Z6b read as 40 and Z6davon 10 give Z6b 50 and Z6 150.
            Z6b = Z6b + Z6davon;
            Z6 = Z6a + Z6b;
            Z7a = dbConn.gettext(query + 10 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 10 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z7b = dbConn.gettext(query + 11 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 11 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z7 = Z7a + Z7b;
            Z8 = dbConn.gettext(query + 12 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 12 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z9 = dbConn.gettext(query + 13 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 13 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z9davon = dbConn.gettext(query + 14 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 14 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // The same fold as for Z6b: each davon code (14, 16, 18, 21) is added into its parent,
            // Z9, Z10, Z11 or Z13.
            Z9 = Z9 + Z9davon;
            Z10 = dbConn.gettext(query + 15 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 15 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z10davon = dbConn.gettext(query + 16 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 16 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z10 = Z10 + Z10davon;
            Z11 = dbConn.gettext(query + 17 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 17 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z11davon = dbConn.gettext(query + 18 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 18 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z11 = Z11 + Z11davon;
            Z12 = dbConn.gettext(query + 19 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 19 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z13 = dbConn.gettext(query + 20 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 20 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z13davon = dbConn.gettext(query + 21 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 21 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z13 = Z13 + Z13davon;
            // Z14 is the sum of codes 1 to 21 as combined above. Code 22 is never queried; its
            // place is taken by this computed subtotal.
            Z14 = Z1 + Z2 + Z3 + Z4 + Z5 + Z6 +
                Z7 + Z8 + Z9 + Z10 + Z11 + Z12 + Z13;
            // Codes 23 and 24 feed Z15 and Z16. Code 25 is skipped because Z17 below is computed
            // from them.
            Z15 = dbConn.gettext(query + 23 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 23 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z16 = dbConn.gettext(query + 24 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 24 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // Z17 is the subtotal of Z15 and Z16.
            Z17 = Z15 + Z16;
            Z18 = dbConn.gettext(query + 26 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 26 + " group by s.guv",
                                 new Parameter[0])) : 0;
            Z19 = dbConn.gettext(query + 27 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 27 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // The final result adds the subtotals Z14 and Z17 and the single values Z18 (code 26)
            // and Z19 (code 27). Since every value is Haben minus Soll, positions with more debits
            // arrive negative and are simply added.
            Z20 = Z14 + Z17 + Z18 + Z19;


            // From here on, query reads the Sachkonto totals for the configured SKR instead of
            // bookings, so the constructor's span has no effect on the J values.
            query = "select sum(s.fpVortrag + s.fpUmsatzHabenJahr - s.fpUmsatzSollJahr) from Sachkonto s where s.SKRNummer = " +
                    (FiBuParameter.GetFibuParameter().SKR).ID + " and s.guv = ";
            // The J values use the same code numbers, null handling and double query run as the
            // matching Z values above.
            J1 = dbConn.gettext(query + 1 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 1 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J2 = dbConn.gettext(query + 2 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 2 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J3 = dbConn.gettext(query + 3 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 3 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J4 = dbConn.gettext(query + 4 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 4 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J5a = dbConn.gettext(query + 5 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 5 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J5b = dbConn.gettext(query + 6 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 6 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // The J subtotals (J5, J6, J7 and the davon folds) repeat the Z arithmetic exactly, so
            // a change to one block must be made in both.
            J5 = J5a + J5b;
            J6a = dbConn.gettext(query + 7 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 7 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J6b = dbConn.gettext(query + 8 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 8 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J6davon = dbConn.gettext(query + 9 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 9 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J6b = J6b + J6davon;
            J6 = J6a + J6b;
            J7a = dbConn.gettext(query + 10 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 10 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J7b = dbConn.gettext(query + 11 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 11 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J7 = J7a + J7b;
            J8 = dbConn.gettext(query + 12 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 12 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J9 = dbConn.gettext(query + 13 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 13 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J9davon = dbConn.gettext(query + 14 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 14 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J9 = J9 + J9davon;
            J10 = dbConn.gettext(query + 15 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 15 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J10davon = dbConn.gettext(query + 16 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 16 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J10 = J10 + J10davon;
            J11 = dbConn.gettext(query + 17 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 17 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J11davon = dbConn.gettext(query + 18 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 18 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J11 = J11 + J11davon;
            J12 = dbConn.gettext(query + 19 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 19 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J13 = dbConn.gettext(query + 20 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 20 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J13davon = dbConn.gettext(query + 21 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 21 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J13 = J13 + J13davon;
            // Like Z14, J14 adds J1 to J13 using the combined J5, J6 and J7 rather than their
            // parts.
            J14 = J1 + J2 + J3 + J4 + J5 + J6 + J7
                + J8 + J9 + J10 + J11 + J12 + J13;
            J15 = dbConn.gettext(query + 23 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 23 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J16 = dbConn.gettext(query + 24 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 24 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J17 = J15 + J16;
            J18 = dbConn.gettext(query + 26 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 26 + " group by s.guv",
                                 new Parameter[0])) : 0;
            J19 = dbConn.gettext(query + 27 + " group by s.guv",
                                 new Parameter[0]) != null ?
                                 decimal.Parse(dbConn.gettext(query + 27 + " group by s.guv",
                                 new Parameter[0])) : 0;
            // J20 is combined in the same way as Z20.
            J20 = J14 + J17 + J18 + J19;
        }

        /// <summary>
        /// Compares two period-ID ranges: vonID to bisID goes into fpwert1 and vvonID to vbisID
        /// into fpwert2. bereich narrows the bookings by eStapelKennzeichen. The method uses
        /// User.Current's connection rather than any instance state.
        /// </summary>
        public static void GuV_Rechnung(int vonID, int bisID, int vvonID, int vbisID, AuswertungsBereich bereich) {
            try {


                // The delete, insert and both updates share this transaction, so a failure at any
                // step rolls back the whole refill.
                User.Current.Datenbankverbindung.BeginTransaction();
                // Removes every row, so after a successful run the table holds only this run's
                // accounts.
                User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung", new Parameter[0]);
                string query;
                // Inserts one row per account with a GuV code above 0 that has bookings in either
                // range, since the two ranges are joined by OR. The amounts are filled in
                // afterwards by the two updates.
                query = "INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung) " +
                "select s.GuV, s.Nummer, s.aBezeichnung" +
                " from Buchungsvorgang bv " +
                " left join buchung b on b.buchungID = bv.buchungID" +
                " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                " left join Sachkonto s on bv.Konto= s.Nummer " +
                " where s.SKRNummer= " +
                    (FiBuParameter.GetFibuParameter().SKR).ID +
                " and (bp.PeriodeID>=" + vonID
                + " and bp.PeriodeID<=" + bisID
                + " or bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<="
                 + vbisID + ")";

                // Journal keeps bookings with eStapelKennzeichen 1 and Stapel keeps those with 0;
                // any other bereich adds no condition, so both kinds are counted.
                if (bereich == AuswertungsBereich.Journal)
                    query += " and b.eStapelKennzeichen = 1";
                else if (bereich == AuswertungsBereich.Stapel)
                    query += " and b.eStapelKennzeichen = 0";
                else query += "";

                // Grouping by account number gives one row per account even when it has many
                // bookings.
                query += " and s.GuV >0 group by s.Nummer";

                User.Current.Datenbankverbindung.nonquery(query,
                    new Parameter[0]);

                // Correlated update: for each row, it sums the first range's bookings of the same
                // account and GuV code. An account with bookings only in the other range gets no
                // row from the subquery, so its fpwert1 becomes NULL, not 0.
                query = "UPDATE kontenauswertung k" +
                " set fpwert1=" +
                "(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
                " from Buchungsvorgang bv " +
                " left join buchung b on b.buchungID = bv.buchungID" +
                " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                " left join Sachkonto s on bv.Konto= s.Nummer " +
                " where s.SKRNummer= "
                + (FiBuParameter.GetFibuParameter().SKR).ID
                + " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;

                if (bereich == AuswertungsBereich.Journal)
                    query += " and b.eStapelKennzeichen = 1";
                else if (bereich == AuswertungsBereich.Stapel)
                    query += " and b.eStapelKennzeichen = 0";
                else query += "";

                query += " and s.GuV = k.positionid and s.Nummer = k.nummer and s.GuV >0 group by s.Nummer)";

                // Same as the first update but for the second range, writing fpwert2; the bereich
                // filter is applied in the same way.
                string query2 = "UPDATE kontenauswertung k" +
                " set fpwert2 = " +
                "(select sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
                " from Buchungsvorgang bv " +
                " left join buchung b on b.buchungID = bv.buchungID" +
                " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                " left join Sachkonto s on bv.Konto= s.Nummer " +
                " where s.SKRNummer= " +
                (FiBuParameter.GetFibuParameter().SKR).ID +
                " and bp.PeriodeID>=" + vvonID + " and bp.PeriodeID<=" + vbisID;

                if (bereich == AuswertungsBereich.Journal)
                    query2 += " and b.eStapelKennzeichen = 1";
                else if (bereich == AuswertungsBereich.Stapel)
                    query2 += " and b.eStapelKennzeichen = 0";
                else query2 += "";

                query2 += " and s.GuV = k.positionid and s.Nummer = k.nummer and s.GuV >0 group by s.Nummer)";

                // Both updates run after the insert, since they only fill rows that already exist.
                User.Current.Datenbankverbindung.nonquery(query,
                    new Parameter[0]);
                User.Current.Datenbankverbindung.nonquery(query2,
                    new Parameter[0]);

                // Committed only after all four statements have succeeded.
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex) {
                // Any exception, not only a database error, rolls back the delete as well, and the
                // exception is rethrown to the caller.
                User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Single-range variant: it fills only fpwert1 and leaves fpwert2 unset. It follows the
        /// same delete-and-refill pattern in one transaction.
        /// </summary>
        public static void GuV_Rechnung(int vonID, int bisID, AuswertungsBereich bereich) {
            try {
                User.Current.Datenbankverbindung.BeginTransaction();
                User.Current.Datenbankverbindung.nonquery("DELETE from kontenauswertung", new Parameter[0]);
                string query;
                // Here the sum is computed directly in the insert, so only accounts with bookings
                // in the range get a row, and none of their values is NULL.
                query = "INSERT INTO kontenauswertung (PositionID, Nummer ,aBezeichnung, fpwert1) " +
                "select s.GuV, s.Nummer, s.aBezeichnung,  sum(bv.fpUmsatzHaben-bv.fpUmsatzSoll)" +
                " from Buchungsvorgang bv " +
                " left join buchung b on b.buchungID = bv.buchungID" +
                " left join buchungsperiode bp on b.PeriodeID = bp.PeriodeID " +
                " left join Sachkonto s on bv.Konto= s.Nummer " +
                " where s.SKRNummer= "
                + (FiBuParameter.GetFibuParameter().SKR).ID
                + " and bp.PeriodeID>=" + vonID + " and bp.PeriodeID<=" + bisID;

                if (bereich == AuswertungsBereich.Journal)
                    query += " and b.eStapelKennzeichen = 1";
                else if (bereich == AuswertungsBereich.Stapel)
                    query += " and b.eStapelKennzeichen = 0";
                else query += "";

                // Only accounts with a GuV code above 0 are kept, one row per account number.
                query += " and s.GuV >0 group by s.Nummer";

                User.Current.Datenbankverbindung.nonquery(query,
                    new Parameter[0]);
                // The delete and the insert are committed together; on failure, the catch below
                // rolls both back.
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex) {
                User.Current.Datenbankverbindung.Rollback();
                throw ex;
            }
        }

    }
}
