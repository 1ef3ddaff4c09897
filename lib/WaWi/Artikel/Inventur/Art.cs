using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Inventur
{
	/// <summary>
	/// Die Art eines Inventurvorgangs (Spalte eArt der Tabelle inventur); die IDs sind die von
	/// <see cref="iArt"/>.
	/// </summary>
	public class Art : GenericEnumWrapper<Art>
	{
		public static readonly Art Normalinventur = Create((int)iArt.iNormalinventur, Sprachtools.Translate("Normalinventur"));
		public static readonly Art Nullinventur = Create((int)iArt.iNullinventur, Sprachtools.Translate("Nullinventur"));
		public static readonly Art Bewertungsinventur = Create((int)iArt.iBewertungsinventur, Sprachtools.Translate("Bewertungsinventur"));
		public static readonly Art Lagerbuchung = Create((int)iArt.iLagerbuchung, Sprachtools.Translate("Lagerbuchung"));
	}
}
