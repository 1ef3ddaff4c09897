/*
 * Defines three exceptions for stock operations that would leave too little or negative stock, all
 * derived from ZephirIllegalOperationException. LagerbestandWirdNegativException builds a
 * translated multi-line message in its constructor call. That message queries
 * Lagerverwaltung.GetLagerInfo for the stock of the given place and for the article's total stock
 * at the moment the exception is created. SerialNichtGefundenException hands its message to the
 * static MakeMessage, which lists an object's identifying attributes according to how the
 * article's base article manages them. LEOwirdNegativException passes an empty message and carries
 * only the single object's ID in Data under "LeoID".
 */
using System;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Fehler, wenn der Lagerbestand eines Artikels negativ würde.
    /// </summary>
    public class LagerbestandWirdNegativException : DatabaseLibrary.Base.ZephirIllegalOperationException
    {
        #region Felder
        /// <summary>
        /// Artikelobjekt mit dem der Fehler provoziert wird.
        /// </summary>
        Artikelstamm.Artikel artikel;
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Initialisiert die Exceptionklasse mit einem Standard Message
        /// </summary>
        /// <param name="Artikel">Artikel der Fehlerhaft ist</param>
        public LagerbestandWirdNegativException(Artikelstamm.Artikel Artikel, LagerPlatz Lagerplatz) :
            base( Sprachtools.Translate("Der Lagerbestand des Artikels ist zu klein.\r\n") +
            Sprachtools.Translate(" • Artikel-Nr.: {0}\r\n", Artikel.Artikelnummer) +
            Sprachtools.Translate(" • Artikel-Bez.: {0}\r\n", Artikel.Bezeichnung) +
            Sprachtools.Translate(" • Lager-Nr.: {0}\r\n", Lagerplatz == null ? Sprachtools.Translate("[leer]") : Lagerplatz.FullNumber) +
                Sprachtools.Translate(" • Lager: {0}\r\n", Lagerplatz == null? Sprachtools.Translate("[leer]") : Lagerplatz.FullName) +
            Sprachtools.Translate(" • Lagerbestand: {0}\r\n", Lagerplatz == null ? Sprachtools.Translate("[unbekannt]") : Lagerverwaltung.GetLagerInfo(Artikel.ID, Lagerplatz.Lager).Bestand.ToString()) +
            Sprachtools.Translate(" ( Artikelbestand: {0} )", Lagerverwaltung.GetLagerInfo(Artikel.ID).Bestand))
        {
            // Artikel must not be null, because its number, name and ID are read while the base
            // message is built. A null Lagerplatz only turns the place lines into placeholders and
            // skips the per-place stock lookup.
            this.artikel = Artikel;
        }

        /// <summary>
        /// Initialisiert die Exceptionklasse mit einem Standard Message und der Artikelbezeichnung.
        /// </summary>
        /// <param name="Artikel">Artikel der Fehlerhaft ist</param>
        /// <param name="Message">Nachrichtentext der angezeigt wird.</param>
        public LagerbestandWirdNegativException(Artikelstamm.Artikel Artikel, LagerPlatz Lagerplatz, String Message) : 
            base(Message)
        {
            // The caller's text is used unchanged here, so no stock lookup runs while this
            // exception is created.
            this.artikel = Artikel;
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Artikel der Fehlerbehaftet ist.
        /// </summary>
        public Artikelstamm.Artikel Artikel
        {
            // Only the constructors set this value.
            get { return artikel; }
        }
        #endregion
    }

    /// <summary>
    /// Fehler, wenn ein Lagerobjekt nicht in ausreichender Menge gefunden wird.
    /// </summary>
    public class SerialNichtGefundenException : DatabaseLibrary.Base.ZephirIllegalOperationException
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SerialNichtGefundenException"/> Klasse.
        /// </summary>
        /// <param name="Artikel"></param>
        /// <param name="Obj"></param>
        /// <param name="Lagerplatz"></param>
        public SerialNichtGefundenException(Artikelstamm.Artikel Artikel, ILagerObjekt Obj, LagerPlatz Lagerplatz, decimal Menge)
            : base(MakeMessage(Artikel, Obj, Lagerplatz, Menge))
        {
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="Artikel">The artikel.</param>
        /// <param name="Obj">The obj.</param>
        /// <param name="Lagerplatz">The lagerplatz.</param>
        /// <returns></returns>
        static String MakeMessage(Artikelstamm.Artikel Artikel, ILagerObjekt Obj, LagerPlatz Lagerplatz, decimal Menge)
        {
            // Every null string attribute of the object is shown with this placeholder instead.
            String Unknown = Sprachtools.Translate("(Keine)");
            // Without an object, only a one-line message with the article name is returned, and
            // the base article is never read.
            if (Obj == null)
                return Sprachtools.Translate("Der Artikel '{0}' konnte nicht in ausreichender Menge gefunden werden.", Artikel.Bezeichnung);
            String Serial = Obj.Serial ?? Unknown;
            
            String Charge = Obj.Charge ?? Unknown;
            String Zeichnungsnr = Obj.Zeichnungsnummer ?? Unknown;
            String ZeichnungsVers = Obj.Version ?? Unknown;

            // The base article's management settings decide which identification lines are
            // written.
            WaWi.Artikel.Artikelstamm.BasisArtikel bartikel = Artikel.BasisArtikel;

            // The builder starts with a line break, so the list begins on its own line after the
            // headline sentence it is inserted into.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("\r\n");
                sb.AppendLine(Sprachtools.Translate(" • Artikel-Nr.: {0}", Artikel.Artikelnummer));
            sb.AppendLine(Sprachtools.Translate(" • Artikel-Bez.: {0}", Artikel.Bezeichnung));
            // Example: an article with batch management but serial management set to Keine gets a
            // Chargen-Nr. line and no Serien-Nr. line, even if Obj.Serial holds a value.
            if (bartikel.SerienNrVerw != Artikelstamm.SerienNrVerw.Keine)
                sb.AppendLine(Sprachtools.Translate(" • Serien-Nr.: {0}", Serial));
            if (bartikel.ChargenNrVerw != Artikelstamm.ChargenNrVerw.Keine)
                sb.AppendLine(Sprachtools.Translate(" • Chargen-Nr.: {0}", Charge));
            // Drawing number and drawing version are always written together.
            if (bartikel.ZeichnungsNrVerw != Artikelstamm.ZeichnungsNrVerw.Keine)
            {
                sb.AppendLine(Sprachtools.Translate(" • Zeichnungs-Nr.: {0}", Zeichnungsnr));
                sb.AppendLine(Sprachtools.Translate(" • Zeichnungs-Vers.: {0}", ZeichnungsVers));
            }
            // Supplier and manufacturer lines appear only when the object references them.
            if (Obj.Lieferant != null)
                sb.AppendLine(Sprachtools.Translate(" • Lieferant: {0}", Obj.Lieferant.Firmenname));
            if (Obj.Hersteller != null)
                sb.AppendLine(Sprachtools.Translate(" • Hersteller: {0}", Obj.Hersteller.Firmenname));
            // Each date line is written only when that date is set.
            if (Obj.HerstellungsDatum != null)
                sb.AppendLine(Sprachtools.Translate(" • Herstellungsdatum: {0}", Obj.HerstellungsDatum.Date.ToShortDateString()));
            if (Obj.VerfallsDatum != null)
                sb.AppendLine(Sprachtools.Translate(" • Verfallsdatum: {0}", Obj.VerfallsDatum.Date.ToShortDateString()));
            if (Obj.EinkaufsDatum != null)
                sb.AppendLine(Sprachtools.Translate(" • EK-Datum: {0}", Obj.EinkaufsDatum.Date.ToShortDateString()));

            // The price uses the unit-price decimal places from the current configuration, read
            // each time a message is built.
            sb.AppendLine(Sprachtools.Translate(" • EK-Preis: {0}", Format.Einzelpreis(Obj.EKP, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS)));
            // Ist-Menge comes from the Menge argument, while Soll-Menge is the quantity stored on
            // the object.
            sb.AppendLine(Sprachtools.Translate(" • Ist-Menge: {0}", Format.NKSMinAnzeige(Menge)));
            sb.AppendLine(Sprachtools.Translate(" • Soll-Menge: {0}", Format.NKSMinAnzeige(Obj.Menge)));
            if (Lagerplatz != null)
            {
                sb.AppendLine(Sprachtools.Translate(" • Lager-Nr.: {0}", Lagerplatz.FullNumber));
                sb.AppendLine(Sprachtools.Translate(" • Lager: {0}", Lagerplatz.FullName));
            }

            // The collected lines fill {0}, so they follow the headline text directly.
            return Sprachtools.Translate("Der Artikel konnte nicht in ausreichender Menge gefunden werden.{0}", sb.ToString());
        }
    }

    /// <summary>
    /// Fehler, wenn ein Lagereinzelobjekt negativ würde.
    /// </summary>
    public class LEOwirdNegativException : DatabaseLibrary.Base.ZephirIllegalOperationException
    {
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="LEOwirdNegativException"/> Klasse.
        /// </summary>
        /// <param name="Leo"></param>
        public LEOwirdNegativException(LagerEinzelobjekt Leo)
            : base("")
        {
            // The message is empty, so a handler can identify the object only through
            // Data["LeoID"]; Leo must not be null.
            this.Data.Add("LeoID", Leo.ID);
        }
    }
}
