/*
 * Declares the schema for a group of database tables, one sealed class per table, each derived
 * from Table. A constructor hands a fixed table name and the caller's alias to the base class,
 * then creates one TableColumn per column, passing the instance itself and the column name as a
 * string. It also sets the inherited primaryKey to one of those columns and, in most classes, sets
 * autoInc to true. Each column field is readonly, so the set of columns is fixed once construction
 * ends. Callers reach the columns through the public fields, so each instance carries its own
 * alias and its own column objects.
 */
using System;
using DatabaseLibrary.Dal;
using Npgsql;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using System.Windows.Forms;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Describes the table "verkaufsgebiete": a key column, two text columns and a number column,
    /// with the key set up as an auto-increment primary key.
    /// </summary>
    public sealed class VerkaufsgebieteTable : Table
    {
        #region Columns

        public readonly TableColumn VerkaufsgebietID; // PK
        public readonly TableColumn aBezeichnung;     // Bezeichnung des Verkaufsgebietes
        public readonly TableColumn aBeschreibung;    // Beschreibung
        public readonly TableColumn Nummer;           // Nummer des Verkaufsgebietes

        #endregion // Columns

        /// <summary>
        /// The alias is passed to the base constructor unchanged, next to the literal
        /// "verkaufsgebiete". Every TableColumn is created with this, so two instances built with
        /// different aliases, for example "v1" and "v2", each hold their own four column objects
        /// and never share one.
        /// </summary>
        public VerkaufsgebieteTable (String alias) : base("verkaufsgebiete", alias)
        {
            //--- Spalten festlegen ---//
            VerkaufsgebietID = new TableColumn(this, "verkaufsgebietID");
            // This must run after VerkaufsgebietID has been assigned. If the two lines were
            // swapped, primaryKey would get the field's default value null, because a readonly
            // reference field holds null until the constructor assigns it.
            primaryKey       = this.VerkaufsgebietID;
            // Marks the primary key as generated by the database. The same pair of steps,
            // primaryKey then autoInc, is repeated in almost every table below.
            autoInc          = true;
            aBezeichnung     = new TableColumn(this, "aBezeichnung");
            aBeschreibung    = new TableColumn(this, "aBeschreibung");
            // The C# field names and the strings passed here differ in case, as with
            // VerkaufsgebietID and "verkaufsgebietID" above. Only the string goes to TableColumn,
            // so renaming a field does not change the column it stands for.
            Nummer           = new TableColumn(this, "Nummer");
        } // constructor
    }

    /// <summary>
    /// Describes the table "verkaufsgebiete_bilder", which stores image data per sales area. It
    /// holds its own auto-increment key, a column naming the sales area, and a data column.
    /// </summary>
    public sealed class VerkaufsgebieteBilderTable : Table
    {
        #region Columns

        public readonly TableColumn BildID;        // PK 
        public readonly TableColumn VerkaufsgebietID;   // FK zu verkaufsgebiete.VerkaufsgebietID
        public readonly TableColumn BlobBild;      // Bilddaten

        #endregion // Columns

        /// <summary>
        /// Same construction pattern as the table above: the base gets the literal table name and
        /// the alias, then each column is created and bound to this instance.
        /// </summary>
        public VerkaufsgebieteBilderTable (String alias) : base("verkaufsgebiete_bilder", alias)
        {
            //--- Spalten festlegen ---//
            BildID      = new TableColumn(this, "BildID");
            // BildID is created on the line above, so primaryKey refers to a live column object
            // and not to null.
            primaryKey  = this.BildID;
            autoInc     = true;
            // This is a separate TableColumn instance from VerkaufsgebieteTable.VerkaufsgebietID.
            // Nothing in this constructor links the two objects, and the strings passed differ in
            // case ("VerkaufsgebietID" here, "verkaufsgebietID" there).
            VerkaufsgebietID = new TableColumn(this, "VerkaufsgebietID");
            // The field is named BlobBild, but the string passed is "blobBild".
            BlobBild     = new TableColumn(this, "blobBild");
        } // constructor
    }

    /// <summary>
    /// Liste der Verladungen
    /// </summary>
    public sealed class VerladungTable : Table
    {
        #region Columns

        /// <summary>
        /// Unlike the tables above, every column string in this class is written fully in lower
        /// case, even where the field name starts with a capital letter.
        /// </summary>
        public readonly TableColumn Verladungid;      // ID der Verladung; PK
        public readonly TableColumn Kundeid;          // Kunde
        public readonly TableColumn Transportdienstid; // Transportdienst
        public readonly TableColumn Abeschreibung;    // Beschreibung
        public readonly TableColumn Nummer;           // Belegnummer der Verladung
        public readonly TableColumn Jahr;             // Jahr
        public readonly TableColumn Aempfnr;          // Empfängernummer
        public readonly TableColumn Asendnr;          // Absendernummer
        public readonly TableColumn Sendungsnummer;   // Sendungsnummer
        public readonly TableColumn Uebertragungsnummer;                             // Übertragungsnummer
        public readonly TableColumn Afrachtfnr;       // Frachtführernummer
        public readonly TableColumn Eschluessel;      // Schlüssel
        public readonly TableColumn Dtuebertragung;   // Zeitpunkt der Übertragung
        public readonly TableColumn Dtgeaendert;                                       // Änderungsdatum
        public readonly TableColumn Bgeliefert;       // geliefert
        public readonly TableColumn Bgedruckt;        // gedruckt
        public readonly TableColumn Barchiv;          // archiviert
        /// <summary>
        /// Versionhash is declared like any other column. Neither this class nor the Table calls it
        /// makes here say how the value is filled or compared.
        /// </summary>
        public readonly TableColumn Versionhash;      // Hashwert für das Versioning

        #endregion // Columns

        /// <summary>
        /// Creates eighteen columns, one for each readonly field declared above, and makes
        /// verladungid the auto-increment primary key. The order of the TableColumn calls follows
        /// the order of the field declarations. Nothing here shows whether that order matters to
        /// the base class, so keep it as it is unless you have checked.
        /// </summary>
        public VerladungTable (String alias) : base("verladung", alias)
        {
            //--- Spalten festlegen ---//
            Verladungid    = new TableColumn(this, "verladungid");
            // Assigned straight after the key column is created. This keeps primaryKey from
            // holding null, for the same reason as in the tables above.
            primaryKey     = this.Verladungid;
            autoInc        = true;
            // Kundeid and Transportdienstid are plain columns here. This class declares no foreign
            // key rule for them; only the names point to other tables.
            Kundeid        = new TableColumn(this, "kundeid");
            Transportdienstid = new TableColumn(this, "transportdienstid");
            Abeschreibung  = new TableColumn(this, "abeschreibung");
            Nummer         = new TableColumn(this, "nummer");
            Jahr           = new TableColumn(this, "jahr");
            Aempfnr        = new TableColumn(this, "aempfnr");
            Asendnr        = new TableColumn(this, "asendnr");
            Sendungsnummer = new TableColumn(this, "sendungsnummer");
            Uebertragungsnummer            = new TableColumn(this, "uebertragungsnummer");
            Afrachtfnr     = new TableColumn(this, "afrachtfnr");
            Eschluessel    = new TableColumn(this, "eschluessel");
            // The two date columns, dtuebertragung and dtgeaendert, are created like every other
            // column. Their types are not stated in this class.
            Dtuebertragung = new TableColumn(this, "dtuebertragung");
            Dtgeaendert    = new TableColumn(this, "dtgeaendert");
            Bgeliefert     = new TableColumn(this, "bgeliefert");
            Bgedruckt      = new TableColumn(this, "bgedruckt");
            Barchiv        = new TableColumn(this, "barchiv");
            Versionhash    = new TableColumn(this, "versionhash");
        } // constructor
    }

    /// <summary>
    /// Describes "versandinfo" with just two columns: a key and a label column.
    /// </summary>
    public sealed class VersandinfoTable : Table
    {
        #region Columns

        public readonly TableColumn VersandInfoID;     // PK
        public readonly TableColumn aBez;                  // Bezeichnung der Versandinformation

        #endregion // Columns

        /// <summary>
        /// Unlike the other constructors in this file, this one assigns primaryKey but never sets
        /// autoInc. The flag therefore keeps whatever value Table itself gives it.
        /// </summary>
        public VersandinfoTable (String alias) : base("versandinfo", alias)
        {
            //--- Spalten festlegen ---//
            VersandInfoID = new TableColumn(this, "VersandInfoID");
            // VersandInfoID is assigned on the line above, so primaryKey never points at null.
            primaryKey    = this.VersandInfoID;
            aBez          = new TableColumn(this, "aBez");
        } // constructor
    } // class

    /// <summary>
    /// Describes "versenderadresse": an auto-increment key, address and loading point text columns,
    /// a number, a version hash column and a flag column named bStandard.
    /// </summary>
    public sealed class VersenderadresseTable : Table
    {
        #region Columns

        // -------- primary keys -------- //
        public readonly TableColumn VersenderadresseID;   // PK

        // -------- other columns -------- //
        public readonly TableColumn aStrasse;          // Strasse der Versandadresse
        public readonly TableColumn aPLZ;              // Postleitzahl der Versandadresse
        public readonly TableColumn aBeladestelle;     // Beladestelle der Versandadresse
        public readonly TableColumn aNummer;           // Nummer
        public readonly TableColumn VersionHash;       // Prüfsumme für Versionsprüfung
        public readonly TableColumn bStandard;         // Standard

        #endregion // Columns

        /// <summary>
        /// Column strings match the field names exactly, including their capitals, such as "aPLZ"
        /// and "VersionHash". In most other classes the first letter is lowered or the whole name
        /// is written in lower case.
        /// </summary>
        public VersenderadresseTable(String alias) : base("versenderadresse", alias)
        {
            //--- Spalten festlegen ---//
            VersenderadresseID = new TableColumn(this, "VersenderadresseID");
            // Same key setup as above: the key column is created first, then stored as primaryKey,
            // then autoInc is set to true.
            primaryKey         = this.VersenderadresseID;
            autoInc            = true;
            aStrasse           = new TableColumn(this, "aStrasse");
            aPLZ               = new TableColumn(this, "aPLZ");
            aBeladestelle      = new TableColumn(this, "aBeladestelle");
            aNummer            = new TableColumn(this, "aNummer");
            VersionHash        = new TableColumn(this, "VersionHash");
            // bStandard is just one more column here. This class does not enforce any rule about
            // how many rows may hold it.
            bStandard          = new TableColumn(this, "bStandard");
        } // constructor
    } // class

    /// <summary>
    /// Describes "vertraege", the widest table in this file, with twenty-six columns. They cover
    /// the linked document and editor keys, the target document type, text fields, settings for
    /// periods and reminders, six date columns, state flags, a version hash and a language key.
    /// </summary>
    public sealed class VertraegeTable : Table
    {
        #region Columns

        public readonly TableColumn VertragID;                // PK
        public readonly TableColumn VorlageBelegID;           // Vorlagebeleg
        public readonly TableColumn BearbeiterID;             // Bearbeiter
        public readonly TableColumn HauptBelegID;             // Hauptbeleg
        public readonly TableColumn ZielBelegTyp;             // Typ des zu erstellenden Beleges
        public readonly TableColumn bNurOffenePostenErstellen; // Nur offene Posten erstellen
        public readonly TableColumn aNummer;                  // Vertragsnummer
        public readonly TableColumn aBezeichnung;             // Bezeichnung des Vertrages
        public readonly TableColumn aBemerkungen;             // Bemerkungen für den Vertrag
        public readonly TableColumn aInfoText;                // Infotext für den Vertrag
        public readonly TableColumn AnzTageVorherErinnern;    // Anzahl Tage vorher erinnern
        public readonly TableColumn PeriodenDauer;            // Dauer der Periode
        public readonly TableColumn eWaWiBereich;             // Einkauf od. Verkauf
        public readonly TableColumn ePeriodenTyp;             // Typ einer Periode
        public readonly TableColumn AktPeriode;               // Aktuelle Periode
        public readonly TableColumn dateStart;                // Startdatum
        public readonly TableColumn dateLetzterTermin;        // Datum des letzten Termins
        public readonly TableColumn dateKuendbarAb;           // Kündbar ab Datum
        public readonly TableColumn dateNaechsterTermin;      // Datum des nächsten Termins
        public readonly TableColumn dateNaechsteErinnerung;   // Datum der nächsten Erinnerung
        public readonly TableColumn dateEnde;                 // Endedatum
        public readonly TableColumn bAktivierungAusstehend;    // Aktivierung ausstehend
        public readonly TableColumn bAktiv;                   // Aktivierungsstatus
        public readonly TableColumn bBelegeAmPeriodenanfangErstellen; // Belege am Periodenanfang erstellen
        public readonly TableColumn Versionhash;              // Hashwert für das Versioning
        public readonly TableColumn SpracheID;                // Sprache

        #endregion // Columns

        /// <summary>
        /// Builds every column from the field list in declaration order, then makes VertragID the
        /// auto-increment primary key.
        /// </summary>
        public VertraegeTable(String alias) : base("vertraege", alias)
        {
            //--- Spalten festlegen ---//
            VertragID             = new TableColumn(this, "VertragID");
            // VertragID is created on the line above, so primaryKey refers to a real object and
            // not to null.
            primaryKey            = this.VertragID;
            autoInc               = true;
            VorlageBelegID        = new TableColumn(this, "VorlageBelegID");
            BearbeiterID          = new TableColumn(this, "BearbeiterID");
            HauptBelegID          = new TableColumn(this, "HauptBelegID");
            // Several strings here start with a lower-case letter even though the field starts
            // with a capital, for example ZielBelegTyp becomes "zielBelegTyp" and AktPeriode
            // becomes "aktPeriode". Other fields such as VorlageBelegID keep the field name as the
            // string.
            ZielBelegTyp          = new TableColumn(this, "zielBelegTyp");
            bNurOffenePostenErstellen = new TableColumn(this, "bNurOffenePostenErstellen");
            aNummer               = new TableColumn(this, "aNummer");
            aBezeichnung          = new TableColumn(this, "aBezeichnung");
            aBemerkungen          = new TableColumn(this, "aBemerkungen");
            aInfoText             = new TableColumn(this, "aInfoText");
            AnzTageVorherErinnern = new TableColumn(this, "anzTageVorherErinnern");
            PeriodenDauer         = new TableColumn(this, "periodenDauer");
            eWaWiBereich          = new TableColumn(this, "eWaWiBereich");
            ePeriodenTyp          = new TableColumn(this, "ePeriodenTyp");
            AktPeriode            = new TableColumn(this, "aktPeriode");
            dateStart             = new TableColumn(this, "dateStart");
            dateLetzterTermin     = new TableColumn(this, "dateLetzterTermin");
            dateKuendbarAb        = new TableColumn(this, "dateKuendbarAb");
            dateNaechsterTermin   = new TableColumn(this, "dateNaechsterTermin");
            // The spacing before the equals sign differs from the lines around it, but it is the
            // same plain field assignment.
            dateNaechsteErinnerung= new TableColumn(this, "dateNaechsteErinnerung");
            dateEnde              = new TableColumn(this, "dateEnde");
            bAktivierungAusstehend = new TableColumn(this, "bAktivierungAusstehend");
            bAktiv                = new TableColumn(this, "bAktiv");
            bBelegeAmPeriodenanfangErstellen = new TableColumn(this, "bBelegeAmPeriodenanfangErstellen");
            Versionhash           = new TableColumn(this, "Versionhash");
            // SpracheID is the last column created. Any new column must also be assigned in this
            // constructor, because a readonly field cannot be set anywhere else except in its own
            // initializer.
            SpracheID             = new TableColumn(this, "SpracheID");
        }
    }

    #region Schema VertraegeEinkaufDokumente

    /// <summary>
    /// Describes "vertraege_einkauf_dokumente", which holds file and document metadata per row:
    /// path, file name, folder, type, dates, size, flags, source, description, a time range, target
    /// folder, machine name and user. VertraegeVerkaufDokumenteTable below declares the same
    /// seventeen fields with the same column strings.
    /// </summary>
    public sealed class VertraegeEinkaufDokumenteTable : Table
    {
        #region Columns

        public readonly TableColumn Id;
        public readonly TableColumn DokumentenId;
        public readonly TableColumn aPfad;
        public readonly TableColumn aDateiName;
        public readonly TableColumn aVerzeichnis;
        public readonly TableColumn aTyp;
        public readonly TableColumn dateErstellt;
        public readonly TableColumn dateGeaendert;
        public readonly TableColumn fpGroesse;
        public readonly TableColumn bMove;
        public readonly TableColumn aQuelle;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn dateRunAt;
        public readonly TableColumn dateRunTo;
        public readonly TableColumn aZielVerzeichnis;
        public readonly TableColumn aPcName;
        public readonly TableColumn aUser;

        #endregion // Columns

        /// <summary>
        /// This constructor has no column comment line, but it follows the same steps as the
        /// others: base table name and alias, then the key column, then primaryKey and autoInc,
        /// then the remaining columns.
        /// </summary>
        public VertraegeEinkaufDokumenteTable(String alias) : base("vertraege_einkauf_dokumente", alias)
        {
            Id        = new TableColumn(this, "Id");
            // Written without this, but Id is the field just assigned, so the effect is the same
            // as this.Id in the other classes.
            primaryKey = Id;
            autoInc   = true;
            DokumentenId = new TableColumn(this, "DokumentenId");
            aPfad     = new TableColumn(this, "aPfad");
            aDateiName = new TableColumn(this, "aDateiName");
            aVerzeichnis = new TableColumn(this, "aVerzeichnis");
            aTyp      = new TableColumn(this, "aTyp");
            dateErstellt = new TableColumn(this, "dateErstellt");
            dateGeaendert = new TableColumn(this, "dateGeaendert");
            fpGroesse = new TableColumn(this, "fpGroesse");
            bMove     = new TableColumn(this, "bMove");
            aQuelle   = new TableColumn(this, "aQuelle");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            dateRunAt = new TableColumn(this, "dateRunAt");
            dateRunTo = new TableColumn(this, "dateRunTo");
            aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            aPcName   = new TableColumn(this, "aPcName");
            // aUser is the last of the seventeen columns.
            aUser     = new TableColumn(this, "aUser");
        } // constructor
    } // class

    #endregion // Schema VertraegeEinkaufDokumente

    #region Schema VertraegeVerkaufDokumente

    /// <summary>
    /// Describes "vertraege_verkauf_dokumente". Its fields and column strings are identical to
    /// VertraegeEinkaufDokumenteTable, so a change to one column list has to be made in both
    /// classes by hand if the two tables are to stay alike.
    /// </summary>
    public sealed class VertraegeVerkaufDokumenteTable : Table
    {
        #region Columns

        public readonly TableColumn Id;
        public readonly TableColumn DokumentenId;
        public readonly TableColumn aPfad;
        public readonly TableColumn aDateiName;
        public readonly TableColumn aVerzeichnis;
        public readonly TableColumn aTyp;
        public readonly TableColumn dateErstellt;
        public readonly TableColumn dateGeaendert;
        public readonly TableColumn fpGroesse;
        public readonly TableColumn bMove;
        public readonly TableColumn aQuelle;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn dateRunAt;
        public readonly TableColumn dateRunTo;
        public readonly TableColumn aZielVerzeichnis;
        public readonly TableColumn aPcName;
        public readonly TableColumn aUser;

        #endregion // Columns

        /// <summary>
        /// The only difference from the constructor of VertraegeEinkaufDokumenteTable is the table
        /// name string passed to the base class.
        /// </summary>
        public VertraegeVerkaufDokumenteTable(String alias) : base("vertraege_verkauf_dokumente", alias)
        {
            Id        = new TableColumn(this, "Id");
            // Id is assigned on the line above, so primaryKey never holds null.
            primaryKey = Id;
            autoInc   = true;
            DokumentenId = new TableColumn(this, "DokumentenId");
            aPfad     = new TableColumn(this, "aPfad");
            aDateiName = new TableColumn(this, "aDateiName");
            aVerzeichnis = new TableColumn(this, "aVerzeichnis");
            aTyp      = new TableColumn(this, "aTyp");
            dateErstellt = new TableColumn(this, "dateErstellt");
            dateGeaendert = new TableColumn(this, "dateGeaendert");
            fpGroesse = new TableColumn(this, "fpGroesse");
            bMove     = new TableColumn(this, "bMove");
            aQuelle   = new TableColumn(this, "aQuelle");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            dateRunAt = new TableColumn(this, "dateRunAt");
            dateRunTo = new TableColumn(this, "dateRunTo");
            aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            aPcName   = new TableColumn(this, "aPcName");
            aUser     = new TableColumn(this, "aUser");
        } // constructor
    } // class

    #endregion // Schema VertraegeVerkaufDokumente

    /// <summary>
    /// Describes "vertreter" with twenty-two columns. Besides name, type, dates, notes and keys for
    /// address, cost centre and cost object, it holds several amount columns for commission,
    /// revenue and gross profit, plus a version hash.
    /// </summary>
    public sealed class VertreterTable : Table
    {
        #region Columns

        public readonly TableColumn VertreterID;      // PK
        public readonly TableColumn aName;            // Vertreterbezeichnung
        public readonly TableColumn eVertreterTyp;    // Typ des Vertreters
        public readonly TableColumn AnschriftID;      // Anschrift
        public readonly TableColumn FremdID;          // Fremdanschrift
        public readonly TableColumn aNotiz;           // Allgemeine Notiz
        public readonly TableColumn dateEintritt;     // Beginn der Vertretertätigkeit.
        public readonly TableColumn dateAustritt;     // Ende der Vertretertätigkeit.
        public readonly TableColumn dateBerechnenBis; // Berechnen bis
        public readonly TableColumn KostenstelleID;   // Kostenstelle
        public readonly TableColumn KostentraegerID;  // Kostenträger
        public readonly TableColumn bAktiv;           // Vertreter aktiv
        public readonly TableColumn fpGesamtProvision;    // Gesamtprovision
        public readonly TableColumn fpGebuchteProvision;  // Gebuchte Provision
        public readonly TableColumn fpProvisionAufRohgewinn;      // Provision auf Rohgewinn
        public readonly TableColumn fpProvisionAufUmsatz;         // Provision auf Umsatz
        public readonly TableColumn DirektProvGrID;          // Provisionsgruppe für Direktbelege
        public readonly TableColumn aFremdnummer;     // Fremdnummer
        public readonly TableColumn Nummer;           // Vertreternummer
        public readonly TableColumn fpGesamtUmsatzDirekt; // Gesamtumsatz für Direktbelege
        public readonly TableColumn fpRohgewinnDirekt; // Rohgewinn für Direktbelege
        public readonly TableColumn VersionHash;      // Hashwert für das Versioning

        #endregion // Columns

        /// <summary>
        /// VertreterID is the auto-increment primary key. Several of the other strings change case
        /// or spelling compared with the field names, as the next lines show.
        /// </summary>
        public VertreterTable(String alias) : base("vertreter", alias)
        {
            //--- Spalten festlegen ---//
            VertreterID       = new TableColumn(this, "VertreterID");
            // Assigned straight after VertreterID is created. Swapping the two lines would store
            // null.
            primaryKey        = this.VertreterID;
            autoInc           = true;
            aName             = new TableColumn(this, "aName");
            eVertreterTyp     = new TableColumn(this, "eVertreterTyp");
            // AnschriftID becomes "anschriftID", and the same lower-case first letter is used for
            // fremdID, kostenstelleID and kostentraegerID.
            AnschriftID       = new TableColumn(this, "anschriftID");
            FremdID           = new TableColumn(this, "fremdID");
            aNotiz            = new TableColumn(this, "aNotiz");
            dateEintritt      = new TableColumn(this, "dateEintritt");
            dateAustritt      = new TableColumn(this, "dateAustritt");
            dateBerechnenBis  = new TableColumn(this, "dateBerechnenBis");
            KostenstelleID    = new TableColumn(this, "kostenstelleID");
            KostentraegerID   = new TableColumn(this, "kostentraegerID");
            bAktiv            = new TableColumn(this, "bAktiv");
            fpGesamtProvision = new TableColumn(this, "fpGesamtProvision");
            fpGebuchteProvision = new TableColumn(this, "fpGebuchteProvision");
            fpProvisionAufRohgewinn = new TableColumn(this, "fpProvisionAufRohgewinn");
            fpProvisionAufUmsatz = new TableColumn(this, "fpProvisionAufUmsatz");
            // Here the string adds an underscore that the field name lacks: DirektProvGrID becomes
            // "Direkt_ProvGrID". Searching for the field name will not find the column name.
            DirektProvGrID    = new TableColumn(this, "Direkt_ProvGrID");
            aFremdnummer      = new TableColumn(this, "aFremdnummer");
            Nummer            = new TableColumn(this, "Nummer");
            // The same applies to the two direct-document amount columns: fpGesamtUmsatzDirekt
            // becomes "fpGesamtUmsatz_Direkt" and fpRohgewinnDirekt becomes "fpRohgewinn_Direkt".
            fpGesamtUmsatzDirekt = new TableColumn(this, "fpGesamtUmsatz_Direkt");
            fpRohgewinnDirekt = new TableColumn(this, "fpRohgewinn_Direkt");
            VersionHash       = new TableColumn(this, "VersionHash");
        }
    }

    /// <summary>
    /// Describes "vertreterbelege", which holds one row per document position linked to a sales
    /// representative. It includes revenue and gross profit amounts, payment and booking dates,
    /// state flags, an origin field, a share value and keys to the source document and to a
    /// condition.
    /// </summary>
    public sealed class VertreterbelegeTable : Table
    {
        #region Columns

        /// <summary>
        /// None of the columns declared in this class carry a comment. Their meaning can only be
        /// read from the names and the strings passed in the constructor.
        /// </summary>
        public readonly TableColumn BelegeID;
        public readonly TableColumn Belegnummer;
        public readonly TableColumn VertreterID;
        public readonly TableColumn Positionsnummer;
        public readonly TableColumn fpUmsatz;
        public readonly TableColumn fpRohgewinn;
        public readonly TableColumn ePositionTyp;
        public readonly TableColumn aObjekt;
        public readonly TableColumn Datezahlung;
        public readonly TableColumn Datebuchung;
        public readonly TableColumn FremdID;
        public readonly TableColumn bVerbucht;
        public readonly TableColumn eHerkunft;
        public readonly TableColumn Anteil;
        public readonly TableColumn bAbgeschlossen;
        public readonly TableColumn UrsprBelegID;
        public readonly TableColumn VertreterkonditionID;

        #endregion // Columns

        /// <summary>
        /// belegeID is the auto-increment primary key. Most strings start with a lower-case letter,
        /// but "Anteil" and "UrsprBelegID" keep their capitals.
        /// </summary>
        public VertreterbelegeTable(String alias) : base("vertreterbelege", alias)
        {
            //--- Spalten festlegen ---//
            BelegeID     = new TableColumn(this, "belegeID");
            primaryKey   = this.BelegeID;
            autoInc      = true;
            Belegnummer  = new TableColumn(this, "belegnummer");
            // The string "vertreterID" is the same one used in VertreterkonditionenTable and
            // VertreterprovisionTable. VertreterTable itself passes "VertreterID" for its key.
            VertreterID  = new TableColumn(this, "vertreterID");
            Positionsnummer = new TableColumn(this, "positionsnummer");
            fpUmsatz     = new TableColumn(this, "fpUmsatz");
            fpRohgewinn  = new TableColumn(this, "fpRohgewinn");
            ePositionTyp = new TableColumn(this, "ePositionTyp");
            aObjekt      = new TableColumn(this, "aObjekt");
            Datezahlung  = new TableColumn(this, "datezahlung");
            Datebuchung  = new TableColumn(this, "datebuchung");
            FremdID      = new TableColumn(this, "fremdID");
            bVerbucht    = new TableColumn(this, "bVerbucht");
            eHerkunft    = new TableColumn(this, "eHerkunft");
            Anteil       = new TableColumn(this, "Anteil");
            bAbgeschlossen = new TableColumn(this, "bAbgeschlossen");
            UrsprBelegID = new TableColumn(this, "UrsprBelegID");
            // Uses the same string "vertreterkonditionID" that VertreterkonditionenTable uses for
            // its primary key. This class still creates its own separate TableColumn object for
            // it.
            VertreterkonditionID = new TableColumn(this, "vertreterkonditionID");
        }
    }

    /// <summary>
    /// Describes "vertreterkonditionen", which holds conditions per sales representative. It has a
    /// kind field, an object range given both as ID columns and as text columns, a link type, a
    /// commission group key, amount columns, a version hash and two pairs of columns numbered 1 and
    /// 2.
    /// </summary>
    public sealed class VertreterkonditionenTable : Table
    {
        #region Columns

        public readonly TableColumn VertreterkonditionID;
        public readonly TableColumn VertreterID;
        public readonly TableColumn eArt;
        public readonly TableColumn ObjektVonID;
        public readonly TableColumn ObjektBisID;
        public readonly TableColumn eVerknuepfung;
        public readonly TableColumn ProvisionsgruppenID;
        public readonly TableColumn aObjektVon;
        public readonly TableColumn aObjektBis;
        public readonly TableColumn fpGesamtUmsatz;
        public readonly TableColumn fpRohgewinn;
        public readonly TableColumn VersionHash;
        public readonly TableColumn BetreuerID1;
        public readonly TableColumn BetreuerID2;
        public readonly TableColumn UserID1;
        public readonly TableColumn UserID2;

        #endregion // Columns

        /// <summary>
        /// The key column is created first and then stored in primaryKey with autoInc set to true.
        /// The rest are plain columns in declaration order.
        /// </summary>
        public VertreterkonditionenTable(String alias) : base("vertreterkonditionen", alias)
        {
            VertreterkonditionID = new TableColumn(this, "vertreterkonditionID");
            primaryKey           = this.VertreterkonditionID;
            autoInc              = true;
            VertreterID          = new TableColumn(this, "vertreterID");
            eArt                 = new TableColumn(this, "eArt");
            ObjektVonID          = new TableColumn(this, "ObjektVonID");
            ObjektBisID          = new TableColumn(this, "ObjektBisID");
            eVerknuepfung        = new TableColumn(this, "eVerknuepfung");
            ProvisionsgruppenID  = new TableColumn(this, "provisionsgruppenID");
            aObjektVon           = new TableColumn(this, "aObjektVon");
            aObjektBis           = new TableColumn(this, "aObjektBis");
            fpGesamtUmsatz       = new TableColumn(this, "fpGesamtUmsatz");
            fpRohgewinn          = new TableColumn(this, "fpRohgewinn");
            VersionHash          = new TableColumn(this, "VersionHash");
            // BetreuerID1, BetreuerID2, UserID1 and UserID2 are four separate columns whose
            // strings match the field names exactly. Nothing here ties either pair together.
            BetreuerID1          = new TableColumn(this, "BetreuerID1");
            BetreuerID2          = new TableColumn(this, "BetreuerID2");
            UserID1              = new TableColumn(this, "UserID1");
            UserID2              = new TableColumn(this, "UserID2");
        }
    }

    /// <summary>
    /// Describes "vertreterprovision", which holds commission entries per sales representative.
    /// Each row has a booking date, group text, basis, calculation amount, percentage, commission
    /// amount, state flags, a key for the calculation period and a text for the commission kind.
    /// </summary>
    public sealed class VertreterprovisionTable : Table
    {
        #region Columns

        public readonly TableColumn VertreterprovisionID;
        public readonly TableColumn VertreterID;
        public readonly TableColumn dateBuchung;
        public readonly TableColumn aProGruppe;       // Provisionsgruppe
        public readonly TableColumn eProvisionBasis;
        public readonly TableColumn fpBerechnungsbetrag;
        public readonly TableColumn fpProvProz;
        public readonly TableColumn bVerbucht;
        public readonly TableColumn fpProvision;
        public readonly TableColumn bAbgeschlossen;
        public readonly TableColumn ProvisionberechnungperiodeID;
        public readonly TableColumn aProvisionArt;

        #endregion // Columns

        /// <summary>
        /// vertreterprovisionID is the auto-increment primary key. dateBuchung is one of the few
        /// strings in this file that keeps its lower-case field name unchanged.
        /// </summary>
        public VertreterprovisionTable(String alias) : base("vertreterprovision", alias)
        {
            VertreterprovisionID = new TableColumn(this, "vertreterprovisionID");
            // Assigned after the key column exists, so primaryKey does not end up null.
            primaryKey           = this.VertreterprovisionID;
            autoInc              = true;
            VertreterID          = new TableColumn(this, "vertreterID");
            dateBuchung          = new TableColumn(this, "dateBuchung");
            aProGruppe           = new TableColumn(this, "aProGruppe");
            eProvisionBasis      = new TableColumn(this, "eProvisionBasis");
            fpBerechnungsbetrag  = new TableColumn(this, "fpBerechnungsbetrag");
            fpProvProz           = new TableColumn(this, "fpProvProz");
            bVerbucht            = new TableColumn(this, "bVerbucht");
            fpProvision          = new TableColumn(this, "fpProvision");
            bAbgeschlossen       = new TableColumn(this, "bAbgeschlossen");
            // The field begins with a capital letter, but the string
            // "provisionberechnungperiodeID" begins in lower case. Search by the string, not the
            // field name, when tracing this column in SQL.
            ProvisionberechnungperiodeID = new TableColumn(this, "provisionberechnungperiodeID");
            aProvisionArt        = new TableColumn(this, "aProvisionArt");
        }
    }
} // namespace
