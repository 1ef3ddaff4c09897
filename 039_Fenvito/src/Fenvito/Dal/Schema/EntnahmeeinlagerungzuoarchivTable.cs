/*
 * Represents the entnahmeeinlagerungzuoarchiv table as a DatabaseLibrary Table subclass. The
 * constructor hands the fixed table name and the alias to the base. It creates ZuoArchivID and
 * registers it as primaryKey with autoInc set, then creates seventeen further columns bound to
 * this instance, kept in public readonly fields. Its columns follow EntnahmeeinlagerungzuoTable,
 * except that it has no AuftragID and carries EntnahmeVorschlagArchivID instead of
 * EntnahmeVorschlagID.
 */
namespace Fenvito.Dal.Schema {
    public sealed class EntnahmeeinlagerungzuoarchivTable : DatabaseLibrary.Dal.Table {
        /// <summary>
        /// This is a key of its own, distinct from ZuoID of EntnahmeeinlagerungzuoTable; nothing in
        /// this class copies or links the two.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn ZuoArchivID;
        public readonly DatabaseLibrary.Dal.TableColumn PositionID;
        public readonly DatabaseLibrary.Dal.TableColumn MaterialentnahmescheinID;
        public readonly DatabaseLibrary.Dal.TableColumn bEntnahme;
        public readonly DatabaseLibrary.Dal.TableColumn bDurchgefuehrt;
        public readonly DatabaseLibrary.Dal.TableColumn aSeriennummer;
        public readonly DatabaseLibrary.Dal.TableColumn aChargennummer;
        public readonly DatabaseLibrary.Dal.TableColumn aZeichnungsnummer;
        public readonly DatabaseLibrary.Dal.TableColumn aVersion;
        public readonly DatabaseLibrary.Dal.TableColumn fpMenge;
        public readonly DatabaseLibrary.Dal.TableColumn fpMengeWE;
        public readonly DatabaseLibrary.Dal.TableColumn dateEintrag;
        public readonly DatabaseLibrary.Dal.TableColumn EntnahmeVorschlagArchivID;
        public readonly DatabaseLibrary.Dal.TableColumn LagerplatzID;
        public readonly DatabaseLibrary.Dal.TableColumn dateHerstellung;
        public readonly DatabaseLibrary.Dal.TableColumn aBearbeiter;
        public readonly DatabaseLibrary.Dal.TableColumn LagerEinzelobjektID;
        public readonly DatabaseLibrary.Dal.TableColumn aGebindenummer;

        public EntnahmeeinlagerungzuoarchivTable(string alias) : base("entnahmeeinlagerungzuoarchiv", alias) {
            ZuoArchivID = new DatabaseLibrary.Dal.TableColumn(this, "ZuoArchivID");
            // Assigned after the column is constructed so that primaryKey holds the column object
            // rather than null.
            primaryKey = ZuoArchivID;
                        autoInc = true;
            // PositionID follows the key directly here, with no AuftragID, and the key column
            // differs, so any mapping of rows from EntnahmeeinlagerungzuoTable has to go by column
            // name, not by position.
            PositionID = new DatabaseLibrary.Dal.TableColumn(this, "PositionID");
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
            // The string begins lowercase, entnahmeVorschlagArchivID, while the field name is
            // capitalised; the string is what the column object receives.
            EntnahmeVorschlagArchivID = new DatabaseLibrary.Dal.TableColumn(this, "entnahmeVorschlagArchivID");
            LagerplatzID = new DatabaseLibrary.Dal.TableColumn(this, "LagerplatzID");
            dateHerstellung = new DatabaseLibrary.Dal.TableColumn(this, "dateHerstellung");
            aBearbeiter = new DatabaseLibrary.Dal.TableColumn(this, "aBearbeiter");
            LagerEinzelobjektID = new DatabaseLibrary.Dal.TableColumn(this, "LagerEinzelobjektID");
            aGebindenummer = new DatabaseLibrary.Dal.TableColumn(this, "aGebindenummer");
        }
    }
}
