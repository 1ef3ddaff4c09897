/*
 * Holds the entnahmevorschlagarchiv table in a DatabaseLibrary Table subclass. Its constructor
 * sends the fixed table name and the alias to the base, registers ENTNAHMEVORSCHLAGArchivID as
 * primaryKey with autoInc, and creates the other columns in public readonly fields. Compared with
 * EntnahmevorschlagTable it lacks ReservID and MatPosID and adds aBezeichnung.
 */
namespace Fenvito.Dal.Schema {
    public sealed class EntnahmevorschlagarchivTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn ENTNAHMEVORSCHLAGArchivID;
        public readonly DatabaseLibrary.Dal.TableColumn EntnahmevorschlagID;
        public readonly DatabaseLibrary.Dal.TableColumn VarID;
        public readonly DatabaseLibrary.Dal.TableColumn FapID;
        public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
        public readonly DatabaseLibrary.Dal.TableColumn fpMengeWE;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn LagerplatzID;

        public EntnahmevorschlagarchivTable(string alias) : base("entnahmevorschlagarchiv", alias) {
            ENTNAHMEVORSCHLAGArchivID = new DatabaseLibrary.Dal.TableColumn(this, "ENTNAHMEVORSCHLAGArchivID");
            primaryKey = ENTNAHMEVORSCHLAGArchivID;
                        autoInc = true;
            // This plain column reuses the string ENTNAHMEVORSCHLAGID, which is the key name in
            // EntnahmevorschlagTable, but here it is not the key.
            EntnahmevorschlagID = new DatabaseLibrary.Dal.TableColumn(this, "ENTNAHMEVORSCHLAGID");
            VarID = new DatabaseLibrary.Dal.TableColumn(this, "VARID");
            FapID = new DatabaseLibrary.Dal.TableColumn(this, "FAPID");
            fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGE");
            fpMengeWE = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEWE");
            aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            LagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerplatzID");
        }
    }
}
