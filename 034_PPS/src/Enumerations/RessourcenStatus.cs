/*
 * Lists nine resource states as EnumWrapper instances with translated labels. They run from Frei
 * with id 0 and in Produktion with id 1, through the blocked, maintenance and repair states, to
 * the absence states Urlaub, Außer Haus, Krank and Fehlzeit with ids 5 to 8.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{
	public class RessourcenStatus:EnumWrapper{
		/// <summary>
		/// The private constructor means the nine static fields are the only instances.
		/// </summary>
		private RessourcenStatus(int val,string bez):base(val,bez){}

		public static new RessourcenStatus[] GetValues() 
		{					
			// Passes this type to EnumWrapper.GetValues and casts the untyped result to a
			// RessourcenStatus array.
			return (PPS.Enumerations.RessourcenStatus[])EnumWrapper.GetValues(typeof(PPS.Enumerations.RessourcenStatus));
		}

		public static new RessourcenStatus GetByID(int val)
		{
			return (PPS.Enumerations.RessourcenStatus)EnumWrapper.GetByID(typeof(PPS.Enumerations.RessourcenStatus),val);
		}

		/// <summary>
		/// The ids 0 to 8 are what GetByID matches, so each must stay unique.
		/// </summary>
		public static RessourcenStatus Frei=new RessourcenStatus(0,Sprachtools.Translate("Frei"));
		public static RessourcenStatus InProd=new RessourcenStatus(1,Sprachtools.Translate("in Produktion"));
		public static RessourcenStatus Gesperrt=new RessourcenStatus(2,Sprachtools.Translate("Gesperrt"));
		public static RessourcenStatus Wartung=new RessourcenStatus(3,Sprachtools.Translate("Wartung"));
		public static RessourcenStatus Reparatur=new RessourcenStatus(4,Sprachtools.Translate("Reparatur"));
		public static RessourcenStatus Urlaub=new RessourcenStatus(5,Sprachtools.Translate("Urlaub"));
		public static RessourcenStatus AußerHaus=new RessourcenStatus(6,Sprachtools.Translate("Außer Haus"));
		public static RessourcenStatus Krank=new RessourcenStatus(7,Sprachtools.Translate("Krank"));
		public static RessourcenStatus Fehlzeit=new RessourcenStatus(8,Sprachtools.Translate("Fehlzeit"));
	}

}
