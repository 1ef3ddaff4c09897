/*
 * Defines the fixed set of write-down and write-up kinds on top of EnumWrapper. Each static
 * instance pairs the integer stored in column AbZuschrArtID with a translated label. GetByID maps
 * a stored number back to its instance, as AbZuschreibung.Load does, and GetValues casts the base
 * list of instances to this type.
 */
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;



namespace AnlagenBuchhaltung.AnlagenGüter
{
	public class AbZuschreibungsArt : EnumWrapper
	{
		public static AbZuschreibungsArt Außerplanmäßig = new AbZuschreibungsArt(0, Sprachtools.Translate("Außerplanmäßige Abschreibung"));
		public static AbZuschreibungsArt Zuschreibung = new AbZuschreibungsArt(1, Sprachtools.Translate("Zuschreibung"));
		/// <summary>
		/// Value 2; AbZuschreibung.DatumsKorrektur moves dates of this kind to 31 December of their
		/// year.
		/// </summary>
		public static AbZuschreibungsArt Sonderabschreibung = new AbZuschreibungsArt(2, Sprachtools.Translate("Sonderabschreibung"));
		public static AbZuschreibungsArt Verschrottung = new AbZuschreibungsArt(3, Sprachtools.Translate("Verschrottung"));
		public static AbZuschreibungsArt Verkauf = new AbZuschreibungsArt(4, Sprachtools.Translate("Verkauf"));
		public static AbZuschreibungsArt Teilwert = new AbZuschreibungsArt(5, Sprachtools.Translate("Teilwertabschreibung"));
		
		public AbZuschreibungsArt(int val, string bez) : base(val,bez)
		{
		}

		public static AbZuschreibungsArt[] GetValues()
		{
			return (AbZuschreibungsArt[])GetValues(typeof(AbZuschreibungsArt));
		}

		public static AbZuschreibungsArt GetByID(int val)
		{
			return (AbZuschreibungsArt)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(AbZuschreibungsArt), val);
		}
	}
}
