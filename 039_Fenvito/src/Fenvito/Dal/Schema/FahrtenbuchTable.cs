/*
 * Represents the fahrtenbuch table for the DatabaseLibrary layer. The constructor gives the base
 * the fixed table name and the caller's alias, creates FahrtenbuchID and registers it as
 * primaryKey with autoInc set. It then creates the twenty-three other columns, each bound to this
 * instance. Every column is held in a public readonly field, so the column set is fixed once an
 * instance exists. ReiseID and FahrzeugRouteID share names with columns of FahrtenbuchreiseTable
 * and FahrtenbuchreisezuordnungTable, but no link between them is declared here.
 */
namespace Fenvito.Dal.Schema {
    public sealed class FahrtenbuchTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn FahrtenbuchID;
        public readonly DatabaseLibrary.Dal.TableColumn PersID;
        public readonly DatabaseLibrary.Dal.TableColumn LeihArbID;
        public readonly DatabaseLibrary.Dal.TableColumn AnschriftVonID;
        public readonly DatabaseLibrary.Dal.TableColumn AnschriftNachID;
        public readonly DatabaseLibrary.Dal.TableColumn FahrzeugID;
        public readonly DatabaseLibrary.Dal.TableColumn NutzungsID;
        public readonly DatabaseLibrary.Dal.TableColumn ReiseID;
        public readonly DatabaseLibrary.Dal.TableColumn KategorieID;
        public readonly DatabaseLibrary.Dal.TableColumn fpKmStandEnde;
        public readonly DatabaseLibrary.Dal.TableColumn fpKmStandAnfang;
        /// <summary>
        /// fpEntfernung is stored as its own column; this class computes nothing from
        /// fpKmStandAnfang and fpKmStandEnde.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn fpEntfernung;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeAbfahrt;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeAnkunft;
        public readonly DatabaseLibrary.Dal.TableColumn aVonOrt;
        public readonly DatabaseLibrary.Dal.TableColumn aNachOrt;
        public readonly DatabaseLibrary.Dal.TableColumn aFahrerVorname;
        public readonly DatabaseLibrary.Dal.TableColumn aFahrerName;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkungen;
        /// <summary>
        /// aNutzung is a column of its own next to NutzungsID; each is created independently of the
        /// other.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aNutzung;
        /// <summary>
        /// bStorniert and bVerbucht are two separate columns, so a row can hold each value
        /// independently of the other.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn bStorniert;
        public readonly DatabaseLibrary.Dal.TableColumn bVerbucht;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
        public readonly DatabaseLibrary.Dal.TableColumn FahrzeugRouteID;

        public FahrtenbuchTable(string alias) : base("fahrtenbuch", alias) {
            FahrtenbuchID = new DatabaseLibrary.Dal.TableColumn(this, "FahrtenbuchID");
            // Set once the key column exists, since before that the readonly field is still null.
            primaryKey = FahrtenbuchID;
                        autoInc = true;
            PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
            LeihArbID = new DatabaseLibrary.Dal.TableColumn(this, "LeihArbID");
            AnschriftVonID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftVonID");
            AnschriftNachID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftNachID");
            FahrzeugID = new DatabaseLibrary.Dal.TableColumn(this, "FahrzeugID");
            NutzungsID = new DatabaseLibrary.Dal.TableColumn(this, "NutzungsID");
            ReiseID = new DatabaseLibrary.Dal.TableColumn(this, "ReiseID");
            KategorieID = new DatabaseLibrary.Dal.TableColumn(this, "KategorieID");
            fpKmStandEnde = new DatabaseLibrary.Dal.TableColumn(this, "fpKmStandEnde");
            fpKmStandAnfang = new DatabaseLibrary.Dal.TableColumn(this, "fpKmStandAnfang");
            fpEntfernung = new DatabaseLibrary.Dal.TableColumn(this, "fpEntfernung");
            // Field DatetimeAbfahrt is given the lowercase string datetimeAbfahrt, and
            // DatetimeAnkunft below does the same. When adding or renaming, make the string match
            // the database, not the field.
            DatetimeAbfahrt = new DatabaseLibrary.Dal.TableColumn(this, "datetimeAbfahrt");
            DatetimeAnkunft = new DatabaseLibrary.Dal.TableColumn(this, "datetimeAnkunft");
            aVonOrt = new DatabaseLibrary.Dal.TableColumn(this, "aVonOrt");
            aNachOrt = new DatabaseLibrary.Dal.TableColumn(this, "aNachOrt");
            aFahrerVorname = new DatabaseLibrary.Dal.TableColumn(this, "aFahrerVorname");
            aFahrerName = new DatabaseLibrary.Dal.TableColumn(this, "aFahrerName");
            aBemerkungen = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkungen");
            aNutzung = new DatabaseLibrary.Dal.TableColumn(this, "aNutzung");
            bStorniert = new DatabaseLibrary.Dal.TableColumn(this, "bStorniert");
            bVerbucht = new DatabaseLibrary.Dal.TableColumn(this, "bVerbucht");
            VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
            FahrzeugRouteID = new DatabaseLibrary.Dal.TableColumn(this, "FahrzeugRouteID");
        }
    }
}
