using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Kostenverrechnung
	/// </summary>
	public class Kostenverrechnung : EnumWrapper
	{
		/// <summary>
		/// Constructor
		/// </summary>
		private Kostenverrechnung(int id, string bez, string nummer) : base(id, bez) => Nummer = nummer;

		/// <summary>
		/// Gibt die Kostenverrechnung anhand der ID zurück.
		/// </summary>
		public static Kostenverrechnung GetByID(int val)
			=> (Kostenverrechnung)GetByID(typeof(Kostenverrechnung), val);

		/// <summary>
		/// Ausgabe
		/// </summary>
		public readonly string Nummer;

		/// <summary>
		/// 00 
		/// </summary>
		public static readonly Kostenverrechnung Entgelt00 = new Kostenverrechnung(0, Sprachtools.Translate("Entgelt00"), "00");
		/// <summary>
		/// 01
		/// </summary>
		public static readonly Kostenverrechnung Entgelt01 = new Kostenverrechnung(1, Sprachtools.Translate("Entgelt01"), "01");
		/// <summary>
		/// 02
		/// </summary>
		public static readonly Kostenverrechnung Entgelt02 = new Kostenverrechnung(2, Sprachtools.Translate("Entgelt02"), "02");
	}

}
