/*
 * Defines a fixed set of payment instruction keys as EnumWrapper instances, each pairing a
 * power-of-two ID with a translated label and a two-digit code in Nummer. GetByID and GetValues
 * look instances up through the base class. The implicit int conversions let several keys be
 * combined as a bit mask and turned back into an instance.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace ReWeModul.Buchung.Data
{
	/// <summary>
	/// Weisungsschlüssel
	/// </summary>
	public class Weisungsschlüssel : EnumWrapper
	{
		/// <summary>
		/// Two-digit code of the key; it stays null for instances created from an int, since only
		/// the three-argument constructor sets it.
		/// </summary>
		public readonly string Nummer;
		/// <summary>
		/// Named keys chain to the other constructor with autoAdd true, then set Nummer.
		/// </summary>
		private Weisungsschlüssel(int id, string bez, string nummer) : this(id, bez, true) => Nummer = nummer;

		/// <summary>
		/// Called directly only by the int conversion, which passes autoAdd false.
		/// </summary>
		private Weisungsschlüssel(int id, string bez, bool autoAdd) : base(id, bez, autoAdd) { }

		/// <summary>
		/// Gibt den Weisungsschlüssel anhand der ID zurück.
		/// </summary>
		public static Weisungsschlüssel GetByID(int val)
			=> (Weisungsschlüssel)GetByID(typeof(Weisungsschlüssel), val);

		/// <summary>
		/// Gibt ein Array aller Weisungsschlüssel zurück.
		/// </summary>
		public static Weisungsschlüssel[] GetValues()
			=> (Weisungsschlüssel[])GetValues(typeof(Weisungsschlüssel));

		///<summary>Konvertiert den Datensatz in normale Integerwerte.</summary>
		public static implicit operator int(Weisungsschlüssel a) => a == null ? 0 : a.ID;
		///<summary>Konvertiert einen Integerwert in einen Weisungsschlüssel.</summary>
		public static implicit operator Weisungsschlüssel(int a) => new(a, "combined", false);

		/// <summary>
		/// IDs double from one key to the next, so any subset ORs to a distinct int: WS02 | WS06
		/// gives 2 | 8 = 10, which converts to an instance labelled "combined". The IDs do not
		/// follow Nummer; for example, WS06 has ID 8.
		/// </summary>
		public static readonly Weisungsschlüssel WS01 = new(1, Sprachtools.Translate("01- Nur an Begünstigten zahlen"), "01");
		public static readonly Weisungsschlüssel WS02 = new(2, Sprachtools.Translate("02- Nur mittels Scheck zahlen"), "02");
		public static readonly Weisungsschlüssel WS04 = new(4, Sprachtools.Translate("04- Nur nach Identifikation zahlen"), "04");
		public static readonly Weisungsschlüssel WS06 = new(8, Sprachtools.Translate("06- Bank des Begünstigten per Telefon avisieren"), "06");
		public static readonly Weisungsschlüssel WS07 = new(16, Sprachtools.Translate("07- Bank des Begünstigten auf effektivste Weise per Telekommunikation avisieren"), "07");
		public static readonly Weisungsschlüssel WS09 = new(32, Sprachtools.Translate("09- Begünstigten per Telefon avisieren"), "09");
		public static readonly Weisungsschlüssel WS10 = new(64, Sprachtools.Translate("10- Begünstigten auf effektivste Weise per Telekommunikation avisieren"), "10");
		public static readonly Weisungsschlüssel WS11 = new(128, Sprachtools.Translate("11- Deckung z.B für Devisen- oder Wertpapier-Geschäft"), "11");
		public static readonly Weisungsschlüssel WS12 = new(256, Sprachtools.Translate("12- Konzern-interne Zahlung"), "12");
		public static readonly Weisungsschlüssel WS13 = new(512, Sprachtools.Translate("13- Zwischengeschaltetes Institut per Telefon avisieren"), "13");
		public static readonly Weisungsschlüssel WS14 = new(1024, Sprachtools.Translate("14- Zwischengeschaltetes Institut auf effektivste Weise per Telekommunikation avisieren"), "14");
		public static readonly Weisungsschlüssel WS91 = new(2048, Sprachtools.Translate("91- Euro-Gegenwertzahlung"), "91");
		public static readonly Weisungsschlüssel WS95 = new(4096, Sprachtools.Translate("95- Beträge in Meldedatensätzen in Auftragswährung (empfohlen)"), "95");
	}
}
