/*
 * Defines the three bill-of-materials list types: structure list, quantity overview list and
 * modular list.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Enumerations
{
	public class StücklistenTyp:EnumWrapper
	{
		private StücklistenTyp(int val,string bez):base(val,bez) 
		{
			
		}

		public static new	StücklistenTyp[] GetValues()
		{					
			// Passes this type to EnumWrapper.GetValues and casts the result back to
			// StücklistenTyp.
			return (PPS.Enumerations.StücklistenTyp[])EnumWrapper.GetValues(typeof(PPS.Enumerations.StücklistenTyp));
		}

		public static new StücklistenTyp GetByID(int val) 
		{
			return (PPS.Enumerations.StücklistenTyp)EnumWrapper.GetByID(typeof(PPS.Enumerations.StücklistenTyp),val);
		}
		/// <summary>
		/// The ids are 18, 19 and 20 rather than starting at 0, so GetByID finds no member here for
		/// any value from 0 to 17.
		/// </summary>
		public static readonly StücklistenTyp Strukturliste=new StücklistenTyp(19,Sprachtools.Translate("Strukturstückliste"));
		public static readonly StücklistenTyp Mengenliste=new StücklistenTyp(18,Sprachtools.Translate("Mengenübersichtsliste"));
		public static readonly StücklistenTyp Baukasten=new StücklistenTyp(20,Sprachtools.Translate("Baukastenliste"));
	}
}
