using System;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Wird geworfen, wenn ein Datensatz nicht in den Bearbeitungsmodus gesetzt werden kann,
	/// weil ihn schon ein anderer Benutzer bearbeitet; "User" ist dieser Benutzer.
	/// </summary>
	[Serializable]
	public class EditmodeFailedException : ApplicationException
	{
		private readonly User user;

		public EditmodeFailedException(User user)
			: base("Der Datensatz wird bereits bearbeitet.")
		{
			this.user = user;
		}

		public EditmodeFailedException(User user, string message)
			: base(message)
		{
			this.user = user;
		}

		/// <summary>
		/// Der Benutzer, der den Datensatz gesperrt hat.
		/// </summary>
		public User User
		{
			get { return user; }
		}
	}
}
