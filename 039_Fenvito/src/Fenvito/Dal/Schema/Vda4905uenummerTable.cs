/*
 * Describes the vda4905uenummer table with three columns whose strings start lower-case, unlike
 * their fields, and with no primary key assigned here.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4905uenummerTable : Table {
        public readonly TableColumn KundeID;
        public readonly TableColumn LetzteNummer;
        public readonly TableColumn dateLetzteNummer;
        public Vda4905uenummerTable(string alias) : base("vda4905uenummer", alias) {
            KundeID = new TableColumn(this, "kundeID");
            LetzteNummer = new TableColumn(this, "letzteNummer");
            dateLetzteNummer = new TableColumn(this, "dateLetzteNummer");
        }
    }
}
