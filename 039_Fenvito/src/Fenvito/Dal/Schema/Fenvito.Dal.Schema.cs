/*
 * Describes database tables as objects for the DatabaseLibrary data layer. Each sealed class
 * derives from Table, hands the base constructor a fixed table name together with an alias chosen
 * by the caller, and then builds one TableColumn per column. Callers create a table object with an
 * alias and reach its columns through the public readonly fields. Where a table has a key, the
 * constructor stores the key column in the inherited primaryKey field, and most of those tables
 * also set the inherited autoInc flag. Instances share no state, because each object creates its
 * own column objects.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    #region Table BelegfeauftragzuordnungTable

    /// <summary>
    /// Maps the belegfeauftragzuordnung table. BelegFEAUZuoID is the key column and is flagged as
    /// auto-increment; the other eight columns are plain fields.
    /// </summary>
    public sealed class BelegfeauftragzuordnungTable : Table
    {
		#region Public Fields

        /// <summary>
        /// These fields are readonly, so each column reference is fixed once the constructor has
        /// run. Callers can read the columns but never replace them. The same holds for every table
        /// class below.
        /// </summary>
        public readonly TableColumn BelegFEAUZuoID;
        public readonly TableColumn BelegID;
        public readonly TableColumn FeAUID;
        public readonly TableColumn KundenID;
        public readonly TableColumn aBelegNr;
        public readonly TableColumn aKundenBez;
        public readonly TableColumn aKundenNr;
        public readonly TableColumn fpMenge;
        public readonly TableColumn fpMengeWE;

		#endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// The alias goes to the base constructor unchanged. Each call builds nine new column
        /// objects, so two instances created with different aliases never share a column object.
        /// </summary>
        public BelegfeauftragzuordnungTable(string alias) : base("belegfeauftragzuordnung", alias)
        {
            this.BelegFEAUZuoID = new TableColumn(this, "BelegFEAUZuoID");
			// The key is assigned only after the column object exists. If this line moved above
			// the previous one, primaryKey would receive null, because the field is still
			// unassigned at that point.
			this.primaryKey = BelegFEAUZuoID;
			// Sets the inherited auto-increment flag. Every table here that sets it does so right
			// after assigning primaryKey.
			this.autoInc = true;
            this.BelegID = new TableColumn(this, "BelegID");
            this.FeAUID = new TableColumn(this, "FeAUID");
            this.KundenID = new TableColumn(this, "KundenID");
            this.aBelegNr = new TableColumn(this, "aBelegNr");
            this.aKundenBez = new TableColumn(this, "aKundenBez");
            this.aKundenNr = new TableColumn(this, "aKundenNr");
            this.fpMenge = new TableColumn(this, "fpMenge");
            this.fpMengeWE = new TableColumn(this, "fpMengeWE");
		}

		#endregion Public Constructors
	}

    #endregion Table BelegfeauftragzuordnungTable
    #region Table BeleghistoryzuordnungTable

    /// <summary>
    /// Maps beleghistoryzuordnung with two columns. Unlike the other tables here, the constructor
    /// assigns neither primaryKey nor autoInc, so both keep whatever value the base class gives
    /// them.
    /// </summary>
    public sealed class BeleghistoryzuordnungTable : Table
    {
		#region Public Fields

        public readonly TableColumn HistoryID;
        public readonly TableColumn BelegID;

		#endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// Builds only two columns. Their order here matches the order of the field declarations,
        /// not any order enforced by the base class.
        /// </summary>
        public BeleghistoryzuordnungTable(string alias) : base("beleghistoryzuordnung", alias)
        {
            this.HistoryID = new TableColumn(this, "HistoryID");
            this.BelegID = new TableColumn(this, "BelegID");
		}

		#endregion Public Constructors
	}

    #endregion Table BeleghistoryzuordnungTable
    #region Table BelegnummernPoolTable

    /// <summary>
    /// Maps belegnummern_pool with three columns. The constructor assigns primaryKey but never sets
    /// autoInc, so no column of this table is flagged as auto-increment here.
    /// </summary>
    public sealed class BelegnummernPoolTable : Table
    {
		#region Public Fields

        public readonly TableColumn Belegnummer;
        public readonly TableColumn Belegtyp;
        public readonly TableColumn DateAusgang;

		#endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// The table name passed here contains an underscore, while the class name does not. The
        /// string is what names the table, so the class name can change without affecting it.
        /// </summary>
        public BelegnummernPoolTable(string alias) : base("belegnummern_pool", alias)
        {
            this.Belegnummer = new TableColumn(this, "Belegnummer");
			this.primaryKey = Belegnummer;
            this.Belegtyp = new TableColumn(this, "Belegtyp");
			this.primaryKey = Belegtyp;
            this.DateAusgang = new TableColumn(this, "DateAusgang");
		}

		#endregion Public Constructors
	}

    #endregion Table BelegnummernPoolTable
    #region Table BenutzerdefiniertenormDateinameTable

    /// <summary>
    /// Maps benutzerdefiniertenorm_dateiname. DateinameID is its auto-increment key, and three
    /// other tables below also declare a column with that same name.
    /// </summary>
    public sealed class BenutzerdefiniertenormDateinameTable : Table
    {
		#region Public Fields

        public readonly TableColumn DateinameID;
        public readonly TableColumn aDateiname;
        public readonly TableColumn aTrennzeichen;
        public readonly TableColumn bPreisformat;
        public readonly TableColumn bRabattformat;
        public readonly TableColumn bSatztypen;

		#endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// Like every constructor here, it takes only the alias. The table name is hard-coded, so a
        /// caller cannot point this class at a different table.
        /// </summary>
        public BenutzerdefiniertenormDateinameTable(string alias) : base("benutzerdefiniertenorm_dateiname", alias)
        {
            this.DateinameID = new TableColumn(this, "DateinameID");
			this.primaryKey = DateinameID;
			this.autoInc = true;
            this.aDateiname = new TableColumn(this, "aDateiname");
            this.aTrennzeichen = new TableColumn(this, "aTrennzeichen");
            this.bPreisformat = new TableColumn(this, "bPreisformat");
            this.bRabattformat = new TableColumn(this, "bRabattformat");
            this.bSatztypen = new TableColumn(this, "bSatztypen");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzerdefiniertenormDateinameTable
    #region Table BenutzerdefiniertenormSaetzeTable

    /// <summary>
    /// Maps benutzerdefiniertenorm_saetze with an auto-increment SatzID key and four columns in
    /// all.
    /// </summary>
    public sealed class BenutzerdefiniertenormSaetzeTable : Table
    {
		#region Public Fields

        public readonly TableColumn SatzID;
        public readonly TableColumn bVorkommen;
        public readonly TableColumn aSatz;
        /// <summary>
        /// The column name matches the key of BenutzerdefiniertenormDateinameTable. This class does
        /// not declare the two as linked; it only carries the name.
        /// </summary>
        public readonly TableColumn DateinameID;

		#endregion Public Fields

        #region Public Constructors

        public BenutzerdefiniertenormSaetzeTable(string alias) : base("benutzerdefiniertenorm_saetze", alias)
        {
            this.SatzID = new TableColumn(this, "SatzID");
			this.primaryKey = SatzID;
			this.autoInc = true;
            this.bVorkommen = new TableColumn(this, "bVorkommen");
            this.aSatz = new TableColumn(this, "aSatz");
            this.DateinameID = new TableColumn(this, "DateinameID");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzerdefiniertenormSaetzeTable
    #region Table BenutzerdefiniertenormSatztypenTable

    /// <summary>
    /// Maps benutzerdefiniertenorm_satztypen. SatztypID is its auto-increment key, and DateinameID
    /// appears again as an ordinary column.
    /// </summary>
    public sealed class BenutzerdefiniertenormSatztypenTable : Table
    {
		#region Public Fields

        public readonly TableColumn SatztypID;
        public readonly TableColumn aSatztyp;
        public readonly TableColumn aInformation;
        public readonly TableColumn DateinameID;

		#endregion Public Fields

        #region Public Constructors

        public BenutzerdefiniertenormSatztypenTable(string alias) : base("benutzerdefiniertenorm_satztypen", alias)
        {
            this.SatztypID = new TableColumn(this, "SatztypID");
			this.primaryKey = SatztypID;
			this.autoInc = true;
            this.aSatztyp = new TableColumn(this, "aSatztyp");
            this.aInformation = new TableColumn(this, "aInformation");
            // Declared as a plain column. This table's key stays SatztypID, because only that
            // column is assigned to primaryKey.
            this.DateinameID = new TableColumn(this, "DateinameID");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzerdefiniertenormSatztypenTable
    #region Table BenutzerdefiniertenormVerweiseTable

    /// <summary>
    /// Maps benutzerdefiniertenorm_verweise with three columns. VerweisID is the auto-increment
    /// key.
    /// </summary>
    public sealed class BenutzerdefiniertenormVerweiseTable : Table
    {
		#region Public Fields

        public readonly TableColumn VerweisID;
        public readonly TableColumn aVerweisAuf;
        public readonly TableColumn DateinameID;

		#endregion Public Fields

        #region Public Constructors

        public BenutzerdefiniertenormVerweiseTable(string alias) : base("benutzerdefiniertenorm_verweise", alias)
        {
            this.VerweisID = new TableColumn(this, "VerweisID");
			this.primaryKey = VerweisID;
			this.autoInc = true;
            this.aVerweisAuf = new TableColumn(this, "aVerweisAuf");
            this.DateinameID = new TableColumn(this, "DateinameID");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzerdefiniertenormVerweiseTable
    #region Table BenutzergruppenTable

    /// <summary>
    /// Maps benutzergruppen. GruppenID is the auto-increment key, and three further columns follow.
    /// </summary>
    public sealed class BenutzergruppenTable : Table
    {
		#region Public Fields

        public readonly TableColumn GruppenID;
        public readonly TableColumn aName;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn BlobRollenRechte;

		#endregion Public Fields

        #region Public Constructors

        public BenutzergruppenTable(string alias) : base("benutzergruppen", alias)
        {
            this.GruppenID = new TableColumn(this, "GruppenID");
			this.primaryKey = GruppenID;
			this.autoInc = true;
            this.aName = new TableColumn(this, "aName");
            this.aBeschreibung = new TableColumn(this, "aBeschreibung");
            // The field is spelled BlobRollenRechte, but the column string starts in lowercase.
            // Only the string is passed to TableColumn, so renaming the field is harmless, while
            // editing the string changes which column is addressed.
            this.BlobRollenRechte = new TableColumn(this, "blobRollenRechte");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzergruppenTable
    #region Table BenutzergruppenrefTable

    /// <summary>
    /// Maps benutzergruppenref with three columns. The constructor assigns primaryKey but leaves
    /// autoInc untouched.
    /// </summary>
    public sealed class BenutzergruppenrefTable : Table
    {
		#region Public Fields

        public readonly TableColumn RootID;
        public readonly TableColumn NodeID;
        public readonly TableColumn BlobRef;

		#endregion Public Fields

        #region Public Constructors

        public BenutzergruppenrefTable(string alias) : base("benutzergruppenref", alias)
        {
            this.RootID = new TableColumn(this, "RootID");
			this.primaryKey = RootID;
            this.NodeID = new TableColumn(this, "NodeID");
			this.primaryKey = NodeID;
            // The field name BlobRef and the column string blobRef differ only in the case of the
            // first letter. The string passed here is what names the column.
            this.BlobRef = new TableColumn(this, "blobRef");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzergruppenrefTable
    #region Table BenutzerreportTable

    /// <summary>
    /// Maps benutzerreport. BenutzerReportID is the auto-increment key, and the table has ten
    /// columns in total.
    /// </summary>
    public sealed class BenutzerreportTable : Table
    {
		#region Public Fields

        public readonly TableColumn BenutzerReportID;
        public readonly TableColumn aBemerkungen;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn FormularID;
        public readonly TableColumn ModulID;
        public readonly TableColumn Versionhash;
        public readonly TableColumn UserID;
        public readonly TableColumn eZugriffsflag;
        public readonly TableColumn aBezeichnungSpracheID;
        public readonly TableColumn aBemerkungenSpracheID;

		#endregion Public Fields

        #region Public Constructors

        public BenutzerreportTable(string alias) : base("benutzerreport", alias)
        {
            this.BenutzerReportID = new TableColumn(this, "BenutzerReportID");
			this.primaryKey = BenutzerReportID;
			this.autoInc = true;
            this.aBemerkungen = new TableColumn(this, "aBemerkungen");
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.FormularID = new TableColumn(this, "FormularID");
            this.ModulID = new TableColumn(this, "ModulID");
            // The field is Versionhash, while the column string is all lowercase. BereicheTable
            // below uses a column named VersionHash, so the exact spelling differs from table to
            // table and must be kept per table.
            this.Versionhash = new TableColumn(this, "versionhash");
            this.UserID = new TableColumn(this, "UserID");
            this.eZugriffsflag = new TableColumn(this, "eZugriffsflag");
            this.aBezeichnungSpracheID = new TableColumn(this, "aBezeichnungSpracheID");
            this.aBemerkungenSpracheID = new TableColumn(this, "aBemerkungenSpracheID");
		}

		#endregion Public Constructors
	}

    #endregion Table BenutzerreportTable
    #region Table BereicheTable

    /// <summary>
    /// Maps bereiche, the widest table here, with eighteen columns. BereicheID is the
    /// auto-increment key.
    /// </summary>
    public sealed class BereicheTable : Table
    {
		#region Public Fields

        public readonly TableColumn BereicheID;
        public readonly TableColumn WerkbereichID;
        public readonly TableColumn TypID;
        public readonly TableColumn aBez;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn Lft;
        public readonly TableColumn Rgt;
        public readonly TableColumn Root;
        public readonly TableColumn VersionHash;
        public readonly TableColumn LeiterID;
        public readonly TableColumn bDefault;
        public readonly TableColumn AnschriftID;
        public readonly TableColumn WaehrungID;
        public readonly TableColumn fpEnergietarif;
        public readonly TableColumn eNiederlassungstyp;
        public readonly TableColumn bEigeneAnschrift;
        public readonly TableColumn aEmail;
        public readonly TableColumn aWeb;

		#endregion Public Fields

        #region Public Constructors

        public BereicheTable(string alias) : base("bereiche", alias)
        {
            this.BereicheID = new TableColumn(this, "BereicheID");
			this.primaryKey = BereicheID;
			this.autoInc = true;
            this.WerkbereichID = new TableColumn(this, "WerkbereichID");
            // The field is TypID, but the string passed is typID. Any rename must leave the string
            // as it is to keep addressing the same column.
            this.TypID = new TableColumn(this, "typID");
            this.aBez = new TableColumn(this, "aBez");
            this.aBemerkung = new TableColumn(this, "aBemerkung");
            // Lft, Rgt and Root are lowercase in the database strings, though capitalized as
            // fields. Each string is passed exactly as written.
            this.Lft = new TableColumn(this, "lft");
            this.Rgt = new TableColumn(this, "rgt");
            this.Root = new TableColumn(this, "root");
            this.VersionHash = new TableColumn(this, "VersionHash");
            this.LeiterID = new TableColumn(this, "LeiterID");
            this.bDefault = new TableColumn(this, "bDefault");
            this.AnschriftID = new TableColumn(this, "AnschriftID");
            this.WaehrungID = new TableColumn(this, "WaehrungID");
            this.fpEnergietarif = new TableColumn(this, "fpEnergietarif");
            this.eNiederlassungstyp = new TableColumn(this, "eNiederlassungstyp");
            this.bEigeneAnschrift = new TableColumn(this, "bEigeneAnschrift");
            this.aEmail = new TableColumn(this, "aEmail");
            this.aWeb = new TableColumn(this, "aWeb");
		}

		#endregion Public Constructors
	}

    #endregion Table BereicheTable
    #region Table BereichetypTable

    /// <summary>
    /// Maps bereichetyp with just an auto-increment key and one further column.
    /// </summary>
    public sealed class BereichetypTable : Table
    {
		#region Public Fields

        public readonly TableColumn BereicheTypID;
        public readonly TableColumn aBezeichnung;

		#endregion Public Fields

        #region Public Constructors

        public BereichetypTable(string alias) : base("bereichetyp", alias)
        {
            this.BereicheTypID = new TableColumn(this, "BereicheTypID");
			this.primaryKey = BereicheTypID;
			this.autoInc = true;
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
		}

		#endregion Public Constructors
	}

    #endregion Table BereichetypTable
    #region Table BestellungartikelobjektTable

    /// <summary>
    /// Maps bestellungartikelobjekt. BestellungArtikelObjektID is the auto-increment key, and there
    /// are twenty columns, the most of any table in this namespace.
    /// </summary>
    public sealed class BestellungartikelobjektTable : Table
    {
		#region Public Fields

        public readonly TableColumn BestellungArtikelObjektID;
        public readonly TableColumn BestellungArtikelPositionenID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn LieferantID;
        public readonly TableColumn HerstellerID;
        public readonly TableColumn aSerial;
        public readonly TableColumn aCharge;
        public readonly TableColumn aZeichnungsnummer;
        public readonly TableColumn aVersion;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aBemerkungen;
        public readonly TableColumn dateHerstellung;
        public readonly TableColumn dateVerfall;
        public readonly TableColumn dateEinkauf;
        public readonly TableColumn fpEKP;
        public readonly TableColumn fpMenge;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn EKFaktorID;
        public readonly TableColumn EtikettenProCharge;
        public readonly TableColumn bRetoureObjekt;

		#endregion Public Fields

        #region Public Constructors

        /// <summary>
        /// Creates all twenty column objects in the order the fields are declared. The key is
        /// assigned right after its own column is built, so primaryKey is never null once the
        /// constructor finishes.
        /// </summary>
        public BestellungartikelobjektTable(string alias) : base("bestellungartikelobjekt", alias)
        {
            this.BestellungArtikelObjektID = new TableColumn(this, "BestellungArtikelObjektID");
			this.primaryKey = BestellungArtikelObjektID;
			this.autoInc = true;
            this.BestellungArtikelPositionenID = new TableColumn(this, "BestellungArtikelPositionenID");
            this.VariantenID = new TableColumn(this, "VariantenID");
            this.LieferantID = new TableColumn(this, "LieferantID");
            this.HerstellerID = new TableColumn(this, "HerstellerID");
            this.aSerial = new TableColumn(this, "aSerial");
            this.aCharge = new TableColumn(this, "aCharge");
            this.aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
            this.aVersion = new TableColumn(this, "aVersion");
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.aBemerkungen = new TableColumn(this, "aBemerkungen");
            this.dateHerstellung = new TableColumn(this, "dateHerstellung");
            this.dateVerfall = new TableColumn(this, "dateVerfall");
            this.dateEinkauf = new TableColumn(this, "dateEinkauf");
            this.fpEKP = new TableColumn(this, "fpEKP");
            this.fpMenge = new TableColumn(this, "fpMenge");
            this.LagerplatzID = new TableColumn(this, "LagerplatzID");
            this.EKFaktorID = new TableColumn(this, "EKFaktorID");
            this.EtikettenProCharge = new TableColumn(this, "EtikettenProCharge");
            // This is the last column. Adding a column means declaring a new readonly field and
            // assigning it here, since readonly fields can only be set in the declaration or a
            // constructor.
            this.bRetoureObjekt = new TableColumn(this, "bRetoureObjekt");
		}

		#endregion Public Constructors
	}

    #endregion Table BestellungartikelobjektTable
}
