using WindowsControlLibrary.Misc;

namespace QMModul.OBRAVO
{
	/// <summary>
	/// Ein Prüfling, der vor dem Speichern gesperrt wird (z.B. ein Prüfmittel): der Prüfauftrag
	/// holt die Sperre, speichert den geänderten Prüfling und gibt sie wieder frei.
	/// </summary>
	public interface ILockablePrüfling : IPrüfling
	{
		bool QueryEditmode();

		void LeaveEditMode();
	}
}
