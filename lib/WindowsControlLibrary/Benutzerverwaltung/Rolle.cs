using System;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Eine Rolle (ein Programmbereich), an der ein Benutzer Rechte (RoleAccess) hat. Der Code ist
	/// der Schlüssel der Rolle in userrechte.aRolle; überall, wo eine Rolle als Text erwartet wird
	/// (User.RolePermission, Formularbasen), steht die Rolle für ihren Code. Rolle.Null ist keine
	/// Rolle: sie schützt nichts.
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

		/// <summary>Schlüssel der Rolle in userrechte.aRolle.</summary>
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
		public static readonly Rolle Personal_Admin = new Rolle("Personal_Admin", "Personal / Admin");
		public static readonly Rolle Personal_Bewerber_Dokumente = new Rolle("Personal_Bewerber_Dokumente", "Personal / Bewerber Dokumente");
		public static readonly Rolle Personal_Bewerber_Kontakte = new Rolle("Personal_Bewerber_Kontakte", "Personal / Bewerber Kontakte");
		public static readonly Rolle Personal_Bewerber_Planung = new Rolle("Personal_Bewerber_Planung", "Personal / Bewerber Planung");
		public static readonly Rolle Personal_Bewerber_Vertrauliches = new Rolle("Personal_Bewerber_Vertrauliches", "Personal / Bewerber Vertrauliches");
		public static readonly Rolle Personal_Fremdpersonal = new Rolle("Personal_Fremdpersonal", "Personal / Fremdpersonal");
		public static readonly Rolle Personal_Fremdpersonal_Dokumente = new Rolle("Personal_Fremdpersonal_Dokumente", "Personal / Fremdpersonal Dokumente");
		public static readonly Rolle Personal_Fremdpersonal_Faktura = new Rolle("Personal_Fremdpersonal_Faktura", "Personal / Fremdpersonal Faktura");
		public static readonly Rolle Personal_Fremdpersonal_Fremdpersonal = new Rolle("Personal_Fremdpersonal_Fremdpersonal", "Personal / Fremdpersonal Fremdpersonal");
		public static readonly Rolle Personal_Fremdpersonal_Kontakte = new Rolle("Personal_Fremdpersonal_Kontakte", "Personal / Fremdpersonal Kontakte");
		public static readonly Rolle Personal_Fremdpersonal_Planung = new Rolle("Personal_Fremdpersonal_Planung", "Personal / Fremdpersonal Planung");
		public static readonly Rolle Personal_Fremdpersonal_Vertrauliches = new Rolle("Personal_Fremdpersonal_Vertrauliches", "Personal / Fremdpersonal Vertrauliches");
		public static readonly Rolle Personal_Mitarbeiter = new Rolle("Personal_Mitarbeiter", "Personal / Mitarbeiter");
		public static readonly Rolle Personal_Mitarbeiter_Dokumente = new Rolle("Personal_Mitarbeiter_Dokumente", "Personal / Mitarbeiter Dokumente");
		public static readonly Rolle Personal_Mitarbeiter_Faktura = new Rolle("Personal_Mitarbeiter_Faktura", "Personal / Mitarbeiter Faktura");
		public static readonly Rolle Personal_Mitarbeiter_Kontakte = new Rolle("Personal_Mitarbeiter_Kontakte", "Personal / Mitarbeiter Kontakte");
		public static readonly Rolle Personal_Mitarbeiter_Personal = new Rolle("Personal_Mitarbeiter_Personal", "Personal / Mitarbeiter Personal");
		public static readonly Rolle Personal_Mitarbeiter_Planung = new Rolle("Personal_Mitarbeiter_Planung", "Personal / Mitarbeiter Planung");
		public static readonly Rolle Personal_Mitarbeiter_Vertrauliches = new Rolle("Personal_Mitarbeiter_Vertrauliches", "Personal / Mitarbeiter Vertrauliches");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell = new Rolle("Personal_Schichtplanung_Schichtmodell", "Personal / Schichtplanung Schichtmodell");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Abweichungen = new Rolle("Personal_Schichtplanung_Schichtmodell_Abweichungen", "Personal / Schichtplanung Schichtmodell Abweichungen");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Definition = new Rolle("Personal_Schichtplanung_Schichtmodell_Definition", "Personal / Schichtplanung Schichtmodell Definition");
		public static readonly Rolle Personal_Schichtplanung_Schichtmodell_Übersicht = new Rolle("Personal_Schichtplanung_Schichtmodell_Übersicht", "Personal / Schichtplanung Schichtmodell Übersicht");
		public static readonly Rolle WaWi_Einkauf_Hersteller = new Rolle("WaWi_Einkauf_Hersteller", "WaWi / Einkauf Hersteller");
		public static readonly Rolle WaWi_Einkauf_Hersteller_Faktura = new Rolle("WaWi_Einkauf_Hersteller_Faktura", "WaWi / Einkauf Hersteller Faktura");
		public static readonly Rolle WaWi_Einkauf_Lieferanten = new Rolle("WaWi_Einkauf_Lieferanten", "WaWi / Einkauf Lieferanten");
		public static readonly Rolle WaWi_Einkauf_Lieferanten_Faktura = new Rolle("WaWi_Einkauf_Lieferanten_Faktura", "WaWi / Einkauf Lieferanten Faktura");
		public static readonly Rolle WaWi_Lager_Artikel = new Rolle("WaWi_Lager_Artikel", "WaWi / Lager Artikel");
		public static readonly Rolle WaWi_Verkauf_Kunden = new Rolle("WaWi_Verkauf_Kunden", "WaWi / Verkauf Kunden");
		public static readonly Rolle WaWi_Verkauf_Kunden_Faktura = new Rolle("WaWi_Verkauf_Kunden_Faktura", "WaWi / Verkauf Kunden Faktura");
	}
}
