/*
 * Gives query code a typed handle on the elstereinrichtung table through a DatabaseLibrary Table
 * subclass. The constructor passes the fixed table name and the caller's alias to the base. It
 * then creates the key column, registers it as primaryKey and sets autoInc, and finally creates
 * the remaining columns, each tied to this instance. Every column object is kept in a public
 * readonly field, so callers reach columns through these fields rather than through name strings,
 * and the set of columns cannot change after construction.
 */
namespace Fenvito.Dal.Schema {
    public sealed class ElstereinrichtungTable : DatabaseLibrary.Dal.Table {
        /// <summary>
        /// Key column; the constructor also stores it in the inherited primaryKey field.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn ElsterEinrichtungID;
        /// <summary>
        /// The numbered columns are separate fields with no shared structure, and aMyIP has only a
        /// first column while MyPort runs to five. Adding another number needs a field here and a
        /// matching line in the constructor.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aElsterIP1;
        public readonly DatabaseLibrary.Dal.TableColumn aElsterIP2;
        public readonly DatabaseLibrary.Dal.TableColumn aElsterIP3;
        public readonly DatabaseLibrary.Dal.TableColumn aElsterIP4;
        public readonly DatabaseLibrary.Dal.TableColumn aElsterIP5;
        public readonly DatabaseLibrary.Dal.TableColumn aMyIP1;
        public readonly DatabaseLibrary.Dal.TableColumn ElsterPort1;
        public readonly DatabaseLibrary.Dal.TableColumn ElsterPort2;
        public readonly DatabaseLibrary.Dal.TableColumn ElsterPort3;
        public readonly DatabaseLibrary.Dal.TableColumn ElsterPort4;
        public readonly DatabaseLibrary.Dal.TableColumn ElsterPort5;
        public readonly DatabaseLibrary.Dal.TableColumn MyPort1;
        public readonly DatabaseLibrary.Dal.TableColumn MyPort2;
        public readonly DatabaseLibrary.Dal.TableColumn MyPort3;
        public readonly DatabaseLibrary.Dal.TableColumn MyPort4;
        public readonly DatabaseLibrary.Dal.TableColumn MyPort5;
        public readonly DatabaseLibrary.Dal.TableColumn bZeitraumMelden;
        public readonly DatabaseLibrary.Dal.TableColumn bIsTestsendung;
        public readonly DatabaseLibrary.Dal.TableColumn bBescheidAbholen;
        public readonly DatabaseLibrary.Dal.TableColumn bSchluesselErzeugen;
        public readonly DatabaseLibrary.Dal.TableColumn aEmail;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;

        public ElstereinrichtungTable(string alias) : base("elstereinrichtung", alias) {
            ElsterEinrichtungID = new DatabaseLibrary.Dal.TableColumn(this, "ElsterEinrichtungID");
            // Set after the key column is created, because before that the readonly field still
            // holds null.
            primaryKey = ElsterEinrichtungID;
                        autoInc = true;
            // For every column of this table the field name and the column name string match
            // exactly, but they are independent. Renaming a field does not change the column name
            // unless the string is changed too.
            aElsterIP1 = new DatabaseLibrary.Dal.TableColumn(this, "aElsterIP1");
            aElsterIP2 = new DatabaseLibrary.Dal.TableColumn(this, "aElsterIP2");
            aElsterIP3 = new DatabaseLibrary.Dal.TableColumn(this, "aElsterIP3");
            aElsterIP4 = new DatabaseLibrary.Dal.TableColumn(this, "aElsterIP4");
            aElsterIP5 = new DatabaseLibrary.Dal.TableColumn(this, "aElsterIP5");
            aMyIP1 = new DatabaseLibrary.Dal.TableColumn(this, "aMyIP1");
            ElsterPort1 = new DatabaseLibrary.Dal.TableColumn(this, "ElsterPort1");
            ElsterPort2 = new DatabaseLibrary.Dal.TableColumn(this, "ElsterPort2");
            ElsterPort3 = new DatabaseLibrary.Dal.TableColumn(this, "ElsterPort3");
            ElsterPort4 = new DatabaseLibrary.Dal.TableColumn(this, "ElsterPort4");
            ElsterPort5 = new DatabaseLibrary.Dal.TableColumn(this, "ElsterPort5");
            MyPort1 = new DatabaseLibrary.Dal.TableColumn(this, "MyPort1");
            MyPort2 = new DatabaseLibrary.Dal.TableColumn(this, "MyPort2");
            MyPort3 = new DatabaseLibrary.Dal.TableColumn(this, "MyPort3");
            MyPort4 = new DatabaseLibrary.Dal.TableColumn(this, "MyPort4");
            MyPort5 = new DatabaseLibrary.Dal.TableColumn(this, "MyPort5");
            bZeitraumMelden = new DatabaseLibrary.Dal.TableColumn(this, "bZeitraumMelden");
            bIsTestsendung = new DatabaseLibrary.Dal.TableColumn(this, "bIsTestsendung");
            bBescheidAbholen = new DatabaseLibrary.Dal.TableColumn(this, "bBescheidAbholen");
            bSchluesselErzeugen = new DatabaseLibrary.Dal.TableColumn(this, "bSchluesselErzeugen");
            aEmail = new DatabaseLibrary.Dal.TableColumn(this, "aEmail");
            // VersionHash is created like any other column; nothing here treats it differently
            // from the data columns.
            VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
        }
    }
}
