using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using System.Drawing;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	/// <summary>
	/// Zusammenfassung für FarbFactory.
	/// </summary>
	public class FarbFactory
	{
        private static readonly Random zufall = new System.Random();

        /// <summary>
        /// Erstellt eine zufällige Farbe
        /// </summary>
        /// <returns></returns>
        public static Color CreateFarbe()
        {
            // Random.Next's upper bound is exclusive, so each channel ranges 0..254 and pure 255
            // never occurs. Alpha is 255 because the three-argument overload is used.
            Random random = zufall;
            return Color.FromArgb(random.Next(0, 255), random.Next(0, 255), random.Next(0, 255));
        }
        /// <summary>
        /// Erstellt eine zufällige helle Farbe
        /// </summary>
        /// <returns></returns>
        public static Color CreateHelleFarbe()
        {
            Random random = zufall;
            // With every channel at least 96, even the darkest result, (96,96,96), stays readable
            // under dark bar text. The upper bound 255 is again exclusive.
            return Color.FromArgb(random.Next(96, 255), random.Next(96, 255), random.Next(96, 255));
        }
        /// <summary>
        /// Setzt die Farbe des Fertigungsauftrags die aus der Ressourcenbelegung ermittelt wird
        /// </summary>
        /// <param name="ressbelgID">Ressourcenbelegungs ID</param>
        /// <param name="color">Farbe</param>
        public static void SetAuftragColor(int ressbelgID, Color color)
        {
            try
            {
                // The colour belongs to the whole production order, so the booking ID is only used
                // to find its feauid. If no row is found, the conversion of the result fails and
                // the exception propagates.
                string sqlstr = "SELECT feauid FROM ressourcenbelegung WHERE ressourcenbelegungsid = " + ressbelgID.ToString();
                int faID = Convert.ToInt32(User.Current.Datenbankverbindung.gettext(sqlstr));

                // ToArgb packs alpha into the high byte, so stored values of opaque colours are
                // negative integers. This updates every booking of the order, not just the one
                // passed in.
                sqlstr = "UPDATE ressourcenbelegung SET color = " + color.ToArgb().ToString() +
                    " WHERE feauid = " + faID.ToString();
                User.Current.Datenbankverbindung.nonquery(sqlstr);
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }            
        }
        /// <summary>
        /// Holt die Farbe des Fertigungsauftrags die aus der Ressourcenbelegung ermittelt wird
        /// </summary>
        /// <param name="ressbelgID">Ressourcenbelegungs ID</param>
        /// <returns></returns>
		public static Color GetAuftragColor(int ressbelgID)
		{
			try
			{	
                string sqlstr = "SELECT color FROM ressourcenbelegung WHERE RESSOURCENBELEGUNGSID = " + ressbelgID.ToString();
                
				// The stored int is read back with Color.FromArgb(int), which restores alpha as
				// well, the inverse of ToArgb above.
				return Color.FromArgb(Convert.ToInt32( User.Current.Datenbankverbindung.gettext (sqlstr) ));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
        /// <summary>
        /// Setzt die Farbe des Fertigungsauftrags für den Leitstand
        /// </summary>
        /// <param name="faID">Fertigungsauftrags ID</param>
        /// <param name="color">Farbe</param>
        public static void SetAuftragColorLeitstand(int faID, Color color)
        {
            try
            {                
                // If the order has no row in flsfarbtabelle yet, this update changes nothing and
                // raises no error.
                string sqlstr = "UPDATE flsfarbtabelle SET farbwert = " + color.ToArgb().ToString() +
                    " WHERE fertigungsauftragid = " + faID.ToString();
                User.Current.Datenbankverbindung.nonquery(sqlstr);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }        
	}
}
