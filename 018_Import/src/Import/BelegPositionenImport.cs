/*
 * Imports document positions from a transfer file into three tables: article rows under order-type
 * heads (bestellungartikelpositionen), rows under follow-up documents (einkaufartikelpositionen)
 * and text rows (bestellungtextpositionen). The constructor loads the mapping tables that turn a
 * source document ID into a new head ID (neuID) and shows a status dialog. ImportVorbereiten then
 * seeds the row IDs from the current table maxima, writes the three insert headers and calls
 * Transferdateilesen. Datenbanktransaktion filters the rows, picks builders by source document
 * type and sends every non-empty multi-row insert in one transaction. The builders share state
 * through fields: the running ID counters, the first-row flags and the InRechnung/AbgerufeneMenge
 * values that are set just before each builder call.
 */
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Linq;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;


namespace Import
{
    /// <summary>
    /// Sucht alle BelegPositionen aus dem jeweiligen BelegKopf raus.
    /// Wr suchen zunächst die ID aus der IDZuordnung raus, um die Funktion auch nur im Falle des
    /// Vorhandenseins ausführen zu können.
    /// </summary>
    public class BelegPositionenImport : BasisImport
    {
        /// <summary>
        /// Each builder holds one multi-row insert statement: the header written in
        /// ImportVorbereiten, followed by one value group per accepted position. ImportVorbereiten
        /// allocates them, so they stay null until it has run.
        /// </summary>
        System.Text.StringBuilder DatenbankqueryBestellungArtikel = null;
        System.Text.StringBuilder DatenbankqueryEinkaufArtikelPositionen = null;
        System.Text.StringBuilder DatenbankqueryBestellungTextPositionen = null;
        /// <summary>
        /// l1 to l3 are the lengths of the three finished headers. A builder longer than its mark
        /// has rows to send. After the commit it is cut back to this length, so the header can be
        /// reused without being rebuilt.
        /// </summary>
        int l2 = 0;
        int l1 = 0;
        int l3 = 0;
        /// <summary>
        /// Running primary keys, seeded from the table maxima in ImportVorbereiten and incremented
        /// before each row is written, so the first new row gets the maximum plus one.
        /// EinkaufArtikelPositionenBauen also writes the current BestellungArtikelPositionenID as
        /// its link to the article row.
        /// </summary>
        int BestellungArtikelPositionenID = 0;
        int EinkaufArtikelPositionID = 0;
        int BestellungsTextPositionenID = 0;
        /// <summary>
        /// Counts every row built across all three tables, so a position written under two or three
        /// heads adds two or three.
        /// </summary>
        public int anzahl = 0;
        /// <summary>
        /// True means the next row is the first of its statement and goes directly after the
        /// header. Each builder clears its flag after the first row, and every later row is
        /// prefixed with ",(". Datenbanktransaktion sets all three to true before it loops.
        /// </summary>
        bool BA = false;
        bool EA = false;
        bool BT = false;
        string belegid;
        /// <summary>
        /// Lookup tables keyed by the source document ID (QuelleID). Each entry is cast to Info,
        /// whose neuID is the new head ID and whose Text the article builder splits into the head's
        /// tax key parts. ID_Zuordnung_Lesen loads them all.
        /// </summary>
        IdZuordnung Belege_Auftrag_id;
        IdZuordnung Belege_Angebot_id;
        IdZuordnung Belege_Lieferschein_id;
        IdZuordnung Belege_Ausgangsrechnung_id;
        IdZuordnung BelegRueckgabe_id;
        IdZuordnung BelegGutschrift_id;

        /// <summary>
        /// Cross mappings from a source document to a related head, so that one position can also
        /// be written under its linked Auftrag, Lieferschein or Rückgabe head. The type codes AL,
        /// AAR, LAR, ARUE, AG and RG select them.
        /// </summary>
        IdZuordnung LieferscheinZuAusgangsrechnung;
        IdZuordnung Auftrag_Zu_Lieferschein_id;
        IdZuordnung Auftrag_Zu_Ausgangsrechnung_id;
        IdZuordnung Auftrag_Zu_Gutschrift_id;
        IdZuordnung Auftrag_Zu_Rueckgabe_id;
        IdZuordnung RückgabeZuGutschrift;

        /// <summary>
        /// Head mappings that the builders use for the TypQuelle codes 21 to 26 (type codes B, W,
        /// ER, P, WR and EG).
        /// </summary>
        IdZuordnung Bestellung_id;
        IdZuordnung EingangsRechnung_id;
        IdZuordnung Preisanfrage_id;
        IdZuordnung Wareingang_id;
        IdZuordnung EingangGutschrift;
        IdZuordnung Warenrückgang;

        /// <summary>
        /// Cross mappings for the codes 21, 22, 25 and 26, selected by the type codes BW, WER, BER,
        /// AEG, WG and AW.
        /// </summary>
        IdZuordnung BestellungZuWareneingang;
        IdZuordnung WareneingangZuEingangsrechnung;
        IdZuordnung BestellungZuEingangsRechnung;
        IdZuordnung AuftragZuEingangsGutschrift;
        IdZuordnung WarenrückgabeZuGutschrift;
        IdZuordnung AuftragZuWarenrückgang;
        
