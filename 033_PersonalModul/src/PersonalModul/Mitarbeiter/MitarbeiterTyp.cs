/*
 * Defines the two employee kinds, own staff (ID 0) and external staff (ID 1), as EnumWrapper
 * instances with translated labels; MitarbeiterHelper.Laden branches on them.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Mitarbeiter
{
	public class MitarbeiterTyp : EnumWrapper
	{
		public MitarbeiterTyp(int val,string bez) : base(val,bez)
		{	}

		public new static MitarbeiterTyp[] GetValues()
		{
			return((MitarbeiterTyp[])EnumWrapper.GetValues(typeof(MitarbeiterTyp)));
		}

		/// <summary>
		/// Unlike Kostensatzeinheit, there is no zero check, so ID 0 goes through the base lookup.
		/// </summary>
		public new static MitarbeiterTyp GetByID(int val)
		{
			return((MitarbeiterTyp)EnumWrapper.GetByID(typeof(MitarbeiterTyp),val));
		}

		public static MitarbeiterTyp Personal=new MitarbeiterTyp(0,Sprachtools.Translate("Personal"));
		public static MitarbeiterTyp Fremdpersonal=new MitarbeiterTyp(1,Sprachtools.Translate("Fremdpersonal"));
	}
}
