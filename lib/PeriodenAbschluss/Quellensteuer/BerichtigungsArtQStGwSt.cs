using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Quellensteuer
{
	/// <summary>
	/// Ob eine Quellensteuermeldung eine erste Meldung oder eine Berichtigung ist (Spalte bBerichtigt der
	/// Meldung; eine ID über 0 ist eine Berichtigung).
	/// </summary>
	public class BerichtigungsArtQStGwSt : EnumWrapper
	{
		public static readonly BerichtigungsArtQStGwSt Keine = new BerichtigungsArtQStGwSt(0, Sprachtools.Translate("Keine Berichtigung"));
		public static readonly BerichtigungsArtQStGwSt Berichtigung = new BerichtigungsArtQStGwSt(1, Sprachtools.Translate("Berichtigte Meldung"));

		private BerichtigungsArtQStGwSt(int id, string bez) : base(id, bez)
		{
		}

		public static BerichtigungsArtQStGwSt GetByID(int val)
		{
			return (BerichtigungsArtQStGwSt)EnumWrapper.GetByID(typeof(BerichtigungsArtQStGwSt), val);
		}
	}
}
