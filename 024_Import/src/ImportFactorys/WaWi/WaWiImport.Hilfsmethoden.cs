/*
 * Helper lookups and calculations used by the WaWi import. The ID finders escape the given number,
 * treat null as an empty number, return the first matching ID and throw an ApplicationException
 * with a translated message when nothing matches. ArtikelAusKategorien collects supplier catalog
 * entries for a set of categories. When none exist, it creates them for a default supplier from
 * the articles of those categories. Update_Stückliste recomputes a parts list's net and purchase
 * totals from its positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege;
using WaWi.Geschäftspartner;
using WaWi.Stückliste;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
namespace Import.ImportFactorys.WaWi
{
    public partial class WaWiImport 
    {
        /// <summary>
        /// If several projects share a number, the query has no ORDER BY, so which ID comes first
        /// is up to the database.
        /// </summary>
        public static int ProjektIDFinden(String Projektnummer)
        {
            IList items = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw("Select ProjektID from projekte where Nummer=\"" + DatabaseLibrary.DbTools.Escape(Projektnummer ?? "") + "\"", new DatabaseLibrary.Parameter[] { });

            if (items.Count > 0)
                return Int32.Parse(items[0].ToString());
            throw new System.ApplicationException(Sprachtools.Translate("Die angegebene Projektnummer konnte nicht gefunden werden"));
        }

        /// <summary>
        /// Gathers the catalog entries for the given categories into KatalogArtikelListe as soon as
        /// it is constructed; callers only read that list afterwards.
        /// </summary>
        private class ArtikelAusKategorien
        {

            public List<Lieferantenkatalog> KatalogArtikelListe = new List<Lieferantenkatalog>();

            public ArtikelAusKategorien(List<int> KategorieIDs, Lieferant DefaultLieferant, Fehlerdatei Fehlerdatei)
            {
                {

                    // Without this check, KategorieIDs[0] below would throw for an empty list, so
                    // construction stops here and leaves the list empty.
                    if (KategorieIDs.Count == 0)
                        return;
                    // The IN list is built by appending each ID, e.g. IDs 3 and 7 give IN (3,7);
                    // the values are ints, so no escaping is needed.
                    String Abfrage = "SELECT DISTINCT lieferantenartikelstammid FROM lieferantenartikelkategorienzuordnung WHERE Kategorienid IN (" + KategorieIDs[0].ToString();
                    for (int i = 1; i < KategorieIDs.Count; i++)
                        Abfrage += "," + KategorieIDs[i].ToString();
                    Abfrage += ")";
                    using (DatabaseLibrary.IDataReaderEx dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(Abfrage, new DatabaseLibrary.Parameter[] { }))
                    {
                        while (dr.Read())
                        {
                            KatalogArtikelListe.Add(new Lieferantenkatalog(dr.GetInt32("lieferantenartikelstammid")));
                        }
                    }
                    // Articles are only turned into catalog entries when the categories hold no
                    // catalog entries at all and a default supplier was given; otherwise the list
                    // stays as read.
                    if (KategorieIDs.Count > 0 && KatalogArtikelListe.Count == 0 && DefaultLieferant != null)
                    {
                        Abfrage = "SELECT DISTINCT basisartikelid FROM artikelkategorienzuordnung WHERE Kategorienid IN (" + KategorieIDs[0].ToString();
                        for (int i = 1; i < KategorieIDs.Count; i++)
                            Abfrage += "," + KategorieIDs[i].ToString();
                        Abfrage += ")";
                        List<global::WaWi.Artikel.Artikelstamm.Artikel> alleArtikel = new List<global::WaWi.Artikel.Artikelstamm.Artikel>();
                        using (DatabaseLibrary.IDataReaderEx dr = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(Abfrage, new DatabaseLibrary.Parameter[] { }))
                        {
                            while (dr.Read())
                            {
                                // A base article that fails to load is skipped silently, so the
                                // later loop only sees articles whose default variant could be
                                // built.
                                try
                                {
                                    alleArtikel.Add(new global::WaWi.Artikel.Artikelstamm.BasisArtikel(WindowsControlLibrary.Benutzerverwaltung.User.Current, dr.GetInt32("basisartikelid")).DefaultVariante);
                                }
                                catch
                                {
                                }
                            }
                        }

                        foreach (global::WaWi.Artikel.Artikelstamm.Artikel A in alleArtikel)
                        {
                            try
                            {
                                // Each article gets its own transaction, so a failure rolls back
                                // just that article's catalog entry and category links, while
                                // earlier articles stay committed.
                                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
                                Lieferantenkatalog Eintrag = new Lieferantenkatalog();
                                // The order number is built from the current time as text, whose
                                // format follows the current culture settings.
                                string now = System.DateTime.Now.ToString();
                                // The underscore in the LIKE pattern matches any single character,
                                // including the space used in new numbers, so this finds the
                                // latest entry created in the same second. Appending '!' to that
                                // entry's number keeps numbers unique: a second entry in that
                                // second gets one trailing '!' and a third gets two.
                                Abfrage =
                                                    "SELECT aBestellnummer FROM lieferantenartikelstamm WHERE aBestellnummer LIKE '!IMPORT_" +
                                                    DatabaseLibrary.DbTools.Escape(now) +
                                                    "%' ORDER BY lieferantenartikelstammid DESC LIMIT 1";
                                using (DatabaseLibrary.IDataReaderEx drLast = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(Abfrage, new DatabaseLibrary.Parameter[] { }))
                                {
                                    if (drLast.Read())
                                    {
                                        Eintrag.Bestellnummer = drLast.GetString("aBestellnummer") + "!";
                                    }
                                    else
                                    {
                                        Eintrag.Bestellnummer = "!IMPORT " + now;
                                    }
                                }
                                Eintrag.Lieferant = DefaultLieferant;
                                Eintrag.Artikel = A;
                                Eintrag.EinkaufKonsignation = A.EinkaufKonsignation;
                                Eintrag.VerkaufKonsignation = A.VerkaufKonsignation;
                                Eintrag.Bezeichnung1 = A.Bezeichnung;
                                Eintrag.Bezeichnung2 = A.Beschreibung;
                                // The purchase unit and the purchase-to-stock factor come from the
                                // base article rather than the variant.
                                Eintrag.WaWiEinheit = A.BasisArtikel.EkEinheit;
                                Eintrag.FaktorEkZuLager = A.BasisArtikel.FaktorEkZuLagerZurAnzeige;
                                Eintrag.Preisvorschlagen = true;
                                // Save runs before the category links below, which insert
                                // Eintrag.ID.
                                Eintrag.Save();
                                Eintrag.LeaveEditmode();
                                KatalogArtikelListe.Add(Eintrag);
                                // Copies every category of the article's base article onto the new
                                // catalog entry, not only the categories that were asked for.
                                using (DatabaseLibrary.IDataReaderEx drZuo = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT DISTINCT Kategorienid FROM artikelkategorienzuordnung WHERE basisartikelid=" + A.BasisArtikel.ID.ToString(), new DatabaseLibrary.Parameter[] { }))
                                {
                                    while (drZuo.Read())
                                    {
                                        User.Current.Datenbankverbindung.nonquery("INSERT INTO lieferantenartikelkategorienzuordnung (kategorienid,lieferantenartikelstammid) VALUES (" + drZuo.GetInt32("Kategorienid").ToString() + "," + Eintrag.ID.ToString() + ")", new DatabaseLibrary.Parameter[] { });
                                    }
                                }
                                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                                Fehlerdatei.Hinzufügen("Preisliste Meldung: Katalogartikel " + Eintrag.Bestellnummer + " erstellt");
                            }
                            catch
                            {
                                // Any exception in the steps above, including one from saving,
                                // undoes the transaction and is logged only as a message, so the
                                // loop continues with the next article.
                                WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                                Fehlerdatei.Hinzufügen("Preisliste Meldung: Katalogartikel konnte nicht erstellt werden");
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Restricts tax keys to the chart of accounts set in the fibuparameter row with ID 1, so a
        /// number used in several charts resolves to the one configured there.
        /// </summary>
        private static int SteuerschlüsselIDFinden(String SteuerschlüsselNummer)
        {
            IList Ids = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw("SELECT SteuerschluesselID " +
                                                                                              "FROM steuerschluessel s " +
                                                                                              "JOIN fibuparameter fb ON s.SKRNummer=fb.eSKR AND fb.FiBuParameterID=1 " +
                                                                                              "WHERE s.Nummer=\"" +
                                                                                              DatabaseLibrary.DbTools.Escape(SteuerschlüsselNummer ?? "") +
                                                                                              "\"", new DatabaseLibrary.Parameter[] { }
                                );
            if (Ids.Count > 0)
                return Int32.Parse(Ids[0].ToString());
            else
                throw new System.ApplicationException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Die angegebene Steuerschlüsselnummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Looks up a parts list by its aNummer column, following the same first-match-or-throw
        /// pattern as ProjektIDFinden.
        /// </summary>
        private static int StücklistenIDFinden(String StücklistenNummer)
        {
            IList items = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getSingleColumn_Raw("Select StuecklistenID from stuecklisten where aNummer=\"" + DatabaseLibrary.DbTools.Escape(StücklistenNummer ?? "") + "\"", new DatabaseLibrary.Parameter[] { });
            if (items.Count > 0)
                return Int32.Parse(items[0].ToString());
            throw new System.ApplicationException(Sprachtools.Translate("Die angegebene Stücklistennummer konnte nicht gefunden werden"));
        }
        /// <summary>
        /// Walks every position from the first row to EOF and sums only article, free-text and
        /// working-time positions; other position types add nothing.
        /// </summary>
        private static void Update_Stückliste(global::WaWi.Stückliste.Stückliste Stklst)
        {
            int waid = Stklst.DataTable.Cursor;
            decimal NetSum = 0;
            decimal EinkaufsSum = 0;
            Stklst.DataTable.First();
            while (!Stklst.DataTable.EOF)
            {
                StücklistenPosition x = Stklst.Current;
                if (x.Art == PositionsTyp.Artikel || x.Art == PositionsTyp.Freitext || x.Art == PositionsTyp.ArbeitszeitPosition)
                {
                    // The net value is price times quantity less the discount percentage: 10 × 3 =
                    // 30 with Rabatt 10 gives 30 − 3 = 27. The purchase total uses EkPreis times
                    // quantity with no discount.
                    decimal Temp = x.Einzelpreis * x.Menge;
                    if (x.Rabatt != 0)
                        Temp -= ((Temp * x.Rabatt) / 100);

                    NetSum += Temp;
                    EinkaufsSum += x.EkPreis * x.Menge;
                }
                Stklst.DataTable.Next();
            }

            // The totals are only assigned when they differ from the stored values, so an
            // unchanged list receives no writes.
            if (Stklst.SL_Netto != NetSum)
            {
                Stklst.SL_Netto = NetSum;
            }
            if (Stklst.SL_EkPreis != EinkaufsSum)
            {
                Stklst.SL_EkPreis = EinkaufsSum;
            }
        }
    }
}
