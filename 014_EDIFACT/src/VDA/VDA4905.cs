/*
 * Reads a fixed-format VDA 4905 delivery call-off file record by record, checks the order of
 * record types 511 to 519, and compares the record counts with the ones the trailer carries. It
 * collects the call-off records twice: once grouped by customer material number and once by plant
 * plus order number. After loading, ArtikelDatenLaden fills in articles, delivery contacts per
 * plant/unloading point and the last stored transfer numbers from the database. Meldungen turns
 * that state into warnings and errors, and SpeichereDFÜnummer stores the new transfer number.
 * Positions can be listed and re-sorted by several keys through recursive three-way quicksorts,
 * and static helpers parse digits, decimals, text and YYMMDD dates out of fixed-width character
 * buffers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using BelegeModul;
using GeschäftspartnerModul;
using WindowsControlLibrary;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner.Ansprechpartner;
using WaWi.Pakete;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace VDA
{
    /// <summary>
    /// Holds the state of one loaded file. LoadFile resets and refills the header, trailer and both
    /// groupings, so the other members work on the most recently loaded file. ArtikelDatenLaden
    /// adds per-order article data and the stored transfer numbers, which stay until it is called
    /// again.
    /// </summary>
    public class VDA4905 : IVDAreader
    {
        /// <summary>
        /// Header record 511. It is null until a file starts with a 511 record, and the
        /// header-based properties below then report an empty string, -1 or DateTime.MinValue.
        /// </summary>
        private Satz511 vorsatz;
        /// <summary>
        /// One container per distinct WerkAbSt of the loaded orders. InitAnsprechpartnerListe
        /// builds it and ArtikelDatenLaden fills it from the database; LoadFromReader does not
        /// clear it.
        /// </summary>
        private SortedList<string, AnsprechpartnerContainer> ansprechpartnerListe = new SortedList<string, AnsprechpartnerContainer>();
        private Satz519 nachsatz;
        /// <summary>
        /// Orders keyed by customer material number (MatNr). Several 512 records with the same
        /// MatNr share one list, in file order.
        /// </summary>
        private SortedList<string, List<IVDA4905Ordnungssatz>> ordnungssätze = new SortedList<string, List<IVDA4905Ordnungssatz>>();
        /// <summary>
        /// alle positionen, gruppiert nach werk-abladestelle und auftrag
        /// </summary>
        private SortedList<string, ListIVDA4905Ordnungssatz> aufträge = new SortedList<string, ListIVDA4905Ordnungssatz>();
        /// <summary>
        /// Set only when the 519 trailer record has been read successfully. Count mismatches found
        /// afterwards add messages but leave it true.
        /// </summary>
        private bool ok;
        /// <summary>
        /// Filled by ArtikelDatenLaden from VDA4905uenummer for the master customer. It stays
        /// DateTime.MinValue, and the number stays 0, when no row exists or the id is not positive.
        /// </summary>
        private DateTime übertragungsdatumAltLautDB = DateTime.MinValue;
        private int übertragungsnummerAltLautDB;
        /// <summary>
        /// Set by ArtikelDatenLaden and used as the key when SpeichereDFÜnummer writes the transfer
        /// number.
        /// </summary>
        private int masterKundenID;
        /// <summary>
        /// Incremented around the recursive calls of QSArtikelnummer and QSAuftragsnummer and
        /// decremented after them, so it is back at its old value once such a sort returns.
        /// </summary>
        private int recdepth;
        /// <summary>
        /// Changed only through the Importmeldungen property; LoadFile returns its messages instead
        /// of storing them here.
        /// </summary>
        private string importmeldungen = "";
        /// <summary>
        /// Set by LoadFile only when the file exists, so a call for a missing file keeps the
        /// previous name.
        /// </summary>
        internal string filename = "";
        public string FileName { get { return filename; } }

        /// <summary>liefert ein gefülltes SortedList-Objekt mit einem AnsprechpartnerContainer-Objekt pro Werk-Abladestelle. 
        /// Einträge die bei der Ansprechpartnersuche gefunden wird könne später gefiltert werden.</summary>
        public SortedList<string, AnsprechpartnerContainer> AnsprechpartnerListe
        {
            get
            {
                // Before any file has provided a header, callers get a fresh empty list, so
                // entries they add to it are not kept.
                if (vorsatz == null)
                    return new SortedList<string, AnsprechpartnerContainer>();
                else
                    return ansprechpartnerListe;
            }
        }
        /// <summary>Kundennummer im VDA-Import, Satzart 511, Datenelement 0506</summary>
        public string Kundennummer { get { return vorsatz == null ? "" : vorsatz.kundennummer; } }
        public int MasterKundenID { get { return masterKundenID; } }
        /// <summary>identisch mit Datenelement 0508 aus Satzart 511 (VDA Version 4905)</summary>
        /// <remarks>Lieferantennummer des Herstellers beim Kunden, muss keine 7-stellige Vendor-ID sein</remarks>
        public string Lieferantennummer { get { return vorsatz == null ? "" : vorsatz.lieferantennummer; } }
        /// <summary>Übertragungsnummer im VDA-Import, Satzart 511, Datenelement 0510</summary>
        public int ÜbertragungsnummerNeu { get { return vorsatz == null ? -1 : vorsatz.ünummerNeu; } }
        public DateTime ÜbertragungsdatumNeu { get { return vorsatz == null ? DateTime.MinValue : vorsatz.üdatum; } }
        /// <summary>Letzte Übertragungsnummer (aus Vorgängerdatei), Satzart 511, Datenelement 0512</summary>
        public int ÜbertragungsnummerAlt { get { return vorsatz == null ? -1 : vorsatz.ünummerAlt; } }
        /// <summary>Letztes Übertragungsdatum, das in der Datenbank gespeichert ist</summary>
        public DateTime ÜbertragungsdatumAltLautDB { get { return übertragungsdatumAltLautDB; } }
        /// <summary>Letzte Übertragungsnummer, die in der Datenbank gespeichert ist</summary>
        public int ÜbertragungsnummerAltLautDB { get { return übertragungsnummerAltLautDB; } }
        /// <summary>Gibt alle Ordnungssätze aller Materialnummern des Kunden in einer Liste zurück.</summary>
        public List<IVDA4905Ordnungssatz> Daten
        {
            get
            {
                // Flattens the per-MatNr lists into a new list, in the key order of the SortedList
                // and in file order within a key. Changing the returned list does not change the
                // stored groups.
                List<IVDA4905Ordnungssatz> res = new List<IVDA4905Ordnungssatz>();
                foreach (var r in ordnungssätze.Values)
                    res.AddRange(r);
                return res;
            }
        }
        /// <summary>Das SortedList-Feld für die Ordnungssätze wird zurückgegeben, dies beinhaltet alle Positionen sortiert nach matnr</summary>
        public SortedList<string, List<IVDA4905Ordnungssatz>> DatenOriginalReihenfolge { get { return ordnungssätze; } }
        /// <summary>ebenfalls alle Ordnungssätze, jedoch nach Auftrag und Werk- Abladestelle</summary>
        public SortedList<string, ListIVDA4905Ordnungssatz> DatenSortiertNachWerkUndAuftrag { get { return aufträge; } }
        /// <summary>Alle Importmeldungen, die sich beim Laden einer angegebenen Datei ergeben, werden zurückgegeben.</summary>
        public string Importmeldungen { get { return importmeldungen; } set { importmeldungen = value; } }
        /// <summary>Gibt zurück, ob der gerade geladene Datensatz keine Fehler oder Inkonsistenzen enthält.</summary>
        public bool IsOK { get { return ok; } }

        /// <summary>gibt alle Positionen aller Ordnungssätze zurück</summary>
        public List<IVDAabrufdatum> Unsortiert()
        {
            // Collects the Liefertermine of every order. The typed foreach needs every stored
            // order to be a VDA4905Ordnungssatz, which is the only type LoadFromReader adds.
            List<IVDAabrufdatum> res = new List<IVDAabrufdatum>();
            foreach (var a in ordnungssätze.Values)
            {
                foreach (VDA4905Ordnungssatz b in a)
                    res.AddRange(b.Liefertermine);
            }
            return res;
        }
        /// <summary>gibt die Liste aller Positionen aller Ordnungssätze sortiert zurück</summary>
        /// <param name="sortierung">Sortierschlüssel</param>
        /// <param name="aufsteigend">True=A-Z/0-9; False=Z-A/9-0</param>
        /// <param name="alteSortierung">nur Wurzel und 1. Ebene erneut sortieren</param>
        public List<IVDAabrufdatum> SortiertNach(VDAsortierung sortierung, bool aufsteigend, List<IVDAabrufdatum> alteSortierung)
        {
            // A previous result passed in is re-sorted as it is, without re-reading the orders;
            // null means all positions from Unsortiert.
            List<IVDAabrufdatum> res = alteSortierung == null ? Unsortiert() : alteSortierung;
            // Lists with zero or one element, and any sort key the switch does not handle, are
            // returned unchanged as the same instance.
            if (res.Count > 1)
                switch (sortierung)
                {
                    case VDAsortierung.Artikelbezeichnung:
                        return QSArtikelbezeichnung(res, aufsteigend);
                    case VDAsortierung.Artikelnummer:
                        return QSArtikelnummer(res, aufsteigend);
                    case VDAsortierung.Auftragsnummer:
                        return QSAuftragsnummer(res, aufsteigend);
                    case VDAsortierung.Belegnummer:
                        return QSBelegnummer(res, aufsteigend);
                    case VDAsortierung.Importiert:
                        return QSImportiert(res, aufsteigend);
                    case VDAsortierung.Liefertermin:
                        return QSLiefertermin(res, aufsteigend);
                    case VDAsortierung.MatNr:
                        return QSMatNr(res, aufsteigend);
                    case VDAsortierung.Menge:
                        return QSMenge(res, aufsteigend);
                    case VDAsortierung.Positionsnummer:
                        return QSPositionsnummer(res, aufsteigend);
                    case VDAsortierung.WerkAbSt:
                        return QSWerkAbSt(res, aufsteigend);
                }
            return res;
        }

        /// <summary>
        /// Three-way quicksort by article description, with the middle element as pivot. Positions
        /// without an article sort after all others. Descending order is built by joining the
        /// greater, equal and smaller parts in reverse, not by inverting the comparison. Parts with
        /// fewer than two elements are not partitioned again.
        /// </summary>
        private List<IVDAabrufdatum> QSArtikelbezeichnung(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            // The middle element is the pivot: for 5 elements the index is 5 >> 1 = 2.
            IVDAabrufdatum pivot = l[l.Count >> 1];
            Artikel pA = pivot.Satz.Artikel;
            int stringcmp = 0;
            // Elements are appended in input order, so equal keys keep their previous relative
            // order. Sorting an earlier result passed as alteSortierung therefore keeps that order
            // among ties.
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].Satz.Artikel == null)
                {
                    if (pA == null)
                        gleich.Add(l[b]);
                    else
                        mehr.Add(l[b]);
                }
                else if (pA == null)
                    weniger.Add(l[b]);
                else
                {
                    // string.Compare is culture-sensitive and orders a null Bezeichnung before any
                    // string.
                    stringcmp = string.Compare(l[b].Satz.Artikel.Bezeichnung, pA.Bezeichnung);
                    if (stringcmp < 0) weniger.Add(l[b]);
                    else if (stringcmp > 0) mehr.Add(l[b]);
                    else gleich.Add(l[b]);
                }
            }
            // Only the outer parts recurse. The pivot always lands in gleich, so each recursive
            // list is strictly shorter and the recursion ends.
            if (weniger.Count > 1) weniger = QSArtikelbezeichnung(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSArtikelbezeichnung(mehr, aufsteigend);
            // Example with keys B, A, C: the pivot is A, so mehr = B, C. Ascending gives A, B, C.
            // Descending sorts mehr to C, B first and then appends gleich, giving C, B, A.
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Same scheme as QSArtikelbezeichnung, but it compares Artikelnummer. Orders without an
        /// article go last in ascending order and first in descending order, because they land in
        /// mehr.
        /// </summary>
        private List<IVDAabrufdatum> QSArtikelnummer(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            Artikel pA = pivot.Satz.Artikel;
            int stringcmp = 0;
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].Satz.Artikel == null)
                {
                    if (pA == null)
                        gleich.Add(l[b]);
                    else
                        mehr.Add(l[b]);
                }
                else if (pA == null)
                    weniger.Add(l[b]);
                else
                {
                    stringcmp = string.Compare(l[b].Satz.Artikel.Artikelnummer, pA.Artikelnummer);
                    if (stringcmp < 0) weniger.Add(l[b]);
                    else if (stringcmp > 0) mehr.Add(l[b]);
                    else gleich.Add(l[b]);
                }
            }
            // The depth counter goes up before both recursive calls and down after them, so nested
            // calls see their own level.
            recdepth += 1;
            if (weniger.Count > 1) weniger = QSArtikelnummer(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSArtikelnummer(mehr, aufsteigend);
            recdepth -= 1;
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Numeric three-way quicksort on the order number AuftrNr (ulong), so 9 sorts before 10,
        /// unlike a text comparison.
        /// </summary>
        private List<IVDAabrufdatum> QSAuftragsnummer(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            ulong pA = pivot.Satz.AuftrNr;
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].Satz.AuftrNr < pA)
                    weniger.Add(l[b]);
                else if (l[b].Satz.AuftrNr > pA)
                    mehr.Add(l[b]);
                else
                    gleich.Add(l[b]);
            }
            recdepth += 1;
            if (weniger.Count > 1) weniger = QSAuftragsnummer(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSAuftragsnummer(mehr, aufsteigend);
            recdepth -= 1;
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts by the number of the document a position is booked to. Positions without a
        /// BelegPos or without its Beleg go last when ascending and first when descending.
        /// </summary>
        private List<IVDAabrufdatum> QSBelegnummer(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            long longcmp = 0;
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].BelegPos == null || l[b].BelegPos.Beleg == null)
                {
                    if (pivot.BelegPos == null || pivot.BelegPos.Beleg == null)
                        gleich.Add(l[b]);
                    else
                        mehr.Add(l[b]);
                }
                else if (pivot.BelegPos == null || pivot.BelegPos.Beleg == null)
                    weniger.Add(l[b]);
                else
                {
                    // Only the sign of the difference of the two document numbers decides the
                    // side; the difference is held in a long.
                    longcmp = l[b].BelegPos.Beleg.BelegNummer - pivot.BelegPos.Beleg.BelegNummer;
                    if (longcmp < 0) weniger.Add(l[b]);
                    else if (longcmp > 0) mehr.Add(l[b]);
                    else gleich.Add(l[b]);
                }
            }
            if (weniger.Count > 1) weniger = QSBelegnummer(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSBelegnummer(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts by document position number, which is stored as text and compared as an int.
        /// </summary>
        private List<IVDAabrufdatum> QSPositionsnummer(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            int intpcmp = 0, intcmp = 0;
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].BelegPos == null)
                {
                    if (pivot.BelegPos == null)
                        gleich.Add(l[b]);
                    else
                        mehr.Add(l[b]);
                }
                else if (pivot.BelegPos == null)
                    weniger.Add(l[b]);
                else
                {
                    // Text that does not parse as an int, for example an empty string, counts as
                    // 999999 and sorts with the largest numbers. So "10" is placed after "9", and
                    // "A1" after both.
                    if (!int.TryParse(l[b].BelegPos.BelegPositionsNummer, out intpcmp))
                        intpcmp = 999999;
                    if (!int.TryParse(pivot.BelegPos.BelegPositionsNummer, out intcmp))
                        intcmp = 999999;
                    if (intpcmp < intcmp) weniger.Add(l[b]);
                    else if (intpcmp > intcmp) mehr.Add(l[b]);
                    else gleich.Add(l[b]);
                }
            }
            if (weniger.Count > 1) weniger = QSPositionsnummer(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSPositionsnummer(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts by customer material number with culture-sensitive string.Compare, which accepts
        /// null and orders it first.
        /// </summary>
        private List<IVDAabrufdatum> QSMatNr(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            int intcmp = 0;
            for (int b = 0; b < l.Count; b++)
            {
                intcmp = string.Compare(l[b].Satz.MatNr, pivot.Satz.MatNr);
                if (intcmp < 0) weniger.Add(l[b]);
                else if (intcmp > 0) mehr.Add(l[b]);
                else gleich.Add(l[b]);
            }
            if (weniger.Count > 1) weniger = QSMatNr(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSMatNr(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts numerically by quantity Menge; equal quantities stay together in gleich in their
        /// previous order.
        /// </summary>
        private List<IVDAabrufdatum> QSMenge(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].Menge < pivot.Menge)
                    weniger.Add(l[b]);
                else if (l[b].Menge > pivot.Menge)
                    mehr.Add(l[b]);
                else
                    gleich.Add(l[b]);
            }
            if (weniger.Count > 1) weniger = QSMenge(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSMenge(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts by the end of the delivery window, LieferBis.
        /// </summary>
        private List<IVDAabrufdatum> QSLiefertermin(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            for (int b = 0; b < l.Count; b++)
            {
                if (l[b].LieferBis < pivot.LieferBis)
                    weniger.Add(l[b]);
                else if (l[b].LieferBis > pivot.LieferBis)
                    mehr.Add(l[b]);
                else
                    gleich.Add(l[b]);
            }
            if (weniger.Count > 1) weniger = QSLiefertermin(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSLiefertermin(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// Sorts by the plant/unloading point text WerkAbSt, using culture-sensitive
        /// string.Compare.
        /// </summary>
        private List<IVDAabrufdatum> QSWerkAbSt(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            int intcmp = 0;
            for (int b = 0; b < l.Count; b++)
            {
                intcmp = string.Compare(l[b].Satz.WerkAbSt, pivot.Satz.WerkAbSt);
                if (intcmp < 0) weniger.Add(l[b]);
                else if (intcmp > 0) mehr.Add(l[b]);
                else gleich.Add(l[b]);
            }
            if (weniger.Count > 1) weniger = QSWerkAbSt(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSWerkAbSt(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }
        /// <summary>
        /// The key has two values: whether a position already has a BelegPos. If the pivot has one,
        /// elements without one go to mehr, and the other way round. So in ascending order
        /// positions with a BelegPos come first.
        /// </summary>
        private List<IVDAabrufdatum> QSImportiert(List<IVDAabrufdatum> l, bool aufsteigend)
        {
            if (l.Count < 2) return l;
            List<IVDAabrufdatum> weniger = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> gleich = new List<IVDAabrufdatum>(l.Count >> 1);
            List<IVDAabrufdatum> mehr = new List<IVDAabrufdatum>(l.Count >> 1);
            IVDAabrufdatum pivot = l[l.Count >> 1];
            bool pB = pivot.BelegPos != null;
            for (int b = 0; b < l.Count; b++)
            {
                if ((l[b].BelegPos != null) == pB)
                    gleich.Add(l[b]);
                else if (pB)
                    mehr.Add(l[b]);
                else
                    weniger.Add(l[b]);
            }
            // After one pass, every element of a sublist has the same state, so these calls put
            // everything into gleich and return after one more pass.
            if (weniger.Count > 1) weniger = QSImportiert(weniger, aufsteigend);
            if (mehr.Count > 1) mehr = QSImportiert(mehr, aufsteigend);
            if (aufsteigend)
            {
                weniger.AddRange(gleich);
                weniger.AddRange(mehr);
                return weniger;
            }
            else
            {
                mehr.AddRange(gleich);
                mehr.AddRange(weniger);
                return mehr;
            }
        }

        /// <summary>
        /// ordnet allen Datensätzen Kunden-IDs zu, zwecks späterer Gruppierung
        /// Dazu muss vorher ArtikelDatenLaden aufgerufen werden
        /// </summary>
        public void SendungKundenIDsZuweisen()
        {
            IVDA4905Ordnungssatz a;
            // Each order-number group takes the contact of its first order's WerkAbSt. A group
            // whose WerkAbSt is missing, or has no Ansprechpartner, keeps its previous
            // SendungKundenID.
            foreach(var p in aufträge)
            {
                if(p.Value.Count>0)
                {
                    a = p.Value[0];
                    if(ansprechpartnerListe.ContainsKey(a.WerkAbSt) && ansprechpartnerListe[a.WerkAbSt].Ansprechpartner!=null)
                        p.Value.SendungKundenID=ansprechpartnerListe[a.WerkAbSt].Ansprechpartner.KundenID;
                }
            }
        }
        public IVDA4905import CreateImport()
        {
            // Passes this reader to the new import object; each call creates a new one.
            return new EDIFACT.VDA.VDA4905import(this);
        }
        /// <summary>Die genannte VDA 4905-Datei wird geladen und ausgewertet.</summary>
        /// <param name="filename">Der Pfad zu einer VDA4905-Datei wird erwartet.</param>
        /// <returns>Rückgabe der Importmeldungen</returns>
        public string LoadFile(string filename)
        {
            // The existence check only covers a missing file. Exceptions from opening it, such as
            // denied access, reach the caller. The file is read with Encoding.Default.
            if (System.IO.File.Exists(filename))
            {
                this.filename = filename;
                return LoadFromReader(new System.IO.StreamReader(filename, System.Text.Encoding.Default));
            }
            return Sprachtools.Translate("Datei {0} konnte nicht zum Lesen geöffnet werden.", filename);
        }
        private string LoadFromReader(System.IO.StreamReader sr)
        {
            // Resets the header, trailer and both groupings, so a new load never mixes with the
            // previous file. The contact list is rebuilt later by InitAnsprechpartnerListe.
            vorsatz = null;
            ordnungssätze = new SortedList<string, List<IVDA4905Ordnungssatz>>();
            aufträge = new SortedList<string, ListIVDA4905Ordnungssatz>();
            nachsatz = null;
            ok = false;
            string errmsg = "";
            // lastsatzart holds the two-digit type of the previous accepted record (11 for 511 and
            // so on), or 0 before the first one; satzart is the current type.
            int lastsatzart = 0;
            int satzart = 0;
            int zeilennr = 1;
            // th stays true unless the search for the next record start fails. In that case the
            // general line-number message is not appended.
            bool th = true;
            VDA4905Ordnungssatz curOrderSatz = null;
            // Per-type counters, compared at the end with the counts stored in the 519 trailer.
            int c511 = 0, c512 = 0, c513 = 0, c514 = 0, c515 = 0, c517 = 0, c518 = 0, c519 = 0;
            while (!sr.EndOfStream)
            {
                // Counts the characters skipped before the next '5', the first digit of every
                // record type.
                int ctrchars = 0;
                try
                {
                    char nextch;
                    while ((nextch = (char)sr.Read()) != '5' && ctrchars < 100)
                    {
                        if (nextch == '\n') zeilennr += 1;
                        ++ctrchars;
                    }
                    if (ctrchars == 100)
                    {
                        errmsg += Sprachtools.Translate("Ungültiges Dateiformat oder unerwartetes Dateiende.") + "\r\n";
                        th = false;
                        break;
                    }
                }
                catch (System.IO.IOException)
                {
                    errmsg += Sprachtools.Translate("Ungültiges Dateiformat oder unerwartetes Dateiende.") + "\r\n";
                    th = false;
                    break;
                }
                char[] satznr = new char[2];
                // The two characters after the '5' give the record type; 511 yields 11.
                int lz = sr.Read(satznr, 0, satznr.Length);
                if (lz == 2)
                {
                    // ParseNatural drops non-digits, so "1x" gives 1, which falls into the
                    // unknown-type branch.
                    satzart = ParseNatural(satznr);
                    if (satzart == 11) ++c511;
                    else if (satzart == 12) ++c512;
                    else if (satzart == 13) ++c513;
                    else if (satzart == 14) ++c514;
                    else if (satzart == 15) ++c515;
                    else if (satzart == 17) ++c517;
                    else if (satzart == 18) ++c518;
                    else if (satzart == 19) ++c519;
                    else
                    {
                        // An unknown type stops reading; ok stays false and the line number is
                        // appended after the loop.
                        errmsg += Sprachtools.Translate("Unbekannte Satzart : 5" + satzart) + "\r\n";
                        break;
                    }

                    // The checks up to the blank line enforce record order: 511 first, 512
                    // directly after 511, and 513 directly after 512. After 513 or 514, after 515
                    // or 517, and after 518, only the listed successors are allowed. The first
                    // failing check breaks out with a message.
                    if (lastsatzart == 0 && satzart != 11)
                    {
                        errmsg += Sprachtools.Translate("Kein Initialsatz 511 gefunden.") + "\r\n";
                        break;
                    }
                    else if (lastsatzart == 0)
                    {
                        // The header is read right after its type. Its fields feed the
                        // Kundennummer, Lieferantennummer and transfer-number properties and
                        // FindeMasterGPbyNummer.
                        vorsatz = new Satz511();
                        if (!vorsatz.ReadStream(sr, ref errmsg)) break;
                    }
                    else if (lastsatzart == 11 && satzart != 12)
                    {
                        errmsg += Sprachtools.Translate("Satzart 512 nicht gefunden (muss auf Satzart 511 folgen).") + "\r\n";
                        break;
                    }
                    else if (lastsatzart == 12)
                    {
                        if (satzart != 13)
                        {
                            errmsg += Sprachtools.Translate("Satzart 513 nicht gefunden (muss auf Satzart 512 folgen).") + "\r\n";
                            break;
                        }
                        else
                        {
                            // 513 belongs to the order started by the preceding 512 and is read
                            // into its abgrenzungsdaten.
                            curOrderSatz.abgrenzungsdaten = new Satz513(curOrderSatz);
                            if (!curOrderSatz.abgrenzungsdaten.ReadStream(sr, ref errmsg)) break;
                        }
                    }
                    else if ((lastsatzart == 13 || lastsatzart == 14) && !(satzart == 14 || satzart == 15 || satzart == 12 || satzart == 17 || satzart == 18 || satzart == 19))
                    {
                        errmsg += Sprachtools.Translate("Satzart 5" + satzart + " darf nicht Satzart 5" + lastsatzart + " folgen.") + "\r\n";
                        break;
                    }
                    else if ((lastsatzart == 15 || lastsatzart == 17) && !(satzart == 17 || satzart == 18 || satzart == 19 || satzart == 12))
                    {
                        errmsg += Sprachtools.Translate("Satzart 5" + satzart + " darf nicht Satzart 5" + lastsatzart + " folgen.") + "\r\n";
                        break;
                    }
                    else if (lastsatzart == 18 && !(satzart == 18 || satzart == 19 || satzart == 12))
                    {
                        errmsg += Sprachtools.Translate("Satzart 5" + satzart + " darf nicht Satzart 5" + lastsatzart + " folgen.") + "\r\n";
                        break;
                    }


                    if (satzart == 12)
                    {
                        // 512 starts a new order when it comes after 511 or after any record of
                        // the previous order (513 to 518).
                        if (lastsatzart == 11 || (lastsatzart >= 13 && lastsatzart <= 18))
                        {
                            //hier neue Abrufposition anlegen
                            curOrderSatz = new VDA4905Ordnungssatz();
                            curOrderSatz.hauptdaten = new Satz512();
                            if (!curOrderSatz.hauptdaten.ReadStream(sr, ref errmsg)) break;
                            List<IVDA4905Ordnungssatz> l2;
                            // A repeated MatNr appends to the existing list, so all call-offs for
                            // one material number stay together in file order.
                            if (ordnungssätze.ContainsKey(curOrderSatz.MatNr)) l2 = ordnungssätze[curOrderSatz.MatNr];
                            else
                            {
                                l2 = new List<IVDA4905Ordnungssatz>();
                                ordnungssätze.Add(curOrderSatz.MatNr, l2);
                            }
                            l2.Add(curOrderSatz);
                            // Second grouping key: Werk3char followed by AuftrNr, joined as text.
                            string wabst = curOrderSatz.hauptdaten.Werk3char + curOrderSatz.AuftrNr;
                            ListIVDA4905Ordnungssatz l;
                            if (aufträge.ContainsKey(wabst)) l = aufträge[wabst];
                            else
                            {
                                l = new ListIVDA4905Ordnungssatz();
                                aufträge.Add(wabst, l);
                            }
                            l.Add(curOrderSatz);
                        }
                    }
                    else if (satzart == 14)
                    {
                        if (lastsatzart == 13 || lastsatzart == 14)
                        {
                            // 514 extends the 513 data of the current order, so it is only read
                            // right after a 513 or another 514.
                            if (!curOrderSatz.abgrenzungsdaten.ReadStream514(sr, ref errmsg))
                                break;
                        }
                    }
                    else if (satzart == 15)
                    {
                        if (lastsatzart == 13 || lastsatzart == 14)
                        {
                            // 515 is taken as the current order's labinformationen only when it
                            // follows 513 or 514; a second 515 would replace the first.
                            curOrderSatz.labinformationen = new Satz515();
                            if (!curOrderSatz.labinformationen.ReadStream(sr, ref errmsg))
                                break;
                        }
                    }
                    else if (satzart == 17 && lastsatzart != 16 && lastsatzart >= 13 && lastsatzart <= 17)
                    {
                        // 517 records accumulate in packmitteldaten. The order checks above allow
                        // 517 only after 513, 514, 515 or 517.
                        Satz517 pm = new Satz517();
                        if (!pm.ReadStream(sr, ref errmsg))
                            break;
                        curOrderSatz.packmitteldaten.Add(pm);
                    }
                    else if (satzart == 18 && lastsatzart != 16 && lastsatzart >= 13 && lastsatzart <= 18)
                    {
                        Satz518 tx = new Satz518();
                        if (!tx.ReadStream(sr, ref errmsg))
                            break;
                        // Only the non-empty text fields of a 518 record are kept, appended to
                        // textdaten in field order.
                        if (!string.IsNullOrEmpty(tx.Text1))
                            curOrderSatz.textdaten.Add(tx.Text1);
                        if (!string.IsNullOrEmpty(tx.Text2))
                            curOrderSatz.textdaten.Add(tx.Text2);
                        if (!string.IsNullOrEmpty(tx.Text3))
                            curOrderSatz.textdaten.Add(tx.Text3);
                    }
                    else if (satzart == 19 && lastsatzart != 16 && lastsatzart >= 13 && lastsatzart <= 18)
                    {
                        // 519 ends the file: reading stops here even if more characters follow,
                        // and ok is set only when its fields were read.
                        nachsatz = new Satz519();
                        if (!nachsatz.ReadStream(sr, ref errmsg))
                            break;
                        ok = true;
                        break;
                    }
                    // Updated only after a record passed its checks; a 519 breaks out before
                    // reaching this point.
                    lastsatzart = satzart;
                }
                else
                {
                    // Fewer than two characters were available for the type; the loop then goes on
                    // to test EndOfStream.
                    errmsg += Sprachtools.Translate("Unerwartetes Dateiende.") + "\r\n";
                }
            }
            // Closes the reader on every path that leaves the loop, including a break after a
            // failed check.
            sr.Close();
            if (!ok)
            {
                // A failed record-start search already wrote its own message, so the line number
                // is added only for the other failures.
                if (th)
                    errmsg += Sprachtools.Translate("Fehler in Zeile {0}.", zeilennr.ToString());
            }
            else
            {
                if (nachsatz == null)
                {
                    errmsg += Sprachtools.Translate("Unerwartetes Dateiende: Satz 519 nicht gefunden.");
                    ok = false;
                }
                else
                {
                    // Each mismatch adds a message but leaves ok true. c519 is 1 here, since
                    // reading stops at the first 519.
                    string sert = "Anzahl Sätze {0} ({1}) weicht von Prüfwert ab ({2}).";
                    if (c511 != nachsatz.C511) errmsg += Sprachtools.Translate(sert, "511", c511.ToString(), nachsatz.C511.ToString());
                    if (c512 != nachsatz.C512) errmsg += Sprachtools.Translate(sert, "512", c512.ToString(), nachsatz.C512.ToString());
                    if (c513 != nachsatz.C513) errmsg += Sprachtools.Translate(sert, "513", c513.ToString(), nachsatz.C513.ToString());
                    if (c514 != nachsatz.C514) errmsg += Sprachtools.Translate(sert, "514", c514.ToString(), nachsatz.C514.ToString());
                    if (c515 != nachsatz.C515) errmsg += Sprachtools.Translate(sert, "515", c515.ToString(), nachsatz.C515.ToString());
                    if (c517 != nachsatz.C517) errmsg += Sprachtools.Translate(sert, "517", c517.ToString(), nachsatz.C517.ToString());
                    if (c518 != nachsatz.C518) errmsg += Sprachtools.Translate(sert, "518", c518.ToString(), nachsatz.C518.ToString());
                    if (c519 != nachsatz.C519) errmsg += Sprachtools.Translate(sert, "519", c519.ToString(), nachsatz.C519.ToString());
                }
            }
            return errmsg;
        }

        public void InitAnsprechpartnerListe()
        {
            // Clears all contacts, then resets each order's article and its last call-off number
            // and date, so ArtikelDatenLaden starts from a blank state. It adds one empty
            // container per distinct WerkAbSt.
            ansprechpartnerListe.Clear();
            VDA4905Ordnungssatz order;
            foreach (var p in Daten)
            {
                order = p as VDA4905Ordnungssatz;
                order.Artikel = null;
                order.abrufnummerAltLautDB = 0;
                order.abrufdatumAltLautDB = DateTime.MinValue;
                if (!ansprechpartnerListe.ContainsKey(order.WerkAbSt))
                    ansprechpartnerListe.Add(order.WerkAbSt, new AnsprechpartnerContainer());
            }
        }

        public void ArtikelDatenLaden(int masterkundenid)
        {
            // Article data is cached while loading, and the previous setting is restored in
            // finally even if a query throws.
            bool cacheAlt = Artikel.CacheDataFromDB;
            try
            {
                Artikel.CacheDataFromDB = true;
                masterKundenID = masterkundenid;
                InitAnsprechpartnerListe();
                string wvaby = "";
                // Builds an IN list of escaped WerkAbSt codes in wvaby. A query runs after every
                // 200th key and after the last one; for example, 450 keys give queries at w = 199,
                // 399 and 449.
                for (int w = 0; w < ansprechpartnerListe.Keys.Count; w++)
                {
                    wvaby += ",'" + DbTools.Escape(ansprechpartnerListe.Keys[w]) + "'";
                    if ((w + 1) % 200 == 0 || w + 1 == ansprechpartnerListe.Keys.Count)
                    {
                        // Matches only contacts of customers linked to the master customer in
                        // vdamasterkunde, by their VDA code aVDAcode.
                        DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT a.anspID,a.anschriftID,a.aVDAcode,ti.bAnzeigen,ti.aTitel,a.aVName,a.aName,an.aAnrede FROM ansprechpartner a "+
                            "JOIN anrede an ON an.AnredeID=a.AnredeID JOIN titel ti ON ti.TitelID=a.TitelID JOIN vdamasterkunde m ON a.kundenid=m.kundeid AND m.masterid=" + masterkundenid + 
                            " WHERE a.aVDAcode IN(" + wvaby.Substring(1) + ")");
                        string krwva;
                        AnsprechpartnerContainer c;
                        try
                        {
                            while (dr.Read())
                            {
                                krwva = dr.GetString("aVDAcode");
                                // Rows whose code is not in the list are ignored. When several
                                // contacts share a code, the last row read wins.
                                if (ansprechpartnerListe.ContainsKey(krwva))
                                {
                                    c = ansprechpartnerListe[krwva];
                                    c.AnsprechpartnerID = dr.GetInt32("anspID");
                                    c.Anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(dr.GetInt32("anschriftID"));
                                    c.VollName = Ansprechpartner.GetVollName(dr.GetString("aAnrede"), dr.GetString("aVName"), dr.GetString("aName"), dr.GetString("aTitel"), dr.GetInt16("bAnzeigen") == 1);
                                }
                            }
                        }
                        finally
                        {
                            if (dr != null) dr.Dispose();
                        }
                    }
                }
                string asnr = "";
                // Without a positive master customer id no article mappings are read, and every
                // order keeps Artikel null from InitAnsprechpartnerListe.
                if (masterkundenid > 0)
                    for (int a = 0; a < ordnungssätze.Keys.Count; a++)
                    {
                        asnr += ",'" + DbTools.Escape(ordnungssätze.Keys[a]) + "'";
                        // Material numbers are queried in batches of 64, and asnr is cleared after
                        // each batch. Example: 130 keys give batches of 64, 64 and 2.
                        if ((a + 1) % 64 == 0 || a + 1 == ordnungssätze.Keys.Count)
                        {
                            DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID,letzterAbruf,dateLetzterAbruf,aSachnummerKunde FROM VDA4905artikelzuordnung WHERE aSachnummerKunde IN("
                                + asnr.Substring(1) + ") AND kundenID=" + masterkundenid);
                            try
                            {
                                string ts;
                                while (dr.Read())
                                {
                                    // The stored customer material number is trimmed before the
                                    // lookup, so it must equal the MatNr key exactly after
                                    // trimming.
                                    ts = dr.GetString("aSachnummerKunde").Trim();
                                    if (ordnungssätze.ContainsKey(ts))
                                    {
                                        foreach (VDA4905Ordnungssatz o in ordnungssätze[ts])
                                        {
                                            try
                                            {
                                                // A missing variant, or a failed article load,
                                                // leaves Artikel null, but the last call-off number
                                                // and date are still set.
                                                if (!dr.IsDBNull("variantenID"))
                                                    o.Artikel = Artikel.Load(dr.GetInt32("variantenID"));
                                            }
                                            catch { }
                                            o.abrufnummerAltLautDB = dr.GetInt32("letzterAbruf");
                                            o.abrufdatumAltLautDB = dr.GetDateTime("dateLetzterAbruf");
                                        }
                                    }
                                }
                                asnr = "";
                            }
                            finally
                            {
                                if (dr != null) dr.Dispose();
                            }
                        }
                    }
                int vid;
                foreach (var o in ordnungssätze)
                {
                    // Fallback for material numbers whose first order still has no article: look
                    // for a variant whose aartikelnummer2 equals the MatNr.
                    if (masterkundenid > 0 && o.Value.Count > 0 && o.Value[0].Artikel == null)
                    {
                        //hier prüfen, ob wir einen Datensatz haben, der noch keinem Kunden zugeordnet ist
                        vid = 0;
                        DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT v.variantenid FROM varianten v WHERE aartikelnummer2='" + DbTools.Escape(o.Key) + "'");
                        try
                        {
                            // A continue inside try still runs finally, so the reader is disposed
                            // before the next key.
                            if (!dr.Read()) continue;
                            if (dr.IsDBNull("variantenid")) continue;
                            vid = dr.GetInt32("variantenid");
                        }
                        finally
                        {
                            if (dr != null) dr.Dispose();
                        }
                        DataReaderEx vz = User.Current.Datenbankverbindung.getResultReaderEx("SELECT variantenID FROM VDA4905artikelzuordnung WHERE variantenID=" + vid + " AND kundenID=" + masterkundenid);
                        try
                        {
                            // If this variant is already mapped for the master customer, it is not
                            // mapped again to another material number.
                            if (vz.Read()) continue;
                            try
                            {
                                Artikel a = Artikel.Load(vid);
                                // Stores the new mapping in the database and gives every order of
                                // this MatNr the article. If loading or storing throws, the orders
                                // keep no article.
                                Artikel.SetVDAsachnummer(vid, masterkundenid, o.Key);
                                foreach (VDA4905Ordnungssatz orig in o.Value)
                                    orig.Artikel = a;
                            }
                            catch { }
                        }
                        finally
                        {
                            if (vz != null) vz.Dispose();
                        }
                    }
                }
                // Reset first, so values from an earlier call do not survive when the master id is
                // not positive or no row exists.
                übertragungsdatumAltLautDB = DateTime.MinValue;
                übertragungsnummerAltLautDB = 0;
                if (masterkundenid > 0)
                {
                    DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT letzteNummer,dateLetzteNummer FROM VDA4905uenummer WHERE kundeID=" + masterkundenid);
                    try
                    {
                        if (dr.Read())
                        {
                            übertragungsdatumAltLautDB = dr.GetDateTime("dateLetzteNummer");
                            übertragungsnummerAltLautDB = dr.GetInt32("letzteNummer");
                        }
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
            }
            finally
            {
                Artikel.CacheDataFromDB = cacheAlt;
            }
        }

        public void SpeichereDFÜnummer()
        {
            // Delete followed by insert leaves one row per master customer with the header's new
            // number and date. Without a loaded header, these are -1 and DateTime.MinValue from
            // the property defaults.
            User.Current.Datenbankverbindung.nonquery("DELETE FROM VDA4905uenummer WHERE kundeID=" + masterKundenID);
            User.Current.Datenbankverbindung.nonquery("INSERT INTO VDA4905uenummer (letzteNummer,dateLetzteNummer,kundeID)VALUES(" + ÜbertragungsnummerNeu + ","+DbTools.DateToDBValue(ÜbertragungsdatumNeu)+"," + masterKundenID + ")");
        }

        public int FindeMasterGPbyNummer()
        {
            // Requires a loaded header, because vorsatz is dereferenced without a null check.
            return VDAhelper.FindeMasterGPIDnachNummer(vorsatz.kundennummer, vorsatz.lieferantennummer);
        }
        /// <summary>Importmeldungen generieren mit sämtlichen Warnungen und Fehlern, die beim Import auftreten können. Eine Rückgabe von True bedeutet, dass alle zum Import ausgewählten Positionen importiert werden können.</summary>
        public bool Meldungen(ref string messages)
        {
            // wt becomes true only if some group's first order is selected for import. A missing
            // article or delivery address then sets it back to false.
            bool wt = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder esb = new System.Text.StringBuilder();
            messages = "";
            SortedList<string, AnsprechpartnerContainer> l = new SortedList<string, AnsprechpartnerContainer>();
            // These checks run only when the database holds a number that differs from the
            // previous number named in the file. Example: database 42, file previous 41 and new 42
            // gives "already processed"; database 45 with new 43 gives "outdated". Neither message
            // changes the return value.
            if (übertragungsnummerAltLautDB > 0 && übertragungsnummerAltLautDB != ÜbertragungsnummerAlt)
            {
                if (übertragungsnummerAltLautDB == ÜbertragungsnummerNeu)
                {
                    sb.Append(Sprachtools.Translate("Der Lieferabruf wurde bereits verarbeitet. Letzte Übertragungsnummer: {0}, {1}", übertragungsnummerAltLautDB, übertragungsdatumAltLautDB.ToShortDateString()) + "\r\n");
                }
                if (übertragungsnummerAltLautDB > ÜbertragungsnummerNeu)
                {
                    sb.Append(Sprachtools.Translate("Veralteter Datensatz! Aktueller Import: {2}, {3}; Letzte Übertragungsnummer: {0}, {1}", übertragungsnummerAltLautDB, übertragungsdatumAltLautDB.ToShortDateString(), ÜbertragungsnummerNeu, ÜbertragungsdatumNeu.ToShortDateString()) + "\r\n");
                }
            }
            foreach (var c in ordnungssätze.Values)
            {
                // Whether a group is selected is read from the first order of each MatNr group.
                if (c[0].Importieren)
                {
                    wt = true;
                    break;
                }
            }
            if (!wt)
                sb.Append(Sprachtools.Translate("Kein Datensatz zum Import ausgewählt."));
            AnsprechpartnerContainer ac;
            // Datensätze prüfen
            foreach (var c in ordnungssätze.Values)
            {
                if (c[0].Importieren)
                {
                    // Missing articles go to esb, so they appear after the transfer and address
                    // messages in the final text.
                    if (c[0].Artikel == null)
                    {
                        wt = false;
                        esb.Append(Sprachtools.Translate("Kundensachnummer {0} ist noch kein Artikel zugewiesen.", c[0].MatNr) + "\r\n");
                    }
                    if (ansprechpartnerListe.ContainsKey(c[0].WerkAbSt))
                    {
                        // l only records which WerkAbSt were already checked, so a missing address
                        // is reported once per plant/unloading point.
                        if (!l.ContainsKey(c[0].WerkAbSt))
                        {
                            l.Add(c[0].WerkAbSt, null);
                            ac = ansprechpartnerListe[c[0].WerkAbSt];
                            if (ac.Anschrift == null)
                            {
                                wt = false;
                                sb.Append(Sprachtools.Translate("Werk / Abladestelle \"{0} - {1}\" ist noch keine Lieferanschrift zugeordnet.", c[0].WerkKunde, c[0].Abladestelle) + "\r\n");
                            }
                        }
                    }
                }
            }
            foreach (var c in ordnungssätze.Values)
            {
                // Uses the last order of each group. It warns when the file's previous call-off
                // number differs from the stored one and the new number is below the stored one;
                // this message does not change the result.
                if (c[c.Count - 1].AbrufnummerAlt != c[c.Count - 1].AbrufnummerAltLautDB && c[0].Importieren && c[c.Count-1].AbrufnummerNeu < c[c.Count-1].AbrufnummerAltLautDB)
                {
                    esb.Append(Sprachtools.Translate("Kundensachnummer {0}: Lieferabruf ist veraltet. Aktueller Import: {1}, {2}; Letzte Abrufnummer: {3}, {4}", c[c.Count - 1].MatNr, c[c.Count - 1].AbrufnummerNeu.ToString(), c[c.Count - 1].AbrufdatumNeu.ToShortDateString(), c[c.Count - 1].AbrufnummerAltLautDB.ToString(), c[c.Count - 1].AbrufdatumAltLautDB.ToShortDateString()) + "\r\n");
                }
            }
            // Warnings from sb come first, followed by the article and call-off messages from esb.
            messages = sb.Append(esb.ToString()).ToString();
            return wt;
        }

        /// <summary>
        /// Keeps only the digits of the whole array and parses them; no digits, or a value too
        /// large for int, gives 0. Example: {'1','2'} gives 12, and {' ','7'} gives 7.
        /// </summary>
        internal static int ParseNatural(char[] c)
        {
            string res = "";
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    res += c[i];
            }
            int r = 0;
            if (res == "" || !int.TryParse(res, out r))
                return 0;
            return r;
        }
        /// <summary>
        /// Same digit filter, limited to length characters from index and to the array bounds; a
        /// range past the end just yields fewer digits.
        /// </summary>
        internal static int ParseNatural(char[] c, int index, int length)
        {
            string res = "";
            for (int i = index; i < c.Length && i < index + length; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    res += c[i];
            }
            int r = 0;
            if (res == "" || !int.TryParse(res, out r))
                r = 0;
            return r;
        }
        /// <summary>
        /// Same digit filter for ulong values; no digits, or a value too large for ulong, gives 0.
        /// </summary>
        internal static ulong ParseUlong(char[] c, int index, int length)
        {
            string res = "";
            for (int i = index; i < c.Length && i < index + length; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    res += c[i];
            }
            ulong r;
            if (res == "" || !ulong.TryParse(res, out r))
                r = 0;
            return r;
        }
        /// <summary>
        /// Reads length characters as a number whose last digits characters are the fraction,
        /// scaled by the fixed factor 0.001. Example: "01250" with length 5 and digits 3 gives 1 +
        /// 0.001 * 250 = 1.25.
        /// </summary>
        internal static decimal ParseIntAsDecimal(char[] c, int index, int length, int digits)
        {
            string res = "";
            for (int i = index; i < c.Length && i < index + length - digits; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    res += c[i];
            }
            decimal r1, r2;
            if (res == "" || !decimal.TryParse(res, out r1))
                r1 = 0;
            res = "";
            for (int i = index + length - digits; i < c.Length && i < index + length; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    res += c[i];
            }
            if (res == "" || !decimal.TryParse(res, out r2))
                r2 = 0;
            return r1 + 0.001m * r2;
        }
        /// <summary>
        /// Copies the range as is, spaces included, then swaps a fixed set of characters for German
        /// umlauts and ß.
        /// </summary>
        internal static string CharArray2String(char[] c, int index, int length)
        {
            string r = "";
            for (int i = index; i < c.Length && i < index + length; i++)
                r += c[i];
            return r.Replace('\u0084', 'ä').Replace('\u201E', 'ä').Replace('\u008E', 'Ä').Replace('\u017D', 'Ä').Replace('\u0094', 'ö').Replace('\u201D', 'ö').Replace('\u0099', 'Ö').Replace('\u2122', 'Ö').Replace('\u009A', 'Ü').Replace('\u0161', 'Ü').Replace('\u0081', 'ü').Replace('ü', 'ü').Replace('á', 'ß');
        }
        /// <summary>
        /// Keeps digits only and returns an empty string when the range has none.
        /// </summary>
        internal static string CharArray2NumString(char[] c, int index, int length)
        {
            string r = "";
            for (int i = index; i < c.Length && i < index + length; i++)
            {
                if (c[i] >= '0' && c[i] <= '9')
                    r += c[i];
            }
            return r;
        }
        internal static DateTime ParseDateYYMMDD(char[] c, int index)
        {
            // A buffer shorter than index + 6 gives DateTime.MinValue.
            if (c.Length < 6 + index) return DateTime.MinValue;
            int jahr = ParseNatural(c, index, 2);
            // Two-digit years above 50 mean 19xx, others 20xx: 51 gives 1951 and 50 gives 2050.
            jahr += jahr > 50 ? 1900 : 2000;
            int monat = ParseNatural(c, index + 2, 2);
            int tag = ParseNatural(c, index + 4, 2);
            // An invalid month or day, such as 230230, gives DateTime.MinValue instead of an
            // exception from the DateTime constructor.
            if (monat <= 0 || monat >= 13 || tag <= 0 || tag > DateTime.DaysInMonth(jahr, monat))
                return DateTime.MinValue;
            return new DateTime(jahr, monat, tag);
        }
        internal static void ParseDateVonBis(char[] c, int index, ref DateTime von, ref DateTime bis)
        {
            // Both outputs start as DateTime.MinValue and stay so when no case below matches.
            von = DateTime.MinValue;
            bis = DateTime.MinValue;
            if (c.Length < 6 + index) return;
            int jahr = ParseNatural(c, index, 2);
            jahr += jahr > 50 ? 1900 : 2000;
            int monat = ParseNatural(c, index + 2, 2);
            int tag = ParseNatural(c, index + 4, 2);
            // Day 00 with a valid month means the whole month; for example, 240300 gives 1 to 31
            // March 2024.
            if (tag == 0 && monat > 0 && monat < 13)
            {
                von = new DateTime(jahr, monat, 1);
                bis = new DateTime(jahr, monat, DateTime.DaysInMonth(jahr, monat));
                return;
            }
            // Month 00 means the week in the day field, from the start of that week plus six days.
            // For example, 240012 gives 18 to 24 March 2024.
            if (monat == 0 && tag > 0 && tag < 54)
            {
                von = ErsterTagDerWoche(jahr, tag);
                bis = von.AddDays(6);
                return;
            }
            // Both fields in 1..53, with the first not above the second, are read as a week range:
            // from the start of the first week to the end of the second. For example, 241014 gives
            // 4 March to 7 April 2024.
            if (monat > 0 && monat < 54 && tag > 0 && tag < 54 && monat <= tag)
            {
                von = ErsterTagDerWoche(jahr, monat);
                bis = ErsterTagDerWoche(jahr, tag).AddDays(6);
            }
        }
        /// <summary>
        /// Returns the start of week kw, counted from 1 January plus an offset taken from the
        /// weekday of 4 January. h1 is 4 minus that weekday (Sunday = 0), and a Sunday is moved to
        /// -3. Example: if 4 January is a Monday, h1 = 3, so week 1 gives 1 January plus 0 + 3
        /// = 3 days.
        /// </summary>
        private static DateTime ErsterTagDerWoche(int jahr, int kw)
        {
            int h1 = 4 - (int)(new DateTime(jahr, 1, 4).DayOfWeek);
            if (h1 == 4)
                h1 = -3;
            // Weeks are counted in steps of 7 days from that start. Example: week 12 of 2024 (4
            // January a Thursday, h1 = 0) gives 1 January plus 77 days, Monday 18 March.
            return new DateTime(jahr, 1, 1).AddDays(7 * (kw - 1) + h1);
        }
    }
}
