/*
 * Enumeration-like wrapper with two fixed instances, Knoten (1) and Schichten (2), labelled with
 * translated text. Its lookups cast EnumWrapper results to this type, and Abweichung reads its
 * eStatus column as one of these IDs.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.Kalender
{
	public class AbweichungKnotenStatus : EnumWrapper
	{
		private AbweichungKnotenStatus(int Val, string Bez)
			: base(Val, Bez)
		{ }

		public static AbweichungKnotenStatus[] GetValues()
		{
			return (AbweichungKnotenStatus[])EnumWrapper.GetValues(typeof(AbweichungKnotenStatus));
		}

		public static AbweichungKnotenStatus GetByID(int Val)
		{
			return (AbweichungKnotenStatus)EnumWrapper.GetByID(typeof(AbweichungKnotenStatus), Val);
		}
		 
		public static AbweichungKnotenStatus Knoten = new AbweichungKnotenStatus(1, Sprachtools.Translate("Knoten"));
		public static AbweichungKnotenStatus Schichten = new AbweichungKnotenStatus(2, Sprachtools.Translate("Schicht"));
	}
}
