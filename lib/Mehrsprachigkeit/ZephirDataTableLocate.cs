using DatabaseLibrary;

namespace Mehrsprachigkeit
{
	/// <summary>
	/// Suche in einer ZephirDataTable für den Sprachimport (Importieren).
	/// </summary>
	public static class ZephirDataTableLocate
	{
		/// <summary>
		/// Wie Locate (VonAnfang = true: ab der ersten Zeile) bzw. LocateNext (false: nach dem letzten Treffer).
		/// </summary>
		public static bool Locate2(this ZephirDataTable Tabelle, string Column, object Value, bool VonAnfang)
		{
			return VonAnfang ? Tabelle.Locate(Column, Value) : Tabelle.LocateNext(Column, Value);
		}
	}
}
