using System;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Die Strukturbäume (Wurzelknoten der Tabelle strukturtyp, StrukturTypID = ID) und zugleich
	/// die Ressourcenarten (typID der Tabelle ressourcenheader: 2 Werkzeug, 3 Maschine,
	/// 4 Arbeitskraft; 4, 5 und 7 sind die Personalarten). Eine typsichere Aufzählung: GetByID
	/// liefert den Wert zu einer ID aus der Datenbank, (int) und (StrukturTyp) wandeln wie bei
	/// einer enum. Namen, die auf denselben Wert verweisen, bezeichnen dieselbe Art so, wie sie in
	/// den Masken stehen.
	/// </summary>
	[Serializable]
	public class StrukturTyp : EnumWrapper
	{
		private StrukturTyp(int id, string bezeichnung) : base(id, bezeichnung)
		{
		}

		/// <summary>
		/// Der Wert mit der ID "id", null wenn es keinen gibt.
		/// </summary>
		public static StrukturTyp GetByID(int id)
		{
			return (StrukturTyp)EnumWrapper.GetByID(typeof(StrukturTyp), id);
		}

		public static StrukturTyp[] GetValues()
		{
			return (StrukturTyp[])EnumWrapper.GetValues(typeof(StrukturTyp));
		}

		/// <summary>
		/// Die ID (der Wert in der Datenbank); null ergibt 0 (Keine).
		/// </summary>
		public static explicit operator int(StrukturTyp typ)
		{
			return ReferenceEquals(typ, null) ? 0 : typ.ID;
		}

		/// <summary>
		/// Der Wert zur ID aus der Datenbank; eine unbekannte ID ergibt null.
		/// </summary>
		public static explicit operator StrukturTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly StrukturTyp Keine = new StrukturTyp(0, Sprachtools.Translate("Keine"));
		public static readonly StrukturTyp Material = new StrukturTyp(1, Sprachtools.Translate("Material"));

		public static readonly StrukturTyp Werkzeuge = new StrukturTyp(2, Sprachtools.Translate("Werkzeug"));
		public static readonly StrukturTyp Werkzeug = Werkzeuge;
		public static readonly StrukturTyp RWerkzeuge = Werkzeuge;

		public static readonly StrukturTyp Maschine = new StrukturTyp(3, Sprachtools.Translate("Maschine"));
		public static readonly StrukturTyp MASCHINE = Maschine;
		public static readonly StrukturTyp Maschiene = Maschine;

		public static readonly StrukturTyp Arbeitskraft = new StrukturTyp(4, Sprachtools.Translate("Arbeitskraft"));
		public static readonly StrukturTyp AK = Arbeitskraft;
		public static readonly StrukturTyp Mitarbeiter = Arbeitskraft;
		public static readonly StrukturTyp Personal = Arbeitskraft;
		public static readonly StrukturTyp Arbeitskräfte = Arbeitskraft;

		public static readonly StrukturTyp Arbeitskraftpool = new StrukturTyp(5, Sprachtools.Translate("Arbeitskraftpool"));
		public static readonly StrukturTyp Personalpool = Arbeitskraftpool;

		public static readonly StrukturTyp Maschinenpool = new StrukturTyp(6, Sprachtools.Translate("Maschinenpool"));
		public static readonly StrukturTyp MaschinenPool = Maschinenpool;

		public static readonly StrukturTyp Arbeitskraftgruppe = new StrukturTyp(7, Sprachtools.Translate("Arbeitskraftgruppe"));
		public static readonly StrukturTyp AKGruppe = Arbeitskraftgruppe;
		public static readonly StrukturTyp Personengruppe = Arbeitskraftgruppe;
		public static readonly StrukturTyp Gruppe = Arbeitskraftgruppe;

		public static readonly StrukturTyp Werkbereich = new StrukturTyp(8, Sprachtools.Translate("Werkbereich"));
		public static readonly StrukturTyp Bereich = Werkbereich;

		public static readonly StrukturTyp Betriebskalender = new StrukturTyp(9, Sprachtools.Translate("Betriebskalender"));
		public static readonly StrukturTyp Arbeitsgang = new StrukturTyp(10, Sprachtools.Translate("Arbeitsgang"));
		public static readonly StrukturTyp Nutzungskategorien = new StrukturTyp(11, Sprachtools.Translate("Nutzungskategorien"));
		public static readonly StrukturTyp MaschinenPosition = new StrukturTyp(12, Sprachtools.Translate("Maschinenposition"));
		public static readonly StrukturTyp MaschinenKonfiguration = new StrukturTyp(13, Sprachtools.Translate("Maschinenkonfiguration"));
		public static readonly StrukturTyp MaschinenGruppe = new StrukturTyp(14, Sprachtools.Translate("Maschinengruppe"));
		public static readonly StrukturTyp Industriekalender = new StrukturTyp(15, Sprachtools.Translate("Industriekalender"));
		public static readonly StrukturTyp MaschinenTypen = new StrukturTyp(16, Sprachtools.Translate("Maschinentypen"));
		public static readonly StrukturTyp Arbeitsplatz = new StrukturTyp(17, Sprachtools.Translate("Arbeitsplatz"));
		public static readonly StrukturTyp Abteilung = new StrukturTyp(18, Sprachtools.Translate("Abteilung"));

		// Weitere Ressourcenarten eines Werkbereichs (ressourcenheader.typID).
		public static readonly StrukturTyp Teilbereich = new StrukturTyp(19, Sprachtools.Translate("Teilbereich"));
		public static readonly StrukturTyp SonstigeRessource = new StrukturTyp(20, Sprachtools.Translate("Sonstige Ressource"));
		public static readonly StrukturTyp ArbeitskraftPosition = new StrukturTyp(21, Sprachtools.Translate("Arbeitskraftposition"));
		public static readonly StrukturTyp Schichtarbeiter = new StrukturTyp(22, Sprachtools.Translate("Schichtarbeiter"));

		// Die Ressourcentypen, die der Import der Arbeitsgänge zur Wahl stellt, und die Bäume der
		// Ressourcenpicker (Ressource: jede Ressource; Team, allgemein: Gruppierungen der Mitarbeiter).
		public static readonly StrukturTyp Ressource = new StrukturTyp(23, Sprachtools.Translate("Ressource"));
		public static readonly StrukturTyp RessourceGruppe = new StrukturTyp(24, Sprachtools.Translate("Ressourcengruppe"));
		public static readonly StrukturTyp RessourceRaum = new StrukturTyp(25, Sprachtools.Translate("Ressourcenraum"));
		public static readonly StrukturTyp WerkzeugRaum = new StrukturTyp(26, Sprachtools.Translate("Werkzeugraum"));
		public static readonly StrukturTyp Team = new StrukturTyp(27, Sprachtools.Translate("Team"));
		public static readonly StrukturTyp allgemein = new StrukturTyp(28, Sprachtools.Translate("allgemein"));

		// Die Typbäume der Suchmasken (Unterlagen der Arbeitskräfte, Typen der Maschinen und Werkzeuge).
		public static readonly StrukturTyp Unterlagen = new StrukturTyp(29, Sprachtools.Translate("Unterlagen"));
		public static readonly StrukturTyp RessourcenTyp = new StrukturTyp(30, Sprachtools.Translate("Ressourcentyp"));
		public static readonly StrukturTyp WerkzeugTyp = new StrukturTyp(31, Sprachtools.Translate("Werkzeugtyp"));

		// Die Namen, unter denen der Kalkulator die Ressourcenarten (eTyp der Kalkulationsgrundlagen: der Typ der
		// Ressource) rechnet: Spontanperson, GenaueMaschine und GenauePerson als Lohn, die anderen als Maschine.
		public static readonly StrukturTyp Spontanperson = Arbeitskraft;
		public static readonly StrukturTyp Spontanmaschine = Maschine;
		public static readonly StrukturTyp Springer = Maschinenpool;
		public static readonly StrukturTyp GenauePerson = Arbeitskraftgruppe;
		public static readonly StrukturTyp GenaueMaschine = Arbeitskraftpool;
		public static readonly StrukturTyp GenauerSpringer = Werkzeuge;
		public static readonly StrukturTyp PersonalEinsatz = new StrukturTyp(38, Sprachtools.Translate("Personaleinsatz"));

		// Die Namen der Ressourcenarten, wie sie die Fertigungsauftragsmatrix führt.
		public static readonly StrukturTyp StrukturTypRessourceMaschine = Maschine;
		public static readonly StrukturTyp StrukturTypRessourceMitarbeiter = Arbeitskraft;
		public static readonly StrukturTyp StrukturTypRessourceLohn = Arbeitskraftpool;
		public static readonly StrukturTyp StrukturTypRessourceMasch = Maschinenpool;
		public static readonly StrukturTyp StrukturTypRessourceWerkzeug = Werkzeuge;
		public static readonly StrukturTyp StrukturTypRessourceArbeitskraftgruppe = Arbeitskraftgruppe;
	}
}
