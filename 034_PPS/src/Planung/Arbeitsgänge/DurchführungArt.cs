/*
 * Fixed set of execution kinds on EnumWrapper, each pairing an integer with a label translated
 * once at class initialization; the static methods cast base lookups to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
	public class DurchführungenArt : EnumWrapper
	{
		/// <summary>
		/// Private, so only the fields below supply instances.
		/// </summary>
		private DurchführungenArt(int val, string bez) : base(val, bez) { }
		public static DurchführungenArt[] GetValues()
		{
			return (DurchführungenArt[])GetValues(typeof(DurchführungenArt));
		}

		public static DurchführungenArt GetByID(int val)
		{
			return (DurchführungenArt)GetByID(typeof(DurchführungenArt), val);
		}

		public static DurchführungenArt Beliebig = new DurchführungenArt(0, Sprachtools.Translate("variabel / fix"));
		public static DurchführungenArt Variabel = new DurchführungenArt(1, Sprachtools.Translate("variabel"));
		public static DurchführungenArt Fix = new DurchführungenArt(2, Sprachtools.Translate("fix"));

	}
}
