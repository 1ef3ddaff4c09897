/*
 * Imports article master data from a transfer file into the article tables. Each record of the
 * selected client takes one of three paths: it updates an existing variant, it creates a new base
 * article with its variant, stock rows, category link and texts, or, when field 23 is "3", it
 * creates a text module. ImportVorbereiten must run before Datenbanktransaktion, because it
 * creates every SQL builder, reads the current maximum ids, writes the fixed head of each
 * multi-row insert and stores the head lengths as baselines. Datenbanktransaktion appends value
 * rows for each record, runs all non-empty inserts in one transaction, then cuts each builder back
 * to its baseline so the next call can reuse it. AllesSchließen closes the id mapping, the status
 * dialog and the error log that the constructor opened.
 */
using WindowsControlLibrary.Misc;
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Text;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.LaufendeNummern;
using LagerModul;
using WaWi.Artikel.Lagerverwaltung;
using ArtikelModul;

namespace Import
{
	/// <summary>
	/// Builds its SQL as text from the records in the inherited list, using the inherited mapping
	/// helpers (Zuordnung, GetID, FieldNamesBuild, FieldContentsAppend, UpdateBuild) and the
	/// inherited connection dbConn.
	/// </summary>
	public class Artikelimport : BasisImport
	{
        /// <summary>
        /// Mapping opened for writing in the constructor. Every updated or newly created article
        /// adds an entry keyed by field 1 of its record, and AllesSchließen closes it.
        /// </summary>
        private IdZuordnung idzuordnung;
        /// <summary>
        /// Insert builders, one per target table. Each holds the fixed head from ImportVorbereiten,
        /// followed by the value rows gathered during the current call of Datenbanktransaktion.
        /// </summary>
        private StringBuilder DatenbankqueryBasisartikel;
        private StringBuilder DatenbankqueryVarianten;
        private StringBuilder DatenbankqueryLagerVariante;
        private StringBuilder DatenbankqueryArtikelKategorienZu;
        private StringBuilder DatenbankqueryLagerEinzelObjekt;
        private StringBuilder DatenbankqueryLangTexte;
        private StringBuilder DatenbankqueryTextBaustein;
        /// <summary>
        /// Update builders for the overwrite path. Each is filled for a single record, run at once
        /// and cut back to its head, so it never holds more than one record.
        /// </summary>
        private StringBuilder DatenbankUpdatequeryVariante;
        private StringBuilder DatenbankUpdatequeryBasisartikel;
        private StringBuilder DatenbankUpdatequeryLagerVariante;
        
        public DateTime now;
        /// <summary>
        /// Counts processed records of the selected client: updated articles, new articles and text
        /// modules alike.
        /// </summary>
        public int anzahl;
        /// <summary>
        /// Highest ids taken so far. Each is incremented before use, so the first new row gets the
        /// maximum read in ImportVorbereiten plus one, and the values carry over from one call of
        /// Datenbanktransaktion to the next.
        /// </summary>
        private int Basisartikelid;
        private int Variantenid;
        private int Lagervariantenid;
        private int artikelkategorienzuid;
        private int LagerEinzelObjektid;
        private int Langtexteid;
        private int Textbausteinid;
        private int TextBausteinNummer;
        /// <summary>
        /// Length of each insert builder right after its head was built. A builder longer than its
        /// value holds at least one row, and after a commit it is cut back to exactly this length.
        /// </summary>
        private int DBA;
        private int DV;
        private int DLV;
        private int DAKZ;
        private int DLEO;
        private int DLAT;
        private int DTB;
        /// <summary>
        /// The same baseline lengths for the three update builders, in the order variant, base
        /// article, stock variant.
        /// </summary>
        private int l1;
        private int l2;
        private int l3;
        /// <summary>
        /// Set by the constructor, and true only if the existing article mapping could be read. It
        /// lets the overwrite path translate field 1 into the article number stored by an earlier
        /// import.
        /// </summary>
        private bool bhilf;
        /// <summary>
        /// LAT, LV, B and V stay true until the first row of the current call is written to the
        /// matching builder; every later row is prefixed with a comma and an opening parenthesis.
        /// They are reset at the start of each call because the builders were cut back to their
        /// heads.
        /// </summary>
        private bool LAT;
        /// <summary>
        /// Stock setup whose Standardlager id is the storage place of every new stock variant and
        /// single stock object.
        /// </summary>
        private LagerEinrichtung lager;
        private bool LV;
        private bool B;
        private bool V;
        
        /// <summary>
        /// Mapping read once in the constructor, and only when overwriting; the code reads its id
        /// table but never writes to it.
        /// </summary>
        private IdZuordnung artikelid;
        public LaufnummerAlpha laufendenumer;
        /// <summary>
        /// Number of calls of Datenbanktransaktion so far, passed to the status dialog as its
        /// progress step.
        /// </summary>
        private int durch;
        /// <summary>
        /// When true, a negative stock in field 44 is stored as 0 and no single stock object is
        /// created for it.
        /// </summary>
        private bool negLagerbestandAufNullSetzen;
        /// <summary>
        /// Stock variants and single stock objects are built only while this is false.
        /// </summary>
        private bool lagerführung;

