/*
 * Builds collections of Projektstunde records for one project, one task or one person, either
 * staff or temporary worker. Each query first loads the matching resources, then reads joined hour
 * and resource rows and attaches every row to the loaded resource with the same
 * ProjektRessourcenID; rows without a matching resource are skipped.
 */
using System;
using System.Data;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Projektstunden
{
	public class ProjektStundenListen
	{

		public static ProjektstundenCollection GetAufgabenStundenListe(int AufgabenID)
		{
			return GetStundenListe(0, AufgabenID);
		}

		public static ProjektstundenCollection GetPersonalStundenListe(int PersID, int LeihArbID)
		{
			// Exactly one of the two IDs must be non-zero; both zero or both set throw
			// ArgumentException.
			if((PersID == 0 && LeihArbID == 0) || (PersID != 0 && LeihArbID != 0))
				throw new ArgumentException(Sprachtools.Translate("persID oder leihArbID müssen gesetzt sein (exklusiv)"));
			
			ProjektstundenCollection liste = new ProjektstundenCollection();
			RessourcenCollection ressourcen = RessourcenListen.GetPersonalRessourcenListe(PersID, LeihArbID);

			string statement = "SELECT * FROM projektstunden ps, projektressourcen pr WHERE pr.ProjektRessourcenID=ps.ProjektRessourcenID";
			if(PersID != 0)
				statement += " AND pr.PersID=" + PersID;
			if(LeihArbID != 0)
				statement += " AND pr.LeihArbID=" + LeihArbID;

			using(DatabaseLibrary.DataReaderEx source = User.Current.Datenbankverbindung.getResultReaderEx(statement))
			{
				while(source.Read())
				{
					int ressID = source.GetInt32("ProjektRessourcenID");
					// Linear search per row: the first resource with a matching ID builds the hour
					// entry from the current reader row, then the loop breaks so each row is added
					// at most once.
					foreach(Ressource ress in ressourcen)
					{
						if(ress.ID != ressID)
							continue;
						Projektstunde proj = new Projektstunde(ress ,source);
						liste.Add(proj);
						break;
					}
				}
				return liste;
			}
		}

		public static ProjektstundenCollection GetProjektStundenListe(int ProjektID)
			
		{
			return GetStundenListe(ProjektID, 0);
		}

		private static ProjektstundenCollection GetStundenListe(int ProjektID, int AufgabenID)
		{
			// Same exclusive rule: for example (5, 0) selects project 5, while (0, 0) or (5, 7)
			// throw.
			if((ProjektID == 0 && AufgabenID == 0) || (ProjektID != 0 && AufgabenID != 0))
				throw new ArgumentException(Sprachtools.Translate("projektID oder aufgabenID müssen gesetzt sein (exklusiv)"));

			ProjektstundenCollection liste = new ProjektstundenCollection();
			RessourcenCollection ressourcen = null;
			
			// The resource list is loaded with the same non-zero ID that filters the SQL below, so
			// the read loop searches only resources of that project or task.
			if(AufgabenID != 0)
				ressourcen = RessourcenListen.GetAufgabenRessourcenListe(AufgabenID);
			else if(ProjektID != 0)
				ressourcen = RessourcenListen.GetProjektRessourcenListe(ProjektID);
			
			string statement = "SELECT * FROM projektstunden ps, projektressourcen pr WHERE pr.ProjektRessourcenID=ps.ProjektRessourcenID ";
			
			if(ProjektID != 0)
				statement += " AND pr.ProjektID=" + ProjektID;
			if(AufgabenID != 0)
				statement += " AND pr.AufgabenID=" + AufgabenID;
			
			
			using(DatabaseLibrary.DataReaderEx source = User.Current.Datenbankverbindung.getResultReaderEx(statement))
			{
				while(source.Read())
				{
					int ressID = source.GetInt32("ProjektRessourcenID");
					foreach(Ressource ress in ressourcen)
					{
						if(ress.ID != ressID)
							continue;
						Projektstunde proj = new Projektstunde(ress ,source);
						liste.Add(proj);
						break;
					}
				}
				return liste;
			}
		}
	}
}
