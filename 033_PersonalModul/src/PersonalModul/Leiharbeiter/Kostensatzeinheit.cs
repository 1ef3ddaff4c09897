/*
 * Defines a fixed set of cost-rate units as static instances of an EnumWrapper subclass, with
 * translated labels; lookups and enumeration go to the base class, keyed by this type.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Leiharbeiter
{
	public class Kostensatzeinheit : EnumWrapper
	{
		/// <summary>
		/// The constructor is private, so the two static fields below are the only instances.
		/// </summary>
		private Kostensatzeinheit(int id,string bez) : base(id,bez)
		{}
		public new static Kostensatzeinheit GetByID(int val)
		{
			// An ID of 0 returns null before the base lookup runs.
			if(val==0)
				return(null);
			return((Kostensatzeinheit)EnumWrapper.GetByID(typeof(Kostensatzeinheit),val));
		}

		public new static Kostensatzeinheit[] GetValues()
		{
			return((Kostensatzeinheit[])EnumWrapper.GetValues(typeof(Kostensatzeinheit)));
		}

		public static readonly Kostensatzeinheit Minute=new Kostensatzeinheit(1,Sprachtools.Translate("Minute"));
		public static readonly Kostensatzeinheit Stunde=new Kostensatzeinheit(60,Sprachtools.Translate("Stunde"));
	}
}
