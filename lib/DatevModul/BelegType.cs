using DatabaseLibrary;
using WindowsControlLibrary.Belege;

namespace Datev
{
	/// <summary>
	/// Die Belegtypen, die das DATEV-Formular auslagert, als Zahlen für seine SQL-Bedingungen (BelegTyp IN (…)):
	/// Rechnung und Gutschrift im Verkauf, Eingangsrechnung und Lieferantengutschrift im Einkauf.
	/// </summary>
	public static class BelegType
	{
		public const int RE = (int)BelegTyp.Rechnung;
		public const int ZA = (int)BelegTyp.Gutschrift;
		public const int EREin = (int)BelegTyp.Eingangsrechnung;
		public const int EZAEin = (int)BelegTyp.Lieferantengutschrift;
	}

	/// <summary>
	/// Das Datum als Zahl JJJJMMTT (wie die Datumsspalten der DATEV-Zwischentabellen), am Datum selbst aufgerufen.
	/// </summary>
	public static class ZephirDateErweiterung
	{
		public static int ZephirDateToInt(this ZephirDate datum)
		{
			return ZephirDate.ZephirDateToInt(datum);
		}
	}
}
