/*
 * Loads Ressource objects from projektressourcen, filtered by project, task or employee ID,
 * building one object per returned row.
 */
using FiBuModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

namespace PersonalModul.Projektstunden
{
	public class RessourcenListen
	{
		public static RessourcenCollection GetProjektRessourcenListe(int ProjektID)
		{
			return GetRessourcenListe(ProjektID, 0);
		}

		public static RessourcenCollection GetAufgabenRessourcenListe(int AufgabenID)
		{
			return GetRessourcenListe(0, AufgabenID);
		}

		public static RessourcenCollection GetPersonalRessourcenListe(int PersID, int LeihArbID)
		{
			RessourcenCollection returnValue = new RessourcenCollection();

			string statement = "SELECT * FROM projektressourcen WHERE ";
			// The staff ID takes precedence over the temporary-worker ID; when both are zero no
			// query runs and an empty collection is returned.
			if(PersID != 0)
				statement += " PersID=" + PersID;
			else if(LeihArbID != 0)
				statement += " LeihArbID=" + LeihArbID;
			else
                return returnValue;

			// The reader is disposed when the using block ends, also on the return of the filled
			// collection from inside it.
			using(DataReaderEx source = User.Current.Datenbankverbindung.getResultReaderEx(statement))
			{
				while(source.Read())
				{
					Ressource res = new Ressource(source);
					returnValue.Add(res);
				}
				return returnValue;
			}
		}

		public static RessourcenCollection GetRessourcenListe(int ProjektID, int AufgabenID)
		{
			RessourcenCollection returnValue = new RessourcenCollection();

			string statement = "SELECT * FROM projektressourcen WHERE ";
			// The project ID wins over the task ID, so (5, 7) filters by project 5 only; (0, 0)
			// returns an empty collection without a query.
			if(ProjektID != 0)
				statement += " ProjektID=" + ProjektID;
			else if(AufgabenID != 0)
				statement += " AufgabenID=" + AufgabenID;
			else
                return returnValue;
		
			using(DataReaderEx source = User.Current.Datenbankverbindung.getResultReaderEx(statement))
			{
				while(source.Read())
				{
					Ressource res = new Ressource(source);

					returnValue.Add(res);
				}
				return returnValue;
			}
		}
	}
}
