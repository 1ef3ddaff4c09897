/*
 * Lists the four costing methods as EnumWrapper instances: single-stage, multi-stage and
 * differentiated surcharge costing, and machine-hour rate costing, with ids 0 to 3.
 */
namespace PPS.Enumerations
{

	public class Kalkulationsverfahren:WindowsControlLibrary.Base.EnumWrapper{
		/// <summary>
		/// Unlike most wrappers in this namespace, the constructor is public, so other code can
		/// create values beyond the four fields below.
		/// </summary>
		public Kalkulationsverfahren(int val,string bez):base(val,bez){}
		public static Kalkulationsverfahren[] GetValues() 
		{					
			return (PPS.Enumerations.Kalkulationsverfahren[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PPS.Enumerations.Kalkulationsverfahren));
		}

		public static new Kalkulationsverfahren GetByID(int val)
		{
			return (PPS.Enumerations.Kalkulationsverfahren)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PPS.Enumerations.Kalkulationsverfahren),val);
		}

		/// <summary>
		/// Translate runs once, when the type's static fields are initialised, so each label keeps
		/// the language that was active at that moment.
		/// </summary>
		public static readonly Kalkulationsverfahren Einstufig=new Kalkulationsverfahren(0,WindowsControlLibrary.Globalization.Sprachtools.Translate("einstufige Zuschlagskalkulation"));
		public static readonly Kalkulationsverfahren Mehrstufig=new Kalkulationsverfahren(1,WindowsControlLibrary.Globalization.Sprachtools.Translate("mehrstufige Zuschlagskalkulation"));
		public static readonly Kalkulationsverfahren Differenziert=new Kalkulationsverfahren(2,WindowsControlLibrary.Globalization.Sprachtools.Translate("differenzierte Zuschlagskalkulation"));
		public static readonly Kalkulationsverfahren Maschine=new Kalkulationsverfahren(3,WindowsControlLibrary.Globalization.Sprachtools.Translate("Maschinenstundensatzrechnung"));
	}
}
