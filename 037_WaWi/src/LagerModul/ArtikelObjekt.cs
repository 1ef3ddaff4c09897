using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Collections.Generic;
using System.Diagnostics;

namespace LagerModul
{
    /// <summary>
    /// Grundobjekt für den Eintrag in die Tabelle Artikelpool. für die anfängliche 
    /// Summenbildung über Artikel, Lagerplatz und MHD
    /// KleineLagerplaninheiten werfen den Artikel entweder raus (falscher LagerTyp)
    /// teilen ihn auf und Inkrementieren LagerObjekt.Menge
    /// </summary>
    public class ArtikelObjekt
    {
        /// <summary>
        /// Referenzierung auf das Lagerobjekt (Lagerplatz-Seriennummer oder Auslagerungsmenge)
        /// In der Lagerplanung wird diese Referenz auf nicht freigelagerte Einlagerungsmengen gesetzt
        /// bie ausgelagerten Artikeln bleibt die Referenz bestehen wenn man z.B. die Skontrollmenge wieder
        /// zurückbuchen muss.
        /// </summary>
        private ILagerObjekt lagerObjekt;

        #region SerialFührung
        /// <summary>
        /// Artikelmenge für den rückwärtsgerichteten Lagerplan
        /// kann auch 0 sein
        /// </summary>
        private decimal menge;
        /// <summary>
        /// Artikelmodulobjekt für den Artikel zu dem es werden soll.
        /// nimmt interne Restriktionen für die Lagerung mit (LagerDatensatz.ArtikelID)
        /// </summary>
        private WaWi.Artikel.Artikelstamm.Artikel artikel;
        /// <summary>
        /// ArtikelID für den Artikelstamm
        /// </summary>
        private int artikelID;
        /// <summary>
        /// Mittelwert Einkaufspreis 
        /// </summary>
        private decimal ekp;

        /// <summary>
        /// Gesetzt wenn nur Teilmengen des Artikels auf den LagerplatzObjekt passen
        /// Wenn gesetzt bleibt der Artikel bei der Bildung erhalten.
        /// Wird in der Hauptlagerplanunginitialisierung aus This generiert und kann ansonsten
        /// während der Lagerplanung nicht verändert werden.
        /// </summary>
        private ILagerplanung lagerplanungsObjekt;
        /// <summary>
        /// Anlieferzone/Auslagerung-Lagerstellenbindung
        /// Alle LagerObjekte die hier identifiziert werden wandern, wenn diese einen Lagerplatz bekommen 
        /// in die zugeordnete Lagerstelle. Wird grundsätzlich vom Säulen-LagerplanInitializer definiert.
        /// </summary>
        private LagerPlatz lagerPlatz;
        /// <summary>
        /// Ursprünglicher Lagerplatz gültig für Kommissionierung und Einlagerung /Neueinlagerung. Bei der dezentralen Kommissionierung ist
        /// das grundsätzlich der Kommissionierplatz. Der potentielle Platz ist auch ein Kommissionierplatz.
        /// </summary>
        private LagerPlatz ursprungsLagerPlatz;
        private int ekFaktorID;
        /// <summary>
        /// Die wirtschaftliche Anzahl von Einkaufseinheiten, die gerade entnommen werden muss um den MittelEinkaufpreis zu bestimmem,
        /// der künftig entnommen wird.
        /// </summary>
        public decimal KummulierterEKPentnahme;
        /// <summary>
        /// Zugeordnete LagerObjekte
        /// die Rückbuchung der Auslagerung funktioniert über eine Suche danach.
        /// </summary>
        public System.Collections.Generic.List<ILagerObjekt> LagerObjekte = new System.Collections.Generic.List<ILagerObjekt>();
        #endregion

        #region CTOR
        public ArtikelObjekt()
        {

        }
        /// <summary>
        /// Copy constructor: the referenced Artikel, LagerPlatz, LagerObjekt and planning objects
        /// are shared with the source rather than duplicated, and the LagerObjekte list is not
        /// copied, so the copy starts with an empty list.
        /// </summary>
        public ArtikelObjekt(ArtikelObjekt AO)
        {
            EKP = AO.EKP;
            Menge = AO.Menge;
            // Setting Artikel also sets ArtikelID; if the source was never loaded and only has an
            // ID, its getter loads the article here first.
            Artikel = AO.Artikel;
            this.EKFaktorID = AO.EKFaktorID;
             this.LagerPlatz = AO.LagerPlatz;
            this.LagerObjekt = AO.LagerObjekt;
            this.LagerplanungsObjekt = AO.LagerplanungsObjekt;

            UrsprungsLagerPlatz = AO.UrsprungsLagerPlatz;
            this.KummulierterEKPentnahme=AO.KummulierterEKPentnahme;
        }
        #endregion

        public ILagerplanung LagerplanungsObjekt
        {
            [DebuggerStepThrough]
            get { return lagerplanungsObjekt; }
            set { lagerplanungsObjekt = value; }
        }
        public LagerPlatz LagerPlatz
        {
            [DebuggerStepThrough]
            get { return lagerPlatz; }
            set { lagerPlatz = value; }
        }
        public LagerPlatz UrsprungsLagerPlatz
        {
            [DebuggerStepThrough]
            get { return ursprungsLagerPlatz; }
            set { ursprungsLagerPlatz = value; }
        }
        /// <summary>
        /// Prüft ob die Seriennummernführung aktiv ist
        /// </summary>
        public bool SerialFührung
        {
            // Serial tracking is considered active exactly when a storage object is assigned;
            // there is no separate flag.
            get { return !( this.lagerObjekt == null); }
        }
        public ILagerObjekt LagerObjekt
        {
            [DebuggerStepThrough]
            get { return lagerObjekt; }
            set { lagerObjekt = value; }
        }
        #region SerialFührung
        public int ArtikelID
        {
            [DebuggerStepThrough]
            get { return artikelID; }
            set { artikelID = value; }
        }
        public WaWi.Artikel.Artikelstamm.Artikel Artikel
        {
            get {
                // Lazy load: the article is fetched only once, when nothing is cached and the ID
                // is valid; with an invalid ID the getter returns null.
                if (artikel == null && DatensatzToolkit.IsValidID( artikelID))
                {
                    artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(artikelID);
                }
                return artikel; 
            }
            set
            {
                // ArtikelID is kept in step with the object; GetNullSafeID is used so that
                // assigning null gives a null-safe ID instead of throwing.
                artikel = value; ArtikelID = DatensatzToolkit.GetNullSafeID(value);
            }
        }
        public decimal Menge
        {
            // May be 0 for the backward storage plan, as stated above; no range check is made
            // here.
            [DebuggerStepThrough]
            get { return menge; }
            set { menge = value; }
        }
        public decimal EKP
        {
            [DebuggerStepThrough]
            get { return ekp; }
            set { ekp = value; }
        }
        /// <summary>
        /// ist der EKfaktorID 
        /// </summary>
        public int EKFaktorID
        {
            [DebuggerStepThrough]
            get { return ekFaktorID; }
            set { ekFaktorID = value; }
        }
        #endregion

    }
}
