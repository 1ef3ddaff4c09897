/*
 * Holds the entnahmevorschlag table: the constructor passes the fixed table name and the alias to
 * the base and creates the key column. It sets that column as primaryKey with autoInc, then adds
 * the remaining seven columns as public readonly fields bound to this instance.
 */
namespace Fenvito.Dal.Schema {
    public sealed class EntnahmevorschlagTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn EntnahmevorschlagID;
        public readonly DatabaseLibrary.Dal.TableColumn VarID;
        public readonly DatabaseLibrary.Dal.TableColumn FapID;
        public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
        public readonly DatabaseLibrary.Dal.TableColumn fpMengeWE;
        public readonly DatabaseLibrary.Dal.TableColumn ReservID;
        public readonly DatabaseLibrary.Dal.TableColumn MatPosID;
        public readonly DatabaseLibrary.Dal.TableColumn LagerplatzID;

        public EntnahmevorschlagTable(string alias) : base("entnahmevorschlag", alias) {
            // Column strings are upper case for the key and the next four, ENTNAHMEVORSCHLAGID
            // through FPMENGEWE, but mixed case from ReservID onwards. The field names follow
            // neither pattern, so copy the strings exactly.
            EntnahmevorschlagID = new DatabaseLibrary.Dal.TableColumn(this, "ENTNAHMEVORSCHLAGID");
            primaryKey = EntnahmevorschlagID;
                        autoInc = true;
            VarID = new DatabaseLibrary.Dal.TableColumn(this, "VARID");
            FapID = new DatabaseLibrary.Dal.TableColumn(this, "FAPID");
            fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGE");
            fpMengeWE = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEWE");
            ReservID = new DatabaseLibrary.Dal.TableColumn(this, "ReservID");
            MatPosID = new DatabaseLibrary.Dal.TableColumn(this, "MatPosID");
            LagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerplatzID");
        }
    }
}
