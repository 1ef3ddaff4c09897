/*
 * Defines a fixed set of column definitions that the article search can use to select or show
 * result fields. Five table aliases are created once as private statics, and every public column
 * is bound to one of them, so all columns sharing an alias refer to the same table instance in a
 * query. Most columns come from the variant alias "defv"; the rest come from the base article
 * alias "a", the two customer aliases and the customer article alias "kka". The class holds no
 * instance state, and everything is read through its static fields.
 */
namespace WaWi.Artikel.Artikelstamm.Artikelsuche
{
    public class ResultColumns
    {
        /// <summary>
        /// The public constructor creates an object with no fields of its own, because every column
        /// is static and is reached through the type name.
        /// </summary>
        public ResultColumns() { }
        /// <summary>
        /// Static fields are initialized in textual order, so these aliases must stay above the
        /// columns; moving a column above its alias would bind it to a null table.
        /// </summary>
        private static DatabaseLibrary.Dal.Table v = Fenvito.Dal.Schema.Tables.Varianten.CreateAlias("defv");
        private static DatabaseLibrary.Dal.Table a = Fenvito.Dal.Schema.Tables.Basisartikel.CreateAlias("a");
        /// <summary>
        /// The customer table is aliased twice, as "h" and "l", so two different customer rows can
        /// take part in the same query without their columns clashing.
        /// </summary>
        private static DatabaseLibrary.Dal.Table h = Fenvito.Dal.Schema.Tables.Kunden.CreateAlias("h");
        private static DatabaseLibrary.Dal.Table l = Fenvito.Dal.Schema.Tables.Kunden.CreateAlias("l");
        private static DatabaseLibrary.Dal.Table kka = Fenvito.Dal.Schema.Tables.Kundenartikelstamm.CreateAlias("kka");
        /// <summary>
        /// Up to PL6, every column except Kundenartikelnummer, Hersteller and Lieferant is bound to
        /// the variant alias "defv".
        /// </summary>
        public static readonly DatabaseLibrary.Dal.TableColumn Artikelnummer = new DatabaseLibrary.Dal.TableColumn(v, "aArtikelnummer");
        public static readonly DatabaseLibrary.Dal.TableColumn Artikelnummer2 = new DatabaseLibrary.Dal.TableColumn(v, "aArtikelnummer2");
        public static readonly DatabaseLibrary.Dal.TableColumn Herstellerartikelnummer = new DatabaseLibrary.Dal.TableColumn(v, "aHerstellernummer");
        /// <summary>
        /// This is the only column bound to the "kka" alias, so it is the only value here drawn
        /// from the customer article table.
        /// </summary>
        public static readonly DatabaseLibrary.Dal.TableColumn Kundenartikelnummer = new DatabaseLibrary.Dal.TableColumn(kka, "aNummer");
        public static readonly DatabaseLibrary.Dal.TableColumn Bezeichnung1 = new DatabaseLibrary.Dal.TableColumn(v, "aBez");
        public static readonly DatabaseLibrary.Dal.TableColumn Bezeichnung2 = new DatabaseLibrary.Dal.TableColumn(v, "aBeschr");
        public static readonly DatabaseLibrary.Dal.TableColumn Addon = new DatabaseLibrary.Dal.TableColumn(v, "aAddon");
        public static readonly DatabaseLibrary.Dal.TableColumn Barcode = new DatabaseLibrary.Dal.TableColumn(v, "aBarcode");
        public static readonly DatabaseLibrary.Dal.TableColumn WerkzeugID = new DatabaseLibrary.Dal.TableColumn(v, "WerkzeugID");
        public static readonly DatabaseLibrary.Dal.TableColumn Bestand = new DatabaseLibrary.Dal.TableColumn(v, "fpBestand");
        public static readonly DatabaseLibrary.Dal.TableColumn Bestellt = new DatabaseLibrary.Dal.TableColumn(v, "fpBestellt");
        public static readonly DatabaseLibrary.Dal.TableColumn Verfügt = new DatabaseLibrary.Dal.TableColumn(v, "fpVerfuegt");
        /// <summary>
        /// Hersteller and Lieferant read the same column name and differ only in the alias they are
        /// bound to, so which customer each returns depends on how the query joins "h" and "l".
        /// </summary>
        public static readonly DatabaseLibrary.Dal.TableColumn Hersteller = new DatabaseLibrary.Dal.TableColumn(h, "aFirm1");
        public static readonly DatabaseLibrary.Dal.TableColumn Lieferant = new DatabaseLibrary.Dal.TableColumn(l, "aFirm1");
        public static readonly DatabaseLibrary.Dal.TableColumn Selbstkostenpreis = new DatabaseLibrary.Dal.TableColumn(v, "fpEP");
        public static readonly DatabaseLibrary.Dal.TableColumn PL1 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL1");
        public static readonly DatabaseLibrary.Dal.TableColumn PL2 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL2");
        public static readonly DatabaseLibrary.Dal.TableColumn PL3 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL3");
        public static readonly DatabaseLibrary.Dal.TableColumn PL4 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL4");
        public static readonly DatabaseLibrary.Dal.TableColumn PL5 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL5");
        public static readonly DatabaseLibrary.Dal.TableColumn PL6 = new DatabaseLibrary.Dal.TableColumn(v, "fpPL6");
        /// <summary>
        /// From here on, every column is bound to the base article alias "a" rather than to the
        /// variant alias.
        /// </summary>
        public static readonly DatabaseLibrary.Dal.TableColumn Bauform = new DatabaseLibrary.Dal.TableColumn(a, "aBauform");
        public static readonly DatabaseLibrary.Dal.TableColumn Matchcode = new DatabaseLibrary.Dal.TableColumn(a, "aMatchcode");
        public static readonly DatabaseLibrary.Dal.TableColumn Zeichnungsnummer = new DatabaseLibrary.Dal.TableColumn(a, "aZeichnungsnummer");
        public static readonly DatabaseLibrary.Dal.TableColumn Version = new DatabaseLibrary.Dal.TableColumn(a, "aVersion");
        public static readonly DatabaseLibrary.Dal.TableColumn VKEinheit = new DatabaseLibrary.Dal.TableColumn(a, "aVKEinheit");
        public static readonly DatabaseLibrary.Dal.TableColumn ArtikelTyp = new DatabaseLibrary.Dal.TableColumn(a, "eArtikelTyp");
        public static readonly DatabaseLibrary.Dal.TableColumn DatumAngelegt = new DatabaseLibrary.Dal.TableColumn(a, "dateAngelegt");
        public static readonly DatabaseLibrary.Dal.TableColumn DatumGeändert = new DatabaseLibrary.Dal.TableColumn(a, "dateGeaendert");
        public static readonly DatabaseLibrary.Dal.TableColumn BasisArtikelID = new DatabaseLibrary.Dal.TableColumn(a, "BasisArtikelID");
        public static readonly DatabaseLibrary.Dal.TableColumn DateLtzEinkauf = new DatabaseLibrary.Dal.TableColumn(a, "dateLtzEinkauf");
        public static readonly DatabaseLibrary.Dal.TableColumn DateLtzVerkauf = new DatabaseLibrary.Dal.TableColumn(a, "dateLtzVerkauf");
    }
}
