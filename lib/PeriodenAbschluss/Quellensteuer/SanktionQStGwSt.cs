using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Quellensteuer
{
	/// <summary>
	/// Sanktion einer Quellensteuermeldung (Spalte eSanktion der Meldung); eine neue Meldung ist ohne.
	/// </summary>
	public class SanktionQStGwSt : EnumWrapper
	{
		public static readonly SanktionQStGwSt Ohne = new SanktionQStGwSt(0, Sprachtools.Translate("Ohne Sanktion"));

		private SanktionQStGwSt(int id, string bez) : base(id, bez)
		{
		}

		public static SanktionQStGwSt GetByID(int val)
		{
			return (SanktionQStGwSt)EnumWrapper.GetByID(typeof(SanktionQStGwSt), val);
		}
	}
}
