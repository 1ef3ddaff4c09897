/*
 * Defines three closed sets of named, numbered options for the bookkeeping setup. Each is a
 * subclass of EnumWrapper with a private constructor, so the static readonly instances declared
 * here are the only ones that exist. Every instance pairs a fixed integer ID with a label passed
 * through Sprachtools.Translate when the class is initialized. GetByID and GetValues pass the
 * concrete type to the EnumWrapper statics and cast the result back.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace FiBuModul.FiBuEinrichtung
{
	/// <summary>
	/// Chart-of-accounts choices with IDs 3, 4, 97, 98 and 99. IstKolumbien and IstSKR98 compare
	/// raw ints against these IDs, so changing an ID also changes what those checks return.
	/// </summary>
	public class SachKontoRahmen : WindowsControlLibrary.Base.EnumWrapper
	{
		private SachKontoRahmen(int ID, string Bez) : base(ID, Bez) { }

		public static readonly SachKontoRahmen Anderer = 
			new SachKontoRahmen(99, WindowsControlLibrary.Globalization.Sprachtools.Translate("Anderer"));

		public static readonly SachKontoRahmen SKR03 =
			new SachKontoRahmen(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("SKR 03"));
		public static readonly SachKontoRahmen SKR04 =
			new SachKontoRahmen(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("SKR 04"));
		public static readonly SachKontoRahmen KolumbienPuc97 =
			new SachKontoRahmen(97, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kolumbien PUC 97"));
		public static readonly SachKontoRahmen KolumbienPuc98 =
			new SachKontoRahmen(98, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kolumbien PUC 98"));

		/// <summary>
		/// Casts whatever EnumWrapper.GetByID returns for this type. What happens for an ID that
		/// matches no instance is decided there.
		/// </summary>
		public static SachKontoRahmen GetByID(int Val)
		{
			return (SachKontoRahmen)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(SachKontoRahmen), Val);
		}

		/// <summary>
		/// The array comes from EnumWrapper.GetValues for this type and is cast back to
		/// SachKontoRahmen[].
		/// </summary>
		public static SachKontoRahmen[] GetValues()
		{
			return (SachKontoRahmen[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(SachKontoRahmen));
		}

		/// <summary>
		/// True only for 97 or 98: an input of 97 gives true, and 3 (SKR03) gives false. It takes a
		/// plain int, so a stored number can be tested without first looking up an instance.
		/// </summary>
		public static bool IstKolumbien(int SKRNummer)
		{
			return SKRNummer == SachKontoRahmen.KolumbienPuc97.ID || SKRNummer == SachKontoRahmen.KolumbienPuc98.ID;
		}

        /// <summary>
        /// Narrower than IstKolumbien: 98 gives true and 97 gives false.
        /// </summary>
        public static bool IstSKR98(int SKRNummer)
        {
            return SKRNummer == SachKontoRahmen.KolumbienPuc98.ID;
        }
    }


	/// <summary>
	/// Splitting choices: none (0), turnover bookings only (1) or all bookings (2).
	/// </summary>
	public class AufteilungsTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		private AufteilungsTyp(int ID, string Bez) : base(ID, Bez) { }

		public static readonly AufteilungsTyp KeineAufteilung = 
			new AufteilungsTyp(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("keine Splitting / Aufteilung"));
		public static readonly AufteilungsTyp UmsatzAufteilen =
			new AufteilungsTyp(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Splitting / Aufteilung nur für Umsatzbuchungen"));
		public static readonly AufteilungsTyp allesAufteilen =
			new AufteilungsTyp(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Splitting / Aufteilung für alle Buchungen"));

		public static AufteilungsTyp GetByID(int Val)
		{
			return (AufteilungsTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(AufteilungsTyp), Val);
		}

		public static AufteilungsTyp[] GetValues()
		{
			return (AufteilungsTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(AufteilungsTyp));
		}
	}

	/// <summary>
	/// Five export scopes with IDs 0 to 4, from no export up to all bookings.
	/// </summary>
	public class DatevSchnittstelle : WindowsControlLibrary.Base.EnumWrapper
	{
		private DatevSchnittstelle(int ID, string Bez) : base(ID, Bez) { }

		public static readonly DatevSchnittstelle keineAuslagerung = 
			new DatevSchnittstelle(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("keine Auslagerung"));
		public static readonly DatevSchnittstelle Ausgangsbelege =
			new DatevSchnittstelle(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ausgangsbelege auslagern"));
		public static readonly DatevSchnittstelle Eingangsbelege =
			new DatevSchnittstelle(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Eingangsbelege auslagern"));
		public static readonly DatevSchnittstelle EinUndAusgangsbelege =
			new DatevSchnittstelle(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Ein- und Ausgangsbelege auslagern"));
		public static readonly DatevSchnittstelle alleBuchungen =
			new DatevSchnittstelle(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("alle Buchungen auslagern"));

		public static DatevSchnittstelle GetByID(int Val)
		{
			return (DatevSchnittstelle)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(DatevSchnittstelle), Val);
		}

		public static DatevSchnittstelle[] GetValues()
		{
			return (DatevSchnittstelle[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(DatevSchnittstelle));
		}
	}
}
