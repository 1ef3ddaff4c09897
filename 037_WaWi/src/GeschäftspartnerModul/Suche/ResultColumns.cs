/*
 * Declares the columns a partner search can return, as TableColumn values built on aliased schema
 * tables. The alias letters k, a, l and bo are the same ones GeschäftspartnerSuche.GetQueryString
 * writes into its from and join clauses, so these columns line up with the tables in that query.
 * Callers pass the columns they want to the GeschäftspartnerSuche constructor.
 */
namespace GeschäftspartnerModul.Suche
{
    using System.Data.OleDb;
    using DatabaseLibrary.Base;
    using DatabaseLibrary.Dal;
    using WindowsControlLibrary;

    public class ResultColumns
    {
        /// <summary>
        /// Static initializers run in the order they are written, so these tables must stay above
        /// the columns that use them, or those columns would receive null tables.
        /// </summary>
        private static Table k = Fenvito.Dal.Schema.Tables.Kunden.CreateAlias("k");
        private static Table a = Fenvito.Dal.Schema.Tables.Anschrift.CreateAlias("a");
        private static Table ap = Fenvito.Dal.Schema.Tables.Ansprechpartner.CreateAlias("ap");
        /// <summary>
        /// Anschrift appears twice under different aliases, matching the search query, which joins
        /// a from the partner row and aa from the contact row.
        /// </summary>
        private static Table aa = Fenvito.Dal.Schema.Tables.Anschrift.CreateAlias("aa");
        private static Table bo = Fenvito.Dal.Schema.Tables.Bonitaet.CreateAlias("bo");
        private static Table l = Fenvito.Dal.Schema.Tables.Land.CreateAlias("l");

        public static readonly TableColumn Nummer = new TableColumn(
            ResultColumns.k,
            "Nummer");

        public static readonly TableColumn Status = new TableColumn(
            ResultColumns.k,
            "eStatus");

        public static readonly TableColumn Firma1 = new TableColumn(
            ResultColumns.k,
            "aFirm1");

        public static readonly TableColumn Firma2 = new TableColumn(
            ResultColumns.k,
            "aFirm2");

        public static readonly TableColumn Telefon = new TableColumn(
            ResultColumns.k,
            "aTelefon");

        public static readonly TableColumn Vorwahl = new TableColumn(
            ResultColumns.k,
            "aTelefonVorw");

        public static readonly TableColumn GeschäftspartnerID = new TableColumn(
            ResultColumns.k,
            "KundenID");

        public static readonly TableColumn DateLetzteRechnung = new TableColumn(
            ResultColumns.k,
            "dateLtzRechnung");

        public static readonly TableColumn PLZ = new TableColumn(
            ResultColumns.a,
            "aPLZ");

        public static readonly TableColumn Ort = new TableColumn(
            ResultColumns.a,
            "aOrt");

        public static readonly TableColumn Strasse = new TableColumn(
            ResultColumns.a,
            "aStrasse");

        public static readonly TableColumn Bundesland = new TableColumn(
            ResultColumns.a,
            "aBundesland");

        public static readonly TableColumn Land = new TableColumn(
            ResultColumns.l,
            "aLandname");

        /// <summary>
        /// Its column name fpKreditLimit is what makes GeschäftspartnerSuche add the left join on
        /// bonitaet aliased bo.
        /// </summary>
        public static readonly TableColumn Kreditlimit = new TableColumn(
            ResultColumns.bo,
            "fpKreditLimit");
    }
}
