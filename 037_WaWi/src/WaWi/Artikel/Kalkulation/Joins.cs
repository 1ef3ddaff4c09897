/*
 * Builds the standard set of table joins for a user-defined report and stores them. The one method
 * first saves the report, then adds join entries to report.TableJoins in dependency order, and
 * finally saves every entry in that collection. Each entry names a table with an alias, a join
 * type, the earlier entry it attaches to and the bound field that links them. When iskatalog is
 * false, the chain starts at the variants table and reaches base articles, categories,
 * manufacturer, supplier, images and the long and short description texts. When it is true, the
 * chain starts at the supplier article master and reaches variants, supplier, categories and the
 * supplier's address.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WaWi.Berichtsgenerator;

using Fenvito.Dal;
using Fenvito.Dal.Schema;

namespace WaWi.Artikel.Kalkulation
{
    /// <summary>
    /// Zusammenfassung für Joins.
    /// </summary>
    public sealed class Joins
    {
        #region Konstruktor
        // es existieren keine Instanzen dieser Klasse
        private Joins() {}
        #endregion

        #region Methoden
        /// <summary>
        /// Standardpaare und Textzuordnung, wenn es ein BenutzerReport nicht auf Katalog ist
        /// </summary>
        public static void StandardJoinsEinfügen(BenutzerReport report, bool iskatalog)
        {
            // The report is saved before any join is created for it. The joins are saved only at
            // the end of this method.
            report.Save();


            if (!iskatalog)
            {
                // The first entry gets no join type, join table or join column, unlike every later
                // entry in this branch. The other entries attach to it directly or through other
                // entries.
                TableJoin tTableVarianten = new TableJoin(report);
                tTableVarianten.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                report.TableJoins.Add(tTableVarianten);

                TableJoin tTableBasisartikel = new TableJoin(report);
                tTableBasisartikel.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Basisartikel).CreateAlias("ba");
                // This is the only inner join in this branch. Every later entry is a left join, so
                // a base-article row with no match in those tables still appears, with empty
                // columns.
                tTableBasisartikel.JoinType = JoinType.InnerJoin;
                tTableBasisartikel.JoinTabelle = tTableVarianten;
                // The link field can be bound on either side of the join. Here it is the variant's
                // BasisArtikelID on the parent entry. For the category assignment below, the field
                // is taken from the new entry itself.
                tTableBasisartikel.JoinColumn = tTableVarianten.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Varianten.BasisArtikelID);
                report.TableJoins.Add(tTableBasisartikel);

                TableJoin tTableArtikelkategorienzuordnung = new TableJoin(report);
                tTableArtikelkategorienzuordnung.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Artikelkategorienzuordnung).CreateAlias("akz");
                tTableArtikelkategorienzuordnung.JoinType = JoinType.LeftJoin;
                tTableArtikelkategorienzuordnung.JoinTabelle = tTableBasisartikel;
                tTableArtikelkategorienzuordnung.JoinColumn = tTableArtikelkategorienzuordnung.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Artikelkategorienzuordnung.BasisArtikelID);
                report.TableJoins.Add(tTableArtikelkategorienzuordnung);

                TableJoin tTableKategorien = new TableJoin(report);
                tTableKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kategorien).CreateAlias("kat");
                tTableKategorien.JoinType = JoinType.LeftJoin;
                tTableKategorien.JoinTabelle = tTableArtikelkategorienzuordnung;
                tTableKategorien.JoinColumn = tTableArtikelkategorienzuordnung.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Artikelkategorienzuordnung.KategorienID);
                report.TableJoins.Add(tTableKategorien);

                // The Kunden table is joined twice, as "he" through DefaultHerstellerID and as
                // "li" through DefaultLieferantID. The separate aliases keep the manufacturer's
                // and the supplier's columns apart in the same query.
                TableJoin tTableHersteller = new TableJoin(report);
                tTableHersteller.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("he");
                tTableHersteller.JoinType = JoinType.LeftJoin;
                tTableHersteller.JoinTabelle = tTableBasisartikel;
                tTableHersteller.JoinColumn = tTableBasisartikel.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Basisartikel.DefaultHerstellerID);
                report.TableJoins.Add(tTableHersteller);

                TableJoin tTableLieferanten = new TableJoin(report);
                tTableLieferanten.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("li");
                tTableLieferanten.JoinType = JoinType.LeftJoin;
                tTableLieferanten.JoinTabelle = tTableBasisartikel;
                tTableLieferanten.JoinColumn = tTableBasisartikel.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Basisartikel.DefaultLieferantID);
                report.TableJoins.Add(tTableLieferanten);

                TableJoin tTableBasisartikelbilder = new TableJoin(report);
                tTableBasisartikelbilder.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.BasisartikelBilder).CreateAlias("bab");
                tTableBasisartikelbilder.JoinType = JoinType.LeftJoin;
                tTableBasisartikelbilder.JoinTabelle = tTableBasisartikel;
                tTableBasisartikelbilder.JoinColumn = tTableBasisartikelbilder.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.BasisartikelBilder.BasisArtikelID);
                report.TableJoins.Add(tTableBasisartikelbilder);

                // Long and short descriptions each use a two-step chain. The base article joins a
                // Textzuordnung entry ("ltz" or "ktz") through LangbeschrID or KurzBeschrID. A
                // Sprachtext entry ("lt" or "kt") then joins that entry on TexteID.
                TableJoin tTableLangBeschr = new TableJoin(report);
                tTableLangBeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ltz");
                tTableLangBeschr.JoinType = JoinType.LeftJoin;
                tTableLangBeschr.JoinTabelle = tTableBasisartikel;
                tTableLangBeschr.JoinColumn = tTableBasisartikel.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Basisartikel.LangbeschrID);
                report.TableJoins.Add(tTableLangBeschr);

                TableJoin tTableLangBeschrText = new TableJoin(report);
                tTableLangBeschrText.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("lt");
                tTableLangBeschrText.JoinType = JoinType.LeftJoin;
                tTableLangBeschrText.JoinTabelle = tTableLangBeschr;
                tTableLangBeschrText.JoinColumn = tTableLangBeschrText.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Sprachtext.TexteID);
                report.TableJoins.Add(tTableLangBeschrText);

                TableJoin tTableKlestBeschr = new TableJoin(report);
                tTableKlestBeschr.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Textzuordnung).CreateAlias("ktz");
                tTableKlestBeschr.JoinType = JoinType.LeftJoin;
                tTableKlestBeschr.JoinTabelle = tTableBasisartikel;
                tTableKlestBeschr.JoinColumn = tTableBasisartikel.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Basisartikel.KurzBeschrID);
                report.TableJoins.Add(tTableKlestBeschr);

                TableJoin tTableKlestBeschrText = new TableJoin(report);
                tTableKlestBeschrText.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Sprachtext).CreateAlias("kt");
                tTableKlestBeschrText.JoinType = JoinType.LeftJoin;
                tTableKlestBeschrText.JoinTabelle = tTableKlestBeschr;
                tTableKlestBeschrText.JoinColumn = tTableKlestBeschrText.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Sprachtext.TexteID);
                report.TableJoins.Add(tTableKlestBeschrText);
            }
            else if (iskatalog)
            {
                // In catalog mode the supplier article master "las" is the unjoined first entry,
                // and variants hang from it.
                TableJoin tTablelas = new TableJoin(report);
                tTablelas.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm).CreateAlias("las");
                report.TableJoins.Add(tTablelas);

                TableJoin tTableVarianten = new TableJoin(report);
                tTableVarianten.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Varianten).CreateAlias("var");
                // Here variants are a left join from the supplier article master, so supplier
                // articles without a variant are kept.
                tTableVarianten.JoinType = JoinType.LeftJoin;
                tTableVarianten.JoinTabelle = tTablelas;
                tTableVarianten.JoinColumn = tTablelas.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm.VariantenID);
                report.TableJoins.Add(tTableVarianten);

                TableJoin tTableLieferant = new TableJoin(report);
                tTableLieferant.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Kunden).CreateAlias("li");
                tTableLieferant.JoinType = JoinType.LeftJoin;
                tTableLieferant.JoinTabelle = tTablelas;
                tTableLieferant.JoinColumn = tTablelas.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Lieferantenartikelstamm.LieferantID);
                report.TableJoins.Add(tTableLieferant);

                TableJoin tableLakz = new TableJoin(report);
                // Categories are reached through the supplier article category assignment "lkz".
                // It links back to "las" by its own LieferantenArtikelstammID field.
                tableLakz.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Fenvito.Dal.Schema.Tables.Lieferantenartikelkategorienzuordnung).CreateAlias("lkz");
                tableLakz.JoinType = JoinType.LeftJoin;
                tableLakz.JoinTabelle = tTablelas;
                tableLakz.JoinColumn = tableLakz.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Lieferantenartikelkategorienzuordnung.LieferantenArtikelstammID);
                report.TableJoins.Add(tableLakz);

                TableJoin tableKategorien = new TableJoin(report);
                tableKategorien.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Fenvito.Dal.Schema.Tables.Kategorien).CreateAlias("kat");
                tableKategorien.JoinType = JoinType.LeftJoin;
                tableKategorien.JoinTabelle = tableLakz;
                tableKategorien.JoinColumn = tableLakz.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Lieferantenartikelkategorienzuordnung.KategorienID);
                report.TableJoins.Add(tableKategorien);

                // The address joins the supplier entry "li" through Kunden.AnschriftID. It
                // therefore depends on tTableLieferant being set up before it.
                TableJoin tableAnschrift = new TableJoin(report);
                tableAnschrift.Tabelle = BenutzerlistenTabelle.GetBenutzerlistenTabelle(Tables.Anschrift).CreateAlias("an");
                tableAnschrift.JoinType = JoinType.LeftJoin;
                tableAnschrift.JoinTabelle = tTableLieferant;
                tableAnschrift.JoinColumn = tTableLieferant.GetBoundBenutzerlistenFeld(Fenvito.Dal.Schema.Tables.Kunden.AnschriftID);
                report.TableJoins.Add(tableAnschrift);
            }
            // This loop saves every entry in report.TableJoins, including any that were present
            // before this call.
            foreach (TableJoin tableJoin in report.TableJoins)
            {
                tableJoin.Save();
            }
        }

        #endregion
    }
}
