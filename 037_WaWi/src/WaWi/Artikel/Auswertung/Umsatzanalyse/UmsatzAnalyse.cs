/*
 * Builds, but does not run, the SQL text for a sales analysis and keeps it in Query for callers to
 * execute. Each call to AnalyseStarten replaces the query. It picks the document type from the
 * Einkauf flag and adds date, article-number and total filters only for the bounds that were
 * supplied. Query stays null until AnalyseStarten has run with a database connection.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Auswertung.Umsatzanalyse
{
    public class UmsatzAnalyse
    {
        private User user;
        private DB_Connection dbConn;
        private string query;

        public UmsatzAnalyse(User User)
        {
            user = User;
            dbConn = user.Datenbankverbindung;
        }

        public string Query
        {
            get
            {
                return query;
            }
        }

        private static string EscapeSqlString(string value)
        {
            // Doubles single quotes so that a value stays inside its SQL literal; for example,
            // AB'12 becomes AB''12.
            return value == null ? null : value.Replace("'", "''");
        }

        public void AnalyseStarten(bool Einkauf, string Limit, string LimitBis, ZephirDate Von, ZephirDate Bis, string ArtikelNrVon, string ArtikelNrBis)
        {
            if (dbConn != null)
            {
                // Summe totals the position prices. The left joins keep items that have no parts
                // list, and the subselect matches only the lowest-numbered parts-list position.
                query = "SELECT v.AArtikelNummer as artikelnummer,v.aBez as bezeichnung,(SUM(eap.fpGesamtPreis)) as Summe,v.BasisartikelID,bap.ArtikelID,spos.Position,spos.fpGesamtpreis,spos.fpEinzelpreis FROM EinkaufBeleg b "
                    + " JOIN EinkaufArtikelPositionen eap ON b.BelegID = eap.BelegID "
                    + " JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID"
                    + " JOIN Varianten v ON bap.ArtikelID = v.VariantenID "
                    + " LEFT JOIN Stuecklisten s ON bap.StuecklisteID = s.StuecklistenID"
                    + " LEFT JOIN stklst_positionen spos ON s.StuecklistenID = spos.StuecklistenID "
                    + " AND spos.Position = (SELECT MIN(sp2.Position) FROM stklst_positionen sp2 WHERE sp2.StuecklistenID = s.StuecklistenID) ";

                // Both branches exclude alternative positions: Einkauf true selects deliveries,
                // and false selects credit notes.
                if (Einkauf)
                {
                    query += " WHERE b.BelegTyp= " + (int)WaWi.Bestellwesen.Bestellung.Bestellung.BelegArt.Lieferung + " and bap.eAlternativPosition = 0 ";
                }
                else
                {
                    query += " WHERE b.BelegTyp= " + (int)WaWi.Bestellwesen.Bestellung.Bestellung.BelegArt.Gutschrift + " and bap.eAlternativPosition = 0 ";
                }

                if (Von != null)
                {
                    query += " AND b.dateAusgang >= '" + DB_Connection.DateTimeToDBString(Von.Date) + "'";
                }

                if (Bis != null)
                {
                    // Appending 23:59:59 makes the end date count for the whole day.
                    query += " AND b.dateAusgang <= '" + DB_Connection.DateTimeToDBString(Bis.Date) + " 23:59:59'";
                }

                // An empty string skips this bound, and both bounds compare article numbers as
                // text.
                if (ArtikelNrVon != "")
                {
                    query += " AND v.aArtikelNummer >= '" + EscapeSqlString(ArtikelNrVon) + "'";
                }

                if (ArtikelNrBis != "")
                {
                    query += " AND v.aArtikelNummer <= '" + EscapeSqlString(ArtikelNrBis) + "'";
                }

               query += " GROUP BY ArtikelID";

                // With Limit "100" and LimitBis "500", this yields HAVING Summe > 100 AND Summe <
                // 500, so both limits are exclusive. An empty limit drops its side and the AND.
                if (Limit != "" || LimitBis != "")
                {
                    query += " HAVING ";
                }
                if (Limit != "")
                {
                    // decimal.Parse throws on text that is not a number in the current culture.
                    decimal limit = decimal.Parse(Limit);
                    query += " Summe > " + DB_Connection.DecimalToDBDecimal(limit);
                }
                if (Limit != "" && LimitBis != "")
                {
                    query += " AND ";
                }
                if (LimitBis != "")
                {
                    decimal limitBis = decimal.Parse(LimitBis);
                    query += " Summe < " + DB_Connection.DecimalToDBDecimal(limitBis);
                }
            }
        }
    }
}
