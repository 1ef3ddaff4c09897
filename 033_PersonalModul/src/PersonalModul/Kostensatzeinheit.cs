/*
 * Defines a closed set of cost-rate units as static instances of an enum-like wrapper, with typed
 * lookups that cast the base class's type-keyed results.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PersonalModul
{
	public class Kostensatzeinheit : EnumWrapper
	{
		public static readonly Kostensatzeinheit Minute = new Kostensatzeinheit(1, "Minute");
		public static readonly Kostensatzeinheit Stunde = new Kostensatzeinheit(60, "Stunde");


		/// <summary>
		/// Private, so the two static fields are the only instances created here.
		/// </summary>
		private Kostensatzeinheit(int id, string bez) : base(id, bez)
		{}


		public static Kostensatzeinheit GetByID(int val)
		{
			return (Kostensatzeinheit)GetByID(typeof(Kostensatzeinheit), val);
		}

		public static Kostensatzeinheit[] GetValues()
		{
			return (Kostensatzeinheit[])GetValues(typeof(Kostensatzeinheit));
		}
	}
}
