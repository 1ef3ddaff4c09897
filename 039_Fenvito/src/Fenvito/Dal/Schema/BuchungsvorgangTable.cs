/*
 * Maps the "buchungsvorgang" table: BuchungVorgangID is created first, made the primary key and
 * marked autoInc, and the other 22 columns follow in declaration order. Several column names, such
 * as BuchungID, Nummer, aBelegNr1 and bDatevAusgelagert, also appear in BuchungTable. Each class
 * still creates its own TableColumn objects, so same-named columns of the two tables are distinct
 * objects bound to different tables.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    public sealed class BuchungsvorgangTable : Table
    {

        public readonly TableColumn BuchungVorgangID;
        /// <summary>
        /// Field names and column strings are spelled the same here; this table uses aBuchungsText
        /// where BuchungTable uses aBuchungText, so the two cannot be matched by name alone.
        /// </summary>
        public readonly TableColumn BuchungID;
        public readonly TableColumn KontoID;
        public readonly TableColumn Konto;
        public readonly TableColumn eKontoArtKonto;
        public readonly TableColumn GegenKontoID;
        public readonly TableColumn GegenKonto;
        public readonly TableColumn eKontoArtGegenKonto;
        public readonly TableColumn fpUmsatzSoll;
        public readonly TableColumn fpUmsatzHaben;
        public readonly TableColumn fpSteuerSatz;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn aBuchungsText;
        public readonly TableColumn SteuerschluesselID;
        public readonly TableColumn aBelegNr1;
        public readonly TableColumn aBelegNr2;
        public readonly TableColumn Nummer;
        public readonly TableColumn bDatevAusgelagert;
        public readonly TableColumn QStGewinnID;
        public readonly TableColumn QStMwStID;
        public readonly TableColumn QStGwStID;
        public readonly TableColumn OrtID;




        public BuchungsvorgangTable(string alias) : base("buchungsvorgang", alias)
        {


            // The key column is built before primaryKey is assigned, so the base class never
            // receives null.
            BuchungVorgangID = new TableColumn(this, "BuchungVorgangID");
            this.primaryKey = this.BuchungVorgangID;
            this.autoInc = true;

            BuchungID = new TableColumn(this, "BuchungID");
            KontoID = new TableColumn(this, "KontoID");
            Konto = new TableColumn(this, "Konto");
            eKontoArtKonto = new TableColumn(this, "eKontoArtKonto");
            GegenKontoID = new TableColumn(this, "GegenKontoID");
            GegenKonto = new TableColumn(this, "GegenKonto");
            eKontoArtGegenKonto = new TableColumn(this, "eKontoArtGegenKonto");
            // fpUmsatzSoll and fpUmsatzHaben are two separate columns, and this class sets no rule
            // between their values.
            fpUmsatzSoll = new TableColumn(this, "fpUmsatzSoll");
            fpUmsatzHaben = new TableColumn(this, "fpUmsatzHaben");
            fpSteuerSatz = new TableColumn(this, "fpSteuerSatz");
            KostenstelleID = new TableColumn(this, "KostenstelleID");
            KostentraegerID = new TableColumn(this, "KostentraegerID");
            aBuchungsText = new TableColumn(this, "aBuchungsText");
            SteuerschluesselID = new TableColumn(this, "SteuerschluesselID");
            aBelegNr1 = new TableColumn(this, "aBelegNr1");
            aBelegNr2 = new TableColumn(this, "aBelegNr2");
            Nummer = new TableColumn(this, "Nummer");
            bDatevAusgelagert = new TableColumn(this, "bDatevAusgelagert");
            QStGewinnID = new TableColumn(this, "QStGewinnID");
            QStMwStID = new TableColumn(this, "QStMwStID");
            QStGwStID = new TableColumn(this, "QStGwStID");
            OrtID = new TableColumn(this, "OrtID");
        }
    }

}
