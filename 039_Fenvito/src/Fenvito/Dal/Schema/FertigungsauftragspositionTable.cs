/*
 * Describes the fertigungsauftragsposition database table for the data-access layer. The sealed
 * Table subclass hands its fixed table name and a caller-chosen alias to the base constructor. It
 * then builds one TableColumn per database column, each given this instance and a column name.
 * PositionID becomes the primary key, and autoInc, a base-class field, is set to true. The public
 * readonly fields expose those column objects, so code holding an instance reaches each column
 * through a field instead of a name string.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Because the class is sealed, this constructor is the only place where the column set of this
    /// table class is defined.
    /// </summary>
    public sealed class FertigungsauftragspositionTable : Table
    {
        /// <summary>
        /// These fields are readonly, so only the constructor can assign them: a new column needs
        /// both a field here and an assignment below, otherwise the field stays null.
        /// </summary>
        public readonly TableColumn PositionID;
        public readonly TableColumn aPositionsNummer;
        public readonly TableColumn OberPositionID;
        public readonly TableColumn AuftragID;
        public readonly TableColumn KomponentenID;
        public readonly TableColumn eTyp;
        public readonly TableColumn eStatus;
        public readonly TableColumn TechPosID;
        public readonly TableColumn LieferantenID;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn fpEingelagert;
        /// <summary>
        /// Many quantity and time columns come in pairs, a base name plus the same name ending in
        /// WE, and each member of a pair is its own column created by its own line below.
        /// </summary>
        public readonly TableColumn fpEingelagertWE;
        public readonly TableColumn fpEntnahme;
        public readonly TableColumn fpEntnahmeWE;
        public readonly TableColumn fpMengeAGSoll;
        public readonly TableColumn fpSollmenge;
        public readonly TableColumn fpSollmengeWE;
        public readonly TableColumn fpIstmenge;
        public readonly TableColumn fpIstmengeWE;
        public readonly TableColumn fpNacharbeit;
        public readonly TableColumn fpNacharbeitWE;
        public readonly TableColumn fpAusschuss;
        public readonly TableColumn fpAusschussWE;
        public readonly TableColumn fpMehrarbeit;
        public readonly TableColumn fpMehrarbeitWE;
        public readonly TableColumn fpRuestzeitIst;
        public readonly TableColumn fpRuestzeitIstWE;
        public readonly TableColumn fpRuestzeitSoll;
        public readonly TableColumn fpRuestzeitSollWE;
        public readonly TableColumn fpSollzeit;
        public readonly TableColumn fpSollzeitWE;
        public readonly TableColumn fpIstzeit;
        public readonly TableColumn fpIstzeitWE;
        public readonly TableColumn fpSollzeitMaschine;
        public readonly TableColumn fpSollzeitMaschineWE;
        public readonly TableColumn fpIstzeitMaschine;
        public readonly TableColumn fpIstzeitMaschineWE;
        public readonly TableColumn fpSollkosten;
        public readonly TableColumn fpIstkosten;
        public readonly TableColumn fpMengeEF;
        public readonly TableColumn fpMengeEFWE;
        public readonly TableColumn fpMengeFF;
        public readonly TableColumn fpMengeFFWE;
        public readonly TableColumn fpMengeLager;
        public readonly TableColumn fpMengeLagerWE;
        /// <summary>
        /// dateBestellung is the one date-prefixed column in this table and is created like the
        /// others, with no special handling.
        /// </summary>
        public readonly TableColumn dateBestellung;
        public readonly TableColumn fpSeriennrMenge;
        public readonly TableColumn fpSeriennrMengeWE;
        public readonly TableColumn VersionHash;
        public readonly TableColumn TechPosMatID;
        public readonly TableColumn FixeKosten;
        public readonly TableColumn fpSollmengeOhneAusschuss;
        public readonly TableColumn fpSollmengeOhneAusschussWE;
        /// <summary>
        /// FAPgeloeschtID keeps its unusual capitalisation in both the field and the database name
        /// string.
        /// </summary>
        public readonly TableColumn FAPgeloeschtID;
        public readonly TableColumn bArchiv;
        public readonly TableColumn bFremdleistungAbgeschlossen;
        public readonly TableColumn fpFortschritt;
        public readonly TableColumn AusschussgrundID;

        /// <summary>
        /// The alias is the only per-instance input; the table name is fixed, so instances built
        /// with different aliases all describe the same table.
        /// </summary>
        public FertigungsauftragspositionTable(string alias)
            : base("fertigungsauftragsposition", alias)
        {
            // PositionID has to exist before the next line, because primaryKey receives the
            // reference the field holds at that moment; swapping the two lines would store null as
            // the key.
            PositionID = new TableColumn(this, "PositionID");
            primaryKey = PositionID;
            // autoInc is set to true right after the key is assigned, as in every table class here
            // that assigns a primaryKey.
            autoInc = true;
            // Each remaining column passes a literal name to TableColumn; that string, not the
            // field name, is what the column object receives, so renaming a field leaves the
            // column name unchanged.
            aPositionsNummer = new TableColumn(this, "aPositionsNummer");
            OberPositionID = new TableColumn(this, "OberPositionID");
            AuftragID = new TableColumn(this, "AuftragID");
            KomponentenID = new TableColumn(this, "KomponentenID");
            eTyp = new TableColumn(this, "eTyp");
            eStatus = new TableColumn(this, "eStatus");
            TechPosID = new TableColumn(this, "TechPosID");
            LieferantenID = new TableColumn(this, "LieferantenID");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            fpEingelagert = new TableColumn(this, "fpEingelagert");
            fpEingelagertWE = new TableColumn(this, "fpEingelagertWE");
            fpEntnahme = new TableColumn(this, "fpEntnahme");
            fpEntnahmeWE = new TableColumn(this, "fpEntnahmeWE");
            // fpMengeAGSoll has no WE twin, unlike most of the quantity columns around it.
            fpMengeAGSoll = new TableColumn(this, "fpMengeAGSoll");
            fpSollmenge = new TableColumn(this, "fpSollmenge");
            fpSollmengeWE = new TableColumn(this, "fpSollmengeWE");
            fpIstmenge = new TableColumn(this, "fpIstmenge");
            fpIstmengeWE = new TableColumn(this, "fpIstmengeWE");
            fpNacharbeit = new TableColumn(this, "fpNacharbeit");
            fpNacharbeitWE = new TableColumn(this, "fpNacharbeitWE");
            fpAusschuss = new TableColumn(this, "fpAusschuss");
            fpAusschussWE = new TableColumn(this, "fpAusschussWE");
            fpMehrarbeit = new TableColumn(this, "fpMehrarbeit");
            fpMehrarbeitWE = new TableColumn(this, "fpMehrarbeitWE");
            fpRuestzeitIst = new TableColumn(this, "fpRuestzeitIst");
            fpRuestzeitIstWE = new TableColumn(this, "fpRuestzeitIstWE");
            fpRuestzeitSoll = new TableColumn(this, "fpRuestzeitSoll");
            fpRuestzeitSollWE = new TableColumn(this, "fpRuestzeitSollWE");
            fpSollzeit = new TableColumn(this, "fpSollzeit");
            fpSollzeitWE = new TableColumn(this, "fpSollzeitWE");
            fpIstzeit = new TableColumn(this, "fpIstzeit");
            fpIstzeitWE = new TableColumn(this, "fpIstzeitWE");
            fpSollzeitMaschine = new TableColumn(this, "fpSollzeitMaschine");
            fpSollzeitMaschineWE = new TableColumn(this, "fpSollzeitMaschineWE");
            fpIstzeitMaschine = new TableColumn(this, "fpIstzeitMaschine");
            fpIstzeitMaschineWE = new TableColumn(this, "fpIstzeitMaschineWE");
            // fpSollkosten and fpIstkosten also come without a WE twin.
            fpSollkosten = new TableColumn(this, "fpSollkosten");
            fpIstkosten = new TableColumn(this, "fpIstkosten");
            fpMengeEF = new TableColumn(this, "fpMengeEF");
            fpMengeEFWE = new TableColumn(this, "fpMengeEFWE");
            fpMengeFF = new TableColumn(this, "fpMengeFF");
            fpMengeFFWE = new TableColumn(this, "fpMengeFFWE");
            fpMengeLager = new TableColumn(this, "fpMengeLager");
            fpMengeLagerWE = new TableColumn(this, "fpMengeLagerWE");
            dateBestellung = new TableColumn(this, "dateBestellung");
            fpSeriennrMenge = new TableColumn(this, "fpSeriennrMenge");
            fpSeriennrMengeWE = new TableColumn(this, "fpSeriennrMengeWE");
            // The literals must match the column names exactly, and the compiler cannot catch a
            // typo in one, since any string is accepted.
            VersionHash = new TableColumn(this, "VersionHash");
            TechPosMatID = new TableColumn(this, "TechPosMatID");
            FixeKosten = new TableColumn(this, "FixeKosten");
            fpSollmengeOhneAusschuss = new TableColumn(this, "fpSollmengeOhneAusschuss");
            fpSollmengeOhneAusschussWE = new TableColumn(this, "fpSollmengeOhneAusschussWE");
            FAPgeloeschtID = new TableColumn(this, "FAPgeloeschtID");
            bArchiv = new TableColumn(this, "bArchiv");
            bFremdleistungAbgeschlossen = new TableColumn(this, "bFremdleistungAbgeschlossen");
            fpFortschritt = new TableColumn(this, "fpFortschritt");
            // This is the last column created; nothing in this constructor reads one column while
            // creating another, so the order after the key carries no dependency here.
            AusschussgrundID = new TableColumn(this, "AusschussgrundID");
        }
    }
}
