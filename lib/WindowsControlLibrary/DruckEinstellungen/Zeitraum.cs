using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.DruckEinstellungen
{
	/// <summary>
	/// Welche Termine, Kontakte oder Belege ein Ausdruck zeigt: künftige, vergangene oder beide.
	/// Die Druckeinstellungen speichern die ID; 0 (nichts gespeichert) ist Alle.
	/// </summary>
	public class Zeitraum : EnumWrapper
	{
		public static readonly Zeitraum Alle = new Zeitraum(0, Sprachtools.Translate("Alle"));
		public static readonly Zeitraum Künftige = new Zeitraum(1, Sprachtools.Translate("Künftige"));
		public static readonly Zeitraum Vergangene = new Zeitraum(2, Sprachtools.Translate("Vergangene"));

		/// <summary>
		/// Legt die Werte an, bevor GetByID sie sucht.
		/// </summary>
		static Zeitraum()
		{
		}

		private Zeitraum(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		/// <summary>
		/// Der Zeitraum zur gespeicherten ID; eine unbekannte ID gibt Alle.
		/// </summary>
		public static Zeitraum GetByID(int id)
		{
			Zeitraum zeitraum = (Zeitraum)EnumWrapper.GetByID(typeof(Zeitraum), id);
			return zeitraum ?? Alle;
		}
	}
}
