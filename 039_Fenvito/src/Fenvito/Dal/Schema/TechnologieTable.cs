/*
 * Maps the table "technologie" onto a Table subclass with 27 columns, all created in the
 * constructor against this instance and exposed through readonly fields. TECHNOLOGIEID becomes the
 * primary key and autoInc is set. The column strings mix casing: some are fully upper-case, others
 * match their field names, so a field name alone does not show how its column is spelled.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;

using System;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed, so the column set is fixed here and cannot be extended by subclassing.
    /// </summary>
    public sealed class TechnologieTable : Table
    {
        public readonly TableColumn TechnologieID;
        public readonly TableColumn WerkbereichID;
        public readonly TableColumn aTechnologienummer;
        public readonly TableColumn KopieNummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aSuchbegriff;
        public readonly TableColumn fpLosgroesse;
        public readonly TableColumn fpLosgroesseWE;
        public readonly TableColumn fpKosten;
        public readonly TableColumn Versionhash;
        public readonly TableColumn eStatus;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn Version;
        public readonly TableColumn dateGueltigAb;
        public readonly TableColumn dateGueltigBis;
        public readonly TableColumn dateAngelegtAm;
        public readonly TableColumn Bearbeiter;
        public readonly TableColumn LangtextID;
        public readonly TableColumn bMengeTeilbar;
        public readonly TableColumn xDruckoption;
        public readonly TableColumn xUeberfuehrungsFlag;
        public readonly TableColumn eAusschussStrategie;
        public readonly TableColumn bArchiv;
        public readonly TableColumn dateVeraendertAm;
        public readonly TableColumn KurztextID;
        public readonly TableColumn bRestriktiveBDE;
        public readonly TableColumn aAddon;

        public TechnologieTable(string alias) : base("technologie", alias)
        {
            // The upper-case string is the column name; the field's mixed-case name plays no part
            // in the mapping.
            this.TechnologieID = new TableColumn(this, "TECHNOLOGIEID");
            this.primaryKey = this.TechnologieID;
            this.autoInc = true;
            // WerkbereichID and KopieNummer keep mixed case while the neighbouring columns are
            // upper-case; each string is kept exactly as written.
            this.WerkbereichID = new TableColumn(this, "WerkbereichID");
            this.aTechnologienummer = new TableColumn(this, "ATECHNOLOGIENUMMER");
            this.KopieNummer = new TableColumn(this, "KopieNummer");
            this.aBezeichnung = new TableColumn(this, "ABEZEICHNUNG");
            this.aSuchbegriff = new TableColumn(this, "ASUCHBEGRIFF");
            this.fpLosgroesse = new TableColumn(this, "FPLOSGROESSE");
            this.fpLosgroesseWE = new TableColumn(this, "FPLOSGROESSEWE");
            this.fpKosten = new TableColumn(this, "FPKOSTEN");
            // The field is Versionhash with a lower-case h, while other tables here use
            // VersionHash; the string "VERSIONHASH" is what is mapped.
            this.Versionhash = new TableColumn(this, "VERSIONHASH");
            // From here on, every string matches its field name in mixed case, except
            // "ABESCHREIBUNG".
            this.eStatus = new TableColumn(this, "eStatus");
            this.aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
            this.Version = new TableColumn(this, "Version");
            this.dateGueltigAb = new TableColumn(this, "dateGueltigAb");
            this.dateGueltigBis = new TableColumn(this, "dateGueltigBis");
            this.dateAngelegtAm = new TableColumn(this, "dateAngelegtAm");
            this.Bearbeiter = new TableColumn(this, "Bearbeiter");
            this.LangtextID = new TableColumn(this, "LangtextID");
            this.bMengeTeilbar = new TableColumn(this, "bMengeTeilbar");
            this.xDruckoption = new TableColumn(this, "xDruckoption");
            this.xUeberfuehrungsFlag = new TableColumn(this, "xUeberfuehrungsFlag");
            this.eAusschussStrategie = new TableColumn(this, "eAusschussStrategie");
            this.bArchiv = new TableColumn(this, "bArchiv");
            this.dateVeraendertAm = new TableColumn(this, "dateVeraendertAm");
            this.KurztextID = new TableColumn(this, "KurztextID");
            this.bRestriktiveBDE = new TableColumn(this, "bRestriktiveBDE");
            this.aAddon = new TableColumn(this, "aAddon");
        }
    }
}
