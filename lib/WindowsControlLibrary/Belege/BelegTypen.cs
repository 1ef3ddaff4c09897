using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Fragen an einen <see cref="BelegTyp"/>: zu welcher Gruppe er gehört (Einkauf, Verkauf, Lager)
	/// und welche Rolle er im Belegfluss spielt.
	/// </summary>
	public static class BelegTypen
	{
		/// <summary>Bit der Einkaufsbelege (Tabelle einkaufbeleg).</summary>
		public const int Einkauf = 0x40000000;
		/// <summary>Bit der Rechnungen (Ausgangs- und Eingangsrechnung, Proformarechnungen).</summary>
		public const int Rechnung = 0x20000000;
		/// <summary>Oberstes Bit: Hauptbelege (Angebot, Auftrag, Anfrage, Bestellung, Rahmen- und Rückgabeaufträge).</summary>
		public const int Hauptbeleg = unchecked((int)0x80000000);
		/// <summary>Bit der Lagerbelege, deren Wert der Code nicht nennt.</summary>
		public const int Lager = 0x10000000;

		/// <summary>Bestellung mit Lieferanschriften (Lieferanten-Bestellschein).</summary>
		public const BelegTyp LBS = BelegTyp.Bestellung;
		public const BelegTyp Auftrag = BelegTyp.Auftrag;
		public const BelegTyp Ausgangslieferschein = BelegTyp.Lieferschein;
		public const BelegTyp Auftragsbestätigung = BelegTyp.Auftragsbestätigung;
		/// <summary>Der Lagerbeleg, mit dem beigestelltes Material verbraucht wird.</summary>
		public const BelegTyp Beistellungsverbrauch = BelegTyp.Beistellungsverbrauch;
		/// <summary>Der Folgebeleg eines Abonnements (Vertrags).</summary>
		public const BelegTyp FolgeAbo = BelegTyp.FolgeAbo;
		public const BelegTyp Bestellung = BelegTyp.Bestellung;
		public const BelegTyp Wareneingang = BelegTyp.Wareneingang;
		/// <summary>Die Preisanfrage einer Fremdleistung (Quellbeleg ihrer Preise in Rabatte).</summary>
		public const BelegTyp Preisanfrage = BelegTyp.FPlanfrage;

		private static readonly Dictionary<BelegTyp, BelegTyp> map = new Dictionary<BelegTyp, BelegTyp> {
			{ BelegTyp.ANGEBOT, BelegTyp.Angebot }, { BelegTyp.AUFTRAG, BelegTyp.Auftrag },
			{ BelegTyp.LIEFERSCHEIN, BelegTyp.Lieferschein }, { BelegTyp.RECHNUNG, BelegTyp.Rechnung },
			{ BelegTyp.GUTSCHRIFT, BelegTyp.Gutschrift }, { BelegTyp.BESTELLUNG, BelegTyp.Bestellung },
			{ BelegTyp.PROFORMA, BelegTyp.Proformarechnung }, { BelegTyp.Proforma, BelegTyp.Proformarechnung },
			{ BelegTyp.Ausgangsrechnung, BelegTyp.Rechnung }, { BelegTyp.EingangsRechnung, BelegTyp.Eingangsrechnung },
			{ BelegTyp.LieferantenGutschrift, BelegTyp.Lieferantengutschrift },
			{ BelegTyp.Verkaufsauftrag, BelegTyp.Auftrag }, { BelegTyp.VKAngebot, BelegTyp.Angebot },
			{ BelegTyp.Verkaufangebot, BelegTyp.Angebot },
			{ BelegTyp.Anfrage, BelegTyp.Preisanfrage }, { BelegTyp.Einkaufsrechnung, BelegTyp.Eingangsrechnung },
			{ BelegTyp.Lieferantenrechnung, BelegTyp.Eingangsrechnung }, { BelegTyp.Einkaufsgutschrift, BelegTyp.Lieferantengutschrift },
			{ BelegTyp.Eingangsgutschrift, BelegTyp.Lieferantengutschrift }, { BelegTyp.Wareneingangsschein, BelegTyp.Wareneingang },
			{ BelegTyp.Wareneinlagerung, BelegTyp.Einlagerung }
		};

		/// <summary>Der Belegtyp, unter dem die Einstellungen (z.B. Druck) dieses Typs abgelegt sind.</summary>
		public static BelegTyp Map(BelegTyp typ)
		{
			BelegTyp ziel;
			return map.TryGetValue(typ, out ziel) ? ziel : typ;
		}

		// je Wert der Name, der in BelegTyp als erster für ihn steht
		private static readonly Dictionary<BelegTyp, string> namen = typeof(BelegTyp).GetFields(BindingFlags.Public | BindingFlags.Static)
			.GroupBy(f => (BelegTyp)f.GetValue(null)).ToDictionary(g => g.Key, g => g.First().Name);

		/// <summary>
		/// Der Name des Typs, unter dem das Programm ihn ablegt und vergleicht (Nummernkreise, Lagerbewegungen, Importe):
		/// der erste, der für seinen Wert steht ("Auftrag", nicht CO_AR_ORDER). ToString nennt für einen Wert mit mehreren
		/// Namen irgendeinen davon, und welchen, ändert sich mit jedem neuen Namen.
		/// </summary>
		public static string TypName(this BelegTyp typ)
		{
			string name;
			return namen.TryGetValue(typ, out name) ? name : typ.ToString();
		}

		private static bool Name(BelegTyp typ, params string[] teile)
		{
			string n = TypName(Map(typ)).ToLowerInvariant();
			foreach (string t in teile)
				if (n.Contains(t.ToLowerInvariant()))
					return true;
			return false;
		}

		public static bool IsEinkaufbeleg(this BelegTyp typ) { return typ != BelegTyp.None && ((int)typ & Einkauf) != 0; }
		public static bool IsLagerbeleg(BelegTyp typ) { return ((int)typ & Lager) != 0 && ((int)typ & Einkauf) == 0; }
		public static bool IsVerkaufbeleg(this BelegTyp typ) { return typ != BelegTyp.None && ((int)typ & (Einkauf | Lager)) == 0; }
		public static bool IsVerkaufBeleg(BelegTyp typ) { return IsVerkaufbeleg(typ); }
		/// <summary>Ob die beiden Belegtypen zu verschiedenen Bereichen (Einkauf, Verkauf, Lager) gehören.</summary>
		public static bool VerschiedeneWaWiBereiche(BelegTyp a, BelegTyp b) { return ((int)a & (Einkauf | Lager)) != ((int)b & (Einkauf | Lager)); }
		public static bool IsHauptbeleg(this BelegTyp typ) { return ((int)Map(typ) & Hauptbeleg) != 0; }
		public static bool IsRechnungsbeleg(this BelegTyp typ) { return ((int)typ & Rechnung) != 0 || Map(typ) == BelegTyp.VKR || Map(typ) == BelegTyp.ER || Name(typ, "rechnung", "rechung", "invoice"); }
		public static bool IsProformarechnung(BelegTyp typ) { return Name(typ, "proforma"); }
		public static bool IsGutschriftbeleg(this BelegTyp typ) { return Name(typ, "gutschrift", "gutschift", "credit"); }
		public static bool IsLieferschein(BelegTyp typ) { return Name(typ, "lieferschein", "deliverynote"); }
		public static bool IsAbrufbeleg(BelegTyp typ) { return Name(typ, "abruf"); }
		public static bool IsStornobeleg(BelegTyp typ) { return Name(typ, "storno"); }
		public static bool IsVorlagebeleg(BelegTyp typ) { return Name(typ, "vorlage"); }
		public static bool IsVerbrauchsbeleg(BelegTyp typ) { return Name(typ, "verbrauch"); }
		public static bool IsBeistellbeleg(BelegTyp typ) { return Name(typ, "beistell"); }
		public static bool IstRüstbeleg(BelegTyp typ) { return Name(typ, "rüst", "ruest"); }
		public static bool IstEinlagerungsbeleg(BelegTyp typ) { return Name(typ, "einlagerung"); }
		public static bool IstRückgabeauftrag(BelegTyp typ) { return Name(typ, "rückgabeauftrag", "rücknahmeauftrag"); }
		public static bool IstRücknahmeauftrag(BelegTyp typ) { return Name(typ, "rücknahmeauftrag"); }
		public static bool IstRetoureauftrag(BelegTyp typ) { return Name(typ, "retourenauftrag", "retoureauftrag"); }
		public static bool IsRetourebeleg(BelegTyp typ) { return Name(typ, "retour", "rückgabe", "rücknahme", "rücklieferung", "rücksend"); }
		public static bool IsRetourebelegVK(BelegTyp typ) { return IsRetourebeleg(typ) && !IsEinkaufbeleg(typ); }
		public static bool IsRetourebelegEK(BelegTyp typ) { return IsRetourebeleg(typ) && IsEinkaufbeleg(typ); }
		public static bool IsWarenrücknahmerückgabe(BelegTyp typ) { return Name(typ, "warenrücknahme", "warenrückgabe"); }
		public static bool IstGAEB_Beleg(BelegTyp typ) { return Name(typ, "gaeb"); }
		public static bool IstGAEB_Beleg(TypSchlüssel typ) { string n = typ.ToString().ToLowerInvariant(); return n.Contains("gaeb") || n.Contains("geab") || typ == TypSchlüssel.Leistungsverzeichnis; }
		/// <summary>Ob eine Steuerschlüsseländerung an einer Position ohne Konsignation auf die Belegkette übergeht: die Belege, an denen die Überführung den Steuersatz prüft (Hauptbelege, Lieferschein, Wareneingang, Rechnungskorrektur, Erlösrechnung), ohne Reparaturen.</summary>
		public static bool IsAktualisierungsbelegNichtKonsignation(this BelegTyp typ) { return typ != BelegTyp.Fremdreparatur && typ != BelegTyp.Reparaturauftrag && (IsHauptbeleg(typ) || typ == BelegTyp.Lieferschein || typ == BelegTyp.Wareneingang || typ == BelegTyp.RechnungsKorrektur || typ == BelegTyp.Erlösrechung); }
		/// <summary>Ob eine Steuerschlüsseländerung an einer Konsignationsposition auf die Belegkette übergeht: Hauptbelege und die Belege, die Konsignationsware bewegen (Lieferschein, Wareneingang); abgerechnet wird Konsignationsware erst über die Konsignationsabrechnung.</summary>
		public static bool IsAktualisierungsbelegKonsignation(this BelegTyp typ) { return typ != BelegTyp.Fremdreparatur && typ != BelegTyp.Reparaturauftrag && (IsHauptbeleg(typ) || typ == BelegTyp.Lieferschein || typ == BelegTyp.Wareneingang); }
		/// <summary>Belege an Kunden werden in der Sprache des Mandanten gedruckt, wenn der Geschäftspartner keine eigene hat.</summary>
		public static bool IsMandantenSprachBeleg(BelegTyp typ) { return IsVerkaufbeleg(typ) || IsLagerbeleg(typ); }
	}
}
