using System.Collections;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// Art einer Abwesenheit im Einsatzplan. Maschinen: die Werte von maschinenmeldung.eTyp
	/// (0 … 5, wie PPS.Enumerations.MeldungsTyp); Personal: Urlaub (20), Krankmeldung (21) und
	/// Fehlzeit (22), so wie die Abfragen der Abwesenheiten sie als eTyp liefern, und Außer Haus (23,
	/// anwesenheit.bAusserHaus).
	/// </summary>
	public class AbwesenheitsTyp : EnumWrapper
	{
		/// <summary>
		/// Steht vor den Werten, damit deren Konstruktoren sich eintragen können.
		/// </summary>
		private static Hashtable table = new Hashtable();

		public static readonly AbwesenheitsTyp Stillstand = new AbwesenheitsTyp(0, Sprachtools.Translate("Stillstand"));
		public static readonly AbwesenheitsTyp Fehler = new AbwesenheitsTyp(1, Sprachtools.Translate("Fehler"));
		public static readonly AbwesenheitsTyp Reparatur = new AbwesenheitsTyp(2, Sprachtools.Translate("Reparatur"));
		public static readonly AbwesenheitsTyp Wartung = new AbwesenheitsTyp(3, Sprachtools.Translate("Wartung"));
		public static readonly AbwesenheitsTyp Inspektion = new AbwesenheitsTyp(4, Sprachtools.Translate("Inspektion"));
		public static readonly AbwesenheitsTyp Prüflauf = new AbwesenheitsTyp(5, Sprachtools.Translate("Prüflauf"));
		public static readonly AbwesenheitsTyp Urlaub = new AbwesenheitsTyp(20, Sprachtools.Translate("Urlaub"));
		public static readonly AbwesenheitsTyp Krank = new AbwesenheitsTyp(21, Sprachtools.Translate("Krank"));
		public static readonly AbwesenheitsTyp Fehlzeit = new AbwesenheitsTyp(22, Sprachtools.Translate("Fehlzeit"));
		public static readonly AbwesenheitsTyp AußerHaus = new AbwesenheitsTyp(23, Sprachtools.Translate("Außer Haus"));

		private AbwesenheitsTyp(int Val, string Name)
			: base(Val, Name)
		{
			table[Val] = this;
		}

		/// <summary>
		/// Die Abwesenheitsart mit dem gespeicherten Wert; null für einen unbekannten Wert.
		/// </summary>
		public static AbwesenheitsTyp GetByID(int Val)
		{
			return (AbwesenheitsTyp)table[Val];
		}
	}
}
