/*
 * Defines the tax key kinds as EnumWrapper instances with IDs 0 to 2, where 1 is Mehrwertsteuer
 * and 2 is Vorsteuer; GetByID and GetValues cast the base lookups for this type.
 */
using WindowsControlLibrary.Base;

namespace FiBuModul.Steuerschlüssel
{
	/// <summary>
	/// Bezeichnet die Art des Schlüssels, also Mehrwertsteuer oder Vorsteuer
	/// </summary>
	public class SchlüsselArt: EnumWrapper
	{
		private SchlüsselArt(int id, string bez): base(id, bez) {}

		public static SchlüsselArt GetByID(int val)
		{
			return (SchlüsselArt)EnumWrapper.GetByID(typeof(SchlüsselArt), val);
		}
		public static SchlüsselArt[] GetValues()
		{
			return (SchlüsselArt[])EnumWrapper.GetValues(typeof(SchlüsselArt));
		}

		/// <summary>
		/// ID 0 stands for no key and carries an empty label.
		/// </summary>
		public static readonly SchlüsselArt NullSchlüssel = new SchlüsselArt(0, "");
		public static readonly SchlüsselArt Mehrwertsteuer = new SchlüsselArt(1, "Mehrwertsteuer");
		public static readonly SchlüsselArt Vorsteuer = new SchlüsselArt(2, "Vorsteuer");
	}
}
