namespace PersonalModul
{
	/// <summary>
	/// Legt zu einem Mitarbeiter (art 1) oder Leiharbeiter (art 2) die Arbeitskraft der PPS an.
	/// Die PPS-Arbeitskraft erfüllt sie; das PersonalModul lädt sie über ObjectSupport.
	/// </summary>
	public interface IPPSPersonalLoader
	{
		bool CreatePPSArbeitskraft(int persID, int art);
	}
}
