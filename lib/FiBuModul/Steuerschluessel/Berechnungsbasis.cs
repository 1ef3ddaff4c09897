using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Steuerschlüssel
{
	/// <summary>
	/// Betrag, auf den ein Steuerschlüssel (Spalte eBerechnungsbasis der Tabelle steuerschluessel) seinen
	/// Steuersatz anwendet: den Netto-, den Brutto- oder den Steuerbetrag (z.B. bei der Quellensteuer).
	/// </summary>
	public class Berechnungsbasis : EnumWrapper
	{
		public static readonly Berechnungsbasis Nettobetrag = new Berechnungsbasis(0, Sprachtools.Translate("Nettobetrag"));
		public static readonly Berechnungsbasis Bruttobetrag = new Berechnungsbasis(1, Sprachtools.Translate("Bruttobetrag"));
		public static readonly Berechnungsbasis Steuerbetrag = new Berechnungsbasis(2, Sprachtools.Translate("Steuerbetrag"));

		private Berechnungsbasis(int id, string bez) : base(id, bez)
		{
		}

		public static Berechnungsbasis GetByID(int val)
		{
			return (Berechnungsbasis)EnumWrapper.GetByID(typeof(Berechnungsbasis), val);
		}
		public static Berechnungsbasis[] GetValues()
		{
			return (Berechnungsbasis[])EnumWrapper.GetValues(typeof(Berechnungsbasis));
		}
	}
}
