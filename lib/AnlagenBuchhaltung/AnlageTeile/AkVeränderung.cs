using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;

namespace AnlagenBuchhaltung.AnlageTeile
{
	/// <summary>
	/// Art der Veränderung der Anschaffungskosten eines Anlageteils (Spalte anlageteile.ArtAkVeraenderungID).
	/// 0 ist Zugang (Vorgabe der Spalte; die Anlagenliste zeigt für 0 Zugang), die übrigen IDs stehen nirgends
	/// und sind fortlaufend vergeben.
	/// </summary>
	public class AkVeränderung : EnumWrapper
	{
		public const int ZugangID = 0;
		public const int NachträglicheAkID = 1;
		public const int AkMinderungID = 2;
		public const int ZuschussID = 3;
		public const int TeilabgangID = 4;
		public const int BestandteilID = 5;
		public const int AbgangID = 6;
		public const int AbwertungID = 7;
		public const int ZuschreibungID = 8;

		public static AkVeränderung Zugang = new AkVeränderung(ZugangID, Sprachtools.Translate("Zugang"));
		public static AkVeränderung NachträglicheAk = new AkVeränderung(NachträglicheAkID, Sprachtools.Translate("Nachträgliche AK"));
		public static AkVeränderung AkMinderung = new AkVeränderung(AkMinderungID, Sprachtools.Translate("AK-Minderung"));
		public static AkVeränderung Zuschuss = new AkVeränderung(ZuschussID, Sprachtools.Translate("Zuschuss"));
		public static AkVeränderung Teilabgang = new AkVeränderung(TeilabgangID, Sprachtools.Translate("Teilabgang"));
		public static AkVeränderung Bestandteil = new AkVeränderung(BestandteilID, Sprachtools.Translate("Bestandteil"));
		public static AkVeränderung Abgang = new AkVeränderung(AbgangID, Sprachtools.Translate("Abgang"));
		public static AkVeränderung Abwertung = new AkVeränderung(AbwertungID, Sprachtools.Translate("Abwertung"));
		public static AkVeränderung Zuschreibung = new AkVeränderung(ZuschreibungID, Sprachtools.Translate("Zuschreibung"));

		public AkVeränderung(int val, string bez) : base(val, bez)
		{
		}

		public static AkVeränderung GetByID(int val)
		{
			return (AkVeränderung)EnumWrapper.GetByID(typeof(AkVeränderung), val);
		}
	}
}
