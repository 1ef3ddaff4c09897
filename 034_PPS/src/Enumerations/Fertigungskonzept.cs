/*
 * Provides a class-style enumeration of the two manufacturing concepts, restrictive and flexible.
 * The private constructor limits instances to the static fields, and the typed helpers cast the
 * EnumWrapper lookups to this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Enumerations
{
	public class Fertigungskonzept : EnumWrapper
	{
		private Fertigungskonzept (int val, string bez):base(val, bez){}


		public static Fertigungskonzept[] GetValues()
		{
			return (Fertigungskonzept[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof (Fertigungskonzept));
		}

		public static Fertigungskonzept GetByID(int val)
		{
			return (Fertigungskonzept)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof (Fertigungskonzept), val);
		}

		/// <summary>
		/// Labels are translated once, during static initialization.
		/// </summary>
		public static Fertigungskonzept Restriktiv     = new Fertigungskonzept(0, Sprachtools.Translate("restriktiv"));
		public static Fertigungskonzept Flexibel    = new Fertigungskonzept(1, Sprachtools.Translate("flexibel"));
	}
}
