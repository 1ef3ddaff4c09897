/*
 * Key kinds modelled as an enum-like class on EnumWrapper: three fixed instances with ID and
 * label, a private constructor preventing others, and typed lookups that cast EnumWrapper's
 * type-based results.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace FiBuModul
{
	public class SchlüsselArt : EnumWrapper
	{
        public static readonly SchlüsselArt NullSchlüssel = new SchlüsselArt(0, "");
		public static readonly SchlüsselArt Mehrwertsteuer = new SchlüsselArt(1, "Mehrwertsteuer");
		public static readonly SchlüsselArt Vorsteuer = new SchlüsselArt(2, "Vorsteuer");

		
		private SchlüsselArt( int id,string bez) : base( id, bez)
		{
		}

		/// <summary>
		/// Hides the base lookup so callers get SchlüsselArt without casting.
		/// </summary>
		public static new SchlüsselArt GetByID( int val)
		{
			return (SchlüsselArt)EnumWrapper.GetByID(typeof (SchlüsselArt),val);
		}

		public static new SchlüsselArt[] GetValues()
		{
			return (SchlüsselArt[])EnumWrapper.GetValues(typeof (SchlüsselArt));
		}
	}
}
