using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal;
using Zephir.Base;
using WindowsControlLibrary.Änderungsverfolgung;

namespace WährungsModul
{
	/// <summary>
	/// Summary description for WährungHistory.
	/// </summary>
	public class WährungHistory : History
	{
		/// <summary>
		/// Builds a new parameter set on every access, describing the entity as the female-gendered
		/// "Währung" stored in the Waehrung table.
		/// </summary>
		private static WindowsControlLibrary.Base.Helper.EntityParams EntityParams 
		{
			get 
			{
				EntityParams p = new EntityParams();
				p.EntityBezeichnung = "Währung";
				p.Tabelle = Schema.Tables.Waehrung;
				p.EntityGeschlecht= Geschlecht.Female;
				return p;
			}
		}

		/// <summary>
		/// Links history entries to the currency through the Waehrunghistoryzuordnung table, using
		/// its WaehrungID and HistoryID columns.
		/// </summary>
		public WährungHistory(Währung währung) : 
			base(währung,
			     EntityParams,
				 Schema.Tables.Waehrunghistoryzuordnung.WaehrungID,
				 Schema.Tables.Waehrunghistoryzuordnung.HistoryID)
		{}
	}
}
