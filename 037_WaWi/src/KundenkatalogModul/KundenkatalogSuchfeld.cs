using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace KundenkatalogModul
{
	/// <summary>
	/// Defines the search criteria for a search in the customer catalog
	/// </summary>
	public class KundenkatalogSuchfeld : EnumWrapper
	{
		/// <summary>
		/// All fields are searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld Alle = new KundenkatalogSuchfeld(0, "Alle Felder");
		/// <summary>
		/// Only the manufacturer part number is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld KundenartikelNr = new KundenkatalogSuchfeld(1, "Hersteller Art.-Nr.");
		/// <summary>
		/// Only the first two lines of the description are searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld Bezeichnung1und2 = new KundenkatalogSuchfeld(2, "Bezeichnung");
		/// <summary>
		/// Only the customer number is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld KundenNr = new KundenkatalogSuchfeld(4, "Kundennummer");
		/// <summary>
		/// Only the customer name is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld KundenBezeichnung = new KundenkatalogSuchfeld(5, "Kunde");
		/// <summary>
		/// Only the article number is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld ArtikelNr = new KundenkatalogSuchfeld(6, "Art.-Nummer");
		/// <summary>
		/// Only the article description is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld ArtikelBezeichnung = new KundenkatalogSuchfeld(7, "Art.-Bezeichnung");
		/// <summary>
		/// Only the matchcode is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld ArtikelMatchcode = new KundenkatalogSuchfeld(8, "Matchcode");
		/// <summary>
		/// Only the drawing number is searched
		/// </summary>
		public static readonly KundenkatalogSuchfeld ArtikelZN = new KundenkatalogSuchfeld(9, "Zeichnungsnummer");
		
		/// <summary>
		/// Private so the static fields above are the only instances; ID 3 is not used, so GetByID
		/// and stored IDs must keep to the numbers given here.
		/// </summary>
		private KundenkatalogSuchfeld(int id , string bez) : base( id, bez)
		{
		}

		/// <summary>
		/// Gets the item for a given database ID number
		/// </summary>
		/// <param name="val">database ID number</param>
		/// <returns>The item for this database ID</returns>
		public static new KundenkatalogSuchfeld GetByID(int val)
		{
			// Hides the base lookup and casts its result to this type; the lookup runs over the
			// static instances of this class.
			return (KundenkatalogSuchfeld)EnumWrapper.GetByID( typeof(KundenkatalogSuchfeld), val );
		}

		/// <summary>
		/// Gets all <see cref="KundenkatalogSuchfeld"/> choices
		/// </summary>
		/// <returns>An array with all <see cref="KundenkatalogSuchfeld"/> choices</returns>
		public static new KundenkatalogSuchfeld[] GetValues()
		{
			return (KundenkatalogSuchfeld[])EnumWrapper.GetValues(typeof(KundenkatalogSuchfeld) );
		}
	}
}
