/*
 * Declares the stklst_posobj table. The constructor passes the name and alias to Table, makes
 * ObjID the auto-increment key, and then creates seventeen more columns in declaration order, all
 * bound to this instance.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StklstPosobjTable : Table
    {
        public readonly TableColumn ObjID;
        public readonly TableColumn StklstPosID;
        public readonly TableColumn StuecklistenID;
        public readonly TableColumn fpMenge;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aSerial;
        public readonly TableColumn aCharge;
        public readonly TableColumn aZeichnungsnummer;
        public readonly TableColumn aVersion;
        public readonly TableColumn fpEKP;
        public readonly TableColumn HerstellerID;
        public readonly TableColumn LieferantID;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn dateEinkauf;
        public readonly TableColumn dateHerstellung;
        public readonly TableColumn dateVerfall;
        public readonly TableColumn EKFaktorID;
        public readonly TableColumn EtikettenProCharge;

        public StklstPosobjTable(string alias)
            : base("stklst_posobj", alias)
        {
            ObjID = new TableColumn(this, "ObjID");
            primaryKey = ObjID;
            autoInc = true;
            // Here the column string is StklstPosID without an underscore, while
            // StklstPositionenTable uses Stklst_PosID for its key. The field names match but the
            // strings do not.
            StklstPosID = new TableColumn(this, "StklstPosID");
            // StuecklistenID uses the same column string as in StklstPositionenTable.
            StuecklistenID= new TableColumn(this, "StuecklistenID"); 
            fpMenge= new TableColumn(this, "fpMenge");
            aBezeichnung= new TableColumn(this, "aBezeichnung");
            aSerial= new TableColumn(this, "aSerial");
            aCharge= new TableColumn(this, "aCharge");
            aZeichnungsnummer= new TableColumn(this, "aZeichnungsnummer");
            aVersion= new TableColumn(this, "aVersion");
            fpEKP = new TableColumn(this, "fpEKP");
            HerstellerID= new TableColumn(this, "HerstellerID");
            LieferantID= new TableColumn(this, "LieferantID");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            // The three date columns are created one after another and follow the declaration
            // order.
            dateEinkauf = new TableColumn(this, "dateEinkauf");
            dateHerstellung = new TableColumn(this, "dateHerstellung");
            dateVerfall = new TableColumn(this, "dateVerfall");
            EKFaktorID= new TableColumn(this, "EKFaktorID");
            // EtikettenProCharge is the last field assigned. A readonly field missing from this
            // constructor would remain null.
            EtikettenProCharge = new TableColumn(this, "EtikettenProCharge");
        }
    }
}
