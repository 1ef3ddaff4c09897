/*
 * Describes the table named "angehoerige": the constructor hands that fixed name and a
 * caller-chosen alias to the Table base, then creates one TableColumn per column, each bound to
 * this instance, and stores AngehoerID in the inherited primaryKey field.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AngehoerigeTable : Table
    {
        public readonly TableColumn AngehoerID;
        public readonly TableColumn AnschriftID;
        public readonly TableColumn PersID;
        public readonly TableColumn aVorname;
        public readonly TableColumn aNachname;
        public readonly TableColumn aTelefon;
        public readonly TableColumn aEmail;
        public readonly TableColumn dateGebDat;
        public readonly TableColumn aAnmerkungen;
        public readonly TableColumn aStatus;

        /// <summary>
        /// Each call builds its own column objects, so two instances with different aliases hold
        /// separate TableColumn fields.
        /// </summary>
        public AngehoerigeTable(string alias) : base("angehoerige", alias)
        {
            AngehoerID = new TableColumn(this, "AngehoerID");
            // Comes after AngehoerID is created; earlier, primaryKey would receive the field's
            // default instead of the column.
            primaryKey = AngehoerID;
            AnschriftID = new TableColumn(this, "AnschriftID");
            PersID = new TableColumn(this, "PersID");
            aVorname = new TableColumn(this, "aVorname");
            aNachname = new TableColumn(this, "aNachname");
            aTelefon = new TableColumn(this, "aTelefon");
            aEmail = new TableColumn(this, "aEmail");
            dateGebDat = new TableColumn(this, "dateGebDat");
            aAnmerkungen = new TableColumn(this, "aAnmerkungen");
            aStatus = new TableColumn(this, "aStatus");
        }
    }
}
