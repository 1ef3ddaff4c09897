/*
 * Describes the ppseinrichtung table through DatabaseLibrary.Dal. The constructor passes the fixed
 * table name and a caller-chosen alias to the Table base, then creates one TableColumn per column,
 * each bound to this instance and to an exact column-name string. Two instances built with
 * different aliases therefore hold separate TableColumn objects. This constructor never assigns
 * the inherited primaryKey or autoInc. EinrichtungID is treated like every other column here,
 * unlike the key columns set in most other schema classes of this folder.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// The class is sealed, so its column set can only change by editing this constructor and field
    /// list, not by deriving from it.
    /// </summary>
    public sealed class PpseinrichtungTable : Table
    {
        /// <summary>
        /// All 46 fields are readonly and can only be set in the constructor. Each one declared
        /// here must get a matching assignment below, or it stays null for every instance.
        /// </summary>
        public readonly TableColumn EinrichtungID;
        public readonly TableColumn FarbeMat;
        public readonly TableColumn FarbeRes;
        public readonly TableColumn FarbeBG;
        public readonly TableColumn bAutoeinlagern;
        public readonly TableColumn bAutoeinlagernBDE;
        public readonly TableColumn GreenHigh;
        public readonly TableColumn GreenMedium;
        public readonly TableColumn RedMedium;
        public readonly TableColumn bTermDel;
        public readonly TableColumn bDispoDel;
        public readonly TableColumn AblaufAngebot;
        public readonly TableColumn AblaufAngebotWE;
        public readonly TableColumn AblaufWunschende;
        public readonly TableColumn AblaufWunschendeWE;
        public readonly TableColumn TechnologieStartStatus;
        public readonly TableColumn ProduktionslistenAnzeigeStart;
        public readonly TableColumn bAutoAuslagern;
        public readonly TableColumn xDruckoption;
        public readonly TableColumn xTechDruckOption;
        public readonly TableColumn fpMaterialZuschlag;
        public readonly TableColumn fpMaschineZuschlag;
        public readonly TableColumn fpLohnZuschlag;
        public readonly TableColumn fpFremdleistungZuschlag;
        public readonly TableColumn bArchivToArtikelstamm;
        public readonly TableColumn Staffelnummer;
        public readonly TableColumn Optionen;
        public readonly TableColumn FarbeTech;
        public readonly TableColumn FarbeArb;
        public readonly TableColumn FarbeEntMat;
        public readonly TableColumn xFADruckOption;
        public readonly TableColumn MaxZeitEinheit;
        public readonly TableColumn eBezugInProdListe;
        public readonly TableColumn eTerminierungSchema;
        public readonly TableColumn eInventurSchema;
        public readonly TableColumn eDispositionSchema;
        public readonly TableColumn eFaSchnellDruck;
        public readonly TableColumn Optionen2;
        public readonly TableColumn aFLnotiz;
        public readonly TableColumn bTeilbestellungen;
        public readonly TableColumn bGrobterminierung;
        public readonly TableColumn eLagerhaltungsstrategie;
        public readonly TableColumn VersionHash;
        public readonly TableColumn bKwTerminierung;
        public readonly TableColumn KwVorlauf;
        public readonly TableColumn bLeitstandAnzeigen;

        /// <summary>
        /// Only the alias varies between instances. It is forwarded unchanged, with no check in
        /// this constructor, while the table-name string stays constant.
        /// </summary>
        public PpseinrichtungTable(string alias) : base("ppseinrichtung", alias)
        {
            // EinrichtungID is created first but, unlike the ID columns in PreislisteTable or
            // ProjekteTable, it is not assigned to primaryKey afterwards.
            this.EinrichtungID = new TableColumn(this, "EinrichtungID");
            this.FarbeMat = new TableColumn(this, "FarbeMat");
            this.FarbeRes = new TableColumn(this, "FarbeRes");
            this.FarbeBG = new TableColumn(this, "FarbeBG");
            this.bAutoeinlagern = new TableColumn(this, "bAutoeinlagern");
            this.bAutoeinlagernBDE = new TableColumn(this, "bAutoeinlagernBDE");
            // From here on the field name and the column string differ in case, for example
            // GreenHigh against "greenHigh". The string is what names the column, so renaming the
            // field leaves the mapping unchanged, while editing the string changes which column is
            // addressed.
            this.GreenHigh = new TableColumn(this, "greenHigh");
            this.GreenMedium = new TableColumn(this, "greenMedium");
            this.RedMedium = new TableColumn(this, "redMedium");
            this.bTermDel = new TableColumn(this, "bTermDel");
            this.bDispoDel = new TableColumn(this, "bDispoDel");
            // The four Ablauf columns also start their column strings with a lower-case letter,
            // while the field names start upper-case. The WE variants are separate columns with
            // their own strings.
            this.AblaufAngebot = new TableColumn(this, "ablaufAngebot");
            this.AblaufAngebotWE = new TableColumn(this, "ablaufAngebotWE");
            this.AblaufWunschende = new TableColumn(this, "ablaufWunschende");
            this.AblaufWunschendeWE = new TableColumn(this, "ablaufWunschendeWE");
            // TechnologieStartStatus and ProduktionslistenAnzeigeStart follow the same pattern:
            // upper-case field, lower-case column string.
            this.TechnologieStartStatus = new TableColumn(this, "technologieStartStatus");
            this.ProduktionslistenAnzeigeStart = new TableColumn(this, "produktionslistenAnzeigeStart");
            this.bAutoAuslagern = new TableColumn(this, "bAutoAuslagern");
            this.xDruckoption = new TableColumn(this, "xDruckoption");
            this.xTechDruckOption = new TableColumn(this, "xTechDruckOption");
            this.fpMaterialZuschlag = new TableColumn(this, "fpMaterialZuschlag");
            this.fpMaschineZuschlag = new TableColumn(this, "fpMaschineZuschlag");
            this.fpLohnZuschlag = new TableColumn(this, "fpLohnZuschlag");
            this.fpFremdleistungZuschlag = new TableColumn(this, "fpFremdleistungZuschlag");
            this.bArchivToArtikelstamm = new TableColumn(this, "bArchivToArtikelstamm");
            this.Staffelnummer = new TableColumn(this, "Staffelnummer");
            // Optionen and Optionen2 (below) are two distinct columns, each with its own
            // TableColumn and string.
            this.Optionen = new TableColumn(this, "Optionen");
            this.FarbeTech = new TableColumn(this, "FarbeTech");
            this.FarbeArb = new TableColumn(this, "FarbeArb");
            this.FarbeEntMat = new TableColumn(this, "FarbeEntMat");
            this.xFADruckOption = new TableColumn(this, "xFADruckOption");
            this.MaxZeitEinheit = new TableColumn(this, "MaxZeitEinheit");
            this.eBezugInProdListe = new TableColumn(this, "eBezugInProdListe");
            this.eTerminierungSchema = new TableColumn(this, "eTerminierungSchema");
            this.eInventurSchema = new TableColumn(this, "eInventurSchema");
            this.eDispositionSchema = new TableColumn(this, "eDispositionSchema");
            this.eFaSchnellDruck = new TableColumn(this, "eFaSchnellDruck");
            this.Optionen2 = new TableColumn(this, "Optionen2");
            this.aFLnotiz = new TableColumn(this, "aFLnotiz");
            this.bTeilbestellungen = new TableColumn(this, "bTeilbestellungen");
            this.bGrobterminierung = new TableColumn(this, "bGrobterminierung");
            this.eLagerhaltungsstrategie = new TableColumn(this, "eLagerhaltungsstrategie");
            // The VersionHash string matches its field name exactly. This is the same column
            // string used by ProfilesTable and ProjekteTable, but each instance ties it to its own
            // table.
            this.VersionHash = new TableColumn(this, "VersionHash");
            this.bKwTerminierung = new TableColumn(this, "bKwTerminierung");
            // KwVorlauf maps to "kwVorlauf" with a lower-case k, while the bKwTerminierung string
            // above keeps the capital K. Any code comparing column strings must use them exactly
            // as written here.
            this.KwVorlauf = new TableColumn(this, "kwVorlauf");
            this.bLeitstandAnzeigen = new TableColumn(this, "bLeitstandAnzeigen");
        }
    }
}