		/// <summary>
		/// Konstruktor.
		/// </summary>
        public Artikelimport(
            User user, string Transferdatei, string Zuordnungsdatei,
            string Struktur, string mdnr, string[] tableNames, bool negLagerbestandAufNullSetzen,
            bool lagerführung)
			: base(user, Transferdatei, Zuordnungsdatei, Struktur, mdnr, tableNames)
		{
            // The id counters set below are only starting values. ImportVorbereiten replaces them
            // with the current maxima from the database.
            this.negLagerbestandAufNullSetzen = negLagerbestandAufNullSetzen;
            this.lagerführung = lagerführung;

            Basisartikelid = 0;
            Variantenid = 0;
            Lagervariantenid = 0;
            LagerEinzelObjektid = 0;
            Langtexteid = 0;
            l1 = 0;
            l2 = 0;
            l3 = 0;
            DBA = 0;
            DV = 0;
            DLV = 0;
            DLEO = 0;
            DLAT = 0;
            anzahl = 0;
            durch = 0;

            // Collects messages about long texts and text module texts that were not found or are
            // empty.
            error = new ErrorLog("ZusatztexteFürArtikel");

            // A failed read only leaves bhilf false. The overwrite path then looks articles up by
            // field 1 directly, and the import does not stop.
            if(ueberschreiben)
            {
                try
                {
                    artikelid = new IdZuordnung(MDNr, "Artikel",false);
                    artikelid.Lesen_();
                    // Closed right after reading, because later code only uses the id table held
                    // by artikelid.
                    artikelid.LesenSchließen();
                    bhilf = true;
                }
                catch
                {
                    bhilf = false;
                }
            }
            idzuordnung = new IdZuordnung(MDNr, "Artikel",true);
            
			// The status dialog is shown before any record is read, and AllesSchließen closes it.
			// Its progress range is taken from the transfer file.
			stat  = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Artikelstamm");
            stat.ProgressbarWerteSetzen(Transferdatei,"A");

        }

        /// <summary>
        /// Creates every builder, writes the column lists, records the baseline lengths and finally
        /// reads the transfer file. It opens no transaction itself.
        /// </summary>
        protected override void ImportVorbereiten()
        {
            dbConn = user.Datenbankverbindung;
            // Each counter starts at the current maximum of its table's key column, and
            // Datenbanktransaktion increments it before each new row.
            Basisartikelid = GetMaxID("basisartikel", "basisartikelid");
            Variantenid = GetMaxID("varianten", "variantenid");
            Lagervariantenid = GetMaxID("lagervariante", "lagervarianteid");
            artikelkategorienzuid = GetMaxID("artikelkategorienzuordnung", "Kategorienid");
            LagerEinzelObjektid = GetMaxID("lagereinzelobjekte", "lagerobjektid");
            Langtexteid = GetMaxID("sprachtext", "texteid");
            Textbausteinid = GetMaxID("textmodul", "glTextModulId");
            TextBausteinNummer = GetMaxID("textmodul", "atextnr");


            // The capacities are only initial sizes; the builders grow as rows are added.
            DatenbankqueryBasisartikel = new StringBuilder(10000);
            DatenbankqueryVarianten = new StringBuilder(10000);
            DatenbankqueryLagerVariante = new StringBuilder(10000);
            DatenbankqueryArtikelKategorienZu = new StringBuilder(1000);
            DatenbankqueryLagerEinzelObjekt = new StringBuilder(1000);
            DatenbankqueryLangTexte = new StringBuilder(1000);
            DatenbankqueryTextBaustein = new StringBuilder(1000);
            DatenbankUpdatequeryVariante = new StringBuilder(10000);
            DatenbankUpdatequeryBasisartikel = new StringBuilder(10000);
            DatenbankUpdatequeryLagerVariante = new StringBuilder(10000);

            // The column order here must match the value order in Datenbanktransaktion. The twenty
            // values appended there, from basisartikelid to the constant 32, fill these twenty
            // columns one by one. FieldNamesBuild with mapping 0 then completes the head, and
            // FieldContentsAppend with the same index completes each row.
            DatenbankqueryBasisartikel.Append(
                "insert into basisartikel " +
                //0
                "(basisartikelid,eBruttoNetto,defaultLieferantID,StSchlVKID,StSchlEKID," +
                //1
                "kostenkontoid,erloeskontoid,kostenstelleid,kostentraegerid,bBestandfuehrung," +
                //2
                "bLoeschsperre,eChargenNrVerw,langbeschrid,eEKPSchema,kurzbeschrid," +
                //3
                "eSerienNrVerw,bSkonto,bPositionsrabatt,bProvision,PPSEinheitID"
                );
            DatenbankqueryVarianten.Append(
                "insert into varianten " +
                "(variantenid,basisartikelid,aartikelnummer,fpEP"
                );
            DatenbankqueryLagerVariante.Append(
                "insert into lagervariante" +
                "(LagervarianteID,VariantenID,LagerplatzID,fpBestand"
                );

            // This head already ends with "values (", so the first category row starts without its
            // own parenthesis; the other insert heads must end the same way after FieldNamesBuild.
            DatenbankqueryArtikelKategorienZu.Append(
                "insert into artikelkategorienzuordnung " +
                "(kategorienid,basisartikelid) values ("
                );

            DatenbankqueryLagerEinzelObjekt.Append(
                "insert into lagereinzelobjekte " +
                "(lagerobjektid,lagerplatzid,variantenid"
                );

            DatenbankqueryLangTexte.Append(
                "insert into sprachtext " +
                "(texteid,sprachid,aText) values ("
                );

            DatenbankqueryTextBaustein.Append(
                "insert into textmodul " +
                "(gltextmodulid,atextnr,texteid"
                );

            // The update heads end where the first assignment begins. In the variant update the
            // article number and a comma always follow, so that builder always grows past l1 and
            // its statement always runs.
            DatenbankUpdatequeryVariante.Append(
                "update varianten set aArtikelnummer=");

            DatenbankUpdatequeryBasisartikel.Append(
                "update basisartikel set ");
            DatenbankUpdatequeryLagerVariante.Append(
                "update lagervariante set ");

            DatenbankqueryBasisartikel = FieldNamesBuild(DatenbankqueryBasisartikel, 0);
            DatenbankqueryVarianten = FieldNamesBuild(DatenbankqueryVarianten, 1);
            DatenbankqueryLagerVariante = FieldNamesBuild(DatenbankqueryLagerVariante, 2);
            DatenbankqueryLagerEinzelObjekt = FieldNamesBuild(DatenbankqueryLagerEinzelObjekt, 3);
            DatenbankqueryTextBaustein = FieldNamesBuild(DatenbankqueryTextBaustein, 4);


            // Taken after FieldNamesBuild, so each baseline covers the complete head, and later
            // length checks count only rows.
            DBA = DatenbankqueryBasisartikel.Length;
            DV = DatenbankqueryVarianten.Length;
            DLV = DatenbankqueryLagerVariante.Length;
            DAKZ = DatenbankqueryArtikelKategorienZu.Length;
            DLEO = DatenbankqueryLagerEinzelObjekt.Length;
            DLAT = DatenbankqueryLangTexte.Length;
            DTB = DatenbankqueryTextBaustein.Length;
            l1 = DatenbankUpdatequeryVariante.Length;
            l2 = DatenbankUpdatequeryBasisartikel.Length;
            l3 = DatenbankUpdatequeryLagerVariante.Length;

            NummerFuerZusatztexte();
            lager = LagerEinrichtung.GetEinrichtung();
            if (bvorein)
            {
                GetVoreinstellung("basisartikel", 0, 1, "basisartikelid");
                GetVoreinstellung("varianten", 1, 1, "variantenid");
            }
            // The transfer file is read last, once all builders and counters are ready.
            Transferdateilesen();
        }

