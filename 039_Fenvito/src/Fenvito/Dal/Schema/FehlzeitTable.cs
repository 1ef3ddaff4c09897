/*
 * Describes the fehlzeit table with twelve readonly TableColumn fields built in the constructor,
 * FehlzeitID as primary key, and the alias passed to the base Table with the fixed name fehlzeit.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class FehlzeitTable : Table
    {
    public readonly TableColumn FehlzeitID;
    public readonly TableColumn AnschriftID;
    public readonly TableColumn PersID;
    public readonly TableColumn FArtID;
    public readonly TableColumn dateVon;
    public readonly TableColumn dateBis;
    public readonly TableColumn TimeVon;
    public readonly TableColumn TimeBis;
    public readonly TableColumn Buchungsjahr;
    public readonly TableColumn aTelefon;
    public readonly TableColumn aBemerkungen;
    public readonly TableColumn bGebucht;

       public FehlzeitTable(string alias) : base("fehlzeit", alias)
       {

       this.FehlzeitID = new TableColumn(this, "FehlzeitID");
       // Unlike FapgeloeschtTable, this constructor does not set autoInc, so the flag keeps
       // whatever value the base class gives it.
       this.primaryKey = this.FehlzeitID;

       this.AnschriftID = new TableColumn(this, "AnschriftID");

       this.PersID = new TableColumn(this, "PersID");

       this.FArtID = new TableColumn(this, "FArtID");

       this.dateVon = new TableColumn(this, "dateVon");

       this.dateBis = new TableColumn(this, "dateBis");

       // TimeVon and TimeBis map to the lower-case column names timeVon and timeBis, while dateVon
       // and dateBis keep the case of their fields.
       this.TimeVon = new TableColumn(this, "timeVon");

       this.TimeBis = new TableColumn(this, "timeBis");

       this.Buchungsjahr = new TableColumn(this, "Buchungsjahr");

       this.aTelefon = new TableColumn(this, "aTelefon");

       this.aBemerkungen = new TableColumn(this, "aBemerkungen");

       this.bGebucht = new TableColumn(this, "bGebucht");
       }
    }
}
