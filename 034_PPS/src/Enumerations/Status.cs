/*
 * Lists seven availability and release states, from in Planung with id 0 through Für Produktion
 * freigegeben with id 6, as EnumWrapper instances with translated labels.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{

	public class Status:EnumWrapper{
		/// <summary>
		/// Being private, the constructor restricts instances to the seven fields below.
		/// </summary>
		private Status(int val,string bez):base(val,bez){}

		public static new Status[] GetValues() 
		{					
			// Passes this type to EnumWrapper.GetValues and casts the untyped result to a Status
			// array.
			return (PPS.Enumerations.Status[])EnumWrapper.GetValues(typeof(PPS.Enumerations.Status));
		}

		public static new Status GetByID(int val)
		{
			return (PPS.Enumerations.Status)EnumWrapper.GetByID(typeof(PPS.Enumerations.Status),val);
		}

		/// <summary>
		/// GetByID matches the ids 0 to 6, and Translate runs once, when the type is initialised.
		/// </summary>
		public static Status Planung=new Status(0,Sprachtools.Translate("in Planung"));
		public static Status Gesperrt=new Status(1,Sprachtools.Translate("Gesperrt"));
		public static Status Verfügbar=new Status(2,Sprachtools.Translate("Verfügbar"));
		public static Status nichtVerfügbar=new Status(3,Sprachtools.Translate("Nicht verfügbar"));
		public static Status teilweise=new Status(4,Sprachtools.Translate("teilweise verfügbar"));
		public static Status VertriebGesperrt=new Status(5,Sprachtools.Translate("Für Vertrieb gesperrt"));
		public static Status ProdFrei=new Status(6,Sprachtools.Translate("Für Produktion freigegeben"));
}
}
