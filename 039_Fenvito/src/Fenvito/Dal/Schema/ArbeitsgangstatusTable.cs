/*
 * Describes the arbeitsgangstatus table under the caller's alias. The constructor creates
 * ArbeitsgangstatusID, assigns it as primaryKey and sets autoInc to true, then adds twenty more
 * TableColumn fields. Six quantity columns, Positionen, Sollmenge, Istmenge, Ausschuss, Mehrarbeit
 * and Nacharbeit, each have a partner column of the same name with a WE suffix.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsgangstatusTable : Table
    {
        public ArbeitsgangstatusTable(string alias) : base("arbeitsgangstatus", alias)
        {
            ArbeitsgangstatusID = new TableColumn(this, "ArbeitsgangstatusID");
            this.primaryKey = this.ArbeitsgangstatusID;
            this.autoInc = true;
            PositionID = new TableColumn(this, "PositionID");
            MaschinenID = new TableColumn(this, "MaschinenID");
            // ARBEITSKRAFTID is upper case, the same string ArbeitskraftTable uses for its key,
            // while the neighbouring column strings here are mixed case.
            ArbeitskraftID = new TableColumn(this, "ARBEITSKRAFTID");
            eStatus = new TableColumn(this, "eStatus");
            dateEintrag = new TableColumn(this, "dateEintrag");
            Positionen = new TableColumn(this, "Positionen");
            // Each WE column is its own field and TableColumn, so adding another quantity with a
            // WE partner means declaring and constructing both.
            PositionenWE = new TableColumn(this, "PositionenWE");
            Sollmenge = new TableColumn(this, "Sollmenge");
            SollmengeWE = new TableColumn(this, "SollmengeWE");
            Istmenge = new TableColumn(this, "Istmenge");
            IstmengeWE = new TableColumn(this, "IstmengeWE");
            Ausschuss = new TableColumn(this, "Ausschuss");
            AusschussWE = new TableColumn(this, "AusschussWE");
            Mehrarbeit = new TableColumn(this, "Mehrarbeit");
            MehrarbeitWE = new TableColumn(this, "MehrarbeitWE");
            Nacharbeit = new TableColumn(this, "Nacharbeit");
            NacharbeitWE = new TableColumn(this, "NacharbeitWE");
            PoolSize = new TableColumn(this, "PoolSize");
            bBDEEingabe = new TableColumn(this, "bBDEEingabe");
            // AusschussgrundID is built last, after the quantity pairs and the PoolSize and
            // bBDEEingabe columns, which completes all twenty-one fields.
            AusschussgrundID = new TableColumn(this, "AusschussgrundID");
        }
        public readonly TableColumn ArbeitsgangstatusID;
        public readonly TableColumn PositionID;
        public readonly TableColumn MaschinenID;
        public readonly TableColumn ArbeitskraftID;
        public readonly TableColumn eStatus;
        public readonly TableColumn dateEintrag;
        public readonly TableColumn Positionen;
        public readonly TableColumn PositionenWE;
        public readonly TableColumn Sollmenge;
        public readonly TableColumn SollmengeWE;
        public readonly TableColumn Istmenge;
        public readonly TableColumn IstmengeWE;
        public readonly TableColumn Ausschuss;
        public readonly TableColumn AusschussWE;
        public readonly TableColumn Mehrarbeit;
        public readonly TableColumn MehrarbeitWE;
        public readonly TableColumn Nacharbeit;
        public readonly TableColumn NacharbeitWE;
        public readonly TableColumn PoolSize;
        public readonly TableColumn bBDEEingabe;
        public readonly TableColumn AusschussgrundID;
    }
}
