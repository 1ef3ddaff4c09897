/*
 * Describes the projektplan table with 13 columns. SchrittID becomes primaryKey with autoInc set,
 * while ProjektPlanID stays an ordinary column. All strings match their field names.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProjektplanTable : Table
    {
        public readonly TableColumn SchrittID;
        public readonly TableColumn ProjektPlanID;
        public readonly TableColumn Schrittnummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn bBearbeiterTyp;
        public readonly TableColumn ZuarbeiterID;
        public readonly TableColumn bZuarbeiterTyp;
        public readonly TableColumn Start;
        public readonly TableColumn Ende;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn Status;
        public readonly TableColumn aStatus;

        /// <summary>
        /// Each instance holds its own 13 TableColumn objects, bound to the supplied alias.
        /// </summary>
        public ProjektplanTable(string alias) : base("projektplan", alias)
        {
            this.SchrittID = new TableColumn(this, "SchrittID");
            // The key is SchrittID, not ProjektPlanID, so many rows may share one ProjektPlanID
            // value as far as this class is concerned.
            this.primaryKey = this.SchrittID;
            this.autoInc = true;
            this.ProjektPlanID = new TableColumn(this, "ProjektPlanID");
            this.Schrittnummer = new TableColumn(this, "Schrittnummer");
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            // BearbeiterID and ZuarbeiterID each have a companion column, bBearbeiterTyp and
            // bZuarbeiterTyp, registered as separate columns.
            this.BearbeiterID = new TableColumn(this, "BearbeiterID");
            this.bBearbeiterTyp = new TableColumn(this, "bBearbeiterTyp");
            this.ZuarbeiterID = new TableColumn(this, "ZuarbeiterID");
            this.bZuarbeiterTyp = new TableColumn(this, "bZuarbeiterTyp");
            this.Start = new TableColumn(this, "Start");
            this.Ende = new TableColumn(this, "Ende");
            this.aBemerkung = new TableColumn(this, "aBemerkung");
            // Status and aStatus are two different columns; changing one string does not affect
            // the other.
            this.Status = new TableColumn(this, "Status");
            this.aStatus = new TableColumn(this, "aStatus");
        }
    }
}
