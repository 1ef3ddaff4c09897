/*
 * Defines the fixed set of depreciation methods as EnumWrapper instances, each an integer value
 * with a label. GetByID and GetValues call the base lookups with this type and cast the results
 * back. Labels are translated when the static fields are initialised.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;


namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class AbschreibungsMethode : EnumWrapper
    {
        public static AbschreibungsMethode linear = new AbschreibungsMethode(0, Sprachtools.Translate("Linear"));
        public static AbschreibungsMethode degressiv = new AbschreibungsMethode(1, Sprachtools.Translate("Degressiv"));
        public static AbschreibungsMethode nachLeistung = new AbschreibungsMethode(2, Sprachtools.Translate("Nach Leistung"));
        /// <summary>
        /// This label is not passed through Sprachtools.Translate, unlike the other methods.
        /// </summary>
        public static AbschreibungsMethode keineAbschreibung = new AbschreibungsMethode(3, "");
		public static AbschreibungsMethode SofortabschreibungGWG = new AbschreibungsMethode(4, Sprachtools.Translate("Sofortabschreibung GWG"));
		public static AbschreibungsMethode AbschreibungGWGseit2008 = new AbschreibungsMethode(5, Sprachtools.Translate("Abschreibung GWG-Pool"));

		public AbschreibungsMethode(int val, string bez) : base(val,bez)
        {
		
		}

		

		public static AbschreibungsMethode[] GetValues()
		{
			return (AbschreibungsMethode[])GetValues(typeof(AbschreibungsMethode));
		}

		public static AbschreibungsMethode GetByID(int val)
		{
			return (AbschreibungsMethode)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(AbschreibungsMethode), val);
		}
	}
}
