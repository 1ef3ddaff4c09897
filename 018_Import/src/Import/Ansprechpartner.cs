/*
 * Imports contact persons from the transfer file and, for the kind "SO", also creates prospect
 * customers. The constructor stores the kind and shows a status dialog. ImportVorbereiten takes
 * the connection, starts one multi-row insert for anschrift and one for ansprechpartner, fetches
 * the starting IDs, records both header lengths and calls Transferdateilesen. Datenbanktransaktion
 * then appends one address row and one contact row per matching record and sends both statements
 * in a single transaction. Contact numbers per customer are tracked in a sorted list across
 * records, and SqlTextLiteral escapes name parts before they are embedded.
 */
namespace Import {
    using System;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Collections;
    using System.Text;
    using WindowsControlLibrary.Benutzerverwaltung;
    using DatabaseLibrary;
    using System.IO;
    using WindowsControlLibrary;
using FiBuModul.Base;
    using WindowsControlLibrary.Strukturen;
    using global::WaWi.Geschäftspartner;
    using GeschäftspartnerModul;

    /// <summary>
    /// Dieses Klasse Importiert die im Transferfile befindlichen Ansprechpartner in die Datenbank.
    /// </summary>
    public class Ansprechpartner : BasisImport {
        /// <summary>
        /// Number of records handled, including SO records that only produced a prospect customer.
        /// </summary>
        public int anzahl;
        /// <summary>
        /// A and AN stay true while the anschrift or ansprechpartner statement has no row yet;
        /// Datenbanktransaktion sets both back to true at its start.
        /// </summary>
        private bool A, AN;
        private bool sa; //SammelAnsprechpartner
        /// <summary>
        /// True until the collective customer has been created.
        /// </summary>
        private bool einmal;
        /// <summary>
        /// ID of the collective customer; it is -1 until Interresentanlegen creates that customer.
        /// </summary>
        private int hilfskunde;

        /// <summary>
        /// Each builder holds one insert statement: the header from ImportVorbereiten, followed by
        /// one row per imported record.
        /// </summary>
        private StringBuilder DatenbankqueryAnsprech;
        private StringBuilder DatenbankqueryAnschrift;

        /// <summary>
        /// Header lengths, with DAN for the contact statement and DA for the address statement.
        /// </summary>
        private int DAN;
        private int DA;
        /// <summary>
        /// Contact kind: "KU", "SO", or any other value for suppliers.
        /// </summary>
        private string art;

        /// <summary>
        /// Mapping result for the current record: neuID is written as kundenid, and Text, when set,
        /// becomes the base contact number.
        /// </summary>
        private Info i;

        /// <summary>
        /// Last address ID and last contact ID issued.
        /// </summary>
        private int Anschriftid;
        private int Ansprechid;
        /// <summary>
        /// Last contact number assigned; it carries over from one record to the next.
        /// </summary>
        private int Nummer;
        /// <summary>
        /// Maps each customer ID (neuID) to the last contact number given to one of its contacts.
        /// </summary>
        private SortedList Ansprechnummer;

        /// <summary>
        /// Struct für den Umgang mit Anreden für die alten Daten. Dieses Struct übernimmt die Aufspaltung der Namen in 4 Teile.
        /// </summary>
        private anrede_struct anrede;

        /// <summary>
        /// Ein Konstruktor.
        /// </summary>
        /// <param name="user">
        /// Ein übergebenes Userobjekt für einen vonstattegehenden Usereinstieg in die Datenbank.
        /// </param>
        /// <param name="Transferdatei">
        /// Der Name und Pfad zu dem einzulesenen Transferdatei.
        /// </param>
        /// <param name="Zuordnungsdatei">
        /// Der Name und Pfad zu der Zuordnungsdatei welche für das Importieren von Bedeutung ist.
        /// </param>
        /// <param name="Struktur">
        /// Struktur desTransferfiles.
        /// </param>
        /// <param name="mdnr">
        /// Die Nummer des Mandanten für welche eine Nachbereitung stattfindet.
        /// </param>
        /// <param name="tableNames">
        /// Die Tabellennamen die für den Import von Wichtigkeit sind.
        /// </param>
        /// <param name="a">
        /// Bestimmt welche Ansprechpartnerart importiert werden soll. Kunde, Lieferant oder Sonstige.
        /// </param>
        /// <param name="ansp">
        /// Bestimmt ob ein Sammelkunde (ansp=true) angelegt werden soll, sowie ob Sammelansprechpartner zugeordnet
        /// soll.
        /// </param>
        public Ansprechpartner( Benutzerverwaltung.User user, string Transferdatei, string Zuordnungsdatei, string Struktur, string mdnr, string [] tableNames, string a, bool ansp ) : base( user, Transferdatei, Zuordnungsdatei, Struktur, mdnr, tableNames ) {
            Anschriftid = 0;
            Ansprechid = 0;
            Nummer = 0;
            anzahl = 0;
            art = a;
            // hilfskunde stays -1 until the collective customer exists.
            hilfskunde = -1;

            sa = ansp;
            einmal = true;

            Ansprechnummer = new SortedList();

            anrede = new anrede_struct();

            stat = new Statusdialog();
            stat.Show();
            // Only "KU" and "SO" are tested, so any other kind is shown as suppliers.
            if ( art == "KU" ) {
                stat.UpdateTextBox( "Ansprechpartner für Kunden" );
            } else if ( art == "SO" ) {
                stat.UpdateTextBox( "Sonstige Ansprechpartner" );
            } else {
                stat.UpdateTextBox( "Ansprechpartner für Lieferanten" );
            }
            stat.ProgressbarWerteSetzen( Transferdatei, "AS" );
        }

