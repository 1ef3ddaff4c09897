/*
 * Connects currency records to the shared history mechanism by passing the entity label, table,
 * grammatical gender and the link table columns that join currencies to history entries.
 */
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal;
using WindowsControlLibrary.Änderungsverfolgung;

namespace WährungsModul
{
	/// <summary>
	/// Summary description for WährungHistory.
	/// </summary>
	public class WährungHistory : History
	{
		private static WindowsControlLibrary.Base.Helper.EntityParams EntityParams 
		{
			get 
			{
				// A new parameter object is built on every access.
				EntityParams p = new EntityParams();
				p.EntityBezeichnung = "Währung";
				p.Tabelle = Fenvito.Dal.Schema.Tables.Waehrung;
				p.EntityGeschlecht= Geschlecht.Female;
				return p;
			}
		}

		public WährungHistory(Währung währung) : 
			base(währung,
			     EntityParams,
				 Fenvito.Dal.Schema.Tables.Waehrunghistoryzuordnung.WaehrungID,
				 Fenvito.Dal.Schema.Tables.Waehrunghistoryzuordnung.HistoryID)
		{}
	}
}
