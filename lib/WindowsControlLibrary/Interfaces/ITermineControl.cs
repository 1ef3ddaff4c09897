namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Terminliste eines Teilnehmers (WaWi.Geschäftspartner.TermineControl), die Masken
	/// anderer Teile zur Laufzeit laden: sie zeigt die Termine des Teilnehmers TeilnehmerID vom
	/// Typ TeilnehmerTyp.
	/// </summary>
	public interface ITermineControl
	{
		int TeilnehmerID { get; set; }

		TeilnehmerTyp TeilnehmerTyp { get; set; }
	}
}
