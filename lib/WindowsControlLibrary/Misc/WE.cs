using System;
using System.Data;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Liest Mengen mit Einheit aus Abfragen: zur Spalte "spalte" (der Wert) gehört die Spalte
	/// "spalte" + "WE" mit der ID der Einheit (z.B. fpSollMenge und fpSollMengeWE).
	/// </summary>
	public static class WE
	{
		/// <summary>
		/// Wert und Einheit aus der aktuellen Zeile von "record"; NULL ergibt 0 bzw. keine Einheit.
		/// </summary>
		public static WertEinheit GetWertEinheit(IDataRecord record, string spalte)
		{
			int iWert = record.GetOrdinal(spalte);
			decimal wert = record.IsDBNull(iWert) ? 0m : Convert.ToDecimal(record.GetValue(iWert));
			int einheitID = 0;
			int iEinheit = -1;
			try
			{
				iEinheit = record.GetOrdinal(spalte + "WE");
			}
			catch (IndexOutOfRangeException)
			{
			}
			if (iEinheit >= 0 && !record.IsDBNull(iEinheit))
				einheitID = Convert.ToInt32(record.GetValue(iEinheit));
			return WertEinheit.GetWertEinheit(wert, einheitID);
		}
	}
}
