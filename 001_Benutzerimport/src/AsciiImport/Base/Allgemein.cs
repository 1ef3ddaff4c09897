using System;
using WindowsControlLibrary.Base;
using CalteTra;
using Sprachtools = CalteTra.Sprachtools;

namespace AsciiImport.Base
{
    /// <summary>
    /// Beschreibt den Import Typ, der mit Hilfe von Grundtabellentyp bestimmt wird.
    /// z.B. ImportTyp.Sachkonten
    /// </summary>
    public class ImportTypWrapper
    {
        /// <summary>
        /// ImportTyp
        /// </summary>
        public ImportTyp ImportTyp;

        /// <summary>
        /// Bezeichner stellt die Textliche Anzeigeform der Enum dar. Wird für Abfragen genutzt.
        /// </summary>
        public string Bezeichner = "";

        /// <summary>
        /// Konstruktor mit den Parametern importtyp und bezeichner
        /// </summary>
        /// <param name="importTyp">Der relative ImportTyp</param>
        /// <param name="bezeichner">Der ComboboxBezeichner</param>
        public ImportTypWrapper(ImportTyp importTyp, string bezeichner)
        {
            ImportTyp = importTyp;
            Bezeichner = bezeichner;
        }
        /// <summary>
        /// Konstruktor mit einem Parameter importTyp
        /// </summary>
        /// <param name="importTyp">Der relative ImportTyp</param>
        public ImportTypWrapper(ImportTyp importTyp)
        {
            ImportTyp = importTyp;
            // Without a label the display text is the ImportTyp's ToString result.
            Bezeichner = importTyp.ToString();
        }

        /// <summary>
        /// Überschreibung der Basisfunktion gibt den Anzeigeinhalt anstatt des Klassentyps wieder
        /// wird z.B. für die Combobox relevant benötigt
        /// </summary>
        /// <returns>zurück gibt den exportierten Bezeichner</returns>
        public override string ToString()
        {
            // Controls such as a combo box show Bezeichner through ToString.
            return Bezeichner;
        }
    }

    /// <summary>
    /// Fixed import states with IDs 0 to 5; the labels are translated once, when the class is first
    /// used.
    /// </summary>
    public class ImportStatus : EnumWrapper
    {
        public static readonly ImportStatus Auslesen = new ImportStatus(0, Sprachtools.Translate("Auslesen"));
        public static readonly ImportStatus Bearbeiten = new ImportStatus(1, Sprachtools.Translate("Bearbeiten"));
        public static readonly ImportStatus Übertragen = new ImportStatus(2, Sprachtools.Translate("Übertragen"));
        public static readonly ImportStatus Erstellen = new ImportStatus(3, Sprachtools.Translate("Erstellen"));
        public static readonly ImportStatus Löschen = new ImportStatus(4, Sprachtools.Translate("Löschen"));
        public static readonly ImportStatus None = new ImportStatus(5, Sprachtools.Translate("None"));
        private ImportStatus(int id, string bez) : base(id, bez)
        {
        }
        /// <summary>
        /// Looks the entry up by numeric ID through the EnumWrapper base type.
        /// </summary>
        public static ImportStatus GetByID(int val)
        {
            return (ImportStatus)GetByID(typeof(ImportStatus), val);
        }

        public static new ImportStatus[] GetValues()
        {
            return (ImportStatus[])GetValues(typeof(ImportStatus));
        }
    }

    /// <summary>
    /// Klassentyp Import.
    /// </summary>
    /// <remarks>Bestimmt eine Import welcher Klassentyp durchgeführt wird.</remarks>
    public class ImportTyp : EnumWrapper
    {
        /// <summary>
        /// Kein Importtyp definiert
        /// </summary>
        public static readonly ImportTyp Null = new ImportTyp(0, Sprachtools.Translate("Null"));

        /// <summary>
        /// PPS - TypenCombobox
        /// </summary>
        public static readonly ImportTyp PPSTypen = new ImportTyp(1, Sprachtools.Translate("PPSTypen"));

        /// <summary>
        /// PPS - Werkzeuge
        /// </summary>
        public static readonly ImportTyp Werkzeuge = new ImportTyp(2, Sprachtools.Translate("Werkzeuge"));

