using System.Data;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace DatabaseLibrary
{
	/// <summary>
	/// Liest eine Menge mit Einheit direkt vom Reader: reader.GetWertEinheit("fpSollMenge") liest die
	/// Spalte fpSollMenge (Wert) und fpSollMengeWE (ID der Einheit), wie WE.GetWertEinheit.
	/// </summary>
	public static class WertEinheitLesen
	{
		public static WertEinheit GetWertEinheit(this IDataRecord record, string spalte)
		{
			return WE.GetWertEinheit(record, spalte);
		}
	}
}
