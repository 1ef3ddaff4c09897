/*
 * Defines the two costing bases, Vollkosten with id 0 and Teilkosten with id 1, as EnumWrapper
 * instances whose display names pass through Sprachtools.Translate.
 */
namespace PPS.Enumerations
{
	public class KalkBasis:WindowsControlLibrary.Base.EnumWrapper{
		public KalkBasis(int val,string bez):base(val,bez){}
		public static KalkBasis[] GetValues() 
		{					
			// Passes this type to the base lookup and casts the untyped result back to a KalkBasis
			// array.
			return (PPS.Enumerations.KalkBasis[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PPS.Enumerations.KalkBasis));
		}

		/// <summary>
		/// The new modifier hides the base GetByID so callers get a typed result without casting.
		/// </summary>
		public static new KalkBasis GetByID(int val)
		{
			return (PPS.Enumerations.KalkBasis)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PPS.Enumerations.KalkBasis),val);
		}

		public static readonly KalkBasis Vollkosten=new KalkBasis(0,WindowsControlLibrary.Globalization.Sprachtools.Translate("Vollkosten"));
		public static readonly KalkBasis Teilkosten=new KalkBasis(1,WindowsControlLibrary.Globalization.Sprachtools.Translate("Teilkosten"));
	}
}
