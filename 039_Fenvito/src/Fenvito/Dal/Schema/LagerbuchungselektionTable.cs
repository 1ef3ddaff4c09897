/*
 * Describes the lagerbuchungselektion table with thirteen columns, each created in the constructor
 * and bound to this instance under the caller's alias. LagerbuchungSelektionID is the primary key
 * and autoInc is set. The other columns fall into a name, two e-prefixed fields, an fpVon/fpBis
 * pair, matching source and target triples of LagerOrt, LOBereich and LOPlatz IDs, and
 * fpUmlagerungsmenge.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LagerbuchungselektionTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LagerbuchungSelektionID;
        public readonly DatabaseLibrary.Dal.TableColumn aName;
        public readonly DatabaseLibrary.Dal.TableColumn eArt;
        public readonly DatabaseLibrary.Dal.TableColumn eVerknuepfung;
        public readonly DatabaseLibrary.Dal.TableColumn fpVon;
        public readonly DatabaseLibrary.Dal.TableColumn fpBis;
        /// <summary>
        /// These three Ausgangs columns mirror the three Ziel columns below, field for field.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn AusgangsLagerOrtID;
        public readonly DatabaseLibrary.Dal.TableColumn AusgangsLOBereichID;
        public readonly DatabaseLibrary.Dal.TableColumn AusgangsLOPlatzID;
        public readonly DatabaseLibrary.Dal.TableColumn ZiellagerOrtID;
        public readonly DatabaseLibrary.Dal.TableColumn ZielLOBereichID;
        public readonly DatabaseLibrary.Dal.TableColumn ZielLOPlatzID;
        public readonly DatabaseLibrary.Dal.TableColumn fpUmlagerungsmenge;
        public LagerbuchungselektionTable(string alias) : base("lagerbuchungselektion", alias)
        {
            // Each column receives this table instance, so a second instance with another alias
            // gets its own separate columns.
            LagerbuchungSelektionID = new DatabaseLibrary.Dal.TableColumn(this, "LagerbuchungSelektionID");
            primaryKey = LagerbuchungSelektionID;
            autoInc = true;
            aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
            eArt = new DatabaseLibrary.Dal.TableColumn(this, "eArt");
            eVerknuepfung = new DatabaseLibrary.Dal.TableColumn(this, "eVerknuepfung");
            fpVon = new DatabaseLibrary.Dal.TableColumn(this, "fpVon");
            fpBis = new DatabaseLibrary.Dal.TableColumn(this, "fpBis");
            AusgangsLagerOrtID = new DatabaseLibrary.Dal.TableColumn(this, "AusgangsLagerOrtID");
            AusgangsLOBereichID = new DatabaseLibrary.Dal.TableColumn(this, "AusgangsLOBereichID");
            AusgangsLOPlatzID = new DatabaseLibrary.Dal.TableColumn(this, "AusgangsLOPlatzID");
            // The column string is passed verbatim, including the lower-case l in ZiellagerOrtID
            // that differs from ZielLOBereichID.
            ZiellagerOrtID = new DatabaseLibrary.Dal.TableColumn(this, "ZiellagerOrtID");
            ZielLOBereichID = new DatabaseLibrary.Dal.TableColumn(this, "ZielLOBereichID");
            ZielLOPlatzID = new DatabaseLibrary.Dal.TableColumn(this, "ZielLOPlatzID");
            fpUmlagerungsmenge = new DatabaseLibrary.Dal.TableColumn(this, "fpUmlagerungsmenge");
        }
    }
}
