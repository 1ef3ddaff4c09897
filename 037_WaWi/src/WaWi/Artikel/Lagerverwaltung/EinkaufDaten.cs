using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Lagerverwaltung
{
    /// <summary>
    /// Die Einkaufs Information
    /// </summary>
    public class EinkaufDaten
    {


        #region Felder
        /// <summary>
        /// Einkaufs Zeitpunkt. Ist Null falls das Datum nicht gesetzt werden kann.
        /// </summary>
        public ZephirDate EinkaufDatum;

        /// <summary>
        /// Einkaufs Preis
        /// </summary>
        public decimal EKP;

        /// <summary>
        /// Einkaufs Faktor
        /// </summary>
        public int EKFaktorID;
        #endregion

        /// <summary>
        /// Standartkonstruktor
        /// </summary>
        public EinkaufDaten()
        {
            this.EKP = 0;
            EKFaktorID = 0;
            this.EinkaufDatum = null;
        }

        /// <summary>
        /// Initialisierungskonstruktor, der Preis und Faktor setzt und das Datum auf das aktuelle Datum setzt.
        /// </summary>
        /// <param name="EKP"></param>
        /// <param name="EKFaktorID"></param>
        public EinkaufDaten(decimal EKP, int EKFaktorID)
        {
            this.EKP = EKP;
            this.EKFaktorID = EKFaktorID;

            // Only this constructor sets a date; the parameterless one leaves EinkaufDatum null.
            SetzteAkuellesDatum();
        }

        /// <summary>
        /// Setzt das Datum auf das Aktuelle Datum
        /// </summary>
        public void SetzteAkuellesDatum()
        {
            // The date comes from the database connection, not the local clock, so purchase dates
            // follow the server's time.
            this.EinkaufDatum = (ZephirDate)User.Current.Datenbankverbindung.GetDate();
        }
    }
}
