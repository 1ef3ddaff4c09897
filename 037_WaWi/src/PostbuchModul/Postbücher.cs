using System;
using System.Collections;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
	/// <summary>
	/// Stellt eine Liste mit allen vorhandenen Postbüchern bereit.
	/// </summary>
	public class Postbücher
	{
		public readonly IList PostbücherListe = new ArrayList();
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		public Postbücher()
		{
			User user = User.Current;
			DB_Connection dB_Conn = user.Datenbankverbindung;
			string sql = "SELECT postbuchID FROM postbuecher";
			using(IDataReaderEx dr = dB_Conn.getResultReaderEx(sql))
				while(dr.Read())
					PostbücherListe.Add(new Postbuch(user, dr.GetInt32("postbuchID")));
		}
		
		/// <summary>
		/// Postbuch Nr. 1 in der Datenbank erstellen, falls nicht bereits geschehen. Standard-Postbuch laden.
		/// </summary>
		/// <returns>Standardpostbuch</returns>
		public static Postbuch GetStandardPostbuch()
		{
			// Any failure to load book 1 is taken to mean it is missing, and it is inserted with
			// area 0. A failing insert is reported as "no standard book".
			try {
				new Postbuch(User.Current, 1);
			} catch(Exception) {
				try {
					User.Current.Datenbankverbindung.InsertValues("postbuecher", new Parameter("postbuchID", 1), new Parameter("aBezeichnung", "Allgemeines Postbuch"), new Parameter("Nummer", 0), new Parameter("BereichID", 0));
				} catch(Exception) {
					throw new ApplicationException(Sprachtools.Translate("Es existiert kein Standardpostbuch."));
				}
			}
			return new Postbuch(User.Current, 1);
		}
	}
}