        /// <summary>
        /// Diese Methode regelt die Datenbankverbindung und öffnet sie birngt die Statements zum einlesen aus dem gewünschten
        /// Windows-Directory mit in die Richtige Form.
        /// </summary>
        protected override void ImportVorbereiten() {
            dbConn = this.user.Datenbankverbindung;

            DatenbankqueryAnsprech = new StringBuilder( 10000 );
            DatenbankqueryAnschrift = new StringBuilder( 10000 );

            DatenbankqueryAnsprech.Append( "insert into ansprechpartner (AnspID," +
                                            "anschriftid," +
                                            "kundenid," +
                                            "Nummer," +
                                            "dateGeburtstag," +
                                            "aVName," +
                                            "aName," +
                                            "titelid," +
                                            "anredeid," +
                                            "bAngebot," +
                                            "bAuftrag," +
                                            "bRechnung," +
                                            "bRueckgabe," +
                                            "bLieferschein" );
            DatenbankqueryAnschrift.Append( "insert into anschrift (anschriftid," +
                                             "landid" );
            // The running ID counters start from these values and are incremented before each row.
            Ansprechid = GetMaxID( "ansprechpartner", "anspid" );
            Anschriftid = GetMaxID( "anschrift", "anschriftid" );

            // Column set 0 serves anschrift and set 1 serves ansprechpartner; Datenbanktransaktion
            // passes the same indices to FieldContentsAppend.
            DatenbankqueryAnschrift = FieldNamesBuild( DatenbankqueryAnschrift, 0 );
            DatenbankqueryAnsprech = FieldNamesBuild( DatenbankqueryAnsprech, 1 );

            // These lengths let Datenbanktransaktion tell whether any rows were appended, and trim
            // the builders back after executing.
            DAN = DatenbankqueryAnsprech.Length;
            DA = DatenbankqueryAnschrift.Length;

            Transferdateilesen();
        }

