/*
 * Holds the fields for sending a fax. The constructor fills the sender's fax number from the
 * current user's Mandant and the full name from the user. Both stay null when there is no current
 * user.
 */
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
namespace FormularModul
{
	/// <summary>
	/// Parameter fuer Faxversand
	/// </summary>
	public class StructFAX
	{
		/// <summary>
		/// Name des Faxdrucker
		/// </summary>
		public string Druckername;

		public string Filename;
		public string TmpFile;
		public string mandFax;
		public string zielNummer;
		public string username;
		public string Betreff;

		public StructFAX()
		{
			Benutzerverwaltung.User user = Benutzerverwaltung.User.Current;

			if( user != null )
			{
				mandFax = user.Mandant.Fax;
				username = user.VollName;
			}
		}
	}
}
