/*
 * Lists the six kinds of machine message, from Stillstand with id 0 through Prüflauf with id 5, as
 * EnumWrapper instances with translated labels.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{

	public class MeldungsTyp:EnumWrapper{
		/// <summary>
		/// Being private, the constructor restricts instances to the six fields declared below.
		/// </summary>
		private MeldungsTyp(int val,string bez):base(val,bez){}

		public static new	MeldungsTyp[] GetValues() 
		{					
			return (PPS.Enumerations.MeldungsTyp[])EnumWrapper.GetValues(typeof(PPS.Enumerations.MeldungsTyp));
		}

		public static new MeldungsTyp GetByID(int val)
		{
			return (PPS.Enumerations.MeldungsTyp)EnumWrapper.GetByID(typeof(PPS.Enumerations.MeldungsTyp),val);
		}

		/// <summary>
		/// GetByID resolves these ids, 0 to 5, which are unique within the type.
		/// </summary>
		public static MeldungsTyp Stillstand=new MeldungsTyp(0,Sprachtools.Translate("Stillstand"));
		public static MeldungsTyp Fehler=new MeldungsTyp(1,Sprachtools.Translate("Fehler"));
		public static MeldungsTyp Reparatur=new MeldungsTyp(2,Sprachtools.Translate("Reparatur"));
		public static MeldungsTyp Wartung=new MeldungsTyp(3,Sprachtools.Translate("Wartung"));
		public static MeldungsTyp Inspektion=new MeldungsTyp(4,Sprachtools.Translate("Inspektion"));
		public static MeldungsTyp Prüflauf=new MeldungsTyp(5,Sprachtools.Translate("Prüflauf"));
	}
}
