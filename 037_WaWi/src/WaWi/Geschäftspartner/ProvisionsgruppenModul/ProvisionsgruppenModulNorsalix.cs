/*
 * Defines five closed value sets for the commission group module: representative type, position
 * type, assignment origin, settlement procedure and settlement source. Each derives from
 * EnumWrapper, pairs a numeric id with a label passed through Sprachtools.Translate, and delegates
 * lookup and enumeration to the base class by handing it its own type. Instances come only from
 * each class's static readonly fields, because the constructors are private.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using DatabaseLibrary;

namespace WaWi.Geschäftspartner.ProvisionsgruppenModul
{
	/// <summary>
	/// Lieferant, Kunde and Personal are numbered 0, 1 and 2.
	/// </summary>
	public class VertreterTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// The private constructor keeps the set of instances to the static fields below.
		/// </summary>
		private VertreterTyp(int id, string bez) : base(id, bez) { }
		/// <summary>
		/// Passes typeof(VertreterTyp) so the base lookup searches only this class's values, then
		/// casts the result back to VertreterTyp.
		/// </summary>
		public static VertreterTyp GetByID(int val) { return (VertreterTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(VertreterTyp), val); }
		/// <summary>
		/// Casts the base result to a VertreterTyp array, so callers get typed values for lists or
		/// combo boxes.
		/// </summary>
		public static VertreterTyp[] GetValues() { return (VertreterTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(VertreterTyp)); }

		/// <summary>
		/// The label is translated once, when the static fields are initialised, and is not
		/// refreshed afterwards.
		/// </summary>
		public static readonly VertreterTyp Lieferant = new VertreterTyp(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Lieferant"));
		public static readonly VertreterTyp Kunde = new VertreterTyp(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunde"));
		public static readonly VertreterTyp Personal = new VertreterTyp(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Personal"));
	}
	/// <summary>
	/// Kunde here has id 0, while VertreterTyp.Kunde has id 1, so ids and instances of the two
	/// classes are not interchangeable.
	/// </summary>
	public class PositionTyp : WindowsControlLibrary.Base.EnumWrapper
	{
		private PositionTyp(int id, string bez) : base(id, bez) { }
		/// <summary>
		/// Looks up by stored id, not by position, which matters because the ids below have gaps.
		/// </summary>
		public static PositionTyp GetByID(int val) { return (PositionTyp)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(PositionTyp), val); }
		public static PositionTyp[] GetValues() { return (PositionTyp[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(PositionTyp)); }

		public static readonly PositionTyp Kunde = new PositionTyp(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kunde"));
		public static readonly PositionTyp Artikel = new PositionTyp(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Artikel"));
		public static readonly PositionTyp Stückliste = new PositionTyp(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Stückliste"));
		/// <summary>
		/// Ids jump from 2 to 5, so 3 and 4 have no PositionTyp, and code must not treat an id as
		/// an array index.
		/// </summary>
		public static readonly PositionTyp Kostenstelle = new PositionTyp(5, WindowsControlLibrary.Globalization.Sprachtools.Translate("Kostenstelle"));
		public static readonly PositionTyp Projekt = new PositionTyp(6, WindowsControlLibrary.Globalization.Sprachtools.Translate("Projekt"));
	}
	/// <summary>
	/// Distinguishes a direct assignment (0) from four condition-based origins (1 to 4).
	/// </summary>
	public class ZuweisungsHerkunft : WindowsControlLibrary.Base.EnumWrapper
	{
		private ZuweisungsHerkunft(int id, string bez) : base(id, bez) { }
		public static ZuweisungsHerkunft GetByID(int val) { return (ZuweisungsHerkunft)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(ZuweisungsHerkunft), val); }
		public static ZuweisungsHerkunft[] GetValues() { return (ZuweisungsHerkunft[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(ZuweisungsHerkunft)); }

		/// <summary>
		/// Direkt is the only origin with id 0; every Konditionen variant has a non-zero id.
		/// </summary>
		public static readonly ZuweisungsHerkunft Direkt = new ZuweisungsHerkunft(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("Direktzuweisung"));
		public static readonly ZuweisungsHerkunft KonditionenUnd = new ZuweisungsHerkunft(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("Konditionen/Und"));
		public static readonly ZuweisungsHerkunft KonditionenNicht = new ZuweisungsHerkunft(2, WindowsControlLibrary.Globalization.Sprachtools.Translate("Konditionen/Nicht"));
		public static readonly ZuweisungsHerkunft KonditionenVorrang = new ZuweisungsHerkunft(3, WindowsControlLibrary.Globalization.Sprachtools.Translate("Konditionen/Vorrang"));
		public static readonly ZuweisungsHerkunft KonditionenNachrang = new ZuweisungsHerkunft(4, WindowsControlLibrary.Globalization.Sprachtools.Translate("Konditionen/Nachrang"));
	}
	/// <summary>
	/// Chooses between one commission rate for all evaluation areas (0) and a separate rate per
	/// area (1).
	/// </summary>
	public class Abrechnungsablauf : WindowsControlLibrary.Base.EnumWrapper
	{
		private Abrechnungsablauf(int id, string bez) : base(id, bez) { }
		public static Abrechnungsablauf GetByID(int val) { return (Abrechnungsablauf)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Abrechnungsablauf), val); }
		public static Abrechnungsablauf[] GetValues() { return (Abrechnungsablauf[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(Abrechnungsablauf)); }

		/// <summary>
		/// Id 0 means a single rate; JeBereich with id 1 means a rate per area.
		/// </summary>
		public static readonly Abrechnungsablauf AlleBereiche = new Abrechnungsablauf(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("ein Provisionssatz für alle Bewertungsbereiche"));
		public static readonly Abrechnungsablauf JeBereich = new Abrechnungsablauf(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("eigener Provisionssatz je Bewertungsbereich"));
	}
	/// <summary>
	/// Chooses which booked documents settlement reads: the outgoing invoice book (0) or financial
	/// accounting (1).
	/// </summary>
	public class Abrechnungsquelle : WindowsControlLibrary.Base.EnumWrapper
	{
		private Abrechnungsquelle(int id, string bez) : base(id, bez) { }
		public static Abrechnungsquelle GetByID(int val) { return (Abrechnungsquelle)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(Abrechnungsquelle), val); }
		public static Abrechnungsquelle[] GetValues() { return (Abrechnungsquelle[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(Abrechnungsquelle)); }

		/// <summary>
		/// Id 0 selects documents booked in the outgoing invoice book; FiBu with id 1 selects
		/// documents posted in financial accounting.
		/// </summary>
		public static readonly Abrechnungsquelle Verkauf = new Abrechnungsquelle(0, WindowsControlLibrary.Globalization.Sprachtools.Translate("im Rechnungsausgangsbuch gebuchte Belege"));
		public static readonly Abrechnungsquelle FiBu = new Abrechnungsquelle(1, WindowsControlLibrary.Globalization.Sprachtools.Translate("in der Finanzbuchhaltung verbuchte Belege"));
	}
}
