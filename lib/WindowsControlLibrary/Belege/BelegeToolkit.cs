using System;
using System.Collections.Generic;
using System.Text;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Kurze Texte zu Belegtypen und Positionsarten, wie sie in Listen vor der Belegnummer stehen ("RE 4711").
	/// </summary>
	public static class BelegeToolkit
	{
		private static readonly Dictionary<BelegTyp, string> kurzzeichen = new Dictionary<BelegTyp, string> {
			{ BelegTyp.None, "" }, { BelegTyp.Angebot, "AN" }, { BelegTyp.Auftrag, "AU" }, { BelegTyp.Lieferschein, "LS" },
			{ BelegTyp.Rechnung, "RE" }, { BelegTyp.Gutschrift, "GU" }, { BelegTyp.Proformarechnung, "PR" },
			{ BelegTyp.Anfrage, "AF" }, { BelegTyp.Bestellung, "BE" }, { BelegTyp.Wareneingang, "WE" },
			{ BelegTyp.Eingangsrechnung, "ER" }, { BelegTyp.Lieferantengutschrift, "LG" }, { BelegTyp.Rücknahmeauftrag, "RN" },
			{ BelegTyp.Einlagerung, "EL" }, { BelegTyp.Umlagerung, "UL" }, { BelegTyp.Rüstschein, "RS" },
			{ BelegTyp.Kommissionierung, "KO" }, { BelegTyp.Entnahmebeleg, "EN" }
		};

		private static readonly Dictionary<PositionsTyp, string> positionsKürzel = new Dictionary<PositionsTyp, string> {
			{ PositionsTyp.Artikel, "A" }, { PositionsTyp.Lieferantenartikel, "LA" }, { PositionsTyp.Stückliste, "SL" },
			{ PositionsTyp.Text, "T" }, { PositionsTyp.Gebinde, "G" }, { PositionsTyp.Gebindeposition, "GP" },
			{ PositionsTyp.FreierArtikel, "FA" }, { PositionsTyp.Katalogartikel, "KA" }, { PositionsTyp.Kundenbeistellung, "KB" },
			{ PositionsTyp.Lieferantenbeistellung, "LB" }, { PositionsTyp.Versandkosten, "VK" }, { PositionsTyp.Frachtkosten, "FK" },
			{ PositionsTyp.Dienstleistung, "DL" }
		};

		/// <summary>
		/// Wie das Fälligkeitsdatum der Positionen eines Belegs mit Artikel heißt: in Einkaufsbelegen "Der Liefertermin",
		/// in Rechnungen und Gutschriften "Das Fälligkeitsdatum", sonst "Das Lieferdatum".
		/// </summary>
		public static string FälligkeitsdatumMitArtikelBez(BelegTyp typ)
		{
			if (BelegTypen.IsEinkaufbeleg(typ))
				return "Der Liefertermin";
			if (BelegTypen.IsRechnungsbeleg(typ) || BelegTypen.IsGutschriftbeleg(typ))
				return "Das Fälligkeitsdatum";
			return "Das Lieferdatum";
		}

		/// <summary>Die Mehrzahl zu <see cref="FälligkeitsdatumMitArtikelBez"/>: "Liefertermine", "Fälligkeitsdaten" oder "Lieferdaten".</summary>
		public static string FälligkeitsdatumPluralBez(BelegTyp typ)
		{
			if (BelegTypen.IsEinkaufbeleg(typ))
				return "Liefertermine";
			if (BelegTypen.IsRechnungsbeleg(typ) || BelegTypen.IsGutschriftbeleg(typ))
				return "Fälligkeitsdaten";
			return "Lieferdaten";
		}

		/// <summary>
		/// Die Beschriftung des Kopffelds zur Druckeinstellung im Belegtyp: die zweite Belegnummer heißt im
		/// Angebot "Gültig ab" (dort steht der Gültigkeitsbeginn), sonst "Belegnummer 2"; andere Felder haben
		/// keine eigene Beschriftung ("": die Maske blendet das Feld aus).
		/// </summary>
		public static string BelegSpezifischeBezeichnung(this BelegDruckeinstellungen feld, BelegTyp typ)
		{
			if (feld != BelegDruckeinstellungen.Belegnummer2)
				return "";
			if (BelegTypen.Map(typ) == BelegTyp.Angebot)
				return "Gültig ab";
			return "Belegnummer 2";
		}

		/// <summary>Das Kurzzeichen des Belegtyps, z.B. "RE" für Rechnung. Typen ohne eigenes Kurzzeichen
		/// nehmen das des Typs, auf den sie abgebildet werden, sonst die ersten zwei Buchstaben ihres Namens.</summary>
		public static string BelegTypKurzzeichen(BelegTyp typ)
		{
			string kz;
			if (kurzzeichen.TryGetValue(typ, out kz) || kurzzeichen.TryGetValue(BelegTypen.Map(typ), out kz))
				return kz;
			string name = typ.TypName();
			if (name.Length > 0 && char.IsDigit(name[0]))
				return "#" + name;
			return name.Length <= 2 ? name.ToUpperInvariant() : name.Substring(0, 2).ToUpperInvariant();
		}

		public static string BelegTypKurzzeichen(int typ)
		{
			return BelegTypKurzzeichen((BelegTyp)typ);
		}

		/// <summary>Kurzzeichen mit dem Namen des Typs, für Protokolle: "RE (Rechnung)".</summary>
		public static string BelegTypKurzzeichenExt(BelegTyp typ)
		{
			return BelegTypKurzzeichen(typ) + " (" + typ.ToString() + ")";
		}

		/// <summary>Das Kürzel der Positionsart für die Spalte "Typ" der Positionslisten.</summary>
		public static string PositionsTypKürzel(PositionsTyp typ)
		{
			string kz;
			if (positionsKürzel.TryGetValue(typ, out kz))
				return kz;
			string name = typ.ToString();
			return name.Length <= 2 ? name.ToUpperInvariant() : name.Substring(0, 2).ToUpperInvariant();
		}

		public static string PositionsTypKürzel(int typ)
		{
			return PositionsTypKürzel((PositionsTyp)typ);
		}

		/// <summary>Die lesbare Bezeichnung der Positionsart: der Name, an Wortgrenzen getrennt.</summary>
		public static string PositionsTypBezeichnung(PositionsTyp typ)
		{
			string name = typ.ToString().Replace('_', ' ');
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < name.Length; i++) {
				if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
					sb.Append(' ');
				sb.Append(name[i]);
			}
			return sb.ToString();
		}

		public static string PositionsTypBezeichnung(int typ)
		{
			return PositionsTypBezeichnung((PositionsTyp)typ);
		}
	}
}
