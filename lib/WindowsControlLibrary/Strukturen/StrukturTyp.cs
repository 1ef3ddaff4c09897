using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Strukturen
{
	/// <summary>
	/// Die Strukturbäume der Tabelle strukturtyp: jeder Eintrag ist ein Wurzelknoten (ID = StrukturTypID = root),
	/// unter dem die Typen und Untertypen z.B. der Maschinen oder Werkzeuge als verschachtelte Menge (lft/rgt) stehen.
	/// </summary>
	public class StrukturTyp : EnumWrapper
	{
		private StrukturTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static StrukturTyp GetByID(int id)
		{
			return (StrukturTyp)EnumWrapper.GetByID(typeof(StrukturTyp), id);
		}

		public static StrukturTyp[] GetValues()
		{
			return (StrukturTyp[])EnumWrapper.GetValues(typeof(StrukturTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator StrukturTyp(int id)
		{
			return GetByID(id);
		}

		/// <summary>Die ID des Wurzelknotens in der Tabelle strukturtyp.</summary>
		public static explicit operator int(StrukturTyp typ)
		{
			return typ.ID;
		}

		/// <summary>Gleiche Einträge unter den Namen, die manche Aufrufer verwenden.</summary>
		public static StrukturTyp Werkzeug { get { return Werkzeuge; } }
		public static StrukturTyp Mitarbeiter { get { return Arbeitskraft; } }
		public static StrukturTyp MASCHINE { get { return Maschine; } }
		public static StrukturTyp MaschinenPool { get { return Maschinenpool; } }
		public static StrukturTyp AKGruppe { get { return Arbeitskraftgruppe; } }
		public static StrukturTyp AK { get { return Arbeitskraft; } }
		public static StrukturTyp RWerkzeuge { get { return Werkzeuge; } }
		public static StrukturTyp Personalpool { get { return Arbeitskraftpool; } }
		public static StrukturTyp Personengruppe { get { return Arbeitskraftgruppe; } }
		public static StrukturTyp Bereich { get { return Werkbereich; } }

		public static readonly StrukturTyp Material = new StrukturTyp(1, "Material");
		public static readonly StrukturTyp Werkzeuge = new StrukturTyp(2, "Werkzeuge");
		public static readonly StrukturTyp Maschine = new StrukturTyp(3, "Maschinen");
		public static readonly StrukturTyp Arbeitskraft = new StrukturTyp(4, "Arbeitskräfte");
		public static readonly StrukturTyp Maschinenpool = new StrukturTyp(5, "Maschinenpools");
		public static readonly StrukturTyp Arbeitskraftpool = new StrukturTyp(6, "Arbeitskraftpools");
		public static readonly StrukturTyp Arbeitskraftgruppe = new StrukturTyp(7, "Arbeitskraftgruppen");
		public static readonly StrukturTyp Werkbereich = new StrukturTyp(8, "Werkbereiche");
		public static readonly StrukturTyp Betriebskalender = new StrukturTyp(9, "Betriebskalender");
		public static readonly StrukturTyp Arbeitsgang = new StrukturTyp(10, "Arbeitsgänge");
		public static readonly StrukturTyp Nutzungskategorien = new StrukturTyp(11, "Nutzungskategorien");
		public static readonly StrukturTyp MaschinenPosition = new StrukturTyp(12, "Maschinenpositionen");
		public static readonly StrukturTyp MaschinenKonfiguration = new StrukturTyp(13, "Maschinenkonfigurationen");
		public static readonly StrukturTyp MaschinenGruppe = new StrukturTyp(14, "Maschinengruppen");
		public static readonly StrukturTyp Industriekalender = new StrukturTyp(15, "Industriekalender");
		public static readonly StrukturTyp MaschinenTypen = new StrukturTyp(16, "Maschinentypen");
		public static readonly StrukturTyp Arbeitsplatz = new StrukturTyp(17, "Arbeitsplätze");
		public static readonly StrukturTyp Abteilung = new StrukturTyp(18, "Abteilungen");
	}
}
