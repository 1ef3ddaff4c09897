namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Projektauswahl (ProjektModul.ProjektePicker), die andere Teile zur Laufzeit laden:
	/// ProjektID ist das gewählte Projekt, Protected sperrt die Auswahl.
	/// </summary>
	public interface IProjektPicker
	{
		int ProjektID { get; set; }

		bool Protected { get; set; }
	}
}
