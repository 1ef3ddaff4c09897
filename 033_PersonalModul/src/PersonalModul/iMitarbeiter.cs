/*
 * Employee contract combining a lockable record and a person, plus read-only employee type and
 * address.
 */
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using DatabaseLibrary.Base;
using Fenvito.Personen;


namespace PersonalModul
{
	public interface IMitarbeiter : ILockableDatensatz, IPerson
	{
		MitarbeiterTyp MitarbeiterTyp { get; }
		Anschrift Anschrift { get; }
	}
}
