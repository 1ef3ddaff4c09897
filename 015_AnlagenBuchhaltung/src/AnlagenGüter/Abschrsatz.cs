/*
 * Defines two choices, amount with value 0 and percentage with value 1, as EnumWrapper instances
 * with translated labels. GetByID and GetValues cast the base lookups to this type.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;



namespace AnlagenBuchhaltung.AnlagenGüter
{
    public class Abschrsatz : EnumWrapper
	{
		public static Abschrsatz Betrag = new Abschrsatz(0, Sprachtools.Translate("Betrag"));
		public static Abschrsatz Prozent = new Abschrsatz(1, Sprachtools.Translate("Prozentsatz"));
		public Abschrsatz(int val, string bez) : base(val, bez)
		{
		}

		public static Abschrsatz[] GetValues()
		{
			return (Abschrsatz[])GetValues(typeof(Abschrsatz));
		}

		public static Abschrsatz GetByID(int val)
		{
			return (Abschrsatz)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Abschrsatz), val);
		}
	}
}