        /// <summary>
        /// log holds the last message passed to the error log. i holds the result of each Zuordnung
        /// lookup in DatenbankqueryBestellungArtikelBauen and is overwritten by the next lookup.
        /// </summary>
        string log;
        Info i;
        Steuerschluessel st;
        /// <summary>
        /// Storage setup fetched once in ImportVorbereiten. Every article row and every purchase
        /// row gets its standard storage place, and article rows also get the Lager of that place.
        /// </summary>
        WaWi.Artikel.Lagerverwaltung.LagerEinrichtung lager;
        /// <summary>
        /// Values for the fpInRechnung and fpAbgerufeneMenge columns. Datenbanktransaktion assigns
        /// them immediately before each builder call, and both article builders read whatever they
        /// hold at that moment. Changing the order of an assignment and a call therefore changes
        /// the stored quantities.
        /// </summary>
        string InRechnung;
        string AbgerufeneMenge;
        /// <summary>
        /// The earliest document year to import, kept as text and parsed at the start of
        /// Datenbanktransaktion.
        /// </summary>
        string Belegjahr;
		// Als Parameter der Konstruktors müssen der Datei-Zusatz für den vorhandenen Import und die Parameter der benötigten andere WaWiImporte zählen
		// im Konstruktor müssen die IDZuordnungs dateien gesucht und für die Suche bereitgestellt werden
		public BelegPositionenImport(Benutzerverwaltung.User user, string Transferdatei, string Zuordnungsdatei, string Struktur, string mdnr, string[] tableNames,string j)
            : base(user, Transferdatei, Zuordnungsdatei, Struktur, mdnr, tableNames)
        {

            // The counters start at zero here and are reseeded from the database in
            // ImportVorbereiten.
            anzahl = 0;
            BestellungArtikelPositionenID = 0;
            EinkaufArtikelPositionID = 0;
            BestellungsTextPositionenID = 0;
            Belegjahr = j;
            st = new Steuerschluessel(user, MDNr);
            // Missing heads, articles and tax-key mismatches are written to this log.
            // AllesSchließen closes it.
            error = new ErrorLog("BelegPositionen");
            // The mappings must be loaded before any builder runs, because every builder looks up
            // its head in them.
            ID_Zuordnung_Lesen();
            l1 = 0;
            l2 = 0;
            l3 = 0;
           
            // The dialog stays open until AllesSchließen. Its progress bar is set up from the
            // transfer file under the key "BP".
            stat = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Belegpositionen");
            stat.ProgressbarWerteSetzen(Transferdatei, "BP");
		}
        /// <summary>
        /// Loads all 24 mappings for the client MDNr. The own-document tables come first, then the
        /// cross mappings for sales, then the purchasing tables and their cross mappings.
        /// </summary>
        public void ID_Zuordnung_Lesen()
        {
            // Each mapping is built from the client number and a table name, filled with Lesen_
            // and closed with LesenSchließen. After that only its id table is read.
            Belege_Angebot_id = new IdZuordnung(MDNr, "Belege_Angbeot", false);
            Belege_Angebot_id.Lesen_();
            Belege_Angebot_id.LesenSchließen();
            Belege_Auftrag_id = new IdZuordnung(MDNr, "Belege_Auftrag", false);
            Belege_Auftrag_id.Lesen_();
            Belege_Auftrag_id.LesenSchließen();
            Belege_Lieferschein_id = new IdZuordnung(MDNr, "Belege_Lieferschein", false);
            Belege_Lieferschein_id.Lesen_();
            Belege_Lieferschein_id.LesenSchließen();
            Belege_Ausgangsrechnung_id = new IdZuordnung(MDNr, "Belege_AusgangsRechnung", false);
            Belege_Ausgangsrechnung_id.Lesen_();
            Belege_Ausgangsrechnung_id.LesenSchließen();
            BelegRueckgabe_id = new IdZuordnung(MDNr, "Rueckgabe", false);
            BelegRueckgabe_id.Lesen_();
            BelegRueckgabe_id.LesenSchließen();
            BelegGutschrift_id = new IdZuordnung(MDNr, "Belege_AusgangsGutschrift", false);
            BelegGutschrift_id.Lesen_();
            BelegGutschrift_id.LesenSchließen();

            // The cross mappings give the second and third heads of a sales position, for example
            // the Auftrag behind a Lieferschein or the Lieferschein behind an Ausgangsrechnung.
            Auftrag_Zu_Lieferschein_id = new IdZuordnung(MDNr, "Auftrag_Zu_Lieferschein", false);
            Auftrag_Zu_Lieferschein_id.Lesen_();
            Auftrag_Zu_Lieferschein_id.LesenSchließen();
            Auftrag_Zu_Ausgangsrechnung_id = new IdZuordnung(MDNr, "Auftrag_Zu_Ausgangsrechnung", false);
            Auftrag_Zu_Ausgangsrechnung_id.Lesen_();
            Auftrag_Zu_Ausgangsrechnung_id.LesenSchließen();
            LieferscheinZuAusgangsrechnung = new IdZuordnung(MDNr, "Lieferschein_Zu_Ausgangsrechnung", false);
            LieferscheinZuAusgangsrechnung.Lesen_();
            LieferscheinZuAusgangsrechnung.LesenSchließen();
            Auftrag_Zu_Rueckgabe_id = new IdZuordnung(MDNr, "Auftrag_Zu_Rueckgabe", false);
            Auftrag_Zu_Rueckgabe_id.Lesen_();
            Auftrag_Zu_Rueckgabe_id.LesenSchließen();
            Auftrag_Zu_Gutschrift_id = new IdZuordnung(MDNr, "Auftrag_Zu_Gutschrift", false);
            Auftrag_Zu_Gutschrift_id.Lesen_();
            Auftrag_Zu_Gutschrift_id.LesenSchließen();
            RückgabeZuGutschrift = new IdZuordnung(MDNr, "Rueckgabe_Zu_Gutschrift", false);
            RückgabeZuGutschrift.Lesen_();
            RückgabeZuGutschrift.LesenSchließen();

            Bestellung_id = new IdZuordnung(MDNr, "Belege_Bestellung", false);
            Bestellung_id.Lesen_();
            Bestellung_id.LesenSchließen();
            Wareingang_id = new IdZuordnung(MDNr, "Belege_Wareneingang", false);
            Wareingang_id.Lesen_();
            Wareingang_id.LesenSchließen();
            EingangsRechnung_id = new IdZuordnung(MDNr, "Belege_EingangRechnung", false);
            EingangsRechnung_id.Lesen_();
            EingangsRechnung_id.LesenSchließen();
            Preisanfrage_id = new IdZuordnung(MDNr, "Belege_Preisanfrage", false);
            Preisanfrage_id.Lesen_();
            Preisanfrage_id.LesenSchließen();
            Warenrückgang = new IdZuordnung(MDNr, "Belege_Warenrueckgabe", false);
            Warenrückgang.Lesen_();
            Warenrückgang.LesenSchließen();
            EingangGutschrift = new IdZuordnung(MDNr, "Belege_EingangGutschrift", false);
            EingangGutschrift.Lesen_();
            EingangGutschrift.LesenSchließen();
            // The purchasing cross mappings play the same part for Wareneingang, Eingangsrechnung,
            // Eingangsgutschrift and Warenrückgabe positions.
            BestellungZuWareneingang = new IdZuordnung(MDNr, "Bestellung_Zu_Wareneingang", false);
            BestellungZuWareneingang.Lesen_();
            BestellungZuWareneingang.LesenSchließen();
            WareneingangZuEingangsrechnung = new IdZuordnung(MDNr, "Wareneingang_Zu_Eingangsrechnung", false);
            WareneingangZuEingangsrechnung.Lesen_();
            WareneingangZuEingangsrechnung.LesenSchließen();
            BestellungZuEingangsRechnung = new IdZuordnung(MDNr, "Bestellung_Zu_Eingangsrechnung", false);
            BestellungZuEingangsRechnung.Lesen_();
            BestellungZuEingangsRechnung.LesenSchließen();
            AuftragZuEingangsGutschrift = new IdZuordnung(MDNr, "Auftrag_Zu_EingangsGutschrift", false);
            AuftragZuEingangsGutschrift.Lesen_();
            AuftragZuEingangsGutschrift.LesenSchließen();
            WarenrückgabeZuGutschrift = new IdZuordnung(MDNr, "Warenrückgabe_Zu_Gutschrift", false);
            WarenrückgabeZuGutschrift.Lesen_();
            WarenrückgabeZuGutschrift.LesenSchließen();
            AuftragZuWarenrückgang = new IdZuordnung(MDNr, "Auftrag_Zu_Warenrückgabe", false);
            AuftragZuWarenrückgang.Lesen_();
            AuftragZuWarenrückgang.LesenSchließen();
        }
        /// <summary>
        /// Hier wird die Query aufgebaut, mit der dann die Datensätze direkt in die
        /// Datenbank geschrieben werden.
        /// </summary>
        protected override void ImportVorbereiten()
        {
            // The connection comes from the user. Datenbanktransaktion uses it for the transaction
            // and the inserts.
            dbConn = user.Datenbankverbindung;
            // Seeds each counter with the highest ID already in its table, so the new rows
            // continue after the existing ones.
            BestellungArtikelPositionenID = GetMaxID("BestellungArtikelPositionen", "BestellungArtikelPositionenID");
            EinkaufArtikelPositionID = GetMaxID("einkaufartikelpositionen", "EinkaufArtikelPositionenID");
            BestellungsTextPositionenID = GetMaxID("bestellungtextpositionen", "bestellungtextpositionenid");
            // 10000 is only the starting capacity. A StringBuilder grows as rows are appended.
            DatenbankqueryBestellungArtikel = new StringBuilder(10000);
            DatenbankqueryEinkaufArtikelPositionen = new StringBuilder(10000);
            DatenbankqueryBestellungTextPositionen = new StringBuilder(10000);

            // The column order here must match the order in which
            // DatenbankqueryBestellungArtikelBauen appends its values. FieldNamesBuild is then
            // applied with table index 0, 1 and 2, and each builder calls FieldContentsAppend with
            // the same index for every row.
            DatenbankqueryBestellungArtikel.Append("insert into bestellungartikelpositionen (BestellungArtikelPositionenID,bestellungid,steuerschluesselid,kostenkontoid,kostenstelleid,artikelid,stuecklisteid,LieferanschriftID,dateLieferfrist,ePositionsTyp,fpEKP,akurztext,alangtext,LagerPlatzid,Lagerid,fpInRechnung,fpAbgerufeneMenge,bSkonto,xTeilsumme,xArtikelDruckAnsicht,bBestandsfuehrung,bLagerbebucht,fpMenge,eAlternativPosition");
            DatenbankqueryEinkaufArtikelPositionen.Append("insert into einkaufartikelpositionen (EinkaufArtikelPositionenID,BelegID,BestellungArtikelPositionenID,LagerPlatzid,fpInRechnung,fpAbgerufeneMenge,xArtikelDruckAnsicht,fpEKP,bLagerbebucht,fpMenge");
            DatenbankqueryBestellungTextPositionen.Append("insert into bestellungtextpositionen (bestellungtextpositionenid,bestellungid,aText,xDruckAnsicht,eFormatPositionsTyp");
            DatenbankqueryBestellungArtikel = FieldNamesBuild(DatenbankqueryBestellungArtikel, 0);
            DatenbankqueryEinkaufArtikelPositionen = FieldNamesBuild(DatenbankqueryEinkaufArtikelPositionen, 1);
            DatenbankqueryBestellungTextPositionen = FieldNamesBuild(DatenbankqueryBestellungTextPositionen, 2);
            // The lengths are taken after FieldNamesBuild, so they mark exactly the point where
            // row data begins.
            l1 = DatenbankqueryBestellungArtikel.Length;
            l2 = DatenbankqueryEinkaufArtikelPositionen.Length;
            l3 = DatenbankqueryBestellungTextPositionen.Length;
            // The storage setup must exist before Transferdateilesen runs, because the builders
            // read lager.Standardlager for every row.
            lager =WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
            Transferdateilesen();
        }
      
