/*
 * Defines the two employee kinds as fixed EnumWrapper instances with values 0 and 1, plus typed
 * wrappers over the base lookups that take the type as an argument.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace PersonalModul
{
	public class MitarbeiterTyp:EnumWrapper
	{
		public MitarbeiterTyp(int val,string bez):base(val,bez)
		{}

		public static MitarbeiterTyp Personal=new MitarbeiterTyp(0,"Personal");
		
		public static MitarbeiterTyp Fremdpersonal=new MitarbeiterTyp(1,"Fremdpersonal");
		
		public static MitarbeiterTyp[] GetValues()
		{
			return (MitarbeiterTyp[])GetValues(typeof(MitarbeiterTyp));
		}

		public static MitarbeiterTyp GetByID(int val)
		{
			return (MitarbeiterTyp)GetByID(typeof(MitarbeiterTyp),val);
		}
	}
}
