// ReSharper disable All
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed schema mapping for the "inventurvariante" table. Each alias gets its own instance
    /// whose readonly fields hold column objects created in the constructor and owned by that
    /// instance.
    /// </summary>
    public sealed class InventurvarianteTable : Table
    {
        /// <summary>
        /// Key column, created first in the constructor so it can be stored in primaryKey. The
        /// table is also marked autoInc.
        /// </summary>
        public readonly TableColumn InventurVarianteID;
        /// <summary>
        /// InventurID and VariantenID share their names with columns in InventurTable and
        /// IntrastatmeldungspositionenTable, but nothing in this class links them to those tables.
        /// </summary>
        public readonly TableColumn InventurID;
        public readonly TableColumn ZaehllisteID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn LagerOrtID;
        public readonly TableColumn fpIstWert;
        public readonly TableColumn fpSollWert;
        public readonly TableColumn fpSollMenge;
        public readonly TableColumn fpIstMenge;
        public readonly TableColumn aKommentar;
        public readonly TableColumn aVariantenBezeichnung;
        public readonly TableColumn aVariantenBezeichnung2;
        public readonly TableColumn aLagerortNummer;
        public readonly TableColumn aLagerortBezeichnung;
        public readonly TableColumn aVariantenNummer;
        public readonly TableColumn aLagerbereichNummer;
        public readonly TableColumn aLagerbereich;
        public readonly TableColumn LagerBereichID;
        public readonly TableColumn LagerplatzID;
        /// <summary>
        /// LagerplatzNummer has no "a" prefix, unlike aLagerortNummer and aLagerbereichNummer. Its
        /// name string below matches the field exactly, so both must stay in step.
        /// </summary>
        public readonly TableColumn LagerplatzNummer;
        public readonly TableColumn aLagerplatzBezeichnung;
        public readonly TableColumn aSeriennummer;
        public readonly TableColumn aChargennummer;
        public readonly TableColumn LagerObjektID;
        public readonly TableColumn aZeichnungsnummer;
        public readonly TableColumn aZeichnungsnummerStamm;
        public readonly TableColumn GebindeID;
        public readonly TableColumn GeschaeftspartnerID;
        /// <summary>
        /// The field and its name string both read aGeschaefstpartnerBezeichnung. They must be
        /// changed together, since only the string decides the column name passed to TableColumn.
        /// </summary>
        public readonly TableColumn aGeschaefstpartnerBezeichnung;
        
        /// <summary>
        /// The alias goes to the base with the fixed name "inventurvariante". All 29 columns are
        /// then created with this instance as their owner.
        /// </summary>
        public InventurvarianteTable(string alias) : base("inventurvariante", alias)
        {
            InventurVarianteID = new TableColumn(this, "InventurVarianteID");
            primaryKey = InventurVarianteID;
            autoInc = true;
            InventurID = new TableColumn(this, "InventurID");
            ZaehllisteID = new TableColumn(this, "ZaehllisteID");
            VariantenID = new TableColumn(this, "VariantenID");
            LagerOrtID = new TableColumn(this, "LagerOrtID");
            fpIstWert = new TableColumn(this, "fpIstWert");
            fpSollWert = new TableColumn(this, "fpSollWert");
            fpSollMenge = new TableColumn(this, "fpSollMenge");
            fpIstMenge = new TableColumn(this, "fpIstMenge");
            aKommentar = new TableColumn(this, "aKommentar");
            aVariantenBezeichnung = new TableColumn(this, "aVariantenBezeichnung");
            // aVariantenBezeichnung and aVariantenBezeichnung2 are two independent columns, and
            // nothing here fills one from the other.
            aVariantenBezeichnung2 = new TableColumn(this, "aVariantenBezeichnung2");
            aLagerortNummer = new TableColumn(this, "aLagerortNummer");
            aLagerortBezeichnung = new TableColumn(this, "aLagerortBezeichnung");
            aVariantenNummer = new TableColumn(this, "aVariantenNummer");
            aLagerbereichNummer = new TableColumn(this, "aLagerbereichNummer");
            aLagerbereich = new TableColumn(this, "aLagerbereich");
            LagerBereichID = new TableColumn(this, "LagerBereichID");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            LagerplatzNummer = new TableColumn(this, "LagerplatzNummer");
            aLagerplatzBezeichnung = new TableColumn(this, "aLagerplatzBezeichnung");
            aSeriennummer = new TableColumn(this, "aSeriennummer");
            aChargennummer = new TableColumn(this, "aChargennummer");
            LagerObjektID = new TableColumn(this, "LagerObjektID");
            aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
            aZeichnungsnummerStamm = new TableColumn(this, "aZeichnungsnummerStamm");
            GebindeID = new TableColumn(this, "GebindeID");
            GeschaeftspartnerID = new TableColumn(this, "GeschaeftspartnerID");
            aGeschaefstpartnerBezeichnung = new TableColumn(this, "aGeschaefstpartnerBezeichnung");
        }
    }
}
