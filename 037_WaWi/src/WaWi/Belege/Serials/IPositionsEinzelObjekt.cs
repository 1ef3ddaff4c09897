using System.Collections.Generic;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Interfaces;
using DatabaseLibrary;
using WaWi.Artikel.Serials;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.Serials
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    /// <summary>
    /// Interface ist ähnlich wie ILagerObjekt ursprünglich mit einigen zusätzen für InventurBeständeArtikelObjekt 
    /// aber um IZephirBusinessObject
    /// und um die Eigenschaften VorgängerObjekt und PositionID erweitert
    /// Im Gegensatz zum ILagerObjekt kann es mehrere ILagerObjektEx s für die gleichen Artikelobjekte geben
    /// wenn sie unterschiedlichen ArtikelPositionen zuzuordnen sind.
    /// 
    /// und abgespeckt 1, Nachfolger und VorKalkulationsPreis entfernt
    /// so dass es für geleiert ist
    /// </summary>
    public interface IPositionsEinzelObjekt : ILagerObjektEx
    {
        /// <summary>
        /// Der im Beleg angegebene Artikel
        /// </summary>
        Artikel Artikel { get; }
        /// <summary>
        /// Das Einzelobjekt das dieses Objekt erforderlich macht (1:1)
        /// </summary>
        IPositionsEinzelObjekt VorgängerObjekt { get; }
        /// <summary>
        /// die ArtikelPosition zu der die das Serial (Objekt / GebindeObjekt) gehört
        /// </summary>
        IArtikelPosition Position { get; }
        /// <summary>
        /// Lagerplatz an dem hier nichts eingelagert wird
        /// </summary>
        LagerPlatz Lagerplatz { get; set; }
        /// <summary>
        /// Die noch zu berechnende Menge
        /// </summary>
        decimal RechnungsrestMenge { get; }
        /// <summary>
        /// Was ist noch übrig hinsichtlich Kommissionierung?
        /// </summary>
        decimal RestMenge { get; }
        /// <summary>
        /// die für die Überführung angegebene
        /// Menge
        /// </summary>
        decimal ÜberführungsMenge { get; set; }
        /// <summary>
        /// Um beim Teilprojekt aktuallisieren PositionsobjekteAusbuchung.Teilprojektleiste_ButtonClicked auf das 
        /// ursprünglich in Bestellung angelegte ArtikelObjekt zurückverweisen zu können, benötigen wir die 
        /// BestellungArtikelObjektID zur Ür anzubieten
        /// </summary>
        int BestellungArtikelObjektID { get; }
        /// <summary>
        /// Um beim Teilprojekt aktuallisieren PositionsobjekteAusbuchung.Teilprojektleiste_ButtonClicked auf das 
        /// ursprünglich in Bestellung angelegte GebindeObjekt zurückverweisen zu können, benötigen wir die 
        /// BestellungGebindeObjektID zur Ür anzubieten
        /// </summary>
        int BestellungGebindeObjektID { get; }
        /// <summary>
        /// Deletes this single object; the position it belongs to is not deleted with it.
        /// </summary>
        void Delete();
        /// <summary>
        /// Liefert die individuellen, in die Gebindeobjekt Liste einer Gebindeposition eingetragenen Artikelobjekte
        /// Gleichzeitig wird überprüft, ob die im Gebinde stehende Artikelposition mit der übergebenen übereinstimmt.
        /// </summary>
        /// <param name="artikelposition"></param>
        /// <returns></returns>
        List<IPositionsEinzelObjekt> LadeArtikelObjekteAusGebindeObjekt(IArtikelPosition artikelposition);
        /// <summary>
        /// Bilaterale Überprüfung der Identifikationsdaten
        /// </summary>
        /// <param name="vergleichsobjekt"></param>
        /// <returns></returns>
        bool EntsprichtIdentifikationsdaten(IPositionsEinzelObjekt vergleichsobjekt);
    }
}
