/*
 * Describes the verantwortungsbereich table. The constructor passes the name and alias to Table
 * and creates seven columns owned by this instance. VerantwortBereichID becomes the primary key
 * with autoInc set to true.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class VerantwortungsbereichTable : Table {
        public readonly TableColumn VerantwortBereichID;
        public readonly TableColumn TechnologieID;
        public readonly TableColumn BereicheID;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn aTaetigkeit;
        public readonly TableColumn eStatus;
        public readonly TableColumn eArt;
        public VerantwortungsbereichTable(string alias) : base("verantwortungsbereich", alias) {
            // The column string is "VerantwortBereichID", which matches the field name, so no case
            // difference applies here.
            VerantwortBereichID = new TableColumn(this, "VerantwortBereichID");
            primaryKey = VerantwortBereichID;
            // autoInc is set only after primaryKey has been given a non-null column.
            autoInc = true;
            TechnologieID = new TableColumn(this, "TechnologieID");
            BereicheID = new TableColumn(this, "BereicheID");
            BearbeiterID = new TableColumn(this, "BearbeiterID");
            aTaetigkeit = new TableColumn(this, "aTaetigkeit");
            eStatus = new TableColumn(this, "eStatus");
            eArt = new TableColumn(this, "eArt");
        }
    }
}
