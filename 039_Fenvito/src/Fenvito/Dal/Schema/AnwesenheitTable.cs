/*
 * Describes the anwesenheit table for the data access layer. The constructor passes the fixed
 * table name and the caller's alias to Table, then builds one TableColumn per column, each bound
 * to this instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnwesenheitTable : Table
    {
        public AnwesenheitTable(string alias) : base("anwesenheit", alias)
        {
            AnwesenheitID = new TableColumn(this, "AnwesenheitID");
            // This assignment comes only after AnwesenheitID exists, because the readonly field is
            // still null before that; no autoInc flag is set here.
            this.primaryKey = this.AnwesenheitID;
            PersID = new TableColumn(this, "PersID");
            LeihArbID = new TableColumn(this, "LeihArbID");
            dateDatum = new TableColumn(this, "dateDatum");
            // The field is TimeVon but the column string is timeVon, as with TimeBis; the string,
            // not the field name, is what TableColumn receives.
            TimeVon = new TableColumn(this, "timeVon");
            TimeBis = new TableColumn(this, "timeBis");
            bAusserHaus = new TableColumn(this, "bAusserHaus");
            bGebucht = new TableColumn(this, "bGebucht");
            aBemerkungen = new TableColumn(this, "aBemerkungen");
            bFeiertag = new TableColumn(this, "bFeiertag");
            Pause = new TableColumn(this, "Pause");
        }
        public readonly TableColumn AnwesenheitID;
        public readonly TableColumn PersID;
        public readonly TableColumn LeihArbID;
        public readonly TableColumn dateDatum;
        public readonly TableColumn TimeVon;
        public readonly TableColumn TimeBis;
        public readonly TableColumn bAusserHaus;
        public readonly TableColumn bGebucht;
        public readonly TableColumn aBemerkungen;
        public readonly TableColumn bFeiertag;
        public readonly TableColumn Pause;
    }
}
