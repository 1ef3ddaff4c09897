/*
 * Describes the profiles table with 14 columns. The constructor creates ProfileID, assigns it to
 * primaryKey and sets autoInc, then adds the other 13 columns. It shares no instances with
 * ProfileTable, whose table name is "profile".
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProfilesTable : Table
    {
        public readonly TableColumn ProfileID;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn bProtected;
        public readonly TableColumn bDefault;
        public readonly TableColumn UserID;
        public readonly TableColumn BildID;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn MandSprachID;
        public readonly TableColumn dateCreated;
        public readonly TableColumn dateModified;
        public readonly TableColumn aAllgText;
        public readonly TableColumn aEmailSignatur;
        public readonly TableColumn SearchDelay;
        public readonly TableColumn VersionHash;

        /// <summary>
        /// Only the alias varies per instance; the table name "profiles" is fixed.
        /// </summary>
        public ProfilesTable(string alias) : base("profiles", alias)
        {
            this.ProfileID = new TableColumn(this, "ProfileID");
            // ProfileID has to exist before this line, since primaryKey takes the reference
            // created just above.
            this.primaryKey = this.ProfileID;
            this.autoInc = true;
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.bProtected = new TableColumn(this, "bProtected");
            this.bDefault = new TableColumn(this, "bDefault");
            // UserID, BildID and MandSprachID are ordinary columns here; this class declares no
            // link between them and other tables.
            this.UserID = new TableColumn(this, "UserID");
            this.BildID = new TableColumn(this, "BildID");
            this.aBeschreibung = new TableColumn(this, "aBeschreibung");
            this.MandSprachID = new TableColumn(this, "MandSprachID");
            this.dateCreated = new TableColumn(this, "dateCreated");
            this.dateModified = new TableColumn(this, "dateModified");
            this.aAllgText = new TableColumn(this, "aAllgText");
            this.aEmailSignatur = new TableColumn(this, "aEmailSignatur");
            // SearchDelay and VersionHash complete the 14 assignments; any new field added above
            // needs its own line here too.
            this.SearchDelay = new TableColumn(this, "SearchDelay");
            this.VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
