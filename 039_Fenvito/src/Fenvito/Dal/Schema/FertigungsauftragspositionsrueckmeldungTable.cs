/*
 * Describes the fertigungsauftragspositionsrueckmeldung table in the same pattern. The constructor
 * passes the fixed table name and alias to Table, creates FaprID first and makes it the
 * auto-increment primary key, then builds the remaining eighteen columns. One of them, PositionID,
 * carries the same column name as the key column of the fertigungsauftragsposition table.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    public sealed class FertigungsauftragspositionsrueckmeldungTable : Table
    {
        public readonly TableColumn FaprID;
        public readonly TableColumn RessourcenHeaderID;
        public readonly TableColumn RessourcenHeaderIDSoll;
        public readonly TableColumn PositionID;
        public readonly TableColumn RuckmeldungsDatum;
        public readonly TableColumn Menge;
        public readonly TableColumn MengeWE;
        public readonly TableColumn Ausschuss;
        public readonly TableColumn AusschussWE;
        public readonly TableColumn Nacharbeit;
        public readonly TableColumn NacharbeitWE;
        public readonly TableColumn Mehrarbeit;
        public readonly TableColumn MehrarbeitWE;
        public readonly TableColumn IstZeit;
        public readonly TableColumn IstZeitWE;
        public readonly TableColumn IstZeitMaschine;
        public readonly TableColumn IstZeitMaschineWE;
        public readonly TableColumn Ruestzeit;
        public readonly TableColumn RuestzeitWE;

        public FertigungsauftragspositionsrueckmeldungTable(string alias)
            : base("fertigungsauftragspositionsrueckmeldung", alias)
        {
            // The field is spelled FaprID but the name passed is FAPRID; only the string reaches
            // TableColumn, so keep it unchanged when renaming the field.
            FaprID = new TableColumn(this, "FAPRID");
            primaryKey = FaprID;
            autoInc = true;
            RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
            // RessourcenHeaderID and RessourcenHeaderIDSoll are two separate columns, each with
            // its own field.
            RessourcenHeaderIDSoll = new TableColumn(this, "RessourcenHeaderIDSoll");
            PositionID = new TableColumn(this, "PositionID");
            RuckmeldungsDatum = new TableColumn(this, "RuckmeldungsDatum");
            Menge = new TableColumn(this, "Menge");
            // Seven value columns pair with a WE-suffixed twin here: Menge, Ausschuss, Nacharbeit,
            // Mehrarbeit, IstZeit, IstZeitMaschine and Ruestzeit.
            MengeWE = new TableColumn(this, "MengeWE");
            Ausschuss = new TableColumn(this, "Ausschuss");
            AusschussWE = new TableColumn(this, "AusschussWE");
            Nacharbeit = new TableColumn(this, "Nacharbeit");
            NacharbeitWE = new TableColumn(this, "NacharbeitWE");
            Mehrarbeit = new TableColumn(this, "Mehrarbeit");
            MehrarbeitWE = new TableColumn(this, "MehrarbeitWE");
            IstZeit = new TableColumn(this, "IstZeit");
            IstZeitWE = new TableColumn(this, "IstZeitWE");
            IstZeitMaschine = new TableColumn(this, "IstZeitMaschine");
            IstZeitMaschineWE = new TableColumn(this, "IstZeitMaschineWE");
            Ruestzeit = new TableColumn(this, "Ruestzeit");
            RuestzeitWE = new TableColumn(this, "RuestzeitWE");
        }
    }
}
