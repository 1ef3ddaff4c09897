/*
 * Describes the fertigungskosten table. After handing the fixed name and alias to Table, the
 * constructor creates FertKostenID, makes it the auto-increment primary key, and then builds ten
 * further columns.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    public sealed class FertigungskostenTable : Table
    {
        public readonly TableColumn FertKostenID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn fpMengeAb;
        public readonly TableColumn fpKostenHerstellungSt;
        public readonly TableColumn fpKostenMaterialSt;
        public readonly TableColumn fpKostenLohnSt;
        public readonly TableColumn fpKostenMaschineSt;
        public readonly TableColumn fpKostenFLSt;
        public readonly TableColumn dateUeberfuehrt;
        public readonly TableColumn Kalkulationsid;
        public readonly TableColumn fpFaktor;

        public FertigungskostenTable(string alias)
            : base("fertigungskosten", alias)
        {
            FertKostenID = new TableColumn(this, "FertKostenID");
            // primaryKey takes the reference FertKostenID holds at this point, so the key column
            // must be created on the line before.
            primaryKey = FertKostenID;
            autoInc = true;
            VariantenID = new TableColumn(this, "VariantenID");
            fpMengeAb = new TableColumn(this, "fpMengeAb");
            fpKostenHerstellungSt = new TableColumn(this, "fpKostenHerstellungSt");
            fpKostenMaterialSt = new TableColumn(this, "fpKostenMaterialSt");
            fpKostenLohnSt = new TableColumn(this, "fpKostenLohnSt");
            fpKostenMaschineSt = new TableColumn(this, "fpKostenMaschineSt");
            fpKostenFLSt = new TableColumn(this, "fpKostenFLSt");
            dateUeberfuehrt = new TableColumn(this, "dateUeberfuehrt");
            // The field is Kalkulationsid but the name passed is the all-lower-case
            // kalkulationsid; only the string reaches TableColumn.
            Kalkulationsid = new TableColumn(this, "kalkulationsid");
            fpFaktor = new TableColumn(this, "fpFaktor");
        }
    }
}
