using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Statistische Rückmeldemitteilungen
	/// </summary>
	public class Belegart : EnumWrapper
	{
		/// <summary>
		/// Constructor
		/// </summary>
		private Belegart(int id, string bez, string nummer) : base(id, bez)
			=> Nummer = nummer;

		/// <summary>
		/// Gibt die Statistische Rückmeldemitteilungen anhand der ID zurück.
		/// </summary>
		public static Belegart GetByID(int val)
			=> (Belegart)GetByID(typeof(Belegart), val);

		/// <summary>
		/// Gibt ein Array aller Belegarten zurück.
		/// </summary>
		public static Belegart[] GetValues()
			=> (Belegart[])GetValues(typeof(Belegart));

		/// <summary>
		/// Ausgabe
		/// </summary>
		public readonly string Nummer;

		/// <summary>
		/// Nummer is the report code and does not follow the ID: ID 0 gives "4", ID 1 gives "2".
		/// </summary>
		public static readonly Belegart Kapital = new Belegart(0, Sprachtools.Translate("Kapitalverkehr und Kapitalerträge"), "4");
		/// <summary>
		/// Reordering or renumbering IDs changes what GetByID returns for stored values.
		/// </summary>
		public static readonly Belegart Sonstige = new Belegart(1, Sprachtools.Translate("Dienstleistungen, Übertragungen, sonstige Ausgaben"), "2");
	}
}
