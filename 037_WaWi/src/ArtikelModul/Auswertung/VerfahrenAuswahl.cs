/*
 * Defines a closed set of two selectable procedures, each pairing a numeric ID with display text,
 * with lookup by ID and listing of all values both delegated to the EnumWrapper base using this
 * type as key.
 */
namespace ArtikelModul.Auswertung
{
	using System.Windows.Forms;

	using WindowsControlLibrary.Globalization;
	using DatabaseLibrary;
	using DatabaseLibrary.Base;
	using WindowsControlLibrary;
	using FormularModul;
	using ArtikelModul;

	#region Verfahren

	public class VerfahrenAuswahl : WindowsControlLibrary.Base.EnumWrapper
	{
		private VerfahrenAuswahl(int id, string bez)
			: base(id, bez) {}

		public static VerfahrenAuswahl GetByID(int val)
		{
			return (VerfahrenAuswahl)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof (VerfahrenAuswahl), val);
		}

		public static VerfahrenAuswahl[] GetValues()
		{
			return (VerfahrenAuswahl[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof (VerfahrenAuswahl));
		}


		/// <summary>
		/// IDs are 0 and 1; code reading these IDs from storage must map them back through GetByID.
		/// </summary>
		public static readonly VerfahrenAuswahl EinzelPreis = new VerfahrenAuswahl(0, "nach durchschnittlichen Einzelpreis");
		public static readonly VerfahrenAuswahl GesamtWert = new VerfahrenAuswahl(1, "nach Gesamtwert");
	}
	#endregion
}
