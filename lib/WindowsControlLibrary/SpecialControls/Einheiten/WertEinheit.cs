using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Ein Wert mit seiner Einheit (z.B. 2,5 h, 12 Stück). Rechenoperationen rechnen den rechten
	/// Wert in die Einheit des linken um; Umrechnungen gehen nur innerhalb einer Kategorie.
	/// </summary>
	[Serializable]
	public class WertEinheit : IComparable
	{
		private decimal wert;
		private Einheit aktEinheit;

		public WertEinheit()
		{
		}

		public WertEinheit(Einheit einheit)
		{
			aktEinheit = einheit;
		}

		public WertEinheit(decimal wert, Einheit einheit)
		{
			this.wert = wert;
			aktEinheit = einheit;
		}

		/// <summary>
		/// Kopie eines anderen Werts; null ergibt 0 ohne Einheit.
		/// </summary>
		public WertEinheit(WertEinheit andere)
		{
			if (andere != null)
			{
				wert = andere.wert;
				aktEinheit = andere.aktEinheit;
			}
		}

		public decimal Wert
		{
			get { return wert; }
			set { wert = value; }
		}

		public Einheit AktEinheit
		{
			get { return aktEinheit; }
			set { aktEinheit = value; }
		}

		/// <summary>
		/// Der Wert umgerechnet in die Zieleinheit, als neues Objekt.
		/// </summary>
		public WertEinheit Convert(Einheit ziel)
		{
			return new WertEinheit(WertIn(ziel), ziel ?? aktEinheit);
		}

		/// <summary>
		/// Wie Convert: der Wert umgerechnet in die Zieleinheit, als neues Objekt.
		/// </summary>
		public WertEinheit GetConverted(Einheit ziel)
		{
			return Convert(ziel);
		}

		/// <summary>
		/// Rechnet diesen Wert in die Zieleinheit um (ändert Wert und AktEinheit). Wirft eine
		/// InvalidOperationException, wenn die Einheiten verschiedener Kategorie sind.
		/// </summary>
		public void ConvertTo(Einheit ziel)
		{
			if (ziel == null)
				return;
			wert = WertIn(ziel);
			aktEinheit = ziel;
		}

		/// <summary>
		/// Wie ConvertTo, lässt den Wert aber unverändert, wenn keine Umrechnung möglich ist.
		/// </summary>
		public void ConvertToNoException(Einheit ziel)
		{
			if (ziel == null)
				return;
			if (aktEinheit != null && !aktEinheit.IstUmrechenbarIn(ziel))
				return;
			ConvertTo(ziel);
		}

		/// <summary>
		/// Gleicher Wert in gleicher Einheit (nach Umrechnung in die Einheit dieses Werts).
		/// </summary>
		public bool IsIdentical(WertEinheit andere)
		{
			if (andere == null)
				return false;
			if (aktEinheit == null || andere.aktEinheit == null)
				return wert == andere.wert && Equals(aktEinheit, andere.aktEinheit);
			if (!aktEinheit.IstUmrechenbarIn(andere.aktEinheit))
				return false;
			return wert == andere.WertIn(aktEinheit);
		}

		private decimal WertIn(Einheit ziel)
		{
			if (ziel == null || aktEinheit == null || Equals(aktEinheit, ziel))
				return wert;
			return aktEinheit.Umrechnen(wert, ziel);
		}

		/// <summary>
		/// Wert und Einheitenzeichen in der Kultur des Benutzers, z.B. "2,5 h".
		/// </summary>
		public override string ToString()
		{
			return ToString("G");
		}

		public string ToString(string format)
		{
			string zahl;
			if (format == "G")
				zahl = wert.ToString(CultureInfo.CurrentCulture);
			else
			{
				try
				{
					zahl = wert.ToString(format, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
					zahl = wert.ToString(CultureInfo.CurrentCulture);
				}
			}
			if (aktEinheit == null || aktEinheit.ID == 0)
				return zahl;
			return zahl + " " + aktEinheit.MatchCode;
		}

		/// <summary>
		/// Liest "Wert Einheitenzeichen" (wie ToString) oder "Wert;EinheitID". Ein Text ohne Einheit
		/// ergibt einen Wert ohne Einheit; ein leerer Text ergibt 0 ohne Einheit.
		/// </summary>
		public static WertEinheit Parse(string text)
		{
			WertEinheit ergebnis = new WertEinheit();
			if (text == null || text.Trim().Length == 0)
				return ergebnis;
			text = text.Trim();
			int semikolon = text.IndexOf(';');
			if (semikolon > 0)
			{
				int id;
				ergebnis.wert = LeseZahl(text.Substring(0, semikolon));
				if (int.TryParse(text.Substring(semikolon + 1).Trim(), out id))
					ergebnis.aktEinheit = EinheitenTabelle.GetEinheitByID(id);
				return ergebnis;
			}
			int ende = 0;
			while (ende < text.Length && !char.IsWhiteSpace(text[ende]) && !char.IsLetter(text[ende]))
				ende++;
			ergebnis.wert = LeseZahl(text.Substring(0, ende));
			string einheit = text.Substring(ende).Trim();
			if (einheit.Length > 0)
			{
				ergebnis.aktEinheit = EinheitenTabelle.GetEinheitByMatchCode(einheit);
				if (ergebnis.aktEinheit == null)
					throw new FormatException("Unbekannte Einheit: " + einheit);
			}
			return ergebnis;
		}

		private static decimal LeseZahl(string text)
		{
			decimal d;
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
				return d;
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
				return d;
			throw new FormatException("Keine Zahl: " + text);
		}

		/// <summary>
		/// Ein neuer Wert in der Einheit mit der ID.
		/// </summary>
		public static WertEinheit GetWertEinheit(decimal wert, int einheitID)
		{
			return new WertEinheit(wert, EinheitenTabelle.GetEinheitByID(einheitID));
		}

		public static WertEinheit GetWertEinheit(decimal wert, Einheit einheit)
		{
			return new WertEinheit(wert, einheit);
		}

		/// <summary>
		/// Der Wert in der Einheit mit der ID; null ergibt 0 in dieser Einheit.
		/// </summary>
		public static WertEinheit GetNullsafeWerteinheit(WertEinheit we, int einheitID)
		{
			Einheit ziel = EinheitenTabelle.GetEinheitByID(einheitID);
			if (we == null)
				return new WertEinheit(0m, ziel);
			return we.Convert(ziel);
		}

		/// <summary>
		/// Quotient zweier Werte nach Umrechnung des Nenners in die Einheit des Zählers;
		/// ein Nenner 0 ergibt 0.
		/// </summary>
		public static decimal Dividieren(WertEinheit zaehler, WertEinheit nenner)
		{
			return Dividieren(zaehler, nenner, false, false);
		}

		/// <summary>
		/// Quotient zweier Werte, wahlweise auf die nächste ganze Zahl aufgerundet; ein Nenner 0 ergibt 0.
		/// </summary>
		public static decimal Dividieren(WertEinheit zaehler, WertEinheit nenner, bool aufrunden)
		{
			return Dividieren(zaehler, nenner, aufrunden, false);
		}

		/// <summary>
		/// Quotient zweier Werte. aufrunden: auf die nächste ganze Zahl aufrunden;
		/// nullAlsFehler: ein Nenner 0 wirft eine DivideByZeroException statt 0 zu liefern.
		/// </summary>
		public static decimal Dividieren(WertEinheit zaehler, WertEinheit nenner, bool aufrunden, bool nullAlsFehler)
		{
			if (zaehler == null || nenner == null)
				return 0m;
			decimal n = nenner.WertIn(zaehler.aktEinheit);
			if (n == 0m)
			{
				if (nullAlsFehler)
					throw new DivideByZeroException();
				return 0m;
			}
			decimal q = zaehler.wert / n;
			return aufrunden ? Math.Ceiling(q) : q;
		}

		/// <summary>
		/// Eine Anzahl Sekunden in der größten Zeiteinheit, in der der Wert mindestens 1 ist.
		/// </summary>
		public static WertEinheit MinimierteZeitEinheit(decimal sekunden)
		{
			Einheit sekunde = EinheitenTabelle.GetEinheitByID(EinheitSekunde);
			WertEinheit we = new WertEinheit(sekunden, sekunde);
			return UmrechnenGrößereEinheit(we);
		}

		/// <summary>
		/// Eine Dauer (z.B. eine Lieferzeit) in der größten Zeiteinheit, in der der Wert mindestens 1 ist.
		/// </summary>
		public static WertEinheit MinimierteZeitEinheit(WertEinheit zeit)
		{
			return UmrechnenGrößereEinheit(zeit);
		}

		/// <summary>
		/// Rechnet einen Zeit- oder anderen Wert in die größte Einheit seiner Kategorie um, in der er
		/// noch mindestens 1 beträgt.
		/// </summary>
		public static WertEinheit UmrechnenGrößereEinheit(WertEinheit we)
		{
			if (we == null || we.aktEinheit == null)
				return we;
			List<Einheit> einheiten = EinheitenTabelle.EinheitenDerKategorie(we.aktEinheit.Kategorie);
			einheiten.Sort((a, b) => b.Faktor.CompareTo(a.Faktor));
			decimal betrag = Math.Abs(we.wert * we.aktEinheit.Faktor);
			foreach (Einheit e in einheiten)
			{
				if (e.Gesperrt || e.Faktor <= 0m)
					continue;
				if (betrag / e.Faktor >= 1m)
					return we.Convert(e);
			}
			return new WertEinheit(we);
		}

		private const int EinheitSekunde = 11;
		private const int EinheitTag = 14;

		/// <summary>
		/// Eine Dauer in Sekunden als Text, höchstens in der Einheit mit der ID maxEinheitID
		/// (z.B. Tag: "2 d 03:15:00", Stunde: "51:15:00", Minute: "3075:00").
		/// </summary>
		public static string Time2String(decimal sekunden, int maxEinheitID)
		{
			return Zeittext(sekunden, true, maxEinheitID);
		}

		public static string Time2String(WertEinheit zeit, int maxEinheitID)
		{
			return Zeittext(InSekunden(zeit), true, maxEinheitID);
		}

		/// <summary>
		/// Wie Time2String(zeit, maxEinheitID); mitSekunden false lässt die Sekunden weg.
		/// </summary>
		public static string Time2String(WertEinheit zeit, bool mitSekunden, int maxEinheitID)
		{
			return Zeittext(InSekunden(zeit), mitSekunden, maxEinheitID);
		}

		/// <summary>
		/// Wie Time2String(sekunden, maxEinheitID); Sekunden stehen im Text, wenn die kleinste Einheit
		/// minEinheitID höchstens die Sekunde ist (0: keine kleinste Einheit).
		/// </summary>
		public static string Time2String(decimal sekunden, int minEinheitID, int maxEinheitID)
		{
			return Zeittext(sekunden, minEinheitID <= EinheitSekunde, maxEinheitID);
		}

		/// <summary>Eine Dauer in Sekunden als Text, höchstens in Tagen.</summary>
		public static string Time2String(decimal sekunden)
		{
			return Zeittext(sekunden, true, EinheitTag);
		}

		public static string Time2String(WertEinheit zeit)
		{
			return Zeittext(InSekunden(zeit), true, EinheitTag);
		}

		private static decimal InSekunden(WertEinheit zeit)
		{
			if (zeit == null)
				return 0m;
			Einheit sekunde = EinheitenTabelle.GetEinheitByID(EinheitSekunde);
			if (zeit.aktEinheit == null || sekunde == null || !zeit.aktEinheit.IstUmrechenbarIn(sekunde))
				return zeit.wert;
			return zeit.WertIn(sekunde);
		}

		private static string Zeittext(decimal sekunden, bool mitSekunden, int maxEinheitID)
		{
			Einheit sekunde = EinheitenTabelle.GetEinheitByID(EinheitSekunde);
			Einheit max = EinheitenTabelle.GetEinheitByID(maxEinheitID);
			decimal maxSekunden = 86400m;
			if (max != null && sekunde != null && max.IstUmrechenbarIn(sekunde))
				maxSekunden = max.Umrechnen(1m, sekunde);
			bool negativ = sekunden < 0m;
			long rest = (long)Math.Round(Math.Abs(sekunden), MidpointRounding.AwayFromZero);
			StringBuilder sb = new StringBuilder();
			if (negativ && rest > 0)
				sb.Append('-');
			if (maxSekunden < 60m)
			{
				sb.Append(rest.ToString(CultureInfo.CurrentCulture));
				sb.Append(' ').Append(sekunde != null ? sekunde.MatchCode : "s");
				return sb.ToString();
			}
			if (maxSekunden < 3600m)
			{
				sb.Append((rest / 60).ToString("00", CultureInfo.CurrentCulture));
				if (mitSekunden)
					sb.Append(':').Append((rest % 60).ToString("00", CultureInfo.CurrentCulture));
				else
					sb.Append(' ').Append("min");
				return sb.ToString();
			}
			if (maxSekunden >= 86400m)
			{
				long grösse = (long)maxSekunden;
				long anzahl = rest / grösse;
				if (anzahl > 0)
				{
					sb.Append(anzahl.ToString(CultureInfo.CurrentCulture)).Append(' ');
					sb.Append(max != null ? max.MatchCode : "d").Append(' ');
					rest -= anzahl * grösse;
				}
			}
			sb.Append((rest / 3600).ToString("00", CultureInfo.CurrentCulture));
			sb.Append(':').Append((rest % 3600 / 60).ToString("00", CultureInfo.CurrentCulture));
			if (mitSekunden)
				sb.Append(':').Append((rest % 60).ToString("00", CultureInfo.CurrentCulture));
			return sb.ToString();
		}

		public int CompareTo(object obj)
		{
			WertEinheit andere = obj as WertEinheit;
			if (andere == null)
				return 1;
			return wert.CompareTo(andere.WertIn(aktEinheit));
		}

		private static Einheit Ergebniseinheit(WertEinheit a, WertEinheit b)
		{
			if (a != null && a.aktEinheit != null)
				return a.aktEinheit;
			return b != null ? b.aktEinheit : null;
		}

		private static decimal WertOderNull(WertEinheit we, Einheit ziel)
		{
			return we == null ? 0m : we.WertIn(ziel);
		}

		public static WertEinheit operator +(WertEinheit a, WertEinheit b)
		{
			Einheit e = Ergebniseinheit(a, b);
			return new WertEinheit(WertOderNull(a, e) + WertOderNull(b, e), e);
		}

		public static WertEinheit operator -(WertEinheit a, WertEinheit b)
		{
			Einheit e = Ergebniseinheit(a, b);
			return new WertEinheit(WertOderNull(a, e) - WertOderNull(b, e), e);
		}

		public static WertEinheit operator -(WertEinheit a)
		{
			return new WertEinheit(-a.wert, a.aktEinheit);
		}

		/// <summary>
		/// Produkt zweier Werte (z.B. Zeit je Stück * Stückzahl): das Ergebnis hat die Einheit des
		/// Faktors, der keine Mengeneinheit ist, sonst die des linken.
		/// </summary>
		public static WertEinheit operator *(WertEinheit a, WertEinheit b)
		{
			Einheit e = a.aktEinheit;
			if ((e == null || EinheitKategorie.SindGleich(e.Kategorie, EinheitKategorie.Menge)) && b.aktEinheit != null && !EinheitKategorie.SindGleich(b.aktEinheit.Kategorie, EinheitKategorie.Menge))
				e = b.aktEinheit;
			return new WertEinheit(a.wert * b.wert, e);
		}

		public static WertEinheit operator *(WertEinheit a, decimal faktor)
		{
			return new WertEinheit(a.wert * faktor, a.aktEinheit);
		}

		public static WertEinheit operator *(decimal faktor, WertEinheit a)
		{
			return new WertEinheit(a.wert * faktor, a.aktEinheit);
		}

		public static WertEinheit operator /(WertEinheit a, decimal divisor)
		{
			return new WertEinheit(a.wert / divisor, a.aktEinheit);
		}

		/// <summary>
		/// Quotient zweier Werte. Lassen sich die Einheiten ineinander umrechnen (z.B. Gutmenge / Sollmenge),
		/// wird der Nenner in die Einheit des Zählers umgerechnet und das Ergebnis ist ein Verhältnis ohne
		/// Einheit; sonst (z.B. Zeit / Stückzahl, Nenner ohne Einheit) behält es die Einheit des Zählers.
		/// </summary>
		public static WertEinheit operator /(WertEinheit a, WertEinheit b)
		{
			if (a.aktEinheit != null && b.aktEinheit != null && a.aktEinheit.IstUmrechenbarIn(b.aktEinheit))
				return new WertEinheit(a.wert / b.WertIn(a.aktEinheit), null);
			return new WertEinheit(a.wert / b.wert, a.aktEinheit);
		}

		public static bool operator <(WertEinheit a, WertEinheit b)
		{
			return a.wert < b.WertIn(a.aktEinheit);
		}

		public static bool operator >(WertEinheit a, WertEinheit b)
		{
			return a.wert > b.WertIn(a.aktEinheit);
		}

		public static bool operator <=(WertEinheit a, WertEinheit b)
		{
			return a.wert <= b.WertIn(a.aktEinheit);
		}

		public static bool operator >=(WertEinheit a, WertEinheit b)
		{
			return a.wert >= b.WertIn(a.aktEinheit);
		}

		public static bool operator <(WertEinheit a, decimal b)
		{
			return a.wert < b;
		}

		public static bool operator >(WertEinheit a, decimal b)
		{
			return a.wert > b;
		}

		public static bool operator <=(WertEinheit a, decimal b)
		{
			return a.wert <= b;
		}

		public static bool operator >=(WertEinheit a, decimal b)
		{
			return a.wert >= b;
		}

		/// <summary>
		/// Gleicher Wert in gleicher Einheit (IsIdentical), wie die Vergleiche der Mengen es lesen (z.B. die Summen
		/// der BDE-Historie gegen die des Arbeitsgangs); null ist nur null gleich.
		/// </summary>
		public static bool operator ==(WertEinheit a, WertEinheit b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.IsIdentical(b);
		}

		public static bool operator !=(WertEinheit a, WertEinheit b)
		{
			return !(a == b);
		}
	}
}
