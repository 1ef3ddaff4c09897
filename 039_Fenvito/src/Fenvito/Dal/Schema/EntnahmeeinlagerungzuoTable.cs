/*
 * Represents the entnahmeeinlagerungzuo table for the DatabaseLibrary layer. The constructor first
 * passes the fixed table name and the caller's alias to the base. It then creates the ZuoID
 * column, registers it as primaryKey and sets autoInc, and afterwards creates the other eighteen
 * columns, each bound to this instance. Columns are exposed as public readonly fields, set once
 * here. EntnahmeeinlagerungzuoarchivTable mirrors this layout with its own key,
 * EntnahmeVorschlagArchivID in place of EntnahmeVorschlagID and no AuftragID.
 */
namespace Fenvito.Dal.Schema {
    public sealed class EntnahmeeinlagerungzuoTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn ZuoID;
        public readonly DatabaseLibrary.Dal.TableColumn PositionID;
        public readonly DatabaseLibrary.Dal.TableColumn AuftragID;
        public readonly DatabaseLibrary.Dal.TableColumn MaterialentnahmescheinID;
        public readonly DatabaseLibrary.Dal.TableColumn bEntnahme;
        public readonly DatabaseLibrary.Dal.TableColumn bDurchgefuehrt;
        public readonly DatabaseLibrary.Dal.TableColumn aSeriennummer;
        public readonly DatabaseLibrary.Dal.TableColumn aChargennummer;
        public readonly DatabaseLibrary.Dal.TableColumn aZeichnungsnummer;
        public readonly DatabaseLibrary.Dal.TableColumn aVersion;
        /// <summary>
        /// fpMenge and fpMengeWE are separate columns that the archive table and both
        /// Entnahmevorschlag tables also carry under the same field names, though the
        /// Entnahmevorschlag tables pass upper-case strings for them.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
        public readonly DatabaseLibrary.Dal.TableColumn fpMengeWE;
        public readonly DatabaseLibrary.Dal.TableColumn dateEintrag;
        public readonly DatabaseLibrary.Dal.TableColumn EntnahmeVorschlagID;
        public readonly DatabaseLibrary.Dal.TableColumn LagerplatzID;
        public readonly DatabaseLibrary.Dal.TableColumn dateHerstellung;
        public readonly DatabaseLibrary.Dal.TableColumn aBearbeiter;
        public readonly DatabaseLibrary.Dal.TableColumn LagerEinzelobjektID;
        public readonly DatabaseLibrary.Dal.TableColumn aGebindenummer;

        public EntnahmeeinlagerungzuoTable(string alias) : base("entnahmeeinlagerungzuo", alias) {
            ZuoID = new DatabaseLibrary.Dal.TableColumn(this, "ZuoID");
            // Registered only after the column is built; any earlier, the readonly field would
            // still be null.
            primaryKey = ZuoID;
                        autoInc = true;
            PositionID = new DatabaseLibrary.Dal.TableColumn(this, "PositionID");
            AuftragID = new DatabaseLibrary.Dal.TableColumn(this, "AuftragID");
            MaterialentnahmescheinID = new DatabaseLibrary.Dal.TableColumn(this, "MaterialentnahmescheinID");
            bEntnahme = new DatabaseLibrary.Dal.TableColumn(this, "bEntnahme");
            bDurchgefuehrt = new DatabaseLibrary.Dal.TableColumn(this, "bDurchgefuehrt");
            aSeriennummer = new DatabaseLibrary.Dal.TableColumn(this, "aSeriennummer");
            aChargennummer = new DatabaseLibrary.Dal.TableColumn(this, "aChargennummer");
            aZeichnungsnummer = new DatabaseLibrary.Dal.TableColumn(this, "aZeichnungsnummer");
            aVersion = new DatabaseLibrary.Dal.TableColumn(this, "aVersion");
            fpMenge = new DatabaseLibrary.Dal.TableColumn(this, "fpMenge");
            fpMengeWE = new DatabaseLibrary.Dal.TableColumn(this, "fpMengeWE");
            dateEintrag = new DatabaseLibrary.Dal.TableColumn(this, "dateEintrag");
            // The column string starts lowercase, entnahmeVorschlagID, while the field is
            // EntnahmeVorschlagID. When editing, keep the string as the database spells it.
            EntnahmeVorschlagID = new DatabaseLibrary.Dal.TableColumn(this, "entnahmeVorschlagID");
            LagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerplatzID");
            dateHerstellung = new DatabaseLibrary.Dal.TableColumn(this, "dateHerstellung");
            aBearbeiter = new DatabaseLibrary.Dal.TableColumn(this, "aBearbeiter");
            LagerEinzelobjektID = new DatabaseLibrary.Dal.TableColumn(this, "LagerEinzelobjektID");
            aGebindenummer = new DatabaseLibrary.Dal.TableColumn(this, "aGebindenummer");
        }
    }
}
