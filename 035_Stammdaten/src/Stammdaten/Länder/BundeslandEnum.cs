/*
 * Defines a closed set of seventeen instances with IDs 0 to 16, a "Kein" entry followed by the
 * sixteen German states, each paired with a display name passed through Sprachtools.Translate.
 * With a private constructor, no other instances can be created, so these fields are the full set.
 * GetValues and GetByID delegate to EnumWrapper with this type and cast the result back.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Länder {
	/// <summary>
	/// Zusammenfassung für BundeslandEnum.
	/// </summary>
	public class BundeslandEnum : EnumWrapper {

		/// <summary>
		/// Translate runs once, when the static fields are initialized, so each name keeps the
		/// language that was active at that moment.
		/// </summary>
		public static readonly BundeslandEnum Kein = new BundeslandEnum(0, Sprachtools.Translate("Kein"));
		public static readonly BundeslandEnum BadenWürttemberg = new BundeslandEnum(1, Sprachtools.Translate("Baden-Württemberg"));
		public static readonly BundeslandEnum Bayern = new BundeslandEnum(2, Sprachtools.Translate("Bayern"));
		public static readonly BundeslandEnum Berlin = new BundeslandEnum(3, Sprachtools.Translate("Berlin"));
		public static readonly BundeslandEnum Brandenburg = new BundeslandEnum(4, Sprachtools.Translate("Brandenburg"));
		public static readonly BundeslandEnum Bremen = new BundeslandEnum(5, Sprachtools.Translate("Bremen"));
		public static readonly BundeslandEnum Hamburg = new BundeslandEnum(6, Sprachtools.Translate("Hamburg"));
		public static readonly BundeslandEnum Hessen = new BundeslandEnum(7, Sprachtools.Translate("Hessen"));
		public static readonly BundeslandEnum MecklenburgVorpommern = new BundeslandEnum(8, Sprachtools.Translate("Mecklenburg-Vorpommern"));
		public static readonly BundeslandEnum Niedersachsen = new BundeslandEnum(9, Sprachtools.Translate("Niedersachsen"));
		public static readonly BundeslandEnum NordrheinWestfalen = new BundeslandEnum(10, Sprachtools.Translate("Nordrhein-Westfalen"));
		public static readonly BundeslandEnum RheinlandPfalz = new BundeslandEnum(11, Sprachtools.Translate("Rheinland-Pfalz"));
		public static readonly BundeslandEnum Saarland = new BundeslandEnum(12, Sprachtools.Translate("Saarland"));
		public static readonly BundeslandEnum Sachsen = new BundeslandEnum(13, Sprachtools.Translate("Sachsen"));
		public static readonly BundeslandEnum SachsenAnhalt = new BundeslandEnum(14, Sprachtools.Translate("Sachsen-Anhalt"));
		public static readonly BundeslandEnum SchleswigHolstein = new BundeslandEnum(15, Sprachtools.Translate("Schleswig-Holstein"));
		public static readonly BundeslandEnum Thüringen = new BundeslandEnum(16, Sprachtools.Translate("Thüringen"));

		/// <summary>
		/// Kept private so that the IDs 0 to 16 stay unique and no instances exist beyond the
		/// static fields above.
		/// </summary>
		private BundeslandEnum(int val, string bez) : base(val, bez) {
		}

		/// <summary>
		/// The "new" modifier hides the base method so callers get a typed array; the cast relies
		/// on EnumWrapper returning an array of this type.
		/// </summary>
		public static new BundeslandEnum[] GetValues() {
			return (BundeslandEnum[])EnumWrapper.GetValues(typeof(BundeslandEnum));
		}

		/// <summary>
		/// The cast relies on EnumWrapper returning an instance of this type for the given ID.
		/// </summary>
		public static BundeslandEnum GetByID(int val) {
			return (BundeslandEnum)EnumWrapper.GetByID(typeof(BundeslandEnum), val);
		}
	}
}
