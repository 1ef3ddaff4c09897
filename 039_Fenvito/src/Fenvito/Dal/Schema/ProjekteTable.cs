/*
 * Describes the projekte table with 13 columns. ProjektID becomes primaryKey with autoInc set, and
 * the other 12 columns follow. Every column string here matches its field name exactly.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProjekteTable : Table
    {
        public readonly TableColumn ProjektID;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn Nummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn dateStart;
        public readonly TableColumn dateAbschluss;
        public readonly TableColumn bSperre;
        public readonly TableColumn eStatus;
        public readonly TableColumn fpSollstunden;
        public readonly TableColumn aText;
        public readonly TableColumn VersionHash;
        public readonly TableColumn aBezeichnungID;

        /// <summary>
        /// A fresh set of column objects is built per call and bound to the given alias.
        /// </summary>
        public ProjekteTable(string alias) : base("projekte", alias)
        {
            this.ProjektID = new TableColumn(this, "ProjektID");
            // This assignment depends on ProjektID having been created on the line before it.
            this.primaryKey = this.ProjektID;
            this.autoInc = true;
            this.BearbeiterID = new TableColumn(this, "BearbeiterID");
            this.Nummer = new TableColumn(this, "Nummer");
            // aBezeichnung and aBezeichnungID (last) are two distinct columns, each with its own
            // string.
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.aBeschreibung = new TableColumn(this, "aBeschreibung");
            this.dateStart = new TableColumn(this, "dateStart");
            this.dateAbschluss = new TableColumn(this, "dateAbschluss");
            // bSperre and eStatus are plain columns; this class attaches no meaning or value range
            // to them.
            this.bSperre = new TableColumn(this, "bSperre");
            this.eStatus = new TableColumn(this, "eStatus");
            this.fpSollstunden = new TableColumn(this, "fpSollstunden");
            this.aText = new TableColumn(this, "aText");
            this.VersionHash = new TableColumn(this, "VersionHash");
            this.aBezeichnungID = new TableColumn(this, "aBezeichnungID");
        }
    }
}
