/*
 * Describes the rabatte table, the widest schema in this document, as public read-only TableColumn
 * fields each bound to this instance. The constructor passes the table name and alias to the base
 * Table, creates RabattID, makes it primaryKey and sets autoInc. It then builds the other 34
 * columns in declaration order. Most column strings equal their field names, but two differ in
 * case, so the field name is not always the exact column name recorded.
 */
namespace Fenvito.Dal.Schema
{
    /// <summary>
    ///  Schema definition for the table rabatte
    /// </summary>
    public sealed class RabatteTable : DatabaseLibrary.Dal.Table
    {
        ///<summary>
        ///Primary key column RabattID
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn RabattID;
        /// <summary>
        /// TechposID through ProjektID are ID-named columns. The class records only their names and
        /// does not mark any of them as keys or relate them to other tables.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn TechposID;
        public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
        public readonly DatabaseLibrary.Dal.TableColumn ArtikelKategorieID;
        public readonly DatabaseLibrary.Dal.TableColumn KundenID;
        public readonly DatabaseLibrary.Dal.TableColumn KundenKategorieID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantenartikelID;
        public readonly DatabaseLibrary.Dal.TableColumn HerstellerID;
        public readonly DatabaseLibrary.Dal.TableColumn ProjektID;
        /// <summary>
        /// Lieferzeit and LieferzeitWE map to the strings "lieferzeit" and "lieferzeitWE", which
        /// start in lower case unlike the field names. The string, not the field name, is what
        /// TableColumn receives.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn Lieferzeit;
        public readonly DatabaseLibrary.Dal.TableColumn LieferzeitWE;
        /// <summary>
        /// fpPL1 to fpPL6 form a numbered run of six columns with one field each. Adding a seventh
        /// needs both a new field here and a matching construction line in the constructor, because
        /// a readonly field left unassigned stays null.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn fpPL1;
        public readonly DatabaseLibrary.Dal.TableColumn fpPL2;
        public readonly DatabaseLibrary.Dal.TableColumn fpPL3;
        public readonly DatabaseLibrary.Dal.TableColumn fpPL4;
        public readonly DatabaseLibrary.Dal.TableColumn fpPL5;
        public readonly DatabaseLibrary.Dal.TableColumn fpPL6;
        public readonly DatabaseLibrary.Dal.TableColumn fpAbMenge;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
        /// <summary>
        /// dateVon and dateBis also appear in QualifikationTable with identical strings.
        /// RessourcenbelegungTable passes them as DATEVON and DATEBIS.
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn dateVon;
        public readonly DatabaseLibrary.Dal.TableColumn dateBis;
        public readonly DatabaseLibrary.Dal.TableColumn eWaWiBereich;
        public readonly DatabaseLibrary.Dal.TableColumn eRabattTyp;
        public readonly DatabaseLibrary.Dal.TableColumn BelegNr;
        public readonly DatabaseLibrary.Dal.TableColumn BelegTyp;
        public readonly DatabaseLibrary.Dal.TableColumn KalkulationsschemaID;
        public readonly DatabaseLibrary.Dal.TableColumn aKundenArtikelnummer;
        public readonly DatabaseLibrary.Dal.TableColumn WaehrungID;
        public readonly DatabaseLibrary.Dal.TableColumn fpMinBestellwert;
        public readonly DatabaseLibrary.Dal.TableColumn bKalkulationsSperre;
        public readonly DatabaseLibrary.Dal.TableColumn bTechnologiespezifisch;
        public readonly DatabaseLibrary.Dal.TableColumn aAngebotNummer;
        public readonly DatabaseLibrary.Dal.TableColumn MatEigenleistungID;
        public readonly DatabaseLibrary.Dal.TableColumn aArtikelBez;
        /// <param name="alias">
        /// If set, a different name shall be used for this table.
        /// </param>
        public RabatteTable(string alias)
            : base("rabatte", alias)
        {
            this.RabattID = new DatabaseLibrary.Dal.TableColumn(this, "RabattID");
            // primaryKey takes RabattID only after RabattID has been constructed. Moving this line
            // up would set primaryKey to null.
            this.primaryKey = this.RabattID;
            autoInc = true;
            this.TechposID = new DatabaseLibrary.Dal.TableColumn(this, "TechposID");
            this.VariantenID = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
            this.ArtikelKategorieID = new DatabaseLibrary.Dal.TableColumn(this, "ArtikelKategorieID");
            this.KundenID = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
            this.KundenKategorieID = new DatabaseLibrary.Dal.TableColumn(this, "KundenKategorieID");
            this.LieferantID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantID");
            this.LieferantenartikelID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenartikelID");
            this.HerstellerID = new DatabaseLibrary.Dal.TableColumn(this, "HerstellerID");
            this.ProjektID = new DatabaseLibrary.Dal.TableColumn(this, "ProjektID");
            this.Lieferzeit = new DatabaseLibrary.Dal.TableColumn(this, "lieferzeit");
            this.LieferzeitWE = new DatabaseLibrary.Dal.TableColumn(this, "lieferzeitWE");
            this.fpPL1 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL1");
            this.fpPL2 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL2");
            this.fpPL3 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL3");
            this.fpPL4 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL4");
            this.fpPL5 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL5");
            this.fpPL6 = new DatabaseLibrary.Dal.TableColumn(this, "fpPL6");
            this.fpAbMenge = new DatabaseLibrary.Dal.TableColumn(this, "fpAbMenge");
            this.aBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
            this.dateVon = new DatabaseLibrary.Dal.TableColumn(this, "dateVon");
            this.dateBis = new DatabaseLibrary.Dal.TableColumn(this, "dateBis");
            this.eWaWiBereich = new DatabaseLibrary.Dal.TableColumn(this, "eWaWiBereich");
            this.eRabattTyp = new DatabaseLibrary.Dal.TableColumn(this, "eRabattTyp");
            this.BelegNr = new DatabaseLibrary.Dal.TableColumn(this, "BelegNr");
            this.BelegTyp = new DatabaseLibrary.Dal.TableColumn(this, "BelegTyp");
            // "kalkulationsschemaID" is the second string in this constructor that differs in case
            // from its field name, here KalkulationsschemaID. Every other string in the
            // constructor matches its field exactly.
            this.KalkulationsschemaID = new DatabaseLibrary.Dal.TableColumn(this, "kalkulationsschemaID");
            this.aKundenArtikelnummer = new DatabaseLibrary.Dal.TableColumn(this, "aKundenArtikelnummer");
            this.WaehrungID = new DatabaseLibrary.Dal.TableColumn(this, "WaehrungID");
            this.fpMinBestellwert = new DatabaseLibrary.Dal.TableColumn(this, "fpMinBestellwert");
            this.bKalkulationsSperre = new DatabaseLibrary.Dal.TableColumn(this, "bKalkulationsSperre");
            this.bTechnologiespezifisch = new DatabaseLibrary.Dal.TableColumn(this, "bTechnologiespezifisch");
            this.aAngebotNummer = new DatabaseLibrary.Dal.TableColumn(this, "aAngebotNummer");
            this.MatEigenleistungID = new DatabaseLibrary.Dal.TableColumn(this, "MatEigenleistungID");
            // aArtikelBez is constructed last, matching its declaration position. Every field
            // declared above has a construction line here, so none remains null after the
            // constructor returns.
            this.aArtikelBez = new DatabaseLibrary.Dal.TableColumn(this, "aArtikelBez");
        }
    }
}
