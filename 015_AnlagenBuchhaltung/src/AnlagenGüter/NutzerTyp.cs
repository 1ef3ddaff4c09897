/*
 * Defines four kinds of user as EnumWrapper instances with values 0 to 3 and translated labels.
 * Here the fields are readonly, so the instances cannot be replaced. GetByID and GetValues cast
 * the base results back to NutzerTyp.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;



namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class NutzerTyp : EnumWrapper
    {
		public static readonly NutzerTyp Personal = new NutzerTyp(0, Sprachtools.Translate("Personal"));
		public static readonly NutzerTyp Fremdpersonal = new NutzerTyp(1, Sprachtools.Translate("Fremdpersonal"));
		public static readonly NutzerTyp Geschäftspartner = new NutzerTyp(2, Sprachtools.Translate("Geschäftspartner"));
		public static readonly NutzerTyp Benutzer = new NutzerTyp(3, Sprachtools.Translate("Benutzer"));


		public NutzerTyp(int val, string bez) : base(val,bez)
        {
		
		}
		

		public static NutzerTyp[] GetValues()
		{
			return (NutzerTyp[])GetValues(typeof(NutzerTyp));
		}

		public static NutzerTyp GetByID(int val)
		{
			return (NutzerTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(NutzerTyp), val);
		}
	}
}
