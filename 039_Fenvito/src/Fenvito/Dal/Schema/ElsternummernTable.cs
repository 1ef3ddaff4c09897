/*
 * Maps the elsternummern table: the constructor passes the fixed table name and the alias to the
 * base and creates one TableColumn per column, each held in a public readonly field. Unlike the
 * other tables here, it assigns neither primaryKey nor autoInc, so no column is registered as key
 * in this class.
 */
namespace Fenvito.Dal.Schema {
    public sealed class ElsternummernTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn Zuordnungsnummer;
        public readonly DatabaseLibrary.Dal.TableColumn Beschreibungstext;
        public readonly DatabaseLibrary.Dal.TableColumn Drucktext;
        public readonly DatabaseLibrary.Dal.TableColumn Jahr;
        public readonly DatabaseLibrary.Dal.TableColumn Vordruck;
        public readonly DatabaseLibrary.Dal.TableColumn Zeile;
        public readonly DatabaseLibrary.Dal.TableColumn Feld;
        public readonly DatabaseLibrary.Dal.TableColumn Format;
        public readonly DatabaseLibrary.Dal.TableColumn StellenzahlMaximal;
        public readonly DatabaseLibrary.Dal.TableColumn Wiederholungsmoeglichkeit;

        public ElsternummernTable(string alias) : base("elsternummern", alias) {
            Zuordnungsnummer = new DatabaseLibrary.Dal.TableColumn(this, "Zuordnungsnummer");
            Beschreibungstext = new DatabaseLibrary.Dal.TableColumn(this, "Beschreibungstext");
            Drucktext = new DatabaseLibrary.Dal.TableColumn(this, "Drucktext");
            Jahr = new DatabaseLibrary.Dal.TableColumn(this, "Jahr");
            Vordruck = new DatabaseLibrary.Dal.TableColumn(this, "Vordruck");
            Zeile = new DatabaseLibrary.Dal.TableColumn(this, "Zeile");
            Feld = new DatabaseLibrary.Dal.TableColumn(this, "Feld");
            Format = new DatabaseLibrary.Dal.TableColumn(this, "Format");
            // Field StellenzahlMaximal is given the column name Stellenzahl_Maximal. The string,
            // not the field name, is what the column object receives, so the underscore must match
            // the database.
            StellenzahlMaximal = new DatabaseLibrary.Dal.TableColumn(this, "Stellenzahl_Maximal");
            Wiederholungsmoeglichkeit = new DatabaseLibrary.Dal.TableColumn(this, "Wiederholungsmoeglichkeit");
        }
    }
}
