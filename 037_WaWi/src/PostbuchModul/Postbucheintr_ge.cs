/*
 * Loads the mail entries of one Postbuch. The first constructor creates one Postbucheintrag per
 * entry and adds unconfirmed ones to WeitergeleitetListe as well, sharing the same objects. The
 * second constructor fills only WeitergeleitetListe, with the raw ID column instead of entry
 * objects, and leaves Eintragsliste empty. GetDokumenttypID resolves a document type name to its
 * ID, returning -1 when the lookup fails.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;

using WindowsControlLibrary.Benutzerverwaltung;

using DatabaseLibrary;

namespace PostbuchModul
{
	/// <summary>
	/// Stellt alle Postbucheinträge eines Postbuches bereit.
	/// </summary>
	public class Postbucheinträge
	{
		private Postbuch postbuch;
		public readonly IList Eintragsliste = new ArrayList();
		public readonly IList WeitergeleitetListe = new ArrayList();
		
		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="user"></param>
		/// <param name="postbuch"></param>
		public Postbucheinträge(User user, Postbuch postbuch)
		{
			this.postbuch = postbuch;
			
			DB_Connection dbConn = user.Datenbankverbindung;
			string sql = "SELECT e.posteintragID, e.bBestaetigt FROM posteintraege e, postbuecher p WHERE e.postbuchID=p.postbuchID AND p.postbuchID = " + postbuch.ID;

			using(IDataReaderEx dr = dbConn.getResultReaderEx(sql))
				while(dr.Read()) {
					Postbucheintrag e = new Postbucheintrag(user, dr.GetInt32("posteintragID"));
					Eintragsliste.Add(e);
					// bBestaetigt 0 marks an unconfirmed entry; the same instance is referenced
					// from both lists.
					if(dr.GetInt32("bBestaetigt") == 0) WeitergeleitetListe.Add(e);
				}
		}
		
		public Postbucheinträge(Postbuch postbuch)
		{
			this.postbuch = postbuch;
			
			WeitergeleitetListe = new ArrayList();
			// Elements here are the values of the ID column, not Postbucheintrag objects as in the
			// other constructor.
			WeitergeleitetListe = User.Current.Datenbankverbindung.getSingleColumn("SELECT e.posteintragID  FROM posteintraege e, postbuecher p WHERE  e.bBestaetigt = 0 and e.postbuchID=p.postbuchID  AND p.postbuchID = " + postbuch.ID);
		}
		
		/// <summary>
		/// Läd die ID des gesuchten Dokmenttyps.
		/// </summary>
		/// <param name="dokumenttyp"></param>
		/// <returns></returns>
		public static int GetDokumenttypID(string dokumenttyp)
		{
			string sql = "SELECT PostdokumenttypID FROM Postdokumenttyp WHERE aBezeichnung = '" + DbTools.Escape(dokumenttyp ?? string.Empty) + "'";
			int val = -1;
			try {
				// int.Parse throws when the lookup finds nothing or returns a non-numeric value;
				// the catch then shows a message and -1 is returned.
				val = int.Parse(User.Current.Datenbankverbindung.gettext(sql));
			} catch(Exception) {
				MessageBox.Show(Sprachtools.Translate("Der Dokumenttyp {0} konnte nicht gefunden werden.", dokumenttyp), Sprachtools.Translate("Fehler"));
			}
			
			return val;
		}
	}
}
