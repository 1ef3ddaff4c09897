using System;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Verwaltung von Ressourcen-Collections
	/// </summary>
	public class RessourcenListen
	{
		/// <summary>
		/// gibt eine RessourcenCollection mit allen Ressourcen eines bestimmten Projekts zurück
		/// </summary>
		public static RessourcenCollection GetProjektRessourcenListe(int projektID)
		{
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("select * from projektRessourcen where projektID=" + projektID)
				)
			{
				RessourcenCollection ressourcen = new RessourcenCollection();

				while (reader.Read())
				{
					ressourcen.Add(new Ressource(reader));
				}

				return ressourcen;
			}
		}

		/// <summary>
		/// gibt eine RessourcenCollection mit allen Ressourcen einer bestimmten Aufgabe zurück
		/// </summary>
		public static RessourcenCollection GetAufgabenRessourcenListe(int aufgabenID)
		{
			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("select * from projektRessourcen where aufgabenID=" + aufgabenID)
				)
			{
				RessourcenCollection ressourcen = new RessourcenCollection();

				while (reader.Read())
				{
					ressourcen.Add(new Ressource(reader));
				}

				return ressourcen;
			}
		}


		/// <summary>
		/// gibt eine RessourcenCollection mit allen Ressourcen einer bestimmten Person/Leiharbeiter zurück
		/// entweder persID oder leihArbID darf 0 sein
		/// </summary>
		public static RessourcenCollection GetPersonalRessourcenListe(int persID, int leihArbID)
		{
			string q = "select * from projektRessourcen where ";

			// persID takes precedence: when both are set, leihArbID is ignored.
			if (persID != 0)
			{
				q += "persID=" + persID;
			}
			else if (leihArbID != 0)
			{
				q += "leihArbID=" + leihArbID;
			}
			else
			{
				// Throws when both IDs are 0, because the query would have no condition.
				throw new ArgumentException(Sprachtools.Translate("persID oder leihArbID müssen eine gültige ID darstellen"));
			}

			using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(q))
			{
				RessourcenCollection ressourcen = new RessourcenCollection();

				while (reader.Read())
				{
					ressourcen.Add(new Ressource(reader));
				}

				return ressourcen;
			}
		}
	}
}
