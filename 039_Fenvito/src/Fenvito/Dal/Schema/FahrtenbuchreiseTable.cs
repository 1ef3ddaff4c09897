/*
 * Maps the fahrtenbuchreise table: the constructor passes the fixed table name and the alias to
 * the base, creates ReiseID and registers it as primaryKey with autoInc set. It then adds aNummer,
 * aReiseName, DatetimeAufschlag and VersionHash as public readonly fields bound to this instance.
 */
namespace Fenvito.Dal.Schema {
    public sealed class FahrtenbuchreiseTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn ReiseID;
        public readonly DatabaseLibrary.Dal.TableColumn aNummer;
        public readonly DatabaseLibrary.Dal.TableColumn aReiseName;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeAufschlag;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;

        public FahrtenbuchreiseTable(string alias) : base("fahrtenbuchreise", alias) {
            ReiseID = new DatabaseLibrary.Dal.TableColumn(this, "ReiseID");
            primaryKey = ReiseID;
                        autoInc = true;
            aNummer = new DatabaseLibrary.Dal.TableColumn(this, "aNummer");
            aReiseName = new DatabaseLibrary.Dal.TableColumn(this, "aReiseName");
            // The column string is the lowercase datetimeAufschlag, unlike the capitalised field
            // name.
            DatetimeAufschlag = new DatabaseLibrary.Dal.TableColumn(this, "datetimeAufschlag");
            VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
        }
    }
}
