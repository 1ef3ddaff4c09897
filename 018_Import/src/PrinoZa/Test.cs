/*
 * Imports customer records from a transfer file into kunden and the tables around it: anschrift,
 * bank, bankverbindung, bonitaet, personenkonto, kundenkategorienzuordnung and ansprechpartner.
 * ImportVorbereiten builds an INSERT header for each table in its own StringBuilder and records
 * each header's length. It also seeds an id counter per table from the table's current maximum and
 * loads the mobile prefixes before the transfer file is read. Datenbanktransaktion then walks the
 * parsed records in list. In overwrite mode a customer whose number already exists is updated at
 * once in its own transaction. Every other customer appends VALUES rows that draw on the shared
 * counters, so the rows reference each other, and after the loop all insert buffers run in one
 * transaction.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using FiBuModul;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;

namespace Import
{
    /// <summary>
    /// Holds per-import state that ImportVorbereiten sets up and Datenbanktransaktion uses: one
    /// StringBuilder per statement with the length of its header, id counters that continue from
    /// the database maximum, and flags that mark whether a buffer already holds a row.
    /// </summary>
    public class Kundenimport : BasisImport
    {
        /// <summary>
        /// Counts new customers inserted by Datenbanktransaktion; customers that are updated
        /// instead are not counted. It is set to 0 in the constructor and not reset afterwards.
        /// </summary>
        public int anzahl;

        /// <summary>
        /// Receives one mapping entry per imported customer: the source number from field 1, the
        /// kundenid used, and a third value. That value is the new Artikelnummer for an update and
        /// the number of contacts created for an insert.
        /// </summary>
        private IdZuordnung idzuordnung;

        /// <summary>
        /// Each flag stays true until the first row goes into its buffer. Once it is false, every
        /// further row is prefixed with ',(' so that all rows join one multi-row VALUES list.
        /// Datenbanktransaktion sets the flags true again before its loop; A is cleared in
        /// Anschriftanlegen, B and K in the loop.
        /// </summary>
        private bool //falls kein Datensatz geschrieben wurde, wird nur der Datenbankquery erstellt, aber nichts auf die Datenbank geschrieben.
            A, /*falls die Anschrift nicht eingefügt wurde*/
            B,/*falls die Bankverbindung noch nicht eingefügt wurde*/
            K;/*falls der Kunde noch nicht eingefügt wurde*/
        /// <summary>
        /// The insert buffers collect the rows of all new customers and run once after the loop.
        /// Each update buffer holds the statement for a single existing customer and is run and
        /// reset inside the loop.
        /// </summary>
        private StringBuilder
            DatenbankqueryKunden,
            DatenbankqueryAnschrift,
            DatenbankqueryBank,
            DatenbankqueryBankverbindung,
            DatenbankqueryBonitaet,
            DatenbankqueryPersonenkonto,
            DatenbankqueryKundenkategorien,
            DatenbankqueryAnsprech,
            DatenbankqueryUpdateKunden,
            DatenbankqueryUpdateAnschrift,
            DatenbankqueryUpdateBank,
            DatenbankqueryUpdateBankverbindung;
        /// <summary>
        /// The header lengths are taken after the header is complete. A buffer longer than its
        /// header therefore holds at least one row, and setting Length back to the header length
        /// drops the rows but keeps the header for the next batch.
        /// </summary>
        private int DK;//Größe, des Datenbankqueries zum Einfügen.
        private int DA;//Größe, des Datenbankqueries zum Einfügen.
        private int DB;//Größe, des Datenbankqueries zum Einfügen.
        private int DBV;//Größe, des Datenbankqueries zum Einfügen.
        private int DBT;//Größe, des Datenbankqueries zum Einfügen.
        private int DBPK;//Größe, des Datenbankqueries zum Einfügen.
        private int DKG;//Größe, des Datenbankqueries zum Einfügen.
        private int DKA;//Größe, des Datenbankqueries zum Einfügen.

        /// <summary>
        /// These play the role of DK to DKA for the four update buffers: l1 for kunden, l2 for
        /// anschrift, l3 for bank and l4 for bankverbindung.
        /// </summary>
        private int l1, l2, l3, l4;
        /// <summary>
        /// PK is cleared by Personkontoanlegen and KG by the category step in Datenbanktransaktion;
        /// both follow the same first-row rule as A, B and K.
        /// </summary>
        private bool PK;//falls die Personenkonto noch nicht eingefügt wurde
        private bool KG;//falls die Kundegruppenzuordnung noch nicht eingefügt wurde
        /// <summary>
        /// The Info from the latest Zuordnung lookup. Each lookup overwrites it, so its neuID or
        /// Text has to be read before the next call.
        /// </summary>
        private Info i;
        /// <summary>
        /// Anschriftanlegen uses this to turn field 172 into a landid.
        /// </summary>
        private  Landtabelle land;
        /// <summary>
        /// Holds the mobile prefixes read from the Handy table. Only the presence of a key matters,
        /// because every stored value is '1'. The phone routing in Datenbanktransaktion uses it to
        /// tell a mobile prefix from any other prefix.
        /// </summary>
        private System.Collections.SortedList vorwahl;
        /// <summary>
        /// Numbers the contacts of the current customer. It is 0 when a customer starts, becomes 1
        /// or 2 as contacts from fields 75 and 76 are added, and is reset to 0 after the id mapping
        /// is written.
        /// </summary>
        private int AnsprechNummer;
        /// <summary>
        /// Receives the first name, last name, title id and salutation id that Anrede_Splitter
        /// extracts from a contact field.
        /// </summary>
        private anrede_struct anrede;

        /// <summary>
        /// Id counters seeded in ImportVorbereiten from GetMaxID. Each counter is incremented
        /// before its value is written, so new ids follow on from the seeded value: if kunden is
        /// seeded with 120, the first new kunden row gets 121. The ids are reserved only in memory,
        /// so they stay unique only while nothing else inserts into these tables during the import.
        /// </summary>
        private int Anschriftid = 0, Bankverbindungid = 0, Bankid = 0, Kundenid = 0, bonitaetid = 0, Personenkontoid = 0, Kategorienid = 0, Ansprechid = 0;

        /// <summary>
        /// Sets up the customer-specific parts: the counter of inserted customers, the country
        /// lookup, the id mapping file for 'Kunden' and an error log headed '//Kunden'. It also
        /// shows a status dialog at once and sets its progress bar from the transfer file for
        /// record type 'KU'.
        /// </summary>
        public Kundenimport(User user, string Transferdatei, string Zuordnungsdatei, string Struktur, string mdnr, string[] tableNames, Landtabelle l)
            : base(user, Transferdatei, Zuordnungsdatei, Struktur, mdnr, tableNames)
        {
            anzahl = 0;
            land = l;
            anrede = new BasisImport.anrede_struct();
            idzuordnung = new IdZuordnung(MDNr, "Kunden", true);
            error = new ErrorLog("Kunden");
            error.ErrologSchreiben("//Kunden");

            stat = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Kundenstamm");
            stat.ProgressbarWerteSetzen(Transferdatei, "KU");
        }

        /// <summary>
        /// Prepares every buffer, header length and counter that Datenbanktransaktion depends on.
        /// The order matters: FieldNamesBuild completes the column lists before the header lengths
        /// are taken, because those lengths mark where the rows begin. The transfer file is read
        /// last.
        /// </summary>
        protected override void ImportVorbereiten()
        {
            dbConn = user.Datenbankverbindung;
            // The capacities are only starting sizes; a StringBuilder grows beyond them as rows
            // are added.
            DatenbankqueryKunden = new StringBuilder(10000);
            DatenbankqueryAnschrift = new StringBuilder(10000);
            DatenbankqueryBank = new StringBuilder(10000);
            DatenbankqueryBankverbindung = new StringBuilder(10000);
            DatenbankqueryBonitaet = new StringBuilder(1000);
            DatenbankqueryPersonenkonto = new StringBuilder(1000);
            DatenbankqueryKundenkategorien = new StringBuilder(100);
            DatenbankqueryAnsprech = new StringBuilder(1000);
            DatenbankqueryUpdateKunden = new StringBuilder(10000);
            DatenbankqueryUpdateAnschrift = new StringBuilder(10000);
            DatenbankqueryUpdateBank = new StringBuilder(10000);
            DatenbankqueryUpdateBankverbindung = new StringBuilder(10000);
    
            // These fixed columns must match the order in which Datenbanktransaktion appends each
            // customer's values, from kundenid, boniid, anschriftID and bankverbindungenid through
            // to waehrungid. The columns that FieldNamesBuild adds for structure 3 are filled by
            // FieldContentsAppend at the end of each row.
            DatenbankqueryKunden.Append("insert into kunden (kundenid,boniid,anschriftID,bankverbindungenid,eTyp,ZBedID,BetreuerID,eZahlungsart,eStatus,kontoid,nummer,aMobilVorw,aMobil,aTelefonVorw,aTelefon,aNotizen,preisliste,waehrungid");
            DatenbankqueryAnschrift.Append("insert into anschrift (anschriftid,landid");
            DatenbankqueryBank.Append("insert into bank (bankid");
            DatenbankqueryBankverbindung.Append("insert into bankverbindung (bankverbindungid,bankid,bankverbindungenid,bStandard");
            DatenbankqueryBonitaet.Append("insert into bonitaet (boniid");
            // Unlike the other headers, this one already ends with 'values (', so the first
            // category row needs no opening parenthesis, and every row closes its own.
            DatenbankqueryKundenkategorien.Append("insert into kundenkategorienzuordnung (kategorienid,kundenid) values (");
            // This header ends in 'values ' with no parenthesis. Each contact row opens and closes
            // its own parentheses, and only the comma between rows depends on ersteAnsprechZeile.
            DatenbankqueryAnsprech.Append("insert into ansprechpartner (Anspid,kundenid,anschriftid,aFirmBez1,Nummer,dateGeburtstag,aVName,aName,titelid,anredeid,aHandyVorw,aHandy,aVorw,aTelefon,aNotizen,aEMail,aFaxVorw,aFax) values ");
            // UpdateBuild completes the update headers for each customer. The kunden header starts
            // with 'Nummer=' because the new Artikelnummer is written first, followed by a comma.
            DatenbankqueryUpdateKunden.Append("update kunden set Nummer=");
            DatenbankqueryUpdateAnschrift.Append("update anschrift set ");
            DatenbankqueryUpdateBank.Append("update bank set ");
            DatenbankqueryUpdateBankverbindung.Append("update bankverbindung set ");
            
            // Seed each id counter with the table's current maximum; Datenbanktransaktion
            // increments a counter before each use.
            Kundenid = GetMaxID("kunden", "kundenid");
            Anschriftid = GetMaxID("anschrift", "anschriftid");
            
            Bankid = GetMaxID("bank", "bankid");
            Bankverbindungid = GetMaxID("bankverbindung", "bankverbindungid");
            bonitaetid = GetMaxID("bonitaet", "boniid");
            Personenkontoid = GetMaxID("personenkonto", "personenkontoid");
            Kategorienid = GetMaxID("kategorien", "kategorienid");
            Ansprechid = GetMaxID("ansprechpartner", "Anspid");
            // The structure numbers passed here are the same ones given later to
            // FieldContentsAppend and UpdateBuild: 0 anschrift, 1 bank, 2 bankverbindung, 3
            // kunden, 4 bonitaet and 5 personenkonto. Changing one pairing on only one side would
            // put values under the wrong columns.
            DatenbankqueryAnschrift = FieldNamesBuild(DatenbankqueryAnschrift, 0);
            DatenbankqueryBank = FieldNamesBuild(DatenbankqueryBank, 1);
            DatenbankqueryBankverbindung = FieldNamesBuild(DatenbankqueryBankverbindung, 2);
            DatenbankqueryKunden = FieldNamesBuild(DatenbankqueryKunden, 3);
            DatenbankqueryBonitaet = FieldNamesBuild(DatenbankqueryBonitaet, 4);
            DatenbankqueryPersonenkonto = FieldNamesBuild(DatenbankqueryPersonenkonto, 5);
            // These lengths are taken only after FieldNamesBuild has finished the column lists, so
            // each one covers the full header.
            DK = DatenbankqueryKunden.Length;
            DA = DatenbankqueryAnschrift.Length;
            DB = DatenbankqueryBank.Length;
            DBV = DatenbankqueryBankverbindung.Length;
            DBT = DatenbankqueryBonitaet.Length;
            DBPK = DatenbankqueryPersonenkonto.Length;
            DKG = DatenbankqueryKundenkategorien.Length;
            DKA = DatenbankqueryAnsprech.Length;
            l1 = DatenbankqueryUpdateKunden.Length;
            l2 = DatenbankqueryUpdateAnschrift.Length;
            l3 = DatenbankqueryUpdateBank.Length;
            l4 = DatenbankqueryUpdateBankverbindung.Length;
            NummerFuerZusatztexte();

            if (bvorein)
                GetVoreinstellung("kunden", 3, 1, "kundenid");
            // Every aVorwahl from Handy except the one with Handyid 0 goes into this list.
            // SortedList.Add throws on a duplicate key, so a prefix stored twice in Handy stops
            // the preparation with an exception.
            vorwahl = new SortedList();
            IDataReaderEx reader = dbConn.getResultReaderEx("select aVorwahl from Handy where Handyid!=0");
            while (reader.Read())
            {
                string handyvorwahl = reader.GetString("aVorwahl");
                vorwahl.Add(handyvorwahl, "1");
            }
            // Called after all buffers, counters and the prefix list exist.
            Transferdateilesen();
        }

        /// <summary>
        /// Walks the records in list for the current client. In overwrite mode a customer found by
        /// its number is updated in its own transaction right away. A new customer appends rows to
        /// the insert buffers, which run together in one transaction after the loop. An exception
        /// that reaches the outer catch rolls back that final transaction and is rethrown; updates
        /// committed earlier in the loop stay in place.
        /// </summary>
        protected override void Datenbanktransaktion()
        {
            try
            {
                string num1;
                // vorhandeneKundenid is assigned only in overwrite mode. Without overwrite mode it
                // stays null for every record, so every record is inserted.
                string vorhandeneKundenid = null;
                string vorhandeneAnschriftid = null;
                string vorhandeneBankid = null;
                string vorhandeneBankverbindungenid = null;
                // Reset the first-row flags so that the first row of each buffer in this run gets
                // no leading comma.
                this.A = true;
                this.B = true;
                this.K = true;
                bool ersteBonitaetZeile = true;
                this.PK = true;
                this.KG = true;
                bool ersteAnsprechZeile = true;
                for (int index = 0; index < this.anzdatensaetze; ++index)
                {
                    // Skips records with no number in field 1 and records whose field 18 does not
                    // equal the current client number MDNr.
                    if (this.list[index, 1] != null && this.MDNr == this.list[index, 18])
                    {
                        // With laufnummer, the number comes from the running counter ArNrZ instead
                        // of field 1. num1 keeps the counter's value from before the increment.
                        // Artikelnummer gets the value after it, moved past numbers that customers
                        // already use when overwriting is on. For example, with ArNrZ at 100 and
                        // customers 101 and 102 present, num1 is '100', ArNrZ ends at 103 and
                        // Artikelnummer is '103'.
                        if (this.laufnummer)
                        {
                            num1 = this.ArNrZ.ToString();
                            ++this.ArNrZ;
                            if (this.ueberschreiben)
                            {
                                string letzteGefundeneKundenid = null;
                                // Repeats until it finds a number that no customer of type
                                // GeschäftspartnerTyp.Kunde has; the counter only moves forward.
                                do
                                {
                                    string gefundeneKundenid = this.dbConn.gettext("select kundenid from kunden where nummer='" + this.ArNrZ + "' and etyp=" + GeschäftspartnerTyp.Kunde.ID);
                                    if (gefundeneKundenid != null)
                                        ++this.ArNrZ;
                                    letzteGefundeneKundenid = gefundeneKundenid;
                                }
                                while (letzteGefundeneKundenid != null);
                            }
                            this.Artikelnummer = this.ArNrZ.ToString();
                        }
                        else
                        {
                            num1 = this.list[index, 1];
                            this.Artikelnummer = num1;
                        }
                        // In overwrite mode the source number is mapped through the 'KU'
                        // assignment, and if Zuordnung throws, the raw field 1 is used instead. A
                        // customer whose nummer equals the result is updated rather than inserted.
                        if (this.ueberschreiben)
                        {
                            try
                            {
                                this.i = this.Zuordnung("KU", this.list[index, 1]);
                                num1 = this.i.Text;
                            }
                            catch
                            {
                                num1 = this.list[index, 1];
                            }

                            vorhandeneKundenid = GetID("kunden", "kundenid", "nummer", num1);
                        }

                        // A non-null vorhandeneKundenid means the customer already exists, so the record updates
                        // address, bank and customer instead of inserting new rows.
                        if (vorhandeneKundenid != null)
                        {
                            // Each part is updated only when the existing customer holds a
                            // reference to it. A customer without an anschriftid keeps having no
                            // address, because this path never inserts one.
                            vorhandeneAnschriftid = GetID("kunden", "anschriftid", "kundenid", vorhandeneKundenid);
                            if (vorhandeneAnschriftid != null)
                                this.DatenbankqueryUpdateAnschrift = this.UpdateBuild(this.DatenbankqueryUpdateAnschrift, 0, index, this.list, vorhandeneAnschriftid, "anschriftid");
                            vorhandeneBankverbindungenid = GetID("kunden", "bankverbindungenid", "kundenid", vorhandeneKundenid);
                            // Bank and Bankverbindung are updated as a pair through the customer's
                            // bankverbindungenid; the bankid is looked up from the bankverbindung
                            // row.
                            if (vorhandeneBankverbindungenid != null)
                            {
                                vorhandeneBankid = GetID("bankverbindung", "bankid", "bankverbindungenid", vorhandeneBankverbindungenid);
                                this.DatenbankqueryUpdateBank = this.UpdateBuild(this.DatenbankqueryUpdateBank, 1, index, this.list, vorhandeneBankid, "bankid");
                                this.DatenbankqueryUpdateBankverbindung = this.UpdateBuild(this.DatenbankqueryUpdateBankverbindung, 2, index, this.list, vorhandeneBankverbindungenid, "bankverbindungenid");
                            }
                            // For an update, the mapping records the existing kundenid together
                            // with the new Artikelnummer.
                            this.idzuordnung.Schreiben_(this.list[index, 1], vorhandeneKundenid, this.Artikelnummer);

                            // The kunden update always sets nummer to Artikelnummer first. Its
                            // buffer therefore always exceeds l1, so the transaction below runs
                            // for every updated customer.
                            this.DatenbankqueryUpdateKunden.Append("'" + DbTools.Escape(this.Artikelnummer) + "'");
                            this.DatenbankqueryUpdateKunden.Append(",");
                            this.DatenbankqueryUpdateKunden = this.UpdateBuild(this.DatenbankqueryUpdateKunden, 3, index, this.list, vorhandeneKundenid, "kundenid");

                            try
                            {
                                // Only buffers that grew past their header hold a statement; a
                                // buffer that holds just its header is skipped.
                                if (DatenbankqueryUpdateKunden.Length > l1 || DatenbankqueryUpdateAnschrift.Length > l2 || DatenbankqueryUpdateBank.Length > l3 || DatenbankqueryUpdateBankverbindung.Length > l4)
                                {
                                    this.dbConn.BeginTransaction();
                                    if (DatenbankqueryUpdateKunden.Length > l1)
                                        this.dbConn.nonquery(DatenbankqueryUpdateKunden.ToString());              
                                    if (DatenbankqueryUpdateAnschrift.Length>l2)
                                        this.dbConn.nonquery(DatenbankqueryUpdateAnschrift.ToString());               
                                    if (DatenbankqueryUpdateBank.Length>l3)
                                        this.dbConn.nonquery(DatenbankqueryUpdateBank.ToString());                                          
                                    if (DatenbankqueryUpdateBankverbindung.Length>l4)
                                        this.dbConn.nonquery(DatenbankqueryUpdateBankverbindung.ToString());
                                    this.dbConn.Commit();
                                    // The buffers are reset to their headers after the commit,
                                    // and after a rollback as well.
                                    DatenbankqueryUpdateKunden.Length = l1;
                                    DatenbankqueryUpdateBankverbindung.Length = l4;
                                    DatenbankqueryUpdateBank.Length = l3;
                                    DatenbankqueryUpdateAnschrift.Length = l2;
                                }
                            }
                            catch
                            {
                                // A failed update is rolled back and the loop goes on with the
                                // next record without rethrowing, so that customer's rows keep
                                // their previous contents.
                                this.dbConn.Rollback();
                                DatenbankqueryUpdateKunden.Length = l1;
                                DatenbankqueryUpdateBankverbindung.Length = l4;
                                DatenbankqueryUpdateBank.Length = l3;
                                DatenbankqueryUpdateAnschrift.Length = l2;
                            }
                        }
                        else
                        {
                            // New customer: take the next kundenid. Every row built below for this
                            // customer points to this value.
                            this.anzahl = this.anzahl + 1;
                            this.Kundenid = this.Kundenid + 1;


                            // This local hides the Anschriftid field. The field is the shared
                            // counter that Anschriftanlegen advances, while the local only holds
                            // the id it returned for the current row.
                            int Anschriftid = 0;
                            // Rows after the first are prefixed with ',('; the first row adds
                            // nothing before its values.
                            if (!this.K)
                            {
                                this.DatenbankqueryKunden.Append(",");
                                this.DatenbankqueryKunden.Append("(");
                            }
                            this.K = false;

                            DatenbankqueryKunden.Append(Kundenid);
                            DatenbankqueryKunden.Append(",");

                            // A bonitaet row is created only when field 80 is not '0'; its id goes
                            // into the boniid column, otherwise NULL does. An empty field 80 is
                            // not '0', so it also creates a row.
                            if (list[index, 80] != "0")
                            {
                                bonitaetid++;
                                if (!ersteBonitaetZeile)
                                {
                                    DatenbankqueryBonitaet.Append(",");
                                    DatenbankqueryBonitaet.Append("(");
                                }
                                ersteBonitaetZeile = false;
                                DatenbankqueryBonitaet.Append(bonitaetid);
                                DatenbankqueryBonitaet = FieldContentsAppend(DatenbankqueryBonitaet, 4, index);
                                DatenbankqueryKunden.Append(bonitaetid);
                            }
                            else
                                DatenbankqueryKunden.Append("NULL");
                            DatenbankqueryKunden.Append(",");
                            // Anschriftanlegen returns -1 when fields 6, 7 and 128 are all empty.
                            // In that case NULL is appended to the customer row.
                            Anschriftid = Anschriftanlegen(index);
                    
                            if (Anschriftid == -1)
                                DatenbankqueryKunden.Append("NULL");
                            else
                                DatenbankqueryKunden.Append(Anschriftid);
                            DatenbankqueryKunden.Append(",");


                            if (list[index, 15] != "" || list[index, 16] != "0" || list[index, 17] != "")//für die Bankverbindung, wenn eine der Bankzeilen gefüllt ist
                            {

                                // Bank and bankverbindung rows are always created together and
                                // share the flag B. The bankverbindung row gets its own id twice,
                                // as bankverbindungid and as bankverbindungenid, and the customer
                                // stores that same id. Each new customer thus gets its own
                                // one-entry group, marked as the standard one with bStandard 1.
                                Bankid++;
                                Bankverbindungid++;
                                if (!B)
                                {
                                    DatenbankqueryBank.Append(",");
                                    DatenbankqueryBank.Append("(");
                                    DatenbankqueryBankverbindung.Append(",");
                                    DatenbankqueryBankverbindung.Append("(");
                                }
                                DatenbankqueryBank.Append(Bankid);
                                DatenbankqueryBankverbindung.Append(Bankverbindungid);
                                DatenbankqueryBankverbindung.Append(",");
                                DatenbankqueryBankverbindung.Append(Bankid);
                                DatenbankqueryBankverbindung.Append(",");
                                DatenbankqueryBankverbindung.Append(Bankverbindungid);
                                DatenbankqueryBankverbindung.Append(",");
                                DatenbankqueryBankverbindung.Append(1); //bStandard ist ein Pflichtfeld
                                DatenbankqueryBank = FieldContentsAppend(DatenbankqueryBank, 1, index);
                                DatenbankqueryBankverbindung = FieldContentsAppend(DatenbankqueryBankverbindung, 2, index);
                                B = false;

                                DatenbankqueryKunden.Append(Bankverbindungid);
                                DatenbankqueryKunden.Append(",");
                            }
                            else
                            {
                                DatenbankqueryKunden.Append("NULL");
                                DatenbankqueryKunden.Append(",");
                            }
                            // The values from here follow the header order: eTyp, then ZBedID from
                            // the 'Z' mapping of field 23, then BetreuerID from the 'P' mapping of
                            // field 32.
                            DatenbankqueryKunden.Append("'" + GeschäftspartnerTyp.Kunde.ID + "'");
                            DatenbankqueryKunden.Append(",");
                            /////////////////Zahlungsbedingung
                            this.i = this.Zuordnung("Z", this.list[index, 23]);
                            
                            this.DatenbankqueryKunden.Append(this.i.neuID);
                            this.DatenbankqueryKunden.Append(",");
                            //////////////Betreuer
                            this.i = this.Zuordnung("P", this.list[index, 32]);
                            // An unmapped Betreuer leaves the string NULL in neuID; it is written
                            // as SQL NULL and logged with the customer number. The
                            // Zahlungsbedingung above is written the same way but is not logged.
                            if (this.i.neuID == "NULL")
                            {
                                string meldung = "Bearbeiternummer did not find ->'" + this.list[index, 32] + "'-> replaced through NULL    || " + this.list[index, 1];
                                this.error.ErrologSchreiben(meldung);
                            }
                            this.DatenbankqueryKunden.Append(this.i.neuID);
                            this.DatenbankqueryKunden.Append(",");


                            // eZahlungsart comes from the 'ZA' enumeration of field 29; num1
                            // serves only as a scratch string here.
                            num1 = this.Enum("ZA", this.list[index, 29]);
                            this.DatenbankqueryKunden.Append(num1);
                            this.DatenbankqueryKunden.Append(",");
                            // Fields 47, 41, 48, 45 and 46 count as blank when they equal ten
                            // spaces. If any of them differs, a personenkonto row is created,
                            // eStatus gets 0 and kontoid gets the new Personenkontoid. Otherwise
                            // eStatus is 2 and kontoid is NULL. Personkontoanlegen has to run
                            // before Personenkontoid is read, because it increments the counter.
                            if (this.list[index, 47] != "          " || this.list[index, 41] != "          " || this.list[index, 48] != "          " || this.list[index, 45] != "          " || this.list[index, 46] != "          ")
                            {
                                this.DatenbankqueryKunden.Append(0);
                                this.DatenbankqueryKunden.Append(",");
                                this.Personkontoanlegen(index);
                                this.DatenbankqueryKunden.Append(this.Personenkontoid);
                            }
                            else
                            {
                                this.DatenbankqueryKunden.Append(2);
                                this.DatenbankqueryKunden.Append(",");
                                this.DatenbankqueryKunden.Append("NULL");
                            }
                            this.DatenbankqueryKunden.Append(",");
                            // nummer gets Artikelnummer, which is either field 1 or the running
                            // number.
                            this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.Artikelnummer) + "'");
                            this.DatenbankqueryKunden.Append(",");
                            // From here num1 collects a phone number that found no column, so that
                            // it can go into aNotizen.
                            num1 = null;
                            //////////Telefonnummer
                            object handyvorwahlEintrag = this.vorwahl[this.list[index, 26]];

                            // Fields 26/11 and 27/10 are two prefix and number pairs. A pair whose
                            // prefix is in vorwahl goes to aMobilVorw/aMobil and the other pair
                            // goes to aTelefonVorw/aTelefon. If both prefixes are mobile, the 27
                            // pair goes to the notes; if neither is, the 26 pair does. For
                            // example, with 26 not in vorwahl and 27 in it, the mobile columns get
                            // 27/10, the telephone columns get 26/11, and nothing goes into the
                            // notes.
                            if (handyvorwahlEintrag != null)
                            {
                                this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                this.DatenbankqueryKunden.Append(",");
                                this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                this.DatenbankqueryKunden.Append(",");
                                handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                if (handyvorwahlEintrag != null)
                                {
                                    this.DatenbankqueryKunden.Append("''");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("''");
                                    num1 = this.list[index, 27] + "/" + this.list[index, 10] + "\r\n";
                                }
                                else
                                {
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                }
                            }
                            else
                            {
                                handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                if (handyvorwahlEintrag != null)
                                {
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                }
                                else
                                {
                                    this.DatenbankqueryKunden.Append("''");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("''");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                    this.DatenbankqueryKunden.Append(",");
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                    num1 = this.list[index, 26] + "/" + this.list[index, 11] + "\r\n";
                                }
                            }
                            // None of the phone branches ends with a comma; this one separates
                            // aTelefon from aNotizen.
                            this.DatenbankqueryKunden.Append(",");
                            // aNotizen: when the 'PO' assignment exists for this customer,
                            // GetZusatztext adds its text after the overflow number. Otherwise
                            // only the overflow number is written, or the NULL held in neuID.
                            this.i = this.Zuordnung("PO", "#001" + this.nu + this.list[index, 1]);
                            if (this.i.neuID != "NULL")
                            {
                                num1 = num1 + this.GetZusatztext(this.i.neuID, false, num1 + this.list[index, 33]);
                                if (num1 != "")
                                {
                                    this.DatenbankqueryKunden.Append("'" + DbTools.Escape(num1) + "'");
                                }
                                else
                                {
                                    this.DatenbankqueryKunden.Append("NULL");
                                }
                            }
                            else if (num1 != "")
                            {
                                this.DatenbankqueryKunden.Append("'" + DbTools.Escape(num1) + "'");
                            }
                            else
                            {
                                this.DatenbankqueryKunden.Append(this.i.neuID);
                            }
                            this.DatenbankqueryKunden.Append(",");
                            // preisliste is field 21 minus one and never below 0, so '3' gives 2
                            // and '0' gives 0. int.Parse throws on a value that is not a number,
                            // and the outer catch then aborts the whole batch.
                            if (int.Parse(list[index, 21]) > 0)
                                DatenbankqueryKunden.Append(int.Parse(list[index, 21]) - 1);
                            else
                                DatenbankqueryKunden.Append(0);
                            DatenbankqueryKunden.Append(",");
                            DatenbankqueryKunden.Append(8);   //waehrungid
                            // FieldContentsAppend adds the values for the columns that
                            // FieldNamesBuild added with structure 3, so it has to stay the last
                            // append of the kunden row.
                            DatenbankqueryKunden = FieldContentsAppend(DatenbankqueryKunden, 3, index);
                            
                            // A category assignment is made only when field 19 is neither '0' nor
                            // empty and the 'KG' mapping finds a category. An unmapped value adds
                            // nothing and is not logged.
                            if (this.list[index, 19] != "0" && this.list[index,19]!="")
                            {
                                this.i = this.Zuordnung("KG", this.list[index, 19]);
                                if (this.i.neuID != "NULL")
                                {
                                    if (!this.KG)
                                    {
                                        this.DatenbankqueryKundenkategorien.Append(",");
                                        this.DatenbankqueryKundenkategorien.Append("(");
                                    }
                                    this.KG = false;
                                    this.DatenbankqueryKundenkategorien.Append(this.i.neuID);
                                    this.DatenbankqueryKundenkategorien.Append(",");
                                    this.DatenbankqueryKundenkategorien.Append(this.Kundenid);
                                    this.DatenbankqueryKundenkategorien.Append(")");
                                }
                            }

                           ////////////////Ansprech
                            num1 = null;
                            // Field 75 gives the first contact and field 76, further below, a
                            // second one. Anrede_Splitter splits each field into name parts, title
                            // and salutation, and each contact gets the next Ansprechid and
                            // AnsprechNummer.
                            if (this.list[index, 75] != "")
                            {
                                this.Ansprechid++;
                                this.AnsprechNummer++;

                                if (!ersteAnsprechZeile)
                                    this.DatenbankqueryAnsprech.Append(",");
                                ersteAnsprechZeile = false;

                                this.DatenbankqueryAnsprech.Append("(");
                                this.DatenbankqueryAnsprech.Append(this.Ansprechid);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.Kundenid);
                                this.DatenbankqueryAnsprech.Append(",");
                                // Anschriftanlegen runs again for the contact. Each contact
                                // therefore gets its own new anschrift row built from the same
                                // address fields, not the customer's anschriftid.
                                Anschriftid = this.Anschriftanlegen(index);
                                if (Anschriftid == -1)
                                    this.DatenbankqueryAnsprech.Append("NULL");
                                else
                                    this.DatenbankqueryAnsprech.Append(Anschriftid);
                                
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 2])+ "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.AnsprechNummer);
                                this.DatenbankqueryAnsprech.Append(",");
                                // dateGeburtstag is always NULL.
                                this.DatenbankqueryAnsprech.Append("NULL");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.anrede = this.Anrede_Splitter(this.list[index, 75]);
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.anrede.vname) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.anrede.nname) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.anrede.titel_id);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.anrede.anrede_id);
                                this.DatenbankqueryAnsprech.Append(",");

                                // Routes the two phone pairs into aHandyVorw/aHandy and
                                // aVorw/aTelefon for the first contact. When field 76 is also set,
                                // the pairs are divided between the two contacts instead: the
                                // first contact takes only the 27/10 pair and never sets num1, so
                                // num1 is still null when the second contact is built.
                                handyvorwahlEintrag = this.vorwahl[this.list[index, 26]];
                                if (handyvorwahlEintrag != null && this.list[index, 76] == "")//wenn die Festestznetztvorwahl 
                                {//dabei handekt es sich um eine Handynummer, kein Festnetz
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                    if (handyvorwahlEintrag != null)///Wenn sich die zweite im,,Festnetzvorwahlzeil,, befindet, kann es sich auch nichts um die Festnetzvorwahl handeln, da so was ungütliges wie  Handy-Festnetz nicht vorkommen kann
                                    {
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        num1 = this.list[index, 27] + "/" + this.list[index, 10] + "\r\n";
                                    }
                                    else//wenn es wirklich eine Festnetzvorwahl ist.
                                    {//jetzt muss m.e. überprüft werden, ob  die Erste ersteVorwahlFesteznetzantribut nicht in der Ersteteilefonnummerzeile sich iefindet , aber auch wirklich eine Festnetzvorwahl ist, ansonsten gibt es schwachsinnige Einträge aus dem Handy in der Ersten "Teifonnummerzeile". Ob das auch schon bei Festnetzanslultung test2Telefonnummern zu schwachsinnigen Daten führen kann, muss noch überprüft werden
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                    }
                                }
                                else///
                                {
                                    handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                    if (handyvorwahlEintrag != null)///Wenn sie an zweite Stelle steht, also keien ,,nornmale,,Handvorwahl is, dann gibt es zwei Möglichkeiten,: 1.es ist die Festnetzvorwahl, oder Es ist eine erweiterte Vorwahl
                                    {

                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        if (this.list[index, 76] == "")///so sind beide Nummern keien Festnetzvorwhalnummern, also sie können nur einfach zugeordnet werden
                                        {
                                            this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                            this.DatenbankqueryAnsprech.Append(",");
                                            this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                            this.DatenbankqueryAnsprech.Append(",");
                                        }
                                        else///diese Möglichkeit ist sehr gutseitig, da hier beide Vorwahlen zeiln eigene Vorwahlen enthalten
                                        {
                                            this.DatenbankqueryAnsprech.Append("''");
                                            this.DatenbankqueryAnsprech.Append(",");
                                            this.DatenbankqueryAnsprech.Append("''");
                                            this.DatenbankqueryAnsprech.Append(",");
                                        }
                                    }
                                    else///Wir landen an der Stelle, wo es keine Vorwahlen mehr gibt.
                                    {
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        if (this.list[index, 76] == "")
                                        {
                                            num1 = this.list[index, 26] + "/" + this.list[index, 11] + "\r\n";
                                        }
                                    }
                                }

                                // num1 carries any phone number that did not fit a column into the
                                // contact's notes. It is cleared before the contacts are
                                // built.
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(num1) + "'");
                                this.DatenbankqueryAnsprech.Append(",");

                                // aEMail comes from field 158, then aFaxVorw from field 22 and
                                // aFax from field 12.
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 158]) + "'"); 
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 22]) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 12]) + "'");
                                this.DatenbankqueryAnsprech.Append(")");
                            }
                            // Only the local id is cleared; the second contact gets its own
                            // address from Anschriftanlegen.
                            Anschriftid = 0;

                            //Hier wird eine weiterer Zeile angelegt
                            if (this.list[index, 76] != "")
                            {
                                // The second contact, from field 76, is built like the first. It
                                // gets its own Ansprechid, the next AnsprechNummer (2 when field
                                // 75 was set as well) and a further copy of the address.
                                this.Ansprechid++;
                                this.AnsprechNummer++;

                                if (!ersteAnsprechZeile)
                                    this.DatenbankqueryAnsprech.Append(",");
                                ersteAnsprechZeile = false;
                                
                                this.DatenbankqueryAnsprech.Append("(");
                                this.DatenbankqueryAnsprech.Append(this.Ansprechid);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.Kundenid);
                                this.DatenbankqueryAnsprech.Append(",");
                                Anschriftid = this.Anschriftanlegen(index);
                                if (Anschriftid == -1)
                                    this.DatenbankqueryAnsprech.Append("NULL");
                                else
                                    this.DatenbankqueryAnsprech.Append(Anschriftid);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 2]) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.AnsprechNummer);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("NULL");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.anrede = this.Anrede_Splitter(this.list[index, 76]);
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.anrede.vname) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.anrede.nname) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.anrede.titel_id);
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append(this.anrede.anrede_id);
                                this.DatenbankqueryAnsprech.Append(",");

                                // The phone routing here mirrors the first contact with the roles
                                // of fields 75 and 76 swapped. With both contacts present, this
                                // one takes the 26/11 pair, as a mobile number if its prefix is in
                                // vorwahl and otherwise as a telephone number. For example, with
                                // 75 and 76 set, 26 not in vorwahl and 27 in it, the first contact
                                // gets mobile 27/10 and the second gets telephone 26/11.
                                handyvorwahlEintrag = this.vorwahl[this.list[index, 26]];
                                if (handyvorwahlEintrag != null)
                                {//dabei handekt es sich um eine Handynummer
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    if (this.list[index, 75] == "")
                                    {////es gibt keien Festnetz, also kann es sich um die Festnetzvorwahlzeile handeln
                                        handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                        if (handyvorwahlEintrag != null)///Wenn sich die zweite im,,Festnetzvorwahlzeil,, befindet, kann es sich auch nichts um die Festnetzvorwahl handeln, da so was ungütliges wie  Handy-Festnetz nicht vorkommen kann
                                        {
                                            this.DatenbankqueryAnsprech.Append("''");
                                            this.DatenbankqueryAnsprech.Append(",");
                                            this.DatenbankqueryAnsprech.Append("''");
                                            this.DatenbankqueryAnsprech.Append(",");
                                            num1 = this.list[index, 27] + "/" + this.list[index, 10] + "\r\n";
                                        }
                                        else//wenn es wirklich eine Festnetzvorwahl ist.
                                        {//jetzt muss m.e. überprüft werden, ob  die Erste ersteVorwahlFesteznetzantribut nicht in der Ersteteilefonnummerzeile sich iefindet , aber auch wirklich eine Festnetzvorwahl ist, ansonsten gibt es schwachsinnige Einträge aus dem Handy in der Ersten "Teifonnummerzeile". Ob das auch schon bei Festnetzanslultung test2Telefonnummern zu schwachsinnigen Daten führen kann, muss noch überprüft werden
                                            this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                            this.DatenbankqueryAnsprech.Append(",");
                                            this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                            this.DatenbankqueryAnsprech.Append(",");
                                        }
                                    }
                                    else////es gibt beide NUmmer, eine Festnetz, eune Handynummer
                                    {
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                    }
                                }
                                else if (this.list[index, 75] == "")
                                {
                                    handyvorwahlEintrag = this.vorwahl[this.list[index, 27]];
                                    if (handyvorwahlEintrag != null)///Wenn sie an zweite Stelle steht, also keien ,,nornmale,,Handvorwahl is, dann gibt es zwei Möglichkeiten,: 1.es ist die Festnetzvorwahl, oder Es ist eine erweiterte Vorwahl
                                    {
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                    }
                                    else///Wir landen an der Stelle, wo es keine Vorwahlen mehr gibt.
                                    {
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("''");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 27]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 10]) + "'");
                                        this.DatenbankqueryAnsprech.Append(",");
                                        num1 = this.list[index, 26] + "/" + this.list[index, 11] + "\r\n";
                                    }
                                }
                                else
                                {
                                    this.DatenbankqueryAnsprech.Append("''");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    this.DatenbankqueryAnsprech.Append("''");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 26]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                    this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 11]) + "'");
                                    this.DatenbankqueryAnsprech.Append(",");
                                }

                                // num1 can come only from this contact's routing above, because
                                // the first contact leaves it unset whenever field 76 is filled.
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(num1) + "'");
                                this.DatenbankqueryAnsprech.Append(",");

                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 158]) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 22]) + "'");
                                this.DatenbankqueryAnsprech.Append(",");
                                this.DatenbankqueryAnsprech.Append("'" + DbTools.Escape(this.list[index, 12]) + "'");
                                this.DatenbankqueryAnsprech.Append(")");
                            }

 
                            /////create
                            this.idzuordnung.Schreiben_(this.list[index, 1], this.Kundenid.ToString(), this.AnsprechNummer.ToString());
                            // AnsprechNummer was passed to the mapping above as the number of
                            // contacts; it restarts at 0 for the next customer.
                            this.AnsprechNummer = 0;
                        }
                    }
                }
                this.stat.Schritt(this.anzdatensaetze, 0);
                // Only four buffers are checked here. Every new customer appends a kunden row, so
                // new rows in any of the other buffers also mean that kunden has grown.
                if (DatenbankqueryAnschrift.Length > DA || DatenbankqueryBank.Length > DB || DatenbankqueryBankverbindung.Length > DBV || DatenbankqueryKunden.Length > DK)
                {
                    // All insert batches run in one transaction. The rows that kunden references
                    // by id (anschrift, bank, bankverbindung, bonitaet, personenkonto) go in
                    // before kunden, and kundenkategorienzuordnung and ansprechpartner, which
                    // carry kundenid, go in after it.
                    dbConn.BeginTransaction();
                    if (DatenbankqueryAnschrift.Length > DA)
                        dbConn.nonquery(DatenbankqueryAnschrift.ToString());
                    if (DatenbankqueryBank.Length > DB)
                        dbConn.nonquery(DatenbankqueryBank.ToString());
                    if (DatenbankqueryBankverbindung.Length > DBV)
                        dbConn.nonquery(DatenbankqueryBankverbindung.ToString());
                    if (DatenbankqueryBonitaet.Length > DBT)
                        dbConn.nonquery(DatenbankqueryBonitaet.ToString());
                    if (DatenbankqueryPersonenkonto.Length > DBPK)
                        dbConn.nonquery(DatenbankqueryPersonenkonto.ToString());
                    if (DatenbankqueryKunden.Length > DK)
                        dbConn.nonquery(DatenbankqueryKunden.ToString());
                    if (DatenbankqueryKundenkategorien.Length > DKG)
                        dbConn.nonquery(DatenbankqueryKundenkategorien.ToString());
                    if (DatenbankqueryAnsprech.Length > DKA)
                        dbConn.nonquery(DatenbankqueryAnsprech.ToString());
                    dbConn.Commit();
                    // The headers are kept, so the buffers can take another batch.
                    DatenbankqueryKunden.Length = DK;
                    DatenbankqueryAnschrift.Length = DA;
                    DatenbankqueryBankverbindung.Length = DBV;
                    DatenbankqueryBank.Length = DB;
                    DatenbankqueryBonitaet.Length = DBT;
                    DatenbankqueryPersonenkonto.Length = DBPK;
                    DatenbankqueryKundenkategorien.Length = DKG;
                    DatenbankqueryAnsprech.Length = DKA;
                }
                // Runs KategorienUpdate for customer categories after the commit; AllesSchließen
                // runs it once more.
                ImportNachbearbeitung.KategorienUpdate(KategorienTyp.KundenKategorien);
            }
            catch (Exception ex)
            {
                // Rolls back the insert batch, but the updates committed during the loop are not
                // undone; the exception is then passed on to the caller.
                this.dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Closes the id mapping and the error log, closes the status dialog and runs the customer
        /// category update again.
        /// </summary>
        public override void AllesSchließen()
        {
            idzuordnung.SchreibenSchließen();
            error.SchreibenSchließen();
            stat.Close();
            ImportNachbearbeitung.KategorienUpdate(KategorienTyp.KundenKategorien);
        }

        /// <summary>
        /// Appends one personenkonto row for record idx with the next Personenkontoid, using the
        /// same first-row rule through PK. The caller reads Personenkontoid right after this call
        /// to fill the kontoid column of kunden.
        /// </summary>
        private void Personkontoanlegen(int idx)
        {
            Personenkontoid++;

            if (!this.PK)
            {
                this.DatenbankqueryPersonenkonto.Append(",");
                this.DatenbankqueryPersonenkonto.Append("(");
            }
            this.PK = false;
            this.DatenbankqueryPersonenkonto.Append(Personenkontoid);
            this.DatenbankqueryPersonenkonto.Append(",");
            // If field 99 contains a minus, its first character is removed and the shortened value
            // is written back into list, so '-12345' becomes '12345'. The value is parsed as a
            // long with the invariant culture, and NumberStyles.Integer also accepts leading and
            // trailing whitespace. A value that is not a number throws and aborts the batch.
            if (this.list[idx, 99].IndexOf('-') != -1)
                this.list[idx, 99] = this.list[idx, 99].Remove(0, 1);
            this.DatenbankqueryPersonenkonto.Append(long.Parse(this.list[idx, 99], NumberStyles.Integer, CultureInfo.InvariantCulture));
            this.DatenbankqueryPersonenkonto = this.FieldContentsAppend(this.DatenbankqueryPersonenkonto, 5, idx);
        }

        /// <summary>
        /// Appends an anschrift row using the shared Anschriftid counter and the flag A. It is
        /// called once for the customer and once for each contact.
        /// </summary>
        private int Anschriftanlegen(int idx)///gibt die Id der neuen Anschrift zurück, -1 falls keine Anschrift angegeben ist
        {
            string LandID = null;
            // An address is created only when at least one of fields 6, 7 or 128 is not empty;
            // otherwise nothing is appended and the counter does not move.
            if (list[idx, 6] != "" || list[idx, 7] != "" || list[idx, 128]!="")
            {
                ////Eintragen der Anschrift
                Anschriftid++;
                if (!A)
                {
                    DatenbankqueryAnschrift.Append(",");
                    DatenbankqueryAnschrift.Append("(");
                }
                DatenbankqueryAnschrift.Append(Anschriftid);
                DatenbankqueryAnschrift.Append(",");
                //////////////Landid
                LandID = land.GetLandname(list[idx, 172]);
                // GetLandname returns '-1' when it cannot match field 172, and landid 4 is written
                // instead.
                if (LandID != "-1")
                    DatenbankqueryAnschrift.Append(LandID);
                else
                    DatenbankqueryAnschrift.Append(4);

                // FieldContentsAppend adds the structure 0 values after anschriftid and landid,
                // matching the columns that FieldNamesBuild added to the header.
                DatenbankqueryAnschrift = FieldContentsAppend(DatenbankqueryAnschrift, 0, idx);
                A = false;
                return Anschriftid;
            }
            return -1;
        }
    }
}
