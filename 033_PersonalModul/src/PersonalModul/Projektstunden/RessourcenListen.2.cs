/*
 * Loads project resource rows from the projektRessourcen table, filtered by task, by worker or by
 * project. Each method builds a filter on one ID column, reads every matching row into a
 * Ressource, and returns the collection. The collection is empty when no rows match.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Projektstunden
{
    public class RessourcenListen
    {
        public static RessourcenCollection GetAufgabenRessourcenListe(int AufgabenID)
        {
            // The using block disposes the reader even if building a Ressource throws.
            using (IDataReaderEx iDataReader = User.Current.Datenbankverbindung.getResultReaderEx("select * from projektRessourcen where aufgabenID=" + AufgabenID))
            {
                RessourcenCollection ac = new RessourcenCollection();
                while (iDataReader.Read())
                {
                    ac.Add(new Ressource(iDataReader));
                }
                return ac;
            }
        }

        /// <summary>
        /// PersID takes precedence: for PersID 5 and LeihArbID 7 the filter is persID=5. The ID 0
        /// means unset, and both being 0 throws before any query runs.
        /// </summary>
        public static RessourcenCollection GetPersonalRessourcenListe(int PersID, int LeihArbID)
        {
            string sql = "select * from projektRessourcen where ";
            if (PersID != 0)
                sql += "persID=" + PersID;
            else if (LeihArbID != 0)
                sql += "leihArbID=" + LeihArbID;
            else throw new ArgumentException(Sprachtools.Translate("persID oder leihArbID müssen eine gültige ID darstellen"));


            using (IDataReaderEx iDataReader = User.Current.Datenbankverbindung.getResultReaderEx(sql))
            {
                RessourcenCollection ac = new RessourcenCollection();
                while (iDataReader.Read())
                {
                    ac.Add(new Ressource(iDataReader));
                }
                return ac;
            }
        }


		public static RessourcenCollection GetProjektRessourcenListe(int ProjektID)
		{
			using (IDataReaderEx iDataReader = User.Current.Datenbankverbindung.getResultReaderEx("select * from projektRessourcen where projektID=" + ProjektID))
			{
				RessourcenCollection ac = new RessourcenCollection();
				while (iDataReader.Read())
				{
					ac.Add(new Ressource(iDataReader));
				}
				return ac;
			}
		}

    }
}
