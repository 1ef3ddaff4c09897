/*
 * Provides a class-style enumeration of two resource-cost sources, master data or fixed input.
 * Each value pairs an integer ID with a translated label, and the typed helpers wrap the
 * EnumWrapper lookups.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Enumerations
{
	public class AgWerteAus : WindowsControlLibrary.Base.EnumWrapper
	{
		public AgWerteAus(int val, string bez):base(val, bez){}


		public static AgWerteAus[] GetValues()
		{
			return (AgWerteAus[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof (AgWerteAus));
		}

		public static AgWerteAus GetByID(int val)
		{
			return (AgWerteAus)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof (AgWerteAus), val);
		}

		/// <summary>
		/// Labels are translated once, during static initialization of the class.
		/// </summary>
		public static AgWerteAus AusStamm = new AgWerteAus(0, Sprachtools.Translate("Kosten der Ressourcen aus Stamm heranziehen"));
		public static AgWerteAus Fix = new AgWerteAus(1, Sprachtools.Translate("Kosten der Ressourcen fix eingeben"));
	}
}
