/*
 * Maps the "buchungsperiode" table: the constructor creates PeriodeID, makes it the primary key
 * with autoInc set, then creates the thirteen other columns. Each column is bound to this instance
 * and to the alias the caller supplies. The fields are readonly, so the column objects cannot
 * change after construction.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    public sealed class BuchungsperiodeTable : Table
    {

        public readonly TableColumn PeriodeID;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn Nummer;
        public readonly TableColumn Monat;
        public readonly TableColumn Jahr;
        public readonly TableColumn eStatus;
        public readonly TableColumn eJahresabschluss;
        public readonly TableColumn bGesperrt;
        public readonly TableColumn dateAbschluss;
        public readonly TableColumn Quartal;
        public readonly TableColumn EndeBearbeiterID;
        public readonly TableColumn LtzBuchungID;
        public readonly TableColumn JahrID;
        public readonly TableColumn VersionHash;




        public BuchungsperiodeTable(string alias) : base("buchungsperiode", alias)
        {


            // Creating PeriodeID first lets the next line pass a real column to primaryKey instead
            // of the null default of the readonly field.
            PeriodeID = new TableColumn(this, "PeriodeID");
            this.primaryKey = this.PeriodeID;
            this.autoInc = true;

            aBezeichnung = new TableColumn(this, "aBezeichnung");
            Nummer = new TableColumn(this, "Nummer");
            Monat = new TableColumn(this, "Monat");
            Jahr = new TableColumn(this, "Jahr");
            eStatus = new TableColumn(this, "eStatus");
            eJahresabschluss = new TableColumn(this, "eJahresabschluss");
            bGesperrt = new TableColumn(this, "bGesperrt");
            dateAbschluss = new TableColumn(this, "dateAbschluss");
            Quartal = new TableColumn(this, "Quartal");
            EndeBearbeiterID = new TableColumn(this, "EndeBearbeiterID");
            // LtzBuchungID and JahrID are plain columns here; this class makes no reference to any
            // other table object.
            LtzBuchungID = new TableColumn(this, "LtzBuchungID");
            JahrID = new TableColumn(this, "JahrID");
            VersionHash = new TableColumn(this, "VersionHash");
        }
    }

}
