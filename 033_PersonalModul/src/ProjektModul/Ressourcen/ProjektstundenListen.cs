/*
 * Builds collections of Projektstunde records for a project, a task, or one employee or temporary
 * worker. Each lookup first gets the matching resources from RessourcenListen and then reads
 * projektstunden joined with projektressourcen, filtered by the one given ID. Each row is then
 * wrapped together with the resource whose ID matches it. Exactly one of the two IDs must be
 * non-zero.
 */
using System;

using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Ressourcen
{
    /// <summary>
    /// Zugriff auf die ProjektstundenListen für Projekte, Projektaufgaben oder 
    /// Mitarbeiter bzw. Leiharbeiter
    /// </summary>
	public class ProjektStundenListen
	{
		/// <summary>
		/// Passes 0 as the project ID so that only the task filter is applied.
		/// </summary>
		public static ProjektstundenCollection GetAufgabenStundenListe(int aufgabenID)
		{
			return GetStundenListe(0, aufgabenID);
		}

		public static ProjektstundenCollection GetProjektStundenListe(int projektID)
		{
			return GetStundenListe(projektID, 0);
		}

        /// <summary>
        /// Stundenliste für Projekt oder Projektausführung
        /// </summary>
        /// <param name="projektID">ProjektID oder 0 wenn nicht benögtigt</param>
        /// <param name="aufgabenID">ProjektAusführungsID oder 0 wenn nicht benögtigt</param>
		private static ProjektstundenCollection GetStundenListe(int projektID, int aufgabenID)
		{
			// For example, (5, 0) and (0, 7) are accepted, while (0, 0) and (5, 7) throw.
			if( (projektID == 0 && aufgabenID == 0) || (projektID != 0 && aufgabenID != 0) )
				throw new ArgumentException(Sprachtools.Translate("projektID oder aufgabenID müssen gesetzt sein (exklusiv)"));

			ProjektstundenCollection list = new ProjektstundenCollection();
			RessourcenCollection collRessourcen = null;

			if(aufgabenID != 0)
				collRessourcen = RessourcenListen.GetAufgabenRessourcenListe(aufgabenID);
			else if(projektID != 0)
				collRessourcen = RessourcenListen.GetProjektRessourcenListe(projektID);
			
			// The join keeps only hour rows that have a resource, and the filters added below
			// narrow the result to the one project or task.
			string sql = "select * from projektstunden ps, projektressourcen pr " + 
				"where pr.ProjektRessourcenID=ps.ProjektRessourcenID ";

			if(projektID != 0)
				sql += " and pr.projektID=" + projektID;
			if(aufgabenID != 0)
				sql += " and pr.aufgabenID=" + aufgabenID;

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while( reader.Read() )
				{
					// The row's resource ID is found by a linear search in collRessourcen, and a
					// row with no matching resource is skipped.
					int id = reader.GetInt32("ProjektRessourcenID");
					//Objekt aus Collection suchen
					foreach(Ressource ress in collRessourcen)
					{
						if(ress.ID == id)
						{
							// The Projektstunde reads the reader's current row, so it must be
							// built before the next Read call.
							Projektstunde ps = new Projektstunde(ress, reader);
							list.Add(ps);
							break;
						}
					}
				}
				// Returning inside the using block still disposes the reader.
				return list;
			}
		}

        /// <summary>
        /// Stundenliste für Mitarbeiter oder Leiharbeiter
        /// </summary>
        /// <param name="persID">PersID oder 0 wenn nicht benögtigt</param>
        /// <param name="leihArbID">LeihArbID oder 0 wenn nicht benögtigt</param>
        public static ProjektstundenCollection GetPersonalStundenListe(int persID, int leihArbID)
		{
			// The same rule applies as for projects: either persID or leihArbID is set, but not
			// both.
			if( (persID == 0 && leihArbID == 0) || (persID != 0 && leihArbID != 0) )
                throw new ArgumentException(Sprachtools.Translate("persID oder leihArbID müssen gesetzt sein (exklusiv)"));

			ProjektstundenCollection list = new ProjektstundenCollection();
			RessourcenCollection collRessourcen = null;

			// RessourcenListen applies its own rule to the zero ID, and the resource list is
			// fetched before the query so rows can be matched to it.
			collRessourcen = RessourcenListen.GetPersonalRessourcenListe(persID, leihArbID);
			
			string sql = "select * from projektstunden ps, projektressourcen pr " + 
				"where pr.ProjektRessourcenID=ps.ProjektRessourcenID ";

			if(persID != 0)
				sql += " and pr.persID=" + persID;
			if(leihArbID != 0)
				sql += " and pr.leihArbID=" + leihArbID;

			using(IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
			{
				while( reader.Read() )
				{
					// Matching works as in GetStundenListe, so an hour row whose resource is
					// missing from the person's list is dropped.
					int id = reader.GetInt32("ProjektRessourcenID");
					//Objekt aus Collection suchen
					foreach(Ressource ress in collRessourcen)
					{
						if(ress.ID == id)
						{
							Projektstunde ps = new Projektstunde(ress, reader);
							list.Add(ps);
							break;
						}
					}
				}
				return list;
			}
		}

	}
}
