using System;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Eine Rolle (ein Programmbereich), an der ein Benutzer Rechte (RoleAccess) hat. Der Code ist
	/// zweistellig hexadezimal wie die Rollen, die der Programmcode als Text nennt ("41"), und
	/// zugleich der Index des Rechte-Bytes in user.blobRollenRechte; überall, wo eine Rolle als
	/// Text erwartet wird (User.RolePermission, Formularbasen), steht die Rolle für ihren Code.
	/// Rolle.Null ist keine Rolle: sie schützt nichts.
	/// Die Codes folgen den Stellen, an denen ältere Fassungen derselben Formulare den Code als
	/// Text nennen (z.B. LeiharbeiterFormular "A9".."AF", BetriebskalendarFormular "B8".."BD",
	/// LieferantenFormular "08"/"09"/"C7"/"C8", Personal-Admin "1D"); die Mitarbeiter-Reiter
	/// A3/A4/A5/A8, Kunden-Faktura C6, Artikel 0A und die Bewerber-Reiter 9B..9F sind danach gesetzt.
	/// </summary>
	public sealed class Rolle
	{
		private readonly string code;
		private readonly string name;

		private Rolle(string Code, string Name)
		{
			code = Code;
			name = Name;
		}

		/// <summary>Code der Rolle ("00".."FF"), Index ihres Bytes in user.blobRollenRechte.</summary>
		public string Code
		{
			get { return code; }
		}

		/// <summary>Anzeigename der Rolle.</summary>
		public string Name
		{
			get { return name; }
		}

		public override string ToString()
		{
			return code;
		}

		public static implicit operator string(Rolle Rolle)
		{
			return Rolle == null ? "" : Rolle.code;
		}

		/// <summary>
		/// Eine Rolle aus ihrem Code (z.B. "41"), wo eine Rolle erwartet wird.
		/// </summary>
		public static implicit operator Rolle(string Code)
		{
			return string.IsNullOrEmpty(Code) ? Null : new Rolle(Code, Code);
		}

		/// <summary>
		/// Die erste der Rollen, an der der angemeldete Benutzer ein Recht hat; hat er keines, die
		/// erste Rolle (deren Prüfung dann scheitert), ohne Rollen Rolle.Null.
		/// </summary>
		public static Rolle GetValidRole(Rolle[] Rollen)
		{
			if (Rollen == null || Rollen.Length == 0)
				return Null;
			User user = User.Current;
			if (user != null)
			{
				foreach (Rolle r in Rollen)
				{
					if (r != null && user.IsInRole(r.code))
						return r;
				}
			}
			return Rollen[0] ?? Null;
		}

		public static readonly Rolle Null = new Rolle("", "");
		public static readonly Rolle Personal_Admin = new Rolle("1D", "Personal / Admin");
		public static readonly Rolle Personal_Bewerber_Dokumente = new Rolle("9B", "Personal / Bewerber Dokumente");
		public static readonly Rolle Personal_Bewerber_Kontakte = new Rolle("9E", "Personal / Bewerber Kontakte");
		public static readonly Rolle Personal_Bewerber_Planung = new Rolle("9C", "Personal / Bewerber Planung");
		public static readonly Rolle Personal_Bewerber_Vertrauliches = new Rolle("9F", "Personal / Bewerber Vertrauliches");
		public static readonly Rolle Personal_Fremdpersonal = new Rolle("32", "Personal / Fremdpersonal");
		public static readonly Rolle Personal_Fremdpersonal_Dokumente = new Rolle("AF", "Personal / Fremdpersonal Dokumente");
		public static readonly Rolle Personal_Fremdpersonal_Faktura = new Rolle("AB", "Personal / Fremdpersonal Faktura");
		public static readonly Rolle Personal_Fremdpersonal_Fremdpersonal = new Rolle("A9", "Personal / Fremdpersonal Fremdpersonal");
		public static readonly Rolle Personal_Fremdpersonal_Kontakte = new Rolle("AC", "Personal / Fremdpersonal Kontakte");
		public static readonly Rolle Personal_Fremdpersonal_Planung = new Rolle("AA", "Personal / Fremdpersonal Planung");
		public static readonly Rolle Personal_Fremdpersonal_Vertrauliches = new Rolle("AD", "Personal / Fremdpersonal Vertrauliches");
		public static readonly Rolle Personal_Mitarbeiter = new Rolle("31", "Personal / Mitarbeiter");
		public static readonly Rolle Personal_Mitarbeiter_Dokumente = new Rolle("A8", "Personal / Mitarbeiter Dokumente");
		public static readonly Rolle Personal_Mitarbeiter_Faktura = new Rolle("A4", "Personal / Mitarbeiter Faktura");
		public static readonly Rolle Personal_Mitarbeiter_Kontakte = new Rolle("A5", "Personal / Mitarbeiter Kontakte");
		public static readonly Rolle Personal_Mitarbeiter_Personal = new Rolle("A2", "Personal / Mitarbeiter Personal");
		public static readonly Rolle Personal_Mitarbeiter_Planung = new Rolle("A3", "Personal / Mitarbeiter Planung");
		public static readonly Rolle Personal_Mitarbeiter_Vertrauliches = new Rolle("A6", "Personal / Mitarbeiter Vertrauliches");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell = new Rolle("B8", "Personal / Schichtplanung Schichtmodell");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Abweichungen = new Rolle("BC", "Personal / Schichtplanung Schichtmodell Abweichungen");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Definition = new Rolle("BB", "Personal / Schichtplanung Schichtmodell Definition");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Übersicht = new Rolle("BD", "Personal / Schichtplanung Schichtmodell Übersicht");
		public static readonly Rolle WaWi_Einkauf_Hersteller = new Rolle("09", "WaWi / Einkauf Hersteller");
		public static readonly Rolle WaWi_Einkauf_Hersteller_Faktura = new Rolle("C8", "WaWi / Einkauf Hersteller Faktura");
		public static readonly Rolle WaWi_Einkauf_Lieferanten = new Rolle("08", "WaWi / Einkauf Lieferanten");
		public static readonly Rolle WaWi_Einkauf_Lieferanten_Faktura = new Rolle("C7", "WaWi / Einkauf Lieferanten Faktura");
		public static readonly Rolle WaWi_Lager_Artikel = new Rolle("0A", "WaWi / Lager Artikel");
		public static readonly Rolle WaWi_Verkauf_Kunden = new Rolle("10", "WaWi / Verkauf Kunden");
		public static readonly Rolle WaWi_Verkauf_Kunden_Faktura = new Rolle("C6", "WaWi / Verkauf Kunden Faktura");
	}
}
