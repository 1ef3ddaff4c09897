/*
 * Imports a comma-delimited transfer file into database tables. A fixed-width structure file
 * supplies numbered field names, a mapping file ties those fields to table columns, and the table
 * definitions give each mapped column its type code and default. The transfer file is then read in
 * blocks of up to 200 rows, and each block is handed to an overridable transaction step. Calling
 * Hashtabelleanlegen runs the whole chain: Datenbankdefinition, Transfer, Datentyp_Defaultwerte,
 * ImportVorbereiten, then Transferdateilesen, which calls Datenbanktransaktion per block and
 * AllesSchließen at the end. Helper methods build INSERT and UPDATE text from the shared arrays
 * name, nummer, datentyp, defaul, vorein and zaehler, map old keys to new IDs through lookup
 * tables loaded on first use, and split salutation strings into their parts.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using DatabaseLibrary;
using DatabaseUpdate;
using WindowsControlLibrary.Benutzerverwaltung;


namespace Import
{
    /// <summary>
    /// Base class for one import run. Subclasses override Datenbanktransaktion, ImportVorbereiten
    /// and AllesSchließen and use the public helpers to turn the current block in list into SQL
    /// text. All arrays are filled in place by the setup chain, so one instance serves one import.
    /// </summary>
    public class BasisImport
    {
        //Kommunikationsschnittstellen

        public string MDNr;     //Mandantennummer
        /// <summary>
        /// Upper-cased target column names, indexed [table, slot]. The table index follows the
        /// order of tabellennamen, and the slot counts up to zaehler[table]. The mapping-file
        /// readers fill it in the order of the mapping lines.
        /// </summary>
        public string[,] name;  
        /// <summary>
        /// Structure field number for each [table, slot], used as the column index into list. The
        /// mapping readers store real field numbers, and the value builders treat -1 as "take the
        /// preset from vorein".
        /// </summary>
        public int[,] nummer;
        /// <summary>
        /// Indexed [row within the current block, field number]. Column 0 stays unused because
        /// field numbers start at 1, and only the first anzdatensaetze rows belong to the current
        /// block.
        /// </summary>
        public string[,] list;  //zeilenweise Inhalt der zu importierenden Datei 
        /// <summary>
        /// Column names of each table in definition order, indexed [table, position]. Every row is
        /// feldanzahl wide, so a table with fewer columns leaves trailing nulls.
        /// </summary>
        public string[,] feldnamen; //Datenbankfeld
        /// <summary>
        /// The order of these names fixes the first index of every [table, …] array in this class.
        /// </summary>
        public string[] tabellennamen; //Datenbanktabelle
        /// <summary>
        /// Type code per [table, slot]: 's' for char or text columns, 'd' for date and timestamp
        /// columns, and 'n' for any other type. The entry stays null if the mapped name matched no
        /// column of the table.
        /// </summary>
        public string[,] datentyp;
        /// <summary>
        /// Column default taken from the table definition per [table, slot]. The value builders
        /// substitute it whenever a value is exactly two single quotes.
        /// </summary>
        public string[,] defaul;
        /// <summary>
        /// Supplies dbConn in the constructors and is passed to DatabaseDef when table definitions
        /// are loaded.
        /// </summary>
        public User user;
        public DB_Connection dbConn;  //Datenbankverbindung
        public bool laufnummer = false;
        /// <summary>
        /// When true, UpdateBuild replaces an empty transfer value with the preset from vorein.
        /// </summary>
        public bool bvorein = false;
        public bool ueberschreiben = false;
        public ErrorLog error;
        public string Artikelnummer;
        public Statusdialog stat;
        /// <summary>
        /// Presets per [table, slot], written by GetVoreinstellung and read when nummer is -1 or
        /// bvorein applies. This class never allocates it, so it must be created with the [table,
        /// slot] shape before either of those runs.
        /// </summary>
        public string[,] vorein;
        /// <summary>
        /// Number of filled slots per table. Each accepted mapping line writes at zaehler[i] and
        /// then increments it, so slots 0 to zaehler[i]-1 hold the mappings in file order.
        /// </summary>
        public int[] zaehler;
        /// <summary>
        /// Number of rows read into list for the current block, from 0 to 200. Consumers must loop
        /// to this count, not to the length of list.
        /// </summary>
        public int anzdatensaetze;
        /// <summary>
        /// Client number padded to three digits by NummerFuerZusatztexte.
        /// </summary>
        public string nu;
        public int ArNrZ;
        /// <summary>
        /// GetMaxID sets both ID and id; GetID also overwrites ID with its raw result.
        /// </summary>
        public string ID;
        public int id;

        //Pfade/Dateinamen

        public string Struk;
        /// <summary>
        /// Struk is the fixed-width structure file, read with code page 1252. Transferdatei is the
        /// comma-delimited data file, read with code page 850.
        /// </summary>
        public string Transferdatei;
        /// <summary>
        /// Upper-cased flag per [table, slot], taken from the fourth part of a mapping line.
        /// FielContentsAppendwK switches on the flags 'ZA', 'Z' and 'P'.
        /// </summary>
        private string[,] kennzeichen;
        private string[,] bedingungen;
        
      
        //Variablen

        //BasisHashtable
        private System.Collections.Hashtable HashZephir;
        /// <summary>
        /// Path of the mapping file. When it is null, the mapping step does nothing and the chain
        /// moves straight on to the type lookup.
        /// </summary>
        private string Zuordnungsdatei;
        /// <summary>
        /// Largest column count among the listed tables. It is the second dimension of every
        /// [table, slot] array, so it caps how many mappings one table can take.
        /// </summary>
        private int feldanzahl;
        
        //ID-Zuordnugstabellen

        private IdZuordnung kostenstelleid;
        /// <summary>
        /// Each IdZuordnung below is created and read by IDZuordnungLesen on the first Zuordnung
        /// call for its code. It is then kept for the rest of the instance's life.
        /// </summary>
        private IdZuordnung kostenkonto;
        private IdZuordnung zahlungsbedingungid;
        private IdZuordnung lieferantid;
        private IdZuordnung personalid;
        private IdZuordnung artikel_id; 
        private IdZuordnung steuerschlüsselid;
        private IdZuordnung hilfssteuerschlüssel_id;
        private IdZuordnung stuecklisten;
        private IdZuordnung Kunden_id;
        private IdZuordnung warenhauptid;       
        private IdZuordnung lieferanschrift_id;
        private IdZuordnung zusatztexte;
        private IdZuordnung kostentraegereid;
        private IdZuordnung kundengruppen;
        private IdZuordnung user_id;

        /// <summary>
        /// Kept as a field so the finally block of Transferdateilesen can close it whether reading
        /// succeeded or threw.
        /// </summary>
        private StreamReader Tread;

        /// <summary>
        /// One flag per lookup table; true means that table has not been loaded yet. The
        /// constructors with arguments set them all true, the parameterless one leaves them false,
        /// and Zuordnung clears each one after its first use.
        /// </summary>
        private bool StSchl = false;
        private bool K = false;
        private bool S = false;
        private bool Z = false;
        private bool L = false;
        private bool P = false;
        private bool SUE = false;
        private bool KU = false;
        private bool WA = false;
        private bool A = false;
        private bool LA = false;
        private bool HS = false;
        private bool PO = false;
        private bool KT = false;
        private bool KG = false;
        private bool U = false;
        
        //Für die Anrede; das Splitting; (Sonderzeichen Auflösen)
        private static SortedList sl1;
        /// <summary>
        /// Static caches shared by every instance. sl1 maps salutation text to its ID and sl2 maps
        /// title text to its ID; both are filled by Init_SL.
        /// </summary>
        private static SortedList sl2;

        #region Basisfunktionen

        /// <summary>
        /// Leaves every lookup flag false, so Zuordnung never loads a table. Because the lookup
        /// fields stay null, the exception inside each try block turns every lookup into NULL.
        /// </summary>
        public BasisImport()
        {
           
        }

        /// <summary>
        /// Prepares the connection and lookups only. Struk and the other paths must be assigned
        /// before Hashtabelleanlegen can open the structure file.
        /// </summary>
        public BasisImport(User user,string mandantennummer)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
            StSchl = true;
            A = true;
            U = true;
            K = true;
            S = true;
            Z = true;
            L = true;
            P = true;
            SUE = true;
            KU = true;
            WA = true;
            LA = true;
            HS = true;
            PO = true;
            KT = true;
            KG = true;
            MDNr = mandantennummer;
           
        }

        /// <summary>
        /// Sets no mapping file and no table names, so the definition, mapping and type steps all
        /// skip their work. The chain then goes straight to reading the transfer file.
        /// </summary>
        public BasisImport(User user, string mandantennummer, string trans, string struk)
        {
            this.user = user;
            Transferdatei = trans;
            Struk = struk;
            this.dbConn = user.Datenbankverbindung;
            StSchl = true;
            A = true;
            K = true;
            U = true;
            S = true;
            Z = true;
            L = true;
            P = true;
            SUE = true;
            KG = true;
            KU = true;
            WA = true;
            LA = true;
            HS = true;
            PO = true;
            KT = true;
            MDNr = mandantennummer;
          
        }
 
        /// <summary>
        /// This is the constructor that supplies everything the full chain needs: the mapping file
        /// path and the target table names as well as both data files.
        /// </summary>
        public BasisImport(User user, string Transferdatei,string Zuordnungsdatei,string Struk,string mandantennummer, string[] Tabellennamen)
        {
            this.user = user;
            this.dbConn = user.Datenbankverbindung;
          
            this.Transferdatei = Transferdatei;
            this.Zuordnungsdatei = Zuordnungsdatei;
            this.Struk = Struk;
            this.MDNr = mandantennummer;
            this.tabellennamen = Tabellennamen;
            StSchl = true;
            A = true;
            K = true;
            S = true;
            U = true;
            KT = true;
            Z = true;
            KG = true;
            L = true;
            P = true;
            SUE = true;
            KU = true;
            WA = true;
            LA = true;
            HS = true;
            PO = true;
            
        }
                
        /// <summary>
        /// Entry point of the import; one call runs everything through to the end of
        /// Transferdateilesen. Field numbers start at 1 and count only accepted lines, so the n-th
        /// 75-character line becomes field n.
        /// </summary>
        public void Hashtabelleanlegen()
        {
            string stk = "";
            int feldnummer = 1;
            HashZephir = new Hashtable();
            StreamReader strukturReader = new StreamReader(Struk, Encoding.GetEncoding(1252));
            // Two form-feed characters, trimmed from both ends of every line before the length
            // test.
            string trimZeichen = "\f"+'\f';
            while (stk != null)
            {
                stk = strukturReader.ReadLine();
              
                if (stk != null)
                {
                    stk = stk.Trim(trimZeichen.ToCharArray());
                   
                    // Only lines exactly 75 characters long after trimming count as field lines;
                    // every other line is skipped.
                    if (stk.Length == 75 && stk.Length > 65)
                    {
                       
                        // Takes 24 characters from index 41, that is positions 41 to 64, and drops
                        // trailing blanks. For example, a name padded to 24 characters becomes the
                        // bare name.
                        stk = stk.Substring(41, 24).TrimEnd();
                       
                        // feldnummer only grows, so two lines with the same name are stored under
                        // different numbers rather than colliding.
                        HashZephir.Add(feldnummer, stk);
                        feldnummer = feldnummer + 1;
                    }
                    
                    
                }
                
            }
            strukturReader.Close();
            // The structure map must exist before the mapping file can be matched against it,
            // which is why the chain continues only from here.
            Datenbankdefinition();
            
        }
        
        /// <summary>
        /// Loads the table definitions and derives feldanzahl and feldnamen from them. Without
        /// table names it goes directly on to Transfer, and feldanzahl stays 0.
        /// </summary>
        private void Datenbankdefinition()
        {
            if (tabellennamen != null)
            {
                #region Maximale FeldAnzahl
                int tabellenFeldanzahl;
                int j = 0;
                DatabaseDef tbls = new DatabaseDef(user, tabellennamen);
                                
                // Load Definition from Database
                tbls.Load_NewDB_Ex();
                // j advances with every definition, so this count is only right when tblDefN lists
                // the tables in the same order as tabellennamen.
                foreach (TableDef tblN in tbls.tblDefN)
                {
                    if (tblN.Name == tabellennamen[j])
                    {
                        tabellenFeldanzahl = tblN.Fields.Length;
                        // Keeps the maximum; for example, tables with 12 and 30 columns give
                        // feldanzahl 30.
                        if (feldanzahl < tabellenFeldanzahl)
                        {
                            feldanzahl = tabellenFeldanzahl;
                        }
                    }
                    j = j + 1;
                }
                #endregion
                #region Feldnamen von Tabellen
                // feldanzahl is final at this point, so every [table, slot] array created later in
                // the chain has this same width.
                feldnamen = new string[tabellennamen.Length, feldanzahl];
                int tabellenIndex = 0;
                int feldIndex;
                foreach (TableDef tblN in tbls.tblDefN)
                {
                    // Here tabellenIndex only advances on a match, unlike j above. So a definition whose name
                    // is not next in tabellennamen is skipped, and the rest stay misaligned.
                    if (tblN.Name == tabellennamen[tabellenIndex])
                    {
                        feldIndex = 0;
                        foreach (FieldDef fld in tblN.Fields)
                        {
                            
                            feldnamen[tabellenIndex, feldIndex] = fld.Name.ToString();
                            feldIndex = feldIndex + 1;

                        }
                        tabellenIndex = tabellenIndex + 1;
                    }
                }
                #endregion
               
            }
            // Runs whether or not table names were given; the null check for the mapping file
            // comes in Transfer.
            Transfer();
        }
        #endregion
        #region Transfer Funktionen
        
        /// <summary>
        /// Each non-empty mapping line has the form table=structure field=column. A line is
        /// recorded only if its structure field name is in the structure map and its table is in
        /// tabellennamen; it then fills the next free slot of that table.
        /// </summary>
        private void Transfer()
        {
            if (Zuordnungsdatei != null)
            {
                StreamReader zuordnungReader = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
                string zeile = "";
                nummer = new int[tabellennamen.Length, feldanzahl];
                name = new string[tabellennamen.Length, feldanzahl];
                zaehler = new int[tabellennamen.Length];

                while (zeile != null)
                {
                    zeile = zuordnungReader.ReadLine();
                    

                    if (zeile != null)
                    {
                        zeile = zeile.Trim();
                        if (zeile != "")
                        {
                            // The line needs at least three '='-separated parts, each trimmed; any
                            // part after the third is ignored.
                            string[] item = zeile.Split('=');
                            item[0] = item[0].Trim();
                            item[1] = item[1].Trim();
                            item[2] = item[2].Trim();
                            int z;

                            // Linear search of the structure map by name. Example: the line
                            // 'kunden = NAME1 = kname', with NAME1 as field 5 and kunden at index
                            // 0, sets nummer[0,k]=5 and name[0,k]='KNAME'. If two fields share a
                            // name, Hashtable order decides which number is used.
                            foreach (object feldnummer in HashZephir.Keys)
                            {
                                if (HashZephir[feldnummer].ToString() == item[1])
                                {
                                    for (int i = 0; i < tabellennamen.Length; i++)
                                    {
                                       
                                        z = 0;
                                        if (item[0] == tabellennamen[i])
                                        {
                                            
                                            z = zaehler[i];
                                            nummer[i, z] = (int) feldnummer;
                                            name[i, z] = item[2].ToUpper();
                                            z = z + 1;
                                            zaehler[i] = z;
                                            
                                            // Stops at the first table name that matches, so one
                                            // line fills at most one slot.
                                            break;
                                        }

                                    }
                                    // Ends the field search after the first matching name, whether
                                    // or not its table was in the list.
                                    break;
                                }
                            }
                        }
                    }

                }
                zuordnungReader.Close();
               
            }
            
            Datentyp_Defaultwerte();
          
        }
        
        /// <summary>
        /// Variant for four-part lines of the form table=structure field=column=flag that also
        /// stores the upper-cased flag in kennzeichen. It then continues the same chain into
        /// Datentyp_Defaultwerte.
        /// </summary>
        private void Transfer_()
        {
            if (Zuordnungsdatei != null)
            {
                StreamReader zuordnungReader = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
                string zeile = "";
                nummer = new int[tabellennamen.Length, feldanzahl];
                name = new string[tabellennamen.Length, feldanzahl];
                kennzeichen = new string[tabellennamen.Length, feldanzahl];
                bedingungen = new string[tabellennamen.Length, feldanzahl];


                zaehler = new int[tabellennamen.Length];

                while (zeile != null)
                {
                    zeile = zuordnungReader.ReadLine();

                    if (zeile != null && zeile != "")
                    {
                        zeile = zeile.Trim();
                        {
                            string[] item = zeile.Split('=');
                           
                            if (item.Length == 1)
                            {
                              
                                int n;
                                int z;
                                for (n = 0; n < tabellennamen.Length; n++)
                                {
                                   
                                    z = 0;
                                    if (item[1] == tabellennamen[n])
                                    {
                                        bedingungen[n, z] = item[0].ToUpper();
                                        z = z + 1;
                                        zaehler[n] = z;
                                        break;
                                    }
                                   
                                }
                              
                            }
                            
                            
                            item[0] = item[0].Trim();
                            item[1] = item[1].Trim();
                            item[2] = item[2].Trim();
                            item[3] = item[3].Trim();
                            int i;
                            int j;
                            
                            foreach (object feldnummer in HashZephir.Keys)
                            {
                                // With 'NULL' as the structure field, the test holds for the first
                                // key enumerated, so the slot gets whichever field number the
                                // Hashtable yields first.
                                if (HashZephir[feldnummer].ToString() == item[1] || item[1]=="NULL")
                                {

                                    
                                    for (i = 0; i < tabellennamen.Length; i++)
                                    {
                                       
                                        j = 0;
                                        if (item[0] == tabellennamen[i])
                                        {
                                          
                                            j = zaehler[i];
                                             
                                            nummer[i, j] = (int)feldnummer;
                                            name[i, j] = item[2].ToUpper();
                                            kennzeichen[i, j] = item[3].ToUpper();

                                            j = j + 1;
                                            zaehler[i] = j;
                                            break;
                                        }
                                        
                                    }
                                    break;
                                }
                            }
                        }
                    }

                }
                zuordnungReader.Close();

                
            }
            Datentyp_Defaultwerte();

        }
               
        /// <summary>
        /// Same as Transfer, but for four-part lines; the upper-cased fourth part goes into
        /// kennzeichen for FielContentsAppendwK. The word 'leer' in place of a structure field
        /// matches the first field number enumerated.
        /// </summary>
        private void Transfer_Kennzeichen()
        {
            if (Zuordnungsdatei != null)
            {
                StreamReader zuordnungReader = new StreamReader(Zuordnungsdatei, Encoding.GetEncoding(1252));
                string zeile = "";
                nummer = new int[tabellennamen.Length, feldanzahl];
                name = new string[tabellennamen.Length, feldanzahl];
                kennzeichen = new string[tabellennamen.Length, feldanzahl];

                zaehler = new int[tabellennamen.Length];

                while (zeile != null)
                {
                    zeile = zuordnungReader.ReadLine();
                    if (zeile != null)
                    {
                        zeile = zeile.Trim();
                        if (zeile != "")
                        {
                            string[] item = zeile.Split('=');

                            item[0] = item[0].Trim();
                            item[1] = item[1].Trim();
                            item[2] = item[2].Trim();
                            item[3] = item[3].Trim();
                            int i;
                            int j;
                            
                            foreach (object feldnummer in HashZephir.Keys)
                            {
                                if (HashZephir[feldnummer].ToString() == item[1]||item[1]=="leer")
                                {
                                    for (i = 0; i < tabellennamen.Length; i++)
                                    {
                                        
                                        j = 0;
                                        if (item[0] == tabellennamen[i])
                                        {
                                            
                                            j = zaehler[i];
                                            nummer[i, j] = (int)feldnummer;
                                            name[i, j] = item[2].ToUpper();
                                            kennzeichen[i, j] = item[3].ToUpper();
                                            j = j + 1;
                                            zaehler[i] = j;
                                           
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }

                }
                zuordnungReader.Close();
          
            }

            Datentyp_Defaultwerte();

        }
        
        /// <summary>
        /// Finds each mapped column in the table definitions, records its default and type code,
        /// and then calls ImportVorbereiten, which starts reading the data.
        /// </summary>
        private void Datentyp_Defaultwerte()
        {
           if (tabellennamen != null)
            {
                datentyp = new string[tabellennamen.Length, feldanzahl];
                defaul = new string[tabellennamen.Length, feldanzahl];

                DatabaseDef tbls = new DatabaseDef(user, tabellennamen);
                
                // Load Definition from Database
                tbls.Load_NewDB_Ex();
                 string spaltenname;
                foreach (TableDef tblN in tbls.tblDefN)
                {
                    for (int j = 0; j < tabellennamen.Length; j++)
                    {
                        if (tblN.Name == tabellennamen[j])
                        {
                            for (int i = 0; i < feldanzahl; i++)
                            {
                                
                                spaltenname = name[j, i];
                               
                                if (spaltenname != null)
                                {
                                    
                                    foreach (FieldDef fld in tblN.Fields)
                                    {
                                       
                                        // Compared with Name_UC because name holds column names
                                        // that the mapping readers upper-cased.
                                        if (spaltenname == fld.Name_UC)
                                        {
                                            defaul[j, i] = fld.Default;
                                            // The type tests are substring checks made in this
                                            // order. So 'varchar' and 'mediumtext' give 's',
                                            // 'datetime' gives 'd' through the date test, and
                                            // 'integer' or 'numeric' give 'n'.
                                            if (fld.Type.IndexOf("char") != -1 || fld.Type.IndexOf("text") != -1)
                                            {
                                                
                                                datentyp[j, i] = "s";
                                                
                                            }
                                            else if (fld.Type.IndexOf("date") != -1)
                                            {
                                                
                                                
                                                datentyp[j, i] = "d";
                                            }
                                            else if (fld.Type.IndexOf("timestamp") != -1)
                                            {
                                                
                                               
                                                datentyp[j, i] = "d";
                                            }
                                            else
                                            {
                                                datentyp[j, i] = "n";
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
           // Runs whether or not table names were given. The virtual call lets a subclass prepare
           // the target tables before any data is read.
           ImportVorbereiten();
            
        }

        #endregion
        #region Datenbankinteraktion
        /// <summary>
        /// continues reading from transferfile, summarizing rows; performing transactions
        /// </summary>
        public void Transferdateilesen()
        {
            try
            {
                // Code page 850, unlike the 1252 used for the structure and mapping files.
                Tread = new StreamReader(Transferdatei, Encoding.GetEncoding(850));
                string source = "";
                // Block size: up to 200 lines are collected into list before Datenbanktransaktion
                // is called.
                int p = 200; //Datensaetze
                bool quoted = false;
                // Character 127 toggles quoting. Inside quotes, commas belong to the field, and
                // the quote characters themselves are not copied.
                char charQuote = (char) 127;
                StringBuilder fieldBuilder = new StringBuilder();
                while (source != null)
                {
                    
                    // A fresh array for each block, so the previous block's rows are gone once
                    // this runs. p is 200 here every time, because a block that ends short also
                    // ends the outer loop; the extra column allows 1-based field numbers.
                    list = new string[p, HashZephir.Count + 1];
                    anzdatensaetze = 0;
                    
                    for (p = 0; p < 200; p++)
                    {
                        // feldnummer starts at 1 to match the 1-based structure keys.
                        int feldnummer = 1;
                        source = Tread.ReadLine();

                        // At end of file the partial block is still passed to Datenbanktransaktion
                        // below, and then the outer loop ends.
                        if (source == null)
                        {
                            break;
                        }


                        anzdatensaetze++;
                        fieldBuilder.Length = 0;

                        // Split up read source into array items ( columns)
                        for (int i = 0; i < source.Length; i++)
                        {
                            // The last field takes the characters up to the next unquoted
                            // delimiter; anything after that on the line is dropped.
                            if (feldnummer <= HashZephir.Count)
                            {
                                char currChar = source[i];
                                if (currChar == charQuote)
                                {
                                    quoted = !quoted;
                                }
                                else if (!quoted && currChar == ',') // if currChar IS delimiter...
                                {
                                    // Example with three structure fields: '<127>' standing for
                                    // character 127, 'a,<127>b,c<127>,d,e' gives 'a', 'b,c' and
                                    // 'd'. The comma after 'd' reaches this break, so ',e' is
                                    // discarded.
                                    if (feldnummer == HashZephir.Count)
                                        break;
                                    // Two commas in a row store an empty string rather than
                                    // leaving the entry null.
                                    if (fieldBuilder.Length > 0)
                                        list[p, feldnummer] = fieldBuilder.ToString();
                                    else
                                        list[p, feldnummer] = "";

                                    fieldBuilder.Length = 0;
                                    feldnummer ++;
                                }
                                else
                                {
                                    fieldBuilder.Append(currChar);
                                }
                            }
                        } 
                        
                        // add 'last' column entry
                        if (fieldBuilder.Length > 0)
                            list[p, feldnummer] = fieldBuilder.ToString();

                        // check for empty columns at the end 
                        if (list[p, feldnummer] == null)
                            list[p, feldnummer] = "";
                    }
                    // Called once per block, including a final call with anzdatensaetze 0 when the
                    // line count is an exact multiple of 200 or the file is empty.
                    Datenbanktransaktion();
                    
                }
            }
            catch (Exception ex)
            {
                // Logs the message and the file path, then rethrows; the finally block still
                // closes the reader and calls AllesSchließen.
                Trace.WriteLine(ex.Message, "Import::BasisImport::Transferdateilesen");
                Trace.WriteLine(this.Transferdatei, "Import::BasisImport::Transferdateilesen");
                throw ex;
            }
            finally
            {
                // If the StreamReader constructor threw, Tread is null here or still holds an
                // earlier reader, so it is only closed when set.
                if (Tread != null)
                    Tread.Close();
                // Runs after both success and failure, so an override can release whatever it
                // opened for the import.
                AllesSchließen();
            }

        }
        /// <summary>
        /// Append Fieldnames to INSERT-Statement
        /// </summary>
        /// <param name="query"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        public StringBuilder FieldNamesBuild(StringBuilder query, int idx)
        {
           
            // Appends to and returns the caller's own builder; the new StringBuilder on the next
            // line is dropped at once. Each name gets a leading comma, so 'insert into t (id' plus
            // names A and B gives 'insert into t (id,A,B) values ('.
            int spaltenanzahl = zaehler[idx];
            StringBuilder query1 = new StringBuilder();
            query1 = query;

            for (int i = 0; i < spaltenanzahl; i++)
            {
                query1.Append(",");
                query1.Append(name[idx, i].ToString());
            }

            query1.Append(") values (");
             return query1;
        }
        /// <summary>
        /// Append Fieldvaluses to INSERT-Statement
        /// </summary>
        /// <param name="Query"></param>
        /// <param name="index"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public StringBuilder FieldContentsAppend(StringBuilder Query, int index, int pos)
        {

            // Appends one value per filled slot of table index for row pos, each after a comma,
            // and closes with ')'. A value passes through these steps in order: preset when nummer
            // is -1, null becomes NULL, two quotes become the column default, string cleanup, date
            // conversion, and finally quoting.
            string content = "";
            int spaltenanzahl = zaehler[index];
            StringBuilder Q = Query;

            for (int j = 0; j < spaltenanzahl; j++)
            {
                Q.Append(",");
                if (nummer[index, j] != -1)
                {
                    content = list[pos, nummer[index, j]];

                }  // Weist dem Feld die Voreinstellung zu,die im Based.Einstellungen.Stammdaten als Voreinstellung ausgewählt wurde
                else
                {
                    content = vorein[index, j];
                }
                if (content == null)
                {
                    content = "NULL";
                }
                if (content == "''")
                {
                    content = defaul[index, j];
                }

                if (datentyp[index, j] == "s")
                {

                    // String columns never receive SQL NULL: a NULL value becomes the empty string
                    // and is written as ''.
                    if (content == "NULL")
                    {

                        content = "";

                    }
                    if (content != "")
                    {
                        content = DbTools.Escape(content);

                    }

                }


                // An empty date field or one of exactly ten blanks is written as NULL.
                if (datentyp[index, j] == "d" && content.Length > 0 && Char.IsNumber(content[0]))
                {
                    // Only a value that starts with a digit is parsed, using the current culture,
                    // and then formatted by DateToDBString. A date value of 'NULL' keeps that text
                    // and is written as NULL below.
                    content = DB_Connection.DateToDBString(DateTime.Parse(content));
                }

                else if (datentyp[index, j] == "d" && (content == "          " || content == "")) //Überprüfung der leeren Datumswerte
                {
                    content = "NULL";
                }
              
                if (content != "NULL")
                {
                    // String values were already escaped above, so only other types are escaped
                    // here; for example, the number 12 is written as '12'.
                    if (datentyp[index, j] != "s" && content != null)
                    {
                        content = DbTools.Escape(content);
                    }
                    Q.Append("'" + content + "'");

                }
                else
                {
                    Q.Append("NULL");

                }

            }
            Q.Append(")");
            return Q;
        }
        /// <summary>
        /// Fieldvalues with borne knowledge
        /// </summary>
        /// <param name="Query"></param>
        /// <param name="index"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public StringBuilder FielContentsAppendwK(StringBuilder Query, int index, int pos)
        {

            // Works like FieldContentsAppend, except that the slot's flag in kennzeichen can
            // replace the raw value with a looked-up ID or enum value.
            string content = "";
            Info zuordnungInfo;
            int spaltenanzahl = zaehler[index];
            StringBuilder Q = Query;

            for (int j = 0; j < spaltenanzahl; j++)
            {
                // True only for raw transfer values and presets; lookup results skip the escape
                // step for non-string types below.
                bool ausDaten = false;
                Q.Append(",");
                // Flags are stored upper-cased by the mapping readers, so the payment-term flag is
                // compared as "ZA".
                if (kennzeichen[index, j] == "ZA")
                {
                    // Flag 'ZA' sends the value through the payment-term lookup. A failed lookup
                    // returns neuID 'NULL', which ends up as SQL NULL.
                    zuordnungInfo = Zuordnung("Z", list[pos, nummer[index, j]]);
                    content = zuordnungInfo.neuID;
                }
                else if (kennzeichen[index, j] == "Z")
                {
                    // Enum "ZA" returns the value wrapped in quotes. They are removed here because
                    // the value is wrapped again below; "''" stays as the default marker.
                    content = Enum("ZA", list[pos, nummer[index, j]]);
                    if (content != "''")
                        content = content.Trim('\'');

                }
                else if (kennzeichen[index, j] == "P")
                {
                    // Flag 'P' maps the value through the personnel lookup, with the same NULL
                    // result when the lookup fails.
                    zuordnungInfo = Zuordnung("P", list[pos, nummer[index, j]]);
                   
                    content = zuordnungInfo.neuID;
                }
                else if (nummer[index, j] != -1)
                {
                    content = list[pos, nummer[index, j]];
                    ausDaten = true;
                }  // Weist dem Feld die Voreinstellung zu,die im Based.Einstellungen.Stammdaten als Voreinstellung ausgewählt wurde
                else
                {
                    content = vorein[index, j];
                    ausDaten = true;
                }
                if (content == null)
                {
                    content = "NULL";
                }
                if (content == "''")
                {
                    content = defaul[index, j];
                }

                if (ausDaten && content != null && datentyp[index, j] != "s")
                {
                    content = DbTools.Escape(content);
                }

                if (datentyp[index, j] == "s")
                {

                    if (content == "NULL")
                    {

                        content = "";

                    }
                    if (content != "")
                    {

                        content = DbTools.Escape(content);


                    }
                }
                if (datentyp[index, j] == "n")
                {
                    // For these two columns, any minus sign removes the first character, so '-3'
                    // becomes '3'. A value without '-' is left unchanged.
                    if (name[index, j] == "FPGESAMTPREIS" || name[index, j] == "FPMENGE")
                    {
                        if ((content.IndexOf('-') != -1))
                        {
                            content = content.Remove(0, 1);
                        }
                    }
                }

                // Dates that are ten blanks, empty or NULL are written as NULL; any other date
                // goes through DateTime.Parse.
                if (datentyp[index, j] == "d" && content != "          " && content != "" && content != "NULL")
                {
                    content = DB_Connection.DateToDBString(DateTime.Parse(content));

                }
                else if (content == "          " || (datentyp[index, j] == "d" && content == "")) //Überprüfung der leeren Datumswerte
                {
                    // Ten blanks become NULL for every column type, not only for dates, because
                    // the first test does not check the type.
                    content = "NULL";
                }
                if (content != "NULL")
                {
                    Q.Append("'" + content + "'");

                }
                else
                {
                    Q.Append("NULL");

                }

            }

            Q.Append(")");
            return Q;
        }
        /// <summary>
        /// Query DB-table for the maximum value of the given column
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public int GetMaxID(string tablename, string row)
        {
            try
            {
                // A null result, for example from an empty table, gives 0. Any exception,
                // including a value int.Parse rejects, is traced and also gives 0, so callers
                // cannot tell an error from an empty table.
                ID = dbConn.gettext("select max(" + row + ") from " + tablename);

                if (ID != null)
                {
                    id = int.Parse(ID);

                }
                else
                {
                   
                    id = 0;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message, "Import::BasisImport::GetMaxID");
                id = 0;
            }

            return id;
        }
       /// <summary>
       /// Fetching database-tablevalues
       /// </summary>
       /// <param name="Name"></param>
       /// <param name="einmal"></param>
        public void IDZuordnungLesen(string Name, bool einmal)
        {


            // Each name loads its IdZuordnung only when einmal is true; Zuordnung passes its
            // not-yet-loaded flag, so each table is read once. Several names differ from the table
            // passed on, for example 'Lieferant' reads 'Lieferanten' and 'Warengruppe' reads
            // 'Warenhauptgruppen'. An unknown name does nothing.
            if (Name == "Steuerschlüssel")
            {
                if (einmal)
                {
                    steuerschlüsselid = new IdZuordnung(MDNr, "Steuerschlüssel", false);
                    steuerschlüsselid.Lesen_();
                    steuerschlüsselid.LesenSchließen();
                }
            }
            if (Name == "Kostenstelle")
            {
                if (einmal)
                {
                    kostenstelleid = new IdZuordnung(MDNr, "Kostenstelle", false);
                    kostenstelleid.Lesen_();
                    kostenstelleid.LesenSchließen();
                }
            }

            if (Name == "Kostenträger")
            {
                if (einmal)
                {
                    kostentraegereid = new IdZuordnung(MDNr, "Kostentraeger", false);
                    kostentraegereid.Lesen_();
                    kostentraegereid.LesenSchließen();
                }
            }
            if (Name == "Sachkontenstamm")
            {
                if (einmal)
                {
                    kostenkonto = new IdZuordnung(MDNr, "Sachkontenstamm", false);
                    kostenkonto.Lesen_();
                    kostenkonto.LesenSchließen();
                }
            }
            if (Name == "Zahlungsbedingung")
            {
                if (einmal)
                {
                    zahlungsbedingungid = new IdZuordnung(MDNr, "Zahlungsbedingung", false);
                    zahlungsbedingungid.Lesen_();
                    zahlungsbedingungid.LesenSchließen();
                }
            }
            if (Name == "Lieferant")
            {
                if (einmal)
                {
                    lieferantid = new IdZuordnung(MDNr, "Lieferanten", false);
                    lieferantid.Lesen_();
                    lieferantid.LesenSchließen();
                }
            }
            if (Name == "Personal")
            {
                if (einmal)
                {
                    personalid = new IdZuordnung(MDNr, "Personal", false);
                    personalid.Lesen_();
                    personalid.LesenSchließen();
                }
            }
            if (Name == "Stuecklisten")
            {
                if (einmal)
                {
                    stuecklisten = new IdZuordnung(MDNr, "Stücklisten", false);
                    stuecklisten.Lesen_();
                    stuecklisten.LesenSchließen();
                }
            }
            if (Name == "Kunden")
            {
                if (einmal)
                {
                    Kunden_id = new IdZuordnung(MDNr, "Kunden", false);
                    Kunden_id.Lesen_();
                    Kunden_id.LesenSchließen();
                }
            }
            if (Name == "Warengruppe")
            {
                if (einmal)
                {
                    warenhauptid = new IdZuordnung(MDNr, "Warenhauptgruppen", false);
                    warenhauptid.Lesen_();
                    warenhauptid.LesenSchließen();
                }
            }
            if (Name == "Lieferanschrift")
            {
                if (einmal)
                {
                    lieferanschrift_id = new IdZuordnung(MDNr, "Lieferanschrift", false);
                    lieferanschrift_id.Lesen_();
                    lieferanschrift_id.LesenSchließen();
                }
            }
            if (Name == "Artikel")
            {
                if (einmal)
                {
                    artikel_id = new IdZuordnung(MDNr, "Artikel", false);
                    artikel_id.Lesen_();
                    artikel_id.LesenSchließen();
                }
            }
            if (Name == "HilfsSteuerschlüssel")
            {
                if (einmal)
                {
                    hilfssteuerschlüssel_id = new IdZuordnung(MDNr, "HilfsSteuerschlüssel", false);
                    hilfssteuerschlüssel_id.Lesen_();
                    hilfssteuerschlüssel_id.LesenSchließen();
                }
            }
            if (Name == "Zusatztexte")
            {
                if (einmal)
                {
                    // This lookup is built with client number '1' and 'Positionstexte', not with
                    // MDNr.
                    zusatztexte = new IdZuordnung("1", "Positionstexte", false);
                    zusatztexte.Lesen_();
                    zusatztexte.LesenSchließen();
                }
            }
            if (Name == "Kundengruppen")
            {
                if (einmal)
                {
                    kundengruppen = new IdZuordnung(MDNr, "Kundengruppen", false);
                    kundengruppen.Lesen_();
                    kundengruppen.LesenSchließen();
                }
            }
            if (Name == "User")
            {
                if (einmal)
                {
                    user_id = new IdZuordnung(MDNr, "User", false);
                    user_id.Lesen_();
                    user_id.LesenSchließen();
                }
            }
        }
        /// <summary>
        /// Enumeration of Enum-Items
        /// </summary>
        /// <param name="n"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public string Enum(string n, string values)
        {
            // Returns the empty string for an unknown n. For 'BN' and 'ZA', an unknown value
            // returns two single quotes, which the value builders replace with the column default.
            string ergebnis = "";
            int i;
            if (n == "BN")
            {

                if (values == "N")
                {
                    int nettoId = BruttoNetto.Netto.ID;
                    ergebnis = nettoId.ToString();
                }
                else if (values == "B")
                {
                    ergebnis = BruttoNetto.Brutto.ID.ToString();
                }
                else
                {
                    ergebnis = "''";
                }
            }
            else if (n == "ZA")
            {
                if (values == "0")
                {
                    // 'ZA' results are wrapped in single quotes; FielContentsAppendwK strips them
                    // again before adding its own quotes.
                    ergebnis = "'" + FiBuModul.Base.ZahlungsArt.Kein.ID + "'";
                }
                else if (values == "1" || values == "4")
                {
                    ergebnis = "'" + FiBuModul.Base.ZahlungsArt.Lastschrift.ID + "'";
                }
                else if (values == "2")
                {
                    ergebnis = "'" + FiBuModul.Base.ZahlungsArt.Scheck.ID + "'";
                }
                else if (values == "3" || values == "5")
                {
                    ergebnis = "'" + FiBuModul.Base.ZahlungsArt.Überweisung.ID + "'";
                }

                else
                {
                    ergebnis = "''";
                }

            }
            else if (n == "BPT")
            {
                 i = 0;
                // Code 1 or 2 gives 10, 3 gives 30, 4 gives 20, and anything else gives 10. The
                // result is returned as plain text without quotes.
                if (values == "1" || values == "2")
                {
                    
                    i = 10;
                    
                }
                else if (values == "3")
                {
                    
                    i = 30;
                    
                }
                else if (values == "4")
                {
                   
                    i = 20;
                    
                }
                else
                {
                   
                    i = 10;
                   
                }
                ergebnis = i.ToString();

            }
            return ergebnis;
        }
        /// <summary>
        /// Kontrolle, ob in den aufgezielten Tabellen keine Datensätze oder nur eine Voreinstellung enthalten sind.
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="nummer"></param>
        /// <returns></returns>
        public int CheckOfEmtyTable(string tablename, string nummer = null)
        {
            // Returns 1 when the table counts as empty and 0 otherwise. The nummer parameter hides
            // the field of the same name and only picks a partner-type filter: 'kunden' counts
            // customer rows and 'lieferanten' counts supplier rows.
            string anzahl =null;
            if (nummer == "kunden")
            {
                anzahl = dbConn.gettext("select count(*) from " + tablename + " where etyp='" + FiBuModul.Base.GeschäftspartnerTyp.Kunde.ID + "'");
               
                
            }
            else if (nummer == "lieferanten")
            {
                anzahl = dbConn.gettext("select count(*) from " + tablename + " where etyp='" + FiBuModul.Base.GeschäftspartnerTyp.Lieferant.ID + "'");
                
            }
            else 
            {
                anzahl = dbConn.gettext("select count(*) from " + tablename);
            }

            // Example: the kunden table with one row returns 1 and with two rows returns 0. Any
            // other table returns 1 only when it has zero rows.
            if (tablename == "basisartikel" || tablename=="personal" || tablename=="kunden")
            {
                
                if (int.Parse(anzahl) <= 1) // Wird benötigt, da in Zephir eine Voreinstellung von einem Datensatz angelegt wird
                {
                    return 1;
                    
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                
                if (int.Parse(anzahl) < 1)
                {
                    return 1;
                    
                }
                else
                {
                    return 0;
                }
            }

          

        }
        /// <summary>
        /// Lesen von Voreinstellungen aus der Datenbank
        /// </summary>
        /// <param name="table"></param>
        /// <param name="idx"></param>
        /// <param name="id"></param>
        /// <param name="where"></param>
        public void GetVoreinstellung(string table, int idx, int id,string where)
        {
            // Runs one query per filled slot, reading that column from the row where the column
            // named by where equals id. gettext's result is stored in vorein[idx, i] as returned.
            string voreinstellung="";
            int spaltenanzahl = zaehler[idx];
            for (int i = 0; i < spaltenanzahl; i++)
            {
                voreinstellung = dbConn.gettext("select " + name[idx, i] + " from " + table + " where "+where+"=" + id + "");
                vorein[idx, i] = voreinstellung;
            }
        }
        /// <summary>
        /// Kurzbeschreibung des Mandanten
        /// </summary>
        /// <param name="n"></param>
        /// <param name="dateipfad"></param>
        /// <returns></returns>
        public string MandantInfo(string n,string dateipfad)
        {
            // Scans a comma-separated file for lines whose first field equals n and returns the
            // third field with character 127 trimmed from both ends. When several lines match, the
            // last one wins.
            string item="";
            string Mandant="";
            StreamReader Reader = new StreamReader(dateipfad, Encoding.GetEncoding(1252));
            if (Reader != null)
            {
                while (item != null)
                {
                    item = Reader.ReadLine();

                    if (item == null)
                    {
                        break;

                    }

                    string[] split = item.Split(',');

                    if (split[0] == n)
                    {
                        item = split[2];
                        item = item.TrimStart('\x7F');
                        item = item.TrimEnd('\x7F');
                     
                        Mandant = item;
                    }
                }


                Reader.Close();
                // No match returns a German message text in place of a name, so callers can only
                // tell the two apart by the content.
                if (Mandant == "")
                {
                    Mandant = "Mandant wurde nicht gefunden!";
                }
            }
            else
            {
                Mandant = "Datei wurde nicht gefunden. Prüfen sie bitte die Pfadangabe!";
                
            }

            return Mandant;

        }
        /// <summary>
        /// Schlüssel, dem die jeweiligen Tabellenbezeichner folgen.
        /// </summary>
        public void NummerFuerZusatztexte()
        {
            // Pads to three digits: '7' becomes '007' and '42' becomes '042'. A number of any
            // other length leaves nu unchanged.
            if (MDNr.Length == 1)
            {
                nu = "00" + MDNr;
            }
                
            else if (MDNr.Length == 2)
            {
               nu = "0" + MDNr;
            }
                
            else if (MDNr.Length == 3)
            {
               nu = MDNr;
            }
               

        }
        /// <summary>
        /// LEsen des Textes aus der dafür vorgesehene Datei
        /// </summary>
        /// <param name="pfad"></param>
        /// <param name="rtf"></param>
        /// <param name="sonstigertext"></param>
        /// <returns></returns>
        public string GetZusatztext(string pfad,bool rtf,string sonstigertext)
        {
            
            // Returns the file text from its second line on, with empty lines skipped and each
            // kept line ended by CRLF. The text is optionally preceded by sonstigertext and a
            // CRLF, then escaped, after RTF conversion when rtf is true.
            StringBuilder gesammelterText = new StringBuilder(10000);
            string item = "";
            bool erste=true;

            StreamReader Reader = new StreamReader(pfad.ToString(), Encoding.GetEncoding(850));
            while (item != null)
            {
                item = Reader.ReadLine();
                if (item == null)
                {
                    break;

                }

                // The first line of the file is always dropped.
                if (erste == true)
                {
                    erste = false;
                    continue;
                }
                
                

                if (item == "")
                {
                    continue;
                }

                gesammelterText.Append(item);
                gesammelterText.Append("\r\n");

            }
          
            Reader.Close();

            // item is null here after the loop, so without sonstigertext the concatenation below
            // yields just the collected text.
            if (sonstigertext != null && sonstigertext != "")
            {
                item = sonstigertext + "\r\n";
            }

            // Example: lines 'Head', 'A', '', 'B' with sonstigertext 'X' give 'X', CRLF, 'A',
            // CRLF, 'B', CRLF before escaping.
            item = item + gesammelterText.ToString();

            // An empty result is returned as the empty string, with no conversion.
            if (item != "")
            {
                if (rtf == true)
                {
                    item = DbTools.Escape(Converter.ConvertTextToRtf(item));

                }
                else
                {
                    item = DbTools.Escape(item);

                }

            }
           
          
            gesammelterText.Length = 0;
            return item;
        }

        public string GetValueFromTabelleWithWhereClausel(string tabelle, string spalte, string wherespalte, string where)
        {
            // Returns the single value of spalte for the row where wherespalte equals the escaped
            // value. A null comparison value is treated as the empty string.
            return dbConn.gettext("select " + spalte + " from " + tabelle + " where " + wherespalte + "='"+ DbTools.Escape(where ?? "") + "'");    
        }

        /// <summary>
        /// Anzeige der NEUEN id's aus den Tabellen, in die importiert wurde zum Zweck der Datenkonsistenz
        /// </summary>
        /// <param name="n"></param>
        /// <param name="values"></param>
        /// <returns></returns>
        public Info Zuordnung(string n, string values)
        {
            // Keys are upper-cased before lookup. Each code loads its table on first use through
            // its flag and looks the key up; any exception yields an Info whose neuID and Text are
            // 'NULL'. An unknown code returns the fresh Info untouched.
            Info info;
            values = values.ToUpper();
            info = new Info();

            if (n == "P")
            {
                IDZuordnungLesen("Personal", P);

                try
                {
                    info = (Info)personalid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                // The flag is cleared even when the lookup failed, so this instance never reloads
                // the table.
                P = false;
            }
            else if (n == "KU")
            {
                IDZuordnungLesen("Kunden", KU);

                try
                {
                    info = (Info)Kunden_id.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                KU = false;
            }
            else if (n == "L")
            {
                IDZuordnungLesen("Lieferant", L);

                try
                {
                    info = (Info)lieferantid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                L = false;
            }
            else if (n == "WA")
            {
                IDZuordnungLesen("Warengruppe", WA);
                try
                {
                    info = (Info)warenhauptid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                WA = false;
            }
            else if (n == "SUE")
            {
                IDZuordnungLesen("Stuecklisten", SUE);

                try
                {
                    info = (Info)stuecklisten.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                SUE = false;
            }
            else if (n == "Z")
            {
                IDZuordnungLesen("Zahlungsbedingung", Z);

                try
                {
                    info = (Info)zahlungsbedingungid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                Z = false;
            }
            else if (n == "K")
            {
                IDZuordnungLesen("Kostenstelle", K);

                try
                {
                    info = (Info)kostenstelleid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                K = false;
            }
            else if (n == "KT")
            {
                IDZuordnungLesen("Kostenträger", KT);

                try
                {
                    info = (Info)kostentraegereid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                KT = false;
            }
            else if (n == "S")
            {
                IDZuordnungLesen("Sachkontenstamm", S);

                try
                {
                    info = (Info)kostenkonto.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                S = false;
            }
            // This starts a second if chain instead of continuing the else-if; since n holds one
            // value, only one branch still runs.
            if (n == "SM")
            {
                IDZuordnungLesen("Steuerschlüssel", StSchl);

                try
                {
                    info = (Info)steuerschlüsselid.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                StSchl = false;
            }
            else if (n == "A")
            {
                IDZuordnungLesen("Artikel", A);
                // An empty key or '*' gives NULL without any lookup.
                if (values != "" && values != "*")
                {
                    try
                    {
                        info = (Info)artikel_id.id[values];
                    }
                    catch
                    {
                        info.neuID = "NULL";
                        info.Text = "NULL";
                    }
                }
                else
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                A = false;

            }
            else if (n == "LA")
            {
                IDZuordnungLesen("Lieferanschrift", LA);

                try
                {
                    info = (Info)lieferanschrift_id.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                LA = false;
            }
            else if (n == "HS")
            {
                IDZuordnungLesen("HilfsSteuerschlüssel", HS);
                try
                {
                    info = (Info)hilfssteuerschlüssel_id.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                HS = false;
                
            }
            else if (n == "PO")
            {
                IDZuordnungLesen("Zusatztexte", PO);
                try
                {
                    info = (Info)zusatztexte.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                PO = false;
                
            }
            else if (n == "KG")
            {
                IDZuordnungLesen("Kundengruppen", KG);
                try
                {
                    info = (Info)kundengruppen.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                KG = false;
                
            }
            else if (n == "U")
            {
                IDZuordnungLesen("User", U);
                try
                {
                    info = (Info)user_id.id[values];
                }
                catch
                {
                    info.neuID = "NULL";
                    info.Text = "NULL";
                }
                U = false;

            }
    
            return info;
        }
        #endregion

        #region Anrede-Splitter

        public static void Init_SL()
        {
            // Rebuilds both static lists from the Anrede and Titel tables through the current
            // user's connection rather than dbConn. The keys are the texts and the values are the
            // IDs.
            sl1 = new SortedList();
            sl2 = new SortedList();
            
            try
            {
                DB_Connection conn = User.Current.Datenbankverbindung;
                using (DataReaderEx anredeReader = conn.getResultReaderEx("SELECT AnredeID,aAnrede FROM Anrede"))
                {
                    while (anredeReader.Read())
                    {
                        // SortedList.Add throws on a duplicate key; the catch below then leaves
                        // the lists only partly filled.
                        sl1.Add(anredeReader.GetString(1), anredeReader.GetInt32(0));
                    }
                }
                using (DataReaderEx titelReader = conn.getResultReaderEx("SELECT TitelID,aTitel FROM Titel"))
                {
                    while (titelReader.Read())
                    {
                        sl2.Add(titelReader.GetString(1), titelReader.GetInt32(0));
                    }
                }
                
                // Adds spelling aliases that point to the IDs of 'Herr' and 'Frau'. If either
                // entry is missing from the table, the cast throws and the remaining aliases are
                // not added.
                int anredeId = (int)sl1["Herr"];
                if (!sl1.ContainsKey("Herrn"))
                    sl1.Add("Herrn", anredeId);
                if (!sl1.ContainsKey("Hr."))
                    sl1.Add("Hr.", anredeId);
                if (!sl1.ContainsKey("Mr."))
                    sl1.Add("Mr.", anredeId);

                anredeId = (int)sl1["Frau"];
                if (!sl1.ContainsKey("Fr."))
                    sl1.Add("Fr.", anredeId);
                if (!sl1.ContainsKey("Mrs."))
                    sl1.Add("Mrs.", anredeId);
                if (!sl1.ContainsKey("Nrs."))
                    sl1.Add("Nrs.", anredeId);
            }
            catch (Exception ex)
            {
                // The error is reported, not rethrown. sl1 is already non-null at this point, so
                // Anrede_Splitter will not retry the load and works with whatever the lists hold.
                ZephirEvents.Notification(
                    ex,
                    WindowsControlLibrary.Globalization.Sprachtools.Translate("Anrede_Splitter")
                );
            }
        }
            /// <summary>
            /// Result of Anrede_Splitter; the IDs stay 0 and the texts stay empty for any part that
            /// was not found.
            /// </summary>
            public class anrede_struct
            {
                public string anrede = "";
                public int anrede_id = 0;
                public string titel = "";
                public int titel_id = 0;
                public string vname = "";
                public string nname = "";
            }

            /// <summary>
            /// Splits a name string into salutation, title, first name and last name by looking
            /// words up in the static lists, which are loaded on first use.
            /// </summary>
            public anrede_struct Anrede_Splitter(string raw)
            {
                if (sl1 == null)
                    Init_SL();

                anrede_struct ret = new anrede_struct();
                raw = raw.Trim();
                // Collapses runs of blanks before the string is split on single spaces.
                raw = raw.Replace("   ", " ");
                raw = raw.Replace("  ", " ");
                string[] zelle = raw.Split(' ');
                int idx = 0;

                //Anrede abspalten
                if (zelle.Length <= idx)
                    return ret;

                // Only the first word can be a salutation, and it is matched case-sensitively, so
                // 'Herr' matches but 'herr' does not.
                if (sl1.ContainsKey(zelle[idx]))
                {
                    ret.anrede = zelle[idx];
                    ret.anrede_id = (int)sl1[ret.anrede];
                    idx++;
                }


                //Titel abspalten
                if (zelle.Length <= idx)
                    return ret;

                if (sl2.ContainsKey(zelle[idx]))
                {
                    int lastIndex = idx;
                    string titel = "";
                    // Extends the title word by word while the joined text is still a key, for
                    // example 'Prof. Dr.' if that exact text is listed. The loop never takes the
                    // last word, so one word always remains for the surname; 'Herr Dr.' therefore
                    // yields the last name 'Dr.'.
                    while (lastIndex + 1 < zelle.Length)
                    {
                        titel += ' ' + zelle[lastIndex];
                        titel = titel.Trim();
                        if (!sl2.ContainsKey(titel))
                        {
                            break;
                        }
                        ret.titel = titel;
                        ret.titel_id = (int)sl2[titel];
                        lastIndex++;
                    }
                    // idx moves past the title words, also when every word up to the last is one.
                    idx = lastIndex;
                }

                if (zelle.Length <= idx)
                {
                    return ret;
                }
                // Every word except the last is appended to the first name.
                while (idx + 1 < zelle.Length)
                {
                    ret.vname = ret.vname + ' ' + zelle[idx];
                    idx++;
                }
                ret.vname = ret.vname.TrimStart();
                if (zelle.Length <= idx)
                {
                    return ret;
                }

                //Kommt vorher ein Komma?
                if (ret.vname.IndexOf(',') == -1)
                {
                    // Example: 'Herr Dr. Vorname Nachname' gives salutation Herr, title Dr. if
                    // listed, first name Vorname and last name Nachname.
                    ret.nname = zelle[idx];
                }
                else
                {
                    // A comma marks the 'surname, first name' order: 'Frau Nachname, Vorname'
                    // gives last name Nachname and first name Vorname.
                    ret.nname = ret.vname.TrimEnd(',');
                    ret.vname = zelle[idx];
                }

                return ret;
            }
      #endregion
        /// <summary>
        /// Wird von Transferdateilesen() nach jedem eingelesenen Block von Datensätzen aufgerufen; führt den jeweiligen Import-Transaktionsvorgang aus.
        /// </summary>
        protected virtual void Datenbanktransaktion()
        {

        }
        /// <summary>
        /// beim Import überschreibbare Methode, die nach dem Lesen der Transferdatei aufgerufen wird
        /// gibt Lesereader wieder frei
        /// </summary>
        public virtual void AllesSchließen()
        {

        }
        /// <summary>
        /// beim Import-men überschiebbare Methode für die Datenbankoperationen vor der Transferdateileseroutine (z.B. für Truncate).
        /// </summary>
        protected virtual void ImportVorbereiten()
        {

            // An override that neither calls this base method nor calls Transferdateilesen itself
            // stops the import before any data is read.
            this.Transferdateilesen();

        }
      
        /// <summary>
        /// Anfügen der Informationen unter Update
        /// </summary>
        /// <param name="query"></param>
        /// <param name="idx"></param>
        /// <param name="z"></param>
        /// <param name="list"></param>
        /// <param name="id"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public StringBuilder UpdateBuild(StringBuilder query, int idx, int z,string[,] list,string id,string row)
        {
            // Appends 'column=value' pairs for every filled slot of table idx, taken from row z of
            // the list passed in, which hides the field. It then adds ' where row=id', appending
            // to and returning the caller's builder.
            int spaltenanzahl = zaehler[idx];
            StringBuilder query1 = new StringBuilder();
            query1 = query;
            string wert = "";
            bool erzeugtkomma = false;

            // With no filled slots or a null id nothing is appended, not even the where clause.
            if (spaltenanzahl != 0 && id != null)
            {
                for (int i = 0; i < spaltenanzahl; i++)
                {
                    if (erzeugtkomma == true)
                    {
                        query1.Append(",");
                    }
                    erzeugtkomma = true;

                    query1.Append(name[idx, i].ToString());
                    query1.Append("=");
                    

                    wert = list[z, nummer[idx, i]];
                    // A preset replaces a value only when the value is empty and bvorein is set.
                    if (wert == "" && (bvorein == true))
                    {
                        wert = vorein[idx, i];

                    }
                    if (wert == "''")
                    {
                        wert = defaul[idx, i];
                    }

                    if (datentyp[idx, i] == "s")
                    {
                        if (wert != null)
                        {
                            wert = DbTools.Escape(wert);
                        }
                        else
                        {
                            wert = "''";
                        }

                    }

                    // Unlike FieldContentsAppend, any date value other than ten blanks or an empty
                    // string is parsed, with no leading-digit test.
                    if (datentyp[idx, i] == "d" && wert != "          " && wert != "")
                    {
                        wert = DB_Connection.DateToDBString(DateTime.Parse(wert));

                    }
                    else if (wert == "          " || (datentyp[idx, i] == "d" && wert == "")) //Überprüfung der leeren Datumswerte
                    {
                        wert = "NULL";
                    }

                    if (wert != "NULL")
                    {
                        if (datentyp[idx, i] != "s" && wert != null)
                        {
                            wert = DbTools.Escape(wert);
                        }
                        query1.Append("'" + wert + "'");

                    }
                    else
                    {
                        query1.Append("NULL");


                    }

                }
            }
            if (erzeugtkomma == true)
            {
                // The key is escaped and quoted, so row 'id' with id '17' appends " where
                // id='17'".
                query1.Append(" where " + row + "='" + DbTools.Escape(id) + "'");
            }
           
            return query1;
        }
        /// <summary>
        /// Lesen der ID der aktuellen Zeile
        /// </summary>
        /// <param name="tablename"></param>
        /// <param name="row"></param>
        /// <param name="spalte"></param>
        /// <param name="where"></param>
        /// <returns></returns>
        public string GetID(string tablename,string row, string spalte,string where)
        {
            // Returns the value of row for the first matching row where spalte equals the escaped
            // value, or null. The result is also stored in the ID field.
            ID = dbConn.gettext("select " + row + " from " + tablename + " where " + spalte + "='" + DbTools.Escape(where ?? "") + "'");

            if (ID != null)
            {
                return ID.ToString();

            }
            
                return null;
          

        }

    }
}
