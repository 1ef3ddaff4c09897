/*
 * Gives a Stückliste its change history by passing the History base the entity description (name,
 * table, feminine gender) and the two columns of the table linking bill-of-materials entries to
 * history records.
 */
using WindowsControlLibrary.Base.Helper;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WaWi.Stückliste;
using WindowsControlLibrary.Globalization;

namespace StücklistenModul
{
	public class StücklisteHistory : History
	{
		static EntityParams EntityParams
		{
			get {
				return new EntityParams {
					EntityBezeichnung = "Stückliste",
					Tabelle = Tables.Stuecklisten,
					EntityGeschlecht = Geschlecht.Weiblich
				};
			}
		}

		public StücklisteHistory(Stückliste stklst)
			: base(stklst, EntityParams, Tables.Stuecklistenhistoryzuordnung.StuecklisteID, Tables.Stuecklistenhistoryzuordnung.HistoryID) {}
	}
}
