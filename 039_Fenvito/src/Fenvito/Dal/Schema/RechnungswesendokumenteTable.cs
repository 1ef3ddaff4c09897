/*
 * Describes the rechnungswesendokumente table as read-only TableColumn fields bound to this
 * instance. The constructor passes the table name and alias to the base Table, creates Id, makes
 * it primaryKey and sets autoInc. It then builds sixteen more columns. Field names are in mixed
 * case while most column strings are all upper case, so the string passed to each TableColumn, not
 * the field name, is the name recorded.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table rechnungswesendokumente
    /// </summary>
    public sealed class RechnungswesendokumenteTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column ID
        /// </summary>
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
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public RechnungswesendokumenteTable(string alias)
            : base("rechnungswesendokumente", alias)
        {
            // Id maps to "ID". The primary key string is upper case, like the columns from
            // DokumentenID to dateRunto.
            this.Id = new DatabaseLibrary.Dal.TableColumn(this, "ID");
            this.primaryKey = this.Id;
            autoInc = true;
            // From DokumentenID through dateRunto, every string is the field name in upper case.
            // For example, aPfad becomes "APFAD" and dateErstellt becomes "DATEERSTELLT".
            this.DokumentenID = new DatabaseLibrary.Dal.TableColumn(this, "DOKUMENTENID");
            this.aPfad = new DatabaseLibrary.Dal.TableColumn(this, "APFAD");
            this.aDateiname = new DatabaseLibrary.Dal.TableColumn(this, "ADATEINAME");
            this.aVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "AVERZEICHNIS");
            this.aTyp = new DatabaseLibrary.Dal.TableColumn(this, "ATYP");
            this.dateErstellt = new DatabaseLibrary.Dal.TableColumn(this, "DATEERSTELLT");
            this.dateGeaendert = new DatabaseLibrary.Dal.TableColumn(this, "DATEGEAENDERT");
            this.fpGroesse = new DatabaseLibrary.Dal.TableColumn(this, "FPGROESSE");
            this.bMove = new DatabaseLibrary.Dal.TableColumn(this, "BMOVE");
            this.aQuelle = new DatabaseLibrary.Dal.TableColumn(this, "AQUELLE");
            this.aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "ABESCHREIBUNG");
            this.dateRunat = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNAT");
            this.dateRunto = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNTO");
            // The last three columns, aZielVerzeichnis, aPcName and aUser, keep the field's own
            // mixed case in their strings. The casing therefore changes partway through the list,
            // and a new column's casing cannot be inferred from its neighbours here.
            this.aZielVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "aZielVerzeichnis");
            this.aPcName = new DatabaseLibrary.Dal.TableColumn(this, "aPcName");
            this.aUser = new DatabaseLibrary.Dal.TableColumn(this, "aUser");
        }
    }
}
