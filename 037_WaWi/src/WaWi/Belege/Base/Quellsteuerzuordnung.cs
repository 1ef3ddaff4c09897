using FiBuModul.Steuerschlüssel;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Holds one withholding-tax assignment. Exactly one of QStGewinn, QStMwSt or QStGwSt receives
    /// the passed key, chosen by the type; the other two stay null.
    /// </summary>
    public class Quellsteuerzuordnung
    {
        /// <param name="QuellensteuerBetrag">Betrag der Quellensteuer</param>
        /// <param name="Quellensteuerkonto">Konto mit dem Kontotyp Verbindlich</param>
        /// <param name="Verkauf">True wenn QuSt-Verkauf</param>
        /// <param name="Art">Gewinnsteuer, Mehrwertsteuer, Guthabensteuer</param>
        /// <param name="QStSchlüssel">QuSteuer-Schlüssel vom Quellsteuerkonto</param>
        /// <param name="OrtName">Name des Quellsteuerlandes als Betreff</param>
        /// <param name="OrtID">ID des Quellsteuerlandes zur Zuweisung im Kostenstellenarchiv</param>
        /// <param name="Basisbetrag">Basisbetrag für den Steuerbetrag</param>
        public Quellsteuerzuordnung(decimal QuellensteuerBetrag, IKontoInterface Quellensteuerkonto, bool Verkauf, SchlüsselArt Art, Steuerschlüssel QStSchlüssel, string OrtName, int OrtID, decimal Basisbetrag)
        {

            QStArt = Art;
            IstVerkauf = Verkauf;
            BasisBetrag = Basisbetrag;
            Betrag = QuellensteuerBetrag;
            Konto = Quellensteuerkonto;
            // Konto is dereferenced here, so a null account throws a NullReferenceException before
            // any key is assigned.
            KontoID = Konto.ID;
            this.OrtName = OrtName;
            this.OrtID = OrtID;

            // Types are compared by ID, not by reference. A type matching none of the three IDs
            // leaves all three key fields null.
            if (QStArt.ID == SchlüsselArt.QuellensteuerGewinn.ID)
            {
                QStGewinn = QStSchlüssel;
            }
            else if (QStArt.ID == SchlüsselArt.QuellensteuerMwSt.ID)
            {
                QStMwSt = QStSchlüssel;
            }
            else if(QStArt.ID == SchlüsselArt.QuellensteuerGwSt.ID)
            {
                QStGwSt = QStSchlüssel;
            }
        }

        public IKontoInterface Konto;
        public Steuerschlüssel QStGewinn;
        public Steuerschlüssel QStMwSt;
        public Steuerschlüssel QStGwSt;
        public SchlüsselArt QStArt;
        public bool IstVerkauf;
        public decimal BasisBetrag;
        public decimal Betrag;
        public int KontoID;
        public int OrtID;
        /// <summary>
        /// Defaults to an empty string, but the constructor always overwrites it, including with
        /// null.
        /// </summary>
        public string OrtName = "";

        
    }
}
