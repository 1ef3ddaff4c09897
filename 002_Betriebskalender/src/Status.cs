using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace Betriebskalender
{
	/// <summary>
	/// Lifecycle state of an operating calendar. Planung (0) means the calendar exists only locally
	/// and has not been stored in the database.
	/// </summary>
	public class Status : EnumWrapper
	{
		private Status ( int val, string bez ) : base(val, bez) {
		}

		public static Status[] GetValues () {
			return ( Status[] ) EnumWrapper.GetValues(typeof(Status));
		}

		public static Status GetByID ( int val ) {
			return ( Status ) EnumWrapper.GetByID(typeof(Status), val);
		}


		/// <summary>
		/// Betriebskalender ist in Planung, ist also nur lokal vorhanden (nicht in der Datenbank gespeichert) 
		/// </summary>
		public static readonly Status Planung = new Status(0, "in Planung");

		/// <summary>
		/// Betriebskalender ist Gesperrt
		/// </summary>
		public static readonly Status Gesperrt = new Status(1, "Gesperrt");

		/// <summary>
		/// Betriebskalender  ist Aktiv
		/// </summary>
		public static readonly Status Aktiv = new Status(2, "Aktiv");
	}
}
