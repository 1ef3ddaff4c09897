using WindowsControlLibrary.AnschriftControls;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Auswahl eines Leiharbeiters (PersonalModul.LeiharbeiterPicker), wie sie Empfänger- und
	/// Teilnehmerauswahlen über die Schnittstelle ansprechen.
	/// </summary>
	public interface ILeiharbeiterPicker
	{
		int DatensatzID { get; set; }
		int LeihArbID { get; set; }
		string Email { get; }
		string VollerName { get; }
		Anschrift Anschrift { get; }
	}
}
