using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PeriodenAbschluss.Umsatzsteuer
{
	/// <summary>
	/// Ob eine Umsatzsteuer-Voranmeldung eine erste Meldung oder eine Berichtigung ist (Spalte bBerichtigt von
	/// ustva; eine ID über 0 ist eine Berichtigung, siehe UStVoranmeldung.Berichtigt).
	/// </summary>
	public class BerichtigungsArt : EnumWrapper
	{
		public static readonly BerichtigungsArt Keine = new BerichtigungsArt(0, Sprachtools.Translate("Keine Berichtigung"));
		public static readonly BerichtigungsArt Berichtigung = new BerichtigungsArt(1, Sprachtools.Translate("Berichtigte Meldung"));

		private BerichtigungsArt(int id, string bez) : base(id, bez)
		{
		}

		public static BerichtigungsArt GetByID(int val)
		{
			return (BerichtigungsArt)EnumWrapper.GetByID(typeof(BerichtigungsArt), val);
		}

		public static BerichtigungsArt[] GetValues()
		{
			return (BerichtigungsArt[])EnumWrapper.GetValues(typeof(BerichtigungsArt));
		}
	}
}
