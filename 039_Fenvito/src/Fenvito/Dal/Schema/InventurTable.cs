// ReSharper disable All
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed schema mapping for the "inventur" table, with one instance per alias and fresh column
    /// objects owned by that instance.
    /// </summary>
    public sealed class InventurTable : Table
    {
        public readonly TableColumn InventurID;
        public readonly TableColumn aNummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aInfo;
        public readonly TableColumn dateStart;
        public readonly TableColumn dateAbschluss;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn StandardLagerplatzID;
        public readonly TableColumn fpGesamtwertSoll;
        public readonly TableColumn fpGesamtwertIst;
        public readonly TableColumn eArt;
        public readonly TableColumn eStatus;
        public readonly TableColumn eWertbasis;
        public readonly TableColumn eFehlmengenwert;
        public readonly TableColumn bSeriennummer;
        public readonly TableColumn bChargennummer;
        public readonly TableColumn bZeichnungsnummer;
        public readonly TableColumn bInventurBeiNull;
        public readonly TableColumn bSollvorgabe;
        public readonly TableColumn VersionHash;
        
        /// <summary>
        /// Passes the fixed name "inventur" and the caller's alias to the base, then builds the key
        /// column first so it can be set as primaryKey with autoInc turned on.
        /// </summary>
        public InventurTable(string alias) : base("inventur", alias)
        {
            InventurID = new TableColumn(this, "InventurID");
            primaryKey = InventurID;
            // autoInc is a single flag on the table rather than on a column, and it is set here
            // alongside primaryKey for this key.
            autoInc = true;
            // Name strings are written out literally and match the field names one to one. The
            // prefixes (a, date, fp, e, b) are part of the strings passed to TableColumn, not
            // added by this class.
            aNummer = new TableColumn(this, "aNummer");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            aInfo = new TableColumn(this, "aInfo");
            dateStart = new TableColumn(this, "dateStart");
            dateAbschluss = new TableColumn(this, "dateAbschluss");
            BearbeiterID = new TableColumn(this, "BearbeiterID");
            StandardLagerplatzID = new TableColumn(this, "StandardLagerplatzID");
            fpGesamtwertSoll = new TableColumn(this, "fpGesamtwertSoll");
            fpGesamtwertIst = new TableColumn(this, "fpGesamtwertIst");
            eArt = new TableColumn(this, "eArt");
            eStatus = new TableColumn(this, "eStatus");
            eWertbasis = new TableColumn(this, "eWertbasis");
            eFehlmengenwert = new TableColumn(this, "eFehlmengenwert");
            bSeriennummer = new TableColumn(this, "bSeriennummer");
            bChargennummer = new TableColumn(this, "bChargennummer");
            bZeichnungsnummer = new TableColumn(this, "bZeichnungsnummer");
            bInventurBeiNull = new TableColumn(this, "bInventurBeiNull");
            bSollvorgabe = new TableColumn(this, "bSollvorgabe");
            // VersionHash is an ordinary column here, with no part in the primaryKey or autoInc
            // settings.
            VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
