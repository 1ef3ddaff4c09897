using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;


namespace WaWi.Artikel.Lieferantenkatalog
{
    /// <summary>
    /// Klasse für die Analyse des Lieferantenkataloges mit einer vom Anwender definierten Struktur!
    /// </summary>
    public class BenutzerdefinierteNorm : LieferantenkatalogModul.NormBasisklasse
    {
        #region --- Zwischenspeicher-Variablen ---

        private class SatzTyp
        {
            /// <summary>
            /// Satztyp - Kennung $
            /// </summary>
            public string Satztyp;

            /// <summary>
            /// die Satzdefinition der Satzes
            /// </summary>
            public string SatzDefinition;

            /// <summary>
            /// ist ein eventuelles Vorkommen(eventuell doppelt)
            /// </summary>
            public bool Vorkommen;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="Satztyp">Satztypkennung</param>
            /// <param name="SatzDefinition">Satzdefinition</param>
            /// <param name="Vorkommen">Vorkommen des Satzes</param>
            public SatzTyp(string Satztyp, string SatzDefinition, bool Vorkommen)
            {
                this.Satztyp = Satztyp;
                this.SatzDefinition = SatzDefinition;
                this.Vorkommen = Vorkommen;
            }
        }

        /// <summary>
        /// speichert die Indexe der Hauptsätze, der den Artikelnummern
        /// oder die Barcodes enthaltenden Sätze!
        /// </summary>
        private ArrayList HauptSätzeIndex = new ArrayList();

        /// <summary>
        /// Liste für alle gültigen Kürzel
        /// </summary>
        private ArrayList Kürzel = new ArrayList();

        /// <summary>
        /// Liste aller Sätze
        /// </summary>
        private ArrayList Sätze = new ArrayList();

        /// <summary>
        /// Liste der Satztypen
        /// </summary>
        private ArrayList SätzeVerwendet = new ArrayList();

        /// <summary>
        /// Liste der Vorkommen
        /// </summary>
        /// <seealso cref="SatzTyp"/>
        private bool[] EinfachMehrfach;

        /// <summary>
        /// ist wahr wenn Bruttopreise nicht in Cent definiert werden
        /// </summary>
        private bool Preisformat;

        /// <summary>
        /// ist wahr wenn Rabatte nicht in Prozent definiert werden
        /// </summary>
        private bool Rabattformat;
        #endregion

        #region --- Public ---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public BenutzerdefinierteNorm() { }

        /// <summary>
        /// Returns 100 when prices are given in cents, so a raw value of 1999 becomes 19.99. It
        /// returns 1 when prices are already full amounts.
        /// </summary>
        private byte GetPreisfaktor
        {
            get
            {
                if (Preisformat) return 1;
                return 100;
            }
        }

        /// <summary>
        /// Returns 100 for percent discounts and 1 for decimal discounts.
        /// </summary>
        private byte GetRabattfaktor
        {
            get
            {
                if (Rabattformat) return 1;
                return 100;
            }
        }

        /// <summary>
        /// wird verwendet wenn man keine Satztypkennungen definiert hat, muss aber verwendet werden!
        /// </summary>
        private string[] Satzdefinition;
        #endregion

        
        /// <summary>
        /// zeigt oder setzt ob Satztypen verwendet werden sollen
        /// </summary>
        private bool satztypenVerwenden = true;
        public override bool SatztypenVerwenden
        {
            get { return satztypenVerwenden; }
            set { satztypenVerwenden = value; }
        }

        #region --- Klasseneigenschaften ---

        /// <summary>
        /// Kennung für Verwendung der Hauptkennung (#)
        /// </summary>
        public override char KennungVerweis
        {
            get { return VerweisKennung; }
        }

        /// <summary>
        /// Kennung für Verwendung der Kürzel (&)
        /// </summary>
        public override char KennungKürzel
        {
            get { return KürzelKennung; }
        }

        /// <summary>
        /// Kennung für Verwendung der Satztypen ($)
        /// </summary>
        public override char KennungSatztyp
        {
            get { return SatztypKennung; }
        }
        #endregion

        private const Char KürzelKennung = '&';
        private const Char SatztypKennung = '$';
        private const Char VerweisKennung = '#';

        /// <summary>
        /// setzt oder lesen des benutzerdefinierten Trennzeichens
        /// </summary>
        private char trennzeichen = ';';
        public override char Trennzeichen
        {
            get { return trennzeichen; }
            set { trennzeichen = value; }
        }

        #region --- Analysieren ---

