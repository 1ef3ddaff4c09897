using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PIMModul.Nachrichten
{
	/// <summary>
	/// Die Zeiträume, nach denen eine Erinnerung erneut erscheint ("Später erinnern"), kürzester
	/// zuerst; der Text wird in der Auswahl angezeigt.
	/// </summary>
	public class ErinnerungZeitraum : EnumWrapper
	{
		public static readonly ErinnerungZeitraum Minuten5 = new ErinnerungZeitraum(1, Sprachtools.Translate("5 Minuten"), TimeSpan.FromMinutes(5));
		public static readonly ErinnerungZeitraum Minuten10 = new ErinnerungZeitraum(2, Sprachtools.Translate("10 Minuten"), TimeSpan.FromMinutes(10));
		public static readonly ErinnerungZeitraum Minuten15 = new ErinnerungZeitraum(3, Sprachtools.Translate("15 Minuten"), TimeSpan.FromMinutes(15));
		public static readonly ErinnerungZeitraum Minuten30 = new ErinnerungZeitraum(4, Sprachtools.Translate("30 Minuten"), TimeSpan.FromMinutes(30));
		public static readonly ErinnerungZeitraum Stunde1 = new ErinnerungZeitraum(5, Sprachtools.Translate("1 Stunde"), TimeSpan.FromHours(1));
		public static readonly ErinnerungZeitraum Stunden2 = new ErinnerungZeitraum(6, Sprachtools.Translate("2 Stunden"), TimeSpan.FromHours(2));
		public static readonly ErinnerungZeitraum Stunden4 = new ErinnerungZeitraum(7, Sprachtools.Translate("4 Stunden"), TimeSpan.FromHours(4));
		public static readonly ErinnerungZeitraum Tag1 = new ErinnerungZeitraum(8, Sprachtools.Translate("1 Tag"), TimeSpan.FromDays(1));
		public static readonly ErinnerungZeitraum Woche1 = new ErinnerungZeitraum(9, Sprachtools.Translate("1 Woche"), TimeSpan.FromDays(7));

		private readonly TimeSpan zeitraum;

		private ErinnerungZeitraum(int Val, string Name, TimeSpan Zeitraum)
			: base(Val, Name)
		{
			this.zeitraum = Zeitraum;
		}

		/// <summary>
		/// Die Zeit bis zur nächsten Erinnerung.
		/// </summary>
		public TimeSpan TimeSpan
		{
			get { return zeitraum; }
		}

		/// <summary>
		/// Alle Zeiträume, kürzester zuerst.
		/// </summary>
		public static ErinnerungZeitraum[] GetValues()
		{
			return new ErinnerungZeitraum[] { Minuten5, Minuten10, Minuten15, Minuten30, Stunde1, Stunden2, Stunden4, Tag1, Woche1 };
		}
	}
}
