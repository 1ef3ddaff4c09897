/*
 * Maps the zahlungsbedingungen table as a sealed Table subclass. The constructor passes the table
 * name and alias to the base, builds ZBedID and registers it as the primary key. It then creates
 * the thirteen remaining columns, each kept in a public readonly field.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    //-------------------- Table ZAHLUNGSBEDINGUNGEN -------------------

    public sealed class ZahlungsbedingungenTable : Table
    {
        public ZahlungsbedingungenTable(string alias) : base("zahlungsbedingungen", alias)
        {
            // ZBedID must be constructed before it is stored as primaryKey, since the field is
            // still null until this assignment.
            ZBedID = new TableColumn(this, "ZBedID");
            base.primaryKey = ZBedID;
            bHidden = new TableColumn(this, "bHidden");
            aMatchcode = new TableColumn(this, "aMatchcode");
            NettoTage = new TableColumn(this, "NettoTage");
            SkontoTage = new TableColumn(this, "SkontoTage");
            fpSkonto = new TableColumn(this, "fpSkonto");
            fpSkonto2 = new TableColumn(this, "fpSkonto2");
            SkontoTage2 = new TableColumn(this, "SkontoTage2");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            TextID = new TableColumn(this, "TextID");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            VersionHash = new TableColumn(this, "VersionHash");
            bFixTermine = new TableColumn(this, "bFixTermine");
            bFolgemonat = new TableColumn(this, "bFolgemonat");
        }

        /// <summary>
        /// Readonly fields: each is set once in the constructor, and a new column needs both a
        /// declaration here and a construction above.
        /// </summary>
        public readonly TableColumn ZBedID;
        public readonly TableColumn bHidden;
        public readonly TableColumn aMatchcode;
        public readonly TableColumn NettoTage;
        public readonly TableColumn SkontoTage;
        public readonly TableColumn fpSkonto;
        public readonly TableColumn fpSkonto2;
        public readonly TableColumn SkontoTage2;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn TextID;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn VersionHash;
        public readonly TableColumn bFixTermine;
        public readonly TableColumn bFolgemonat;
    }
}
