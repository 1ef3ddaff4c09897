/*
 * Holds the qualification records of one owner, either a Personal or a Leiharbeiter. Each
 * constructor reads the QualifikationID values stored for that owner and loads each one as a
 * Qualifikation into QualiListe. Save works through that list, while Delete removes the owner's
 * rows directly in the database.
 */
using DatabaseLibrary;
using System.Collections;
using Fenvito.Dal.Schema;

using PersonalModul.Leiharbeiter;

namespace PersonalModul
{
	/// <summary>
	/// Liste der Qualifikationen eines Personals bzw. Leiharbeiters
	/// </summary>
	public class Quali
	{
		#region ctor
		#region Personal
		public Quali(Personal Personal) 
		{
			personal = Personal;
			// Each ID string is parsed with int.Parse, and each Qualifikation runs its own load
			// query, so n rows cost n + 1 queries.
			foreach(string strQualiID in personal.dbConn.getSingleColumn("select QualifikationID from Qualifikation where PersID=" + personal.PersID))
			{
				Qualifikation tempQuali = new Qualifikation(personal, int.Parse(strQualiID));
				QualiListe.Add(tempQuali);
			}
			
		}
		#endregion Personal
		#region Leiharbeiter
		public Quali(PersonalModul.Leiharbeiter.Leiharbeiter Leiharbeiter) 
		{
			leiharbeiter = Leiharbeiter;
			foreach(string strQualiID in leiharbeiter.dbConn.getSingleColumn("select QualifikationID from Qualifikation where LeihArbID=" + leiharbeiter.LeihArbID))
			{
				Qualifikation tempQuali = new Qualifikation(leiharbeiter, int.Parse(strQualiID));
				QualiListe.Add(tempQuali);
			}
		}
		#endregion Leiharbeiter
		#endregion

		#region Methods
		public void Delete()
		{
			// Whenever personal is set, rows are deleted by PersID, otherwise by LeihArbID;
			// QualiListe keeps its objects.
			if(personal != null)
			{
				personal.dbConn.nonquery("delete from qualifikation where PersID=" + personal.PersID);
			}
			else
			{
				leiharbeiter.dbConn.nonquery("delete from qualifikation where LeihArbID=" + leiharbeiter.LeihArbID);
				
			}
		}

		public void Save()
		{
			// foreach casts each untyped ArrayList entry to Qualifikation.
			foreach(Qualifikation tempQuali in QualiListe)
			{
				tempQuali.Save();
			}
		}
		#endregion Methods

		#region Fields
		/// <summary>
		/// Only one of the two owner fields is set, depending on the constructor used.
		/// </summary>
		public readonly Personal personal;

		public readonly PersonalModul.Leiharbeiter.Leiharbeiter leiharbeiter;


		#region Collectionfield
		public readonly IList QualiListe = new ArrayList();
	
		#endregion Collectionfield
		#endregion Fields
	}
}