        /// <summary>
        /// Works through all records in list that belong to the current client and turns each one
        /// into SQL. Updates of existing articles run record by record, each in its own
        /// transaction. All insert rows gathered in the call run together in one transaction at the
        /// end. Any exception rolls back and is rethrown.
        /// </summary>
        protected override void Datenbanktransaktion()
        {
            try
            {
                string a;
                Info zuordnungInfo;
                string variantenid = null;
                string basisartikelid = null;
                string lagervarianteid = null;
                // durch counts the calls and is passed to stat.Schritt after the loop.
                durch += 1;
                
                // The builders are at their baselines here, so the first row of each builder must
                // start without a separator.
                B = true;
                V = true;
                LV = true;
                LAT = true;
                bool ersteKategorieZeile = true; // ArtikelKategorienzu
                bool ersteLagerobjektZeile = true;// LagerEinzelObjekt
                bool ersteTextbausteinZeile = true;// Textbausteine
                // Written as the third value of each new article's mapping entry. It holds the
                // same 0 or 1 as bBestandfuehrung.
                string kurzbeztxt = "0";
                for (int datensatz = 0; datensatz < anzdatensaetze; datensatz++)
                {
                    // Records of other clients are skipped and not counted.
                    if (MDNr == list[datensatz, 7])
                    {
                        if (laufnummer == true)
                        {
                            // ArNrZ is advanced once, and when overwriting it is advanced further
                            // while a variant already uses that number. Artikelnummer takes the
                            // value reached at the end, while a keeps the value from before.
                            // Example: with ArNrZ = 100 and 101 already used, a is "100" and
                            // Artikelnummer is "102". Without overwriting, Artikelnummer is "101".
                            a = ArNrZ.ToString();
                            ArNrZ++;
                            if (ueberschreiben)
                            {
                                string belegteVariantenid = null;
                                do
                                {
                                    // Each probe runs one query, and a null result means the
                                    // number is free.
                                    belegteVariantenid = dbConn.gettext("select variantenid from varianten where aartikelnummer='" + ArNrZ + "'");
                                    if (belegteVariantenid != null)
                                    {
                                        ArNrZ++;
                                    }
                                } while (belegteVariantenid != null);
                            }
                            Artikelnummer = ArNrZ.ToString();
                        }
                        else
                        {
                            a = list[datensatz, 1];
                            Artikelnummer = a;
                        }
                        // When overwriting, the existing variant is found by article number. That
                        // is the number stored in the read mapping for field 1 when the mapping
                        // was read and has an entry, and field 1 itself otherwise.
                        if (ueberschreiben)
                        {
                            if (bhilf)
                            {
                                a = artikelid.id[list[datensatz, 1]] != null ? ((Info)artikelid.id[list[datensatz, 1]]).Text : list[datensatz, 1];
                            }
                            else
                            {
                                a = list[datensatz, 1];
                            }
                            variantenid = GetID("varianten", "variantenid", "aartikelnummer", a);
                        }
                        // variantenid is set only in the overwrite path, so without overwriting
                        // every record goes to the insert branches below.
                        if (variantenid != null)
                        {
                            // Both keys are read from the database for the found variant and
                            // passed to UpdateBuild as the rows to change.
                            basisartikelid = GetID("varianten", "basisartikelid", "variantenid", variantenid);
                            lagervarianteid = GetID("lagervariante", "lagervarianteid", "variantenid", variantenid);

                            DatenbankUpdatequeryVariante.Append("'" + DbTools.Escape(Artikelnummer) + "'");
                            DatenbankUpdatequeryVariante.Append(",");

                            DatenbankUpdatequeryVariante = UpdateBuild(DatenbankUpdatequeryVariante, 1, datensatz, list, variantenid, "variantenid");
                            DatenbankUpdatequeryBasisartikel = UpdateBuild(DatenbankUpdatequeryBasisartikel, 0, datensatz, list, basisartikelid, "basisartikelid");
                            DatenbankUpdatequeryLagerVariante = UpdateBuild(DatenbankUpdatequeryLagerVariante, 2, datensatz, list, lagervarianteid, "lagervarianteid");
                            // The mapping entry of an updated article stores its existing base
                            // article id and its new article number.
                            idzuordnung.Schreiben_(list[datensatz, 1], basisartikelid, Artikelnummer);
                            try
                            {
                                // Only builders that grew past their heads are run. After the
                                // commit all three are cut back, ready for the next record.
                                if (DatenbankUpdatequeryBasisartikel.Length > l2 || DatenbankUpdatequeryVariante.Length > l1 || DatenbankUpdatequeryLagerVariante.Length > l3)
                                {
                                    dbConn.BeginTransaction();

                                    if (DatenbankUpdatequeryBasisartikel.Length > l2)
                                    {
                                        dbConn.nonquery(DatenbankUpdatequeryBasisartikel.ToString());
                                    }
                                    if (DatenbankUpdatequeryVariante.Length > l1)
                                    {
                                        dbConn.nonquery(DatenbankUpdatequeryVariante.ToString());
                                    }
                                    if (DatenbankUpdatequeryLagerVariante.Length > l3)
                                    {
                                        dbConn.nonquery(DatenbankUpdatequeryLagerVariante.ToString());
                                    }
                                    dbConn.Commit();
                                    DatenbankUpdatequeryBasisartikel.Length = l2;
                                    DatenbankUpdatequeryVariante.Length = l1;
                                    DatenbankUpdatequeryLagerVariante.Length = l3;
                                }
                            }
                            catch(Exception ex)
                            {
                                // The rollback covers only this record's updates. Earlier records
                                // are already committed, and the insert rows of this call have not
                                // run yet.
                                dbConn.Rollback();
                                throw ex;
                            }
                            // continue skips the insert branches and the counter at the end of the
                            // loop, so an update is counted exactly once.
                            anzahl++;
                            continue;
                        }
                        // Any value of field 23 other than "3" creates a new base article and
                        // variant; "3" creates a text module row instead.
                        if (list[datensatz, 23] != "3")
                        {
                            // Both ids advance together, so the new variant refers to the base
                            // article created in the same step.
                            Basisartikelid++;
                            Variantenid++;
                            if (!B)
                            {
                                DatenbankqueryBasisartikel.Append(",");
                                DatenbankqueryBasisartikel.Append("(");
                            }
                            B = false;

                            DatenbankqueryBasisartikel.Append(Basisartikelid);
                            DatenbankqueryBasisartikel.Append(",");

                            // eBruttoNetto comes from field 18. The next eight values fill the
                            // supplier, tax key, account, cost centre and cost unit columns, each
                            // mapped through Zuordnung and written as its neuID.
                            a = Enum("BN", list[datensatz, 18]);
                            DatenbankqueryBasisartikel.Append(a);
                            DatenbankqueryBasisartikel.Append(",");
                            
                            zuordnungInfo = Zuordnung("L", list[datensatz, 9]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("SM", list[datensatz, 22]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("SM", list[datensatz, 27]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("S", list[datensatz, 155]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("S", list[datensatz, 156]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("K", list[datensatz, 157]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            zuordnungInfo = Zuordnung("KT", list[datensatz, 182]);
                            DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                            DatenbankqueryBasisartikel.Append(",");

                            // Field 17 "N" writes 0, any other value 1; field 25 "1" writes 1, any
                            // other value 0.
                            if (list[datensatz, 17] == "N")
                            {
                                DatenbankqueryBasisartikel.Append(0);
                                kurzbeztxt = "0";
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append(1);
                                kurzbeztxt = "1";
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            if (list[datensatz, 25] != "1")
                            {
                                DatenbankqueryBasisartikel.Append(0);
                            }
                            else if (list[datensatz, 25] == "1")
                            {
                                DatenbankqueryBasisartikel.Append(1);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            // Field 213 "J" turns on batch numbers for stock plus sales; any other
                            // value turns them off.
                            if (list[datensatz, 213] == "J")
                            {
                                DatenbankqueryBasisartikel.Append((int)global::WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append((int)global::WaWi.Artikel.Artikelstamm.ChargenNrVerw.Keine);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            // Texteeinfügen appends exactly one value, the long description's text
                            // id or NULL, so no value is written here before the comma.
                            Texteeinfügen(list[datensatz, 29], "L", list[datensatz, 1]);
                            DatenbankqueryBasisartikel.Append(",");

                            // Every imported article gets the manual purchase price scheme.
                            int ekpSchema = (int)global::WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell;
                            DatenbankqueryBasisartikel.Append(ekpSchema);
                            DatenbankqueryBasisartikel.Append(",");

                            // The short description joins the non-empty fields 79 to 83 with line
                            // breaks. A trailing break remains when the last filled field comes
                            // before 83: 79 = "A" and 81 = "B" give "A\r\nB\r\n". a stays null
                            // only if all five fields are empty, and then NULL is written.
                            a = null;
                            if (list[datensatz, 79] != "")
                            {
                                a = a + list[datensatz, 79] + "\r\n";
                            }
                            if (list[datensatz, 80] != "")
                            {
                                a = a + list[datensatz, 80] + "\r\n";
                            }
                            if (list[datensatz, 81] != "")
                            {
                                a = a + list[datensatz, 81] + "\r\n";
                            }
                            if (list[datensatz, 82] != "")
                            {
                                a = a + list[datensatz, 82] + "\r\n";
                            }
                            if (list[datensatz, 83] != "")
                            {
                                a = a + list[datensatz, 83];
                            }
                            if (a != null)
                            {
                                Texteeinfügen(a, "K", list[datensatz, 1]);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append("NULL");
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            // Field 202 "1" turns on serial numbers for stock plus sales; any
                            // other value turns them off.
                            if (list[datensatz, 202] == "1")
                            {
                                DatenbankqueryBasisartikel.Append((int)global::WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append((int)global::WaWi.Artikel.Artikelstamm.SerienNrVerw.Keine);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            // Fields 194 and 144 work inversely: "0" sets the flag to 1 and any
                            // other value sets it to 0. For field 181, both "0" and "1" give 1.
                            if (list[datensatz, 194] == "0")
                            {
                                DatenbankqueryBasisartikel.Append(1);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append(0);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            if (list[datensatz, 181] == "0" || list[datensatz, 181] == "1")
                            {
                                DatenbankqueryBasisartikel.Append(1);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append(0);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            if (list[datensatz, 144] == "0")
                            {
                                DatenbankqueryBasisartikel.Append(1);
                            }
                            else
                            {
                                DatenbankqueryBasisartikel.Append(0);
                            }
                            DatenbankqueryBasisartikel.Append(",");

                            // PPSEinheitID is the constant 32 for every new article, and it is the
                            // last of the twenty listed columns.
                            DatenbankqueryBasisartikel.Append(32);

                            // Completes the row with the values of mapping 0 for this record.
                            DatenbankqueryBasisartikel = FieldContentsAppend(DatenbankqueryBasisartikel, 0, datensatz);


                            if (!V)
                            {
                                DatenbankqueryVarianten.Append(",");
                                DatenbankqueryVarianten.Append("(");
                            }
                            V = false;
                            //Variantenid ist <primary key>
                            DatenbankqueryVarianten.Append(Variantenid);
                            DatenbankqueryVarianten.Append(",");

                            //Basisartikelid------------
                            DatenbankqueryVarianten.Append(Basisartikelid);
                            DatenbankqueryVarianten.Append(",");

                            DatenbankqueryVarianten.Append("'" + DbTools.Escape(Artikelnummer) + "'");
                            DatenbankqueryVarianten.Append(",");

                            // This is the price including the rate in field 117. For example, preis =
                            // 10 and a rate of 0.19 give prozentsatz = 19 and preisMitProzentsatz = 10 * (0.19 + 1) = 11.90.
                            // A comma is read as a decimal point, whatever the culture. The result
                            // is turned back into a dot decimal for SQL.
                            decimal preisMitProzentsatz = 0;
                            // An empty or non-numeric field 117 or 20 makes decimal.Parse throw.
                            // The outer catch then rolls back and rethrows, and the whole call
                            // ends.
                            decimal prozentsatz = decimal.Parse(list[datensatz, 117].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            prozentsatz = prozentsatz * 100;
                            decimal preis = decimal.Parse(list[datensatz, 20].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            preisMitProzentsatz = preis * (prozentsatz / 100 + 1);
                            DatenbankqueryVarianten.Append("'" + preisMitProzentsatz.ToString().Replace(',', '.') + "'");
                            DatenbankqueryVarianten = FieldContentsAppend(DatenbankqueryVarianten, 1, datensatz);


                            // A stock row is made only when lagerführung is false and field 17 is
                            // not "N", the same value that sets bBestandfuehrung to 0.
                            if (!lagerführung)
                            {
                                if (list[datensatz, 17] != "N")
                                {
                                    Lagervariantenid++;
                                    if (!LV)
                                    {
                                        DatenbankqueryLagerVariante.Append(",");
                                        DatenbankqueryLagerVariante.Append("(");
                                    }
                                    LV = false;
                                    //Lagervariantenid
                                    DatenbankqueryLagerVariante.Append(Lagervariantenid);
                                    DatenbankqueryLagerVariante.Append(",");

                                    //Variantenid
                                    DatenbankqueryLagerVariante.Append(Variantenid);
                                    DatenbankqueryLagerVariante.Append(",");

                                    //LagerplatzID(Standardlager)
                                    DatenbankqueryLagerVariante.Append(lager.Standardlager.ID);
                                    DatenbankqueryLagerVariante.Append(",");

                                    // The raw text of field 44 is written, not the parsed number,
                                    // and only a negative stock with negLagerbestandAufNullSetzen
                                    // set is replaced. Examples: "5" gives '5'; "-3" gives 0 with
                                    // the option and '-3' without it; "0" gives '0' through the
                                    // last branch.
                                    if (decimal.Parse(list[datensatz, 44].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) > 0)
                                    {
                                        DatenbankqueryLagerVariante.Append("'" + DbTools.Escape(list[datensatz, 44]) + "'");
                                    }
                                    else if (decimal.Parse(list[datensatz, 44].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) < 0 && negLagerbestandAufNullSetzen == true)
                                    {
                                        DatenbankqueryLagerVariante.Append("0");
                                    }
                                    else if (decimal.Parse(list[datensatz, 44].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) < 0 && negLagerbestandAufNullSetzen == false)
                                    {
                                        DatenbankqueryLagerVariante.Append("'" + DbTools.Escape(list[datensatz, 44]) + "'");
                                    }
                                    else
                                    {
                                        DatenbankqueryLagerVariante.Append("'" + DbTools.Escape(list[datensatz, 44]) + "'");
                                    }

                                    DatenbankqueryLagerVariante = FieldContentsAppend(DatenbankqueryLagerVariante, 2, datensatz);

                                    //------------Lager Einzelobjekte-------------
                                    if (decimal.Parse(list[datensatz, 44].Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture) > 0 || negLagerbestandAufNullSetzen == false)
                                    {
                                        LagerEinzelObjektid++;
                                        if (!ersteLagerobjektZeile)
                                        {
                                            DatenbankqueryLagerEinzelObjekt.Append(",");
                                            DatenbankqueryLagerEinzelObjekt.Append("(");
                                        }
                                        ersteLagerobjektZeile = false;
                                        //LagerobjektID
                                        DatenbankqueryLagerEinzelObjekt.Append(LagerEinzelObjektid);
                                        DatenbankqueryLagerEinzelObjekt.Append(",");

                                        //LagerplatzID
                                        DatenbankqueryLagerEinzelObjekt.Append(lager.Standardlager.ID);
                                        DatenbankqueryLagerEinzelObjekt.Append(",");

                                        //VariantenID
                                        DatenbankqueryLagerEinzelObjekt.Append(Variantenid);

                                        DatenbankqueryLagerEinzelObjekt = FieldContentsAppend(DatenbankqueryLagerEinzelObjekt, 3, datensatz);
                                    }
                                }
                            }
                            //Artikelkategorienzuordnung
                            if (list[datensatz, 95] != "0" && list[datensatz, 95] != "")
                            {
                                zuordnungInfo = Zuordnung("WA", list[datensatz, 95]);
                                if (zuordnungInfo.neuID != "NULL")
                                {
                                    if (!ersteKategorieZeile)
                                    {
                                        DatenbankqueryArtikelKategorienZu.Append(",");
                                        DatenbankqueryArtikelKategorienZu.Append("(");
                                    }
                                    ersteKategorieZeile = false;

                                    //Basisartikelkategorienid
                                    DatenbankqueryArtikelKategorienZu.Append(zuordnungInfo.neuID);
                                    DatenbankqueryArtikelKategorienZu.Append(",");

                                    //Basisartikelid
                                    DatenbankqueryArtikelKategorienZu.Append(Basisartikelid);
                                    DatenbankqueryArtikelKategorienZu.Append(")");
                                }
                            }

                            // The mapping entry of a new article holds its new base article id and
                            // kurzbeztxt.
                            idzuordnung.Schreiben_(list[datensatz, 1], Basisartikelid.ToString(), kurzbeztxt);
                        }
                        else
                        {
                            // A text module row holds its id, then field 1 as text number, then a
                            // text id or NULL, then the extra columns of mapping 4.
                            Textbausteinid++;
                            if (!ersteTextbausteinZeile)
                            {
                                DatenbankqueryTextBaustein.Append(",");
                                DatenbankqueryTextBaustein.Append("(");
                            }
                            ersteTextbausteinZeile = false;
                            DatenbankqueryTextBaustein.Append(Textbausteinid);
                            DatenbankqueryTextBaustein.Append(",");
                            DatenbankqueryTextBaustein.Append("'" + DbTools.Escape(list[datensatz, 1]) + "'");
                            DatenbankqueryTextBaustein.Append(",");

                            // Built from fields 79 to 83 in the same way as an article's short
                            // description.
                            string bausteintext = null;
                            if (list[datensatz, 79] != "")
                            {
                                bausteintext = bausteintext + list[datensatz, 79] + "\r\n";
                            }
                            if (list[datensatz, 80] != "")
                            {
                                bausteintext = bausteintext + list[datensatz, 80] + "\r\n";
                            }
                            if (list[datensatz, 81] != "")
                            {
                                bausteintext = bausteintext + list[datensatz, 81] + "\r\n";
                            }
                            if (list[datensatz, 82] != "")
                            {
                                bausteintext = bausteintext + list[datensatz, 82] + "\r\n";
                            }
                            if (list[datensatz, 83] != "")
                            {
                                bausteintext = bausteintext + list[datensatz, 83];
                            }

                            string schluessel = null;
                            string kurzerSchluessel = null;
                            // A key shorter than 20 characters is rebuilt with zeros between "01"
                            // and field 29, which makes it exactly 20 long. With nu of two
                            // characters and field 29 = "123", the first key has 16 characters, so
                            // 9 zeros are inserted: 4 + 2 + 2 + 9 + 3 = 20. A key of 20 or more
                            // characters keeps the five zeros it was built with.
                            schluessel = "#002" + nu + "0100000" + list[datensatz, 29];
                            if (schluessel.Length < 20)
                            {
                                kurzerSchluessel = schluessel;
                                schluessel = null;
                                schluessel = "#002" + nu + "01";
                                for (int pp = 0; pp < 25 - kurzerSchluessel.Length; pp++)
                                {
                                    schluessel = schluessel + "0";
                                }
                                schluessel = schluessel + list[datensatz, 29];
                            }
                            // A neuID of "NULL" means no text was found for the key; that case is
                            // logged below.
                            zuordnungInfo = Zuordnung("PO", schluessel);
                            if (zuordnungInfo.neuID != "NULL")
                            {
                                if (zuordnungInfo.neuID != "NULL")
                                {
                                    // GetZusatztext receives the joined text as its third
                                    // argument, and its result replaces the joined text.
                                    bausteintext = GetZusatztext(zuordnungInfo.neuID, true, bausteintext);
                                }
                                // With an empty result the row is completed and counted here.
                                // continue then skips the completion and counter below, so neither
                                // happens twice.
                                if (bausteintext == "")
                                {
                                    DatenbankqueryTextBaustein.Append("NULL");
                                    DatenbankqueryTextBaustein = FieldContentsAppend(DatenbankqueryTextBaustein, 4, datensatz);
                                    anzahl++;
                                    continue;
                                }

                                // The textzuordnung row is inserted at once through dbConn when
                                // the id is taken. The sprachtext row waits in its builder for the
                                // batch at the end.
                                Langtexteid++;
                                dbConn.InsertValues("textzuordnung", new Parameter("textzuordnungID", Langtexteid));

                                DatenbankqueryTextBaustein.Append(Langtexteid);

                                if (!LAT)
                                {
                                    DatenbankqueryLangTexte.Append(",");
                                    DatenbankqueryLangTexte.Append("(");
                                }
                                LAT = false;

                                DatenbankqueryLangTexte.Append(Langtexteid);
                                DatenbankqueryLangTexte.Append(",");
                                //IS Deutsch
                                DatenbankqueryLangTexte.Append(17);
                                DatenbankqueryLangTexte.Append(",");
                                DatenbankqueryLangTexte.Append("'" + DbTools.Escape(bausteintext) + "'");
                                DatenbankqueryLangTexte.Append(")");
                            }
                            else
                            {
                                // The text id stays NULL, and the record is still completed and
                                // counted below.
                                string meldung = "Zusatztext: " + schluessel + "wurde zu Artikel nicht gefunden: " + list[datensatz, 1];
                                error.ErrologSchreiben(meldung);
                                DatenbankqueryTextBaustein.Append("NULL");
                            }

                            DatenbankqueryTextBaustein = FieldContentsAppend(DatenbankqueryTextBaustein, 4, datensatz);
                        }
                        anzahl++;
                    }
                }

                // The progress step is set once per call, after all records.
                stat.Schritt(anzdatensaetze, durch);
                // Four checks cover every case. Each category link and single stock object comes
                // with a new base article row, and each text comes with a base article or text
                // module row, so the other three builders never grow alone.
                if (DatenbankqueryBasisartikel.Length > DBA ||
                    DatenbankqueryVarianten.Length > DV ||
                    DatenbankqueryLagerVariante.Length > DLV ||
                    DatenbankqueryTextBaustein.Length > DTB)
                {
                    // The statements run in an order in which base articles come before the
                    // variants that carry their ids, and variants come before the stock rows that
                    // carry variantenid.
                    dbConn.BeginTransaction();
                    if (DatenbankqueryBasisartikel.Length > DBA)
                    {
                        dbConn.nonquery(DatenbankqueryBasisartikel.ToString());
                    }

                    if (DatenbankqueryVarianten.Length > DV)
                    {
                        dbConn.nonquery(DatenbankqueryVarianten.ToString());
                    }
                    if (DatenbankqueryLagerVariante.Length > DLV)
                    {
                        dbConn.nonquery(DatenbankqueryLagerVariante.ToString());
                    }
                    if (DatenbankqueryArtikelKategorienZu.Length > DAKZ)
                    {
                        dbConn.nonquery(DatenbankqueryArtikelKategorienZu.ToString());
                    }
                    if (DatenbankqueryLagerEinzelObjekt.Length > DLEO)
                    {
                        dbConn.nonquery(DatenbankqueryLagerEinzelObjekt.ToString());
                    }
                    if (DatenbankqueryLangTexte.Length > DLAT)
                    {
                        dbConn.nonquery(DatenbankqueryLangTexte.ToString());
                    }
                    if (DatenbankqueryTextBaustein.Length > DTB)
                    {
                        dbConn.nonquery(DatenbankqueryTextBaustein.ToString());
                    }
                    dbConn.Commit();
                    // Cutting back to the baselines keeps the heads for the next call. It happens
                    // only after a commit.
                    DatenbankqueryBasisartikel.Length = DBA;
                    DatenbankqueryVarianten.Length = DV;
                    DatenbankqueryLagerVariante.Length = DLV;
                    DatenbankqueryArtikelKategorienZu.Length = DAKZ;
                    DatenbankqueryLagerEinzelObjekt.Length = DLEO;
                    DatenbankqueryLangTexte.Length = DLAT;
                    DatenbankqueryTextBaustein.Length = DTB;
                }
            }
            catch (Exception ex)
            {
                // A failure in any record or statement rolls back the open transaction, and the
                // exception is rethrown to the caller.
                dbConn.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Appends exactly one value for a description column to the base article row and, when a
        /// text exists, queues its sprachtext row with language 17. With k "L", text is field 29
        /// and forms a key that is resolved through Zuordnung and GetZusatztext. With k "K", text
        /// is the short description itself, stored as RTF. Callers must pass "L" or "K", because
        /// any other value appends nothing and leaves the column without a value.
        /// </summary>
        private void Texteeinfügen(string text, string k, string artikel)
        {
            Info zuordnungInfo;
            string langtext;
            if (k == "L")
            {
                string schluessel = null;
                string kurzerSchluessel = null;
                // A key shorter than 20 characters is padded with zeros between "01" and text to
                // exactly 20. With nu of two characters and text "7", the first key has 9
                // characters, so 11 zeros are inserted.
                schluessel = "#002" + nu + "01" + text;
                if (schluessel.Length < 20)
                {
                    kurzerSchluessel = schluessel;
                    schluessel = null;
                    schluessel = "#002" + nu + "01";
                    for (int pp = 0; pp < 20 - kurzerSchluessel.Length; pp++)
                    {
                        schluessel = schluessel + "0";
                    }
                    schluessel = schluessel + text;
                }
                zuordnungInfo = Zuordnung("PO", schluessel);
                if (zuordnungInfo.neuID != "NULL")
                {
                    langtext = GetZusatztext(zuordnungInfo.neuID, true, null);
                    // An empty text writes NULL and a log entry, so the article still gets its
                    // row.
                    if (langtext != "")
                    {
                        Langtexteid++;
                        // Inserted at once when the id is taken, unlike the sprachtext row, which
                        // waits for the batch.
                        dbConn.InsertValues("textzuordnung", new Parameter("textzuordnungID", Langtexteid));

                        DatenbankqueryBasisartikel.Append(Langtexteid);

                        if (!LAT)
                        {
                            DatenbankqueryLangTexte.Append(",");
                            DatenbankqueryLangTexte.Append("(");
                        }
                        LAT = false;

                        DatenbankqueryLangTexte.Append(Langtexteid);
                        DatenbankqueryLangTexte.Append(",");
                        //IS Deutsch                  
                        DatenbankqueryLangTexte.Append(17);
                        DatenbankqueryLangTexte.Append(",");
                        DatenbankqueryLangTexte.Append("'" + DbTools.Escape(langtext) + "'");
                        DatenbankqueryLangTexte.Append(")");
                    }
                    else
                    {
                        DatenbankqueryBasisartikel.Append("NULL");

                        string meldung = ("Zusatztext: " + schluessel + "ist leer: " + artikel);
                        error.ErrologSchreiben(meldung);
                    }
                }
                else
                {
                    string meldung = "Zusatztext: " + schluessel + "wurde zu Artikel nicht gefunden: " + artikel;
                    error.ErrologSchreiben(meldung);
                    // neuID is "NULL" on this branch, so the column gets NULL.
                    DatenbankqueryBasisartikel.Append(zuordnungInfo.neuID);
                }
            }
            else if (k == "K")
            {
                // The short description always gets a new text id, because the caller passes it
                // only when at least one of fields 79 to 83 is filled.
                Langtexteid++;

                dbConn.InsertValues("textzuordnung", new Parameter("textzuordnungID", Langtexteid));

                DatenbankqueryBasisartikel.Append(Langtexteid);

                if (!LAT)
                {
                    DatenbankqueryLangTexte.Append(",");
                    DatenbankqueryLangTexte.Append("(");
                }
                LAT = false;

                DatenbankqueryLangTexte.Append(Langtexteid);
                DatenbankqueryLangTexte.Append(",");
                //IS Deutsch                  
                DatenbankqueryLangTexte.Append(17);
                DatenbankqueryLangTexte.Append(",");
                langtext = text;
                // Only this branch converts to RTF; the long description is stored as
                // GetZusatztext returns it.
                langtext = Converter.ConvertTextToRtf(langtext);
                DatenbankqueryLangTexte.Append("'" + DbTools.Escape(langtext) + "'");
                DatenbankqueryLangTexte.Append(")");

            }
        }

        /// <summary>
        /// Closes the article mapping writer, the status dialog and the error log, all of which the
        /// constructor opened.
        /// </summary>
        public override void AllesSchließen()
        {
            idzuordnung.SchreibenSchließen();
            stat.Close();

            error.SchreibenSchließen();
        }
    }
}
