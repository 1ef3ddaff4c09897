using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace AnlagenBuchhaltung.AnlageTeile
{
	/// <summary>
	/// Art der Veränderung der Anschaffungskosten eines Anlageteils (Spalte anlageteile.ArtAkVeraenderungID).
	/// Die IDs stehen nirgends: 0 ist "keine" (Vorgabe der Spalte), die übrigen sind fortlaufend vergeben.
	/// </summary>
	public class AkVeränderung : EnumWrapper
	{
		public const int KeineID = 0;
		public const int ZugangID = 1;
		public const int BestandteilID = 2;
		public const int NachträglicheAkID = 3;
		public const int AkMinderungID = 4;
		public const int ZuschussID = 5;
		public const int ZuschreibungID = 6;
		public const int AbwertungID = 7;
		public const int TeilabgangID = 8;
		public const int AbgangID = 9;

		private AkVeränderung(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		public static AkVeränderung GetByID(int id)
		{
			return (AkVeränderung)EnumWrapper.GetByID(typeof(AkVeränderung), id);
		}

		public static readonly AkVeränderung Keine = new AkVeränderung(KeineID, "");
		public static readonly AkVeränderung Zugang = new AkVeränderung(ZugangID, Sprachtools.Translate("Zugang"));
		public static readonly AkVeränderung Bestandteil = new AkVeränderung(BestandteilID, Sprachtools.Translate("Bestandteil"));
		public static readonly AkVeränderung NachträglicheAk = new AkVeränderung(NachträglicheAkID, Sprachtools.Translate("Nachträgliche AK"));
		public static readonly AkVeränderung AkMinderung = new AkVeränderung(AkMinderungID, Sprachtools.Translate("AK-Minderung"));
		public static readonly AkVeränderung Zuschuss = new AkVeränderung(ZuschussID, Sprachtools.Translate("Zuschuss"));
		public static readonly AkVeränderung Zuschreibung = new AkVeränderung(ZuschreibungID, Sprachtools.Translate("Zuschreibung"));
		public static readonly AkVeränderung Abwertung = new AkVeränderung(AbwertungID, Sprachtools.Translate("Abwertung"));
		public static readonly AkVeränderung Teilabgang = new AkVeränderung(TeilabgangID, Sprachtools.Translate("Teilabgang"));
		public static readonly AkVeränderung Abgang = new AkVeränderung(AbgangID, Sprachtools.Translate("Abgang"));
	}
}
