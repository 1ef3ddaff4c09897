/*
 * Maps the table "technologiekalkeinstellung" with ten columns built in the constructor, with
 * TechnologieKalkEinstellungID as the primary key and autoInc set. Every column string equals its
 * field name, so fields and database columns can be matched by the same text.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TechnologiekalkeinstellungTable : Table
    {
        public readonly TableColumn TechnologieKalkEinstellungID;
        public readonly TableColumn TechnologieID;
        public readonly TableColumn KalkMengenStaffelID;
        public readonly TableColumn fpMaterialZuschlag;
        public readonly TableColumn fpMaschineZuschlag;
        public readonly TableColumn fpLohnZuschlag;
        public readonly TableColumn fpFremdleistungZuschlag;
        public readonly TableColumn Optionen;
        public readonly TableColumn bSpeichern;
        public readonly TableColumn bMitTechnologiePreiseKalkulieren;

        public TechnologiekalkeinstellungTable(string alias) : base("technologiekalkeinstellung", alias)
        {
            // The key column is created before primaryKey is assigned; reading the readonly field
            // any earlier in the constructor would give null.
            this.TechnologieKalkEinstellungID = new TableColumn(this, "TechnologieKalkEinstellungID");
            this.primaryKey = this.TechnologieKalkEinstellungID;
            this.autoInc = true;
            // This column is spelled "TechnologieID" in mixed case, while TechnologieTable maps
            // its own key as "TECHNOLOGIEID"; each table object keeps its own spelling.
            this.TechnologieID = new TableColumn(this, "TechnologieID");
            this.KalkMengenStaffelID = new TableColumn(this, "KalkMengenStaffelID");
            this.fpMaterialZuschlag = new TableColumn(this, "fpMaterialZuschlag");
            this.fpMaschineZuschlag = new TableColumn(this, "fpMaschineZuschlag");
            this.fpLohnZuschlag = new TableColumn(this, "fpLohnZuschlag");
            this.fpFremdleistungZuschlag = new TableColumn(this, "fpFremdleistungZuschlag");
            this.Optionen = new TableColumn(this, "Optionen");
            this.bSpeichern = new TableColumn(this, "bSpeichern");
            this.bMitTechnologiePreiseKalkulieren = new TableColumn(this, "bMitTechnologiePreiseKalkulieren");
        }
    }
}
