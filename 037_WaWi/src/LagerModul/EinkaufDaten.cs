/*
 * Holds a purchase price, an EKFaktorID and a purchase date. The two-argument constructor stamps
 * the date from the current user's database connection, while the default constructor leaves it
 * null.
 */
using DatabaseLibrary;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace LagerModul
{
    public class EinkaufDaten
    {
        /// <summary>
        /// Der nicht umgerechnete Einkaufspreis
        /// </summary>
        public decimal EKP;
        public int EKFaktorID;
        public FenvitoDate EinkaufDatum;

        public EinkaufDaten()
        {
            this.EKP = 0;
            this.EKFaktorID = 0;
            this.EinkaufDatum = null;
        }

        public EinkaufDaten(decimal EKP, int EKFaktorID)
        {
            this.EKP = EKP;
            this.EKFaktorID = EKFaktorID;
            this.SetzteAkuellesDatum();
        }

        /// <summary>
        /// Replaces EinkaufDatum with the current date from the logged-in user's database
        /// connection, so the date follows the database clock, not the local machine.
        /// </summary>
        public void SetzteAkuellesDatum()
        {
            EinkaufDatum = (FenvitoDate)Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();
        }
    }
}