        /// <summary>
        /// PPS - Maschinen
        /// </summary>
        public static readonly ImportTyp Maschinen = new ImportTyp(3, Sprachtools.Translate("Maschinen"));

        /// <summary>
        /// PPS - Arbeitsgänge
        /// </summary>
        public static readonly ImportTyp Arbeitsgänge = new ImportTyp(4, Sprachtools.Translate("Arbeitsgänge"));

        /// <summary>
        /// FiBu - TypenCombobox
        /// </summary>
        public static readonly ImportTyp FiBuTypen = new ImportTyp(5, Sprachtools.Translate("FiBuTypen"));

        /// <summary>
        /// FiBu - Kostenstellen
        /// </summary>
        public static readonly ImportTyp Kostenstellen = new ImportTyp(6, Sprachtools.Translate("Kostenbereiche"));

        /// <summary>
        /// Fibu - Sachkonten
        /// </summary>
        public static readonly ImportTyp Sachkonten = new ImportTyp(7, Sprachtools.Translate("Sachkonten"));

        /// <summary>
        /// FiBu - Steuerschlüssel
        /// </summary>
        public static readonly ImportTyp Steuerschlüssel = new ImportTyp(8, Sprachtools.Translate("Steuerschlüssel"));

        /// <summary>
        /// FiBu - Zahlungsbedingungen
        /// </summary>
        public static readonly ImportTyp Zahlungsbedingungen = new ImportTyp(9, Sprachtools.Translate("Zahlungsbedingungen"));

        /// <summary>
        /// Rewe - TypenCombobox
        /// </summary>
        public static readonly ImportTyp StammdatenTypen = new ImportTyp(10, Sprachtools.Translate("StammdatenTypen"));

        /// <summary>
        /// Rewe - Orte
        /// </summary>
        public static readonly ImportTyp Orte = new ImportTyp(11, Sprachtools.Translate("Orte"));

        /// <summary>
        /// Rewe - Kontaktadressen
        /// </summary>
        public static readonly ImportTyp Kontaktadressen = new ImportTyp(12, Sprachtools.Translate("Kontaktadressen"));

        /// <summary>
        /// WaWi - Rohstoffpreise
        /// </summary>
        public static readonly ImportTyp Rohstoffpreise = new ImportTyp(13, Sprachtools.Translate("Rohstoffpreise"));

        /// <summary>
        /// WaWi - Termine
        /// </summary>
        public static readonly ImportTyp Termine = new ImportTyp(14, Sprachtools.Translate("Termine"));

        /// <summary>
        /// WaWi - TypenCombobox
        /// </summary>
        public static readonly ImportTyp WaWiTypen = new ImportTyp(15, Sprachtools.Translate("WaWiTypen"));

        /// <summary>
        /// WaWi - Kunden
        /// </summary>
        public static readonly ImportTyp Kunden = new ImportTyp(16, Sprachtools.Translate("Kunden"));

        /// <summary>
        /// WaWi - Lieferanten
        /// </summary>
        public static readonly ImportTyp Lieferanten = new ImportTyp(17, Sprachtools.Translate("Lieferanten"));

        /// <summary>
        /// WaWi - Ansprechpartner
        /// </summary>
        public static readonly ImportTyp Ansprechpartner = new ImportTyp(18, Sprachtools.Translate("Ansprechpartner"));

        /// <summary>
        /// WaWi - Projekte
        /// </summary>
        public static readonly ImportTyp Projekte = new ImportTyp(19, Sprachtools.Translate("Projekte"));

        /// <summary>
        /// WaWi - Artikel
        /// </summary>
        public static readonly ImportTyp Artikel = new ImportTyp(20, Sprachtools.Translate("Artikel"));

        /// <summary>
        /// WaWi - Belege
        /// </summary>
        public static readonly ImportTyp Belege = new ImportTyp(21, Sprachtools.Translate("Belege"));

        /// <summary>
        /// WaWi - Belegpositionen
        /// </summary>
        public static readonly ImportTyp Belegpositionen = new ImportTyp(22, Sprachtools.Translate("Belegpositionen"));

        /// <summary>
        /// WaWi - Stücklisten
        /// </summary>
        public static readonly ImportTyp Stücklisten = new ImportTyp(23, Sprachtools.Translate("Stücklisten"));

