/*
 * Builds a fixed-width VDA4913 text stream for one Verladung and stores or reloads it as a row of
 * vda4913datensatz. The first constructor captures the loading and the header values.
 * ErzeugeString then walks each Sendung3, groups its positions by delivery note and article, and
 * derives packaging records from each position's parent tree. It concatenates 711, 712, 713, 714,
 * 716, 715 and 719 records, each padded or cut to 128 characters. Save writes the current content,
 * so ErzeugeString must run first, and an instance loaded by id only returns its stored text and
 * is never written back.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WaWi.Pakete.VDA;

using VDA;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace WaWi.Pakete.VDA
{
    /// <summary>
    /// Klasse zur Erstellung eines VDA4913-Datenstroms.
    /// Wird eine Verladung übergeben, kann diese mittels ErzeugeString() in einen
    /// VDA4913-Datenstrom umgewandelt werden.
    /// </summary>
    public class VDA4913
    {
        /// <summary>
        /// Header record built once in the first constructor; its setters have already padded and
        /// clamped every value before ErzeugeString writes it.
        /// </summary>
        Satz711 satz711;
        /// <summary>
        /// Shipment records collected by ErzeugeString; a shipment is added only when at least one
        /// of its delivery notes received article lines, and the list is not cleared between calls.
        /// </summary>
        List<Satz712> Sendungen;
        /// <summary>
        /// Trailer record whose counters ErzeugeString raises from the same lists it writes, so the
        /// totals describe the records in the stream.
        /// </summary>
        Satz719 satz719;
        string kunde = "";
        string content = "";
        /// <summary>
        /// True only for the constructor that receives a Verladung; the id constructor leaves it
        /// false, so ErzeugeString returns the loaded text instead of walking a loading that is not
        /// there.
        /// </summary>
        bool erzeugbar;
        /// <summary>
        /// Zero until Save inserts a row or the id constructor loads one; Save uses it to choose
        /// between insert and update.
        /// </summary>
        int id;
        /// <summary>
        /// Stays null after loading by id, which makes Save return without writing.
        /// </summary>
        Verladung verladung ;
        DateTime übertragung ;
        int übertragungsNr ;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="übertragung">Datum der VDA-Übertragung.</param>
        /// <param name="verladung">Verladung für die der VDA4913-Datensatz erzeugt werden soll.</param>
        /// <param name="übertragungsNrAlt">Schlüssel für die alte Übertragungsnummer. Bei Erstübertragung 0.</param>
        /// <param name="übertragungsNrNeu">Schlüssel für die neue Übertragungsnummer (fortlaufend).</param>
        public VDA4913(DateTime übertragung, Verladung verladung, int übertragungsNrAlt, int übertragungsNrNeu)
        {
            // Satz711's setters run here, so for example a new transfer number of 123456 is stored
            // as 99999 and a negative one as 0.
            satz711 = new Satz711(übertragung, verladung, übertragungsNrAlt, übertragungsNrNeu);
            Sendungen = new List<Satz712>();
            satz719 = new Satz719();
            this.verladung = verladung;
            this.übertragung = übertragung ;
            this.übertragungsNr = übertragungsNrNeu;
            // Kept for display of the loaded or built record; Save takes the customer name from
            // the loading itself.
            kunde = verladung.MasterKundeBez;
            erzeugbar = true;
        }

        /// <summary>
        /// Konstruktor: lädt vorhandenen Datensatz aus der Datenbank.
        /// </summary>
        /// <param name="id">ID des Datensatzes</param>
        public VDA4913(int id)
        {
            // A record read from the database is never regenerated: ErzeugeString hands back
            // content exactly as it was stored.
            erzeugbar = false;
            // Reads the row by its key; the using block also disposes the reader when the
            // not-found exception leaves it.
            using (IDataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT * FROM vda4913datensatz WHERE vda4913datensatzid=" + id))
            {
                // A missing row raises an ApplicationException with a translated message, so no
                // half-filled instance is returned.
                if (r.Read())
                {
                    this.id = id;
                    übertragung = r.GetDateTime("dtuebertragung");
                    übertragungsNr = r.GetInt32("uenum");
                    kunde = r.GetString("akundenbez");
                    // adaten holds the complete stream as produced earlier by ErzeugeString and
                    // written by Save.
                    content = r.GetString("adaten");
                }
                else
                    throw new System.ApplicationException(Sprachtools.Translate("Datensatz nicht gefunden."));
            }
        }

        /// <summary>
        /// Speichert den Datensatz in der Datenbank.
        /// </summary>
        public void Save()
        {
            // Instances loaded by id have no loading and therefore are never written back.
            if (verladung == null)
                return;

            // The stored text is whatever content holds at this moment, which is an empty string
            // unless ErzeugeString ran before.
            Parameter[] values = new Parameter[]
                {
                    new Parameter("kundeid", verladung.MasterKundenID),
                    new Parameter("verladungid", verladung.ID),
                    new Parameter("akundenbez", verladung.MasterKundeBez),
                    new Parameter("uenum", übertragungsNr),
                    new Parameter("dtuebertragung", übertragung),
                    new Parameter("adaten", content)
                };

            // The first Save inserts and keeps the returned key, so a later Save on the same
            // instance updates that row instead of inserting another.
            if (id == 0)
                id = User.Current.Datenbankverbindung.InsertValues_ID("vda4913datensatz", values);
            else
                User.Current.Datenbankverbindung.UpdateValues("vda4913datensatz", "vda4913datensatzid=" + id, values);
        }

        /// <summary>
        /// Datensatz im VDA4913-Format
        /// </summary>
        public string Content
        {
            get { return content; }
        }

        /// <summary>
        /// Export-Schlüssel-Nummer
        /// </summary>
        public int ÜbertragungsNr
        {
            get { return übertragungsNr; }
        }

        /// <summary>
        /// Datum der VDA-Übertragung
        /// </summary>
        public DateTime Übertragung
        {
            get { return übertragung; }
        }

        /// <summary>
        /// Stellt sicher, dass für die übergebene Verladung ein (neuer) gültiger Schlüssel erzeugt wird.
        /// </summary>
        /// <param name="verladung">Verladung</param>
        /// <param name="vorschlag">Vorschlag für Schlüssel</param>
        /// <returns>Neuer, gültiger und nachfortlaufender Schlüssel für KundeProJahr</returns>
        public static int VorschlagNeueNummer(Verladung verladung, int vorschlag)
        {
            // A proposal that is still unused for this customer and loading year is returned
            // unchanged.
            if (IstNummerVerfügbar(verladung, vorschlag))
                return vorschlag;

            // Start value used when the customer has no transfer in this year yet, or when the
            // highest number has passed 99999.
            int vnr = 1;

            // Highest transfer number of the same customer among loadings of the same year; the
            // join on verladung supplies the year.
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT MAX(v.uenum) AS uen FROM vda4913datensatz v "+
                "JOIN verladung l ON l.verladungid=v.verladungid AND l.jahr=" + verladung.Jahr +
                " AND v.kundeid=" + verladung.MasterKundenID))
            {
                // MAX over no rows yields one row holding NULL, so the IsDBNull check keeps vnr at
                // 1 in that case; otherwise a highest number of 41 returns 42 directly.
                if (r.Read() && !r.IsDBNull("uen"))
                {
                    vnr = 1 + r.GetInt32("uen");

                    // Above 99999 the number is reset to 1 and a free one is searched; Satz711
                    // caps transfer numbers at 99999 anyway.
                    if (vnr > 99999)
                        vnr = 1;
                    else
                        return vnr;
                }
            }

            // Fallback search: the first pass tests vnr itself (1 after a reset or when nothing
            // exists), each later pass tests a random number.
            Random rm = new Random();

            for (int i = 0; i < 10; i++)
            {
                using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                    "SELECT v.uenum FROM vda4913datensatz v " +
                    "JOIN verladung l ON l.verladungid=v.verladungid AND l.jahr=" + verladung.Jahr +
                    " AND v.kundeid=" + verladung.MasterKundenID + " AND v.uenum=" + vnr))
                {
                    // No row means the number is unused for this customer and year, so it is
                    // taken.
                    if (!r.Read())
                        return vnr;
                }

                // Random.Next excludes its upper bound, so candidates range from 1 to 99998.
                vnr = rm.Next(1, 99999);
            }

            return vnr;
        }

        /// <summary>
        /// Gibt an, ob die Übetragungsnummer für die angegebene Verladung noch verfügbar ist.
        /// </summary>
        /// <param name="verladung">Verladung</param>
        /// <param name="vorschlag">Vorschlag für Schlüssel</param>
        /// <returns>Gibt an, ob die Übetragungsnummer für die angegebene Verladung noch verfügbar ist.</returns>
        public static bool IstNummerVerfügbar(Verladung verladung, int vorschlag)
        {
            // Same scope as VorschlagNeueNummer: same customer, loading of the same year, same
            // transfer number; any existing row makes the number unavailable.
            using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx(
                "SELECT v.vda4913datensatzid FROM vda4913datensatz v "+
                "JOIN verladung l ON l.verladungid=v.verladungid AND l.jahr="+verladung.Jahr+
                " AND v.uenum=" + vorschlag + " AND v.kundeid=" + verladung.MasterKundenID))
            {
                return !r.Read();
            }
        }

        /// <summary>
        /// Löscht den Datensatz mit der angegebenen ID.
        /// </summary>
        /// <param name="id">Datensatz-ID</param>
        public static void Delete(int id)
        {
            // Works on the key alone, without loading the record first.
            User.Current.Datenbankverbindung.nonquery(
                "DELETE FROM vda4913datensatz WHERE vda4913datensatzid=" + id);
        }

        /// <summary>
        /// Erzeugt einen VDA4913-Datenstrom für die übergebene Verladung.
        /// </summary>
        /// <returns>VDA4913-Datenstrom als string.</returns>
        public string ErzeugeString()
        {
            // Loaded records have no loading to walk, so their stored text is returned unchanged.
            if (!erzeugbar)
                return content;

            // Working variables shared by all shipments; the lookup lists below are recreated at
            // the start of each shipment, so grouping and merging never cross shipment borders.
            Satz712 s712;
            List<Sendung3Position> positionen;
            Satz713 s713;
            Satz715 s715;
            Satz714 s714;
            List<Satz714> artPosList;
            int s714idx;
            List<SortedList<long, int>> artPosHashList; // für jede Lieferung die Liste der Hashs der Artikelpositionen
            SortedList<long, int> artPosHash;
            SortedList<int, int> lsIndices; // Liefeschein-ID zu Index aller Lieferscheine in der Sendung
            List<Satz713> lsList; // Liste aller Lieferscheine in der Sendung
            int s713idx; // aktueller Index
            SortedList<long, Satz715> vpHash; // Hash bereits exportierter VerpackungsPositionen, je Artikelposition
            SortedList<long, Satz715> hpHash; // Hash bereits exportierter HilfsmittelPositionen, je Artikelposition
            SortedList<long, Satz715> shHash; // Hash bereits exportierter HilfsmittelPositionen auf Sendungsebene
            List<Sendung3Position> exportierteSpList; // bereits verarbeitete Sendungspositionen (für Hash)
            // Counter handed to ParentTreeFür_VDA4913_Export for every position of one shipment,
            // so those calls share it.
            IntWrapper lsPosCounter;
            foreach (Sendung3 s in verladung.Sendungen)
            {
                s712 = new Satz712(s);
                // Works on the summarized article positions; a shipment without any produces no
                // 712 record.
                positionen = s.ArtikelPositionenZusammengefasst;
                if (positionen.Count == 0)
                    continue;

                // lsIndices maps a delivery note ID to an index that is valid in both lsList and
                // artPosHashList, because those two lists are always appended together.
                lsIndices = new SortedList<int, int>();
                lsList = new List<Satz713>();
                artPosList = new List<Satz714>();
                artPosHashList = new List<SortedList<long, int>>();
                vpHash = new SortedList<long, Satz715>();
                hpHash = new SortedList<long, Satz715>();
                shHash = new SortedList<long, Satz715>();
                exportierteSpList = new List<Sendung3Position>();
                lsPosCounter = new IntWrapper();
                foreach (Sendung3Position sp in positionen)
                {
                    // Positions without a delivery note cannot be placed under a 713 record and
                    // are left out of the stream.
                    if (sp.LieferscheinID <= 0)
                        continue;

                    // Positions with the same Hash inside one delivery note end up in a single 714
                    // record.
                    long hash = sp.Hash;
                    if (lsIndices.TryGetValue(sp.LieferscheinID, out s713idx))
                    {
                        s713 = lsList[s713idx];
                        artPosHash = artPosHashList[s713idx];
                    }
                    else
                    {
                        // The first position of a delivery note creates its 713 record; the index
                        // is read from lsList.Count before the Add, so with two notes already
                        // present the new one gets index 2 in both lists.
                        s713 = new Satz713(sp.Lieferschein, s.Übergabe, sp.ColKundenauftrag);
                        lsIndices.Add(sp.LieferscheinID, lsList.Count);
                        artPosHashList.Add(new SortedList<long, int>());
                        artPosHash = artPosHashList[lsList.Count];
                        lsList.Add(s713);
                    }

                    // Repeated article hash: the quantity is summed into the existing line, so 5
                    // and 3 pieces give Menge1 8.
                    if (artPosHash.TryGetValue(hash, out s714idx))
                    {
                        s714 = artPosList[s714idx];
                        s714.Menge1 += sp.MengeInSendungPosition;
                    }
                    else
                    {
                        // New article line: the note's counter is raised first and copied, so
                        // lines are numbered 1, 2, 3 within each note, replacing the number the
                        // Satz714 constructor took from the position.
                        s714 = new Satz714(sp);
                        s713.LsPosNr++;
                        s714.LsPosNr = s713.LsPosNr;
                        artPosHash.Add(hash, artPosList.Count);
                        s713.Positionen.Add(s714);
                        artPosList.Add(s714);
                    }

                    // Every merged position may add its comment; AddHinweis drops empty texts and
                    // ones already present.
                    s714.AddHinweis(sp.Kommentar);

                    // für die VDA-Übertragung ohne Verpackung gelten andere Kriterien, um gleichartige Verpackungseinheiten
                    // (bei denen sich mind. eine fortlaufende Nummerierung ergibt) zusammenfassen zu können
                    List<Sendung3Position> spTree = sp.ParentTreeFür_VDA4913_Export(lsPosCounter, exportierteSpList);
                    // Walks the positions returned by ParentTreeFür_VDA4913_Export for this
                    // article position, turning packaging and helper entries into 715 records.
                    for (int i = 0; i < spTree.Count; i++)
                    {
                        Sendung3Position pPos = spTree[i];
                        Satz715 ds = null;

                        if (pPos.PositionTyp == Sendung3PositionTyp.Verpackung)
                        {
                            // Packaging key: the packaging's own hash, plus the article's hash
                            // only when this packaging is the article's direct parent, plus the
                            // hash of its VDA ID; so the innermost packaging is kept apart per
                            // article content, while outer levels with equal content and VDA ID
                            // share a key.
                            if (!vpHash.TryGetValue(pPos.HashPackArtikelMenge + (sp.Parent.ID != pPos.ID ? 0 : sp.HashPackArtikelMenge) + pPos.ID_FürVda4913.GetHashCode(), out ds))
                            {
                                // Exportierte VerpackungPosition nur nach dem HashPackArtikelMenge filtern (um den Überblick zu wahren). Die PositionsMenge 
                                // soll auf jeden Fall angegeben werden.
                                ds = new Satz715(pPos);
                                ds.AnzahlPM = (int)pPos.MengeInSendungPosition; // Menge der übergeordneten Packhilfsmittelpositionen ist schon im Hash enthalten 
                                // Packaging records carry the line number of the article line they
                                // are listed under.
                                ds.LsPosNr = s714.LsPosNr;
                                ds.ID_FürVda4913 = pPos.ID_FürVda4913;
                                vpHash.Add(pPos.HashPackArtikelMenge + (sp.Parent.ID != pPos.ID ? 0 : sp.HashPackArtikelMenge) + pPos.ID_FürVda4913.GetHashCode(), ds);

                                // wenn es Gleiche Positionen gibt, die bereits fortlaufende Zahl auf Null setzen, sonst ganz normal behandeln.
                                if ((pPos.bID_FürVda4913Benutzen ? pPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : pPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
                                    exportierteSpList.Add(pPos); // hier muss das VerpackungsObjekt, was später verknüpft werden soll,  in die Liste gepusht werden.
                                else
                                {
                                    // The record is still written so the article line shows its
                                    // packaging, but with zero quantities, because an equal
                                    // position was already counted for an earlier line.
                                    ds.AnzahlPM = 0;
                                    ds.Füllmenge = 0;
                                }

                                s714.Packmittel.Add(ds);
                            }
                            else
                            {
                                // Known key: a further packaging position with the same content;
                                // if no equal position was exported yet, it gets its own record
                                // with its own quantity.
                                if ((pPos.bID_FürVda4913Benutzen ? pPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : pPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
                                {
                                    ds = new Satz715(pPos);
                                    ds.AnzahlPM = (int)pPos.MengeInSendungPosition;
                                    ds.LsPosNr = s714.LsPosNr;
                                    ds.ID_FürVda4913 = pPos.ID_FürVda4913;
                                    exportierteSpList.Add(pPos);

									// Contains compares Satz715 by Sendung3PositionID, so a record
									// of the same position is not listed twice under one article
									// line.
									if (!s714.Packmittel.Contains(ds))
										s714.Packmittel.Add(ds);
                                }
                                else // Wird die Position nicht als PackPos angesehen, dann erstelle neue Position
                                {
                                    // An equal position was already exported: a zero-quantity copy
                                    // lists the packaging under this article line unless a record
                                    // of that position is already there.
                                    if (!s714.Packmittel.Contains(ds))
                                    {
                                        Satz715 newDs = new Satz715(pPos);
                                        newDs.Füllmenge = 0; newDs.AnzahlPM = 0;
                                        newDs.LsPosNr = s714.LsPosNr;
                                        newDs.ID_FürVda4913 = pPos.ID_FürVda4913;
                                        s714.Packmittel.Add(newDs);
                                    }
                                }
                            }
                        }
                        else if (pPos.PositionTyp == Sendung3PositionTyp.Packhilfsmittel)
                        {
                            // Helper key: position hash plus VDA ID hash; helpers with equal keys
                            // share one record whose AnzahlPM collects their quantities.
                            if (!hpHash.TryGetValue(pPos.HashPackposition + pPos.ID_FürVda4913.GetHashCode(), out ds))
                            {
                                ds = new Satz715(pPos);
                                ds.AnzahlPM = (int)pPos.MengeInSendungPosition;
                                // Helpers carry only a count, never a fill quantity.
                                ds.Füllmenge = 0;
                                ds.LsPosNr = s714.LsPosNr;
                                ds.ID_FürVda4913 = pPos.ID_FürVda4913;
                                hpHash.Add(pPos.HashPackposition + pPos.ID_FürVda4913.GetHashCode(), ds);
                                
                                // The new record is attached to this article line only when no
                                // equal position was exported before; otherwise it is kept in
                                // hpHash only.
                                if ((pPos.bID_FürVda4913Benutzen ? pPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : pPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
								{
									exportierteSpList.Add(pPos);
									s714.Packmittel.Add(ds);
								}
                            }
                            else
                            {
                                if ((pPos.bID_FürVda4913Benutzen ? pPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : pPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
                                {
                                    // A further helper with the same key raises the count of the
                                    // first record, e.g. 2 and 3 pallets give AnzahlPM 5, even
                                    // when that record sits under an earlier article line.
                                    ds.AnzahlPM += (int)pPos.MengeInSendungPosition;
                                    exportierteSpList.Add(pPos);
                                }
                            }
                        }

                        // When the packaging directly holds the article, its record receives the
                        // article's single quantity as fill quantity and is marked as the article
                        // level.
                        if ((pPos.PositionTyp == Sendung3PositionTyp.Verpackung) && (ds != null && sp.Parent.ID == pPos.ID))
                        {
                            ds.Füllmenge = sp.Einzelmenge;
                            ds.LevelArtikel = true;
                        }

                        // Direkte Hilfsmittel an der Sendung exportieren!
                        if (pPos.Level == 1) // Wird Position nur berücksichtigt, wenn sie ein direkter Abkömmling der Sendung ist.
                        {
                            // Shipment-level helpers are visited at each top-level tree entry, but
                            // exportierteSpList keeps a position from being counted twice, so each
                            // one is attached once, to the first article line that reaches this
                            // point.
                            foreach (Sendung3Position direkteSendungsPos in s.DirektePackhilfsmittelPositionen)
                            {
                                Satz715 dsp = null;
                                // shHash is keyed by HashSendung: the first position of a key
                                // creates and attaches the record, later positions with the same
                                // key add their quantity to it.
                                if (!shHash.TryGetValue(direkteSendungsPos.HashSendung, out ds))
                                {
                                    if ((direkteSendungsPos.bID_FürVda4913Benutzen ? direkteSendungsPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : direkteSendungsPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
                                    {
                                        dsp = new Satz715(direkteSendungsPos);
                                        dsp.AnzahlPM = (int)direkteSendungsPos.MengeInSendungPosition;
                                        dsp.Füllmenge = 0;
                                        dsp.LsPosNr = s714.LsPosNr;
                                        dsp.ID_FürVda4913 = direkteSendungsPos.ID_FürVda4913;
                                        shHash.Add(direkteSendungsPos.HashSendung, dsp);

                                        // Da es den Hash nicht gab, ist keine Gleiche Position vorhanden aber die Position trotdzdem in die Ist  hinzufügen
                                        exportierteSpList.Add(direkteSendungsPos);
                                        s714.Packmittel.Add(dsp);
                                    }
                                }
                                else    // hab ich die Position schon mal gelesen, dann erhöhe Menge
                                {
                                    if ((direkteSendungsPos.bID_FürVda4913Benutzen ? direkteSendungsPos.FindeGleicheSendungsPositionenMitVdaID(exportierteSpList) : direkteSendungsPos.FindeGleicheSendungsPositionenMitID(exportierteSpList)).Count == 0)
                                    {
                                        ds.AnzahlPM += (int)direkteSendungsPos.MengeInSendungPosition;
                                        exportierteSpList.Add(direkteSendungsPos);
                                    }
                                }
                            }
                        }
                    }
                    // nach durchlauf einer Artikelposition nochmal nach fortlaufenden Nummern sortieren
                    s714.Sortieren_Satz715();
                    // Merging runs after the sort, so records with touching package number ranges,
                    // e.g. 1–5 and 6–8, become one record 1–8 with summed AnzahlPM.
                    s714.PackstücknummernZusammenfassen_Satz715();
                }

                // Only delivery notes that received article lines are attached to the shipment,
                // and only shipments holding such notes are kept.
                foreach (Satz713 ls in lsList)
                {
                    if (ls.Positionen.Count > 0)
                        s712.Lieferscheine.Add(ls);
                }

                if (s712.Lieferscheine.Count > 0)
                    Sendungen.Add(s712);
            }

            

            // Output order: header, then each shipment's 712, each note's 713, and for each
            // article line its 714 followed by its 716 texts and then its 715 packaging records;
            // the trailer closes the stream.
            StringBuilder sb = new StringBuilder();
            sb.Append(satz711.ToString());

            // Counts are taken from the same lists that are written next, so the trailer totals
            // match the records in the stream.
            satz719.cnt712 += Sendungen.Count;
            foreach (Satz712 sd712 in Sendungen)
            {
                sb.Append(sd712.ToString());
                satz719.cnt713 += sd712.Lieferscheine.Count; 
                foreach (Satz713 sd713 in sd712.Lieferscheine)
                {
                    sb.Append(sd713.ToString());
                    satz719.cnt714 += sd713.Positionen.Count;
                    foreach (Satz714 sd714 in sd713.Positionen)
                    {
                        sb.Append(sd714.ToString());
                        satz719.cnt716 += sd714.Texte.Count;
                        foreach (Satz716 sd716 in sd714.Texte)
                            sb.Append(sd716.ToString());
                        satz719.cnt715 += sd714.Packmittel.Count;
                        foreach (Satz715 sd715 in sd714.Packmittel)
                            sb.Append(sd715.ToString());
                    }
                }
            }
            sb.Append(satz719.ToString());

            // The result is also kept in content, which Save writes and Content returns.
            return this.content = sb.ToString();
        }

        #region Helfer

        /// <summary>
        /// Wandelt einen String in einen für die VDA4913-Übertragung tauglichen String, in dem Linien- und Zeilenumbrüche entfernt
        /// sowie die Zeichen auf die festgelegte Länge gekürzt wird.
        /// </summary>
        /// <param name="trimStart">Gibt an ob der String am Anfang von Leerzeichen bereinigt wird.</param>
        /// <param name="str">zu bearbeitender String.</param>
        /// <param name="length">Länge, auf den der String gestutzt oder mit Leerzeichen gefüllt wird.</param>
        /// <returns>aufbereiteter String.</returns>
        public static string ToParsableString(bool trimStart, string str, int length)
        {
            // Line breaks become spaces so a value cannot split a record; leading blanks are
            // removed only when trimStart is set. Example: (true, "  AB\nC", 6) gives "AB C  ",
            // and a 10-character input with length 6 keeps its first 6 characters.
            string parsable = trimStart ? str.TrimStart().Replace('\n', ' ').Replace('\r', ' ') : str.Replace('\n', ' ').Replace('\r', ' ');

            while (parsable.Length < length)
                parsable += " ";

            if (parsable.Length > length)
                return parsable.Substring(0, length);

            return parsable;
        }

        /// <summary>
        /// Wandelt einen Wert des Typs int32 in einen für die VDA4913-Übertragung tauglichen und aufbereiteten String.
        /// </summary>
        /// <param name="nummer">Wert der ausgelesen und umgewandelt werden soll.</param>
        /// <param name="length">Länge, auf den der String gestutzt oder mit Leerzeichen gefüllt wird.</param>
        /// <returns>aufbereiteter String.</returns>
        public static string Integer2String(int nummer, int length)
        {
            // Left-pads with zeros and, when too long, keeps the rightmost digits: (42, 5) gives
            // "00042", (123456, 5) gives "23456".
            string nnr = nummer.ToString();

            while (nnr.Length < length)
                nnr = "0" + nnr;

            if (nnr.Length > length)
                return nnr.Substring(nnr.Length - length);

            return nnr;
        }

        /// <summary>
        /// Wandelt einen Wert des Typs int64 in einen für die VDA4913-Übertragung tauglichen und aufbereiteten String.
        /// </summary>
        /// <param name="nummer">Wert der ausgelesen und umgewandelt werden soll.</param>
        /// <param name="length">Länge, auf den der String gestutzt oder mit Leerzeichen gefüllt wird.</param>
        /// <returns>aufbereiteter String.</returns>
        public static string Long2String(long nummer, int length)
        {
            // Same zero padding and right-side cut as Integer2String, for long values: (7, 3)
            // gives "007".
            string nnr = nummer.ToString();

            while (nnr.Length < length)
                nnr = "0" + nnr;

            if (nnr.Length > length)
                return nnr.Substring(nnr.Length - length);

            return nnr;
        }

        /// <summary>
        /// Wandelt einen Wert des Typs decimal in einen für die VDA4913-Übertragung tauglichen und aufbereiteten String.
        /// </summary>
        /// <param name="dezimal">Wert der ausgelesen und umgewandelt werden soll.</param>
        /// <param name="length">Länge, auf den der String gestutzt oder mit Leerzeichen gefüllt wird.</param>
        /// <param name="nks">Anzahl der Nachkommastellen, die für den Wert übertragen werden sollen.</param>
        /// <returns>aufbereiteter String.</returns>
        public static string Decimal2String(decimal dezimal, int length, int nks)
        {
            decimal d = dezimal;

            // Writes a fixed-point value without separator by shifting nks decimal places:
            // (12.3456, 13, 3) becomes 12345.6, rounds to 12346 and gives "0000000012346".
            for (int i = 0; i < nks; ++i)
                d *= 10;

            // Math.Round on decimal rounds halves to even, so 2.5 with nks 0 is written as 2.
            string nr = ((long)System.Math.Round(d)).ToString();

            while (nr.Length < length)
                nr = "0"+ nr;

            if (nr.Length > length)
                return nr.Substring(nr.Length - length);

            return nr;
        }

        #endregion Helfer

        #region Datensätze

        #region Datensatz 711

        /// <summary>
        /// Header record; its setters pad the text fields to 9 characters and clamp both transfer
        /// numbers, so ToString can join fixed widths without further checks.
        /// </summary>
        private class Satz711
        {
            const string blank69 = "                                                                     ";
            const string blank09 = "         ";

            string datenEmpfängerNummer = blank09; // Kunde
            string datenSenderNummer = blank09; // eigene Nummer
            /// <summary>
            /// Überträgungsnummer
            /// </summary>
            int üNummerAlt;
            /// <summary>
            /// Neue Überträgungsnummer.
            /// </summary>
            int üNummerNeu;
            public DateTime ÜDatum = DateTime.MinValue;
            string frachtführerNummer = blank09;
            public VDAlagerhalterSchlüssel LhSchlüssel = VDAlagerhalterSchlüssel.DurchLieferant;
            public VDAlieferungskennung LieferKennung = VDAlieferungskennung.Standard;

            /// <summary>
            /// All values pass through the property setters, so padding and clamping apply from
            /// construction on.
            /// </summary>
            public Satz711(DateTime übertragung, Verladung verladung, int übertragungsNrAlt, int übertragungsNrNeu)
            {
                DatenEmpfängerNummer = verladung.Empfängernummer;
                DatenSenderNummer = verladung.Sendernummer;
                ÜNummerAlt = übertragungsNrAlt;
                ÜNummerNeu = übertragungsNrNeu;
                ÜDatum = übertragung;
                FrachtführerNummer = verladung.FrachtführerNr;
                LhSchlüssel = verladung.LagerhalterSchlüssel;
                LieferKennung = verladung.Lieferungskennung;
            } // Satz711(verladung)

            public string DatenEmpfängerNummer
            {
                get { return datenEmpfängerNummer; }
                set
                {
                    // Leading blanks are removed, then the value is padded or cut to 9 characters,
                    // e.g. "  4711" becomes "4711     ".
                    datenEmpfängerNummer = ToParsableString(true, value, 9);
                }
            } // DatenEmpfängerNummer { get; set; }

            public string DatenSenderNummer
            {
                get { return datenSenderNummer; }
                set { datenSenderNummer = ToParsableString(true, value, 9); }
            }

            public int ÜNummerAlt
            {
                get { return üNummerAlt; }
                set
                {
                    // Clamped to 0..99999, the range of the 5-digit field written by ToString.
                    üNummerAlt = Math.Min(99999, Math.Max(0, value));
                }
            } // ÜNummerAlt { get; set; }

            public int ÜNummerNeu
            {
                get { return üNummerNeu; }
                set
                {
                    üNummerNeu = Math.Min(99999, Math.Max(0, value));
                }
            }  // ÜNummerNeu { get; set; }

            public string FrachtführerNummer
            {
                get { return frachtführerNummer; }
                set
                {
                    frachtführerNummer = ToParsableString(true, value, 9);
                }
            } // FrachtführerNummer { get; set; }

            public override string ToString()
            {
                // Fields are joined at their fixed widths; the date is written as yyMMdd, the two
                // codes come from VDAcode, and the trailing blanks are filler that
                // ToParsableString cuts back to 128 characters.
                string value = "71103" +
                    datenEmpfängerNummer +
                    datenSenderNummer +
                    Integer2String(üNummerAlt, 5) +
                    Integer2String(üNummerNeu, 5) +
                    ÜDatum.ToString("yyMMdd") + blank09 +
                    frachtführerNummer +
                    LhSchlüssel.VDAcode +
                    LieferKennung.VDAcode +
                    blank69;
                return ToParsableString(true, value, 128);
            } //ToString()
        }
        #endregion Datensatz 711

        #region Datensatz 712

        /// <summary>
        /// Shipment record built from one Sendung3; it holds the 713 records that ErzeugeString
        /// attaches.
        /// </summary>
        private class Satz712
        {
            const string blank10 = "          ";
            const string blank14 = "              ";
            const string blank25 = "                         ";
            const string blank07 = "       ";
            const string blank09 = "         ";

            int slbNummer;
            /// <summary>
            /// Default plant value written as it stands; no setter changes it.
            /// </summary>
            string werkLieferant = "1  ";
            string frachtführer = blank14;
            public DateTime ÜbergabeFF = DateTime.MinValue;
            int gewichtBrutto = 0;
            int gewichtNetto = 0;
            public VDAfrankaturschlüssel Frankaturschlüssel = VDAfrankaturschlüssel.Kein;
            public bool DFÜnachVDA4920 = false;
            int anzahlPackstücke = 0;
            public VDAtransportmittelschlüssel Transportmittelschlüssel = VDAtransportmittelschlüssel.Kein;
            string transportmittelNummer = blank25;
            public DateTime EintreffSoll = DateTime.MinValue;

            public List<Satz713> Lieferscheine = new List<Satz713>();

            public Satz712(Sendung3 sendung)
            {
                decimal brutto, netto;
                int colli;
                // Brutto, netto and the package count come from one GetGewicht call on the
                // shipment.
                sendung.GetGewicht(out brutto, out netto, out colli);

                SLBnummer = sendung.Nummer;
                Frachtführer = sendung.Frachtführernummer;
                ÜbergabeFF = sendung.Übergabe;
                // Math.Round halves to even, so a weight of 12.5 becomes 12 before the setter
                // clamps it to 0..9999999.
                GewichtBrutto = (int)Math.Round(brutto);
                GewichtNetto = (int)Math.Round(netto);
                Frankaturschlüssel = sendung.Frankaturschlüssel;
                DFÜnachVDA4920 = sendung.DFÜnachVDA4920;
                AnzahlPackstücke = colli;
                Transportmittelschlüssel = sendung.Transportmittelschlüssel;
                TransportmittelNummer = sendung.Transportmittel;
                EintreffSoll = sendung.EintreffSoll;
            } // Satz712(sendung)

            public int SLBnummer
            {
                get { return slbNummer; }
                set
                {
                    // Eight-digit field, so numbers above 99999999 are written as 99999999 and
                    // negatives as 0.
                    slbNummer = Math.Min(99999999, Math.Max(0, value));
                }
            } // SLBnummer { get; set; }

            public string Frachtführer
            {
                get { return frachtführer; }
                set
                {
                    // Fourteen characters, left-aligned after removing leading blanks.
                    frachtführer = ToParsableString(true, value, 14);
                }
            } // Frachtführer { get; set; }

            public int GewichtBrutto
            {
                get { return gewichtBrutto; }
                set
                {
                    gewichtBrutto = Math.Min(9999999, Math.Max(0, value));
                }
            }

            public int GewichtNetto
            {
                get { return gewichtNetto; }
                set
                {
                    gewichtNetto = Math.Min(9999999, Math.Max(0, value));
                }
            }

            public int AnzahlPackstücke
            {
                get { return anzahlPackstücke; }
                set
                {
                    // Four digits, so more than 9999 packages are written as 9999.
                    anzahlPackstücke = Math.Min(9999, Math.Max(0, value));
                }
            }

            public string TransportmittelNummer
            {
                get { return transportmittelNummer; }
                set
                {
                    transportmittelNummer = ToParsableString(true, value, 25);
                }
            }

            public override string ToString()
            {
                // Handover time is written as yyMMdd plus HHmm; an unset EintreffSoll gives ten
                // blanks instead of a date, and the DFÜ flag is "1" or a blank.
                string value = "71203" +
                     Integer2String(slbNummer, 8) +
                     werkLieferant +
                     frachtführer +
                     ÜbergabeFF.ToString("yyMMdd") + ÜbergabeFF.ToString("HHmm") +
                     Integer2String(gewichtBrutto, 7) +
                     Integer2String(gewichtNetto, 7) +
                     Integer2String(Frankaturschlüssel.ID, 2) + (DFÜnachVDA4920 ? "1" : " ") +
                     Integer2String(anzahlPackstücke, 4) +
                     blank14 +
                     Integer2String(Transportmittelschlüssel.ID, 2) +
                     transportmittelNummer +
                     blank09 +
                     (EintreffSoll == DateTime.MinValue ? blank10 : EintreffSoll.ToString("yyMMdd") + EintreffSoll.ToString("HHmm")) +
                     blank07;
                return ToParsableString(true, value, 128);
            }
        }
        #endregion Datensatz 712

        #region Datensatz 713

        /// <summary>
        /// Delivery note record; its LsPosNr is the running counter that numbers the 714 lines in
        /// Positionen.
        /// </summary>
        private class Satz713
        {
            const string blank12 = "            ";
            const string blank09 = "         ";
            const string blank10 = "          ";
            const string blank07 = "       ";

            string abladestelle = "     ";
            public VDAversandart Versandart = VDAversandart.Kein;

            public string ZeichenKundeLAB
            {
                get { return zeichenKundeLAB; }
                set
                {
                    zeichenKundeLAB = ToParsableString(true, value, 6);
                }
            }

            /// <summary>
            /// Default is four blanks and the setter always widens to six, so ToString can read the
            /// first four characters either way.
            /// </summary>
            string zeichenKundeLAB = "    ";
            string auftragsnummer = blank12;
            string werkKunde = "   ";
            string lagerKunde = blank07;
            string lieferantenNr = blank09;
            int lieferscheinNr;
            int lsPosNr;

            public List<Satz714> Positionen = new List<Satz714>();

            public DateTime VersandDatum = DateTime.MinValue;


            /// <summary>
            /// The order number comes from the first position of this note seen by ErzeugeString;
            /// later positions of the same note do not change it.
            /// </summary>
            public Satz713(Sendung3Lieferschein s3ls, DateTime übergabe, string auftragsnummer)
            {
                this.LieferscheinNr = s3ls.LieferscheinNummer;
                this.VersandDatum = übergabe;
                this.Abladestelle = s3ls.VDAabladestelle;
                this.Versandart = s3ls.Versandart;
                this.ZeichenKundeLAB = s3ls.ZeichenKunde;
                this.Auftragsnummer = auftragsnummer;
                this.WerkKunde = s3ls.VDAwerk;
                this.LagerKunde = s3ls.LagerKunde;
            } // Satz713(lieferschein, übergabe, auftragsnummer)
            public int LieferscheinNr
            {
                get { return lieferscheinNr; }
                set
                {
                    lieferscheinNr = Math.Min(99999999, Math.Max(0, value));
                }
            }

            public string Abladestelle
            {
                get { return abladestelle; }
                set
                {
                    abladestelle = ToParsableString(true, value, 5);
                }
            }

            public string Auftragsnummer
            {
                get { return auftragsnummer; }
                set
                {
                    auftragsnummer = ToParsableString(true, value, 12);
                }
            }

            public string WerkKunde
            {
                get { return werkKunde; }
                set
                {
                    werkKunde = ToParsableString(true, value, 3);
                }
            }

            public string LagerKunde
            {
                get { return lagerKunde; }
                set
                {
                    lagerKunde = ToParsableString(true, value, 7);
                }
            }

            public string LieferantenNr
            {
                get { return lieferantenNr; }
                set
                {
                    lieferantenNr = ToParsableString(true, value, 9);
                }
            }

            public int LsPosNr
            {
                get { return lsPosNr; }
                set
                {
                    // Capped at 999 for the three-digit line number; past that point the increment
                    // in ErzeugeString keeps yielding 999.
                    lsPosNr = Math.Min(999, Math.Max(0, value));
                }
            }

            public override string ToString()
            {
                // ZeichenKundeLAB is written twice, its first four characters in one field and all
                // six later; the zero and blank blocks are fixed filler.
                string value = "71303" +
                    Integer2String(lieferscheinNr, 8) +
                    VersandDatum.ToString("yyMMdd") +
                    abladestelle +
                    Integer2String(Versandart.ID, 2) +
                    ZeichenKundeLAB.Substring(0,4) +
                    Auftragsnummer +
                    "      " + 
                    werkKunde +
                    "00000000" + //Rückholnummer
                    "          " + //leer
                    lagerKunde +
                    lieferantenNr +
                    "                  " + //leer
                    ZeichenKundeLAB+ // Belegnummer Kunde = Lieferavisschlüssel
                    "                   "; //leer
                return ToParsableString(true, value, 128);
            } // ToString()
        }
        #endregion Datensatz 713

        #region Datensatz 714

        /// <summary>
        /// Article line record; its 716 texts and 715 packaging records are written directly after
        /// it, in that order.
        /// </summary>
        private class Satz714
        {
            const string blank08 = "        ";
            const string blank22 = "                      ";
            const string blank15 = "               ";
            string sachnummer = blank22;
            public int Ursprungsland = VDAländerschlüssel.Deutschland.ID;
            decimal menge1; // VK-Einheit
            public string Einheit1 = "";
            decimal menge2; // Gewicht
            public string Einheit2 = "";
            int lsPosNr; 
            string chargenNr = blank15;
            public VDAverwendungsschlüssel Verwendungsschlüssel = VDAverwendungsschlüssel.Serie;
            public VDApräferenzschlüssel Präferenzschlüssel = VDApräferenzschlüssel.G;
            /// <summary>
            /// Zollpflicht?
            /// </summary>
            public bool Zollgut = false;
            /// <summary>
            /// Gibt an, ob eine Änderungsverwendung (Satz 716) vorlegt.
            /// </summary>
            public bool Änderung = false;

            public List<Satz715> Packmittel = new List<Satz715>();
            public List<Satz716> Texte = new List<Satz716>();

            /// <summary>
            /// Values pass through the setters, so quantities are clamped and texts padded; the
            /// LsPosNr set here is replaced by ErzeugeString.
            /// </summary>
            public Satz714(Sendung3Position artikelPosition)
            {
                Sachnummer = artikelPosition.Sachnummer;
                Ursprungsland = artikelPosition.Länderschlüssel;
                Menge1 = artikelPosition.MengeInSendungPosition; // hier die VK-Menge
                // The unit is the short code of the base article's sales unit, matching the sales
                // quantity in Menge1.
                Einheit1 = VDAhelper.Einheit2Kurzzeichen(artikelPosition.Artikel.BasisArtikel.VKEinheit); // die zugehörende VK-Einheit
                LsPosNr = artikelPosition.FolgebelegPositionNummerInt;
                ChargenNr = artikelPosition.ColChargennummer;
                Verwendungsschlüssel = artikelPosition.Verwendungsschlüssel;
                Präferenzschlüssel = artikelPosition.Präferenzschlüssel;
                this.Zollgut = artikelPosition.Zollpflicht;
                string änderungsgrund = artikelPosition.Änderungsgrund;
                DateTime datum = artikelPosition.Haltbarkeit;
                // A change reason or a shelf-life date produces one 716 record; with neither, no
                // text is created here.
                if (änderungsgrund == "" && datum == DateTime.MinValue)
                    return;
                Satz716 text = new Satz716();
                if (änderungsgrund != "")
                {
                    this.Änderung = true;
                    text.Text1 = änderungsgrund;
                }
                if (datum != DateTime.MinValue)
                    text.Text2 = datum.ToString("dd.MM.yyyy");
                // Inserted at index 0, the slot that ÄnderungsgrundGleich reads for the change
                // reason.
                Texte.Insert(0, text);
            } // Satz714(artikelposition)

            public void AddHinweis(String hinweis)
            {
                // Empty comments create no text record.
                if (hinweis == "")
                    return;

                Satz716 text = new Satz716();
                // Splits into 40-character slots: a 100-character comment fills Text1 with
                // characters 0–39, Text2 with 40–79 and Text3 with the last 20; anything past 120
                // characters is cut by the Text3 setter.
                if (hinweis.Length > 40)
                {
                    if (hinweis.Length > 80)
                    {
                        text.Text1 = hinweis.Substring(0, 40);
                        text.Text2 = hinweis.Substring(40, 40);
                        text.Text3 = hinweis.Substring(80);
                    }
                    else
                    {
                        text.Text1 = hinweis.Substring(0, 40);
                        text.Text2 = hinweis.Substring(40);
                    }
                }
                else
                {
                    text.Text1 = hinweis;
                }
                // The comparison uses the padded slot values, so the same comment from several
                // merged positions is stored once.
                foreach(Satz716 vorhandent in this.Texte)
                {
                    if(text.Text1 == vorhandent.Text1 && text.Text2 == vorhandent.Text2 && text.Text3 == vorhandent.Text3)
                        return;
                }
                Texte.Add(text);
            }

            public string Sachnummer
            {
                get { return sachnummer; }
                set
                {
                    sachnummer = ToParsableString(true, value, 22);
                }
            } //Sachnummer; { get; set; }

            public decimal Menge1    // Bei VDA-Übertragung muss die VK-Menge übertragen werden mit Einheit
            {
                get { return menge1; }
                set
                {
                    // Capped so that three implied decimals still fit 13 digits: 9999999999 is
                    // written as 9999999999000.
                    menge1 = Math.Min(9999999999m, Math.Max(0, value));
                }
            }

            public decimal Menge2   // Gewicht mit Einheit
            {
                get { return menge2; }
                set
                {
                    menge2 = Math.Min(9999999999m, Math.Max(0, value));
                }
            }

            public int LsPosNr
            {
                get { return lsPosNr; }
                set
                {
                    lsPosNr = Math.Min(999, Math.Max(0, value));
                }
            }

            public string ChargenNr
            {
                get { return chargenNr; }
                set
                {
                    chargenNr = ToParsableString(true, value, 15);
                }
            }

            public bool ÄnderungsgrundGleich(string änderungsgrund)
            {
                // Only a line flagged as change compares its first text; otherwise the reason
                // counts as empty, so an empty argument matches.
                String änd = Änderung && Texte.Count > 0 ? Texte[0].Text1 : "";
                return änd == änderungsgrund;
            }

            public override string ToString()
            {
                // Sachnummer fills two consecutive 22-character fields; quantities use 13 digits
                // with 3 implied decimals, e.g. 12.5 gives "0000000012500"; Zollgut and Änderung
                // add fixed flag strings.
                string value =
                    "71403" +
                    sachnummer +
                    sachnummer +
                    Integer2String(Ursprungsland, 3) +
                    Decimal2String(menge1, 13, 3) +
                    ToParsableString(true, Einheit1, 2) +
                    Decimal2String(menge2, 13, 3) +
                    ToParsableString(true, Einheit2, 2) +
                    "000 " +
                    Integer2String(lsPosNr, 3) +
                    " " +
                    chargenNr +
                    Verwendungsschlüssel.Code +
                    blank08 +
                    Präferenzschlüssel.Buchstabe +
                    (Zollgut ? "1  " : "   ") +
                    (Änderung ? " T" : "  ") +
                    blank08;
                return ToParsableString(true, value, 128);
            } // ToString()

            internal void Sortieren_Satz715()
            {
                // For each pair where a helper stands before a packaging with the same VDA ID, the
                // two swap places, so the packaging comes first; entries not involved in a swap
                // keep their places.
                for (int i = 0; i < this.Packmittel.Count; i++ )
                {
                    for (int j = i+1; j < this.Packmittel.Count; j++)
                    {
                        if (this.Packmittel[i].Typ == Sendung3PositionTyp.Packhilfsmittel && this.Packmittel[j].Typ == Sendung3PositionTyp.Verpackung)
                            if (this.Packmittel[i].ID_FürVda4913 == this.Packmittel[j].ID_FürVda4913)
                            {
                                Satz715 temp = this.Packmittel[i];
                                Satz715 temp2 = this.Packmittel[j];
                                this.Packmittel[i] = temp2;
                                this.Packmittel[j] = temp;
                            }
                    }
                }
            } //Sortieren_Satz715()

            internal void PackstücknummernZusammenfassen_Satz715()
            {
                // Pairs with equal Hash and equal VDA ID are candidates for merging their package
                // number ranges.
                for (int i = 0; i < this.Packmittel.Count; i++)
                {
                    for (int j = i + 1; j < this.Packmittel.Count; j++)
                    {
                        if (this.Packmittel[i].Hash() == this.Packmittel[j].Hash()
                        && this.Packmittel[i].ID_FürVda4913 == this.Packmittel[j].ID_FürVda4913)
                        {
                            // Blank or non-numeric package numbers read as 0 through PsnVonZahl
                            // and PsnBisZahl.
                            int anfangZahlA = this.Packmittel[i].PsnVonZahl;
                            int EndeZahlA = this.Packmittel[i].PsnBisZahl;
                            int anfangZahlB = this.Packmittel[j].PsnVonZahl;
                            int EndeZahlB = this.Packmittel[j].PsnBisZahl;

                            // Ranges touch when one ends right before the other starts: A 1–5 and
                            // B 6–8 qualify, A 1–5 and B 7–8 do not.
                            if (EndeZahlA == anfangZahlB - 1 || anfangZahlA == EndeZahlB + 1)
                            {
                                Satz715 temp = this.Packmittel[i];
                                Satz715 temp2 = this.Packmittel[j];
                                temp.AnzahlPM += temp2.AnzahlPM;

                                // The surviving record is widened on the side where B touches: B
                                // after A moves its end, B before A moves its start.
                                if (EndeZahlA == anfangZahlB - 1)
                                    temp.PsnBis = temp2.PsnBis;
                                else if (anfangZahlA == EndeZahlB + 1)
                                    temp.PsnVon = temp2.PsnVon;

                                this.Packmittel.Remove(temp2);
                                // Removal shifts later entries down one slot; stepping j back
                                // makes the entry that moved into that slot get checked too.
                                j--;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Orders packaging records of the same Level by ascending start package number through
            /// pairwise swaps; helpers and records of different levels are not compared.
            /// </summary>
            internal void PackStücknummernSortieren_Satz715()
            {
                for (int i = 0; i < this.Packmittel.Count; i++)
                {
                    for (int j = i + 1; j < this.Packmittel.Count; j++)
                    {
                        int anfangZahl = this.Packmittel[i].PsnVonZahl;
                        int anfangZahl2 = this.Packmittel[j].PsnVonZahl;

                        bool esVerpackung = this.Packmittel[i].Typ == Sendung3PositionTyp.Verpackung ? true : false;
                        bool esVerpackung2 = this.Packmittel[j].Typ == Sendung3PositionTyp.Verpackung ? true : false;
                        if (esVerpackung && esVerpackung2 && this.Packmittel[i].Level == this.Packmittel[j].Level && anfangZahl > anfangZahl2)
                        {
                            Satz715 temp = this.Packmittel[i];
                            Satz715 temp2 = this.Packmittel[j];
                            this.Packmittel[i] = temp2;
                            this.Packmittel[j] = temp;
                        } 
                    }
                }
            }
        }
        #endregion Datensatz 714

        #region Datensatz 715

        /// <summary>
        /// Packaging or helper record derived from one Sendung3Position; Equals and GetHashCode use
        /// that position's ID, while Hash() compares content for merging.
        /// </summary>
        private class Satz715 
        {
            const string blank22 = "                      ";
            const string blank15 = "               ";
            const string blank09 = "         ";
            public int Sendung3PositionID = 0;
            string sachnummer = blank22;
            decimal anzahlPM = 0;
            int lsPosNr;
            string psnVon = blank09;
            string psnBis = blank09;
            decimal füllmenge = 0;
            int länge = 0;
            int breite = 0;
            int höhe = 0;
            int stapelfaktor = 0;
            public EnumLabelkennung Labelkennung = EnumLabelkennung.S;
            private VDApackkennung Packkennung = VDApackkennung.kein;
            private bool hatLabelkennung = false;
            Sendung3PositionTyp typ;        
            public int level;
            public bool LevelArtikel = false;
            public long ID_FürVda4913;             
            public Satz715(Sendung3Position packPos)
            {
                Sendung3PositionID = packPos.ID;
                Sachnummer = packPos.Sachnummer;
                // Package number ranges are only taken for labelled packaging; a number of 0
                // becomes an empty string, which the setter turns into nine blanks.
                if (packPos.Labelkennung != VDAlabelkennung.keine && packPos.PositionTyp == Sendung3PositionTyp.Verpackung)
                {
                    PsnVon = packPos.PackstücknummerVon == 0 ? "" : packPos.PackstücknummerVon.ToString();
                    PsnBis = packPos.PackstücknummerBis == 0 ? "" : packPos.PackstücknummerBis.ToString();
                    hatLabelkennung = true;
                }
                else
                {
                    hatLabelkennung = false;
                }
                // Dimensions and stacking factor are written straight into the fields by GetMaße.
                packPos.GetMaße(ref länge, ref breite, ref höhe, ref stapelfaktor);
                Labelkennung = packPos.GetEnumLabelkennung(packPos.EnumLabelkennungAuto);
                Packkennung = packPos.Packkennung;
                this.typ = packPos.PositionTyp;
                this.level = packPos.Level;
            }
            /// <summary>
            /// Zeigt den Typ dieser Position an nämlich ob Packhilfsmittel oder Verpackung
            /// </summary>
            public Sendung3PositionTyp Typ
            {
                get { return this.typ ; }
            }

            public int Level
            {
                get { return this.level; }
            }

            public string Sachnummer
            {
                get { return sachnummer; }
                set
                {
                    sachnummer = ToParsableString(true, value, 22);
                }
            } // Sachnummer { get; set; }
            public decimal AnzahlPM // Physikalische Mengen (Ladehilfsmittel)
            {
                get {
                    return anzahlPM; 
                }
                set
                {
                     // Thirteen digits without decimals, hence the cap at 9999999999999.
                     anzahlPM = Math.Min(9999999999999m, Math.Max(0, value));
                }
            }
            public int LsPosNr
            {
                get { return lsPosNr; }
                set
                {
                    lsPosNr = Math.Min(999, Math.Max(0, value));
                }
            }
            public decimal Füllmenge
            {
                get { return füllmenge; }
                set
                {
                    // Three implied decimals must fit 13 digits, like Menge1 in Satz714.
                    füllmenge = Math.Min(9999999999m, Math.Max(0, value));
                }
            } // Füllmenge { get; set; }

            public string PsnVon
            {
                get { return psnVon; }
                set
                {
                    psnVon = ToParsableString(true, value, 9);
                }
            } //Pakstücknummer von { get; set; }
            public int PsnVonZahl
            {
                get
                {
                    int Zahl = 0;

                    // int.TryParse accepts the blanks of the padded field, so "12" padded to nine
                    // characters reads as 12; an all-blank field reads as 0.
                    if (int.TryParse(psnVon, out Zahl))
                        return Zahl;

                    return 0;
                }
            } //public int PsnVonZahl({ get; set; }

            public string PsnBis
            {
                get { return psnBis; }
                set
                {
                    psnBis = ToParsableString(true, value, 9);
                }
            } // Packstücknummer bis { get; set; }

            public int PsnBisZahl
            {
                get
                {
                    int Zahl = 0;

                    if (int.TryParse(psnBis, out Zahl))
                        return Zahl;

                    return 0;
                }
            }  //public int PsnBisZahl { get; set; }

            public int Länge
            {
                get { return länge; }
                set
                {
                    länge = Math.Min(9999, Math.Max(0, value));
                }
            } // Länge mm { get; set; }

            public int Breite
            {
                get { return breite; }
                set
                {
                    breite = Math.Min(9999, Math.Max(0, value));
                }
            } // Breite mm { get; set; }

            public int Höhe
            {
                get { return höhe; }
                set
                {
                    höhe = Math.Min(9999, Math.Max(0, value));
                }
            } // Höhe mm { get; set; }

            public int Stapelfaktor
            {
                get { return stapelfaktor; }
                set
                {
                    // One-digit field, hence the range 0..9.
                    stapelfaktor = Math.Min(9, Math.Max(0, value));
                }
            } // Stapelfaktor { get; set; }

            /// <summary>
            /// Three characters: one for the label (blank when no label was taken, otherwise S, M
            /// or G) and two for the pack code, e.g. label M with MD gives "MMD", no label with E
            /// gives " E ".
            /// </summary>
            private string LVEkennung
            {
                get 
                {
                    string LKennung = "";
                    if (!this.hatLabelkennung)
                        LKennung = " ";
                    else if (this.Labelkennung == EnumLabelkennung.S)
                        LKennung = "S";
                    else if (this.Labelkennung == EnumLabelkennung.M)
                        LKennung = "M";
                    else
                        LKennung = "G";

                    if (this.Packkennung == VDApackkennung.E)
                        LKennung += "E ";
                    else if (this.Packkennung == VDApackkennung.MD)
                        LKennung += "MD";
                    else if (this.Packkennung == VDApackkennung.MK)
                        LKennung += "MK";
                    else if (this.Packkennung == VDApackkennung.ML)
                        LKennung += "ML";
                    else
                        LKennung += "  ";

                    return LKennung;
                }
            } // LVEKennung { get; }

            public override string ToString()
            {
                // A single package number is written once, because equal from and to values leave
                // the to-field blank; AnzahlPM is written without decimals, Füllmenge with three.
                string value =
                    "71503" +
                    sachnummer +
                    sachnummer +
                    Decimal2String(anzahlPM, 13, 0) +
                    Integer2String(lsPosNr, 3) +
                    Decimal2String(füllmenge, 13, 3) + // Einzelmenge
                    psnVon +
                    (psnBis == psnVon ? blank09 : psnBis) +
                    Integer2String(länge, 4) +
                    Integer2String(breite, 4) +
                    Integer2String(höhe, 4) +
                    Integer2String(stapelfaktor, 1) +
                    blank15 +
                    LVEkennung +
                    " ";
                return ToParsableString(true, value, 128);
            } // ToString()
            /// <summary>
            /// Equality by Sendung3PositionID is what List.Contains relies on in ErzeugeString to
            /// avoid listing one position twice under an article line.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                Satz715 ds = obj as Satz715;
                if ((Object)ds == null)
                    return false;
                else
                    return Sendung3PositionID == ds.Sendung3PositionID;         // Mit der Sendung3PositionID kann man am besten dieses Objekt identifizieren
            }
            public bool Equals(Satz715 ds)
            {
                if ((object)ds == null)
                    return false;

                return Sendung3PositionID == ds.Sendung3PositionID;             // Mit der Sendung3PositionID kann man am besten dieses Objekt identifizieren
            }
            /// <summary>
            /// Consistent with Equals: records with equal IDs give equal hash codes.
            /// </summary>
            public override int GetHashCode()
            {
                return Sendung3PositionID;
            }
            /// <summary>
            /// Content hash used by PackstücknummernZusammenfassen_Satz715: records agree when
            /// article number, line number, fill quantity, label, pack code and VDA ID agree;
            /// package numbers and counts are left out so neighbouring ranges can merge.
            /// </summary>
            public long Hash()
            {
                string strLsPosNr = lsPosNr.ToString();
                string strFüllmenge = füllmenge.ToString();
                string strID_FürVda4913 = ID_FürVda4913.ToString();

                long hash = (long)sachnummer.GetHashCode()  // SachNummer ist immer Artikelposition, d.h. dieser wird immer exportiert.
                          + (long)strLsPosNr.GetHashCode()// Wegen dieser LsPosNr ist, es wichtig, dass die Hilfsmittel und Verpackungen direkt bei der Artikelposition exportiert werden.
                          + strFüllmenge.GetHashCode()      // Gleiche Füllmenge
                          + Labelkennung.GetHashCode() // Gleiche LabelKennung
                          + Packkennung.GetHashCode()
                          + strID_FürVda4913.GetHashCode();   // Gleiche ID_FürVda4913
                return hash;
            }
        }

        #endregion Datensatz 715

        #region Datensatz 716

        /// <summary>
        /// Satz 716: Klartext.
        /// </summary>
        private class Satz716
        {
            const string blank40 = "                                        ";
            /// <summary>
            /// Each slot starts as 40 blanks, so unused slots still fill their width.
            /// </summary>
            string text1 = "                                        ";
            string text2 = "                                        ";
            string text3 = "                                        ";

            public string Text1
            {
                get { return text1; }
                set
                {
                    text1 = ToParsableString(true, value, 40);
                }
            } // Text1 { get; set; }

            public string Text2
            {
                get { return text2; }
                set
                {
                    text2 = ToParsableString(true, value, 40);
                }
            } // Text2 { get; set; }

            public string Text3
            {
                get { return text3; }
                set
                {
                    text3 = ToParsableString(true, value, 40);
                }
            } // Text3 { get; set; }
            public override string ToString()
            {
                // The prefix plus three 40-character slots makes 125 characters, which
                // ToParsableString pads to 128.
                string value = "71602" + text1 + text2 + text3;
                return ToParsableString(false, value, 128);
            } // ToString()
        }
        #endregion Datensatz 716

        #region Datensatz 719

        /// <summary>
        /// Satz 719: Abschlusssatz, muß als letzter Satz erscheinen. 
        /// </summary>
        private class Satz719
        {
            const string blank30 = "                              ";
            /// <summary>
            /// One counter per record type from 712 to 716, raised by ErzeugeString while it
            /// writes.
            /// </summary>
            public int cnt712 = 0;
            public int cnt713 = 0;
            public int cnt714 = 0;
            public int cnt715 = 0;
            public int cnt716 = 0;

            public override string ToString()
            {
                // Each count takes a 7-digit zero-padded field, e.g. 3 shipments give "0000003";
                // the fixed digit blocks and blanks are written as they stand.
                string value =
                    "719" + // Kennzeichnung
                    "020000001" + // Satzart
                    Integer2String(cnt712, 7) +
                    Integer2String(cnt713, 7) +
                    Integer2String(cnt714, 7) +
                    Integer2String(cnt715, 7) +
                    Integer2String(cnt716, 7) +
                    "000000000000010000000" + // eigene Nr/DFÜ Nr
                    blank30 + blank30 + blank30 + blank30 + "              ";

                return ToParsableString(true, value, 128);
            } // ToString()
        }
        #endregion Datensatz 719
        #endregion Datensätze
    }
}
