using System.Collections.Generic;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
	/// <summary>
	/// Stellt Liste mit @LEFzuordnung dar.
	/// </summary>
	public class ListLEFzuordnung : List<LEFzuordnung>
	{
		/// <summary>
		/// ist wahr, wenn die Liste schon einmal geladen wurde.
		/// Rückwärtskompatiblität, dass die Liste nicht ungewollt wieder geleert wird.
		/// </summary>
		public bool Gelesen;
	}

	/// <summary>
	/// implementiert eine Schnellspeicherung der Collection
	/// </summary>
	public class SchnellspeicherListeLEFzuordnung
	{
		internal List<LEFzuordnung> liste = new List<LEFzuordnung>();

		internal SchnellspeicherListeLEFzuordnung()
		{
		}

		/// <summary>
		/// Speichert alle Einträge ordentlich. Aber zackig.
		/// </summary>
		public void Schnellspeichern()
		{
			// The flag is cleared only after every save has finished. Any exception rolls back all
			// entries and is then rethrown.
			bool e = true;
			try
			{
				Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
				foreach (LEFzuordnung z in liste)
				{
					// Saves without per-entry checks, so the entries must already be valid. An
					// empty list commits an empty transaction.
					z.SaveWithoutChecking();
				}
				e = false;
			}
			finally
			{
				if (e)
					Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
				else
					Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
			}
		}
	}

}
