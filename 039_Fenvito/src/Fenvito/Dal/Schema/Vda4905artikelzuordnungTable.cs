/*
 * Describes the vda4905artikelzuordnung table with five columns and no primary key or autoInc
 * assignment, so those inherited settings keep whatever value Table gives them.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4905artikelzuordnungTable : Table {
        public readonly TableColumn VariantenID;
        public readonly TableColumn KundenID;
        public readonly TableColumn LetzterAbruf;
        public readonly TableColumn dateLetzterAbruf;
        public readonly TableColumn aSachnummerKunde;
        public Vda4905artikelzuordnungTable(string alias) : base("vda4905artikelzuordnung", alias) {
            // The string passed to TableColumn starts lower-case while the field starts
            // upper-case; only the string is handed to the column.
            VariantenID = new TableColumn(this, "variantenID");
            KundenID = new TableColumn(this, "kundenID");
            LetzterAbruf = new TableColumn(this, "letzterAbruf");
            dateLetzterAbruf = new TableColumn(this, "dateLetzterAbruf");
            aSachnummerKunde = new TableColumn(this, "aSachnummerKunde");
        }
    }
}
