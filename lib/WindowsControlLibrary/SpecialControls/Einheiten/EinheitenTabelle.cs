using System;
using System.Collections;
using System.Collections.Generic;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Die Maßeinheiten des Mandanten (Tabelle ppseinheit), beim ersten Zugriff aus der Datenbank
	/// geladen und danach zwischengespeichert. Liefert die Datenbank keine Einheiten (leere
	/// Datenbank), gelten die Standardeinheiten mit den IDs, die das Programm fest verwendet
	/// (11 Sekunde, 12 Minute, 13 Stunde, 14 Tag, 19 kg, 32 Stück …).
	/// </summary>
	public partial class EinheitenTabelle
	{
		private static readonly object sperre = new object();
		private static EinheitenTabelle instanz;

		private readonly List<Einheit> einheiten = new List<Einheit>();
		private readonly Dictionary<int, Einheit> nachID = new Dictionary<int, Einheit>();

		/// <summary>
		/// Fest vergebene IDs von Einheiten, die das Programm direkt anspricht.
		/// </summary>
		public enum Enun
		{
			Meter = 6,
			Kilometer = 7,
			Sekunde = 11,
			Minute = 12,
			Stunde = 13,
			Tag = 14,
			Kilogramm = 19,
			Tonne = 20,
			Quadratmeter = 23,
			Liter = 29,
			Stück = 32,
		}

		private EinheitenTabelle()
		{
		}

		/// <summary>
		/// Die geladene Einheitentabelle.
		/// </summary>
		public static EinheitenTabelle GetEinheiten()
		{
			lock (sperre)
			{
				if (instanz == null)
				{
					EinheitenTabelle neu = new EinheitenTabelle();
					List<Einheit> geladen = new List<Einheit>();
					LadenAusDatenbank(geladen);
					if (geladen.Count == 0)
						geladen.AddRange(Standardeinheiten());
					foreach (Einheit e in geladen)
						neu.Hinzufuegen(e);
					instanz = neu;
				}
				return instanz;
			}
		}

		/// <summary>
		/// Verwirft den Zwischenspeicher; der nächste Zugriff lädt die Einheiten neu.
		/// </summary>
		public static void Neuladen()
		{
			lock (sperre)
			{
				instanz = null;
			}
		}

		/// <summary>
		/// Die leere Einheit (ID 0) für Werte ohne Einheit.
		/// </summary>
		public static readonly Einheit LeereEinheit = new Einheit(0, "", "", "", 1m, EinheitKategorie.Sonstige, false, true, false);

		public static Einheit GetEinheitByID(int id)
		{
			Einheit e;
			if (GetEinheiten().nachID.TryGetValue(id, out e))
				return e;
			return null;
		}

		public static Einheit GetEinheitByID(uint id)
		{
			return GetEinheitByID((int)id);
		}

		/// <summary>
		/// Sucht die Einheit nach Einheitenzeichen (jede Schreibweise), sonst nach Bezeichnung;
		/// Groß-/Kleinschreibung zählt nur, wenn es sonst mehrdeutig wäre.
		/// </summary>
		public static Einheit GetEinheitByMatchCode(string matchCode)
		{
			Einheit e = GetEinheitByMatchCodeAndNothingMore(matchCode);
			if (e == null)
				e = GetEinheitByBezeichnung(matchCode);
			return e;
		}

		/// <summary>
		/// Sucht die Einheit nur nach Einheitenzeichen.
		/// </summary>
		public static Einheit GetEinheitByMatchCodeAndNothingMore(string matchCode)
		{
			if (matchCode == null)
				return null;
			string gesucht = matchCode.Trim();
			Einheit ohneGroß = null;
			foreach (Einheit e in GetEinheiten().einheiten)
			{
				foreach (string zeichen in e.Einheitenzeichen_Liste)
				{
					if (zeichen == gesucht)
						return e;
					if (ohneGroß == null && string.Equals(zeichen, gesucht, StringComparison.OrdinalIgnoreCase))
						ohneGroß = e;
				}
			}
			return ohneGroß;
		}

		public static Einheit GetEinheitByBezeichnung(string bezeichnung)
		{
			if (bezeichnung == null)
				return null;
			string gesucht = bezeichnung.Trim();
			foreach (Einheit e in GetEinheiten().einheiten)
				if (string.Equals(e.Bezeichnung, gesucht, StringComparison.OrdinalIgnoreCase) || string.Equals(e.BezeichnungMZ, gesucht, StringComparison.OrdinalIgnoreCase))
					return e;
			return null;
		}

		/// <summary>
		/// Die Standardeinheit der Kategorie (bDefault), sonst die mit dem Faktor 1, sonst die erste.
		/// </summary>
		public static Einheit GetStandardEinheit(EinheitKategorie kategorie)
		{
			Einheit basis = null;
			Einheit erste = null;
			foreach (Einheit e in GetEinheitenByKategorie(kategorie))
			{
				if (e.IsDefault)
					return e;
				if (basis == null && e.Faktor == 1m)
					basis = e;
				if (erste == null)
					erste = e;
			}
			return basis ?? erste;
		}

		/// <summary>
		/// Die Einheiten einer Kategorie als ArrayList (die Aufrufer füllen damit Auswahllisten).
		/// </summary>
		public static ArrayList GetEinheitenByKategorie(EinheitKategorie kategorie)
		{
			return new ArrayList(EinheitenDerKategorie(kategorie));
		}

		internal static List<Einheit> EinheitenDerKategorie(EinheitKategorie kategorie)
		{
			List<Einheit> liste = new List<Einheit>();
			foreach (Einheit e in GetEinheiten().einheiten)
				if (EinheitKategorie.SindGleich(e.Kategorie, kategorie))
					liste.Add(e);
			return liste;
		}

		public static List<Einheit> GetAllEinheiten()
		{
			return new List<Einheit>(GetEinheiten().einheiten);
		}

		public static Einheit GetKubikmeter()
		{
			Einheit e = GetEinheitByMatchCodeAndNothingMore("m³");
			if (e == null)
				e = GetEinheitByMatchCodeAndNothingMore("m3");
			return e ?? GetEinheitByBezeichnung("Kubikmeter");
		}

		/// <summary>
		/// Die Zeiteinheiten nach Größe (kleinste zuerst).
		/// </summary>
		internal static List<Einheit> Zeiteinheiten()
		{
			List<Einheit> liste = EinheitenDerKategorie(EinheitKategorie.Zeit);
			liste.Sort((a, b) => a.Faktor.CompareTo(b.Faktor));
			return liste;
		}

		internal static void Aufnehmen(Einheit e)
		{
			GetEinheiten().Hinzufuegen(e);
		}

		/// <summary>
		/// Schreibt die Einheit in die Datenbank und liefert ihre ID.
		/// </summary>
		internal static int Speichern(Einheit e)
		{
			int id = e.ID;
			SpeichernInDatenbank(e, ref id);
			if (id == 0)
			{
				// Ohne Datenbank: eine freie ID im Zwischenspeicher vergeben.
				foreach (Einheit vorhanden in GetEinheiten().einheiten)
					id = Math.Max(id, vorhanden.ID);
				id++;
			}
			return id;
		}

		private void Hinzufuegen(Einheit e)
		{
			if (nachID.ContainsKey(e.ID))
				return;
			einheiten.Add(e);
			nachID[e.ID] = e;
		}

		/// <summary>
		/// Liest die Einheiten aus der Tabelle ppseinheit (EinheitenTabelle.Datenbank.cs).
		/// </summary>
		static partial void LadenAusDatenbank(List<Einheit> liste);

		/// <summary>
		/// Legt die Einheit in ppseinheit an oder ändert sie; setzt bei neuen Einheiten die ID.
		/// </summary>
		static partial void SpeichernInDatenbank(Einheit einheit, ref int id);

		private static List<Einheit> Standardeinheiten()
		{
			return new List<Einheit>
			{
				new Einheit(4, "Millimeter", "Millimeter", "mm", 0.001m, EinheitKategorie.Länge, false, true, false),
				new Einheit(5, "Zentimeter", "Zentimeter", "cm", 0.01m, EinheitKategorie.Länge, false, true, false),
				new Einheit(6, "Meter", "Meter", "m", 1m, EinheitKategorie.Länge, true, true, false),
				new Einheit(7, "Kilometer", "Kilometer", "km", 1000m, EinheitKategorie.Länge, false, true, false),
				new Einheit(11, "Sekunde", "Sekunden", "s;sek", 1m, EinheitKategorie.Zeit, false, true, false),
				new Einheit(12, "Minute", "Minuten", "min", 60m, EinheitKategorie.Zeit, true, true, false),
				new Einheit(13, "Stunde", "Stunden", "h;Std", 3600m, EinheitKategorie.Zeit, false, true, false),
				new Einheit(14, "Tag", "Tage", "d;Tg", 86400m, EinheitKategorie.Zeit, false, true, false),
				new Einheit(15, "Woche", "Wochen", "Wo", 604800m, EinheitKategorie.Zeit, false, true, false),
				new Einheit(18, "Gramm", "Gramm", "g", 0.001m, EinheitKategorie.Gewicht, false, true, false),
				new Einheit(19, "Kilogramm", "Kilogramm", "kg", 1m, EinheitKategorie.Gewicht, true, true, false),
				new Einheit(20, "Tonne", "Tonnen", "t", 1000m, EinheitKategorie.Gewicht, false, true, false),
				new Einheit(23, "Quadratmeter", "Quadratmeter", "m²;m2;qm", 1m, EinheitKategorie.Fläche, true, true, false),
				new Einheit(29, "Liter", "Liter", "l", 0.001m, EinheitKategorie.Volumen, false, true, false),
				new Einheit(30, "Kubikmeter", "Kubikmeter", "m³;m3", 1m, EinheitKategorie.Volumen, true, true, false),
				new Einheit(32, "Stück", "Stück", "Stk;St", 1m, EinheitKategorie.Menge, true, true, false),
			};
		}
	}
}
