/*
 * Defines four ways to evaluate quantities: structured bill of materials, quantity bill of
 * materials, stock overview and structured stock overview, with ids 0 to 3.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{
	public class MengenAuswertArt:EnumWrapper{
		/// <summary>
		/// The constructor is public, so other code can add values beyond the four declared here.
		/// </summary>
		public MengenAuswertArt(int val,string bez):base(val,bez){}

		public static new	MengenAuswertArt[] GetValues() 
		{					
			return (PPS.Enumerations.MengenAuswertArt[])EnumWrapper.GetValues(typeof(PPS.Enumerations.MengenAuswertArt));
		}

		public static new MengenAuswertArt GetByID(int val)
		{
			return (PPS.Enumerations.MengenAuswertArt)EnumWrapper.GetByID(typeof(PPS.Enumerations.MengenAuswertArt),val);
		}

		/// <summary>
		/// GetByID resolves these ids, 0 to 3; the labels are translated once, when the type is
		/// initialised.
		/// </summary>
		public static MengenAuswertArt StrukturStückliste=new MengenAuswertArt(0,Sprachtools.Translate("Strukturstückliste"));
		public static MengenAuswertArt MengenStückliste=new MengenAuswertArt(1,Sprachtools.Translate("Mengenstückliste"));
		public static MengenAuswertArt LagerÜbersicht=new MengenAuswertArt(2,Sprachtools.Translate("Lagerübersicht"));
		public static MengenAuswertArt LagerStrukturÜbersicht=new MengenAuswertArt(3,Sprachtools.Translate("Lagerstrukturübersicht"));
	}

}