        /// <summary>
        /// Diese Methode importiert die Datensätze vom Textfile in die Datenbank.
        /// </summary>
        protected override void Datenbanktransaktion() {
            try {
                this.A = true;
                this.AN = true;
                // Inside this loop, i is the record index into list, while this.i is the Info that
                // Zuordnung returns for that record.
                for ( int i = 0; i < anzdatensaetze; i++ ) {
                    //list[i,15] = ist die codierte Mandantnummer.
                    if ( MDNr == list[i,15] ) {
                        this.i = Zuordnung( art, list[i,17] ); //gehört er zu einem bestimmten kunden?
                        // Non-SO kinds pass even when the mapping yields "NULL", which is then
                        // written unquoted as kundenid; SO records pass only with a mapped ID.
                        if ( this.i.neuID != "NULL" || art != "SO" ) { //Kundenansprechpartner oder Lieferantenansprechpartner
                            if ( art == "SO" ) {
                                // For SO, only records whose column 17 is "0" continue; the others
                                // are skipped without being counted.
                                if ( list[i,17] != "0" ) {
                                    continue;
                                }
                                // Without sa, each such record only creates a prospect customer
                                // from its own columns and is counted, but gets no address or
                                // contact row.
                                Interresentanlegen( i );
                                if ( !sa ) {
                                    anzahl++;
                                    continue;
                                }
                                // With sa, every SO contact is attached to the single collective
                                // customer created on the first call.
                                this.i.neuID = hilfskunde.ToString();
                            }
                            anzahl++;
                            Ansprechid++;
                            // A Text value sets the base number; int.Parse throws on non-numeric
                            // text, and the outer catch turns that into a rollback and rethrow.
                            if ( (this.i.Text != null) ) {
                                Nummer = int.Parse( this.i.Text );
                            }

                            // The first row gets no prefix, and every later row is preceded by ","
                            // and "(", so the rows form one comma-separated list.
                            if ( !AN ) {
                                DatenbankqueryAnsprech.Append( "," );
                                DatenbankqueryAnsprech.Append( "(" );
                            }
                            AN = false;
                            DatenbankqueryAnsprech.Append( Ansprechid );
                            DatenbankqueryAnsprech.Append( "," );
                            // Both IDs are incremented before use, so the first rows get the
                            // values one above the starting values.
                            Anschriftid++;
                            if ( !A ) {
                                DatenbankqueryAnschrift.Append( "," );
                                DatenbankqueryAnschrift.Append( "(" );
                            }
                            DatenbankqueryAnschrift.Append( Anschriftid );
                            DatenbankqueryAnschrift.Append( "," );
                            // landid is always 4 for the imported addresses.
                            DatenbankqueryAnschrift.Append( 4 );
                            DatenbankqueryAnschrift = FieldContentsAppend( DatenbankqueryAnschrift, 0, i );
                            A = false;

                            // The contact row refers to the address row just built by using the
                            // same Anschriftid.
                            DatenbankqueryAnsprech.Append( Anschriftid );

                            DatenbankqueryAnsprech.Append( "," );
                            DatenbankqueryAnsprech.Append( this.i.neuID );

                            DatenbankqueryAnsprech.Append( "," );
                            object o = null;
                            int p = 0;
                            // A first entry, or a new customer handled in the catch, takes the
                            // current Nummer plus one, so it continues from the Text value or from
                            // the previous record's number.
                            if ( Ansprechnummer.Count == 0 ) { //existiert noch nicht?
                                Nummer++;
                                Ansprechnummer.Add( this.i.neuID, Nummer );
                            } else {
                                try {
                                    // SortedList returns null for an unknown key, so the cast to
                                    // int throws and the catch starts a new entry. A known key
                                    // gets its stored number plus one: a stored 4 gives Nummer 5,
                                    // and the entry is replaced by 5.
                                    o = Ansprechnummer[this.i.neuID]; //ist er schon vorhanden? ist evtl auch ein zweiter AP
                                    p = Ansprechnummer.IndexOfKey( this.i.neuID );
                                    Nummer = (int)o;
                                    Nummer++;
                                    Ansprechnummer.RemoveAt( p );
                                    Ansprechnummer.Add( this.i.neuID, Nummer );
                                } catch {
                                    Nummer++;
                                    Ansprechnummer.Add( this.i.neuID, Nummer );
                                }
                            }
                            DatenbankqueryAnsprech.Append( Nummer );

                            DatenbankqueryAnsprech.Append( "," );
                            // dateGeburtstag is always written as NULL.
                            DatenbankqueryAnsprech.Append( "NULL" );
                            DatenbankqueryAnsprech.Append( "," );

                            // Column 4 holds the full name, which Anrede_Splitter divides into
                            // first name, last name, title ID and salutation ID.
                            anrede = Anrede_Splitter( list[i,4] );
                            // A null name part is written as '' because SqlTextLiteral returns
                            // null and string concatenation treats null as empty.
                            DatenbankqueryAnsprech.Append( "'" + SqlTextLiteral( anrede.vname ) + "'" );

                            DatenbankqueryAnsprech.Append( "," );
                            DatenbankqueryAnsprech.Append( "'" + SqlTextLiteral( anrede.nname ) + "'" );

                            DatenbankqueryAnsprech.Append( "," );
                            DatenbankqueryAnsprech.Append( anrede.titel_id );

                            DatenbankqueryAnsprech.Append( "," );
                            DatenbankqueryAnsprech.Append( anrede.anrede_id );

                            DatenbankqueryAnsprech.Append( "," );
                            // Column 18 is a single code, so at most one of the five flags is 1: A
                            // sets bAngebot, B bAuftrag, R bRechnung, N or G bRueckgabe, and L
                            // bLieferschein.
                            if ( list[i,18] == "A" ) {
                                DatenbankqueryAnsprech.Append( 1 );
                            } else {
                                DatenbankqueryAnsprech.Append( 0 );
                            }

                            DatenbankqueryAnsprech.Append( "," );
                            if ( list[i,18] == "B" ) {
                                DatenbankqueryAnsprech.Append( 1 );
                            } else {
                                DatenbankqueryAnsprech.Append( 0 );
                            }

                            DatenbankqueryAnsprech.Append( "," );
                            if ( list[i,18] == "R" ) {
                                DatenbankqueryAnsprech.Append( 1 );
                            } else {
                                DatenbankqueryAnsprech.Append( 0 );
                            }
                            DatenbankqueryAnsprech.Append( "," );
                            if ( list[i,18] == "N" || list[i,18] == "G" ) {
                                DatenbankqueryAnsprech.Append( 1 );
                            } else {
                                DatenbankqueryAnsprech.Append( 0 );
                            }

                            DatenbankqueryAnsprech.Append( "," );
                            if ( list[i,18] == "L" ) {
                                DatenbankqueryAnsprech.Append( 1 );
                            } else {
                                DatenbankqueryAnsprech.Append( 0 );
                            }

                            // FieldContentsAppend adds this record's values for column set 1, the
                            // columns FieldNamesBuild named with the same index.
                            DatenbankqueryAnsprech = FieldContentsAppend( DatenbankqueryAnsprech, 1, i );
                        }
                    }
                }

                // A length beyond the header means at least one row was appended; with no rows, no
                // transaction is begun and neither statement is sent.
                if ( DatenbankqueryAnschrift.Length > DA || DatenbankqueryAnsprech.Length > DAN ) {
                    this.dbConn.BeginTransaction();
                    // The address insert runs before the contact insert, whose anschriftid values
                    // point at these rows.
                    if ( DatenbankqueryAnschrift.Length > DA ) {
                        this.dbConn.nonquery( DatenbankqueryAnschrift.ToString() );
                    }
                    if ( DatenbankqueryAnsprech.Length > DAN ) {
                        this.dbConn.nonquery( DatenbankqueryAnsprech.ToString() );
                    }
                    this.dbConn.Commit();
                    // Trimming back to the header lengths leaves the builders ready for another
                    // set of rows.
                    DatenbankqueryAnsprech.Length = DAN;
                    DatenbankqueryAnschrift.Length = DA;
                }

                stat.Schritt( anzdatensaetze, 0 );
            } catch ( Exception ex ) {
                // Rollback also runs when the failure happened before BeginTransaction, such as in
                // int.Parse. Prospect customers are saved by Interresentanlegen while the loop
                // runs, before BeginTransaction is called.
                this.dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Diese Methode schließt den Statusdialog.
        /// </summary>
        public override void AllesSchließen() {
            stat.Close();
        }

        /// <summary>
        /// Eine Methode die den Sammelkunden und die ggf. später nötigen Interresenten für Kunden anlegt,
        /// sofern von der Umschrift des Datensatzes der jeweilige Kunde als Sammelkunde zugeordnet werden muss.
        /// </summary>
        /// <param name="idx">Ist der Index des aktuell abgehandelten Datensatzes.</param>
        private void Interresentanlegen( int idx ) {
            // With sa, the first call creates one collective prospect customer and stores its ID
            // in hilfskunde; later calls with sa do nothing.
            if ( sa && einmal ) {
                Kunden k = new Kunden();
                k.FirmBez1 = "Sammelkunde für die Ansprechpartner";
                k.Status = GeschäftspartnerStatus.Interessent;
                k.QueryEditmode();
                k.Save();
                this.hilfskunde = k.ID;
                // Anschriftid is advanced once here, so the next address row skips one ID value.
                Anschriftid++;
                einmal = false;
                return;
            }

            // Without sa, each call saves a new prospect built from the record's company, address,
            // phone, fax, notes and email columns.
            if ( !sa ) {
                Kunden k = new Kunden();
                k.QueryEditmode();

                k.FirmBez1 = list[idx,2];
                k.FirmBez2 = list[idx,3];
                k.Status = GeschäftspartnerStatus.Interessent;
                k.Anschrift.Straße = list[idx,5];
                k.Anschrift.Plz = list[idx,6];
                k.Anschrift.Ort = list[idx,7];
                k.TelefonVorw = list[idx,8];
                k.FaxVorw = list[idx,9];
                k.Telefon = list[idx,10];
                k.Fax = list[idx,11];
                k.Notizen = list[idx,12];
                k.Email = list[idx,16];
                k.Save();
            }
        }

        private void Init_AnsprechpartnerNummer() {        
        }

        /// <summary>
        /// Maskiert Backslashes und Hochkommata eines Textes für die Verwendung innerhalb eines SQL-Zeichenkettenliterals.
        /// </summary>
        private static string SqlTextLiteral( string text ) {
            if ( text == null ) {
                return null;
            }
            // Backslashes and single quotes are both doubled, so O'Neil\x becomes O''Neil\\x; a
            // null text is returned as null.
            return text.Replace( "\\", "\\\\" ).Replace( "'", "''" );
        }
    }
}
