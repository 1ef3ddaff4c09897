using System;
using System.Collections.Generic;
using System.Globalization;

namespace WindowsControlLibrary.SpecialControls.Einheiten
{
	/// <summary>
	/// Eine Maßeinheit (Zeile der Tabelle ppseinheit): Bezeichnung, Einheitenzeichen, Kategorie und
	/// der Faktor zur Basiseinheit der Kategorie (Wert in Basiseinheit = Wert * Faktor).
	/// </summary>
	public class Einheit
	{
		private int id;
		private string bezeichnung = "";
		private string bezeichnungMZ = "";
		private string einheitenzeichen = "";
		private decimal faktor = 1m;
		private EinheitKategorie kategorie = EinheitKategorie.Sonstige;
		private bool istStandard;
		private bool istSystem;
		private bool gesperrt;
		private EinheitenTabelle tabelle;

		public Einheit()
		{
		}

		/// <summary>
		/// Eine neue, noch nicht gespeicherte Einheit der Tabelle; Save legt sie an.
		/// </summary>
		public Einheit(EinheitenTabelle tabelle)
		{
			this.tabelle = tabelle;
		}

		internal Einheit(int id, string bezeichnung, string bezeichnungMZ, string einheitenzeichen, decimal faktor, EinheitKategorie kategorie, bool istStandard, bool istSystem, bool gesperrt)
		{
			this.id = id;
			this.bezeichnung = bezeichnung ?? "";
			this.bezeichnungMZ = bezeichnungMZ ?? "";
			this.einheitenzeichen = einheitenzeichen ?? "";
			this.faktor = faktor == 0m ? 1m : faktor;
			this.kategorie = kategorie ?? EinheitKategorie.Sonstige;
			this.istStandard = istStandard;
			this.istSystem = istSystem;
			this.gesperrt = gesperrt;
		}

		public int ID
		{
			get { return id; }
		}

		/// <summary>
		/// Eine fest vergebene Einheit, die das Programm direkt anspricht: Zahl ist ihre ID
		/// (EinheitenTabelle.GetEinheitByID(Einheit.Std_Zeit.Zahl) ist die Stunde).
		/// </summary>
		public sealed class FesteEinheit
		{
			private readonly int zahl;

			internal FesteEinheit(EinheitenTabelle.Enun id)
			{
				zahl = (int)id;
			}

			public int Zahl
			{
				get { return zahl; }
			}
		}

		public static readonly FesteEinheit Sekunden = new FesteEinheit(EinheitenTabelle.Enun.Sekunde);
		public static readonly FesteEinheit Std_Zeit = new FesteEinheit(EinheitenTabelle.Enun.Stunde);

		public string Bezeichnung
		{
			get { return bezeichnung; }
			set { bezeichnung = value ?? ""; }
		}

		/// <summary>
		/// Bezeichnung in der Mehrzahl; leer: die Bezeichnung.
		/// </summary>
		public string BezeichnungMZ
		{
			get { return bezeichnungMZ.Length > 0 ? bezeichnungMZ : bezeichnung; }
			set { bezeichnungMZ = value ?? ""; }
		}

		/// <summary>
		/// Das Einheitenzeichen (z.B. "kg"); mehrere Schreibweisen sind durch ';' getrennt, die
		/// erste ist die angezeigte.
		/// </summary>
		public string Einheitenzeichen
		{
			get { return einheitenzeichen; }
			set { einheitenzeichen = value ?? ""; }
		}

		/// <summary>
		/// Das Einheitenzeichen, wie es gespeichert ist (alle Schreibweisen, durch ";" getrennt).
		/// </summary>
		public string Einheitenzeichen_Raw
		{
			get { return einheitenzeichen; }
		}

		/// <summary>
		/// Der Code der Einheit für die elektronische Rechnung in Kolumbien (ppseinheit.aERechnungKolumbienCode).
		/// </summary>
		public string CodeKolumbien
		{
			get
			{
				object wert = id <= 0 ? null : Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar("SELECT aERechnungKolumbienCode FROM ppseinheit WHERE EinheitID=@id", new DatabaseLibrary.Parameter("id", id));
				return wert == null || wert is DBNull ? "" : wert.ToString();
			}
		}

		/// <summary>
		/// Alle Schreibweisen des Einheitenzeichens, die erste ist die angezeigte.
		/// </summary>
		public List<string> Einheitenzeichen_Liste
		{
			get
			{
				List<string> liste = new List<string>();
				foreach (string s in einheitenzeichen.Split(';'))
					if (s.Trim().Length > 0)
						liste.Add(s.Trim());
				if (liste.Count == 0)
					liste.Add(bezeichnung);
				return liste;
			}
		}

		/// <summary>
		/// Das angezeigte Einheitenzeichen (erste Schreibweise), sonst die Bezeichnung.
		/// </summary>
		public string MatchCode
		{
			get { return Einheitenzeichen_Liste[0]; }
		}

		/// <summary>
		/// Faktor zur Basiseinheit der Kategorie.
		/// </summary>
		public decimal Faktor
		{
			get { return faktor; }
			set { faktor = value; }
		}

		public EinheitKategorie Kategorie
		{
			get { return kategorie; }
			set { kategorie = value ?? EinheitKategorie.Sonstige; }
		}

		/// <summary>
		/// Standardeinheit ihrer Kategorie.
		/// </summary>
		public bool IsDefault
		{
			get { return istStandard; }
			set { istStandard = value; }
		}

		/// <summary>
		/// Vom Programm angelegte Einheit, die nicht gelöscht werden darf.
		/// </summary>
		public bool IsSystem
		{
			get { return istSystem; }
		}

		public bool Gesperrt
		{
			get { return gesperrt; }
			set { gesperrt = value; }
		}

		/// <summary>
		/// Ob ein Wert dieser Einheit in die andere umgerechnet werden kann (gleiche Kategorie).
		/// </summary>
		public bool IstUmrechenbarIn(Einheit andere)
		{
			return andere != null && EinheitKategorie.SindGleich(kategorie, andere.kategorie);
		}

		/// <summary>
		/// Rechnet einen Wert dieser Einheit in die Zieleinheit um.
		/// </summary>
		public decimal Umrechnen(decimal wert, Einheit ziel)
		{
			if (ziel == null || ziel.id == id)
				return wert;
			if (!IstUmrechenbarIn(ziel))
				throw new InvalidOperationException(string.Format("Die Einheit {0} kann nicht in {1} umgerechnet werden.", bezeichnung, ziel.bezeichnung));
			return wert * faktor / ziel.faktor;
		}

		/// <summary>
		/// Speichert die Einheit in der Tabelle ppseinheit (neu: legt sie an und nimmt sie in die
		/// Einheitentabelle auf).
		/// </summary>
		public void Save()
		{
			bool neu = id == 0;
			id = EinheitenTabelle.Speichern(this);
			if (neu)
				EinheitenTabelle.Aufnehmen(this);
		}

		public override string ToString()
		{
			return bezeichnung;
		}

		public override bool Equals(object obj)
		{
			Einheit andere = obj as Einheit;
			if (andere == null)
				return false;
			if (id == 0 || andere.id == 0)
				return ReferenceEquals(this, andere);
			return id == andere.id;
		}

		public override int GetHashCode()
		{
			return id;
		}
	}
}