        /// <summary>
        /// Walks every transfer row, filters by client, date and quantity, and dispatches on
        /// TypQuelle to one, two or three builders. It then sends each statement that gained rows,
        /// all inside one transaction. Any exception rolls the transaction back and is rethrown.
        /// </summary>
        protected override void Datenbanktransaktion()
        {
            try
            {
                
                // Resets the first-row flags, so the first accepted position of each table is
                // appended directly after its header.
                BA = true;
                EA = true;
                BT = true;
                // int.Parse throws on a year that is not numeric, and that exception reaches the
                // catch below.
                int abJahr = int.Parse(Belegjahr);
                for (int i = 0; i < anzdatensaetze; i++)
                {
                    // A document date of ten spaces marks an empty date. Such rows, and rows of
                    // another client number, are skipped without a log entry.
                    if (list[i, (int)einkaufartikelpos.BelegDatum] != "          " && MDNr == list[i, (int)einkaufartikelpos.MDNr])
                    {
                        // The date is parsed with the current culture. Rows whose year is below
                        // abJahr are skipped without a log entry.
                        if (DateTime.Parse(list[i, (int)einkaufartikelpos.BelegDatum]).Year >= abJahr)
                        {
                            // A quantity of exactly "0" drops the position and logs it. Text
                            // positions (TypBestellartikel "3") and the sources 14 and 24 are
                            // exempt and go on to the builders. The test is a string comparison,
                            // so "0,0" or "0.00" does not match and is imported.
                            if (list[i, (int)auftragpos.MengeBestellt] == "0" && list[i, (int)auftragpos.TypBestellartikel] != "3" && list[i, (int)einkaufartikelpos.TypQuelle] != "14" && list[i, (int)einkaufartikelpos.TypQuelle] != "24")
                            {
                                error.ErrologSchreiben("Position zum Beleg:" + list[i, (int)einkaufartikelpos.QuelleID] + "(Typ) " + list[i, (int)einkaufartikelpos.TypQuelle]
                                    + "Positionsnummer " + list[i, (int)einkaufartikelpos.PosNr] + " ist die Menge= " + list[i, (int)auftragpos.MengeBestellt] + ". Sie wurde gelöscht");
                            }
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "13")
                            {
                                // Source 13 gives one row under the Auftrag head (type A), as a
                                // text row or as an article row, with both quantity fields "0".
                                InRechnung = "0";
                                AbgerufeneMenge = "0";
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "A");
                                }
                                else
                                {
                                    DatenbankqueryBestellungArtikelBauen(i, "A");
                                }
                            } //Angebote
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "14")
                            {
                                // Source 14 gives one row under the Angebot head (AN). An article
                                // row with quantity "0" reaches the builder and becomes an
                                // optional alternative position there.
                                InRechnung = "0";
                                AbgerufeneMenge = "0";
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AN");
                                }
                                else
                                {
                                    DatenbankqueryBestellungArtikelBauen(i, "AN");
                                }
                            }//Ausgangsrechnungen
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "11")
                            {
                                // Source 11: a text position is copied under three heads (AAR,
                                // LAR, AR). An article position gives one article row and two
                                // purchase rows. For quantity 5, the AAR article row gets 5/5, the
                                // LAR row gets 5/5 and is linked to that article row, and the AR
                                // row gets 0/0.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AAR");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "LAR");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AR");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "AAR");
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "LAR");

