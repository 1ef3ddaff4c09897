/*
 * Describes the qstmeldung table for the DatabaseLibrary data layer. Each public read-only field
 * is a TableColumn bound to this instance and named after one database column. The constructor
 * hands the fixed table name and the caller's alias to the base Table. It then builds the columns
 * in declaration order, marks QStMeldungID as primaryKey and sets the inherited autoInc flag.
 * Callers read the fields to refer to columns, and the fields cannot be reassigned after
 * construction.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table qstmeldung
    /// </summary>
    public sealed class QstmeldungTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column QStMeldungID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn QStMeldungID;
        /// <summary>
        /// The columns from Periode through eSanktion have no key role here. Each field's name
        /// matches the string given for it in the constructor exactly, including case.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn Periode;
        public readonly DatabaseLibrary.Dal.TableColumn Jahr;
        public readonly DatabaseLibrary.Dal.TableColumn eTyp;
        public readonly DatabaseLibrary.Dal.TableColumn bBerichtigt;
        public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
        public readonly DatabaseLibrary.Dal.TableColumn fpQStZahllast;
        public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
        public readonly DatabaseLibrary.Dal.TableColumn bGemeldet;
        public readonly DatabaseLibrary.Dal.TableColumn bBerichtigteGemeldet;
        public readonly DatabaseLibrary.Dal.TableColumn dateGesendet;
        public readonly DatabaseLibrary.Dal.TableColumn eSKR;
        public readonly DatabaseLibrary.Dal.TableColumn OrtID;
        public readonly DatabaseLibrary.Dal.TableColumn bZusatzbeitrag;
        public readonly DatabaseLibrary.Dal.TableColumn eSanktion;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public QstmeldungTable(string alias)
            : base("qstmeldung", alias)
        {
            this.QStMeldungID = new DatabaseLibrary.Dal.TableColumn(this, "QStMeldungID");
            // primaryKey is assigned only after QStMeldungID has been constructed. Swapping these
            // two lines would store null, because a readonly field is still null until its own
            // assignment runs.
            this.primaryKey = this.QStMeldungID;
            // autoInc is set together with the key, unlike QualifikationTable, which leaves it
            // untouched.
            autoInc = true;
            this.Periode = new DatabaseLibrary.Dal.TableColumn(this, "Periode");
            this.Jahr = new DatabaseLibrary.Dal.TableColumn(this, "Jahr");
            this.eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
            this.bBerichtigt = new DatabaseLibrary.Dal.TableColumn(this, "bBerichtigt");
            this.dateDatum = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
            this.fpQStZahllast = new DatabaseLibrary.Dal.TableColumn(this, "fpQStZahllast");
            this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
            this.bGemeldet = new DatabaseLibrary.Dal.TableColumn(this, "bGemeldet");
            this.bBerichtigteGemeldet = new DatabaseLibrary.Dal.TableColumn(this, "bBerichtigteGemeldet");
            this.dateGesendet = new DatabaseLibrary.Dal.TableColumn(this, "dateGesendet");
            this.eSKR = new DatabaseLibrary.Dal.TableColumn(this, "eSKR");
            this.OrtID = new DatabaseLibrary.Dal.TableColumn(this, "OrtID");
            this.bZusatzbeitrag = new DatabaseLibrary.Dal.TableColumn(this, "bZusatzbeitrag");
            this.eSanktion = new DatabaseLibrary.Dal.TableColumn(this, "eSanktion");
        }
    }
}
