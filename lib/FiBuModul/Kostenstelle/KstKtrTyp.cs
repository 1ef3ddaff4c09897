using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Kostenstelle
{
	/// <summary>
	/// Art eines Eintrags der Tabelle kostenstelle (Spalte eTyp): Kostenstelle oder Kostenträger. Beide haben
	/// je einen eigenen Nummernkreis (GenericName ist dessen unübersetzter Name).
	/// </summary>
	public class KstKtrTyp : EnumWrapper
	{
		public readonly string GenericName;

		public static readonly KstKtrTyp Kostenstelle = new KstKtrTyp(0, Sprachtools.Translate("Kostenstelle"), "Kostenstelle");
		public static readonly KstKtrTyp Kostenträger = new KstKtrTyp(1, Sprachtools.Translate("Kostenträger"), "Kostenträger");

		private KstKtrTyp(int id, string bez, string genericName) : base(id, bez)
		{
			this.GenericName = genericName;
		}

		public static KstKtrTyp GetByID(int val)
		{
			return (KstKtrTyp)EnumWrapper.GetByID(typeof(KstKtrTyp), val);
		}
		public static KstKtrTyp[] GetValues()
		{
			return (KstKtrTyp[])EnumWrapper.GetValues(typeof(KstKtrTyp));
		}
	}
}