                                    InRechnung = "0";
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "AR");
                                }
                            }//Lieferscheine
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "12")
                            {
                                // Source 12, for quantity 5: the article row under the Auftrag
                                // head (AL) gets InRechnung 0 and AbgerufeneMenge 5, and the
                                // purchase row under the Lieferschein head (L) gets 0/0.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AL");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "L");
                                }
                                else
                                {
                                    InRechnung = "0";
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "AL");
                                    InRechnung = "0";
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "L");
                                }
                            } //Ausgangsgutschriften
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "15")
                            {
                                // Source 15: the article row (AG) and both purchase rows (RG, G)
                                // all get the full quantity in both fields. The assignments are
                                // repeated before each call, so each call sees the same values.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "G");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AG");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "RG");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "AG");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "RG");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "G");
                                }
                            }//Rückgabe Ausgang
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "16")
                            {
                                // Source 16, for quantity 5: the ARUE article row gets 5/5, and
                                // the R purchase row gets InRechnung 5 and AbgerufeneMenge 0.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "ARUE");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "R");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "ARUE");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "R");
                                }
                            }//Bestellungen
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "23")
                            {
                                // Source 23 gives one row under the Bestellung head (B) with both
                                // quantity fields "0".
                                InRechnung = "0";
                                AbgerufeneMenge = "0";
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "B");
                                }
                                else
                                {
                                    DatenbankqueryBestellungArtikelBauen(i, "B");
                                }
                            }//Preisanfragen
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "24")
                            {
                                // Source 24 gives one row under the Preisanfrage head (P). As with
                                // 14, a zero quantity is allowed through and is handled by the
                                // builder.
                                InRechnung = "0";
                                AbgerufeneMenge = "0";
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "P");
                                }
                                else
                                {
                                    DatenbankqueryBestellungArtikelBauen(i, "P");
                                }
                            }//Eingangs Rechnung
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "21")
                            {
                                // Source 21, for quantity 5: the BER article row gets 5/5, the WER
                                // purchase row gets 5/0 and the ER purchase row gets 0/0. Text
                                // positions are copied under all three heads.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "BER");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "WER");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "ER");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "BER");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "WER");
                                    InRechnung = "0";
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "ER");
                                }
                            }//Wareneingänge
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "22")
                            {
                                // Source 22, for quantity 5: the BW article row gets InRechnung 0
                                // and AbgerufeneMenge 5, and the W purchase row gets 0/0.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "BW");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "W");
                                }
                                else
                                {
                                    InRechnung = "0";
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "BW");
                                    InRechnung = "0";
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "W");
                                }
                            }//Eingangs-Gutschriften
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "25")
                            {
                                // Source 25: the AEG article row and the WG and EG purchase rows
                                // all get the full quantity in both fields. Text positions go
                                // under EG, AEG and WG.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "EG");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AEG");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "WG");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "AEG");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "WG");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "EG");
                                }
                            }//Warenrückgaben
                            else if (list[i, (int)einkaufartikelpos.TypQuelle] == "26")
                            {
                                // Source 26, for quantity 5: the AW article row gets 5/5 and the
                                // WR purchase row gets 5/0. Any TypQuelle not listed in this chain
                                // produces no row and no log entry.
                                if (list[i, (int)auftragpos.TypBestellartikel] == "3")
                                {
                                    DatenbankqueryBestellungTextPositionenBauen(i, "AW");
                                    DatenbankqueryBestellungTextPositionenBauen(i, "WR");
                                }
                                else
                                {
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = list[i, (int)auftragpos.MengeBestellt];
                                    DatenbankqueryBestellungArtikelBauen(i, "AW");
                                    InRechnung = list[i, (int)auftragpos.MengeBestellt];
                                    AbgerufeneMenge = "0";
                                    DatenbankqueryEinkaufArtikelPositionenBauen(i, "WR");
                                }
                            }
                        }
                    }
                }
                // Only statements that received at least one row are sent. If none did, no
                // transaction is opened at all.
                if (DatenbankqueryBestellungArtikel.Length > l1 || 
                    DatenbankqueryEinkaufArtikelPositionen.Length > l2 || 
                    DatenbankqueryBestellungTextPositionen.Length > l3)
                {
                    // All three inserts run in one transaction, so if any one of them throws, the
                    // catch rolls back the whole batch.
                    dbConn.BeginTransaction();
                    if (DatenbankqueryBestellungArtikel.Length > l1)
                    {
                        dbConn.nonquery(DatenbankqueryBestellungArtikel.ToString());
                    }
                    if (DatenbankqueryEinkaufArtikelPositionen.Length > l2)
                    {
                        dbConn.nonquery(DatenbankqueryEinkaufArtikelPositionen.ToString());
                    }
                    if (DatenbankqueryBestellungTextPositionen.Length > l3)
                    {
                        dbConn.nonquery(DatenbankqueryBestellungTextPositionen.ToString());
                    }
                    dbConn.Commit();
                    // Cuts each statement back to its header so the builders can be reused. The
                    // first-row flags are reset only at the start of this method.
                    DatenbankqueryBestellungArtikel.Length = l1;
                    DatenbankqueryEinkaufArtikelPositionen.Length = l2;
                    DatenbankqueryBestellungTextPositionen.Length = l3;
                }

                // Advances the status dialog once for the whole batch, not once per row.
                stat.Schritt(anzdatensaetze, 0);
            }
            catch (Exception ex)
            {
                // Rolls back and passes the same exception on to the caller.
                dbConn.Rollback();
                throw ex;
            }
        }
        /// <summary>
        /// Hier wird der Query für die Positions-Tabelle erstellt
        /// Es werden die Parameter des Auftragskopf genutzt.
        /// </summary>
        public void DatenbankqueryBestellungArtikelBauen(int idx, string type)
        {
            // nortext marks a Stückliste position, and it forces the Langtext print flag below.
            // bestandsfuehrung is taken from the article mapping, or is 1 for a Stückliste.
            bool nortext = false;
            int bestandsfuehrung = 0;
            string bestellungsID = "0";
            string writeit;
            Info beleg = default(Info);
            try
            {
                // The type code chooses which mapping translates the source document ID into the
                // head ID. A code that is not listed leaves beleg at its default value.
                if (type == "A")
                    beleg = (Info)Belege_Auftrag_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AL")
                    beleg = (Info)Auftrag_Zu_Lieferschein_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AAR")
                    beleg = (Info)Auftrag_Zu_Ausgangsrechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "ARUE")
                    beleg = (Info)Auftrag_Zu_Rueckgabe_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AG")
                    beleg = (Info)Auftrag_Zu_Gutschrift_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AN")
                    beleg = (Info)Belege_Angebot_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "P")
                    beleg = (Info)Preisanfrage_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "B")
                    beleg = (Info)Bestellung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "BW")
                    beleg = (Info)BestellungZuWareneingang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "BER")
                    beleg = (Info)BestellungZuEingangsRechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AEG")
                    beleg = (Info)AuftragZuEingangsGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AW")
                    beleg = (Info)AuftragZuWarenrückgang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
            }
            catch
            {
                // If the lookup or the cast throws, neuID is cleared. The position is then logged
                // and skipped below instead of aborting the batch.
                beleg.neuID = null;
            }
            if (beleg.neuID != null)
            {
                
                // The counters move only after the head has been found, so a skipped position uses
                // no ID.
                anzahl++;
                BestellungArtikelPositionenID++;
                bestellungsID = beleg.neuID;
                // Every row except the first of its statement is prefixed with ",(".
                if (!BA)
                {
                    DatenbankqueryBestellungArtikel.Append(",");
                    DatenbankqueryBestellungArtikel.Append("(");
                }
                BA = false;
                DatenbankqueryBestellungArtikel.Append(BestellungArtikelPositionenID); // BestellungsArtikelPositionenID
                DatenbankqueryBestellungArtikel.Append(",");
                DatenbankqueryBestellungArtikel.Append("'" + beleg.neuID + "'");// BestellungID
                DatenbankqueryBestellungArtikel.Append(",");
                // The head's Text holds tax-key parts separated by "-". The position's tax key is
                // compared with the ID part first and then with the code part, and the matching
                // new ID is written. If neither matches, 0 is written and both keys are logged.
                string[] kopfSteuerdaten = beleg.Text.Split('-');                         //SteuerschlüsselID
                if (list[idx, (int)auftragpos.SteuerSchlüssel] == kopfSteuerdaten[(int)Steuerschluessel.ST.STID])
                {
                    DatenbankqueryBestellungArtikel.Append(kopfSteuerdaten[(int)Steuerschluessel.ST.NeueIDKomma]);
                }
                else if (list[idx, (int)auftragpos.SteuerSchlüssel] == kopfSteuerdaten[(int)Steuerschluessel.ST.Code])
                {
                    DatenbankqueryBestellungArtikel.Append(kopfSteuerdaten[(int)Steuerschluessel.ST.NeueIDDot]);
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append("0");
                    log = type + "-->StNr im Kopf stimmt nicht mit Position übereinBelegnummer: " + list[idx, (int)einkaufartikelpos.QuelleID]
                        + "StNr Kopf: " + kopfSteuerdaten[(int)Steuerschluessel.ST.STID] + "StNr Position: " + list[idx, (int)auftragpos.SteuerSchlüssel];
                    error.ErrologSchreiben(log);
                }
                DatenbankqueryBestellungArtikel.Append(",");
                // The cost account ("S") and the cost centre ("K") are written as returned, so the
                // not-found value "NULL" becomes SQL NULL.
                i = Zuordnung("S", list[idx, (int)auftragpos.Kostenkonto]); //KostenkontoID
                DatenbankqueryBestellungArtikel.Append(i.neuID);
                DatenbankqueryBestellungArtikel.Append(",");
                i = Zuordnung("K", list[idx, (int)auftragpos.Kostenstelle]); //KostenstellenID
                DatenbankqueryBestellungArtikel.Append(i.neuID);
                DatenbankqueryBestellungArtikel.Append(",");
                // First the number is tried as an article. An article fills artikelid and leaves
                // stuecklisteid NULL.
                i = Zuordnung("A", list[idx, (int)einkaufartikelpos.Artikelnr]); //ArtikelID
                if (i.neuID != "NULL")
                {
                    // For an article, the mapping's Text holds the stock-keeping flag. int.Parse
                    // throws if it is not a number.
                    bestandsfuehrung = int.Parse(i.Text);
                    DatenbankqueryBestellungArtikel.Append(i.neuID);
                    DatenbankqueryBestellungArtikel.Append(",");
                    DatenbankqueryBestellungArtikel.Append("NULL");
                    DatenbankqueryBestellungArtikel.Append(",");
                }
                else
                {
                    // If it is not an article, the number is tried as a Stückliste. A Stückliste
                    // fills stuecklisteid, leaves artikelid NULL and counts as stock-kept.
                    i = Zuordnung("SUE", list[idx, (int)einkaufartikelpos.Artikelnr]);
                    if (i.neuID != "NULL")
                    {
                        nortext = true;
                        bestandsfuehrung = 1;
                        DatenbankqueryBestellungArtikel.Append("NULL");
                        DatenbankqueryBestellungArtikel.Append(",");
                        DatenbankqueryBestellungArtikel.Append(i.neuID);//Stuecklisten ID
                        DatenbankqueryBestellungArtikel.Append(",");
                    }
                    else
                    {
                        // If neither is found, both IDs are NULL. The row is still written and the
                        // miss is logged.
                        log = "Artikelnummer/Stueckliste did not find ->'" + list[idx, (int)einkaufartikelpos.Artikelnr] + "'-> wurde ersetzt durch NULL BlgID=" + list[idx, (int)einkaufartikelpos.QuelleID];
                        error.ErrologSchreiben(log);
                        DatenbankqueryBestellungArtikel.Append("NULL");
                        DatenbankqueryBestellungArtikel.Append(",");
                        DatenbankqueryBestellungArtikel.Append("NULL");
                        DatenbankqueryBestellungArtikel.Append(",");
                    }
                }

                // The delivery address is looked up by the new head ID, not by the position. If
                // none is found, 0 is written.
                i = Zuordnung("LA", bestellungsID);//LieferanschriftID
                if (i.neuID == "NULL")
                {
                    DatenbankqueryBestellungArtikel.Append(0);
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append(i.neuID);
                }
                DatenbankqueryBestellungArtikel.Append(",");
                // Ten spaces give an empty string. Any other value is parsed with the current
                // culture and formatted with DateToDBString.
                if (list[idx, (int)auftragpos.LieferDatum] != "          ")
                {
                    DatenbankqueryBestellungArtikel.Append("'" + DB_Connection.DateToDBString(DateTime.Parse(list[idx, (int)auftragpos.LieferDatum])) + "'");//LieferDatum
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append("''");//LieferDatum
                }
                DatenbankqueryBestellungArtikel.Append(",");
                // Enum translates the source position type through its "BPT" table into the
                // ePositionsTyp value.
                writeit = Enum("BPT", list[idx, (int)auftragpos.TypBestellartikel]); //BestellPosTypNeu
                DatenbankqueryBestellungArtikel.Append(writeit);
                DatenbankqueryBestellungArtikel.Append(",");
                decimal EP = 0;
                decimal d = 0;
                // ursprünglicheMenge keeps the quantity as read, before the rewrite to "1" below. The fpMenge and
                // eAlternativPosition columns are decided from this original value.
                string ursprünglicheMenge = list[idx, (int)auftragpos.MengeBestellt];
                // ursprünglicheMenge was taken before this block, so the later columns still see
                // "0" even after the rewrite below.
                if (list[idx, (int)auftragpos.TypBestellartikel] != "3")
                {
                    // An offer (AN) or price request (P) with quantity "0" is priced as quantity
                    // 1, so the division below has a divisor. The "1" is written back into list,
                    // so any later read of this cell sees "1".
                    if (list[idx, (int)auftragpos.MengeBestellt] == "0")
                    {
                        if (type == "AN" || type == "P")
                            list[idx, (int)auftragpos.MengeBestellt] = "1";
                    }
                    // Unit price: the discount percentage comes off the purchase price, then the
                    // deduction divided by the quantity is subtracted. Example: price 10, Rabatt
                    // 20, Abzug 4, quantity 2 gives 10*20/100 = 2, then 10-2 = 8, then 8 - 4/2 =
                    // 6. A quantity left at "0" keeps EP at 0.
                    if (list[idx, (int)auftragpos.MengeBestellt] != "0")
                    {
                        // Commas are swapped for points and decimal.Parse uses the invariant
                        // culture; a thousands separator in the input would be misread.
                        decimal eingkP = decimal.Parse(list[idx, (int)auftragpos.EingkaufPreis].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        d = (eingkP * (decimal.Parse(list[idx, (int)auftragpos.Rabatt].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture))) / 100;
                        d = eingkP - d;
                        EP = (d - decimal.Parse(list[idx, (int)auftragpos.Abzug].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture)
                            / decimal.Parse(list[idx, (int)auftragpos.MengeBestellt].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                // decimal.ToString follows the current culture, so a comma used as the decimal
                // separator is turned into a point for SQL.
                DatenbankqueryBestellungArtikel.Append(EP.ToString().Replace(',', '.'));//fpEKP
                DatenbankqueryBestellungArtikel.Append(",");
                // The short text joins the five designations with spaces. If it is blank after
                // trimming, NULL is written. Otherwise it is trimmed, converted to RTF and
                // escaped.
                string kurztext = list[idx, (int)auftragpos.ArtikelBezeichnung1] + " " + list[idx, (int)auftragpos.ArtikelBezeichnung2]
                            + " " + list[idx, (int)auftragpos.ArtikelBezeichnung3] + " " + list[idx, (int)auftragpos.ArtikelBezeichnung4]
                            + " " + list[idx, (int)auftragpos.ArtikelBezeichnung5];
                if (kurztext.Trim() != "")
                {
                    kurztext = Converter.ConvertTextToRtf(kurztext.Trim());
                    DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(kurztext) + "'");//aKurztext
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append("NULL");//aKurztext
                }
                DatenbankqueryBestellungArtikel.Append(",");
                //aLangtext
                i = Zuordnung("PO", list[idx, (int)auftragpos.Textpos]);
                // The long text comes from two text references, the position text (Textpos) and a
                // preceding text (Textvorher). Each is resolved through the "PO" mapping and read
                // with GetZusatztext.
                string textpos = null;
                if (i.neuID != "NULL")
                {
                    textpos = GetZusatztext(i.neuID, true, null);
                }

                // If there is a preceding text, GetZusatztext receives the position text as its
                // third argument, and an empty result writes "". Without a preceding text, the
                // position text alone is written, or "" if neither exists.
                i = Zuordnung("PO", list[idx, (int)auftragpos.Textvorher]);
                if (i.neuID != "NULL")
                {
                    if (textpos != null)
                    {
                        writeit = GetZusatztext(i.neuID, true, textpos);
                    }
                    else
                    {
                        writeit = GetZusatztext(i.neuID, true, null);
                    }
                    if (writeit != "")
                    {
                        DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(writeit) + "'"); //aLangtext
                    }
                    else
                    {
                        DatenbankqueryBestellungArtikel.Append("''"); //aLangtext
                    }
                }
                else
                {
                    if (textpos != null)
                    {
                        DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(textpos) + "'"); //aLangtext
                    }
                    else
                    {
                        DatenbankqueryBestellungArtikel.Append("''"); //aLangtext
                    }
                }
                DatenbankqueryBestellungArtikel.Append(",");
                //Fester Lagerplatz
                DatenbankqueryBestellungArtikel.Append(lager.Standardlager.ID);
                DatenbankqueryBestellungArtikel.Append(",");
                // Lagerid is the Lager that the standard storage place belongs to.
                DatenbankqueryBestellungArtikel.Append(lager.Standardlager.Lager.LagerID);
                DatenbankqueryBestellungArtikel.Append(",");
                // Both quantity fields are written as quoted strings, exactly as
                // Datenbanktransaktion set them, for example '5' or '0'.
                DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(InRechnung) + "'");
                DatenbankqueryBestellungArtikel.Append(",");
                DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(AbgerufeneMenge) + "'");
                DatenbankqueryBestellungArtikel.Append(",");
                // bSkonto is always written as 1.
                DatenbankqueryBestellungArtikel.Append(1);
                DatenbankqueryBestellungArtikel.Append(",");
                //Teilsumme
                DatenbankqueryBestellungArtikel.Append(Teilsummen(list[idx, (int)auftragpos.TeilSummeSchalter]));
                DatenbankqueryBestellungArtikel.Append(",");
                //Artikeldruckansicht
                if (nortext)
                {
                    // A Stückliste passes "*", so its Langtext flag is always set. Other positions
                    // use their own sum switch.
                    DatenbankqueryBestellungArtikel.Append(DruckAnsicht("*", list[idx, (int)auftragpos.Druckunterdrückung]));
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append(DruckAnsicht(list[idx, (int)auftragpos.TeilSummeSchalter], list[idx, (int)auftragpos.Druckunterdrückung]));
                }//ArtikelDruckAnsicht
                DatenbankqueryBestellungArtikel.Append(",");
                // bBestandsfuehrung comes from the article mapping's flag, is 1 for a Stückliste
                // and is 0 when neither was found.
                DatenbankqueryBestellungArtikel.Append(bestandsfuehrung);
                DatenbankqueryBestellungArtikel.Append(",");
                // bLagerbebucht is always written as 1.
                DatenbankqueryBestellungArtikel.Append(1);
                DatenbankqueryBestellungArtikel.Append(",");
                // fpMenge uses the quantity as it was read: "0" becomes 1, and any other value is
                // written quoted, with its comma turned into a point.
                if (ursprünglicheMenge == "0")
                {
                    DatenbankqueryBestellungArtikel.Append("1");
                }
                else
                {
                    DatenbankqueryBestellungArtikel.Append("'" + DbTools.Escape(ursprünglicheMenge.Replace(",", ".")) + "'");
                }
                DatenbankqueryBestellungArtikel.Append(",");
                // Only an offer or price request read with quantity "0" becomes an optional
                // alternative position. Every other row writes an empty string.
                if (ursprünglicheMenge == "0")
                {
                    if (type == "AN" || type == "P")
                    {
                        writeit = ((EnumWrapper)global::WaWi.Belege.Base.AlternativPosition.Optional).ID.ToString();
                    }
                    else
                    {
                        writeit = "";
                    }
                }
                else
                {
                    writeit = "";
                }
                DatenbankqueryBestellungArtikel.Append("'" + writeit + "'");
                // FieldContentsAppend with index 0 completes the row, matching FieldNamesBuild
                // with index 0 in the header.
                DatenbankqueryBestellungArtikel = FieldContentsAppend(DatenbankqueryBestellungArtikel, 0, idx);
            }
            else
            {
                // If the head is not found, nothing is appended, the counters stay unchanged and
                // the position is logged as skipped.
                log = type + "--> did not find'" + list[idx, (int)einkaufartikelpos.QuelleID] + "'-->Aktion: Übersprungen";
                error.ErrologSchreiben(log);
            }//not found
        }
        /// <summary>
        /// Hier wird der Query für die EinkaufArtikelPositionen-Tabelle erstellt
        /// Es werden die Parameter des Auftragskopf genutzt.
        /// </summary>
        public void DatenbankqueryEinkaufArtikelPositionenBauen(int idx, string type)
        {
            Info beleg = default(Info);
            try
            {
                // The codes L, LAR, AR, ER, W, R, RG, G, WER, EG, WG and WR select the document's
                // own head or a cross mapping. An unlisted code leaves beleg at its default value.
                if (type == "L")
                    beleg = (Info)Belege_Lieferschein_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "LAR")
                    beleg = (Info)LieferscheinZuAusgangsrechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AR")
                    beleg = (Info)Belege_Ausgangsrechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "ER")
                    beleg = (Info)EingangsRechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "W")
                    beleg = (Info)Wareingang_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "R")
                    beleg = (Info)BelegRueckgabe_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "RG")
                    beleg = (Info)RückgabeZuGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "G")
                    beleg = (Info)BelegGutschrift_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WER")
                    beleg = (Info)WareneingangZuEingangsrechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "EG")
                    beleg = (Info)EingangGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WG")
                    beleg = (Info)WarenrückgabeZuGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WR")
                    beleg = (Info)Warenrückgang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
            }
            catch
            {
                // If the lookup or the cast throws, neuID is cleared, so the position is logged
                // and skipped below.
                beleg.neuID = null;
            }
            if (beleg.neuID != null)
            {
                anzahl++;
                // Rows of this table have their own counter, so the link to the article row is
                // carried in a separate column.
                EinkaufArtikelPositionID++;
                belegid = beleg.neuID; 
                if (!EA)
                {
                    DatenbankqueryEinkaufArtikelPositionen.Append(",");
                    DatenbankqueryEinkaufArtikelPositionen.Append("(");
                }
                EA = false;
                DatenbankqueryEinkaufArtikelPositionen.Append(EinkaufArtikelPositionID); //EinkaufArtikelPositionenID
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                DatenbankqueryEinkaufArtikelPositionen.Append("'" + beleg.neuID + "'");//BelegID
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                // Links to the article row with the current BestellungArtikelPositionenID. In
                // Datenbanktransaktion every call of this builder directly follows
                // DatenbankqueryBestellungArtikelBauen for the same position.
                DatenbankqueryEinkaufArtikelPositionen.Append(BestellungArtikelPositionenID);//BestellungAtikelPositionenID
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                // Only the storage place is written, because this table has no Lager column.
                DatenbankqueryEinkaufArtikelPositionen.Append(lager.Standardlager.ID);//INTEGER
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                DatenbankqueryEinkaufArtikelPositionen.Append("'" + DbTools.Escape(InRechnung) + "'");//DOUBLE
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                DatenbankqueryEinkaufArtikelPositionen.Append("'" + DbTools.Escape(AbgerufeneMenge) + "'");//DOUBLE
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                // The print flags come from the position's sum switch and suppression mark. There
                // is no Stückliste special case here.
                DatenbankqueryEinkaufArtikelPositionen.Append(DruckAnsicht(list[idx, (int)einkaufartikelpos.TeilSummeSchalter], list[idx, (int)auftragpos.Druckunterdrückung]));
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                decimal EP = 0;
                decimal d = 0;
                // The unit price uses the same formula as the article row. A quantity of "0"
                // leaves it at 0.
                if (list[idx, (int)auftragpos.TypBestellartikel] != "3")
                {
                    if (list[idx, (int)auftragpos.MengeBestellt] != "0")
                    {
                        d = (decimal.Parse(list[idx, (int)auftragpos.EingkaufPreis].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) * (decimal.Parse(list[idx, (int)auftragpos.Rabatt].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture))) / 100;
                        d = (decimal.Parse(list[idx, (int)auftragpos.EingkaufPreis].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) - d);
                        EP = d - decimal.Parse(list[idx, (int)auftragpos.Abzug].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) / decimal.Parse(list[idx, (int)auftragpos.MengeBestellt].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
                DatenbankqueryEinkaufArtikelPositionen.Append(EP.ToString().Replace(',', '.'));//fpEKP
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                // bLagerbebucht is always written as 1.
                DatenbankqueryEinkaufArtikelPositionen.Append(1);//BLagerbebucht
                DatenbankqueryEinkaufArtikelPositionen.Append(",");
                // A quantity of "0" writes 1. Any other value is written quoted, with its comma
                // turned into a point.
                if (list[idx, (int)auftragpos.MengeBestellt] == "0")
                {
                    DatenbankqueryEinkaufArtikelPositionen.Append("1");
                }
                else
                {
                    DatenbankqueryEinkaufArtikelPositionen.Append("'" + DbTools.Escape(list[idx, (int)auftragpos.MengeBestellt].Replace(",", ".")) + "'");
                }
                // Index 1 matches the header built with FieldNamesBuild and index 1.
                DatenbankqueryEinkaufArtikelPositionen = FieldContentsAppend(DatenbankqueryEinkaufArtikelPositionen, 1, idx);
            }
            else
            {
                log = type + "--> did not find'" + list[idx, (int)einkaufartikelpos.QuelleID] + "'-->Aktion: Übersprungen";
                error.ErrologSchreiben(log);
            }//not found
        }
        /// <summary>
        /// Hier wird der Query für die BestellungTextPositionen-Tabelle erstellt
        /// </summary>
        public void DatenbankqueryBestellungTextPositionenBauen(int idx, string type)
        {
            // Text rows can be attached to any head. All 24 codes used by the two article builders
            // are accepted here.
            string positionstext = null;
            Info beleg = default(Info);
            try
            {
                if (type == "A")
                    beleg = (Info)Belege_Auftrag_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AL")
                    beleg = (Info)Auftrag_Zu_Lieferschein_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AAR")
                    beleg = (Info)Auftrag_Zu_Ausgangsrechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "ARUE")
                    beleg = (Info)Auftrag_Zu_Rueckgabe_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AG")
                    beleg = (Info)Auftrag_Zu_Gutschrift_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AN")
                    beleg = (Info)Belege_Angebot_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "P")
                    beleg = (Info)Preisanfrage_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "B")
                    beleg = (Info)Bestellung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "L")
                    beleg = (Info)Belege_Lieferschein_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "LAR")
                    beleg = (Info)LieferscheinZuAusgangsrechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AR")
                    beleg = (Info)Belege_Ausgangsrechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "ER")
                    beleg = (Info)EingangsRechnung_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "W")
                    beleg = (Info)Wareingang_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "R")
                    beleg = (Info)BelegRueckgabe_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "RG")
                    beleg = (Info)RückgabeZuGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "G")
                    beleg = (Info)BelegGutschrift_id.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "BW")
                    beleg = (Info)BestellungZuWareneingang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "BER")
                    beleg = (Info)BestellungZuEingangsRechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AEG")
                    beleg = (Info)AuftragZuEingangsGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "AW")
                    beleg = (Info)AuftragZuWarenrückgang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WER")
                    beleg = (Info)WareneingangZuEingangsrechnung.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "EG")
                    beleg = (Info)EingangGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WG")
                    beleg = (Info)WarenrückgabeZuGutschrift.id[list[idx, (int)einkaufartikelpos.QuelleID]];
                else if (type == "WR")
                    beleg = (Info)Warenrückgang.id[list[idx, (int)einkaufartikelpos.QuelleID]];
            }
            catch
            {
                // If the lookup or the cast throws, neuID is cleared, so the position is logged
                // and skipped below.
                beleg.neuID = null;
            }
            if (beleg.neuID != null)
            {
                anzahl++;
                // The text rows have their own ID counter, which is independent of the article
                // rows.
                BestellungsTextPositionenID++;
                if (!BT)
                {
                    DatenbankqueryBestellungTextPositionen.Append(",");
                    DatenbankqueryBestellungTextPositionen.Append("(");
                }
                BT = false;
                DatenbankqueryBestellungTextPositionen.Append(BestellungsTextPositionenID); //ID
                DatenbankqueryBestellungTextPositionen.Append(",");
                DatenbankqueryBestellungTextPositionen.Append("'" + beleg.neuID + "'"); //BestellungsID
                DatenbankqueryBestellungTextPositionen.Append(",");
                positionstext = null;
                // The five designations are joined without separators, unlike the space-joined
                // short text of article rows. The result is trimmed, converted to RTF and written
                // even when it is empty, never as NULL.
                positionstext = list[idx, (int)auftragpos.ArtikelBezeichnung1] + "" + list[idx, (int)auftragpos.ArtikelBezeichnung2] + ""
                    + list[idx, (int)auftragpos.ArtikelBezeichnung3] + "" + list[idx, (int)auftragpos.ArtikelBezeichnung4] + ""
                    + list[idx, (int)auftragpos.ArtikelBezeichnung5];
                positionstext = Converter.ConvertTextToRtf(positionstext.Trim());
                DatenbankqueryBestellungTextPositionen.Append("'" + DbTools.Escape(positionstext) + "'");
                DatenbankqueryBestellungTextPositionen.Append(",");
                // The print flags are built from the sum switch and the suppression mark, as for
                // purchase rows.
                DatenbankqueryBestellungTextPositionen.Append(DruckAnsicht(list[idx, (int)einkaufartikelpos.TeilSummeSchalter], list[idx, (int)auftragpos.Druckunterdrückung]));
                DatenbankqueryBestellungTextPositionen.Append(",");
                // The format type is read from the same sum switch: a page break, an intermediate
                // sum or 0.
                DatenbankqueryBestellungTextPositionen.Append(FormatPositionstypen(list[idx, (int)einkaufartikelpos.TeilSummeSchalter]));
                // Index 2 matches the header built with FieldNamesBuild and index 2.
                DatenbankqueryBestellungTextPositionen = FieldContentsAppend(DatenbankqueryBestellungTextPositionen, 2, idx);
            }
            else
            {
                log = type + "--> did not find'" + list[idx, (int)einkaufartikelpos.QuelleID] + "'-->Aktion: Übersprungen";
                error.ErrologSchreiben(log);
            }//not found
        }
        /// <summary>
        /// Builds the set of print flags. "J" as the suppression mark adds DruckUnterdrücken, and a
        /// "*" anywhere in the sum switch adds Langtext. Both flags can be set together, and
        /// neither gives 0.
        /// </summary>
        private int DruckAnsicht(string dkz1, string dkz2)
        {
            int druckansicht = 0;
            int druck = 0;
            if (dkz2 == "J")
            {
                druck = druck | ((EnumWrapper)WindowsControlLibrary.Belege.ArtikelDruckAnsicht.DruckUnterdrücken).ID;
            }
            druckansicht = druckansicht | druck;
            druck = 0;
            if (dkz1.IndexOf("*") != -1)
            {
                druck = druck | ((EnumWrapper)WindowsControlLibrary.Belege.ArtikelDruckAnsicht.Langtext).ID;
            }
            druckansicht = druckansicht | druck;
            return druckansicht;
        }

        /// <summary>
        /// Each digit 1 to 8 in the switch sets bit digit minus one, and all other characters are
        /// ignored. Example: "1 3" gives 1|4 = 5, "33" gives 4 because a repeated digit sets the
        /// same bit again, and an empty string gives 0.
        /// </summary>
        private int Teilsummen(string dkz)
        {
            int Teilsumme = 0;
            for (int i = 0; i < dkz.Length; i++)
            {
                if (dkz[i] == '1' || dkz[i] == '2' || dkz[i] == '3' || dkz[i] == '4' || dkz[i] == '5' || dkz[i] == '6' || dkz[i] == '7' || dkz[i] == '8')
                {
                    Teilsumme = (Teilsumme | (1 << (int.Parse(dkz[i].ToString()) - 1)));
                }
            }
            return Teilsumme;
        }
        /// <summary>
        /// Markers are tested in a fixed order and the first hit wins. "FF" beats "SZ", which beats
        /// "SL", then "S1" to "S8". Example: "SZ S1" gives the intermediate sum. No marker gives 0.
        /// The position types know one sum (Zwischensumme): the running sum "SL" and the partial sums "S1" to "S8" of the
        /// old documents become it.
        /// </summary>
        private int FormatPositionstypen(string dkz)
        {
            // IndexOf is a plain substring test, so a marker counts wherever it appears in the
            // switch.
            if (dkz.IndexOf("FF") != -1) 
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Seitenumbruch.ID;
            }
            else if (dkz.IndexOf("SZ") != -1)   
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("SL") != -1) 
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S1") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S2") != -1) 
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S3") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S4") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S5") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S6") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S7") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else if (dkz.IndexOf("S8") != -1)
            {
                return WindowsControlLibrary.Belege.FormatPositionsTyp.Zwischensumme.ID;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Closes the status dialog opened in the constructor and the error log. Neither can be
        /// used after this call.
        /// </summary>
        public override void AllesSchließen()
        {
            stat.Close();
            error.SchreibenSchließen();
        }
	}
}
