/*
 * Maps the leiharbeiterdokumente table under a caller-chosen alias. Id is created first and set as
 * the auto-increment primary key, and sixteen further columns are added after it. Each column is a
 * readonly TableColumn bound to this instance, so the set of columns cannot change after
 * construction.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LeiharbeiterdokumenteTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn Id;
        public readonly DatabaseLibrary.Dal.TableColumn DokumentenID;
        public readonly DatabaseLibrary.Dal.TableColumn aPfad;
        public readonly DatabaseLibrary.Dal.TableColumn aDateiname;
        public readonly DatabaseLibrary.Dal.TableColumn aVerzeichnis;
        public readonly DatabaseLibrary.Dal.TableColumn aTyp;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstellt;
        public readonly DatabaseLibrary.Dal.TableColumn dateGeaendert;
        public readonly DatabaseLibrary.Dal.TableColumn fpGroesse;
        public readonly DatabaseLibrary.Dal.TableColumn bMove;
        public readonly DatabaseLibrary.Dal.TableColumn aQuelle;
        public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
        public readonly DatabaseLibrary.Dal.TableColumn dateRunat;
        public readonly DatabaseLibrary.Dal.TableColumn dateRunto;
        public readonly DatabaseLibrary.Dal.TableColumn aZielVerzeichnis;
        public readonly DatabaseLibrary.Dal.TableColumn aPcName;
        public readonly DatabaseLibrary.Dal.TableColumn aUser;

        public LeiharbeiterdokumenteTable(string alias) : base("leiharbeiterdokumente", alias)
        {
            // The string is "ID" while the field is Id; the string is what the column receives,
            // and the key assignment below uses this same object.
            Id = new DatabaseLibrary.Dal.TableColumn(this, "ID");
            primaryKey = Id;
            autoInc = true;

            // These thirteen strings are written entirely in capitals, so they differ in case from
            // their mixed-case fields, for example aPfad mapping to "APFAD".
            DokumentenID = new DatabaseLibrary.Dal.TableColumn(this, "DOKUMENTENID");
            aPfad = new DatabaseLibrary.Dal.TableColumn(this, "APFAD");
            aDateiname = new DatabaseLibrary.Dal.TableColumn(this, "ADATEINAME");
            aVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "AVERZEICHNIS");
            aTyp = new DatabaseLibrary.Dal.TableColumn(this, "ATYP");
            dateErstellt = new DatabaseLibrary.Dal.TableColumn(this, "DATEERSTELLT");
            dateGeaendert = new DatabaseLibrary.Dal.TableColumn(this, "DATEGEAENDERT");
            fpGroesse = new DatabaseLibrary.Dal.TableColumn(this, "FPGROESSE");
            bMove = new DatabaseLibrary.Dal.TableColumn(this, "BMOVE");
            aQuelle = new DatabaseLibrary.Dal.TableColumn(this, "AQUELLE");
            aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "ABESCHREIBUNG");
            dateRunat = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNAT");
            dateRunto = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNTO");
            // The last three strings go back to the field's own mixed-case spelling, so this table
            // mixes both styles. A column string here cannot be derived from one pattern and is
            // taken from each line as written.
            aZielVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "aZielVerzeichnis");
            aPcName = new DatabaseLibrary.Dal.TableColumn(this, "aPcName");
            aUser = new DatabaseLibrary.Dal.TableColumn(this, "aUser");
        }
    }
}