        /// <summary>
        /// WaWi - Stücklistenpositionen
        /// </summary>
        public static readonly ImportTyp Stücklistenpositionen = new ImportTyp(24, Sprachtools.Translate("Stücklistenpositionen"));

        /// <summary>
        /// Personal - TypenCombobox
        /// </summary>
        public static readonly ImportTyp PersonalTypen = new ImportTyp(25, Sprachtools.Translate("PersonalTypen"));

        /// <summary>
        /// Personal
        /// </summary>
        public static readonly ImportTyp Personal = new ImportTyp(26, Sprachtools.Translate("Personal"));

        /// <summary>
        /// FiBu - Buchungen
        /// </summary>
        public static readonly ImportTyp Buchungen = new ImportTyp(35, Sprachtools.Translate("Buchungen"));

        /// <summary>
        /// KatalogartikelstücklistenpositionenTyp
        /// </summary>
        public static readonly ImportTyp Katalogartikelstücklistenpositionen = new ImportTyp(27, Sprachtools.Translate("Katalogartikelstücklistenpositionen"));

        /// <summary>
        /// KatalogartikelPreise
        /// </summary>
        public static readonly ImportTyp Katalogartikelpreise = new ImportTyp(28, Sprachtools.Translate("Katalogartikelpreise"));

        /// <summary>
        /// Kundenartikel
        /// </summary>
        public static readonly ImportTyp KundenArtikel = new ImportTyp(36, Sprachtools.Translate("Kundenartikel"));

        /// <summary>
        /// GP Bankverbindungen
        /// </summary>
        public static readonly ImportTyp BankverbindungenGP = new ImportTyp(29, Sprachtools.Translate("BankverbindungenGP"));

        /// <summary>
        /// Artikeltext
        /// </summary>
        public static readonly ImportTyp Artikeltext = new ImportTyp(30, Sprachtools.Translate("Artikeltext"));

        /// <summary>
        /// Lager
        /// </summary>
        public static readonly ImportTyp Lager = new ImportTyp(31, Sprachtools.Translate("Lager"));

        /// <summary>
        /// Katalogartikel
        /// </summary>
        public static readonly ImportTyp Katalogartikel = new ImportTyp(32, Sprachtools.Translate("Katalogartikel"));

        /// <summary>
        /// Artikelpreise
        /// </summary>
        public static readonly ImportTyp Artikelpreise = new ImportTyp(33, Sprachtools.Translate("Artikelpreise"));

        /// <summary>
        /// Folgeartikel
        /// </summary>
        public static readonly ImportTyp Folgeartikel = new ImportTyp(34, Sprachtools.Translate("Folgeartikel"));

        /// <summary>
        /// The private constructor limits the instances to the static fields declared here.
        /// </summary>
        private ImportTyp(int id, string bez) : base(id, bez)
        {
        }

        /// <summary>
        /// dient zur eindeutigen Unterscheidung welche Typ bestimmt wurde
        /// </summary>
        /// <param name="val"></param>
        /// <returns>ImportTyp</returns>
        public static ImportTyp GetByID(int val)
        {
            return (ImportTyp)GetByID(typeof(ImportTyp), val);
        }
        public static new ImportTyp[] GetValues()
        {
            return (ImportTyp[])GetValues(typeof(ImportTyp));
        }
    }

    /// <summary>
    /// Fixed file types with IDs 0 to 3; Unbekannt is 0.
    /// </summary>
    public class Dateityp : EnumWrapper
    {
        public static readonly Dateityp Unbekannt = new Dateityp(0, Sprachtools.Translate("Unbekannt"));
        public static readonly Dateityp Textdatei = new Dateityp(1, Sprachtools.Translate("Textdatei"));
        public static readonly Dateityp DBase = new Dateityp(2, Sprachtools.Translate("DBase"));
        public static readonly Dateityp Excel = new Dateityp(3, Sprachtools.Translate("Excel"));

        private Dateityp(int id, string bez) : base(id, bez)
        {
        }

        public static Dateityp GetByID(int val)
        {
            return (Dateityp)GetByID(typeof(Dateityp), val);
        }
        public static new Dateityp[] GetValues()
        {
            return (Dateityp[])GetValues(typeof(Dateityp));
        }
    }
}