        /// <summary>
        /// analysiert die Daten mit den eventuell verwendeten Satztypen und ordnet diese den Listen zu!
        /// </summary>
        /// <param name="TotalHauptsatzIndex">Hauptsatzindex</param>
        private void AnalysiereSätze(short TotalHauptsatzIndex)
        {
            // -1 means Laden found no "$$" main type, so no line can drive the article build.
            if (TotalHauptsatzIndex == -1) return; //es konnte kein Hauptsatz gefunden werden

            progressbar = progress(Sprachtools.Translate("Daten werden verarbeitet..."), ((ArrayList)Sätze[TotalHauptsatzIndex]).Count);

            anzahlArtikel = 0;
            Satzdefinition = null;
            EinfachMehrfach = null;

            // Every line of the driving main type produces one candidate article. Candidates whose
            // article number ends up empty are dropped at line 267.
            for (int zahl = 0; zahl < ((ArrayList)Sätze[TotalHauptsatzIndex]).Count; zahl++)
            {
                progressbar.Increment(1);
                Klasse_Daten Neu = new Klasse_Daten();
                //Hauptsatz zuerst setzen!
                Hsätze(ref Neu, ((ArrayList)Sätze[TotalHauptsatzIndex])[zahl].ToString(), ((SatzTyp)SätzeVerwendet[TotalHauptsatzIndex]).SatzDefinition.Split(trennzeichen), TotalHauptsatzIndex);

                // SuchListe lists the other main-type indexes that still have to be matched. -1
                // marks an entry as done, and the driving type is marked done from the start.
                Int32[] SuchListe = new Int32[HauptSätzeIndex.Count]; //speichert unbearbeitete Indexe
                int SuchListenWert = 0;

                //die SuchListe füllen!
                foreach (int EinIndex in HauptSätzeIndex)
                {
                    if (EinIndex == TotalHauptsatzIndex) SuchListe[SuchListenWert++] = -1;
                    else SuchListe[SuchListenWert++] = EinIndex;
                }

                int SuchIndex = 0;
                int SuchIndexVorher = -1;
                // This repeats until every entry is -1, or until a pass marks no further entry:
                // an entry whose layout has neither code, or whose key stays null, is then left
                // out. Order matters here: a type matched by barcode can fill in the article
                // number, and a later pass can then match further types by that number.
                while (SuchIndex != SuchListe.Length && SuchIndex != SuchIndexVorher)
                { //suche alle Hauptsätze aller Satztypen
                    SuchIndexVorher = SuchIndex;
                    SuchIndex = 0;
                    for (int SuchIndex2 = 0; SuchIndex2 < SuchListe.Length; SuchIndex2++)
                    {
                        if (SuchListe[SuchIndex2] == -1) SuchIndex++; //schon bearbeitet
                        else
                        {
                            string[] ListeSatzdefinition = ((SatzTyp)SätzeVerwendet[SuchListe[SuchIndex2]]).SatzDefinition.Split(trennzeichen);
                            int IndexArtikelnummer = -1; //Index für Artikelnummer oder
                            int IndexBarcode = -1;       //Barcode in Satzdefinition

                            // The loop stops at the article-number column, so that column is
                            // preferred. When both columns exist, matching uses the article number
                            // only.
                            for (int dummy = 0; dummy < ListeSatzdefinition.Length; dummy++)
                            {
                                if (ListeSatzdefinition[dummy] == KürzelKennung + GetKürzel(0, false))
                                {//Artikelnummernindex gefunden
                                    IndexArtikelnummer = dummy;
                                    break;
                                }
                                else if (ListeSatzdefinition[dummy] == KürzelKennung + GetKürzel(1, false))
                                {//BarcodeIndex gefunden
                                    IndexBarcode = dummy; //Löschen des Indexes verhindern
                                }
                                else if (IndexArtikelnummer != -1 && IndexBarcode != -1) break;
                            }

                            // Matching happens only when the candidate already has a value for
                            // that key. Otherwise the type stays unmarked and is retried on the
                            // next pass.
                            if (Neu.artikelnummer != null && IndexArtikelnummer != -1)
                            {
                                // Index starts at 0, so SucheSatzInListe moves Index past each
                                // match. That lets the loop find further lines with the same key
                                // in a multi-occurrence type.
                                int Index = 0; //muss immer übergeben werden(wichtig für das Löschen)!
                                string s_hlp;
                                do
                                { //wegen eventueller Mehrfachsätzen die selbe Artikelnummer betreffend(also solche Sätze so lange
                                    //bearbeiten bis keine mehr gefunden werden konnten!
                                    s_hlp = SucheSatzInListe(SuchListe[SuchIndex2], IndexArtikelnummer, Neu.artikelnummer.Trim(), ref Index);
                                    // The matched line is merged with the same routine as the main
                                    // line, so its cross-references are followed too.
                                    if (s_hlp != null) Hsätze(ref Neu, s_hlp, ListeSatzdefinition, SuchListe[SuchIndex2]);
                                } while (((SatzTyp)SätzeVerwendet[SuchListe[SuchIndex2]]).Vorkommen && s_hlp != null);

                                SuchListe[SuchIndex2] = -1;
                                SuchIndex++;
                            }
                            else if (Neu.eanNummer != null && IndexBarcode != -1)
                            {
                                int Index = 0; //muss immer übergeben werden(wichtig für das Löschen)!
                                string s_hlp;
                                do
                                { //wegen eventueller Mehrfachsätzen den selben Barcode betreffend(also solche Sätze so lange
                                    //bearbeiten bis keine mehr gefunden werden konnten!
                                    s_hlp = SucheSatzInListe(SuchListe[SuchIndex2], IndexBarcode, Neu.eanNummer.Trim(), ref Index);
                                    if (s_hlp != null) Hsätze(ref Neu, s_hlp, ListeSatzdefinition, SuchListe[SuchIndex2]);
                                } while (((SatzTyp)SätzeVerwendet[SuchListe[SuchIndex2]]).Vorkommen && s_hlp != null);

                                SuchListe[SuchIndex2] = -1;
                                SuchIndex++;
                            }
                        }
                    }
                }
                //fehlende Werte abfangen
                if (!string.IsNullOrEmpty(Neu.artikelnummer))
                {
                    if (Neu.einheit == null)
                        Neu.einheit = "";

                    // The net price is gross minus the discount. rabattfaktor has already been
                    // divided by GetRabattfaktor in SetWerte. Example: with the percent format,
                    // R=10 gives rabattfaktor 0.1, and the net price is brutto - brutto*0.1.
                    if (Neu.rabattfaktor == 0) Neu.preis_netto = Neu.preis_brutto;
                    else Neu.preis_netto = Neu.preis_brutto - Neu.preis_brutto * Neu.rabattfaktor;

                    Add(Neu);
                    anzahlArtikel++;
                }
            }
            // The progress bar's parent container is hidden and disposed here, so each run must
            // create a new one.
            progressbar.Parent.Visible = false;
            progressbar.Parent.Dispose();
        }
        #endregion

        #region --- Löschen ---

        protected override void delete_all()
        {
            Sätze.Clear();
            SätzeVerwendet.Clear();
            HauptSätzeIndex.Clear();
            Satzdefinition = null;
        }
        #endregion

        /// <summary>
        /// eigentliche Funktion zum Öffnen und Analysieren der Normdatei
        /// </summary>
        /// <param name="FileName">Name der Normdatei</param>
        /// <returns></returns>
        public override bool FileName(string FileName)
        {
            return Laden(FileName);
        }

        /// <summary>
        /// gibt das Kürzel wenn möglich wieder
        /// </summary>
        /// <param name="Index">Index des Kürzels</param>
        /// <param name="AusgabeKennung">Kennung voranstellen(KennungKürzel)</param>
        /// <returns></returns>
        private string GetKürzel(Int16 Index, bool AusgabeKennung)
        {
            foreach (KürzelClass Alias in Kürzel)
            {
                if (Alias.Index == Index)
                {
                    if (AusgabeKennung) return KürzelKennung.ToString() + Alias.Alias;
                    return Alias.Alias;
                }
            }
            return null;
        }

        /// <summary>
        /// gibt die Liste der Kürzel wieder
        /// </summary>
        /// <returns></returns>
        public override ArrayList getKürzelList()
        {
            // Each call appends the whole table again without clearing it first. GetKürzel takes
            // the first match, so the results stay consistent. The numeric indexes are what
            // SetWerte switches on, and they must stay in step with it.
            Kürzel.Add(new KürzelClass(@"A", Sprachtools.Translate("Artikelnummer"), 0));
            Kürzel.Add(new KürzelClass(@"BC", Sprachtools.Translate("Barcode"), 1));
            Kürzel.Add(new KürzelClass(@"B", Sprachtools.Translate("Bruttopreis"), 2));
            Kürzel.Add(new KürzelClass(@"DI", Sprachtools.Translate("Datei Infotext"), 3));
            Kürzel.Add(new KürzelClass(@"D", Sprachtools.Translate("Datum"), 4));
            Kürzel.Add(new KürzelClass(@"E", Sprachtools.Translate("Einheit"), 5));
            Kürzel.Add(new KürzelClass(@"HW", Sprachtools.Translate("Hauptwarengruppe"), 6));
            Kürzel.Add(new KürzelClass(@"N", Sprachtools.Translate("Nettopreis"), 7));
            Kürzel.Add(new KürzelClass(@"K1", Sprachtools.Translate("Kurztext1"), 8));
            Kürzel.Add(new KürzelClass(@"K2", Sprachtools.Translate("Kurztext2"), 9));
            Kürzel.Add(new KürzelClass(@"L", Sprachtools.Translate("Langtext"), 10));
            Kürzel.Add(new KürzelClass(@"MC", Sprachtools.Translate("Matchcode"), 11));
            Kürzel.Add(new KürzelClass(@"P", Sprachtools.Translate("Preis pro Stück"), 12));
            Kürzel.Add(new KürzelClass(@"R", Sprachtools.Translate("Rabatt"), 13));
            Kürzel.Add(new KürzelClass(@"UW", Sprachtools.Translate("Unterwarengruppe"), 14));
            Kürzel.Add(new KürzelClass(@"V", Sprachtools.Translate("Verpackungsmenge"), 15));
            Kürzel.Add(new KürzelClass(@"W", Sprachtools.Translate("Währung"), 16));
            Kürzel.Add(new KürzelClass(@"K", Sprachtools.Translate("Katalog Seite"), 17));
            Kürzel.Add(new KürzelClass(@"PZ", Sprachtools.Translate("Preiskennzeichen"), 18));
            Kürzel.Add(new KürzelClass(@"RI", Sprachtools.Translate("Rabatt Infotext"), 19));
            Kürzel.Add(new KürzelClass(@"KA", Sprachtools.Translate("Kostenart"), 20));
            Kürzel.Add(new KürzelClass(@"RN", Sprachtools.Translate("Referenznummer"), 21));
            Kürzel.Add(new KürzelClass(@"AA", Sprachtools.Translate("alternative Artikelnummer"), 22));
            return Kürzel;
        }

