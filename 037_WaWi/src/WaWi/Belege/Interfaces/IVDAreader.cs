/*
 * Contract for a VDA 4905 file reader. LoadFile takes a file name and returns a string, and the
 * records are exposed as the Daten list and two string-keyed SortedList groupings. Old, new and
 * database-stored transfer numbers and dates sit alongside them. Further members resolve the
 * master customer, load article data, assign shipment customer IDs, gather messages and store the
 * DFÜ number, while CreateImport returns the IVDA4905import that carries out the import.
 */
using WaWi.Geschäftspartner.Ansprechpartner;
using System;
using System.Collections.Generic;

namespace WaWi.Belege.Interfaces
{
    public interface IVDAreader
    {
        List<IVDA4905Ordnungssatz> Daten { get; }
        SortedList<string, AnsprechpartnerContainer> AnsprechpartnerListe { get; }
        SortedList<string, List<IVDA4905Ordnungssatz>> DatenOriginalReihenfolge { get; }
        SortedList<string, ListIVDA4905Ordnungssatz> DatenSortiertNachWerkUndAuftrag { get; }
        DateTime ÜbertragungsdatumAltLautDB { get; }
        DateTime ÜbertragungsdatumNeu { get; }
        bool IsOK { get; }
        int MasterKundenID { get; }
        int ÜbertragungsnummerAlt { get; }
        int ÜbertragungsnummerAltLautDB { get; }
        int ÜbertragungsnummerNeu { get; }
        string FileName { get; }
        string Importmeldungen { get; set; }
        string Kundennummer { get; }
        string Lieferantennummer { get; }
        void ArtikelDatenLaden(int masterKundenid);
        IVDA4905import CreateImport();
        int FindeMasterGPbyNummer();
        void InitAnsprechpartnerListe();
        string LoadFile(string filename);
        /// <summary>
        /// Messages is passed by ref, so the method can read and replace the caller's string, and
        /// the bool reports a separate result.
        /// </summary>
        bool Meldungen(ref string messages);
        void SendungKundenIDsZuweisen();
        /// <summary>
        /// Takes a VDAsortierung key, a direction and the previous ordering list; Unsortiert
        /// returns entries without applying any key.
        /// </summary>
        List<IVDAabrufdatum> SortiertNach(VDAsortierung sortierung, bool aufsteigend, List<IVDAabrufdatum> alteSortierung);
        void SpeichereDFÜnummer();
        List<IVDAabrufdatum> Unsortiert();
    }

    /// <summary>
    /// Sort keys accepted by IVDAreader.SortiertNach.
    /// </summary>
    public enum VDAsortierung
    {
        MatNr,
        Auftragsnummer,
        Artikelnummer,
        Artikelbezeichnung,
        WerkAbSt,
        Menge,
        Liefertermin,
        Belegnummer,
        Positionsnummer,
        Importiert
    }
}
