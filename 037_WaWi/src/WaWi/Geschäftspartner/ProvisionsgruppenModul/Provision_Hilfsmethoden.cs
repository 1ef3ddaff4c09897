/*
 * Answers membership questions for commission conditions. It checks whether an article, article
 * range, customer or customer range falls into an article range, Warengruppe, Kundengruppe or
 * Verkaufsgebiet. It also finds which conditions of active representatives apply to a given
 * article, cost centre, Stückliste or customer. Group checks walk a nested-set category tree by
 * lft/rgt bounds, and range checks compare either as strings or as integers. The range-to-group
 * checks loop over matching rows and stop at the first hit. The Test_ methods load candidate rows
 * from Vertreterkonditionen and delete those that don't match, returning the filtered table, with
 * all SQL sent through the connection taken from the constructor's User.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.KategorienControls;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using WaWi;

using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    public class Provision_Hilfsmethoden
    {
        /// <summary>
        /// Passed to each Kategorie constructor when a group's lft/rgt bounds are loaded.
        /// </summary>
        private User user;
        /// <summary>
        /// Connection for every query in this class, taken from the user at construction.
        /// </summary>
        private DB_Connection dbConn;


        public Provision_Hilfsmethoden(User User)
        {
            user = User;
            dbConn = User.Datenbankverbindung;
        }


        /// <summary>
        /// Culture-sensitive string comparison with both bounds inclusive, not numeric: for Von
        /// "100" and Bis "200", "1500" is inside because '1' sorts before '2', while "50" is
        /// outside because '5' sorts after '2'.
        /// </summary>
        public bool Artikel_in_Artikelbereich(string Von, string Bis, string Stringnummer)
        {
            if ((Von.CompareTo(Stringnummer) <= 0) && !(Bis.CompareTo(Stringnummer) < 0))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Compares WarGrID only with the IDs in the base article's KategorienListe, without
        /// walking sub-categories; an article number that can't be loaded counts as not in the
        /// group.
        /// </summary>
        public bool Artikel_in_Warengruppe(int WarGrID, string Artikelnummer)
        {
            try
            {
                Artikel artikel = Artikel.Load(Artikelnummer);
                foreach (Kategorie kategorie in artikel.BasisArtikel.KategorienListe.Items)
                {
                    if (kategorie.KategorienID == WarGrID)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (ZephirRecordNotFoundException)
            {
                // Wenn der Artikel nicht existiert, liegt er nicht in der Warengruppe.
                return false;
            }
        }


        /// <summary>
        /// Overlap test that returns false only when both bounds of range 1 compare as -1 against
        /// Von2 or both compare as 1 against Bis2, otherwise true, so touching bounds count:
        /// "A"–"C" and "C"–"F" give true, "A"–"B" and "C"–"F" give false.
        /// </summary>
        public bool Artikelbereich_in_Artikelbereich(string Von1, string Bis1, string Von2, string Bis2)
        {
            if ((Von1.CompareTo(Von2) == -1) && (Bis1.CompareTo(Von2) == -1) || 
                (Von1.CompareTo(Bis2) == 1) && (Bis1.CompareTo(Bis2) == 1))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Selects variants whose aArtikelnummer lies between Von and Bis in the database's string
        /// ordering, loads each article and returns true at the first one found in WaGrID; no
        /// matching variant gives false, and wide ranges cost one article load per variant.
        /// </summary>
        public bool Artikelbereich_in_Warengruppe(string Von, string Bis, int WaGrID)
        {
            
            string dasArtNr = "aArtikelnummer ";
            // SqlText doubles single quotes so each bound stays inside its string literal.
            ZephirDataTable dt = new ZephirDataTable(dbConn, "SELECT " + dasArtNr + " FROM varianten WHERE " + dasArtNr + " >= '" + SqlText(Von) + "' AND " + dasArtNr + " <= '" + SqlText(Bis) + "'");
            while (!dt.EOF)
            {
                // nach dem DataTable Set muss die erste Such-Methode für die Artikelnummer benutzt werden! da unterschiedliche Spaltenbezeichnung!
                if (Artikel_in_Warengruppe(WaGrID, dt.GetString("aArtikelnummer")))
                {
                    return true;
                }
                dt.Next();
            }
            return false;
        }


        /// <summary>
        /// True when the customer is assigned to KuGrID itself or to any category below it in the
        /// root 2 tree.
        /// </summary>
        public bool Kunde_in_Kundengruppe(int KuGrID, int kundenID)
        {
            Kategorie KuGr1 = new Kategorie(user, KuGrID);

            string dasKuGrID = "KategorienID ";
            // Nested-set lookup: descendants have lft greater and rgt smaller than the group's own
            // bounds, limited to rows in root 2 without a lieferantID.
            IList abknick = dbConn.getSingleColumn("SELECT " + dasKuGrID + " FROM Kategorien WHERE lft > " + KuGr1.Left.ToString() + " AND rgt < " +
                                                    KuGr1.Right.ToString() + " AND lieferantID IS NULL AND root = 2", false,
                                                    null);

            // The group's own ID is added so a direct assignment to KuGrID also matches.
            abknick.Add(KuGr1.KategorienID.ToString());
            IList abzugleich = dbConn.getSingleColumn("SELECT " + dasKuGrID + " FROM Kundenkategorienzuordnung WHERE KundenID = " + kundenID.ToString());

            for (int x1 = 0; x1 < abknick.Count; x1++)
            {
                for (int x2 = 0; x2 < abzugleich.Count; x2++)
                {

                    // Both sides are compared through ToString, so the match doesn't depend on the
                    // value types the two column lists hold.
                    if (abknick[x1].ToString() == abzugleich[x2].ToString())
                    {
                        return true;
                    }
                    else
                    {
                        continue;
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Plain equality of the customer's single VerkaufsgebietID with VerKaGebID, one query per
        /// call.
        /// </summary>
        public bool Kunde_in_Verkaufsgebiet(int VerKaGebID, int KundenID)
        {
            string dasVerKaGebID = "VerkaufsgebietID";
            int kundenVerkaufsGebID = Convert.ToInt32(dbConn.gettext("SELECT " + dasVerKaGebID + " FROM kunden WHERE kundenID = " + KundenID.ToString(), null));
            if (kundenVerkaufsGebID == VerKaGebID)
            {
                return true;

            }
            else
            {
                return false;
            }
        }


        public bool Kundenbereich_in_Kundengruppe(string KundenID1, string KundenID2, int KuGrID)
        {
            // BETWEEN is inclusive; SqlZahl turns a non-numeric bound into NULL, which makes
            // BETWEEN match no row and the result false.
            ZephirDataTable dt1 = new ZephirDataTable(dbConn, "SELECT KundenID FROM kunden WHERE Nummer BETWEEN " + SqlZahl(KundenID1) + " AND " + SqlZahl(KundenID2));
            while (!dt1.EOF)
            {

                // Returns at the first customer in the group, so each customer scanned before it
                // costs the several queries of Kunde_in_Kundengruppe.
                if (Kunde_in_Kundengruppe(KuGrID, dt1.GetInt32("KundenID")))
                {
                    return true;
                }

                dt1.Next();
            }
            return false;
        }


        public bool Kundenbereich_in_Verkaufsgebiet(string KundenID1, string KundenID2, int VerKaGebID)
        {
            // Same scan as Kundenbereich_in_Kundengruppe, inclusive on both ends, but checking
            // each customer's Verkaufsgebiet.
            ZephirDataTable dt1 = new ZephirDataTable(dbConn, "SELECT KundenID FROM Kunden WHERE Nummer >= " + SqlZahl(KundenID1) + " AND Nummer <= " + SqlZahl(KundenID2));
            while (!dt1.EOF)
            {
                if (Kunde_in_Verkaufsgebiet(VerKaGebID, dt1.GetInt32("KundenID")))
                {
                    return true;
                }
                dt1.Next();
            }
            return false;
        }


        /// <summary>
        /// True when KuGrID1 is KuGrID2 or lies below it in the root 2 tree; KuGrID2 is the
        /// enclosing group, so swapping the arguments changes the answer.
        /// </summary>
        public bool Kundengruppe_in_Kundengruppe(int KuGrID1, int KuGrID2)
        {
            Kategorie KuGru1 = new Kategorie(user, KuGrID2);
            string dasKuGrID = "KategorienID";
            IList abknickung = dbConn.getSingleColumn("SELECT " + dasKuGrID + " FROM Kategorien WHERE lft > " + KuGru1.Left.ToString() + " AND rgt < " +
                                                    KuGru1.Right.ToString() + " AND lieferantID IS NULL AND root = 2");

            // Added as an int while query values are compared via ToString, so either type
            // matches.
            abknickung.Add(KuGrID2);
            for (int i = 0; i < abknickung.Count; i++)
            {
                if (abknickung[i].ToString() == KuGrID1.ToString())
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Keeps only the Artikel and Warengruppe conditions of active representatives that the
        /// article falls under, deleting the rest.
        /// </summary>
        public ZephirDataTable Test_Artikel_in_welchen_Artikelbereich_Warengruppe(string Artikelnummer)
        {
            //ArtikelNUmmer | welchem Artikelbereich | in welcher Warengruppe

            ZephirDataTable dt5 = new ZephirDataTable(dbConn, "SELECT vk.vertreterID,vk.vertreterKonditionID, vk.ObjektvonID, vk.aObjektVon, vk.aObjektBis, vk.eVerknuepfung FROM Vertreterkonditionen vk JOIN Vertreter v ON vk.VertreterID = v.VertreterID WHERE (eArt = " + KonditionenTyp.Artikel.ID.ToString() + " OR " + " " +
                
                "eArt = " + KonditionenTyp.Warengruppe.ID.ToString() + ")" + AktivRestriktion());

            while (!dt5.EOF)
            {
                
                // && binds tighter than ||: a row is kept when its nonzero ObjektvonID is a group
                // holding the article, or when the article number lies in its
                // aObjektVon–aObjektBis string range, whatever its eArt.
                if ((dt5.GetNullsafeInt("ObjektvonID") != 0) && Artikel_in_Warengruppe(dt5.GetInt32("ObjektvonID"), Artikelnummer) || Artikel_in_Artikelbereich(dt5.GetString("aObjektVon"), dt5.GetString("aObjektBis"), Artikelnummer))
                {
                    dt5.Next();
                }
                else
                {
                    // Next is called only for kept rows, so the loop depends on Delete moving past
                    // the current row or reaching EOF.
                    dt5.CurrentDataRow.Delete();
                }
            }
            return dt5;
        }


        /// <summary>
        /// Keeps conditions of type Typ whose aObjektVon–aObjektBis range holds Kstnummer as an
        /// integer; non-numeric text makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public ZephirDataTable Test_Kst_in_welchen_KstBereich(string Kstnummer, KonditionenTyp Typ)
        {
            //Kostenstelle | welchem Kostenstellenbereich

            ZephirDataTable dt6 = new ZephirDataTable(dbConn, "SELECT vk.vertreterID,vk.vertreterKonditionID, vk.ObjektvonID, vk.aObjektVon, vk.aObjektBis, vk.eVerknuepfung FROM Vertreterkonditionen vk JOIN Vertreter v ON vk.VertreterID = v.VertreterID WHERE (eArt = " + Typ.ID.ToString()  + ")" + AktivRestriktion());
            while (!dt6.EOF)
            {
                if (Nummer_in_Nummerbereich(dt6.GetString("aObjektVon"), dt6.GetString("aObjektBis"), Kstnummer))
                {
                    dt6.Next();
                    continue;
                }
                dt6.CurrentDataRow.Delete();
            }
            return dt6;
        }


        public ZephirDataTable Test_Stückliste_in_welche_Stückliste(int StklstID)
        {
            //Stückliste | in welche Stückliste

            ZephirDataTable dt7 = new ZephirDataTable(dbConn, "SELECT vk.vertreterID, vk.vertreterKonditionID, vk.ObjektvonID, " +
                                                            "vk.aObjektVon, vk.aObjektBis, vk.eVerknuepfung FROM Vertreterkonditionen vk JOIN Vertreter v ON vk.VertreterID = v.VertreterID WHERE (eArt = " + KonditionenTyp.Stückliste.ID.ToString() + ")" + AktivRestriktion());

            while (!dt7.EOF)
            {
                // Passing 0 as StklstID deletes every row and returns an empty table.
                if ((dt7.GetNullsafeInt("ObjektvonID") != 0) && (StklstID != 0) && (StklstID == dt7.GetNullsafeInt("ObjektvonID")))
                {
                    dt7.Next();
                    continue;
                }
                dt7.CurrentDataRow.Delete();
            }
            return dt7;
        }

        /// <summary>
        /// Kundennummer feeds the numeric range test of Kunde rows and KundenID the group and
        /// Verkaufsgebiet lookups, so both must identify the same customer.
        /// </summary>
        public ZephirDataTable Test_Kunde_in_welchen_Kundenbereich(string Kundennummer, int KundenID)
        {
            //Kundennummer | welcher Kundenbereich

            ZephirDataTable dt8 = new ZephirDataTable(dbConn, "SELECT vk.vertreterID,vk.vertreterKonditionID,vk.ObjektvonID,vk.aObjektVon,vk.aObjektBis,vk.eVerknuepfung,vk.eArt FROM Vertreterkonditionen vk " +
                                                                "JOIN Vertreter v ON vk.VertreterID = v.VertreterID " +
                                                                "WHERE (eArt = " + KonditionenTyp.Kunde.ID.ToString() + " OR " +
                                                                "eArt = " + KonditionenTyp.Kundengruppe.ID.ToString() + " OR " +
                                                                "eArt = " + KonditionenTyp.Verkaufsgebiet.ID.ToString() + ")" + AktivRestriktion());

            while (!dt8.EOF)
            {
                int dasObjektID = dt8.GetNullsafeInt("ObjektvonID");
                KonditionenTyp dieArt = KonditionenTyp.GetByID(dt8.GetInt32("eArt"));
                // Kunde rows match by number range, while Kundengruppe and Verkaufsgebiet rows
                // need a nonzero ObjektvonID and match by subtree membership or an equal
                // Verkaufsgebiet, costing extra queries per row.
                if ((dieArt == KonditionenTyp.Kunde) && Nummer_in_Nummerbereich(dt8.GetString("aObjektvon"), dt8.GetString("aObjektbis"), Kundennummer) 
                    || ((dasObjektID != 0) && ((dieArt == KonditionenTyp.Kundengruppe ) && Kunde_in_Kundengruppe(dasObjektID, KundenID) || (dieArt == KonditionenTyp.Verkaufsgebiet && Kunde_in_Verkaufsgebiet(dasObjektID, KundenID)))))
                {
                    dt8.Next();
                    continue;
                }
                else
                {
                    dt8.CurrentDataRow.Delete();
                }
            }
            return dt8;
        }

        /// <summary>
        /// Same subtree test as Kundengruppe_in_Kundengruppe but in the root 1 tree: true when
        /// WarGrID1 is WarGrID2 or below it.
        /// </summary>
        public bool Warengruppe_in_Warengruppe(int WarGrID1, int WarGrID2)
        {
            //Warengruppe | in welche Warengruppe

            Kategorie werk = new Kategorie(user, WarGrID2);

            string dasWarGrID = "KategorienID";
            IList warengruppenAbschnitt = dbConn.getSingleColumn("select " + dasWarGrID + " FROM Kategorien WHERE lft > " + werk.Left.ToString() + " AND rgt < " +
                                                                    werk.Right.ToString() + " AND lieferantID IS NULL AND root = 1");
            warengruppenAbschnitt.Add(WarGrID2);
            for (int i = 0; i < warengruppenAbschnitt.Count; i++)
            {
                if (warengruppenAbschnitt[i].ToString() == WarGrID1.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        static string AktivRestriktion()
        {
            // Appended after the closing parenthesis of each eArt filter and relies on the
            // Vertreter join being aliased v.
            return " AND v.bAktiv = 1";
        }

        static string SqlText(string wert)
        {
            // O'Brien becomes O''Brien for use inside a quoted literal; null becomes an empty
            // string, giving a bound of ''.
            return wert == null ? "" : wert.Replace("'", "''");
        }

        static string SqlZahl(string wert)
        {
            long zahl;
            // Only a parsed long reaches the SQL: " 42 " becomes 42, "12a" becomes NULL.
            return long.TryParse(wert, out zahl) ? zahl.ToString(CultureInfo.InvariantCulture) : "NULL";
        }

        static public bool Nummer_in_Nummerbereich(string Von, string Bis, string Nummer)
        {
            // Integer comparison, inclusive on both ends, unlike the string test in
            // Artikel_in_Artikelbereich: "5" lies in "1"–"10" here but not there; non-numeric text
            // or values beyond int range make Convert.ToInt32 throw.
            if( (Convert.ToInt32(Nummer) >= Convert.ToInt32(Von)) && (Convert.ToInt32(Nummer) <= Convert.ToInt32(Bis)))
            {
                return true;
            }
            return false;
        }

        static public bool Nummerbereich_in_Nummerbereich(string Von1, string Bis1, string Von2, string Bis2)
        {
            // Integer overlap test where touching bounds count: 1–5 and 5–9 give true, 1–4 and 5–9
            // give false.
            if((Convert.ToInt32(Von1) < Convert.ToInt32(Von2) && Convert.ToInt32(Bis1) < Convert.ToInt32(Von2))
                || (Convert.ToInt32(Von1) > Convert.ToInt32(Bis2) && Convert.ToInt32(Bis1) > Convert.ToInt32(Bis2)))
            {
                return false;
            }
            return true;
        }
    }
}
