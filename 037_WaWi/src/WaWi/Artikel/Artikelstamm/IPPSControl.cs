using WindowsControlLibrary;
using System;

using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using System.Windows.Forms;

namespace WaWi.Artikel.Artikelstamm
{
    /// <summary>
    /// Article master screen part that also reports content changes and can be write-protected
    /// through its base interfaces.
    /// </summary>
    public interface IPPSControl: IContentchangeableControl, IProtectableControl 
    {
        /// <summary>
        /// Raised when the hosting form closes.
        /// </summary>
        event EventHandler FormGeschlossen;
        event EventHandler LangbeschreibungGeändert;
        /// <summary>
        /// A CancelEventHandler, so a handler can set Cancel to stop the record from opening.
        /// </summary>
        event System.ComponentModel.CancelEventHandler DatensatzÖffnen;
        bool KurztextAutomatischÜbernehmen { get; }
        /// <summary>
        /// Set-only: the control gets its hosting form here and cannot hand it back.
        /// </summary>
        Form ArtikelFormular { set; }

        /// <summary>
        /// Agdaten in Langtext-
        /// </summary>
        void AgDatenInLangtext();
        /// <summary>
        /// Erstellt auf Grundlage der Angaben Artikeldatensatz und speichert selbigen in DB ab
        /// </summary>
        /// <returns>true=success</returns>
        bool DatensatzAnlegen(object objekt); 
        /// <summary>
        /// Über die Karte Einkauf->Allgemeines kann eine ungefähre Durchlaufzeit eingegeben werden
        /// Hier öffnet sich ein neues Fenster in welches eine Startdatum (Bestelldatum beim Hersteller)
        /// und ebenfalls eine Durchlaufzeit eingegeben werden muss. Wird keines angegeben so wird
        /// das aktuelle Datum für das Startdatum genommen.
        /// </summary>
        /// <param name="basisartikel">Zeiger auf globalen BasisArtikel</param>
        void DurchlaufzeitErmitteln(BasisArtikel basisartikel);
        /// <summary>
        /// Holt Herstelldatum wenn Datum kurz vor dem von Artikel B1187 befindet und Artikel im Einkauf -> fremd
        /// sonst immer das aktuelle Datum
        /// </summary>
        /// <param name="artikel">Zeiger auf den Artikel</param>
        /// <returns>Berechneter String für das Datum</returns>
        string GetDateLastKalk(Artikel artikel);
        /// <summary>
        /// Bei Übergang auf anderen Reiter soll im vorherigen Reiter der Cursor
        /// an eine übersichtlichere Stelle bewegt werden
        /// </summary>
        void FocusForm();
        /// <summary>
        /// Initialisieren der Controls
        /// </summary>
        void Init();
        /// <summary>
        /// Im PPSControl <code>objekt</code> laden und und Controls in der Maske aktualisieren
        /// </summary>
        /// <param name="objekt">Serial bzw. Lagerplatz</param>
        void LadenDaten(object objekt);
        /// <summary>
        /// Ruft Artikelauswahl auf um den Fokus auf den Artikel zu setzen
        /// welcher mit den angegebenen Nummer/Suchbegriffe übereinstimmt
        /// bzw vorher mit anderen Feldern via Tab verglichen wird (z.b. Matchcode)
        /// </summary>
        /// <param name="objekt"></param>
        void LadenMitTaste(object objekt);
        /// <summary>
        /// Maske leeren
        /// </summary>
        void MaskeLeeren();
        /// <summary>
        /// Aktualisiert das Objekt (BasisArtikel oder PPSInterface) bezüglich mehrsprachiger Langtexte
        /// </summary>
        void UpdateLangtext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append);
        /// <summary>
        /// Aktualisiert den Inhalt des Objektes entsprechend der Eingaben in den Controls
        /// </summary>
        /// <param name="objekt">BasisArtikel oder PPSInterface</param>
        void UpdateKopfdaten(object objekt);
        /// <summary>
        /// Aktualisiert das Objekt (BasisArtikel oder PPSInterface) bezüglich mehrsprachiger Kurztexte
        /// </summary>
        void UpdateKurztext(BasisArtikel basisartikel, MehrsprachenText mehrsprachenText, bool append);
    }
}
