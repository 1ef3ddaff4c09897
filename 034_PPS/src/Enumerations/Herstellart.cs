/*
 * Provides a class-style enumeration of how an item is produced, bought-in part (ID 0) or in-house
 * manufacturing (ID 1), with a private constructor and typed wrappers over the EnumWrapper
 * lookups.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Enumerations
{
	public class Herstellart : EnumWrapper
	{
		private Herstellart (int val, string bez):base(val, bez){}


		public static Herstellart[] GetValues()
		{
			return (Herstellart[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof (Herstellart));
		}

		public static Herstellart GetByID(int val)
		{
			return (Herstellart)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof (Herstellart), val);
		}

		public static Herstellart Kaufteil     = new Herstellart(0, Sprachtools.Translate("Kaufteil"));
		public static Herstellart Eigenfertigung    = new Herstellart(1, Sprachtools.Translate("Eigenfertigung"));
	}
}
