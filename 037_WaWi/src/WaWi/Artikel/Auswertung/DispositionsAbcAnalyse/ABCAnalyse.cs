/*
 * Holds the settings of the ABC analysis of purchases and builds its SQL. The constructor loads
 * the A and C thresholds from the LagerEinrichtung row whose ID is 1, using the current user's
 * connection. Callers then set the category, article number range, date range and method, and call
 * GetQueryString. That method groups goods-in and goods-out receipt positions per article. It
 * appends a HAVING clause that keeps only the chosen class, measured by average unit price or by
 * signed total sum. Save writes the two thresholds back inside a transaction.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Data.Sql;
using WindowsControlLibrary.Globalization;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
namespace WaWi.Artikel.Auswertung.DispositionsAbcAnalyse
{
    // Einzelne Buchstaben der ABC Analyse
    public enum ABCKennzahlen
    {
        /// <summary>
        /// ND is -1, so A, B and C keep the default values 0, 1 and 2.
        /// </summary>
        A,      B,      C,      ND = -1
    }
    // klasse speichert Sachen in der Einrichtung unter anderem die Grenzwerte
    public class ABCAnalyse
    {
        //Membervariablen
        private User user;
        /// <summary>
        /// Taken from User.Current in the constructor. Load, Save, GetTabellenGroesse and the heap
        /// table methods all run on it.
        /// </summary>
        private DB_Connection dbConn;
        /// <summary>
        /// When set, GetQueryString joins the category tables so only articles assigned to this
        /// category are counted; null means no category filter.
        /// </summary>
        private WindowsControlLibrary.KategorienControls.Kategorie artikelGruppe;
        /// <summary>
        /// Chooses whether thresholds are compared with the average unit price per purchase unit or
        /// with the signed total sum.
        /// </summary>
        private WaWi.Artikel.Auswertung.DispositionsAbcAnalyse.VerfahrenAuswahl verfAuswahl;
        /// <summary>
        /// Either end may be null, which removes that bound from the WHERE clause.
        /// </summary>
        private ZephirDate zeitraumanfang;
        private ZephirDate zeitraumende;
        /// <summary>
        /// Upper threshold: values at or above it are class A. It is read from and saved to
        /// fpObergrenzeA_zuletztVerw.
        /// </summary>
        private decimal kzahlA;
        private decimal kzahlB1;
        private decimal kzahlB2;
        /// <summary>
        /// Lower threshold: values at or below it are class C. It is read from and saved to
        /// fpUntergrenzeC_zuletztVerw.
        /// </summary>
        private decimal kzahlC;
        private string artikelbis;
        private string artikelvon;
        /// <summary>
        /// Last SQL built by GetQueryString or GetTabellenGroesse; each call overwrites it.
        /// </summary>
        private string query;
        /// <summary>
        /// HAVING clause for the last requested class. It is kept between calls, so with
        /// EinzelPreis a value outside the enum reuses the previous clause.
        /// </summary>
        public string queryString;

        //Konstruktoren
        public ABCAnalyse()
        {
            // Standard initialisierung
            user = User.Current;
            dbConn = user.Datenbankverbindung;
            Load();
        }

        //Properties
        // gibt die ausgewählte artikel gruppe und setzt diese
        public WindowsControlLibrary.KategorienControls.Kategorie ArtikelGruppe
        {
            get
            {
                return artikelGruppe;
            }
            set
            {
                artikelGruppe = value;                    // welche artikel Gruppe soll angezeigt werden
            }
        }
        // gibt den gewählten verfahren typ zum errechnen zurück und setzt diesen
        public VerfahrenAuswahl VerfAuswahl
        {
            get
            {
                return verfAuswahl;
            }
            set
            {
                verfAuswahl = value;
            }
        }
        // gibt den ausgewählten zeitraum an.
        public ZephirDate Zeitraumanfang
        {
            get
            {
                return zeitraumanfang;
            }
            set
            {
                zeitraumanfang = value;
            }
        }
        public ZephirDate Zeitraumende
        {
            get
            {
                return zeitraumende;
            }
            set
            {
                zeitraumende = value;
            }
        }
        // kennzahl der A-kategorie
        public decimal KzahlA
        {
            get
            {
                return kzahlA;
            }
            set
            {
                kzahlA = value;
            }

        }
        //gibt die kennzahlen abzüglich des kleinsten änderungswertes in der währungseinrichtung.
        public decimal KzahlB1
        {
            //logik für die generierung des abgezogenen kleinsten änderungswet.
            get
            {
                // The smallest currency step is 10 to the power of minus the configured decimal
                // places. Example: kzahlA 1000 with 2 places gives 1000 - 0.01 = 999.99, the top
                // of the B range.
                return kzahlA - (decimal)(1.0 / Math.Pow(10, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS));
            }
        }
        public decimal KzahlB2
        {
            //logik für die generierung des aufgerechneten kleinsten änderungswet.
            get
            {

                // Mirror of KzahlB1 at the bottom of B. Example: kzahlC 100 with 2 places gives
                // 100.01.
                return kzahlC + (decimal)(1.0 / Math.Pow(10, WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().WährungsangabenNKS));
            }

        }
        public decimal KzahlC
        {
            get
            {
                return kzahlC;
            }
            set
            {
                kzahlC = value;
            }
        }
        // gibt den datensatz der Einrichtung aus.
        public int ID
        {
            get
            {
                // Load and Save always address the settings row with key 1.
                return 1;
            }
        }
        // gibt die max artikelnummer der ausgewählten artikel zurück.
        public string Artikelbis
        {
            get
            {
                return artikelbis;
            }
            set
            {
                artikelbis = value;
            }
        }
        // gibt die min artikelnummer der ausgewählten artikel zurück.
        public string Artikelvon
        {
            get
            {
                return artikelvon;
            }
            set
            {
                artikelvon = value;
            }
        }
        public string Query
        {
            get
            {
                return query;
            }
        }

        public string GetQueryString(ABCKennzahlen ABC, bool Variantenid)
        {
            // Both branches build the same three ranges. With kzahlA 1000 and kzahlC 100, a value
            // of 1000 is A, 500 is B, and 100 is C.
            if (verfAuswahl == VerfahrenAuswahl.EinzelPreis)
            {
                //Anhängiger String für die Abfrage nach dem Abc wert
                switch (ABC)
                {
                    case ABCKennzahlen.A:
                        queryString = " HAVING durchschnittlicherPreis >= " + DB_Connection.DecimalToDBDecimal(kzahlA);
                        break;
                    case ABCKennzahlen.B:
                        queryString = " HAVING (durchschnittlicherPreis > " + DB_Connection.DecimalToDBDecimal(kzahlC) + " AND durchschnittlicherPreis <" + DB_Connection.DecimalToDBDecimal(kzahlA) + ")";
                        break;
                    case ABCKennzahlen.C:
                        queryString = " HAVING durchschnittlicherPreis <= " + DB_Connection.DecimalToDBDecimal(kzahlC);
                        break;
                    // ND yields no HAVING clause, so every grouped article is returned.
                    case ABCKennzahlen.ND:
                        queryString = "";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (ABC)
                {
                    case ABCKennzahlen.A:
                        queryString = " HAVING Gesamtsumme >= " + DB_Connection.DecimalToDBDecimal(kzahlA);
                        break;
                    case ABCKennzahlen.B:
                        queryString = " HAVING (Gesamtsumme > " + DB_Connection.DecimalToDBDecimal(kzahlC) + " AND Gesamtsumme <" + DB_Connection.DecimalToDBDecimal(kzahlA) + ")";
                        break;
                    case ABCKennzahlen.C:
                        queryString = " HAVING Gesamtsumme <= " + DB_Connection.DecimalToDBDecimal(kzahlC);
                        break;
                    // The sum branch has no ND case; ND and any other value fall into default and
                    // clear the filter.
                    default:
                        queryString = "";
                        break;
                }
            }

            //-----------------------------------------------------------------------
            //Auswertung Start
            //----------------------------------------------------------------------- 
            query = "SELECT ";
            // The full select returns display columns plus a computed abcWert letter. With
            // Variantenid true, only the measured value and VariantenID are selected.
            if (Variantenid == false)
            {
                // Goods-in quantities count positive and goods-out quantities negative, so the sum
                // is the net quantity moved.
                query += "var.aArtikelNummer, var.aBez, SUM(IF(b.belegtyp=" + (int)BelegFormularTyp.Waren_Eingang + ",eap.fpMenge, -eap.fpMenge)) AS Mengensumme,";

                // ELT picks the unit symbol, name or plural name for eEinheitModus 1, 2 or 3. Any
                // other mode gives NULL, and IFNULL falls back to the symbol.
                query += "IFNULL(ELT(bap.eEinheitModus,eh.aEinheitenzeichen,eh.aBez,eh.aBezeichnungMZ),eh.aEinheitenzeichen) AS aEkEinheit,";            
                // Dividing by fpEKMenge turns the position price into a price per single unit of
                // the purchase factor.
                query += "MIN(eap.fpEinzelPreis/ekf.fpEKMenge) AS minimalerEinzelpreis,Max(eap.fpEinzelPreis/ekf.fpEKMenge) AS maximalerEinzelpreis,";
                query += "AVG(eap.fpeinzelpreis/ekf.fpEKMenge) AS durchschnittlicherPreis,";

                query += "SUM(IF(b.belegtyp=" + (int)BelegFormularTyp.Waren_Eingang + ",eap.fpGesamtPreis,-eap.fpGesamtPreis)) AS Gesamtsumme,";
                if (verfAuswahl == VerfahrenAuswahl.EinzelPreis)
                    query += "IF(AVG(eap.fpeinzelpreis/ekf.fpEKMenge)>=" + DB_Connection.DecimalToDBDecimal(kzahlA) + ",\"A\",IF(AVG(eap.fpeinzelpreis/ekf.fpEKMenge)>" + DB_Connection.DecimalToDBDecimal(kzahlC) + ",\"B\",\"C\")) AS abcWert,";
                else
                    query += "IF(SUM(eap.fpGesamtPreis)>=" + DB_Connection.DecimalToDBDecimal(kzahlA) + ",\"A\",IF(SUM(eap.fpGesamtPreis)>" + DB_Connection.DecimalToDBDecimal(kzahlC) + ",\"B\",\"C\")) AS abcWert,";

                query += "var.VariantenID ";
            }
            else if (verfAuswahl == VerfahrenAuswahl.EinzelPreis)
                query += "AVG(eap.fpeinzelpreis/ekf.fpEKMenge) AS durchschnittlicherPreis,var.VariantenID ";
            else
                query += "SUM(IF(b.belegtyp=" + (int)BelegFormularTyp.Waren_Eingang + ",eap.fpGesamtPreis,-eap.fpGesamtPreis)) AS Gesamtsumme,var.VariantenID ";
            // Receipts are linked to their order positions to reach the article variant and its
            // base article.
            query += "FROM EinkaufBeleg b JOIN EinkaufArtikelPositionen eap ON b.BelegID = eap.BelegID JOIN BestellungArtikelPositionen bap ON bap.BestellungArtikelPositionenID = eap.BestellungArtikelPositionenID ";
            query += "JOIN Varianten var ON var.VariantenID = bap.ArtikelID JOIN Basisartikel ba ON var.BasisArtikelID = ba.BasisArtikelID ";
            if (artikelGruppe != null)
                query += " JOIN ArtikelKategorienzuordnung akz ON var.BasisArtikelID=akz.BasisArtikelID JOIN Kategorien k ON akz.KategorienID=k.KategorienID AND k.KategorienID=" + artikelGruppe.KategorienID.ToString();
            // The purchase factor is LEFT JOINed, but the following inner join on its unit drops
            // positions without a factor.
            query += " LEFT JOIN Einkauffaktor ekf ON bap.EKFaktorID=ekf.EKFaktorID JOIN ppseinheit eh ON eh.EinheitID=ekf.EkEinheitID ";
            // Only goods-in and goods-out receipts count. Alternative positions and
            // bill-of-materials positions are excluded.
            query += "WHERE (b.BelegTyp = " + (int)BelegFormularTyp.Waren_Eingang + " OR b.BelegTyp = " + (int)BelegFormularTyp.Waren_Ausgang + ") AND bap.eAlternativPosition = 0 AND bap.ePositionsTyp<>" + (int)ArtikelTypen.Stückliste;
            if (!String.IsNullOrEmpty(artikelvon))
                query += " AND var.aArtikelNummer>='" + artikelvon.Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (!String.IsNullOrEmpty(artikelbis))
                query += " AND var.aArtikelNummer<='" + artikelbis.Replace("\\", "\\\\").Replace("'", "''") + "'";
            if (zeitraumanfang != null)
                query += " AND b.dateAusgang>='" + zeitraumanfang.ToString() + "'";
            if (zeitraumende != null)
                query += " AND b.dateAusgang<='" + zeitraumende.ToString() + " 23:59:59'";
            // Grouping by article makes the aggregates and the HAVING clause apply per variant.
            query += " GROUP BY bap.ArtikelID" + queryString;

            return query;

        }
        // Prozedur die Tabellen Größten errechnet für das sortieren
        private int GetTabellenGroesse()
        {
            //SQL abfrage
            query = "SELECT COUNT (VariantenID)" +
                        "FROM Varianten";
            // int.Parse throws if the returned text is not a whole number.
            return int.Parse(dbConn.gettext(query));
        }
        // Prozedur zum erstellen einer Heaptabelle
        private void HeapTabelle_Erzeugen()
        {
            //SQL Abfrage 
            String SQLAbfrage = "CREATE TABLE heap_abc TYPE = HEAP" +
                                GetTabellenGroesse().ToString();
            if (dbConn != null)
                // test ob nicht leer
                dbConn.nonquery(SQLAbfrage);
        }
        // Prozedur zum löschen der heap-tabelle
        private void HeapTabelle_Loeschen()
        {
            //SQL Abfrage 
            String SQLAbfrage = "DROP TABLE heap_abc" + GetTabellenGroesse().ToString();
            if (dbConn != null)
                //test ob nicht leer
                dbConn.nonquery(SQLAbfrage);
        }
        // Prozedur zum aktuellen laden der kennzahlen aus der datenbank und die lokelen member.
        private void Load()
        {
            // The reader is disposed when the block ends, even if the exception below is thrown.
            using (DatabaseLibrary.IDataReaderEx reader = dbConn.getResultReaderEx("SELECT * FROM LagerEinrichtung " +
                                                              "WHERE LagerEinrichtungID=" + this.ID.ToString()))
            {
                if (!reader.Read())
                {
                    // Without the settings row the object cannot be built, so the constructor
                    // fails with a translated message.
                    throw new ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Der Datensatz der Einkaufeinrichtung konnte nicht gefunden werden!"));
                }

                kzahlA = reader.GetDecimal("fpObergrenzeA_zuletztVerw");
                // The B limits start from the same stored values as A and C.
                kzahlB1 = reader.GetDecimal("fpObergrenzeA_zuletztVerw");
                kzahlB2 = reader.GetDecimal("fpUntergrenzeC_zuletztVerw");
                kzahlC = reader.GetDecimal("fpUntergrenzeC_zuletztVerw");
            }
        }
        //Muss von der Auswertung aufgerufen werden.
        public void Save()
        {
            try
            {
                // Only the A and C columns are written; KzahlB1 and KzahlB2 are always derived
                // from them on read.
                dbConn.BeginTransaction();
                dbConn.UpdateValues("LagerEinrichtung", "LagerEinrichtungID=" + this.ID.ToString(),
                                    new Parameter("fpObergrenzeA_zuletztVerw", kzahlA),
                                    new Parameter("fpUntergrenzeC_zuletztVerw", kzahlC));
                kzahlB1 = kzahlA;
                kzahlB2 = kzahlC;
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the update before the exception is passed on to the
                // caller.
                dbConn.Rollback();
                throw ex;
            }
        }
    }
}