        /// <summary>
        /// durchsucht alle Sätze(nach dem Hauptsatz) und trägt die Daten in die angegebene Datenstruktur ein!
        /// </summary>
        /// <param name="Neu">Datenstruktur die gefüllt werden soll</param>
        /// <param name="Zeile">aktuelle Zeile im Satzvorrat</param>
        /// <param name="ListeSatzDefinition">Satzdefinitionsliste für den aktuellen Satz</param>
        /// <param name="HauptsatzIndex">Index des Hauptsatzes</param>
        private void Hsätze(ref Klasse_Daten Neu, string Zeile, string[] ListeSatzDefinition, int HauptsatzIndex)
        { //es können auch Zeilen fehlen!!!!
            // A line may have fewer columns than the layout. Later steps check Zahl against
            // ListeZeile.Length before reading a column.
            string[] ListeZeile = Zeile.Split(trennzeichen);

            for (int Zahl = 0; Zahl < ListeSatzDefinition.Length; Zahl++)
            {
                if (ListeSatzDefinition[Zahl] != "")
                {
                    switch (ListeSatzDefinition[Zahl][0])
                    {
                        // A reference field in this record is matched against the reference
                        // columns of every record type. Only the lowercase form of this name is
                        // compared, so "#X" matches a type that defines "#x".
                        case VerweisKennung:
                            if (Zahl < ListeZeile.Length)
                            { //also nicht irgendwelche Leerzeichen am Ende verwendet wurden!
                                string Test;
                                bool LöschenUnterbinden = false;
                                int IndexSatzTyp = -1;

                                foreach (SatzTyp EinSatzTyp in SätzeVerwendet)
                                {
                                    string[] Liste = EinSatzTyp.SatzDefinition.Split(trennzeichen);
                                    IndexSatzTyp++;

                                    for (int Zahl2 = 0; Zahl2 < Liste.Length; Zahl2++)
                                    {
                                        if (Liste[Zahl2] != null && Liste[Zahl2] != "" && Liste[Zahl2][0] == VerweisKennung &&
                                            ListeSatzDefinition[Zahl].Remove(0, 1).ToLower() == Liste[Zahl2].Remove(0, 1))//Verweis von
                                        {
                                            Test = ListeZeile[Zahl];
                                            // An empty reference value ends the search over all
                                            // types. Otherwise it would pull in every line whose
                                            // reference column is empty too.
                                            if (Test == null || Test == "")
                                            {
                                                LöschenUnterbinden = true;
                                                break;
                                            }
                                            VerweisSätze(ref Neu, ListeZeile[Zahl], Liste, IndexSatzTyp, Zahl2, EinSatzTyp.Vorkommen);
                                        }
                                    }
                                    if (LöschenUnterbinden) break;
                                }
                            }
                            break;
                        case KürzelKennung: //Kürzelauswertung
                            // Zahl is passed by reference because SetWerte can reset it so that
                            // column 0 is read next when it switches to another main line.
                            SetWerte(ref Neu, ref Zahl, ListeSatzDefinition[Zahl].Remove(0, 1), ref ListeZeile, ref Zeile, HauptsatzIndex);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Öffnen und Analysieren der Normdatei
        /// </summary>
        /// <param name="FileName">Name der Normdatei</param>
        /// <returns>true bei Erfolg</returns>
        private bool Laden(string FileName)
        {
            if (FileName == null) return false;
            Error.Clear();
            // Code page 850 is used to decode the file. A reader failure or a missing file throws
            // out of this method; the reader is closed in either case.
            StreamReader sr = new StreamReader(FileName, Encoding.GetEncoding(850));
            string Zeile;

            string Semicolon = "";
            Int16 Index4Semicolon = 0;
            bool SemicolonIndizierung = false;

            Int16 HauptsatzIndex = -1;
            bool Hauptsatzvorhanden = false;
            int ListenIndexSatzdefinition = 0;

            // Each line is read once; quotes and apostrophes are stripped first, so they never
            // reach the split or the record type match.
            try
            {
            while ((Zeile = sr.ReadLine()) != null)
            {
                Zeile = Zeile.Replace("\"", ""); //filtern
                Zeile = Zeile.Replace("'", ""); //filtern

                if (satztypenVerwenden == true)
                {
                    // This runs only for the first line. It counts the separators in front of the
                    // '$' in the first layout entry. That count decides which column holds the
                    // record type for every line, so all layout entries are expected to place '$'
                    // in the same column. Example: "&A;$X;&B" gives 1, and the type is then read
                    // from the second column.
                    if (SemicolonIndizierung == false)
                    {
                        // This indexes Satzdefinition, so setAllListen must have supplied the
                        // layout before Laden runs. Otherwise this is a null dereference.
                        for (Int16 Zahl = 0; Zahl < Satzdefinition[ListenIndexSatzdefinition].Length; Zahl++)
                        {
                            if (Satzdefinition[ListenIndexSatzdefinition][Zahl] == SatztypKennung) break;
                            if (Satzdefinition[ListenIndexSatzdefinition][Zahl] == trennzeichen) Index4Semicolon++;
                        }
                        SemicolonIndizierung = true;
                    }

                    int Index = Zeile.IndexOf(trennzeichen);

                    if (Index == -1)
                    {
                        Error.Add(Sprachtools.Translate("Zeile ohne Trennzeichen gefunden ->") + Zeile + Sprachtools.Translate("\n - Zeile wird nicht verwendet!")); //keine Trennzeichen gefunden
                        continue; //nächste Zeile
                    }

                    // In column 0 the type is the text before the first separator. In any other
                    // column LeseAb returns null when the column is missing or empty, and the next
                    // branch rejects such a line.
                    if (Index4Semicolon == 0) Semicolon = Zeile.Substring(0, Index);
                    else Semicolon = LeseAb(Index4Semicolon, Zeile);

                    if (Semicolon == null)
                    {
                        Error.Add(Sprachtools.Translate("Leeren Satztyp gefunden in Zeile ->") + Zeile + Sprachtools.Translate("\n - Zeile wird nicht verwendet!"));
                        continue;
                    }

                    bool EntryFound = false;
                    // The layout entry is stored as '$' plus the name, so one character is removed
                    // before comparing. A main-record entry is written as "$$name", and the second
                    // branch removes one more '$'. ListenIndexSatzdefinition keeps the matched
                    // position, and line 508 uses it.
                    for (ListenIndexSatzdefinition = 0; ListenIndexSatzdefinition < Satzdefinition.Length; ListenIndexSatzdefinition++)
                    {
                        string Semicolon1;
                        // For column 0, this assumes every layout entry contains a separator.
                        // Substring throws if IndexOf returns -1.
                        if (Index4Semicolon == 0) Semicolon1 = Satzdefinition[ListenIndexSatzdefinition].Substring(0, Satzdefinition[ListenIndexSatzdefinition].IndexOf(trennzeichen)).Remove(0, 1);
                        else Semicolon1 = LeseAb(Index4Semicolon, Satzdefinition[ListenIndexSatzdefinition]).Remove(0, 1);

                        if (Semicolon1 == Semicolon)
                        {
                            EntryFound = true;
                            break;
                        }
                        else if (Semicolon == Semicolon1.Remove(0, 1) && Semicolon1[0] == SatztypKennung)
                        { //kann auch ein Hauptsatztyp sein der $IS oder $NS definiert!
                            // Once set, this flag stays true for every later line. The first
                            // record type created after it becomes HauptsatzIndex, even when that
                            // type is not the "$$" entry.
                            Hauptsatzvorhanden = true;
                            EntryFound = true;
                            Semicolon1 = Semicolon1.Remove(0, 1);
                            break;
                        }
                    }

                    if (EntryFound == false)
                    {
                        Error.Add(Sprachtools.Translate("Nicht definierten Satztyp gefunden in Zeile ->") + Zeile + Sprachtools.Translate("\n - Zeile wird nicht verwendet!"));
                        continue;
                    }

                    Int32 Index3 = 0;
                    EntryFound = false;

                    // Index3 ends up as the position of the type in SätzeVerwendet. That is the
                    // same position as its line list in Sätze. The two lists must always be added
                    // to together so that this holds.
                    foreach (SatzTyp o_hlp in SätzeVerwendet)
                    {
                        if (o_hlp.Satztyp == Semicolon)
                        {
                            EntryFound = true;
                            break;
                        }

                        Index3++;
                    }

                    // A new record type is created on its first line. It takes its layout and its
                    // Vorkommen flag from the matched layout entry, so EinfachMehrfach must be at
                    // least as long as Satzdefinition.
                    if (EntryFound == false)
                    {
                        SätzeVerwendet.Add(new SatzTyp(Semicolon, Satzdefinition[ListenIndexSatzdefinition], EinfachMehrfach[ListenIndexSatzdefinition]));
                        ArrayList Liste3 = new ArrayList();
                        Liste3.Add(Zeile);
                        Sätze.Add(Liste3);

                        // The main type is fixed once, from the first qualifying type. Later types
                        // never replace it.
                        if (Hauptsatzvorhanden == true && HauptsatzIndex == -1) HauptsatzIndex = (short)(Sätze.Count - 1);
                    }
                    else ((ArrayList)Sätze[Index3]).Add(Zeile);
                }
                else
                {//Satztypenverwendung nicht erlaubt
                    // Without record types, every line goes into one list at index 0, using layout
                    // entry 0. Vorkommen is forced to false.
                    if (Zeile.IndexOf(trennzeichen) == -1)
                    {
                        Error.Add(Sprachtools.Translate("Zeile ohne Trennzeichen gefunden ->") + Zeile + Sprachtools.Translate("\n - Zeile wird nicht verwendet!")); //keine Trennzeichen gefunden
                        continue; //nächste Zeile
                    }

                    if (Hauptsatzvorhanden == false)
                    {
                        SätzeVerwendet.Add(new SatzTyp(null, Satzdefinition[0], false));
                        ArrayList Liste3 = new ArrayList();
                        Liste3.Add(Zeile);
                        Sätze.Add(Liste3);
                        Hauptsatzvorhanden = true;
                    }
                    else ((ArrayList)Sätze[0]).Add(Zeile);
                }
            }
            }
            finally
            {
                sr.Close();
            }

            // Every type whose layout contains the article number or barcode code counts as a main
            // record. All of these are searched for cross-records, not only the one in
            // HauptsatzIndex.
            if (satztypenVerwenden == true)
            {//suchen des Hauptsatzes
                int Index = 0;
                foreach (SatzTyp EinSatztyp in SätzeVerwendet)
                {
                    if (TestAufHauptsatz(EinSatztyp.SatzDefinition.Split(trennzeichen))) HauptSätzeIndex.Add(Index);
                    Index++;
                }
            }
            else
            {
                // Without record types, index 0 is the only list, so it becomes both the driving
                // list and the only main record; an empty file has no list to drive.
                if (Sätze.Count > 0) HauptsatzIndex = 0;
                HauptSätzeIndex.Add(0);
            }

            // If no "$$" type was found, HauptsatzIndex stays -1. AnalysiereSätze then returns at
            // once and no articles are collected, yet Laden still reports success.
            AnalysiereSätze(HauptsatzIndex);
            return true;
        }

        /// <summary>
        /// liest den Text von einem bestimmten Semikolon ab
        /// muss mit den vorhandenen Symbolen SatztypKennung usw. synchronisiert werden
        /// wird benötigt um direkt auf eine Satztypenkennung zuzugreifen
        /// </summary>
        /// <param name="Semikolon"></param>
        /// <param name="Text"></param>
        /// <returns></returns>
        private string LeseAb(int Semikolon, string Text)
        {
            short AnzahlSemikolon = 0;
            short Länge = (short)Text.Length;

            for (int Index = 0; Index < Länge; Index++)
            {
                if (Text[Index] == trennzeichen)
                {
                    AnzahlSemikolon++;
                    if (AnzahlSemikolon == Semikolon)
                    {
                        string s_Ret = null;
                        for (int Index2 = Index + 1; Index2 < Länge; Index2++)
                        {
                            if (Index2 >= Länge) return s_Ret;
                            if (Text[Index2] == trennzeichen) return s_Ret;
                            s_Ret += Text[Index2];
                        }
                        return s_Ret;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// prüft ob Kürzel verfügbar
        /// </summary>
        /// <param name="Kürzel"></param>
        /// <returns></returns>
        private bool PrüfeKürzel(string Kürzel)
        {
            foreach (KürzelClass Alias in this.Kürzel)
            { 
                if (Alias.Alias == Kürzel) return true;
            }
            return false;
        }

        /// <summary>
        /// übergeben der diversen Listen
        /// </summary>
        /// <param name="EinfachMehrfach">Felder die doppelt verwendet werden sollen</param>
        /// <param name="Sätze">Satzdefinition</param>
        /// <param name="Preisformat">Preisformat in Cent oder Eurobetrag</param>
        /// <param name="Rabattformat">Rabattformat in Prozent oder mit Kommastelle</param>
        public override void setAllListen(bool[] EinfachMehrfach, string[] Sätze, bool Preisformat, bool Rabattformat)
        {
            Satzdefinition = Sätze;
            this.EinfachMehrfach = EinfachMehrfach;
            this.Preisformat = Preisformat;
            this.Rabattformat = Rabattformat;
        }

        /// <summary>
        /// setzt die Datenstruktur wenn Kürzelkennung gefunden wird
        /// </summary>
        /// <param name="Neu">Datenstruktur die gefüllt werden soll</param>
        /// <param name="ListeSatzdefinitionIndex">Index des aktuell bearbeitetetn Eintrages</param>
        /// <param name="Kürzel">Kürzel</param>
        /// <param name="ListeZeile">Ausschnitt aus Zeile</param>
        /// <param name="Zeile">aktuelle Zeile des Satzes</param>
        /// <param name="HauptsatzIndex">Index des Hauptsatzes</param>
        private void SetWerte(ref Klasse_Daten Neu, ref int ListeSatzdefinitionIndex, string Kürzel, ref string[] ListeZeile, ref string Zeile, int HauptsatzIndex)
        {
            foreach (KürzelClass Alias in this.Kürzel)
            {
                if (Kürzel == Alias.Alias)
                {
                    string Test = null;
                    // Columns past the end of the line are skipped without changing the article.
                    if (ListeSatzdefinitionIndex >= ListeZeile.Length) return;
                    if (ListeZeile[ListeSatzdefinitionIndex] != null) Test = ListeZeile[ListeSatzdefinitionIndex].Trim();

                    switch (Alias.Index)
                    {
                        case 0:
                            if (Test != null && Test != "")
                            {
                                // If this column holds a different article number, the field is
                                // re-anchored to the main line that carries the existing number.
                                // When no such line is found, the rest of this field is skipped.
                                if (Neu.artikelnummer == null || Neu.artikelnummer == "") Neu.artikelnummer = Test;
                                else if (Neu.artikelnummer == Test || SucheZeile(Neu.artikelnummer, ref Zeile, ref ListeZeile, (ArrayList)Sätze[HauptsatzIndex], ref ListeSatzdefinitionIndex))
                                    break;
                                else return;
                            }
                            break;
                        case 1:
                            if (Test != null && Test != "")
                            {
                                if (Neu.eanNummer == null || Neu.eanNummer == "") Neu.eanNummer = Test;
                                else if (Neu.eanNummer == Test || SucheZeile(Neu.eanNummer, ref Zeile, ref ListeZeile, (ArrayList)Sätze[HauptsatzIndex], ref ListeSatzdefinitionIndex))
                                    break;
                                else return;
                            }
                            break;
                        case 2:
                            // Non-digits, including a decimal separator, are logged and replaced
                            // with 0. An empty value also becomes 0.
                            this.TestAufZahl(ref Test, 1);
                            Neu.preis_brutto = Convert.ToDecimal(Test) / GetPreisfaktor;
                            break;
                        case 3:
                            info = Test;
                            break;
                        case 4:
                            datum = Test;
                            break;
                        case 5:
                            if (Test == null)
                            {
                                Neu.einheit = "";
                                return;
                            }
                            Neu.einheit = Test;
                            break;
                        case 6:
                            //Hauptwarengruppe muss einfach verwendet werden!
                            if (Test == null || Test.Length == 0)
                            {
                                Neu.topBaum = null;
                                Neu.baum = null;
                                return;
                            }
                            Neu.topBaum = Test;
                            break;
                        case 8:
                            Neu.kurztext1 = Test;
                            break;
                        case 9:
                            Neu.kurztext2 = Test;
                            break;
                        case 10:
                            //Langtext muss mehrfach hintereinander stehen können (Mehrzeilentext)
                            if (Neu.langtext == null || Neu.langtext == "")
                            {
                                // Multi-line text is joined with "\n". The untrimmed value is
                                // kept, unlike the other fields.
                                Neu.langtext = ListeZeile[ListeSatzdefinitionIndex];
                            }
                            else if (ListeZeile[ListeSatzdefinitionIndex] != null && ListeZeile[ListeSatzdefinitionIndex] != "")
                                Neu.langtext += "\n" + ListeZeile[ListeSatzdefinitionIndex];
                            break;
                        case 11:
                            Neu.matchcode = Test;
                            break;
                        case 12:
                            this.TestAufZahl(ref Test, 6);
                            int i_hlp = Convert.ToInt32(Test);

                            // Values 0 to 4 are taken as they stand. Powers of ten are converted
                            // to a digit count. Example: 100 gives 3 digits minus 1, so 2. Any
                            // other value from 10 to 99999 is also accepted by its length alone,
                            // so 150 also gives 2.
                            if (i_hlp >= 0 && i_hlp < 5) Neu.preiseinheit = i_hlp;
                            else if (i_hlp >= 10 && i_hlp < 100000) Neu.preiseinheit = Convert.ToInt16(i_hlp.ToString().Length) - 1;
                            else
                            {
                                Error.Add(Sprachtools.Translate("Für Artikelnummer {0} wurde eine falsche Preiseinheit '{1}' angegeben!", Neu.artikelnummer, i_hlp));
                                Error.Add(Sprachtools.Translate(" -Wurde auf '0' geändert."));
                                Neu.preiseinheit = 0;
                            }
                            break;
                        case 13:
                            this.TestAufZahl(ref Test, 3);
                            // TestAufZahl never leaves Test null, so this check never triggers.
                            if (Test == null) break;
                            Neu.rabattfaktor = Convert.ToDecimal(Test) / GetRabattfaktor; //1 = 1,0%!
                            break;
                        case 14:
                            // Test is null when the column was null, and then Length throws.
                            if (Test.Length == 0) Neu.baum = null;
                            else Neu.baum = Test;
                            break;
                        case 15:
                            this.TestAufZahl(ref Test, 4);
                            // Convert.ToInt16 throws for digit strings above 32767. Line 742 has
                            // the same limit.
                            Neu.verpackungsmenge = Convert.ToInt16(Test);
                            break;
                        case 17:
                            Neu.katalogseite = Test;
                            break;
                        case 18:
                            Neu.preiskennzeichen = Test;
                            break;
                        case 19:
                            Neu.rabattInfotext =Test;
                            break;
                         case 20:
                            this.TestAufZahl(ref Test, 5);
                            Neu.kostenart = Convert.ToInt16(Test);
                            break;
                        case 21:
                            Neu.referenznummer = Test;
                            break;
                        case 22:
                            Neu.aartikelnummer = Test;
                            break;                        
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// sucht den Verweis in den Sätzen(muss zu einem anderen Kürzel gehören!)
        /// </summary>
        /// <param name="Sätze">Liste mit den Sätzen die durchsucht werden soll</param>
        /// <param name="Suche">nach was soll gesucht werden</param>
        /// <returns>true wenn gefunden</returns>
        private bool SucheInSätzen(ArrayList Sätze, string Suche)
        {
            foreach (SatzTyp Satz in Sätze)
            {
                string[] Liste = Satz.SatzDefinition.Split(Trennzeichen);
                for (Byte i = 0; i < Liste.Length; i++)
                {
                    if (Liste[i] == Suche) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// für doppelte Sätze in der Structure (für $MS,$MN)
        /// </summary>
        /// <param name="HauptsatzIndex">Index für die Hauptsatzstruktur</param>
        /// <param name="SatzdefinitionsIndex">Index dieses Types 'Kürzel' in der Satzdefinition</param>
        /// <param name="Search">Art des Suchwortes(Artikelnummer oder Barcode)</param>
        /// <param name="AbIndex">nur von einem bestimmten Indes aus gesehen</param>
        /// <returns>gef. Satz oder bei Fehler null</returns>
        private string SucheSatzInListe(int HauptsatzIndex, int SatzdefinitionsIndex, string Search, ref int AbIndex)
        {
            Int32 Index2 = -1;
            foreach (string s_hlp in ((ArrayList)Sätze[HauptsatzIndex]))
            {
                Index2++;
                // With AbIndex at -1 every line is searched and AbIndex is left unchanged.
                // Otherwise the search starts at AbIndex and then moves just past the hit.
                if (AbIndex == -1 || AbIndex <= Index2)
                {
                    // A line shorter than the key column does not match.
                    string[] Spalten = s_hlp.Split(trennzeichen);
                    if (SatzdefinitionsIndex < Spalten.Length && Spalten[SatzdefinitionsIndex].Trim() == Search)
                    {
                        // For single-occurrence types the line is removed, so another article
                        // cannot claim it again. The caller's loop stops, because for such types
                        // Vorkommen is false.
                        if (((SatzTyp)SätzeVerwendet[HauptsatzIndex]).Vorkommen == false)
                            ((ArrayList)Sätze[HauptsatzIndex]).RemoveAt(Index2);

                        if (AbIndex != -1) AbIndex = Index2 + 1;
                        return s_hlp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// dient zum finden der "Verweiszeile
        /// </summary>
        /// <param name="VorhandenerString">Barcode oder Artikelnummer der gesucht wird</param>
        /// <param name="Zeile">aktuelle Zeile</param>
        /// <param name="ListeZeile">neue Zeile</param>
        /// <param name="HauptsatzListe">Index für Hauptsätze</param>
        /// <param name="ListeSatzdefinitionIndex">Index der Satzdefinition</param>
        /// <returns></returns>
        private bool SucheZeile(string VorhandenerString, ref string Zeile, ref string[] ListeZeile, ArrayList HauptsatzListe, ref int ListeSatzdefinitionIndex)
        {
            bool Found = false;

            foreach (string s_hlp in HauptsatzListe)
            {
                // On success this replaces the caller's line and columns, and sets the field index
                // to -1, so the caller's loop increment rereads the line from column 0. When
                // nothing is found, ListeZeile is left as the columns of the last line scanned.
                ListeZeile = s_hlp.Split(trennzeichen);
                if (ListeZeile[ListeSatzdefinitionIndex] == VorhandenerString)
                {
                    Zeile = s_hlp;
                    ListeSatzdefinitionIndex = -1;
                    Found = true;
                    break;
                }
            }

            if (Found == false)
            {
                Error.Add(Sprachtools.Translate("Satz nicht gefunden, der die Kennung: {0} aufweist!", VorhandenerString));
                return false;
            }
            return true;//also Satz gefunden
        }

        /// <summary>
        /// TestAufZahl mit änderbaren Error-Text kompatibel!
        /// </summary>
        /// <param name="Text">zu Testender Wert</param>
        /// <param name="Meldung">Meldungstyp</param>
        protected override void TestAufZahl(ref string Text, Byte Meldung)
        {
            if (Text == null || Text == "")
            {
                Text = "0";
                return;
            }
            // Only the digits 0-9 are accepted, so a sign, a decimal point and spaces all turn the
            // value into 0 and log an error.
            for (UInt16 Zahl = 0; Zahl < Text.Length; Zahl++)
            {
                if (Text[Zahl] < '0' || Text[Zahl] > '9')
                {
                    string Meldungstext = Sprachtools.Translate("Fehler im File ");
                    switch (Meldung)
                    {
                        case 1:
                            Meldungstext += Sprachtools.Translate("Bruttopreis");
                            break;
                        case 2:
                            Meldungstext += Sprachtools.Translate("Nettopreis");
                            break;
                        case 3:
                            Meldungstext += Sprachtools.Translate("Rabattfaktor");
                            break;
                        case 4:
                            Meldungstext += Sprachtools.Translate("Verpackungsmenge");
                            break;
                        case 5:
                            Meldungstext += Sprachtools.Translate("Kostenart");
                            break;
                        case 6:
                            Meldungstext += Sprachtools.Translate("Preiseinheit");
                            break;
                        default:
                            Meldungstext += Sprachtools.Translate("Unbekannter Wert");
                            break;
                    }
                    Meldungstext += Sprachtools.Translate(" erwartet,'{0}' erhalten.\n -Wert wurde auf '0' geändert!", Text);
                    Error.Add(Meldungstext);
                    Text = "0";
                    return; //Fehlermeldung ausgeben...
                }
            }
        }

        /// <summary>
        /// gibt wahr zurück wenn der zu prüfende Satz zu den Hauptsätzen gehört
        /// </summary>
        /// <param name="Liste">zu prüfender Liste</param>
        /// <returns>true wenn Artikelnummer oder Barcode gefunden wurden</returns>
        private bool TestAufHauptsatz(string[] Liste)
        {
            // Returns true if any column is exactly "&A" or "&BC", meaning the article number or
            // barcode code with its marker.
            for (Byte i = 0; i < Liste.Length; i++)
            {
                if (Liste[i] != "")
                {
                    if (Liste[i] == GetKürzel(0, true) || Liste[i] == GetKürzel(1, true))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// testet die Satzdefinition - kann auch fehlerhafte Zeilen bearbeiten!(beim Analysieren der Datei verwendet!)
        /// Richtige Analyse der Abhängigkeiten!
        /// </summary>
        /// <param name="Sätze">Satzdefinitionsliste</param>
        /// <param name="RT">Ausgabefenster</param>
        /// <param name="Trennzeichen">eventuelle neue Trennzeichen</param>
        /// <param name="Satztypenverwenden">Satztypen verwenden</param>
        /// <returns>true bei Erfolg(sonst false)</returns>
        public override bool TestSatzdefinition(ArrayList Sätze, ZephirRichTextBox RT, char Trennzeichen, bool Satztypenverwenden)
        {
            trennzeichen = Trennzeichen;
            string s_hlp = Sprachtools.Translate("\n\n   Definition Hauptsätze:\n  - Satz muss entweder eine Artikelnummer oder\n     ein Barcode (EAN-Nummer) enthalten\n  - Satz kann entweder keine, oder nur\n     'Verweis auf' Verweise enthalten - also\n     Verweise in Großbuchstaben\n");
            bool TestAufSatztyp = false;
            Byte AnzahlSatztypen = 0;
            Byte HauptsatzTypZahl = 0;
            string Fehler = "";

            ArrayList Modkürzel = new ArrayList();
            satztypenVerwenden = Satztypenverwenden;

            // The first layout entry fixes the column of '$' for all entries. Each later entry
            // must have '$' in that same column.
            if (SatztypenVerwenden == true)
            {
                foreach (DatenSatz Zeilen in Sätze)
                {//immerhin kann der Satztyp verwendet werden!
                    if (TestAufSatztyp == false)
                    {
                        for (short Index2 = 0; Index2 < Zeilen.Satzdefinition.Length; Index2++)
                        {
                            if (Zeilen.Satzdefinition[Index2] == '$')
                            {
                                TestAufSatztyp = true;
                                break;
                            }
                            if (Zeilen.Satzdefinition[Index2] == trennzeichen) AnzahlSatztypen++;
                        }
                        if (TestAufSatztyp == false)
                        {
                            Fehler = Sprachtools.Translate("- keine Satztypkennung gefunden");
                            if (RT != null)
                            {
                                RT.Clear();
                                RT.Text = Fehler;
                            }
                            return false; //da kein Satztyp gefunden wird
                        }
                    }
                    else
                    {
                        if (Zeilen.Satzdefinition.Split(trennzeichen).Length <= AnzahlSatztypen)
                        {
                            Fehler += Sprachtools.Translate("\n- Satztypkennung an falscher Stelle oder keine vorhanden\n   ") + Zeilen.Satzdefinition;
                            continue;
                        }
                        if (!Zeilen.Satzdefinition.Split(trennzeichen)[AnzahlSatztypen].StartsWith(SatztypKennung.ToString()))
                        {
                            Fehler += Sprachtools.Translate("\n- Satztypkennung an falscher Stelle oder keine vorhanden\n   ") + Zeilen.Satzdefinition;
                            continue;
                        }
                    }

                    string SatztypName;

                    int Index = Zeilen.Satzdefinition.IndexOf(trennzeichen);
                    if (Index == -1)
                    {
                        Fehler += Sprachtools.Translate("\n- Zeile ohne Trennzeichen gefunden\n  ") + Zeilen.Satzdefinition;
                        continue;
                    }
                    else
                    {
                        if (AnzahlSatztypen == 0) SatztypName = Zeilen.Satzdefinition.Substring(0, Index);
                        else SatztypName = LeseAb(AnzahlSatztypen, Zeilen.Satzdefinition);
                    }

                    bool FehlerGefunden = false;
                    foreach (SatzTyp Satz in Modkürzel)
                    {
                        // Satz.Satztyp keeps its '$' prefix, and a "$$" name keeps one extra '$'.
                        // Both forms are compared so the same name cannot be defined twice.
                        if (Satz.Satztyp == SatztypName || (Satz.Satztyp.Remove(0,1) == SatztypName))
                        {
                            FehlerGefunden = true;
                            Fehler += Sprachtools.Translate("\n- Satztyp {0} wurde doppelt definiert", SatztypName);
                            break;
                        }
                    }

                    if (FehlerGefunden == false)
                    {
                        Modkürzel.Add(new SatzTyp(SatztypName, Zeilen.Satzdefinition, Zeilen.Vorkommen));
                        // SatztypName[1] throws when the name is a single character.
                        if (SatztypName[1] == SatztypKennung)
                        {
                            if (++HauptsatzTypZahl > 1)
                                Fehler += Sprachtools.Translate("\n- es darf nur ein Ursprungssatz per {0} definiert werden", SatztypKennung.ToString() + SatztypKennung.ToString());
                        }
                    }
                }

                if (HauptsatzTypZahl == 0)
                {
                    Fehler += Sprachtools.Translate("\n- es muss per {0} ein Ursprungssatz definiert werden", SatztypKennung.ToString() + SatztypKennung.ToString());
                    if (RT != null)
                    {
                        RT.Clear();
                        RT.Text = Fehler.TrimStart('\n');
                    }
                    return false;
                }
            }
            else
            {//Satztypen sind nicht erlaubt - dafür Trennzeichen overspezieller Behandlung!
                // Only the first entry is checked, and the method returns inside the loop; more
                // than one entry fails. With an empty list the loop body never runs, and control
                // falls through to the later checks.
                foreach (DatenSatz Zeilen in Sätze)
                {
                    bool ok = TestSatzdefinition(Zeilen.Satzdefinition, Zeilen.Vorkommen, RT, trennzeichen, Satztypenverwenden, false);
                    if (Sätze.Count > 1)
                    {
                        if (RT != null)
                            RT.Text += Sprachtools.Translate("\n- es ist nur eine Satzdefinition zulässig");
                        ok = false;
                    }
                    else if (Sätze.Count == 0)
                        RT.Text += Sprachtools.Translate("\n- es muss eine Satzdefinition vorhanden sein");


                    return ok;
                }
            }

            ArrayList HauptsatzListe = new ArrayList();
            ArrayList VerweisListe = new ArrayList();
            foreach (SatzTyp EinEntry in Modkürzel)
            {
                if (TestAufHauptsatz(EinEntry.SatzDefinition.Split(trennzeichen)) == true)
                    HauptsatzListe.Add(EinEntry);
                else VerweisListe.Add(EinEntry);
            }

            if (HauptsatzListe.Count == 0)
                Fehler += Sprachtools.Translate("\n- es konnten keine Hauptsätze gefunden werden") + s_hlp;

            if (SatztypenVerwenden == false && Sätze.Count > 1)
                Fehler += Sprachtools.Translate("\n- es ist nur eine Satzdefinition zulässig");

            bool ArtikelnummerVorhanden = false;
            foreach (SatzTyp EinHauptsatztyp in HauptsatzListe)
            {
                string[] ListeSatzdefinition = EinHauptsatztyp.SatzDefinition.Split(trennzeichen);
                for (byte Index = 0; Index < ListeSatzdefinition.Length; Index++)
                {
                    if (ListeSatzdefinition[Index] != "")
                    {
                        switch (ListeSatzdefinition[Index][0])
                        {
                            case VerweisKennung:
                                // "Verweis auf" names in main records are uppercase, and their
                                // counterparts in the other records are lowercase. Each side
                                // checks for the other's case.
                                if (SucheInSätzen(VerweisListe, ListeSatzdefinition[Index].ToLower()) == false)
                                    Fehler += Sprachtools.Translate("\n- Verweis von: {0}, kann nicht gefunden werden\n   ", ListeSatzdefinition[Index].ToLower()) + EinHauptsatztyp.SatzDefinition;
                                break;
                            case KürzelKennung:
                                if (this.GetKürzel(0, true) == ListeSatzdefinition[Index]) ArtikelnummerVorhanden = true;
                                break;
                        }
                    }
                }
            }

            if (ArtikelnummerVorhanden == false)
                Fehler += Sprachtools.Translate("\n- die Artikelnummer muss definiert werden");

            foreach (SatzTyp EinVerweissatztyp in VerweisListe)
            {
                string[] ListeSatzdefinition2 = EinVerweissatztyp.SatzDefinition.Split(trennzeichen);
                for (Byte Index = 0; Index < ListeSatzdefinition2.Length; Index++)
                {
                    if (ListeSatzdefinition2[Index] != "" && ListeSatzdefinition2[Index][0] == VerweisKennung)
                    {
                        if (SucheInSätzen(HauptsatzListe, ListeSatzdefinition2[Index].ToUpper()) == false)
                            Fehler += Sprachtools.Translate("\n- Verweis auf: {0}, kann nicht gefunden werden\n   {1}", ListeSatzdefinition2[Index].ToUpper(), EinVerweissatztyp.SatzDefinition);
                    }
                }
            }

            if (RT != null)
            {
                RT.Clear();
                if (Fehler == "")
                {
                    RT.Text = Sprachtools.Translate("Satzdefinition scheint OK zu sein.");
                    return true;
                }
                else RT.Text = Fehler.TrimStart('\n');
            }
            return Fehler == "";
        }

        /// <summary>
        /// testet die Satzdefinition bei Eingabe - Analyse der Abhängigkeiten ist nicht ganz richtig!
        /// </summary>
        /// <param name="Zeile">Satzdefinition(global ist noch Trennzeichen, Satztypenverwenden)</param>
        /// <param name="Vorkommen">das Vorkommen des Satzes</param>
        /// <param name="RT">RichtTextBox für die Tips</param>
        /// <param name="Trennzeichen">benutzerdefiniertes Trennzeichen</param>
        /// <param name="Satztypenverwenden">ist sind Satztypen erlaubt</param>
        /// <returns>wenn OK wird true zurückgegeben ansonsten false</returns>
        public override bool TestSatzdefinition(string Zeile, bool Vorkommen, ZephirRichTextBox RT, char Trennzeichen, bool Satztypenverwenden, bool Fehlermeldung)
        {
            trennzeichen = Trennzeichen;
            satztypenVerwenden = Satztypenverwenden;

            string Fehler = "";
            string[] cDaten = Zeile.Split(trennzeichen);
            if (cDaten.Length == 1) Fehler += Sprachtools.Translate("\n- falsches oder kein Trennzeichen verwendet");

            ArrayList Verweise = new ArrayList();
            Byte AnzahlSatztypenkennungen = 0;
            Byte AnzahlKürzel = 0;
            Byte AnzahlTextkürzel = 0;
            bool AnzahlTextkürzelTest = false;
            bool SatztypKennungFehler = false;
            bool VerweisVorhanden = false;

            bool HauptsatzvorhandenTest = TestAufHauptsatz(cDaten); //test ob der Satz ein Hauptsatz ist!

            bool SatztypenErwähnt = false;
            for (byte Sätze = 0; Sätze < cDaten.Length; Sätze++)
            {
                if (cDaten[Sätze] != "")
                {
                    switch (cDaten[Sätze][0])
                    {
                        case SatztypKennung:
                            if (satztypenVerwenden == false)
                            {
                                if (SatztypenErwähnt == false)
                                    Fehler += Sprachtools.Translate("\n- es dürfen keine Satztypen '{0}' verwendet werden", SatztypKennung.ToString());
                                SatztypenErwähnt = true;
                                continue; //können VerweisSätze
                            }
                            AnzahlSatztypenkennungen++;
                            if (cDaten[Sätze].Length > 1 && cDaten[Sätze][1] == SatztypKennung)
                            {
                                //Ursprungssatz - darf nur einfach da sein
                                if (Vorkommen == true) Fehler += Sprachtools.Translate("\n- Ursprungssatz darf nur 'einfach' vorkommen");

                                //$$ darf definiert sein, aber nur wenn ein Barcode oder Artikelnummer enthalten ist(Vorbedingung!)
                                if (TestAufHauptsatz(cDaten) == false)
                                {
                                    Fehler += Sprachtools.Translate("\n- Ursprungssatz muss Artikelnummer oder Barcode enthalten");
                                    if (RT != null)
                                    {
                                        RT.Clear();
                                        RT.Text = Fehler.TrimStart('\n');
                                    }
                                    return false;
                                }
                            }
                            break;
                        case VerweisKennung:
                            VerweisVorhanden = true;
                            if (satztypenVerwenden == true)
                            {
                                if (HauptsatzvorhandenTest == false)
                                {
                                    if (SatztypKennungFehler == false && cDaten[Sätze].Length > 1 && cDaten[Sätze][1] >= 'A' && cDaten[Sätze][1] <= 'Z')
                                    {
                                        Fehler += Sprachtools.Translate("\n- in Sätzen die keine Hauptsätze sind, dürfen keine\n  'Verweis auf' -Verweise verwendet werden");
                                        SatztypKennungFehler = true;
                                    }
                                    // AnzahlKürzel counts only "Verweis von" references in
                                    // non-main records. A second one is reported once, when the
                                    // count reaches exactly 2.
                                    if (++AnzahlKürzel == 2)
                                        Fehler += Sprachtools.Translate("\n- nur ein 'Verweis von' pro Zeile ist gültig");
                                }
                                else
                                {//im Hauptsatz dürfen keine 'Verweis von'-Verweise vorhanden sein!
                                    if (SatztypKennungFehler == false && cDaten[Sätze].Length > 1 && cDaten[Sätze][1] >= 'a' && cDaten[Sätze][1] <= 'z')
                                    {
                                        Fehler += Sprachtools.Translate("\n- in Hauptsätzen dürfen keine 'Verweis von' -Verweise\n  verwendet werden");
                                        SatztypKennungFehler = true;
                                    }
                                    //test ob Maximalsätze im Satztyp - dürfen nicht verwendet werden da nur ein Hauptsatz
                                    if (satztypenVerwenden == false & Vorkommen == true)
                                        Fehler += Sprachtools.Translate("\n- Hauptsatz darf nur einfach vorkommen");
                                }
                                Verweise.Add(cDaten[Sätze].ToString().Remove(0, 1));
                            }
                            else Fehler += Sprachtools.Translate("\n- es sind keine Verweise zugelassen");
                            break;
                        case KürzelKennung:
                            if (PrüfeKürzel(cDaten[Sätze].ToString().Remove(0, 1)) == false)
                            {
                                Fehler += Sprachtools.Translate("\n- Kürzel: {0} konnte nicht gefunden werden", cDaten[Sätze]);
                                continue;
                            }
                            ++AnzahlTextkürzel;
                            // The text codes are exempt from the duplicate check. After the first
                            // duplicate is reported, further duplicates are no longer reported.
                            if (AnzahlTextkürzelTest == true ||
                                cDaten[Sätze] == this.GetKürzel(8, true) || cDaten[Sätze] == this.GetKürzel(9, true) || cDaten[Sätze] == this.GetKürzel(10, true) || 
                                cDaten[Sätze] == this.GetKürzel(19, true) ||
                                cDaten[Sätze] == this.GetKürzel(3, true)
                            )  //kurztext, kurztext2, langtext, Datei Infotext, Rabatt Infotext nur Textkürzel sind multipel verwendbar!
                                continue;

                            for (Byte Index = Sätze; Index < cDaten.Length; Index++)
                            {
                                if (Index != Sätze && cDaten[Index] == cDaten[Sätze])
                                {
                                    AnzahlTextkürzelTest = true;
                                    Fehler += Sprachtools.Translate("\n- Kürzel: {0}, mehrfach verwendet\n  - nur Textkürzel sind mehrfach verwendbar", cDaten[Sätze]);
                                    break;
                                }
                            }
                            break;
                        default:
                            Fehler += Sprachtools.Translate("\n- unbekannte Zeichenfolge: ") + cDaten[Sätze];
                            break;
                    }
                }
            }

            if (satztypenVerwenden == true)
            {
                if (AnzahlSatztypenkennungen > 1)
                    Fehler += Sprachtools.Translate("\n- mehr als eine Satztypkennung gefunden");
                else if (AnzahlSatztypenkennungen == 0)
                    Fehler += Sprachtools.Translate("\n- es konnte keine Satztypkennung gefunden werden");

                if (Verweise.Count == 0 && HauptsatzvorhandenTest == false)
                    Fehler += Sprachtools.Translate("\n- Verweisart oder Artikelnummer/Barcode muss\n   vorhanden sein");

                if (HauptsatzvorhandenTest == true && VerweisVorhanden == false && AnzahlTextkürzel == 1)
                    Fehler += Sprachtools.Translate("\n- Satz macht keinen Sinn");

                foreach (string s_hlp in Verweise)
                {
                    bool BigLetter = false;
                    bool smallLetter = false;
                    bool Other = false;
                    for (Byte Index = 0; Index < s_hlp.Length; Index++)
                    {
                        if (s_hlp[Index] >= 'a' && s_hlp[Index] <= 'z') smallLetter = true;
                        else if (s_hlp[Index] >= 'A' && s_hlp[Index] <= 'Z') BigLetter = true;
                        else Other = true;
                    }
                    // A reference must be all uppercase or all lowercase. A bare '#' with an empty
                    // name is rejected.
                    if ((BigLetter && smallLetter) || s_hlp.Length == 0)  //wenn Länge = 0 dann nur #
                        Fehler += Sprachtools.Translate("\n- Ungültiger Verweis: {0}{1}", VerweisKennung, s_hlp);
                    if (Other == true)
                        Fehler += Sprachtools.Translate("\n- Ungültige Zeichen im Verweis: {0}{1}", VerweisKennung, s_hlp);
                }
            }
            else
            {
                bool Arin = false; //Artikelnummer vorhanden
                for (Byte Weiche = 0; Weiche < cDaten.Length; Weiche++)
                {
                    if (cDaten[Weiche] == this.GetKürzel(0, true))
                    {
                        Arin = true;
                        break;
                    }
                }

                if (Arin == false)
                    Fehler += Sprachtools.Translate("\n- die Artikelnummer muss vorhanden sein");

                if (Vorkommen == true)
                    Fehler += Sprachtools.Translate("\n- Satzdefinition darf nur einfach vorkommen");
            }

            if (RT != null)
            {
                RT.Clear();
                if (Fehler == "")
                {
                    RT.Text = Sprachtools.Translate("Satzdefinitionszeile scheint OK zu sein.");
                }
                else
                {
                    RT.Text = Fehler.TrimStart('\n');
                }
            }

            if (Fehler == "") return true;

            if (Fehlermeldung == true) System.Windows.Forms.MessageBox.Show(FenvitoBaseForm4.MainWindow, Sprachtools.Translate("Der Eintrag ist fehlerhaft und kann nicht hinzugefügt werden."), Sprachtools.S_Fehler, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            return false; //Fehler in Satzdefinition vorhanden
        }

        /// <summary>
        /// sucht die mit ### markierten Verweise in den Sätzen(Analyse wo die Sätze zu finden sind!)
        /// </summary>
        /// <param name="Neu">Datenstruktur die gefüllt werden soll</param>
        /// <param name="Verweis">weler Verweis</param>
        /// <param name="SatzdefinitionsListe">Satzdefinitionsliste</param>
        /// <param name="Satzindex">Satzindexe für die Suche</param>
        /// <param name="SatzdefinitionsIndex">Index der Satzdefinition</param>
        /// <param name="Vorkommen">Darf der Verweis mehrfach in der Datenstruktur vorkommen</param>
        private void VerweisSätze(ref Klasse_Daten Neu, string Verweis, string[] SatzdefinitionsListe, int Satzindex, int SatzdefinitionsIndex, bool Vorkommen)
        {
            // Every line of the type whose reference column equals the value is merged. A
            // single-occurrence type stops after the first hit and removes that line.
            for (Int32 Index2 = 0; Index2 < ((ArrayList)Sätze[Satzindex]).Count; Index2++)
            {
                string[] Liste = ((ArrayList)Sätze[Satzindex])[Index2].ToString().Split(trennzeichen);
                if (SatzdefinitionsIndex < Liste.Length && Liste[SatzdefinitionsIndex] == Verweis) //gleiches Kürzel gefunden!
                {
                    for (int Zahl = 0; Zahl < SatzdefinitionsListe.Length; Zahl++)
                    {
                        if (SatzdefinitionsListe[Zahl] != null && SatzdefinitionsListe[Zahl] != "")
                        {
                            if (SatzdefinitionsListe[Zahl][0] == KürzelKennung)
                            {
                                string Zeile = "";
                                // The reference column index is passed where SetWerte expects the
                                // main-record index. It is used only when re-anchoring on a
                                // differing article number or barcode.
                                SetWerte(ref Neu, ref Zahl, SatzdefinitionsListe[Zahl].Remove(0, 1), ref Liste, ref Zeile, SatzdefinitionsIndex);
                            }
                        }
                    }
                    if (Vorkommen == false)
                    {
                        ((ArrayList)Sätze[Satzindex]).RemoveAt(Index2);
                        return;
                    }
                }
            }
        }
    }
}
