/*
 * Decides which Vertreterkonditionen rows apply to a given customer, article, Kst number or parts
 * list, and tests whether numbers, ranges and category trees overlap. Each Test_ method loads
 * candidate condition rows and walks them. A matching row is stepped past with Next, and any other
 * row is deleted, so the returned table holds only the matches. The row checks call the membership
 * helpers, which run their own queries through the connection taken from the user in the
 * constructor. Category membership follows the Kategorien tree through its lft/rgt bounds, with
 * root 2 for customer groups and root 1 for product groups.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Dal;
using KundenModul;
using ProvisionsgruppenModul;

namespace EinkaufsModul.ProvisionsgruppenModul
{
    public class Provision_Hilfsmethoden
    {
        /// <summary>
        /// Kept for the Kategorie objects built in the category checks; the constructor also takes
        /// dbConn from it.
        /// </summary>
        Benutzerverwaltung.User user;
        DB_Connection dbConn;

        public Provision_Hilfsmethoden(Benutzerverwaltung.User user)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
        }

        /// <summary>
        /// Needs both the customer number, for range rows, and the customer's database ID, for
        /// group and area rows.
        /// </summary>
        public ZephirDataTable Test_Kunde_in_welchen_Kundenbereich(string kundennummer, int kundenID)
        {
            ZephirDataTable tbl = new ZephirDataTable(dbConn, "SELECT vertreterID,vertreterKonditionID," +
                "ObjektvonID,aObjektVon,aObjektBis,eVerknuepfung,eArt FROM Vertreterkonditionen WHERE eArt = " +
                KonditionenTyp.Kunde.ID + " OR eArt = " + KonditionenTyp.Kundengruppe.ID +
                " OR eArt = " + KonditionenTyp.Verkaufsgebiet.ID);
            while (!tbl.EOF)
            {
                int objektvonid = tbl.GetNullsafeInt("ObjektvonID");
                KonditionenTyp typ = KonditionenTyp.GetByID(tbl.GetInt32("eArt"));

                // Because && binds tighter than ||, a row is kept if it is a Kunde condition whose
                // range holds kundennummer, or if it has a non-zero ObjektvonID and is a group
                // containing the customer or an area matching the customer's. For example, a Kunde
                // row with range "1000".."1999" and number "1500" is kept, while a Kundengruppe
                // row with ObjektvonID 0 is deleted.
                if (typ == KonditionenTyp.Kunde &&
                    this.Nummer_in_Nummerbereich(tbl.GetString("aObjektvon"), tbl.GetString("aObjektbis"), kundennummer) ||
                    (objektvonid != 0 && ((typ == KonditionenTyp.Kundengruppe && this.Kunde_in_Kundengruppe(objektvonid, kundenID)) ||
                    (typ == KonditionenTyp.Verkaufsgebiet && this.Kunde_in_Verkaufsgebiet(objektvonid, kundenID)))))
                {
                    tbl.Next();
                }
                else
                {
                    // Non-matching rows are deleted from the table, and Next is called only on a
                    // match, so the caller gets back just the kept rows.
                    tbl.CurrentDataRow.Delete();
                }
            }

            return tbl;
        }

        public ZephirDataTable Test_Artikel_in_welchen_Artikelbereich_Warengruppe(string Artikelnummer)
        {
            ZephirDataTable tbl = new ZephirDataTable(dbConn, "select vertreterID,vertreterKonditionID, ObjektvonID, " +
                "aObjektVon, aObjektBis, eVerknuepfung from Vertreterkonditionen where eArt = " + KonditionenTyp.Artikel.ID +
                " or  eArt = " + KonditionenTyp.Warengruppe.ID);
            while (!tbl.EOF)
            {
                // The string range test runs on every row, whatever its eArt, so a Warengruppe row
                // can also match through aObjektVon/aObjektBis; the group test only runs when
                // ObjektvonID is non-zero.
                if ((tbl.GetNullsafeInt("ObjektvonID") != 0 && this.Artikel_in_Warengruppe(tbl.GetInt32("ObjektvonID"), Artikelnummer))
                    || this.Artikel_in_Artikelbereich(tbl.GetString("aObjektVon"), tbl.GetString("aObjektBis"), Artikelnummer))
                {
                    tbl.Next();
                }
                else
                {
                    tbl.CurrentDataRow.Delete();
                }
            }

            return tbl;
        }

        /// <summary>
        /// The condition kind comes from the caller, and every loaded row is judged by the numeric
        /// range only, so kstnummer and both bounds must parse as Int32.
        /// </summary>
        public ZephirDataTable Test_Kst_in_welchen_KstBereich(string kstnummer, global::ProvisionsgruppenModul.KonditionenTyp typ)
        {
            ZephirDataTable tbl = new ZephirDataTable(dbConn, "select vertreterID,vertreterKonditionID, ObjektvonID, " +
                "aObjektVon, aObjektBis, eVerknuepfung from Vertreterkonditionen where eArt = " + typ.ID);
            while (!tbl.EOF)
            {
                if (Nummer_in_Nummerbereich(tbl.GetString("aObjektVon"), tbl.GetString("aObjektBis"), kstnummer))
                {
                    tbl.Next();
                }
                else
                {
                    tbl.CurrentDataRow.Delete();
                }
            }

            return tbl;
        }

        public ZephirDataTable Test_Stückliste_in_welche_Stückliste(int StklstID)
        {
            ZephirDataTable tbl = new ZephirDataTable(dbConn, "select vertreterID, vertreterKonditionID, ObjektvonID, " +
                "aObjektVon, aObjektBis, eVerknuepfung from Vertreterkonditionen where eArt = " +
                global::ProvisionsgruppenModul.KonditionenTyp.Stückliste.ID);
            while (!tbl.EOF)
            {
                // A StklstID of 0 matches nothing, so every row is deleted and an empty table is
                // returned.
                if (tbl.GetNullsafeInt("ObjektvonID") != 0 && StklstID != 0 &&
                    StklstID == tbl.GetNullsafeInt("ObjektvonID"))
                {
                    tbl.Next();
                }
                else
                {
                    tbl.CurrentDataRow.Delete();
                }
            }
            return tbl;
        }

        /// <summary>
        /// Bounds are inclusive and compared as integers: with von "100" and bis "200", nummer
        /// "200" gives true and "201" false. Non-numeric text throws FormatException, and a null
        /// string converts to 0.
        /// </summary>
        public bool Nummer_in_Nummerbereich(string von, string bis, string nummer)
        {
            if (Convert.ToInt32(nummer) >= Convert.ToInt32(von) && Convert.ToInt32(nummer) <= Convert.ToInt32(bis))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the first range lies wholly below von2 or wholly above bis2, so
        /// it is an overlap test that assumes von is not above bis: 100-199 against 200-299 gives
        /// false, 150-250 against 200-299 gives true.
        /// </summary>
        public bool Nummerbereich_in_Nummerbereich(string von1, string bis1, string von2, string bis2)
        {
            if ((Convert.ToInt32(von1) < Convert.ToInt32(von2) && Convert.ToInt32(bis1) < Convert.ToInt32(von2)) ||
                (Convert.ToInt32(von1) > Convert.ToInt32(bis2) && Convert.ToInt32(bis1) > Convert.ToInt32(bis2)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gathers the group and every category strictly inside its lft/rgt bounds in the customer
        /// tree (root 2, no lieferantID), then returns true at the first one that also appears
        /// among the customer's Kundenkategorienzuordnung entries.
        /// </summary>
        public bool Kunde_in_Kundengruppe(int KuGrID, int kundenID)
        {
            WindowsControlLibrary.KategorienControls.Kategorie KuGr = new WindowsControlLibrary.KategorienControls.Kategorie(user, KuGrID);
            string idstr = "KategorienID ";
            System.Collections.IList KIDs = 
                dbConn.getSingleColumn("select " + idstr + " " +
                "from Kategorien where lft > " + KuGr.Left + " and rgt < " +
                KuGr.Right + " and lieferantID is null and root = 2");
            // The group itself is added because the strict lft/rgt bounds exclude it; IDs are
            // compared as strings, so differing boxed types from the two queries still match.
            KIDs.Add(KuGr.KategorienID.ToString());

            System.Collections.IList objIDs = dbConn.getSingleColumn("select " + idstr + " from Kundenkategorienzuordnung where KundenID = "
                    + kundenID);

            for (int i = 0; i < KIDs.Count; i++)
                for (int n = 0; n < objIDs.Count; n++)
                    if (KIDs[i].ToString() == objIDs[n].ToString())
                        return true;

            return false;
        }

        public bool Kundenbereich_in_Kundengruppe(string kundenID1, string kundenID2, int KuGrID)
        {
            // Despite their names, kundenID1 and kundenID2 are parsed as Int64 and compared with
            // kunden.Nummer; BETWEEN includes both ends. The method stops at the first customer in
            // the group, and an empty range gives false.
            ZephirDataTable krs = new ZephirDataTable(dbConn, "SELECT KundenID FROM kunden WHERE Nummer BETWEEN " + Convert.ToInt64(kundenID1) + " AND " + Convert.ToInt64(kundenID2));
            while (!krs.EOF)
            {
                if (Kunde_in_Kundengruppe(KuGrID, krs.GetInt32("KundenID")))
                    return true;
                krs.Next();
            }
            return false;
        }

        /// <summary>
        /// Reads the customer's VerkaufsgebietID as text and compares it numerically; a null text
        /// converts to 0, so such a customer only matches VerKaGebID 0.
        /// </summary>
        public bool Kunde_in_Verkaufsgebiet(int VerKaGebID, int kundenID)
        {
            string idstr = "VerkaufsgebietID";
            string VKGID = dbConn.gettext("select " + idstr + " from kunden where kundenID = " + kundenID);

            if (Convert.ToInt32(VKGID) == VerKaGebID)
                return true;

            return false;
        }

        /// <summary>
        /// Same search as Kundenbereich_in_Kundengruppe, using &gt;= and &lt;= on Nummer and ending
        /// at the first customer in the given sales area.
        /// </summary>
        public bool Kundenbereich_in_Verkaufsgebiet(string kundenID1, string kundenID2, int VerKaGebID)
        {
            ZephirDataTable krs = new ZephirDataTable(dbConn, "select KundenID from Kunden where Nummer >= " +
                Convert.ToInt64(kundenID1) + " and Nummer <= " + Convert.ToInt64(kundenID2));
            while (!krs.EOF)
            {
                if (Kunde_in_Verkaufsgebiet(VerKaGebID, krs.GetInt32("KundenID")))
                    return true;
                krs.Next();
            }
            return false;
        }

        /// <summary>
        /// True when KuGrID1 is KuGrID2 itself or lies anywhere below it in the customer category
        /// tree; comparing by ToString lets the added int and the queried values compare alike.
        /// </summary>
        public bool Kundengruppe_in_Kundengruppe(int KuGrID1, int KuGrID2)
        {
            WindowsControlLibrary.KategorienControls.Kategorie KuGr = new WindowsControlLibrary.KategorienControls.Kategorie(user, KuGrID2);
            string idstr = "KategorienID";

            System.Collections.IList KIDs = dbConn.getSingleColumn("select " + idstr + " from Kategorien where lft > " +
                KuGr.Left + " and rgt < " + KuGr.Right + " and lieferantID is null and root = 2");
            KIDs.Add(KuGrID2);

            for (int i = 0; i < KIDs.Count; i++)
                if (KIDs[i].ToString() == KuGrID1.ToString())
                    return true;

            return false;
        }

        /// <summary>
        /// Compares strings, not numbers, with inclusive ends: "A20" lies between "A100" and "A300"
        /// because '2' sorts after '1' and before '3'.
        /// </summary>
        public bool Artikel_in_Artikelbereich(string von, string bis, string stringnummer)
        {
            return von.CompareTo(stringnummer) <= 0 && bis.CompareTo(stringnummer) >= 0;
        }

        public bool Artikelbereich_in_Artikelbereich(string von1, string bis1, string von2, string bis2)
        {
            return (von1.CompareTo(von2) != -1 || bis1.CompareTo(von2) != -1) && (von1.CompareTo(bis2) != 1 ||
                bis1.CompareTo(bis2) != 1);
        }

        /// <summary>
        /// Fetches the variant article numbers within the text range and returns true at the first
        /// one whose article is in the product group; no variants in range gives false.
        /// </summary>
        public bool Artikelbereich_in_Warengruppe(string von, string bis, int WaGrID)
        {
            string idstr = "aArtikelnummer ";
            ZephirDataTable arts = new ZephirDataTable(dbConn, "select " + idstr + " from varianten where " + idstr + " >= '" + SqlText(von) + "' and " + idstr + " <= '" + SqlText(bis) + "'");
            while (!arts.EOF)
            {
                if (Artikel_in_Warengruppe(WaGrID, arts.GetString("aArtikelnummer")))
                    return true;
                arts.Next();
            }

            return false;
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the text stays one quoted SQL literal, e.g.
        /// 12'A becomes 12''A; null passes through unchanged.
        /// </summary>
        private static string SqlText(string text)
        {
            if (text == null)
                return null;
            return text.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Only categories assigned directly to the base article count, with no walk of sub-groups;
        /// an article number that can't be loaded gives false instead of an exception.
        /// </summary>
        public bool Artikel_in_Warengruppe(int WarGrID, string Artikelnummer)
        {
            try
            {
                WaWi.Artikel.Artikelstamm.Artikel art = WaWi.Artikel.Artikelstamm.Artikel.Load(Artikelnummer);
                foreach (WindowsControlLibrary.KategorienControls.Kategorie wg in art.BasisArtikel.KategorienListe.Items)
                    if (wg.KategorienID == WarGrID)
                        return true;
                return false;
            }
            catch (ZephirRecordNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Mirrors Kundengruppe_in_Kundengruppe on the product category tree (root 1): true when
        /// WarGrID1 equals WarGrID2 or sits inside its lft/rgt bounds.
        /// </summary>
        public bool Warengruppe_in_Warengruppe(int WarGrID1, int WarGrID2)
        {
            WindowsControlLibrary.KategorienControls.Kategorie WarGr = new WindowsControlLibrary.KategorienControls.Kategorie(user, WarGrID2);
            string idstr = "KategorienID";
            System.Collections.IList WGIDs = dbConn.getSingleColumn("select " + idstr + " from Kategorien where lft > "
                + WarGr.Left + " and rgt < " + WarGr.Right + " and lieferantID is null and root = 1");

            WGIDs.Add(WarGrID2);

            for (int i = 0; i < WGIDs.Count; i++)
                if (WGIDs[i].ToString() == WarGrID1.ToString())
                    return true;

            return false;
        }
    }
}
