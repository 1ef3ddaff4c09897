/*
 * Describes the profile table: PROFILID becomes primaryKey with autoInc set. This is separate from
 * ProfilesTable, which maps "profiles" with other columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProfileTable : Table
    {
        public readonly TableColumn ProfilID;
        public readonly TableColumn aName;
        public readonly TableColumn dateDatum;
        public readonly TableColumn aBearbeiter;
        public readonly TableColumn Versionhash;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn bAusProfildatei;

        public ProfileTable(string alias) : base("profile", alias)
        {
            // The upper-case strings here differ from the mixed-case field names. The Versionhash
            // field maps to "VERSIONHASH".
            this.ProfilID = new TableColumn(this, "PROFILID");
            this.primaryKey = this.ProfilID;
            this.autoInc = true;
            this.aName = new TableColumn(this, "ANAME");
            this.dateDatum = new TableColumn(this, "DATEDATUM");
            this.aBearbeiter = new TableColumn(this, "ABEARBEITER");
            this.Versionhash = new TableColumn(this, "VERSIONHASH");
            // The last two strings return to mixed case, matching their fields exactly.
            this.aBeschreibung = new TableColumn(this, "aBeschreibung");
            this.bAusProfildatei = new TableColumn(this, "bAusProfildatei");
        }
    }
}
