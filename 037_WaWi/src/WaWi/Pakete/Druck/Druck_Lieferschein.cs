/*
 * Builds printable delivery notes from shipment data and opens them in a report preview. Init
 * copies header data from a delivery note, its shipment, the current client's address and one
 * database row of order data. It then groups the note's article positions and builds, for each,
 * the list of packaging lines that hold it. LieferscheineDrucken turns a list of initialised
 * instances into a header table and a line table, linked by a running number, and shows them in a
 * preview window. The packpositionen list passed to Init marks pack positions already counted, so
 * sharing one list across calls counts each pack position once across those notes.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using DatabaseLibrary;
using System.Data;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using Stammdaten;
using FormularModul;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Pakete.Druck
{
    /// <summary>
    /// One printable delivery note: public header fields filled by Init, plus the grouped article
    /// positions that LieferscheineDrucken reads; Init must run first, and a second call on the
    /// same instance adds to the existing totals and positions.
    /// </summary>
    public class Druck_Lieferschein
    {
        public string LSnum = "";
        public string VersWerk = ""; 
        public string VersAblst ="";
        public VDA.VDAversandart Versandart = VDA.VDAversandart.Kein;

        /// <summary>
        /// DateTime.MinValue means no date was found; LieferscheineDrucken prints it as an empty
        /// string.
        /// </summary>
        public DateTime DatumVers = DateTime.MinValue;
        public string BestNr = "";
        public string AuftrNr="";
        public string ZusatzBest="";

        public string Empf1 = "";
        public string Empf2 = "";
        public string Empf3 = "";
        public string EmpfPlz = "";
        public string EmpfOrt = "";
        public string EmpfLand = "";

        /// <summary>
        /// Both weights add mass times quantity of each article position; only GewBrutto also gets
        /// the weight of the packaging and packaging aids.
        /// </summary>
        public decimal GewBrutto =0;
        public decimal GewNetto =0;

        public string Lief0 = "";
        public string Lief1 = "";
        public string Lief2 = "";
        public string Lief3 = "";
        public string LiefPlz = "";
        public string LiefOrt = "";
        public string LiefLand = "";
        public string IhrZeichen = "";
        public Sendung3Lieferschein Sendung3Lieferschein;

        /// <summary>
        /// Keyed by the shipment position's Hash, so positions with equal Hash are merged into one
        /// printed position; printing re-sorts them by PosNr, because this list is ordered by hash.
        /// </summary>
        private SortedList<long, Druck_Lieferscheinposition> dlspList = new SortedList<long,Druck_Lieferscheinposition>();

        /// <summary>
        /// One printed article position: summed quantity, unit, two description lines and the
        /// packaging lines shown under "Verpackt in".
        /// </summary>
        private class Druck_Lieferscheinposition
        {
            public int ID;
            public string Sachnummer;
            public string Bezeichnung1;
            public string Bezeichnung2;
            /// <summary>
            /// Assigned 1, 2, 3… in the order positions are first met in Init; it decides print
            /// order.
            /// </summary>
            public int PosNr;
            public decimal Menge;
            public string MengenEinheit;
            public List<Druck_Lieferscheinzeile> Zeilen = new List<Druck_Lieferscheinzeile>();
            public SortedList<int, int> EindeutigePackpositionen = new SortedList<int, int>();///damit die verpackungen in der übersicht unter einem level nur einmal aufaddiert werden
        }
        /// <summary>
        /// One packaging line: VerpacktIn is the number of packages, Menge the article count per
        /// package, set only on the line where the article sits directly; Index is the line's slot
        /// in its position's Zeilen list; PositionID is the owning position's ID.
        /// </summary>
        private class Druck_Lieferscheinzeile
        {
            public int VerpacktIn;
            public decimal Menge;
            public string Sachnummer;
            public Sendung3PositionTyp Typ;
            public int Index;
            public bool LevelArtikel;
            public int PositionID;
            public Druck_Lieferscheinzeile()
            { }
            /// <summary>
            /// Copies every value except Index, which is reset to 0 so the caller must set the slot
            /// in the list it adds the copy to.
            /// </summary>
            public Druck_Lieferscheinzeile(Druck_Lieferscheinzeile dlz)
            {
                VerpacktIn = dlz.VerpacktIn;
                Menge = dlz.Menge;
                Sachnummer = dlz.Sachnummer;
                Typ = dlz.Typ;
                Index = 0;
                LevelArtikel = dlz.LevelArtikel;
                PositionID = dlz.PositionID;
            }
            /// <summary>
            /// Takes the pack position's quantity as the package count, truncated to int; Menge
            /// stays 0, and LevelArtikel, Index and PositionID keep their defaults until the caller
            /// sets them.
            /// </summary>
            public Druck_Lieferscheinzeile(Sendung3Position s3p)
            {
                Sachnummer = s3p.Sachnummer;
                VerpacktIn = (int)s3p.MengeInSendungPosition;
                Menge = 0;
                Typ = s3p.PositionTyp;
            }
        }

        /// <summary>
        /// Fills the header from the delivery note, shipment and current client, then builds the
        /// grouped positions. Pack position IDs added to packpositionen are treated as counted:
        /// later lines for the same ID, in this call or later calls with the same list, get no
        /// package count.
        /// </summary>
        public void Init(Sendung3Lieferschein s3ls,Sendung3 s,SortedList<int,int> packpositionen)
        {
            Sendung3Lieferschein = s3ls;
            LSnum = s3ls.LieferscheinNr;
            VersWerk = s3ls.VDAwerk;
            VersAblst = s3ls.VDAabladestelle;
            IhrZeichen = s3ls.ZeichenKunde;
            Versandart = s3ls.Versandart;
            ZusatzBest = s3ls.Zusatzdaten;


            //Druck_Lieferscheinposition zeigt vertikal angeorgnete positionen an 

            Lief0 = s.Verladung.Sendernummer;
            // The sender block comes from the logged-in user's client; without a stored address
            // only the company name is set and the other sender fields stay empty.
            Lief1 = Benutzerverwaltung.User.Current.Mandant.Firma1;
            if (Benutzerverwaltung.User.Current.Mandant.Anschrift != null)
            {
                Anschrift Anschrift = Benutzerverwaltung.User.Current.Mandant.Anschrift;
                Lief2 = Anschrift.Straße;
                Lief3 = Anschrift.Postfach;
                LiefPlz = Anschrift.Plz;
                LiefLand = Anschrift.Ländercode;
                LiefOrt = Anschrift.Ort;

            }

            // The recipient name comes from the shipment's customer, the address lines from the
            // delivery note itself; the country is set only when the customer has an address.
            Empf1 = s.SendungKundeBez;
            Empf2 = s3ls.Straße;
            Empf3 = s3ls.Postfach;
            EmpfPlz = s3ls.PLZ;
            EmpfOrt = s3ls.Ort;
            if (s.SendungKunde.Anschrift != null)
            {
                EmpfLand = s.SendungKunde.Anschrift.Ländercode;
            }
            // Follows the note's shipment positions to their purchase positions, order positions
            // and order document to get document numbers and the delivery deadline.
            using (IDataReaderEx reader = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT b.belegnummer,b.belegnummer2,p.datelieferfrist FROM sendung3position sp "
                + "JOIN einkaufartikelpositionen e ON sp.einkaufartikelpositionenid=e.einkaufartikelpositionenid "
                + "AND sp.sendung3lsid=?lsid "
                + "JOIN bestellungartikelpositionen p ON p.bestellungartikelpositionenid=e.bestellungartikelpositionenid " 
                + "JOIN einkaufbeleg b ON b.belegid=p.bestellungid",
                new Parameter("?lsid", s3ls.ID)))
            { 
                // Only the first row is read, so with several orders on one note the first row
                // returned decides the numbers and date; with no row the fields keep their empty
                // defaults.
                if (reader.Read())
                {
                    AuftrNr = reader.GetNullsafeString("belegnummer");
                    BestNr = reader.GetNullsafeString("belegnummer2");
                    DatumVers = reader.GetDateTime("datelieferfrist");
                }
            }

            #region Positionen für Free Layout vorbereiten 

            List<Sendung3Position> tree;
            Druck_Lieferschein.Druck_Lieferscheinposition dlsp=null;
            Druck_Lieferschein.Druck_Lieferscheinzeile dlz = null, dlzneu = null,dlzLevel=null;
            // Lookup of packaging lines by a hash key, shared by all positions of this note; an
            // entry can belong to a different position's Zeilen list than the current one.
            Dictionary<long, Druck_Lieferscheinzeile> packposListArtikel = new Dictionary<long, Druck_Lieferscheinzeile>();
            Dictionary<long, Druck_Lieferscheinzeile> packposListHilsmittel = new Dictionary<long, Druck_Lieferscheinzeile>();
            // Direct packaging aids of the whole shipment, keyed by HashSendung; they are added to
            // a position when a level 1 pack position is reached.
            Dictionary<long, Druck_Lieferscheinzeile> direktpackpos = new Dictionary<long, Druck_Lieferscheinzeile>();
            // Pack position IDs whose weight is already in GewBrutto; local to this call, so
            // weight is counted once per note.
            SortedList<int, int> direkthilfsmittelDrin = new SortedList<int, int>();
            // e and j are both raised once per new position, so PosNr and ID get the same value.
            int e = 0;
            int j = 0;
            tree = s.ArtikelPositionenZusammengefasst;
            foreach (Sendung3Position position in tree)
            {
                // The summarised shipment positions can belong to several delivery notes; only
                // those of this note are used.
                if (position.LieferscheinID == s3ls.ID)
                {
                    if (!dlspList.TryGetValue(position.Hash, out dlsp))
                    {
                        dlsp = new Druck_Lieferscheinposition();
                        dlsp.Bezeichnung1 = position.ColBezeichnung;
                        dlsp.Bezeichnung2 = position.ColBezeichnung2;
                        dlsp.Sachnummer = position.Sachnummer;
                        dlsp.PosNr = ++e;
                        dlsp.Menge = 0;
                        // The unit short code comes from the base article's sales unit; positions
                        // without an article default to "ST".
                        if (position.Artikel != null)
                            dlsp.MengenEinheit = VDA.VDAhelper.Einheit2Kurzzeichen(EinheitenTabelle.GetEinheitByMatchCode(position.Artikel.BasisArtikel.VKEinheit));
                        else
                            dlsp.MengenEinheit = "ST";
                        dlsp.ID = ++j;
                        dlspList.Add(position.Hash, dlsp);
                    }
                    // Quantities of merged positions add up; for example two positions of 10 and 5
                    // under one Hash print as 15.
                    dlsp.Menge += position.MengeInSendungPosition;
                    GewBrutto += position.Masse_kg * position.MengeInSendungPosition;
                    GewNetto += position.Masse_kg * position.MengeInSendungPosition;

                    //vorbereitung neue Baumansicht
                    List<Sendung3Position> tree2p = position.ParentTree(true,true);
                    
                    Druck_Lieferschein.Druck_Lieferscheinzeile dlzParent = null;
                    // Walks the parent chain from its last entry to its first; dlzParent stays
                    // null until the first packaging entry is handled, so that entry counts as the
                    // one directly holding the article.
                    for (int x = tree2p.Count - 1; x >= 0; x--)
                    {
                        Sendung3Position p2 = tree2p[x];
                        dlz = null;
                        
                        if (p2.PositionTyp == Sendung3PositionTyp.Verpackung)
                        {
                            // The packaging directly holding the article is keyed together with
                            // the article's hash, so one package type holding different articles
                            // gives separate lines; outer packaging is keyed by its own hash only
                            // and shared.
                            if (!packposListArtikel.TryGetValue(p2.HashPackArtikelMenge + (dlzParent != null ? 0 : position.HashPackArtikelMenge), out dlz))
                            {
                                dlz = new Druck_Lieferschein.Druck_Lieferscheinzeile(p2);
                                dlz.Index = dlsp.Zeilen.Count;
                                dlz.PositionID = dlsp.ID;
                                packposListArtikel.Add(p2.HashPackArtikelMenge + (dlzParent != null ? 0 : position.HashPackArtikelMenge), dlz);
                                // A new line whose pack position is already counted, in this note
                                // or another sharing the list, is still shown but with zero
                                // packages and zero quantity.
                                if (!packpositionen.ContainsKey(p2.ID))
                                {
                                        packpositionen.Add(p2.ID, 0);
                                }
                                else
                                {
                                    dlz.VerpacktIn = 0;
                                    dlz.Menge =0;
                                }

                                // Remembers that this position already shows this pack position,
                                // so the third branch below does not add it again.
                                if (!dlsp.EindeutigePackpositionen.ContainsKey(p2.ID))
                                {
                                    dlsp.EindeutigePackpositionen.Add(p2.ID, 0);
                                }

                                dlsp.Zeilen.Add(dlz);
                            }
                            else if (!packpositionen.ContainsKey(p2.ID))
                            {
                                // The dictionary entry may belong to another article position's
                                // Zeilen list; only when it belongs to the current position is the
                                // line looked up again by its stored Index; this relies on Index
                                // still matching the order Zeilen was filled in.
                                if (dlz.PositionID == dlsp.ID)
                                    dlz = dlsp.Zeilen[dlz.Index];
                                dlz.VerpacktIn += (int)p2.MengeInSendungPosition;
                                packpositionen.Add(p2.ID, 0);

                                if (!dlsp.EindeutigePackpositionen.ContainsKey(p2.ID))
                                {
                                    dlsp.EindeutigePackpositionen.Add(p2.ID, 0);
                                }
                            }
                            else if (!dlsp.EindeutigePackpositionen.ContainsKey(p2.ID))
                            {
                                // The pack position is counted and its line sits in another
                                // position's list, so this position gets a zero copy of the line
                                // to show the packaging without counting it twice.
                                dlzneu = new Druck_Lieferschein.Druck_Lieferscheinzeile(dlz);
                                dlzneu.Menge = 0;
                                dlzneu.VerpacktIn = 0;
                                dlzneu.Index = dlsp.Zeilen.Count;
                                dlsp.EindeutigePackpositionen.Add(p2.ID, 0);

                                dlsp.Zeilen.Add(dlzneu);
                            }
                        }
                        else if (p2.PositionTyp == Sendung3PositionTyp.Packhilfsmittel)
                        {
                            // Packaging aids are keyed per article position by adding the position
                            // ID to the hash, so each position gets its own aid lines.
                            if (!packposListHilsmittel.TryGetValue(p2.HashSendung + dlsp.ID.GetHashCode(), out dlz))
                            {
                                dlz = new Druck_Lieferschein.Druck_Lieferscheinzeile(p2);
                                dlz.Index = dlsp.Zeilen.Count;
                                dlz.PositionID = dlsp.ID;
                                packposListHilsmittel.Add(p2.HashSendung + dlsp.ID.GetHashCode(), dlz);

                                // A new aid line whose pack position is already counted is
                                // registered but not added to Zeilen; a later uncounted pack
                                // position with the same key adds it through the branch below.
                                if (!packpositionen.ContainsKey(p2.ID))
                                {
                                    packpositionen.Add(p2.ID, 0);
                                    dlsp.Zeilen.Add(dlz);
                                }
                            }
                            else if (!packpositionen.ContainsKey(p2.ID))
                            {
                                // The line was registered without being shown, so it is put at the
                                // end with its package count reset before the new quantity is
                                // added.
                                if (!dlsp.Zeilen.Contains(dlz))
                                {
                                    dlz.VerpacktIn = 0;
                                    dlz.Index = dlsp.Zeilen.Count;
                                    dlsp.Zeilen.Add(dlz);
                                }
                                // The line is always in this position's Zeilen here, since the key
                                // contains the position ID and the step above adds it if missing,
                                // so the lookup by Index finds it.
                                dlz = dlsp.Zeilen[dlz.Index];
                                dlz.VerpacktIn += (int)p2.MengeInSendungPosition;
                                packpositionen.Add(p2.ID, 0);
                            }
                        }

                        if (p2.PositionTyp == Sendung3PositionTyp.Verpackung)
                        {
                            // The first packaging handled holds the article directly: it gets the
                            // per-package article count and is marked so sorting puts it first.
                            if (dlzParent == null)// wenn erste zeile bzw. letzte zeile im stamm also bei letztem durchgang
                            {
                                dlz.Menge = position.Einzelmenge;
                                dlz.LevelArtikel = true;
                            }
                            // Only packaging lines become the parent; packaging aids leave
                            // dlzParent unchanged.
                            dlzParent = dlz;
                        }

                        #region stückgewicht der packpositionen in den brutto gewicht aufnehmen
                        if (!direkthilfsmittelDrin.ContainsKey(p2.ID))//damit die geillusterlieferscheine mit verpackung/pack mehrfach pro Position das Gewicht für das Packhilfsmittel aufzusummiert wird
                        {
                            GewBrutto += p2.Masse_kg * p2.MengeInSendungPosition;
                            direkthilfsmittelDrin.Add(p2.ID, 0);
                        }
                        #endregion

                        //wenn ganz oben level1-> würde normalerweise immer gehen(die 3 zeilen bei aktueller Baumansicht dann irgendwann), dennoch eine abfrage angehängt
                        if (p2.Level == 1)
                        {
                            // Set when at least one direct packaging aid is newly counted during
                            // this visit.
                            bool neu = false;
                            foreach (Sendung3Position sp3 in s.DirektePackhilfsmittelPositionen)
                            {
                                dlzLevel = null;
                                // A direct aid that is already counted and not yet in the
                                // dictionary is skipped entirely; a known one only gains quantity
                                // while its pack position is uncounted.
                                if (!direktpackpos.TryGetValue(sp3.HashSendung, out dlzLevel))
                                {
                                    if (!packpositionen.ContainsKey(sp3.ID))
                                    {
                                        dlzLevel = new Druck_Lieferschein.Druck_Lieferscheinzeile(sp3);
                                        dlzLevel.Index = dlsp.Zeilen.Count;
                                        direktpackpos.Add(sp3.HashSendung, dlzLevel);
                                        packpositionen.Add(sp3.ID, 0);
                                        neu = true;
                                    }
                                }
                                else if (!packpositionen.ContainsKey(sp3.ID))
                                {
                                    dlzLevel.VerpacktIn += (int)sp3.MengeInSendungPosition;
                                    packpositionen.Add(sp3.ID, 0);
                                    neu = true;
                                }
                            }

                            // Appends every direct aid collected so far in this call, not only the
                            // newly counted one, and without updating Index; the sort before
                            // printing renumbers the list.
                            if (neu)
                                dlsp.Zeilen.AddRange(direktpackpos.Values);
                            

                        }

                    }
                }
            }

            #endregion

        }

        /// <summary>
        /// Reorders a position's lines for printing: packaging holding the article directly first,
        /// in their order, then other packaging, then packaging aids. For example [outer, direct A,
        /// aid, direct B] becomes [direct A, direct B, outer, aid]. Lines of any other type are
        /// dropped.
        /// </summary>
        static void Drucklieferschein_Sortieren_Zeilen(Druck_Lieferscheinposition dlsp)
        {
            List<Druck_Lieferscheinzeile> temp=new List<Druck_Lieferscheinzeile>();
            List<Druck_Lieferscheinzeile> temphil=new List<Druck_Lieferscheinzeile>();
            int j=0;
            foreach (Druck_Lieferscheinzeile dlz in dlsp.Zeilen)
            {
                if(dlz.Typ==Sendung3PositionTyp.Verpackung)
                {
                    if (dlz.LevelArtikel)
                    { 
                        // Inserting at j keeps the direct packaging lines ahead of every outer
                        // packaging line already added, in their original order.
                        temp.Insert(j,dlz);
                        j++;
                    }
                    else
                        temp.Add(dlz);
                }
                else if (dlz.Typ == Sendung3PositionTyp.Packhilfsmittel)
                    temphil.Add(dlz);
            }
            temp.AddRange(temphil);
            // Renumbering makes Index match the new order again, since lookups in Init rely on
            // Index matching the list slot.
            DrucklieferscheinzeilenNeuIndizieren(temp);
            dlsp.Zeilen = temp;
        }
        static void DrucklieferscheinzeilenNeuIndizieren(List<Druck_Lieferscheinzeile> list)
        {
            int j = 0;
            foreach (Druck_Lieferscheinzeile dlz in list)
            {
                dlz.Index = j;
                j++;
            }
        }

        /// <summary>
        /// Writes each note to a header row and its positions to line rows, then opens the preview;
        /// senderNr replaces each note's own sender number in the first sender line.
        /// </summary>
        public static void LieferscheineDrucken(List<Druck_Lieferschein> liste, string senderNr)
        {
            // Header table: one row per delivery note, identified by dchID.
            DataTable tblH = new DataTable("VDALieferschein");
            DataColumn dchID = tblH.Columns.Add("dchID", typeof(int));
            DataColumn Empf1 = tblH.Columns.Add("Empf1", typeof(string));
            DataColumn Empf2 = tblH.Columns.Add("Empf2", typeof(string));
            DataColumn Empf3 = tblH.Columns.Add("Empf3", typeof(string));
            DataColumn EmpfLand = tblH.Columns.Add("EmpfLand", typeof(string));
            DataColumn EmpfPlz = tblH.Columns.Add("EmpfPlz", typeof(string));
            DataColumn EmpfOrt = tblH.Columns.Add("EmpfOrt", typeof(string));
            DataColumn EingVerm = tblH.Columns.Add("EingVerm", typeof(string));
            DataColumn LSnum = tblH.Columns.Add("LSnum", typeof(string));
            DataColumn DatumVers = tblH.Columns.Add("DatumVers", typeof(string));
            DataColumn Lief1 = tblH.Columns.Add("Lief1", typeof(string));
            DataColumn Lief2 = tblH.Columns.Add("Lief2", typeof(string));
            DataColumn Lief3 = tblH.Columns.Add("Lief3", typeof(string));
            DataColumn LiefLand = tblH.Columns.Add("LiefLand", typeof(string));
            DataColumn LiefPlz = tblH.Columns.Add("LiefPlz", typeof(string));
            DataColumn LiefOrt = tblH.Columns.Add("LiefOrt", typeof(string));
            DataColumn LiefWerkNr = tblH.Columns.Add("LiefWerkNr", typeof(string));
            DataColumn IhrZeichen = tblH.Columns.Add("IhrZeichen", typeof(string));
            DataColumn BestNr = tblH.Columns.Add("BestNr", typeof(string));
            DataColumn ZusatzBest = tblH.Columns.Add("ZusatzBest", typeof(string));
            DataColumn Abteilung = tblH.Columns.Add("Abteilung", typeof(string));
            DataColumn AuftrNr = tblH.Columns.Add("AuftrNr", typeof(string));
            DataColumn Versandart = tblH.Columns.Add("Versandart", typeof(string));
            DataColumn Frei = tblH.Columns.Add("Frei", typeof(string));
            DataColumn GewBrutto = tblH.Columns.Add("GewBrutto", typeof(string));
            DataColumn GewNetto = tblH.Columns.Add("GewNetto", typeof(string));

            DataColumn Vers1 = tblH.Columns.Add("Vers1", typeof(string));
            DataColumn Vers2 = tblH.Columns.Add("Vers2", typeof(string));
            DataColumn Vers3 = tblH.Columns.Add("Vers3", typeof(string));
            DataColumn Vers4 = tblH.Columns.Add("Vers4", typeof(string));

            DataColumn VersWerk = tblH.Columns.Add("VersWerk", typeof(string));
            DataColumn VersAblst = tblH.Columns.Add("VersAblst", typeof(string));

            // Line table: dcID holds the header's dchID, dcTag the row kind: 0 for the position's
            // two text rows, 1 for the "Verpackt in" caption, 2 for packaging lines.
            DataTable tblB = new DataTable("VDALieferscheinZeile");
            DataColumn dcID = tblB.Columns.Add("dcID", typeof(int));
            DataColumn dcTag = tblB.Columns.Add("dcTag", typeof(int));
            DataColumn PosNr = tblB.Columns.Add("PosNr", typeof(string));
            DataColumn SachNrVerp = tblB.Columns.Add("SachNrVerp", typeof(string));
            DataColumn Bez = tblB.Columns.Add("Bez", typeof(string));
            DataColumn Menge = tblB.Columns.Add("Menge", typeof(string));
            DataColumn Einheit = tblB.Columns.Add("Einheit", typeof(string));

            int n = 0;
            DataRow zeile;
            foreach (Druck_Lieferschein dls in liste)
            {
                zeile = tblH.NewRow();
                // Numbering starts at 1 for each call and links header and line rows.
                zeile[dchID] = ++n;
                zeile[Empf1] = dls.Empf1;
                zeile[Empf2] = dls.Empf3;
                zeile[Empf3] = dls.Empf2;
                zeile[EmpfLand] = dls.EmpfLand;
                zeile[EmpfPlz] = dls.EmpfPlz;
                zeile[EmpfOrt] = dls.EmpfOrt;
                zeile[EingVerm] = "";
                zeile[LSnum] = dls.LSnum;
                // Short date in the current culture's format, or empty when no deadline was read.
                zeile[DatumVers] = (dls.DatumVers==DateTime.MinValue?"":dls.DatumVers.ToShortDateString());
                zeile[Lief1] = senderNr;
                zeile[Lief2] = dls.Lief1;
                // Street, then two spaces, "Postfach" and the postbox number when a postbox is
                // set; otherwise the street alone.
                zeile[Lief3] = dls.Lief2 + (dls.Lief3 == "" ? "" : "  Postfach " + dls.Lief3);
                zeile[LiefLand] = dls.LiefLand;
                zeile[LiefPlz] = dls.LiefPlz;
                zeile[LiefOrt] = dls.LiefOrt;
                // Fixed value; no plant number is read from the data.
                zeile[LiefWerkNr] = "1";
                zeile[IhrZeichen] = dls.IhrZeichen;
                zeile[BestNr] = dls.BestNr;
                zeile[ZusatzBest] = dls.ZusatzBest;
                zeile[Abteilung] = "";
                zeile[AuftrNr] = dls.AuftrNr;
                // No shipping mode prints empty; otherwise its translated label.
                zeile[Versandart] = (dls.Versandart == VDA.VDAversandart.Kein ? "" : dls.Versandart.Bezeichnung_Translate);
                zeile[Frei] = "";
                // "n3" formats with group separators and three decimals in the current culture.
                zeile[GewBrutto] = dls.GewBrutto.ToString("n3");
                zeile[GewNetto] = dls.GewNetto.ToString("n3");

                zeile[Vers1] = dls.Empf1;
                zeile[Vers2] = "";
                zeile[Vers3] = dls.Empf2;
                // Country, PLZ and place in one line, for example "DE", "12345" and "Musterstadt"
                // give "DE-12345 Musterstadt".
                zeile[Vers4] = dls.EmpfLand + "-" + dls.EmpfPlz + " " + dls.EmpfOrt;
                zeile[VersWerk] = dls.VersWerk;
                zeile[VersAblst] = dls.VersAblst;
                tblH.Rows.Add(zeile);

                int i = 0;
                // Puts the positions in PosNr order, since dlspList is ordered by hash; a
                // duplicate PosNr would keep only the first position met.
                SortedList<int, Druck_Lieferschein.Druck_Lieferscheinposition> orderedLspes = new SortedList<int, Druck_Lieferscheinposition>();
                foreach (Druck_Lieferscheinposition dlsp in dls.dlspList.Values)
                {
                    if (!orderedLspes.ContainsKey(dlsp.PosNr))
                        orderedLspes.Add(dlsp.PosNr, dlsp);
                }
                foreach (Druck_Lieferscheinposition dlsp in orderedLspes.Values)
                {
                    // Sorting runs here, so the packaging lines print in the order described at
                    // Drucklieferschein_Sortieren_Zeilen.
                    Drucklieferschein_Sortieren_Zeilen(dlsp);
                    // Row for the first description line; the printed position number is a counter
                    // restarting at 1 per note, not the stored PosNr.
                    zeile = tblB.NewRow();
                   zeile[dcID] = n;
                    zeile[dcTag] = 0;
                    zeile[PosNr] = (++i).ToString();
                    zeile[SachNrVerp] = dlsp.Sachnummer;
                    zeile[Bez] = dlsp.Bezeichnung1;
                    zeile[Menge] = dlsp.Menge.ToString("n3");
                    zeile[Einheit] = dlsp.MengenEinheit;
                    tblB.Rows.Add(zeile);
                    // Second row: same part number with the second description, no quantity or
                    // unit.
                    zeile = tblB.NewRow();
                    zeile[dcID] = n;
                    zeile[dcTag] = 0;
                    zeile[PosNr] = "";  
                    zeile[SachNrVerp] = dlsp.Sachnummer;
                    zeile[Bez] = dlsp.Bezeichnung2;
                    zeile[Menge] = "";
                    zeile[Einheit] = "";
                    tblB.Rows.Add(zeile);
                    zeile = tblB.NewRow();
                    zeile[dcID] = n;
                    zeile[dcTag] = 1;
                    zeile[PosNr] = "";
                    zeile[SachNrVerp] = "Verpackt in";
                    zeile[Bez] = "";
                    zeile[Menge] = "";
                    zeile[Einheit] = "";
                    tblB.Rows.Add(zeile);
                    // Each packaging line: the package count goes into the part number column,
                    // stored as text by the string column, and the packaging part number into the
                    // description column.
                    foreach (Druck_Lieferscheinzeile dlsz in dlsp.Zeilen)
                    {
                        zeile = tblB.NewRow();
                        zeile[dcID] = n;
                        zeile[dcTag] = 2;
                        zeile[PosNr] = "";
                        zeile[SachNrVerp] = dlsz.VerpacktIn;
                        zeile[Bez] = dlsz.Sachnummer;
                        // Per-package article count without decimals; 0 for outer packaging, aids
                        // and lines not counted here.
                        zeile[Menge] = dlsz.Menge.ToString("n0");
                        zeile[Einheit] = dlsp.MengenEinheit;
                        tblB.Rows.Add(zeile);
                    }
                }
            }
            // Both tables go into one data set; the line table is also given as the data of the
            // "VDALieferscheinZeile" subreport.
            DataSet ds = new DataSet();
            ds.Tables.Add(tblH); ds.Tables.Add(tblB);
            SubreportDataSource[] subs = new SubreportDataSource[1];
            subs[0] = new SubreportDataSource("VDALieferscheinZeile", tblB);

            PreviewForm form = new PreviewForm(Benutzerverwaltung.User.Current, 15, 4, 2, 0, null, ds, null, true, subs);

            // The preview opens as a child window of the main window, not as a modal dialog.
            MdiHelper.AddChild(form, ZephirBaseForm.MainWindow);
        }
    }
}
