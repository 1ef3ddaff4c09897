/*
 * Describes the ressourcenbelegung table as read-only TableColumn fields bound to this instance.
 * The constructor passes the table name and alias to the base Table and builds the columns in
 * declaration order, starting with aLabelbezeichnung before the key. RessourcenbelegungsID is then
 * made primaryKey and autoInc is set.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table ressourcenbelegung
    /// </summary>
    public sealed class RessourcenbelegungTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// aLabelbezeichnung is declared and built ahead of the key column. Its position has no
        /// effect on the primaryKey assignment below, which names RessourcenbelegungsID directly.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn aLabelbezeichnung;
        ///<summary>
        ///Primary key column RESSOURCENBELEGUNGSID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn RessourcenbelegungsID;
        public readonly DatabaseLibrary.Dal.TableColumn FeauID;
        public readonly DatabaseLibrary.Dal.TableColumn PosID;
        public readonly DatabaseLibrary.Dal.TableColumn dateVon;
        public readonly DatabaseLibrary.Dal.TableColumn dateBis;
        public readonly DatabaseLibrary.Dal.TableColumn Color;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn eBearbeitungstyp;
        public readonly DatabaseLibrary.Dal.TableColumn eFertigungsauftragtyp;
        public readonly DatabaseLibrary.Dal.TableColumn Auslastung;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public RessourcenbelegungTable(string alias)
            : base("ressourcenbelegung", alias)
        {
            this.aLabelbezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aLabelbezeichnung");
            // The key string is all upper case, as are FEAUID, POSID, DATEVON, DATEBIS and COLOR.
            // aBezeichnung, eBearbeitungstyp and eFertigungsauftragtyp keep mixed case, and
            // Auslastung is passed as "auslastung".
            this.RessourcenbelegungsID = new DatabaseLibrary.Dal.TableColumn(this, "RESSOURCENBELEGUNGSID");
            this.primaryKey = this.RessourcenbelegungsID;
            autoInc = true;
            this.FeauID = new DatabaseLibrary.Dal.TableColumn(this, "FEAUID");
            this.PosID = new DatabaseLibrary.Dal.TableColumn(this, "POSID");
            this.dateVon = new DatabaseLibrary.Dal.TableColumn(this, "DATEVON");
            this.dateBis = new DatabaseLibrary.Dal.TableColumn(this, "DATEBIS");
            this.Color = new DatabaseLibrary.Dal.TableColumn(this, "COLOR");
            this.aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            this.eBearbeitungstyp = new DatabaseLibrary.Dal.TableColumn(this, "eBearbeitungstyp");
            this.eFertigungsauftragtyp = new DatabaseLibrary.Dal.TableColumn(this, "eFertigungsauftragtyp");
            this.Auslastung = new DatabaseLibrary.Dal.TableColumn(this, "auslastung");
        }
    }
}
