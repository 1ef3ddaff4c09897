/*
 * Lists five technology states, Neu, Zertifiziert, In Entwicklung, Abgelaufen and Gesperrt, with
 * ids 0 to 4.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
namespace PPS.Enumerations
{
	public class TechnologieStatus:EnumWrapper{
		/// <summary>
		/// The private constructor limits instances to the five fields below.
		/// </summary>
		private TechnologieStatus(int val,string bez):base(val,bez){}

		public static new TechnologieStatus[] GetValues() 
		{					
			// GetValues and GetByID both pass this type to the EnumWrapper lookups and cast the
			// result back to TechnologieStatus.
			return (PPS.Enumerations.TechnologieStatus[])EnumWrapper.GetValues(typeof(PPS.Enumerations.TechnologieStatus));
		}

		public static new TechnologieStatus GetByID(int val)
		{
			return (PPS.Enumerations.TechnologieStatus)EnumWrapper.GetByID(typeof(PPS.Enumerations.TechnologieStatus),val);
		}

		/// <summary>
		/// The ids 0 to 4 are the values GetByID resolves; labels are translated once, when the
		/// type is initialised.
		/// </summary>
		public static TechnologieStatus Neu=new TechnologieStatus(0,Sprachtools.Translate("Neu"));
		public static TechnologieStatus Zertifiziert=new TechnologieStatus(1,Sprachtools.Translate("Zertifiziert"));
		public static TechnologieStatus InEntwicklung=new TechnologieStatus(2,Sprachtools.Translate("In Entwicklung"));
		public static TechnologieStatus Abgelaufen=new TechnologieStatus(3,Sprachtools.Translate("Abgelaufen"));
		public static TechnologieStatus Gesperrt=new TechnologieStatus(4,Sprachtools.Translate("Gesperrt"));
}
}
