/*
 * Names the three points in time at which costing is done: Vorkalkulation with id 0,
 * Zwischenkalkulation with id 1 and Nachkalkulation with id 2.
 */
namespace PPS.Enumerations
{
	public class Kalkulationszeitbezug:WindowsControlLibrary.Base.EnumWrapper 
	{														
		public Kalkulationszeitbezug(int val,string bez):base(val,bez) {}

		public static Kalkulationszeitbezug[] GetValues() 
		{					
			// GetValues and GetByID both hand this type to the EnumWrapper lookups and cast the
			// result back to Kalkulationszeitbezug.
			return (PPS.Enumerations.Kalkulationszeitbezug[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PPS.Enumerations.Kalkulationszeitbezug));
		}

		public static new Kalkulationszeitbezug GetByID(int val)
		{
			return (PPS.Enumerations.Kalkulationszeitbezug)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PPS.Enumerations.Kalkulationszeitbezug),val);
		}

		/// <summary>
		/// The ids 0, 1 and 2 are the values that GetByID resolves, so changing an id changes what
		/// an existing stored number refers to.
		/// </summary>
		public static readonly Kalkulationszeitbezug Vorkalkulation=new Kalkulationszeitbezug(0,WindowsControlLibrary.Globalization.Sprachtools.Translate("Vorkalkulation"));
		public static readonly Kalkulationszeitbezug Zwischenkalkulation=new Kalkulationszeitbezug(1,WindowsControlLibrary.Globalization.Sprachtools.Translate("Zwischenkalkulation"));
		public static readonly Kalkulationszeitbezug Nachkalkulation=new Kalkulationszeitbezug(2,WindowsControlLibrary.Globalization.Sprachtools.Translate("Nachkalkulation"));
	}		
}
