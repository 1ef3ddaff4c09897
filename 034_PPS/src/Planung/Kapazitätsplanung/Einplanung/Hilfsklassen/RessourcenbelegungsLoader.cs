/*
 * Static pass-throughs hand each booking query to Ressourcenbelegung's static loaders and return
 * their ArrayList as is, while one method rewrites the order type of an order's bookings through
 * the current user's database connection.
 */
using PPS.Ressourcen.Werkzeug;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Fertigungsaufträge;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen
{
	/// <summary>
	/// Zusammenfassung für RessourcenbelegungsLoader.
	/// </summary>
	public class RessourcenbelegungsLoader
	{
		public static ArrayList LoadRessourcenbelegung()		
		{
			return Ressourcenbelegung.LoadRessourcenbelegung();
		}

		/// <summary>
		/// Arguments are forwarded in the same order, and no checks happen here.
		/// </summary>
		public static ArrayList LoadRessourcenbelegung (DateTime von, bool Arbeitskraft, bool Maschine, 
			bool Werkzeug, int WerkbereichID)
		{
			return Ressourcenbelegung.LoadRessourcenbelegung (von, Arbeitskraft, Maschine, Werkzeug, WerkbereichID);
		}

		/// <summary>
		/// Forwards to the plural-named LoadRessourcenbelegungen, the per-order loader, rather than
		/// another overload of the same name.
		/// </summary>
		public static ArrayList LoadRessourcenbelegung (int auftragID)
		{
			return Ressourcenbelegung.LoadRessourcenbelegungen(auftragID);
		}

        /// <summary>
        /// Marks every booking of the order as production (Auftrag) in a single statement. A
        /// database error is replaced by a translated message, and the original exception is
        /// dropped.
        /// </summary>
        public static void SetRessourcenbelegungenFromAngebot2Auftrag(Fertigungsauftrag fa)
        {            
            // The enum is cast to int because the column holds its numeric value. Building the
            // string sits outside the try, so a null fa throws NullReferenceException
            // untranslated.
            string sqlstr = "UPDATE ressourcenbelegung SET eFertigungsauftragtyp = " + (int)FertigungsauftragTyp.Auftrag +
                " WHERE feauid = " + fa.ID.ToString();
            try
            {
                User.Current.Datenbankverbindung.nonquery(sqlstr);
            }
            catch (Exception)
            {
                throw new Exception(Sprachtools.Translate("Status der Ressourcenbelegungen lassen sich nicht auf Produktion setzen!"));
            }
        }
	}
}
