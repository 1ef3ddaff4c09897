/*
 * Ties a task's change history to that task through the Aufgabenhistoryzuordnung link table by
 * passing the task, its entity and both link columns to History.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Änderungsverfolgung;

namespace ProjektModul.Aufgaben;

public class AufgabenHistory : History
{
	public AufgabenHistory()
		: this(null)
	{
	}

	public AufgabenHistory(Aufgabe Aufgabe)
		: base(Aufgabe, Aufgabe.Entity, Fenvito.Dal.Schema.Tables.Aufgabenhistoryzuordnung.AufgabenID, Fenvito.Dal.Schema.Tables.Aufgabenhistoryzuordnung.HistoryID)
	{
	}
}
