/*
 * Declares the stklst_positionen table. The constructor passes the underscored table name and the
 * caller's alias to Table, makes the Stklst_PosID column the auto-increment key, and then creates
 * twenty-seven further columns. The columns are created in the order their fields are declared,
 * and each is bound to this instance. Several field names differ from their column strings in case
 * or in underscores, so the strings in the constructor are the reference for the actual column
 * names.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StklstPositionenTable : Table
    {
        /// <summary>
        /// There are twenty-eight readonly columns, each assigned once in the constructor below.
        /// </summary>
        public readonly TableColumn StklstPosID;
        public readonly TableColumn StuecklistenID;
        public readonly TableColumn Position;
        public readonly TableColumn ArtikelID;
        public readonly TableColumn aArtikelnummer;
        public readonly TableColumn Art;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn fpMenge;
        public readonly TableColumn fpEPMenge;
        public readonly TableColumn fpEK;
        public readonly TableColumn fpEinzelpreis;
        public readonly TableColumn fpGesamtpreis;
        public readonly TableColumn DeziLohnminuten;
        public readonly TableColumn TRichText;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn StSchlVK;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn SerialChargenType;
        public readonly TableColumn Dsz;
        public readonly TableColumn aZeichnungsNummer;
        public readonly TableColumn aZeichnungsVersion;
        public readonly TableColumn dateZeichnungsDatum;
        public readonly TableColumn aBeschreibung2;
        public readonly TableColumn EKFaktorID;
        public readonly TableColumn EinheitID;
        public readonly TableColumn eEinheitModus;

        public StklstPositionenTable(string alias)
            : base("stklst_positionen", alias)
        {
            // The field StklstPosID maps to the string Stklst_PosID, with an underscore.
            StklstPosID = new TableColumn(this, "Stklst_PosID");
            primaryKey = StklstPosID;
            autoInc = true;
            StuecklistenID = new TableColumn(this, "StuecklistenID");
            Position = new TableColumn(this, "Position");
            ArtikelID= new TableColumn(this, "ArtikelID");
            aArtikelnummer= new TableColumn(this, "aArtikelnummer");
            Art = new TableColumn(this, "Art");
            aBezeichnung= new TableColumn(this, "aBezeichnung");
            aBeschreibung= new TableColumn(this, "aBeschreibung");
            fpMenge= new TableColumn(this, "fpMenge");
            fpEPMenge= new TableColumn(this, "fpEPMenge");
            fpEK= new TableColumn(this, "fpEK");
            fpEinzelpreis = new TableColumn(this, "fpEinzelpreis");
            fpGesamtpreis = new TableColumn(this, "fpGesamtpreis");
            // DeziLohnminuten and TRichText map to strings that begin in lower case,
            // deziLohnminuten and tRichText.
            DeziLohnminuten= new TableColumn(this, "deziLohnminuten");
            TRichText= new TableColumn(this, "tRichText");
            KostentraegerID= new TableColumn(this, "KostentraegerID");
            KostenstelleID= new TableColumn(this, "KostenstelleID");
            // StSchlVK maps to StSchl_VK and Dsz maps to DSZ. Only the strings carry that exact
            // spelling.
            StSchlVK= new TableColumn(this, "StSchl_VK");
            LagerplatzID= new TableColumn(this, "LagerplatzID");
            SerialChargenType= new TableColumn(this, "SerialChargenType");
            Dsz= new TableColumn(this, "DSZ");
            // The string here is aZeichnungsNummer with a capital N, while StklstPosobjTable uses
            // aZeichnungsnummer. Each table's own field should be used.
            aZeichnungsNummer= new TableColumn(this, "aZeichnungsNummer");
            aZeichnungsVersion= new TableColumn(this, "aZeichnungsVersion");
            dateZeichnungsDatum= new TableColumn(this, "dateZeichnungsDatum");
            aBeschreibung2 = new TableColumn(this, "aBeschreibung2");
            EKFaktorID= new TableColumn(this, "EKFaktorID");
            EinheitID= new TableColumn(this, "EinheitID");
            // eEinheitModus is the last column created, matching the declaration order.
            eEinheitModus = new TableColumn(this, "eEinheitModus");
        }
    }
}
