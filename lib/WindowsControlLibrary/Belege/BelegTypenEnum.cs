using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Belegtypen zum Auswählen (Combo-Boxen der Suchpanel und Einrichtung): je ein Eintrag mit
	/// Bezeichnung und Mehrzahl zu einem <see cref="Belege.BelegTyp"/>; die ID ist der Wert des BelegTyps.
	/// </summary>
	public class BelegTypenEnum : EnumWrapper
	{
		private readonly BelegTyp belegTyp;
		private readonly string plural;

		private BelegTypenEnum(BelegTyp typ, string bezeichnung, string plural) : base((int)typ, bezeichnung)
		{
			this.belegTyp = typ;
			this.plural = plural;
		}

		/// <summary>Der Belegtyp dieses Eintrags.</summary>
		public BelegTyp BelegTyp
		{
			get { return belegTyp; }
		}

		/// <summary>Die Mehrzahl der Bezeichnung ("Rechnungen"), für Suchpanel.</summary>
		public string Plural
		{
			get { return plural; }
		}

		/// <summary>Der unbestimmte Artikel im Akkusativ ("eine Rechnung", "ein Angebot", "einen Lieferschein").</summary>
		public string EinString
		{
			get
			{
				string b = Bezeichnung.ToLowerInvariant();
				if (b.EndsWith("ung") || b.EndsWith("schrift") || b.EndsWith("frage") || b.EndsWith("liste"))
					return "eine";
				if (b.EndsWith("angebot"))
					return "ein";
				return "einen";
			}
		}

		public string Kurzzeichen
		{
			get { return BelegeToolkit.BelegTypKurzzeichen(belegTyp); }
		}

		/// <summary>Steht in Suchpaneln für "alle Belegtypen".</summary>
		public static readonly BelegTypenEnum AlleBelege = new BelegTypenEnum(BelegTyp.None, "Alle Belege", "Alle Belege");

		public static readonly BelegTypenEnum Angebot = new BelegTypenEnum(BelegTyp.Angebot, "Angebot", "Angebote");
		public static readonly BelegTypenEnum Auftrag = new BelegTypenEnum(BelegTyp.Auftrag, "Auftrag", "Aufträge");
		public static readonly BelegTypenEnum Lieferschein = new BelegTypenEnum(BelegTyp.Lieferschein, "Lieferschein", "Lieferscheine");
		public static readonly BelegTypenEnum Ausgangsrechnung = new BelegTypenEnum(BelegTyp.Rechnung, "Rechnung", "Rechnungen");
		public static readonly BelegTypenEnum Ausgangsgutschrift = new BelegTypenEnum(BelegTyp.Gutschrift, "Gutschrift", "Gutschriften");
		public static readonly BelegTypenEnum VKProformarechnung = new BelegTypenEnum(BelegTyp.Proformarechnung, "Proformarechnung", "Proformarechnungen");
		public static readonly BelegTypenEnum RückgabeauftragHB = new BelegTypenEnum(BelegTyp.Rückgabeauftrag, "Rückgabeauftrag", "Rückgabeaufträge");

		public static readonly BelegTypenEnum Preisanfrage = new BelegTypenEnum(BelegTyp.Preisanfrage, "Preisanfrage", "Preisanfragen");
		public static readonly BelegTypenEnum Bestellung = new BelegTypenEnum(BelegTyp.Bestellung, "Bestellung", "Bestellungen");
		public static readonly BelegTypenEnum Wareneingang = new BelegTypenEnum(BelegTyp.Wareneingang, "Wareneingang", "Wareneingänge");
		public static readonly BelegTypenEnum Eingangsrechnung = new BelegTypenEnum(BelegTyp.Eingangsrechnung, "Eingangsrechnung", "Eingangsrechnungen");
		public static readonly BelegTypenEnum Eingangsgutschrift = new BelegTypenEnum(BelegTyp.Lieferantengutschrift, "Lieferantengutschrift", "Lieferantengutschriften");
		public static readonly BelegTypenEnum RücknahmeauftragHB = new BelegTypenEnum(BelegTyp.Rücknahmeauftrag, "Rücknahmeauftrag", "Rücknahmeaufträge");

		public static readonly BelegTypenEnum Einlagerung = new BelegTypenEnum(BelegTyp.Einlagerung, "Einlagerung", "Einlagerungen");
		public static readonly BelegTypenEnum Umlagerung = new BelegTypenEnum(BelegTyp.Umlagerung, "Umlagerung", "Umlagerungen");
		public static readonly BelegTypenEnum Rüstschein = new BelegTypenEnum(BelegTyp.Rüstschein, "Rüstschein", "Rüstscheine");
		public static readonly BelegTypenEnum Kommissionierung = new BelegTypenEnum(BelegTyp.Kommissionierung, "Kommissionierung", "Kommissionierungen");
		public static readonly BelegTypenEnum Entnahmebeleg = new BelegTypenEnum(BelegTyp.Entnahmebeleg, "Entnahmebeleg", "Entnahmebelege");

		/// <summary>Gleicher Eintrag unter den Namen, die manche Aufrufer verwenden.</summary>
		public static BelegTypenEnum Proformarechnung { get { return VKProformarechnung; } }
		public static BelegTypenEnum LieferantenBestellung { get { return Bestellung; } }
		/// <summary>Der Einkaufs-Hauptbeleg (Bestellung) als Vorgabe für Folgebelege im Einkauf.</summary>
		public static BelegTypenEnum Einkauf { get { return Bestellung; } }

		/// <summary>Der Eintrag zur Nummer des Belegtyps; Typen ohne eigenen Eintrag geben den Eintrag ihres Haupttyps.</summary>
		public static BelegTypenEnum GetByID(int id)
		{
			return (BelegTypenEnum)EnumWrapper.GetByID(typeof(BelegTypenEnum), id)
				?? (BelegTypenEnum)EnumWrapper.GetByID(typeof(BelegTypenEnum), (int)BelegTypen.Map((BelegTyp)id));
		}

		public static BelegTypenEnum GetByID(BelegTyp typ)
		{
			return GetByBelegtyp(typ);
		}

		/// <summary>Der Eintrag zum Belegtyp; Typen ohne eigenen Eintrag geben den Eintrag ihres Haupttyps,
		/// und ohne einen solchen einen neuen Eintrag mit dem Namen des Typs.</summary>
		public static BelegTypenEnum GetByBelegtyp(BelegTyp typ)
		{
			return GetByID((int)typ) ?? new BelegTypenEnum(typ, typ.ToString(), typ.ToString());
		}

		public static BelegTypenEnum GetByBelegtyp(int typ)
		{
			return GetByBelegtyp((BelegTyp)typ);
		}

		/// <summary>Der Eintrag zum Belegtyp in Textform (Name des Typs oder Bezeichnung); unbekannte Texte geben "Alle Belege".</summary>
		public static BelegTypenEnum GetByBelegtyp(string typ)
		{
			BelegTyp t;
			if (Enum.TryParse(typ, out t))
				return GetByBelegtyp(t);
			foreach (BelegTypenEnum e in (BelegTypenEnum[])EnumWrapper.GetValues(typeof(BelegTypenEnum)))
				if (string.Equals(e.Bezeichnung, typ, StringComparison.CurrentCultureIgnoreCase))
					return e;
			return AlleBelege;
		}

		public static implicit operator BelegTyp(BelegTypenEnum e)
		{
			return e == null ? BelegTyp.None : e.BelegTyp;
		}

		public static explicit operator BelegTypenEnum(int id)
		{
			return GetByID(id);
		}

		/// <summary>Alle Belegtypen ohne den Eintrag "Alle Belege".</summary>
		public static BelegTypenEnum[] GetValues()
		{
			List<BelegTypenEnum> liste = new List<BelegTypenEnum>();
			foreach (BelegTypenEnum e in (BelegTypenEnum[])EnumWrapper.GetValues(typeof(BelegTypenEnum)))
				if (e != AlleBelege)
					liste.Add(e);
			return liste.ToArray();
		}

		/// <summary>Die Belegtypen des Verkaufs.</summary>
		public static BelegTypenEnum[] GetVKBelege()
		{
			return GetValues().Where(e => BelegTypen.IsVerkaufbeleg(e.BelegTyp));
		}

		/// <summary>Die Belegtypen des Einkaufs.</summary>
		public static BelegTypenEnum[] GetEKBelege()
		{
			return GetValues().Where(e => BelegTypen.IsEinkaufbeleg(e.BelegTyp));
		}

		/// <summary>Die Einträge nach ihrer Bezeichnung sortiert (ein neues Array).</summary>
		public static BelegTypenEnum[] QuickSortArrayAlphabetisch(BelegTypenEnum[] einträge)
		{
			BelegTypenEnum[] sortiert = (BelegTypenEnum[])einträge.Clone();
			Array.Sort(sortiert, Vergleiche);
			return sortiert;
		}

		/// <summary>Die Einträge nach ihrer Bezeichnung sortiert (eine neue Liste).</summary>
		public static List<BelegTypenEnum> QuickSortAlphabetisch(List<BelegTypenEnum> einträge)
		{
			List<BelegTypenEnum> sortiert = new List<BelegTypenEnum>(einträge);
			sortiert.Sort(Vergleiche);
			return sortiert;
		}

		public static ArrayList QuickSortAlphabetisch(ArrayList einträge)
		{
			List<BelegTypenEnum> liste = new List<BelegTypenEnum>();
			foreach (BelegTypenEnum e in einträge)
				liste.Add(e);
			return new ArrayList(QuickSortAlphabetisch(liste));
		}

		private static int Vergleiche(BelegTypenEnum a, BelegTypenEnum b)
		{
			return string.Compare(a.Bezeichnung, b.Bezeichnung, StringComparison.CurrentCultureIgnoreCase);
		}
	}

	internal static class BelegTypenEnumArray
	{
		internal static BelegTypenEnum[] Where(this BelegTypenEnum[] werte, Predicate<BelegTypenEnum> bedingung)
		{
			return Array.FindAll(werte, bedingung);
		}
	}
}
