using WindowsControlLibrary.Benutzerverwaltung;

namespace PIMModul
{
	/// <summary>
	/// Ein zugesandter Termin in den Nachrichten: der Termin samt seiner Zusendung.
	/// </summary>
	public class ZusendungsTermin : Termin
	{
		private SendenAn sendenAn;

		public ZusendungsTermin(SendenAn SendenAn)
			: base(User.Current, SendenAn.TerminID)
		{
			sendenAn = SendenAn;
		}

		public SendenAn SendenAn
		{
			get { return sendenAn; }
		}
	}
}
