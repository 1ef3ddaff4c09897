using DatabaseLibrary;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Eine WertEinheit als zwei Spalten: der Wert in "spalte", die EinheitID in "spalte" + "WE"
	/// (Gegenstück beim Lesen: WE.GetWertEinheit(record, spalte)).
	/// </summary>
	public static class WertEinheitParameter
	{
		public static Parameter[] ParameterArray(string Name, WertEinheit we)
		{
			return new Parameter[] { new WertParameter(Name, we), new EinheitParameter(Name + "WE", we) };
		}
	}

	/// <summary>
	/// Einheiten einer Art, für Werte ohne eigene Einheit (z.B. eine leere Menge).
	/// </summary>
	public static class EinheitenTyp
	{
		/// <summary>Die Standardeinheit der Mengen (Kategorie Menge).</summary>
		public static Einheit Mengeneinheiten
		{
			get { return EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge); }
		}
	}
}
