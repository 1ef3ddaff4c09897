using System;


namespace WaWi.Artikel.Serials
{
    /// <summary>
    /// Storage object with serial, lot and drawing data. The ID properties are the database
    /// counterparts of the linked objects.
    /// </summary>
    public interface ILagerObjekt
    {
        /// <summary>Gibt an ob zum letzten Einlagerungszeitpunkt die Charge als Tower-Ware bestätigt wurde</summary>
        bool Towerausgelagert {get;set;}
        /// <summary>Lagerplatzobjekt</summary>
        int LagerplatzID { get;set;}
        /// <summary>Serienummer des Artikels</summary>
        string Serial { get;set;}
        /// <summary>Artikelcharge</summary>
        string Charge { get;set;}
        /// <summary>Zu druckende Etiketten pro Charge</summary>
        int EtikettenProCharge { get;set;}
        /// <summary>Zeichnungsnummer- gibt auch die ID der Zeichnung an</summary>
        string Zeichnungsnummer { get;set;}
        /// <summary>Version der Zeichnung</summary>
        string Version { get;set;}
        /// <summary>Bezeichnung des Artikels</summary>
        string Bezeichnung { get;set;}
        /// <summary>Bemerkungen zur Ware bzw zum Lagerobjekt</summary>
        string Bemerkungen { get;set;}
        /// <summary>Herstellungsdatum des Artikels</summary>
        DatabaseLibrary.ZephirDate HerstellungsDatum { get;set;}
        /// <summary>Verfallsdatum des Artikels</summary>
        DatabaseLibrary.ZephirDate VerfallsDatum { get;set;}
        /// <summary>Einkaufsdatum des Artikels</summary>
        DatabaseLibrary.ZephirDate EinkaufsDatum { get;set;}
        /// <summary>Einkaufspreis mit dem der Artikel gekauft wurde waehrend des letzten Einlagerungszeitpunkt</summary>
        decimal EKP { get;set;}
        /// <summary>Gibt den Geschäftspartnerdes Lagerobjektes zurück, bzw mit welchem die Ware in gesteuert wird</summary>
        WaWi.Geschäftspartner.Geschäftspartner Geschäftspartner { get;}
        /// <summary>Lieferantenteil von Geschäftspartner</summary>
        WaWi.Geschäftspartner.Lieferant Lieferant { get; set;}
        /// <summary>wie Lieferant nur Datenbank-ID</summary>
        int LieferantID { get; set;}
        /// <summary>Kundenteil vom Geschäftspartner, falls hinterlegt</summary>
        WaWi.Geschäftspartner.Kunden Verkaufskonsignationskunde { get; set;}
        /// <summary>wie Verkaufskonsignationskunde nur Datenbank-ID</summary>
        int VerkaufskonsignationskundeID { get; set;}
        /// <summary>Hersteller-Lieferant, falls angegeben</summary>
        WaWi.Geschäftspartner.Lieferant Hersteller { get; set; }
        /// <summary>wie Hersteller wnur Datenbank-ID</summary>
        int HerstellerID { get; set;}
        /// <summary>Menge des Artikels auf dem Lagerplatz</summary>
        decimal Menge{ get;set;}
    }
}
